/*
 * Computes the geometry of a barrel vault and saves its inputs to and from an XML fragment. The
 * radius is that of a circular arc with rise h_chiave over chord W, and s is the thickness. The
 * derived values are read-only properties that feed one another: alfa feeds Rint and gamma, Rint
 * feeds Rext, and Lc and the areas combine them. Any change to an input field therefore shows up
 * on the next read. clconcio extends clVolta with per-segment values, and a clVolta holds them in
 * conci.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDProLib5;

namespace elraTro
{
    public class clVolta
    {
        public int numero;
        public string descrizione;
        public string tipo = "botte";
        public List<clconcio> conci = new List<clconcio>();
        /// <summary>
        /// Number of equal parts gamma is split into for Lc; zero makes Lc return 0 instead of
        /// dividing by zero.
        /// </summary>
        public int num_conci = 6;
        public double h_chiave = 200.0;          //altezza di chiave
        public double s = 30.0;                   //spessore arco in chiave
        public double W = 500;                   //larghezza in direzione normale al piano dell'arco
        public double L;                         //luce
        public double h_rinf_chiave = 30;        //spessore minimo del solaio in chiave
        public double s_solaio = 10;             //spessore solaio
        public double ps_solaio = 1.4;           //peso specifico solaio [KN/m^3]
        public double ps_arco = 17;              //peso specifico arco [KN/m^3]
        public double ps_rinfianco = 15;         //peso specifico riempimento [KN/m^3]
        public double carico_perm = 1.4;         //carico permanente riferito alla superfice in cima alla volta [KN/m^2]
        public double carico_var = 2.0;          //sovraccarico variabile[KN/m^2]
        public double carico_psi = 0.3;
        public int NcatCarichi;
        /// <summary>
        /// Colours are kept as "(R,G,B)" text and copied verbatim to and from the XML.
        /// </summary>
        public string colore_muratura = "(255,191,128)";
        public string colore_riempimento = "(216,216,216)";
        public string colore_solaio = "(132,159,202)";
        public int colorIndex = 3;
        public double colorTransparency = 0.2;
        public int verso = -1;

        public VDProLib5.vdLayer layer;
        public bool colorbylayer=false;

        /// <summary>
        /// These results are not part of the XML produced by xml_write.
        /// </summary>
        public double Fo_chiave;
        public double F_imposta;
        public double Fv_imposta;
        public double Fo_imposta;
        public double alfa_Fimposta;
        public int pareteIn;
        public int pareteFin;
        public int piano =0;
        /// <summary>
        /// Derived from numero, so numero 3 gives "volta-3"; assignments are ignored.
        /// </summary>
        public string blkname {
            get { return "volta-" + numero.ToString(); }
            set { ;}
        }
        //punti per il disegno
        public double[] V1 = new double[2];              
        public double[] G = new double[2];
        public double[] C0 = new double[2];
        public double[] C1 = new double[2];

        /// <summary>
        /// angolo alla chiave in radianti
        /// </summary>
        public double alfa
        {
            //𝛼 = atan(W / 2 / h_chiave)
            get { return Math.Atan((W / 2.0) / h_chiave); }
            // The setter discards the value, so alfa always follows W and h_chiave.
            set { ;}
        }
        public double Lc
        {
            get
            {
                double Sangolo = 0;
                if (num_conci == 0) return 0;
                // Chord on the outer radius under one part of gamma. With the defaults (W 500, h
                // 200, s 30, 6 parts), gamma is about 1.3494, each part about 0.2249 rad, and Lc =
                // 2·286.25·sin(0.1124) ≈ 64.2.
                Sangolo = gamma / num_conci;
                return 2 * Rext * Math.Sin(Sangolo / 2.0);
            }
            set { ;}
        }
        public double Rint
        {
            get
            {
                double R = 0;
                // A rise below 0.01 returns a fixed 10000, because the radius grows without bound
                // as the rise goes to zero.
                if (h_chiave < 0.01) return 10000.0;
                // Adding h_chiave gives h_chiave / (2cos²alfa) = (h_chiave² + (W/2)²) /
                // (2·h_chiave); the defaults give (40000 + 62500) / 400 = 256.25.
                R = h_chiave * (1.0 / (2 * Math.Pow(Math.Cos(alfa), 2)) - 1);
                return R + h_chiave;
            }
            set { ;}
        }
        public double Rext
        {
            get
            {
                // Adds the crown thickness, so the defaults give 256.25 + 30 = 286.25.
                return this.Rint + this.s;
            }
            set { ;}
        }
        public double gamma
        {
            get
            {
                // The triangle formed by the centre, the crown and a springing is isosceles with
                // base angles alfa, so pi - 2·alfa is the angle at the centre from crown to
                // springing. The defaults give 3.1416 - 2·0.8961 ≈ 1.3494 rad.
                return Math.PI - 2 * this.alfa;
            }
            set { ;}
        }
        /// <summary>
        /// gamma·(Rext² - Rint²) is the area of a ring sector of total angle 2·gamma, both halves
        /// of the arc together. The defaults give 1.3494·(81939.06 - 65664.06) ≈ 21962.
        /// </summary>
        public double Area_arco
        {
            get
            {
                //Al = gamma * (Rout.^2 - Rin.^2);
                return this.gamma * (this.Rext * this.Rext - this.Rint * this.Rint);
            }
            set { ;}
        }
        public double Area_riempimento
        {
            get
            {
                double z = 0;
                // z is the vertical part of the radial thickness s at the springing, which lies
                // gamma from the vertical. The defaults give 30·0.2195 ≈ 6.59, so the area is
                // 500·(200 + 30 - 6.59) ≈ 111707.
                z = s * Math.Cos(gamma);
                return W * (h_chiave + h_rinf_chiave - z);
            }
            set { ;}
        }

        public string xml_write()
        {
            string xml = "";
            // Builds the fragment by concatenation under one <volta> root. Only descrizione and
            // tipo pass through SecurityElement.Escape. Numbers use ToString in the current
            // culture, so the decimal separator follows the machine's settings.
            xml = "<volta numero='" + numero.ToString() + "'>";
            xml = xml + "<numero>" + numero.ToString()+ "</numero>";
            xml = xml + "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            xml = xml + "<tipo>" + System.Security.SecurityElement.Escape(tipo) + "</tipo>";
            xml = xml + "<pareteIn>" + pareteIn.ToString() + "</pareteIn>";
            xml = xml + "<pareteFin>" + pareteFin.ToString() + "</pareteFin>";
            xml = xml + "<piano>" + piano.ToString() + "</piano>";
            xml = xml + "<num_conci>" + num_conci.ToString() + "</num_conci>";
            xml = xml + "<h_chiave>" + h_chiave.ToString() + "</h_chiave>";
            xml = xml + "<L>" + L.ToString() + "</L>";
            xml = xml + "<s>" + s.ToString() + "</s>";
            xml = xml + "<W>" + W.ToString() + "</W>";
            xml = xml + "<h_rinf_chiave>" + h_rinf_chiave.ToString() + "</h_rinf_chiave>";
            xml = xml + "<s_solaio>" + s_solaio.ToString() + "</s_solaio>";
            xml = xml + "<ps_solaio>" + ps_solaio.ToString() + "</ps_solaio>";
            xml = xml + "<ps_arco>" + ps_arco.ToString() + "</ps_arco>";
            xml = xml + "<ps_rinfianco>" + ps_rinfianco.ToString() + "</ps_rinfianco>";
            xml = xml + "<carico_perm>" + carico_perm.ToString() + "</carico_perm>";
            xml = xml + "<carico_var>" + carico_var.ToString() + "</carico_var>";
            xml = xml + "<carico_psi>" + carico_psi.ToString() + "</carico_psi>";
            xml = xml + "<NcatCarichi>" + NcatCarichi.ToString() + "</NcatCarichi>";
            // The layername element is written only when a layer is assigned.
            if (layer != null) xml = xml + "<layername>" + layer.LayerName + "</layername>";
            xml = xml + "<colore_muratura>" + colore_muratura + "</colore_muratura>";
            xml = xml + "<colore_riempimento>" + colore_riempimento + "</colore_riempimento>";
            xml = xml + "<colore_solaio>" + colore_solaio + "</colore_solaio>";
            xml = xml + "<colorIndex>" + colorIndex.ToString() + "</colorIndex>";
            // bool.ToString writes True or False, which bool.Parse in xml_read accepts.
            xml = xml + "<colorbylayer>" + colorbylayer.ToString() + "</colorbylayer>";
            xml = xml + "<colorTransparency>" + colorTransparency.ToString() + "</colorTransparency>";
            xml = xml + "<verso>" + verso.ToString() + "</verso>";
            xml += "</volta>";
            return xml;
        }
        public void xml_read(string xml)
        {
            System.Xml.XmlDocument xmlD = new System.Xml.XmlDocument();
            // Wrapping the text in <X> gives it a single document root, so FirstChild is that root
            // and every field is looked up as one of its direct children.
            xml = "<X>" + xml + "</X>";
            xmlD.LoadXml(xml);
            System.Xml.XmlNode main = xmlD.FirstChild;

            // A required element is read through SelectSingleNode(...).InnerText, so if it is
            // missing the call returns null and the access throws NullReferenceException.
            numero = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("numero").InnerText);
            descrizione = main.SelectSingleNode("descrizione").InnerText;
            tipo = main.SelectSingleNode("tipo").InnerText;
            pareteIn = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("pareteIn").InnerText);
            pareteFin = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("pareteFin").InnerText);
            // piano, ps_arco and NcatCarichi are optional: when one is absent, the field keeps its
            // current value, such as the default piano 0 or ps_arco 17.
            if (main.SelectSingleNode("piano")!=null)
            {
                piano = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("piano").InnerText);
            }
            
            num_conci = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("num_conci").InnerText);
            h_chiave = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("h_chiave").InnerText));
            L = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("L").InnerText));
            s = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("s").InnerText));
            W = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("W").InnerText));
            h_rinf_chiave = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("h_rinf_chiave").InnerText));
            s_solaio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("s_solaio").InnerText));
            ps_solaio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("ps_solaio").InnerText));
            if (main.SelectSingleNode("ps_arco") != null)
            {
                ps_arco = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("ps_arco").InnerText));
            }
            ps_rinfianco = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("ps_rinfianco").InnerText));
            carico_perm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("carico_perm").InnerText));
            carico_var = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("carico_var").InnerText));
            carico_psi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("carico_psi").InnerText));
            if (main.SelectSingleNode("NcatCarichi") != null)
            {
                NcatCarichi = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("NcatCarichi").InnerText);
            }
            
            colore_muratura = main.SelectSingleNode("colore_muratura").InnerText;
            colore_riempimento = main.SelectSingleNode("colore_riempimento").InnerText;
            colore_solaio = main.SelectSingleNode("colore_solaio").InnerText;
            colorIndex = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("colorIndex").InnerText);
            // bool.Parse accepts only true or false, in any case, and throws FormatException on
            // any other text.
            colorbylayer =bool.Parse(main.SelectSingleNode("colorbylayer").InnerText);
            colorTransparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(main.SelectSingleNode("colorTransparency").InnerText));
            verso = clFunctionsGen.func_converti_string_to_int(main.SelectSingleNode("verso").InnerText);
        }
    }

    /// <summary>
    /// A segment of the vault that inherits every clVolta member. Its numero, gamma, alfa and G
    /// fields hide the inherited ones, so code that holds it as a clVolta reads the base members.
    /// </summary>
    public class clconcio : clVolta
    {
        public int numero;
        public double gamma;
        public double alfa;
        public double alfafun;
        public double Hrinf;
        /// <summary>
        /// Recomputed from Hrinf and Lp on each read; assignments are ignored.
        /// </summary>
        public double Arinf
        {
            get
            {
                return Hrinf * Lp;
            }
            set { ;}
        }

        public double Pp;
        public double Perm;
        public double Pvar;
        public double Psol;
        public double Prinf;
        public double P;
        public double Area;
        public double Areap;
        public double AreaSol;

        public double Lp;
        public double[] G = new double[2];
        public double[] Garco = new double[2];
        public double[] Gp = new double[2];
        public double[] Gsol = new double[2];
        public double[] Grinf = new double[2];
        public double[] Pfi = new double[2];
        public double[] Pff = new double[2];
        public double[] Pf0 = new double[2];
    }
}
