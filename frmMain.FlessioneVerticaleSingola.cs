/*
 * Runs a vertical bending check on the single wall whose number is the first entry of
 * verifica.paretiN. When Progetto.Norma is 0, the whole job goes to the 2008 routine instead. The
 * wall is split at a hinge height h into a lower and an upper block. The weights, plaster, loads,
 * tie-rods and the load N from above are added into lever-arm sums, and these give a multiplier
 * alfa0x; when alfa0x is the smallest found so far, Mstar, gm and a0star are also set on verifica.
 * Afterwards the code sets the design accelerations, calls verifica_calcola_Agd_csic, updates the
 * tie-rod forces and status, builds the report lists, and saves when Auth is 1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;


namespace elraTro
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Results are written only into fields of verifica, its tie-rods and the reports lists.
        /// Two early returns leave them untouched: the Norma 0 branch, after the 2008 routine runs,
        /// and the case where no wall matches.
        /// </summary>
        public void verifica_flessione_verticale_singola(clVerifica verifica)
        {
            // Norma 0 hands the whole check to the 2008 variant, and nothing below runs.
            if (Progetto.Norma == 0)
            {
                verifica_flessione_verticale_singola_2008(verifica);
                return;
            }

            // report becomes the entry appended to reports at the end. rt gathers the text trace
            // of each hinge step, which is later copied into verifica.report.
            clReport report = new clReport();
            clReport rt = new clReport();
            // Holds the tie-rods attached to this wall that the step loop meets with a positive
            // height; their forces and status are updated after the loop.
            List<clTirante> tiranti_calcolo = new List<clTirante>();
            #region XML
            // Builds an XML tree with root VERIFICA and the children Dati_Verifica and
            // Dettagli_verifica; only the Xci and passo attributes are set on it further down.
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateElement("VERIFICA");
            XmlNode node_dati_ver = doc.CreateElement("Dati_Verifica");
            XmlNode node_dettagli_ver = doc.CreateElement("Dettagli_verifica");

            doc.AppendChild(rootNode);
            rootNode.AppendChild(node_dati_ver);
            rootNode.AppendChild(node_dettagli_ver);
            #endregion
            // Always true here, so h1, h2 and passo are all half the span and the while loop stops
            // after its first pass.
            bool flag_veloce = true;
            string str = "";

            double diviz_forze = 1;

            // Only the first wall number in paretiN is looked up; any others are ignored.
            clParete parete = pareti.Find(delegate (clParete p)
            {
                return p.numero == verifica.paretiN[0];
            });

            // With no matching wall the method returns with no result or report.
            if (parete == null) return;

            double N = 0, eccN = 0;
            // The initial split uses the full wall height; for example, h = 300 gives h1 = h2 =
            // passo = 150.
            double h = 0, h1 = 0, h2 = parete.h, h_parete = parete.h, passo = 10;

            if (flag_veloce)
            {
                h1 = h_parete / 2;
                h2 = h_parete / 2;
                passo = h_parete / 2;
            }

            double eccXci = 0;
            double Pai = 0;
            double Pnai = 0;
            double P = 0;

            double eccV = 0;

            double Spnai = 0, Spaidx = 0;
            double rh = 0;

            double SPaidy = 0, SFhdh = 0;

            double[] gm = new double[2];
            double[] xi = new double[2];
            double[] xf = new double[2];

            // N is the net vertical load from above, SRvi minus Rvi, and eccN is the eccentricity
            // weighted by each part. Example: SRvi = 100 at ecc 10 and Rvi = 20 at ecc 5 give N =
            // 80 and eccN = (1000 − 100)/80 = 11.25. When N is zero, eccN stays 0 so there is no
            // division by zero.
            N = parete.SRvi - parete.Rvi;
            eccN = 0;
            if (N != 0)
                eccN = (parete.SRvi * parete.eccSRvi - parete.Rvi * parete.eccRvi) / N;

            double fgm = 0;
            double val = 0;

            double alfa0x = 0;
            // Every tie-rod attached to either end of this wall can lower h_parete to its height
            // Pos[1], so the span ends up at the lowest tie. h1, h2 and passo are recomputed each
            // time; for example, a wall of 300 with a tie at 240 gives a span of 240 and h1 = 120.
            foreach (clTirante t in tiranti)
            {
                if (t.numero_parete_in == parete.numero || t.numero_parete_fin == parete.numero)
                {
                    val = t.Pos[1];
                    if (val < h_parete)
                        h_parete = val;
                    if (flag_veloce)
                    {
                        h1 = h_parete / 2;
                        h2 = h1;
                        passo = h1;
                    }
                }
            }
            double luce = h_parete;
            double Hfin = 0;
            // The default eccXci is s/2. A Pci of −1 takes the wall's own eccXci, and a Pci in
            // [0,1) gives s·(Pci − 0.5), so s = 40 and Pci = 0.25 give −5. Any other Pci keeps
            // s/2.
            eccXci = parete.s / 2;
            if (Progetto.Pci == -1)
            {
                eccXci = parete.eccXci;
            }
            if (Progetto.Pci >= 0 && Progetto.Pci < 1)
            {
                eccXci = parete.s * (Progetto.Pci - 0.5);
            }
            // Set for now only; Hpci is assigned again after the loop.
            verifica.Hpci = parete.z + h1;
            Pai = 0;
            double eccH1f = 0, G2y = 0, eccH2f = 0;
            h = h1;
            str = "Xci       |" + Math.Round(eccXci, 1).ToString();
            report.datiVerifica.Add(str);
            report.datiVerifica.Add("passo     |" + passo.ToString());
            ((XmlElement)node_dati_ver).SetAttribute("Xci", Math.Round(eccXci, 1).ToString());
            ((XmlElement)node_dati_ver).SetAttribute("passo", passo.ToString());

            // The horizontal base arm for the upper block's vertical forces.
            double Xci_sup = parete.s / 2 + eccXci;
            int passi = 0;
            rt.datiVerifica.Clear(); rt.dati_calcolo.Clear();
            // Column header for the pipe-separated rows that every later rt.dati_calcolo entry
            // follows.
            str = "passo|i/f|h1|carico|Pai|Pnai|Fh|dx|dy|Spai|SPnai|SPaidx|SPnaidx|SPaidy|SFhdh|SPidx|SPidx2|";
            str += "alfa0x|M*|a0*|alfaD|alfaV";
            rt.dati_calcolo.Add(str);
            int num_volta = verifica.numero;
            double SPidx2 = 0, fx = 0, SPidx = 0;
            double[,] m_baric = new double[2, 2];

            // Each pass puts the hinge at h: the lower block is h tall, the upper block h2 = luce
            // − h, and rh = h/h2 scales the upper-block arms. Example: luce 240 and h 120 give h2
            // = 120, rh = 1 and G2y = 2.
            while (h < luce)
            {
                passi++;
                h2 = luce - h;
                rh = h / h2;
                G2y = luce / h2;
                // The sums are reset at every pass, so each hinge height is judged on its own.
                Spaidx = 0; SPaidy = 0; SFhdh = 0; SPidx = 0; Spnai = 0;
                SPidx2 = 0;
                str = "\n passo " + passi.ToString() + " : ";
                rt.datiVerifica.Add(str);
                double B = 0, lung = 0;
                Pai = 0;
                Pnai = 0;
                val = 0;
                
                double ar0 = 0;

                // Gross lower area b·h. The loop below takes away the part of each opening that
                // lies under h and gathers the first moment of that removed area about the base in
                // val.
                B = parete.b * h;
                double B2 = parete.b * h2;

                foreach (clForo foro in parete.fori)
                {
                    // The height of the opening below h. Example: y = 80 and height 100 with h =
                    // 120 give lung = min(100, 40) = 40, centred at 100. An opening starting above
                    // h counts 0.
                    lung = Math.Min(foro.h, h - foro.y);
                    if (foro.y > h)
                        lung = 0;
                    val += foro.b * lung * (foro.y + lung / 2);
                    B -= foro.b * lung;
                }
                // Centroid height of the lower block. Hfin holds the gable moment set at the end
                // of an earlier pass, so it is 0 on the first pass.
                double H1 = (parete.b * h * h / 2 + Hfin - val) / B;

                // With a gable (colmo_h > 0), baricentri_parete supplies the area and centroid
                // instead; row 1 is used here for the lower block and row 0 later for the upper
                // block.
                if (parete.colmo_h > 0)
                {
                    m_baric = clFunctionsGen.baricentri_parete(parete, h, luce);
                    B = m_baric[1, 0];
                    H1 = m_baric[1, 1];
                }
                
                ar0 = H1;
                // Block weight, equal to area times thickness times gamma scaled by 1e6. It acts
                // with horizontal arm ar0, the centroid height, and vertical arm eccXci in SPaidy.
                P = B * parete.s * parete.materiale.gamma / 1e6;
                eccH1f = eccXci;
                Pai += P;
                SPidx2 += P * ar0 * ar0;
                SPaidy += P * eccH1f;
                Spaidx += P * ar0;
                SPidx += P * ar0;

                // CARICO A TERRA
                rt.datiVerifica.Add(" \n parete inferiore \n");
                rt.datiVerifica.Add("h1 : " + h.ToString() + " | Gy1 : " + Math.Round(H1, 0).ToString());
                string ss = "";
                rt.datiVerifica.Add("P1 : " + Math.Round(P, 0).ToString() + " | dx : " + Math.Round(ar0, 2).ToString() + " | dy : " + Math.Round(eccH1f, 2).ToString());
                rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "   | SPaidx : " + Math.Floor(Spaidx).ToString() + "   | SPaidy : " + Math.Round(SPaidy, 2).ToString() + "  |  SPidx  : " + Math.Floor(SPidx).ToString() + "   | SPidx2 : " + Math.Floor(SPidx2).ToString());
                ss = passi.ToString() + "|i|" + Math.Round(h, 0).ToString() + "|" + "peso" + "|" + Math.Round(P, 0).ToString();
                ss = ss + "|0|0|";
                str = ss + Math.Round(ar0, 3).ToString() + "|" + Math.Round(eccH1f, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                rt.dati_calcolo.Add(str);

                // Plaster weight on the same net area. lato_intonaco 0 puts its arm at −(s_i/2 +
                // s/2 − eccXci) and 1 at s_i/2 + s/2 + eccXci; other values keep eccXci. Example:
                // s = 40, s_i = 2, eccXci = 20 give −1 for side 0 and 41 for side 1.
                double Pint = B * parete.s_intonaco * parete.g_intonaco / 1000000;
                eccH1f = eccXci;
                if (parete.lato_intonaco == 0)
                    eccH1f = -((parete.s_intonaco / 2 + parete.s / 2) - eccXci);
                if (parete.lato_intonaco == 1)
                    eccH1f = parete.s_intonaco / 2 + parete.s / 2 + eccXci;
                // The sums are updated even when s_intonaco is 0, where they add zero; only the
                // trace lines depend on the thickness.
                Pai += Pint;
                SPidx2 += Pint * ar0 * ar0;
                SPaidy += Pint * eccH1f;
                SPidx += Pint * ar0;
                Spaidx += Pint * ar0;
                ss = "";
                if (parete.s_intonaco > 0)
                {
                    report.datiVerifica.Add("Pint: " + Math.Round(Pint, 0).ToString() + " | dx : " + Math.Round(ar0, 2).ToString() + " | dy : " + Math.Round(eccH1f, 2).ToString());
                    rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "   | SPaidx : " + Math.Floor(Spaidx).ToString() + "   | SPaidy : " + Math.Round(SPaidy, 2).ToString() + "  |  SPidx  : " + Math.Floor(SPidx).ToString() + "   | SPidx2 : " + Math.Floor(SPidx2).ToString());
                    ss = passi.ToString() + "|i| ||" + "intonaco" + "|" + Math.Round(Pint, 0).ToString();
                    ss = ss + "|0|0";
                    str = ss + Math.Round(ar0, 3).ToString() + "|" + Math.Round(eccH1f, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                    str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                    str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                    rt.dati_calcolo.Add(str);
                }
                // STRUT.SUP.
                foreach (clCarico c in parete.carichi)
                {
                    val = c.Hc;
                    val = h + h2 - val;
                    if (c.nome != "peso" && c.nome != "intonaco" && val > 0 && c.Hc <= h)
                    {
                        ar0 = c.Hc;
                        eccH1f = eccXci - c.eccV;
                        Pai += c.Pai;
                        Spaidx += c.Pai * ar0;
                        Pnai += c.Pnai;
                        Spnai += c.Pnai;
                        SPaidy += c.Pai * eccH1f;
                        SFhdh -= c.Fh * ar0;
                        SPidx += (c.Pai + c.Pnai) * ar0;
                        SPidx2 += (c.Pai + c.Pnai) * ar0 * ar0;
                        rt.datiVerifica.Add(c.nome + " Hc :" + Math.Floor(c.Hc).ToString() + " | eccV : " + Math.Round(c.eccV, 2).ToString());
                        rt.datiVerifica.Add(" | Pai : " + Math.Round(c.Pai, 0).ToString() + " | Pnai : " + Math.Round(c.Pnai, 0).ToString() + " | Fh : " + Math.Round(c.Fh, 0).ToString() + " | dx : " + Math.Round(ar0, 5).ToString() + " | dy : " + Math.Round(eccH1f, 5).ToString());
                        rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "  | SPaidx : " + Math.Floor(Spaidx).ToString() + "  | SPaidy : " + Math.Round(SPaidy, 2).ToString() + "  | SPidx  : " + Math.Floor(SPidx).ToString() + "  | SPidx2 : " + Math.Floor(SPidx2).ToString() + "  | SFhdh : " + Math.Floor(SFhdh).ToString());
                        ss = " |i| |" + c.nome + "|" + Math.Round(c.Pai, 0).ToString() + "|" + Math.Round(c.Pnai, 0).ToString() + "|" + Math.Round(c.Fh, 0).ToString() + "|";
                        str = ss + Math.Round(ar0, 3).ToString() + "|" + Math.Round(eccH1f, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                        str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                        str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                        rt.dati_calcolo.Add(str);
                    }
                }
                
                val = 0;

                // Upper gross area b·h2, from which the part of each opening above h is taken
                // below.
                B2 = parete.b * h2;

                double ar2 = 0;
                double a2 = 0;
                double P2 = 0;

                foreach (clForo foro in parete.fori)
                {
                    lung = 0;
                    a2 = 0;
                    // An opening wholly above h counts its full height, with its centroid measured
                    // from h. An opening that straddles h counts only the part above, centred at
                    // half that part. An opening wholly below h counts 0.
                    if (foro.y >= h)
                    {
                        lung = foro.h;
                        a2 = foro.y + foro.h / 2 - h;
                    }
                    if (foro.y < h && (foro.h + foro.y > h))
                    {
                        lung = (foro.h + foro.y) - h;
                        a2 = lung / 2;
                    }
                    val += foro.b * lung * (a2 + h);
                    B2 -= foro.b * lung;
                }
                // A triangular gable of area b·colmo_h/2 whose moment is taken at luce +
                // colmo_h/3. The result is kept in Hfin, so it also enters H1 on a later pass.
                double A = (parete.b * parete.colmo_h) / 2;
                Hfin = (luce + parete.colmo_h / 3) * A;
                // Centroid height of the upper block measured from the base.
                val = (parete.b * h2 * (h + h2 / 2) + Hfin - val) / B2;
                if (parete.colmo_h > 0)
                {
                    B2 = m_baric[0, 0];
                    val = m_baric[0, 1];
                }
                // The upper arm is the centroid's distance below the top scaled by rh. Example:
                // luce 240, no gable, centroid 180 and rh 1 give 60.
                ar2 = (luce + parete.colmo_h - val) * rh;

                P2 = B2 * parete.s * parete.materiale.gamma / 1e6;
                // The upper block's vertical arm starts from Xci_sup and adds half the thickness
                // scaled by rh.
                eccH2f = Xci_sup + parete.s / 2 * rh;
                Pai += P2;
                SPaidy += P2 * eccH2f;
                Spaidx += P2 * ar2;
                SPidx += P2 * ar2;
                SPidx2 += P2 * ar2 * ar2;

                report.datiVerifica.Add(" \n parete superiore \n");
                rt.datiVerifica.Add("h2 : " + h2.ToString() + " | Gy2 : " + Math.Round(val, 0).ToString());
                rt.datiVerifica.Add("P2 : " + Math.Round(P2, 0).ToString() + " | dx : " + Math.Round(ar2, 2).ToString() + " | dy : " + Math.Round(eccH2f, 5).ToString());

                rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "  | SPaidx : " + Math.Floor(Spaidx).ToString() + "  | SPaidy : " + Math.Round(SPaidy, 2).ToString() + "  | SPidx  : " + Math.Floor(SPidx).ToString() + "  | SPidx2 : " + Math.Floor(SPidx2).ToString());
                ss = "|s|" + h2.ToString() + "|" + "peso" + "|" + Math.Round(P2, 0).ToString() + "|";
                ss = ss + "0|";
                ss = ss + "0|";
                str = ss + Math.Round(ar2, 3).ToString() + "|" + Math.Round(eccH2f, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                rt.dati_calcolo.Add(str);

                // Upper plaster arm: side 0 gives (s + s_i/2)·rh, side 1 gives s_i/2·rh, and any
                // other side keeps Xci_sup + s/2·rh.
                double Pint2 = B2 * parete.s_intonaco * parete.g_intonaco / 1000000;
                double eccP2 = Xci_sup + parete.s / 2 * rh;
                if (parete.lato_intonaco == 0)
                    eccP2 = (parete.s + parete.s_intonaco / 2) * rh;
                if (parete.lato_intonaco == 1)
                    eccP2 = parete.s_intonaco / 2 * rh;
                Pai += Pint2;
                SPaidy += Pint2 * eccP2;
                SPidx += Pint2 * ar2;
                Spaidx += Pint2 * ar2;
                SPidx2 += Pint2 * ar2 * ar2;
                if (parete.s_intonaco > 0)
                {
                    report.datiVerifica.Add("Pint: " + Math.Round(Pint2, 0).ToString() + " | dx : " + Math.Round(ar2, 2).ToString() + " | dx : " + Math.Round(eccP2, 2).ToString());
                    rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "   | SPaidx : " + Math.Floor(Spaidx).ToString() + "   | SPaidy : " + Math.Floor(SPaidy).ToString() + "  |  SPidx  : " + Math.Floor(SPidx).ToString() + "   | SPidx2 : " + Math.Floor(SPidx2).ToString());
                    ss = " |s| " + "|intonaco" + "|";
                    ss = ss + "0|0|0|";
                    str = ss + Math.Round(ar2, 3).ToString() + "|" + Math.Round(eccP2, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                    str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                    str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                    rt.dati_calcolo.Add(str);
                }
                // STRUT.SUP.
                foreach (clCarico c in parete.carichi)
                {
                    val = c.Hc;
                    val = h + h2 - val;
                    if (c.nome != "peso" && c.nome != "intonaco" && val > 0 && c.Hc > h)
                    {
                        ar2 = (luce - c.Hc) * rh;
                        eccH1f = Xci_sup + (parete.s / 2 - c.eccV) * rh;
                        Pai += c.Pai;
                        Spaidx += c.Pai * ar2;
                        Pnai += c.Pnai;
                        Spnai += c.Pnai;
                        SPaidy += c.Pai * eccH1f;
                        SFhdh -= c.Fh * ar2;
                        SPidx += (c.Pai + c.Pnai) * ar2;
                        SPidx2 += (c.Pai + c.Pnai) * ar2 * ar2;
                        rt.datiVerifica.Add(c.nome + " Hc :" + Math.Floor(c.Hc).ToString() + " | eccV : " + Math.Round(c.eccV, 2).ToString());
                        rt.datiVerifica.Add(" | Pai : " + Math.Round(c.Pai, 0).ToString() + " | Pnai : " + Math.Round(c.Pnai, 0).ToString() + " | Fh : " + Math.Round(c.Fh, 0).ToString() + " | dx : " + Math.Round(ar2, 5).ToString() + " | dy : " + Math.Round(eccH1f, 5).ToString());
                        rt.datiVerifica.Add("SPai  : " + Math.Round(Pai, 0).ToString() + "  | SPaidx : " + Math.Floor(Spaidx).ToString() + "  | SPaidy : " + Math.Floor(SPaidy).ToString() + "  | SPidx  : " + Math.Floor(SPidx).ToString() + "  | SPidx2 : " + Math.Floor(SPidx2).ToString() + "  | SFhdh : " + Math.Floor(SFhdh).ToString());
                        ss = " |s| |" + c.nome + "|" + Math.Round(c.Pai, 0).ToString() + "|" + Math.Round(c.Pnai, 0).ToString() + "|" + Math.Round(c.Fh, 0).ToString() + "|";
                        str = ss + Math.Round(ar2, 3).ToString() + "|" + Math.Round(eccH1f, 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                        str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                        str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                        rt.dati_calcolo.Add(str);
                    }
                }
                // fine stampa valori tra STRUT.SUP. e TIRANTI

                foreach (clTirante t in tiranti)
                {
                    if (t.numero_parete_in == parete.numero || t.numero_parete_fin == parete.numero)
                    {
                        val = t.Pos[1];
                        ar2 = val;
                        if (val > h)
                            ar2 = (luce - val) * rh;
                        if (val > 0)
                        {
                            rt.datiVerifica.Add("Tirante : Ftot  : " + Math.Round(t.Fmax * t.num_tiranti, 0).ToString() + "  | dx : " + Math.Floor(ar2).ToString() + "  | SFhdh : " + Math.Floor(SFhdh).ToString());
                            ss = " |-| |tirante|" + "0|" + "0|" + "0|";
                            str = ss + Math.Round(ar2, 3).ToString() + "|0|" + Math.Round(Pai, 0).ToString();
                            str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                            str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                            rt.dati_calcolo.Add(str);
                            tiranti_calcolo.Add(t);
                        }
                    }
                }
                // The load from above adds N·(eccN + s/2)·rh to SFhdh. Example: N = 80, eccN =
                // 11.25, s = 40 and rh = 1 add 2500.
                SFhdh += N * (eccN + parete.s / 2) * rh;
                str = "scarichi N|" + Math.Round(N, 0).ToString() + "||";
                str += "||";
                str = str + "|" + Math.Round((eccN + parete.s / 2) * rh, 2).ToString() + "||";
                str = str + "|" + Math.Round(ar2, 2).ToString() + "|" + Math.Round(Pai, 0).ToString();
                str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(fx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                rt.datiVerifica.Add(str);
                rt.datiVerifica.Add("N sup : " + Math.Round(N, 0).ToString() + "  | eccN +s/2: " + Math.Round((eccN + parete.s / 2), 2).ToString() + "  | rh: " + Math.Round(rh, 2).ToString() + "  | SFhdh : " + Math.Floor(SFhdh).ToString());
                str = "rh:|" + Math.Round(rh, 3).ToString() + "| |N sup|" + Math.Round(N, 0).ToString();
                str += "|";
                str += "|";
                str = str + "|dh|" + Math.Round((eccN + parete.s / 2), 3).ToString() + "|" + Math.Round(Pai, 0).ToString();
                str = str + "|" + Math.Round(Pnai / diviz_forze, 2).ToString() + "|" + Math.Round(Spaidx / diviz_forze, 0).ToString();
                str = str + "|" + Math.Round(Spnai, 0).ToString() + "|" + Math.Round(SPaidy / diviz_forze, 2).ToString() + "|" + Math.Round(SFhdh / diviz_forze, 0).ToString() + "|" + Math.Round(SPidx, 2).ToString() + "|" + Math.Round(SPidx2 / (diviz_forze * diviz_forze), 0).ToString();
                rt.dati_calcolo.Add(str);

                // alfa0x is the ratio of the vertical-arm and horizontal-force sums to the
                // horizontal-arm sums. A zero denominator leaves the previous value, which starts
                // at 0.
                if (Spnai + Spaidx != 0)
                    alfa0x = (SPaidy + SFhdh) / (Spnai + Spaidx);
                // On the first hinge height (h equals passo), alfa0 is seeded so the test below
                // accepts it; later passes replace it only when alfa0x is smaller, so the minimum
                // is kept.
                if (h == passo)
                    verifica.alfa0 = alfa0x;
                rt.datiVerifica.Add("alfa0 : " + Math.Round(verifica.alfa0, 5).ToString() + "  | alfa0X: " + Math.Round(alfa0x, 5).ToString());
                rt.dati_db.Add(alfa0x);
                if (alfa0x <= verifica.alfa0)
                {
                    verifica.alfa0 = alfa0x;
                    if (SPidx2 != 0)
                        verifica.Mstar = Math.Pow(Spaidx + Spnai, 2) / (g * SPidx2);
                    verifica.gm = SPidx / SPidx2;
                    verifica.a0star = verifica.alfa0 * (Pai + Pnai) / (verifica.Mstar * Progetto.FC);
                    gm[0] = -parete.s / 2 + parete.dyf;
                    gm[1] = parete.z + h;
                    // Only the trace of the governing step is kept in
                    // verifica.report.datiVerifica.
                    verifica.report.datiVerifica.Clear();
                    foreach (string s in rt.datiVerifica)
                        verifica.report.datiVerifica.Add(s);
                }

                // When no vault touches this wall but a tie does, h moves to half the tie height,
                // or to luce once it is past that, which ends the loop. Because flag_veloce breaks
                // first, this matters only when stepping.
                if (volte.Find(delegate (clVolta v)
                {
                    return v.pareteIn == parete.numero || v.pareteFin == parete.numero;
                })
                == null)
                {
                    clTirante Tirante = tiranti.Find(delegate (clTirante v)
                    {
                        return v.numero_parete_in == parete.numero || v.numero_parete_fin == parete.numero;
                    });
                    if (Tirante != null)
                    {
                        if (h < Tirante.Pos[1] / 2)
                            h = Tirante.Pos[1] / 2;
                        if (h > Tirante.Pos[1] / 2)
                            h = luce;
                    }
                }

                if (flag_veloce)
                    break;
                h = h + passo;
            }
            // Hpci ends up as fgm, the governing hinge height z + h.
            verifica.Hpci = parete.z + eccV;
            xi[0] = eccXci + parete.dyf;
            xi[1] = luce + parete.z;
            xf[0] = eccXci + parete.dyf;
            xf[1] = parete.z;
            fgm = gm[1];
            verifica.Hpci = fgm;
            // With zero second moment, Mstar and gm are zeroed and the accelerations below are
            // skipped.
            if (SPidx2 == 0)
            {
                verifica.Mstar = 0;
                verifica.gm = 0;
            }
            else
            {
                // A q of 0 is replaced by 2 on the project itself, so the change outlasts this
                // call.
                if (Progetto.q == 0)
                    Progetto.q = 2;
                // Ss[6] replaces Ss[2] when positive, and Ss[5] replaces Ss[1] in the same way.
                // Both formulas scale by (1 + 1.5·fgm/H), and SLV is also divided by q.
                val = Progetto.Ss[2];
                if (Progetto.Ss[6] > 0)
                    val = Progetto.Ss[6];
                verifica.agd_SLV = g * Progetto.AgSLV * val * Progetto.St * (1 + 1.5 * fgm / Progetto.H) / Progetto.q;
                val = Progetto.Ss[1];
                if (Progetto.Ss[5] > 0)
                    val = Progetto.Ss[5];
                verifica.agd_SLD = g * Progetto.AgSLD * val * Progetto.St * (1 + 1.5 * fgm / Progetto.H);
                // The spectrum matrix values replace both formulas just computed.
                verifica.agd_SLD = MatrSpettri[1, 0];
                verifica.agd_SLV = MatrSpettri[2, 0];
                // Under Norma 1, a positive SLV_ver_opt_q makes SLV a multiple of SLD.
                if ((Progetto.SLV_ver_opt_q > 0) && (Progetto.Norma == 1))
                {
                    verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
                }
            }

            // Fills verifica.Csic, which the tie-rod step below divides by.
            verifica_calcola_Agd_csic(verifica, fgm);

            // Ftot_slv becomes at least vFmax/Csic[2]; the 99999 cap applies only when it starts
            // at 0. Example: vFmax = 500 and Csic[2] = 0.5 give 1000.
            foreach (clTirante t in tiranti_calcolo)
            {
                if (t.Ftot_slv == 0)
                    t.Ftot_slv = Math.Min(99999, t.vFmax / verifica.Csic[2]);
                t.Ftot_slv = Math.Max(t.Ftot_slv, t.vFmax / verifica.Csic[2]);
            }
            // && binds tighter than ||, so the status is reset whenever Csic[2] < 1, or when the
            // SLD check is on and Csic[1] < 1.
            if ((Progetto.settings.Verifica_SLD == 1) && verifica.Csic[1] < 1 || verifica.Csic[2] < 1)
            {
                foreach (clTirante t in tiranti_calcolo)
                    t.statusVerifica = 0;
            }

            if (report != null)
                reports.Remove(report);
            else
                report = new clReport();
            // The report is given its number, type and title and then appended to reports.
            report.numero = verifica.numero;
            report.tipo = "verifica";
            report.titolo = "Verifica n." + report.numero.ToString() + ": flessione verticale singola";
            report.datiInput.Add("DATI DI INPUT");
            str = verifica.paretiN.GetLength(0).ToString() + " (";
            for (int i = 0; i < verifica.paretiN.GetLength(0); i++)
            {
                str = str + verifica.paretiN[i];
                if (i < verifica.paretiN.GetLength(0) - 1)
                    str = str + ";";
            }
            str = str + ")";
            str = "n. pareti nel meccanismo: " + str;

            str = "\n VERIFICA";
            report.datiInput.Add(str);
            reports.Add(report);
            // verifica.report.dati_calcolo gets the full trace of every step, then a header, then
            // the table rows.
            foreach (string s in rt.datiVerifica)
                verifica.report.dati_calcolo.Add(s);
            verifica.report.dati_calcolo.Add("DATI DI CALOLO");
            foreach (string s in rt.dati_calcolo)
                verifica.report.dati_calcolo.Add(s);

            // Results are saved only when Auth is 1.
            if (Auth == 1)
                Salva_dati_verifica(verifica);
        }
    }
}
