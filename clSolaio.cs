/*
 * Holds the data of one floor slab: geometry, support walls, load values, material settings,
 * drawing layer, colour and the text results of its checks. The derived properties pi, Pa, Pna, f
 * and schema are worked out again on every read from the load fields and the four flags
 * ortogonale, efficace, efficace_trasv and rigido, and their setters discard assignments.
 * xml_write turns the slab and its layers into one string, and xml_read restores it, passing each
 * strato to clstrato_solaio. copia_da_archivio_solai overwrites the load and colour fields from an
 * archive entry. crea_ArrVert must be called again after w or l change to refresh the outline.
 */
using System;
using System.Collections.Generic;


namespace elraTro
{
    public class clSolaio
    {

        private double X;
        
        /// <summary>
        /// Identifies the slab: it forms the block name in blkname and is written both as the
        /// solaio attribute and as the numero element.
        /// </summary>
        public int numero = 0;
        public string descrizione;
        /// <summary>
        /// Four type labels. tipo starts at 1 and is copied from the archive and saved as a plain
        /// number.
        /// </summary>
        public string[] tipi = new string[4] { "c.a.", "legno", "putrelle+tav", "ballatoio" };
        public int tipo = 1;
        public int verso = 1;
        /// <summary>
        /// Stays at -1.0 when the file has no calfa element, because xml_read only overwrites it
        /// when that node exists.
        /// </summary>
        public double copertura_alfa = -1.0;
        public int num_archivio_solai;
        /// <summary>
        /// xml_read empties this list before refilling it from the strati/strato elements.
        /// </summary>
        public List<clstrato_solaio> strati = new List<clstrato_solaio>();
        /// <summary>
        /// pareteIn and pareteFin are required elements in xml_read, with no presence check.
        /// </summary>
        public int pareteIn = 0;
        public int pareteFin = 0;
        public int piano = 0;
        public double estradossato = 0.0;
        public double dxi = 0.0;
        public double dxf = 0;
        public double inclinazione = 0.0;
        public double travi_passo = 60.0;
        public double travi_b = 8.0;
        public double travi_h = 25.0;
        public double num_ritegni = 0.0;
        public string sezioneAcciaio = "IPE140";
        public double[] sezioneAcciaio_dati = new double[6];
        public double[] Peso_componenti = new double[2];
        public string legno_classe = "C24";
        public double pp = 1.5;
        public double pperm = 1.0;
        public double pvar = 2.0;
        public double pneve = 0.0;
        public double psi = 0.3;
        public double psi_neve = 0.0;
        public int legno_NKL = 0;
        public int legno_LED_var = 2;
        /// <summary>
        /// Five duration labels. legno_LED_var starts at 2 and is saved and restored as a plain
        /// integer.
        /// </summary>
        public string[] legno_LED_strArr = new string[5]{"permanente", "lunga (6mesi/10 anni)", "media (1 sett./6 mesi)", "breve (< 1 settim.)", "istantaneo"};
        public int verifica_instabilita_on = 0;
        public double ecc_app = 0.15;
        public int NcatCarichi = 0;
        public double attrito = 0.4;
        public int attrito_opt;
        public bool rigido;
        public double L_efficace = -0.5;
        /// <summary>
        /// ortogonale, efficace, efficace_trasv and rigido together decide which of Pa, Pna and f
        /// are non-zero and which letters schema returns. efficace and rigido start false, so a new
        /// slab is orthogonal and not effective.
        /// </summary>
        public bool ortogonale = true;
        public bool efficace;
        public bool efficace_trasv = true;
        public double base_appoggio= 20.0;
        public double eta1_perc_deformabile = 0.5;
        public double eta2_perc_rigNocollegato = 0.2;
        public double r_baseappoggio_eccApp = 0.33;
        /// <summary>
        /// w and l are the sides of the outline built by crea_ArrVert, and l also divides the
        /// second branch of f.
        /// </summary>
        public double w = 300;
        public double l = 500;
        public double h = 40;
        public double Area;
        public VDProLib5.vdLayer layer;
        public int colorIndex = 2;
        public string colorstring = "(204,255,255)";
        public bool colorbylayer = true;
        public double colorTransparency = 0.5;
        public string CatCarichi
        {
            get
            { 
                // Fifteen category codes indexed from zero by NcatCarichi, so a value outside 0 to
                // 14 throws IndexOutOfRangeException. For example, NcatCarichi 3 gives C1.
                string[] Cat_Carichi = new string[]{"A", "B1", "B2", "C1", "C2", "C3", "D1", "D2", "E1", "E2", "F", "G", "H1", "H2", "H3"};
                return Cat_Carichi[NcatCarichi];

            }
            // Assignments are ignored; change NcatCarichi instead.
            set
            { 
                
            }
        }

