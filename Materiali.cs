/*
 * Holds a masonry material's input values and derives its design strengths and moduli when they
 * are read, scaled by a confidence factor and by improvement coefficients whose formula depends on
 * Norma. fd, fvd0, fv0d, Ed and Gd pull from FC, T2_cf, T2_cv and T2_cEG. Each of those four
 * returns its explicit override when that override is positive and otherwise computes from the T2_
 * factors. The derived properties have empty setters and ignore assignment. xml_write emits the
 * stored inputs as child elements, and xml_read parses them back from a string whose field
 * elements sit at its top level.
 */
namespace elraTro
{
    using System;
    using System.Xml;

    public class clMateriale
    {
        /// <summary>
        /// Scratch value shared by fd, T2_cEG, T2_cf and T2_cv. Each of these getters overwrites
        /// it, so it only holds the result of whichever ran last; reading fd also overwrites it
        /// through T2_cf.
        /// </summary>
        private double x;

        public string descrizione = "";
        public int numero;
        public int numT11D;
        public string num_archivio_CDS = "";
        public VDProLib5.VdConstFill fillmode;
        public string nome;
        public string descr2 = "";
        public string hatchBlock = "BRICK";
        public string pencolor = "(139,46,1)";
        public bool carMecc_auto = true;
        public double gamma = 20.0;
        /// <summary>
        /// 0 selects the first formula in each T2_ coefficient getter and any other value selects
        /// the second. xml_read sets 0 when the element is missing, not this default of 1.
        /// </summary>
        public int Norma = 1;
        public double E;
        public double G;
        public double fk;
        public double fvk0;
        public double fv0;
        /// <summary>
        /// Divisor next to FC in fd, fvd0 and fv0d.
        /// </summary>
        public double gm = 2.0;
        public double duT = 0.004;
        public double duf = 0.006;
        public double beta = 1.0;
        /// <summary>
        /// Used for FC only while FC_espl is not positive: 1 gives 1.35, 2 gives 1.2 and any other
        /// value gives 1.
        /// </summary>
        public int LC = 2;
        public int LC3 = 1;
        public double FC_espl;
        public XmlNode XMaterialeCDS;
        public int n_tab11D;
        /// <summary>
        /// With all of these factors at 1.0, each coefficient getter below evaluates to 1.0.
        /// </summary>
        public double T2_malta_buona = 1.0;
        public double T2_giunti_sottili = 1.0;
        public double T2_ricorsi_listature = 1.0;
        public double T2_connessione_trasversale = 1.0;
        public double T2_nucleo_scadente = 1.0;
        public double T2_iniezioni_malta = 1.0;
        public double T2_intonaco_armato = 1.0;
        public double T2_ristilatura_armata = 1.0;
        /// <summary>
        /// When one of these is positive, the matching coefficient getter returns it as is and
        /// skips its formula; 0 or less means not set.
        /// </summary>
        public double T2_cEG_espl;
        public double T2_cf_espl;
        public double T2_cv_espl;
        /// <summary>
        /// Upper bound used by the second branch of each coefficient getter when
        /// T2_ristilatura_armata, T2_intonaco_armato and T2_iniezioni_malta sum to more than 3. At
        /// its default of 1.0 it pulls any larger product down to 1.0.
        /// </summary>
        public double T2_max_2019 = 1.0;
        public double[] fm_T8A21;
        public double[] t0_T8A21;
        public double[] E_T8A21;
        public double[] G_T8A21;

