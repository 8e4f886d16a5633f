/*
 * Builds the form's walls, storeys and masonry materials from the XML data of a CDS project, and
 * handles picking the CDS project folder and its RTF print files. The import reads the file in
 * fileXML_CDS and refills the shared lists pareti, piani and Archivio_materiali_muratura. It reads
 * the INPUT section for materials and storey heights, and the VERIFICHE_MURATURE section for wall
 * geometry and axial loads. When that file is missing, the import first runs apri_dir_CDS, which
 * stores the chosen print paths in Progetto and hands each one to carica_RTF_CDS to run its
 * loader. Other members copy a storey from the one below, rebuild storey spacing, find materials,
 * and do small geometry and file-dialog tasks.
 */
#region librerie
using 
    System;
using 
    System.IO;
using 
    System.Xml;
using System.Linq;
using System.Linq.Expressions;
using 
    System.Collections.Generic;
using
    System.Windows.Forms;
using
    System.Security.Cryptography;
using 
    System.Text;
using System.Management;
#endregion
#region namespaces
using static
    elraTro.clFunctionsGen;
#endregion


namespace elraTro
{
    public partial class frmMain : Form
    {
        #region funzioni calcolo CDS
        /// <summary>
        /// Runs as one pass: check the files, clear the lists, read materials, read storeys, read
        /// walls, then attach axial loads per wall, and finally redraw. Each missing required XML
        /// section shows a message and returns early, after the shared lists have already been
        /// cleared.
        /// </summary>
        private void Aggregati_importa_struttura_da_CDS()
        {
            // When the XML file is not there, the user is sent through folder and print-file
            // selection first. The check is repeated further down because that selection may still
            // not produce the file.
            if (!System.IO.File.Exists(fileXML_CDS))
            {
                apri_dir_CDS(Progetto.CDS_DirPrj); //se non ancora selezionata si seleziona la directory dove stanno i file dala stampe di CDS
            }

            int i;

            // The three shared lists are emptied before anything is validated. An import that
            // stops early therefore leaves them empty or only partly filled.
            pareti.Clear();
            piani.Clear();
            Archivio_materiali_muratura.Clear();

            clParete parete = new clParete();
            clPiano piano = new clPiano();
            clMateriale materiale = new clMateriale();
            System.Xml.XmlDocument xDocument = new System.Xml.XmlDocument();
            if (!System.IO.File.Exists(fileXML_CDS))
            {
                System.Windows.Forms.MessageBox.Show("Impossibile generare l'aggregato da un progetto CDS.\n file dati mancante");
                return;
            }
            xDocument.Load(fileXML_CDS);

            // The document's last child is taken as the root, so a leading XML declaration or
            // comment does not get in the way.
            var xRoot = xDocument.LastChild;
            if (xRoot == null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile generare l'aggregato da un progetto CDS.\n file dati mancante (a2)");
                return;
            }

            // All three sections are required; the checks below stop the import if any of them is
            // absent.
            var input_xml_CDS = xRoot.SelectSingleNode("INPUT"); // mi assicuro che esista un cammino di input per dati proveniente da CDS 
            
            var XmlMuriCDS = xRoot.SelectSingleNode("VERIFICHE_MURATURE/GEOMETRIA_MASCHI_MURARI"); 
            var XmlMuriCDSAsteMecc = xRoot.SelectSingleNode("VERIFICHE_MURATURE/VERIFICHE_STATICHE"); 
            
            if (input_xml_CDS == null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile generare l'aggregato da un progetto CDS.\n mancani i dati di input CDS");
                return;
            }

            if (XmlMuriCDS == null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile generare l'aggregato da un progetto CDS.\n mancani i dati delle verifiche statiche : geom. maschi murari");
                return;
            }

            if (XmlMuriCDSAsteMecc == null)
            {
                System.Windows.Forms.MessageBox.Show("Impossibile generare l'aggregato da un progetto CDS.\n mancani i dati delle verifiche statiche : verifiche statiche a flesisone con modello ad aste");
                return;
            }

            string npiano;
            double Vmt, Vmf;
            double w, h;
            // Problems found later are recorded as attributes set to "1" on an ERRORI element,
            // which is created when missing. Only the in-memory document is changed; this method
            // never saves it.
            System.Xml.XmlNode XmlErr = xRoot.SelectSingleNode("ERRORI");
            if (XmlErr == null)
            {
                XmlErr = xDocument.CreateElement("ERRORI");
                xRoot.AppendChild(XmlErr);
            }


            // The material archive is optional. Without it, Archivio_materiali_muratura stays as
            // the list that was just cleared.
            System.Xml.XmlNode AM = input_xml_CDS.SelectSingleNode("ARCHIVIO_MURATURE");

            if (AM != null)
            {
                MaterialiMuraturaCDS.Clear();
                // A muratura node with a missing attribute makes GetNamedItem return null, so
                // reading its Value throws. The catch then shows the message and skips that
                // material. The material is added only if every attribute read before Add
                // succeeds.
                foreach(XmlNode Xm in AM.SelectNodes("muratura")) {
                    materiale = new clMateriale();
                    try
                    {
                        materiale.num_archivio_CDS = Xm.Attributes.GetNamedItem("numero").Value;
                        materiale.numero = clFunctionsGen.func_converti_string_to_int(materiale.num_archivio_CDS);
                        materiale.fvk0 = func_converti_string_to_db(Xm.Attributes.GetNamedItem("mecc_fkv").Value);
                        materiale.fk = func_converti_string_to_db(Xm.Attributes.GetNamedItem("mecc_fk").Value);
                        materiale.E = func_converti_string_to_db(Xm.Attributes.GetNamedItem("mecc_E").Value);
                        materiale.G = func_converti_string_to_db(Xm.Attributes.GetNamedItem("mecc_G").Value);
                        materiale.descrizione = Xm.Attributes.GetNamedItem("Descrizione_Estesa").Value;
                        materiale.gm = func_converti_string_to_db(Xm.Attributes.GetNamedItem("mecc_gamma").Value);
                        MaterialiMuraturaCDS.Add(materiale);
                        // The source XML node is kept on the material after it has been added to
                        // the list.
                        materiale.XMaterialeCDS = Xm;

                    }
                    catch (System.Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Errore in fase di importazione dell'archivio murature : " + e.Message);
                    }

                }

                // This assigns the reference, so from here on both names point to one list object.
                Archivio_materiali_muratura = MaterialiMuraturaCDS;

            }

            //se non presenti in lista i piani, legge la struttura e ricava l'altezza rispettiva;
            piani.Clear();
            // Each PIANO node's quota attribute gives the storey number. The height comes from the
            // INPUT quota node with the same numero and is scaled ×100; for example, h="3.20"
            // gives h and h_fond of 320.
            foreach (XmlNode xPDati in XmlMuriCDS.SelectNodes("PIANO"))
            {
                //leggo i piani
                try
                {
                    piano = new clPiano();
                    npiano = xPDati.Attributes.GetNamedItem("quota").Value;
                    piano.numero = clFunctionsGen.func_converti_string_to_int(npiano);
                    // The storey string is placed as-is inside the XPath filter, so it must match
                    // the numero attribute text exactly.
                    var QuotaPiano = input_xml_CDS.SelectSingleNode("QUOTE_PIANI/quota[@numero='" + npiano + "']");
                    if (QuotaPiano != null) // provo a cercare la quota del piano
                    {
                        try
                        {
                            npiano = QuotaPiano.Attributes.GetNamedItem("h").Value; // legge la quota
                            piano.h_fond = piano.h = 100.0 * func_converti_string_to_db(npiano); //converte in cm
                        }
                        catch (System.Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show("Errore nella lettura dei dati del piano CDS:\n" + e.Message);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Errore nella generazione dei piani da progetto CDS:\n" + e.Message);
                }
                // The storey is added even if reading failed, keeping whatever fields were set
                // before the error.
                piani.Add(piano);

                // aggiorno h_interpiano di tutti i piani 
                foreach (clPiano p in piani)
                {
                    Vmf = piano.h;
                    Vmt = piano.h;
                    foreach (clPiano pp in piani)
                    {
                        if (pp.h < p.h)
                            if (p.h - pp.h < Vmt)
                                Vmt = p.h - pp.h;
                    }
                    piano.h_interpiano = Vmt;
                }
            }

            // Walls are read from every PIANO in turn. The storey comes from each muro's own quota
            // attribute; if the conversion fails, parete.piano keeps its default.
            foreach (XmlNode xmuri in XmlMuriCDS.SelectNodes("PIANO/muro"))
            {

                parete = new clParete();
                npiano = "";
                if (xmuri.Attributes.GetNamedItem("quota") != null)
                    npiano = xmuri.Attributes.GetNamedItem("quota").Value;
                try
                {
                    parete.piano = clFunctionsGen.func_converti_string_to_int(npiano);
                }
                catch
                { }
                #region dati principali delle pareti
                { 
                    //acquisisce le caratteristiche principali 
                    npiano = ""; Vmt = 0;
                    // The per-storey wall number is kept as text because it is used later to match
                    // the muro node in the verification section. An empty value sets an error
                    // flag.
                    if (xmuri.Attributes.GetNamedItem("numero") != null)
                        npiano = xmuri.Attributes.GetNamedItem("numero").Value;
                    parete.CDS_numero_per_piano = npiano;
                    if (npiano == "")
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_numero_CDS", "1");

                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("asta") != null)
                        npiano = xmuri.Attributes.GetNamedItem("asta").Value;
                    parete.CDS_numero_asta = npiano;
                    if (npiano == "")
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_numero_asta", "1");

                    // Vmt works as a success flag here. It is reset to 0 and becomes 1 only if the
                    // conversion returns. If it throws, the flag stays 0 and an error attribute is
                    // set. Plan coordinates are scaled ×100, so xin="2.50" gives Pin[0]=250.
                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("xin") != null)
                        npiano = xmuri.Attributes.GetNamedItem("xin").Value;
                    try
                    {
                        Vmt = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.Pin[0] = 100.0 * Vmt;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_xin", "1");


                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("xfin") != null)
                        npiano = xmuri.Attributes.GetNamedItem("xfin").Value;
                    try
                    {
                        Vmt = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.Pfin[0] = 100.0 * Vmt;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_xfin", "1");

                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("yin") != null)
                        npiano = xmuri.Attributes.GetNamedItem("yin").Value;
                    try
                    {
                        Vmt = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.Pin[1] = 100.0 * Vmt;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_yin", "1");

                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("yfin") != null)
                        npiano = xmuri.Attributes.GetNamedItem("yfin").Value;
                    try
                    {
                        Vmt = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.Pfin[1] = 100.0 * Vmt;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_yfin", "1");

                    // In this block and the next ones, Vmf holds the converted value and Vmt
                    // remains only the flag. The base elevation z is scaled ×100, like the
                    // coordinates.
                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("hinf") != null)
                        npiano = xmuri.Attributes.GetNamedItem("hinf").Value;
                    try
                    {
                        Vmf = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.z = 100.0 * Vmf;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_hinf", "1");

                    // Wall height and thickness are stored as read, without the ×100 scaling used
                    // for coordinates and base elevation.
                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("hmur") != null)
                        npiano = xmuri.Attributes.GetNamedItem("hmur").Value;
                    try
                    {
                        Vmf = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.h = Vmf;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_hmur", "1");

                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("spess") != null)
                        npiano = xmuri.Attributes.GetNamedItem("spess").Value;
                    try
                    {
                        Vmf = clFunctionsGen.func_converti_string_to_db(npiano);
                        parete.s = Vmf;
                        Vmt = 1;
                    }
                    catch { }
                    if (Vmt == 0)
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_spess", "1");
                    npiano = ""; Vmt = 0;
                    if (xmuri.Attributes.GetNamedItem("mat") != null)
                        npiano = xmuri.Attributes.GetNamedItem("mat").Value;
                    // Materials are matched only by CDS archive code. With an empty code,
                    // find_muratura gets numero 0 and returns null, so a wall with no mat
                    // attribute always gets a placeholder.
                    materiale = find_muratura(0, npiano, ref Archivio_materiali_muratura);
                    if (materiale == null)
                    {
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Err_parete_materiale", "1");
                        materiale = new clMateriale();

                        // Looks for the lowest number from 1 to Count+1 that no archived material
                        // uses. For example, with numbers 1, 2 and 4 it picks 3. Count materials
                        // can take at most Count numbers, so the loop always finds a free one.
                        for (i = 0; i < Archivio_materiali_muratura.Count + 1; i++)
                        {
                            if (find_muratura(i + 1, "", ref Archivio_materiali_muratura) == null)
                            {
                                materiale.numero = i + 1;
                                break;
                            }   // va avanti fino a quando non ha trovato un codice libero
                        }
                        // The placeholder keeps the unmatched CDS code but is not added to the
                        // archive.
                        materiale.num_archivio_CDS = npiano;

                    }
                    parete.materiale = materiale; // assegno il materiale alla parete

                    // Wall length is the distance from Pin to Pfin, rounded to a whole number. For
                    // example, Pin (0,0) and Pfin (300,400) give b=500.
                    w = parete.Pfin[0] - parete.Pin[0];
                    h = parete.Pfin[1] - parete.Pin[1];

                    parete.b = Math.Round(Math.Sqrt(w * w + h * h), 0);
                    parete.x = parete.Pin[0];
                    parete.y = parete.Pin[1];
                    // The angle from geomAngle is converted with 180/PI and rounded to whole
                    // degrees to give Rz.
                    w = (double)(VD1.Utility.geomAngle(parete.Pin, parete.Pfin));
                    w = (Math.Round(w * 180 / PI, 0));
                    parete.Rz = w;

                    // The number is set after Add, so it equals the wall's 1-based position in
                    // pareti. The name and description are built from it.
                    pareti.Add(parete);
                    parete.numero = pareti.Count;
                    parete.nome = "parete" + "-" + parete.numero.ToString();
                    parete.descrizione = "parete " + parete.numero.ToString();
                    
                }//fine acquisizione delle caratteristiche primarie della parete
                #endregion
            }
            
            #region imposta i carichi verticali calcolando il Npilastro per ogni parete

            // The factor defaults to 10 for "t". This also applies when the UM attribute is
            // missing. Only the first VERIFICA node decides the unit for every wall.
            string vum = "t";
            double vm = 1;


            System.Xml.XmlNode Nmuri = XmlMuriCDSAsteMecc.SelectSingleNode("VERIFICA");
            if (Nmuri == null)
            {
                System.Windows.Forms.MessageBox.Show("Nessuna verifica presente nei dati CDS");
                return;
            }
            else // caso normale con più  nodi verifica e quindi più settori
            {
                if (Nmuri.Attributes.GetNamedItem("UM") != null)
                    vum = Nmuri.Attributes.GetNamedItem("UM").Value;
                if (vum.Contains("t"))
                    vm = 10.0; //si ponedera che l'unità di misura del peso è la decatonnellata dcT 
                 foreach (var p in pareti)
                {
                    // Each wall is matched to the VERIFICA with the same storey quota, then to the
                    // muro inside it with the same per-storey number. The XmlMuriCDS variable is
                    // reused to hold that muro node.
                    Nmuri = XmlMuriCDSAsteMecc.SelectSingleNode("VERIFICA[@quota='" + p.piano.ToString() + "']");
                    if (Nmuri != null)
                    {
                        XmlMuriCDS = Nmuri.SelectSingleNode("muro[@numero='" + p.CDS_numero_per_piano + "']");
                        if (XmlMuriCDS == null)
                             ((System.Xml.XmlElement)XmlErr).SetAttribute("Errore_muro_verifica_MURO", "1");
                        else
                        {
                            npiano = "";
                            if (XmlMuriCDS.Attributes.GetNamedItem("n") != null)
                                npiano = XmlMuriCDS.Attributes.GetNamedItem("n").Value;
                            // With the unit "t", n="12.5" gives CDS_N=125. A missing n leaves an
                            // empty string for the conversion.
                            Vmt = vm * func_converti_string_to_db(npiano); //posso avere + di un XmlMuriCDS con lo stesso numero
                            p.CDS_N = Vmt;
                            // A zero result counts as an error only when the text was not
                            // literally "0.00". Other spellings of zero therefore also set the
                            // flag.
                            if (Vmt == 0 && npiano != "0.00")
                            {
                                ((System.Xml.XmlElement)XmlErr).SetAttribute("Errore_muro_verifica_MURO_N", "1");

                            }
                        }
                        
                    }
                    else
                        ((System.Xml.XmlElement)XmlErr).SetAttribute("Errore_muro_verifica", "1");
                }
                // The tree view and drawing are refreshed only on this path, after every wall has
                // been processed.
                compila_TV("dati progetto"); disegna_aggregato(); // mostra l'aggregato (come l'import da DXF)
            }

            #endregion


        }

