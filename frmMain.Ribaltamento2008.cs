/*
 * Holds the form's spectrum matrix, report unit label and gravity constant, plus the overturning
 * check that runs its own computation unless Progetto.Norma is 1. It follows the same path as
 * verifica_ribaltamento. The last wall of verifica.paretiN fixes the hinge, and each primary wall
 * on the same alignment at or above it adds loads, corner masses and tie rods to running sums.
 * Those sums give alfa0, M*, gm and a0*, after which ties are updated and the verifica saved. This
 * variant adds no floor friction or transverse interlock, and it takes corner masses only within
 * each wall's own height.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using DW.RtfWriter;


namespace elraTro
{
    public partial class frmMain : Form
    {
        #region Variabili
        /// <summary>
        /// The SLD and SLV design accelerations are read from cells [1,0] and [2,0] of this table.
        /// </summary>
        public double[,] MatrSpettri = new double[4, 9];
        /// <summary>
        /// Unit text appended to force values in the text report. It is static, so every form
        /// instance shares it.
        /// </summary>
        public static string kNg = "kN";//kN o kg
        /// <summary>
        /// Gravity appears in the denominator of M* = (ΣP·dx)^2/(g·ΣP·dx^2).
        /// </summary>
        static double g = 9.81; // (m/s^2) accelerazione di gravità

        #endregion
        #region Verifica
        /// <summary>
        /// This method delegates to verifica_ribaltamento for Norma 1, and that method sends only
        /// Norma 0 here, so the pair never loops.
        /// </summary>
        public void verifica_ribaltamento_2008(clVerifica verifica)
        {
            if (Progetto.Norma == 1) { verifica_ribaltamento(verifica); return; }

            double Xci = 0;
            double Hpci = verifica.Hpci;
            List<clTirante> lstTiranti = new List<clTirante>();

            // The hinge wall is matched by number against the last entry of verifica.paretiN.
            // Without it the method returns before changing verifica.
            clParete par = pareti.Find(p => p.numero == verifica.paretiN[verifica.paretiN.GetLength(0) - 1]);//l'ultima parete verificata per il momento con ribaltamento composto no

            if (par == null) return;
            // These are the starting hinge values. Inside the loop Xci is recomputed from Pci
            // whenever a wall matches, so they remain only if none does.
            Xci = par.eccXci + par.dyf;
            verifica.Xci = Xci;
            verifica.Hpci = par.z;
            Hpci = verifica.Hpci;
            // PARETE
            double SPai = 0, SPnai = 0, SPnaidx = 0, SPaidx = 0, SPnaidy = 0, dh = 0, dx = 0;
            double SFhdh = 0;
            double SRvidh = 0;
            double Fh = 0;
            double M0 = 0;
            double SPidx2 = 0;
            double hp = 0;
            double Mee = 0;
            // Results are zeroed so a run with no contributing load reports zeros rather than
            // earlier values.
            verifica.gm = 0;
            verifica.Mstar = 0;
            verifica.alfa0 = 0;
            verifica.a0star = 0;
            verifica.zr = 0;
            M0 = 0;
            double Pai = 0, Pnai = 0, Hc = 0, eccV = 0, eccXci = 0;

            SPai = 0;
            SPnai = 0;
            SPaidx = 0;
            SPnaidy = 0;
            SFhdh = 0;

            report.Add("VERIFICA  " + verifica.numero.ToString() + " \n");
            report.Add("tipo  " + verifica.meccanismo + " \n");
            verifica.report.datiVerifica.Clear();
            clCoperturaLegno cop = new clCoperturaLegno();


            foreach (clParete p in pareti)
            {
                // Walls join when their base is at or above the hinge wall, they share filoIn and
                // filoFin, and their tipo is "primaria". The hinge wall itself qualifies.
                if ((p.z >= par.z) && (p.filoFin == par.filoFin) && (p.filoIn == par.filoIn) && (p.tipo == "primaria"))
                {
                    //iniziale
                    Xci = par.s / 2;
                    // With Pci = -1 the hinge is at eccXci; with Pci in [0,1) it is at
                    // s*(Pci-0.5), for example s = 40 and Pci = 0.75 give 10. Any other Pci keeps
                    // s/2 from the line above.
                    if (Progetto.Pci == -1) Xci = par.eccXci;
                    if (Progetto.Pci >= 0 && Progetto.Pci < 1) Xci = par.s * (Progetto.Pci - 0.5);
                    verifica.Xci = Xci;
                    verifica.Hpci = par.z;
                    #region parete
                    dh = (Xci - p.eccRvi - p.dyf + par.dyf) / 100.0;

                    SRvidh = SRvidh + p.Rvi * dh;

                    #region carichi
                    foreach (clCarico carico in p.carichi)
                    {
                        report.Add("carico: " + carico.descrizione + "\n");
                        report.Add("Pai: " + carico.Pai.ToString() + " " + kNg + " \n");
                        report.Add("Pnai   : " + carico.Pnai.ToString() + " " + kNg + " \n");
                        report.Add("Hc    : " + carico.Hc.ToString() + " cm \n");
                        report.Add("eccV: " + carico.eccV.ToString() + " cm \n");
                        report.Add("Fh   : " + carico.Fh.ToString() + " " + kNg + " \n");
                        Pai = carico.Pai;//uguale in tutte le combinazioni
                        Pnai = carico.Pnai;
                        Hc = carico.Hc;
                        eccV = carico.eccV;
                        Fh = carico.Fh;
                        // This is the horizontal arm about the hinge: Xci minus the load
                        // eccentricity, shifted by the dyi offset between the two walls. For
                        // example, Xci = 20, eccV = 5 and equal dyi give 15.
                        eccXci = -eccV + Xci + (par.dyi - p.dyi);
                        // Hc is replaced by the height above the hinge level. For example, Hc =
                        // 250 on a wall at z = 300 over a hinge at z = 0 gives 550.
                        Hc = carico.Hc + p.z - par.z;
                        dx = Hc;

                        // Only Pai enters the stabilising sum SPnaidy, while Pnai adds to SPnaidx,
                        // SPidx2 and Mee. Mee is the first moment later divided by SPidx2 to give
                        // gm.
                        SPai += Pai;
                        SPnai += Pnai;
                        SPaidx += Pai * dx;
                        SPnaidy += Pai * eccXci;
                        SFhdh += Fh * dx;
                        SPnaidx += Pnai * dx;
                        SPidx2 += (Pnai + Pai) * dx * dx;
                        Mee += (Pnai + Pai) * dx;
                        report.Add("dx   : " + dx.ToString() + " " + kNg + " \n");
                        report.Add("SPai   : " + SPai.ToString() + " " + kNg + " \n");
                        report.Add("SPnai   : " + SPnai.ToString() + " " + kNg + " \n");
                        report.Add("SPaidx   : " + SPaidx.ToString() + " " + kNg + " \n");
                        report.Add("SPnaidy   : " + SPnaidy.ToString() + " " + kNg + " \n");
                        report.Add("SFhdh   : " + SFhdh.ToString() + " " + kNg + " \n");
                        report.Add("eccXci   : " + eccXci.ToString() + " " + kNg + " \n");
                        report.Add("SPidx2   : " + SPidx2.ToString() + " " + kNg + " \n");

                        //salvataggio per report
                        string c = carico.descrizione + "|" + (Math.Round(carico.Pai, 0)).ToString() + "|" + (Math.Round(carico.Pnai, 0)).ToString() +
                            "|" + (Math.Round(carico.Hc, 0)).ToString() + "|" + (Math.Round(carico.eccV, 2)).ToString() + "|" + (Math.Round(carico.Fh, 0)).ToString() +
                            "|" + (Math.Round(dx, 2)).ToString() + "|" + (Math.Round(SPai, 0)).ToString() +
                            "|" + (Math.Round(SPnai / 100, 2)).ToString() + "|" + (Math.Round(SPaidx / 100.0, 0)).ToString() +
                            "|" + (Math.Round(SPnaidx, 0)).ToString() +
                            "|" + (Math.Round(SPnaidy / 100, 2)).ToString() + "|" + (Math.Round(SFhdh / 100, 0)).ToString() +
                            "|" + (Math.Round(eccXci, 2)).ToString() + "|" + (Math.Round(SPidx2 / 10000, 0)).ToString();
                        // Each row has 15 pipe-separated fields, with several sums divided by 100
                        // or 10000 for display only.
                        verifica.report.datiVerifica.Add(c);
                    }
                    //per il momento parete macroelementi solo primaria
                    #endregion
                    #region porzioni cantonali
                    if (verifica.meccanismo == "ribaltamento composto")
                    {
                        //ciclo LineeDistacco con filoIndietro nella parete per calcolare porzioni resistenti cantonali sotto parete z . 
                        Predicate<clLineaDistacco> predLine = null;
                        // Each id in LineeDistaccoList is matched by line number, and ids with no
                        // match are skipped.
                        foreach (int l in verifica.LineeDistaccoList)
                        {
                            clLineaDistacco ldes = LineeDistacco.Find(predLine = new Predicate<clLineaDistacco>(delegate (clLineaDistacco linea) { return (linea.numero == l); }));
                            if (ldes != null)
                            {
                                foreach (Massa m in ldes.masse)
                                {
                                    // A mass is taken only when its centroid height lies in (z, z
                                    // + h] of the current wall. For example, with z = 300 and h =
                                    // 300, a centroid at 450 counts and one at 650 does not.
                                    if (m.Pg[1] > p.z && m.Pg[1] <= p.z + p.h)//sono cantonali sotto parete
                                    {
                                        report.Add("carico: porzione cantonale \n");
                                        report.Add("Pai: " + m.peso.ToString() + " " + kNg + " \n");
                                        report.Add("Hc    : " + m.Pg[1].ToString() + " cm \n");
                                        report.Add("eccV: " + m.Pg[0].ToString() + " cm \n");
                                        Pnai = 0;
                                        Pai = m.peso;
                                        Hc = m.Pg[1] - p.z;
                                        // The mass eccentricity is Pg[0] plus half the wall
                                        // thickness. This shifted value goes both into the arm and
                                        // into the eccV column of the row.
                                        eccV = m.Pg[0] + p.s / 2;
                                        Fh = 0;
                                        eccXci = -eccV + Xci + (par.dyi - p.dyi);
                                        Hc = m.Pg[1] - par.z;
                                        dx = Hc;

                                        SPai += Pai;
                                        SPnai += Pnai;
                                        SPaidx += Pai * dx;
                                        SPnaidy += Pai * eccXci;
                                        SFhdh += Fh * dx;
                                        SPnaidx += Pnai * dx;
                                        SPidx2 += (Pnai + Pai) * dx * dx;
                                        Mee += (Pnai + Pai) * dx;
                                        report.Add("dx   : " + dx.ToString() + " " + kNg + " \n");
                                        report.Add("SPai   : " + SPai.ToString() + " " + kNg + " \n");
                                        report.Add("SPnai   : " + SPnai.ToString() + " " + kNg + " \n");
                                        report.Add("SPaidx   : " + SPaidx.ToString() + " " + kNg + " \n");
                                        report.Add("SPnaidy   : " + SPnaidy.ToString() + " " + kNg + " \n");
                                        report.Add("SFhdh   : " + SFhdh.ToString() + " " + kNg + " \n");
                                        report.Add("eccXci   : " + eccXci.ToString() + " " + kNg + " \n");
                                        report.Add("SPidx2   : " + SPidx2.ToString() + " " + kNg + " \n");

                                        string c = "cantonale" + "|" + (Math.Round(m.peso, 0)).ToString() + "|0" +
                                            "|" + (Math.Round(m.Pg[1], 0)).ToString() + "|" + (Math.Round(eccV, 2)).ToString() + "|0" +
                                            "|" + (Math.Round(dx, 2)).ToString() + "|" + (Math.Round(SPai, 0)).ToString() +
                                            "|" + (Math.Round(SPnai / 100, 2)).ToString() + "|" + (Math.Round(SPaidx / 100.0, 0)).ToString() +
                                            "|" + (Math.Round(SPnaidx, 0)).ToString() +
                                            "|" + (Math.Round(SPnaidy / 100, 2)).ToString() + "|" + (Math.Round(SFhdh / 100, 0)).ToString() +
                                            "|" + (Math.Round(eccXci, 2)).ToString() + "|" + (Math.Round(SPidx2 / 10000, 0)).ToString();
                                        verifica.report.datiVerifica.Add(c);
                                    }
                                }
                            }
                        }

                    }
                    #endregion
                    #region tiranti
                    foreach (clTirante tir in tiranti)
                    {
                        // Ties anchored to this wall reduce SFhdh by Fmax*height*count only when
                        // they lie above the hinge. For example, a tie at Pos[1] = 250 on a wall
                        // at z = 300 with Hpci = 0 has a lever of 550. Those ties are kept for the
                        // SLV force update.
                        if ((tir.numero_parete_in == p.numero) || (tir.numero_parete_fin == p.numero))
                        {
                            hp = p.z + tir.Pos[1] - Hpci;
                            if (hp > 0)
                            {
                                SFhdh -= tir.Fmax * hp * tir.num_tiranti;
                                lstTiranti.Add(tir);
                            }
                        }
                    }
                    #endregion
                    #endregion
                }
            }
            // The factor is 1, so the products leave the sums unchanged.
            double csic = 1;
            {
                SPnaidx = SPnaidx * csic;
                SPaidx = SPaidx * csic;
                SPnaidy = SPnaidy * csic;
                SFhdh = SFhdh * csic;
                SPidx2 = SPidx2 * csic;
                verifica.alfa0 = 0;
                // alfa0 here has no interlock term: the stabilising moment minus the
                // horizontal-force moment net of ties, over the weight moments. It stays 0 when
                // the denominator is 0.
                if ((SPnaidx + SPaidx) != 0) verifica.alfa0 = (SPnaidy - SFhdh) / (SPnaidx + SPaidx);
                // When SPidx2 is zero, M* and gm stay 0 and a0star keeps its initial 0. The
                // accelerations are not assigned in that case.
                if (SPidx2 == 0) { verifica.Mstar = 0; verifica.gm = 0; }
                else
                {
                    // For example, SPaidx + SPnaidx = 1000 and SPidx2 = 12000 give M* =
                    // 1000000/(9.81·12000) ≈ 8.49. a0* then divides alfa0 times the total weight
                    // by M*·FC.
                    if (SPidx2 != 0) verifica.Mstar = Math.Pow((SPaidx + SPnaidx), 2) / (g * SPidx2);
                    verifica.gm = verifica.gm / M0;
                    verifica.gm = Mee / SPidx2;
                    verifica.a0star = verifica.alfa0 * (SPai + SPnai) / (verifica.Mstar * Progetto.FC);

                    // A behaviour factor of 0 becomes 2 in the shared project settings, which
                    // later checks also read.
                    if (Progetto.q == 0) Progetto.q = 2;
                    csic = Progetto.Ss[2]; if (Progetto.Ss[6] > 0) csic = Progetto.Ss[6];

                    verifica.agd_SLV = g * Progetto.AgSLV * csic * Progetto.St * (1 + 1.5 * Hpci / Progetto.H) / Progetto.q;
                    csic = Progetto.Ss[1]; if (Progetto.Ss[5] > 0) csic = Progetto.Ss[5];
                    verifica.agd_SLD = g * Progetto.AgSLD * csic * Progetto.St * (1 + 1.5 * Hpci / Progetto.H);
                    verifica.agd_SLD = MatrSpettri[1, 0];
                    verifica.agd_SLV = MatrSpettri[2, 0];
                    if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma == 1)
                    {
                        verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
                    }

                }
                // This call runs whether or not M* was computed, and the Csic values read below
                // are taken after it.
                verifica_calcola_Agd_csic(verifica, Hpci);

                // Each collected tie keeps the larger of its stored SLV force and vFmax/Csic[2]. A
                // stored 0 is first set to that ratio capped at 99999; for example, vFmax = 30 and
                // Csic[2] = 0.5 give 60.
                foreach (clTirante tir in lstTiranti)
                {
                    if (tir.Ftot_slv == 0) tir.Ftot_slv = Math.Min(99999, tir.vFmax / verifica.Csic[2]);
                    tir.Ftot_slv = Math.Max(tir.Ftot_slv, tir.vFmax / verifica.Csic[2]);
                }
                // Ties get status 0 when the SLD check is enabled and Csic[1] < 1, or whenever
                // Csic[2] < 1.
                if (((Progetto.settings.Verifica_SLD == 1) && (verifica.Csic[1] < 1)) || verifica.Csic[2] < 1) foreach (clTirante tir in lstTiranti)
                        tir.statusVerifica = 0;
            }
            // This call comes after all result fields and tie updates are set.
            Salva_dati_verifica(verifica);
        }
        #endregion










    }
}