        /// <summary>
        /// Returns fk. The empty setter discards assignments, as in every derived property below.
        /// </summary>
        public double fm
        {
            get { return fk; }
            set { }
        }
        /// <summary>
        /// Example: beta 1 and all T2_ factors 1, so T2_cf is 1; fk 3.0, LC 2 (FC 1.2) and gm 2.0
        /// give 3.0/(1.2·2.0) = 1.25, rounded to two decimals.
        /// </summary>
        public double fd
        {
            get
            {
                x = beta * T2_cf * fm / (FC * gm);
                return Math.Round(x, 2);
            }
            set { }
        }
        /// <summary>
        /// Same shape as fd but uses T2_cv and fvk0; fv0d below swaps in fv0.
        /// </summary>
        public double fvd0
        {
            get { return Math.Round(beta * T2_cv * fvk0 / (FC * gm), 2); }
            set { }
        }
        public double fv0d
        {
            get { return Math.Round(beta * T2_cv * fv0 / (FC * gm), 2); }
            set { }
        }
        /// <summary>
        /// Returns fvk0 as is, with no beta, FC or gm applied.
        /// </summary>
        public double tau0
        {
            get { return fvk0; }
            set { }
        }
        /// <summary>
        /// Only beta and T2_cEG scale E here, with no FC or gm, and the division by 1.0 changes
        /// nothing; Gd does the same for G.
        /// </summary>
        public double Ed
        {
            get { return Math.Round(beta * T2_cEG * E / 1.0, 2); }
            set { }
        }
        public double Gd
        {
            get { return Math.Round(beta * T2_cEG * G / 1.0, 2); }
            set { }
        }
        public double FC
        {
            get
            {
                // Example: FC_espl 0 with LC 3 gives 1.
                if (FC_espl > 0)
                    return FC_espl;
                switch (LC)
                {
                    case 1:
                        return 1.35;
                    case 2:
                        return 1.2;
                    default:
                        return 1;
                }
            }
            set { }
        }
        public double T2_cEG
        {
            get
            {
                if (T2_cEG_espl > 0)
                    return T2_cEG_espl;

                // With Norma 0 the base is T2_malta_buona·T2_giunti_sottili·T2_nucleo_scadente. A
                // T2_iniezioni_malta above 1 takes the place of T2_malta_buona, and a
                // T2_intonaco_armato above 1 multiplies in on top.
                if (Norma == 0)
                {
                    x = T2_malta_buona * T2_giunti_sottili * 1.0;
                    x *= T2_nucleo_scadente;
                    // Dividing by T2_malta_buona swaps that factor out rather than stacking both
                    // factors.
                    if (T2_iniezioni_malta > 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato > 1)
                        x = x * T2_intonaco_armato;
                }
                else
                {
                    // Example: T2_malta_buona 1.5, T2_connessione_trasversale 1.5,
                    // T2_iniezioni_malta 2 and the others 1 give 2.25, then 2.25·2/1.5 = 3.0, then
                    // ·1. Since 1+1+2 = 4 > 3, the cap returns min(3.0, T2_max_2019), which is 1.0
                    // at the default.
                    x = T2_malta_buona * T2_connessione_trasversale;
                    if (T2_iniezioni_malta > 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato > 1)
                        x = x * T2_intonaco_armato / T2_connessione_trasversale;
                    x *= T2_ristilatura_armata;
                    // The sum passes 3 whenever one of the three is above 1 while the others stay
                    // at 1, but a factor below 1 can offset a raise elsewhere.
                    if ((T2_ristilatura_armata + T2_intonaco_armato + T2_iniezioni_malta) > 3)
                        x = Math.Min(x, T2_max_2019);

                }

                return x;
            }
            set { }
        }
        public double T2_cf
        {
            get
            {
                if (T2_cf_espl > 0)
                    return T2_cf_espl;

                // All five base factors multiply here. The replacements fire on any value other
                // than 1, including values below 1. This branch applies neither
                // T2_ristilatura_armata nor the T2_max_2019 cap.
                if (Norma == 0)
                {
                    x = T2_malta_buona * T2_giunti_sottili * 1.0;
                    x *= T2_ricorsi_listature;
                    x *= T2_connessione_trasversale;
                    x *= T2_nucleo_scadente;
                    if (T2_iniezioni_malta != 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato != 1)
                        x = x * T2_intonaco_armato / T2_connessione_trasversale;
                }
                else
                {
                    // Same as the second branch of T2_cEG, except that T2_ricorsi_listature joins
                    // the base product.
                    x = T2_malta_buona * T2_ricorsi_listature * T2_connessione_trasversale;
                    if (T2_iniezioni_malta > 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato > 1)
                        x = x * T2_intonaco_armato / T2_connessione_trasversale;
                    x *= T2_ristilatura_armata;
                    if ((T2_ristilatura_armata + T2_intonaco_armato + T2_iniezioni_malta) > 3)
                        x = Math.Min(x, T2_max_2019);
                }

                return x;
            }
            set { }
        }
        public double T2_cv
        {
            get
            {
                if (T2_cv_espl > 0)
                    return T2_cv_espl;

                if (Norma == 0)
                {
                    // T2_giunti_sottili counts for only half its distance from 1 here, so 1.5
                    // becomes 0.5·(1.5+1) = 1.25.
                    x = T2_malta_buona * 0.5 * (T2_giunti_sottili + 1) * 1.0;
                    x *= T2_ricorsi_listature;
                    x *= T2_connessione_trasversale;
                    x *= T2_nucleo_scadente;
                    if (T2_iniezioni_malta != 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato != 1)
                        x = x * T2_intonaco_armato / T2_connessione_trasversale;
                }
                else
                {
                    // Identical to the second branch of T2_cf.
                    x = T2_malta_buona * T2_ricorsi_listature * T2_connessione_trasversale;
                    if (T2_iniezioni_malta > 1)
                        x = x * T2_iniezioni_malta / T2_malta_buona;
                    if (T2_intonaco_armato > 1)
                        x = x * T2_intonaco_armato / T2_connessione_trasversale;
                    x *= T2_ristilatura_armata;
                    if ((T2_ristilatura_armata + T2_intonaco_armato + T2_iniezioni_malta) > 3)
                        x = Math.Min(x, T2_max_2019);
                }

                return x;
            }
            set { }
        }