        /// <summary>
        /// Builds a wall from the first three vertices of a polygon whose rows hold x, y, z. The
        /// shorter of the two sides becomes the thickness and the longer becomes the length b. The
        /// ends are placed on the wall's centre line.
        /// </summary>
        private clParete crea_parete_da_VertexList(double[,] Arr)
        {
            clParete parete = new clParete();
            // Fewer than four rows returns null, and the clParete created above is dropped.
            if (Arr.GetLength(0) < 4)
                return null;
            double dx, dy, s, b, ang1, ang2;
            int i = 0;
            // The index is advanced inside the z term, so each of the three lines reads the next
            // row.
            double[] P1 = new double[] { Arr[i, 0], Arr[i, 1], Arr[i++, 2] };
            double[] P2 = new double[] { Arr[i, 0], Arr[i, 1], Arr[i++, 2] };
            double[] P3 = new double[] { Arr[i, 0], Arr[i, 1], Arr[i++, 2] };
            dx = VD1.Utility.geomDistance(P1, P2);
            dy = VD1.Utility.geomDistance(P2, P3);
            // For example, P1(0,0), P2(30,0), P3(30,500) give dx=30 and dy=500, so s=30 and b=500.
            s = Math.Min(dx, dy);
            b = Math.Max(dx, dy);

            parete.b = b;
            ang1 = VD1.Utility.geomAngle(P1, P2);
            ang2 = VD1.Utility.geomAngle(P2, P3);
            // After this swap, ang1 always follows the shorter side and ang2 the longer side,
            // whichever order the vertices come in.
            if (dx > dy)
            {
                ang1 = VD1.Utility.geomAngle(P2, P3);
                ang2 = VD1.Utility.geomAngle(P1, P2);
            }
            // P1's z is lowered by the h of the freshly created clParete.
            P1[2] = P1[2] - parete.h;
            // Pin is reached from P1 by a step of s/2 along the short side, and Pfin from Pin by b
            // along the long side. In the example above this moves half the 30 thickness inward,
            // then 500 along the wall.
            parete.Pin = VD1.Utility.geomPolar(P1, ang1, s / 2);
            parete.Pfin = VD1.Utility.geomPolar(parete.Pin, ang2, parete.b);

            return parete;
        }

