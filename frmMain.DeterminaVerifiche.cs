/*
 * Generates and runs the collapse checks (clVerifica entries) for the wall model held on this
 * form, then adds a seismic classification to each check. verifiche_esegui_tutte checks the
 * seismic settings first. It then calls verifica_collasso, which throws away the verifiche list
 * and rebuilds it from the primary walls (pareti), tie rods (tiranti) and detachment lines
 * (LineeDistacco). Each check is then run according to its meccanismo string, and the combo box,
 * tree views and report are refreshed. verifiche_calcola_classe_sismica runs last, reading the
 * return periods and Csic values on the rebuilt checks. Sed and PGA_from_Sed give spectral
 * ordinates from Progetto parameters, and the sort helpers order walls by height z or by number.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using AxVDProLib5;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Toolbar toggle for the schema view; verifica_collasso clears it before it redraws the
        /// structure.
        /// </summary>
        private ToolStripButton tsbLeft_Schema;
        /// <summary>
        /// Lists the current checks: reset to the single header "ver. n." and then given one
        /// "numero - meccanismo" entry for each check that is run.
        /// </summary>
        private ToolStripComboBox tsbTop_cboVer;
        /// <summary>
        /// Drawing control that gives geometric distances and is hidden while the schemas of the
        /// detachment lines are drawn.
        /// </summary>
        private AxVDPro VD1;


        /// <summary>
        /// Distance between points P1 and P2 as computed by VD1's geomDistance; the result passes
        /// through its string form and is parsed back to a Double by func_converti_string_to_db.
        /// </summary>
        public Double calcola_distanza_2P(Double[] P1, Double[] P2)
        {
            Double distanza = clFunctionsGen.func_converti_string_to_db(VD1.Utility.geomDistance(P1, P2).ToString());
            return distanza;
        }

        /// <summary>
        /// Returns the spectral ordinate at period T for spectrum index nspettro. The values that
        /// enter the formula are ag, the corner periods and the amplification, all taken from
        /// Progetto. With elastico false the plateau is scaled by 1/q, and the result is floored at
        /// 0.2*ag for indices 2 and 3.
        /// </summary>
        public double Sed(double T, int nspettro, bool elastico)
        {
            double ag, F0, s, staz, T1, T2, T3, T4, T5, h, eta, q;
            double Se = 0;
            ag = MatrSpettri[nspettro, 0];
            T1 = MatrSpettri[nspettro, 1];
            T2 = MatrSpettri[nspettro, 2];
            T3 = MatrSpettri[nspettro, 3];
            T4 = MatrSpettri[nspettro, 4];
            T5 = MatrSpettri[nspettro, 5];
            F0 = Progetto.F0[nspettro];
            eta = Progetto.eta;
            // Index 1 takes AgSLD and index 2 AgSLV; index 3 takes AgSLC; any other value, 0
            // included, takes AgSLO. Indices 1 and the default branch force an elastic spectrum,
            // so only 2 and 3 can ever use the behaviour factor q.
            switch (nspettro)
            {
                case 1:
                    ag = Progetto.AgSLD;
                    elastico = true;
                    break;
                case 2:
                    ag = Progetto.AgSLV;
                    break;
                case 3:
                    ag = Progetto.AgSLC;
                    break;
                default:
                    ag = Progetto.AgSLO;
                    elastico = true;
                    break;
            }
            // The amplification is Ss[nspettro], replaced by Ss[nspettro + 4] when that entry is
            // positive, so Ss must hold at least nspettro + 5 entries; h is that value times the
            // topographic factor St.
            s = Progetto.Ss[nspettro];
            if (Progetto.Ss[nspettro + 4] > 0)
                s = Progetto.Ss[nspettro + 4];

            staz = Progetto.St;
            h = s * staz;

            // Corner periods used by the piecewise formula below: T1 from Tb, T2 from Tc and T3
            // from Td.
            T1 = Progetto.Tb[nspettro];
            T3 = Progetto.Td[nspettro];
            T2 = Progetto.Tc[nspettro];

            // An elastic spectrum keeps eta = Progetto.eta with q = 1; a design spectrum replaces
            // eta by 1/q, e.g. q = 2 gives eta = 0.5. A q below 1 shows a warning and yields 0.
            q = Progetto.q;
            if (elastico == true)
                q = 1;
            if (elastico == false)
            {
                if (q < 1)
                {
                    MessageBox.Show("Attenzione! q<1");
                    return 0;
                }

                eta = 1 / q;
            }

            // Plateau value. Example: ag = 0.2, h = 1.2, eta = 1, F0 = 2.5 give corr = 0.6.
            double corr;
            corr = ag * h * eta * F0;

            // Up to T1 the curve rises linearly from ag*h at T = 0 (corr divided by eta*F0) to
            // corr at T1. It stays at corr up to T2, decays as corr*T2/T up to T3, and as
            // corr*T2*T3/T² beyond. With corr = 0.6, T2 = 0.5 and T3 = 2: T = 1 gives 0.3 and T =
            // 4 gives 0.0375.
            if (T <= T1)
                Se = corr * (T / T1 + 1 / (eta * F0) * (1 - T / T1));
            if (T > T1 && T <= T2)
                Se = corr;
            if (T > T2 && T <= T3)
                Se = corr * T2 / T;
            if (T > T3)
                Se = corr * T2 * T3 / (T * T);
            // Lower bound for the design spectra of indices 2 and 3: with ag = 0.2 the floor is
            // 0.04, so the 0.0375 of the example above becomes 0.04.
            if (elastico == false && nspettro >= 2)
                Se = Math.Max(Se, 0.2 * ag);

            return Se;
        }

        /// <summary>
        /// Follows exactly the same steps as Sed, so it returns the same ordinate as Sed for the
        /// same T, nspettro and elastico.
        /// </summary>
        public double PGA_from_Sed(double T, int nspettro, bool elastico)
        {
            double ag, F0, s, staz, T1, T2, T3, T4, T5, h, eta, q;
            double Se = 0;
            ag = MatrSpettri[nspettro, 0];
            T1 = MatrSpettri[nspettro, 1];
            T2 = MatrSpettri[nspettro, 2];
            T3 = MatrSpettri[nspettro, 3];
            T4 = MatrSpettri[nspettro, 4];
            T5 = MatrSpettri[nspettro, 5];
            F0 = Progetto.F0[nspettro];
            eta = Progetto.eta;
            switch (nspettro)
            {
                case 1:
                    ag = Progetto.AgSLD;
                    elastico = true;
                    break;
                case 2:
                    ag = Progetto.AgSLV;
                    break;
                case 3:
                    ag = Progetto.AgSLC;
                    break;
                default:
                    ag = Progetto.AgSLO;
                    elastico = true;
                    break;
            }

            s = Progetto.Ss[nspettro];
            if (Progetto.Ss[nspettro + 4] > 0)
                s = Progetto.Ss[nspettro + 4];

            staz = Progetto.St;
            h = s * staz;

            T1 = Progetto.Tb[nspettro];
            T3 = Progetto.Td[nspettro];
            T2 = Progetto.Tc[nspettro];

            q = Progetto.q;
            if (elastico == true)
                q = 1;
            if (elastico == false)
            {
                if (q < 1)
                {
                    MessageBox.Show("Attenzione! q<1");
                    return 0;
                }

                eta = 1 / q;
            }

            double corr;
            corr = ag * h * eta * F0;

            // Same four period branches and the same 0.2*ag floor as in Sed.
            if (T <= T1)
                Se = corr * (T / T1 + 1 / (eta * F0) * (1 - T / T1));
            if (T > T1 && T <= T2)
                Se = corr;
            if (T > T2 && T <= T3)
                Se = corr * T2 / T;
            if (T > T3)
                Se = corr * T2 * T3 / (T * T);
            if (elastico == false && nspettro >= 2)
                Se = Math.Max(Se, 0.2 * ag);

            return Se;
        }

        /// <summary>
        /// Sorts the given list in place by ascending height z, so the lowest wall comes first and
        /// the highest last; List.Sort is not stable, so walls with equal z may swap places.
        /// </summary>
        public void calcola_riordina_pareti_H(List<clParete> pareti)
        {
            int i = pareti.Count;

            pareti.Sort
                (
                    delegate (clParete p1, clParete p2)
                    {
                        return Comparer<Double>.Default.Compare(p1.z, p2.z);
                    }
                );
        }

        /// <summary>
        /// Sorts the given list in place by ascending wall numero, compared as Double values.
        /// </summary>
        public void riordina_pareti_num(List<clParete> pareti)
        {
            int i = pareti.Count;

            pareti.Sort
                (
                    delegate (clParete p1, clParete p2)
                    {
                        return Comparer<Double>.Default.Compare(p1.numero, p2.numero);
                    }
                );
        }

        public void verifica_classificazione_sismica(clVerifica verifica)
        {
        }

        /// <summary>
        /// Adds the seismic classification to each check, and does nothing when there are no checks
        /// or the setting is off. Every check with stampa != 0 gets fresh results and fixed CR
        /// percentages. Annual frequencies are derived from its return periods, and PAM and IS-V
        /// are computed and mapped to class numbers. Summary lines are then appended to commenti.
        /// An exception on one check shows a message and the loop goes on with the next.
        /// </summary>
        public void verifiche_calcola_classe_sismica()
        {
            if (verifiche.Count == 0) return;

            if (Progetto.settings.Calcola_classe_sisma_bonus == 0)
                return;

            double g = Progetto.Vn;
            double Tmp;
            int i;
            string ss;

            foreach (clVerifica verifica in verifiche)
            {
                if (verifica == null)
                    continue;
                if (verifica.stampa == 0)
                    continue;

                try
                {
                    Tmp = 0;
                    verifica.PAM = 0;
                    verifica.Isv = 0;
                    // 100 is the class number a check keeps when the computation stops early, for
                    // instance when no SLV return period can be found.
                    verifica.sismabonus_classe_RS = 100;
                    verifica.sismabonus_classe_PAM = 100;
                    verifica.sismabonus_classe = 100;

                    // Fixed percentages for the limit states, from SLR down to SLID; the CR array
                    // below takes them in this order.
                    verifica.CR_SLR = 100.0;
                    verifica.CR_SLC = 80.0;
                    verifica.CR_SLV = 50.0;
                    verifica.CR_SLD = 15.0;
                    verifica.CR_SLO = 7.0;
                    verifica.CR_SLID = 0.0;

                    // valore non trovato
                    if (verifica.Tr_slv <= 0)
                        verifica_calcola_Tr(verifica);
                    // The continue inside the try moves to the next check, so this check keeps PAM
                    // = 0, the class 100 placeholders and no added comment lines.
                    if (verifica.Tr_slv <= 0) continue;

                    // A missing SLD return period defaults to 10. Each frequency is a reciprocal
                    // of a return period bounded below at 10, so none exceeds 0.1.
                    if (verifica.Tr_sld <= 0) verifica.Tr_sld = 10;
                    Tmp = Math.Max(verifica.Tr_slv, 10);
                    verifica.lamda_SLV = 1 / Tmp;
                    Tmp = Math.Max(0.49 * verifica.Tr_sld, 10);
                    verifica.lamda_SLD = 1 / Tmp;
                    // lamda_SLD ends up as 1/max(min(Tr_slv, Tr_sld), 10). Example: Tr_slv = 200
                    // and Tr_sld = 50 give lamda_SLV = 0.005, lamda_SLD = 0.02, lamda_SLO =
                    // 1/29.94 ≈ 0.0334, and lamda_SLC = lamda_SLR = 0.00245.
                    Tmp = Math.Max((Math.Min(verifica.Tr_slv, verifica.Tr_sld)), 10);
                    verifica.lamda_SLD = 1 / Tmp;
                    Tmp = Math.Max((Math.Min(verifica.Tr_slv, verifica.Tr_sld)) / 1.67, 10);
                    verifica.lamda_SLO = 1 / Tmp;
                    verifica.lamda_SLC = 0.49 * verifica.lamda_SLV;
                    verifica.lamda_SLR = verifica.lamda_SLC;
                    verifica.lamda_SLID = 0;

                    double Pm = 0.0;
                    Double[] CR =
                    {
                    verifica.CR_SLR,
                    verifica.CR_SLC,
                    verifica.CR_SLV,
                    verifica.CR_SLD,
                    verifica.CR_SLO,
                    verifica.CR_SLID
                };

                    double[] lamda = new double[]{
                       verifica.lamda_SLR,
                       verifica.lamda_SLC,
                       verifica.lamda_SLV,
                       verifica.lamda_SLD,
                       verifica.lamda_SLO,
                       verifica.lamda_SLID
                };
                    double media;

                    media = 0.0;
                    // PAM starts from the SLR rectangle lamda_SLR*CR_SLR. Trapezoids follow for
                    // the pairs (SLC,SLV), (SLV,SLD) and (SLD,SLO), since the loop runs for i =
                    // 1..3; the SLO-SLID pair is not included, and only positive pieces are added.
                    // With the example: 0.245 + 65*0.00255 + 32.5*0.015 + 11*0.0134 ≈ 1.046.
                    Tmp = verifica.lamda_SLR * verifica.CR_SLR;
                    Pm += Tmp;
                    for (i = 1; i < CR.Length - 2; i++)
                    {
                        media = (CR[i] + CR[i + 1]) / 2;
                        Tmp = lamda[i + 1] - lamda[i];
                        Tmp *= media;
                        if (Tmp > 0)
                            Pm += Tmp;
                    }
                    verifica.PAM = Math.Round(Pm, 4);
                    verifica.sismabonus_classe_PAM = clFunctionsGen.classe_sisma_bonus_PAM_get_class_num(verifica.PAM);
                    // IS-V is the smaller of Csic[1] and Csic[2] and goes to the lookup as a
                    // percentage. The overall class is the larger of the two class numbers.
                    verifica.Isv = Math.Min(verifica.Csic[1], verifica.Csic[2]);
                    verifica.sismabonus_classe_RS = clFunctionsGen.classe_sisma_bonus_ISV_get_class_num(100 * verifica.Isv);
                    verifica.sismabonus_classe = Math.Max(verifica.sismabonus_classe_PAM, verifica.sismabonus_classe_RS);
                    // Appends a blank line, a heading and five result lines. commenti is not
                    // cleared here, so the lines pile up if the method runs again on the same
                    // check objects.
                    ss = "";
                    verifica.commenti.Add(ss);
                    ss = "CLASSIFICAZIONE SISMICA (Sismabonus)";
                    verifica.commenti.Add(ss);
                    ss = "classe : " + clFunctionsGen.classe_sisma_bonus(verifica.sismabonus_classe);
                    verifica.commenti.Add(ss);
                    ss = "  - PAM(%CR) : " + Math.Round(verifica.PAM, 2).ToString() + "%";
                    verifica.commenti.Add(ss);
                    ss = "  - classe PAM : " + clFunctionsGen.classe_sisma_bonus_PAM(verifica.sismabonus_classe_PAM);
                    verifica.commenti.Add(ss);
                    ss = "  - IS-V : " + Math.Round(verifica.Isv * 100.0, 2).ToString() + "%"; ;
                    verifica.commenti.Add(ss);
                    ss = "  - classe IS-V : " + clFunctionsGen.classe_sisma_bonus_ISV(verifica.sismabonus_classe_RS);
                    verifica.commenti.Add(ss);
                }
                catch (Exception exc)
                {
                    // The message names the failing check by numero; the other checks are still
                    // classified.
                    MessageBox.Show("Impossibile eseguire la classificazione sismica per la verifica n." + verifica.numero.ToString()
                                       + ":\n\n" + exc.Message, "classif. sismica",
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills Agmin and Agmax from MatrixParSis row 0, columns 0 and 8, when they are zero, and
        /// aborts if Agmax is still zero. When a classification is asked for without SLD checks,
        /// Yes turns SLD on, No turns the classification off and Cancel aborts. The classification
        /// then runs last, on the rebuilt checks, even if verifica_collasso returned early.
        /// </summary>
        public void verifiche_esegui_tutte(string options)
        {
            string q = "";
            if (Progetto.Agmin == 0)
                Progetto.Agmin = Progetto.MatrixParSis[0, 0];
            if (Progetto.Agmax == 0)
                Progetto.Agmax = Progetto.MatrixParSis[0, 8];
            if (Progetto.Agmax == 0)
            {
                MessageBox.Show("Attenzione! mancano i dati delle PGA min e max delle mappe INGV. \n Verificare i parametri sismici o ricaricare i dati dalle mappeINGV");
                return;
            }

            if (Progetto.settings.Verifica_SLD == 0 && Progetto.settings.Calcola_classe_sisma_bonus == 1)
            {
                q = "Attenzione! Non è possibile eseguire il calcolo della classificazione sismica senza le verifiche SLD.\n\n";
                q = q + "Vuoi attivare in automatico ora la verifica SLD?\n\nNo : viene disattivato il calcolo della classificazione sismica";
                DialogResult res = MessageBox.Show(q, "classificazione sismica", MessageBoxButtons.YesNoCancel);
                if (res == DialogResult.Cancel) return;
                if (res == DialogResult.Yes)
                    Progetto.settings.Verifica_SLD = 1;
                else
                    Progetto.settings.Calcola_classe_sisma_bonus = 0;
            }

            compila_msTV("verifiche", 0);
            elimina_file_dati_verifica_txt();
            verifica_collasso("", options);
            verifiche_calcola_classe_sismica();
        }
        /// <summary>
        /// mode "old" selects the older overturning routine. An options string containing
        /// "noaskver" skips the prompt about inactive checks. Returns without changes when Agmax is
        /// missing or when the user declines the prompt.
        /// </summary>
        public void verifica_collasso(string mode, string options = "")
        {
            if (Progetto.Agmin == 0)
                Progetto.Agmin = Progetto.MatrixParSis[0, 0];
            if (Progetto.Agmax == 0)
                Progetto.Agmax = Progetto.MatrixParSis[0, 8];
            if (Progetto.Agmax == 0)
            {
                MessageBox.Show("Attenzione! mancano i dati delle PGA min e max delle mappe INGV. \n Verificare i parametri sismici o ricaricare i dati dalle mappeINGV");
                return;
            }
            report.Clear();
            int i = 0;

            // Number of floors taken as the count of piani entries minus one, e.g. 4 entries give
            // 3.
            Progetto.T1_numpiani = piani.Count - 1;

            // Runs before the list is cleared, so it deletes the image files of the previous
            // checks. The check index goes before the extension: "ver.png" with i = 2 becomes
            // "ver2.png"; only the first two dot-separated parts are kept.
            for (i = 0; i < (verifiche.Count); i++)
            {
                string[] s = Stampa.ImgVerifiche.Split('.');
                string p = s[0] + i.ToString() + "." + s[1];
                if (System.IO.File.Exists(p))
                    System.IO.File.Delete(p);
            }


            // Asks for each check with stampa != 1 until the user answers No. No returns before
            // anything has been cleared; with "noaskver" the loop exits at once.
            foreach (clVerifica v in verifiche)
            {
                if (options.Contains("noaskver")) break;
                if (v == null || v.stampa == 1) continue;

                string q = "ATTENZIONE!\n Sono presenti verifiche impostate come non 'attive', cioè escluse dal calcolo dei coeff. minimi e dalle stampe.\n\n";
                q = q + "Con il calcolo tutte le verifiche verranno rigenerate in automatico e impostate di default come attive.\n\nVuoi continuare?";
                DialogResult res = MessageBox.Show(q, "verifiche", MessageBoxButtons.YesNo);
                if (res == DialogResult.No) return;

            }
            // From here the previous checks are discarded and the combo box holds only its header
            // until the new checks are run.
            verifiche.Clear();
            tsbTop_cboVer.Items.Clear();
            tsbTop_cboVer.Items.Add("ver. n.");
            if (this.tsbLeft_Schema.Checked)
                this.tsbLeft_Schema.Checked = false;

            // Redraws and recomputes spectrum points, wall loads and tie capacities, and resets
            // every tie's SLV force, before any check is generated.
            this.disegna_struttura();
            calcola_punti_spettro();

            Calcola_dati_struttura();

            foreach (clTirante t in tiranti)
            {
                if (t == null) continue;
                t.Ftot_slv = 0;
            }
            DialogResult msg;
            // Only num_collasso 1 generates and runs checks. Any other value leaves verifiche
            // empty, and the message reports 0 checks.
            switch (Progetto.num_collasso)
            {
                case 1:
                    determina_verifiche_ribaltamento();
                    // Composite overturning checks with no fracture lines defined: Cancel and Yes
                    // both return with only the overturning checks generated and none of them run;
                    // No carries on without lines.
                    if (verifiche.FindAll(v => v.meccanismo == "ribaltamento composto").Count > 0 && LineeDistacco.Count == 0)
                    {
                        msg = MessageBox.Show("Attenzione! presenza di possibili meccanismi composti. \n Non sono state definite linee di frattura. \n vuoi definirle ora?", "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (msg == DialogResult.Cancel) return;
                        if (msg == DialogResult.Yes)
                        {
                            MessageBox.Show("Rilanciare le \"Verifiche\" al temine della procedura", "warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    determina_verifiche_flessione_verticale();

                    // When single-wall vertical bending is not automatic, candidates are counted
                    // and the user is asked. Yes stores true in the settings, so later runs
                    // generate these checks without asking again.
                    if (!Progetto.settings.VerFlessioneSingolaAuto)
                    {
                        i = determina_numero_verifiche_flessione_verticale_singola();
                        if (i > 0)
                        {
                            string q1 = "Sono stati individuati " + i.ToString() + " possibili meccanismi di ";
                            q1 += "flessione verticale di pareti singole.\n Vuoi attivare queste verifiche in automatico?";
                            msg = MessageBox.Show(q1, "warning", MessageBoxButtons.YesNo);
                            if (msg == DialogResult.Yes)
                            {
                                Progetto.settings.VerFlessioneSingolaAuto = true;
                            }
                        }
                    }
                    if (Progetto.settings.VerFlessioneSingolaAuto)
                        determina_verifiche_flessione_verticale_singola();
                    // Runs each check according to its meccanismo string. For the overturning
                    // checks, mode "old" runs verifica_ribaltamento_old2, and runs
                    // verifica_ribaltamento as well when Norma is 1; any other mode runs only
                    // verifica_ribaltamento. A meccanismo not matched here is neither run nor
                    // listed in the combo box.
                    foreach (clVerifica v in verifiche)
                    {
                        if (v.meccanismo == "ribaltamento")
                        {
                            if (mode != "old" || Progetto.Norma == 1)
                                verifica_ribaltamento(v);
                            if (mode == "old")
                                verifica_ribaltamento_old2(v);
                            tsbTop_cboVer.Items.Add(v.numero + " - ribaltamento");
                        }
                        if (v.meccanismo == "ribaltamento composto")
                        {
                            if (mode != "old" || Progetto.Norma == 1)
                                verifica_ribaltamento(v);
                            if (mode == "old")
                                verifica_ribaltamento_old2(v);
                            tsbTop_cboVer.Items.Add(v.numero + " - ribaltamento composto");
                        }
                        if (v.meccanismo == "flessione verticale old")
                        {
                            verifica_flessione_verticale_old3(v);
                            tsbTop_cboVer.Items.Add(v.numero + " - flessione verticale old");
                        }
                        if (v.meccanismo == "flessione verticale")
                        {
                            verifica_flessione_verticale(v);
                            tsbTop_cboVer.Items.Add(v.numero + " - flessione verticale");
                        }
                        if (v.meccanismo == "flessione verticale singola")
                        {
                            verifica_flessione_verticale_singola(v);
                            tsbTop_cboVer.Items.Add(v.numero + " - flessione verticale singola");
                        }
                    }
                    break;
            }

            // The tree views are refreshed after all checks have run, and the report opens
            // automatically if ReportAuto is set.
            compila_TV("");
            MessageBox.Show("sono state eseguite " + verifiche.Count.ToString() + " verifiche");
            compila_msTV("verifiche", 0);
            if (Settings.ReportAuto) show_report(0);
        }

        /// <summary>
        /// Walks the primary walls from the last index down and stops at the first with vincolata
        /// != 0, by setting i to -1. Each unconstrained wall adds its number to a growing array, so
        /// its overturning check covers it plus every wall visited before it. After that, composite
        /// checks are derived from active detachment lines.
        /// </summary>
        public void determina_verifiche_ribaltamento()
        {
            double YCi = -1;
            int i = 0, h = 0;
            int[] vett_num_parete = new int[0]; bool c9 = false;
            clParete p_att = new clParete();
            clParete p_att_cantonale = new clParete();
            clVerifica v = new clVerifica();
            List<clParete> pareti_primarie = clFunctionsGen.find_parete_all("primaria", 0, 0, ref pareti);

            if (pareti_primarie.Count < 1) return;

            // The schema of each detachment line is drawn with the control hidden, then the full
            // structure is redrawn.
            VD1.Visible = false;
            foreach (clLineaDistacco l in LineeDistacco)
            {
                disegna_schema(false, l.allineamento);
            }
            VD1.Visible = true;
            disegna_struttura();

            List<clVerifica> v_cantonali = new List<clVerifica>();
            for (i = pareti_primarie.Count - 1; i > -1; i += -1)
            {
                p_att = pareti_primarie[i];
                if (p_att.vincolata != 0)
                {
                    i = -1;
                }
                else
                {
                    YCi = p_att.z;
                    int num = p_att.numero;
                    // A new array is allocated at each step, so a check's paretiN keeps its own
                    // wall set and is not changed when later walls are added.
                    int[] newarray = new int[vett_num_parete.GetLength(0) + 1];
                    System.Array.Copy(vett_num_parete, newarray, vett_num_parete.GetLength(0));
                    vett_num_parete = newarray;
                    vett_num_parete[vett_num_parete.GetLength(0) - 1] = p_att.numero;
                    //************* cantonali *************
                    if (Progetto.settings.VerCantonaliAuto > 0)
                    {
                        // c9 becomes true if any wall in the accumulated set has at least one
                        // "cantonale" wall attached.
                        c9 = false;
                        for (h = 0; h < vett_num_parete.GetLength(0); h++)
                        {
                            p_att_cantonale = clFunctionsGen.find_parete(vett_num_parete[h], ref pareti_primarie);
                            if (clFunctionsGen.find_parete_all("cantonale", p_att_cantonale.numero, 0, ref pareti).Count > 0)
                                c9 = true;
                        }
                    }
                    v = new clVerifica();
                    v.meccanismo = "ribaltamento";
                    v.Hpci = YCi;
                    v.paretiN = vett_num_parete;
                    v.Xci = p_att.dyf + p_att.eccXci;
                    // VerCantonaliAuto 0 or 2 always adds the check to verifiche; 1 adds it only
                    // when no corner wall is involved. Otherwise it goes to v_cantonali, numbered
                    // separately from 1.
                    if (Progetto.settings.VerCantonaliAuto == 0 ||
                        Progetto.settings.VerCantonaliAuto == 2 ||
                        (c9 == false && Progetto.settings.VerCantonaliAuto == 1))
                    {
                        v.numero = verifiche.Count + 1;
                        verifiche.Add((clVerifica)v);
                    }
                    else
                    {
                        v.numero = v_cantonali.Count + 1;
                        v_cantonali.Add(v);
                    }
                    if (Progetto.settings.VerCantonaliAuto == 2 ||
                        (c9 == true && Progetto.settings.VerCantonaliAuto == 1))
                    {
                        foreach (clLineaDistacco lin in LineeDistacco)
                        {
                            if (lin.attiva != 1) continue;
                            Double Ymin = lin.Ymin;
                        }
                    }
                }
            }

            // Warns that corner walls are ignored when the model has some but no detachment lines
            // are defined.
            if (Progetto.settings.VerCantonaliAuto > 0 &&
                pareti_primarie.Count < pareti.Count &&
                LineeDistacco.Count == 0 &&
                clFunctionsGen.find_parete_all("cantonale", 0, 0, ref pareti).Count > 0)
            {
                string q = "Attenzione! \nNel modello sono presenti dei cantonali ma non sono state definite delle linee di distacco (frattura).\n";
                q = q + "La presenza dei cantonali non sarà tenuta in considerazione.\n\n";
                q = q + "Nota: per definire le linee di frattura => \n - selezionare il cantonale\n- menu 'inserisci' => linea di frattura";
                MessageBox.Show(q, "cantonali", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //************************************************
            // meccanismi di ribaltamento del singolo muro
            List<clVerifica> r_muro = clFunctionsGen.find_verifiche_all("ribaltamento", "", 0, ref verifiche);
            // Overturning checks in verifiche are the base set, or those in v_cantonali when
            // verifiche has none. Each base check uses only the active lines with Ymin <= Hpci.
            if (r_muro.Count == 0 && v_cantonali.Count > 0)
                r_muro = clFunctionsGen.find_verifiche_all("ribaltamento", "", 0, ref v_cantonali);
            List<clLineaDistacco> line_att_valid = new List<clLineaDistacco>();
            List<clLineaDistacco> line_composite = new List<clLineaDistacco>();
            List<clLineaDistacco> line_scatola = new List<clLineaDistacco>();
            List<int> indici = new List<int>();
            foreach (clVerifica rr in r_muro)
            {
                line_att_valid = new List<clLineaDistacco>();
                line_composite = new List<clLineaDistacco>();
                line_scatola = new List<clLineaDistacco>();
                foreach (clLineaDistacco lin_all in LineeDistacco)
                {
                    if (lin_all.attiva != 1) continue;
                    if (lin_all.Ymin > rr.Hpci) continue;
                    line_att_valid.Add(lin_all);
                    if (lin_all.allineamento == 2) line_composite.Add(lin_all);
                    if (lin_all.allineamento == 3) line_scatola.Add(lin_all);
                }

                // Each composite line (allineamento 2) gives one check alone plus one paired with
                // each box line (allineamento 3), and each box line also gives one check alone. So
                // 2 composite lines and 1 box line give 2 + 2 + 1 = 5 checks per base check. All
                // of them share the base check's paretiN array.
                foreach (clLineaDistacco l_comp in line_composite)
                {
                    v = new clVerifica();
                    v.meccanismo = "ribaltamento composto";
                    v.numero = verifiche.Count + 1;
                    v.Hpci = rr.Hpci;
                    v.paretiN = rr.paretiN;
                    v.LineeDistaccoList.Add(l_comp.numero);
                    v.Xci = rr.Xci;
                    verifiche.Add(v);

                    foreach (clLineaDistacco l_scatola in line_scatola)
                    {
                        v = new clVerifica();
                        v.meccanismo = "ribaltamento composto";
                        v.numero = verifiche.Count + 1;
                        v.Hpci = rr.Hpci;
                        v.paretiN = rr.paretiN;
                        v.LineeDistaccoList.Add(l_comp.numero);
                        v.LineeDistaccoList.Add(l_scatola.numero);
                        v.Xci = rr.Xci;
                        verifiche.Add(v);
                    }
                }
                foreach (clLineaDistacco l_scatola in line_scatola)
                {
                    v = new clVerifica();
                    v.meccanismo = "ribaltamento composto";
                    v.numero = verifiche.Count + 1;
                    v.Hpci = rr.Hpci;
                    v.paretiN = rr.paretiN;
                    v.LineeDistaccoList.Add(l_scatola.numero);
                    v.Xci = rr.Xci;
                    verifiche.Add(v);
                }
            }
        }

        /// <summary>
        /// Adds one single-wall vertical bending check for each primary wall that has a vault
        /// thrust (volta_Fo != 0), a tie at either end or vincolata == 1. It uses that wall's
        /// height as Hpci and half its thickness, negated, as Xci. Walls are visited in the current
        /// order of pareti.
        /// </summary>
        public void determina_verifiche_flessione_verticale_singola()
        {
            clVerifica verif = new clVerifica();
            foreach (clParete p in pareti)
            {
                if (p.tipo != "primaria") continue;
                clTirante tir = tiranti.Find(t => t.numero_parete_in == p.numero || t.numero_parete_fin == p.numero);
                if (p.volta_Fo == 0 && tir == null && p.vincolata != 1) continue;
                verif = new clVerifica();
                verif.meccanismo = "flessione verticale singola";
                verif.numero = verifiche.Count + 1;
                verif.paretiN = new Int32[1];
                verif.paretiN[0] = p.numero;
                verif.Hpci = p.z;
                verif.Xci = -p.s / 2;
                verifiche.Add(verif);
            }
        }

        /// <summary>
        /// Applies the same filter as determina_verifiche_flessione_verticale_singola and only
        /// counts the walls, so for the same state the result equals the number of checks that
        /// method would add.
        /// </summary>
        public int determina_numero_verifiche_flessione_verticale_singola()
        {
            clVerifica verif = new clVerifica();
            int c = 0;
            foreach (clParete p in pareti)
            {
                if (p.tipo != "primaria") continue;
                clTirante tir = tiranti.Find(t => t.numero_parete_in == p.numero || t.numero_parete_fin == p.numero);
                if (p.volta_Fo == 0 && tir == null && p.vincolata != 1) continue;
                c++;
            }
            return c;
        }

        /// <summary>
        /// Sorts the primary walls by height and walks down from the highest. vincolato latches
        /// true at the top wall when it is constrained, or at the first wall that is constrained or
        /// tied. From then on, each wall whose next lower wall is unconstrained gives two checks,
        /// "flessione verticale" and "flessione verticale new", on the pair [lower, current].
        /// </summary>
        public void determina_verifiche_flessione_verticale_old()
        {
            List<clParete> pareti_primarie;
            double YCi = -1;
            int i = 0;
            int[] vett_num_parete = new int[0];
            clParete p_att = new clParete();
            clTirante t = new clTirante();
            clParete p_next = new clParete();
            bool vincolato = false;
            clVerifica v = new clVerifica();

            pareti_primarie = pareti.FindAll(p => p.tipo == "primaria");
            calcola_riordina_pareti_H(pareti_primarie);
            if (pareti_primarie.Count < 1) return;
            if (pareti_primarie[pareti_primarie.Count - 1].vincolata == 1)
                vincolato = true;

            for (i = pareti_primarie.Count - 1; i > -1; i += -1)
            {
                p_att = pareti_primarie[i];
                t = tiranti.Find(tir => tir.numero_parete_in == p_att.numero || tir.numero_parete_fin == p_att.numero);
                if (!vincolato)
                {
                    if (p_att.vincolata == 1 || t != null)
                        vincolato = true;
                }
                if (i > 0)
                {
                    if (vincolato)
                    {
                        p_next = pareti_primarie[i - 1];
                        if (p_next.vincolata == 0)
                        {
                            YCi = p_att.z;
                            int num = p_att.numero;
                            int[] newarray = null;
                            newarray = new int[2];
                            System.Array.Copy(vett_num_parete, newarray, vett_num_parete.GetLength(0));
                            vett_num_parete = newarray;
                            vett_num_parete[1] = p_att.numero; vett_num_parete[0] = p_next.numero;
                            v = new clVerifica();
                            v.meccanismo = "flessione verticale";
                            v.numero = verifiche.Count + 1;
                            v.Hpci = YCi;
                            v.paretiN = vett_num_parete;
                            // Xci is the larger of the two walls' dyf - eccXci values; both checks
                            // of a pair share the same two-element array.
                            v.Xci = p_att.dyf - p_att.eccXci;
                            double Xci_1 = p_next.dyf - p_next.eccXci;
                            if (Xci_1 > v.Xci) v.Xci = Xci_1;
                            verifiche.Add((clVerifica)v);
                            v = new clVerifica();
                            v.meccanismo = "flessione verticale new";
                            v.numero = verifiche.Count + 1;
                            v.Hpci = YCi;
                            v.paretiN = vett_num_parete;
                            v.Xci = p_att.dyf - p_att.eccXci;
                            Xci_1 = p_next.dyf - p_next.eccXci;
                            if (Xci_1 > v.Xci) v.Xci = Xci_1;
                            verifiche.Add((clVerifica)v);
                        }
                        else
                            vincolato = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the primary walls by height and walks down from the highest. Each wall that is
        /// constrained or tied starts a group with the lower unconstrained, untied walls under it,
        /// stopping before the next constrained or tied one, which later starts a group of its own.
        /// </summary>
        public void determina_verifiche_flessione_verticale()
        {
            List<clParete> pareti_primarie, pareti_inferiori;
            double YCi = -1;

            int i = 0, j = 0, k = 0;
            int[] vett_num_parete = new int[0];
            int n_pareti = 0;
            clParete p_att = new clParete();
            clParete p_next = new clParete();
            clTirante t = new clTirante();
            bool presenza_tiranti = false;
            clVerifica v = new clVerifica();

            pareti_primarie = pareti.FindAll(p => p.tipo == "primaria");
            calcola_riordina_pareti_H(pareti_primarie);
            if (pareti_primarie.Count < 1) return;
            if (pareti_primarie[pareti_primarie.Count - 1].vincolata == 1)
                presenza_tiranti = true;

            for (i = pareti_primarie.Count - 1; i > -1; i += -1)
            {
                p_att = pareti_primarie[i];
                t = tiranti.Find(tir => tir.numero_parete_in == p_att.numero || tir.numero_parete_fin == p_att.numero);
                if (p_att.vincolata == 1 || t != null)
                {
                    pareti_inferiori = new List<clParete>();
                    pareti_inferiori.Add(p_att);
                    for (k = i - 1; k > -1; k += -1)
                    {
                        p_next = pareti_primarie[k];
                        t = tiranti.Find(tir => tir.numero_parete_in == p_next.numero || tir.numero_parete_fin == p_next.numero);
                        if (p_next.vincolata == 1 || t != null)
                            break;
                        else
                            pareti_inferiori.Add(p_next);
                    }
                    n_pareti = pareti_inferiori.Count;
                    vett_num_parete = new int[n_pareti];
                    for (k = n_pareti - 1; k > -1; k += -1)
                        vett_num_parete[k] = pareti_inferiori[k].numero;

                    // A group of n walls gives n - 1 checks at the heights of the first n - 1
                    // walls, all sharing one array, and a lone wall gives none. Example: walls at
                    // z = 600, 300 and 0 with only the top one tied give checks at Hpci 600 and
                    // 300. Xci is not set here.
                    for (j = 0; j < n_pareti - 1; j++)
                    {
                        YCi = pareti_inferiori[j].z;
                        p_next = pareti_inferiori[j];
                        v = new clVerifica();
                        v.meccanismo = "flessione verticale";
                        v.numero = verifiche.Count + 1;
                        v.Hpci = YCi;
                        v.paretiN = vett_num_parete;
                        verifiche.Add((clVerifica)v);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds overturning checks from Progetto.Pyci: 0 gives one check at Hpci 0; -1 gives
        /// one for each entry of ListH_notevoli below H; a positive value gives one at Pyci; values
        /// below -1 step Hpci by multiples of Pyci. Checks are numbered from verifiche.Count, so
        /// the first is 0. They are then sorted with VerificheComparer, Csic minima are computed
        /// and the schema is drawn.
        /// </summary>
        public void verifica_collassoold()
        {

            report.Clear();
            int i = 0; Double qt = 0;
            verifiche.Clear();
            clVerifica v = new clVerifica(); v.numero = 1; double ffi;
            switch (Progetto.num_collasso)
            {
                case 1:
                    if (Progetto.Pyci == 0)
                    {
                        v = new clVerifica();
                        v.numero = verifiche.Count;
                        v.Hpci = 0;
                        verifica_ribaltamento(v);
                        verifiche.Add(v);
                    }
                    if (Progetto.Pyci < -1)
                    {
                        for (i = 0; i < Math.Floor(Progetto.H / Progetto.Pyci); i++)
                        {
                            v = new clVerifica();
                            v.numero = verifiche.Count;
                            qt = i * Progetto.Pyci;
                            v.commenti.Add("H pci: " + qt.ToString() + "cm \n");
                            verifica_ribaltamento(v);
                            v.Hpci = qt;
                            verifiche.Add(v);
                        }
                    }
                    if (Progetto.Pyci == -1)
                    {
                        foreach (double x in ListH_notevoli)
                        {
                            ffi = (double)x;
                            if (ffi < Progetto.H)
                            {
                                v = new clVerifica();
                                v.numero = verifiche.Count;
                                verifica_ribaltamento(v);
                                v.commenti.Add("H pci: " + (ffi).ToString() + " cm \n");
                                v.Hpci = ffi;
                                verifiche.Add(v);
                            }
                        }
                    }
                    if (Progetto.Pyci > 0)
                    {
                        v = new clVerifica();
                        v.numero = verifiche.Count;
                        verifica_ribaltamento(v);
                        v.Hpci = Progetto.Pyci;
                        verifiche.Add(v);
                    }
                    VerificheComparer comparer = new VerificheComparer();
                    verifiche.Sort(comparer);
                    break;
            }
            calcola_Csic_min();
            disegna_schema(false, 0);

            if (Settings.ReportAuto) show_report(0);
        }
        /// <summary>
        /// For each wall, loads are computed before its discharge; the tie maximum forces are
        /// computed only after every wall has been processed.
        /// </summary>
        public void Calcola_dati_struttura()
        {
            Progetto.T1_numpiani = piani.Count - 1;
            foreach (clParete p in pareti)
            {
                calcola_carichi(p);
                calcola_scarico_pareti(p);
            }
            foreach (clTirante t in tiranti)
            {
                calcola_Fmax_tirante(t);
            }
        }
        private void calcola_aggregato_csic_pareti_da_piano(int npiano)
        {

        }
    }
}
