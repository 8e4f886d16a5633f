/*
 * Holds the gamma partial safety factors and the psi combination factors for each load category,
 * and saves them to or restores them from an XML fragment. The psi method reads a value from
 * psi_Arr by row and column, with a bounds check. xml_write writes the three gamma values and then
 * one cat element for each label in psi_Arrstr, getting its values through psi. xml_read fills the
 * same fields from that layout, filling psi_Arr and psi_Arrstr in the order the cat elements
 * appear.
 */
using System.Xml;

namespace elraTro
{
    /// <summary>
    /// Definisce tutti i coefficienti parziali psi e gamma adottati nell analisi
    /// </summary>
    public class clCoefficienti
    {
        /// <summary>
        /// Returns 0 instead of throwing when the category is at or past the last row (12 rows) or
        /// comb is 3 or more. For example, psi(8, 1) gives 0.2 and psi(12, 0) gives 0.
        /// </summary>
        public double psi(int NcatCarichi, int comb)
        {
            double ret = 0;
            if (NcatCarichi < psi_Arr.GetLength(0) && comb < 3)
                ret = psi_Arr[NcatCarichi, comb];
            return ret;
        }
        
        public double gammaG = 1.3;
        public double gammaPerm = 1.5;
        public double gammaQ = 1.5;

        /// <summary>
        /// Label i names row i of psi_Arr. xml_write writes one entry per label, so both arrays
        /// must keep the same length and order.
        /// </summary>
        public string[] psi_Arrstr = new string[]{"A", "B", "C", "D", "E", "F", "G", "H", "Vento", "Neve (meno di 1000 mslm)", "Neve (sopra 1000 mslm)", "Termiche"};

        /// <summary>
        /// Rows are load categories in the order of psi_Arrstr. The three columns are read by psi
        /// as comb 0, 1 and 2 and are written to XML as psi0, psi1 and psi2.
        /// </summary>
        public double[,] psi_Arr = new double[,] {
                                                {0.7, 0.5, 0.3},
                                                {0.7, 0.5, 0.3},
                                                {0.7, 0.7, 0.6},
                                                {0.7, 0.7, 0.6},
                                                {1, 0.9, 0.8},
                                                {0.7, 0.7, 0.6},
                                                {0.7, 0.5, 0.3},
                                                {0, 0, 0},
                                                {.6, 0.2, 0},
                                                {.5, .2, 0},
                                                {.7, .5, .2},
                                                {.6, .5, 0}
                                                
                                                };

        

        ////Coefficienti per strutture in acciaio

        //Gamma M0: per instabilità
        public double gammaM_acciaio_0 =1.05;

        //Gamma M1: per resistenza
        public double gammaM_acciaio_1 = 1.05;              

        

        ////Muratura
        public double gammaM_muratura_sism = 1.3;           //Coefficiente di sicurezza muratura - sisma
        public double gammaM_muratura_stat = 3;             //Coefficiente di sicurezza muratura - statico

        ////Ca
        //Cls
        public double gammaM_ca_cls = 1.5;

        //Ferro
        public double gammaM_ca_fe = 1.15;
    

        /// <summary>
        /// Builds the text by concatenation, using element names that match the lookups in
        /// xml_read. Numbers come from ToString with the current culture.
        /// </summary>
        public string xml_write()
        {
            string ret = "<coefficienti>";

            ret += "<gammaG>" + gammaG.ToString() + "</gammaG>";
            ret += "<gammaPerm>" + gammaPerm.ToString() + "</gammaPerm>";
            ret += "<gammaQ>" + gammaQ.ToString() + "</gammaQ>";

            ret += "<psi>";
            for (int j = 0; j < this.psi_Arrstr.Length; j++)
            {
                ret += "<cat psi0=\"" + this.psi(j, 0) .ToString()+ "\" psi1=\"" + this.psi(j, 1).ToString() + "\" psi2=\"" + this.psi(j, 2) .ToString()+ "\" psi_str=\"" + this.psi_Arrstr[j] + "\"></cat>";
            }
            ret += "</psi>";

            ret += "</coefficienti>";
            return ret;
        }

        /// <summary>
        /// xN must be the coefficienti element, because every lookup is a direct child name. If a
        /// child is missing, SelectSingleNode returns null and the .InnerText access throws.
        /// </summary>
        public void xml_read(XmlNode xN)
        {

            gammaG = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("gammaG").InnerText));
            gammaPerm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("gammaPerm").InnerText));
            gammaQ = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xN.SelectSingleNode("gammaQ").InnerText));

            int j = 0;
            string s = "";
            // j indexes both arrays in document order. More cat children than the 12 rows throws
            // IndexOutOfRangeException, and fewer children leave the remaining rows unchanged.
            foreach (XmlNode xNp in xN.SelectSingleNode("psi").ChildNodes)
            {
                s = xNp.Attributes.GetNamedItem("psi0").Value;
                this.psi_Arr[j, 0] = clFunctionsGen.func_converti_string_to_db(s);
                s= xNp.Attributes.GetNamedItem("psi1").Value;
                this.psi_Arr[j, 1] = clFunctionsGen.func_converti_string_to_db(s);
                s = xNp.Attributes.GetNamedItem("psi2").Value;
                this.psi_Arr[j, 2] = clFunctionsGen.func_converti_string_to_db(s);
                XmlNode xStr = xNp.Attributes.GetNamedItem("psi_str");
                // xml_write always writes psi_str. The fallback reads the label from the element
                // text when that attribute is absent.
                psi_Arrstr[j] = xStr != null ? xStr.Value : xNp.InnerText;
                j++;
            }
        }
    }
}
