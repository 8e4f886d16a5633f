/*
 * Holds the calculation, drawing and printing options and turns them into a flat <setting> element
 * and back. xml_write emits every field. xml_read treats each element as optional, unlike the
 * other readers here, so an option absent from the stored XML keeps the value it already had,
 * normally the default below. Booleans travel as the text bool.ToString gives and are read back
 * with bool.Parse; numbers go through the program's string converters.
 */
using System.Xml;

namespace elraTro
{
    // impostazioni del calcolo, degli schemi e delle stampe (nodo <setting> del progetto)
    public class clSetting
    {
        public bool ReportAuto = true; //mostra il report dopo la verifica
        public bool Schema_BlockSezioneSolaio = false;
        public bool Schema_disegna_forze = true;
        public int Schema_h_testi = 16;
        public int Schema_W_diagrammi = 150;
        public double Schema_scala_forze = 100;
        public double Toll_fili_auto = 10; //tolleranza (cm) per agganciare le pareti ai fili
        public int Verifica_SLD = 1; //1 - verifica anche allo SLD
        public int Calcola_classe_sisma_bonus = 0; //1 - calcola la classe sismabonus
        public int VerCantonaliAuto = 0; //0 - pareti, 1 - cantonali se ammorsati, 2 - pareti e cantonali
        public bool VerFlessioneSingolaAuto = false;
        public int solai_pavimlegno = 0; //1 - solai con soletta/pavimento
        /// <summary>
        /// One flag per spectrum, in the order of the comment; the default prints all six.
        /// </summary>
        public int[] stampa_spettri = new int[6] { 1, 1, 1, 1, 1, 1 }; //SLO, SLD, Se SLV, Sd SLV, Se SLC, Sd SLC
        public int stampa_spettri_T1 = 1;

        public string xml_write()
        {
            string xml = "<setting>";
            xml += "<ReportAuto>" + ReportAuto.ToString() + "</ReportAuto>";
            xml += "<Schema_BlockSezioneSolaio>" + Schema_BlockSezioneSolaio.ToString() + "</Schema_BlockSezioneSolaio>";
            xml += "<Schema_disegna_forze>" + Schema_disegna_forze.ToString() + "</Schema_disegna_forze>";
            xml += "<Schema_h_testi>" + Schema_h_testi.ToString() + "</Schema_h_testi>";
            xml += "<Schema_W_diagrammi>" + Schema_W_diagrammi.ToString() + "</Schema_W_diagrammi>";
            xml += "<Schema_scala_forze>" + Schema_scala_forze.ToString() + "</Schema_scala_forze>";
            xml += "<Toll_fili_auto>" + Toll_fili_auto.ToString() + "</Toll_fili_auto>";
            xml += "<Verifica_SLD>" + Verifica_SLD.ToString() + "</Verifica_SLD>";
            xml += "<Calcola_classe_sisma_bonus>" + Calcola_classe_sisma_bonus.ToString() + "</Calcola_classe_sisma_bonus>";
            xml += "<VerCantonaliAuto>" + VerCantonaliAuto.ToString() + "</VerCantonaliAuto>";
            xml += "<VerFlessioneSingolaAuto>" + VerFlessioneSingolaAuto.ToString() + "</VerFlessioneSingolaAuto>";
            xml += "<solai_pavimlegno>" + solai_pavimlegno.ToString() + "</solai_pavimlegno>";
            // Flags are joined with '|', so the default becomes 1|1|1|1|1|1, the same separator
            // xml_read splits on.
            xml += "<stampa_spettri>" + string.Join("|", stampa_spettri) + "</stampa_spettri>";
            xml += "<stampa_spettri_T1>" + stampa_spettri_T1.ToString() + "</stampa_spettri_T1>";
            xml += "</setting>";
            return xml;
        }

        //legge i nodi presenti (contenuto del nodo <setting>)
        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // The wrapper gives the list of sibling elements a single root, and external
            // resolution is off while parsing.
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            XmlNode n;
            // Assigning n inside the condition lets one variable serve every lookup; a null result
            // skips the line and leaves the field unchanged. bool.Parse accepts True or False in
            // any letter case and throws FormatException on other text such as 1 or 0.
            if ((n = xn.SelectSingleNode("ReportAuto")) != null) ReportAuto = bool.Parse(n.InnerText);
            if ((n = xn.SelectSingleNode("Schema_BlockSezioneSolaio")) != null) Schema_BlockSezioneSolaio = bool.Parse(n.InnerText);
            if ((n = xn.SelectSingleNode("Schema_disegna_forze")) != null) Schema_disegna_forze = bool.Parse(n.InnerText);
            if ((n = xn.SelectSingleNode("Schema_h_testi")) != null) Schema_h_testi = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            if ((n = xn.SelectSingleNode("Schema_W_diagrammi")) != null) Schema_W_diagrammi = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            // Decimal values pass through frmMain.kf_format_str_number before conversion, as every
            // double read in these classes does; integers and booleans skip that step.
            if ((n = xn.SelectSingleNode("Schema_scala_forze")) != null) Schema_scala_forze = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(n.InnerText));
            if ((n = xn.SelectSingleNode("Toll_fili_auto")) != null) Toll_fili_auto = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(n.InnerText));
            if ((n = xn.SelectSingleNode("Verifica_SLD")) != null) Verifica_SLD = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            if ((n = xn.SelectSingleNode("Calcola_classe_sisma_bonus")) != null) Calcola_classe_sisma_bonus = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            if ((n = xn.SelectSingleNode("VerCantonaliAuto")) != null) VerCantonaliAuto = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            if ((n = xn.SelectSingleNode("VerFlessioneSingolaAuto")) != null) VerFlessioneSingolaAuto = bool.Parse(n.InnerText);
            if ((n = xn.SelectSingleNode("solai_pavimlegno")) != null) solai_pavimlegno = clFunctionsGen.func_converti_string_to_int(n.InnerText);
            // The parsed array replaces the current one rather than being copied into it.
            if ((n = xn.SelectSingleNode("stampa_spettri")) != null) stampa_spettri = clFunctionsGen.Array_int_from_str(n.InnerText, new char[] { '|' }, false);
            if ((n = xn.SelectSingleNode("stampa_spettri_T1")) != null) stampa_spettri_T1 = clFunctionsGen.func_converti_string_to_int(n.InnerText);
        }
    }
}
