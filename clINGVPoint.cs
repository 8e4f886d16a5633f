using System;
using System.Collections.Generic;

namespace elraTro
{
    // punto del reticolo INGV: riga del file files/INGV_allB.csv (ID, LON, LAT, poi ag, F0, Tc* per ciascun Tr)
    public class clINGVPoint
    {
        public double LON, LAT;
        /// <summary>
        /// Tr holds the nine grid return periods in years. ag, F0 and Tc are parallel arrays with
        /// the same index, so index 6 is always the Tr 475 value.
        /// </summary>
        public double[] Tr = new double[9] { 30, 50, 72, 101, 140, 201, 475, 975, 2475 };
        public double[] ag = new double[9];
        public double[] F0 = new double[9];
        public double[] Tc = new double[9];

        //legge i campi di una riga del reticolo
        public void get_from_array_str(string[] campi)
        {
            LON = clFunctionsGen.func_converti_string_to_db(campi[1]);
            LAT = clFunctionsGen.func_converti_string_to_db(campi[2]);
            for (int i = 0; i < 9; i++)
            {
                // After ID, LON and LAT, each return period takes three consecutive columns. For i
                // = 2 (Tr 72), ag, F0 and Tc come from columns 9, 10 and 11. A row needs at least
                // 30 fields or the indexing throws.
                ag[i] = clFunctionsGen.func_converti_string_to_db(campi[3 + 3 * i]);
                F0[i] = clFunctionsGen.func_converti_string_to_db(campi[4 + 3 * i]);
                Tc[i] = clFunctionsGen.func_converti_string_to_db(campi[5 + 3 * i]);
            }
        }

        //parametri nel punto (LAT, LON) come media pesata sull'inverso della distanza dai punti del reticolo (NTC 2008, Allegato A)
        //ritorna 1 se riuscito, 0 altrimenti
        public int interpola_da_punti(List<clINGVPoint> punti)
        {
            // A null or empty list leaves ag, F0 and Tc untouched and reports failure.
            if (punti == null || punti.Count == 0) return 0;
            double[] sag = new double[9], sF0 = new double[9], sTc = new double[9];
            double sw = 0;
            foreach (clINGVPoint p in punti)
            {
                double d = distanza(p);
                // A grid point closer than 1e-6 rad would make the 1/d weight explode. Its values
                // are copied directly instead of weighted. Clone keeps this point from sharing
                // arrays with the grid point.
                if (d < 1e-6)
                {
                    ag = (double[])p.ag.Clone(); F0 = (double[])p.F0.Clone(); Tc = (double[])p.Tc.Clone();
                    return 1;
                }
                for (int i = 0; i < 9; i++)
                {
                    sag[i] += p.ag[i] / d; sF0[i] += p.F0[i] / d; sTc[i] += p.Tc[i] / d;
                }
                // The weights are 1/d. Distances of 0.001 and 0.002 rad give weights 1000 and 500,
                // so the nearer point counts twice as much. sw is their sum and normalises the
                // averages below.
                sw += 1 / d;
            }
            for (int i = 0; i < 9; i++)
            {
                ag[i] = sag[i] / sw; F0[i] = sF0[i] / sw; Tc[i] = sTc[i] / sw;
            }
            return 1;
        }

        //distanza angolare (rad) sulla sfera
        private double distanza(clINGVPoint p)
        {
            double r = Math.PI / 180;
            // This is the haversine term. The result is an angle in radians. The earth radius is
            // omitted because only distance ratios matter for the weights.
            double a = Math.Pow(Math.Sin((p.LAT - LAT) * r / 2), 2) + Math.Cos(LAT * r) * Math.Cos(p.LAT * r) * Math.Pow(Math.Sin((p.LON - LON) * r / 2), 2);
            return 2 * Math.Asin(Math.Sqrt(a));
        }
    }
}
