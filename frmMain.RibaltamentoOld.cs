/*
 * Computes an overturning check for a stack of walls. It finds the reference wall from the last
 * entry of verifica.paretiN, then walks every wall in pareti at or above it on the same
 * filoIn/filoFin line. For each, it sums the stabilising moment Ms and the load sums sAtt, Matt,
 * Mo and M2 about the hinge height Hp. Tie rods in tiranti linked to those walls add their
 * resistance once each. The sums give alfa0, Mstar, gm, a0star and zr, the demand accelerations
 * come from MatrSpettri, step lines go to report and a summary goes to verifica.commenti.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Collections.Generic;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        public void verifica_ribaltamento_old2(clVerifica verifica)
        {
            // With Norma equal to 1 the whole computation is handed to verifica_ribaltamento and
            // nothing below runs.
            if (frmMain.Progetto.Norma == 1)
            {
                verifica_ribaltamento(verifica);
                return;
            }

            double arrZ1 = 0;
            double Hp = verifica.Hpci;

            //cerca il riferimento parete
            clParete p = pareti.Find(
                delegate(clParete z) { return z.numero == verifica.paretiN[verifica.paretiN.GetLength(0) - 1]; });

            // If no wall number matches the last element of paretiN, the method returns before
            // resetting any field of verifica or writing any report line.
            if (p == null)
            {
                return;
            }

            // Hp becomes the reference wall's base height z, and every lever arm below is measured
            // from that level.
            arrZ1 = p.eccXci + p.dyf;
            Hp = p.z;

            string SS = "REPORT VERIFICA \n\n";

            double Mo = 0;
            double Ms = 0;
            double Matt = 0;

            double M1 = 0, M2 = 0;

            double n = 0;
            double k = 0;
            double sAtt = 0;
            double sPeso = 0;
            double sForzeStat = 0;
            double sForzeDin = 0;

            // These results are reset, so if the load sums stay zero, alfa0, Mstar and gm end as
            // zero rather than keeping values from an earlier run.
            verifica.gm = 0;
            verifica.Mstar =0;
            verifica.alfa0 = 0;
            verifica.a0star = 0;
            verifica.zr = 0;
            M1 = 0;
            M2 = 0;
            double Mstat = 0;

            double sPeso1 = 0;
            double sPesoZ = 0;

            report.Add("VERIFICA  " + verifica.numero.ToString()+ " \n");
            report.Add("tipo  " + verifica.meccanismo +" \n");
            
            clCoperturaLegno c=new clCoperturaLegno();
            // A rod joining two walls of the stack would otherwise be matched from both walls;
            // HashSet.Add returns false on the second attempt, so each rod is counted once.
            HashSet<clTirante> tirantiContati = new HashSet<clTirante>();

            foreach (clParete x in pareti)
            {
                // The reference wall itself qualifies, because x.z >= p.z holds for it.
                if (x.z >= p.z && x.filoFin == p.filoFin && x.filoIn == p.filoIn )
                {
                    report.Add("PARETE : " + x.numero.ToString()+" \n");
                    // The hinge set-back is derived from p, not x, so it is the same on every
                    // pass. A Pci of -1 uses eccXci. A Pci in [0,1) gives s*(Pci-0.5), so s=40 cm
                    // and Pci=0.75 give 10 cm. Any other Pci keeps s/2.
                    arrZ1 = p.s / 2;
                    if (frmMain.Progetto.Pci == -1)
                        arrZ1 = p.eccXci;
                    if (frmMain.Progetto.Pci >= 0 && frmMain.Progetto.Pci < 1)
                        arrZ1 = p.s * (frmMain.Progetto.Pci - 0.5);
                    verifica.Xci = arrZ1;
                    verifica.Hpci = p.z;
                    report.Add("arretramento cerniera: " + arrZ1.ToString() + "cm \n");
                    
                    //stato attuale
                    k = (arrZ1 - x.eccRvi - x.dyf + p.dyf) / 100;
                    // The vertical load Rvi has an arm equal to the set-back minus its
                    // eccentricity, corrected by the dyf offset between this wall and the
                    // reference wall; /100 converts cm to m.
                    Ms += x.Rvi * k;
                    report.Add("carico verticale (Ms): Rvi*Xi = " + x.Rvi.ToString() + "*" + k + " = " + Math.Round(x.Rvi * k, 3).ToString() + " kNm \n");

                    // The horizontal action Roi acts at height HRoi, so its arm is the height
                    // above Hp.
                    k = (x.HRoi - Hp) / 100;
                    Ms += x.Roi * (x.HRoi - Hp) / 100;
                    report.Add("carico orizzontale (Ms): Roi*X = " + x.Roi.ToString() + "*" + k + " = " + Math.Round(x.Roi * k, 3).ToString() + " kNm \n");
                    #region ATTIVI
                    //verifica stabilita orizzontale
                    k = x.carichi[0].Tot_pproprio + x.carichi[0].Tot_permanenente;
                    k = k + x.carichi[0].Tot_variabile * x.carichi[0].psi;
                    // k ends as x.Peso. The wall weight acts at its centroid Gy above the wall
                    // base, so hx is the centroid height above the hinge in metres.
                    k = x.Peso;
                    double hx = (x.Gy + x.z - Hp) / 100;
                    report.Add("Momento ribaltante simico (Mrs):\n");
                    report.Add("peso parete: = " + k.ToString() + "*" + hx.ToString() + " = " + Math.Round(hx*k,3).ToString()+ " kNm \n");
                    // Each load F at arm h adds F to Matt, F*h to Mo and F*h² to M2; sAtt and
                    // sForzeStat take F*h and F*h² in the same way.
                    Mo += k * hx;
                    M2 += k * hx * hx;
                    Matt += k;

                    sPesoZ += k * hx;
                    sForzeDin += k * hx * hx;

                    sAtt += k * hx;
                    sForzeStat += k * hx * hx;


                    // Floor loads act at slab mid-thickness at the wall top, with arm z + h -
                    // t_solaio/2 - Hp. Only the Pai part enters sForzeDin and sPeso.
                    k = x.Pai + x.Pnai;
                    //verifica ribaltamento
                    hx = (x.z + x.h - x.t_solaio / 2 - Hp) / 100;
                    
                    sAtt += k * hx;
                    sForzeStat += k * hx * hx;
                    sForzeDin += x.Pai * hx * hx;

                    report.Add("solai : = " + k.ToString() + "*" + hx.ToString() + " = " + Math.Round(hx * k, 3).ToString() + " kNm \n");

                    Matt += k;
                    Mo += k * hx;
                    M2 += k * hx * hx;
                    sPeso += x.Pai * hx;

                    // The vault load volta_Fv acts at height volta_Hv above the wall base.
                    // volta_Fo, at the same arm, goes only into sPeso1.
                    double Fx = x.volta_Fv;
                    double Hx = (x.z + x.volta_Hv - Hp) / 100;

                    sAtt += Fx * Hx;
                    sForzeStat += Fx * Hx * Hx;
                    sForzeDin += Fx * Hx * Hx;
                    report.Add("volta : = " + Fx.ToString() + "*" + Hx.ToString() + " = " + Math.Round(Hx * Fx, 3).ToString() + " kNm \n");

                    Matt += Fx;
                    Mo += Fx * Hx;
                    M2 += Fx * Hx * Hx;

                    sPeso += Fx * Hx;
                    Fx = x.volta_Fo;
                    Hx = Hx;
                    sPeso1 += Fx * Hx;

                    // The roof load copertura_Fv acts at the wall top, z + h above the base.
                    Fx = x.copertura_Fv;
                    Hx = (x.z + x.h - Hp) / 100;
                    sAtt += Fx * Hx;
                    sForzeStat += Fx * Hx * Hx;
                    sForzeDin += Fx * Hx * Hx;
                    report.Add("copertura : = " + Fx.ToString() + "*" + Hx.ToString() + " = " + Math.Round(Hx * Fx, 3).ToString() + " kNm \n");

                    Matt += Fx;
                    Mo += Fx * Hx;
                    M2 += Fx * Hx * Hx;

                    sPeso += Fx * Hx;
                    Fx = x.copertura_Fo;
                    Hx = Hx;
                    sPeso1 += Fx * Hx;
                    #endregion

                    //momento di ribaltamento 
                    k = (x.h + x.z - x.t_solaio - Hp) / 100;
                    // fi adds to the stabilising moment with an arm reaching the underside of the
                    // slab, z + h - t_solaio above the base.
                    Ms += x.fi * k;

                }

                //stato attuale: aggiunge rigidezza tiranti
                foreach (clTirante t in tiranti)
                {
                    // Add is tested last, so a rod is marked as counted only after it passes the
                    // wall and alignment tests.
                    if ((t.numero_parete_in == x.numero || t.numero_parete_fin == x.numero)
                        && x.z >= p.z && x.filoFin == p.filoFin && x.filoIn == p.filoIn
                        && tirantiContati.Add(t))
                    {
                        // n is the rod height above the hinge in cm. A rod at or below the hinge
                        // gets t.Ms = 0 and is reported as not active.
                        n = x.z + t.Pos[1] - Hp;
                        if (n > 0)
                        {
                            // The moment is stored on the rod object as vFmax times the arm in
                            // metres.
                            t.Ms = t.vFmax * (n) / 100;
                           Ms += t.Ms;
                            SS = "tirante "+t.numero.ToString() +" : Ms ";
                           SS= SS + Math.Round(t.Ms,2).ToString() + " kNm (";
                           SS = SS+ t.Fmax.ToString() + " * " + Math.Round(n, 2).ToString() + "/100)";
                           report.Add(SS);
                           report.Add("___________________________________________ \n\n");
                        }
                        else
                        {
                            t.Ms = 0;
                            SS = "tirante " + t.numero.ToString() + " : non attivo"; 
                            report.Add(" \n\n"+SS);
                        }
                    }
                }

            }

            verifica.alfa0 = 0;
            // alfa0 is the load multiplier, the stabilising moment over sAtt. With Mstat 0, Ms=50
            // kNm and sAtt=200 kNm, it is 0.25. It stays 0 when sAtt is 0.
            if (sAtt != 0)
                verifica.alfa0 = (Ms - Mstat) / sAtt;
            // When any of these sums is zero, Mstar and gm become 0, and a0star, zr and the agd
            // fields are not recomputed here.
            if (M2 == 0 || sForzeStat == 0 || sForzeDin == 0)
            {
                verifica.Mstar = 0;
                verifica.gm = 0;
            }
            else
            {
                verifica.Mstar = (sPeso * sPeso + sPesoZ * sPesoZ) / (g * sForzeDin);
                // The participating mass kept is Mo²/(g·M2); for example, Mo=100, M2=60 and g=9.81
                // give about 17.
                verifica.Mstar = Mo * Mo / (g * M2);

                verifica.gm = verifica.gm / sForzeStat;
                verifica.gm = Mo / M2;
                // a0star scales alfa0 by the reference wall's SRvi and divides by Mstar*g. zr, the
                // height of the load resultant sAtt/Matt, is set only when Matt is positive.
                verifica.a0star = verifica.alfa0 * p.SRvi / (verifica.Mstar * g);
                if (Matt > 0)
                    verifica.zr = sAtt / Matt;


                // A zero q is replaced by 2 on the shared Progetto, so the change remains after
                // this call.
                if (frmMain.Progetto.q == 0)
                    frmMain.Progetto.q = 2;

                // When Ss[6] is positive it takes precedence over Ss[2]; Ss[5] does the same over
                // Ss[1] for SLD.
                k=frmMain.Progetto.Ss[2];
                if (frmMain.Progetto.Ss[6] > 0)
                    k = frmMain.Progetto.Ss[6];

                verifica.agd_SLV = g*frmMain.Progetto.AgSLV * k * frmMain.Progetto.St * (1 + 1.5 * verifica.zr / frmMain.Progetto.H) / frmMain.Progetto.q;
               
                k=frmMain.Progetto.Ss[1];
               if (frmMain.Progetto.Ss[5] > 0)
                    k = frmMain.Progetto.Ss[5];
                verifica.agd_SLD = g* frmMain.Progetto.AgSLD * k* frmMain.Progetto.St *(1 + 1.5 * verifica.zr / frmMain.Progetto.H) / frmMain.Progetto.q;

                // The demand values kept for SLD and SLV come from column 0 of rows 1 and 2 of
                // MatrSpettri.
                verifica.agd_SLD = MatrSpettri[1, 0];
                verifica.agd_SLV = MatrSpettri[2, 0];

                if ( Hp > 0)
                {
                    int nPiani = piani.Count;

                    M1 = 3 * nPiani / (2 * nPiani + 1);
                    M2 = Hp / frmMain.Progetto.H;
                    k = frmMain.Progetto.T1;
                    if (k == -1)
                    {
                        k = frmMain.Progetto.H * 0.10;
                    }
                }
            }

            if(frmMain.Progetto.SLV_ver_opt_q>0 && Progetto.Norma==1)
                verifica.agd_SLV = verifica.agd_SLD*frmMain.Progetto.SLV_ver_opt_q;

            // The list is cleared so it holds only this run's lines. Each alfa ratio is capacity
            // a0star over demand, so a0star 0.15 and agd_SLV 0.30 give 0.5.
            verifica.commenti.Clear();
            verifica.commenti.Add("verifica n. " + verifica.numero.ToString());
            verifica.commenti.Add("meccanismo: " + verifica.meccanismo);
            verifica.commenti.Add("alfa0: " + Math.Round(verifica.alfa0, 4).ToString()+" (moltipl. attivazione meccanismo)");
            verifica.commenti.Add("a0*: " + Math.Round(verifica.a0star, 4).ToString() + " (accel. attivazione meccanismo)");
            verifica.commenti.Add("M*: " + Math.Round(verifica.Mstar,1).ToString() + " kN/g (massa partecipante)");
            verifica.commenti.Add("agd SLD: " + Math.Round(verifica.agd_SLD, 4).ToString() + " (accelerazione di domanda SLD)");
            verifica.commenti.Add("agd SLV: " + Math.Round(verifica.agd_SLV, 4).ToString() + " (accelerazione di domanda SLV)");
            verifica.commenti.Add("alfa SLD: " + Math.Round(verifica.a0star / verifica.agd_SLD, 2).ToString() + " (rapp. accel. capacità/domanda SLD)");
            verifica.commenti.Add("alfa SLV: " + Math.Round(verifica.a0star / verifica.agd_SLV, 2).ToString() + " (rapp. accel. capacità/domanda SLV)");
            return ;
        }

    }
}
