/*
 * Holds the geometry, steel data and stored check results of a bar element running between two
 * parete numbers, and works out its design resistance from them. The check capacities (vFtag,
 * vFtiro, VFcomprm, VFpiastra) are plain fields that other code or xml_read fills in. Fmaxcalc,
 * Fmax and vFmax recompute from those fields on every read, and their setters discard any value.
 * xml_write turns the object into one <tirante> element string. xml_read takes that element's
 * child elements, reads the required ones unconditionally, and reads the others only when present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AxXtremePropertyGrid;
using XtremePropertyGrid;

using VDProLib5;

using System.Xml;


namespace elraTro
{
    public class clTirante {

        public int numero;
        public string descrizione;

        public int numero_parete_in;
        public int numero_parete_fin;
        /// <summary>
        /// Both aliases read and write the same two fields, so a change through partenza or
        /// numero_parete_in is the same change.
        /// </summary>
        public int partenza { get { return numero_parete_in; } set { numero_parete_in = value; } } //parete di partenza
        public int corda { get { return numero_parete_fin; } set { numero_parete_fin = value; } } //parete di arrivo

        public string nome;
        /// <summary>
        /// vFmax multiplies the per-bar resistance by this count. For example, 2 bars at 35 each
        /// give 70.
        /// </summary>
        public int num_tiranti = 1;
        public double passo = 200;

        /// <summary>
        /// Two coordinates that xml_write stores as one text joined by a hyphen and that xml_read
        /// splits back apart.
        /// </summary>
        public double[] Pos = new double[2];
        public int d = 24;
        public double lunghezza = 400;
        public int verso = 1;

        public double testa = 40;
        public double testab = 40;

        public double stesta = 2;

        /// <summary>
        /// These nervatura values default to negatives. xml_read only overwrites them when the
        /// matching element exists, so a fragment without them keeps these defaults.
        /// </summary>
        public double nervatura_s = -1;
        public double nervatura_h = -2;
        public int nervatura_disposizione = 2;
        public double nervatura_perno_dext = -3;
        public double nervatura_perno_dint = -1.10;
        public double nervatura_perno_h = -3;

        /// <summary>
        /// Any positive value counts as an imposed resistance. Zero or a negative value means none
        /// is imposed.
        /// </summary>
        public double Fmaximp=0;

        /// <summary>
        /// Returns Fmaximp when it is positive, even if it is larger than the computed value. For
        /// example, Fmaxcalc 35 with Fmaximp 50 gives 50. Otherwise it returns Fmaxcalc.
        /// </summary>
        public double Fmax {
            get {
                double res = 0;
                res = Fmaxcalc;
                if (Fmaximp > 0) {
                    res = Fmaximp;
                }
                return res ;
            }
            set { }
        }

        /// <summary>
        /// Takes the smallest of vFtag, vFmaxFe, VFcomprm and vFtiro, and includes VFpiastra only
        /// when it is positive. For example, 40, 92.4, 60, 35 with VFpiastra 0 gives 35. A zero in
        /// any of the first four gives 0.
        /// </summary>
        public double Fmaxcalc {
            get {
                double res = 0;
                res = Math.Min(vFtag, vFmaxFe);
                res =  Math.Min(res, VFcomprm) ;
                res =  Math.Min(res, vFtiro);
                if (VFpiastra > 0) {
                    res = Math.Min(res, VFpiastra);
                }
                return res ;
            }
            set { }
        }


        /// <summary>
        /// For example, numero 3 gives "tirante-3".
        /// </summary>
        public string blkname {
            get { return "tirante-" + this.numero .ToString(); }
            set { }
        }

        /// <summary>
        /// Optional. xml_write emits layername only when this is set, and xml_read does not restore
        /// it.
        /// </summary>
        public VDProLib5.vdLayer layer;

        /// <summary>
        /// Not written by xml_write.
        /// </summary>
        public List<string> DatiVerifiche = new List<string>();

        public int statusVerifica = 1;
        public string colorstring = "(204,255,255)";
        public Boolean colorbylayer = true;
        public double colorTransparency = .5;

        public double fy = 235;
        public double gy = 1.15;
        /// <summary>
        /// Reading this can change gy: any gy below 1, including zero or a negative, is overwritten
        /// with 1.05 before dividing. For example, fy 235 and gy 1.15 give 204.35, while gy 0.9
        /// becomes 1.05 and gives 223.81.
        /// </summary>
        public double fd {
            get {
                if (gy < 1) {
                    gy = 1.05;
                }
                return fy / gy;
            }
            set { }
        }
        /// <summary>
        /// A positive testa gives testa*testab, so 40*40 gives 1600. A negative testa gives
        /// PI*testa², so -10 gives 314.16, because squaring removes the sign. Zero gives 0.
        /// </summary>
        public double Achiave {
            get {
                if (this.testa > 0) {
                    return this.testa * this.testab;
                } else if (this.testa < 0) {
                    return Math.PI * this.testa * testa;
                } else {
                    return 0;
                }
            }
            set { }
        }

        public string[] verifica_str = new string[] { "Fmax", "Acono", "Aattr", "s", "sigmam", "fvk", "Fctag", "Fctiro", "Frtag", "Frtiro" };

        public double Hc;
        public double Ms;
        public double vAtag;
        public double vAtiro;
        public double vsmuro;
        /// <summary>
        /// Keeps .75 unless xml_read finds a vfatt element.
        /// </summary>
        public double vfatt = .75;

        public double vfvk;
        public double vgm;

        public double vsigma;
        public double vFtag;
        public double vFtiro;

        public double VFpiastra;
        public double VFcomprm;


        /// <summary>
        /// Not written by xml_write or read by xml_read.
        /// </summary>
        public double Ftot_slv = -1;


        /// <summary>
        /// Starts from Fmaxcalc, which already includes VFcomprm, so the second minimum cannot
        /// change it. Unlike Fmax, a positive Fmaximp can only lower the value here. The result is
        /// then scaled by num_tiranti. For example, Fmaxcalc 35, Fmaximp 20 and 2 bars give 40,
        /// while Fmaximp 50 gives 70.
        /// </summary>
        public double vFmax
        {
            get
            {
                double res = 0;
                res = Fmaxcalc;
                res = Math.Min(res, VFcomprm);
                if (Fmaximp > 0)
                {
                    res = Math.Min(res, Fmaximp);
                }               
                return res  * this.num_tiranti;
            }
            set { }
        }

        /// <summary>
        /// Circle area from diameter d. For example, d 24 gives 452.39. Math.PI comes first, so the
        /// product is computed in double.
        /// </summary>
        public double Asez {
            get {
                double res = 0;
                res = (Math.PI * d * d / 4);
                return res;
            }
            set { }
        }

        /// <summary>
        /// For example, d 24, fy 235 and gy 1.15 give 452.39*204.35/1000 ≈ 92.44.
        /// </summary>
        public double vFmaxFe {
            get { return Asez * fd / 1000; }
            set { }
        }


        /// <summary>
        /// Builds the element by string concatenation. Only descrizione and nome go through
        /// SecurityElement.Escape. Numbers use their default ToString. numero is written both as an
        /// attribute and as a child, and xml_read reads only the child. Fmaxcalc is written as its
        /// current computed value, and xml_read does not read it back.
        /// </summary>
        public string xml_write(){
            string xml = "";

            xml = "<tirante numero='"+ this.numero  +"'>";
            xml += "<numero>" + numero.ToString() + "</numero>";
            xml += "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            xml += "<nome>" + System.Security.SecurityElement.Escape(nome) + "</nome>";

            xml += "<numero_parete_in>" + numero_parete_in.ToString() + "</numero_parete_in>";
            xml += "<numero_parete_fin>" + numero_parete_fin.ToString() + "</numero_parete_fin>";

            xml += "<num_tiranti>" + num_tiranti.ToString() + "</num_tiranti>";
            xml += "<passo>" + passo.ToString() + "</passo>";
            // A negative second coordinate produces a double hyphen, for example "10--5".
            // xml_read's split handles this.
            xml += "<Pos>" + Pos[0] .ToString() + "-" + Pos[1] .ToString() + "</Pos>";
            xml += "<d>" + d.ToString() + "</d>";
            xml += "<lunghezza>" + lunghezza.ToString() + "</lunghezza>";
            xml += "<verso>" + verso.ToString() + "</verso>";
            xml += "<testa>" + testa.ToString() + "</testa>";
            xml += "<testab>" + testab.ToString() + "</testab>";
            xml += "<stesta>" + stesta.ToString() + "</stesta>";
            xml += "<nervatura_disposizione>" + nervatura_disposizione.ToString() + "</nervatura_disposizione>";
            xml += "<nervatura_h>" + nervatura_h.ToString() + "</nervatura_h>";
            xml += "<nervatura_perno_dext>" + nervatura_perno_dext.ToString() + "</nervatura_perno_dext>";
            xml += "<nervatura_perno_dint>" + nervatura_perno_dint.ToString() + "</nervatura_perno_dint>";
            xml += "<nervatura_perno_h>" + nervatura_perno_h.ToString() + "</nervatura_perno_h>";

            xml += "<nervatura_s>" + nervatura_s.ToString() + "</nervatura_s>";

            xml += "<Fmaximp>" + Fmaximp.ToString() + "</Fmaximp>";
            xml += "<Fmaxcalc>" + Fmaxcalc.ToString() + "</Fmaxcalc>";
            if (this.layer != null) xml += "<layername>" + this.layer.LayerName + "</layername>";

            xml += "<colorstring>" + colorstring + "</colorstring>";
            xml += "<colorbylayer>" + colorbylayer + "</colorbylayer>";
            xml += "<colorTransparency>" + colorTransparency + "</colorTransparency>";

            xml += "<Hc>" + Hc.ToString() + "</Hc>";
            xml += "<Ms>" + Ms.ToString() + "</Ms>";

            xml += "<fy>" + fy.ToString() + "</fy>";
            xml += "<gy>" + gy.ToString() + "</gy>";

            xml += "<vAtag>" + vAtag.ToString() + "</vAtag>";
            xml += "<vAtiro>" + vAtiro.ToString() + "</vAtiro>";
            xml += "<vsmuro>" + vsmuro.ToString() + "</vsmuro>";
            xml += "<vfatt>" + vfatt.ToString() + "</vfatt>";
            xml += "<vfvk>" + vfvk.ToString() + "</vfvk>";
            xml += "<vgm>" + vgm.ToString() + "</vgm>";

            xml += "<vsigma>" + vsigma.ToString() + "</vsigma>";
            xml += "<vFtag>" + vFtag.ToString() + "</vFtag>";
            xml += "<vFtiro>" + vFtiro.ToString() + "</vFtiro>";

            xml += "<VFpiastra>" + VFpiastra.ToString() + "</VFpiastra>";
            xml += "<VFcomprm>" + VFcomprm.ToString() + "</VFcomprm>";

            xml += "</tirante>";
            
            return xml;
        }

        /// <summary>
        /// The wrapping &lt;X&gt; gives the fragment a single root, and the lookups below search
        /// X's direct children. So the input must be the child elements of a tirante, not the whole
        /// string from xml_write. Setting XmlResolver to null stops LoadXml from fetching external
        /// DTDs or entities.
        /// </summary>
        public void xml_read(string xml){
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.XmlResolver = null;
            xml = "<X>" + xml + "</X>";

            xd.LoadXml(xml);
            System.Xml.XmlNode p = xd.FirstChild;


            // The elements from here through gy are read without a null check, so a fragment
            // missing any of them throws at .InnerText.
            numero = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("numero").InnerText);
            descrizione = p.SelectSingleNode("descrizione").InnerText;
            numero_parete_in = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("numero_parete_in").InnerText);
            numero_parete_fin = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("numero_parete_fin").InnerText);
            num_tiranti = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("num_tiranti").InnerText);
            passo = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("passo").InnerText);
            // Splits only on a hyphen preceded by a character other than '-', 'E' or 'e'. So
            // "10--5" gives ["10","-5"], "-3-4" gives ["-3","4"], and an exponent like "1E-05"
            // stays whole. A Pos text with no separating hyphen leaves one item, and the
            // next-but-one line throws.
            string[] sPos = System.Text.RegularExpressions.Regex.Split(p.SelectSingleNode("Pos").InnerText, "(?<=[^-Ee])-");
            Pos[0] = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number( sPos[0]));
            Pos[1] = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number( sPos[1]));
            d = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("d").InnerText);
            lunghezza = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number( p.SelectSingleNode("lunghezza").InnerText ));
            verso = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("verso").InnerText);
            testa = clFunctionsGen.func_converti_string_to_db(p.SelectSingleNode("testa").InnerText);
            testab = clFunctionsGen.func_converti_string_to_db(p.SelectSingleNode("testab").InnerText);
            stesta = clFunctionsGen.func_converti_string_to_db(p.SelectSingleNode("stesta").InnerText);

            Hc = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("Hc").InnerText));
            fy = clFunctionsGen.func_converti_string_to_int(p.SelectSingleNode("fy").InnerText);
            gy = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("gy").InnerText));

            // From here on, each element is optional, and an absent one leaves the field at its
            // current value.
            if (p.SelectSingleNode("nervatura_disposizione") != null)
            {
                nervatura_disposizione = clFunctionsGen.func_converti_string_to_int(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_disposizione").InnerText));
            }
        
        if (p.SelectSingleNode("nervatura_h") != null)
            {
                nervatura_h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_h").InnerText));
            }
            if (p.SelectSingleNode("nervatura_perno_dext") != null) {
                nervatura_perno_dext = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_perno_dext").InnerText));
            }
            if (p.SelectSingleNode("nervatura_perno_dint") != null) {
                nervatura_perno_dint = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_perno_dint").InnerText));
            }

            if (p.SelectSingleNode("nervatura_perno_h") != null) {
                nervatura_perno_h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_perno_h").InnerText));
            }
            if (p.SelectSingleNode("nervatura_s") != null) {
                nervatura_s = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("nervatura_s").InnerText));
            }

            if (p.SelectSingleNode("VFcomprm") != null) {
                VFcomprm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("VFcomprm").InnerText));
            }

            if (p.SelectSingleNode("VFpiastra") != null) {
                VFpiastra = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("VFpiastra").InnerText));
            }
            if (p.SelectSingleNode("vFtiro") != null) {
                vFtiro = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vFtiro").InnerText));
            }
            if (p.SelectSingleNode("vFtag") != null) {
                vFtag= clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vFtag").InnerText));
            }
            if (p.SelectSingleNode("vsigma") != null) {
                vsigma  = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vsigma").InnerText));
            }
            if (p.SelectSingleNode("vgm") != null) {
                vgm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vgm").InnerText));
            }

            if (p.SelectSingleNode("Fmaximp") != null) {
                Fmaximp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("Fmaximp").InnerText));
            }

            // Taken as raw text, without number formatting.
            if (p.SelectSingleNode("colorstring") != null) {
                colorstring = p.SelectSingleNode("colorstring").InnerText;
            }

            if (p.SelectSingleNode("nome") != null) {
                nome = p.SelectSingleNode("nome").InnerText;
            }
            if (p.SelectSingleNode("colorbylayer") != null) {
                // Convert.ToBoolean accepts the "True"/"False" text that xml_write produces by
                // concatenating the bool.
                colorbylayer = Convert.ToBoolean(p.SelectSingleNode("colorbylayer").InnerText);
            }
            if (p.SelectSingleNode("colorTransparency") != null) {
                // Passes through kf_format_str_number before conversion, like the other optional
                // numeric fields.
                colorTransparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("colorTransparency").InnerText));
            }
            if (p.SelectSingleNode("Ms") != null) {
                Ms = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("Ms").InnerText));
            }
            if (p.SelectSingleNode("vAtag") != null) {
                vAtag = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vAtag").InnerText));
            }
            if (p.SelectSingleNode("vAtiro") != null) {
                vAtiro = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vAtiro").InnerText));
            }
            if (p.SelectSingleNode("vsmuro") != null) {
                vsmuro = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vsmuro").InnerText));
            }
            if (p.SelectSingleNode("vfatt") != null) {
                vfatt = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vfatt").InnerText));
            }
            if (p.SelectSingleNode("vfvk") != null) {
                vfvk = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(p.SelectSingleNode("vfvk").InnerText));
            }

        }


    }
}
