/*
 * Runs a seismic check of a building aggregate, floor by floor and for each analysis angle, and
 * stores the results on the project, the floors, the piers (maschi) and an XML summary. Wall loads
 * give each floor's seismic mass and its Psi share. Regenerated piers, projected on each angle,
 * give a floor force–displacement curve, and an equivalent bilinear system (Kstar, dustar, dystar,
 * Fystar) is fitted to that curve. The floor flexibilities then give a normalised shape Fi, a
 * participation value gamma1, a period Tus and a spectral displacement, which is split into floor
 * drifts and compared with floor and pier ultimate displacements. The steps share the form's lists
 * piani, pareti, maschi and solai and ProgettoAggregati.ParametriCalcolo, and must run in this
 * order because each stage reads fields the previous one wrote.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;


namespace elraTro
{
	public partial class frmMain
	{
      

        /// <summary>
        /// Rebuilds every result on each call: the verification lists, the pier list, the curves
        /// and the images in the imgCurve folder are recreated, so repeated runs do not pile up. It
        /// ends by switching the form to the floor-results view.
        /// </summary>
        private void calcola_aggregato()
        {
            // Without floors or walls nothing is computed, and the verification lists and the
            // display are left as they were.
            if (piani.Count == 0 || pareti.Count == 0) { return; }

            int i, j, k;
            int ndir = 1;
            int num_dir = 2; //di default vengono analizzate 2 direzioni ortogonali (quindi 0, 90)
            int num_colonne = 0;

            double t;

            double F_soglia;
            double dustar, Rt;
            double somma_mh = 0;

            bool calcolo_angoli_da_pareti = false; //calcolo per una direzione pari a quella di ogni parete

            // q is forced to 1 on both the project and the calculation parameters before the
            // seismic parameters are copied across, so the spectrum built below uses q = 1.
            Progetto.q = 1;
            ProgettoAggregati.ParametriCalcolo.q = 1;

            // T1_npiani gets the floor count minus one, in line with the later index loops over
            // piani that start at index 1.
            ProgettoAggregati.ParametriCalcolo.T1_npiani = piani.Count - 1;
            // Must run before calcola_punti_spettro, which reads the parameters filled here. Those
            // spectrum points are what Sde and Sed query at the end.
            calcola_paramsismici_progetto_to_paramcalcolo(ref ProgettoAggregati.ParametriCalcolo);



            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            t = 0;

            #region intestazione DATI_CALCOLO_AGGREGATO
            // The result XML is assembled in a scratch document: VERIFICHE gets one VERIFICA node
            // per angle and DATI_PIANI one piano node per floor with area data. The root is cloned
            // into ProgettoAggregati.xData after all steps finish.
            XmlDocument xDoc_Tmp = new XmlDocument();
            XmlNode xData = xDoc_Tmp.CreateElement("DATI_CALCOLO_AGGREGATO");
            xDoc_Tmp.AppendChild(xData);


            XmlNode xNode_Ver = xDoc_Tmp.CreateElement("VERIFICHE");
            xData.AppendChild(xNode_Ver);

            XmlNode xNode_Piani = xDoc_Tmp.CreateElement("DATI_PIANI");
            xData.AppendChild(xNode_Piani);


            XmlNode xNode = null;
            XmlNode xNode_new = null;

            // The index order matches Stati_limite_attiva and clVerifica_Aggregati.SL, so index 2
            // is SLV and index 3 is SLC throughout the method.
            string[] nomi_SL = new string[] { "SLO", "SLD", "SLV", "SLC" };

            ProgettoAggregati.ParametriCalcolo.spettro.calcola_punti_spettro(ref ProgettoAggregati.ParametriCalcolo);
            // Called before any wall loop, so every later pass walks pareti in the order this call
            // leaves it.
            riordina_pareti_num(pareti);

            // num_maschi_tot is zeroed here and refilled only after the piers are regenerated. The
            // piano nodes created here are the ones later found by SelectSingleNode on their
            // numero attribute.
            foreach (clPiano piano in piani)
            {
                i = 0;

                piano.num_pareti_tot = 0;
                piano.num_maschi_tot = 0;


                foreach (clParete parete in pareti)
                {
                    if (parete.piano == piano.numero)
                    {
                        piano.num_pareti_tot++;
                    }
                }


                xNode_new = xDoc_Tmp.CreateElement("piano");
                ((XmlElement)xNode_new).SetAttribute("numero", piano.numero.ToString());
                xNode_Piani.AppendChild(xNode_new);
            }
            #endregion

            clVerifica_Aggregati ver = new clVerifica_Aggregati();

            int n_angoli = 0;



            #region NUM_DIREZIONI
            double angle_base = 0;
            double[] angles = new double[1];

            if (calcolo_angoli_da_pareti == true)
            {
                ProgettoAggregati.ParametriCalcolo.sisma_angolo_passo = 180;//base per calcolo a 0° e 90°
            }

            // Angles are generated only for a step strictly between 0 and 360; otherwise the
            // existing sisma_angoli array is kept. Example: sisma_angolo_0 = 0 with step 90 gives
            // 0, 90, 180, 270, because reaching 360 stops the loop; step 120 starting from 30
            // gives 30, 150, 270.
            if (ProgettoAggregati.ParametriCalcolo.sisma_angolo_passo > 0 && ProgettoAggregati.ParametriCalcolo.sisma_angolo_passo < 360)
            {
                angle_base = ProgettoAggregati.ParametriCalcolo.sisma_angolo_0;

                List<double> angle_new = new List<double>();

                angle_new.Add(angle_base);
                // A step below 5 keeps only the starting angle, which also stops the while loop
                // from building a very long list.
                if (ProgettoAggregati.ParametriCalcolo.sisma_angolo_passo >= 5)
                {
                    while (true)
                    {
                        angle_base += ProgettoAggregati.ParametriCalcolo.sisma_angolo_passo;

                        if (angle_base >= 360)
                        {
                            break;
                        }

                        angle_new.Add(angle_base);
                    }
                }

                n_angoli = angle_new.Count;
                angles = new double[n_angoli];


                for (int g = 0; g < n_angoli; g++)
                {
                    angles[g] = angle_new[g];
                }

                // Replaces the configured angle list, which every later direction loop and
                // description reads.
                ProgettoAggregati.ParametriCalcolo.sisma_angoli = angles;
            }
            #endregion

            #region NUM_ANGOLI
            // num_dir comes from the final angle array, whether it was generated above or left as
            // found in the parameters.
            num_dir = ProgettoAggregati.ParametriCalcolo.sisma_angoli.Length;
            string[] angles_tmp = new string[num_dir];

            for (i = 0; i < num_dir; i++)
            {
                angles_tmp[i] = ProgettoAggregati.ParametriCalcolo.sisma_angoli[i].ToString();
            }
            #endregion

            ProgettoAggregati.Verifiche = new List<clVerifica_Aggregati>();

        
            int n_SL = 1;
            int n_variabili = 1;
            ndir = n_SL * (num_dir + n_variabili);
      

            #region NUM_INVILUPPO
            // When neither SLV nor SLC is active, SLV is switched on in the parameters so that at
            // least one limit state gets verification entries. The change stays in
            // ParametriCalcolo after the run.
            if (ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[2] == 0 && ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[3] == 0)
            {
                ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[2] = 1;
            }

            // Layout of the global list: for each active limit state, an envelope entry with
            // numero 0, then one entry per angle whose numero is its own list index. Example with
            // SLV and SLC active and angles 0 and 90: env SLV, SLV 0°, SLV 90°, env SLC, SLC 0°,
            // SLC 90°, with numeri 0,1,2,0,4,5. The verification loop uses numero 0 to skip
            // envelopes.
            for (i = 0; i < 4; i++)
            {
                if (ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[i] != 0)
                {
                    ver = new clVerifica_Aggregati();
                    ver.numero = 0;
                    ver.SL = i;
                    ver.direzione = 0;
					ver.descrizione = "inviluppo";
					ver.attiva = 0;
                    // Only SLC entries, their envelope included, are marked attiva.
                    if (i == 3) ver.attiva = 1;

                    ver.csic_min = -1;
                    ver.csic_max = -1;
                    ver.descrizione = "inviluppo " + nomi_SL[i]; 

                    ProgettoAggregati.Verifiche.Add(ver);
                    for (int j1 = 0; j1 < num_dir; j1++)
                    {
                        ver = new clVerifica_Aggregati();

                        ver.numero = ProgettoAggregati.Verifiche.Count;
                        ver.SL = i;
                        ver.direzione = j1;
                        ver.attiva = 0;
                        if (i == 3) ver.attiva = 1;
                        ver.csic_min = -1;
                        ver.csic_max = -1;
                        ver.descrizione = nomi_SL[i] + " dir. " + ProgettoAggregati.ParametriCalcolo.sisma_angoli[ver.direzione].ToString() + "°";

                        ProgettoAggregati.Verifiche.Add(ver);
                    }
                }
            }

            if (ProgettoAggregati.Verifiche.Count == 0) return;

            // ndir now holds the size of the global list and sizes every pier's Ver_csic array, so
            // Ver_csic[nv] lines up with ProgettoAggregati.Verifiche[nv].
            ndir = ProgettoAggregati.Verifiche.Count;
            num_colonne = ndir*1;
            // The result view starts on the first entry, which is the envelope of the
            // lowest-indexed active limit state.
            VisRis_Aggregato_Dir = ProgettoAggregati.Verifiche[0].direzione;
            VisRis_Aggregato_SL = ProgettoAggregati.Verifiche[0].SL;
            #endregion

            #region calcola peso specifico delle pareti basandosi sui carichi
            // h_fond is reset to h on every floor before sorting.
            List<clPiano> piani_ordinata = new List<clPiano>();
            foreach (clPiano piano in piani)
            {
                piano.h_fond = piano.h;
            }

            piani_ordinata.AddRange(piani);
            // Two orderings are kept. piani_ordinata, sorted with the true flag, drives the
            // upper-wall lookup and the mass step. piani is re-sorted with the false flag, and
            // every later index-based loop depends on that order, including piano_base taken as
            // its last element.
            clFunctionsGen.piani_ordina(ref piani_ordinata, true);
            clFunctionsGen.piani_ordina(ref piani, false);

            foreach (clParete parete in pareti)
            {
                // The wall's material is replaced by the archive entry with the same number. If
                // none is found, or the number is not positive, the wall keeps its own material
                // object.
                if (parete.materiale.numero > 0)
                {
                    clMateriale mu = clFunctionsGen.find_muratura("", parete.materiale.numero, ref ProgettoAggregati.Archivio_Materiale_Muratura);
                    if (mu != null)
                    {
                        parete.materiale = mu;
                    }
                }

                // Fills num_parete_sup, which the mass step uses to chain SRvi down through the
                // walls above.
                clFunctionsGen.parete_get_num_parete_superiore(parete,ref pareti, ref piani_ordinata);

                // The default vincolo_alfa comes from k_vincoli_alfa[0]. Index 1 is used only for
                // top-floor walls with schema -1 when the cantilever option is 1. The pier step
                // repeats this choice for walls with schema >= 0 or a non-positive factor.
                parete.vincolo_alfa = ProgettoAggregati.ParametriCalcolo.k_vincoli_alfa[0];
                if (parete.ultimo_piano == 1 && parete.schema == -1 &&
                    ProgettoAggregati.ParametriCalcolo.k_ultimo_piano_cantilever == 1)
                {
                    parete.vincolo_alfa = ProgettoAggregati.ParametriCalcolo.k_vincoli_alfa[1];
                }
            }
            #endregion

            double len_corda = 0;
            clParete parete_tmp = null;
            double pp_old = 0;
            double pp_piano = 0;
            #region calcolo pesi e masse sismiche
            // Floors are visited in piani_ordinata order. pp_old carries the own-weight total of
            // the previous floor with nonzero h, so each floor's mass loses half of its own wall
            // weight and gains half of that previous floor's. Floors with h = 0 keep a zero mass
            // and add nothing to somma_mh.
            foreach (clPiano piano in piani_ordinata)
            {
                piano.massa_sismica = 0;
                pp_piano = 0;
                if (piano.h != 0)
                {
                    foreach (clParete parete in pareti)
                    {
                        if (parete.piano == piano.numero)
                        {
                            calcola_carichi(parete);
                            len_corda = 0;
                            // SRvi accumulates Rvi down the stack of walls: each wall adds the
                            // SRvi already stored on the wall above it. The wall above must come
                            // earlier in piani_ordinata for the sum to hold this run's values.
                            if (parete.num_parete_sup != 0)
                            {
                                parete_tmp = clFunctionsGen.find_parete(parete.num_parete_sup, ref pareti);
                                if (parete_tmp != null) len_corda = parete_tmp.SRvi;
                            }

                            parete.SRvi = parete.Rvi + len_corda;

                            t = 0;  
                            i = 0;
                            // Each load contributes own weight, permanent load, psi times the
                            // variable load and psi_neve times the snow load. Only a wall's first
                            // load counts as own weight, and only if it is named "peso"; i is
                            // reset per wall, so this test applies to every wall.
                            foreach (clCarico carico in parete.carichi)
                            {
                                t = carico.Tot_pproprio + carico.Tot_permanenente;
                                t += carico.Tot_variabile * carico.psi;
                                t += carico.Tot_neve * carico.psi_neve;

                                //rimuovo la metà del peso della parete sismica
                                if (i == 0 && carico.nome == "peso")
                                {//se il peso non c'è, non lo considero
                                    pp_piano += t;
                                }
                                i++;
                                piano.massa_sismica += t;
                            }
                        }
                    }
                    // Example: loads summing to 1000, with own weight 400 on this floor and 300 on
                    // the previous one, give 1000 − 200 + 150 = 950. Dividing by 9.81 turns this
                    // weight into a mass of about 96.8.
                    piano.massa_sismica = piano.massa_sismica - 0.5 * pp_piano + 0.5 * pp_old;
                    piano.massa_sismica = piano.massa_sismica / 9.81;

                    pp_old = pp_piano;

                    // somma_mh is the denominator of every floor's Psi, so all masses must be
                    // final before Psi is computed.
                    somma_mh += piano.massa_sismica * piano.h;
                }
            }

            #endregion

            #region genero_maschi 11/5/18 SPOSTATA IN PARETE CON FUNZIONE ESTERNA
            // Pier generation starts from empty lists, so piers from an earlier run are dropped.
            // Each wall's openings are checked before its piers are generated and their Fv/Ff
            // values computed.
            maschi.Clear();
            foreach (clParete parete in pareti)
            {

                clParete p = parete;
                clFunctionsGen.parete_verifica_aperture(ref p);

                parete.beta = ProgettoAggregati.ParametriCalcolo.k_beta;

                if (parete.schema >= 0 || parete.vincolo_alfa <= 0)
                {
                    parete.vincolo_alfa = ProgettoAggregati.ParametriCalcolo.k_vincoli_alfa[0];
                    if (parete.ultimo_piano == 1 && ProgettoAggregati.ParametriCalcolo.k_ultimo_piano_cantilever == 1)
                    {
                        parete.vincolo_alfa = ProgettoAggregati.ParametriCalcolo.k_vincoli_alfa[1];
                    }
                }

                parete.Maschi_murari.Clear();
                parete.genera_maschi();
                    
                parete.calcola_FvFf_maschi();

                maschi.AddRange(parete.Maschi_murari);

                foreach (clMascioMurario maschio in parete.Maschi_murari)
                {
                    // -1 marks a ratio not yet computed. The verification loop fills slots by
                    // global verification index, and the pier envelope pass treats -1 as its seed
                    // marker.
                    maschio.Ver_csic = new double[ndir];
                    for (int j1 = 0; j1 < ndir; j1++)
                    {
                        maschio.Ver_csic[j1] = -1;
                    }
                } 
            }

            // numero3D numbers all piers consecutively from 1, in the order their walls appear in
            // pareti.
            int c1 = 1;
            foreach (clMascioMurario tmp_m in maschi)
            {
                tmp_m.numero3D = c1++;
            }

            foreach (clPiano tmp_p in piani)
            {
                foreach (clMascioMurario tmp_m in maschi)
                {
                    if (tmp_m.piano == tmp_p.numero)
                    {
                        tmp_p.num_maschi_tot++;
                    }
                }
            }
            #endregion

            #region VerificheSolaiParziali
            //per la verifica dei solai parziali occorre conoscere il profilo delle forze agenti. 
            //Per il calcolo utilizzo psi_k senza <fi> perché voglio tenere un solaio in grado di
            //resistere agli sforzi orizzontali generati dalle forze sismiche

            foreach (clPiano piano in piani)
            {
                // Floor verification list: index 0 is the envelope, then one entry per angle is
                // added in angle order, so Verifiche[d + 1] belongs to angle d. Floors with h = 0
                // keep only the envelope, and the later index-based loops skip such floors.
                piano.Verifiche = new List<clVerifica_Aggregati>();

                ver = new clVerifica_Aggregati();
                ver.numero = 0;
                ver.descrizione = "inviluppo";
                piano.Verifiche.Add(ver);

                ver.piano = piano.numero;
                ver.SL = 2;  

                j = 0;

                // These per-direction arrays are sized by the global count ndir but indexed by
                // angle index. The angle index stays below ndir because every angle has at least
                // one global entry.
                piano.dymax = new Double[ndir + j];
                piano.dymin = new Double[ndir + j];
                piano.dumax = new Double[ndir + j];
                piano.dumin = new Double[ndir + j];
                piano.Kmax = new Double[ndir + j];
                piano.Kmina = new Double[ndir + j];
                piano.plasticizzazione_totale = new int[ndir + j];
                piano.Ruj = new Double[ndir + j];
                piano.Rt = new Double[ndir + j];

                // Psi is the floor's share of Σ m·h. Example: floors with m = 10 at h = 3 and at h
                // = 6 give Σ = 90, so Psi = 1/3 and 2/3. These shares weight the floor stiffnesses
                // when Kus is combined.
                piano.Psi = piano.h * piano.massa_sismica / somma_mh;
            }
            #endregion



            #region calcolo_maschi_e_capacità_di_piano
            double len_tmp = 0;
            double angle_tmp = 0;
            double deltaa = 0;
            double angolo_calcolato = 0;

            // d_corr is reset for each floor curve. d_max bounds every curve, which can also end
            // early at dumax or when the force drops to zero past dumin.
            double d_corr = ProgettoAggregati.ParametriCalcolo.calcolo_aggregato_passo;
            double d_max = ProgettoAggregati.ParametriCalcolo.calcolo_aggregato_max_d;
            double somma_Fu_rotti = 0;
            double F_curva = 0;

            // cos 60° = 0.5. Because the cosine is taken in absolute value, a pier counts in a
            // direction only when its axis alfa lies within 60° of that direction or of its
            // opposite.
            double cos_60 = Math.Cos(Math.PI / 3);
            double cosa2;

            clear_VD1();
           
            // Images from an earlier run are deleted. Files that cannot be deleted are skipped
            // silently and are overwritten only if their names come up again.
            string dir_out_tmp = Path.Combine(DirTmp, "imgCurve");
            Directory.CreateDirectory(dir_out_tmp);
            clFunctionsGen.reset_VD_penwidth(0, ref VD1);
            foreach (string curveFile in Directory.GetFiles(dir_out_tmp))
            { 
                try
                {
                    if (File.Exists(curveFile))
                    { 
                        File.Delete(curveFile); 
                    }
                }
                catch { }
            } 

            foreach (clPiano piano in piani)
            {
                double Am_X = 0; 
                double Am_Y = 0;
                double Am_tot = 0;
                double R_Am = 0;

                double Ap_tot = 0;
 
                #region Am definitione area variabile
                foreach (clSolaio solaio in solai)
                {
                    if (solaio.piano == piano.numero)
                    {
                        Ap_tot += solaio.Area;
                    }
                }

                // Pier areas s·b are projected on X and Y by |cos alfa| and |sin alfa|, while
                // Am_tot sums them unprojected. Every pier on this floor counts here, including
                // those with k = 0.
                foreach (clMascioMurario maschio in maschi)
                {
                    if (maschio.piano == piano.numero)
                    {
                        R_Am = Math.Abs(Math.Cos(maschio.alfa * Math.PI / 180));
                        Am_X += maschio.s * maschio.b * R_Am;
                        Am_Y += maschio.s * maschio.b * Math.Abs(Math.Sin(maschio.alfa * Math.PI / 180));
                        Am_tot += maschio.s * maschio.b;
                    }
                }

                // All three areas are divided by 10000 and rounded to two decimals before being
                // written to the floor's XML node.
                Am_X = Math.Round(Am_X / 10000, 2);
                Am_Y = Math.Round(Am_Y / 10000, 2);
                Am_tot = Math.Round(Am_tot / 10000, 2);
                  
                xNode = xNode_Piani.SelectSingleNode("piano[@numero='" + piano.numero.ToString() + "']");
                if (xNode != null)
                {
                    ((XmlElement)xNode).SetAttribute("Am_tot", Am_tot.ToString()); 
                    ((XmlElement)xNode).SetAttribute("Am_X", Am_X.ToString());
                    ((XmlElement)xNode).SetAttribute("Am_Y", Am_Y.ToString());
                }

                // With no slabs on the floor the ratios are written as 0; otherwise they are
                // percentages of the slab area. Example: Am_X = 2.5 and Ap = 100 give R_Ap_Am_X =
                // 2.5.
                if (Ap_tot == 0)
                {
                    Am_X = 0;
                    Am_Y = 0;
                }
                else
                {
                    Am_X = Math.Round(100 * Am_X / Ap_tot, 1);
                    Am_Y = Math.Round(100 * Am_Y / Ap_tot, 1);
                }

                if (xNode != null)
                {
                    ((XmlElement)xNode).SetAttribute("Ap", Math.Round(Ap_tot,2).ToString());
                    ((XmlElement)xNode).SetAttribute("R_Ap_Am_X", Am_X.ToString());
                    ((XmlElement)xNode).SetAttribute("R_Ap_Am_Y", Am_Y.ToString());  
                }
                #endregion
            }
                 

            // One pass per angle. For each floor with nonzero h, a direction verification is
            // built, a force–displacement curve is sampled, and the equivalent bilinear values are
            // derived and drawn.
            for (int ndir_current = 0; ndir_current < ProgettoAggregati.ParametriCalcolo.sisma_angoli.Length; ndir_current++)
            {
                angle_tmp = ProgettoAggregati.ParametriCalcolo.sisma_angoli[ndir_current];

                double cosat = Math.Abs(Math.Cos(angle_tmp * Math.PI / 180));
                double sinat = Math.Abs(Math.Sin(angle_tmp * Math.PI / 180));

                xNode = xDoc_Tmp.CreateElement("VERIFICA");
                xNode_Ver.AppendChild(xNode);
                ((XmlElement)xNode).SetAttribute("numero", (ndir_current + 1).ToString());
                ((XmlElement)xNode).SetAttribute("angolo", angle_tmp.ToString());

                foreach (clPiano piano_var in piani)
                {
                    if (piano_var.h != 0)
                    {
                        // Floor direction verifications all use limit state index 2 and numero
                        // equal to the angle index + 1, whichever limit states are active
                        // globally.
                        ver = new clVerifica_Aggregati();
                        ver.numero = ndir_current + 1;
                        ver.direzione = ndir_current;
                        ver.SL = 2;
                        ver.descrizione = nomi_SL[ver.SL] + "  - dir. " + ProgettoAggregati.ParametriCalcolo.sisma_angoli[ver.direzione].ToString() + "°";

                        piano_var.Verifiche.Add(ver);
                        ver.piano = piano_var.numero;

                        xNode_new = xDoc_Tmp.CreateElement("piano");
                        xNode.AppendChild(xNode_new);

                        // Walls are counted per floor and also weighted by |cos| of the angle
                        // between the direction and the wall's Rz. Walls are not filtered by the
                        // 60° limit that applies to piers.
                        foreach (clParete parete in pareti)
                        {
                            if (parete.piano == piano_var.numero)
                            {
                                ver.num_pareti_partecipanti += 1;
                                deltaa = angle_tmp - parete.Rz;
                                cosat = Math.Abs(Math.Cos(deltaa * Math.PI / 180));
                                ver.num_pareti_partec_pesato += cosat;

                            }
                        }


                        // Only piers with k ≠ 0 on this floor and within 60° contribute. Their
                        // displacements are stretched by 1/cos, and their stiffness and strength
                        // are reduced by cos². Example: a pier 30° off the direction with k =
                        // 1000, Fu = 50 and dy = 0.2 adds 750 to Kmax, 37.5 to Rt, and gives a
                        // projected dy of about 0.231.
                        foreach (clMascioMurario maschio in maschi)
                        {
                            if (maschio.k != 0)
                            {
                                if (maschio.piano == piano_var.numero)
                                {
                                    deltaa = angle_tmp - maschio.alfa;
                                    cosat = Math.Abs(Math.Cos(deltaa * Math.PI / 180));
                                    if (Math.Abs(cosat) >= cos_60)
                                    {
                                        cosa2 = cosat * cosat;

                                        len_tmp = maschio.b * maschio.s;


                                        ver.Area_pareti_partec += len_tmp;
                                        ver.Area_pareti_partec_pesata += len_tmp * cosat;
                                        


                                        // These fields start at zero, so the first contributing
                                        // pier seeds them and the Min/Max lines then keep the
                                        // extremes. dymin ends as the earliest projected yield,
                                        // dumin as the earliest failure, and dymax and dumax as
                                        // the latest.
                                        if (ver.dymin == 0)
                                        {
                                            ver.dymin = maschio.dy / cosat;
                                        }
                                        if (ver.dymin == 0)
                                        {
                                            ver.dymax = maschio.dy / cosat;
                                        }
                                        if (ver.dumin == 0)
                                        {
                                            ver.dumin = maschio.du / cosat;
                                        }
                                        if (ver.dumax == 0)
                                        {
                                            ver.dumax = maschio.du / cosat;
                                        }

                                        ver.dymin = Math.Min(ver.dymin, maschio.dy / cosat);
                                        ver.dymax = Math.Max(ver.dymax, maschio.dy / cosat);
                                        ver.dumin = Math.Min(ver.dumin, maschio.du / cosat);
                                        ver.dumax = Math.Max(ver.dumax, maschio.du / cosat);
                                       
                                        ver.Kmax = ver.Kmax + maschio.k * cosa2;
                                        ver.Rt = ver.Rt + maschio.Fu* cosa2;


                                        // The floor's per-angle arrays are overwritten for every
                                        // contributing pier, so they end with the final sums and
                                        // extremes.
                                        piano_var.dymin[ndir_current] = ver.dymin;
                                        piano_var.dymax[ndir_current] = ver.dymax;
                                        piano_var.dumin[ndir_current] = ver.dumin;
                                        piano_var.dumax[ndir_current] = ver.dumax;
                                        piano_var.Kmax[ndir_current] = ver.Kmax;
                                        piano_var.Rt[ndir_current] = ver.Rt;
                                    }
                                }
                            }
                        }


                        // Kmina is the slope that carries the force from Kmax·dymin at dymin up to
                        // Rt at dymax. Example: Rt = 100, Kmax = 500, dymin = 0.1 and dymax = 0.3
                        // give (100 − 50) / 0.2 = 250.
                        len_tmp = ver.Rt - ver.Kmax * ver.dymin;
                        angolo_calcolato = ver.dymax - ver.dymin;

                        // When dymax equals dymin and the numerator is positive, the quotient is
                        // infinite and the cap of 99999999 applies.
                        ver.Kmina = Math.Min(len_tmp / angolo_calcolato, 99999999);
                        piano_var.Kmina[ndir_current] = ver.Kmina;

                        // The next loop sums the cos²-weighted strength of piers whose dy is
                        // greater than dumin; Ry removes that amount from Rt.
                        len_tmp = 0;
                        angolo_calcolato = 0;
                        //CALCOLO Ry 
                        foreach (clMascioMurario maschio in maschi)
                        {
                            if (maschio.piano == piano_var.numero && maschio.k != 0)
                            {
                                deltaa = angle_tmp - maschio.alfa;
                                cosat = Math.Abs(Math.Cos(deltaa * Math.PI / 180));
                                if (Math.Abs(cosat) >= cos_60)
                                {
                                    cosa2 = cosat * cosat;
                                    
                                    if (maschio.dy > ver.dumin)
                                    {
                                        len_tmp += maschio.Fu * cosa2;
                                    }
                                }
                            }
                        }

                        ver.Ry = ver.Rt - len_tmp;

                        // Kminb1 is the slope from (dymin, Kmax·dymin) to (dumin, Ry). It is
                        // stored on the verification only.
                        ver.Kminb1 = (ver.Ry - ver.Kmax * ver.dymin) / (ver.dumin - ver.dymin);

                        // The flag is set when the earliest failure dumin is not before the latest
                        // yield dymax, so every pier yields before any fails. The flag picks which
                        // curve formulas are used below.
                        ver.plasticizzazione_totale = 0;
                        piano_var.plasticizzazione_totale[ndir_current] = 0;
                        if (piano_var.dumin[ndir_current] >= piano_var.dymax[ndir_current])
                        {
                            ver.plasticizzazione_totale = 1;
                            piano_var.plasticizzazione_totale[ndir_current] = 1;
                        }

                        d_corr = 0;
                        F_curva = 0;

                        // Curve points are (displacement, force / 1000). The origin comes first,
                        // then samples from dymin onwards in steps of calcolo_aggregato_passo, up
                        // to d_max.
                        List<double[]> pts = ver.Curva_SFDR;
                        double[] v = new double[2];

                        v[0] = 0;
                        v[1] = 0;


                        pts.Add(v);

                        d_corr = ver.dymin;
                        while (d_corr < d_max)
                        {
                            F_curva = 0;
                            // The branches are: Kmax·d up to dymin, slope Kmina up to dymax, the
                            // plateau Rt up to dumin, then Rt minus the cos²-weighted Fu of piers
                            // already failed (du < d) up to dumax. Sampling starts at dymin, so
                            // the first branch is met only there, where it equals Kmax·dymin.
                            if (piano_var.plasticizzazione_totale[ndir_current] == 1)
                            {
                                if (d_corr <= ver.dymin)
                                {
                                    F_curva = ver.Kmax * d_corr; ;
                                }
                                if (d_corr > ver.dymin && d_corr <= ver.dymax)
                                {
                                    F_curva = ver.Kmax * ver.dymin + ver.Kmina * (d_corr - ver.dymin);
                                }
                                if (d_corr > ver.dymax && d_corr <= ver.dumin)
                                {
                                    F_curva = ver.Rt;
                                }
                                if (d_corr > ver.dumin && d_corr <= ver.dumax)
                                {
                                    somma_Fu_rotti = 0;
                                    foreach (clMascioMurario maschio in maschi)
                                    {
                                        if (maschio.piano == piano_var.numero && maschio.k != 0)
                                        {
                                            deltaa = angle_tmp - maschio.alfa;
                                            cosat = Math.Abs(Math.Cos(deltaa * Math.PI / 180));
                                            if (Math.Abs(cosat) >= cos_60)
                                            {
                                                cosa2 = cosat * cosat;

                                                if (maschio.du < d_corr)
                                                {
                                                    somma_Fu_rotti += maschio.Fu * cosa2;
                                                }
                                            }
                                        }
                                    }
                                    F_curva = ver.Rt - somma_Fu_rotti;
                                }
                            }
                            else
                            {
                                // Used when some pier fails before the last one yields (dumin <
                                // dymax). The plateau branch is then empty, and on (dumin, dymax]
                                // both the Kmina line and the failure branch match; the failure
                                // branch is tested last, so its value is kept.
                                if (d_corr <= ver.dymin)
                                {
                                    F_curva = ver.Kmax * ver.dymin; ;
                                }
                                if (d_corr > ver.dymin && d_corr <= ver.dymax)
                                {
                                    F_curva = ver.Kmax * ver.dymin + ver.Kmina * (d_corr - ver.dymin);
                                }
                                if (d_corr > ver.dymax && d_corr <= ver.dumin)
                                {
                                    F_curva = ver.Rt;
                                }
                                if (d_corr > ver.dumin && d_corr <= ver.dumax)
                                {
                                    somma_Fu_rotti = 0;
                                    foreach (clMascioMurario maschio in maschi)
                                    {
                                        if (maschio.piano == piano_var.numero && maschio.k != 0)
                                        {
                                            deltaa = angle_tmp - maschio.alfa;
                                            cosat = Math.Abs(Math.Cos(deltaa * Math.PI / 180));
                                            if (Math.Abs(cosat) >= cos_60)
                                            {
                                                cosa2 = cosat * cosat;

                                                if (maschio.du < d_corr)
                                                {
                                                    somma_Fu_rotti += maschio.Fu * cosa2;
                                                }
                                            }
                                        }
                                    }
                                    F_curva = ver.Rt - somma_Fu_rotti;
                                }
                            }

                            // The sample past dumax, or past dumin with zero residual force, is
                            // not stored, so the curve ends at the previous sample.
                            if (d_corr > ver.dumax || (d_corr > ver.dumin && (F_curva == 0)))
                            {
                                break;
                            }

                            if (d_corr >= ver.dymin - ProgettoAggregati.ParametriCalcolo.calcolo_aggregato_passo || d_corr == 0)
                            {
                                pts = ver.Curva_SFDR;
                                v = new double[2];
                                v[0] = d_corr;
                                v[1] = F_curva/1000;
                                pts.Add(v);
                            }

                            d_corr += ProgettoAggregati.ParametriCalcolo.calcolo_aggregato_passo;

                            // A zero step would never advance d_corr, so the loop stops after the
                            // first sample.
                            if (ProgettoAggregati.ParametriCalcolo.calcolo_aggregato_passo == 0)
                            {
                                break;
                            }
                        }

                        // The thresholds use Rt / 1000 to match the curve's force scale: 0.6·Rt
                        // sets the secant stiffness Kstar and 0.8·Rt the ultimate displacement on
                        // a falling branch.
                        F_soglia = 0.6 * ver.Rt / 1000;
                        if (ver.plasticizzazione_totale == 1)
                        {
                            F_soglia = 0.6 * ver.Rt / 1000;
                        }
                        ver.dustar = ver.dumax;
                        
                        // dustar defaults to the displacement of the last stored point and is
                        // shortened below when the curve falls under 0.8·Rt.
                        ver.dustar = ver.Curva_SFDR[ver.Curva_SFDR.Count - 1][0];
                        for (int jj = 0; jj < ver.Curva_SFDR.Count - 1; jj++)
                        {
                            double[] ptmp1 = ver.Curva_SFDR[jj];
                            double[] ptmp2 = ver.Curva_SFDR[jj + 1];

                            // The Kstar == 0 test keeps only the first segment that crosses
                            // F_soglia upward.
                            if (ptmp1[1] <= F_soglia && ptmp2[1] >= F_soglia && ver.Kstar == 0)
                            {
                                // Kstar = F_soglia / x, where x is the point at which the segment
                                // reaches F_soglia by linear interpolation. Example: points (0, 0)
                                // and (0.2, 50) with F_soglia = 30 give t = −6 and
                                // angolo_calcolato = −1500, so Kstar = 250, matching x = 0.12.
                                t = F_soglia * (ptmp1[0] - ptmp2[0]) + ptmp1[1] * ptmp2[0] - ptmp2[1] * ptmp1[0];
                                angolo_calcolato = F_soglia * (ptmp1[1] - ptmp2[1]);
                                ver.Kstar = angolo_calcolato / t;

                                // A flat segment passes the test only when both ends equal
                                // F_soglia, which makes the general formula 0/0. This branch then
                                // gives F_soglia / (2·x1).
                                if (ptmp1[1] == ptmp2[1])
                                {
                                    t = F_soglia * ptmp1[0] + ptmp1[1] * ptmp1[0];
                                    angolo_calcolato = F_soglia * ptmp1[1];
                                    ver.Kstar = angolo_calcolato / t;

                                }
                                // A negative result is recomputed with the alternative expression
                                // below.
                                if (ver.Kstar < 0)
                                {
                                    //interpolazione esterna
                                    t = F_soglia * (ptmp2[0] - ptmp1[0]) + ptmp2[1] * ptmp2[0] - ptmp1[1] * ptmp1[0];
                                    angolo_calcolato = F_soglia * (ptmp2[1] - ptmp1[1]);
                                    ver.Kstar = angolo_calcolato / t;
                                }
                            }
                            // The first step where the force falls and lands below 0.8·Rt sets
                            // dustar to the displacement before the drop and ends the scan. Any
                            // threshold crossing later on the curve is then not considered.
                            // Example: Rt = 100 (threshold 0.08) with (0.5, 0.1) followed by (0.6,
                            // 0.07) gives dustar = 0.5.
                            double t1 = 0.8 * ver.Rt / 1000;
                            if (ptmp2[1] < t1 && ptmp1[1] > ptmp2[1])
                            {
                                ver.dustar = ptmp1[0];
                                break;
                            }
                        }
                        // Scales Kstar by 1000, undoing the division by 1000 applied to the curve
                        // forces.
                        ver.Kstar = 1000 * ver.Kstar;

                        double d1  = 0;
                        // d1 is 0.8·Rt/1000 for fully plastic floors and 0 otherwise. It is passed
                        // to the area helper together with the curve and the drawing buffer VD1.
                        if (ver.plasticizzazione_totale == 1)
                        {
                            d1 = (0.8 * ver.Rt / 1000);
                        }
                        ver.Epstar = clFunctionsGen.func_calcola_area_sottesa(ref ver.Curva_SFDR, d1, ref this.VD1);

                        // Equivalent bilinear system with initial slope Kstar, ultimate dustar and
                        // the same area Epstar: dystar = dustar·(1 − √(1 − 2E/(K·du²))) and Fystar
                        // = E / (dustar − dystar/2). Example: K = 1, du = 2 and E = 1.5 give √0.25
                        // = 0.5, so dystar = 1 and Fystar = 1. If 2E/(K·du²) exceeds 1, Math.Sqrt
                        // returns NaN and both values become NaN.
                        t = 2 * ver.Epstar / (ver.Kstar * ver.dustar * ver.dustar);
                        t = Math.Sqrt(1 - t);

                        ver.dystar = ver.dustar * (1 - t);

                        angolo_calcolato = ver.dustar - 0.5 * (ver.dystar);
                        ver.Fystar = ver.Epstar / angolo_calcolato;

                        // The curve is drawn into VD1 and saved as
                        // curva_verifica_<numero>_piano_<piano>.bmp. The same file name is written
                        // again after the drift check, replacing this image.
                        disegna_curva_verifica(ref ver, 0, 0, true, "", true); 

                        string r1 = "curva_verifica_" + ver.numero.ToString() + "_piano_" + ver.piano.ToString() + ".bmp";
                        ver.bmp_curva = Path.Combine(dir_out_tmp, r1);
                        salva_IMG("bmp", ref VD1, r1, 0, false, false, dir_out_tmp);
                    }
                }
            }
            #endregion

            // piani_old refers to the same list object as piani, so both names index the same
            // floors in the same order.
            List<clPiano> piani_old = piani;
            double bk = 0;

            double area_edificio = 0;
            try
            {
                area_edificio = 0;
                // This sum of h·m/100 over floors from index 1 is a common scale factor for fik.
                // The variable is reused later as a running sum.
                for (i = 1; i < piani.Count; i++)
                {
                    area_edificio += piani[i].h * piani[i].massa_sismica / 100;
                }

                // For floor i in a direction, fik is area_edificio times the sum of 1/Kstar over
                // floors 1..i in that direction. Example: factor 10 and Kstar 100 and 200 give fik
                // 0.1 for floor 1 and 0.15 for floor 2. Envelope entries are skipped by their
                // descrizione.
                for (i = 1; i < piani_old.Count; i++)
                {
                    clPiano piano_new = piani[i];
                    if (piano_new.h != 0)
                    {
                        foreach (clVerifica_Aggregati ver1 in piano_new.Verifiche)
                        {
                            if (ver1.descrizione != "inviluppo")
                            {
                                ver1.fik = 0;

                                t = 0;
                                F_soglia = 0;
                                for (j = 1; j <= i; j++)
                                {
                                    t = 0;
                                    clPiano piano_new2 = piani_old[j];
                                    foreach (clVerifica_Aggregati ver_tmp in piano_new2.Verifiche)
                                    {
                                        if (ver_tmp.descrizione != "inviluppo" && ver_tmp.direzione == ver1.direzione)
                                            ver1.fik += area_edificio / (ver_tmp.Kstar);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Errore in fase di calcolo fi (5-23)");
            }

            // The last floor of piani in its sorted order is the reference floor. Its fik values
            // normalise the others, and its verification list drives the Fi, gamma1 and
            // verification loops.
            clPiano piano_base = piani[piani.Count - 1];

            //fi norm
            for (i = 1; i < piani.Count; i++)
            {
                // j counts the envelope entries met so far and selects which piano_base
                // verification supplies the divisor for fik_norm.
                clPiano piano_new = piani[i];
                if (piano_new.h != 0)
                {
                    j = 0;
                    try
                    {
                        foreach (clVerifica_Aggregati ver1 in piano_new.Verifiche)
                        {
                            if (ver1.descrizione == "inviluppo")
                            {
                                j++;
                                continue;
                            }
                            Rt = 0;
                            dustar = 0;
                            bk = piano_base.Verifiche[j].fik;
                            ver1.fik_norm = ver1.fik / bk;

                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("errore in fase di verifica 5-25");
                    }
                }
            }

            //Fi
            Rt = 0;
            // For each verification index k, Rt becomes Σ m·fik_norm² over floors with h ≠ 0, and
            // Fi = fik_norm / √Rt makes Σ m·Fi² = 1. Example: masses 10 and 10 with fik_norm 0.5
            // and 1 give Rt = 12.5, so Fi ≈ 0.141 and 0.283. Index k assumes every floor with h ≠
            // 0 has the same list layout as piano_base.
            j = piano_base.Verifiche.Count;
            try
            {
                for (k = 0; k < j; k++)
                {
                    Rt = 0;
                    if (piano_base.Verifiche[k].descrizione == "inviluppo")
                    {
                        continue;
                    }
                    foreach (clPiano piano_new in piani)
                    {
                        if (piano_new.h != 0)
                        {
                            Rt += piano_new.massa_sismica * Math.Pow(piano_new.Verifiche[k].fik_norm, 2);
                        }
                    }
                    foreach (clPiano piano_new in piani)
                    {
                        if (piano_new.h != 0)
                        {
                            dustar = Math.Sqrt(1 / Rt);
                            piano_new.Verifiche[k].Fi = piano_new.Verifiche[k].fik_norm * dustar;
                        }
                    }
                }
            }

            catch (Exception err)
            {
                MessageBox.Show("Errore in fase di calcolo fi (5-27)");
            }

            #region gamma
            // gamma1 = Σ m·Fi for verification k, stored unchanged on every floor. Continuing the
            // example, 10·0.141 + 10·0.283 ≈ 4.24.
            Rt = 0;
            j = piano_base.Verifiche.Count;
            try
            {
                for (k = 0; k < j; k++)
                {
                    Rt = 0;
                    if (piano_base.Verifiche[k].descrizione == "inviluppo")
                    {
                        continue;
                    }
                    foreach (clPiano piano_new in piani)
                    {
                        if (piano_new.h != 0)
                        {
                            Rt += piano_new.massa_sismica * piano_new.Verifiche[k].Fi;
                        }
                    }
                    foreach (clPiano piano_new in piani)
                    {
                        if (piano_new.h != 0)
                        {
                            piano_new.Verifiche[k].gamma1 = Rt;
                        }

                    }

                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Errore in fase di calcolo (5-35)");
            }
            #endregion


            // massa_tot includes every floor; floors with h = 0 add zero mass.
            area_edificio = 0;
            double massa_tot = 0;
            foreach (clPiano piano_new in piani)
            { massa_tot += piano_new.massa_sismica; }


            try
            {
                // Each global direction entry reads floor verification i = direzione + 1. SLV and
                // SLC entries for the same angle therefore share, and rewrite, the same floor
                // data; the spectrum is queried with a fixed index 2 rather than ver.SL.
                for (int nv = 1; nv < ProgettoAggregati.Verifiche.Count; nv++)
                {
                    // An error in one entry is reported, and the loop continues with the next
                    // entry.
                    try
                    {
                        ver = ProgettoAggregati.Verifiche[nv];
                        if (ver.numero == 0) continue; // inviluppo di un altro stato limite
                        i = ver.direzione + 1; // le verifiche dei piani: inviluppo e una per direzione

                        double gamma1 = piano_base.Verifiche[i].gamma1;
                        ver.gamma1 = gamma1;


                        // Mus = gamma1² and epsilon1 = Mus / massa_tot. Example: gamma1 ≈ 4.24
                        // with a total mass of 20 gives Mus ≈ 18 and epsilon1 ≈ 0.9.
                        ver.Mus = Math.Pow(gamma1, 2.0);
                        ver.Mtot = massa_tot;

                        ver.epsilon1 = ver.Mus / massa_tot; 	

                        // The floors combine in series: floor j adds (Σ Psi of floors j onward in
                        // list order) / Kstar_j, and Kus is the inverse of the total. Example: Psi
                        // 1/3 and 2/3 with both Kstar = 300 give 1/300 + (2/3)/300 ≈ 0.00556, so
                        // Kus = 180.
                        area_edificio = 0;
                        for (j = 1; j < piani_old.Count; j++)
                        {
                            if (piani_old[j].h != 0)
                            {
                                t = 0;
                                for (k = j; k < piani_old.Count; k++)
                                {
                                    t += piani_old[k].Psi;
                                }
                                Rt = piani_old[j].Verifiche[i].Kstar;
                                area_edificio += t /  Rt;
                            }

                        }

                        ver.Kus = 1 / area_edificio;

                        // Example: Mus = 18 and Kus = 180 give Tus = 2π·√0.1 ≈ 1.99.
                        ver.Tus = 2 * Math.PI * Math.Sqrt(ver.Mus / ver.Kus);

                        // Sde is the spectral displacement at Tus. Sed at the same period is
                        // passed with Tus to INGV_get_PGA_Tr, whose first two results are stored
                        // as PGA and Tr.
                        double Sde_edificio = ProgettoAggregati.ParametriCalcolo.spettro.Sde(ver.Tus, 2, true, ref ProgettoAggregati.ParametriCalcolo);
                        ver.Sde = Sde_edificio;


                        t = ProgettoAggregati.ParametriCalcolo.spettro.Sed(ver.Tus, 2, true, ref ProgettoAggregati.ParametriCalcolo);
                        double[] y_tmp = clFunctionsGen.INGV_get_PGA_Tr(ProgettoAggregati.ParametriCalcolo, t, ver.Tus);

                        ver.PGA = y_tmp[0];
                        ver.Tr = y_tmp[1];
                        
                        //Per ogni piano (m, k ed Fi) devo ricalcolare Sde, dustar e le trasformate.
                        for (j = 1; j < piani_old.Count; j++)
                        {
                            piani_old[j].Verifiche[i].Mus = ver.Mus;
                            piani_old[j].Verifiche[i].Kus = ver.Kus;
                            piani_old[j].Verifiche[i].Tus = ver.Tus;
                            piani_old[j].Verifiche[i].epsilon1 = ver.epsilon1;
                            t = piani_old[j].Verifiche[i].Fi;
                            // Floor displacement is the building's Sde scaled by gamma1 and the
                            // floor's Fi. drift_d is its difference from the previous floor in
                            // list order, or the displacement itself for the first floor. Example:
                            // Sde = 0.02, gamma1 = 4.24 and Fi 0.141 and 0.283 give about 0.012
                            // and 0.024, so both drifts are about 0.012.
                            piani_old[j].Verifiche[i].Sde = Sde_edificio * gamma1 * t;
                            piani_old[j].Verifiche[i].drift_d = piani_old[j].Verifiche[i].Sde;
                            if (j > 1)
                            {
                                piani_old[j].Verifiche[i].drift_d = Math.Abs(piani_old[j].Verifiche[i].Sde - piani_old[j - 1].Verifiche[i].Sde);
                            }
                        }

                        for (j = 1; j < piani_old.Count; j++)
                        {
                            // status = dustar / drift, capped at 999 and rounded to three
                            // decimals. A value below 1 means the drift exceeds the floor's
                            // dustar; a zero drift with positive dustar gives infinity, which the
                            // cap turns into 999.
                            t = piani_old[j].Verifiche[i].dustar / piani_old[j].Verifiche[i].drift_d;

                            piani_old[j].Verifiche[i].status = Math.Round(Math.Min(999, t),3);

                            foreach (clParete parete in pareti)
                            {
                                if (parete.piano == piani_old[j].numero)
                                {
                                    foreach (clMascioMurario maschio in parete.Maschi_murari)
                                    {
                                        // Each pier's ratio du / drift goes into Ver_csic[nv], the
                                        // slot of this global verification. csic_min starts from
                                        // the -1 marker, so the first ratio seeds it, and csic_max
                                        // keeps the largest ratio capped at 999.
                                        t = maschio.du / piani_old[j].Verifiche[i].drift_d;
                                        maschio.Ver_csic[nv] = Math.Min(999, Math.Round(t, 3));
                                        piani_old[j].Verifiche[i].csic_min = Math.Round(piani_old[j].Verifiche[i].csic_min < 0 ? t : Math.Min(piani_old[j].Verifiche[i].csic_min, t), 3);
                                        piani_old[j].Verifiche[i].csic_max = Math.Round(Math.Min(999, Math.Max(piani_old[j].Verifiche[i].csic_max, t)), 3);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("Errore in fase di verifica:\n" + err.Message);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Errore in fase di verifica:\n" + err.Message);
            }


            //Calcolo inviluppo
            foreach (clPiano piano in piani)
            {
                // The envelope at index 0 takes the smallest status across the floor's direction
                // entries, seeded by the -1 marker. Each direction curve is then redrawn and saved
                // under its earlier file name, now that its results are final.
                if (piano.Verifiche.Count >= 1)
                {
                    piano.Verifiche[0].status = -1;
                    for (j = 1; j < piano.Verifiche.Count; j++)
                    {
                        if (piano.Verifiche[0].status == -1)
                        {
                            piano.Verifiche[0].status = Math.Round(piano.Verifiche[j].status, 3);
                        }
                        
                        piano.Verifiche[0].status = Math.Min(piano.Verifiche[0].status,piano.Verifiche[j].status);

                        ver = piano.Verifiche[j];
                        disegna_curva_verifica(ref ver, 0, 0, true, "", true);

                        string r1 = "curva_verifica_" + ver.numero.ToString() + "_piano_" + ver.piano.ToString() + ".bmp";
                        ver.bmp_curva = Path.Combine(dir_out_tmp, r1);
                       
                        salva_IMG("bmp", ref VD1, r1, 0, false, false, dir_out_tmp);

                    }
                }
            }

            // Each pier's Ver_csic[0] becomes the minimum of entries 1 to ndir − 1, rounded to
            // three decimals, with -1 as the seed marker.
            foreach (clParete parete in pareti)
            {
                foreach (clMascioMurario maschio in parete.Maschi_murari)
                {
                    maschio.Ver_csic[0] = -1;
                    for (j = 1; j<ndir; j++)
                    {
                        if (maschio.Ver_csic[0] == -1 )
                        {
                            maschio.Ver_csic[0] = Math.Round(maschio.Ver_csic[j], 3);
                        }

                        maschio.Ver_csic[0] = Math.Round(Math.Min(maschio.Ver_csic[0], maschio.Ver_csic[j]),3);
                    }
                }
            }


            // Writes a plain-text dump of Psi, fik and fik_norm for floors from index 1, skipping
            // envelope entries (numero 0).
            RTB1.Text = "";
            for (i = 1; i < piani.Count; i++)
            {
                clPiano piano_b = piani[i];
                RTB1.Text += "\n PIANO : " + piano_b.numero.ToString();
                RTB1.Text += "\n   psi : " + piano_b.Psi.ToString();
                foreach (clVerifica_Aggregati ver_b in piano_b.Verifiche)
                {
                    if (ver_b.numero != 0)
                    {
                        RTB1.Text += "\n verifica n. " + ver_b.numero.ToString();
                        RTB1.Text += "\n   fik      : " + ver_b.fik.ToString();
                        RTB1.Text += "\n   fik,norm : " + ver_b.fik_norm.ToString();
                    }
                }
            }
            // The assembled XML is cloned under a new DATA element of the scratch document and
            // stored on the project.
            ProgettoAggregati.xData = xDoc_Tmp.CreateElement("DATA");
            ProgettoAggregati.xData.AppendChild(xData.Clone());


            // The results menu and curve toggle are enabled, and the view switches to floor
            // results on verification 0, the envelope. A 2D aggregate view is replaced by the full
            // 3D view before the results are drawn.
            Cursor.Current = Cursors.Default;
            MessageBox.Show("Calcolo aggregato terminato");
            risultatiToolStripMenuItem.Enabled = tsbTop_VisCurva_onOff.Visible = true;
            barra_in_alto(toolstripAggregati, toolStripTop);

            if (piano_attivo == 0)
            {
                piano_attivo = 1; //forza indice a n° piano
            }

            piano_attivo = 0;

            VisRisMode = "vis_ris_piani";
            VisRisVerNum = 0;

            tsbTop_VisDatiInput.Checked = true;
            tsbTop_VisMaschiPareti.Checked = true;
            tsbTop_VisCurva_onOff.Checked = false;

            // Keeps at least one of the two result toggles checked.
            if (!tsbTop_VisRis1.Checked && !tsbTop_VisRis2.Checked)
            {
                tsbTop_VisRis1.Checked = true;
            }

            if (tsb_aggregati_view2D.Checked == true)
            {
                tsb_aggregati_view2D.Checked = false;
                tsb_aggregati_view3D_all.Checked = true;
            }

            visualizza_risultati_aggregato(VisRisMode, 0, 0);
        }

    }
}
