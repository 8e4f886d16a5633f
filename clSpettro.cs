/*
 * Builds response spectra for four limit states, indexed 0 to 3 and matched to AgSLO, AgSLD, AgSLV
 * and AgSLC in clParCalcolo. calcola_punti_spettro fills one MatrSpettri row per state. Sed
 * evaluates the acceleration at a period T with a four-branch shape, taking its corner periods
 * from ParCalcolo.Tb, Tc and Td. Sde turns that acceleration into a displacement in millimetres.
 */
using System;
using System.Windows.Forms;

namespace elraTro
{
    public class clSpettro
    {
        public int numero=0;
        /// <summary>
        /// Columns: 0 AgSL*ss, 1 Ts, 2 Tcs, 3 Td, 4 plateau value Se0, 5 value at Td.
        /// </summary>
        public double[,] MatrSpettri = new double[4, 6];

        public void calcola_punti_spettro(ref clParCalcolo ParCalcolo)
        {// determina valori dello spettro approssimato per ogni periodo naturale
            int i = 0;
            double AgSL = 0;
            double q = 1;

            q = 1;
            i = 0;
                            double eta;
                            double Tcs=0, Ts = 0, Td = 0;
                            double Se0, Sed0;

                 eta= 1;
                 q = 1;
                 i = 0;
            // States 0 and 1 use q=1 and ParCalcolo.eta. States 2 and 3 use ParCalcolo.q and keep
            // the eta set for state 1.
            for (i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        AgSL = ParCalcolo.AgSLO;
                        eta = ParCalcolo.eta;
                        break;
                    case 1:
                        i = 1;
                        AgSL = ParCalcolo.AgSLD;
                        eta = ParCalcolo.eta;
                        break;
                    case 2:
                        i = 2;
                        AgSL = ParCalcolo.AgSLV;
                        q = ParCalcolo.q;
                        break;
                    case 3:
                        i = 3;
                        AgSL = ParCalcolo.AgSLC;
                        q = ParCalcolo.q;
                        break;
                    default:
                        eta = 1;
                        break;
                }
             
                // For example, Cc=1.5 and Tc*=0.3 give Tcs=0.45 and Ts=0.15.
                Ts = ParCalcolo.Cc[i] * ParCalcolo.Tcstar[i] / 3;
                Tcs = (ParCalcolo.Cc[i] * ParCalcolo.Tcstar[i]);
                // For example, AgSL=0.1 gives Td=2.0.
                Td = 4 * AgSL + 1.6;

                double ss;

                // Ss is recomputed before it is read on every pass.
                ParCalcolo.calcola_Ss();
                ss = ParCalcolo.Ss[i] * ParCalcolo.St;

                // A nonzero entry at i+4 replaces the basic Ss, so Ss must hold at least eight
                // entries.
                if (ParCalcolo.Ss[i + 4] != 0)
                {
                    ss = ParCalcolo.Ss[i + 4] * ParCalcolo.St;
                }


                double F0=ParCalcolo.F0[i];

                Se0 = AgSL * ss * eta * F0 / q;
                // This equals Se0*Tcs/Td, the 1/T branch evaluated at Td.
                Sed0 = AgSL * ss * (eta / q) * F0 * Tcs / Td;

                MatrSpettri[i, 0] = AgSL * ss;
                MatrSpettri[i, 1] = Ts;
                MatrSpettri[i, 2] = Tcs;
                MatrSpettri[i, 3] = Td;
                MatrSpettri[i, 4] = Se0;
                MatrSpettri[i, 5] = Sed0;
            }
        }

        public double Sed(double T, int nspettro, bool elastico, ref clParCalcolo ParCalcolo)
        {
            //Creado spettro di PROGETTO in TUTTO il campo dei periodi
            double TB=0, TD=0, TC=0, q;
            double Sed = 0;

            double AgSL = MatrSpettri[nspettro, 0];
            double eta=1;
            double F0 = ParCalcolo.F0[nspettro];

            eta = ParCalcolo.eta;

            // The AgSL read from MatrSpettri is replaced here. States 0 and 1 are forced elastic,
            // while states 2 and 3 keep the caller's flag.
            switch (nspettro)
            {
                case 1:
                    AgSL = ParCalcolo.AgSLD;
                    elastico = true;
                    break;
                case 2:
                    AgSL = ParCalcolo.AgSLV;
                    break;
                case 3:
                    AgSL = ParCalcolo.AgSLC;
                    break;
                default:
                    AgSL = ParCalcolo.AgSLO;
                    elastico = true;
                    break;
            }

            double ss2;
            ss2 = ParCalcolo.Ss[nspettro];


            // in considerazione dello stato limite
            if (ParCalcolo.Ss[nspettro + 4] > 0)
        {
                ss2 = ParCalcolo.Ss[nspettro + 4];
            }


            double St = ParCalcolo.St;

            double k = ss2 * St;

            TB = ParCalcolo.Tb[nspettro];
            TD = ParCalcolo.Td[nspettro];
            TC = ParCalcolo.Tc[nspettro];

            q = ParCalcolo.q;

            // In the elastic case eta stays at ParCalcolo.eta. Otherwise eta becomes 1/q, so q=2
            // gives 0.5.
            if (elastico)
            {
                q = 1;
            }

            if (!elastico)
            {
                if (q < 1)
                {
                    MessageBox.Show("Attenzione! q<1");
                    return 0;
                }
                eta = 1 / q;
            }

            double ag = AgSL * k * eta * F0;

            // At T=0 this gives ag/(eta*F0), which is AgSL*k.
            if (T <= TB)
            {
                Sed = ag * (T / TB + 1 / (eta * F0) * (1 - T / TB));
            }
            if (T > TB && T <= TC)
            {
                Sed = ag;
            }
            if (T > TC && T <= TD)
            {
                // The branches meet: at T=TC both give ag, and at T=TD both give ag*TC/TD.
                Sed = ag * TC / T;
            }
            if (T > TD)
            {
                Sed = ag * TC * TD / (T * T);
            }

            // Design spectra for states 2 and 3 are floored at 0.2*AgSL.
            if (!elastico && nspettro >= 2)
            {
                Sed = Math.Max(Sed, 0.2 * AgSL);
            }

            return Sed;
        }


        public double Sde(double T, int nspettro, bool elastico, ref clParCalcolo ParCalcolo)
        {//Ritorna Sde in mm, data in input la T.      
            //Creado spettro di progetto in tutto il campo dei periodi.
            double Sde = Sed(T, nspettro, elastico, ref ParCalcolo);

            // Multiplying by (T/2π)²·9.81 turns the acceleration into metres. At T=2π the factor
            // is 9.81, so Sed=0.1 gives 0.981 m, returned as 981 mm.
            Sde = Sde * Math.Pow(T / (2 * Math.PI), 2) * 9.81; // espresso in m

            return 1000 * Sde;
        }

        public double PGA(double T, int nspettro, bool elastico, ref clParCalcolo ParCalcolo)
        {
            double pga = 0;
            return pga;
        }
    }
}