        #endregion

        /// <summary>
        /// Sets each storey's h_interpiano to the smallest positive gap between its h_fond and any
        /// lower storey. A storey with nothing below keeps its own h_fond. For example, levels 0,
        /// 300 and 650 give 0, 300 and 350.
        /// </summary>
        public void calcola_h_interpiano()
        {
            Double VarH = 0;
            foreach (clPiano p in piani)
            {
                p.h_interpiano = p.h_fond;
                foreach (clPiano pp in piani)
                {
                    VarH = p.h_fond - pp.h_fond;
                    if (VarH > 0)
                    {
                        // When h_fond is 0, the starting value is 0 and would never be replaced by
                        // the smaller-than check, so the first positive gap is taken directly.
                        if (p.h_interpiano == 0)
                            p.h_interpiano = VarH;
                        if (VarH < p.h_interpiano)
                            p.h_interpiano = VarH;
                    }
                }
                // h_campagna on each storey is measured from the form-level h_campagna value.
                p.h_campagna = p.h_fond - h_campagna;
            }
        }
        /// <summary>
        /// Distance from Pto to the line through P1 and P2, using y = m·x + q and |m·x0 − y0 + q| /
        /// √(m²+1). For example, P1(0,0), P2(100,100) and Pto(100,0) give 70.71, returned as 71.
        /// </summary>
        private Double func_calcola_distanza_Pto_retta(double[] Pto, double[] P1, double[] P2)
        {
            Double dx, m, q, s;
            dx = P2[0] - P1[0];
            m = P2[1] - P1[1];
            m = m / dx;
            q = P2[1] - m * P2[0];
            dx = m * Pto[0] - Pto[1] + q;
            dx = Math.Abs(dx);
            dx = dx / Math.Sqrt(m * m + 1);
            // Horizontal and vertical lines are handled by these overrides after rounding to 5
            // decimals. For a vertical line, the division above gives an infinite or NaN slope,
            // and this replaces the result.
            if (Math.Round(P1[1], 5) == Math.Round(P2[1], 5))
                dx = Math.Abs(Pto[1] - P1[1]);
            if (Math.Round(P1[0], 5) == Math.Round(P2[0], 5))
                dx = Math.Abs(Pto[0] - P1[0]);
            s = dx;

            // The result is rounded to a whole number.
            return (Math.Round(s, 0));
        }

