/*
 * Holds the input data and derived values of a structural calculation: seismic site parameters for
 * four limit states, elastic spectrum periods, snow and wind loads, and partial factor and
 * combination matrices, and reads and writes them as XML. Seismic data reach the object from
 * coordinates or from a file. From coordinates, parametri_sismici_INGV_da_coordinate picks nearby
 * grid points, interpolates one point and hands it to ParametriSismici_da_ptoINGV. From a file,
 * parametri_sismici_INGV_da_file passes the element to xml_read. Several values are properties
 * recomputed on every read from shared fields: Tr from Pvr, Vn, Cluso and Vrmod; Tc, Tb and Td
 * from Tcstar, CatTerr and the Ag fields. Ss is a plain array, so calcola_Ss must run again after
 * F0, the Ag fields or CatTerr change; the INGV loaders do this themselves, while xml_read takes
 * Ss as stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// Every field is public. The per-limit-state arrays F0, Tcstar and Ss, and the results of Tr,
    /// Tc, Tb and Td, use slots 0 to 3 in the order that pairs them with AgSLO, AgSLD, AgSLV and
    /// AgSLC, so any code indexing them needs at least four slots.
    /// </summary>
    public class clParCalcolo
    {
        public int Norma;
        public string[] Norme;

        /// <summary>
        /// Site coordinates; parametri_sismici_INGV_da_coordinate overwrites them only after
        /// interpolation from the grid points has succeeded.
        /// </summary>
        public double latitudine;
        public double longitudine;
        /// <summary>
        /// One value per limit state, filled by ParametriSismici_da_ptoINGV with the interpolated
        /// ag divided by clFunctionsGen.g; calcola_Ss multiplies them by F0 and Td adds four times
        /// each to 1.6, both reading these fields directly.
        /// </summary>
        public double AgSLO;
        public double AgSLD;
        public double AgSLV;
        public double AgSLC;
        /// <summary>
        /// Agmin is only stored and reloaded here; Agmax is overwritten by
        /// Calcola_param_sismici_da_Tr with the last-column value of the first MatrixParSis row.
        /// </summary>
        public double Agmin;
        public double Agmax;

        /// <summary>
        /// Cc raises each slot to a negative power, so a zero slot gives an infinite Cc and a
        /// non-numeric Tc.
        /// </summary>
        public double[] Tcstar;
        public double[] F0;
        /// <summary>
        /// The constructor and xml_read give Ss eight slots, and xml_read rejects a stored list of
        /// any other length; calcola_Ss writes only the first four.
        /// </summary>
        public double[] Ss;
        /// <summary>
        /// Persisted with the other four-slot arrays; xml_read replaces a stored list that is not
        /// four long with four zeros.
        /// </summary>
        public double[] St_arrVal;
        /// <summary>
        /// Integer flags per limit state; the constructor sets only slot 2, the one paired with
        /// AgSLV.
        /// </summary>
        public int[] Stati_limite_attiva;
        public double[] Spostam_relativi;
        /// <summary>
        /// Raw rows from clFunctionsGen.INGV_get_4_closest_pt for the last coordinate lookup;
        /// points are built from entry 1 onward, entry 0 being skipped.
        /// </summary>
        public List<string[]> Punti_INGV;
        public double[,] MatrGammaM;
        public int calcolo_sismico;

        public clSpettro spettro;
        /// <summary>
        /// Caches refreshed by the Tb, Tc and Td getters each time they are read; xml_write stores
        /// these caches, so the file holds the values from the last read, not ones recomputed at
        /// save time.
        /// </summary>
        public double[] _Tb;
        public double[] _Tc;
        public double[] _Td;
        public double St;
        public int nSt;
        
        public double I;
        /// <summary>
        /// Height read by T1 and vento_ce: T1 divides it by 100 only when it exceeds 100, while
        /// vento_ce always divides it by 100.
        /// </summary>
        public double H;
        public double q;
        /// <summary>
        /// Input to eta, which is √(10 / (5 + Xi)); the default 5 gives exactly 1.
        /// </summary>
        public double Xi;
        public double sisma_ecc_acc;
        public double gM;
        public double gM_NL;
        public double gM_beta;
        public double k_beta;
        public double[] k_vincoli_alfa;
        public int k_ultimo_piano_cantilever;
        public double lim_Lh;
        public double sisma_angolo_0;
        public double sisma_angolo_passo;
        public double[] sisma_angoli;
        public double calcolo_aggregato_passo;
        public double calcolo_aggregato_max_d;

        public int classe_servizio;
        /// <summary>
        /// Vn times cu gives Vr; a positive Vrmod replaces Vr in the Tr getter.
        /// </summary>
        public int Vn;
        public int Cluso;
        public double Vrmod;

        /// <summary>
        /// Probabilities per limit state, each turned by the Tr getter into a return period; each
        /// must lie strictly between 0 and 1 for a positive finite result.
        /// </summary>
        public double[] Pvr;
        /// <summary>
        /// Backing array that the Tr getter writes in place without allocating, so it must already
        /// have four slots.
        /// </summary>
        public double[] _Tr;
        /// <summary>
        /// A positive value is returned directly as T1; -1, -2 and -3 select the formula in the T1
        /// getter.
        /// </summary>
        public double T1rif;
        public double T1_npiani;
        /// <summary>
        /// Three rows, read by Calcola_param_sismici_da_Tr as ag, F0 and Tc* in rows 0, 1 and 2,
        /// and nine columns for the return periods 30, 50, 72, 101, 140, 201, 475, 975 and 2475
        /// years, in that order.
        /// </summary>
        public double[,] MatrixParSis;
        /// <summary>
        /// Selects the coefficients in calcola_Ss and Cc; only 2 to 5 have their own cases, and any
        /// other value gives Ss and Cc of 1.
        /// </summary>
        public int CatTerr;
                
        public int NcatCarichi;
        /// <summary>
        /// Saved as comb rows of cond cells; MatrGammaCarichi and MatrGammaM are saved as tipo rows
        /// of gamma cells. xml_read sizes each matrix from the row count and the cell count of the
        /// first row.
        /// </summary>
        public double[,] MatrCombinazioni;
        public double[,] MatrGammaCarichi;

        /// <summary>
        /// With neve_auto at 0, neve_calcola leaves neve_qsk, neve_ce, neve_cf and neve_qs as they
        /// are, so those can be set by hand.
        /// </summary>
        public int neve_esiste;
        public int neve_auto;
        /// <summary>
        /// Values 1 to 4 select the formula in neve_calcola and index neve_zona_elenco, whose slot
        /// 0 is the unselected label.
        /// </summary>
        public int neve_zona;
        public string[] neve_zona_elenco;
        public double neve_z_slm;
        public double neve_coeff_termico;
        public double neve_coeff_forma;
        /// <summary>
        /// Values 1, 2 and 3 map to neve_ce 0.90, 1.00 and 1.10 in neve_calcola and index
        /// neve_esposizione_tipi past its unselected slot 0.
        /// </summary>
        public int neve_esposizione_tipo;
        public string[] neve_esposizione_tipi;
        public double neve_ce;
        public double neve_ct;
        public double neve_alfa_falda;
        public double neve_cf;
        public double neve_cf_espl;
        public double neve_qsk;
        public double neve_qs;
        
        public int vento_esiste;
        /// <summary>
        /// Values 1 to 9 select a row of vento_zona_elenco; 0 or any other value makes
        /// vento_velocita_calcola return without changes.
        /// </summary>
        public int vento_zona;
        public double vento_z_slm;
        public double vento_dist_costa;
        public double vento_Tempo_rit;
        public int vento_classe_rug;
        public string[] vento_classi_rug;
        public int vento_classe_aperture;
        public string[] vento_classi_aperture;
        public double vento_ct;
        public double vento_cdinam;
        public int vento_coeff_attrito;
        public double vento_pressione;
        public string[] vento_coeff_attrito_arr;
        public double vento_velocita;
        public double vento_velocita_rif_vb;
        /// <summary>
        /// Values 1 to 5 index the kt, z0 and zmin tables in vento_ce; below 1 vento_ce returns 0,
        /// and above 5 the table lookup throws IndexOutOfRangeException.
        /// </summary>
        public int vento_categoria_esposizione;
        public string[] vento_categorie_esposizione;
        public string vento_condizioni_carico;

        /// <summary>
        /// Calcola i parametri sismici dal valore di Tr e poi calcola Ss
        /// \param Tr [anni] : tempo di ritorno
        /// \param limit_30 = viene utilizzato per il calcolo della risposta prima che sia effettuato il controllo spostamenti,
        ///                   se inferiore a 30 anni si applica l'accelerazione minima se maior di 30 anni si aplica l'accelerazione dellla spettro elastico
        /// </summary>
        /// <returns>result["agg"] = accelerazione spettro, result["F0"] : fattore amplificazione
        /// result["Tcstar"] = Tcstar in [s] : periodo inizio plateau
        /// result["tb"], result["tc"], result["td"] : il periodo Td non serve al codice è reso disponibile per eventuale utilizzo</returns>        
        public Dictionary<string, double> Calcola_param_sismici_da_Tr(double Tr, bool limit_30)
        {

            // All six keys are added with 0 up front, so the early returns below still hand back a
            // complete dictionary; only agg, F0 and Tcstar are filled later, so Tb, Tc and Td stay
            // 0 on every path.
            Dictionary<string, double> result = new Dictionary<string, double>();
            double agg = 0;
            double f0 = 0;
            double tcs = 0;
            double tb = 0; double tc = 0; double td = 0;
            result.Add("agg", agg);
            result.Add("F0", f0);
            result.Add("Tcstar", tcs);
            result.Add("Tb", tb);
            result.Add("Tc", tc);
            result.Add("Td", td);

            //-- controlli velocizzazione
            if (MatrixParSis == null) { return result; }
            // With fewer than three rows there is no Tc* row, so zeros are returned. The code
            // below also reads column 8 unconditionally, so the matrix needs nine columns.
            if (MatrixParSis.GetLength(0) < 3) { return result; }


            // At or below 30 years the first column is taken as is.
            if (Tr <= 30)
            {
                agg = MatrixParSis[0,0];
                f0 = MatrixParSis[1,0];
                tcs = MatrixParSis[2,0];
            }

            // limitazione a TR = 10 anni
            if (Tr <= 30 && !limit_30) 
            {
                if (Tr < 10) { Tr = 10; } // limitazione a TR = 10 anni
                // Linear scale from 0 at 10 years to the full first-column value at 30 years: Tr
                // 20 gives (20 − 10) / 20 = 0.5 of each of agg, f0 and tcs, and Tr 10 or less
                // gives 0. With limit_30 set this step is skipped and the full first-column values
                // stand.
                agg = agg * (Tr - 10) / (20.0); f0 = f0 * (Tr - 10) / (20.0); tcs = tcs * (Tr - 10) / (20.0);
            }
            // Exact grid return periods take their own column. The equality test on a double
            // matches only those exact values; anything in between falls to the interpolation
            // blocks further down.
            if (Tr == 50)
            {
                agg = MatrixParSis[0, 1];
                f0 = MatrixParSis[1, 1];
                tcs = MatrixParSis[2, 1];
            }
            if (Tr == 72)
            {
                agg = MatrixParSis[0, 2];
                f0 = MatrixParSis[1, 2];
                tcs = MatrixParSis[2, 2];
            }
            if (Tr == 101)
            {
                agg = MatrixParSis[0, 3];
                f0 = MatrixParSis[1, 3];
                tcs = MatrixParSis[2, 3];
            }
            if (Tr == 140)
            {
                agg = MatrixParSis[0, 4];
                f0 = MatrixParSis[1, 4];
                tcs = MatrixParSis[2, 4];
            }
            if (Tr == 201)
            {
                agg = MatrixParSis[0, 5];
                f0 = MatrixParSis[1, 5];
                tcs = MatrixParSis[2, 5];
            }
            if (Tr == 475)
            {
                agg = MatrixParSis[0, 6];
                f0 = MatrixParSis[1, 6];
                tcs = MatrixParSis[2, 6];
            }
            if (Tr == 975)
            {
                agg = MatrixParSis[0, 7];
                f0 = MatrixParSis[1, 7];
                tcs = MatrixParSis[2, 7];
            }
            // Every period from 2475 years up uses the last column, with no extrapolation.
            if (Tr >= 2475)
            {
                agg = MatrixParSis[0, 8];
                f0 = MatrixParSis[1, 8];
                tcs = MatrixParSis[2, 8];
            }
            // This side effect happens on every call that passes the guards: Agmax becomes the
            // last-column ag whatever Tr is.
            Agmax = MatrixParSis[0, 8];
            // Between two grid periods, all three values are interpolated by
            // clFunctionsGen.INGV_interpolazione_log from the neighbouring columns. These open
            // intervals and the exact-match branches above cover every Tr between 30 and 2475, so
            // exactly one branch sets the values. For example, Tr 300 lands in the 201 to 475
            // block and uses columns 5 and 6.
            if (Tr > 30 && Tr < 50)
            {
                int ti = 0;
                int tf = 1;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 30;
                double Tr_i = 50;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 50 && Tr < 72)
            {
                int ti = 1;
                int tf = 2;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 50;
                double Tr_i = 72;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 72 && Tr < 101)
            {
                int ti = 2;
                int tf = 3;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 72;
                double Tr_i = 101;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 101 && Tr < 140)
            {
                int ti = 3;
                int tf = 4;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 101;
                double Tr_i = 140;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 140 && Tr < 201)
            {
                int ti = 4;
                int tf = 5;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 140;
                double Tr_i = 201;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 201 && Tr < 475)
            {
                int ti = 5;
                int tf = 6;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 201;
                double Tr_i = 475;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 475 && Tr < 975)
            {
                int ti = 6;
                int tf = 7;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 475;
                double Tr_i = 975;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            if (Tr > 975 && Tr < 2475)
            {
                int ti = 7;
                int tf = 8;
                double val_f = MatrixParSis[0, ti];
                double val_i = MatrixParSis[0, tf];
                double Tr_f = 975;
                double Tr_i = 2475;
                agg = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[1, ti];
                val_i = MatrixParSis[1, tf];
                f0 = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
                val_f = MatrixParSis[2, ti];
                val_i = MatrixParSis[2, tf];
                tcs = clFunctionsGen.INGV_interpolazione_log(val_f, val_i, Tr_f, Tr_i, Tr);
            }
            
            result["agg"] = agg;
            result["F0"] = f0;
            result["Tcstar"] = tcs;

            // calcola_Ss works from the F0 array and the AgSLO to AgSLC fields, not from the
            // values just computed, so the returned agg and F0 do not feed into Ss.
            calcola_Ss();

            return result;
        }

        /// <summary>
        /// Ricava e rende disponibili dal punto recuperato da INGV i valori degli spettri per i quattro valori di Tr.
        /// calcola Ss (Spettro_STS)
        /// \param Pto : punto recuperato da INGV
        /// \return se ritorna 0 non è riuscito, se ritorna 1 è riuscito.
        /// </summary>
        public int ParametriSismici_da_ptoINGV(clINGVPoint Pto)
        {
            // Returns 0 before changing any seismic value when the point is null, when its ag, F0
            // or Tc arrays are not nine long, or when any of their values is zero or negative.
            if (Pto == null) { return 0; }

            /// inizializzazioni
            int i = 0;
            
            /// controllo array
            if (Pto.ag.Length != 9 || Pto.F0.Length != 9 || Pto.Tc.Length != 9) { return 0; }
            for (i = 0; i < Pto.ag.Length; i++) { if (Pto.ag[i] <= 0) { return 0; } }
            for (i = 0; i < Pto.F0.Length; i++) { if (Pto.F0[i] <= 0) { return 0; } }
            for (i = 0; i < Pto.Tc.Length; i++) { if (Pto.Tc[i] <= 0) { return 0; } }            
            // Tr here is the class property, not a parameter: each mention recomputes the four
            // return periods from Pvr and Vr (or Vrmod) and writes them into the _Tr field.
            if (Tr == null) { return 0; }
            if (Tr.Length < 4) { return 0; }

            // This local _Tr hides the field of the same name and holds the point's own nine grid
            // return periods. They must rise from index 0 to 8 for the bracketing tests below to
            // find a pair.
            double[] _Tr = Pto.Tr;
            // Interpolated ag values are divided by clFunctionsGen.g before they are stored in
            // AgSLO to AgSLC.
            double sc = clFunctionsGen.g;
            double[] _agTr = new double[4];
            double[] _F0 = new double[4];
            double[] _Tc = new double[4];

            /// ricavo i valori degli spettri
            for (i = 0; i < 4; i++)
            {
                // First pass: a target at or below the first grid period, or at or above the last,
                // takes the end values unchanged. An interior target equal to a grid period takes
                // that column. Targets strictly between two grid periods are left to the second
                // pass.
                if (Tr[i] <= _Tr[0]) { _agTr[i] = Pto.ag[0]; _F0[i] = Pto.F0[0]; _Tc[i] = Pto.Tc[0]; }
                else if (Tr[i] >= _Tr[8]) { _agTr[i] = Pto.ag[8]; _F0[i] = Pto.F0[8]; _Tc[i] = Pto.Tc[8]; }
                else
                {
                    for (int j = 1; j < 8; j++)
                    {
                        if (Tr[i] == _Tr[j]) { _agTr[i] = Pto.ag[j]; _F0[i] = Pto.F0[j]; _Tc[i] = Pto.Tc[j]; }
                    }
                }
            }
            for (i = 0; i < 4; i++)
            {
                // Second pass: each target strictly between two neighbouring grid periods is
                // interpolated from that pair. If the grid held 475 at index 6 and 975 at index 7,
                // a target of 712 would match only j = 7, so one interpolation is done per value.
                for (int j = 1; j < 9; j++)
                {
                    if (Tr[i] > _Tr[j - 1] && Tr[i] < _Tr[j])
                    {
                        _agTr[i] = clFunctionsGen.INGV_interpolazione_log(Pto.ag[j - 1], Pto.ag[j], _Tr[j - 1], _Tr[j], Tr[i]);
                        _F0[i] = clFunctionsGen.INGV_interpolazione_log(Pto.F0[j - 1], Pto.F0[j], _Tr[j - 1], _Tr[j], Tr[i]);
                        _Tc[i] = clFunctionsGen.INGV_interpolazione_log(Pto.Tc[j - 1], Pto.Tc[j], _Tr[j - 1], _Tr[j], Tr[i]);
                    }
                }
            }
            AgSLO = _agTr[0] / sc;
            AgSLD = _agTr[1] / sc;
            AgSLV = _agTr[2] / sc;
            AgSLC = _agTr[3] / sc;
            // F0 and Tcstar are overwritten in place, so they must already have at least four
            // slots.
            for (i = 0; i < 4; i++)
            {
                F0[i] = _F0[i];
                Tcstar[i] = _Tc[i];
            }

            // Ss is refreshed last because it depends on the new F0 and AgSLO to AgSLC values set
            // just above.
            calcola_Ss();

            return 1;
        }

        /// <summary>
        /// Ricava i parametri sismici interpolando i punti INGV più vicini alle coordinate indicate
        /// \param fileINGV : file dei punti INGV, se vuoto si usa quello predefinito
        /// \return se ritorna 0 non è riuscito, se ritorna 1 è riuscito.
        /// </summary>
        public int parametri_sismici_INGV_da_coordinate(double lat, double lon, string fileINGV)
        {
            int i = 0;
            // An empty argument selects INGV_allB.csv in the files folder beside the executable; a
            // null argument is passed on unchanged.
            if (fileINGV == "") { fileINGV = Path.Combine(Path.Combine(Application.StartupPath, "files"), "INGV_allB.csv"); }

            // The returned list replaces Punti_INGV even when it turns out unusable, so the
            // previous rows are gone once a lookup fails.
            Punti_INGV = clFunctionsGen.INGV_get_4_closest_pt(lat, lon, fileINGV);
            // Every failure path shows a modal message with its own error number before returning
            // 0.
            if (Punti_INGV == null)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 51)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
            // The loop below builds points from entry 1 onward and skips entry 0, so this check
            // requires at least four of them.
            if (Punti_INGV.Count < 5)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 52)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
            if (Punti_INGV.Count == 2)
            {
                if (Punti_INGV[0] == null)
                {
                    MessageBox.Show("Impossibile calcolare i parametri sismici (err 53)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return 0;
                }
                if (Punti_INGV[0].Length < 30 || Punti_INGV[1].Length < 30)
                {
                    MessageBox.Show("Impossibile calcolare i parametri sismici (err 54)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return 0;
                }
            }

            List<clINGVPoint> punti = new List<clINGVPoint>();
            for (i = 1; i < Punti_INGV.Count; i++)
            {
                clINGVPoint pto = new clINGVPoint();
                pto.get_from_array_str(Punti_INGV[i]);
                punti.Add(pto);
            }

            // A fresh point carrying only the requested coordinates is filled by
            // interpola_da_punti from the parsed neighbours; a return of 0 means it could not be
            // filled.
            clINGVPoint pto_calc = new clINGVPoint();
            pto_calc.LAT = lat;
            pto_calc.LON = lon;
            int ret = pto_calc.interpola_da_punti(punti);
            if (ret == 0)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 55)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }

            // The site coordinates are committed before ParametriSismici_da_ptoINGV runs, so they
            // stay updated even if that step ends with error 56.
            latitudine = lat;
            longitudine = lon;
            ret = ParametriSismici_da_ptoINGV(pto_calc);
            if (ret == 0)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 56)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Legge i parametri sismici da file (anche criptato)
        /// \return se ritorna 0 non è riuscito, se ritorna 1 è riuscito.
        /// </summary>
        public int parametri_sismici_INGV_da_file(string filename)
        {
            // Returns 0 at once for a missing file; the remaining failures also return 0, some
            // after showing a message.
            if (!File.Exists(filename)) { return 0; }

            // A file found to be encrypted is first turned into tmpOFA.kleg in the temp folder
            // under the executable's folder, and the rest of the method reads that copy instead of
            // the original.
            string dir_temp = Path.Combine(Application.StartupPath, "temp");
            string file_temp = Path.Combine(dir_temp, "tmpOFA.kleg");
            bool ok = false;

            // The check is given the XML declaration prefix as an argument. Only the result "1"
            // triggers the conversion; any other result reads the file as given.
            string criptato = clFunctionsGen.file_check_if_encrypted(filename, "", "<?xml", 0, 0);
            if (criptato == "1")
            {
                bool errore = true;
                try
                {
                    // Any leftover temp file is deleted, both before and after creating the
                    // helper, so EncryptFile never starts with an old output in place.
                    if (File.Exists(file_temp)) { File.Delete(file_temp); }
                    NorvaVio.clCripta cripta = new NorvaVio.clCripta();
                    if (File.Exists(file_temp)) { File.Delete(file_temp); }
                    ok = cripta.EncryptFile(filename, file_temp, dir_temp);
                    // filename is redirected to the temp file even if EncryptFile fails; errore
                    // then stays true and the method returns 0 before anything is read.
                    filename = file_temp;
                    if (ok && File.Exists(file_temp)) { errore = false; }
                }
                catch (System.Exception e)
                {
                    MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n" + e.Message, "apertura file", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                if (errore) { return 0; }
            }

            try
            {
                // Opening and closing a reader first makes a locked or unreadable file throw here,
                // and the catch below turns that into 0.
                using (StreamReader sr = new StreamReader(filename))
                {
                    sr.Close();
                }
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external resources referenced by the document are not fetched
                // while it loads.
                xDoc.XmlResolver = null;
                xDoc.Load(filename);
                XmlNode root = xDoc.SelectSingleNode("root");
                if (root == null) { return 0; }
                // A ParametriINGV element is accepted when ParCalcolo is absent, and either one is
                // handed to xml_read in the same way.
                XmlNode xN = root.SelectSingleNode("ParCalcolo") ?? root.SelectSingleNode("ParametriINGV");
                if (xN == null) { return 0; }
                // xml_read shows its own messages for bad scalar fields and keeps going. Only the
                // exceptions it does not catch reach the catch below and make the method return 0.
                xml_read(xN);
                return 1;
            }
            catch (System.Exception) { }
            return 0;
        }

        /// <summary>
        /// Scrive i parametri di calcolo su file
        /// \return se ritorna 0 non è riuscito, se ritorna 1 è riuscito.
        /// </summary>
        public int parametri_sismici_INGV_write_file(string filename)
        {
            try
            {
                // If the file exists, opening and closing a reader first makes a locked file throw
                // into the catch, so 0 is returned before anything is deleted.
                if (File.Exists(filename))
                {
                    using (StreamReader sr = new StreamReader(filename))
                    {
                        sr.Close();
                    }
                }
                // File.Delete does not throw for a missing path, so this line works whether or not
                // the file existed.
                File.Delete(filename);

                XmlDocument xDoc = new XmlDocument();
                XmlNode root = xDoc.CreateElement("root");
                xDoc.AppendChild(root);
                if (root == null) { return 0; }
                // xml_write only builds the ParCalcolo element; it must be appended here to become
                // part of the saved document, under a single root element.
                root.AppendChild(xml_write(ref xDoc));
                xDoc.Save(filename);
                return 1;
            }
            catch (System.Exception) { }
            return 0;
        }
        
        /// <summary>
        /// calcola Ss con le formule riportate dalla normativa
        /// </summary>
        public void calcola_Ss() 
        {
            // Each limit-state value starts at 1 with both limits at 1, so a CatTerr outside 2 to
            // 5 leaves all four Ss at 1.
            double[] ss = new double[] { 1, 1, 1, 1 };
            double[] Ss_ss1 = new double[] { 1, 1, 1, 1 };
            double ss_min = 1; double ss_max = 1;
            // Each case computes a − b · F0 · Ag for the four limit states, then the case's pair
            // of limits clamps the result. For CatTerr 2 with F0 2.72 and AgSLV 0.091: 1.40 − 0.40
            // · 2.72 · 0.091 ≈ 1.301, clamped down to 1.20.
            switch (CatTerr)
            {
                case 2:
                    Ss_ss1[0] = 1.40 - 0.40 * F0[0] * AgSLO;
                    Ss_ss1[1] = 1.40 - 0.40 * F0[1] * AgSLD;
                    Ss_ss1[2] = 1.40 - 0.40 * F0[2] * AgSLV;
                    Ss_ss1[3] = 1.40 - 0.40 * F0[3] * AgSLC;
                    ss_min = 1.00; ss_max = 1.20;
                    break;
                case 3:
                    Ss_ss1[0] = 1.70 - 0.60 * F0[0] * AgSLO;
                    Ss_ss1[1] = 1.70 - 0.60 * F0[1] * AgSLD;
                    Ss_ss1[2] = 1.70 - 0.60 * F0[2] * AgSLV;
                    Ss_ss1[3] = 1.70 - 0.60 * F0[3] * AgSLC;
                    ss_min = 1.00; ss_max = 1.50;
                    break;
                // CatTerr 4 has the widest band, 0.90 to 1.80. With F0 2.77 and AgSLC 0.108: 2.40
                // − 1.50 · 2.77 · 0.108 ≈ 1.951, clamped down to 1.80.
                case 4:
                    Ss_ss1[0] = 2.40 - 1.50 * F0[0] * AgSLO;
                    Ss_ss1[1] = 2.40 - 1.50 * F0[1] * AgSLD;
                    Ss_ss1[2] = 2.40 - 1.50 * F0[2] * AgSLV;
                    Ss_ss1[3] = 2.40 - 1.50 * F0[3] * AgSLC;
                    ss_min = 0.90; ss_max = 1.80;
                    break;
                case 5:
                    Ss_ss1[0] = 2.00 - 1.10 * F0[0] * AgSLO;
                    Ss_ss1[1] = 2.00 - 1.10 * F0[1] * AgSLD;
                    Ss_ss1[2] = 2.00 - 1.10 * F0[2] * AgSLV;
                    Ss_ss1[3] = 2.00 - 1.10 * F0[3] * AgSLC;
                    ss_min = 1.00; ss_max = 1.60;
                    break;
            }
            // Max and then Min keep each value inside the band; every case sets ss_min no higher
            // than ss_max, so the clamp is well defined.
            ss[0] = Math.Max(ss_min, Ss_ss1[0]); ss[0] = Math.Min(ss_max, ss[0]);
            ss[1] = Math.Max(ss_min, Ss_ss1[1]); ss[1] = Math.Min(ss_max, ss[1]);
            ss[2] = Math.Max(ss_min, Ss_ss1[2]); ss[2] = Math.Min(ss_max, ss[2]);
            ss[3] = Math.Max(ss_min, Ss_ss1[3]); ss[3] = Math.Min(ss_max, ss[3]);

            // Only slots 0 to 3 of Ss are written; the other slots of the eight-slot array keep
            // whatever they held.
            Ss[0] = ss[0];
            Ss[1] = ss[1];
            Ss[2] = ss[2];
            Ss[3] = ss[3];
        }
        /// <summary>
        /// Recomputed on every read as x · Tcstar^y, using the CatTerr pair below; the setter
        /// discards its value. For CatTerr 2 and Tcstar 0.32: 1.10 · 0.32^−0.20 ≈ 1.10 · 1.256 ≈
        /// 1.382.
        /// </summary>
        public double[] Cc
        {
            get
            {
                double[] ret = new double[] { 1, 1, 1, 1 };
                double x, y;

                switch (CatTerr)
                {
                    case 2:
                        x = 1.10; y = -0.20;
                        break;
                    case 3:
                        x = 1.05; y = -0.33;
                        break;
                    case 4:
                        x = 1.25; y = -0.50;
                        break;
                    case 5:
                        x = 1.15; y = -0.40;
                        break;
                    // Any other category gives x 1 and y 0, so Cc is 1 whatever Tcstar is.
                    default:
                        x = 1; y = 0;
                        break;
                }

                ret[0] = x * Math.Pow(Tcstar[0], y);
                ret[1] = x * Math.Pow(Tcstar[1], y);
                ret[2] = x * Math.Pow(Tcstar[2], y);
                ret[3] = x * Math.Pow(Tcstar[3], y);

                return ret;
            }
            set { }
        }
        /// <summary>
        /// Tc is Cc · Tcstar per limit state; continuing the CatTerr 2 example, 1.382 · 0.32 ≈
        /// 0.442. Each read refreshes the _Tc cache, and any value given to the setter is replaced
        /// at the next read.
        /// </summary>
        public double[] Tc
        {
            get
            {
                // Each Cc[k] reads the whole Cc property again, so one Tc read computes Cc four
                // times, with the same result each time.
                double[] ret = new double[] { Cc[0] * Tcstar[0], Cc[1] * Tcstar[1], Cc[2] * Tcstar[2], Cc[3] * Tcstar[3] };
                _Tc = ret;
                return ret;
            }
            set { _Tc = value; }
        }
        /// <summary>
        /// Tb is Tc / 3, about 0.147 in the example. Its Tc reads also refresh _Tc along with _Tb.
        /// </summary>
        public double[] Tb
        {
            get
            {
                double[] ret = new double[] { Tc[0] / 3, Tc[1] / 3, Tc[2] / 3, Tc[3] / 3 };
                _Tb = ret;
                return ret;
            }
            set { _Tb = value; }
        }
        /// <summary>
        /// Td is 4 · Ag + 1.6, read from the four Ag fields directly and independent of Tcstar and
        /// CatTerr: AgSLV 0.091 gives 1.964.
        /// </summary>
        public double[] Td
        {
            get
            {
                double[] ret = new double[] { 4 * AgSLO + 1.6, 4 * AgSLD + 1.6, 4 * AgSLV + 1.6, 4 * AgSLC + 1.6 };
                _Td = ret;
                return ret;
            }
            set { _Td = value; }

        }
        /// <summary>
        /// Xi 5 gives √(10/10) = 1 and Xi 10 gives √(10/15) ≈ 0.816; the setter ignores its value.
        /// </summary>
        public double eta
        {
            get { return Math.Pow(10 / (5 + Xi), 0.5); }
            set { }
        }
        /// <summary>
        /// Cluso 1, 3 and 4 give 0.70, 1.50 and 2.00; Cluso 2 and every other value give 1.
        /// </summary>
        public double cu
        {
            get
            {
                double ret = 1d;
                if (Cluso == 1) { ret = 0.70; }
                if (Cluso == 3) { ret = 1.50; }
                if (Cluso == 4) { ret = 2.00; }
                return ret;
            }
            set { }
        }
        /// <summary>
        /// Vn · cu, recomputed on each read; with the defaults this is 50 · 1 = 50.
        /// </summary>
        public double Vr
        {
            get { return Vn * cu; }
            set { }
        }
        /// <summary>
        /// Each slot is round(−Vr / ln(1 − Pvr)), written into _Tr, and that same array is
        /// returned, so a caller keeping the reference sees later recomputations. With Vr 50 and
        /// the default Pvr 0.81, 0.63, 0.10 and 0.05, the raw results are about 30.1, 50.3, 474.6
        /// and 974.8. These round to 30, 50, 475 and 975, all exact grid periods.
        /// </summary>
        public double[] Tr
        {
            get
            {
                double _vr = Vr;
                if (Vrmod > 0) { _vr = Vrmod; }
                _Tr[0] = Math.Round(-_vr / Math.Log(1 - Pvr[0]), 0);
                _Tr[1] = Math.Round(-_vr / Math.Log(1 - Pvr[1]), 0);
                _Tr[2] = Math.Round(-_vr / Math.Log(1 - Pvr[2]), 0);
                _Tr[3] = Math.Round(-_vr / Math.Log(1 - Pvr[3]), 0);
                return _Tr;
            }
            // Assigning Tr replaces the backing array, but the next read overwrites its first four
            // slots again.
            set { _Tr = value; }
        }
        public double T1
        { // -1 : calcolato, -2 : calcolabile --inutile se casuale e anagrafica
            get
            {
                // A positive T1rif is returned unchanged; the negative codes below replace it with
                // a formula.
                double t1 = T1rif;
                // An H above 100 is divided by 100 before use, so 900 becomes 9.
                double HH = H; if (H > 100) { HH = H / 100; } if (HH > 100) { HH = H / 100; }
                // Code -1 gives 0.05 · HH^0.75; for example, HH 9 gives 0.05 · 5.196 ≈ 0.260.
                if (T1rif == -1) { t1 = 0.05 * Math.Pow(HH, 0.75); }
                // Code -2 gives the midpoint of Tb and Tc for slot 1. With the constructor
                // defaults (CatTerr 2, Tcstar 0.27), Tc ≈ 0.386 and Tb ≈ 0.129, so T1 ≈ 0.257.
                // Reading Tb and Tc here also refreshes the _Tb and _Tc caches.
                if (T1rif == -2) { t1 = (Tb[1] + Tc[1]) / 2; }
                // Code -3 gives 0.1 times T1_npiani.
                if (T1rif == -3) { t1 = 0.1 * T1_npiani; }
                return t1;
            }
            set { }
        }
        /// <summary>
        /// Returns the same labels as neve_zona_elenco, looked up by number; any value outside 1 to
        /// 4 gives the unselected label.
        /// </summary>
        public string neve_zona_elenco_old(int n)
        {
            string ret = "non selezionata";
            if (n == 1) { return "I Alpina"; }
            if (n == 2) { return "I Mediterranea"; }
            if (n == 3) { return "II"; }
            if (n == 4) { return "III"; }
            return ret;
        }
        /// <summary>
        /// Computes neve_qsk from zone and altitude, neve_ce from the exposure type, neve_cf from
        /// the roof slope, and neve_qs as their product with neve_ct, then rounds both loads to
        /// three decimals.
        /// </summary>
        public void neve_calcola()
        {
            // Manual mode (neve_auto 0) or an unknown zone leaves every snow result unchanged.
            if (neve_auto == 0) { return; }
            if (neve_zona < 1 || neve_zona > 4) { return; }
            // Each zone has a constant up to 200 m and a quadratic altitude curve above it. For
            // zone 3 at 500 m: 0.85 · (1 + (500/481)²) ≈ 0.85 · 2.081 ≈ 1.768.
            if (neve_zona == 1)
            {
                neve_qsk = 1.50;
                if (neve_z_slm > 200) { neve_qsk = 1.39 * (1 + Math.Pow(neve_z_slm / 728, 2)); }
            }
            if (neve_zona == 2)
            {
                neve_qsk = 1.50;
                if (neve_z_slm > 200) { neve_qsk = 1.35 * (1 + Math.Pow(neve_z_slm / 602, 2)); }
            }
            if (neve_zona == 3)
            {
                neve_qsk = 1.00;
                if (neve_z_slm > 200) { neve_qsk = 0.85 * (1 + Math.Pow(neve_z_slm / 481, 2)); }
            }
            if (neve_zona == 4)
            {
                neve_qsk = 0.60;
                if (neve_z_slm > 200) { neve_qsk = 0.51 * (1 + Math.Pow(neve_z_slm / 481, 2)); }
            }


            // An exposure type outside 1 to 3 keeps the current neve_ce.
            if (neve_esposizione_tipo == 1) { neve_ce = 0.90; }
            if (neve_esposizione_tipo == 2) { neve_ce = 1.00; }
            if (neve_esposizione_tipo == 3) { neve_ce = 1.10; }

            // neve_cf is 0.80 up to 30°, falling linearly to 0 at 60°: 45° gives 0.8 · 15 / 30 =
            // 0.40, and 60° or more gives 0.
            neve_cf = 0.80;
            if (neve_alfa_falda > 30) { neve_cf = 0.8 * (60 - neve_alfa_falda) / 30; }
            if (neve_alfa_falda >= 60) { neve_cf = 0; }

            // Uses the unrounded neve_qsk. Zone 3 at 500 m, type 1 (0.90), 15° (0.80) and neve_ct
            // 1 give 1.768 · 0.8 · 1 · 0.9 ≈ 1.273.
            neve_qs = neve_qsk * neve_cf * neve_ct * neve_ce;

            // Rounding happens only after neve_qs is formed, so both stored values come from the
            // full-precision qsk.
            neve_qsk = Math.Round(neve_qsk, 3);
            neve_qs = Math.Round(neve_qs, 3);
        }
        /// <summary>
        /// Returns the zone text followed by three '|'-separated numbers. vento_velocita_calcola
        /// reads them as vb, the altitude threshold, and the slope applied above that threshold.
        /// Zone 0 gives the unselected label, and any value outside 0 to 9 gives an empty string.
        /// </summary>
        public string vento_zona_elenco()
        {
            string ret = "";
            if (vento_zona == 0) { return "non selezionata"; }
            // None of the descriptions contains '|', so splitting always yields exactly four parts
            // for zones 1 to 9.
            if (vento_zona == 1) { return "Valle d’Aosta, Piemonte, Lombardia, Trentino Alto Adige, Veneto," +
                                          "Friuli Venezia Giulia (con l’eccezione della provincia di Trieste)" +
                                          "|25|1000|0.010"; }
            if (vento_zona == 2) { return "Emilia Romagna|25|750|0.015"; }
            if (vento_zona == 3) { return "Toscana, Marche, Umbria, Lazio, Abruzzo, Molise, Puglia, Campania," +
                                          "Basilicata, Calabria (esclusa la provincia di Reggio Calabria)" +
                                          "|27|500|0.020"; }
            if (vento_zona == 4) { return "Sicilia e provincia di Reggio Calabria|28|500|0.020"; }
            if (vento_zona == 5) { return "Sardegna (zona a oriente della retta congiungente Capo Teulada con l’Isola di Maddalena)" +
                                          "|28|750|0.015"; }
            if (vento_zona == 6) { return "Sardegna (zona a occidente della retta congiungente Capo Teulada con l’Isola di Maddalena)" +
                                          "|28|500|0.020"; }
            if (vento_zona == 7) { return "Liguria|28|1000|0.015"; }
            if (vento_zona == 8) { return "Provincia di Trieste|30|1500|0.010"; }
            if (vento_zona == 9) { return "Isole (con l’eccezione di Sicilia e Sardegna) e mare aperto|31|500|0.020"; }
            return ret;
        }
        /// <summary>
        /// Returns the descriptive text for opening classes 1 to 3; any other number gives an empty
        /// string.
        /// </summary>
        public string vento_classi_aperture_descrizione(int num)
        {
            string ret = "";
            if (num == 1) { return "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) " +
                                   "una parete con aperture di superficie minore di 1/3 di quella totale: cpi = ± 0,2"; }
            if (num == 2) { return "per costruzioni che hanno (o possono anche avere in condizioni eccezionali) " +
                                   "una parete con aperture di superficie non minore di 1/3 di quella totale: " +
                                   "cpi = + 0,8 quando la parete aperta è sopravento, " +
                                   "cpi = - 0,5 quando la parete aperta è sottovento o parallela al vento;"; }
            if (num == 3) { return "per costruzioni che presentano su due pareti opposte, normali alla direzione del vento, " +
                                   "aperture di superficie non minore di 1/3 di quella totale: " +
                                   "cpe + cpi = ± 1,2 per gli elementi normali alla direzione del vento, " +
                                   "cpi = ± 0,2 per i rimanenti elementi."; }
            return ret;
        }
        /// <summary>
        /// Fills vento_velocita_rif_vb, copies it to vento_velocita and derives vento_pressione; a
        /// zone outside 1 to 9 leaves all three unchanged.
        /// </summary>
        public void vento_velocita_calcola()
        {
            if (vento_zona < 1 || vento_zona > 9) { return; }
            string[] arr = vento_zona_elenco().Split('|');
            if (arr.Length < 4) { return; }

            // The table numbers use '.' as the decimal mark and are converted by
            // clFunctionsGen.func_converti_string_to_db.
            double vb = clFunctionsGen.func_converti_string_to_db(arr[1]);
            double vb_a_s = clFunctionsGen.func_converti_string_to_db(arr[2]);
            double vb_slope = clFunctionsGen.func_converti_string_to_db(arr[3]);

            // Above the threshold the value grows linearly: zone 3 (27, 500, 0.020) at 800 m gives
            // 27 + 0.020 · 300 = 33. At or below 500 m it stays at 27.
            if (vento_z_slm > vb_a_s) { vento_velocita_rif_vb = vb + vb_slope * (vento_z_slm - vb_a_s); }
            else { vento_velocita_rif_vb = vb; }
            vento_velocita = vento_velocita_rif_vb;
            // The pressure follows from the new value: 0.625 · 33² ≈ 680.6 in that example.
            vento_pressione = vento_pressione_rif();
        }
        /// <summary>
        /// Reflects whatever vento_velocita_rif_vb holds at the moment of the call; 27 gives 455.6.
        /// </summary>
        public double vento_pressione_rif()
        {
            double ret = 0.625 * vento_velocita_rif_vb * vento_velocita_rif_vb;
            return ret;
        }
        /// <summary>
        /// Computes kt² · ct · ln(z/z0) · (7 + ct · ln(z/z0)), with kt, z0 and zmin taken from the
        /// exposure category and z derived from H.
        /// </summary>
        public double vento_ce()
        {
            if (vento_categoria_esposizione < 1) { return 0.00; }
            double kt, z0, zmin, ret;
            // Slot 0 of each table is unused, so the category indexes the tables directly.
            double[] kt_arr = new double[]{ 0, 0.17, 0.19, 0.20, 0.22, 0.23 };
            double[] z0_arr = new double[]{ 0, 0.01, 0.05, 0.10, 0.30, 0.70 };
            double[] zmin_arr = new double[] { 0, 2, 4, 5, 8, 12 };

            kt = kt_arr[vento_categoria_esposizione];
            z0 = z0_arr[vento_categoria_esposizione];
            zmin = zmin_arr[vento_categoria_esposizione];

            // z is H / 100, raised to at least zmin. Category 2 with H 1000 gives z 10 and 0.0361
            // · ln(200) · (7 + ln(200)) ≈ 0.0361 · 5.298 · 12.298 ≈ 2.35 (ct 1). With H 300, z
            // would be 3 and is lifted to 4.
            double z = H / 100;
            if (z < zmin) { z = zmin; }

            double ct = vento_ct;

           ret = kt * kt * ct * Math.Log(z / z0) * (7 + ct * Math.Log(z / z0));
           return ret;
        }
        /// <summary>
        /// Builds a ParCalcolo element without attaching it: scalars become attributes, the
        /// per-limit-state arrays become '|'-joined attributes, and the four matrices become child
        /// elements. The caller must append the element, and xDoc is used only to create nodes.
        /// </summary>
        public XmlNode xml_write(ref XmlDocument xDoc) 
        {
            XmlNode xN;            
            XmlElement xE;            

            int i;
            int norma = Norma;
            XmlNode subNode, subsubNode;
            string ss = "";

            xE = xDoc.CreateElement("ParCalcolo");            

            // Numbers are written with the default ToString, so their text follows the current
            // culture. xml_read parses them back with clFunctionsGen.func_converti_string_to_db
            // and func_converti_string_to_int.
            xE.SetAttribute("Norma", norma.ToString());
            xE.SetAttribute("classe_servizio", classe_servizio.ToString());

            xE.SetAttribute("latitudine", latitudine.ToString());
            xE.SetAttribute("longitudine", longitudine.ToString());
            xE.SetAttribute("AgSLO", AgSLO.ToString());
            xE.SetAttribute("AgSLD", AgSLD.ToString());
            xE.SetAttribute("AgSLV", AgSLV.ToString());
            xE.SetAttribute("AgSLC", AgSLC.ToString());
            xE.SetAttribute("Agmin", Agmin.ToString());
            xE.SetAttribute("Agmax", Agmax.ToString());
            xE.SetAttribute("calcolo_sismico", calcolo_sismico.ToString());
            // Each array gets a '|' after every value, the last one included, so {0.25, 0.27}
            // becomes "0.25|0.27|" where '.' is the decimal mark. These loops sit outside any try,
            // so each array must be non-null.
            ss = ""; for (i = 0; i < Tcstar.Length; i++) { ss = ss + Tcstar[i].ToString() + "|"; } xE.SetAttribute("Tcstar", ss);
            ss = ""; for (i = 0; i < F0.Length; i++) { ss = ss + F0[i].ToString() + "|"; } xE.SetAttribute("F0", ss);
            ss = ""; for (i = 0; i < Ss.Length; i++) { ss = ss + Ss[i].ToString() + "|"; } xE.SetAttribute("Ss", ss);
            ss = ""; for (i = 0; i < St_arrVal.Length; i++) { ss = ss + St_arrVal[i].ToString() + "|"; } xE.SetAttribute("St_arrVal", ss);
            ss = ""; for (i = 0; i < Stati_limite_attiva.Length; i++) { ss = ss + Stati_limite_attiva[i].ToString() + "|"; } xE.SetAttribute("Stati_limite_attiva", ss);
            ss = ""; for (i = 0; i < Spostam_relativi.Length; i++) { ss = ss + Spostam_relativi[i].ToString() + "|"; } xE.SetAttribute("Spostam_relativi", ss);
            // The cached _Tb, _Tc and _Td are stored as they stand. Reading Tb (which also
            // refreshes _Tc) and Td beforehand makes the file carry values matching the current
            // inputs.
            ss = ""; for (i = 0; i < _Tb.Length; i++) { ss = ss + _Tb[i].ToString() + "|"; } xE.SetAttribute("_Tb", ss);
            ss = ""; for (i = 0; i < _Tc.Length; i++) { ss = ss + _Tc[i].ToString() + "|"; } xE.SetAttribute("_Tc", ss);
            ss = ""; for (i = 0; i < _Td.Length; i++) { ss = ss + _Td[i].ToString() + "|"; } xE.SetAttribute("_Td", ss);
            ss = ""; for (i = 0; i < Pvr.Length; i++) { ss = ss + Pvr[i].ToString() + "|"; } xE.SetAttribute("Pvr", ss);
            // _Tr is the array last filled by the Tr getter, not a fresh computation.
            ss = ""; for (i = 0; i < _Tr.Length; i++) { ss = ss + _Tr[i].ToString() + "|"; } xE.SetAttribute("_Tr", ss);

            xE.SetAttribute("sisma_ecc_acc", sisma_ecc_acc.ToString());
            xE.SetAttribute("St", St.ToString());
            xE.SetAttribute("nSt", nSt.ToString());
            xE.SetAttribute("I", I.ToString());
            xE.SetAttribute("H", H.ToString());
            xE.SetAttribute("q", q.ToString());
            xE.SetAttribute("Xi", Xi.ToString());
            xE.SetAttribute("Vn", Vn.ToString());
            xE.SetAttribute("Vrmod", Vrmod.ToString());
            xE.SetAttribute("Cluso", Cluso.ToString());
            xE.SetAttribute("T1rif", T1rif.ToString());
            xE.SetAttribute("CatTerr", CatTerr.ToString());

            xE.SetAttribute("NcatCarichi", NcatCarichi.ToString());

            xE.SetAttribute("sisma_angolo_passo", sisma_angolo_passo.ToString());
            // sisma_angoli and k_vincoli_alfa go through clFunctionsGen.Array_to_string with '|'
            // instead of the inline loop.
            xE.SetAttribute("sisma_angoli", clFunctionsGen.Array_to_string(sisma_angoli, "double", "|", 1));
            xE.SetAttribute("sisma_angolo_0", sisma_angolo_0.ToString());

            xE.SetAttribute("gM_beta", gM_beta.ToString());
            xE.SetAttribute("gM", gM.ToString());
            xE.SetAttribute("gM_NL", gM_NL.ToString());
            xE.SetAttribute("k_beta", k_beta.ToString());
            xE.SetAttribute("k_vincoli_alfa", clFunctionsGen.Array_to_string(k_vincoli_alfa, "double", "|", 1));
            xE.SetAttribute("k_ultimo_piano_cantilever", k_ultimo_piano_cantilever.ToString());
            xE.SetAttribute("lim_Lh", lim_Lh.ToString());

            // -- Matrice combinazioni
            try
            {
                // Each matrix sits in its own try, so a null matrix only drops that element while
                // the rest of the output is still produced. MatrCombinazioni becomes comb rows of
                // cond cells.
                xN = xDoc.CreateElement("MatrCombinazioni");
                for (i = 0; i < MatrCombinazioni.GetLength(0); i++)
                {
                    subNode = xDoc.CreateElement("comb"); 
                    for (int j = 0; j < MatrCombinazioni.GetLength(1); j++)
                    {
                        subsubNode = xDoc.CreateElement("cond"); 
                        subsubNode.InnerText = MatrCombinazioni[i, j].ToString();
                        subNode.AppendChild(subsubNode);
                    }
                    xN.AppendChild(subNode);
                }
                xE.AppendChild(xN);
            }
            catch { }
            // -- Matrice gamma dei vari casi di carico
            try
            {
                // Same tipo/gamma layout as MatrGammaM; xml_read tells the two apart only by the
                // parent element name.
                xN = xDoc.CreateElement("MatrGammaCarichi");
                for (i = 0; i < MatrGammaCarichi.GetLength(0); i++)
                {
                    subNode = xDoc.CreateElement("tipo"); 
                    for (int j = 0; j < MatrGammaCarichi.GetLength(1); j++)
                    {
                        subsubNode = xDoc.CreateElement("gamma"); 
                        subsubNode.InnerText = MatrGammaCarichi[i, j].ToString();
                        subNode.AppendChild(subsubNode);
                    }
                    xN.AppendChild(subNode);
                }
                xE.AppendChild(xN);
            }
            catch { }
            // -- MatrGammaM
            try
            {
                xN = xDoc.CreateElement("MatrGammaM");
                for (i = 0; i < MatrGammaM.GetLength(0); i++)
                {
                    subNode = xDoc.CreateElement("tipo"); 
                    for (int j = 0; j < MatrGammaM.GetLength(1); j++)
                    {
                        subsubNode = xDoc.CreateElement("gamma");
                        subsubNode.InnerText = MatrGammaM[i, j].ToString();
                        subNode.AppendChild(subsubNode);
                    }
                    xN.AppendChild(subNode);
                }
                xE.AppendChild(xN);
            }
            catch { }

            
            // -- MatrixParSis
            try
            {
                // MatrixParSis is written as row elements of col cells, three by nine with the
                // constructor's size.
                xN = xDoc.CreateElement("MatrixParSis");
                for (i = 0; i < MatrixParSis.GetLength(0); i++)
                {
                    subNode = xDoc.CreateElement("row"); 
                    for (int j = 0; j < MatrixParSis.GetLength(1); j++)
                    {
                        subsubNode = xDoc.CreateElement("col"); ; subsubNode.InnerText = MatrixParSis[i, j].ToString();
                        subNode.AppendChild(subsubNode);
                    }
                    xN.AppendChild(subNode);
                }
                xE.AppendChild(xN);
            }
            catch { }

            // -- NEVE            
            xE.SetAttribute("neve_esiste", neve_esiste.ToString());
            // Snow inputs and results are written as they stand; neve_calcola is not run before
            // saving.
            xE.SetAttribute("neve_zona", neve_zona.ToString());
            xE.SetAttribute("neve_z_slm", neve_z_slm.ToString());
            xE.SetAttribute("neve_coeff_termico", neve_coeff_termico.ToString());
            xE.SetAttribute("neve_coeff_forma", neve_coeff_forma.ToString());
            xE.SetAttribute("neve_esposizione_tipo", neve_esposizione_tipo.ToString());
            xE.SetAttribute("neve_ce", neve_ce.ToString());
            xE.SetAttribute("neve_ct", neve_ct.ToString());
            xE.SetAttribute("neve_alfa_falda", neve_alfa_falda.ToString());
            xE.SetAttribute("neve_cf", neve_cf.ToString());
            xE.SetAttribute("neve_cf_espl", neve_cf_espl.ToString());
            xE.SetAttribute("neve_qsk", neve_qsk.ToString());
            xE.SetAttribute("neve_qs", neve_qs.ToString());
            xE.SetAttribute("neve_auto", neve_auto.ToString());

            // -- VENTO            
            xE.SetAttribute("vento_esiste", vento_esiste.ToString());
            // Wind values are written likewise, including derived ones such as vento_pressione,
            // which are not recalculated on save.
            xE.SetAttribute("vento_zona", vento_zona.ToString());
            xE.SetAttribute("vento_z_slm", vento_z_slm.ToString());
            xE.SetAttribute("vento_dist_costa", vento_dist_costa.ToString());
            xE.SetAttribute("vento_Tempo_rit", vento_Tempo_rit.ToString());
            xE.SetAttribute("vento_classe_rug", vento_classe_rug.ToString());
            xE.SetAttribute("vento_classe_aperture", vento_classe_aperture.ToString());
            xE.SetAttribute("vento_ct", vento_ct.ToString());
            xE.SetAttribute("vento_cdinam", vento_cdinam.ToString());
            xE.SetAttribute("vento_coeff_attrito", vento_coeff_attrito.ToString());
            xE.SetAttribute("vento_pressione", vento_pressione.ToString());
            xE.SetAttribute("vento_velocita", vento_velocita.ToString());
            xE.SetAttribute("vento_velocita_rif_vb", vento_velocita_rif_vb.ToString());
            xE.SetAttribute("vento_categoria_esposizione", vento_categoria_esposizione.ToString());
            xE.SetAttribute("vento_condizioni_carico", vento_condizioni_carico.ToString());
            
            return xE;
        }
        /// <summary>
        /// Copies the attributes and child matrices of the element back into the fields. A missing
        /// scalar attribute keeps the current value. A scalar that fails to convert shows a
        /// message, and reading carries on. Derived values such as Ss and the _Tb, _Tc and _Td
        /// caches are taken from the file, not recomputed.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            string ss = "";
            
            XmlNode xN_;
            
            // Each scalar block follows one pattern: only a present attribute is converted, and a
            // conversion exception is reported without stopping the fields after it.
            if (xN.Attributes.GetNamedItem("Norma") != null)
            {
                try
                {
                    Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("classe_servizio") != null)
            {
                try
                {
                    classe_servizio = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("classe_servizio").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("sisma_ecc_acc") != null)
            {
                try
                {
                    sisma_ecc_acc = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_ecc_acc").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("sisma_angolo_0") != null)
            {
                try
                {
                    sisma_angolo_0 = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_angolo_0").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("sisma_angolo_passo") != null)
            {
                try
                {
                    sisma_angolo_passo = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("sisma_angolo_passo").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("sisma_angoli") != null)
            {
                try
                {
                    // The angle list is parsed with '|' as the separator, and its length is not
                    // checked.
                    sisma_angoli = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("sisma_angoli").Value, new char[] { '|' }, false);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("k_beta") != null)
            {
                try
                {
                    k_beta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("k_beta").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gM_NL") != null)
            {
                try
                {
                    gM_NL = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gM_NL").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("gM_beta") != null)
            {
                try
                {
                    gM_beta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("gM_beta").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("k_ultimo_piano_cantilever") != null)
            {
                try
                {
                    k_ultimo_piano_cantilever = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("k_ultimo_piano_cantilever").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("k_vincoli_alfa") != null)
            {
                try
                {
                    k_vincoli_alfa = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("k_vincoli_alfa").Value, new char[] { '|' }, false);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("lim_Lh") != null)
            {
                try
                {
                    lim_Lh = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("lim_Lh").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("latitudine") != null)
            {
                try
                {
                    latitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("latitudine").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("longitudine") != null)
            {
                try
                {
                    longitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("longitudine").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLO") != null)
            {
                try
                {
                    AgSLO = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLO").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLD") != null)
            {
                try
                {
                    AgSLD = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLD").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLV") != null)
            {
                try
                {
                    AgSLV = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLV").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("AgSLC") != null)
            {
                try
                {
                    AgSLC = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLC").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Agmin") != null)
            {
                try
                {
                    Agmin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmin").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Agmax") != null)
            {
                try
                {
                    Agmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmax").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }            
            // Per-limit-state arrays behave differently from scalars. A missing attribute shows a
            // message without a field name. A wrong length replaces the array with zeros. A
            // conversion exception is not caught here, so it leaves xml_read and reaches the
            // caller, where parametri_sismici_INGV_da_file turns it into 0.
            if (xN.Attributes.GetNamedItem("Tcstar") != null)
            {
                Tcstar = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Tcstar").Value, new char[] { '|' }, false);
                if (Tcstar.Length != 4) { Tcstar = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err Tcstar"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("F0") != null)
            {
                F0 = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("F0").Value, new char[] { '|' }, false);
                if (F0.Length != 4) { F0 = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err F0"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("Ss") != null)
            {
                ss = xN.Attributes.GetNamedItem("Ss").Value;
                Ss = clFunctionsGen.Array_db_from_str(ss, new char[] { '|' }, false);
                // Ss must hold eight values, matching the eight slots the constructor allocates;
                // any other count gives eight zeros.
                if (Ss.Length != 8) { Ss = new double[8]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err Ss"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("St_arrVal") != null)
            {
                St_arrVal = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("St_arrVal").Value, new char[] { '|' }, false);
                if (St_arrVal.Length != 4) { St_arrVal = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err St_arrVal"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("Stati_limite_attiva") != null)
            {
                Stati_limite_attiva = clFunctionsGen.Array_int_from_str(xN.Attributes.GetNamedItem("Stati_limite_attiva").Value, new char[] { '|' }, false);
                if (Stati_limite_attiva.Length != 4) { Stati_limite_attiva = new int[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err Stati_limite_attiva"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("Spostam_relativi") != null)
            {
                Spostam_relativi = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Spostam_relativi").Value, new char[] { '|' }, false);
                if (Spostam_relativi.Length != 4) { Spostam_relativi = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err Spostam_relativi"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("_Tb") != null)
            {
                _Tb = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tb").Value, new char[] { '|' }, false);
                if (_Tb.Length != 4) { _Tb = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err _Tb"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("_Tc") != null)
            {
                _Tc = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tc").Value, new char[] { '|' }, false);
                if (_Tc.Length != 4) { _Tc = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err _Tc"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("_Td") != null)
            {
                _Td = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Td").Value, new char[] { '|' }, false);
                if (_Td.Length != 4) { _Td = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err _Td"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("Pvr") != null)
            {
                Pvr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pvr").Value, new char[] { '|' }, false);
                if (Pvr.Length != 4) { Pvr = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err Pvr"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }
            if (xN.Attributes.GetNamedItem("_Tr") != null)
            {
                // _Tr is reloaded into the Tr backing array, but the next Tr read recomputes it
                // from Pvr and Vr or Vrmod.
                _Tr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tr").Value, new char[] { '|' }, false);
                if (_Tr.Length != 4) { _Tr = new double[4]; MessageBox.Show("Impossibile leggere i dati di calcolo " + "\n err _Tr"); }
            }
            else { MessageBox.Show("Impossibile leggere i dati di calcolo " + ""); }

            if (xN.Attributes.GetNamedItem("St") != null)
            {
                try
                {
                    St = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("St").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("nSt") != null)
            {
                try
                {
                    nSt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nSt").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("I") != null)
            {
                try
                {
                    I = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("I").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("H") != null)
            {
                try
                {
                    H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("q") != null)
            {
                try
                {
                    q = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Xi") != null)
            {
                try
                {
                    Xi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Xi").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Vn") != null)
            {
                try
                {
                    Vn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Vn").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("calcolo_sismico") != null)
            {
                try
                {
                    calcolo_sismico = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("calcolo_sismico").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Vrmod") != null)
            {
                try
                {
                    Vrmod = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrmod").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("Cluso") != null)
            {
                try
                {
                    Cluso = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Cluso").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("T1rif") != null)
            {
                try
                {
                    T1rif = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("T1rif").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("CatTerr") != null)
            {
                try
                {
                    // CatTerr is only stored here; Ss is not recomputed from it.
                    CatTerr = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CatTerr").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            
            if (xN.Attributes.GetNamedItem("NcatCarichi") != null)
            {
                try
                {
                    NcatCarichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("NcatCarichi").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            // Matrix sizes come from the number of comb rows and the cond count of the first row.
            // The new array is assigned before it is filled, so a shorter later row throws
            // partway, the exception is swallowed, and the matrix stays partly zero. An element
            // with no rows throws before the assignment, and the old matrix is kept.
            xN_ = xN.SelectSingleNode("MatrCombinazioni");
            if (xN_ != null)
            {
                try
                {
                    MatrCombinazioni = new double[xN_.SelectNodes("comb").Count, xN_.SelectSingleNode("comb").SelectNodes("cond").Count];
                    for (int i = 0; i < MatrCombinazioni.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrCombinazioni.GetLength(1); j++)
                        {
                            MatrCombinazioni[i, j] = clFunctionsGen.func_converti_string_to_db(xN_.SelectNodes("comb")[i].SelectNodes("cond")[j].InnerText);
                        }
                    }
                }
                catch { }
            }
            // MatrGammaCarichi and MatrGammaM use the same sizing and failure rules, with tipo
            // rows of gamma cells.
            xN_ = xN.SelectSingleNode("MatrGammaCarichi");
            if (xN_ != null)
            {
                try
                {
                    MatrGammaCarichi = new double[xN_.SelectNodes("tipo").Count, xN_.SelectSingleNode("tipo").SelectNodes("gamma").Count];
                    for (int i = 0; i < MatrGammaCarichi.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrGammaCarichi.GetLength(1); j++)
                        {
                            MatrGammaCarichi[i, j] = clFunctionsGen.func_converti_string_to_db(xN_.SelectNodes("tipo")[i].SelectNodes("gamma")[j].InnerText);
                        }
                    }
                }
                catch { }
            }
            xN_ = xN.SelectSingleNode("MatrGammaM");
            if (xN_ != null)
            {
                try
                {
                    MatrGammaM = new double[xN_.SelectNodes("tipo").Count, xN_.SelectSingleNode("tipo").SelectNodes("gamma").Count];
                    for (int i = 0; i < MatrGammaM.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrGammaM.GetLength(1); j++)
                        {
                            MatrGammaM[i, j] = clFunctionsGen.func_converti_string_to_db(xN_.SelectNodes("tipo")[i].SelectNodes("gamma")[j].InnerText);
                        }
                    }
                }
                catch { }
            }
            

            // MatrixParSis is replaced wholesale by the stored grid, which
            // Calcola_param_sismici_da_Tr then reads.
            xN_ = xN.SelectSingleNode("MatrixParSis");
            if (xN_ != null)
            {
                try
                {
                    MatrixParSis = new double[xN_.SelectNodes("row").Count, xN_.SelectSingleNode("row").SelectNodes("col").Count];
                    for (int i = 0; i < MatrixParSis.GetLength(0); i++)
                    {
                        for (int j = 0; j < MatrixParSis.GetLength(1); j++)
                        {
                            MatrixParSis[i, j] = clFunctionsGen.func_converti_string_to_db(xN_.SelectNodes("row")[i].SelectNodes("col")[j].InnerText);
                        }
                    }
                }
                catch { }
            }
            

            // -- neve
            if (xN.Attributes.GetNamedItem("neve_esiste") != null)
            {
                try
                {
                    // Snow fields are loaded as stored and neve_calcola is not invoked, so the
                    // stored neve_qsk and neve_qs survive even with neve_auto set.
                    neve_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_esiste").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_auto") != null)
            {
                try
                {
                    neve_auto = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_auto").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("neve_zona") != null)
            {
                try
                {
                    neve_zona = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_zona").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_z_slm") != null)
            {
                try
                {
                    neve_z_slm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_z_slm").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_coeff_termico") != null)
            {
                try
                {
                    neve_coeff_termico = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_coeff_termico").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_coeff_forma") != null)
            {
                try
                {
                    neve_coeff_forma = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_coeff_forma").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_esposizione_tipo") != null)
            {
                try
                {
                    neve_esposizione_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("neve_esposizione_tipo").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_ce") != null)
            {
                try
                {
                    neve_ce = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ce").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_ct") != null)
            {
                try
                {
                    neve_ct = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ct").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_alfa_falda") != null)
            {
                try
                {
                    neve_alfa_falda = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_alfa_falda").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_cf") != null)
            {
                try
                {
                    neve_cf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_cf").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_cf_espl") != null)
            {
                try
                {
                    neve_cf_espl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_cf_espl").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_qsk") != null)
            {
                try
                {
                    neve_qsk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qsk").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("neve_qs") != null)
            {
                try
                {
                    neve_qs = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qs").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
           // -- vento
            if (xN.Attributes.GetNamedItem("vento_esiste") != null)
            {
                try
                {
                    // Wind fields follow the same pattern; vento_condizioni_carico, at the end, is
                    // copied as raw text with no conversion.
                    vento_esiste = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_esiste").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("vento_zona") != null)
            {
                try
                {
                    vento_zona = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_zona").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_z_slm") != null)
            {
                try
                {
                    vento_z_slm = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_z_slm").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_dist_costa") != null)
            {
                try
                {
                    vento_dist_costa = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_dist_costa").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_Tempo_rit") != null)
            {
                try
                {
                    vento_Tempo_rit = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_Tempo_rit").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_classe_rug") != null)
            {
                try
                {
                    vento_classe_rug = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_classe_rug").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_classe_aperture") != null)
            {
                try
                {
                    vento_classe_aperture = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_classe_aperture").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_ct") != null)
            {
                try
                {
                    vento_ct = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_ct").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_cdinam") != null)
            {
                try
                {
                    vento_cdinam = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_cdinam").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_coeff_attrito") != null)
            {
                try
                {
                    vento_coeff_attrito = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_coeff_attrito").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_pressione") != null)
            {
                try
                {
                    vento_pressione = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_pressione").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_velocita") != null)
            {
                try
                {
                    vento_velocita = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_velocita").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_velocita_rif_vb") != null)
            {
                try
                {
                    vento_velocita_rif_vb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("vento_velocita_rif_vb").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_categoria_esposizione") != null)
            {
                try
                {
                    vento_categoria_esposizione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("vento_categoria_esposizione").Value);
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
            if (xN.Attributes.GetNamedItem("vento_condizioni_carico") != null)
            {
                try
                {
                    vento_condizioni_carico = xN.Attributes.GetNamedItem("vento_condizioni_carico").Value;
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Sets defaults so that every array indexed by calcola_Ss, the Tr getter and xml_write
        /// already exists with the expected size.
        /// </summary>
        public clParCalcolo()
        {
            Norme = new string[] { "EC5", "DM 14/01/2008" };
            
            // Default site coordinates, with four Ag values and matching Tcstar and F0, so spectra
            // can be computed before any lookup.
            latitudine = 41.9102251; 
            longitudine = 12.4470326;
            AgSLO = 0.039; AgSLD = 0.047; AgSLV = 0.091; AgSLC = 0.108;
            // Agmax stays at 1 until Calcola_param_sismici_da_Tr sets it from MatrixParSis.
            Agmax = 1;
            Tcstar = new double[] { 0.25, 0.27, 0.32, 0.34 };
            F0 = new double[] { 2.54, 2.54, 2.72, 2.77 };
            // Ss gets the eight slots xml_read insists on. calcola_Ss is not called here, so all
            // slots stay 0 until a seismic loader runs.
            Ss = new double[8];
            St_arrVal = new double[] { 1, 1.2, 1.2, 1.4 };
            Stati_limite_attiva = new int[] { 0, 0, 1, 0 };
            // Slot 0 is 0.08 / 3 ≈ 0.0267, slot 1 is 0.040, and the last two are 0.
            Spostam_relativi = new double[] { (80.0 / 1000.0) / 3.0, 40.0 / 1000.0, 0, 0 }; 
            Punti_INGV = new List<string[]>();
            // A 2×2 matrix, written and read as tipo rows of gamma cells.
            MatrGammaM = new double[,] { { 1.30, 1.00 }, { 1.50, 1.00 } };
            calcolo_sismico = 1;
            
            // Valori calcolati
            spettro = new clSpettro();
            // The caches start as four zeros and stay that way until Tb, Tc and Td are read.
            _Tb = new double[4];
            _Tc = new double[4];
            _Td = new double[4];            
            St = 1;
            I = 1;            
            q = 5;
            Xi = 5;
            sisma_ecc_acc = 0.05;
            gM = 2;
            gM_NL = 1;
            gM_beta = 1;
            k_beta = 0.5;
            k_vincoli_alfa = new double[] {0.83,3.33};
            k_ultimo_piano_cantilever = 1;
            lim_Lh = 0.4;            
            sisma_angolo_passo = 30;
            sisma_angoli = new double[1]; // interessa solo la lunghezza dell'array
            calcolo_aggregato_passo = 0.1;
            calcolo_aggregato_max_d = 200;
            
            classe_servizio = 1;
            Vn = 50;
            Cluso = 2;
            // With Vn 50 and Cluso 2 (cu 1), these give return periods of 30, 50, 475 and 975
            // years.
            Pvr = new double[] { 0.81, 0.63, 0.1, 0.05 };
            _Tr = new double[4];
            
            // Code -2 makes T1 the midpoint of Tb and Tc for slot 1.
            T1rif = -2;

            // Three by nine zeros: Calcola_param_sismici_da_Tr returns zero values until the grid
            // is filled, for example by xml_read.
            MatrixParSis = new double[3, 9];
            
            // CatTerr 2 selects the 1.00 to 1.20 band in calcola_Ss and x 1.10, y −0.20 in Cc.
            CatTerr = 2;

            // A 1×1 combination matrix, so xml_write has a non-null matrix to serialize.
            MatrCombinazioni = new double[1, 1];
            MatrGammaCarichi = new double[,] { { 1.30, 1.50, 1.50 }, { 1, 1, 1 } };
            
            // neve
            neve_auto = 1;
            // Label list whose index matches neve_zona, slot 0 being the unselected entry;
            // neve_esposizione_tipi below matches neve_esposizione_tipo the same way.
            neve_zona_elenco = new string[] { "non selezionata", "I Alpina", "I Mediterranea", "II", "III" };
            neve_coeff_termico = 1.00;
            neve_coeff_forma = 0.8;
            neve_esposizione_tipo = 1;
            neve_esposizione_tipi = new string[] { "non selezionata","ventosa", "normale", "riparata" };
            neve_ct = 1.00;
            neve_alfa_falda = 15;
            // neve_ce is not set here; neve_calcola assigns it from neve_esposizione_tipo on its
            // first run.
            neve_cf = 0.8;


            // vento
            vento_Tempo_rit = 50;
            vento_classi_rug = new string[] { "A", "B", "C","D" };
            vento_classi_aperture = new string[] { "A", "B", "C" };
            vento_ct = 1.00;
            vento_cdinam = 1.00;
            // Strings with comma decimals, unlike the '.' numbers inside vento_zona_elenco.
            vento_coeff_attrito_arr = new string[] { "0,01", "0,02", "0,04" };
            vento_categorie_esposizione = new string[] { "I", "II", "III","IV","V" };
            // Empty rather than null so that xml_write can call ToString on it.
            vento_condizioni_carico = "";


        }
    }
}
