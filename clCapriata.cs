/*
 * Models a timber roof truss: span, height, ridge offset, slope angles, block name and four named
 * beams, with measurements in cm. The travi property gathers the four beams for Volume, which
 * totals those present, and for xml_write, which appends each beam's XML after the scalar fields.
 * xml_read reverses this, replacing a beam field whenever a stored beam's nome matches one of the
 * four names.
 */
using System.Collections.Generic;
using System.Xml;

namespace elraTro
{
    // capriata della copertura in legno: catena (corrInf), puntoni (corrSupsx, corrSupdx), monaco; misure in cm
    public class clCapriata
    {
        public double L = 600; //luce
        public double H = 150; //altezza
        public double eccCorr = 0; //eccentricità del colmo rispetto alla mezzeria
        public double alfasx, alfadx; //inclinazione delle falde (rad)
        public string blkname = "capriata";
        public clTrave corrInf = new clTrave() { nome = "corrInf" };
        public clTrave corrSupsx = new clTrave() { nome = "corrSupsx" };
        public clTrave corrSupdx = new clTrave() { nome = "corrSupdx" };
        public clTrave monaco = new clTrave() { nome = "monaco", h = 20 };

        public List<clTrave> travi
        {
            // A new list is built on each call, so changing the list leaves the truss as it was,
            // but its items are the same clTrave objects the fields hold.
            get { return new List<clTrave>() { corrInf, corrSupsx, corrSupdx, monaco }; }
        }

        //volume in cmc delle aste presenti
        public double Volume
        {
            get
            {
                double v = 0;
                // Only beams with esiste == 1 count; if monaco has another value, three volumes
                // are summed.
                foreach (clTrave t in travi) { if (t.esiste == 1) v += t.Volume; }
                return v;
            }
        }

        public string xml_write()
        {
            string xml = "<capriata>";
            xml += "<L>" + L.ToString() + "</L>";
            xml += "<H>" + H.ToString() + "</H>";
            xml += "<eccCorr>" + eccCorr.ToString() + "</eccCorr>";
            xml += "<alfasx>" + alfasx.ToString() + "</alfasx>";
            xml += "<alfadx>" + alfadx.ToString() + "</alfadx>";
            xml += "<blkname>" + blkname + "</blkname>";
            foreach (clTrave t in travi) xml += t.xml_write();
            xml += "</capriata>";
            return xml;
        }

        public void xml_read(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // The fragment has several top-level elements, so it is wrapped in X to load as one
            // document; FirstChild is that X element, and the paths below are relative to it.
            xd.LoadXml("<X>" + xml + "</X>");
            XmlNode xn = xd.FirstChild;
            L = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("L").InnerText));
            H = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("H").InnerText));
            eccCorr = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("eccCorr").InnerText));
            alfasx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfasx").InnerText));
            alfadx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfadx").InnerText));
            blkname = xn.SelectSingleNode("blkname").InnerText;
            foreach (XmlNode xt in xn.SelectNodes("trave"))
            {
                clTrave t = new clTrave();
                t.xml_read(xt.InnerXml);
                // A stored beam whose nome matches none of the four is dropped, and a beam absent
                // from the XML keeps its current object.
                if (t.nome == "corrInf") corrInf = t;
                if (t.nome == "corrSupsx") corrSupsx = t;
                if (t.nome == "corrSupdx") corrSupdx = t;
                if (t.nome == "monaco") monaco = t;
            }
        }
    }
}
