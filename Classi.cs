/*
 * Defines three data classes for a structural model: a timber material with its characteristic
 * strengths and stiffnesses, a line drawn as a VDProLib5 polyline, and a load case. Each class
 * turns itself into an XML fragment with xml_write and fills its fields back from one with
 * xml_read; both sides use the same element names. The material can also take its values from an
 * archive file by matching its classe, and offers two table lookups indexed by two integers. The
 * line keeps a Pti point array in step with its polyline, copying in either direction on request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace elraTro
{
    //-------------------------------------------------------------------

    public class clMaterialeLegno
    {
        /// <summary>
        /// Used unless xml_read finds a gammaM element; caricadati_daArchivioXML never changes it.
        /// </summary>
        public double gammaM = 1.30;
        /// <summary>
        /// Same rule as gammaM: only xml_read with a gammaM_straord element replaces this default.
        /// </summary>
        public double gammaM_straord = 1.0;

        public int numero;
        public string descrizione;
        public string nome;

        public VDProLib5.vdLayer layer;
        public VDProLib5.vdColor color;

        /// <summary>
        /// classe is the key that caricadati_daArchivioXML matches against the archive, so it must
        /// be set before that call.
        /// </summary>
        public string classe;
        public string famiglia;
        public double rok;			//massa volumica caratteristica kN/m3
        public double fmk;			//resistenza a flessione
        public double ft0k;		//resistenza a trazione
        public double ft90k;		//resistenza a trazione
        public double fc0k;		//resistenza a compressione
        public double fc90k;		//resistenza a compressione
        public double fvk;			//resistenza a taglio
        public double E0m;
        public double E90m;
        public double E005;
        public double Gm;

        /// <summary>
        /// Looks up a 5 by 3 table with LED as row and NKL as column; for example Kmod(2, 1) reads
        /// row 2, column 1 and returns 0.8. An LED of 5 or more or an NKL of 3 or more skips the
        /// lookup and returns 1.
        /// </summary>
        public double Kmod(int LED, int NKL)
        {
            double dbl1 = 1;
            double[,] matr = new double[5, 3] {	
                {0.6,  0.6,  0.5 },
                {0.7,  0.7,  0.55},
                {0.8,  0.8,  0.65 },
                {0.9,  0.9,  0.7 },
                {1.1, 1.1,  0.9} };

            if ((LED < 5) && (NKL < 3))
            {
                dbl1 = matr[LED, NKL];
            }

            return dbl1;
        }

        /// <summary>
        /// Same indexing as Kmod on a different table: Kdef(0, 2) returns 2.0 and Kdef(3, 0)
        /// returns 0, while a row of 5 or more or a column of 3 or more returns 1.
        /// </summary>
        public double Kdef(int LED, int NKL)
        {
            double dbl1 = 1;
            double[,] matr = new double[5, 3] {	
                {0.6, 0.8, 2.0},
                {0.5,  0.5,  1.5},
                {0.25, 0.25, 0.75},
                {0, 0, 0.3},
                {0,  0,  0.3}};

            if ((LED < 5) && (NKL < 3))
            {
                dbl1 = matr[LED, NKL];
            }

            return dbl1;
        }


        /// <summary>
        /// Reads the archive at filename and copies numero and the eleven density, strength and
        /// stiffness values from each MaterialeLegno entry whose classe text equals this object's
        /// classe. If several entries match, the last one wins; if none match, every field stays as
        /// it was. Name, description, family and the gamma factors are not taken from the archive.
        /// </summary>
        public void caricadati_daArchivioXML(string filename)
        {
            System.Xml.XmlTextReader xmlrdr = new System.Xml.XmlTextReader(filename);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            doc.Load(filename);
            // The root must be ArchivioMateriali and each entry needs every child read below,
            // because SelectSingleNode returns null for a missing element and reading InnerText on
            // null throws.
            System.Xml.XmlNode radicargenerale = doc.SelectSingleNode("ArchivioMateriali");
            System.Xml.XmlNodeList matnodes = radicargenerale.SelectNodes("MaterialeLegno");

            foreach (System.Xml.XmlNode matnode in matnodes)
            {
                // The comparison is exact and case-sensitive; a null classe matches no entry,
                // since InnerText is never null.
                if (matnode.SelectSingleNode("classe").InnerText == classe)
                {
                    numero = clFunctionsGen.func_converti_string_to_int(matnode.SelectSingleNode("numero").InnerText);
                    rok = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("rok").InnerText);
                    fmk = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("fmk").InnerText);
                    ft0k = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("ft0k").InnerText);
                    ft90k = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("ft90k").InnerText);
                    fc0k = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("fc0k").InnerText);
                    fc90k = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("fc90k").InnerText);
                    fvk = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("fvk").InnerText);
                    E0m = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("E0m").InnerText);
                    E90m = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("E90m").InnerText);
                    E005 = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("E005").InnerText);
                    Gm = clFunctionsGen.func_converti_string_to_db(matnode.SelectSingleNode("Gm").InnerText);
                }
            }

        }

        /// <summary>
        /// Builds one MaterialeLegno element by concatenation, with numero both as an attribute and
        /// as a child, then one child per field. Numbers use double.ToString with the current
        /// culture, so the decimal separator follows the machine's settings; xml_read passes every
        /// numeric text through frmMain.kf_format_str_number before converting it.
        /// </summary>
        public string xml_write()
        {
            string inp = "";

            inp = "<MaterialeLegno numero='" + numero.ToString() + "'>";
            inp = inp + "<numero>" + numero.ToString() + "</numero>";
            // SecurityElement.Escape replaces <, >, &, quotes and apostrophes with entities so the
            // text cannot open or close elements; xml_read gets the original text back through
            // InnerText.
            inp = inp + "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            inp = inp + "<nome>" + System.Security.SecurityElement.Escape(nome) + "</nome>";

            inp = inp + "<famiglia>" + famiglia + "</famiglia>";

            inp = inp + "<classe>" + classe + "</classe>";
            inp = inp + "<rok>" + rok.ToString() + "</rok>";

            inp = inp + "<fmk>" + fmk.ToString() + "</fmk>";
            inp = inp + "<ft0k>" + ft0k.ToString() + "</ft0k>";
            inp = inp + "<ft90k>" + ft90k.ToString() + "</ft90k>";
            inp = inp + "<fc0k>" + fc0k.ToString() + "</fc0k>";
            inp = inp + "<fc90k>" + fc90k.ToString() + "</fc90k>";
            inp = inp + "<fvk>" + fvk.ToString() + "</fvk>";
            inp = inp + "<E0m>" + E0m.ToString() + "</E0m>";
            inp = inp + "<E90m>" + E90m.ToString() + "</E90m>";
            inp = inp + "<E005>" + E005.ToString() + "</E005>";
            inp = inp + "<Gm>" + Gm.ToString() + "</Gm>";

            inp = inp + "<gammaM>" + gammaM.ToString() + "</gammaM>";
            inp = inp + "<gammaM_straord>" + gammaM_straord.ToString() + "</gammaM_straord>";

            inp += "</MaterialeLegno>";
            return inp;
        }

        /// <summary>
        /// Wraps the string in an X element so a run of sibling elements gets a single root; fields
        /// are then looked up as direct children of X, so the string must hold them at its top
        /// level, not nested inside a MaterialeLegno element. Every element except gammaM and
        /// gammaM_straord must be present, since InnerText is read straight off each
        /// SelectSingleNode result.
        /// </summary>
        public void xml_read(string xml)
        {

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            xml = "<X>" + xml + "</X>";
            doc.LoadXml(xml);
            // FirstChild is the X element because the wrapped string has no declaration or other
            // leading node.
            System.Xml.XmlNode radicargenerale = doc.FirstChild;

            numero = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("numero").InnerText);
            descrizione = radicargenerale.SelectSingleNode("descrizione").InnerText;
            nome = radicargenerale.SelectSingleNode("nome").InnerText;

            famiglia = radicargenerale.SelectSingleNode("famiglia").InnerText;

            classe = radicargenerale.SelectSingleNode("classe").InnerText;
            rok = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("rok").InnerText));
            fmk = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("fmk").InnerText));
            ft0k = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("ft0k").InnerText));
            ft90k = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("ft90k").InnerText));
            fc0k = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("fc0k").InnerText));
            fc90k = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("fc90k").InnerText));
            fvk = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("fvk").InnerText));
            E0m = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("E0m").InnerText));
            E90m = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("E90m").InnerText));
            E005 = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("E005").InnerText));
            Gm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Gm").InnerText));

            // Fragments without these elements leave gammaM and gammaM_straord at their current
            // values, which are 1.30 and 1.0 on a new object.
            if (radicargenerale.SelectSingleNode("gammaM") != null)
            {
                gammaM = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("gammaM").InnerText));
            }

            if (radicargenerale.SelectSingleNode("gammaM_straord") != null)
            {
                gammaM_straord = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("gammaM_straord").InnerText));
            }        
        }
    }

    /// <summary>
    /// Wraps the polyline pl, whose vertices are the working geometry; Pti is a copy of its vertex
    /// list, refreshed by leggi_pti_da_pl and pushed back by leggi_pl_da_Pti. Ymin, leggi_pl_da_Pti
    /// and xml_write share the fields i, x and Px as scratch state, so their values carry no
    /// meaning between calls.
    /// </summary>
    public class clLineaDistacco
    {
        double[] Px = new double[3];
        int i = 0;
        double x = 0;
        
        public int attiva = 1;
        public int numero;
        public int allineamento; //0: centrata; 1: verso la base (verso sx); 2: verso la testa (verso dx)...per X; per modulo di rottura? (sommatoria forze)
        
        public VDProLib5.vdPolyline pl = null;
        public List<VDProLib5.vdPolyline> polilinee = new List<VDProLib5.vdPolyline>();
        public List<Massa> masse = new List<Massa>();

        public double Area;
        public double Peso;
        public double Yg;
        public double Xg;

        /// <summary>
        /// Scans every vertex of pl and returns the smallest Y; for vertices at Y 3, -2 and 5 it
        /// returns -2. x starts at 10000, so that value comes back when no vertex lies lower. The
        /// setter discards what it is given, and pl must be set before reading.
        /// </summary>
        public double Ymin
        {  get
            {
                x = 10000;
                i = 0;
                while (i < pl.GetNumVerticies())
                {
                    // GetVertexAt takes a short index, hence the conversion of i; the returned
                    // array holds X at index 0 and Y at index 1.
                    Px = (double[])pl.GetVertexAt(Int16.Parse(i.ToString()));
                    if (Px[1] < x) x = Px[1];
                    i++;
                }
                return x;
            } set { } 
        }


        /// <summary>
        /// One row per vertex, with X in column 0 and Y in column 1, as read from VertexList.
        /// </summary>
        public double[,] Pti;

        public string colore = "(0,250,250)";

        public void leggi_pti_da_pl()
        {
            Pti = (double[,])pl.VertexList;
        }

        /// <summary>
        /// Replaces every vertex of pl with the rows of Pti. Vertices are removed from the last
        /// index down to 0 so each RemoveVertex index is still valid after the earlier removals.
        /// The X and Y columns are then copied into a new n by 2 array assigned to VertexList, so
        /// any further column of Pti is dropped.
        /// </summary>
        public void leggi_pl_da_Pti()
        {
            int num = pl.GetNumVerticies();
            int numprev = Pti.GetLength(0);

            //rimuovo eventuali preesistenti
            for (i = num - 1; i > -1; i--)
            {
               pl.RemoveVertex((int)i);
            }


            //aggiungo quelli definiti da Pti
            double[,] matr = new double [numprev,2];
            for (i = 0; i < numprev; i++)
            {
                matr[i,0] = Pti[i, 0];
                matr[i, 1] = Pti[i, 1];
            }
            pl.VertexList = (object)matr;
           
        }

        /// <summary>
        /// If the first vertex's X is not 0, inserts a vertex at (0, 0) in front of it, so the
        /// polyline starts at the origin; a first vertex with X 0 and any Y leaves it unchanged.
        /// For a first vertex at (2, 1) the list becomes (0, 0), (2, 1), and so on. Pti is
        /// refreshed afterwards so callers can read the new points at once.
        /// </summary>
        public void chiudi_pl()
        {
            pl.GetNumVerticies();
            double[] V = (double[])pl.GetVertexAt((short)0);
            if (V[0]!=0)
            {
                // V is the array returned for vertex 0 and is reused as the new vertex once both
                // coordinates are zeroed.
                V[0] = 0;
                V[1] = 0;
                pl.InsertVertex((int)0, (object)V);
            }
            leggi_pti_da_pl();
        }

        /// <summary>
        /// Area is a stored copy of the polyline's area and stays unchanged when vertices move
        /// until this is called again.
        /// </summary>
        public void calcola_area()
        {
            Area = pl.Area;
        }

        /// <summary>
        /// Writes numero and allineamento, then one Pto element per row of Pti formatted as X|Y,
        /// for example &lt;Pto&gt;1.5|-2&lt;/Pto&gt;. Pti is refreshed from pl first so the points
        /// match the drawn polyline; colore is not written.
        /// </summary>
        public string xml_write()
        {
            leggi_pti_da_pl();
            string inp = "";
            inp = "<linea_distacco numero='" + numero.ToString() + "'>";
            inp = inp + "<numero>" + numero.ToString() + "</numero>";         
            inp = inp + "<allineamento>" + allineamento.ToString() + "</allineamento>";
            inp += "<Pti>";
            leggi_pti_da_pl();
            for (i = 0; i < Pti.GetLength(0); i++)
            {
                inp = inp + "<Pto>" + Pti[i, 0].ToString()+"|"+Pti[i, 1].ToString() + "</Pto>";
            }
            inp += "</Pti>";
            inp += "</linea_distacco>";
            return inp;
        }
  

        /// <summary>
        /// Reads numero, allineamento and colore, each only when its element exists, so a missing
        /// one keeps its current value. The string is wrapped in X as in the other readers, so
        /// these elements must sit at its top level.
        /// </summary>
        public void xml_read(string xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            xml = "<X>" + xml + "</X>";
            doc.LoadXml(xml);
            System.Xml.XmlNode radicargenerale = doc.FirstChild;

            if (radicargenerale.SelectSingleNode("numero") != null)
            {
                numero = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("numero").InnerText);
            }
            if (radicargenerale.SelectSingleNode("allineamento") != null)
            {
                allineamento = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("allineamento").InnerText);
            
            }
            if (radicargenerale.SelectSingleNode("colore") != null)
            {
                colore = radicargenerale.SelectSingleNode("colore").InnerText;
            }

            System.Xml.XmlNode PtiNode = radicargenerale.SelectSingleNode("Pti");

            i = 0;
            i = PtiNode.ChildNodes.Count;
            i = 0;
        }
    }

    public class clCarico
    {

        public string descrizione;
        public string nome;
        public int numero;

        public double Tot_permanenente;
        public double Tot_variabile;
        public double Tot_neve;
        public double Tot_pproprio;
        public double azione_sismica;
        public double psi;
        public double psi_neve;

        public int direzione; //0=X e 1=Y
        public double braccio;
        public double inclinazione = 90;
        public double eccV = -1;
        public double Hc;
        public int tipo;
        public bool diretto = true;

        public double Fv;	//carico verticale sul mecc.
        public double Fo;   //carico orizzontale perpendicolare all'input (Y per carico Verticale, X per carico orizzontale)
        public double Pai;
        public double Pnai;
        public double Fh;	//carico orizzontale sul mecc

        public double aLO;
        public double aLD;
        public double aLV;
        public double aCO;

        public double FsLO;
        public double FsLD;
        public double FsLV;
        public double FsCO;   

        public double Ms;
        public double Mr;
        public double[] Mrs = new double[4];
        public string tag = "";
        public int iautom;

        /// <summary>
        /// Zeroes Pai, Pnai, eccV, Hc and Fh, so eccV becomes 0 rather than its declared -1;
        /// totals, psi values and the other fields are left alone.
        /// </summary>
        public void inizializza()
        {
            Pai = 0;
            Pnai = 0;
            eccV = 0;
            Hc = 0;
            Fh = 0;
        }

        /// <summary>
        /// Writes the totals, psi values, direzione, inclinazione, eccV, Hc, tipo, diretto, Fv and
        /// Fo. azione_sismica, braccio, Fh, Pai, Pnai, the a and Fs values, Ms, Mr, Mrs, tag and
        /// iautom are not in the output, so reading the fragment back leaves them unchanged.
        /// </summary>
        public string xml_write()
        {
            string inp = "";
            inp = "<carico numero='" + numero.ToString() + "'>";
            inp = inp + "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";
            inp = inp + "<nome>" + System.Security.SecurityElement.Escape(nome) + "</nome>";
            inp = inp + "<numero>" + numero.ToString() + "</numero>";         
            inp = inp + "<Tot_permanenente>" + Tot_permanenente.ToString() + "</Tot_permanenente>";
            inp = inp + "<Tot_variabile>" + Tot_variabile.ToString() + "</Tot_variabile>";
            inp = inp + "<Tot_neve>" + Tot_neve.ToString() + "</Tot_neve>";
            inp = inp + "<Tot_pproprio>" + Tot_pproprio.ToString() + "</Tot_pproprio>";
            inp = inp + "<psi>" + psi.ToString() + "</psi>";
            inp = inp + "<psi_neve>" + psi_neve.ToString() + "</psi_neve>";
            
            inp = inp + "<direzione>" + direzione.ToString() + "</direzione>";
            inp = inp + "<inclinazione>" + inclinazione.ToString() + "</inclinazione>";
            inp = inp + "<eccV>" + eccV.ToString() + "</eccV>";
            inp = inp + "<Hc>" + Hc.ToString() + "</Hc>";
            inp = inp + "<tipo>" + tipo.ToString() + "</tipo>";
            // bool.ToString writes True or False, which bool.Parse in xml_read accepts.
            inp = inp + "<diretto>" + diretto.ToString() + "</diretto>";

            inp = inp + "<Fv>" + Fv.ToString() + "</Fv>";
            inp = inp + "<Fo>" + Fo.ToString() + "</Fo>";
            inp += "</carico>";
            return inp;
        }

        /// <summary>
        /// Uses the same X wrapping and top-level lookup as the other readers; every element read
        /// here is required, because InnerText is taken from each SelectSingleNode result directly.
        /// </summary>
        public void xml_read(string xml)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            xml = "<X>" + xml + "</X>";
            doc.LoadXml(xml);
            System.Xml.XmlNode radicargenerale = doc.FirstChild;

            numero = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("numero").InnerText);
            descrizione = radicargenerale.SelectSingleNode("descrizione").InnerText;
            nome = radicargenerale.SelectSingleNode("nome").InnerText;
            // The name copert. legno becomes coperturelegno, so fragments with either spelling end
            // up with the second one.
            if (nome == "copert. legno") nome = "coperturelegno";
            Tot_neve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Tot_neve").InnerText));

            Tot_permanenente = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Tot_permanenente").InnerText));
            Tot_pproprio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Tot_pproprio").InnerText));
            Tot_variabile = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Tot_variabile").InnerText));
            Tot_neve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Tot_neve").InnerText));
            psi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("psi").InnerText));
            psi_neve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("psi_neve").InnerText));

            direzione = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("direzione").InnerText);
            inclinazione = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("inclinazione").InnerText));           
            eccV = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("eccV").InnerText));
            Hc = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Hc").InnerText));
            Fv = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Fv").InnerText));
            Fo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(radicargenerale.SelectSingleNode("Fo").InnerText));
            tipo = clFunctionsGen.func_converti_string_to_int(radicargenerale.SelectSingleNode("tipo").InnerText);
            // bool.Parse accepts True or False in any letter case with surrounding white space and
            // throws on other text such as 1.
            diretto = bool.Parse(radicargenerale.SelectSingleNode("diretto").InnerText);
        }
    }
}
