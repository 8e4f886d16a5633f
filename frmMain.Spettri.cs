/*
 * Holds part of the main form's logic: copying walls into the wall list, drawing force arrows and
 * seismic response spectra in the VD1 drawing control, recomputing wall and floor geometry, and
 * managing the project work directory, the XML configuration file and project opening. The drawing
 * methods read MatrSpettri, Progetto and Settings and write entities into VD1.ActiveDocument. The
 * geometry methods share the pareti, piani and fili lists and adjust each other's results. For
 * example, verifica_geometria_input calls ricalcola_cantonali. file_salva_config and
 * file_leggi_config keep the recent-projects list and a few flags in the file at fileConfig, and
 * file_leggi_config creates that file through file_salva_config when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Linq;
using System.Xml;
using System.IO;
using VDProLib5;
namespace elraTro
{
    public partial class frmMain : Form
    {

        #region "disegno pareti"
        private void insert_parete(clParete parete)
        {
            // Builds a new clParete field by field instead of adding the caller's object.
            // Reference members such as fori and materiale are assigned, not rebuilt, so the copy
            // shares them with the source.
            clParete p1 = new clParete();
            p1.nome = parete.nome;
            p1.b = parete.b;
            p1.fori = parete.fori;
            p1.h = parete.h;
            p1.materiale = parete.materiale;
            p1.materiale.numero = parete.materiale.numero;
            p1.numero = parete.numero;
            p1.Rz = parete.Rz;
            p1.s = parete.s;
            p1.x = parete.x;
            p1.y = parete.y;
            p1.z = parete.z;
            p1.descrizione = parete.descrizione;
            p1.filoFin = parete.filoFin;
            p1.filoIn = parete.filoIn;
            p1.piano = parete.piano;
            
            // Contains uses clParete's own equality. When it reports the copy as present, a
            // message names the wall before the copy is added.
            if (pareti.Contains(p1))
            {
                string m=parete.nome + " già esistente";
                MessageBox.Show(m);
                pareti.Add(p1);
                return;
            }
            pareti.Add(p1);
            return;
        }

        #endregion

        #region "disegni spinte e vincoli"

    
        /// <summary>
        /// procedura per indicare una freccia nella posizione del vincolo
        /// 
        /// il blocco è quello in cui applicare la forza
        /// 
        /// </summary>
        private void disegna_forza(double[] Pt, double entità, double angolo, string blocco, string testo)
        {
            // A zero force draws nothing. Otherwise the arrow is built in a new block whose name
            // is "forza" plus the target block name, a dash and the magnitude.
            if (entità==0) return;
            vdLine nwline;
            double scala;
            double n=Math.Round(entità,2);
            string txtTesto =n.ToString();
            double scala123 = Settings.Schema_scala_forze;
            // Arrow-head size is 10% of the magnitude. For entità = 50 the shaft runs from the
            // origin to (50,0) and the two head strokes end at (45,5) and (45,-5).
            scala = 0.1 * (entità);
            
            angolo = PI * angolo / 180;
            double[] Pt0=new double[2];
            double[] freccia2=new double[2]{Pt0[0]+ entità,Pt0[1] };
            double[] Pt1=new double[2]{freccia2[0]-scala,scala};
            double[] Pt11=new double[2]{freccia2[0]-scala,-scala};
            double[] testopos=new double[2];
            // Forces the first layer of the document to be active so the new lines land there.
            VD1.ActiveDocument.ActiveLayer = VD1.ActiveDocument.Layers[0].LayerName;

            vdBlock vincolo=VD1.ActiveDocument.Blocks.FindName(blocco); // seleziono l'oggetto vincolo
            vdBlock nwblock=VD1.ActiveDocument.Blocks.Add("forza" + blocco + "-" + entità, Pt0);
            nwline = nwblock.AddLine(Pt0, freccia2);
            // Each line is drawn at the origin, then moved to Pt and rotated about Pt, so the
            // arrow tip points along the requested angle from the constraint position.
            nwline.Move(Pt0, Pt);
            nwline.Rotate(Pt , angolo);
            nwline.Thickness = 1;

            nwline = nwblock.AddLine(freccia2, Pt1);
            nwline.Move(Pt0, Pt);
            nwline.Rotate(Pt , angolo);
            nwline = nwblock.AddLine(freccia2, Pt11);
            nwline.Move(Pt0, Pt);
            nwline.Rotate(Pt , angolo);
            // The label is anchored at the end point of the last head stroke, shifted by a
            // fraction of the head size.
            testopos = (double[])nwline.EndPoint;
            testopos[0] += scala * Math.Cos(PI * angolo / 180);
            testopos[1] += -2 * scala * Math.Sin(PI * angolo / 180);
            
            nwblock.AddText(testo, testopos, 10);
            // Pt is the caller's array and is modified here, so the caller sees the label's y
            // coordinate afterwards.
            Pt[1]= testopos[1];
            if (angolo == 180) {
                Pt[0] = testopos[0]- nwblock.Last.Length;
                nwblock.Last.Move(testopos, Pt);
            }
            // When the constraint block does not exist yet, the arrow block stays defined in the
            // document but is not inserted anywhere.
            if (vincolo == null) { return; }              // nel caso di progetto nuovo (non attivato dal codice ma a mano, non esiste ancora il blocco
            // Inserts the arrow block inside the constraint block at its origin with unit scale
            // and no rotation, so the arrow moves with the constraint.
            vdInsert vincoloforza=vincolo.InsertBlock(Pt0, nwblock.Name,1,1,0);
            vincoloforza.Invalidate();
        }
        
        #endregion
        
        #region "insert foro parete"
        private void insert_foro(int num_parete, clForo foro)
        {
            // trova_elemento returns the list index of the wall with this number, and the hole is
            // appended to that wall's fori collection.
            int i=trova_elemento("parete", num_parete);
            clParete p=pareti[i];
            p.fori.Add(foro);
        }
        public void posizione_default_tirante(clTirante tirante)
        {
            // If no wall matches numero_parete_in, the defaults of a fresh clParete are used for
            // the size.
            clParete p=new clParete();
            foreach (clParete parete in pareti)
            {
               if (parete.numero==tirante.numero_parete_in) { p=parete; break; } 
            }
            {
                double b = p.b;
                double h = p.h;
                // Default tie-rod position is mid-width and 30 units below the top. For b = 400
                // and h = 300 it becomes (200, 270).
                tirante.Pos[0] = b / 2;
                tirante.Pos[1] = h - 30;
            }
        }
        #endregion
        
        #region "schemaforze"
        public void disegna_schemaforze()
        {
            double[] P=new double[2];
            // Loads are recomputed per wall only when the structure height is positive. Otherwise
            // a warning is written to RTB1.
            if (Progetto.H>0) {
                foreach (clParete p in pareti) {
                    foreach (clCarico c in p.carichi) {
                        calcola_carichi(p);
                        calcola_scarico_pareti(p);
						P[0] = p.y+p.dyi+p.s/2+10; 
						P[1] = c.Hc; 
                    }
                }
            }
            else{
                RTB1.Text = "Attenzione H struttura=0;";
            }
        }
        #endregion

        #region spettri

        /// <summary>
        /// Draws one spectrum, or with "" or "tutti" all six in sequence. Grid and axes are drawn
        /// once, then each enabled spectrum's curve and title are drawn, and finally the period T1
        /// marker and the zoom are set.
        /// </summary>
        public void disegna_spettri(string spettro)
        {
            int j = 0;
            double ag = 0.0;
            // Drawing scale: gSa becomes 200 units per second of period on the x axis and htot
            // 1000 units per g on the y axis. For example T = 0.5 s maps to x = 100 and 0.3 g to y
            // = 300.
            double gSa = 20;
            double scale = 10;
            double lenfine = 0.8;
            double htot = 0;
            double[] PtCD = new double[2] { 0, 0 };
            double[] PtDE = new double[2] { 4, 0 };
            double[] Pt2 = new double[2] { 0, 0 };
            double[] Pt3 = new double[2] { 0, 0 };
            double[] Pt1 = new double[2] { 0, 0 };
            double[] Pt0 = new double[2] { 0, 0 };
            double[] testopos = new double[2] { 0, 0 };
            int iter = 0;
            int sw = 0;
            double T = 0;
            string txtTesto = "";
            double moltiplicatore = 1;
            string txtSpettro = "";
            bool conlineeSe = true;
            double Se_max = 0.0;
            double[] PtA = new double[2] { 0, 0 };
            double[] PtB = new double[2] { 0, 0 };
            double[] PtC = new double[2] { 0, 0 };
            double[] PtD = new double[2] { 0, 0 };
            double[] PtE = new double[2] { 0, 0 };
            double Tb, Tc, Td, TTT;
            string display_Se = "";
            bool swdisegnatextSe = true;
            bool op = true;
            int k1 = 0;
            // Pen colours indexed by k1, one per spectrum in the order SLO, SLD, SeSLV, SdSLV,
            // SeSLC, SdSLC.
            string[] scolori = new string[6] { "(250,50,0)", "(255,0,0)", "(0,0,64)", "(0,50,150)", "(0,130,0)", "(60,255,60)" };
            vdLine forma;
            vdPolyline formaSpline;
            vdText testotxtSpettro;
            double Tvar;
            double[,] v, v1;

            // calcola_punti_spettro is called first so MatrSpettri holds current values before any
            // row is read.
            calcola_punti_spettro();
            // All existing entities are erased, so each call redraws the chart from scratch.
            VD1.ActiveDocument.Entities.EraseAll();

            TTT=Progetto.T1;

            if (spettro == "") { spettro = "tutti"; }

            // In "tutti" mode sw = 1, the per-spectrum Se label is not redrawn after the loop, and
            // the loop starts from SeSLC.
            if (spettro == "tutti") { sw = 1; display_Se = ""; swdisegnatextSe = false; spettro = "SeSLC"; }
            gSa = gSa * scale;
            htot = 100 * scale;
            
            while (true)
            {
                moltiplicatore = 1;

                // The switch is case-insensitive. j selects the MatrSpettri row and the Progetto
                // arrays. k1 selects the colour and the stampa_spettri flag, where 0 disables
                // drawing that spectrum.
                switch (spettro.ToLower())
                {
                    case "slo":
                        j = 0;
                        double eta;
                        eta=Progetto.eta;
                        moltiplicatore = 1;
                        txtSpettro = "spettro elastico S.L. OPERATIVITA'";
                        conlineeSe = true;
                        display_Se = "Se = " + Math.Round(Sed(TTT, j, conlineeSe),3).ToString() ;
                        op = true;
                            if (Progetto.settings.stampa_spettri[0]==0) { op = false; }               
                        k1 = 0;
                        break;



                    case "sld":
                        j = 1;
                        eta = Progetto.eta;
                        moltiplicatore = 1;
                        txtSpettro = "spettro elastico S.L. DANNO";
                        conlineeSe = true;
                        display_Se = "Se = " + Math.Round(Sed(TTT, j, conlineeSe),3).ToString();
                        op = true;
                            if (Progetto.settings.stampa_spettri[1]==0) { op = false; }               
                            k1 = 1;
                        break;
                    case "seslv":
                        j = 2;
                        eta = Progetto.eta;
                        moltiplicatore = 1;
                        txtSpettro = "spettro elastico S.L. SALV. VITA";
                        conlineeSe = true;
                        display_Se = "Se = "  + Math.Round(Sed(TTT, j, conlineeSe),3).ToString() ;
                        op = true;
                            if (Progetto.settings.stampa_spettri[2]==0) { op = false; }               
                            k1 = 2;
                        break;
                    case "sdslv":
                        j = 2;
                        // Design spectra pass Progetto.q as the multiplier and call Sed with
                        // conlineeSe false, while elastic spectra use 1 and true.
                        moltiplicatore = Progetto.q;
                        txtSpettro = "spettro di progetto S.L. SALV. VITA (q=" + moltiplicatore + ")";
                        conlineeSe = false;
                        display_Se = "Sd = "  + Math.Round(Sed(TTT, j, conlineeSe),3).ToString();
                        op = true;
                            if (Progetto.settings.stampa_spettri[3]==0) { op = false; }
                            k1 = 3;
                        break;
                    case "seslc":
                        j = 3;
                        eta = Progetto.eta;
                        moltiplicatore = 1;
                        txtSpettro = "spettro elastico S.L. COLLASSO";
                        conlineeSe = true;
                        display_Se = "Se = " + Math.Round(Sed(TTT, j, conlineeSe),3).ToString();
                        op = true;
                            if (Progetto.settings.stampa_spettri[4]==0) { op = false; }               
                            k1 = 4;
                        break;
                    case "sdslc":
                        j = 3;
                        moltiplicatore = Progetto.q;
                        txtSpettro = "spettro di progetto S.L. COLLASSO (q=" + moltiplicatore + ")";
                        conlineeSe = false;
                        display_Se = "Sd = "  + Math.Round(Sed(TTT, j, conlineeSe),3).ToString() ;
                        op = true;
                            if (Progetto.settings.stampa_spettri[5]==0) { op = false; }
                            k1 = 5;
                        break;
                    default:
                        break;
                    }

                // Row j of MatrSpettri supplies ag, Tb, Tc, Td in columns 0 to 3 and the plateau
                // ordinate in column 4.
                ag = MatrSpettri[j, 0];
                Tb = MatrSpettri[j, 1];
                Tc = MatrSpettri[j, 2];
                Td = MatrSpettri[j, 3];
                Progetto.calcola_Ss();
                double S2=Progetto.Ss[j];

                if (Progetto.Ss[j + 4] != 0) {
                    double Ss2 = Progetto.Ss[j + 4];
                    double St2=Progetto.St;
                }

                double F0=Progetto.F0[j];

                PtA[0] = 0;
                PtA[1] = ag;

                PtB[0] = Tb;
                PtB[1] = MatrSpettri[j, 4];

                PtC[0] = Tc;
                PtC[1] = MatrSpettri[j, 4];

                PtCD[0] = (Tc + Td) / 2;
                if (PtCD[0] > 0) { PtCD[1] = PtB[1] * Tc / PtCD[0]; }

                PtD[0] = Td;
                PtD[1] = PtB[1] * Tc / Td;

                PtE[0] = 4;
                PtE[1] = PtD[1] * Td * Td / Math.Pow(PtE[0], 2);

                PtDE[0] = (Td + PtE[0]) / 2;
                if (PtDE[0] > 0) { PtDE[1] = PtB[1] * Tc * Td / (Math.Pow(PtDE[0], 2)); }
                                
                PtA[0] = 0;
                // Ordinates of the corner points come from Sed at 0, Tb and Tc. The intermediate
                // points are derived from PtB so the curve decays as 1/T between Tc and Td and as
                // 1/T² from Td to 4 s.
                PtA[1] = Sed(0,j, conlineeSe);
        
                PtB[0] = Tb;
                PtB[1] = Sed(Tb,j, conlineeSe);
                // Se_max keeps the largest plateau ordinate seen across all passes. It sets the
                // height of the T1 marker line.
                if (Se_max<PtB[1])
                {
                    Se_max = PtB[1];
                }
        
                PtC[0] = Tc;
                PtC[1] = Sed(Tc,j, conlineeSe);
                
                PtCD[0] = (Tc + Td) / 2;
                if (PtCD[0] > 0) { PtCD[1] = PtB[1] * Tc / PtCD[0]; }

                PtD[0] = Td;
                PtD[1] = PtB[1] * Tc / Td;

                PtE[0] = 4;
                PtE[1] = PtD[1] * Td * Td / Math.Pow(PtE[0], 2);

                PtDE[0] = (Td + PtE[0]) / 2;
                // Example: PtB = 0.6, Tc = 0.5, Td = 2 gives PtD = 0.15, PtE at 4 s = 0.15·4/16 =
                // 0.0375, and PtDE at 3 s = 0.6·0.5·2/9 ≈ 0.067.
                if (PtDE[0] > 0) { PtDE[1] = PtB[1] * Tc * Td / (Math.Pow(PtDE[0], 2)); }

                // Axes and grid are drawn for a single spectrum, or only on the first (SeSLC) pass
                // in "tutti" mode, so they are not duplicated.
                if (sw == 0 || spettro == "SeSLC")
                {
                    // linee orizzontali e verticali
                    Pt3[0] = Pt0[0];
                    // Chart height is the SeSLC/current plateau rounded up to a tenth of g. For
                    // example 0.73 g becomes 0.8 g, that is 800 units.
                    lenfine =Math.Ceiling(PtC[1] * 10) / 10;

                    Pt3[1] = lenfine * htot;
                    forma = VD1.ActiveDocument.Entities.AddLine(Pt0, Pt3);
                    forma.PenColor.StringValue = "(0, 0, 0)"; 
                    Pt3[0] = 4 * gSa;
                    Pt3[1] = Pt0[0];
                    forma = VD1.ActiveDocument.Entities.AddLine(Pt0, Pt3);
                    forma.PenColor.StringValue = "(0, 0, 0)";

                    // aggiungo linee verticali ad intervalli
                    Tvar = 0.5;
                    Pt3[0] = Pt0[0];
                    Pt3[1] = Pt0[1];
                    Pt1[0] = Pt3[0];
                    Pt1[1] = lenfine * htot;
                    
                    // Vertical grid lines every 0.5 s up to 4 s. With gSa = 200 the 9th step
                    // reaches x = 900 > 800 and stops. From the 6th line on they are 0.2·htot
                    // shorter.
                    for (iter = 1; iter < 100; iter = iter + 1)
                    {
                        if (iter == 6) {
                            Pt1[1] = Pt1[1] - 0.2 * htot;
                        }
                        Pt3[0] = Pt3[0] + gSa * Tvar;
                        Pt1[0] = Pt3[0];
                        Pt2[0] = Pt3[0];
                        Pt2[1] = Pt3[1] - 2;

                        if (Pt3[0] > 4 * gSa) { break; }
                        // linee
                        forma = VD1.ActiveDocument.Entities.AddLine(Pt3, Pt1);
                        forma.PenColor.StringValue = "(200, 200, 200)";
                        // numero
                        T = iter * Tvar;
                        txtTesto = T.ToString();
                        testotxtSpettro = VD1.ActiveDocument.Entities.AddText(txtTesto, Pt2, scale);
                        testotxtSpettro.PenColor.StringValue = "(200, 200, 200)";
                    }
                    testopos[1] = lenfine * htot;
                
                    // linee orizzontali ogni 0.1
                    Tvar = 0.1;
                    Pt3[0] = Pt0[0];
                    Pt3[1] = Pt0[1];
                    Pt1[0] = Pt3[0] + (4 * gSa);
                    Pt1[1] = Pt3[1];
                    // Horizontal grid lines every 0.1 g up to lenfine. Near the top they are
                    // shortened by 1.5·gSa, and the title column x is taken from the last line
                    // end.
                    for (iter = 1; iter < 100; iter = iter + 1)
                    {
                        if (iter == (lenfine * 10) - 1) {
                            Pt1[0] = Pt1[0] - (1.5 * gSa);
                        }
                        Pt3[1] = Pt3[1] + htot * Tvar;
                        Pt1[1] = Pt3[1];
                        Pt2[0] = Pt3[0] - 2 * scale;
                        Pt2[1] = Pt3[1] ;
                        if (Pt3[1] > lenfine * htot) { break; }
                        // linee
                        forma = VD1.ActiveDocument.Entities.AddLine(Pt3, Pt1);
                        forma.PenColor.StringValue = "(200, 200, 200)";
                        // numero
                        T = iter * Tvar;
                        txtTesto = T.ToString();
                        testotxtSpettro = VD1.ActiveDocument.Entities.AddText(txtTesto, Pt2, scale);
                        testotxtSpettro.PenColor.StringValue = "(200, 200, 200)";
                    }
                  
                    testopos[0] = Pt1[0] + 0.05 * gSa;
                }

                // op is false when the spectrum's print flag is 0, so grid drawing still happens
                // but no curve or title is added for it.
                if (op == true)
                {
                    // Each drawn title goes 1.5·scale below the previous one. In "tutti" mode
                    // testopos is set only on the first pass, so titles stack downward.
                    testopos[1] = testopos[1] - 1.5 * scale;
                    txtTesto = txtSpettro;
                    testotxtSpettro = VD1.ActiveDocument.Entities.AddText(txtTesto, testopos, scale);
                    testotxtSpettro.PenColor.StringValue = scolori[k1];
                    Pt3[0] = gSa * PtA[0];
                    Pt3[1] = htot * PtA[1];
                    Pt1[0] = gSa * PtB[0];
                    Pt1[1] = htot * PtB[1];
                    T = Math.Round(PtB[1],4);
                    forma = VD1.ActiveDocument.Entities.AddLine(Pt3, Pt1);
                    forma.PenColor.StringValue = scolori[k1];
                    Pt2[0] = Pt1[0];
                    Pt2[1] = Pt1[1] + 0.005 * htot;
                    txtTesto = T.ToString()+"g";
                   
                    Pt3[0] = gSa * PtC[0];
                    Pt3[1] = htot * PtC[1];
                    forma = VD1.ActiveDocument.Entities.AddLine(Pt1, Pt3);
                    forma.PenColor.StringValue = scolori[k1];
                    if (j > -1) { txtTesto = txtSpettro; }
                   
                    Pt2[0] = Pt3[0];
                    Pt2[1] = Pt3[1] + 0.005 * htot;

                    Pt1[0] = gSa * PtD[0];
                    Pt1[1] = htot * PtD[1];
                
                    v = new double[3, 2];
                    v[0, 0] = Pt3[0];
                    v[0, 1] = Pt3[1];
                    v[1, 0] = gSa * PtCD[0];
                    v[1, 1] = htot * PtCD[1];
                    v[2, 0] = Pt1[0];
                    v[2, 1] = Pt1[1];
                    // The C–CD–D and D–DE–E segments are three-point polylines with the fitting
                    // flag, so they display as splines through the points.
                    formaSpline = VD1.ActiveDocument.Entities.AddPolyLine(v);
                    formaSpline.PenColor.StringValue = scolori[k1];
                    formaSpline.SPlineFlag = VdConstSplineFlag.SFlagFITTING;

                    v1 = new double[3, 2];
                    v1[0, 0] = gSa * PtD[0];
                    v1[0, 1] = htot * PtD[1];
                    v1[1, 0] = gSa * PtDE[0];
                    v1[1, 1] = htot * PtDE[1];
                    v1[2, 0] = gSa * PtE[0];
                    v1[2, 1] = htot * PtE[1];
                    
                    formaSpline = VD1.ActiveDocument.Entities.AddPolyLine(v1);
                    formaSpline.PenColor.StringValue = scolori[k1];
                    formaSpline.SPlineFlag = VdConstSplineFlag.SFlagFITTING;

                    // Vertical marker at the fundamental period T1, from zero up to Se_max. The Se
                    // or Sd value at T1 is written next to it.
                    Pt3[0] = gSa * Progetto.T1;
                    Pt3[1] = htot * 0;
                    Pt1[0] = gSa * Progetto.T1;
                    Pt1[1] = htot * Se_max;

                    Pt2[0] = Pt1[0] +10;
                    Pt2[1] = htot * Sed(TTT,j, conlineeSe)+10;

                    txtTesto = display_Se+" g";
                    testotxtSpettro =VD1.ActiveDocument.Entities.AddText(txtTesto, Pt2, scale);
                    testotxtSpettro.PenColor.StringValue = scolori[k1];
                }

                // Advances through SeSLC, SdSLC, SeSLV, SdSLV, SLD and SLO in "tutti" mode. In
                // single mode, or after SLO, the loop ends.
                if (sw == 1 && spettro == "SeSLC")
                {
                    spettro = "SdSLC";

                }
                else if (sw == 1 && spettro == "SdSLC")
                {
                    spettro = "SeSLV";
                }
                else if (sw == 1 && spettro == "SeSLV")
                {
                    spettro = "SdSLV";
                }
                else if (sw == 1 && spettro == "SdSLV")
                {
                    spettro = "SLD";
                }
                else if (sw == 1 && spettro == "SLD")
                {
                    spettro = "SLO";
                }
                else { break;
                }
            }
            sw = 0;

            // Pt3 and Pt1 still hold the values left by the last pass. The "T =" label and the
            // dashed marker line use them.
            Pt2[0] = Pt3[0] - scale;
            Pt2[1] = Pt3[1] - scale - 5;
            txtTesto = "T = " + Math.Round(TTT, 2);

            if (Progetto.settings.stampa_spettri_T1==1){
                testotxtSpettro =VD1.ActiveDocument.Entities.AddText(txtTesto, Pt2, scale);
                testotxtSpettro.PenColor.StringValue = scolori[k1];
            }
           
            if (swdisegnatextSe)
            {
                Pt2[1] = htot * Sed(TTT,j, conlineeSe)+10;
                Pt1[1] = Pt2[1] + 10;
            }
           
            if (Progetto.settings.stampa_spettri_T1==1) {
                forma = VD1.ActiveDocument.Entities.AddLine(Pt3, Pt1);
                forma.PenColor.StringValue = "(0,0,0)";
                forma.PenStyle = VdConstPen.vdPenByLtype;
                forma.LineTypeScale = 10;
            }
            // The zoom window runs from (-0.2·gSa, -0.2·htot) to (5.2·gSa, 1.15·PtC·htot). With
            // gSa = 200 the x range is -40 to 1040.
            Pt3[0] = 5.2 * gSa;
            Pt3[1] = PtC[1]*htot*1.15; // max(spettro)*h
            Pt1[0] = Pt0[0]-(0.2*gSa);
            Pt1[1] = Pt0[1]-(0.2*htot);

            VD1.CommandAction.View3D("VTOP");

            VD1.CommandAction.Zoom("E", Pt3,Pt1);
            
            VD1.CommandAction.View3D("WIRE");
            VD1.ActiveDocument.ActiveLayer = "0";
        }
        #endregion

        #region "verifiche"
        public void verifica_geometria_input()
        {
            // Only when num_collasso is 1 and walls exist: the first wall is moved to the origin
            // and every primary wall gets alignment 1 with its corner walls repositioned.
            if (Progetto.num_collasso==1 && pareti.Count>0) {
               clParete p=pareti[0];
               p.x=0;
               p.y=0;
               p.z=0;
               foreach (clParete p1 in pareti) {
               	if (p1.tipo=="primaria") {
               		p1.allineamento = 1;
               		ricalcola_cantonali(p1);
               	}
               }
            }
        }

        /// <summary>
        /// viene calcolata h di ogni piano come somma delle h_interpiano
        /// le h delle fondazioni dei piani vengono automaticamente aggiornate
        /// </summary>
        public void ricalcola_h_piani()
        {

            // Floor heights are cumulative in list order. Interstorey heights 300 and 280 give h =
            // 300 and 580, and h_fond follows h.
            double h_tot = 0;

            foreach (clPiano p in piani)
            {
                h_tot += p.h_interpiano;
                p.h = h_tot;
                p.h_fond = h_tot;
            }
        }
        
        /// <summary>
        /// trovo le pareti cantonali collegate alla parete primaria
        /// e ne ricalcolo posizione e allineamento in base al lato
        /// </summary>
        /// <param name="primaria"></param>
        private void ricalcola_cantonali(clParete primaria)
        {
            // Corner walls attached to this primary wall. With none found nothing changes.
            List<clParete> vv=pareti.FindAll(p=>p.np_primaria==primaria.numero && p.tipo=="cantonale");
            if (vv.Count<1) { return; }
            clParete primariaFondazione=pareti.Find(r1 => r1.tipo == "primaria" && r1.z==0);
            
            
            double spessore_parete_sinistra;
            if (primariaFondazione!=null) { spessore_parete_sinistra=primariaFondazione.s/2;}
            
			foreach (clParete p in vv) {
				// West corner walls sit half their thickness inside the primary's start, east ones
				// half their thickness inside its end. With dxi = 0, b = 500 and s = 30 that gives
				// x = 15 and x = 485.
				if (p.lato=="w") {
					p.x= primaria.dxi+p.s/2;
					p.allineamento=2;
				}
				if (p.lato=="e") {
					p.x=primaria.dxi+primaria.b-p.s/2;
					p.allineamento=3;
				}
        		// Both corner-wall offsets are moved back by half the primary wall's thickness, so
        		// they meet its face rather than its axis.
        		p.dyi= primaria.dyi-primaria.s/2;
        	    p.dyf= primaria.dyf-primaria.s/2;
			}
        }
        
        public  void verifica_dati_parete(clParete parete)
        {
            // The wall's floor is looked up by number, and its index is used directly in piani.
            int i=trova_elemento("piano", parete.piano);
            clPiano piano=piani[i];
            switch (Progetto.input)
            {
                // Input modes 0, 1 and 3 refresh interstorey heights and set the wall to span its
                // floor: height h_interpiano and base at piano.h minus h_interpiano. For h = 580
                // and h_interpiano = 280 the base is 300. Mode 2 leaves the wall untouched.
                case 3:
                    calcola_h_interpiano();
                    parete.h=piano.h_interpiano;
                    parete.y=piano.h-piano.h_interpiano;
                    break;
                case 2:
				break;
                case 0:
                case 1:
                    calcola_h_interpiano();
                    parete.h=piano.h_interpiano;
                    parete.y=(piano.h-piano.h_interpiano);
                    break;
                    default:
				break;
            }
            
        }

        public  void ricalcola_b_parete(clParete parete, double bnew)
        {
            
            double db=bnew-parete.b;
            // Outside input mode 3 the width is simply replaced.
            if (Progetto.input != 3)
            {
                parete.b = bnew;
                return;
            }
            
			// Ground walls (z = 0) move their end grid line to the new width. Upper walls sharing
			// both grid lines get b = base width − dxi + dxf.
			if (parete.z==0) {
                int i=trova_elemento("filo",parete.filoFin);
                if (i<fili.Count+1) {
	               	clFilo f=fili[i];
	               	f.x=bnew;
	               	parete.b=bnew;
                    foreach (clParete p in pareti) {
                        if (p.z>0 && p.filoFin==parete.filoFin && p.filoIn==parete.filoIn) {
                            p.b=parete.b-p.dxi+p.dxf;
                        }
                    }
                }
            }
            else {
                // Upper walls keep their end by absorbing the change in dxf. Widening from 400 to
                // 450 with dxf = 20 gives dxf = -30.
                parete.dxf=parete.dxf-db;
                parete.b=bnew;
            }
        }
        #endregion
        #region "file progetto"

        private void select_diwrk_progetto(){
            string dirwrk=Progetto.DirWork;
            string dirfinale=clFunctionsGen.Apri_directory(Progetto.DirWork, "Apri/crea directory di lavoro del progetto");
            // Falls back to DirTmp when the chosen folder does not exist, and gives up if that is
            // missing too.
            if (!Directory.Exists(dirfinale)) { dirfinale = DirTmp; }
            if (!Directory.Exists(dirfinale)) {return;}

            if (Directory.Exists(dirwrk) && dirwrk  != dirfinale) {
                string [] srcFiles = Directory.GetFiles(dirwrk);
                string fileName="";
                string destFile="";
                int swsovrscr=0;

                // Only subfolder names are compared to detect a clash. The question is asked at
                // most once: Cancel aborts, Yes allows overwriting, No keeps existing files.
                foreach (string dir in Directory.GetDirectories(dirwrk)) {

                    DirectoryInfo currentDir = new DirectoryInfo(dir);

                    string newdir= Path.Combine( dirfinale , currentDir.Name);

                    if (Directory.Exists(newdir) && swsovrscr==0) {
                        DialogResult result = MessageBox.Show("Attenzione! nella nuova directory di progetto sono già presenti files e directory simili.\n Vuoi sovrascrivere i dati presenti", "WARNING",MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        if (result==DialogResult.Cancel) { return; }
                        if (result==DialogResult.Yes) { swsovrscr=1; }
                        if (result==DialogResult.No) { swsovrscr=-1; }
                    }
                }
                // Only files directly in the old folder are copied. Without a Yes, files already
                // present in the new folder are kept.
                foreach (string sourcePath in srcFiles) {
                    fileName = Path.GetFileName(sourcePath);
                    // Use static Path methods to extract only the file name from the path.
                    destFile = Path.Combine( dirfinale , fileName);
                    
                    if (!File.Exists(destFile) || swsovrscr==1) { File.Copy(sourcePath, destFile, true);}
                }
            }
            // The new folder becomes the work directory even when no copy was needed, and the
            // general-data grid is refreshed.
            Progetto.DirWork = dirfinale;
            PG1_compila("dati_generali", 0, 0);
		}
        private void file_leggi_config( string fileConfig)
        {
            string options_fileName = fileConfig;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // A missing configuration file is first created with an empty recent-projects list.
            if (File.Exists(options_fileName) == false) { file_salva_config(true); }
            doc.Load(options_fileName);
            XmlNode node1;
            XmlNodeList n1;
            string txt;

            int k = 0;
            doc.Load(options_fileName);

            XmlNode node = doc.SelectSingleNode("config");
            node1 = node.SelectSingleNode("progetti_recenti");

            n1 = node1.SelectNodes("progetto_recente");
            
            
            
			foreach (ToolStripItem MN in progettiRecentiToolStripMenuItem.DropDownItems)
			{
				MN.Visible = false;
			}
			txt = "";
            int n;

            // nmax caps the menu length, defaulting to 8, and is then limited to the number of
            // stored entries.
            if (node1.Attributes.GetNamedItem("nmax") != null) { n = clFunctionsGen.func_converti_string_to_int(node1.Attributes.GetNamedItem("nmax").Value); }
            else { n = 8; }

            n = System.Math.Min(n1.Count, n);

            k = 0;
            progettiRecentiToolStripMenuItem.DropDownItems.Clear();


            foreach (XmlNode node2 in n1)
            {
                
                if (k < n)
                {
                    if (node2.Attributes.GetNamedItem("filename") != null)
                    {
                        txt = node2.Attributes.GetNamedItem("filename").Value;
                    }
                    // In "aggregati" start mode, entries not tagged tipo="aggregati" are skipped
                    // before k++, so they do not count toward the cap.
                    if (SwStartMode=="aggregati" && (node2.Attributes.GetNamedItem("tipo")==null || node2.Attributes.GetNamedItem("tipo").Value!="aggregati")) {
                        continue;
                    }
                    // Each menu entry's Tag is "ProgettoRecente-" plus the path. If an entry lacks
                    // a filename attribute, the previous entry's text is reused.
                    var MyMenu = new ToolStripMenuItem();
                    progettiRecentiToolStripMenuItem.DropDownItems.Add(MyMenu);
                    MyMenu.Text = txt;
                    MyMenu.Tag = "ProgettoRecente-" + txt;

                }
                k++;
            }
            {
				XmlNode node30 = doc.SelectSingleNode("config");
				XmlNode node3 = node30.SelectSingleNode("dt");
				// A missing dt node is added, a warning is shown and the configuration is
				// rewritten.
				if (node3 == null) {
					node3=doc.CreateElement("dt");
					node30.AppendChild(node3);
					MessageBox.Show("Attenzione! alcuni file risultano danneggiati.\n Err: A1253.\n Contattare il servizio di assistenza meltania (00 00000 0000)");	
					file_salva_config(false);
				}
            }
        }

        /// <summary>
        /// salvo il file di configurazione config.ini con l'elenco dei progetti recenti
        ///			creanew=true: il file viene ricreato
        /// 
        /// </summary>
        private void file_salva_config(bool creanew)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlNode node,node1,node3;
            XmlNodeList n1;
            string val;
            string options_fileName = fileConfig;
            int i = 0;
            int k = 0;

            List<string> filename = new List<string>();


            // creanew or a missing file writes a skeleton config/progetti_recenti document before
            // the normal load.
            if (creanew || File.Exists(options_fileName) == false)
            {
                XmlNode root = doc.CreateElement("config");
                doc.AppendChild(root);
                node = doc.CreateElement("progetti_recenti");
                root.AppendChild(node);

                try { doc.Save(options_fileName); }
                catch (Exception e1) { MessageBox.Show("Impossibile salvare la configurazione attuale.\n Err Ab665 \n+" + e1.Message); }
            }
            if (File.Exists(options_fileName) == false) { return; }
            doc.Load(options_fileName);
            node3 = doc.SelectSingleNode("config");
            if (node3==null) {
            	node3=doc.CreateElement("config");
            	doc.AppendChild(node3);
            }
            node = node3.SelectSingleNode("progetti_recenti");
            if (node==null) {
            	node = doc.CreateElement("progetti_recenti");
            	node3.AppendChild(node);
            }
            
            n1 = node.SelectNodes("progetto_recente");
            int n = n1.Count;
            // The cap defaults to 8 and is written when absent. An existing nmax is parsed and
            // written back, and the default is kept if parsing throws.
            n = 8;
            if (node.Attributes.GetNamedItem("nmax")==null) {
                ((XmlElement)node).SetAttribute("nmax", n.ToString());
            }
            if (node.Attributes.GetNamedItem("nmax")!=null) {
                val = node.Attributes.GetNamedItem("nmax").Value;
                try { n =clFunctionsGen.func_converti_string_to_int(val);}
                catch {
                }
                ((XmlElement)node).SetAttribute("nmax", n.ToString());
            }

            i = 0;
            // The current project goes to the top of the list with its path, numero 0 and project
            // type. i = 1 makes the cleanup below start after it.
            if (PrjFullName != "")
            {

                node1 = doc.CreateElement("progetto_recente");
                node1.InnerXml = "<filename>" + System.Security.SecurityElement.Escape(PrjFullName) + "</filename>";
                node1.InnerXml = node1.InnerXml + "<numero>" + k + "</numero>";

                ((XmlElement)node1).SetAttribute("filename", PrjFullName);
                ((XmlElement)node1).SetAttribute("numero", k.ToString());
                ((XmlElement)node1).SetAttribute("tipo",tipo_progetto);
                node.PrependChild(node1);
                i = 1;
            }
            
            k=0;
            try
            {
                
                for (k = i; k < node.ChildNodes.Count; k++)
                {
                    node1 = node.ChildNodes[k];

                    // Older entries for the same path, for files that no longer exist, or with an
                    // empty path are removed. Any exception here is reported and saving continues.
                    if (node1.Attributes.GetNamedItem("filename") != null)
                    {
                        val = node1.Attributes.GetNamedItem("filename").Value;
                        if (val == PrjFullName ) {
                            node.RemoveChild(node1);
                        }
                        if (File.Exists(val)==false) {
                            node.RemoveChild(node1);
                        }
                        if (val=="") {
                            node.RemoveChild(node1);
                        }
                    }
                }
            }
            catch (Exception e1) { MessageBox.Show("Impossibile salvare la configurazione attuale.\n Err Ab667 \n+" + e1.Message); }

            // Collezione data apertura progetto
            node1 = node3.SelectSingleNode("dt");
            if (node1 == null) {
            	node1 = doc.CreateElement("dt");
	            node3.AppendChild(node1);
            }
            try
            {
            	// Each save appends "|" and the current timestamp to the dt node, so it
            	// accumulates a history of opening dates.
            	node1.InnerText = node1.InnerText + "|" + clFunctionsGen.func_get_datatime_now("", true);

            }
            catch (Exception e1) { MessageBox.Show("Impossibile salvare la configurazione attuale.\n Err Ab668 \n+" + e1.Message); }

            node1 = node3.SelectSingleNode("dxwt");
            if (node1 == null)
            {
                node1 = doc.CreateElement("dxwt");
                node3.AppendChild(node1);
            }
            if (node1.Attributes.GetNamedItem("ex")==null)
            {
                ((XmlElement)node1).SetAttribute("ex", "0");
            }

            val = node1.Attributes.GetNamedItem("ex").Value;

            // The DWG export check runs until ex is set to 1. A test save into DirTmp decides
            // whether the converter installer is offered.
            if (val != "1")
            {
                try
                {
                    bool sw = VD1.ActiveDocument.SaveAs(Path.Combine(DirTmp, "test.dwg"));
                    if (sw == false && File.Exists(Path.Combine(Application.StartupPath, "setupconverter.exe")) == true)
                    {
                        DialogResult result = MessageBox.Show("Attenzione! per poter salvare i disegni in formato dxf/dwg è necessario installare l'applicazione di conversione. \n Vuoi procedere con l'installazione?", "warning",MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1 );
                        if (result == DialogResult.Yes)
                        {
                            try { Process.Start(Path.Combine(Application.StartupPath, "setupconverter.exe")); }
                            catch { }
                        }
                        ((XmlElement)node1).SetAttribute("ex", "1");
                    }
                }

                catch (Exception e1) { MessageBox.Show("Impossibile effettuare il test del converter DWG.\n Err Ab669 \n+" + e1.Message); }
            }

            try { doc.Save(options_fileName); }
            catch (Exception e1) { MessageBox.Show("Impossibile salvare la configurazione attuale.\n Err Ab670 \n+" + e1.Message); }
        }


        #endregion

		public void apri_progetto(string filename)
		{
            // A missing file is ignored without touching the current project.
            if (File.Exists(filename) == false) { return; }

			DialogResult result = MessageBox.Show("Vuoi salvare il progetto attuale?", "salva progetto", MessageBoxButtons.YesNoCancel);
			if (result == DialogResult.Cancel) { return; }

			if (result == DialogResult.Yes){
                // On Yes the current project is saved through check_login with "salva con nome".
                // Cancel leaves everything as it was.
                check_login("salva con nome");			
			}

            // The project is reset to the current start mode before reading, so no data from the
            // previous project remains.
            nuovo_progetto(SwStartMode);
            
            leggi_dataXML(filename);

            PrjFullName = filename;
            
           
            imposta_header();
            if (tipo_progetto == "meccanismi" && verifiche.Count>0 
            ) {
				// For mechanism projects the loaded verifiche are copied (numero, stampa,
				// meccanismo) before all checks are rerun. This lets the print flags read from
				// file be restored afterward.
				List<clVerifica> ver=new List<clVerifica>();
				
				foreach (clVerifica verifica in verifiche) {
					
					if (verifica!=null)
					{
						clVerifica ver1=new clVerifica();
						
						ver1.numero= verifica.numero;
						ver1.stampa= verifica.stampa;
						ver1.meccanismo= verifica.meccanismo;
						ver.Add(ver1);

					}
				}
				verifiche_esegui_tutte("noaskver");
				
				foreach (clVerifica verifica in verifiche) {

					// Matches each verifica to its saved copy by mechanism and number. Only a
					// match restores its stampa flag, and the tree view is rebuilt at the end.
					clVerifica ververifica=clFunctionsGen.find_verifica(verifica.meccanismo, "", verifica.numero, ref ver);
					if (ververifica!=null) {
						verifica.stampa= ververifica.stampa;
					}
				}
				compila_TV("");
            }
        }
    

    }
}
