/*
 * Computes the local overturning check for one verifica: the collapse load multiplier alfa0, the
 * participating mass M*, the spectral acceleration a0* and the ratio gm. It then updates the tie
 * rods involved and stores the results. When Progetto.Norma is 0, control passes to
 * verifica_ribaltamento_2008. Otherwise the method scans every primary wall on the same alignment
 * as the hinge wall and at or above it. It sums loads, corner masses, tie rods, floor friction and
 * transverse interlocks into running totals. The form-level lists pareti, tiranti, solai,
 * LineeDistacco and report are read here, along with Progetto. The report, Progetto.q and the
 * collected ties are also written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Management;
namespace elraTro
{
    public partial class frmMain : Form
    {

    /// <summary>
    /// The hinge wall is the last entry of verifica.paretiN, and every lever arm is measured from
    /// its base height Hpci and the horizontal hinge position Xci. If that wall is not found, the
    /// method returns with verifica unchanged and nothing saved.
    /// </summary>
    public void verifica_ribaltamento(clVerifica verifica)
    {
        // Norma 0 runs the 2008 variant, which sends only Norma 1 back here, so the pair delegates
        // at most once and cannot loop.
        if (Progetto.Norma == 0)  
        {
            verifica_ribaltamento_2008(verifica);
            return;
        }

        double Xci=0;
        double Hpci= 0;
        List<clTirante>  tirantisaggio = new List<clTirante>();
        //n+1 solai
        clParete pareteM = clFunctionsGen.find_parete(verifica.paretiN[verifica.paretiN.GetLength(0) - 1], ref pareti);
        if (pareteM == null) { return; }
        // These are the starting hinge values. Inside the wall loop Xci is recomputed from the Pci
        // setting, so they survive only when no wall matches the selection.
        Xci = pareteM.eccXci + pareteM.dyf;
        verifica.Xci = Xci;
        verifica.Hpci = pareteM.z;
        Hpci = verifica.Hpci;


        string stringareport = "REPORT VERIFICA " + "\n\n";

        double dx = 0;
        double deltaX = 0;
        double jj = 0;
        double deltafiip = 0;
        double dxt = 0;
        double pesotiranti = 0;
        // Results are zeroed first, so a verifica with no contributing load ends with zeros rather
        // than values from an earlier run.
        verifica.gm = 0;
        verifica.Mstar = 0;
        verifica.alfa0 = 0;
        verifica.a0star = 0;
        verifica.zr = 0;
        double fip_fi = 0;
        double ecc = 0;

        //variabili componenti per calcolare reazioni sui lati orizzontali delle pareti trattate come semi omogeneo
        double SPai, SPnai, SPaidx, SPnaidx, SPnaidy, SPaidx2, SPFhdh, eccXci, Fhsum, dhXci;
        //variabili calcolo moltiplicatori
        double alfa0, gm;
        //variabili meccanismo locale
        double PaiL, PnaiL, FhL, hzL, hbL, SPfi, SFhdhL, Mefm;
        double fi = 0;
        SPai = 0;
        SPnai = 0;
        SPaidx = 0;
        SPnaidx = 0;
        SPnaidy = 0;
        SPaidx2 = 0;
        SPFhdh = 0;
        PaiL = 0;
        PnaiL = 0;
        SFhdhL = 0;
        Fhsum = 0;

        // report is the form-wide text log and is only appended to here. datiVerifica is cleared,
        // so it holds only this run's table rows.
        report.Add("VERIFICA" +"  "+ verifica.numero.ToString() + " \n");
        report.Add("tipo" +"  "+ verifica.meccanismo + " \n");
        verifica.report.datiVerifica.Clear();

        clCoperturaLegno coperturaLegno = new clCoperturaLegno();
        double coperturaSp = Progetto.fasciaTrasvSolai / 100;
        double e = 0;
        double X, Pg, fip_esito, fi_esito;

        foreach (clParete pareteT in pareti)
        {
            // A wall takes part when its base is at or above the hinge wall, it shares both
            // alignment ends filoIn and filoFin, and its tipo is "primaria". The hinge wall itself
            // qualifies, because its z is equal.
            if (pareteT.z >= pareteM.z && pareteT.filoFin == pareteM.filoFin && pareteT.filoIn == pareteM.filoIn
                &&pareteT.tipo=="primaria") //le pareti trasversali si escludono opzionalmente
            {

                // The hinge position across the wall thickness defaults to half the thickness s. A
                // Pci of -1 uses eccXci, and a Pci in [0,1) gives s*(Pci-0.5); for example, s = 40
                // and Pci = 0.25 give -10. Any other Pci keeps s/2. The value depends only on
                // pareteM, so every matching wall yields the same Xci.
                Xci = pareteM.s/2;
                if (Progetto.Pci == -1) { Xci = pareteM.eccXci; }
                if (Progetto.Pci >= 0 && Progetto.Pci <1) { Xci = pareteM.s*(Progetto.Pci-0.5) ; }
                verifica.Xci = Xci;
                verifica.Hpci = pareteM.z;
                deltafiip = (Xci - pareteT.eccRvi - (pareteT.dyf) + (pareteM.dyf)) / 100;

                SFhdhL += pareteT.Rvi * deltafiip; //somma distanza FhL

                foreach (clCarico cr in pareteT.carichi)
                {
                    report.Add("carico: " + cr.descrizione + "\n");
                    report.Add("Pai: " + cr.Pai.ToString() + " " + kNg + " \n");
                    report.Add("Pnai   : " + cr.Pnai.ToString() + " " + kNg + " \n"); 
                    report.Add("Hc    : " + cr.Hc.ToString() + " cm \n");
                    report.Add("eccV: " + cr.eccV.ToString() + " cm \n");
                    report.Add("Fh   : " + cr.Fh.ToString() + " " + kNg + " \n");
                    PaiL = cr.Pai;
                    PnaiL = cr.Pnai;
                    hbL = cr.Hc;
                    eccXci = cr.eccV;
                    FhL = cr.Fh;
                    // This is the horizontal arm of the load about the hinge, shifted by the dyi
                    // offset between the hinge wall and the loaded wall. For example, Xci = 20,
                    // eccV = 5 and equal dyi give 15.
                    deltaX = -eccXci + Xci + (pareteM.dyi - pareteT.dyi);
                    // This is the height of the load above the hinge level: its height within its
                    // own wall plus that wall's base, less the hinge wall's base. A load at Hc =
                    // 250 on a wall at z = 300 over a hinge at z = 0 gives 550.
                    hzL = cr.Hc + pareteT.z - pareteM.z;
                    dx = hzL;
                    // These running sums feed the formulas after the loop. alfa0 uses SPnaidy,
                    // SPFhdh, SPaidx and SPnaidx; M* uses SPaidx, SPnaidx and SPaidx2; gm uses fi
                    // and SPaidx2. Only Pai enters SPnaidy, so Pnai loads add to the denominator
                    // of alfa0 but not to its numerator.
                    SPai += PaiL;
                    SPnai += PnaiL;
                    SPaidx += PaiL * dx;
                    SPnaidx += PnaiL * dx;
                    SPFhdh += FhL * dx;
                    SPnaidy += PaiL * deltaX;
                    SPaidx2 += (PnaiL + PaiL) * dx * dx;
                    fi += (PnaiL + PaiL) * dx;

                    report.Add("dx   : " + dx.ToString() + " " + kNg + " \n");
                    report.Add("SPai   : " + SPai.ToString() + " " + kNg + " \n");
                    report.Add("SPnai   : " + SPnai.ToString() + " " + kNg + " \n");
                    report.Add("SPaidx   : " + SPaidx.ToString() + " " + kNg + " \n");
                    report.Add("SPnaidy   : " + SPnaidy.ToString() + " " + kNg + " \n");
                    report.Add("SFhdh   : " + SPFhdh.ToString() + " " + kNg + " \n");
                    report.Add("eccXci   : " + deltaX.ToString() + " " + kNg + " \n");
                    report.Add("SPidx2   : " + SPaidx2.ToString() + " " + kNg + " \n");

                    
                    // Each load produces one pipe-separated row of 15 fields. Some running sums
                    // are divided by 100 or 10000 only for display, while the formulas below use
                    // the unscaled sums.
                    stringareport = cr.descrizione + "|" +
                        Math.Round(cr.Pai, 0) + "|" +
                        Math.Round(cr.Pnai, 0) + "|" +
                        Math.Round(cr.Hc, 0) + "|" +
                        Math.Round(cr.eccV, 2) + "|" +
                        Math.Round(cr.Fh, 0) + "|" +
                        Math.Round(dx, 2) + "|" +
                        Math.Round(SPai, 0) + "|" +
                        Math.Round(SPnai / 100, 2) + "|" +
                        Math.Round(SPaidx / 100, 0) + "|" +
                        Math.Round(SPnaidx, 0) + "|" +
                        Math.Round(SPnaidy / 100, 2) + "|" +
                        Math.Round(SPFhdh / 100, 0) + "|" +
                        Math.Round(deltaX, 2) + "|" +
                        Math.Round(SPaidx2 / 10000, 0); ;
                    verifica.report.datiVerifica.Add(stringareport);
                }

                // For the composed mechanism, masses from each listed detachment line are added as
                // extra weights with no Pnai and no horizontal force. A mass counts when its
                // centroid height Pg[1] lies above the current wall's base, and Pg[0] supplies its
                // horizontal position. Ids with no matching line are skipped.
                if (verifica.meccanismo == "ribaltamento composto")
                {
                    int ii = 0;
                    int idiDistacco = 0;
                    clLineaDistacco actualLineaDistacco = new clLineaDistacco();
                    for (ii = 0; ii < verifica.LineeDistaccoList.Count; ii++)
                    {
                        idiDistacco = verifica.LineeDistaccoList[ii];
                        actualLineaDistacco = clFunctionsGen.find_Lineadistacco("", idiDistacco, ref LineeDistacco);
                        if (actualLineaDistacco != null)
                        {
                            foreach (Massa m in actualLineaDistacco.masse)
                            {
                                if (m.Pg[1] > pareteT.z)
                                {
                                    report.Add("carico: porzione cantonale \n");
                                    report.Add("Pai: " + m.peso.ToString() + " " + kNg + " \n");
                                    report.Add("Hc    : " + m.Pg[1].ToString() + " cm \n");
                                    report.Add("eccV: " + m.Pg[0].ToString() + " cm \n");
                                    PnaiL = 0;
                                    PaiL = m.peso;
                                    hbL = m.Pg[1] - pareteT.z;
                                    eccXci = m.Pg[0] - 0 * (pareteT.s / 2) - pareteT.dyi;
                                    FhL = 0;
                                    deltaX = -eccXci + Xci + (pareteM.dyi - pareteT.dyi);
                                    hzL = m.Pg[1] - pareteM.z;
                                    dx = hzL; ;
                                    SPai += PaiL;
                                    SPnai += PnaiL;
                                    SPaidx += PaiL * dx;
                                    SPnaidx += PnaiL * dx;
                                    SPFhdh += FhL * dx;
                                    SPnaidy += PaiL * deltaX;
                                    SPaidx2 += (PnaiL + PaiL) * dx * dx;
                                    fi += (PnaiL + PaiL) * dx;


                                    report.Add("dx   : " + dx.ToString() + " " + kNg + " \n");
                                    report.Add("SPai   : " + SPai.ToString() + " " + kNg + " \n");
                                    report.Add("SPnai   : " + SPnai.ToString() + " " + kNg + " \n");
                                    report.Add("SPaidx   : " + SPaidx.ToString() + " " + kNg + " \n");
                                    report.Add("SPnaidy   : " + SPnaidy.ToString() + " " + kNg + " \n");
                                    report.Add("SFhdh   : " + SPFhdh.ToString() + " " + kNg + " \n");
                                    report.Add("eccXci   : " + deltaX.ToString() + " " + kNg + " \n");
                                    report.Add("SPidx2   : " + SPaidx2.ToString() + " " + kNg + " \n");

                                    
                                    // The corner-mass row keeps the same 15-column layout, writing
                                    // 0 in the Pnai and Fh columns.
                                    stringareport = "cantonale" + "|" +
                                        Math.Round(m.peso, 0) + "|" +
                                        "0" + "|" +
                                        Math.Round(m.Pg[1], 0) + "|" +
                                        Math.Round(eccXci, 2) + "|" +
                                        "0" + "|" +
                                        Math.Round(dx, 2) + "|" +
                                        Math.Round(SPai, 0) + "|" +
                                        Math.Round(SPnai / 100, 2) + "|" +
                                        Math.Round(SPaidx / 100, 0) + "|" +
                                        Math.Round(SPnaidx, 0) + "|" +
                                        Math.Round(SPnaidy / 100, 2) + "|" +
                                        Math.Round(SPFhdh / 100, 0) + "|" +
                                        Math.Round(deltaX, 2) + "|" +
                                        Math.Round(SPaidx2 / 10000, 0); ;
                                    verifica.report.datiVerifica.Add(stringareport);
                                }
                            }
                        }
                    }
                }


                //tirante
                foreach (clTirante tir in tiranti)
                {
                    // Ties anchored at either end to this wall reduce SPFhdh only when they sit
                    // above the hinge. dxt is the tie height above Hpci; for example, Pos[1] = 250
                    // on a wall at z = 300 with Hpci = 0 gives 550, and two ties of Fmax 20 remove
                    // 22000. Only these ties are collected for the SLV force update below.
                    if (tir.numero_parete_in == pareteT.numero || tir.numero_parete_fin == pareteT.numero)
                    {
                        dxt = pareteT.z + tir.Pos[1] - Hpci;
                        if (dxt > 0)
                        {
                            SPFhdh -= tir.Fmax * dxt * tir.num_tiranti;
                            tirantisaggio.Add(tir);
                        }
                    }
                }

                // Floor friction comes from floors resting on this wall (pareteIn matches,
                // ortogonale set, attrito below 1, attrito_opt non-zero). Each adds
                // Area*pi*attrito times the height of the wall top above the hinge. The total
                // restarts at zero for each wall and is subtracted from SPFhdh.
                double attritoBase = 0;
                double forzaAttrito = 0;
                foreach (clSolaio solaio in solai)
                {
                    if (solaio.pareteIn == pareteT.numero &&
                        solaio.attrito < 1 &&
                        solaio.attrito_opt != 0 && solaio.ortogonale)
                    {
                        attritoBase = solaio.Area * solaio.pi * solaio.attrito;
                        forzaAttrito += attritoBase * (pareteT.h + pareteT.z - pareteM.z);
                    }
                }
                SPFhdh -= forzaAttrito;

                ///calcola amm trasv per ribaltamento
                if (verifica.meccanismo == "ribaltamento")
                {
                    // Transverse interlocks count only for the simple mechanism. Each existing
                    // interlock with rh > 0 and a positive force F adds force times lever to
                    // fip_fi. The lever is am.h*rh, or the wall height times rh when am.h is
                    // negative, and is measured above Hpci. For example, a wall 300 high at z = 0
                    // with am.h = -1 and rh = 0.5 gives 150.
                    foreach (clAmmorsamentoTrasversale am in (pareteT.Ammorsam_trasv))
                    {
                        if (am != null)
                        {
                            if (am.esiste != 0)
                            {
                                if (am.rh > 0)
                                {
                                    fip_esito = am.F(pareteT);

                                    if (fip_esito > 0)
                                    {
                                        deltafiip = am.h * am.rh;
                                        if (am.h < 0)//default
                                        {
                                            deltafiip = pareteT.h * am.rh;
                                        }
                                        dxt = pareteT.z + deltafiip - Hpci;
                                        fip_fi += fip_esito * dxt;
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        // Both scaling factors are 1, so the products below leave every sum unchanged. SPaidx2
        // takes detta1 twice, matching its squared lever.
        double detta1 = 1;
        double detta2 = 1;

            //fattori regolari da ssisma
            SPnaidx *= detta1 * detta2;
            SPaidx *= detta1 * detta2;
            SPnaidy *= detta1 * detta2;
            SPFhdh *= detta2 * detta1;
            fip_fi *= detta2 * detta1;
            SPaidx2 *= detta2 * detta1 * detta1;

            verifica.alfa0 = 0;
            // A zero denominator, as when no wall matches or every load sits at hinge height,
            // leaves alfa0 at 0 instead of dividing by zero. The numerator is the stabilising
            // moment minus the net horizontal-force moment plus the interlock moment.
            if (SPnaidx + SPaidx != 0)
            {
                verifica.alfa0 = (SPnaidy - SPFhdh + fip_fi) / (SPnaidx + SPaidx); 
            }

            // When SPaidx2 is zero, M* and gm stay 0, a0star keeps the 0 set at the start, and no
            // design accelerations are assigned. verifica_calcola_Agd_csic still runs.
            if (SPaidx2 == 0)  { verifica.Mstar = 0; verifica.gm = 0; }
            else
            {
                if (SPaidx2 != 0)
                {
                    // M* = (SPaidx + SPnaidx)^2 / (g*SPaidx2); for example, sums of 1000 and 12000
                    // give about 8.49.
                    verifica.Mstar = Math.Pow(SPaidx + SPnaidx, 2) / (g * SPaidx2);
                }
                verifica.gm = verifica.gm / Hpci;
                verifica.gm = fi / SPaidx2;
                // a0* = alfa0*(SPai + SPnai)/(M*·FC); for example, alfa0 = 0.1, total weight 100,
                // M* = 8 and FC = 1.35 give about 0.93.
                verifica.a0star = ((verifica.alfa0) * (SPai + SPnai)) / (verifica.Mstar * Progetto.FC);


                //calcola agd
                if (Progetto.q == 0)
                {
                    // A behaviour factor of 0 is replaced by 2 in the shared project settings, so
                    // later checks also see 2.
                    Progetto.q = 2;
                }
          
                e = Progetto.Ss[2];
                if (Progetto.Ss[6] > 0)
                {
                    e = Progetto.Ss[6];
                }
            
                verifica.agd_SLV = g * Progetto.AgSLV * e * Progetto.St * (1 + 1.5 * Hpci / Progetto.H)   / Progetto.q;
                e = Progetto.Ss[1];
                if (Progetto.Ss[5] > 0)
                {
                    e = Progetto.Ss[5];
                }

                verifica.agd_SLD = g * Progetto.AgSLD * e * Progetto.St * (1 + 1.5 * Hpci / Progetto.H)  ;
                verifica.agd_SLD = MatrSpettri[1, 0];
                verifica.agd_SLV = MatrSpettri[2, 0];
        
                //SLV
                if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma==1)
                {
                    // With Norma 1 and a positive SLV_ver_opt_q, the SLV design acceleration
                    // becomes the SLD one scaled by that factor.
                    verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
                }
            }
        
            // The Csic entries read below are those present after this call, which receives the
            // hinge height.
            verifica_calcola_Agd_csic(verifica,Hpci);


            // Each collected tie keeps the larger of its stored SLV force and vFmax/Csic[2]. A
            // stored 0 is first replaced with that ratio capped at 99999; for example, vFmax = 30
            // and Csic[2] = 0.5 give 60.
            foreach (clTirante tir in tirantisaggio)
            {
                if (tir.Ftot_slv == 0)            {  tir.Ftot_slv = Math.Min(99999, tir.vFmax / verifica.Csic[2]);            }
                tir.Ftot_slv = Math.Max(tir.Ftot_slv, tir.vFmax / verifica.Csic[2]);
            }
            // && binds tighter than ||. Collected ties therefore get status 0 when the SLD check
            // is enabled and Csic[1] < 1, or whenever Csic[2] < 1.
            if (Progetto.settings.Verifica_SLD == 1 && verifica.Csic[1] < 1 || verifica.Csic[2] < 1)
            {
                foreach (clTirante tir in tirantisaggio)
                {
                    tir.statusVerifica = 0;
                }
            }

            // This call comes after every result field and tie update above is set.
            Salva_dati_verifica(verifica);

        }
    }
}
