/*
 * Holds one slab type of the slab archive, with its loads, load category and display colour, and
 * stores it as a <solaiotipo> element. xml_read expects the inner content of that element and
 * requires every child. It converts the numbers and parses colorbylayer with bool.Parse. The load
 * category is stored only as the index NcatCarichi, and CatCarichi derives its code from it.
 */
using System.Xml;

namespace elraTro
{
    // tipo di solaio dell'archivio solai (carichi in kN/mq), copiato nei solai da clSolaio.copia_da_archivio_solai
    public class clSolaioTipo
    {
        public int numero = 0;
        public string descrizione = "";
        public int tipo = 1;
        /// <summary>
        /// With these defaults a new type carries 1.5 own weight, 1.0 superimposed dead load, 2.0
        /// live load and no snow.
        /// </summary>
        public double pp = 1.5; //peso proprio
        public double pperm = 1.0; //permanenti portati
        public double pvar = 2.0; //variabile
        public double pneve = 0.0;
        public double psi = 0.3;
        /// <summary>
        /// Index into the category list of CatCarichi, from 0 to 14.
        /// </summary>
        public int NcatCarichi = 0;
        public double ecc_app = 0.15;
        public int colorIndex = 2;
        public string colorstring = "(204,255,255)";
        public bool colorbylayer = true;
        public double colorTransparency = 0.5;
        public string CatCarichi
        {
            // The code is looked up by position on every read: 0 gives A, 3 gives C1 and 14 gives
            // H3. An index outside 0 to 14 throws IndexOutOfRangeException. The empty setter
            // discards any assignment, so NcatCarichi stays the single source.
            get { return new string[] { "A", "B1", "B2", "C1", "C2", "C3", "D1", "D2", "E1", "E2", "F", "G", "H1", "H2", "H3" }[NcatCarichi]; }
            set { }
        }

        public string xml_write()
        {
            // numero appears both as an attribute and as a child element; only the element is read
            // back.
            string xml = "<solaiotipo numero='" + numero.ToString() + "'>";
            xml += "<numero>" + numero.ToString() + "</numero>";
            xml += "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            xml += "<tipo>" + tipo.ToString() + "</tipo>";
            xml += "<pp>" + pp.ToString() + "</pp>";
            xml += "<pperm>" + pperm.ToString() + "</pperm>";
            xml += "<pvar>" + pvar.ToString() + "</pvar>";
            xml += "<pneve>" + pneve.ToString() + "</pneve>";
            xml += "<psi>" + psi.ToString() + "</psi>";
            xml += "<NcatCarichi>" + NcatCarichi.ToString() + "</NcatCarichi>";
            xml += "<ecc_app>" + ecc_app.ToString() + "</ecc_app>";
            xml += "<colorIndex>" + colorIndex.ToString() + "</colorIndex>";
            xml += "<colorstring>" + colorstring + "</colorstring>";
            xml += "<colorbylayer>" + colorbylayer.ToString() + "</colorbylayer>";
            xml += "<colorTransparency>" + colorTransparency.ToString() + "</colorTransparency>";
            xml += "</solaiotipo>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // Wrapping the content in one root lets LoadXml accept the sibling elements. A missing
            // child makes InnerText throw on the null node.
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("numero").InnerText);
            descrizione = xn.SelectSingleNode("descrizione").InnerText;
            tipo = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("tipo").InnerText);
            pp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("pp").InnerText));
            pperm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("pperm").InnerText));
            pvar = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("pvar").InnerText));
            pneve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("pneve").InnerText));
            psi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("psi").InnerText));
            NcatCarichi = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("NcatCarichi").InnerText);
            ecc_app = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("ecc_app").InnerText));
            colorIndex = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("colorIndex").InnerText);
            colorstring = xn.SelectSingleNode("colorstring").InnerText;
            // bool.Parse reads back the True or False written by bool.ToString and throws on
            // anything else.
            colorbylayer = bool.Parse(xn.SelectSingleNode("colorbylayer").InnerText);
            colorTransparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("colorTransparency").InnerText));
        }
    }
}