        /// <summary>
        /// Builds the text by concatenation, so escaping is handled field by field. descrizione and
        /// descr2 turn &amp; into &amp;amp; and replace &lt; and &gt; with the words " inf." and "
        /// sup.", which is what xml_read then gets back. nome goes through SecurityElement.Escape,
        /// and hatchBlock and pencolor are written unchanged.
        /// </summary>
        public string xml_write()
        {
            string res = "";
            // numero appears both as an attribute and as a child element; xml_read reads only the
            // child.
            res = "<materiale numero='" + numero.ToString() + "'>";
            res += "<numero>" + numero.ToString() + "</numero>";
            res += "<descrizione>" + descrizione.Replace("&", "&amp;").Replace("<", " inf.").Replace(">", " sup.") + "</descrizione>";
            res += "<descr2>" + descr2.Replace("&", "&amp;").Replace("<", " inf.").Replace(">", " sup.") + "</descr2>";
            res += "<Norma>" + Norma.ToString() + "</Norma>";
            res += "<hatchBlock>" + hatchBlock + "</hatchBlock>";
            res += "<nome>" + System.Security.SecurityElement.Escape(nome) + "</nome>";
            res += "<pencolor>" + pencolor.ToString() + "</pencolor>";
            res += "<carMecc_auto>" + carMecc_auto.ToString() + "</carMecc_auto>";
            // Numbers are written with ToString in the current culture; xml_read passes most of
            // them through frmMain.kf_format_str_number before converting.
            res += "<gamma>" + gamma.ToString() + "</gamma>";
            res += "<E>" + E.ToString() + "</E>";
            res += "<G>" + G.ToString() + "</G>";
            res += "<fk>" + fk.ToString() + "</fk>";
            res += "<fvk0>" + fvk0.ToString() + "</fvk0>";
            res += "<fv0>" + fv0.ToString() + "</fv0>";
            res += "<gm>" + gm.ToString() + "</gm>";
            res += "<duT>" + duT.ToString() + "</duT>";
            res += "<duf>" + duf.ToString() + "</duf>";
            res += "<LC>" + LC.ToString() + "</LC>";
            res += "<LC3>" + LC3.ToString() + "</LC3>"; ;
            res += "<FC_espl>" + FC_espl.ToString() + "</FC_espl>";
            res += "<beta>" + beta.ToString() + "</beta>";
            res += "<n_tab11D>" + n_tab11D.ToString() + "</n_tab11D>";
            res += "<numT11D>" + numT11D.ToString() + "</numT11D>";
            res += "<T2_malta_buona>" + T2_malta_buona.ToString() + "</T2_malta_buona>";
            res += "<T2_giunti_sottili>" + T2_giunti_sottili.ToString() + "</T2_giunti_sottili>";
            res += "<T2_ricorsi_listature>" + T2_ricorsi_listature.ToString() + "</T2_ricorsi_listature>";
            res += "<T2_connessione_trasversale>" + T2_connessione_trasversale.ToString() + "</T2_connessione_trasversale>";
            res += "<T2_nucleo_scadente>" + T2_nucleo_scadente.ToString() + "</T2_nucleo_scadente>";
            res += "<T2_iniezioni_malta>" + T2_iniezioni_malta.ToString() + "</T2_iniezioni_malta>";
            res += "<T2_intonaco_armato>" + T2_intonaco_armato.ToString() + "</T2_intonaco_armato>";
            // Stored under the tag T2ra, and T2_max_2019 below under T2_max; xml_read looks for
            // these same tags.
            res += "<T2ra>" + T2_ristilatura_armata.ToString() + "</T2ra>";
            res += "<T2_cEG_espl>" + T2_cEG_espl.ToString() + "</T2_cEG_espl>";
            res += "<T2_cf_espl>" + T2_cf_espl.ToString() + "</T2_cf_espl>";
            res += "<T2_cv_espl>" + T2_cv_espl.ToString() + "</T2_cv_espl>";
            res += "<T2_max>" + T2_max_2019.ToString() + "</T2_max>";
            res += "</materiale>";
            return res;
        }