        /// <summary>
        /// Five vertices, each holding x, y and z, filled by crea_ArrVert.
        /// </summary>
        public double[,] ArrVert = new double[5, 3];
         /// <summary>
         /// Copies w and l at call time, so the array keeps the old corners until this is called
         /// again after a change.
         /// </summary>
         public void crea_ArrVert() 
        {
            // The fifth vertex repeats the first so the outline closes. With w 300 and l 500 the
            // corners are (0,0), (300,0), (300,500), (0,500), all at z 0.
            ArrVert[0, 0] = 0.0; ArrVert[0, 1] = 0.0; ArrVert[0, 2] = 0.0;
            ArrVert[1, 0] = this.w; ArrVert[1, 1] = 0.0; ArrVert[1, 2] = 0.0;
            ArrVert[2, 0] = this.w; ArrVert[2, 1] = this.l; ArrVert[2, 2] = 0.0;
            ArrVert[3, 0] = 0.0; ArrVert[3, 1] = this.l; ArrVert[3, 2] = 0.0;
            ArrVert[4, 0] = 0.0; ArrVert[4, 1] = 0.0; ArrVert[4, 2] = 0.0;

        }
        /// <summary>
        /// Enters f as the ratio 2·fasciaTrasv/l; xml_write does not save it.
        /// </summary>
        public double fasciaTrasv = 50;

        public string blkname
        {
            // For example, numero 7 gives solaio-7. The setter ignores assignments.
            get { return "solaio-" + numero.ToString(); }
            set { }
        }


        public double pi
        {
            get {
                // Half the sum of pp, pperm, psi·pvar and psi_neve·pneve. With the defaults this
                // is (1.5 + 1.0 + 0.3·2.0 + 0)/2 = 1.55.
                return (this.pp + this.pperm + this.psi * this.pvar + this.pneve * this.psi_neve) / 2.0;
            }
            set { }
        }
        
        public double Pa
        {
            get
            {
                // The same value as pi, worked out again here.
                double results = (this.pp + this.pperm + this.psi * this.pvar + this.pneve * this.psi_neve) / 2.0;
                // Orthogonal and effective: Pa equals pi, which is 1.55 with the defaults.
                if (this.ortogonale && this.efficace)
                {
                    return results;
                }
                // Orthogonal but not effective gives double, 3.1 with the defaults. This is also
                // the state of a new slab, since efficace starts false.
                if (this.ortogonale && this.efficace == false)
                {
                    return 2.0 * results;
                }
                // Every parallel slab reaches this point and gets 0.
                return 0;

            }
            set
            {
            }
        }

        public double Pna
        {
            get
            {

                // Parallel, effective, not effective transversally and not rigid gives eta1 times
                // twice pi: 0.5·2·1.55 = 1.55 with the defaults. A rigid slab in this state falls
                // through to 0.
                if ((this.ortogonale == false && this.efficace && this.efficace_trasv == false) && this.rigido == false)
                {
                    return this.eta1_perc_deformabile * 2.0 * this.pi;
                }
                // Parallel, not effective and not effective transversally, whatever rigido is,
                // gives eta2 times twice pi: 0.2·2·1.55 = 0.62.
                if ((this.ortogonale == false && this.efficace == false && this.efficace_trasv == false))
                {
                    return this.eta2_perc_rigNocollegato * 2.0 * this.pi;
                }
                // All other combinations, including every orthogonal slab, give 0.
                return 0;

            }
            set
            {
            }
        }
        
