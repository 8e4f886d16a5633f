/*
 * Runs the out-of-plane vertical bending check for a set of stacked walls under the 2008 rules,
 * and hands projects with Norma 1 to verifica_flessione_verticale instead. The walls of the
 * mechanism are split at the intermediate hinge height Hpci into a lower and an upper group, and
 * three hinge points are placed. The loads and ties of every wall are then summed into moments
 * about those hinges. From these sums it derives the collapse multiplier alfa0, the participating
 * mass M*, a0* and the demand accelerations, then calls verifica_calcola_Agd_csic. Finally it
 * stores the results, updates the forces of the ties involved and rebuilds this check's entry in
 * the shared reports list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Management;
using XtremePropertyGrid;


namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Results are left on verifica (Centri, alfa0, Mstar, gm, a0star, agd_SLD, agd_SLV) and
        /// trace rows are appended to verifica.report.datiVerifica. The method also changes shared
        /// tie objects and the reports list, and it may set Progetto.q.
        /// </summary>
        public void verifica_flessione_verticale_2008(clVerifica verifica) 
        {
            
            Double X0, ltot, dmm, scala, b;
            double[] C0, C1, C2;
            double sPai = 0, sPnai = 0; double sPaixL=0; double sPiixL2;
            double sPaixH=0, sPnaixH=0, sPiixH2=0;

            double sFt = 0;
            double eccN = 0;
            double P1 = 0, P2 = 0, Nt2 = 0, Nt = 0;
            double Pp1 = 0, Pa = 0, Pna = 0, eccPa = 0;
            string Datavp;
            string Dataval;

            // Under Norma 1 the older routine does the whole check, and nothing below runs.
            if (Progetto.Norma == 1) 
            {
                verifica_flessione_verticale(verifica);    
                return;
            }
            // At least two walls are needed to form the two-part mechanism. With fewer, the method
            // returns silently and leaves verifica unchanged.
            if(verifica.paretiN.Length < 2)return;
            X0 = 0;
            scala = 1;

            C0 = new double[2];
            C1 = new double[2];
            C2 = new double[2];
            
            double H1 = 0;
            double Pl1 = 0;
            double eccNt2 = 0;
            sFt = 0;
            sPai = 0;
            sPnai = 0;
            sPaixL = 0;
            sPaixH = 0;
            sPnaixH = 0;
            sPiixL2 = 0;
            sPiixH2 = 0;

            Datavp = "";

            sFt = 0;
            sPai = 0;
            sPnai = 0;
            sPaixL = 0;
            sPiixL2 = 0;

            Dataval = "";
           
            List<clParete> pareti_inf = new List<clParete>();
            List<clParete> pareti_sup = new List<clParete>();
            List<clTirante> tiranti_parete = new List<clTirante>();
            List<clTirante> tiranti_meccanismo = new List<clTirante>();
            clParete parete1 = new clParete();

            double deltaHpi = verifica.Hpci;

            // Each number in paretiN must exist in pareti. Walls whose base z lies below Hpci go
            // to the lower group, and the rest, including z exactly equal to Hpci, go to the upper
            // group.
            for (int i = 0; i < verifica.paretiN.Length; i++)
            {

                parete1 = pareti.Find(delegate(clParete p) { return p.numero == verifica.paretiN[i]; });
                // A missing wall stops the check after a message, before any state has been
                // changed.
                if (parete1 == null)
                {
                    MessageBox.Show("attenzione! errore nel numero di pareti partecipanti al meccanismo!\n contattare il servizio di assistenza assistenza@supporto.example");
                    return;
                }
                
                if (parete1.z < deltaHpi)
                {
                    pareti_inf.Add(parete1);
                }
                else
                {
                    pareti_sup.Add(parete1);
                }
            }

            // The first and last items of each list are taken below as the end walls, so the order
            // these calls leave in the lists decides which walls define the hinges.
            calcola_riordina_pareti_H(pareti_inf);
            calcola_riordina_pareti_H(pareti_sup);
           
            // Both groups are required. For example, if every wall lies below Hpci, the upper list
            // is empty and the check stops with a message.
            if ((pareti_sup.Count == 0 || pareti_inf.Count == 0)) 
            {
                Dataval = "Impossibile eseguire la verifica \n il numero di pareti inf. o sup. non è corretto";
                MessageBox.Show(Dataval);
                return ;
            }

            clParete parete_inf1, parete_inf2, parete_sup1, parete_sup2;

            // parete_inf2 and parete_sup1 are the walls that meet at the intermediate hinge.
            // parete_inf1 gives the base hinge and parete_sup2 gives the top hinge.
            parete_inf2 = pareti_inf[pareti_inf.Count - 1];
            parete_sup1 = pareti_sup[0];
            parete_sup2 = pareti_sup[pareti_sup.Count - 1];
            parete_inf1 = pareti_inf[0];
            
            if (parete_sup1 == null || parete_inf2 == null)return;
            //inf destra -> sin
            C2[0] = parete_sup2.eccXciSup + parete_sup1.dyf; // max x del tavolato
            C2[1] = parete_sup2.z + parete_sup2.h;

            //sup destra -> sinistra
            C1[0] = parete_inf1.eccXci + parete_inf1.dyf;
            // C1 is the base hinge, at the base height z of the first lower wall.
            C1[1] = parete_inf1.z;

            double ec, ec1;
            double X1;

            //----------------------------------------------
            // esplora allineata su intradossi
            // tavolato inf e sup verso monte
            // inviluppo linea d'asse superiore  ed inferiore
            //------------------------------------------------
            //punto inferiore contro parete inf
           
           
            ec = -parete_inf2.eccXciSup + parete_inf2.dyi;
            ec1 = -parete_sup1.eccXci + parete_sup1.dyi;
            // C0 sits at height Hpci, and its x is the larger of the two inward offsets of the
            // walls meeting there. For example, ec = 3 and ec1 = 5 give X0 = 5.
            X0 = Math.Max(ec, ec1);

            C0[0] = X0;
            C0[1] = deltaHpi;
            // Pci replaces the offset-based x values. A value of 1 puts each hinge at half the
            // thickness s, and a value in [0,1) puts it at s·(Pci − 0.5): s = 40 and Pci = 0.25
            // give −10 before dyi is added. C0 uses the opposite sign, and any other Pci keeps the
            // values above.
            if (Progetto.Pci == 1)
            {
                //cerniera plastica al centro del diedro
                C1[0] = parete_inf1.s / 2 + parete_inf1.dyi;
                C2[0] = parete_sup2.s / 2 + parete_sup2.dyi;
                C0[0] = Math.Max((-parete_sup1.s / 2 + parete_sup1.dyi), (-parete_inf2.s / 2 + parete_inf2.dyi));
            }
            else if (Progetto.Pci >= 0 && Progetto.Pci < 1)
            {
                //cerniera plastica a distanza variabile PCI su s
                C1[0] = parete_inf1.s * (Progetto.Pci - 0.5)+ parete_inf1.dyi;
                C2[0] = parete_sup2.s * (Progetto.Pci - 0.5) + parete_sup2.dyi;
                C0[0] = Math.Max((-parete_sup1.s * (Progetto.Pci - 0.5) + parete_sup1.dyi), (-parete_inf2.s * (Progetto.Pci - 0.5) + parete_inf2.dyi));
            }

                // Centri is replaced rather than appended to, and it always holds C0, C1, C2 in
                // that order.
                verifica.Centri = new List<double[]>();
            verifica.Centri.Add(C0);
            verifica.Centri.Add(C1);
            verifica.Centri.Add(C2);

            clParete pinf;
            //************* Calcoli pareti inferiori

            foreach (clParete pint in pareti_inf) // pareti inferiori
            {
                pinf = pint;
                
                // X1 is the base hinge's horizontal position in this wall's own frame, found by
                // removing the wall offset dyi.
                X1 = C1[0] - pinf.dyi;
                Datavp = "parete inferiore n." + pinf.numero + "|X1=" + X1;
                
                verifica.report.datiVerifica.Add(Datavp);
                foreach (clCarico pc in pinf.carichi)
                {
                    P1 = pc.Pai;
                    Pl1 = pc.Pnai;
                    H1 = pc.Hc;
                    eccN = pc.eccV;
                    // For each load, the horizontal arm about the hinge is X1 − eccV. The vertical
                    // arm is the load height above C1, that is Hc + z − C1[1]; for example, Hc =
                    // 100, z = 280 and C1[1] = 0 give 380.
                    X0 = X1 - eccN;
                    Nt = pc.Fh;
                    H1 = pc.Hc + pinf.z - C1[1];
                    ltot = H1;
                    dmm = X0;

                    // The sums collect Pai and Pnai, their moments on the vertical arm, the Fh
                    // moments in sFt, the Pai moment on the horizontal arm, and the first and
                    // second moments of total weight. These are the only inputs to alfa0, M* and
                    // gm below.
                    sPai = sPai + P1;
                    sPnai = sPnai + Pl1;
                    sPaixH = sPaixH + P1 * ltot;
                    sPnaixH = sPnaixH + Pl1 * ltot;
                    sFt = sFt + Nt * ltot;
                    sPaixL = sPaixL + P1 * dmm;
                    sPiixL2 = sPiixL2 + (Pl1 + P1) * ltot * ltot;
                    sPiixH2 = sPiixH2 + (Pl1 + P1) * ltot;
                    // Pp1 adds up every weight and plaster load for the report. The 'solai' values
                    // are overwritten each time, so the report shows the last such load of the
                    // last lower wall.
                    if (pc.nome == "peso" || pc.nome == "intonaco") Pp1 += P1;
                    if (pc.nome == "solai") { Pa = P1; Pna = Pl1; eccPa = eccN; }

                    Datavp = pc.descrizione + "|Pai=" + System.Math.Round(pc.Pai, 0).ToString() + "|Pnai=" + Math.Round(pc.Pnai, 0).ToString() + "|Hc=" + Math.Round(pc.Hc, 0).ToString() + "|eccV=" + Math.Round(pc.eccV, 2).ToString() + "|Fh=" + Math.Round(pc.Fh, 0).ToString();
                    Datavp = Datavp + "|dx=" + Math.Round(ltot, 2).ToString() + "|Spai=" + Math.Round(sPai, 0).ToString() + "|Spai/scala=" + Math.Round(sPnai / scala, 2).ToString() + "|SPaidx / scala=" + Math.Round(sPaixH / scala, 0).ToString() + "|SPnaidx=" + Math.Round(sPnaixH, 0).ToString() + "|SPaidy / scala=" + Math.Round(sPaixL / scala, 2).ToString() + "|SFhdh / scala=" + Math.Round(sFt / scala, 0).ToString() + "|eccXci=" + Math.Round(X0, 2).ToString() + "|SPidx2 / (scala * scala)=" + Math.Round(sPiixL2 / (scala * scala), 0).ToString() + "|scala=" + scala.ToString();
                    verifica.report.datiVerifica.Add(Datavp);
                }
                
                

                    // Ties are matched on either end number, so a tie joining two walls of the
                    // mechanism is found once for each wall and enters tiranti_meccanismo and sFt
                    // each time.
                    tiranti_parete = tiranti.FindAll(delegate(clTirante p) { return (Math.Min(p.partenza, p.corda) == pinf.numero) || (Math.Max(p.partenza, p.corda) == pinf.numero); });
                    tiranti_meccanismo.AddRange(tiranti_parete);
                    // tiranti
                    foreach (clTirante trif in tiranti_parete) //tiranti
                    {
                        H1 = trif.Hc - C1[1];
                        ltot = H1;
                        // A tie acts as a restoring force. Its capacity Fmax times the number of
                        // ties is taken as negative, so its moment about C1 lowers sFt and so
                        // raises alfa0.
                        Nt = -trif.Fmax * trif.num_tiranti;
                        sFt = sFt + Nt * ltot;
                        Datavp = "tirante n. " + trif.numero + "|";
                        Datavp = Datavp + "Fmax=" + trif.Fmax + "|";
                        Datavp = Datavp + "n tir=" + trif.num_tiranti + "|";
                        Datavp = Datavp + "Fh=" + Nt + "|";
                        Datavp = Datavp + "Hcc=" + H1 + "|";
                        verifica.report.datiVerifica.Add(Datavp);
                    
                }
            }

            //************* Calcoli Superiori ****************
            
            List<clParete>.Enumerator pinf1 = pareti_sup.GetEnumerator();
                    while (pinf1.MoveNext())
                    {
                        pinf = pinf1.Current;
                        // Upper walls take their positions from the top hinge C2 instead of C1.
                        X1 = C2[0] - pinf.dyi;
                        Datavp = "parete superiore n." + pinf.numero + "|X1=" + X1;
                        verifica.report.datiVerifica.Add(Datavp);
                        foreach (clCarico pc in pinf.carichi)
                        {
                            P1 = pc.Pai;
                            Pl1 = pc.Pnai;
                            H1 = pc.Hc;
                            eccN = pc.eccV;
                            X0 = X1 - eccN;
                            Nt = pc.Fh;
                            // The vertical arm is measured down from the top hinge, C2[1] − z −
                            // Hc. For example, 580 − 300 − 100 gives 180.
                            H1 = C2[1] - pinf.z - pc.Hc;
                            ltot = H1;
                            dmm = X0;
                            sPai = sPai + P1;
                            sPnai = sPnai + Pl1;
                            sPaixH = sPaixH + P1 * ltot;
                            sPnaixH = sPnaixH + Pl1 * ltot;
                            sFt = sFt + Nt * ltot;
                            sPaixL = sPaixL + P1 * dmm;
                            sPiixL2 = sPiixL2 + (Pl1 + P1) * ltot * ltot;
                            sPiixH2 = sPiixH2 + (Pl1 + P1) * ltot;
                            // Loads other than weight and plaster with nonzero Pai update a
                            // running weighted eccentricity. For example, Pai 10 at 5 gives 5 with
                            // Nt2 = 10; adding Pai 30 at 1 gives (50 + 30)/40 = 2 with Nt2 = 40.
                            if (pc.nome == "peso" || pc.nome == "intonaco") P2 += P1;
                            else if (P1 != 0) { eccNt2 = (eccNt2 * Nt2 + eccN * P1) / (Nt2 + P1); Nt2 += P1; }

                            Datavp = pc.descrizione + "|Pai=" + System.Math.Round(pc.Pai, 0).ToString() + "|Pnai=" + Math.Round(pc.Pnai, 0).ToString() + "|Hc=" + Math.Round(pc.Hc, 0).ToString() + "|eccV=" + Math.Round(pc.eccV, 2).ToString() + "|Fh=" + Math.Round(pc.Fh, 0).ToString();
                            Datavp = Datavp + "|dx=" + Math.Round(ltot, 2).ToString() + "|Spai=" + Math.Round(sPai, 0).ToString() + "|Spai/scala=" + Math.Round(sPnai / scala, 2).ToString() + "|SPaidx / scala=" + Math.Round(sPaixH / scala, 0).ToString() + "|SPnaidx=" + Math.Round(sPnaixH, 0).ToString() + "|SPaidy / scala=" + Math.Round(sPaixL / scala, 2).ToString() + "|SFhdh / scala=" + Math.Round(sFt / scala, 0).ToString() + "|eccXci=" + Math.Round(X0, 2).ToString() + "|SPidx2 / (scala * scala)=" + Math.Round(sPiixL2 / (scala * scala), 0).ToString() + "|scala=" + scala.ToString();
                            verifica.report.datiVerifica.Add(Datavp);
                        }

                        // Ties are collected only for upper walls whose base z differs from that
                        // of the last upper wall. Their arms are measured down from C2.
                        if (pinf.z != parete_sup2.z)
                        {
                            tiranti_parete = tiranti.FindAll(delegate(clTirante p) { return (Math.Min(p.partenza, p.corda) == pinf.numero) || (Math.Max(p.partenza, p.corda) == pinf.numero); });
                            tiranti_meccanismo.AddRange(tiranti_parete);
                            // tiranti
                            foreach (clTirante trif in tiranti_parete) //tiranti
                            {
                                H1 = C2[1] - trif.Hc;
                                ltot = H1;
                                Nt = -trif.Fmax * trif.num_tiranti;
                                sFt = sFt + Nt * ltot;
                                Datavp = "tirante n. " + trif.numero + "|";
                                Datavp = Datavp + "Fmax=" + trif.Fmax + "|";
                                Datavp = Datavp + "n tir=" + trif.num_tiranti + "|";
                                Datavp = Datavp + "Fh=" + Nt + "|";
                                Datavp = Datavp + "Hcc=" + H1 + "|";
                                verifica.report.datiVerifica.Add(Datavp);
                            }
                            
                        }


                    }

                   // strutture irrigidite con tiranti  mm kg
                   double mm, mg;
                   
                   // mm and mg are both 1, so the scaling below leaves the sums unchanged. sPiixL2
                   // carries mm twice because it is quadratic in the arm.
                   mm = 1; // 1
                   mg = 1; // 1
                   
                   sPnaixH = sPnaixH * mm * mg;
                   sPaixH = sPaixH * mm * mg;
                   sPaixL = sPaixL * mm * mg;
                   sFt = sFt * mg * mm;
                   sPiixL2 = sPiixL2 * mg * mm * mm;

                   //parete limitata **************
                   verifica.alfa0 = 0;
                   // alfa0 = (sPaixL − sFt) / (sPnaixH + sPaixH). For example, (500 − 100)/2000 =
                   // 0.2. It stays 0 when the denominator is zero or the numerator is negative.
                   if (sPnaixH + sPaixH != 0)
                       verifica.alfa0 = (sPaixL - sFt) / (sPnaixH + sPaixH);
                   if ((sPaixL - sFt) < 0)
                       verifica.alfa0 = 0;

                   // With a zero second moment, M* and gm stay 0 and neither a0star nor the demand
                   // accelerations are computed, which avoids a division by zero.
                   if (sPiixL2 == 0)
                   {
                       verifica.Mstar = 0;
                       verifica.gm = 0;
                   }
                   else
                   {
                       if (sPiixL2 != 0)
                       {
                           // M* = (ΣPai·arm + ΣPnai·arm)² / (g · Σ(Pai+Pnai)·arm²).
                           verifica.Mstar = (Math.Pow(sPaixH + sPnaixH, 2)) / (g * sPiixL2);
                       }

                       // gm is the ratio of the first weight moment to the second.
                       verifica.gm = sPiixH2 / sPiixL2;
                       // a0star scales alfa0 by the total weight over M*, divided by Progetto.FC.
                       verifica.a0star = verifica.alfa0 * (sPai + sPnai) / (verifica.Mstar * Progetto.FC);

                       // A zero q is replaced by 2 in the shared project settings, so later checks
                       // also see 2.
                       if (Progetto.q == 0)
                       {
                           Progetto.q = 2;
                       }
                       
                       b = Progetto.Ss[2];
                       if (Progetto.Ss[6] > 0) b = Progetto.Ss[6]; //p 39
                       // The height factor 1 + 1.5·Hpci/H raises the demand; for example, Hpci = 3
                       // and H = 9 give 1.5. Ss[6] replaces Ss[2] when positive, and likewise
                       // Ss[5] replaces Ss[1] for SLD.
                       verifica.agd_SLV = g * Progetto.AgSLV * b * Progetto.St * (1 + 1.5 * deltaHpi / Progetto.H) / Progetto.q;
                       

                       b = Progetto.Ss[1];
                       if (Progetto.Ss[5] > 0) b = Progetto.Ss[5]; //p 38

                       verifica.agd_SLD = g * Progetto.AgSLD * b * Progetto.St * (1 + 1.5 * deltaHpi / Progetto.H);
                       // The stored agd_SLD and agd_SLV finally come from column 0 of rows 1 and 2
                       // of MatrSpettri.
                       verifica.agd_SLD = MatrSpettri[1, 0];
                       verifica.agd_SLV = MatrSpettri[2, 0];
                       if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma == 1)
                       {
                           verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
                       }
                   }

                   Datavp = "DATI VERIFICA \n|";
                   Datavp = Datavp + "gm=" + verifica.gm + "|";
                   Datavp = Datavp + "M*=" + verifica.Mstar + "|";
                   Datavp = Datavp + "C0={" + C0[0] + "," + C0[1] + "}|";
                   Datavp = Datavp + "C1={" + C1[0] + "," + C1[1] + "}|";
                   Datavp = Datavp + "C2={" + C2[0] + "," + C2[1] + "}|";

                   // This call runs before the tie loop, which reads verifica.Csic.
                   verifica_calcola_Agd_csic(verifica, deltaHpi);
                   Salva_dati_verifica(verifica);

                   //aggiorna vincolo tiranti
                   foreach (clTirante trp1 in tiranti_meccanismo)
                   {
                       // A zero Ftot_slv is first set to vFmax / Csic[2], capped at 99999, and a
                       // nonzero value is only ever raised. For example, vFmax = 50 and Csic[2] =
                       // 0.5 give 100.
                       if (trp1.Ftot_slv == 0) {
                           trp1.Ftot_slv = Math.Min(99999, trp1.vFmax / verifica.Csic[2]);
                       }
                       trp1.Ftot_slv = Math.Max(trp1.Ftot_slv, trp1.vFmax / verifica.Csic[2]);
                   }

                   //DISATTIVA FORZA NEI TIRANTI CASO fuori sicurezza(resistenza SLV) - 03/06/2016
                   if (Progetto.settings.Verifica_SLD == 1 && verifica.Csic[1] < 1
                       || verifica.Csic[2] < 1)
                   {
                       foreach (clTirante trp1 in tiranti_meccanismo)
                       {   
                           trp1.statusVerifica = 0;
                       }
                   }

                   Dataval = "";

                    
                    // An existing report with this number is taken out and its input cleared, then
                    // added back at the end, so the list keeps one entry for each check.
                    clReport rep = reports.Find(delegate(clReport p) {return p.numero == verifica.numero;} );
                    if (rep != null) { reports.Remove(rep); rep.datiInput.Clear(); }
                    else rep = new clReport ();

                    rep.numero = verifica.numero;
                    rep.tipo = "verifica";
                    rep.titolo = "Verifica n." + rep.numero + ": flesisone verticale";
               
                rep.datiInput.Add("DATI DI INPUT");
                Dataval = "";
                // Wall numbers are joined with dashes; for example, {3, 5, 7} gives "3-5-7".
                for (int i = 0; i < verifica.paretiN.GetLength(0); i++)
                {
                    Dataval = Dataval + verifica.paretiN[i];
                    if (i < verifica.paretiN.GetLength(0) - 1)
                    Dataval = Dataval + "-" ;
                }

                Dataval = "n. pareti nel meccanismo: " + Dataval;
                rep.datiInput.Add(Dataval);

                    Dataval = "PARETE INFERIORE";
                    rep.datiInput.Add(Dataval);
                    // The input section describes the two walls that meet at the intermediate
                    // hinge.
                    Dataval = "numero :" + parete_inf2.numero; 
                    rep.datiInput.Add(Dataval);
                    Dataval = "h :" + parete_inf2.h;
                    rep.datiInput.Add(Dataval);
                    Dataval = "z :" + parete_inf2.z;
                    rep.datiInput.Add(Dataval);
                    Dataval = "s :" + parete_inf2.s;
                    rep.datiInput.Add(Dataval);
                    Dataval = " ";
                    
                    Dataval = "PARETE SUPERIORE";
                    rep.datiInput.Add(Dataval);
                    Dataval = "numero :" + parete_sup1.numero;
                    rep.datiInput.Add(Dataval);
                    Dataval = "h :" + parete_sup1.h;
                    rep.datiInput.Add(Dataval);
                    Dataval = "z :" + parete_sup1.z;
                    rep.datiInput.Add(Dataval);
                    Dataval = "s :" + parete_sup1.s;
                    rep.datiInput.Add(Dataval);
                    Dataval = " ";
                    rep.datiInput.Add(Dataval);
                    
                    Dataval = "CARICHI";
                    rep.datiInput.Add(Dataval);
                    Dataval = "peso P1: " + Pp1 + " KN (peso parete + intonaco)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "eccP1 : " + parete_inf2.ecc_solaio + " cm (eccentricità peso)"; 
                    rep.datiInput.Add(Dataval);
                    Dataval = "Pa : " + Pa + " KN (peso solaio direttamente poggiato sulla parete)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "eccPa : " + eccPa + " cm (eccentricità carico solaio)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "Pna : " + Pna + " KN (peso solaio non direttamente poggiato sulla parete)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "eccPna : " + eccPa + " cm (eccentricità carico solaio)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "peso P2: " + P2 + " KN (peso parete + intonaco)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "eccP2 : " + parete_sup1.ecc_solaio + " cm (eccentricità peso)"; 
                    rep.datiInput.Add(Dataval);
                    Dataval = "carico N2t: " + Nt2 + " KN (scarichi sulla parete superiore)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "eccNt2 : " + eccNt2 + " cm (eccentricità Nt2)";
                    rep.datiInput.Add(Dataval);
                    Dataval = "\n VERIFICA";
                    rep.datiInput.Add(Dataval);
                    reports.Add(rep);
                    
                    // When Auth is 1, the results are saved again after the report has been
                    // rebuilt.
                    if (Auth == 1)
                    { 
                        Salva_dati_verifica(verifica);
                    }
            
        }
    }
}
