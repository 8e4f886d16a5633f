/*
 * Holds a numbered point with x, y coordinates and two text fields, and turns it into an XML
 * fragment or reads it back from one.
 */
using System.Xml;

namespace elraTro
{
    public class clFilo
    {

        public int numero;
        public double x;
        public double y;

        public string descrizione;
        public string num_descr;

        /// <summary>
        /// Text fields are escaped so that characters such as &lt; and &amp; do not break the
        /// markup. numero is written both as an attribute and as a child, but xml_read uses only
        /// the child.
        /// </summary>
        public string xml_write()
        {
            string ret = "";
            ret = "<filo numero='" + this.numero.ToString() + "'>";
            ret += "<numero>" + this.numero.ToString() + "</numero>";

            ret += "<descrizione>" + System.Security.SecurityElement.Escape(this.descrizione) + "</descrizione>";
            ret += "<num_descr>" + System.Security.SecurityElement.Escape(this.num_descr)  + "</num_descr>";

            ret +="<x>" + this.x.ToString() + "</x>";
            ret +="<y>" + this.y.ToString() + "</y>";

            ret += "</filo>";


            return ret;
        }
        public void xml_read(string xml)
        {
            XmlDocument xD = new XmlDocument();
            // LoadXml needs a single root, so the wrapper provides one. Lookups find numero, x and
            // the rest only as direct children of X, so xml must be the inner content of a filo
            // element.
            xml = "<X>" + xml + "</X>";

            xD.LoadXml(xml);
            System.Xml.XmlNode xN = xD.FirstChild;

            numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);

            // Coordinates pass through kf_format_str_number before conversion, but numero does
            // not.
            this.x = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("x").InnerText));
            this.y = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("y").InnerText));

            descrizione = xN.SelectSingleNode("descrizione").InnerText;
            num_descr = xN.SelectSingleNode("num_descr").InnerText;

        }
    }
}