        public double f
        {
            get
            {
                // Orthogonal and not effective gives attrito times pi: 0.4·1.55 = 0.62 with the
                // defaults.
                if (this.ortogonale && this.efficace == false)
                {
                    return (this.attrito * this.pi);
                }
                
                // Same condition as the second Pna branch. Here pi is scaled by attrito and by
                // 2·fasciaTrasv/l, so 0.4·1.55·50·2/500 = 0.124. If l is 0, the double division
                // gives infinity or NaN instead of throwing.
                if ((this.ortogonale == false && this.efficace == false && this.efficace_trasv == false))
                {
                    return this.attrito * this.pi * this.fasciaTrasv * 2.0 / this.l;
                }
                return 0;

            }
            set
            {
            }
        }
        /// <summary>
        /// Restituisce la sigla dello schema del solaio:
        /// 'o' o 'p' (ortogonale/parallelo) + 'e' o 'n' (efficace/non efficace);
        /// per 'pn' seguono 'e' o 'n' (efficace in direz. trasv.) e 'r' o 'd' (rigido/deformabile)
        /// </summary>
        public string schema
        {
            get
            {
                string results = "";
                if (this.ortogonale)
                {
                    results = "o";
                }
                else
                {
                    results = "p";
                }

                if (this.efficace)
                {
                    results = results + "e";
                }
                else
                {
                    results = results + "n";
                }

                // Only pn gets the two extra letters. For example, efficace_trasv false with
                // rigido true gives pnnr, while a new slab returns on.
                if (results == "pn")
                {
                    string sigla_trasv = "n";
                    string sigla_rigid = "d";
                    if (this.efficace_trasv) { sigla_trasv = "e"; }
                    if (this.rigido) { sigla_rigid = "r"; }

                    results = results + sigla_trasv + sigla_rigid;
                }
                return results;
            }
            set
            {
            }
        }
        /// <summary>
        /// Saved and restored through the XML, unlike the result strings below, which are not.
        /// </summary>
        public int verifica_esegui = 0;
        public string verifica = "";
        public string verifica_fless = "";
        public string verifica_taglio = "";
        public string verifica_freccia = "";
        public string verifica_instab_fless = "";
        public double L_w_el = 300;
        public double L_w_q = 200;
        public double acciaio_fym = 235;
        /// <summary>
        /// Empties the five result strings only; verifica_esegui and Verifica_acciaio keep their
        /// contents.
        /// </summary>
        public void reset_verifiche() 
        {
            verifica = "";
            verifica_fless = "";
            verifica_taglio = "";
            verifica_freccia = "";
            verifica_instab_fless = "";

        }
        public List<string[]> Verifica_acciaio = new List<string[]>();
        /// <summary>
        /// Looks up entry numSolA with an empty first argument. If nothing is found, it returns
        /// false and leaves the slab unchanged. Otherwise it copies the type, description, loads,
        /// load category, ecc_app and colour settings and returns true. psi_neve, geometry, the
        /// flags and num_archivio_solai are not copied.
        /// </summary>
        public bool copia_da_archivio_solai(ref List<clSolaioTipo> Archivio,int numSolA) 
        {
            clSolaioTipo mySA = clFunctionsGen.find_solaiotipo("", numSolA, ref Archivio);
            if (mySA == null) { return false; }
            this.tipo = mySA.tipo;
            this.descrizione = mySA.descrizione;
            this.pp = mySA.pp;
            this.pperm = mySA.pperm;
            this.pvar = mySA.pvar;
            this.psi = mySA.psi;
            this.pneve = mySA.pneve;
            this.NcatCarichi = mySA.NcatCarichi;
            this.ecc_app = mySA.ecc_app;
            this.colorbylayer = mySA.colorbylayer;
            this.colorIndex = mySA.colorIndex;
            this.colorstring = mySA.colorstring;
            this.colorTransparency = mySA.colorTransparency;            
            return true;
        }
        /// <summary>
        /// Builds the string by concatenation, without an XML declaration. Free-text fields pass
        /// through SecurityElement.Escape so that characters such as &lt; and &amp; do not break
        /// the markup. Numbers use ToString in the current culture, and booleans become True or
        /// False, which bool.Parse in xml_read accepts.
        /// </summary>
        public string xml_write()
        {
            string results = "";

            //solaio
            results = "<solaio numero='" + this.numero.ToString() + "'>";

            //numero
            results = results + "<numero>" + this.numero.ToString() + "</numero>";
            //descrizione
            results = results + "<descrizione>" + System.Security.SecurityElement.Escape(this.descrizione) + "</descrizione>";
            //tipo
            results = results + "<tipo>" + this.tipo + "</tipo>";
            //num_archivio_solai
            results = results + "<num_archivio_solai>" + this.num_archivio_solai + "</num_archivio_solai>";
            //verso
            results = results + "<verso>" + this.verso.ToString() + "</verso>";
            //calfa
            results = results + "<calfa>" + this.copertura_alfa.ToString() + "</calfa>";

            //strati
            results = results + "<strati>";
            // Each strato uses the same element layout as clstrato_solaio.xml_write, so xml_read
            // can hand its OuterXml to clstrato_solaio.xml_read.
            foreach (clstrato_solaio mystrato in this.strati )
            {
                //strato
                results = results + "<strato numero='" + mystrato.numero + "'>";
                results = results + "<numero>" + mystrato.numero + "</numero>";
                results = results + "<descrizione>" + System.Security.SecurityElement.Escape(mystrato.descrizione) + "</descrizione>";
                results = results + "<pspec>" + mystrato.pspec.ToString() + "</pspec>";
                results = results + "<h>" + mystrato.h + "</h>";      
                results = results + "</strato>";
                            
            }
            results = results + "</strati>";
            results = results + "<pareteIn>" + this.pareteIn.ToString() + "</pareteIn>";
            results = results + "<pareteFin>" + this.pareteFin.ToString() + "</pareteFin>";
            results = results + "<piano>" + this.piano.ToString() + "</piano>";
            results = results + "<estradossato>" + this.estradossato.ToString() + "</estradossato>";
            results = results + "<dxi>" + this.dxi.ToString() + "</dxi>";
            results = results + "<dxf>" + this.dxf.ToString() + "</dxf>";
            results = results + "<inclinazione>" + this.inclinazione.ToString() + "</inclinazione>";
            results = results + "<travi_passo>" + this.travi_passo.ToString() + "</travi_passo>";
            results = results + "<travi_b>" + this.travi_b.ToString() + "</travi_b>";
            results = results + "<travi_h>" + this.travi_h.ToString() + "</travi_h>";
            results = results + "<num_ritegni>" + this.num_ritegni.ToString() + "</num_ritegni>";
            results = results + "<verifica_instabilita_on>" + this.verifica_instabilita_on.ToString() + "</verifica_instabilita_on>";
            results = results + "<verifica_esegui>" + this.verifica_esegui.ToString() + "</verifica_esegui>"; 
            results = results + "<sezioneAcciaio>" + System.Security.SecurityElement.Escape(this.sezioneAcciaio) + "</sezioneAcciaio>";
            results = results + "<acciaio_fym>" + this.acciaio_fym.ToString() + "</acciaio_fym>";

            results = results + "<legno_classe>" + System.Security.SecurityElement.Escape(this.legno_classe) + "</legno_classe>";
            results = results + "<pp>" + this.pp.ToString() + "</pp>";
            results = results + "<pperm>" + this.pperm.ToString() + "</pperm>";
            results = results + "<pvar>" + this.pvar.ToString() + "</pvar>";
            results = results + "<pneve>" + this.pneve.ToString() + "</pneve>";
            results = results + "<psi>" + this.psi.ToString() + "</psi>";
            results = results + "<psi_neve>" + this.psi_neve.ToString() + "</psi_neve>";
            results = results + "<legno_NKL>" + this.legno_NKL.ToString() + "</legno_NKL>";
            results = results + "<legno_LED_var>" + this.legno_LED_var.ToString() + "</legno_LED_var>";
            results = results + "<ecc_app>" + this.ecc_app.ToString() + "</ecc_app>";
            results = results + "<NcatCarichi>" + this.NcatCarichi.ToString() + "</NcatCarichi>";

            results = results + "<L_efficace>" + this.L_efficace.ToString() + "</L_efficace>";
            results = results + "<rigido>" + this.rigido.ToString() + "</rigido>";
            results = results + "<ortogonale>" + this.ortogonale.ToString() + "</ortogonale>";
            results = results + "<efficace>" + this.efficace.ToString() + "</efficace>";
            results = results + "<attrito>" + this.attrito.ToString() + "</attrito>";
            results = results + "<attrito_opt>" + this.attrito_opt.ToString() + "</attrito_opt>";
            results = results + "<efficace_trasv>" + this.efficace_trasv.ToString() + "</efficace_trasv>";
            results = results + "<base_appoggio>" + this.base_appoggio.ToString() + "</base_appoggio>";
            results = results + "<eta1_perc_deformabile>" + this.eta1_perc_deformabile.ToString() + "</eta1_perc_deformabile>";
            results = results + "<eta2_perc_rigNocollegato>" + this.eta2_perc_rigNocollegato.ToString() + "</eta2_perc_rigNocollegato>";
            results = results + "<r_baseappoggio_eccApp>" + this.r_baseappoggio_eccApp.ToString() + "</r_baseappoggio_eccApp>";
            results = results + "<w>" + this.w.ToString() + "</w>";
            results = results + "<l>" + this.l.ToString() + "</l>";
            results = results + "<h>" + this.h.ToString() + "</h>";
            // A null layer writes an empty layername element.
            results = results + "<layername>" + this.layer?.LayerName + "</layername>";
            results = results + "<colorIndex>" + this.colorIndex.ToString() + "</colorIndex>";
            results = results + "<colorstring>" + this.colorstring + "</colorstring>";
            results = results + "<colorbylayer>" + this.colorbylayer.ToString() + "</colorbylayer>";
            results = results + "<colorTransparency>" + this.colorTransparency.ToString() + "</colorTransparency>";
            results = results + "<w>" + this.w.ToString() + "</w>";
            results = results + "<L_w_el>" + this.L_w_el.ToString() + "</L_w_el>";
            results = results + "<L_w_q>" + this.L_w_q.ToString() + "</L_w_q>";
            

            //chiusura solaio
            results = results + "</solaio>";
            

            return results;
        }
        /// <summary>
        /// legge il solaio da un xml...
        /// </summary>
        public void xml_read(string xml)
        {
            // Elements read without a null check must be present, because InnerText on a missing
            // node throws NullReferenceException. Elements behind a null check are optional and
            // leave the field at its current value when absent.
            System.Xml.XmlDocument myXml = new System.Xml.XmlDocument();

            //correggo xml senza radice


            //radix check. 
            if (!xml.StartsWith("<solaio")) { xml = "<solaio>" + xml; }
            if (!xml.EndsWith("</solaio>")) { xml = xml + "</solaio>"; }

            // After the wrapping above, a bare sequence of child elements gets the single root
            // that LoadXml requires. Output from xml_write already starts with <solaio and ends
            // with </solaio>, so it loads unchanged.
            myXml.LoadXml(xml);

            //riprendo il nodo più alto (per evitare che...non usassi il verbo correttamente...).
            System.Xml.XmlNode myOtherXml;
            // The document's first node is taken as the slab element, and every SelectSingleNode
            // path below is relative to it.
            myOtherXml = myXml.FirstChild;

            // numero is required. The attribute written by xml_write is not read back; only the
            // child element is.
            this.numero = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("numero").InnerText);

