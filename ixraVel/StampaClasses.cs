namespace ixraVel
{
    public class clStampaSetting
    {
        public string relazione = "default";//nome relazione tipo

        public int Wimg = 580;// Larghezza X img comprese nella pagina
        public int page_W = 600;// Larghezza X pagina da stampare
        public int Margini_T = 20;// margine sup pagina
        public int Margini_B = 20;// margine inf pagina
        public int Margini_L = 45;// margine sx pagina
        public int Margini_R = 45;// margine dx pagina

        /// <summary>
        /// These are struct fields, not properties, so their members can be set in place as
        /// inizializza does; as properties those assignments would not compile.
        /// </summary>
        public sFont font;
        public sColor color;
        public sSize size;

        /// <summary>
        /// Example: 580 px × 0.75 = 435 points.
        /// </summary>
        public double r_punti_pixel = 0.75; // rapporto punti/pixel

        public double[] w_cell_intestazione = { 200, 180, 50 };//larghezza celle in TWIP
        public double w_cell_std = 100;//larghezza celle in TWIP
        public int cell_paddings = 2;//riempimento celle in TWIP

        /// <summary>
        /// Two values separated by '|'.
        /// </summary>
        public string tabella_borders = "1|-1";  // spessore|colore

        public bool resize_images = true;
        public int resize_ifbigger = 1;//resize se img è più grande di .. pixel
        public int imgs_posizione = 1;//0=sx, 1=centro, 2=dx

        public bool stampa_img_2D_bw = true;
        public double images_scala = 1;

        public string Nodo3D_name = "Nodo3D";
        public string Nodo2D_name = "Nodo2D";

        public string stampaPF_voci = "all";//le voci da stampare: per ora può essere 1-tutti i piani, 2-piano1, 3-piano1e2

        public string footer_utente = "Studio xxxxx,\n Via xxxxxxxx"; // testo a piè oggina partendo dal basso.

        /// <summary>
        /// Sizes are set only here, so size stays all zero until this method or imposta_doc runs.
        /// </summary>
        public void inizializza()
        {
            size.p = 10;
            size.H1 = 14;
            size.H2 = 12;
            size.H3 = 11;
            size.table_1_row = 12;
        }


        /// <summary>
        /// Colours and fonts are created by the given document, so call this again for each new
        /// RtfDocument rather than reusing the descriptors.
        /// </summary>
        public void imposta_doc(ref DW.RtfWriter.RtfDocument doc)
        {
            this.inizializza();
            color.grey = doc.createColor(new DW.RtfWriter.Color(20, 20, 20));
            color.nero = doc.createColor(new DW.RtfWriter.Color(10, 10, 10));
            color.bck_1row = doc.createColor(new DW.RtfWriter.Color(50, 50, 50));
            color.red = doc.createColor(new DW.RtfWriter.Color("ff0000"));
            color.blue = doc.createColor(new DW.RtfWriter.Color(0, 0, 255));
            font.times = doc.createFont("Times New Roman");
            font.arial = doc.createFont("Arial");
            font.courier = doc.createFont("Courier New");
            font.calibri = doc.createFont("Calibri");
            font.verdana = doc.createFont("Verdana");
            // Must come after the calibri line, since it copies the descriptor already stored
            // there.
            font.font = font.calibri; //font standard RTF

        }


        public struct sColor
        {
            public DW.RtfWriter.ColorDescriptor bck_1row;   //grigio x riga 1 tabelle
            public DW.RtfWriter.ColorDescriptor grey;   //grigio x scritte normali
            public DW.RtfWriter.ColorDescriptor nero;
            public DW.RtfWriter.ColorDescriptor red;
            public DW.RtfWriter.ColorDescriptor blue;
        }
        public struct sFont
        {
            public DW.RtfWriter.FontDescriptor times;
            public DW.RtfWriter.FontDescriptor arial;
            public DW.RtfWriter.FontDescriptor courier;
            public DW.RtfWriter.FontDescriptor calibri;
            public DW.RtfWriter.FontDescriptor verdana;
            public DW.RtfWriter.FontDescriptor font;
        }
        public struct sSize
        {
            public int p; //grandezza parte normale
            public int H1; //grandezza parte chapters H. esempio "3. Verifiche"
            public int H2; //grandezza parte chapters H. esempio "3.1 Verifiche"
            public int H3; //grandezza parte chapters H. esempio "3.1.1 Verifiche"
            public int table_1_row;//grandezza celle prima riga x tabelle
        }
    }
}
