/*
 * Checks one floor's joists as simply supported beams under a uniform load and records the
 * outcome. verifica_solaio loads or creates the XML results file and rebuilds the floor's
 * geometria, verifica and carichi nodes. It turns area loads into line loads by joist spacing and
 * derives the midspan moment and end shear. Timber joists are checked for bending, lateral
 * buckling, shear, and elastic plus creep deflection with properties from the timber archive.
 * Steel joists are checked for bending, slenderness, shear and elastic deflection with a profile
 * from ArchivioProfiliHE. Results go to the XML file, the solaio string fields and its
 * Verifica_acciaio rows. verifica_solai repeats this for every floor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Methods
        /// <summary>
        /// VERIFICA SOLAIO
        /// </summary>
        /// <param name="solaio"></param>
        /// <returns>RETURN NON VERIFICATO &lt;&gt;""</returns>
        private string verifica_solaio(clSolaio solaio)
        {
            // Collects the name of each failed check followed by a comma. It stays empty when
            // nothing failed, including for structure types that are neither timber nor steel.
            // "NO" and "KO" come only from the early returns.
            string s_ritorno = "";
            double B, H, Wx, Ax, Jx, L_eff, carico_q, carico_neve;
            double carico_pp;
            double carico_perm;
            double travi_passo;
            double momento_x_max, E= 210000;
            string tipoStruttura = "";
            double sigma = 0;
            // The rows are cleared first so no rows from an earlier run remain. Rows are added for
            // timber floors as well as steel ones.
            solaio.Verifica_acciaio.Clear();

            XmlDocument xmlVerificaSolai = new XmlDocument();

            // An existing file that loads with no child nodes aborts with "NO" before anything
            // changes. A missing file starts a new document with a Verifiche_solai root, which is
            // written to disk at the end.
            if (File.Exists(FileXML_verifica_solai))
            {
                xmlVerificaSolai.Load(FileXML_verifica_solai);
                if (xmlVerificaSolai.ChildNodes.Count < 1)
                {
                    return "NO";
                }
            }
            else
            {
                // The new root becomes the document's only and last child, so the lookup below
                // finds it.
                xmlVerificaSolai.AppendChild(xmlVerificaSolai.CreateElement("Verifiche_solai"));
            }


            // The last top-level node is used as the container, which passes over a leading XML
            // declaration. The floor's element is located by its numero attribute, or created and
            // appended.
            XmlNode nodoSolai = xmlVerificaSolai.ChildNodes[xmlVerificaSolai.ChildNodes.Count - 1];
            //aggiorno l'xml con la verifica del solaio
            XmlNode SolaioXml = nodoSolai.SelectSingleNode("solaio[@numero='" + solaio.numero.ToString() + "']");
            if (SolaioXml == null)
            {
                SolaioXml = xmlVerificaSolai.CreateElement("solaio");
                nodoSolai.AppendChild(SolaioXml);
            }

            // The previous geometria, verifica and carichi children are removed and recreated, so
            // each run replaces the floor's results instead of adding to them.
            if (SolaioXml.SelectSingleNode("geometria") != null)
                SolaioXml.RemoveChild(SolaioXml.SelectSingleNode("geometria"));

            if (SolaioXml.SelectSingleNode("verifica") != null)
                SolaioXml.RemoveChild(SolaioXml.SelectSingleNode("verifica"));

            if (SolaioXml.SelectSingleNode("carichi") != null)
                SolaioXml.RemoveChild(SolaioXml.SelectSingleNode("carichi"));

            XmlNode nodoXMLsolaio_geom = xmlVerificaSolai.CreateElement("geometria");
            SolaioXml.AppendChild(nodoXMLsolaio_geom);

            XmlNode nodoXMLsolaio_verif = xmlVerificaSolai.CreateElement("verifica");
            SolaioXml.AppendChild(nodoXMLsolaio_verif);

            XmlNode nodoXMLsolaio_carichi = xmlVerificaSolai.CreateElement("carichi");
            SolaioXml.AppendChild(nodoXMLsolaio_carichi);

            ((XmlElement)SolaioXml).SetAttribute("numero", solaio.numero.ToString());
            ((XmlElement)SolaioXml).SetAttribute("tipo", solaio.tipi[solaio.tipo]);


            string esito = "";

            //GEOMETRIA------------------------------
            L_eff = solaio.l - 0 * solaio.base_appoggio;
            travi_passo = solaio.travi_passo;
            ((XmlElement)nodoXMLsolaio_geom).SetAttribute("passo", travi_passo.ToString());

            //determino carichi
            tipoStruttura = solaio.tipi[solaio.tipo];
            // Any type name containing "putrelle" is treated as steel. Only "legno" and "acciaio"
            // get member checks; other types finish with loads and geometry written and an empty
            // result.
            if (tipoStruttura.Contains("putrelle"))
            {
                tipoStruttura = "acciaio";
            }

            // Area loads become line loads on one joist: the value times the spacing in cm,
            // divided by 100. For example, 2.0 per m2 at 50 cm spacing gives 1.0 per metre.
            carico_pp = solaio.pp * travi_passo / 100.0;        // (kg / mq) * (cm) /100
            carico_perm = solaio.pperm * travi_passo / 100.0;
            carico_q = solaio.pvar * travi_passo / 100.0;

            // Snow is converted the same way and later enters the total without a partial factor.
            carico_neve = solaio.pneve * travi_passo / 100.0;

            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("pp", solaio.pp.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("perm", solaio.pperm.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("pvar", solaio.pvar.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("pneve", solaio.pneve.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("Car_pp", carico_pp.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("Car_perm", carico_perm.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("Car_var", carico_q.ToString());
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("Car_neve", carico_neve.ToString());

            //coefficienti
            double gG = Progetto.Coefficienti.gammaG;
            double gPerm = Progetto.Coefficienti.gammaPerm;
            double gQ = Progetto.Coefficienti.gammaQ;
            double psi0q = Progetto.Coefficienti.psi(solaio.NcatCarichi, 0);
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("psi_var", psi0q.ToString());
            psi0q = 1.0;
            //calcolo carico totale dei tavetti
            double carico_totale = carico_pp * gG + carico_perm * gPerm + carico_q * gQ * psi0q + carico_neve;

            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("q", (carico_totale).ToString());
            // The total line load combines the factored self weight, permanent and variable loads
            // with unfactored snow. For example, 1.0, 0.5 and 1.0 with factors 1.3, 1.5 and 1.5, a
            // psi of 1 and no snow give 3.55 kN/m. Each Verifica_acciaio row is a label, value and
            // description triple.
            solaio.Verifica_acciaio.Add(new string[] { "q [kN/m]", Math.Round(carico_totale, 2).ToString(), "carico totale distribuito sulla trave" });

            ((XmlElement)nodoXMLsolaio_geom).SetAttribute("L", (L_eff).ToString());
            solaio.Verifica_acciaio.Add(new string[] { "L [cm]", (L_eff).ToString(), "lunghezza della trave" });


            //calcolo Mmax (mezzeria) e Tmax(uguali alle estremità)
            momento_x_max = carico_totale * L_eff * L_eff / 80000.0;
            ((XmlElement)nodoXMLsolaio_carichi).SetAttribute("Mmezz", momento_x_max.ToString());
            // momento_x_max is qL^2/8 with L in cm. Dividing by 80000 converts cm2 to m2 and
            // applies the 1/8; for example, q = 2 kN/m over 400 cm gives 2·160000/80000 = 4 kNm.
            solaio.Verifica_acciaio.Add(new string[] { "MxSd [kNm]", Math.Round(momento_x_max, 2).ToString(), "Momento Mx massimo di progetto" });

            //tensioni
            bool VER = true;
            //carico qi
            if (tipoStruttura == "legno")
            {
                B = solaio.travi_b;
                H = solaio.travi_h;

                // Rectangular section modulus in cm3, then in mm3. B = 10 and H = 20 give 666.7
                // cm3, or 666667 mm3, and the stress below turns 4 kNm into 4e6/666667 ≈ 6.0
                // N/mm2.
                Wx = B * H * H / 6.0;                                           //modulo di resistenza            cm3
                Wx = 1.0E+3 * Wx;                                         //mm3

                ((XmlElement)nodoXMLsolaio_geom).SetAttribute("b", (B).ToString());
                ((XmlElement)nodoXMLsolaio_geom).SetAttribute("h", H.ToString());

                // (N/mm2) = (N/mm3)      x (mm)/(mm3)     =  (kNm) * 10^6/(mm^3)
                sigma = momento_x_max * 1.0E+6 / Wx;

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("sigmax", (sigma).ToString());

                //PARAMETRI DI RESISTENZA DEL LEGNO
                ((XmlElement)SolaioXml).SetAttribute("classe", solaio.legno_classe.ToString());
                clMaterialeLegno ml = new clMaterialeLegno();
                ml.caricadati_daArchivioXML(ArchivioLegno_filename);
                // The timber properties are taken from ArchivioMaterialeLegno by class name,
                // comparing in lower case.
                ml = ArchivioMaterialeLegno.Find(m => m.classe.ToLower() == solaio.legno_classe.ToLower());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fmk", ml.fmk.ToString());

                double fmk = ml.fmk;
                double kmod = ml.Kmod(solaio.legno_LED_var, solaio.legno_NKL);
                double gammaM = ml.gammaM;
                // The design strength fmd = fmk·kmod/gammaM; for example, 24·0.8/1.5 = 12.8 N/mm2.
                // coeff_M is the bending utilisation, such as 6.0/12.8 ≈ 0.47, and it fails above
                // 1.
                double fmd = fmk * kmod / gammaM;
                double coeff_M = sigma / fmd;

                double I = B * H * H * H * 10000.0 / 12.0;
                double A = B * H * 100.0;
                double radius = Math.Sqrt(I / A);

                // Free length between restraints in mm is the span in cm times 10, divided by
                // restraints plus one; 400 cm with one restraint gives 2000 mm. lamda_rel is that
                // length over the radius of gyration.
                double lamda = 10.0 * L_eff / (solaio.num_ritegni + 1.0);
                double lamda_rel = lamda / radius;


                double E005 = ml.E005;



                // The critical stress is pi^2·E005/lamda_rel^2, scaled by sqrt(Gm/E0m).
                // lamda_rel_m is sqrt(fmk over that stress).
                double kcrit = 0;
                kcrit = Math.PI * Math.PI;
                kcrit = kcrit * E005 / Math.Pow(lamda_rel, 2);
                kcrit *= Math.Sqrt(ml.Gm / ml.E0m);
                double lamda_rel_m = Math.Sqrt(fmk / kcrit);
                // kcrit_m is 1 up to 0.75, 1.56 - 0.75·lamda_rel_m above 0.75, and 1/lamda_rel_m^2
                // above 1.4, where the second test overrides the first. For example, 1.0 gives
                // 0.81 and 2.0 gives 0.25.
                double kcrit_m = 1.0;
                //alpha crit
                if (lamda_rel_m > 0.75)
                    kcrit_m = 1.56 - 0.75 * lamda_rel_m;

                if (lamda_rel_m > 1.4)
                    kcrit_m = 1 / Math.Pow(lamda_rel_m, 2);

                // The bending stress is compared with the buckling-reduced strength fmd·kcrit_m.
                double coeff_M_inst = sigma / (fmd * kcrit_m);

                //verifica di instabilità flessionale
                esito = "Verifica";
                // A ratio above 1 always appends the label to the returned string. It fails the
                // overall result only when verifica_instabilita_on is 1, and with the check off
                // the status reads N/A.
                if (coeff_M_inst > 1)
                {
                    esito = "NON Ver.";
                    if (solaio.verifica_instabilita_on == 1)
                        VER = false;
                    s_ritorno += " instabilità flessionale, ";
                }
                if (solaio.verifica_instabilita_on == 0)
                    esito = "N/A";

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("coeff_M_inst", esito + "|status verifica a instabilità flessionale");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("KcritM", kcrit_m.ToString() + "|Kcrit,m per instabilità flessionale della trave");


                // These summary strings are "|"-separated entries, each a label, value and
                // description separated by colons.
                solaio.verifica_instab_fless = "status verifica:" + esito;
                solaio.verifica_instab_fless += "|Rapp. verif. :" + coeff_M_inst.ToString() + ":Verificato se <= 1";
                solaio.verifica_instab_fless += "|Kcrit,m [kNm]:" + kcrit_m.ToString() + ":Kcrit,m per instabilità flessionale della trave";

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("kmod", (kmod).ToString() + "|fattore di modifica kmod");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("gammaM", gammaM.ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("coeff_M", Math.Round(coeff_M, 2).ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fmd", Math.Round(fmd, 2).ToString());

                // Bending always counts toward the overall result, whatever the buckling setting.
                esito = "Verifica";
                if (coeff_M > 1)
                {
                    esito = "NON Ver.";
                    VER = false;
                    s_ritorno += " flessione,";
                }
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_M", esito + "|status verifica a flessione");
                solaio.verifica_fless = "status verifica:" + esito;
                solaio.verifica_fless += "|Rapp. verif.: " + coeff_M.ToString() + ":Verificato se <= 1";
                solaio.verifica_fless += "|Mmax [kNm]:" + momento_x_max.ToString() + ":momento massimo di verifica (mezzeria) [kNm]";
                solaio.verifica_fless += "|sigma x [N/mm2]:" + sigma.ToString() + ":tensione massima per flessione [N/mm2]";
                solaio.verifica_fless += "|fmd [N/mm2]:" + fmd.ToString() + ":resistenza di progetto a flessione [N/mm2]";

                // The "instab" entry reuses esito. It reads NON Ver. when the buckling check is on
                // and failed; otherwise it repeats the bending status.
                if (solaio.verifica_instabilita_on == 1 && coeff_M_inst > 1)
                    esito = "NON Ver.";
                solaio.verifica_fless += "|instab:" + esito + ":resistenza di progetto a flessione [N/mm2]";
                solaio.verifica_fless += "|Kcritm:" + kcrit_m.ToString() + ":kcrit,m";


                //calcolo V  
                double Tmax = kmod * ml.fvk / gammaM;                          //fvk resistenza di progetto del taglio     N/mm2
                // The design shear strength kmod·fvk/gammaM comes just above. The area is the full
                // rectangle in mm2.
                A = B * H * 100.0;                      //areataglio                      cm2
                // End shear is qL/2 with L in cm, so dividing by 200 gives kN; for example, 2 kN/m
                // over 400 cm gives 4 kN. Multiplying by 1000 and dividing by the area in mm2
                // gives N/mm2.
                double Vsd = carico_totale * L_eff / 200.0;                 //sezione di estremita kN
                double thau_d = Vsd * 1.0E+3 / A;                     // (N/mm2) = (N)   /  (mm2)
                double coeff_Tag = thau_d / Tmax;

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fvk", (ml.fvk).ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fvd", Tmax.ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("Vsd", Vsd.ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("tau", thau_d.ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("coeff_Tag", coeff_Tag.ToString());

                esito = "Verifica";
                if (coeff_Tag > 1)
                {
                    esito = "NON Ver.";
                    VER = false;
                    s_ritorno += " taglio, ";
                }
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_V", esito + "|status verifica a taglio");
                solaio.verifica_taglio = "status verifica:" + esito;
                solaio.verifica_taglio += "|Rapp. verif.: " + coeff_Tag.ToString() + ":Verificato se <= 1";
                solaio.verifica_taglio += "|Vmax [kN]:" + Vsd.ToString() + ":taglio massimo agente alle estremità del travetto";
                solaio.verifica_taglio += "|tau,d [N/mm2]:" + thau_d.ToString() + ":tensione tangenziale per sollecitazione di taglio [N/mm2]";
                solaio.verifica_taglio += "|fvd [N/mm2]:" + Tmax.ToString() + ":resistenza di progetto a taglio [N/mm2]";


                //CALCOLO FRECCE 

                double qg = carico_pp + carico_perm;       //carico distribuito peso.prop+perm.     kN/m
                // Deflections use unfactored loads: qg is self weight plus permanent, and qv is
                // imposed plus snow.
                double qv = carico_q + carico_neve;        //carico distribuito variabile           kN/m 

                //calcolo freccia elastica per flessione
                double wg_el = 5 * qg * L_eff * L_eff * L_eff * L_eff * 10000 / (384 * ml.E0m * I);
                // The bending deflection 5qL^4/(384·E0m·I) comes out in mm, since kN/m equals N/mm
                // and 10000 converts L^4 from cm4 to mm4. Deflections under variable load are
                // scaled from the permanent ones by qv/qg.
                double wv_el = (qv / qg) * wg_el;

                //calcolo freccia elastica per taglio
                double wtg_el = (1.2 * qg * L_eff * L_eff * 100.0 / (8 * A * ml.Gm));
                // The shear deflection is 1.2qL^2/(8·A·Gm), with 100 converting L^2 from cm2 to
                // mm2, scaled again by qv/qg.
                double wtv_el = (qv / qg) * wtg_el;

                //calcolo freccia totale di progetto
                double wel = wg_el + wv_el + wtg_el + wtv_el;

                //calcolo freccia limite per elevata capacita di ridistribuzione       
                double L_w_el = 0.0;
                // Limits are the span in mm over the ratio; for example, 400 cm at L/300 gives
                // 13.33 mm. A ratio of 0 or less leaves the limit at 0 and fr at 1, which passes.
                if (solaio.L_w_el > 0.0)
                    L_w_el = solaio.L_w_el;
                double wel_lim = 0;
                if (L_w_el > 0.0)
                    wel_lim = 10.0 * L_eff / L_w_el;

                //calcolo contributo di snervamento freccia rapporto effettivo rispetto a quello normativo
                double fr = 1;
                if (solaio.L_w_el > 0.0)
                    fr = wel / wel_lim;

                //calcolo coeff. di viscocita'
                double kdef_g = ml.Kdef(0, solaio.legno_NKL);
                double kdef_v = ml.Kdef(solaio.legno_LED_var, solaio.legno_NKL);

                //calcolo freccia istantanea+differita
                double wtot_q = wg_el * (1 + kdef_g) + wv_el * (1 + kdef_v);

                //calcolo freccia limite di progetto		   
                double L_w_q = solaio.L_w_q;
                double wq_lim = 0;
                if (L_w_q > 0.0)
                    wq_lim = 10.0 * L_eff / L_w_q;

                //calcolo contributo di viscosita freccia rapporto effettivo rispetto a quello normativo
                double fq = 1;
                // Without a positive creep ratio, fq stays 1 and passes.
                if (solaio.L_w_q > 0.0)
                    fq = wtot_q / wq_lim;


                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("qg", qg.ToString() + "|carico distribuito peso.prop+perm. [kN/m]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("qv", qv.ToString() + "|carico distribuito variabile [kN/m]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wg_el", Math.Round(wg_el, 2).ToString() + "|freccia elastica per flessione carico qg [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wv_el", Math.Round(wv_el, 2).ToString() + "|freccia elastica per flessione carico qv [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wtg_el", Math.Round(wtg_el, 2).ToString() + "|freccia elastica per taglio carico qg  [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wtv_el", Math.Round(wtv_el, 2).ToString() + "|freccia elastica per taglio carico qv  [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fel", Math.Round(wel, 2).ToString() + "|freccia elastica totale [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fel_lim", Math.Round(wel_lim, 2).ToString() + "|freccia elastica limite (L/" + L_w_el.ToString() + ") [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("kdefg", kdef_g.ToString() + "|coeff. di deformazione per carichi permanenti [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("kdefv", kdef_v.ToString() + "|coeff. di deformazione per carichi variabili [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wtotq", Math.Round(wtot_q, 2).ToString() + "|freccia totale viscosa [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("wqlim", Math.Round(wq_lim, 2).ToString() + "|freccia viscosa limite (L/" + L_w_q.ToString() + ") [mm]");


                esito = "Verifica";
                // Deflection fails only when either utilisation exceeds 1, so a ratio of exactly 1
                // passes.
                if (fq > 1 || fr > 1)
                {
                    esito = "NON Ver.";
                    s_ritorno += " freccia, ";
                    VER = false;
                }
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_w", esito + "|status verifica della freccia");
                solaio.verifica_freccia = "status verifica:" + esito;
                solaio.verifica_freccia += "|L/wel [mm]:" + L_w_el.ToString() + ":rapporto luce/spostamento massimo per freccia elastica";
                solaio.verifica_freccia += "|wel [mm]:" + wel.ToString() + ":freccia elastica di calcolo [mm]";
                solaio.verifica_freccia += "|wel,lim [mm]:" + wel_lim.ToString() + ":freccia limite [mm]";
                solaio.verifica_freccia += "|L/wq:" + L_w_q.ToString() + ":rapporto luce/spostamento massimo per freccia viscosa";
                solaio.verifica_freccia += "|wq [mm]:" + wtot_q.ToString() + ":freccia viscosa di calcolo [mm]";
                solaio.verifica_freccia += "|wq,lim [mm]:" + wq_lim.ToString() + ":freccia viscosa di calcolo [mm]";
                solaio.verifica_freccia += "|Kdef,perm:" + kdef_g.ToString() + ":coeff. di deformazione per carichi permanenti";
                solaio.verifica_freccia += "|Kdef,var:" + kdef_v.ToString() + ":coeff. di deformazione per carichi variabili";


                // The overall status is VERIFICA unless a counted check failed; buckling counts
                // only when enabled.
                string verifica = "NON VER.";
                if (VER) verifica = "VERIFICA";
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica", verifica + "|status verifica generale");
            }

            #region Acciaio
            if (tipoStruttura == "acciaio")
            {
                string[] profAcc = null;

                // The profile is matched by name against column 0. The loop does not stop, so the
                // last matching row is the one used.
                foreach (string[] pro in ArchivioProfiliHE)
                {
                    if (pro[0] == solaio.sezioneAcciaio)
                    {
                        profAcc = pro;
                    }
                }

                // An unknown section returns "KO" before saving, leaving the file on disk
                // unchanged. The three Verifica_acciaio rows added above remain.
                if (profAcc == null)
                    return "KO";


                // Profile columns are parsed from strings and scaled to mm: column 15 times 1000
                // gives Wx in mm3, column 9 times 100 the area in mm2, and column 12 times 10^4 Jx
                // in mm4. Column 11 times 100 is stored as Jy.
                Wx = func_converti_string_to_db(profAcc[15]) * 1000.0;     //modulo di resistenza             mm3
                Ax = func_converti_string_to_db(profAcc[9]);
                Ax = Ax * 100.0;                                           //area                             mm2
                Jx = func_converti_string_to_db(profAcc[12]);
                Jx = Jx * 10000.0;                                         //modulo inerzia                   mm4
                double Jy = func_converti_string_to_db(profAcc[11]);
                Jy = Jy * 100.0;



                // Jx is shown back in cm4 by dividing by 10^4.
                solaio.Verifica_acciaio.Add(new string[] { "Wx [mm3]", Math.Round(Wx, 0).ToString(), "Modulo di resistenza" });

                solaio.Verifica_acciaio.Add(new string[] { "A [mm2]", Math.Round(Ax, 0).ToString(), "Area della sezione" });
                solaio.Verifica_acciaio.Add(new string[] { "Jx [cm4]", Math.Round(Jx / 10000, 0).ToString(), "Momento di inerzia della sezione (asse X)" });



                //tensioni
                sigma = momento_x_max * 1.0E+6 / Wx;
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("sigmax", (sigma).ToString());
                //PARAMETRI DI RESISTENZA DELL'ACCIAIO                
                ((XmlElement)SolaioXml).SetAttribute("classe", solaio.sezioneAcciaio.ToString());

                solaio.Verifica_acciaio.Add(new string[] { "MxSd [kNm]", Math.Round(momento_x_max, 2).ToString(), "Momento di calcolo della sezione" });

                //CALCOLO VERIFICA FLESSIONE
                double fym = solaio.acciaio_fym;     //resistenza di snervamento   N/mm2
                double gammaM = Progetto.Coefficienti.gammaM_acciaio_0;          //coefficiente di sicurezza dell'acciaio

                solaio.Verifica_acciaio.Add(new string[] { "gammaM ", gammaM.ToString(), "coeff. parziale materiale acciaio" });

                // The design bending resistance is fym·Wx/(gammaM·1e6) in kNm; for example, fym
                // 235, Wx 100000 mm3 and gammaM 1.05 give about 22.4 kNm. coeff_M fails above 1.
                double Mxrd = fym * Wx / (gammaM * 1.0E+6);       //resistenza di calcolo        kNm 
                double coeff_M = momento_x_max / Mxrd;

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("Mxrd", (Mxrd).ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("coeff_M", Math.Round(coeff_M, 2).ToString());

                solaio.Verifica_acciaio.Add(new string[] { "MxRd [kNm]", Mxrd.ToString(), "momento resistente di progetto (asse X)" });
                solaio.Verifica_acciaio.Add(new string[] { "Rapp.Ver.Fless. ", coeff_M.ToString(), "rapporto di verifica a flessione (OK<=1)" });


                esito = "Verifica";
                if (coeff_M > 1)
                {
                    esito = "NON Ver.";
                    VER = false;
                    s_ritorno += " flessione,";
                }
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_M", esito + "|status verifica a flessione");
                solaio.Verifica_acciaio.Add(new string[] { "Ver.Flessione ", esito, "status verifica a flessione" });

                solaio.verifica_fless = "status verifica:" + esito;
                solaio.verifica_fless += "|Rapp. verif.: " + coeff_M.ToString() + ":Verificato se <= 1";
                solaio.verifica_fless += "|Mmax [kNm]:" + momento_x_max.ToString() + ":momento massimo di verifica (mezzeria) [kNm]";
                solaio.verifica_fless += "|MxRd [kNm]:" + Mxrd.ToString() + ":momento resistente [kNm]";


                //verifica di stabilita' (snellezza relativa)
                double radius = Math.Sqrt(Jx / Ax);
                // Slenderness is the free length in mm over the radius sqrt(Jx/Ax), with the limit
                // fixed at 250. As for timber, exceeding it always adds the label but fails the
                // overall result only when verifica_instabilita_on is 1.
                double L_libera = 10.0 * L_eff / (solaio.num_ritegni + 1.0);
                double lamda = L_libera / radius;

                solaio.Verifica_acciaio.Add(new string[] { "lamda ", Math.Round(lamda, 0).ToString(), "snellezza della trave" });
                solaio.Verifica_acciaio.Add(new string[] { "lamda,max ", "250", "snellezza limite" });
                esito = "Verifica";
                if (lamda > 250)
                {
                    esito = "NON Ver.";

                    if (solaio.verifica_instabilita_on == 1)
                    {
                        VER = false;
                    }
                    s_ritorno += " instabilità flessionale, ";
                }
                if (solaio.verifica_instabilita_on == 0)
                    esito = "N/A";

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("lamda", lamda.ToString() + "|snellezza");
                solaio.Verifica_acciaio.Add(new string[] { "Ver.lamda ", esito, "status verifica snellezza" });

                solaio.verifica_instab_fless = "status verifica:" + esito;
                solaio.verifica_instab_fless += "|lamda :" + lamda.ToString() + ":Verificato se <= 1";

                //CALCOLO VERIFICA TAGLIO

                //parametri di verifica:
                double Vsd = carico_totale * L_eff / 200.0;                 // kN

                // Shear resistance multiplies the value stored as Jy by fym/√3 and divides by
                // gammaM·1000 to give kN. The end shear above is qL/2 in kN.
                double VplRd_d = Jy * (fym / Math.Sqrt(3)) / (gammaM * 1000.0);                       //resitenza di calcolo sezione a taglio       kN

                double coeff_Tag = Vsd / VplRd_d;
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("VplRd", (VplRd_d).ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("Vsd", Vsd.ToString());
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("coeff_Tag", coeff_Tag.ToString());

                solaio.Verifica_acciaio.Add(new string[] { "VxSd  [kN]", Math.Round(Vsd, 2).ToString(), "taglio massimo di progetto" });
                solaio.Verifica_acciaio.Add(new string[] { "VxRd  [kN]", Math.Round(VplRd_d, 2).ToString(), "taglio resistente di progetto" });

                esito = "Verifica";
                if (coeff_Tag > 1)
                {
                    esito = "NON Ver.";
                    VER = false;
                    s_ritorno += " taglio, ";
                }
                solaio.Verifica_acciaio.Add(new string[] { "Ver. Taglio", esito, "esito verifica a taglio" });
                solaio.Verifica_acciaio.Add(new string[] { "Rapp.ver.taglio", coeff_Tag.ToString(), "rapporto di verifica a taglio (OK<=1)" });
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_V", esito + "|status verifica a taglio");

                solaio.verifica_taglio = "status verifica:" + esito;
                solaio.verifica_taglio += "|Rapp. verif.: " + coeff_Tag.ToString() + ":Verificato se <= 1";
                solaio.verifica_taglio += "|Vsd [kN]:" + Vsd.ToString() + ":taglio massimo agente alle estremità del travetto [kN]";
                solaio.verifica_taglio += "|VplRd [kN]:" + VplRd_d.ToString() + ":taglio resistente [kN]";



                //CALCOLO VERIFICA FRECCIA E DEFORMAZIONE
                //momento di inerzia:
                //Jx=modulo di inerzia

                double qg = carico_pp + carico_perm;       //carico distribuito peso.prop+perm.     kN/m
                double qv = carico_q + carico_neve;        //carico distribuito variabile           kN/m 
                // The steel deflection uses the total unfactored load, E = 210000 N/mm2 set at the
                // start, and Jx in mm4. The 10000 converts L^4 from cm4 to mm4.
                double qt = qg + qv;                   //carico distribuito totale              kN/m

                //calcolo freccia elastica per flessione
                double wel = 5.0 * qt * L_eff * L_eff * L_eff * L_eff * 10000 / (384 * E * Jx);

                double L_w_el = 0.0;
                if (solaio.L_w_el > 0.0) L_w_el = solaio.L_w_el;

                double wel_lim = 0.0;
                if (L_w_el > 0.0)
                {
                    wel_lim = 10.0 * L_eff / L_w_el;
                }

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("qg", qg.ToString() + "|carico distribuito peso.prop+perm. [kN/m]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("qv", qv.ToString() + "|carico distribuito variabile [kN/m]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("qt", qt.ToString() + "|carico distribuito totale [kN/m]");

                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fel", Math.Round(wel, 2).ToString() + "|freccia elastica totale [mm]");
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("fel_lim", Math.Round(wel_lim, 2).ToString() + "|freccia elastica limite (L/" + L_w_el.ToString() + ") [mm]");

                solaio.Verifica_acciaio.Add(new string[] { "wel [mm]", Math.Round(wel, 2).ToString(), "freccia elastica" });
                solaio.Verifica_acciaio.Add(new string[] { "wlim [mm]", Math.Round(wel_lim, 2).ToString(), "freccia limite" });
                solaio.Verifica_acciaio.Add(new string[] { "L/wlim", L_w_el.ToString(), "Rapporto Lungh/freccia limite" });


                esito = "Verifica";
                // Steel deflection fails only when a positive ratio is set and the elastic
                // deflection exceeds its limit. No creep check is made for steel.
                if (L_w_el > 0.0 && wel > wel_lim)
                {
                    esito = "NON Ver.";
                    s_ritorno += " freccia, ";
                    VER = false;
                }
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica_w", esito + "|status verifica della freccia");

                solaio.Verifica_acciaio.Add(new string[] { "Ver.Freccia", esito, "status verifica della freccia" });

                solaio.verifica_freccia = "status verifica:" + esito;
                solaio.verifica_freccia += "|L/wel [mm]:" + L_w_el.ToString() + ":rapporto luce/spostamento massimo per freccia elastica";
                solaio.verifica_freccia += "|wel [mm]:" + wel.ToString() + ":freccia elastica di calcolo [mm]";
                solaio.verifica_freccia += "|wel,lim [mm]:" + wel_lim.ToString() + ":freccia limite [mm]";


                string verifica = "NON VER.";
                if (VER) verifica = "VERIFICA";
                ((XmlElement)nodoXMLsolaio_verif).SetAttribute("verifica", verifica + "|status verifica generale");

                // The last Verifica_acciaio row carries the overall status.
                solaio.Verifica_acciaio.Add(new string[] { "Verifica", verifica, "sintesi delle verifiche" });
            }
            #endregion
            // The file is written only on paths that reach here; the "NO" and "KO" returns leave
            // it as it was.
            xmlVerificaSolai.Save(FileXML_verifica_solai);
            return s_ritorno;
        }

        /// <summary>
        /// Runs the check for each floor in the order of solai and ignores the returned failure
        /// text. Each call reloads and rewrites the XML file, so the file and every solaio's fields
        /// end with the latest results.
        /// </summary>
        private void verifica_solai()
        {
            foreach (clSolaio solaio in solai)
            {
                verifica_solaio(solaio);
            }

        }

        #endregion
    }
}
