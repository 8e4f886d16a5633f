/*
 * Computes a transverse wall bond's resistance F from its own values and falls back to a wall's
 * thickness, height and material unit weight where a value is negative. imposta_da_parete primes
 * an instance from a wall. F reads the instance and also writes n and fi back into it, so calling
 * F before xml_write stores the latest n and fi. xml_write and xml_read carry the numeric fields
 * through the attributes of one ammtrasv element.
 */
namespace elraTro
{
    using System.Xml;

    public class clAmmorsamentoTrasversale
    {
        public int numero;
        public int esiste;
        public string descrizione = "";
        /// <summary>
        /// When hb is positive, F overwrites n with h/hb, so a stored n only survives while hb is
        /// zero or negative; fi is likewise recomputed by F as hb/l.
        /// </summary>
        public double n;
        public double l;
        public double hb;
        public double mi = 0.577;
        public double fi;
        public double w;
        /// <summary>
        /// A negative value makes F use the wall thickness parete.s; h below works the same way
        /// with parete.h.
        /// </summary>
        public double ts = -1;
        public double h = -1;
        public double rh = 0.333;
        public string num_parete = "";

        /// <summary>
        /// Sets w from the wall material, sets h to -1 so F uses the wall height, and sets n to 2;
        /// l, ts and hb stay as they were.
        /// </summary>
        public void imposta_da_parete(clParete parete)
        {
            w = parete.materiale.gamma;
            h = -1;
            n = 2;
        }
        /// <summary>
        /// Example: l=0.5, ts=0.5, w=20, h=3, hb=0.25, mi=0.577 give n=12 and fi=0.5, so the result
        /// is 0.4·12·13·0.5·0.577·0.25·0.5·20/1000000 ≈ 4.5006e-5.
        /// </summary>
        public double F (clParete parete)
        {
            double l1 = this.l;
            double ts1 = this.ts;
            double h1 = this.h;
            double w1 = this.w;
            // Only negative values fall back, and l defaults to 0, so an unset l reaches the
            // division below as 0.
            if (this.l < 0) l1 = parete.s;
            if (this.ts < 0) ts1 = parete.s;
            if (this.h < 0) h1 = parete.h;
            if (this.w < 0) w1 = parete.materiale.gamma;

            if (this.hb > 0)
            {
                this.n = h1 / this.hb;
            }

            this.fi = this.hb / l1;
            // With l1 at 0 the division above gives infinity or NaN; resetting fi to 0 makes the
            // whole result 0.
            if (l1 <= 0) fi = 0;
            double k=1000000;
            double res = 0.4 * this.n * (this.n + 1) * this.fi * this.mi * l1 * l1 * ts1 * w1 / k;
            return res;
        }

        /// <summary>
        /// The element is created on xDoc but never appended, so the document is left unchanged and
        /// only the returned OuterXml carries the data.
        /// </summary>
        public string xml_write(ref XmlDocument xDoc)
        {
            string res = "<ammtrasv";
            XmlNode xn = xDoc.CreateElement("ammtrasv");
            ((XmlElement)xn).SetAttribute("numero", this.numero.ToString());
            ((XmlElement)xn).SetAttribute("esiste", this.esiste.ToString());
            ((XmlElement)xn).SetAttribute("descrizione", descrizione);
            ((XmlElement)xn).SetAttribute("n", this.n.ToString());
            ((XmlElement)xn).SetAttribute("l", this.l.ToString());
            ((XmlElement)xn).SetAttribute("hb", this.hb.ToString());
            ((XmlElement)xn).SetAttribute("mi", this.mi.ToString());
            ((XmlElement)xn).SetAttribute("fi", this.fi.ToString());
            ((XmlElement)xn).SetAttribute("w", this.w.ToString());
            ((XmlElement)xn).SetAttribute("ts", this.ts.ToString());
            ((XmlElement)xn).SetAttribute("h", this.h.ToString());
            ((XmlElement)xn).SetAttribute("rh", this.rh.ToString()); 
            res = xn.OuterXml;
            return res;
        }
        /// <summary>
        /// An absent attribute leaves its field unchanged, so defaults such as mi 0.577 and ts -1
        /// persist. A null node changes nothing.
        /// </summary>
        public void xml_read(XmlNode xN)
        {
            if (xN == null) return;

            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
            }

            if (xN.Attributes.GetNamedItem("esiste") != null)
            {
                esiste = clFunctionsGen.func_converti_string_to_int( xN.Attributes.GetNamedItem("esiste").Value);
            }

            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
            }

            if (xN.Attributes.GetNamedItem("n") != null)
            {
                n = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("n").Value);
            }
            if (xN.Attributes.GetNamedItem("l") != null)
            {
                l = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("l").Value);
            }
            if (xN.Attributes.GetNamedItem("hb") != null)
            {
                hb = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("hb").Value);
            }
            if (xN.Attributes.GetNamedItem("mi") != null)
            {
                mi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("mi").Value);
            }
            if (xN.Attributes.GetNamedItem("fi") != null)
            {
                fi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("fi").Value);
            }
            if (xN.Attributes.GetNamedItem("w") != null)
            {
                w = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("w").Value);
            }
            if (xN.Attributes.GetNamedItem("ts") != null)
            {
                ts = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("ts").Value);
            }
            if (xN.Attributes.GetNamedItem("h") != null)
            {
                h = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("h").Value);
            }
            if (xN.Attributes.GetNamedItem("rh") != null)
            {
                rh = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("rh").Value);
            }
        }
    }
}