            //descrizione
            this.descrizione = myOtherXml.SelectSingleNode("descrizione").InnerText;
            //tipo
            this.tipo = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("tipo").InnerText);
            //num_archivio_solai
            if (myOtherXml.SelectSingleNode("num_archivio_solai") != null)
            {
                this.num_archivio_solai = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("num_archivio_solai").InnerText);
            }
            //verso
            this.verso = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("verso").InnerText);
            //calfa
            if (myOtherXml.SelectSingleNode("calfa") != null)
            {
                this.copertura_alfa = clFunctionsGen.func_converti_string_to_db(myOtherXml.SelectSingleNode("calfa").InnerText);
            }

            //strati
            System.Xml.XmlNode myXmlStrati = myOtherXml.SelectSingleNode("strati");

            // Collects every strato under strati, each of which is parsed on its own.
            System.Xml.XmlNodeList myNodeStratoList = myOtherXml.SelectNodes("strati/strato");
            clstrato_solaio newStrato = new clstrato_solaio();
            // Emptied first so that reading twice into the same object does not duplicate layers.
            this.strati.Clear();
            foreach (System.Xml.XmlNode mynewNodeStrato in myNodeStratoList)
            { 
                //strato
                newStrato = new clstrato_solaio();
                // OuterXml includes the strato element itself, which becomes the root of the
                // layer's own document.
                newStrato.xml_read(mynewNodeStrato.OuterXml);
                
                this.strati.Add(newStrato);
                
            }
            //strati
            this.pareteIn = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("pareteIn").InnerText);
            this.pareteFin = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("pareteFin").InnerText);
            // piano is optional and keeps its current value when missing.
            if (myOtherXml.SelectSingleNode("piano") != null)
            {
                this.piano = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("piano").InnerText);
            }
            
            this.estradossato = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("estradossato").InnerText);
            // Most double fields pass their text through frmMain.kf_format_str_number before
            // conversion.
            this.dxi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number((myOtherXml.SelectSingleNode("dxi").InnerText)));
            this.dxf = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("dxf").InnerText));
            this.inclinazione = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("inclinazione").InnerText));
            this.travi_b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("travi_b").InnerText));
            this.travi_h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("travi_h").InnerText));
            this.travi_passo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("travi_passo").InnerText));
            if (myOtherXml.SelectSingleNode("num_ritegni") != null)
            {
                this.num_ritegni = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("num_ritegni").InnerText);
            }

            //sezioneAcciaio
            if (myOtherXml.SelectSingleNode("sezioneAcciaio") != null)
            {
                this.sezioneAcciaio = myOtherXml.SelectSingleNode("sezioneAcciaio").InnerText;
            }
            //legno_classe
            if (myOtherXml.SelectSingleNode("legno_classe") != null)
            {
                this.legno_classe = myOtherXml.SelectSingleNode("legno_classe").InnerText;
            }

            if (myOtherXml.SelectSingleNode("verifica_instabilita_on") != null)
            {
                this.verifica_instabilita_on = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("verifica_instabilita_on").InnerText);
            }
            if (myOtherXml.SelectSingleNode("verifica_esegui") != null)
            {
                this.verifica_esegui = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("verifica_esegui").InnerText);
            }
            if (myOtherXml.SelectSingleNode("acciaio_fym") != null)
            {
                this.acciaio_fym = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("acciaio_fym").InnerText));
            }

            this.pp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("pp").InnerText));
            this.pperm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("pperm").InnerText));
            this.pvar = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("pvar").InnerText));
            this.pneve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("pneve").InnerText));
            this.psi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("psi").InnerText));
            this.psi_neve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("psi_neve").InnerText));
            this.ecc_app = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("ecc_app").InnerText));
            this.NcatCarichi = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("NcatCarichi").InnerText);
            if (myOtherXml.SelectSingleNode("legno_NKL") != null)
            {
                this.legno_NKL = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("legno_NKL").InnerText);
            }
            if (myOtherXml.SelectSingleNode("legno_LED_var") != null)
            {
                this.legno_LED_var = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("legno_LED_var").InnerText);
            }
            if (myOtherXml.SelectSingleNode("L_w_el") != null)
            {
                this.L_w_el = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("L_w_el").InnerText));
            }
            if (myOtherXml.SelectSingleNode("L_w_q") != null)
            {
                this.L_w_q = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("L_w_q").InnerText));
            }
            this.attrito = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("attrito").InnerText));
            if (myOtherXml.SelectSingleNode("attrito_opt") != null)
            {
                this.attrito_opt = clFunctionsGen.func_converti_string_to_int(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("attrito_opt").InnerText));
            }
            this.L_efficace = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("L_efficace").InnerText));
            // bool.Parse accepts the True and False text written by xml_write, ignoring case, and
            // throws on any other text.
            this.rigido = bool.Parse(myOtherXml.SelectSingleNode("rigido").InnerText);
            this.ortogonale = bool.Parse(myOtherXml.SelectSingleNode("ortogonale").InnerText);
            this.efficace = bool.Parse(myOtherXml.SelectSingleNode("efficace").InnerText);
            this.efficace_trasv = bool.Parse(myOtherXml.SelectSingleNode("efficace_trasv").InnerText);
            this.base_appoggio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("base_appoggio").InnerText));
            this.eta1_perc_deformabile = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("eta1_perc_deformabile").InnerText));
            this.eta2_perc_rigNocollegato = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("eta2_perc_rigNocollegato").InnerText));
            if (myOtherXml.SelectSingleNode("r_baseappoggio_eccApp") != null)
            {
                this.r_baseappoggio_eccApp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("r_baseappoggio_eccApp").InnerText));
            }
            // w, l and h are restored, but ArrVert is not rebuilt, so crea_ArrVert has to be
            // called afterwards.
            this.w = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("w").InnerText));
            this.l = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("l").InnerText));
            this.h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("h").InnerText));
            this.colorstring = myOtherXml.SelectSingleNode("colorstring").InnerText;
            this.colorIndex = clFunctionsGen.func_converti_string_to_int(myOtherXml.SelectSingleNode("colorIndex").InnerText);
            this.colorbylayer = bool.Parse(myOtherXml.SelectSingleNode("colorbylayer").InnerText);
            this.colorTransparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(myOtherXml.SelectSingleNode("colorTransparency").InnerText));

        }

    }
}
