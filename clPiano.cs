/*
 * Holds one building floor: its levels and plan drawing, which xml_write and xml_read persist,
 * plus result fields filled by the aggregate calculation, which are never written out. xml_read
 * expects the inner content of a <piano> element, not the full string returned by xml_write,
 * because it looks for the children directly under its own wrapper.
 */
using System.Collections.Generic;
using System.Xml;

namespace elraTro
{
    // piano dell'edificio (quote in cm); i vettori per direzione sono i risultati del calcolo aggregati
    public class clPiano
    {
        public int numero = 0;
        public string descrizione = "";
        public double h = 0; //quota del piano
        public double h_interpiano = 0; //altezza di interpiano
        public double h_fond = 0; //quota dal piano di fondazione
        public double h_campagna = 0; //quota dal piano campagna
        public string dxf_pianta = ""; //file dxf della pianta del piano

        //calcolo aggregati
        public double massa_sismica = 0;
        public double Psi = 0;
        public int num_pareti_tot = 0, num_maschi_tot = 0;
        public double pianta_max_D_X = 0, pianta_max_D_Y = 0;
        public List<clVerifica_Aggregati> Verifiche = new List<clVerifica_Aggregati>();
        /// <summary>
        /// The result arrays start as zero-length arrays, so code that reads Length before any
        /// calculation sees 0 rather than null.
        /// </summary>
        public double[] Kmax = new double[0], Kmina = new double[0], Rt = new double[0], Ruj = new double[0];
        public double[] dumax = new double[0], dumin = new double[0], dymax = new double[0], dymin = new double[0];
        public int[] plasticizzazione_totale = new int[0];

        public string xml_write()
        {
            // numero goes both into the attribute and into a child element; xml_read only uses the
            // child element.
            string xml = "<piano numero='" + numero.ToString() + "'>";
            xml += "<numero>" + numero.ToString() + "</numero>";
            xml += "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            xml += "<h>" + h.ToString() + "</h>";
            xml += "<h_interpiano>" + h_interpiano.ToString() + "</h_interpiano>";
            xml += "<h_fond>" + h_fond.ToString() + "</h_fond>";
            xml += "<h_campagna>" + h_campagna.ToString() + "</h_campagna>";
            xml += "<dxf_pianta>" + System.Security.SecurityElement.Escape(dxf_pianta) + "</dxf_pianta>";
            xml += "</piano>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // The fragment gets a single root because LoadXml rejects several top-level elements,
            // and XmlResolver is null so no external resources are loaded while parsing. Every
            // child element is required: a missing one makes SelectSingleNode return null and the
            // InnerText access throws.
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("numero").InnerText);
            descrizione = xn.SelectSingleNode("descrizione").InnerText;
            h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h").InnerText));
            h_interpiano = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h_interpiano").InnerText));
            h_fond = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h_fond").InnerText));
            h_campagna = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h_campagna").InnerText));
            dxf_pianta = xn.SelectSingleNode("dxf_pianta").InnerText;
        }
    }
}
