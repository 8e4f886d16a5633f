/*
 * Describes an archive section for members, with its dimensions and an optional timber material,
 * and stores it as a <sezione> element. A null materiale writes nothing. On reading, an absent
 * MaterialeAste element sets materiale back to null, so the optional material survives a round
 * trip.
 */
using System.Xml;

namespace elraTro
{
    // sezione di archivio per le aste (cm)
    public class clSezione
    {
        public string tipo = "Rett";
        public string descrizione = "";
        public double b, h;
        public clMaterialeAste materiale = new clMaterialeAste();

        public string xml_write()
        {
            string xml = "<sezione>";
            xml += "<tipo>" + tipo + "</tipo>";
            xml += "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            xml += "<b>" + b.ToString() + "</b>";
            xml += "<h>" + h.ToString() + "</h>";
            xml += materiale?.xml_write(); //nessun materiale se l'archivio aste non ha il legno
            xml += "</sezione>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            tipo = xn.SelectSingleNode("tipo").InnerText;
            descrizione = xn.SelectSingleNode("descrizione").InnerText;
            b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("b").InnerText));
            h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h").InnerText));
            XmlNode xm = xn.SelectSingleNode("MaterialeAste");
            // When the node is present, the existing materiale object is filled in place, so it
            // must be non-null at that point.
            if (xm == null) materiale = null; else materiale.xml_read(xm.InnerXml);
        }
    }
}
