/*
 * Holds a numbered element with size b by h at position x, y, a name and an architrave setting,
 * and converts it to and from XML. Defaults are 80 by 120 at 50, 90. The element names in
 * xml_write match the lookups in xml_read.
 */
using System.Xml;

namespace elraTro
{
    public class clForo
    {
        public int numero;


        public double b = 80;                 
        public double h = 120;                                   
        public double x = 50;                           
        public double y = 90;

        /// <summary>
        /// Stored and read back as plain text. Nothing checks it against these three values.
        /// </summary>
        public string architrave = "nessuna"; // puo' essere nessuna, da, sta

        public string nome;

        /// <summary>
        /// Only nome is escaped. architrave and the numbers are inserted as they are.
        /// </summary>
        public string xml_write()
        {

            string ret = "";
            ret = "<foro numero='" + numero.ToString() + "'>";
            ret += "<numero>" + numero.ToString() + "</numero>";
            ret += "<nome>" + System.Security.SecurityElement.Escape(this.nome) + "</nome>";

            ret += "<b>" + this.b.ToString() + "</b>";
            ret += "<h>" + this.h.ToString() + "</h>";

            ret += "<x>" + this.x.ToString() + "</x>";
            ret += "<y>" + this.y.ToString() + "</y>";

            ret += "<architrave>" + this.architrave + "</architrave>";
            

            ret += "</foro>";


            return ret;
        }

        public void xml_read(string xml)
        {
            XmlDocument xD = new XmlDocument();
            // The wrapper gives LoadXml a single root. Because the lookups are direct children of
            // X, xml must be the inner content of a foro element and not the whole element.
            xml = "<X>" + xml + "</X>";

            xD.LoadXml(xml);
            System.Xml.XmlNode xN = xD.FirstChild;

            numero = clFunctionsGen.func_converti_string_to_int(xN.SelectSingleNode("numero").InnerText);
            nome = xN.SelectSingleNode("nome").InnerText;

            // Size and position pass through kf_format_str_number before conversion, while numero
            // is converted directly.
            this.b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("b").InnerText));
            this.h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("h").InnerText));

            this.x = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("x").InnerText));
            this.y = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("y").InnerText));

            this.architrave = xN.SelectSingleNode("architrave").InnerText;
        }
    }
}
