/*
 * Runs a single-wall vertical bending check for the wall named by `verifica.paretiN[0]`, or hands
 * the check to `verifica_flessione_verticale_singola` when `Progetto.Norma` is 1. The wall height
 * is cut at the lowest tie rod attached to the wall. A trial hinge height then splits the wall
 * into a lower part and an upper part. The self weight, plaster, applied loads, tie rods and the
 * net top load of each part are summed into lever-arm sums, and these give a load multiplier
 * `alfa0x`; the lowest value found is kept in `verifica` together with `Mstar`, `gm` and `a0star`.
 * It then sets the design accelerations, calls `verifica_calcola_Agd_csic`, and raises the SLV
 * force of each collected tie rod. It marks those tie rods when a `Csic` ratio is below 1, copies
 * the detail lines into `verifica.report`, and saves the result when `Auth` is 1.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;
using System.Linq;
using Microsoft.Win32;
using System.Xml;

namespace elraTro
{
    using System.Resources;
    using System.Security;
    using System.Security.Permissions;

    public partial class frmMain : Form
    {        
        /// <summary>
        /// Needs `verifica.paretiN` to hold at least one wall number, because index 0 is read at
        /// once. If no wall in `pareti` has that number, the method returns without changing
        /// `verifica` or the reports.
        /// </summary>
        public void verifica_flessione_verticale_singola_2008(clVerifica verifica)
        {
            // With `Norma` 1 the other routine does all the work, and nothing below runs.
            if (Progetto.Norma == 1)
            {
                verifica_flessione_verticale_singola(verifica);
                return;
            }
            // `verificaReport` collects the summary lines added to `reports` at the end.
            // `dettagliVerifica` collects the step-by-step lines (`datiVerifica`) and the
            // pipe-separated table rows (`dati_calcolo`) that are later copied into
            // `verifica.report`.
            clReport verificaReport = new clReport();
            clReport dettagliVerifica = new clReport();
            List<clTirante> tirantiDaMoltiplicare = new List<clTirante>();
            // An XML tree is built with `VERIFICA` as root and `Dati_Verifica` and
            // `Dettagli_verifica` as children. The `Xci` and `passo` attributes are written on
            // `Dati_Verifica` further down.
            XmlDocument doc = new XmlDocument();
            XmlNode nodoVerifica = doc.CreateElement("VERIFICA");
            XmlElement nodoDati_verifica = doc.CreateElement("Dati_Verifica");
            XmlNode nodoDettagli_verifica = doc.CreateElement("Dettagli_verifica");
            doc.AppendChild(nodoVerifica);
            nodoVerifica.AppendChild(nodoDati_verifica);
            nodoVerifica.AppendChild(nodoDettagli_verifica);            
            
            bool s_amm = true;
            string stringaOutput = ""; string dati_passo = "";
            // `n` divides only the sums printed in the table rows, and `n*n` divides `SPidx2`. At
            // 1 the printed sums equal the internal values.
            double n = 1;

            // Only the first wall of the mechanism is looked up. The match is on `numero`, not on
            // list position.
            clParete parete = pareti.Find(delegate (clParete p) { return p.numero == verifica.paretiN[0]; });
            if (parete == null) return;
            double Nsup = 0;
            double eccNsupX = 0, eccNsupY = 0;
            // `flag_h` starts at the full wall height and can only shrink, down to the lowest tie
            // rod. When `s_amm` is set, the reference and the step both become half of it; for
            // example `h` = 3000 gives 1500.
            double flag_h = parete.h, Hpci_rif = 0, Hpci_rel = 10 ;

            if (s_amm)
            {
                Hpci_rif = flag_h / 2;
                Hpci_rel = flag_h / 2; // in mm
            }

            double alfa0x = 0, Ystar = 0, SPaidy = 0;
            double SPnai = 0, dym = 0, Ps = 0, SPidx = 0;
            double SPaidx = 0, SPidx2 = 0;
            double[] alfa0star_I = new double[2], d_piu = new double[2], d_meno = new double[2];
            double Ss_val;

            double Hpci = verifica.Hpci, Yg_h2;

            Yg_h2 = 0;

            double Yg_h1 = 0;

            // Net top load is `SRvi` minus `Rvi`, and its eccentricity is the difference of their
            // moments over that net value. For example, 100 at 50 and 40 at 20 give (5000−800)/60
            // = 70. When the two loads cancel, the guard leaves `eccNsupX` at 0 and avoids a
            // division by zero.
            Nsup = parete.SRvi - parete.Rvi;
            if (Nsup != 0)
                eccNsupX = ((parete.SRvi * parete.eccSRvi - parete.Rvi * parete.eccRvi) / Nsup);


            double h2 = 0;
            // Each tie rod whose start or end wall is this wall is checked. Its height `Pos[1]`
            // lowers `flag_h` if it is smaller, and the hinge reference is reset to half the new
            // `flag_h`. With a 3000 wall and ties at 2800 and 2500, `flag_h` ends at 2500 and
            // `Hpci_rif` at 1250.
            foreach (clTirante tirante in tiranti)
            {
                if (tirante.numero_parete_in == parete.numero || tirante.numero_parete_fin == parete.numero)
                {
                    h2 = tirante.Pos[1];

                    if (h2 < flag_h)
                    { // traversone più basso ==> riferimento per Hpci
                        flag_h = h2;
                    }

                    if (s_amm)
                    {
                        Hpci_rif = flag_h / 2;
                        Hpci_rel = Hpci_rif;
                    }
                }

            }


            double h = flag_h, G2, h1;
            double Aperture_yg;
            double Xci = 0;



            // `Xci` is the horizontal offset of the point used as the lever-arm origin. By default
            // it is half the thickness. `Pci` = −1 takes the wall's own `eccXci`. A `Pci` in [0,1)
            // maps linearly; for example `s` = 400 with `Pci` = 0.25 gives 400·(−0.25) = −100. Any
            // other `Pci` keeps `s`/2.
            Xci = parete.s / 2;

            if ( -1 == Progetto.Pci)
                Xci = parete.eccXci;

            if (Progetto.Pci >= 0 && Progetto.Pci < 1)
                Xci = parete.s * (Progetto.Pci - 0.5);    // sposta lateralmente il punto più lontano di Pci dal lato interno del ponte

            double Hpci_test = 0;
            verifica.Hpci = parete.z + Hpci_rif;

            double Yg_t = 0, rh;
            Hpci_test = Hpci_rel;

            stringaOutput = "Xci       |" + Math.Round(Xci, 1).ToString();
            verificaReport.datiVerifica.Add(stringaOutput);
            verificaReport.datiVerifica.Add("passo     |" + Hpci_rel.ToString());
            nodoDati_verifica.SetAttribute("Xci", Math.Round(Xci, 1).ToString());
            nodoDati_verifica.SetAttribute("passo", Hpci_rel.ToString());

            // Base horizontal arm for the upper part. With `s` = 400 and `Xci` = −100 it is 200 −
            // 100 = 100.
            double Xci_sup = parete.s / 2 + Xci;

            dettagliVerifica.datiVerifica.Clear();
            dettagliVerifica.dati_calcolo.Clear();

            // Column header of the calculation table. Each pass appends rows below it with values
            // in roughly this order.
            string strIntestaPasso = "passo|i/f|h1|carico|Pai|Pnai|Fh|dx|dy|Spai|SPnai|SPaidx|SPnaidx|SPaidy|SFhdh|SPidx|SPidx2|";
            strIntestaPasso += "alfa0x|M*|a0*|alfaD|alfaV";
            dettagliVerifica.dati_calcolo.Add(strIntestaPasso);

            // Row 0 holds the area and centroid height of the upper part, and row 1 those of the
            // lower part. The row is filled only when the wall has a gable (`colmo_h` > 0). The
            // same array is read again for the upper part later in the same pass.
            double[,] baricentri = new double[2, 2];

            int numP = 0;
            // Each pass tests one hinge height `Hpci_test`, starting at `Hpci_rel` and stepping by
            // `Hpci_rel` until it reaches `flag_h`. Every pass rebuilds its own sums from zero, so
            // the passes do not mix.
            while (Hpci_test < flag_h)
            {
                numP = numP + 1;

                // `G2` is the height of the upper part. It stays above zero because `Hpci_test` <
                // `flag_h`, so `rh` never divides by zero. `rh` scales every upper-part lever arm;
                // for example hinge 1250 with `flag_h` 2500 gives `G2` 1250 and `rh` 1.
                G2 = flag_h - Hpci_test;

                rh = Hpci_test / G2;


                // The pass totals are reset here. `Pai_tot` adds the `Pai` weights, `Pnai_tot` and
                // `SPnai` add the `Pnai` loads, and `SFhdh` holds horizontal-force and top-load
                // moments. `SPaidx` and `SPaidy` hold `Pai` times the vertical and horizontal arm.
                // `SPidx` and `SPidx2` hold weight times arm and weight times arm squared.
                double Pai_tot = 0;

                double Pnai_tot = 0;
                double SFhdh = 0;

                SPnai = 0;

                SPidx = 0;

                SPaidx = 0;
                SPidx2 = 0;
                SPaidy = 0;


                dati_passo = "\n passo " + numP.ToString() + " : ";

                dettagliVerifica.datiVerifica.Add(dati_passo);

                Aperture_yg = 0;
                // Gross area of the lower part, before the openings below the hinge are taken out.
                double Peso1 = parete.b * Hpci_test;
                double Peso2 = parete.b * G2;
                // scarico alla quota Hpci_Rel
                foreach (clForo f in parete.fori)
                {
                    // Only the part of each opening below the hinge counts. For example, an
                    // opening at `y` 800 with `h` 1200 and the hinge at 1250 counts 450, with its
                    // centroid at 800 + 225. The reset to 0 is needed because `min` goes negative
                    // when the opening starts above the hinge.
                    double h_foro_1 = Math.Min(f.h, Hpci_test - f.y);
                    if (f.y > Hpci_test)
                        h_foro_1 = 0;
                    Aperture_yg += f.b * h_foro_1 * (f.y + h_foro_1 / 2);
                    Peso1 -= f.b * h_foro_1;
                }
                // scarico alla quota Hpci
                Yg_h1 = (parete.b * Hpci_test * Hpci_test / 2 + Yg_t - Aperture_yg) / Peso1;
                // For a wall with a gable, the helper's lower-part area and centroid replace the
                // rectangular result computed just above.
                if (parete.colmo_h > 0)
                {
                    baricentri = clFunctionsGen.baricentri_parete(parete, Hpci_test, h);
                    Peso1 = baricentri[1, 0];
                    Yg_h1 = baricentri[1, 1];
                }
                // The lower part rotates about the base, so its vertical lever arm is simply the
                // height of its centroid.
                h1 = Yg_h1;


                // The weight is area times thickness times `materiale.gamma`, scaled by 1000000;
                // the same scaling is used for every weight in this method.
                Ps = Peso1 * parete.s * parete.materiale.gamma/ 1000000;


                dym = Xci;


                Pai_tot += Ps;

                // These four sums feed `alfa0x` (`SPaidy` and `SPaidx`), `Mstar` (`SPaidx` and
                // `SPidx2`) and `gm` (`SPidx` over `SPidx2`) once all parts of the pass are added.
                SPaidx += Ps * h1;

                SPaidy += Ps * dym;

                SPidx2 += Ps * h1 * h1;

                SPidx += (Ps) * h1;

                dettagliVerifica.datiVerifica.Add(" \n parete inferiore \n");
                dettagliVerifica.datiVerifica.Add("h1 : " + Hpci_test.ToString() + " | Gy1 : " + Math.Round(Yg_h1, 0));
                dettagliVerifica.datiVerifica.Add("P1 : " + Math.Round(Ps, 0)
                                                                   + " | dx : " + Math.Round(h1, 2) + " | dy : " + Math.Round(Xci, 2));

                dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0) + "   | SPaidx : " + Math.Floor(SPaidx)
                                                                                                   + "   | SPaidy : " + Math.Round(SPaidy, 2)
                                                                                                   + "  |  SPidx  : " + Math.Floor(SPidx)
                                                                                                   + "   | SPidx2 : " + Math.Floor(SPidx2));
                // altre misurazioni Yg
                dati_passo = numP.ToString() + "|i|" + Math.Round(Hpci_test,0) + "|peso|" + Math.Round(Ps, 0) + "|0|0|" + Math.Round(h1, 3)+ "|" + Math.Round(Xci, 3)+ "|" + Math.Round(Pai_tot, 0) + "|" + Math.Round(SPnai/ n, 2)+ "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|" + Math.Round(SPaidy / n, 2)+ "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n*n), 0) ;
                dettagliVerifica.dati_calcolo.Add(dati_passo);

                // Lower plaster weight comes from the net lower area. Its horizontal arm depends
                // on `lato_intonaco`: with `s` 400, plaster 20 and `Xci` −100, side 0 gives
                // −(10+200+100) = −310 and side 1 gives 10+200−100 = 110. Any other side value
                // keeps `Xci`. With no plaster the weight is 0, so the sums do not change and no
                // report line is added.
                Peso2 = (Peso1 * parete.s_intonaco *parete.g_intonaco / 1000000);
                dym = Xci;
                if (0 == parete.lato_intonaco)
                    dym = -(parete.s_intonaco / 2 + parete.s / 2 - Xci);
                if (1 == parete.lato_intonaco)
                    dym = parete.s_intonaco / 2 + parete.s / 2 + Xci;

                Pai_tot = Pai_tot + Peso2;

                SPaidx = SPaidx + Peso2 * h1;

                SPaidy = SPaidy + Peso2 * dym;

                SPidx = SPidx + Peso2 * h1;

                SPidx2 = SPidx2 + Peso2 * h1 * h1;

                if (0 < parete.s_intonaco)
                {
                    verificaReport.datiVerifica.Add("Pint: " + Math.Round(Peso2, 0) + " | dx : " + Math.Round(h1, 2) + " | dy : " + Math.Round(dym, 2));

                    dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0) + "   | SPaidx : " + Math.Floor(SPaidx)
                                                                                                       + "   | SPaidy : " + Math.Round(SPaidy, 2)
                                                                                                       + "  |  SPidx  : " + Math.Floor(SPidx)
                                                                                                       + "   | SPidx2 : " + Math.Floor(SPidx2));
                    // altre misurazioni Yg
                    dati_passo = numP.ToString() 
                        + "|i| ||intonaco|" + Math.Round( Peso2, 0) 
                        + "|0|0" + Math.Round(h1, 3) + "|" + Math.Round(dym, 3)
                        + "|" + Math.Round(Pai_tot, 0) 
                        + "|" + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) 
                        + "|" + Math.Round(Pnai_tot, 0) 
                        + "|" + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0)
                        + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round( SPidx2 / (n * n), 0);
                    dettagliVerifica.dati_calcolo.Add(dati_passo);
                }
                foreach (clCarico c in parete.carichi)
                {
                    // `Hpci` here is `flag_h` − `Hc`, so `Hpci` > 0 means the load sits below the
                    // top reference. Loads named `peso` or `intonaco` are skipped because the wall
                    // weight and the plaster are already counted above. A load at or below the
                    // hinge belongs to the lower part, with arm `Hc` and offset `Xci` − `eccV`.
                    Hpci = Hpci_test + G2 - c.Hc;

                    if (c.nome != "peso" && c.nome != "intonaco" && Hpci > 0 && c.Hc <= Hpci_test)
                    {
                        h1 = c.Hc;

                        dym = Xci - c.eccV;

                        Pai_tot += c.Pai;

                        SPaidx += c.Pai * h1;

                        SPnai += c.Pnai;

                        Pnai_tot += c.Pnai;

                        SPaidy += c.Pai * dym;

                        // Horizontal-force moments enter `SFhdh` subtracted, so a positive `Fh`
                        // lowers the numerator of `alfa0x`.
                        SFhdh -= c.Fh * h1;

                        // Unlike `SPaidx`, both inertia sums include `Pnai` as well as `Pai`.
                        SPidx += (c.Pai + c.Pnai) * h1;

                        SPidx2 += (c.Pai + c.Pnai) * h1 * h1;

                        dettagliVerifica.datiVerifica.Add(c.nome + " Hc :" + Math.Floor(c.Hc)
                                                           + " | eccV : " + Math.Round(c.eccV, 2));
                        dettagliVerifica.datiVerifica.Add(" | Pai : " + Math.Round(c.Pai, 0)
                                                           + " | Pnai : " + Math.Round(c.Pnai, 0)
                                                           + " | Fh : " + Math.Round(c.Fh, 0)
                                                           + " | dx : " + Math.Round(h1, 5)
                                                           + " | dy : " + Math.Round(dym, 5));

                        dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0)
                                                                                                       + "  | SPaidx : " + Math.Floor(SPaidx)
                                                                                                       + "  | SPaidy : " + Math.Round(SPaidy, 2)
                                                                                                       + "  | SPidx  : " + Math.Floor(SPidx)
                                                                                                       + "  | SPidx2 : " + Math.Floor(SPidx2)
                                                                                                       + "  | SFhdh : " + Math.Floor(SFhdh));

                        // altre misurazioni Yg
                        dati_passo = " |i| |" + c.nome 
                                                       + "|" + Math.Round(c.Pai, 0) 
                                                       + "|" + Math.Round(c.Pnai, 0)
                                                       + "|" + Math.Round(c.Fh, 0)
                                                       + "|" + Math.Round(h1, 3) + "|" + Math.Round(dym, 3) + "|" + Math.Round(Pai_tot, 0)
                                                       + "|" + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0)
                                                       + "|" + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n * n), 0);
                        dettagliVerifica.dati_calcolo.Add(dati_passo);
                    }

                }
                // Area of the upper part. An opening that starts at or above the hinge counts
                // whole. One that straddles the hinge counts only the portion above it; for
                // example `y` 800 and `h` 1200 with the hinge at 1250 gives 750, centred at 1250 +
                // 375. An opening wholly below the hinge adds nothing.
                Aperture_yg = 0;
                Peso2 = parete.b * G2;
                // calcolo baricentro parete superiore
                foreach (clForo f in parete.fori)
                {
                    double h_foro_2 = 0;
                    double yStart = 0;
                    if (f.y >= Hpci_test)
                    {
                        h_foro_2 = f.h;
                        yStart = f.y + f.h / 2 - Hpci_test;
                    }
                    if (f.y < Hpci_test && f.h + f.y > Hpci_test)
                    {
                        h_foro_2 = f.h + f.y - Hpci_test;
                        yStart = h_foro_2 / 2;
                    }

                    Aperture_yg += f.b * h_foro_2 * (yStart + Hpci_test);
                    Peso2 -= f.b * h_foro_2;
                }
                // `Yg_H` is the triangular gable area `b`·`colmo_h`/2, and `Yg_t` is its first
                // moment about the base, with the centroid a third of the gable height above
                // `flag_h`. Both are 0 for a flat-topped wall.
                double Yg_H = parete.b * parete.colmo_h / 2;
                Yg_t = (flag_h + parete.colmo_h / 3) * Yg_H;

                // Without a gable, this is the centroid of the upper rectangle less its openings.
                // With a gable, the helper's row 0 replaces it just below.
                Yg_h2 = (parete.b * G2 * (Hpci_test + (G2 / 2)) + Yg_t - Aperture_yg) / Peso2;

                if (0 < parete.colmo_h)
                {
                    Peso2 = baricentri[0, 0];
                    Yg_h2 = baricentri[0, 1];
                    
                }
                
                // The upper part's vertical arm is its distance below the top, scaled by `rh`. For
                // example, top 2500, centroid 1875 and `rh` 1 give 625.
                h1 = ((flag_h + parete.colmo_h) - Yg_h2) * rh;
                


                Ps = Peso2 * parete.s * parete.materiale.gamma / 1000000;

                // The horizontal arm of the upper part shifts by half the thickness scaled by
                // `rh`. For example `Xci_sup` 100, `s` 400 and `rh` 1 give 300.
                dym = Xci_sup + (parete.s / 2) * rh;


                Pai_tot += Ps;

                SPaidx += Ps * h1;

                SPaidy += Ps * dym;

                SPidx += Ps * h1;
                SPidx2 += Ps * h1 * h1;

                verificaReport.datiVerifica.Add(" \n parete superiore \n");
                dettagliVerifica.datiVerifica.Add("h2 : " + G2 + " | Gy2 : " + Math.Round(Yg_h2, 0));
                dettagliVerifica.datiVerifica.Add("P2 : " + Math.Round(Ps, 0) + " | dx : " + Math.Round(h1, 2) + " | dy : " + Math.Round(dym, 5));

                dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0) + "  | SPaidx : " + Math.Floor(SPaidx)
                                                                                                   + "  | SPaidy : " + Math.Round(SPaidy, 2)
                                                                                                   + "  | SPidx  : " + Math.Floor(SPidx)
                                                                                                   + "  | SPidx2 : " + Math.Floor(SPidx2));

                // altre misurazioni Yg
                dati_passo = "|s|" + G2 + "|peso|" + Math.Round(Ps, 0) + "|"
                                                         + "0" + "|"
                                                         + "0" + "|"
                                                         + Math.Round(h1, 3) + "|" + Math.Round(dym, 3) + "|" + Math.Round(Pai_tot, 0) + "|"
                                                         + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|"
                                                         + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n * n), 0);
                dettagliVerifica.dati_calcolo.Add(dati_passo);

                // Upper plaster weight comes from the net upper area. Side 0 uses (`s` +
                // plaster/2)·`rh` and side 1 uses plaster/2·`rh`; any other value keeps the
                // masonry arm.
                Peso2 = (Peso2 * parete.s_intonaco * parete.g_intonaco / 1000000);

                dym = Xci_sup + (parete.s / 2) * rh;
                if (0 == parete.lato_intonaco)
                    dym = (parete.s + parete.s_intonaco / 2) * rh;
                if (1 == parete.lato_intonaco)
                    dym = parete.s_intonaco / 2 * rh;

                Pai_tot += Peso2;

                SPaidx += Peso2 * h1;
                SPaidy += Peso2 * dym;

                SPidx += Peso2 * h1;
                SPidx2 += Peso2 * h1 * h1;

                if (0 < parete.s_intonaco)
                {
                    verificaReport.datiVerifica.Add("Pint: " + Math.Round(Peso2, 0) + " | dx : " + Math.Round(h1, 2) + " | dx : " + Math.Round(dym, 2));

                    dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0) + "   | SPaidx : " + Math.Floor(SPaidx)
                                                                                                       + "   | SPaidy : " + Math.Floor(SPaidy)
                                                                                                       + "  |  SPidx  : " + Math.Floor(SPidx)
                                                                                                       + "   | SPidx2 : " + Math.Floor(SPidx2));
                    // altre misurazioni Yg
                    dati_passo = " |s| |intonaco|"  + "0" + "|"
                                                         + "0" + "|"
                                                         + "0" + "|"
                                                         + Math.Round(h1, 3) + "|" + Math.Round(dym, 3) + "|" + Math.Round(Pai_tot, 0) + "|"
                                                         + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|"
                                                         + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0)+ "|" + Math.Round(SPidx / n, 2)  + "|" + Math.Round(SPidx2 / (n*n),0);
                    dettagliVerifica.dati_calcolo.Add(dati_passo);
                }


                // Loads above the hinge belong to the upper part. The vertical arm is their
                // distance below `flag_h` times `rh`, and the horizontal arm adds (`s`/2 −
                // `eccV`)·`rh` to `Xci_sup`.
                foreach (clCarico c in parete.carichi)
                {
                    Hpci = Hpci_test + G2 - c.Hc;

                    if (c.nome != "peso" && c.nome != "intonaco" && Hpci > 0 && c.Hc > Hpci_test)
                    {
                        h1 = (flag_h - c.Hc) * rh;

                        dym = Xci_sup + (parete.s / 2 - c.eccV) * rh;

                        Pai_tot += c.Pai;

                        SPaidx += c.Pai * h1;
                        SPnai += c.Pnai;
                        Pnai_tot += c.Pnai;

                        SPaidy += c.Pai * dym;
                        SFhdh -= c.Fh * h1;
                        SPidx += (c.Pai + c.Pnai) * h1;
                        SPidx2 += (c.Pai + c.Pnai) * h1 * h1;

                        dettagliVerifica.datiVerifica.Add(c.nome + " Hc :" + Math.Floor(c.Hc)
                                                           + " | eccV : " + Math.Round(c.eccV, 2));
                        dettagliVerifica.datiVerifica.Add(" | Pai : " + Math.Round(c.Pai, 0)
                                                           + " | Pnai : " + Math.Round(c.Pnai, 0)
                                                           + " | Fh : " + Math.Round(c.Fh, 0)
                                                           + " | dx : " + Math.Round(h1, 5)
                                                           + " | dy : " + Math.Round(dym, 5));

                        dettagliVerifica.datiVerifica.Add("SPai  : " + Math.Round(Pai_tot, 0)
                                                           + "  | SPaidx : " + Math.Floor(SPaidx)
                                                           + "  | SPaidy : " + Math.Floor(SPaidy)
                                                           + "  | SPidx  : " + Math.Floor(SPidx)
                                                           + "  | SPidx2 : " + Math.Floor(SPidx2)
                                                           + "  | SFhdh : " + Math.Floor(SFhdh));

                        // altre misurazioni Yg
                        dati_passo = " |s| |" + c.nome 
                                                       + "|" + Math.Round(c.Pai, 0)
                                                       + "|" + Math.Round(c.Pnai, 0)
                                                       + "|" + Math.Round(c.Fh, 0)
                                                       + "|" + Math.Round(h1, 3) + "|" + Math.Round(dym, 3) + "|" + Math.Round(Pai_tot, 0)
                                                       + "|" + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0)
                                                       + "|" + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n * n), 0);
                        dettagliVerifica.dati_calcolo.Add(dati_passo);
                    }
                }

                // A tie rod at or below the hinge keeps its height as its arm; above the hinge the
                // arm is (`flag_h` − height)·`rh`. Here tie rods are only logged and collected,
                // not summed. A tie rod can be collected again on each pass, which is harmless
                // because the later update only raises `Ftot_slv` to a fixed bound.
                foreach (clTirante tirante in tiranti)
                {
                    if (tirante.numero_parete_in == parete.numero || tirante.numero_parete_fin == parete.numero)
                    {
                        h2 = tirante.Pos[1];
                        h1 = h2;

                        if (h2 > Hpci_test)
                            h1 = (flag_h - h2) * rh;

                        if (h2 > 0)
                        {
                            dettagliVerifica.datiVerifica.Add("Tirante : Ftot  : " + Math.Round(tirante.Fmax * tirante.num_tiranti, 0)
                                                                                                               + "  | dx : " + Math.Floor(h1)
                                                                                                               + "  | SFhdh : " + Math.Floor(SFhdh));

                            dati_passo = " |-| |tirante|" + "0" + "|"
                                                              + "0" + "|"
                                                              + "0" + "|" + Math.Round(h1, 3) + "|0|"
                                                              + Math.Round(Pai_tot, 0) + "|"
                                                              + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|"
                                                              + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n * n), 0);
                            dettagliVerifica.dati_calcolo.Add(dati_passo);
                            tirantiDaMoltiplicare.Add(tirante);
                        }
                    }
                }


                // The net top load acts at `eccNsupX` + `s`/2, scaled by `rh`. For example
                // 60·(70+200)·1 = 16200 is added to `SFhdh`.
                SFhdh += Nsup * ((eccNsupX + (parete.s / 2)) * rh);


                dati_passo = "scarichi N|" + Math.Round(Nsup, 0) + "||" + "||" + "|" + Math.Round((eccNsupX + (parete.s / 2)) * rh, 2) + "||" + "|" + Math.Round(h1, 2) + "|" + Math.Round(Pai_tot, 0) + "|" + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|" + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(Ystar, 2) + "|" + Math.Round(SPidx2 / (n * n), 0);
                dettagliVerifica.datiVerifica.Add(dati_passo);


                dettagliVerifica.datiVerifica.Add("N sup : " + Math.Round(Nsup, 0) + "  | eccN +s/2: " + Math.Round((eccNsupX + parete.s / 2), 2)
                                                   +"  | rh: " + Math.Round(rh, 2)
                                                                                                               + "  | SFhdh : " + Math.Floor(SFhdh));

                dettagliVerifica.dati_calcolo.Add("rh:|" + Math.Round(rh, 3) + "| |N sup|" + Math.Round(Nsup, 0) + "|" + "||dh|" + Math.Round(eccNsupX + parete.s / 2, 3) + "|" + Math.Round(Pai_tot, 0) + "|" + Math.Round(SPnai / n, 2) + "|" + Math.Round(SPaidx / n, 0) + "|" + Math.Round(Pnai_tot, 0) + "|" + Math.Round(SPaidy / n, 2) + "|" + Math.Round(SFhdh, 0) + "|" + Math.Round(SPidx / n, 2) + "|" + Math.Round(SPidx2 / (n * n), 0));

                // The multiplier is the stabilising moment over the overturning moment. For
                // example (500000 + 16200)/(0 + 4000000) ≈ 0.129. When the denominator is 0,
                // `alfa0x` keeps its previous value, which is 0 on the first pass.
                if (Pnai_tot + SPaidx != 0)
                    alfa0x = (SPaidy + SFhdh) / (Pnai_tot + SPaidx);

                // The first pass seeds `verifica.alfa0`, so the comparison below always takes that
                // pass. Later passes replace it only with a lower or equal value.
                if (Hpci_test == Hpci_rel)
                        verifica.alfa0 = alfa0x;

                     
                 dettagliVerifica.datiVerifica.Add("alfa0 : " + Math.Round(verifica.alfa0,5)
                           + "  | alfa0X: " + Math.Round(alfa0x, 5));


                // The `alfa0x` of every pass is kept in order, whether or not it governs.
                dettagliVerifica.dati_db.Add(alfa0x);

                // For the governing pass, `Mstar` = (`SPaidx` + `Pnai_tot`)²/(`g`·`SPidx2`), `gm`
                // = `SPidx`/`SPidx2`, and `a0star` scales `alfa0` by the total weight over
                // `Mstar`·`FC`. The `Mstar` guard skips the update when `SPidx2` is 0, keeping the
                // old `Mstar`.
                if (alfa0x <= verifica.alfa0)
                {
                    

                    verifica.alfa0 = alfa0x;

                    if (SPidx2 != 0)
                        verifica.Mstar = ((Math.Pow(SPaidx + Pnai_tot, 2) / (g * SPidx2)));

                    verifica.gm = SPidx / SPidx2;

                    verifica.a0star = verifica.alfa0 * (Pai_tot + SPnai) / (verifica.Mstar * Progetto.FC);

                    // Stores the hinge coordinates of the governing pass. Index 1 is the absolute
                    // hinge height `z` + `Hpci_test`, which later becomes `verifica.Hpci` and
                    // drives the height factor of the accelerations.
                    alfa0star_I[0] = -parete.s / 2 + parete.dyf;
                    alfa0star_I[1] = parete.z + Hpci_test;


                    // `dettagliVerifica` is never cleared between passes, so the copied lines
                    // cover every pass up to the governing one.
                    verifica.report.datiVerifica.Clear();
                    foreach (string s in dettagliVerifica.datiVerifica)
                    {
                        verifica.report.datiVerifica.Add(s);

                    }
                }




                // When no vault is attached to the wall but a tie rod is, the hinge jumps. A hinge
                // below half the tie height moves to that half: with a tie at 2500, 1000 becomes
                // 1250. A hinge above it moves to `flag_h`, which ends the loop.
                List<clVolta> volte = frmMain.volte;
                if (volte.Find(delegate (clVolta v) { return v.pareteIn == parete.numero || v.pareteFin == parete.numero; }) == null)
                {
                    clTirante t = tiranti.Find(delegate (clTirante v) { return v.numero_parete_in == parete.numero || v.numero_parete_fin == parete.numero; });
                    if (t != null)
                    {
                        if (Hpci_test < t.Pos[1] / 2)
                            Hpci_test = t.Pos[1] / 2;
                        if (Hpci_test > t.Pos[1] / 2)
                            Hpci_test = flag_h;
                    }
                }

                if (s_amm)
                    break;

                // Moves the hinge up by one step for the next pass.
                Hpci_test += Hpci_rel;
            }

            verifica.Hpci = parete.z + eccNsupY;

            d_piu[0] = Xci + parete.dyf;
            d_piu[1] = flag_h + parete.z;

            d_meno[0] = Xci + parete.dyf;
            d_meno[1] = parete.z;

            // If the loop never ran (`Hpci_rel` ≥ `flag_h`), `alfa0star_I[1]` is still 0, so
            // `Hpci` and the height factor use 0.
            Hpci = alfa0star_I[1];
            
            verifica.Hpci = Hpci;


            // A zero `SPidx2` means nothing with an arm was summed, so `Mstar` and `gm` are zeroed
            // instead of dividing.
            if (SPidx2 == 0)
            {
                verifica.Mstar = 0;
                verifica.gm = 0;
            }
            else
            {

    
                // A `q` of 0 is replaced by 2 on the shared project settings, so later checks see
                // 2 as well.
                if (Progetto.q == 0)
                    Progetto.q = 2;

                // A positive `Ss[6]` overrides `Ss[2]` for SLV, and a positive `Ss[5]` overrides
                // `Ss[1]` for SLD. The height factor is 1 + 1.5·hinge/`H`; for example, a hinge at
                // 1250 in a building with `H` = 5000 gives 1.375.
                Ss_val = Progetto.Ss[2];
                if (Progetto.Ss[6] > 0)
                    Ss_val = Progetto.Ss[6];
                verifica.agd_SLV = g * Progetto.AgSLV * Ss_val * Progetto.St * (1 + 1.5 * alfa0star_I[1] / Progetto.H) / Progetto.q;

                Ss_val = Progetto.Ss[1];
                if (Progetto.Ss[5] > 0)
                    Ss_val = Progetto.Ss[5];

                verifica.agd_SLD = g * Progetto.AgSLD * Ss_val * Progetto.St * (1 + 1.5 * alfa0star_I[1] / Progetto.H);

                verifica.agd_SLD = MatrSpettri[1, 0];
                verifica.agd_SLV = MatrSpettri[2, 0];
            }

            // The `Csic` ratios read below are taken from `verifica` after this call.
            verifica_calcola_Agd_csic(verifica, alfa0star_I[1]);


            // Each collected tie rod ends with an SLV force of at least `vFmax`/`Csic[2]`. Because
            // `Max` only raises the value, repeated entries of the same tie give the same result.
            foreach (clTirante t in tirantiDaMoltiplicare)
            {
                if (t.Ftot_slv == 0)
                    t.Ftot_slv = Math.Min(99999, t.vFmax / verifica.Csic[2]);
                t.Ftot_slv = Math.Max(t.Ftot_slv, t.vFmax / verifica.Csic[2]);

            }


            // The check fails when the SLV ratio is below 1, or when SLD checking is enabled and
            // the SLD ratio is below 1. In that case every collected tie rod gets `statusVerifica`
            // 0.
            if ((Progetto.settings.Verifica_SLD == 1 && verifica.Csic[1] < 1.0) || verifica.Csic[2] < 1.0)
            {
                foreach (clTirante t in tirantiDaMoltiplicare)
                    t.statusVerifica = 0;

            }

            


            if (verificaReport != null)
                reports.Remove(verificaReport);
            else
                verificaReport = new clReport();
            // The summary report takes the check's number, the type `verifica` and a numbered
            // title before it is added to `reports`.
            verificaReport.numero = verifica.numero;
            verificaReport.tipo = "verifica";
            verificaReport.titolo = "Verifica n." + verificaReport.numero.ToString() + ": flessione verticale singola";
            verificaReport.datiInput.Add("DATI DI INPUT");
            stringaOutput = verifica.paretiN.GetLength(0).ToString() + " (";
            for (int i = 0; i < verifica.paretiN.GetLength(0); i++)
            {
                stringaOutput += verifica.paretiN[i];
                if (i < verifica.paretiN.GetLength(0) - 1)
                    stringaOutput += ";";
            }
            stringaOutput += ")";
            stringaOutput = "n. pareti nel meccanismo: " + stringaOutput;
            stringaOutput = "\n VERIFICA";

            verificaReport.datiInput.Add(stringaOutput);
            reports.Add(verificaReport);




            // `verifica.report.dati_calcolo` receives the step lines first, then a heading line,
            // then the table rows with their column header.
            foreach (string s in dettagliVerifica.datiVerifica)
            {
                verifica.report.dati_calcolo.Add(s);
            }
            verifica.report.dati_calcolo.Add("DATI DI CALOLO");
            foreach (string s in dettagliVerifica.dati_calcolo)
            {
                verifica.report.dati_calcolo.Add(s);
            }
            // Results are saved only when `Auth` is 1; otherwise they stay in memory.
            if (Auth == 1)
                Salva_dati_verifica(verifica);
        }

    }
}
