/*
 * Models one timber roof member with its section, length, end points, layer, colour and material,
 * and stores it as a <trave> element. The drawn solid and section (pf, pl) and any computed volume
 * are not written, and xml_read leaves them as they were. L is stored on its own, so
 * calcola_L_daPunti must be called to bring it in line with Pin and Pfin.
 */
using System;
using System.Xml;

namespace elraTro
{
    // trave in legno della copertura (arcareccio, colmo, aste della capriata); misure in cm
    public class clTrave
    {
        public int numero;
        public string nome = "trave";
        public int esiste = 1; //1 - la trave c'è
        public double b = 20, h = 25, L = 400;
        /// <summary>
        /// End points as x, y, z in cm, written joined with '|', for example 0|0|300.
        /// </summary>
        public double[] Pin = new double[3], Pfin = new double[3];
        public string layername = "copertura";
        public string colorstring = "(153,102,51)";
        public clMaterialeAste materiale = new clMaterialeAste();
        public VDProLib5.vdPolyface pf; //solido disegnato
        public VDProLib5.vdPolyline pl; //sezione sagomata
        /// <summary>
        /// The block name is derived from nome on every read, and assignments are ignored.
        /// </summary>
        public string blkname { get { return "trave-" + nome; } set { } }

        private double _Volume = 0;
        //volume in cmc: quello del solido disegnato se calcolato, altrimenti b*h*L
        public double Volume
        {
            // A stored volume of 0 or less falls back to the box volume; with the defaults that is
            // 20*25*400 = 200000 cmc.
            get { return _Volume > 0 ? _Volume : b * h * L; }
            set { _Volume = value; }
        }

        public void calcola_L_daPunti()
        {
            // Euclidean distance between the end points: Pin (0,0,0) and Pfin (300,400,0) give L =
            // 500. It reads indices 0 to 2, so both arrays need three values.
            L = Math.Sqrt(Math.Pow(Pfin[0] - Pin[0], 2) + Math.Pow(Pfin[1] - Pin[1], 2) + Math.Pow(Pfin[2] - Pin[2], 2));
        }

        public string xml_write()
        {
            string xml = "<trave numero='" + numero.ToString() + "'>";
            xml += "<numero>" + numero.ToString() + "</numero>";
            xml += "<nome>" + nome + "</nome>";
            xml += "<esiste>" + esiste.ToString() + "</esiste>";
            xml += "<b>" + b.ToString() + "</b>";
            xml += "<h>" + h.ToString() + "</h>";
            xml += "<L>" + L.ToString() + "</L>";
            xml += "<Pin>" + string.Join("|", Pin) + "</Pin>";
            xml += "<Pfin>" + string.Join("|", Pfin) + "</Pfin>";
            xml += "<layername>" + layername + "</layername>";
            xml += "<colorstring>" + colorstring + "</colorstring>";
            xml += materiale.xml_write();
            xml += "</trave>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("numero").InnerText);
            nome = xn.SelectSingleNode("nome").InnerText;
            esiste = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("esiste").InnerText);
            b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("b").InnerText));
            h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("h").InnerText));
            L = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("L").InnerText));
            Pin = clFunctionsGen.Array_db_from_str(xn.SelectSingleNode("Pin").InnerText, new char[] { '|' }, false);
            Pfin = clFunctionsGen.Array_db_from_str(xn.SelectSingleNode("Pfin").InnerText, new char[] { '|' }, false);
            layername = xn.SelectSingleNode("layername").InnerText;
            colorstring = xn.SelectSingleNode("colorstring").InnerText;
            // materiale is read in place, and here the MaterialeAste element is required, unlike
            // in the section archive.
            materiale.xml_read(xn.SelectSingleNode("MaterialeAste").InnerXml);
        }
    }
}
