/*
 * Computes seismic demand accelerations, safety coefficients and capacity return periods for one
 * verification, and writes the numbers and a text report into the verification object. It also
 * draws results for building aggregates: it colours the walls of each floor by verification
 * status, paints a legend bitmap into a picture box, or plots a verification curve.
 * verifica_calcola_Agd_csic must store the capacity PGAs before it calls verifica_calcola_Tr,
 * which reads them back. The display methods share piano_attivo, VisRisVerNum, the toolbar Checked
 * states and the "(r,g,b)" colour strings. Those shared values decide both the wall colours and
 * the matching legend.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxVDProLib5;
using VDProLib5;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;

namespace elraTro
{
 public partial class frmMain : System.Windows.Forms.Form
 {
        /// <summary>
        /// Fills in the demand accelerations, safety coefficients, capacity PGAs, return periods
        /// and report lines, in that order. An Hc above zero adds a height-amplified spectral
        /// demand. Missing map PGA limits stop the method after the demand step, leaving the report
        /// untouched.
        /// </summary>
        private void verifica_calcola_Agd_csic(clVerifica verifica, double Hc)
        {
            // calcolo Csic e agd
            calcola_H_struttura();
            double Ss_sld_Ag;
            double Ss_slv_Ag;

            // Soil factor times topographic factor for SLD. Ss[5], when positive, replaces Ss[1];
            // Ss[6] likewise replaces Ss[2] for SLV below.
            Ss_sld_Ag = Progetto.Ss[1] * Progetto.St;
            if (Progetto.Ss[5] > 0) Ss_sld_Ag = Progetto.Ss[5] * Progetto.St;

            Ss_slv_Ag = Progetto.Ss[2] * Progetto.St;
            if (Progetto.Ss[6] > 0) Ss_slv_Ag = Progetto.Ss[6] * Progetto.St;


            verifica.agd_SLD = Progetto.AgSLD * Ss_sld_Ag;
            // The SLV demand is divided by Progetto.q while SLD is not; e.g. AgSLV 0.2, Ss·St 1.2
            // and q 2 give 0.12.
            verifica.agd_SLV = Progetto.AgSLV * Ss_slv_Ag / Progetto.q;

            double agd_domanda, agd_domanda_SLV;


            // Negative T1 values are codes, not periods: -1 gives 0.05 (the zero exponent makes
            // the power 1), -3 gives 0.1 per floor (3 floors → 0.3), and -2 gives the midpoint of
            // Tb[1] and Tc[1].
            double T1 = Progetto.T1;
            if (T1 == -1) T1 = 0.05 * Math.Pow(Progetto.H / 100.0, 0);
            
            if (T1 == -3) T1= piani.Count * 0.1;

            if (T1 == -2) T1 = (Progetto.Tb[1] + Progetto.Tc[1]) / 2.0;

            double Sed_SLD = Sed(0, 1, true);
            double Sed_SLV = Sed(0, 2, true);


            // correzione per forze di inerzia 
            double ii = (piani.Count - 1);
            // Distribution factor from the floor count: 4 floors give ii=3 and k=9/7≈1.29. A
            // single floor gives k=0, so the height term below cannot raise the demand.
            double k = (3.0 * ii) / (2.0 * ii + 1);
            // Ratio of the mechanism height Hc to the structure height H; e.g. Hc 600 over H 1200
            // gives 0.5.
            double hc_corr = Hc / Progetto.H;

            // calcolo Sd -- spettro elastico

            double Tcalc = T1;
            // Only when Hc is positive does the spectral demand Sed·(Hc/H)·k compete with the
            // ground demand. Math.Max keeps the larger value for each limit state.
            if (Hc > 0)
            {
                if (T1 == -2) Tcalc = (Progetto.Tb[1] + Progetto.Tc[1]) / 2.0;
                Sed_SLD = Sed(Tcalc, 1, true);

                verifica.agd_SLD = Math.Max(verifica.agd_SLD, Sed_SLD * hc_corr * k);
                // With the -2 code, SLV uses the midpoint of the index-2 corner periods instead of
                // the SLD ones.
                if (Progetto.T1 == -2) Tcalc = (Progetto.Tb[2] + Progetto.Tc[2]) / 2.0;
                Sed_SLV = Sed(Tcalc, 2, true);



                // As with the ground term, the SLV spectral demand is divided by q before the
                // comparison.
                agd_domanda = (Sed_SLV * hc_corr * k) / Progetto.q;
                agd_domanda_SLV = agd_domanda;
                verifica.agd_SLV = Math.Max(verifica.agd_SLV, agd_domanda);

            }


            // When SLV_ver_opt_q is positive under Norma 1, the SLV demand is replaced outright by
            // the SLD demand times that factor, e.g. 0.08 × 2.5 = 0.2. Both SLV values computed
            // above are discarded.
            if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma == 1)
            {
                // in caso di NTC 2018 devo ottimizzare 
                verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;

            }


            ///////////////////////// calcolo csic
            double agmin = Progetto.Agmin;
            // Zero Agmin or Agmax fall back to the first and ninth columns of row 0 of
            // MatrixParSis, the same table verifica_calcola_Tr interpolates.
            if (agmin == 0) agmin = Progetto.MatrixParSis[0, 0];
            double agmax = Progetto.Agmax;
            if (agmax == 0) agmax = Progetto.MatrixParSis[0, 8];
            // Without a maximum map PGA the method stops here: the agd values are already set, but
            // Csic, the PGA_A fields, the return periods and commenti keep their previous
            // contents.
            if (agmax == 0)
            {
              
                MessageBox.Show("Attenzione! mancano i dati delle PGA min e max delle mappe INGV. \n Verificare i parametri sismici o ricaricare i dati dalle mappeINGV");
                return;
            }


            // calcolo csic
            double PGA_SLV_suolo, PGA_SLD_suolo;

            PGA_SLD_suolo = Progetto.AgSLD ;
            PGA_SLV_suolo = Progetto.AgSLV;

            // Each coefficient is a0star divided by g times that limit state's demand. A zero
            // demand produces infinity or NaN under double arithmetic, not an exception.
            verifica.Csic[1] = verifica.a0star / (g * verifica.agd_SLD );
            verifica.Csic[2] = verifica.a0star / (g * verifica.agd_SLV );

            double PGA_SLD_A_Caratt_bateria_partecipazione;
            double PGA_SLV_A_Caratt_bateria_partecipazione;

            // Capacity PGA on reference soil: the coefficient scales the site PGA, so Csic 1.5
            // with AgSLD 0.06 gives 0.09.
            PGA_SLD_A_Caratt_bateria_partecipazione = verifica.Csic[1] * PGA_SLD_suolo;
            PGA_SLV_A_Caratt_bateria_partecipazione = verifica.Csic[2] * PGA_SLV_suolo;

            // These must be stored before verifica_calcola_Tr runs, because it reads PGA_A_sld and
            // PGA_A_slv to interpolate the return periods.
            verifica.PGA_A_sld = PGA_SLD_A_Caratt_bateria_partecipazione;
            verifica.PGA_A_slv = PGA_SLV_A_Caratt_bateria_partecipazione;

            // The report is rebuilt from scratch on each call. Lines tied to Verifica_SLD appear
            // only when that setting is 1, and the cited clauses switch with Norma 0 or 1.
            verifica.commenti.Clear();
            verifica.commenti.Add("verifica n. " + verifica.numero.ToString());
            verifica.commenti.Add("meccanismo: " + verifica.meccanismo);
            verifica.commenti.Add("alfa0: " + Math.Round(verifica.alfa0, 4) + " (moltipl. attivazione meccanismo)");

            verifica.commenti.Add("a0*: " + Math.Round(verifica.a0star, 4) + " m/s2 (accel. attivazione meccanismo)");
            verifica.commenti.Add("M*: " + Math.Round(verifica.Mstar, 1) + " " + kNg + "/g (massa partecipante)");
            if (Progetto.settings.Verifica_SLD == 1 && Progetto.Norma == 0) verifica.commenti.Add("agd 63%: " + Math.Round(verifica.agd_SLD, 4) + " g (accelerazione di domanda C8A.4.7/8)");
            if (Progetto.settings.Verifica_SLD == 1 && Progetto.Norma == 1) verifica.commenti.Add("agd 63%: " + Math.Round(verifica.agd_SLD, 4) + " g (accelerazione di domanda)");

            if (Progetto.Norma == 0) verifica.commenti.Add("agd 10%: " + Math.Round(verifica.agd_SLV, 4) + " g (accelerazione di domanda C8A.4.9/10)");
            if (Progetto.Norma == 1) verifica.commenti.Add("agd 10%: " + Math.Round(verifica.agd_SLV, 4) + " g (accelerazione di domanda)");


            string s = "";
            // A '|' inside an entry puts two values on one report line: the capacity PGA, then the
            // site PGA.
            s = "PGAsld = " + Math.Round(PGA_SLD_A_Caratt_bateria_partecipazione, 3) + " g (S=1; suolo A)|";
            s = s + "PGA 63% = " + Math.Round(Progetto.AgSLD, 3) + " g (S=1; suolo A)";
            if (Progetto.settings.Verifica_SLD == 1) verifica.commenti.Add(s);

            s = "PGAslv = " + Math.Round(PGA_SLV_A_Caratt_bateria_partecipazione, 3) + " g (S=1; suolo A)| ";
            s = s + "PGA 10% = " + Math.Round(Progetto.AgSLV, 3) + " g (S=1; suolo A)";
            verifica.commenti.Add(s);

            verifica_calcola_Tr(verifica);

            // A non-positive return period, as set when a0star is not positive, is printed as N/A.
            string periodo_stringa = "N/A";
            if (verifica.Tr_sld > 0)
            {
                periodo_stringa = Math.Round(verifica.Tr_sld, 0) + " anni";
            }

            s = "Trc,sld = " + periodo_stringa + " | ";
            s = s + "Trd,sld = " + Progetto.Tr[1] + " anni (Tr capacità e domanda per SLD)";
            if (Progetto.settings.Verifica_SLD == 1)
            verifica.commenti.Add(s);

            periodo_stringa = "N/A";
            if (verifica.Tr_slv > 0)
            {
                periodo_stringa = Math.Round(verifica.Tr_slv, 0) + " anni";
            }
            s = "Trc,slv = " + periodo_stringa + " | ";
            s = s + "Trd,slv = " + Progetto.Tr[2] + " anni (Tr capacità e domanda per SLV)";
            verifica.commenti.Add(s);

            verifica.commenti.Add(" ");

            // A coefficient of zero or less replaces the normal text with the static-load failure
            // message, with clause references chosen by Norma.
            s = "alfa SLD: " + Math.Round(verifica.Csic[1], 2) + " (coeff. sic. SLD)";
            if (verifica.Csic[1] <= 0 && Progetto.Norma == 0) s = "alfa SLD: NON VER. CARICHI STATICI (" + Math.Round(verifica.Csic[1], 2) + "  coeff. sic. SLD - Rif C8A.4.7/8)";
            if (verifica.Csic[1] <= 0 && Progetto.Norma == 1) s = "alfa SLD: NON VER. CARICHI STATICI (" + Math.Round(verifica.Csic[1], 2) + "  coeff. sic. SLD - Rif C8.7.1.8-C7.2.8)";
            if (Progetto.settings.Verifica_SLD == 1)
                verifica.commenti.Add(s);

            // The SLV line shows q only under Norma 0; the Norma 1 text leaves it out.
            s = "alfa SLV: " + Math.Round(verifica.Csic[2], 2) + " (coeff. sic. SLV = - Rif C8A.4.9/10 con q=" + Progetto.q + ")";
            if (Progetto.Norma == 1) s = "alfa SLV: " + Math.Round(verifica.Csic[2], 2) + " (coeff. sic. SLV = - Rif C8.7.1.8-C7.2.8)";
            if (verifica.Csic[1] <= 0) s = "alfa SLV: NON VER. CARICHI STATICI (" + Math.Round(verifica.Csic[1], 2) + "  coeff. sic. SLV)";
            verifica.commenti.Add(s);


        }

        /// <summary>
        /// Controls whose Checked and Visible states steer the result views here: VisRis1/VisRis2
        /// pick the mode, the view buttons choose single floor or all floors, and VisCurva swaps
        /// floor colouring for a curve plot.
        /// </summary>
        private PictureBox pictureBox1;
        private ToolStripButton VISW;
        private ToolStripButton tsb_aggregati_view2D;
        private ToolStripButton tsb_aggregati_view3D_1;
        private ToolStripButton tsb_aggregati_view3D_all;
        private ToolStripButton tsbTop_VisRis1;
        private ToolStripButton tsbTop_VisRis2;
        private ToolStripButton tsbTop_VisCurva_onOff;

        /// <summary>
        /// Paints a legend bitmap into pictureBox1: a bordered header, then nelem label and swatch
        /// rows whose text and colours depend on mode. Any exception, including a colour component
        /// outside 0–255 in Color.FromArgb, ends in a message box.
        /// </summary>
        private void visualizza_risultati_aggregato_colormap(Double xmin, Double xmax, int nelem, string mode)
        {
            pictureBox1.Visible = true;
            pictureBox1.Image = null;

            // The nelem passed in is overridden. Per-floor modes always end with 2 rows for the
            // envelope (VisRisVerNum 0) and 4 for a single verification, whatever the caller
            // passes.
            if (tsbTop_VisRis2.Checked == false) nelem = 2;
            if (mode == "VisRisPiani") nelem = 4;
            if (mode == "VisRisPiani0") nelem = 2;

            if (mode.StartsWith("VisRisPian") && VisRisVerNum == 0) nelem = 2;
            if (mode.StartsWith("VisRisPian") && VisRisVerNum > 0) nelem = 4;



            string filename = Path.Combine(DirTmp, "img_leg_" + VisRis_Aggregato_Dir.ToString() + "_" + VisRis_Aggregato_SL.ToString() + ".bmp");
            try
            {
                // Height grows by 46 px per row, e.g. 4 rows → 184. An unchecked VisRis2 fixes it
                // at 200. Single-verification floor legends widen to 210 and add 50 (184 + 50 =
                // 234).
                Size sizebox = new Size(180, 46 * nelem);


                if (tsbTop_VisRis2.Checked == false) sizebox.Height = 200;
                if (mode.StartsWith("VisRisPian") && VisRisVerNum > 0)
                {
                    sizebox.Width = 210;
                    sizebox.Height = sizebox.Height + 50;
                }
                var bitmap = new Bitmap(sizebox.Width, sizebox.Height);
                // The image is attached first, and the Graphics below paints into that same
                // bitmap.
                pictureBox1.ClientSize = new Size(sizebox.Width, sizebox.Height);
                pictureBox1.Image = bitmap;


                Color color = new Color();
                double xx = 1.2;
                // The starting brush colour comes from verifica_get_color at value 1.2. The
                // "(r,g,b)" text is stripped of parentheses, split on commas and parsed;
                // components not reached before an exception (e.g. fewer than three parts) stay 0.
                string colstr = clFunctionsGen.verifica_get_color(xx, xmax);
                // remuove spazi e parentesi


                colstr = colstr.Replace("(", "").Replace(")", "");
                string[] sott = colstr.Split(char.Parse(","));

                int rosso, verde, blu;
                rosso = 0;
                verde = 0;
                blu = 0;

                try
                {
                    rosso = clFunctionsGen.func_converti_string_to_int(sott[0].Trim());
                    verde = clFunctionsGen.func_converti_string_to_int(sott[1].Trim());
                    blu = clFunctionsGen.func_converti_string_to_int(sott[2].Trim());
                }
                catch
                {
                }

                color = Color.FromArgb(rosso, verde, blu);


                var Brush1 = new SolidBrush(color);
                // This pen, switched to black below, outlines both the border and every swatch.
                var newPen = new Pen(Brush1, 1);


                Rectangle rect = new Rectangle();
                Rectangle rect2 = new Rectangle();

                Font drawFont = new Font("Arial", 10);
                xx = 50;
                // Layout constants: swatches are 30 px tall, and each row moves the cursor ywx
                // down by 40 px.
                double delta = 30;
                double delta2 = 40;
                string xstr = "";

                double ywx;
                ywx = 10;
                using (Graphics g = Graphics.FromImage(bitmap))
                {


                    g.Clear(Color.White);


                    rect2 = new Rectangle(1, 1, sizebox.Width - 2, sizebox.Height - 2);
                    newPen.Color = Color.FromArgb(0, 0, 0);
                    g.DrawRectangle(newPen, rect2);



                    double deltaY = 0;
                    xstr = "coeff. sicurezza";
                    if (mode == "VisRisPiani0") xstr = "GENERALE \n status verifiche \n inviluppo";


                    // Per-floor modes replace the header with a status title naming the envelope
                    // or the chosen verification and the floor scope. They also push the first row
                    // down by 30 px (20 for VisRisPiani0) beyond the usual 40.
                    if (mode.StartsWith("VisRisPian"))
                    {
                        xstr = "STATUS VERIFICA \n";
                        if (VisRisVerNum == 0)
                        {
                            xstr = xstr + "   Inviluppo verifiche \n";
                        }
                        else
                        {
                            xstr = xstr + "   Verifica n. " + VisRisVerNum.ToString();
                            // An out-of-range VisRisVerNum throws here and is swallowed, so the
                            // header simply omits the description.
                            try
                            {
                                xstr = xstr + " - " + ProgettoAggregati.Verifiche[VisRisVerNum].descrizione + "\n";
                            }

                            catch
                            {
                            }
                        }
                        if (piano_attivo == 0 && tsb_aggregati_view3D_all.Checked == true) xstr = xstr + "   Tutti i piani \n";
                        if (piano_attivo > 0 && tsb_aggregati_view3D_all.Checked == false) xstr = xstr + "   Piano " + piano_attivo + " \n";
                        deltaY = delta2 * 0.75;

                        if (mode == "VisRisPiani0") deltaY = delta2 * 0.5;

                    }



                    g.DrawString(xstr, drawFont, Brushes.Black, new PointF((float)10, (float)ywx));

                    // E.g. a single-verification floor legend: 10 + 40 + 30 puts the first row at
                    // y=80.
                    ywx = ywx + delta2 + deltaY;

                    for (int i = 0; i <= nelem - 1; i++)
                    {
                        rect.Width = 60;
                        rect.Height = (int)delta;
                        rect.X = 100;
                        // Y is read before the mode branch advances ywx, so each swatch sits level
                        // with its label.
                        rect.Y = (int)ywx;
                        // Envelope legend: two rows, pass in green and fail in red, with the
                        // swatch moved left to x=80.
                        if (mode == "VisRisPiani0")
                        {
                            xstr = "SI";
                            colstr = color_green;
                            rect.X = 80;
                            if (i == 1)
                            {
                                xstr = "NO";
                                colstr = color_red;
                            }
                            g.DrawString(xstr, drawFont, Brushes.Black, new PointF((float)5, (float)ywx));
                            ywx = ywx + delta2;
                        }


                        // Single-verification legend: four rows using the same colour strings
                        // visualizza_risultati_aggregato assigns to floors.
                        if (mode == "VisRisPiani")
                        {
                            xstr = "SI(PT)";
                            colstr = color_green;
                            if (i == 1)
                            {
                                xstr = "SI(PP)";
                                colstr = color_green_yellow;
                            }
                            if (i == 2)
                            {
                                colstr = color_red;
                                xstr = "NO(PP)";
                            }
                            if (i == 3)
                            {
                                xstr = "NO (PT)";
                                colstr = color_orange;
                            }

                            g.DrawString(xstr, drawFont, Brushes.Black, new PointF((float)5, (float)ywx));
                            ywx = ywx + delta2;
                        }


                        // Graded scale: with VisRis2 checked, row values are evenly spaced from
                        // xmin to xmax, e.g. 0, 0.5 and 1 for three rows, each coloured by
                        // verifica_get_color. Otherwise it is a two-row pass/fail key.
                        if (mode == "xxx")
                        {
                            if (tsbTop_VisRis2.Checked == true)
                            {

                                if (nelem > 1)
                                {
                                    xx = xmin + i * (xmax - xmin) / (nelem - 1);
                                }
                                else
                                {
                                    xx = xmin;
                                }
                                xstr = Math.Round(xx, 2).ToString();
                                g.DrawString(xstr, drawFont, Brushes.Black, new PointF((float)5, (float)ywx));
                                ywx = ywx + delta2;

                                colstr = clFunctionsGen.verifica_get_color(xx, xmax);

                            }
                            else
                            {
                                rect.X = 80;
                                rect.Width = 60;
                                xstr = "VERIF.";
                                colstr = color_green;
                                if (i == 1)
                                {
                                    xstr = "NON Ver.";
                                    colstr = color_red;
                                }
                                g.DrawString(xstr, drawFont, Brushes.Black, new PointF((float)2, (float)ywx));
                                ywx = ywx + delta2;
                            }
                            // remuove spazi e parentesi


                            colstr = colstr.Replace("(", "").Replace(")", "");
                            sott = colstr.Split(char.Parse(","));


                            rosso = 0;
                            verde = 0;
                            blu = 0;

                            try
                            {
                                rosso = clFunctionsGen.func_converti_string_to_int(sott[0].Trim());
                                verde = clFunctionsGen.func_converti_string_to_int(sott[1].Trim());
                                blu = clFunctionsGen.func_converti_string_to_int(sott[2].Trim());
                            }
                            catch
                            {
                            }

                            color = default(Color);
                            color = Color.FromArgb(rosso, verde, blu);


                            Brush1 = new SolidBrush(color);
                        }

                        // colore

                        // remuove spazi e parentesi


                        colstr = colstr.Replace("(", "").Replace(")", "");
                        sott = colstr.Split(char.Parse(","));


                        rosso = 0;
                        verde = 0;
                        blu = 0;

                        try
                        {
                            rosso = clFunctionsGen.func_converti_string_to_int(sott[0].Trim());
                            verde = clFunctionsGen.func_converti_string_to_int(sott[1].Trim());
                            blu = clFunctionsGen.func_converti_string_to_int(sott[2].Trim());

                        }
                        catch
                        {
                        }

                        color = default(Color);
                        color = Color.FromArgb(rosso, verde, blu);


                        Brush1 = new SolidBrush(color);


                        // Fill first, then outline, so the black border stays on top of the
                        // colour.
                        g.FillRectangle(Brush1, rect);
                        g.DrawRectangle(newPen, rect);
                    }

                }

            }
            catch (Exception es)
            {
                MessageBox.Show("impossibile creare la tabella della colormap: \n" + es.Message);
            }


        }

        /// <summary>
        /// Colours walls floor by floor according to the chosen verification's status and draws the
        /// matching legend, or plots the active floor's verification curve. The view mode is
        /// resolved from the toolbar before PG1_compila is called with it.
        /// </summary>
        private void visualizza_risultati_aggregato(string mode, int direction, int SL)
        {

            string verde = "(0,250,0)";
            string grigio = "(200,200,200)";

            string cstr = "";


            Random rand = new Random();
            double x5 = 0;
            int i_global_max = -1;

            int index_x = -1;
            int ix = 0;
            // Finds the first aggregate verification matching direction and SL. Its position,
            // index_x, feeds the csic lookups below, while i_global_max is then overwritten with
            // VisRisVerNum.
            foreach (clVerifica_Aggregati vv_inner in ProgettoAggregati.Verifiche)
            {
                if (vv_inner.direzione == direction & vv_inner.SL == SL)
                {
                    i_global_max = ix;
                    index_x = ix;
                    break;
                }
                ix = ix + 1;
            }
            i_global_max = VisRisVerNum;

            // Empty or wall modes are remapped: VisRis1 checked gives vis_ris_1; otherwise VisRis2
            // unchecked gives vis_ris_2. liv1 and liv2 map to the floor view and vis_ris_2.
            if (mode == "" | mode == "vis_ris_parete")
            {
                if (tsbTop_VisRis1.Checked == true)
                {
                    mode = "vis_ris_1";
                }
            }

            if (mode == "" | mode == "vis_ris_parete")
            {
                if (tsbTop_VisRis2.Checked == false)
                {
                    mode = "vis_ris_2";
                }
            }

            if (mode == "liv1") mode = "vis_ris_piani";

            if (mode == "liv2") mode = "vis_ris_2";




            double global_max = 0;
            PG1_compila(mode, 0, 0);


            // A negative index leaves before any drawing and before the final zoom.
            if (i_global_max < 0 || i_global_max > ProgettoAggregati.Verifiche.Count) return;

            // controllo visualizzazione per piani

            // *******************
            if ((mode.StartsWith("vis_ris_pian") && !tsbTop_VisCurva_onOff.Checked))
            {
                // Floor view: the viewport is cleared and switched to shaded 3D before the walls
                // are redrawn floor by floor.
                clear_VD1();
                VD1.CommandAction.View3D("VISW");
                VD1.CommandAction.View3D("SHADEON");
                foreach (clPiano pp in piani)
                {



                    if (pp.Verifiche.Count != 0)
                    {
                        // Floor 0 is never coloured. Other floors are drawn when they are active,
                        // when no floor is active (piano_attivo ≤ 0), or when all-floors is
                        // checked.
                        if (pp.numero == 0) continue;



                        if (pp.numero == piano_attivo | piano_attivo <= 0 | tsb_aggregati_view3D_all.Checked == true)
                        {

                            // Grey marks a floor with no entry at this index. Status ≥ 1 is green
                            // and < 1 is red. For a specific verification (index > 0) with
                            // plasticizzazione_totale 0, they become green-yellow and orange
                            // instead; index 0 never gets those intermediate colours.
                            cstr = grigio;
                            clVerifica_Aggregati uu = null;


                            if (i_global_max >= 0 & i_global_max < pp.Verifiche.Count)
                            {
                                uu = pp.Verifiche[i_global_max];
                                if (uu.status >= 1)
                                {
                                    cstr = verde;
                                }
                                if (uu.status >= 1 & i_global_max > 0 & uu.plasticizzazione_totale == 0)
                                {
                                    cstr = color_green_yellow;
                                }

                                if (uu.status < 1)
                                {
                                    cstr = color_red;
                                }
                                if (uu.status < 1 & i_global_max > 0 & uu.plasticizzazione_totale == 0)
                                {
                                    cstr = color_orange;
                                }
                            }

                            // Every wall on the floor receives the colour string before it is
                            // redrawn, so color_string stays set on those walls after the view.
                            foreach (clParete par in pareti)
                            {
                                if (par.piano == pp.numero)
                                {
                                    par.color_string = cstr;
                                    disegna_parete_maschi(par, true, i_global_max, -1);
                                }
                            }


                        } // if piano = attivo
                    } // if verifiche> 0
                } // for

                // The legend follows the colouring: the envelope gets the two-row key and a
                // specific verification gets the four-row one.
                if (i_global_max == 0) visualizza_risultati_aggregato_colormap(0, 1, 2, "VisRisPiani0");
                if (i_global_max > 0) visualizza_risultati_aggregato_colormap(0, 1, 3, "VisRisPiani");
            }


            // ***********************



            // check if show curve
            if ((mode.StartsWith("vis_ris_pian") && tsbTop_VisCurva_onOff.Checked == true) && VisRisVerNum > 0 && piano_attivo > 0)
            {

                try
                {
                    clPiano piano_x = clFunctionsGen.find_piano(piano_attivo, ref piani);
                    if (piano_x == null) return;
                    clVerifica_Aggregati vera_1 = piano_x.Verifiche[VisRisVerNum];
                    disegna_curva_verifica(ref vera_1, 1, 1, true, "", true);
                }
                catch (Exception es)
                {
                    MessageBox.Show("Errore in fase di disegno della curva di verifica:\n" + es.Message);

                }

            }






            x5 = 0;
            // **********************


            try
            {
                if (tsb_aggregati_view3D_1.Checked || tsb_aggregati_view2D.Checked)
                {
                    clPiano pg_aggregati = clFunctionsGen.find_piano(piano_attivo, ref piani);
                    double ricerca_min, ricerca_max;
                    ricerca_min = pg_aggregati.Verifiche[index_x].csic_min;
                    ricerca_max = pg_aggregati.Verifiche[index_x].csic_max;
                }

                if (tsb_aggregati_view3D_all.Checked)
                {
                    double ricerca_min_2, ricerca_max_2;
                    ricerca_min_2 = ProgettoAggregati.Verifiche[index_x].csic_min;
                    ricerca_max_2 = ProgettoAggregati.Verifiche[index_x].csic_max;
                }
            }
            catch
            {
            }



            // Runs on every path that reaches the end, including the curve view.
            VD1.CommandAction.Zoom("E", 0, 0);
        }
        private Button btn_export_con_macro;

        /// <summary>
        /// Converts the capacity PGAs from verifica_calcola_Agd_csic into return periods by log-log
        /// interpolation over row 0 of MatrixParSis. The results are capped at 2475.
        /// </summary>
        private void verifica_calcola_Tr(clVerifica verifica)
        {

            double Tr1;
            double Tr2;
            double xb;
            // Column i of MatrixParSis row 0 pairs with arr_Tr[i]. The loops index arr_Tr up to
            // GetLength(1)-1 and read column 8 directly, so the table must have exactly nine
            // columns.
            double[] arr_Tr = new double[] {
                30,
                50,
                72,
                101,
                140,
                201,
                475,
                975,
                2475
            };

            double PGA_A_sld_ver = verifica.PGA_A_sld;
            double PGA_A_slv_ver = verifica.PGA_A_slv;

            // A non-positive activation acceleration gives zero return periods, which the report
            // shows as N/A.
            if (verifica.a0star <= 0)
            {
                verifica.Tr_sld = 0;
                verifica.Tr_slv = 0;
                return;
            }



            // When the first map value is zero, carica_dati_mappeINGV runs before row 0 is read
            // below.
            if (Progetto.MatrixParSis[0, 0] == 0)
            {
                string s = "Attenzione! Impossibile calcolare il periodo di ritorno Tr:\n dati mappe sismiche non caricati.\n\n";
                s = s + "Vuoi attivare adesso la procedura ora alle mappe INGV\n";
                carica_dati_mappeINGV(); // carica mappe d'ufficio

            }


            int index_ = 0;
            Tr1 = 0;
            Tr2 = 0;
            double g1 = 0;
            double g2 = 0;


            // Searches consecutive columns for the bracket g1 ≤ PGA < g2. index_ stays 0 when the
            // PGA is below column 0 or at or above column 8.
            for (int i = 0; i <= Progetto.MatrixParSis.GetLength(1) - 2; i++)

            {
                g1 = Progetto.MatrixParSis[0, i];
                g2 = Progetto.MatrixParSis[0, i + 1];
                if (g1 <= PGA_A_sld_ver && PGA_A_sld_ver < g2)
                {
                    index_ = i + 1;
                    Tr1 = arr_Tr[i];
                    Tr2 = arr_Tr[i + 1];
                    break;
                }
            }
            if (Progetto.MatrixParSis[0, 8] == 0) verifica.Tr_sld = 0;

            // Above the largest map PGA the period saturates at 2475. This check follows the
            // zero-map check, so it wins when both hold.
            if (PGA_A_sld_ver > Progetto.MatrixParSis[0, 8])
            {
                verifica.Tr_sld = 2475;
            }

            if (index_ != 0)
            {
                double xc;
                // Power-law interpolation: Tr = Tr1·(PGA/g1)^(ln(Tr2/Tr1)/ln(g2/g1)). E.g. g1 0.1,
                // g2 0.2, Tr1 475, Tr2 975 and PGA 0.15 give about 723 years.
                xb = Tr2 / Tr1;
                xb = Math.Log(xb);
                xb = 1 / xb;
                xb = Math.Log(g2 / g1) * xb;
                xc = Math.Log(PGA_A_sld_ver) - Math.Log(g1);
                xc = xc / xb;
                verifica.Tr_sld = Tr1 * Math.Exp(xc);
                if (verifica.Tr_sld > 2475) verifica.Tr_sld = 2475;

            }




            // parte slv
            index_ = 0;
            Tr1 = 0;
            Tr2 = 0;
            g1 = 0;
            g2 = 0;


            for (int i = 0; i <= Progetto.MatrixParSis.GetLength(1) - 2; i++)

            {
                g1 = Progetto.MatrixParSis[0, i];
                g2 = Progetto.MatrixParSis[0, i + 1];
                if (g1 <= PGA_A_slv_ver && PGA_A_slv_ver < g2)
                {
                    index_ = i + 1;
                    Tr1 = arr_Tr[i];
                    Tr2 = arr_Tr[i + 1];
                    break;
                }
            }
            // Unlike SLD, the zero-map check comes after the ceiling here, so an empty column 8
            // yields 0.
            if (PGA_A_slv_ver > Progetto.MatrixParSis[0, 8])
            {
                verifica.Tr_slv = 2475;
            }
            if (Progetto.MatrixParSis[0, 8] == 0) verifica.Tr_slv = 0;

            // Without a bracket, SLV keeps only what the two checks above set.
            if (index_ == 0) return;


            double xa;

            // Same log-log interpolation as for SLD, applied to the SLV capacity PGA and capped at
            // 2475.
            xb = Tr2 / Tr1;
            xb = Math.Log(xb);
            xb = 1 / xb;
            xb = Math.Log(g2 / g1) * xb;
            xa = Math.Log(PGA_A_slv_ver) - Math.Log(g1);
            xa = xa / xb;
            verifica.Tr_slv = Tr1 * Math.Exp(xa);
            if (verifica.Tr_slv > 2475) verifica.Tr_slv = 2475;

        }









        /// <summary>
        /// Folder combined with the direction and limit state to form the legend image path in
        /// visualizza_risultati_aggregato_colormap.
        /// </summary>
        private string DirTmp;

        // *************************
        private int VisRis_Aggregato_SL;
        /// <summary>
        /// Direction and limit-state selectors that appear in the legend file name.
        /// </summary>
        private int VisRis_Aggregato_Dir;



        /// <summary>
        /// Colours stored as "(r,g,b)" text, the format the legend code parses after stripping
        /// parentheses. They are also copied into each wall's color_string.
        /// </summary>
        private string color_red = "(250,0,0)";
        private string color_green = "(0,250,0)";
        private string color_orange = "(255,128,0)";
        private string color_green_yellow = "(173,255,47)";


        /// <summary>
        /// Selected floor number; 0 or less means no single floor, so the floor view draws every
        /// floor except 0.
        /// </summary>
        public int piano_attivo;

        /// <summary>
        /// Verification index shared by the floor view and the legend: 0 selects the envelope, and
        /// positive values pick one verification in each floor's Verifiche list.
        /// </summary>
        public int VisRisVerNum;

 }
}
