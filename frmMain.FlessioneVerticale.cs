/*
 * Runs two tilting checks on groups of walls and records the results and report text on the check
 * object. The vertical-bending check splits the walls of a mechanism at the hinge height Hpci into
 * lower and upper groups and fixes three rotation centres. It then adds up load and tie moments
 * about those centres to get the activation multiplier alfa0, the participating mass and the
 * design accelerations. Finally it updates the ties' SLV forces and rebuilds the input section of
 * the matching report. The overturning check sums stabilising and overturning moments over every
 * wall into per-limit-state Csic ratios, and a small helper switches the property grid to
 * per-floor results.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using XtremePropertyGrid;
using AxVDProLib5;
using System.Security.Cryptography;
using VDProLib5;
using stdole;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /* NEW */
        /* FINE NEW */

        public string VisRisMode;
        /// <summary>
        /// Static copy of Math.PI for use in the form's calculations.
        /// </summary>
        private static double PI = Math.PI;
        

        /// <summary>
        /// Works only on the walls listed in verifica.paretiN, looked up by number in pareti. It
        /// writes Centri, alfa0, Mstar, gm, a0star, agd_SLD and agd_SLV onto the check, appends a
        /// detailed trace to report.datiVerifica, and replaces the entry for this check number in
        /// reports.
        /// </summary>
        public void verifica_flessione_verticale(clVerifica verifica)
        {

            // Norma 0 uses the separate 2008 procedure and skips everything below.
            if (Progetto.Norma == 0)
            {
                verifica_flessione_verticale_2008(verifica);
                return;
            }
            // A mechanism needs at least one lower and one upper wall, so fewer than two walls
            // ends the check without a message.
            if (verifica.paretiN.Length < 2)
            {
                return;
            }
            int i;
            double r1, r2, b, scala;
            double[] C0, C2, C1;
            double X1, Y1, Hcc, dx, dy, Pai, Pnai, Fh;
            double SPai, SPnai, SPaidx, SPnaidx, SPaidy, SFhdh, SPidx2;
            double peso_prop, peso_prop2, Pa, Pna = 0, eccPa, Nt2, eccNt2, Mgm;
            b = 0.0;
            scala = 1;
            C0 = new double[2];
            C1 = new double[2];
            C2 = new double[2];
            peso_prop = 0;
            peso_prop2 = 0;
            Pa = 0;
            eccPa = 0;
            Nt2 = 0;
            eccNt2 = 0;
            Mgm = 0;
            SPai = 0;
            SPnai = 0;
            SPaidx = 0;
            SPnaidx = 0;
            SPaidy = 0;
            SFhdh = 0;
            SPidx2 = 0;
            string Report = "";
            string s;
            List<clParete> pinf = new List<clParete>();
            List<clParete> psup = new List<clParete>();
            List<clTirante> listt = new List<clTirante>();
            clParete p1 = new clParete();
            double yorizz = verifica.Hpci;
            // Each wall goes to the lower group when its base z is strictly below the hinge
            // height, and to the upper group otherwise, so a wall whose base is exactly at Hpci
            // counts as upper.
            for (i = 0; i < verifica.paretiN.Length; i++)
            {
                p1 = pareti.Find(p => p.numero == verifica.paretiN[i]);
                // A listed number with no matching wall aborts the whole check before any result
                // is written.
                if (p1 == null)
                {
                    MessageBox.Show("attenzione! errore nel numero di pareti partecipanti al meccanismo!\n contattare il servizio di assistenza assistenza@fornitore.example");
                    return;
                }
                if (p1.z < yorizz)
                {
                    pinf.Add(p1);
                }
                else
                {
                    psup.Add(p1);
                }
            }
            calcola_riordina_pareti_H(pinf);
            calcola_riordina_pareti_H(psup);
            // If every wall lands on one side of the hinge, there is no second block to rotate, so
            // the check stops with a message.
            if (psup.Count == 0 || pinf.Count == 0)
            {
                s = "Impossibile eseguire la verifica \n il numero di pareti inf. o sup. non è corretto";
                System.Windows.Forms.MessageBox.Show(s);
                return;
            }
            // The picks rely on list positions after calcola_riordina_pareti_H: pi is the last
            // lower wall and pm the first, while pa is the first upper wall and ps the last.
            clParete pi = pinf[pinf.Count - 1];
            clParete pa = psup[0];
            clParete ps = psup[psup.Count - 1];
            clParete pm = pinf[0];
            if (pa == null || pi == null)
            {
                return;
            }
            // C1 is the centre at the top of the last upper wall (ps.z + ps.h). C2 is the centre
            // at the base of the first lower wall. C0 sits at the hinge height, and its horizontal
            // coordinate is the larger of the two offsets computed from the walls meeting there.
            C1[0] = ps.eccXciSup + pa.dyf;
            C1[1] = ps.z + ps.h;
            C2[0] = pm.eccXci + pm.dyf;
            C2[1] = pm.z;
            r1 = (-pi.eccXciSup + pi.dyi);
            r2 = (-pa.eccXci + pa.dyi);
            C0[0] = Math.Max(r1, r2);
            C0[1] = yorizz;
            /*NEW*/
            if (Progetto.Pci == 1)
            {
                C2[0] = pm.s / 2 + pm.dyi;
                C1[0] = ps.s / 2 + ps.dyi;
                C0[0] = Math.Max(-pa.s / 2 + pa.dyi, -pi.s / 2 + pi.dyi);
            }
            // For Pci in [0, 1) the centre moves linearly across the thickness. For example, with
            // s = 40 and Pci = 0 the offset is 40 * (0 - 0.5) = -20, and Pci = 0.5 gives 0. Values
            // outside [0, 1] keep the eccentricity-based centres from above.
            if (Progetto.Pci >= 0 && Progetto.Pci < 1)
            {
                C2[0] = pm.s * (Progetto.Pci - 0.5) + pm.dyi;
                C1[0] = ps.s * (Progetto.Pci - 0.5) + ps.dyi;
                C0[0] = Math.Max(-pa.s * (Progetto.Pci - 0.5) + pa.dyi, -pi.s * (Progetto.Pci - 0.5) + pi.dyi);
            }
            /*FINE NEW*/ verifica.Centri = new List<double[]>();
            verifica.Centri.Add(C0);
            verifica.Centri.Add(C2);
            verifica.Centri.Add(C1);
            // verifica parete inferiore
            foreach (clParete p0 in pinf)
            {
                // X1 is the horizontal distance from the base centre C2 to this wall's reference
                // line dyi. Y1 = X1 - eccV then gives each load's lever arm.
                X1 = C2[0] - p0.dyi;
                Report = "parete inferiore n." + p0.numero + "|X1=" + X1.ToString();
                verifica.report.datiVerifica.Add(Report);
                foreach (clCarico c in p0.carichi)
                {
                    Pai = c.Pai;
                    Pnai = c.Pnai;
                    Y1 = X1 - c.eccV;
                    Fh = c.Fh;
                    // For lower walls dx is the height of the load above the base centre C2,
                    // measured from the wall's own base z.
                    dx = c.Hc + p0.z - C2[1];
                    dy = Y1;
                    SPai += Pai;
                    SPnai += Pnai;
                    // The sums run over both groups into the same totals. SPaidx and SPnaidx are
                    // vertical loads times dx, and SPaidy is the supported loads times their
                    // horizontal arm. SFhdh collects horizontal forces times dx, SPidx2 the second
                    // moment used for the mass, and Mgm the first moment.
                    SPaidx += Pai * dx;
                    SPnaidx += Pnai * dx;
                    SFhdh += Fh * dx;
                    SPaidy += Pai * dy;
                    SPidx2 += (Pnai + Pai) * dx * dx;
                    Mgm += (Pnai + Pai) * dx;
                    // Self weight and plaster of the lower walls add up into P1 for the report.
                    // Only the last load named "solai" is kept as Pa/Pna, with its eccentricity.
                    if (c.nome == "peso" || c.nome == "intonaco") peso_prop += Pai;
                    if (c.nome == "solai") { Pa = Pai; Pna = Pnai; eccPa = c.eccV; }
                    // scala is fixed at 1, so the divided values in this trace equal the raw sums.
                    Report = c.descrizione + "|Pai=" + Math.Round(c.Pai, 0).ToString() + "|Pnai=" + Math.Round(c.Pnai, 0).ToString()
                        + "|Hc=" + Math.Round(c.Hc, 0).ToString() + "|eccV=" + Math.Round(c.eccV, 2).ToString() + "|Fh=" + Math.Round(c.Fh, 0).ToString()
                        + "|dx=" + Math.Round(dx, 2).ToString() + "|Spai=" + Math.Round(SPai, 0).ToString()
                        + "|Spai/scala=" + Math.Round(SPnai / scala, 2).ToString() + "|SPaidx / scala=" + Math.Round(SPaidx / scala, 0).ToString()
                        + "|SPnaidx=" + Math.Round(SPnaidx, 0)
                        + "|SPaidy / scala=" + Math.Round(SPaidy / scala, 2).ToString() + "|SFhdh / scala=" + Math.Round(SFhdh / scala, 0).ToString()
                        + "|eccXci=" + Math.Round(Y1, 2).ToString() + "|SPidx2 / (scala * scala)=" + Math.Round(SPidx2 / (scala * scala), 0).ToString()
                        + "|scala=" + scala.ToString();
                    verifica.report.datiVerifica.Add(Report);
                }
                // Ties attached to a lower wall at either end act against tilting. Their force,
                // Fmax times the number of ties, enters SFhdh with a negative sign, with its
                // height measured from C2.
                listt = tiranti.FindAll(tr => tr.numero_parete_in == p0.numero || tr.numero_parete_fin == p0.numero);
                foreach (clTirante t in listt)
                {
                    Hcc = t.Hc - C2[1];
                    Fh = -t.Fmax * t.num_tiranti;
                    SFhdh += Fh * Hcc;
                    Report = "tirante n. " + t.numero.ToString() + "|" + "Fmax=" + t.Fmax.ToString() + "|"
                        + "n tir=" + t.num_tiranti.ToString() + "|" + "Fh=" + Fh.ToString() + "|" + "Hcc=" + Hcc.ToString() + "|";
                    verifica.report.datiVerifica.Add(Report);
                }
            }
            // verifica parete superiore
            foreach (clParete p0 in psup)
            {
                // Upper walls measure the lever arm from the top centre C1 instead of C2.
                X1 = C1[0] - p0.dyi;
                Report = "parete superiore n." + p0.numero + "|X1=" + X1.ToString();
                verifica.report.datiVerifica.Add(Report);
                foreach (clCarico c in p0.carichi)
                {
                    Pai = c.Pai;
                    Pnai = c.Pnai;
                    Y1 = X1 - c.eccV;
                    Fh = c.Fh;
                    // For upper walls dx is measured downward from the top centre C1 to the load
                    // height.
                    dx = C1[1] - p0.z - c.Hc;
                    dy = Y1;
                    SPai += Pai;
                    SPnai += Pnai;
                    SPaidx += Pai * dx;
                    SPnaidx += Pnai * dx;
                    SFhdh += Fh * dx;
                    SPaidy += Pai * dy;
                    SPidx2 += (Pnai + Pai) * dx * dx;
                    Mgm += (Pnai + Pai) * dx;
                    if (c.nome == "peso" || c.nome == "intonaco") peso_prop2 += Pai;
                    else if (Pai != 0) { eccNt2 = (eccNt2 * Nt2 + c.eccV * Pai) / (Nt2 + Pai); Nt2 += Pai; }
                    Report = c.descrizione + "|Pai=" + Math.Round(c.Pai, 0).ToString() + "|Pnai=" + Math.Round(c.Pnai, 0).ToString()
                        + "|Hc=" + Math.Round(c.Hc, 0).ToString() + "|eccV=" + Math.Round(c.eccV, 2).ToString() + "|Fh=" + Math.Round(c.Fh, 0).ToString()
                        + "|dx=" + Math.Round(dx, 2).ToString() + "|Spai=" + Math.Round(SPai, 0).ToString()
                        + "|Spai/scala=" + Math.Round(SPnai / scala, 2).ToString() + "|SPaidx / scala=" + Math.Round(SPaidx / scala, 0).ToString()
                        + "|SPnaidx=" + Math.Round(SPnaidx, 0)
                        + "|SPaidy / scala=" + Math.Round(SPaidy / scala, 2).ToString() + "|SFhdh / scala=" + Math.Round(SFhdh / scala, 0).ToString()
                        + "|eccXci=" + Math.Round(Y1, 2).ToString() + "|SPidx2 / (scala * scala)=" + Math.Round(SPidx2 / (scala * scala), 0).ToString()
                        + "|scala=" + scala.ToString();
                    verifica.report.datiVerifica.Add(Report);
                }
                // Ties are skipped on any upper wall whose base level equals that of the top wall
                // ps. The same condition is used later when choosing which ties get SLV forces.
                if (p0.z != ps.z)
                {
                    listt = tiranti.FindAll(tr => tr.numero_parete_in == p0.numero || tr.numero_parete_fin == p0.numero);
                    foreach (clTirante t in listt)
                    {
                        // For upper walls the tie height is measured down from the top centre C1.
                        Hcc = C1[1] - t.Hc;
                        Fh = -t.Fmax * t.num_tiranti;
                        SFhdh += Fh * Hcc;
                        Report = "tirante n. " + t.numero.ToString() + "|" + "Fmax=" + t.Fmax.ToString() + "|"
                            + "n tir=" + t.num_tiranti.ToString() + "|" + "Fh=" + Fh.ToString() + "|" + "Hcc=" + Hcc.ToString() + "|";
                        verifica.report.datiVerifica.Add(Report);
                    }
                }
            }
            // alfa0 is the net stabilising moment divided by the total vertical-load moment. For
            // example, SPaidy 200, SFhdh 50 and a denominator of 3000 give 0.05. It stays 0 when
            // the denominator is zero or the net moment is negative.
            verifica.alfa0 = 0;
            if (SPnaidx + SPaidx != 0)
            {
                verifica.alfa0 = (SPaidy - SFhdh) / (SPnaidx + SPaidx);
            }
            if (SPaidy - SFhdh < 0)
            {
                verifica.alfa0 = 0;
            }
            // When SPidx2 is zero, Mstar and gm are zeroed, and a0star and the accelerations keep
            // whatever values the check already held.
            if (SPidx2 == 0)
            {
                verifica.Mstar = 0;
                verifica.gm = 0;
            }
            else
            {
                // Mstar is the square of the total first moment divided by g times the second
                // moment. a0star then divides alfa0 times the total load by Mstar and the
                // confidence factor FC.
                verifica.Mstar = Math.Pow(SPaidx + SPnaidx, 2) / (g * SPidx2);
                verifica.gm = Mgm / SPidx2;
                verifica.a0star = verifica.alfa0 * (SPai + SPnai) / (verifica.Mstar * Progetto.FC);
                // A behaviour factor of 0 is replaced in the shared Progetto, so later checks also
                // see q = 2.
                if (Progetto.q == 0)
                {
                    Progetto.q = 2;
                }
                // Ss[6], when positive, takes precedence over Ss[2] for the SLV amplification, and
                // Ss[5] over Ss[1] for SLD. The factor (1 + 1.5 * yorizz / H) grows with the hinge
                // height relative to the building height H.
                b = Progetto.Ss[2];
                if (Progetto.Ss[6] > 0)
                {
                    b = Progetto.Ss[6];
                }
                verifica.agd_SLV = g * Progetto.AgSLV * b * Progetto.St * (1 + 1.5 * yorizz / Progetto.H) / Progetto.q;
                b = Progetto.Ss[1];
                if (Progetto.Ss[5] > 0)
                {
                    b = Progetto.Ss[5];
                }
                verifica.agd_SLD = g * Progetto.AgSLD * b * Progetto.St * (1 + 1.5 * yorizz / Progetto.H);
                // The values stored for SLD and SLV are taken from column 0 of rows 1 and 2 of
                // MatrSpettri.
                verifica.agd_SLD = MatrSpettri[1, 0];
                verifica.agd_SLV = MatrSpettri[2, 0];
                // When SLV_ver_opt_q is set, SLV becomes the SLD acceleration scaled by it.
                if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma == 1)
                {
                    verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
                }
            }
            // The Csic ratios read below for the tie forces and status are expected to be set on
            // the check by verifica_calcola_Agd_csic.
            verifica_calcola_Agd_csic(verifica, yorizz);
            Salva_dati_verifica(verifica);
            // This selects the same ties that entered SFhdh above: those on any lower wall, plus
            // those on upper walls not at the top wall's level.
            listt = tiranti.FindAll(tr => pinf.Exists(p => p.numero == tr.numero_parete_in || p.numero == tr.numero_parete_fin)
                || psup.Exists(p => p.z != ps.z && (p.numero == tr.numero_parete_in || p.numero == tr.numero_parete_fin)));
            foreach (clTirante t in listt)
            {
                // A tie force still at 0 starts from vFmax / Csic[2], capped at 99999. The next
                // line then keeps the larger of the stored force and that ratio. For example,
                // vFmax 50 with Csic[2] 0.5 gives at least 100.
                if (t.Ftot_slv == 0)
                {
                    t.Ftot_slv = Math.Min(99999, t.vFmax / verifica.Csic[2]);
                }
                t.Ftot_slv = Math.Max(t.Ftot_slv, t.vFmax / verifica.Csic[2]);
            }
            // By C# precedence this reads as (SLD check enabled and Csic[1] < 1) or Csic[2] < 1.
            // Ties are therefore marked with status 0 whenever SLV fails, and on SLD failure only
            // when the SLD check is enabled.
            if (Progetto.settings.Verifica_SLD == 1 && verifica.Csic[1] < 1 || verifica.Csic[2] < 1)
            {
                foreach (clTirante t in listt)
                {
                    t.statusVerifica = 0;
                }
            }
            // An existing report with the same number is taken out and re-added at the end, so
            // reports keeps one entry per check number. Only its datiInput is cleared.
            clReport rpt = reports.Find(x => x.numero == verifica.numero);
            if (rpt != null)
            {
                reports.Remove(rpt);
                rpt.datiInput.Clear();
            }
            else
            {
                rpt = new clReport();
            }
            rpt.numero = verifica.numero;
            rpt.tipo = "verifica";
            rpt.titolo = "Verifica n." + rpt.numero.ToString() + ": flesisone verticale";
            rpt.datiInput.Add("DATI DI INPUT");
            s = "";
            // Wall numbers are joined with "-", for example {3, 7, 9} becomes "3-7-9".
            for (i = 0; i < verifica.paretiN.GetLength(0); i++)
            {
                s += verifica.paretiN[i].ToString();
                if (i < verifica.paretiN.GetLength(0) - 1)
                {
                    s += "-";
                }
            }
            s = "n. pareti nel meccanismo: " + s;
            rpt.datiInput.Add(s);
            rpt.datiInput.Add("PARETE INFERIORE");
            // The "lower wall" data come from pi, the lower wall nearest the hinge, and the "upper
            // wall" data from pa.
            rpt.datiInput.Add("numero :" + pi.numero);
            rpt.datiInput.Add("h :" + pi.h);
            rpt.datiInput.Add("z :" + pi.z);
            rpt.datiInput.Add("s :" + pi.s);
            rpt.datiInput.Add("PARETE SUPERIORE");
            rpt.datiInput.Add("numero :" + pa.numero);
            rpt.datiInput.Add("h :" + pa.h);
            rpt.datiInput.Add("z :" + pa.z);
            rpt.datiInput.Add("s :" + pa.s);
            rpt.datiInput.Add(" ");
            rpt.datiInput.Add("CARICHI");
            rpt.datiInput.Add("peso P1: " + peso_prop.ToString() + " KN (peso parete + intonaco)");
            rpt.datiInput.Add("eccP1 : " + pi.ecc_solaio.ToString() + " cm (eccentricità peso)");
            rpt.datiInput.Add("Pa : " + Pa.ToString() + " KN (peso solaio direttamente poggiato sulla parete)");
            rpt.datiInput.Add("eccPa : " + eccPa.ToString() + " cm (eccentricità carico solaio)");
            rpt.datiInput.Add("Pna : " + Pna.ToString() + " KN (peso solaio non direttamente poggiato sulla parete)");
            rpt.datiInput.Add("eccPna : " + eccPa.ToString() + " cm (eccentricità carico solaio)");
            rpt.datiInput.Add("peso P2: " + peso_prop2.ToString() + " KN (peso parete + intonaco)");
            rpt.datiInput.Add("eccP2 : " + pa.ecc_solaio.ToString() + " cm (eccentricità peso)");
            rpt.datiInput.Add("carico N2t: " + Nt2.ToString() + " KN (scarichi sulla parete superiore)");
            rpt.datiInput.Add("eccNt2 : " + eccNt2.ToString() + " cm (eccentricità Nt2)");
            rpt.datiInput.Add("\n VERIFICA");
            reports.Add(rpt);
            // With Auth equal to 1 the check data are saved a second time, after the ties and
            // report have been updated.
            if (Auth == 1)
            {
                Salva_dati_verifica(verifica);
            }
        }
        /// <summary>
        /// Norma 1 delegates to verifica_ribaltamento. Otherwise the code recomputes loads for
        /// every wall in pareti, not only the mechanism's, sums moments about the hinge height
        /// Hpci, and writes Csic for four limit states into both Progetto and the check.
        /// </summary>
        public void verifica_ribaltamento_old(clVerifica verifica)
        {
            if (Progetto.Norma == 1)
            {
                verifica_ribaltamento(verifica);
                return;
            }
            double braccio;
            double yorizz = verifica.Hpci;
            braccio = 0;           //calcolo la posizione della parete sospinta in base al fattore di posizione p0b

            // The pushed wall is the last number in paretiN, and a missing wall ends the check
            // silently.
            clParete p0 = pareti.Find(p => p.numero == verifica.paretiN[verifica.paretiN.GetLength(0) - 1]);
            if (p0 == null)
            {
                return;
            }
            string r = "REPORT VERIFICA \n\n";
            // The pushed wall's arm depends on the position factor Pci. For example, with s = 40,
            // Pci = 1 gives 20 and Pci = 0.5 gives 0.
            braccio = p0.s * Progetto.Pci - p0.s / 2;

            double Mrtot, Mstot;
            double yp;
            double eccV;
            Mstot = 0;
            Mrtot = 0;
            double[] MrstemT;
            double[] smttemp = new double[4] { 0, 0, 0, 0 };
            MrstemT = smttemp;
            foreach (clParete p in pareti)
            {
                // Loads and load transfer are recalculated for every wall before use, so the
                // carichi read below are current.
                calcola_carichi(p);
                calcola_scarico_pareti(p);
                report.Add("PARETE: " + p.numero.ToString() + "\n");
                foreach (clCarico c in p.carichi)
                {
                    report.Add("carico: " + c.descrizione + "\n");
                    report.Add("Pai: " + c.Pai.ToString() + " " + kNg + " \n");
                    report.Add("Pnai   : " + c.Pnai.ToString() + " " + kNg + " \n");
                    report.Add("Hc    : " + c.Hc.ToString() + " cm \n");
                    report.Add("eccV: " + c.eccV.ToString() + " cm \n");
                    report.Add("Fh   : " + c.Fh.ToString() + " " + kNg + " \n");
                    double pp = c.Tot_pproprio;
                    double pm = c.Tot_permanenente;
                    double pv = c.Tot_variabile;
                    double psi = c.psi;

                    // yp is the load height above the hinge. Loads at or below it get zero seismic
                    // moment and are left out of Mrtot and Mstot.
                    yp = c.Hc + p.z - yorizz;
                    c.Mrs[0] = 0;
                    c.Mrs[1] = 0;
                    c.Mrs[2] = 0;
                    c.Mrs[3] = 0;
                    if (yp > 0)
                    {
                        // The four seismic moments use the forces for SLO, SLD, SLV and SCO (FsLO,
                        // FsLD, FsLV, FsCO). Dividing by 100 turns the centimetre arm into metres,
                        // matching the kN·m report labels.
                        c.Mrs[0] = c.FsLO * yp / 100;
                        c.Mrs[1] = c.FsLD * yp / 100;
                        c.Mrs[2] = c.FsLV * yp / 100;
                        c.Mrs[3] = c.FsCO * yp / 100;

                    }
                    MrstemT[0] += c.Mrs[0];
                    MrstemT[1] += c.Mrs[1];
                    MrstemT[2] += c.Mrs[2];
                    MrstemT[3] += c.Mrs[3];


                    
                    // The load's absolute eccentricity is the wall's dyi plus eccV scaled by the
                    // thickness. Its arm is the pushed wall's arm minus that eccentricity.
                    eccV = p.dyi + c.eccV * p.s;
                    c.braccio = braccio - eccV;
                    c.Mr = 0;
                    c.Ms = 0;
                    
                    // The quasi-permanent load (self weight + permanent + psi * variable) goes to
                    // Ms when the arm is positive. It goes to Mr when the arm is negative, so Mr
                    // values are negative.
                    if (c.braccio > 0)
                        c.Ms = (pp + pm + pv * psi) * c.braccio / 100;
                    if (c.braccio < 0)
                        c.Mr = (pp + pm + pv * psi) * c.braccio / 100;
                    report.Add("Mr stat: " + c.Mr +" "+ kNg + "m \n");
                    report.Add("Mrs LO : " + c.Mrs[0] +" "+ kNg + "m \n");
                    report.Add("Mrs LD : " + c.Mrs[1] +" "+ kNg + "m \n");
                    report.Add("Mrs LV : " + c.Mrs[2] +" "+ kNg + "m \n");
                    report.Add("Mrs CO : " + c.Mrs[3] +" "+ kNg + "m \n");
                    report.Add("Ms     : " + c.Ms     +" "+ kNg + "m \n\n");
                    report.Add("EccV   : " + c.eccV + " cm \n");
                    report.Add("Hc     : " + c.Hc + " cm \n");
                    report.Add("braccio: " + c.braccio + " cm \n");
                    report.Add("___________________________________________ \n");

                    if (yp > 0)
                    {
                        Mrtot += c.Mr;
                        Mstot += c.Ms;
                    }
                }
                foreach (clTirante t in tiranti)
                {
                    // Ties on a wall add Fmax times their height above the hinge to Ms. Ties at or
                    // below the hinge are reported as inactive with Ms = 0.
                    if (t.numero_parete_in == p.numero || t.numero_parete_fin == p.numero)
                    {
                        yp = p.z + t.Pos[1] - yorizz;
                        if (yp > 0)
                        {
                            t.Ms = t.Fmax * yp/100;
                            Mstot += t.Ms;
                            r = "tirante " + t.numero.ToString() + " : Ms "; 
                            r = r + Math.Round(t.Ms, 2).ToString() + " " + kNg + "m (" + t.Fmax + " * " + Math.Round(yp, 2) + "/100)";
                            report.Add(r);
                            report.Add("___________________________________________ \n\n");
                            verifica.commenti.Add(r);

                        }
                        else
                        {
                            t.Ms = 0;
                            r = "tirante " + t.numero.ToString() + " : non attivo";
                            report.Add(" \n\n" + r);
                            verifica.commenti.Add(r);
                        }
                    }
                }
            }
           
            // Each ratio is Ms divided by that state's seismic moment plus Mrtot. A zero
            // denominator leaves the previous Progetto value in place.
            if ((MrstemT[0] + Mrtot) != 0)
                Progetto.Csic[0] = Mstot / (MrstemT[0] + Mrtot);
            if ((MrstemT[1] + Mrtot) != 0)
                Progetto.Csic[1] = Mstot / (MrstemT[1] + Mrtot);
            if ((MrstemT[2] + Mrtot) != 0)
                Progetto.Csic[2] = Mstot / (MrstemT[2] + Mrtot);
            if ((MrstemT[3] + Mrtot) != 0)
                Progetto.Csic[3] = Mstot / (MrstemT[3] + Mrtot);
            report.Add("Csis SLO: " + Progetto.Csic[0] + " \n");
            report.Add("Csis SLD: " + Progetto.Csic[1] + " \n");
            report.Add("Csis SLV: " + Progetto.Csic[2] + " \n");
            report.Add("Csis SCO: " + Progetto.Csic[3] + " \n");

            verifica.commenti.Add("CARICHI: ");
            verifica.commenti.Add("Mr: " + Math.Round(Mrtot, 2));

            verifica.commenti.Add("Ms: " + Math.Round(Mstot, 2));
            verifica.commenti.Add("Mrs: " + Math.Round(MrstemT[0], 2) + " | " + Math.Round(MrstemT[1], 2) + " | " + Math.Round(MrstemT[2], 2));
            // Only the SLO, SLD and SLV ratios are copied onto the check, while SCO stays in
            // Progetto.
            verifica.Csic[0] = Progetto.Csic[0];
            verifica.Csic[1] = Progetto.Csic[1];
            verifica.Csic[2] = Progetto.Csic[2];
        }
        /// <summary>
        /// Only a result on a floor (piano &gt; 0) switches VisRisMode to per-floor display and
        /// refills the property grid for that check number. Otherwise nothing happens.
        /// </summary>
        private void visualizza_risultati_verifica_curva(ref clVerifica_Aggregati verifica)
        {
            if (verifica.piano > 0)
            {
                VisRisMode = "vis_ris_piano";
                PG1_compila(VisRisMode, verifica.numero, 0);
                return;
            }
        }
    }
}