        /// <summary>
        /// Wraps the text in an X element so that a run of sibling field elements parses as one
        /// document. Every lookup is a child path from that wrapper, so the field elements must sit
        /// directly inside it, as the inner content of a materiale element does.
        /// </summary>
        public void xml_read(string xml)
        {

            XmlDocument xd = new XmlDocument();
            // A null resolver keeps LoadXml from resolving external DTDs or entities.
            xd.XmlResolver = null;
            xml = "<X>" + xml + "</X>";
            xd.LoadXml(xml);
            XmlNode xm = xd.FirstChild;
            // Elements read without a null check must be present: numero through duf, LC,
            // n_tab11D, and T2_malta_buona through T2_intonaco_armato. If one is absent,
            // SelectSingleNode returns null and the InnerText access throws.
            numero = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("numero").InnerText);
            descrizione = xm.SelectSingleNode("descrizione").InnerText;
            nome = xm.SelectSingleNode("nome").InnerText;
            descr2 = xm.SelectSingleNode("descr2").InnerText;
            hatchBlock = xm.SelectSingleNode("hatchBlock").InnerText;
            pencolor = xm.SelectSingleNode("pencolor").InnerText;
            numT11D = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("numT11D").InnerText);

            // bool.Parse accepts True or False in any letter case, which matches what
            // bool.ToString writes; anything else throws.
            carMecc_auto = bool.Parse(xm.SelectSingleNode("carMecc_auto").InnerText);
            gamma = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("gamma").InnerText));
            E = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("E").InnerText));
            G = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("G").InnerText));
            fk = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("fk").InnerText));
            fvk0 = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("fvk0").InnerText));
            gm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("gm").InnerText));
            duT = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("duT").InnerText));
            duf = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("duf").InnerText));

            // From here on, an optional field keeps its current value when its element is absent,
            // or, inside the try blocks, when conversion throws.
            if (xm.SelectSingleNode("fv0") != null)
            {
                try
                {
                    fv0 = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("fv0").InnerText);
                }
                catch { }
            }

            // Set to 0 before the check, so a file without Norma uses the first formula of each
            // coefficient rather than the field default of 1.
            Norma = 0;
            if (xm.SelectSingleNode("Norma") != null)
            {
                Norma = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("Norma").InnerText);
            }
            LC = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("LC").InnerText);
            if (xm.SelectSingleNode("LC3") != null)
            {
                // If the integer conversion throws, LC3 changes only when one of the comparisons
                // in the catch matches; otherwise it keeps its previous value.
                try
                {
                    LC3 = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("LC3").InnerText);
                }
                catch
                {
                    if (xm.SelectSingleNode("LC3").Value == "a")
                    {
                        LC3 = 1;
                    }

                    if (xm.SelectSingleNode("LC3").Value == "b")
                    {
                        LC3 = 2;
                    }

                    if (xm.SelectSingleNode("LC3").Value == "c")
                    {
                        LC3 = 3;
                    }
                }
            }
            if (xm.SelectSingleNode("FC_espl") != null)
            {
                // These optional numbers go straight to the converter, without
                // frmMain.kf_format_str_number.
                try { FC_espl = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("FC_espl").InnerText); } catch { }
            }
            if (xm.SelectSingleNode("beta") != null)
            {
                try { beta = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("beta").InnerText); } catch { }
            }


            if (xm.SelectSingleNode("T2_cEG_espl") != null)
            {
                try { T2_cEG_espl = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("T2_cEG_espl").InnerText); } catch { }
            }
            if (xm.SelectSingleNode("T2_cv_espl") != null)
            {
                try { T2_cv_espl = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("T2_cv_espl").InnerText); } catch { }
            }
            if (xm.SelectSingleNode("T2_cf_espl") != null)
            {
                try { T2_cf_espl = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("T2_cf_espl").InnerText); } catch { }
            }
            if (xm.SelectSingleNode("T2ra") != null)
            {
                try { T2_ristilatura_armata = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("T2ra").InnerText); } catch { }
            }
            // No null check here: a missing T2_max makes InnerText throw inside the try, so
            // T2_max_2019 keeps its current value.
            try { T2_max_2019 = clFunctionsGen.func_converti_string_to_db(xm.SelectSingleNode("T2_max").InnerText); } catch { }

            // Required again from here to the end; T2_ristilatura_armata was already read above
            // from T2ra.
            n_tab11D = clFunctionsGen.func_converti_string_to_int(xm.SelectSingleNode("n_tab11D").InnerText);
            T2_malta_buona = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_malta_buona").InnerText));
            T2_giunti_sottili = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_giunti_sottili").InnerText));
            T2_ricorsi_listature = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_ricorsi_listature").InnerText));
            T2_connessione_trasversale = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_connessione_trasversale").InnerText));
            T2_nucleo_scadente = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_nucleo_scadente").InnerText));
            T2_iniezioni_malta = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_iniezioni_malta").InnerText));
            T2_intonaco_armato = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xm.SelectSingleNode("T2_intonaco_armato").InnerText));


        }
    }
}