        /* questa funzione serve a replicare il piano sottostante se il peccorso utente lo prevede*/
        public void func_aggregati_copia_piano_dal_sottostante(int npianoAtt)
        {
            // Replaces everything on storey npianoAtt with copies of the walls of the storey below
            // it, along with their slabs. Nothing happens if the storey is not found.
            clPiano PianoSopr = clFunctionsGen.find_piano(npianoAtt, ref piani);
            if (PianoSopr == null) return;


            string s;
            s = "Tutti gli elementi presenti al piano " + npianoAtt + " verranno eliminati.\n";
            s = s + "\n Vuoi procedere con la copia?";
            // Only Yes goes ahead; No and Cancel leave the model unchanged.
            System.Windows.Forms.DialogResult r = MessageBox.Show(s, "warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if ((r == System.Windows.Forms.DialogResult.No) || (r == System.Windows.Forms.DialogResult.Cancel))
                return;

            // Items are first gathered into these lists and removed afterwards, because removing
            // from a list while a foreach runs over it throws.
            var lpa = new List<clParete>();
            var lpo = new List<clSolaio>();
            var lpv = new List<clVolta>();
            var lpt = new List<clTirante>();
            var lpc = new List<clCoperturaLegno>();
            foreach (var p in pareti)
            {
                if (p.piano == npianoAtt)
                {
                    // For each wall on the storey, the code collects slabs on the storey, vaults
                    // tied to the wall or on the storey, and ties and timber roofs at either end
                    // of the wall.
                    foreach (var o in solai)
                    {
                        if (o.piano == npianoAtt)
                        {
                            lpo.Add(o);
                        }
                    }
                    foreach (var v in volte)
                    {
                        if (v.pareteIn == p.numero || v.piano == npianoAtt)
                        {
                            lpv.Add(v);
                        }
                    }
                    foreach (var t in tiranti)
                    {
                        if (t.numero_parete_in == p.numero || t.numero_parete_fin == p.numero)
                        {
                            lpt.Add(t);
                        }
                    }
                    foreach (var c in coperture)
                    {
                        if (c.pareteIn == p.numero || c.pareteFin == p.numero)
                        {
                            lpc.Add(c);
                        }
                    }
                    lpa.Add(p);

                }
            }
            foreach (var p in lpa)
            {
                pareti.Remove(p);
            }
            foreach (var o in lpo)
            {
                solai.Remove(o);
            }

            foreach (var v in lpv)
            {
                volte.Remove(v);
            }
            foreach (var c in lpc)
            {
                coperture.Remove(c);
            }
            foreach (var t in lpt)
            {
                tiranti.Remove(t);
            }

            // The storey below is found only after deletion. So if there is no lower storey, or it
            // is number 0, the method returns with the storey already emptied.
            var piano = clFunctionsGen.piano_find_inf(ref PianoSopr, ref piani);
            if (piano == null) return;
            if (piano.numero == 0) return;

            clParete p2 = new clParete();



            int i, L, Ls;
            // Counts are taken before copying, so walls and slabs added inside the loop are not
            // visited again.
            L = pareti.Count;
            Ls = solai.Count;
            clParete pInf;
            for (i = 0; i < L; i++)
            {
                pInf = pareti[i];
                if (pInf.piano == piano.numero)
                {
                    // A copy is made by writing the lower wall to XML, removing the <parete>
                    // wrapper tags, and reading the result into a new clParete.
                    XmlDocument xd = new XmlDocument();
                    string xp = pInf.xml_write(ref xd);
                    xp = xp.Replace("<parete>", "");
                    xp = xp.Replace("</parete>", "");


                    p2 = new clParete();

                    p2.xml_read(xp);
                    // The copy moves to the upper storey, gets that storey's interstorey height
                    // and a fresh wall number.
                    p2.piano = PianoSopr.numero;
                    p2.h = PianoSopr.h_interpiano;
                    p2.numero = clFunctionsGen.get_num_new_parete(ref pareti);
                    // The name and description use the lower wall's number, not the new one.
                    p2.nome = "parete" + "-" + pInf.numero.ToString();
                    p2.descrizione = "parete " + pInf.numero.ToString();
                    pareti.Add(p2);
                    int j;
                    clSolaio so;
                    // Slabs whose pareteIn is the lower wall are copied the same way and
                    // re-pointed at the new wall and storey. A failed copy shows its message and
                    // the loop continues.
                    for (j = 0; j < Ls; j++)
                    {
                        so = solai[j];
                        if (so.piano == piano.numero && so.pareteIn == pInf.numero)
                        {
                            clSolaio s2 = new clSolaio();
                            try
                            {
                                s2.xml_read(so.xml_write());
                                s2.pareteIn = p2.numero;
                                s2.piano = p2.piano;
                                s2.numero = clFunctionsGen.get_num_new_solaio(ref solai);

                                solai.Add(s2);
                            }
                            catch (System.Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A non-empty CDS code wins and returns the first material with that code, or null,
        /// whatever numero is. Otherwise a positive numero finds the first match by number; zero or
        /// less returns null.
        /// </summary>
        private clMateriale find_muratura(int numero, string numCDS, ref List<clMateriale> ListM)
        {
            clMateriale M = null;
            if (numCDS != "")
            {
                M = ListM.Find(m => m.num_archivio_CDS == numCDS);
                return M;
            }
            if (numero > 0)
                M = ListM.Find(m => m.numero == numero);
           
            return M;

        }
        /// <summary>
        /// Lets the user keep or change the CDS project folder, then choose and load the input,
        /// output and masonry-verification RTF prints in turn. Chosen paths are saved into
        /// Progetto.
        /// </summary>
        private void apri_dir_CDS(string mode)
        {
            // DirPrjCDS starts from the stored project folder, so keeping the current folder needs
            // no further assignment.
            DirPrjCDS = Progetto.CDS_DirPrj;
           
            DialogResult r;
            string path;
            bool Ricarica = true;
            System.Windows.Forms.DialogResult selectFile;
            System.Windows.Forms.OpenFileDialog OFD = new System.Windows.Forms.OpenFileDialog();
            string fIn_Out = "file stampe (*.rtf)|*.rtf";

            System.Windows.Forms.FolderBrowserDialog FBD = new System.Windows.Forms.FolderBrowserDialog();
            FBD.Description = "Seleziona progetto CDS";
            FBD.Description = FBD.Description + "\n Progetto attuale: " + Progetto.CDS_DirPrj;
            FBD.ShowNewFolderButton = false;
            path = Progetto.CDS_DirPrj;

            // If the stored folder exists: Yes keeps it, No opens the folder browser, and Cancel
            // stops everything. If it does not exist, the browser opens directly.
            if (System.IO.Directory.Exists(path)) //provvedo a caricare i dati dalla directory corrente
            {
                selectFile = MessageBox.Show("Vuoi rileggere i dati del progetto CDS attuale?\n Dati in: " + path, "import dati CDS", MessageBoxButtons.YesNoCancel);
                if (selectFile == DialogResult.Cancel)
                    return;
                if (selectFile == DialogResult.Yes)
                    Ricarica = false;
                path = path.Replace(@"/", @"\");
            }

            // A cancelled browser or a non-existent selection stops without changing the stored
            // folder.
            if (Ricarica)
            {
                FBD.SelectedPath = path;
                selectFile = FBD.ShowDialog();
                if (selectFile != System.Windows.Forms.DialogResult.OK)
                    return;
                if (System.IO.Directory.Exists(FBD.SelectedPath))
                {
                    DirPrjCDS = FBD.SelectedPath;
                    Progetto.CDS_DirPrj = DirPrjCDS;
                }
                else
                    return;
            }


            //DA Progetto , se esiste ....
            if (File.Exists(Path.Combine(DirPrjCDS, "Stampa1.rtf")))
            {
                // The default path is set before asking. With Cancel it stays in fileRTFInput, but
                // Progetto.CDS_Stampe_Input is not updated, and carica_RTF_CDS reads the path from
                // there.
                fileRTFInput = Path.Combine(DirPrjCDS, "Stampa1.rtf");
                r = MessageBox.Show("Nella directory esiste il file Stampa1.rtf. \n Vuoi usarlo come file delle stampe di input?",
                        "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);

                if (r == System.Windows.Forms.DialogResult.No)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFInput = OFD.FileName;
                        Progetto.CDS_Stampe_Input = fileRTFInput;
                    }



                }
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    fileRTFInput = Path.Combine(DirPrjCDS, "Stampa1.rtf");
                    Progetto.CDS_Stampe_Input = fileRTFInput;
                }

            }
            else
            {
                // If Stampa1.rtf is missing, only Yes opens a file picker; a picked file is loaded
                // at once.
                r = MessageBox.Show("Nella directory non è stato trovato il file delle stampe di input Stampa1.rtf. \n Vuoi selezionare il file?",
                                 "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFInput = OFD.FileName;
                        Progetto.CDS_Stampe_Input = fileRTFInput;
                        carica_RTF_CDS("input");
                    }
                    
                }
            }
            // Any existing input file is loaded here whatever the answer above was.
            if (File.Exists(fileRTFInput))
            {
                // se presente il file RTF li legge comunque 
                carica_RTF_CDS("input");

            }
            // provvedo a guardare il file delle stampe di output


            if (File.Exists(Path.Combine(DirPrjCDS, "Stampa2.rtf")))
            {
                // The output print follows the same ask, pick and load steps, using Stampa2.rtf
                // and the output fields.
                fileRTFOutput = Path.Combine(DirPrjCDS, "Stampa2.rtf");
                r = MessageBox.Show("Nella directory esiste il file Stampa2.rtf. \n Vuoi usarlo come file delle stampe di output?",
                        "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);

                if (r == System.Windows.Forms.DialogResult.No)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFOutput = OFD.FileName;
                        Progetto.CDS_Stampe_Output = fileRTFOutput;

                    }



                }
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    fileRTFOutput = Path.Combine(DirPrjCDS, "Stampa2.rtf");
                    Progetto.CDS_Stampe_Output = fileRTFOutput;
                }

            }
            else
            {
                r = MessageBox.Show("Nella directory non è stato trovato il file delle stampe di output Stampa2.rtf. \n Vuoi selezionare il file?",
                                 "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFOutput = OFD.FileName;
                        Progetto.CDS_Stampe_Output = fileRTFOutput;
                        carica_RTF_CDS("output");
                    }
                    
                }
            }
            if (File.Exists(fileRTFOutput))
            {
                //se presente il file RTF li legge comunque 
                carica_RTF_CDS("output");

            }
            // per andare a leggere il file delle stampe dei dati delle murature "Stampa6.rtf"
            if (File.Exists(Path.Combine(DirPrjCDS, "Stampa6.rtf")))
            {
                // The masonry-data print follows the same steps with Stampa6.rtf.
                fileRTFVerMurature = Path.Combine(DirPrjCDS, "Stampa6.rtf");
                r = MessageBox.Show("Nella directory esiste il file Stampa6.rtf. \n Vuoi usarlo come file delle stampe dei dati delle murature?",
                        "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);

                if (r == System.Windows.Forms.DialogResult.No)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFVerMurature = OFD.FileName;
                        Progetto.CDS_Stampe_VerMurature = fileRTFVerMurature;

                    }

                }
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    fileRTFVerMurature = Path.Combine(DirPrjCDS, "Stampa6.rtf");
                    Progetto.CDS_Stampe_VerMurature = fileRTFVerMurature;
                }

            }
            else
            {
                r = MessageBox.Show("Nella directory non è stato trovato il file delle stampe dei dati delle murature Stampa6.rtf. \n Vuoi selezionare il file?",
                                 "Seleziona file Stampe Input CDS", MessageBoxButtons.YesNoCancel);
                if (r == System.Windows.Forms.DialogResult.Yes)
                {
                    OFD.Filter = fIn_Out;
                    OFD.DefaultExt = "*.rtf";
                    OFD.ShowDialog();
                    if (System.IO.File.Exists(OFD.FileName))
                    {
                        fileRTFVerMurature = OFD.FileName;
                        Progetto.CDS_Stampe_VerMurature = fileRTFVerMurature;
                    }
                    
                }
            }
            // Only this load is wrapped, so a failure shows a message instead of propagating.
            // Failures in the input and output loads are not caught here.
            if ( File.Exists(fileRTFVerMurature))
            {
                try
                {
                    carica_RTF_CDS("verifiche_murature");
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Impossibile leggere le stampe delle verifiche murature\n" + ex.Message);
                }

            }
            return;
        }


