/*
 * Holds one material record for bars (number, type, timber and steel class names, gamma, E) and
 * turns it into or out of XML text. xml_write builds a MaterialeAste element by string
 * concatenation. xml_read wraps its input in an X element, parses it, and reads each value from
 * the child element of that name directly under the wrapper, converting the numbers with
 * clFunctionsGen.
 */
using System.Windows.Forms;
using System.Xml;


namespace elraTro
{
    public class clMaterialeAste
    {
        public int numero = 0;
        public string tipo = "legno";
        public string classe_legno = "C14";
        public string classi_acciaio = "S235";
        public string classe = "C14";
        public double gamma=8;
        public double E=1000;

        public string xml_write()
        {
            string str="";
            // The number is written twice, as an attribute and as a child element. Values go in as
            // raw text, and double.ToString follows the current culture, so gamma and E may carry
            // a comma as the decimal separator.
            str = "<MaterialeAste numero='" + numero.ToString() + "'>";
            str += "<numero>" + numero.ToString() + "</numero>";
            str += "<tipo>" + tipo + "</tipo>";
            str += "<classe_legno>"+classe_legno+"</classe_legno>";
            str += "<classe>" + classe + "</classe>";
            str += "<classi_acciaio>" + classi_acciaio + "</classi_acciaio>";
            str += "<gamma>" + gamma.ToString() + "</gamma>";
            str +=  "<E>"+E.ToString() + "</E>";
            str += "</MaterialeAste>";
            return str;
        }
        public void xml_read(string xml)
        {
            XmlDocument xmldoc = new XmlDocument();
            // The X wrapper gives the parser the single root it needs, so text holding several
            // top-level elements still loads.
            xml = "<X>" + xml + "</X>";
            xmldoc.LoadXml(xml);
            XmlNode root = xmldoc.FirstChild;

            numero = clFunctionsGen.func_converti_string_to_int(root.SelectSingleNode("numero").InnerText);

            tipo = root.SelectSingleNode("tipo").InnerText;
            classe_legno = root.SelectSingleNode("classe_legno").InnerText;
            classi_acciaio = root.SelectSingleNode("classi_acciaio").InnerText;
            classe = root.SelectSingleNode("classe").InnerText;
            tipo = root.SelectSingleNode("tipo").InnerText;
            // Of all the fields, only gamma is reformatted by frmMain.kf_format_str_number before
            // it is converted to a double.
            gamma= clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(root.SelectSingleNode("gamma").InnerText));
            E = clFunctionsGen.func_converti_string_to_int(root.SelectSingleNode("E").InnerText);
        }


    }
}
