namespace elraTro
{
    public class clMascioMurario
    {
        public int numero;
        public int numero3D;

        public double h;                //Altezza muro
        public double h1;               //Altezza muro valutata a partire interpiano sotto
        public double heff;             //Altezza muro efficace per calcolo casi critici
        public double b;                //Base muro (spessore muro)
        public double s;                //Larghezza muro
        public double Area_tot;
        public double dLin;             // Distanza linea d'influenza
        public double dLfin;             // Distanza linea d'influenza fino alla fine
        public int parete_numero;
        public double parete_x0;         //Coordinate della parete sulla quale si trova la mascio [m]
        public double parete_y0;         //Coordinate della parete sulla quale si trova la mascio [m]
        
        public int piano;
        public double alfa;
        public double k;
        public double kx;
        public double ky;
        public double Fv;   //Forza a rottura cinematica
        public double Ff;   //Forza a rottura fragile
        public double Fu;   //Forza ultima cinematica
        public double dy;   //spostamento limite elastico
        public double du;   //spostamento ultimo
        public int crisi_vf;

        public double[] Pin = new double[3]; //Direzione del muro
        
        public double[] du_vf = new double[2]{0.004, 0.006};

        public double[] Ver_csic;

        public double sigma0;

        public double taglio_b = 1.5;
        /// <summary>
        ///Legge bilineare di plasticizzazione in funzione dello spostamento
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public double plasticizzazione(double d)
        {
            // Linear rise up to dy, then 1 up to du. For example, dy = 0.002 and d = 0.001 give
            // 0.5.
            if (d < dy)
            {
                return d / dy;
            }
            else
            {
                // Past du the element carries nothing: R and Kd both become 0. At d equal to du
                // the element still carries full force.
                if (d > du)
                    return 0;
                return 1;
            }
        }

        /// <summary>
        ///Resistenza a RIBALTAMENTO secondo spostamento d 
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public double R(double d) { return Fu * plasticizzazione(d); }

        /// <summary>
        /// Stiffness stays k through the plastic branch up to du, so it does not follow the flat
        /// part of plasticizzazione.
        /// </summary>
        public double Kd(double d) 
        {
            if (d <= du) 
                return k; 
            else 
                return 0;
        }
        
        public clMascioMurario()
        { }

    }
}