        /// <summary>
        /// Takes the path for the given kind from Progetto and copies it into the matching field.
        /// If the file is missing, it asks for one, then runs the matching loader under a wait
        /// cursor. A kind other than the three known strings shows the dialog but loads nothing.
        /// </summary>
        private void carica_RTF_CDS(string tipofile) // carica un file eda Indirizzzo Progetto.CDS_Stampe_Input,  Progetto.CDS_Stampe_Output, Progetto.CDS_Stampe_VerMurature
        {

            var fileRTF = "";
            var t = tipofile;
            if (t == "input")
                fileRTF = fileRTFInput = Progetto.CDS_Stampe_Input; // memorizzato laddove se necessario
            if (t == "output")
                fileRTF = fileRTFOutput = Progetto.CDS_Stampe_Output; // memorizzato laddove se necessario
            if (t == "verifiche_murature")
                fileRTF = fileRTFVerMurature = Progetto.CDS_Stampe_VerMurature; // memorizzato laddove se necessario  
            OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            // A picked file that still does not exist stops with a message. An existing one is
            // written back into Progetto.
            if (!System.IO.File.Exists(fileRTF))
            {


                openFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
                openFileDialog1.InitialDirectory = DirPrjCDS;
                openFileDialog1.FileName = fileRTF;
                openFileDialog1.ShowDialog();
                if (tipofile == "input")
                {
                    fileRTFInput = openFileDialog1.FileName;
                    if (!System.IO.File.Exists(fileRTFInput))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + fileRTFInput + " inesistente!");
                        return;
                    }
                    Progetto.CDS_Stampe_Input = fileRTFInput;
                }
                if (tipofile == "output")
                {
                    fileRTFOutput = openFileDialog1.FileName;
                    if (!System.IO.File.Exists(fileRTFOutput))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + fileRTFOutput + " inesistente!");
                        return;
                    }
                    Progetto.CDS_Stampe_Output = fileRTFOutput;
                }
                if (tipofile == "verifiche_murature")
                {
                    fileRTFVerMurature = openFileDialog1.FileName;
                    if (!System.IO.File.Exists(fileRTFVerMurature))
                    {
                        System.Windows.Forms.MessageBox.Show("File RTF " + fileRTFVerMurature + " inesistente!");
                        return;
                    }
                    Progetto.CDS_Stampe_VerMurature = fileRTFVerMurature;
                }


            }

            // The cursor is restored only after the loader returns normally.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (tipofile == "input")
            {
                tsMsgBottom.Text = "lettura dati di input in corso...";
                file_carica_dati_CDS_input();
                tsMsgBottom.Text = "lettura dati di input terminata";
            }
            if (tipofile == "output")
            {
                tsMsgBottom.Text = "lettura dati di output in corso...";
                file_carica_dati_CDS_output();
                tsMsgBottom.Text = "lettura dati di output terminata";
            }
            if (tipofile == "verifiche_murature")
            {
                tsMsgBottom.Text = "lettura carichi travi in corso...";
                file_carica_dati_CDS_verificheMurature();
                tsMsgBottom.Text = "lettura carichi travi terminata";
            }


            this.Cursor = System.Windows.Forms.Cursors.Default;

        }



        /// <summary>
        /// Shows the form's shared openFileDialog1 for one file type and returns the chosen path.
        /// The filter is built from the extension: "dxf" gives "DXF (*.dxf)|*.dxf" and the title
        /// "apri DXF".
        /// </summary>
        private string file_apri(string tipo, string IniDir)
        {
            string fIn_Out = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;
            string titolo = "apri " + tipo.ToUpper();
            // "immagine", "rtf" and "kmec" replace the generic filter; "kmec" also replaces the
            // title.
            if (tipo == "immagine")
                fIn_Out = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
            if (tipo == "rtf")
                fIn_Out = "testo (*.rtf)|*.rtf";
            if (tipo == "kmec")
            {
                fIn_Out = "Progetto Meccanismi/Aggregati (*.kmec)|*.kmec";
                titolo = "apri progetto meccanismi/aggregati";

            }
            // FileName is cleared first, so cancelling the dialog returns an empty string.
            openFileDialog1.DefaultExt = tipo;
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = fIn_Out;
            openFileDialog1.RestoreDirectory = true;

            openFileDialog1.Title = titolo;
            // An empty start folder falls back to the application's startup folder.
            if (IniDir == "")
                IniDir = Application.StartupPath;
            openFileDialog1.InitialDirectory = IniDir;
            
            openFileDialog1.ShowDialog();
            
            return (openFileDialog1.FileName);

        }
    }
}
