using System;
using System.Collections.Generic;
using System.Xml;

namespace elraTro
{
    // verifica di un meccanismo locale di collasso (risultati e dati per la stampa)
    public class clVerifica
    {
        public int numero;
        public string meccanismo = "";
        public int[] paretiN = new int[0]; //numeri delle pareti coinvolte
        public List<int> LineeDistaccoList = new List<int>(); //linee di distacco (ribaltamento composto)
        public List<double[]> Centri = new List<double[]>();
        public double Xci; //ascissa della cerniera
        public double Hpci; //quota della cerniera
        public double zr; //quota del baricentro delle forze
        public double alfa0; //moltiplicatore di attivazione
        public double Mstar; //massa partecipante
        public double gm; //frazione di massa partecipante
        public double a0star; //accelerazione di attivazione
        public double agd_SLD, agd_SLV; //accelerazioni di domanda
        public double[] Csic = new double[4]; //coeff. di sicurezza SLO, SLD, SLV, SLC
        public double Tr_sld, Tr_slv; //periodi di ritorno di capacità
        public double PGA_A_sld, PGA_A_slv;
        public double CR_SLO, CR_SLD, CR_SLV, CR_SLC, CR_SLR, CR_SLID; //costi di ricostruzione %
        public double lamda_SLO, lamda_SLD, lamda_SLV, lamda_SLC, lamda_SLR, lamda_SLID; //frequenze medie annue
        public double PAM, Isv;
        public int sismabonus_classe = 100, sismabonus_classe_PAM = 100, sismabonus_classe_RS = 100;
        public List<string> commenti = new List<string>();
        public clReport report = new clReport();
        public int stampa = 1; //1 - inclusa nella stampa
        public int visualizza = 1;

        //dati che definiscono la verifica (i risultati si ricalcolano all'apertura del progetto)
        public string xml_write()
        {
            // Only numero, meccanismo, the two lists, the hinge position and the two flags are
            // written. Every other field keeps its initial value after xml_read.
            string xml = "<verifica numero='" + numero.ToString() + "'>";
            xml += "<numero>" + numero.ToString() + "</numero>";
            xml += "<meccanismo>" + meccanismo + "</meccanismo>";
            // An empty array joins to an empty string, which xml_read maps back to an empty array.
            // For example, {2,5} is written as 2|5.
            xml += "<paretiN>" + string.Join("|", paretiN) + "</paretiN>";
            xml += "<LineeDistaccoList>" + string.Join("|", LineeDistaccoList) + "</LineeDistaccoList>";
            xml += "<Xci>" + Xci.ToString() + "</Xci>";
            xml += "<Hpci>" + Hpci.ToString() + "</Hpci>";
            xml += "<stampa>" + stampa.ToString() + "</stampa>";
            xml += "<visualizza>" + visualizza.ToString() + "</visualizza>";
            xml += "</verifica>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // Expects the inner XML of a verifica element, and the <X> wrapper gives it one root.
            // Every element read below must be present, or InnerText throws
            // NullReferenceException.
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("numero").InnerText);
            meccanismo = xn.SelectSingleNode("meccanismo").InnerText;
            string s = xn.SelectSingleNode("paretiN").InnerText;
            // The empty case is handled here and is never passed to the parser.
            paretiN = s == "" ? new int[0] : clFunctionsGen.Array_int_from_str(s, new char[] { '|' }, false);
            s = xn.SelectSingleNode("LineeDistaccoList").InnerText;
            // A new list replaces the old one, so any other reference to the previous list is left
            // untouched.
            LineeDistaccoList = new List<int>(s == "" ? new int[0] : clFunctionsGen.Array_int_from_str(s, new char[] { '|' }, false));
            Xci = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Xci").InnerText));
            Hpci = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Hpci").InnerText));
            stampa = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("stampa").InnerText);
            visualizza = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("visualizza").InnerText);
        }
    }
}
