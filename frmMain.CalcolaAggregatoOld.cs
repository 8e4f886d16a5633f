/*
 * Builds the aggregate checks, spreads copies of them to every wall and every floor above zero,
 * and gives each wall random csic ranges bounded by a fixed table per level. From those ranges it
 * fills one random array per check for each wall, then folds wall ranges into floor ranges and
 * floor ranges into the project range. Finally it switches the 3D view and shows the first check's
 * results. The second method copies the project's seismic parameters into a clParCalcolo, then
 * derives Ss, the spectrum points and the nearest points from a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using System.Xml.Serialization;
using System.Resources;

namespace elraTro{
    public partial class frmMain : Form {
        
        #region verifiche aggregati

        private void calcola_aggregato_old(){
            // With no floors or no walls there is nothing to spread the checks over, so the method
            // leaves before touching ProgettoAggregati.
            if (piani.Count == 0 || pareti.Count == 0) { return; }
            // The wait cursor stays on until the aggregation and min/max folding finish, then the
            // method sets it back before the message box.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // 1 SLV  2 dir
            int sl_aggregato_min=1;
            int sl_aggregato_max = 2;

            int i, j;
            // Each check list below gets fresh clVerifica_Aggregati objects, so walls, floors and
            // the project never share one instance.
            clVerifica_Aggregati ver= new clVerifica_Aggregati();
            // 0 (SLO) 1(SLD) 2 (SLV) 3 (SLC)
            string[] sls = { "SLO", "SLD", "SLV", "SLC" };
            // Replacing the list resets the project checks; numero is its Count + 1, so numbers
            // run 1, 2 in insertion order.
            ProgettoAggregati.Verifiche = new List<clVerifica_Aggregati>();
            for (i = 0; i < sl_aggregato_min; i++) { 
            for(j=0;j<sl_aggregato_max;j++){
                ver = new clVerifica_Aggregati();
                ver.numero=ProgettoAggregati.Verifiche.Count + 1;
                ver.SL = 2;
                ver.direzione = j;
                ver.attiva = 0;
                if (i == 3) { ver.attiva = 1; } // verifica SLC di dafault
                ver.csic_min = -1;
                ver.csic_max = -1;
                ver.descrizione = sls[i];
                ProgettoAggregati.Verifiche.Add(ver);
            }
            }
            // Returns early, while the wait cursor is still on, if the loops above produced no
            // check.
            if (ProgettoAggregati.Verifiche.Count == 0) { return; }
            // The displayed direction and limit state start from the first check, the same one
            // shown at the end.
            VisRis_Aggregato_Dir = ProgettoAggregati.Verifiche[0].direzione;
            VisRis_Aggregato_SL = ProgettoAggregati.Verifiche[0].SL;

            // imposta ad ogni parete le verifiche e l'array delle csic_paese
            foreach (clParete par in pareti) {
                // A foreach variable cannot be passed by ref, so it is copied into a local first.
                clParete newpar = par;
                clFunctionsGen.parete_verifica_aperture(ref  newpar);
                // The row count of Arr_Lx sets the length of every per-check array for this wall.
                int n_c = par.Arr_Lx.GetLength(0);
                 par.ListCsicMaschi=new List<double[]>();
                par.Verifiche_Aggregati = new List<clVerifica_Aggregati>();
                // Wall checks mirror the project checks index for index, so index j means the same
                // check on walls, floors and the project.
                for (i = 0; i < ProgettoAggregati.Verifiche.Count; i++) {
                    ver = new clVerifica_Aggregati();
                    ver.numero = ProgettoAggregati.Verifiche[i].numero;
                    ver.SL = ProgettoAggregati.Verifiche[i].SL;
                    ver.direzione = ProgettoAggregati.Verifiche[i].direzione;
                    ver.attiva = ProgettoAggregati.Verifiche[i].attiva;
                    ver.csic_min = -1;
                    ver.csic_max = -1;
                    ver.descrizione = ProgettoAggregati.Verifiche[i].descrizione;
                    par.Verifiche_Aggregati.Add(ver);
                    // Zero-filled array that gets replaced once the random values are generated
                    // further down.
                    double[] csicM = new  double[n_c];
                    par.ListCsicMaschi.Add(csicM);

                }
            }
            // imposta ad ogni piano le verifiche e l'array delle csic_paese
            foreach (clPiano piano in piani) {
                // Floor 0 gets no checks, so the later folding reaches floors through piani[i +
                // 1].
                if (piano.numero == 0) { continue;}
                piano.Verifiche = new List<clVerifica_Aggregati>();
                for (i = 0; i < ProgettoAggregati.Verifiche.Count; i++) {
                    ver = new clVerifica_Aggregati();
                    ver.numero = ProgettoAggregati.Verifiche[i].numero;
                    ver.SL = ProgettoAggregati.Verifiche[i].SL;
                    ver.direzione = ProgettoAggregati.Verifiche[i].direzione;
                    ver.attiva = ProgettoAggregati.Verifiche[i].attiva;
                    ver.csic_min = -1;
                    ver.csic_max = -1;
                    ver.descrizione = ProgettoAggregati.Verifiche[i].descrizione;
                    piano.Verifiche.Add(ver);
                }
            }
            
                // One unseeded generator drives every random value below, so two runs give
                // different ranges.
                System.Random rd = new System.Random();
                double t;
                double campo;
                double[] csic_car_dir = { 0.76 , 0.90 ,1.60 };
                        double csic_min,  csic_max;
                        int n1, n2;
                        double [] vett; //vettore csic_max a ingresso delle pareti con Nch>1
                        double min, max;

                        // Six buckets, one per level; each level has its own bounds in
                        // csic_car_dir.
                        List<clParete>[] lstpar = new List<clParete>[6];
                        for (i = 0; i < lstpar.Length; i++) { lstpar[i] = new List<clParete>(); }
                        // Expects piano in 1..6: any other value indexes outside lstpar and
                        // throws, uncaught here.
                        foreach (clParete par in pareti) { lstpar[par.piano - 1].Add(par); }
                       
                        // viene fatta direzione x e y insieme
                        for (i = 0; i < lstpar.Length; i++)
                        {
                            // Bounds for the current level: [0] lower bound for direction 0, [1]
                            // lower bound for direction 1, [2] common upper bound.
                            if (i == 0) { csic_car_dir[0] = 0.76; csic_car_dir[1] = 0.90; csic_car_dir[2] = 1.60; }
                            if (i == 1) { csic_car_dir[0] = 1.19; csic_car_dir[1] = 1.01; csic_car_dir[2] = 2.20; }
                            if (i == 2) { csic_car_dir[0] = 0.88; csic_car_dir[1] = 0.73; csic_car_dir[2] = 2.50; }
                            if (i == 3) { csic_car_dir[0] = 1.13; csic_car_dir[1] = 0.96; csic_car_dir[2] = 2.10; }
                            if (i == 4) { csic_car_dir[0] = 1.67; csic_car_dir[1] = 1.61; csic_car_dir[2] = 3.00; }
                            if (i == 5) { csic_car_dir[0] = 4.04; csic_car_dir[1] = 3.84; csic_car_dir[2] = 7.00; }
                            csic_min = csic_car_dir[0];
                            // csic_max here is a span, not a maximum: for level 0 it is 1.60 -
                            // 0.76 = 0.84, so direction-0 minima fall in [0.76, 1.60).
                            csic_max = csic_car_dir[2] - csic_car_dir[0];
                            campo = csic_car_dir[1] - 0;
                            // For level 0, campo = 0.90 and t = 1.60 - 0.90 = 0.70, so direction-1
                            // minima fall in [0.90, 1.60).
                            t = csic_car_dir[2] - csic_car_dir[1];
                            // One wall per direction is forced to the exact lower bound, so the
                            // level's minimum equals the table value; on an empty level Next(0, 0)
                            // returns 0 and the loop below does not run.
                            n1 = rd.Next(0, lstpar[i].Count);
                            n2 = rd.Next(0, lstpar[i].Count);
                            for (j = 0; j < lstpar[i].Count; j++)
                            {
                                clParete par = lstpar[i][j];
                                // Index 0 and 1 are the two checks built above, direction 0 and
                                // direction 1.
                                if (j == n1) { par.Verifiche_Aggregati[0].csic_min = csic_car_dir[0]; }
                                else{par.Verifiche_Aggregati[0].csic_min = csic_min + csic_max * rd.NextDouble();}
                                // The maximum lies between the wall's minimum and the upper bound:
                                // minimum 1.00, bound 1.60, draw 0.5 gives 1.00 + 0.60 × 0.5 =
                                // 1.30.
                                par.Verifiche_Aggregati[0].csic_max = par.Verifiche_Aggregati[0].csic_min + (csic_car_dir[2] - par.Verifiche_Aggregati[0].csic_min) * rd.NextDouble();
                                // A wall with a single Arr_Lx row gets a zero-width range.
                                if(par.Arr_Lx.GetLength(0)==1){par.Verifiche_Aggregati[0].csic_max=par.Verifiche_Aggregati[0].csic_min;}
                                if (j == n2) { par.Verifiche_Aggregati[1].csic_min = csic_car_dir[1]; }
                                else{par.Verifiche_Aggregati[1].csic_min = campo + t * rd.NextDouble();}
                                par.Verifiche_Aggregati[1].csic_max = par.Verifiche_Aggregati[1].csic_min + (csic_car_dir[2] - par.Verifiche_Aggregati[1].csic_min) * rd.NextDouble();
                                if (par.Arr_Lx.GetLength(0) == 1) { par.Verifiche_Aggregati[1].csic_max = par.Verifiche_Aggregati[1].csic_min; }
                            }
                        }


                        // PRODUCE ARRAY DI CSIC MASCHIO POSITIVO IN DIREZIONE X E Y
                        foreach (clParete par in pareti)
                        {
                            // n1 and n2 pick rows per wall, so each check on a wall uses the same
                            // chosen rows.
                            int Nch = par.Arr_Lx.GetLength(0);
                                 n1 = rd.Next(0, Nch);
                                 n2 = rd.Next(0, Nch);
                                for (j = 0; j < par.Verifiche_Aggregati.Count; j++)
                                {
                                    // A fresh array per check, sized to this wall's Arr_Lx rows.
                                    vett = new double[Nch];
                                    min = par.Verifiche_Aggregati[j].csic_min;
                                    max = par.Verifiche_Aggregati[j].csic_max;
                                    for (i = 0; i < Nch; i++)
                                    {
                                        vett[i] = min + (max - min) * rd.NextDouble();
                                        if (i == n1) { vett[n1] = min; }
                                        if (i == n2) { vett[n2] = max; }
                                        if (i == n2) { vett[i] = min; }
                                        else{vett[i] = min + (max - min) * rd.NextDouble();}
                                        
                                    }
                                    // Replaces the zero-filled placeholder at index j, which stays
                                    // aligned with Verifiche_Aggregati[j].
                                    par.ListCsicMaschi[j] = vett;
                                }
                        }

                        // Folds walls into floors and floors into the project; level i of lstpar
                        // maps to piani[i + 1], skipping floor 0.
                        for (i = 0; i < lstpar.Length; i++)
                        {
                            // The empty catch swallows any exception, such as a missing floor for
                            // a level, and moves on to the next level.
                            try
                            {
                                clPiano piano = piani[i + 1];
                                if (piano == null) { continue; }
                                for (j = 0; j < piano.Verifiche.Count; j++)
                                {
                                    // Resetting to -1 makes the first wall seed the floor values
                                    // before the smaller/larger comparisons apply.
                                    piano.Verifiche[j].csic_min = -1;
                                    piano.Verifiche[j].csic_max = -1;
                                    foreach (clParete par in lstpar[i])
                                    {
                                        // Keeps the smallest wall minimum, e.g. walls with 0.90
                                        // and 0.76 leave the floor minimum at 0.76.
                                        if ((par.Verifiche_Aggregati[j].csic_min < piano.Verifiche[j].csic_min) || (piano.Verifiche[j].csic_min == -1))
                                        { piano.Verifiche[j].csic_min = par.Verifiche_Aggregati[j].csic_min; }
                                        if ((par.Verifiche_Aggregati[j].csic_max > piano.Verifiche[j].csic_max) || (piano.Verifiche[j].csic_min == -1))
                                        { piano.Verifiche[j].csic_max = par.Verifiche_Aggregati[j].csic_max; }
                                    }
                                    // The project range only widens across floors; while its
                                    // csic_max is still -1, the first floor seeds both ends.
                                    if ((piano.Verifiche[j].csic_min < ProgettoAggregati.Verifiche[j].csic_min) || (ProgettoAggregati.Verifiche[j].csic_max == -1))
                                    {
                                        ProgettoAggregati.Verifiche[j].csic_min = piano.Verifiche[j].csic_min;
                                    }
                                    if ((piano.Verifiche[j].csic_max > ProgettoAggregati.Verifiche[j].csic_max) || (ProgettoAggregati.Verifiche[j].csic_max == -1))
                                    {
                                        ProgettoAggregati.Verifiche[j].csic_max = piano.Verifiche[j].csic_max;
                                    }
                                }
                            }
                            catch { }
                        }



                        // Cursor goes back to default before the blocking completion message.
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        MessageBox.Show("Calcolo aggregato terminato");



                        // After the calculation, the view switches to shaded rendering and the
                        // VISW 3D view, with the matching menu and toolbar items checked.
                        VisRender = "SHADEON"; VD1.CommandAction.View3D("SHADEON");
                        Vis3D = "VISW"; VD1.CommandAction.View3D("VISW");
                        VISW.Checked = true; tsbL_rend_SHADEON.Checked = true;
                        // Results start from level 1, matching the "liv1" passed below.
                        piano_attivo = 1;
                        // At least one of the two result buttons must be checked; the first is
                        // chosen if neither is.
                        if(!tsbTop_VisRis1.Checked && !tsbTop_VisRis2.Checked){tsbTop_VisRis1.Checked=true;}
                        // A 2D aggregate view is swapped for the full 3D one.
                        if (tsb_aggregati_view2D.Checked) { tsb_aggregati_view2D.Checked = false; tsb_aggregati_view3D_all.Checked = true; }
                        // Shows results for the first check, the same direction and limit state
                        // stored before the random ranges were drawn.
                        if (ProgettoAggregati.Verifiche.Count > 0) { visualizza_risultati_aggregato("liv1", ProgettoAggregati.Verifiche[0].direzione, ProgettoAggregati.Verifiche[0].SL); }
        }
        /// <summary>
        /// Fills ParCal in place from Progetto; values the methods called below may use are all set
        /// before those calls.
        /// </summary>
        private void calcola_paramsismici_progetto_to_paramcalcolo(ref clParCalcolo ParCal){
            
            ParCal.F0 = Progetto.F0;
            ParCal.Ss = Progetto.Ss;
            ParCal.St = Progetto.St;
            ParCal.Tb = Progetto.Tb ;
            ParCal.Tc = Progetto.Tc;
            ParCal.Td = Progetto.Td;
            ParCal.q = Progetto.q ;
            ParCal.Agmax = Progetto.Agmax;
            ParCal.Agmin = Progetto.Agmin;
            ParCal.AgSLC = Progetto.AgSLC;
            ParCal.AgSLD = Progetto.AgSLD;
            ParCal.AgSLO = Progetto.AgSLO;
            ParCal.AgSLV = Progetto.AgSLV;
            ParCal.T1rif = Progetto.T1rif ;
            // Ss is recomputed after the Ag values and T1rif are copied, not kept from Progetto.
            ParCal.calcola_Ss();
            ParCal.H=Progetto.H;
            ParCal.latitudine=Progetto.latitudine;
            ParCal.longitudine=Progetto.longitudine;

            // Spectrum points are built from the ParCal just filled, passed by ref.
            ParCal.spettro.calcola_punti_spettro(ref ParCal);
            // The CSV is read from the files folder under the application startup path.
            string s_path_db = Path.Combine(Path.Combine(Application.StartupPath, "files"), "INGV_allB.csv");
                // The four points closest to the copied latitude and longitude are stored on
                // ParCal.
                ParCal.Punti_INGV = clFunctionsGen.INGV_get_4_closest_pt(ParCal.latitudine, ParCal.longitudine, s_path_db);
        
        }
        #endregion
    }
}
