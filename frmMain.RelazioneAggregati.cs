/*
 * Builds the masonry structure's calculation report as an XML tree under a shared STAMPA element,
 * then hands that tree to the RTF printer. The method first draws the whole model in the VD1
 * viewer to save a 3D picture and read the overall bounds. It then reads optional replacement
 * texts from files/stampe/xExtraData.xml and appends headings, paragraphs, tables and img nodes in
 * document order, each block gated by tokens found in voci. The running counters c_sezione and
 * c_sottosezione number the headings, so the order of the blocks fixes the numbering. Most table
 * blocks catch their own errors with a message, so later sections still run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Management;
using System.Drawing;

namespace elraTro
{
    public partial class frmMain
    {
        // stampa xml della relazione degli aggregati
        private void stampa_xml_relazione_Aggregati(string voci)
        {
            // The wait cursor stays on through drawing, image capture, tree building and the RTF
            // step. It is set back to the default only near the end, after stampa_report_RTF_XML
            // has returned or failed.
            this.Cursor = Cursors.WaitCursor;

            #region dichiarazioni

            // The XmlDocument lives on ProgettoAggregati and is created only on first use. Later
            // runs reuse the same document and its STAMPA root instead of building new ones.
            if (ProgettoAggregati.XmlDoc == null)
                ProgettoAggregati.XmlDoc = new XmlDocument();

            XmlDocument xmlDoc = ProgettoAggregati.XmlDoc;

            // An XmlDocument accepts only one document element, so STAMPA is created and appended
            // once. Appending a second root element on a later run would throw an
            // InvalidOperationException.
            if (ProgettoAggregati.xStampa == null)
            {
                ProgettoAggregati.xStampa = xmlDoc.CreateElement("STAMPA");
                xmlDoc.AppendChild(ProgettoAggregati.xStampa);
            }

            // Clearing the inner XML discards the previous report, so every run starts from an
            // empty STAMPA node. As a result, the tabella[@nome=...] lookups further down can only
            // find tables added earlier in this same run.
            ProgettoAggregati.xStampa.InnerXml = "";

            // xmur is the parent to which every heading, table and image of the report is
            // appended. xint holds computed results and is read only for the per-floor attributes
            // in the floor table.
            XmlNode xmur = ProgettoAggregati.xStampa;
            XmlNode xint = ProgettoAggregati.xData;

            // These scratch variables are shared by all sections. Each table block sets NrTabCols,
            // NrTabRows, colsw, row, index and index_col again before filling, so a block must
            // never rely on values left by the previous one.
            double val;
            string txt;
            string str;
            // Folder where this run's saved pictures go: the 3D model, the spectra, the floor
            // plans and the result colour maps.
            string dirImg = Stampa.dirImg;
            int i;
            int j;
            int k;
            // x is reused later as the number of decimals passed to Math.Round. Each block sets it
            // just before the values it applies to.
            int x = 0;
            // index and index_col are the current row and column while filling row. Most fills
            // post-increment index_col, so each assignment moves one cell to the right along the
            // current row.
            int index = 0;
            int index_col = 0;

            int NrTabCols = 4;
            int NrTabRows = 0;
            string colsw = "";
            // Border specification taken from the general print settings. It is applied to most
            // data tables, while the image layout tables pass their own literal border values
            // instead.
            string bordi = StampaSetting_Gen.tabella_borders;
            string align;

            // testoAlign and stileTestoV1 are passed to stampa_xml_addText as alignment and
            // paragraph style. Blocks overwrite them before use, and testoAlign is also written as
            // the align attribute of most tables.
            string testoAlign = "l";
            string stileTestoV1 = "p";

            align = "";

            string bmpFIle = "";
            string bmpModello3D = "";
            string insAfter = "";
            string tabName = "";
            XmlNode tabella;
            // Grid handed to stampa_xml_crea_tabella, indexed as [row, column]. Cells that are
            // never assigned stay null, which the title rows and group header rows rely on.
            string[,] row;

            // Bounds of the drawn model as six numbers. The code reads indexes 0 and 2 as the X
            // limits, 1 and 3 as the Y limits, and 4 and 5 as the Z limits.
            double[] boundex = new double[6];

            string[] strings;
            // c_sezione counts top-level sections and c_sottosezione counts the subsections inside
            // the current one. Both are joined into heading prefixes such as "2.1 - ".
            int c_sezione = 0;

            int c_sottosezione = 0;

            // breakPage is used as the third-level counter in headings such as "3.2.1 - PIANO 1".
            // Actual page breaks come from Stampa_Xml_Add_breakPage.
            int breakPage = 1;
            // When true, explanatory legend tables are printed before the data tables they
            // describe. Each legend has two columns, symbol and meaning.
            bool stampaVociAnalisi = false;
            // Never reassigned in this method, so the numbering prefixes are always built and
            // every numbered heading carries its counters.
            bool stampa_num_sottosezioni = true;
            string stringa = "";
            // Also never reassigned, so every page break guarded by this flag is added whenever
            // its other condition holds.
            bool breakPIANI = true;
            // voci is either all or test, which select every section, or a pipe-delimited list of
            // tokens. Sections test it with Contains, so a token matches wherever its text appears
            // in the string. Some tests include the pipes and others do not, which changes what
            // counts as a match.
            if (voci.Contains("|ps_lt|"))
            {
                stampaVociAnalisi = true;
            }
            #endregion

            // With this token present, only layer "0" is made active for the pictures. Otherwise
            // imposta_layers_default restores the usual layers; the same call runs again when the
            // method ends.
            if (voci.Contains("|img_bn||"))
                VD1.ActiveDocument.ActiveLayer = "0";
            else
                imposta_layers_default();

            #region View isometrica
            // The model is drawn as a 3D wireframe. piano_attivo 0 and the all-floors 3D toolbar
            // state are set before disegna_aggregato, so the picture saved next shows the whole
            // structure rather than a single floor.
            VD1.CommandAction.View3D("WIRE");
            boundex = new double[6];

            piano_attivo = 0;

            tsb_aggregati_view2D.Checked = false;
            tsb_aggregati_view3D_1.Checked = false;
            tsb_aggregati_view3D_all.Checked = true;
            disegna_aggregato();

            #region salvataggio bitmap 3D per documento
            // salva_IMG returns the path of the saved JPEG. The capture has to happen here, before
            // later sections draw floor plans, spectra and colour maps into the same viewer. The
            // path is reused by the img_3D block much further down.
            bmpModello3D = salva_IMG("jpg", ref VD1, "modello3D.jpg", 1d, false, false, dirImg);
            clFunctionsGen.ResizeImage(bmpModello3D, bmpModello3D.Replace(".bmp", ".bmp"), 600, 600, true);
            #endregion
            #endregion
            #region preparazioe documento
            // The bounds are read right after the whole model was drawn, so they cover the entire
            // structure. Later floor drawings change the viewer but not these stored values.
            boundex = (double[])VD1.ActiveDocument.GetBoundExtends();

            // Height is the upper Z bound minus the lower one, divided by 100. The division and
            // the " m" labels used later imply model units of centimetres. For example, bounds 0
            // and 950 give 9.5 m.
            double hmaxUS = (boundex[5] - boundex[4]) / 100d;
            #endregion

            #region lettura dati generali exta DOCUMENTO RTF riferimenti normativi e bibliografici

            // Folder under the application start-up path that holds the optional extra data file.
            // The img entries of tipo_analisi are also resolved against this folder further down.
            string directory = Path.Combine(Application.StartupPath, "files");
            directory = Path.Combine(directory, "stampe");
            XmlDocument xExtraData = null;
            XmlNode dataStampa = null;
            // Both the folder and the file are optional. If either is missing, dataStampa stays
            // null and every subsection that looks it up falls back to its built-in text.
            if (Directory.Exists(directory))
            {
                try
                {
                    string xmlExtraData = Path.Combine(directory, "xExtraData.xml");
                    if (File.Exists(xmlExtraData))
                    {
                        xExtraData = new XmlDocument();
                        // With no resolver set, loading does not fetch DTDs or other external
                        // resources named inside the file.
                        xExtraData.XmlResolver = null;
                        xExtraData.Load(xmlExtraData);
                        // The last top-level child is taken as the root, which passes over an XML
                        // declaration or comments placed before the element. SelectSingleNode
                        // returns null when that root has no dataStampe child.
                        dataStampa = xExtraData.ChildNodes[xExtraData.ChildNodes.Count - 1].SelectSingleNode("dataStampe");
                    }
                }
                catch (Exception exc)
                {
                    // A load or parse failure only informs the user. dataStampa remains null and
                    // the report continues with the default texts.
                    MessageBox.Show("Impossibile leggere i dati di stampa (riferiemnti normativi e bibliografici):\n" + exc.Message);
                }
            }
            #endregion

            // The outer try covers the whole body. An exception not caught by an inner block stops
            // the remaining sections, but the RTF step after the catch still runs on whatever xmur
            // holds by then.
            try
            {

                #region PARAMETRI Stampa/stampa Standard setting DA GESTIRE
                // Image resizing in the general print settings is switched off for this report.
                // Pictures are resized explicitly with ResizeImage right where they are produced.
                StampaSetting_Gen.resize_images = false;

                #endregion

                #region dichiarazioni
                XmlNode xPar;

                int w;
                int z;
                #endregion

                #region INTESTAZIONE DEL DOCUMENTO

                // The document title is a centred H1 paragraph and is printed whatever voci
                // contains.
                txt = "RELAZIONE DI CALCOLO \n VERIFICA US";
                stileTestoV1 = "H1";
                testoAlign = "c";
                stampa_xml_addText(txt, ref xmur, align, stileTestoV1, 0, "", testoAlign);

                #endregion

                // The whole input part is printed for all, for test, or for any token containing
                // i_. The inner blocks then check their own, more specific tokens.
                if ((voci == "all") || (voci == "test") || (voci.Contains("i_")))
                {
                    // Opens the first section, and subsections restart from zero.
                    c_sezione = c_sezione + 1;
                    c_sottosezione = 0;

                    #region NORMATIVA e/o REFERENZE BIBLIOGRAFICHE

                    // References subsections: normative references, bibliography, and analysis
                    // type. Each heading takes the next subsection number.
                    if ((voci == "test") || (voci == "all") || (voci.Contains("|i_rg")))
                    {
                        #region RIFERIMENTI normativi
                        txt = "";
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            // The counter is bumped first and then the prefix is built, so section
                            // 1 with subsection 1 gives "1.1 ".
                            c_sottosezione = c_sottosezione + 1;
                            stringa = c_sezione.ToString() + "." + c_sottosezione.ToString() + " ";
                        }

                        txt = "" + stringa + "Riferimenti normativi";
                        stileTestoV1 = "H3";
                        testoAlign = "";
                        stampa_xml_addText(txt, ref xmur, align, stileTestoV1, 0, "", testoAlign);

                        XmlNode xValue = null;
                        // The normative text can be replaced by the riferimenti_normativi node of
                        // the extra data file. InnerText drops any markup the node contains.
                        if (dataStampa != null) xValue = dataStampa.SelectSingleNode("riferimenti_normativi");

                        if (xValue != null) txt = xValue.InnerText;
                        else
                        {
                            txt = "I calcoli sono condotti nel pieno rispetto della normativa vigente e, in particolare, la normativa cui viene fatto riferimento ";
                            txt += "nelle fasi di verifica e progettazione è costituita dalle Norme Tecniche per le Costruzioni, emanate con il D.M. ";
                            // Progetto.Norma chooses which edition clause is appended. For values
                            // other than 0 and 1 no clause is added, and the sentence goes
                            // straight on to the circular reference.
                            if (Progetto.Norma == 0)
                                txt += "14/01/2008 pubblicato nel suppl. 30 G.U. 29 del 4/02/2008,";
                            if (Progetto.Norma == 1)
                                txt += "17/01/2018 pubblicato nel suppl. 8 G.U. n.42 del 20/02/2018,";
                            txt += " nonché la Circolare del Ministero Infrastrutture e Trasporti del 2 Febbraio ";
                            txt += "2009, n. 617 “Istruzioni per l’applicazione delle nuove norme tecniche per le costruzioni”.";
                        }
                        stileTestoV1 = "p";
                        testoAlign = "";
                        stampa_xml_addText(txt, ref xmur, align, stileTestoV1, 0, "", testoAlign);
                        #endregion

                        #region BIBLIOGRAFIA
                        txt = "";
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            c_sottosezione = c_sottosezione + 1;
                            stringa = c_sezione.ToString() + "." + c_sottosezione.ToString() + " ";
                        }

                        // Second subsection; with the counter at 1 from above, this heading
                        // becomes "1.2 riferimenti bibliografici".
                        txt = "" + stringa + "riferimenti bibliografici";
                        stileTestoV1 = "H3";
                        testoAlign = "";
                        stampa_xml_addText(txt, ref xmur, align, stileTestoV1, 0, "", testoAlign);

                        XmlNode xValore = null;
                        if (dataStampa != null) xValore = dataStampa.SelectSingleNode("riferimenti_bibliografici");
                        // Unlike the normative text, InnerXml is taken here, so inline tags in the
                        // file survive until the replace that follows.
                        if (xValore != null) txt = xValore.InnerXml;
                        else
                        {
                            txt = "Dolce, M., 1989. <i>Schematizzazione e modellazione per azioni nel piano delle pareti</i>, Corso sul consolidamento degli edifici in muratura in zona sismica, Ordine degli Ingegneri, Potenza.\n ";

                            txt += "Magenes G., Bolognini D., Braggio C., 2000. <i>Metodi semplificati per l’analisi sismica non lineare di edifici in muratura</i>, CNR - Gruppo Nazionale Difesa Terremoti, Roma.\n";

                            txt += "Ferraresi, L., Bassani, R. 2009. <i>Procedura di analisi non lineare statica per la valutazione sismica degli edifici in aggregato</i>, XIII convegno ANIDIS “L’ingegneria Sismica in Italia”, Bologna.\n";

                            txt += "Ferraresi L., Bassani, R., 2009. <i>Analisi di vulnerabilità sismica di edifici in aggregato: un caso di studio</i>, XIII convegno ANIDIS “L’ingegneria Sismica in Italia”, Bologna.\n";

                            txt += "Ferraresi, L., Bassani, R., 2013. <i>VENUS: Un programma per l’analisi non lineare semplificata di aggregati edilizi</i>. 15TH convegno ANIDIS “L'ingegneria sismica in Italia”, Padova, 30 giugno - 4 luglio 2013, vol. 1\n";

                            txt += "Scalora, G., Ferraresi, L. 2010. <i>La conservazione dei centri storici in zona sismica. Un metodo operativo di restauro urbano</i>. Academia Universa Press, Milano, ISBN: 978-88-6444-0019.\n";

                            txt += "Scalora, G., Ferraresi, L. 2013. <i>Città storiche e rischio sismico. Il caso studio di Crotone</i>. LetteraVentidue Edizioni, Siracusa, ISBN: 978-88-6242-0785.\n";


                            txt += "Tomaževic M., 1999. <i>Earthquake resistant design of masonry buildings, Series on Innovation in Structures and Construction</i>, Vol. 1, Imperial College Press, Londra.\n";

                            txt += "Bassani, R., Ferraresi, L. 2011. <i>L’analisi di aggregati edilizi con solai rigidi e flessibili</i>, XIV convegno ANIDIS “L’ingegneria Sismica in Italia”, Bari.\n";

                            txt += "Bassani, R., Ferraresi, L., Khazna, M.J., Napoli, A., Realfonzo, R. 2012. <i>Probabilistic Assessment of Masonry Building Clusters</i>. 15TH World Conference of Earthquake Engineering, Lisbon, Portugal, 24-28 September 2012. \n";
                            txt += "Bassani, R., Ferraresi, L., 2012. <i>Strengthening of masonry walls by transverse connection through afrp rods: experimental tests and analytical models</i>. NED University Journal of Research, Thematic Issue on Earthquakes, pp. 61-72.\n";
                        }
                        // Italic tags are stripped from both the file text and the default list
                        // before the paragraph is added. Any other tags that came through InnerXml
                        // are left as they are.
                        txt = txt.Replace("<i>", "").Replace("</i>", "");
                        stileTestoV1 = "p";
                        testoAlign = "";
                        stampa_xml_addText(txt, ref xmur, align, stileTestoV1, 0, "", testoAlign);
                        #endregion

                        #region tipo di analisi e metodo di verifica
                        txt = "";
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            c_sottosezione = c_sottosezione + 1;
                            stringa = c_sezione.ToString() + "." + c_sottosezione.ToString() + " ";
                        }

                        // Third subsection, for example "1.3  Tipo di analisi...". The literal
                        // starts with a space, so two spaces follow the number.
                        txt = "" + stringa + " Tipo di analisi effettuata e metodo di verifica adottato";
                        stileTestoV1 = "H3";
                        testoAlign = "";
                        stampa_xml_addText(txt, ref xmur, "", stileTestoV1, 0, "", testoAlign);

                        stileTestoV1 = "p";
                        testoAlign = "";
                        XmlNode xV1 = null;
                        // tipo_analisi may hold any mix of testo and img children, emitted in
                        // their file order. When the node is absent, the subsection has a heading
                        // and no body.
                        if (dataStampa != null) xV1 = dataStampa.SelectSingleNode("tipo_analisi");

                        if (xV1 != null)
                        {
                            // foreach evaluates xV1.ChildNodes once before looping. Reassigning
                            // xV1 to the new img element inside the loop therefore does not change
                            // what is iterated.
                            foreach (XmlNode xn in xV1.ChildNodes)
                            {
                                if (xn.Name == "testo") stampa_xml_addText(xn.InnerText, ref xmur, "", stileTestoV1, 0, "", testoAlign);
                                if (xn.Name == "img")
                                {
                                    // Image names are trimmed and combined with the files/stampe
                                    // folder. The file's existence is not checked before the img
                                    // node references it.
                                    bmpFIle = Path.Combine(directory, xn.InnerText.Trim());
                                    xV1 = xmlDoc.CreateElement("img");
                                    xmur.AppendChild(xV1);
                                    ((XmlElement)xV1).SetAttribute("img", bmpFIle);
                                    ((XmlElement)xV1).SetAttribute("align", "l");
                                }
                            }
                        }

                        // An empty paragraph with "1" as the third argument closes the block. The
                        // same call is used between blocks throughout the report.
                        stampa_xml_addText("", ref xmur, "1", stileTestoV1, 0, "", testoAlign);
                        // The section counter advances here, so when references are printed the
                        // general data heading becomes "2. DATI GENERALI". Without them it stays
                        // "1.".
                        c_sezione = c_sezione + 1;
                        c_sottosezione = 0;
                        #endregion
                    }
                    #endregion

                    #region dati generali aggregato

                    if ((voci == "test") || (voci == "all") || (voci.Contains("i_dg")))
                    {
                        // The subsection counter is bumped although this heading shows only the
                        // section number. As a result the seismic heading that follows reads, for
                        // example, "2.1 - PARAMETRI SISMICI".
                        c_sottosezione = c_sottosezione + 1;
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            stringa = c_sezione.ToString() + "." + c_sottosezione.ToString() + " ";
                        }

                        txt = c_sezione.ToString() + ". DATI GENERALI";
                        // The insertafter attribute gets insAfter, which is an empty string
                        // everywhere in this method.
                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                        txt = "Si riportano di seguito i dati generali della US e i parametri di calcolo generali\n";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "p", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                        try
                        {

                            #region tabella 1 - dati generali
                            tabName = "tabella_dati_generali_aggregato";
                            // Each table is first looked up by its nome attribute and created only
                            // when absent. Because STAMPA was cleared at the start, this finds
                            // nothing on a fresh run, so a new element is appended at the current
                            // end of the report.
                            tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                            if (tabella == null)
                            {
                                tabella = xmlDoc.CreateElement("tabella");
                                xmur.AppendChild(tabella);
                            }
                            ((XmlElement)tabella).SetAttribute("align", testoAlign);
                            ((XmlElement)tabella).SetAttribute("border", bordi);
                            ((XmlElement)tabella).SetAttribute("nome", tabName);
                            // Three columns (symbol, value, description) with widths 80, 60 and
                            // 300. The six rows are the title row plus five data rows.
                            NrTabCols = 3;
                            colsw = "80|60|300";
                            ((XmlElement)tabella).SetAttribute("colsw", colsw);
                            NrTabRows = 6;
                            row = new string[NrTabRows, NrTabCols];

                            index = 0;

                            index_col = 0;

                            #region riempimento tabella

                            // Row 0 holds only the title in its first cell. That cell is merged
                            // across all columns once the table is built.
                            row[0, 0] = "DATI GENERALI";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "dim X";
                            // The X extent is xmax minus xmin in centimetres, divided by 100 and
                            // rounded to two decimals. Bounds 0 and 1250 print as 12.5 m.
                            row[index, index_col++] = Math.Round((boundex[2] - boundex[0]) / 100d, 2) + " m";
                            row[index, index_col++] = "massimo ingombro in direzione X";


                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "dim Y";
                            row[index, index_col++] = Math.Round((boundex[3] - boundex[1]) / 100d, 2) + " m";
                            row[index, index_col++] = "massimo ingombro in direzione Y";


                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "H";
                            // The height was computed right after the full model was drawn and is
                            // only rounded here.
                            row[index, index_col++] = Math.Round(hmaxUS, 2) + " m";
                            row[index, index_col++] = "massima altezza US";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "num. piani";
                            // Counts every entry of piani, including any with numero 0 or h 0 that
                            // later loops skip.
                            row[index, index_col++] = piani.Count.ToString();
                            row[index, index_col++] = "";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "pareti/maschi";
                            // Printed as walls/piers, for example 24/61, taken from the sizes of
                            // the pareti and maschi lists.
                            row[index, index_col++] = pareti.Count.ToString() + "/" + maschi.Count.ToString();
                            row[index, index_col++] = "numero pareti/maschi murari totali";
                            #endregion

                            // row.GetLength(1) equals NrTabCols. The lines after this call index
                            // tabella.ChildNodes[r].ChildNodes[c], so they rely on the builder
                            // creating one child per row and one grandchild per cell.
                            stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                colsw, "l", bordi, "dati generali", "", row);

                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                NrTabCols.ToString() + "|1");
                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                            #endregion
                        }
                        catch (Exception exc)
                        {
                            // A failure shows a message and leaves the table partly built. The
                            // seismic block still runs afterwards.
                            MessageBox.Show("Errore in fase di stampa dei Dati Generali:\n" + exc.Message);
                        }
                    }
                    #endregion

                    #region parametri sismici

                    // Seismic parameters, printed for all, for test, or for any token containing
                    // i_ps.
                    if ((voci == "test") || (voci == "all") || (voci.Contains("i_ps")))
                    {
                        // nuova sezione

                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            // Post-increment prints the current value and then bumps it. If the
                            // general data block left the counter at 1, this reads "2.1 -
                            // PARAMETRI SISMICI" and the counter becomes 2.
                            stringa = c_sezione.ToString() + "." + c_sottosezione++ + " - ";
                        }
                        txt = "" + stringa + "PARAMETRI SISMICI";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                        // An empty paragraph separates the heading from the first table.
                        xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");

                        #region count stati limite attivi

                        k = 0;
                        for (i = 0; i < ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva.Length; i++)
                            k = k + ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[i];

                        k = 4;
                        #endregion

                        #region parametri sismici principali
                        try
                        {
                            #region tabella 1 - info sismiche generali
                            // First table: general site and use data, three columns by eight rows
                            // (title plus seven parameters).
                            tabName = "tabella_parametri_sismici";
                            tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                            if (tabella == null)
                            {
                                tabella = xmlDoc.CreateElement("tabella");
                                xmur.AppendChild(tabella);
                            }
                            ((XmlElement)tabella).SetAttribute("align", testoAlign);
                            ((XmlElement)tabella).SetAttribute("border", bordi);
                            ((XmlElement)tabella).SetAttribute("nome", tabName);
                            NrTabCols = 3;
                            colsw = "60|60|250";
                            ((XmlElement)tabella).SetAttribute("colsw", colsw);
                            NrTabRows = 8;
                            row = new string[NrTabRows, NrTabCols];

                            index = 0;
                            index_col = 0;

                            #region riempimento tabella

                            row[0, 0] = "PARAMETRI SISMICI 1/2";
                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "V_N";
                            // Vn and Vr are printed as stored, without rounding, with " anni"
                            // appended.
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.Vn + " anni";
                            row[index, index_col++] = "vita nominale della struttura";

                            index = index + 1;
                            index_col = 0;
                            strings = new string[4];
                            strings[0] = "I";
                            strings[1] = "II";
                            strings[2] = "III";
                            strings[3] = "IV";
                            row[index, index_col++] = "cl.uso";
                            row[index, index_col++] = strings[ProgettoAggregati.ParametriCalcolo.Cluso - 1];
                            row[index, index_col++] = "classe d'uso";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "V_R";
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.Vr + " anni";
                            row[index, index_col++] = "periodo di riferimento della struttura";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "long.";
                            // Coordinates are rounded to four decimals before printing.
                            row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.longitudine, 4).ToString();
                            row[index, index_col++] = "longitudine";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "latit.";
                            row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.latitudine, 4).ToString();
                            row[index, index_col++] = "latitudine";

                            index = index + 1;
                            index_col = 0;
                            strings = new string[5];
                            strings[0] = "A";
                            strings[1] = "B";
                            strings[2] = "C";
                            strings[3] = "D";
                            strings[4] = "E";
                            row[index, index_col++] = "cat.ter";
                            // CatTerr is also 1-based: 1 gives A and 3 gives C, with the same
                            // out-of-range behaviour as Cluso.
                            row[index, index_col++] = strings[
                                ProgettoAggregati.ParametriCalcolo.CatTerr - 1];
                            row[index, index_col++] = "categoria del sottosuolo";

                            index = index + 1;
                            index_col = 0;
                            strings = new string[4];
                            strings[0] = "T1";
                            strings[1] = "T2";
                            strings[2] = "T3";
                            strings[3] = "T4";
                            row[index, index_col++] = "St";
                            // Unlike Cluso and CatTerr, nSt is used as a 0-based index, so nSt 0
                            // prints as the St value followed by "(T1)".
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.St + " (" +
                                strings[ProgettoAggregati.ParametriCalcolo.nSt] + ")";
                            row[index, index_col++] = "coeff. topografico";

                            #endregion

                            stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                colsw, "c", bordi, "parametri sismici", "", row);

                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                NrTabCols.ToString() + "|1");
                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                            #endregion

                            #region tabella 2 - parametri sismici SLU
                            // Second table: one row per limit state with its spectral parameters,
                            // ten columns. The first column is 60 wide and the other nine 40, with
                            // a trailing separator in colsw.
                            tabName = "tabella_parametri_sismici_2";
                            tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                            if (tabella == null)
                            {
                                tabella = xmlDoc.CreateElement("tabella");
                                xmur.AppendChild(tabella);
                            }
                            ((XmlElement)tabella).SetAttribute("align", testoAlign);
                            ((XmlElement)tabella).SetAttribute("border", bordi);
                            ((XmlElement)tabella).SetAttribute("nome", tabName);
                            NrTabCols = 10;
                            colsw = "60|";
                            for (i = 1; i < NrTabCols; i++)
                                colsw = colsw + "40|";
                            ((XmlElement)tabella).SetAttribute("colsw", colsw);
                            // Six rows: title, column header and the four limit states.
                            NrTabRows = 6;
                            row = new string[NrTabRows, NrTabCols];

                            index = 0;
                            index_col = 0;

                            #region riempimento tabella

                            row[0, 0] = "PARAMETRI SISMICI 2/2";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "Stato Limite";
                            row[index, index_col++] = "Ag/g";
                            row[index, index_col++] = "Ss";
                            row[index, index_col++] = "Tb";
                            row[index, index_col++] = "Tc";
                            row[index, index_col++] = "Td";
                            row[index, index_col++] = "Cc";
                            row[index, index_col++] = "Tr";
                            row[index, index_col++] = "sp.rel.";
                            row[index, index_col++] = "attivo";

                            // j runs over the limit states in the order SLO, SLD, SLV, SLC. Ag
                            // comes from four separate fields, while Ss, Tb, Tc, Td, Cc and Tr are
                            // arrays read at the same j, so their element order must match.
                            for (j = 0; j < 4; j++)
                            {
                                txt = "SLO";
                                val = ProgettoAggregati.ParametriCalcolo.AgSLO;
                                if (j == 1)
                                {
                                    txt = "SLD";
                                    val = ProgettoAggregati.ParametriCalcolo.AgSLD;
                                }
                                if (j == 2)
                                {
                                    txt = "SLV";
                                    val = ProgettoAggregati.ParametriCalcolo.AgSLV;
                                }
                                if (j == 3)
                                {
                                    txt = "SLC";
                                    val = ProgettoAggregati.ParametriCalcolo.AgSLC;
                                }

                                index = index + 1;
                                index_col = 0;
                                row[index, index_col++] = txt;
                                row[index, index_col++] = Math.Round(val, 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Ss[j], 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Tb[j], 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Tc[j], 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Td[j], 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Cc[j], 4).ToString();
                                row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.Tr[j], 4).ToString();
                                txt = "";
                                // Stati_limite_attiva is used as a 0/1 flag, so the product blanks
                                // the drift limit of inactive states. An active state with limit
                                // 0.005 prints "0.005h"; an inactive state, or a zero limit,
                                // prints nothing.
                                val = ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[j]
                                    * ProgettoAggregati.ParametriCalcolo.Spostam_relativi[j];
                                if (val > 0)
                                    txt = val.ToString() + "h";
                                row[index, index_col++] = txt;

                                txt = "NO";
                                // Only the exact value 1 counts as active; any other value prints
                                // NO.
                                if (ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva[j] == 1) txt = "SI";
                                row[index, index_col++] = txt;
                            }
                            #endregion

                            // Here the caption argument is the table name itself, not a
                            // descriptive text.
                            stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                colsw, "c", bordi, tabName, "", row);

                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                NrTabCols.ToString() + "|1");
                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                            // Data rows 2 to 5 get a bold first cell (the state name). Row 1, the
                            // header, is bold in every cell.
                            for (i = 2; i < NrTabRows; i++)
                                ((XmlElement)tabella.ChildNodes[i].ChildNodes[0]).SetAttribute("style", "bold");

                            for (i = 0; i < NrTabCols; i++)
                                ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");

                            #region immagine spettri
                            // The spectrum picture is optional. disegna_spettri runs before
                            // crea_bitmap writes spettri.jpg in the image folder. The viewer-based
                            // 3D picture had to be saved before this redraw.
                            if (voci.Contains("|img_spettro|"))
                            {
                                disegna_spettri("");

                                bmpFIle = Path.Combine(dirImg, "spettri.jpg");
                                crea_bitmap(bmpFIle);
                                clFunctionsGen.ResizeImage(bmpFIle, bmpFIle.Replace(".bmp", ".bmp"),
                                    500, 600, true);

                                // The img node references the file by full path and is centred.
                                xPar = xmlDoc.CreateElement("img");
                                xmur.AppendChild(xPar);
                                ((XmlElement)xPar).SetAttribute("img", bmpFIle);
                                ((XmlElement)xPar).SetAttribute("align", "c");

                                txt = "spettri di progetto e elastico";
                                xPar = stampa_xml_addText(txt, ref xmur, "", "p", 0, "", "c");
                                // AppendChild on a node that is already a child of xmur moves it
                                // to the end. Either way, the caption ends up right after the
                                // image.
                                xmur.AppendChild(xPar);
                            }
                            #endregion

                            #endregion
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show("Errore in fase di stampa dei parametri sismici:\n\n" + exc.Message);
                        }
                        #endregion
                    }
                    #endregion

                    #region carichi
                    // Snow data have no token of their own. They are printed whenever seismic or
                    // general data are requested, or for all and test.
                    if ((voci == "test") || (voci == "all") || (voci.Contains("i_ps")) || (voci.Contains("i_dg")))
                    {
                        // nuova sezione
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            stringa = c_sezione.ToString() + "." + c_sottosezione++ + " - ";
                        }
                        txt = "" + stringa + "NEVE";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                        // The explanatory paragraph is fixed text and is not taken from the extra
                        // data file.
                        txt = "Il carico neve è stato determinato in conformità al §3.4 del DM 14.01.08 e della Circolare " +
                            "del Ministero delle Infrastrutture e dei Trasporti del 2 febbraio 2009 n. 617.";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "", 0, "", "l");

                        #region parametri neve
                        try
                        {
                            #region tabella 1 - carico neve
                            tabName = "tabella_DG_neve";
                            tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                            if (tabella == null)
                            {
                                tabella = xmlDoc.CreateElement("tabella");
                                xmur.AppendChild(tabella);
                            }
                            ((XmlElement)tabella).SetAttribute("align", testoAlign);
                            ((XmlElement)tabella).SetAttribute("border", bordi);
                            NrTabCols = 3;
                            colsw = "80|80|300";
                            ((XmlElement)tabella).SetAttribute("colsw", colsw);
                            // Ten rows: title plus nine snow parameters, in three columns of
                            // widths 80, 80 and 300.
                            NrTabRows = 10;
                            row = new string[NrTabRows, NrTabCols];

                            index = 0;
                            index_col = 0;

                            #region riempimento tabella

                            row[0, 0] = "Dati calcolo neve";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "esiste";
                            txt = "SI";
                            // neve_esiste 0 prints NO; any other value prints SI.
                            if (ProgettoAggregati.ParametriCalcolo.neve_esiste == 0) txt = "NO";
                            row[index, index_col++] = txt;
                            row[index, index_col++] = "indica se nel progetto è stato considerato il carico neve";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "zona";
                            // neve_zona and neve_esposizione_tipo are indexes into the matching
                            // name lists, so they must stay within those lists' bounds.
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.neve_zona_elenco[ProgettoAggregati.ParametriCalcolo.neve_zona];
                            row[index, index_col++] = "zona geografica (§3.4.2)";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "esposizione";
                            txt = ProgettoAggregati.ParametriCalcolo.neve_esposizione_tipi[ProgettoAggregati.ParametriCalcolo.neve_esposizione_tipo];
                            // The stored label ventosa is reworded for the report; other exposure
                            // names are printed as stored.
                            if (txt == "ventosa") txt = "battuta dai venti";
                            row[index, index_col++] = txt;
                            row[index, index_col++] = "tipo di esposizione (§3.4.3 Tab 3.4.I)";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "C_E";
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.neve_ce .ToString();
                            row[index, index_col++] = "coeff. di esposizione (§3.4.3 Tab 3.4.I)";
                            
                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "C_t";
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.neve_ct.ToString();
                            row[index, index_col++] = "coeff. termico (§3.4.4)";
                            
                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "alfa falda [°]";
                            row[index, index_col++] = ProgettoAggregati.ParametriCalcolo.neve_alfa_falda.ToString ();
                            row[index, index_col++] = "inclinazione falda per il calcolo del coeff. di forma (§3.4.5)";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "mu_i";
                            // An explicit shape coefficient greater than zero replaces the
                            // computed one and marks the description. neve_cf 0.8 with
                            // neve_cf_espl 0 prints 0.8. With neve_cf_espl 1 it prints 1 and
                            // appends " - valore imposto esplicitamente".
                            txt = ProgettoAggregati.ParametriCalcolo.neve_cf.ToString();
                            if (ProgettoAggregati.ParametriCalcolo.neve_cf_espl > 0)
                                txt = ProgettoAggregati.ParametriCalcolo.neve_cf_espl.ToString();
                            row[index, index_col++] = txt;
                            txt = "";
                            if (ProgettoAggregati.ParametriCalcolo.neve_cf_espl > 0)
                                txt = " - valore imposto esplicitamente";
                            row[index, index_col++] = "coeff. di forma (§3.4.5-Tab 3.4.II)" + txt;

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "qsk [kN/m2]";
                            // Ground and roof snow loads are rounded to three decimals in kN/m2.
                            row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.neve_qsk, 3).ToString();
                            row[index, index_col++] = "valore caratteristico del carico neve al suolo (§3.4.2)";

                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = "qs [kN/m2]";
                            row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.neve_qs, 3).ToString();
                            row[index, index_col++] = "carico neve sulla copertura (§3.4.1)";


                            #endregion

                            stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                colsw, "l", bordi, "parametri sismici", "", row);

                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                NrTabCols.ToString() + "|1");
                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");


                            #endregion
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show("Errore in fase di stampa dell'archivio delle pareti tipo:\n\n" + exc.Message);
                        }
                        #endregion
                    }
                    #endregion

                    #region geometria e carichi DATI_INPUT
                    // Input data section, printed for all, for test, or for any of the listed
                    // input tokens. The materials, walls and piers blocks nested inside run only
                    // when this outer condition also holds.
                    if ((voci == "test") || (voci == "all") || (voci.Contains("i_ps")) || (voci.Contains("i_qp")) ||
                        (voci.Contains("i_gp")) || (voci.Contains("i_cp")) || (voci.Contains("i_ds")) ||
                        (voci.Contains("i_dmm")) || voci.Contains("img_3D"))
                    {
                        // breakPIANI is always true here, so the input section begins on a new
                        // page.
                        if (breakPIANI)
                            clFunctionsGen.Stampa_Xml_Add_breakPage(ref xmur);

                        // nuova sezione
                        c_sezione++;
                        c_sottosezione = 1;
                        txt = "";
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            stringa = c_sezione.ToString() + ". ";
                        }
                        txt = "" + stringa + "DATI DI INPUT - GEOMETRIA E CARICHI";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                        #region immagine assonometria ed  elenco materiali/pareti tipo/ecc
                        // The 3D picture saved at the start is placed here. It was captured before
                        // any floor plan was drawn, so it still shows the whole structure.
                        if ((voci == "test") || (voci == "all") || (voci.Contains("img_3D")))
                        {
                            xPar = xmlDoc.CreateElement("img");
                            xmur.AppendChild(xPar);
                            ((XmlElement)xPar).SetAttribute("img", bmpModello3D);
                            ((XmlElement)xPar).SetAttribute("align", "c");

                            txt = "modello 3D della US";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "p", 0, "", "c");
                            xmur.AppendChild(xPar);
                        }
                        #endregion

                        #region piani
                        // The floor block needs the exact token with pipes on both sides, which is
                        // a stricter test than the outer Contains("i_qp"). DATI DEI PIANI and FILI
                        // FISSI also sit inside this block.
                        if (voci.Contains("|i_qp|"))
                        {
                            xPar = stampa_xml_addText("", ref xmur, "1", "", 0, "", "l");
                            stringa = "";
                            if (stampa_num_sottosezioni)
                            {
                                // With the counter at 1, this reads "3.1 - PIANI E QUOTE" and
                                // leaves the counter at 2.
                                stringa = c_sezione.ToString() + "." + c_sottosezione++ + " - ";
                            }
                            txt = "" + stringa + "PIANI E QUOTE";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                            // k now holds the number of floors and fixes the width of the floor
                            // table. The fili fissi block later reuses k for a different purpose.
                            k = piani.Count;
                            // Every floor except number 0 is drawn in plan, its extent is stored
                            // on the floor object, and pianta_N.jpg is written in the image
                            // folder. The DATI DEI PIANI loop below embeds those files when they
                            // exist. The viewer is left showing the last plan drawn.
                            foreach (clPiano p in piani)
                            {
                                if (p.numero != 0)
                                {
                                    piano_attivo = p.numero;
                                    disegna_aggregati_pianta_2D(ref VD1);
                                    double[] limiti = (double[])VD1.ActiveDocument.GetBoundExtends();
                                    // Plan extents are stored on the floor object, rounded to
                                    // whole model units. They are not printed anywhere in this
                                    // method.
                                    p.pianta_max_D_X = Math.Round(limiti[2] - limiti[0]);
                                    p.pianta_max_D_Y = Math.Round(limiti[3] - limiti[1]);
                                    bmpFIle = Path.Combine(dirImg, "pianta_" + p.numero.ToString() + ".jpg");
                                    crea_bitmap(bmpFIle);
                                    clFunctionsGen.ResizeImage(bmpFIle, bmpFIle.Replace(".jpg", ".jpg"),
                                        600, 600, true);
                                }
                            }
                            try
                            {
                                #region tabella dati piani
                                tabName = "tabella_piani_1";
                                tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                if (tabella == null)
                                {
                                    tabella = xmlDoc.CreateElement("tabella");
                                    xmur.AppendChild(tabella);
                                }
                                ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                ((XmlElement)tabella).SetAttribute("border", bordi);
                                ((XmlElement)tabella).SetAttribute("nome", tabName);
                                // Floors are laid out as columns: a label column, a unit column,
                                // one column per floor and a description column. With three floors
                                // that is six columns and colsw "60|30|40|40|40|180|".
                                NrTabCols =  3 + k;
                                colsw = "60|30|";
                                for (i = 0; i < k; i++)
                                    colsw = colsw + "40|";
                                // The description column takes what remains of 300 after 40 per
                                // floor: 300 - 3*40 = 180.
                                colsw = colsw + (300 - k * 40) + "|";
                                ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                // Six rows: the title plus five fields, each field on its own row
                                // because floors run across.
                                NrTabRows = 6;
                                row = new string[NrTabRows, NrTabCols];

                                index = 0;

                                index_col = 0;

                                #region riempimento tabella

                                row[0, 0] = "DATI PIANI E QUOTE";
                                // prima riga intestazione campi dati
                                index = 1;
                                index_col = 0;
                                row[index++, index_col] = "num.";
                                row[index++, index_col] = "Ap";
                                row[index++, index_col] = "Am,tot";
                                row[index++, index_col] = "rapp. area resistente dir. X";
                                row[index++, index_col] = "rapp. area resistente dir. Y";

                                index = 1;
                                index_col++;
                                row[index++, index_col] = "";
                                row[index++, index_col] = "[m2]";
                                row[index++, index_col] = "[m2]";
                                row[index++, index_col] = "[%]";
                                row[index++, index_col] = "[%]";

                                // The loop covers all k entries of piani, including any numbered
                                // 0, each filling the next column to the right.
                                for (int n = 0; n < k; n++)
                                {
                                    clPiano pi = piani[n];
                                    index = 1;
                                    index_col++;
                                    row[index++, index_col] = pi.numero.ToString();
                                    // When a floor's h_campagna is zero, it is filled in from
                                    // h_fond minus the form's own h_campagna. The value is written
                                    // to the floor object and is not shown in this table.
                                    if (pi.h_campagna == 0) pi.h_campagna = pi.h_fond - h_campagna;

                                    // Floor quantities come from computed results in xint at
                                    // DATI_CALCOLO_AGGREGATO/DATI_PIANI/piano[@numero=N]. A
                                    // missing node leaves that column's four cells null, and a
                                    // missing attribute prints an empty string. A null xint
                                    // throws, and the catch below then skips the rest of the
                                    // table.
                                    xPar = xint.SelectSingleNode("DATI_CALCOLO_AGGREGATO/DATI_PIANI/piano[@numero='" + pi.numero.ToString() + "']");
                                    if (xPar != null)
                                    {
                                        txt = "";
                                        if (xPar.Attributes.GetNamedItem("Ap") != null) txt = xPar.Attributes.GetNamedItem("Ap").Value;
                                        row[index++, index_col] = txt;
                                        txt = "";
                                        if (xPar.Attributes.GetNamedItem("Am_tot") != null) txt = xPar.Attributes.GetNamedItem("Am_tot").Value;
                                        row[index++, index_col] = txt;
                                        txt = "";
                                        if (xPar.Attributes.GetNamedItem("R_Ap_Am_X") != null) txt = xPar.Attributes.GetNamedItem("R_Ap_Am_X").Value;
                                        row[index++, index_col] = txt;
                                        txt = "";
                                        if (xPar.Attributes.GetNamedItem("R_Ap_Am_Y") != null) txt = xPar.Attributes.GetNamedItem("R_Ap_Am_Y").Value;
                                        row[index++, index_col] = txt;

                                    }
                                }

                                // After the loop index_col is 1 + k, so one more step lands on the
                                // last column. With three floors, columns 2 to 4 hold the floors
                                // and column 5 the descriptions.
                                index = 1;
                                index_col++;
                                row[index++, index_col] = "numero piano";
                                row[index++, index_col] = "Area totale di piano";
                                row[index++, index_col] = "Area totale muri di piano";
                                row[index++, index_col] = "Rapporto tra l'area delle pareti in direzione X e l'area di piano";
                                row[index++, index_col] = "Rapporto tra l'area delle pareti in direzione Y e l'area di piano";

                                #endregion

                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                    colsw, "c", bordi, tabName, "", row);

                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                    NrTabCols.ToString() + "|1");
                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                // Data rows are centred, while the label column and the
                                // description column are left-aligned.
                                for (i = 1; i < NrTabRows; i++)
                                {
                                    xPar = tabella.ChildNodes[i];
                                    ((XmlElement)xPar).SetAttribute("align", "c");
                                    xPar = tabella.ChildNodes[i].ChildNodes[0];
                                    ((XmlElement)xPar).SetAttribute("align", "l");
                                    xPar = tabella.ChildNodes[i].ChildNodes[NrTabCols - 1];
                                    ((XmlElement)xPar).SetAttribute("align", "l");
                                }
                                // Rows 2 to 5 get a bold label cell. Row 1, which holds the floor
                                // numbers, is bold in every cell.
                                for (i = 2; i < NrTabRows; i++)
                                    ((XmlElement)tabella.ChildNodes[i].ChildNodes[0]).SetAttribute("style", "bold");

                                for (i = 0; i < NrTabCols; i++)
                                    ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");
                                #endregion
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Errore in fase di stampa dei piani:\n\n" + exc.Message);
                            }

                            #region dati dei piani
                            // breakPage restarts at 1 and numbers the per-floor headings below as
                            // a third level.
                            breakPage = 1;
                            stringa = "";
                            if (stampa_num_sottosezioni)
                            {
                                // The counter is used without being bumped. After PIANI E QUOTE
                                // left it at 2, this reads "3.2 - DATI DEI PIANI", and the floors
                                // follow as 3.2.1, 3.2.2 and so on.
                                stringa = c_sezione.ToString() + "." + c_sottosezione + " - ";
                            }
                            txt = "" + stringa + "DATI DEI PIANI";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H2", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                            if (stampaVociAnalisi)
                            {
                                #region tabella legenda dati piani
                                // Legend table with a 60-wide symbol column and a 400-wide text
                                // column. It has two rows: the title and one entry.
                                tabName = "tabelle_dati_piani_legenda";
                                tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                if (tabella == null)
                                {
                                    tabella = xmlDoc.CreateElement("tabella");
                                    xmur.AppendChild(tabella);
                                }
                                ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                ((XmlElement)tabella).SetAttribute("border", bordi);
                                NrTabCols = 2;
                                colsw = "";
                                for (i = 0; i < NrTabCols - 1; i++)
                                    colsw = colsw + "60|";
                                colsw = colsw + "400";
                                ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                NrTabRows = 2;
                                row = new string[NrTabRows, NrTabCols];

                                row[0, 0] = "dati input pareti - legenda";
                                index = 1;
                                index_col = 0;
                                row[index++, index_col] = "proiettato/a";

                                index = 1;
                                index_col++;
                                // The text explains how projected values are derived: the absolute
                                // value times |cos(alfa)|. For example, with alfa 60° one wall
                                // counts as 0.5 walls.
                                row[index++, index_col] = "indica il numero di pareti o area delle pareti (maschi murari) proiettati nella direzione del sisma:\n = valore assoluto * |cos(alfa)| ; con alfa = angolo tra direzione del sisma e sviluppo longitudinale parete";

                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols, tabName,
                                    colsw, "l", bordi, "dati piani - legenda", "", row);

                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                    NrTabCols.ToString() + "|1");
                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                #endregion
                            }

                            xPar = stampa_xml_addText("", ref xmur, "1", "", 0, "", "l");
                            foreach (clPiano p in piani)
                            {
                                // Floor number 0 gets no heading or table here, matching the plan
                                // loop above, which drew no picture for it.
                                if (p.numero == 0) continue;

                                stringa = "";
                                if (stampa_num_sottosezioni)
                                {
                                    // Third-level prefix with post-increment: the first floor
                                    // prints "3.2.1 - PIANO 1" and breakPage becomes 2.
                                    stringa = c_sezione.ToString() + "." + c_sottosezione + "." + breakPage++ + " - ";
                                }
                                txt = "" + stringa + "PIANO " + p.numero.ToString();
                                xPar = stampa_xml_addText(txt, ref xmur, "", "H3", 0, "u", "l");
                                ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                                bmpFIle = Path.Combine(dirImg, "pianta_" + p.numero.ToString() + ".jpg");
                                // The plan picture is used only if the loop above wrote it and the
                                // img_piante token is present.
                                if (File.Exists(bmpFIle) && voci.Contains("img_piante"))
                                {
                                    xPar = xmlDoc.CreateElement("img");
                                    xmur.AppendChild(xPar);
                                    ((XmlElement)xPar).SetAttribute("img", bmpFIle);
                                    ((XmlElement)xPar).SetAttribute("align", "c");

                                    // The caption shows the floor level h_fond converted from
                                    // centimetres to metres with two decimals, so 320 prints as
                                    // 3.2 m.
                                    txt = "pianta piano " + p.numero.ToString() + " - quota : " +
                                        Math.Round(p.h_fond / 100d, 2) + " m \n";
                                    xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "", "c");
                                    xmur.AppendChild(xPar);
                                }

                                try
                                {
                                    #region tabella dati pareti del piano
                                    // Entry 0 of p.Verifiche is left out because the loop starts
                                    // at 1. The rows are title, totals, header and one per
                                    // remaining check, giving 3 + count - 1. With an empty list
                                    // NrTabRows is 2, so writing header row 2 throws; the catch
                                    // below reports it and the loop moves to the next floor.
                                    int numVerifiche = p.Verifiche.Count;
                                    tabName = "tabella_piano_" + p.numero.ToString();
                                    tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                    if (tabella == null)
                                    {
                                        tabella = xmlDoc.CreateElement("tabella");
                                        xmur.AppendChild(tabella);
                                    }
                                    ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                    ((XmlElement)tabella).SetAttribute("border", bordi);
                                    ((XmlElement)tabella).SetAttribute("nome", tabName);
                                    NrTabRows = 3 + numVerifiche - 1;
                                    // Six equal columns, 80 wide each.
                                    NrTabCols = 6;
                                    colsw = "";
                                    for (i = 0; i < NrTabCols; i++)
                                        colsw = colsw + "80|";
                                    ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                    row = new string[NrTabRows, NrTabCols];

                                    row[0, 0] = "DATI PARETI PIANO " + p.numero.ToString();
                                    index = 1;
                                    // The totals row writes two texts, in columns 0 and 3. Each is
                                    // merged across three columns further down.
                                    row[index, 0] = "num. pareti totali = " + p.num_pareti_tot.ToString();
                                    row[index, 3] = "num. maschi totali = " + p.num_maschi_tot.ToString();

                                    index = 2;
                                    index_col = 0;
                                    row[index, index_col++] = "Angolo di ingresso del sisma";
                                    row[index, index_col++] = "Numero di pareti partecipanti";
                                    row[index, index_col++] = "Numero di pareti partecip. proiettato";
                                    row[index, index_col++] = "Area totale delle pareti partecipanti [m2]";
                                    row[index, index_col++] = "Area totale delle pareti partec. proiettata [m2]";
                                    row[index, index_col++] = "Rigidezza K [kN/mm]";

                                    for (j = 1; j < numVerifiche; j++)
                                    {
                                        index = index + 1;
                                        index_col = 0;
                                        clVerifica_Aggregati ver = p.Verifiche[j];
                                        // ver.direzione indexes sisma_angoli, the list of seismic
                                        // input angles, printed in degrees with one decimal.
                                        row[index, index_col++] = Math.Round(ProgettoAggregati.ParametriCalcolo.sisma_angoli[ver.direzione], 1) + "°";
                                        row[index, index_col++] = ver.num_pareti_partecipanti.ToString();
                                        row[index, index_col++] = Math.Round(ver.num_pareti_partec_pesato, 2).ToString();
                                        // Areas are divided by 10000 to go from cm² to m², so
                                        // 250000 prints as 25. Kmax is divided by 1000 to match
                                        // the kN/mm header.
                                        row[index, index_col++] = Math.Round(ver.Area_pareti_partec / 10000d, 2).ToString();
                                        row[index, index_col++] = Math.Round(ver.Area_pareti_partec_pesata / 10000d, 2).ToString();
                                        row[index, index_col++] = Math.Round(ver.Kmax / 1000d, 2).ToString();
                                    }

                                    stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                        colsw, "c", bordi, tabName, "", row);

                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                        NrTabCols.ToString() + "|1");
                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                    // Every row below the title is centred.
                                    for (i = 1; i < NrTabRows; i++)
                                    {
                                        xPar = tabella.ChildNodes[i];
                                        ((XmlElement)xPar).SetAttribute("align", "c");
                                    }

                                    // The two cells of the totals row each span three columns and
                                    // are bold.
                                    xPar = tabella.ChildNodes[1].ChildNodes[3];
                                    ((XmlElement)xPar).SetAttribute("merge", "3|1");
                                    ((XmlElement)xPar).SetAttribute("style", "bold");

                                    xPar = tabella.ChildNodes[1].ChildNodes[0];
                                    ((XmlElement)xPar).SetAttribute("merge", "3|1");
                                    ((XmlElement)xPar).SetAttribute("style", "bold");

                                    for (i = 2; i < NrTabRows; i++)
                                        ((XmlElement)tabella.ChildNodes[i].ChildNodes[0]).SetAttribute("style", "bold");

                                    for (i = 0; i < NrTabCols; i++)
                                        ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");
                                    #endregion
                                }
                                catch (Exception exc)
                                {
                                    MessageBox.Show("Errore in fase di stampa dei dati piano " + p.numero.ToString() + ":\n\n" + exc.Message);
                                }
                                // Separator paragraph after each floor's picture and table.
                                xPar = stampa_xml_addText("", ref xmur, "1", "", 0, "", "l");
                            }
                            #endregion

                            #region fili fissi
                            // The counter is bumped here and post-incremented again in the prefix.
                            // From 2 it becomes 3, the heading reads "3.3 - FILI FISSI", and the
                            // counter ends at 4.
                            c_sottosezione++;
                            stringa = "";
                            if (stampa_num_sottosezioni)
                            {
                                stringa = c_sezione.ToString() + "." + c_sottosezione++ + " - ";
                            }
                            txt = "" + stringa + "FILI FISSI";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                            try
                            {
                                #region tabella dati fili fissi
                                tabName = "tabella_fili_fissi";
                                tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                if (tabella == null)
                                {
                                    tabella = xmlDoc.CreateElement("tabella");
                                    xmur.AppendChild(tabella);
                                }
                                ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                ((XmlElement)tabella).SetAttribute("border", bordi);
                                ((XmlElement)tabella).SetAttribute("nome", tabName);
                                // Points are printed three per row: three groups of num, X and Y,
                                // separated by one spacer column, so 3*4-1 = 11 columns.
                                NrTabCols = 3 * 4 - 1;
                                // k now holds the number of groups per row. colsw repeats
                                // "30|40|40|20|" once per group.
                                k = 3;
                                colsw = "";
                                for (i = 0; i < k; i++)
                                    colsw = colsw + "30|40|40|20|";
                                ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                // Rows are the title, two header rows, w full data rows and one
                                // more for a partial last row. With 7 points, 7/3 gives w = 2 and
                                // 6 rows; data fills rows 3, 4 and 5, and the last row holds only
                                // point 7.
                                int numFili = fili.Count;
                                val = numFili / k;
                                w = (int)Math.Ceiling(val);
                                NrTabRows = 3 + w + 1;
                                if ((w - numFili / k < 0)) NrTabRows++;
                                row = new string[NrTabRows, NrTabCols];

                                index = 0;

                                index_col = 0;

                                #region riempimento tabella

                                row[0, 0] = "FILI FISSI";
                                index = 1;
                                index_col = 0;
                                // Header groups start at columns 0, 4 and 8. The extra increment
                                // before each later group skips the spacer column.
                                for (int n = 0; n < k; n++)
                                {
                                    if (n > 0) index_col++;
                                    row[index, index_col++] = "num.";
                                    row[index, index_col++] = "X";
                                    row[index, index_col++] = "Y";
                                }

                                index++;
                                index_col = 0;
                                for (int n = 0; n < k; n++)
                                {
                                    if (n > 0) index_col++;
                                    row[index, index_col++] = "";
                                    row[index, index_col++] = "[m]";
                                    row[index, index_col++] = "[m]";
                                }

                                index++;
                                index_col = 0;
                                z = 0;
                                // z counts the points in the current row. After the third point,
                                // index moves to the next row and index_col returns to 0. The
                                // extra index_col++ skips the spacer column.
                                foreach (clFilo f in fili)
                                {
                                    z++;
                                    row[index, index_col++] = f.numero.ToString();
                                    // Coordinates in centimetres are printed in metres with two
                                    // decimals, so 1234 prints as 12.34.
                                    row[index, index_col++] = Math.Round(f.x / 100d, 2).ToString();
                                    row[index, index_col++] = Math.Round(f.y / 100d, 2).ToString();
                                    index_col++;
                                    if (z == 3)
                                    {
                                        z = 0;
                                        index++;
                                        index_col = 0;
                                    }
                                }

                                #endregion

                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                    colsw, "c", bordi, tabName, "", row);

                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                    NrTabCols.ToString() + "|1");
                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                for (i = 1; i < NrTabRows; i++)
                                {
                                    xPar = tabella.ChildNodes[i];
                                    ((XmlElement)xPar).SetAttribute("align", "c");
                                }
                                // k - 1 spacer cells in header row 1, at columns 3 and 7, get a
                                // merge attribute built from NrTabCols - 2.
                                for (i = 0; i < k - 1; i++)
                                {
                                    xPar = tabella.ChildNodes[1].ChildNodes[3 + i * 4];
                                    ((XmlElement)xPar).SetAttribute("merge", "1|" + (NrTabCols - 2));
                                }

                                for (i = 2; i < NrTabRows; i++)
                                    ((XmlElement)tabella.ChildNodes[i].ChildNodes[0]).SetAttribute("style", "bold");

                                for (i = 0; i < NrTabCols; i++)
                                    ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");
                                #endregion
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Errore in fase di stampa dei fili fissi:\n\n" + exc.Message);
                            }
                            #endregion
                        }
                        #endregion

                        #region DATI MURATURA E MATERIALI
                        // Materials archive. The i_amc token alone is not enough, because this
                        // block is nested inside the input-section condition above and that
                        // condition does not list it.
                        if ((voci == "test") || (voci == "all") || (voci.Contains("i_amc")))
                        {
                            #region titolo capitolo DATI DI INPUT MATERIALI

                            stringa = "";
                            // breakPage restarts at 1 for this subsection's third-level headings.
                            breakPage = 1;
                            if (stampa_num_sottosezioni)
                            {
                                // The counter is not bumped. After FILI FISSI left it at 4 this
                                // reads "3.4 - ARCHIVI MATERIALI E CARICHI"; if the floor block
                                // did not run, the counter is still 1.
                                stringa = c_sezione.ToString() + "." + c_sottosezione + " - ";
                            }
                            txt = "" + stringa + "ARCHIVI MATERIALI E CARICHI";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                            xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");
                            #endregion

                            #region ARCHIVIO MATERIALI MURATURA

                            stringa = "";
                            if (stampa_num_sottosezioni)
                            {
                                // Third-level prefix, for example "3.4.1 - ", after which
                                // breakPage is 2.
                                stringa = c_sezione.ToString() + "." +
                                    c_sottosezione + "." + breakPage++ + " - ";
                            }
                            txt = "" + stringa + "ARCHIVI MATERIALI MURATURA";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H2", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                            xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");

                            #region tabella archivio muratura
                            try
                            {
                                tabName = "tabella_archivio_murature";
                                tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                if (tabella == null)
                                {
                                    tabella = xmlDoc.CreateElement("tabella");
                                    xmur.AppendChild(tabella);
                                }
                                ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                ((XmlElement)tabella).SetAttribute("border", bordi);
                                ((XmlElement)tabella).SetAttribute("nome", tabName);
                                // Nine columns: number, seven numeric properties and a
                                // description. colsw is 30, then seven entries of 50, then 140.
                                NrTabCols = 4 +5;
                                colsw = "30|";
                                for (i = 0; i < NrTabCols - 2; i++)
                                    colsw = colsw + "50|";
                                colsw = colsw + "140|";
                                ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                // One row per archive entry, plus the title, names and units rows.
                                NrTabRows = ProgettoAggregati.Archivio_Materiale_Muratura.Count + 3;
                                row = new string[NrTabRows, NrTabCols];

                                index = 0;
                                index_col = 0;

                                #region riempimento tabella

                                row[0, 0] = "Archivio materiali muratura";
                                index = index + 1;
                                index_col = 0;
                                row[index, index_col++] = "num.";
                                row[index, index_col++] = "gm";
                                row[index, index_col++] = "E";
                                row[index, index_col++] = "G";
                                row[index, index_col++] = "fcd";
                                row[index, index_col++] = "fvd0";
                                row[index, index_col++] = "du,pf";
                                row[index, index_col++] = "du,v";
                                row[index, index_col++] = "descrizione";
                               
                                index = index + 1;
                                index_col = 0;
                                row[index, index_col++] = "mat.";
                                row[index, index_col++] = "[kN/m3]";
                                row[index, index_col++] = "[N/mm2]";
                                row[index, index_col++] = "[N/mm2]";
                                row[index, index_col++] = "[N/mm2]";
                                row[index, index_col++] = "[N/mm2]";
                                row[index, index_col++] = "[%h]";
                                row[index, index_col++] = "[%h]";
                                row[index, index_col++] = "";
                               

                                // Rows follow the order of Archivio_Materiale_Muratura, and values
                                // are printed without rounding.
                                foreach (clMateriale m in ProgettoAggregati.Archivio_Materiale_Muratura)
                                {
                                    index = index + 1;
                                    index_col = 0;
                                    row[index, index_col++] = m.numero.ToString();
                                    row[index, index_col++] = m.gamma.ToString();
                                    row[index, index_col++] = m.E.ToString();
                                    row[index, index_col++] = m.G.ToString();
                                    row[index, index_col++] = m.fd.ToString();
                                    row[index, index_col++] = m.fvk0.ToString();
                                    // Drift capacities are stored as fractions and printed as
                                    // percentages of height, so 0.004 prints as 0.4.
                                    row[index, index_col++] = (100d * m.duf).ToString();
                                    row[index, index_col++] = (100d * m.duT).ToString();
                                    row[index, index_col++] = m.descrizione;
                                }
                                #endregion

                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                    colsw, "c", bordi, tabName, "", row);

                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                    NrTabCols.ToString() + "|1");
                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                // Rows below the title are centred, except the description column,
                                // which is left-aligned.
                                for (i = 1; i < NrTabRows; i++)
                                {
                                    xPar = tabella.ChildNodes[i];
                                    ((XmlElement)xPar).SetAttribute("align", "c"); 
                                    xPar = tabella.ChildNodes[i].ChildNodes[NrTabCols - 1];
                                    ((XmlElement)xPar).SetAttribute("align", "l");
                                }
                                for (i = 2; i < NrTabRows; i++)
                                    ((XmlElement)tabella.ChildNodes[i].ChildNodes[0]).SetAttribute("style", "bold");

                                for (i = 0; i < NrTabCols; i++)
                                    ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");

                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Errore in fase di stampa dell'archivio murature:\n\n" + exc.Message);
                            }
                            #endregion
                            #endregion
                        }
                        #endregion

                        #region DATI DI INPUT PARETI 

                        // Wall input data, printed for all, for test, or for the i_gp token. The
                        // outer input condition also lists i_gp, so the token works alone.
                        if ((voci == "test") || (voci == "all") || (voci.Contains("i_gp")))
                        {
                            #region dati input pareti
                            xPar = stampa_xml_addText("", ref xmur, "1", "", 0, "", "l");

                            // The counter is bumped before use. If the materials block left it at
                            // 4, this reads "3.5 - DATI INPUT PARETI".
                            c_sottosezione++;
                            stringa = "";
                            if (stampa_num_sottosezioni)
                            {
                                stringa = c_sezione.ToString() + "." + c_sottosezione + " - ";
                            }
                            txt = "" + stringa + "DATI INPUT PARETI";
                            xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                            ((XmlElement)xPar).SetAttribute("insertafter", insAfter);


                            try
                            {

                                #region tabella - legenda quadro input parete
                                // The wall-data legend is printed only with the ps_lt token. Its
                                // 15 entries plus the title make NrTabRows 16.
                                if (stampaVociAnalisi)
                                {
                                    tabName = "tabella_dati_input_pareti";
                                    tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                    if (tabella == null)
                                    {
                                        tabella = xmlDoc.CreateElement("tabella");
                                        xmur.AppendChild(tabella);
                                    }
                                    ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                    ((XmlElement)tabella).SetAttribute("border", bordi);
                                    NrTabCols = 2;
                                    colsw = "";
                                    for (i = 0; i < NrTabCols - 1; i++)
                                        colsw = colsw + "60|";
                                    colsw = colsw + "400";
                                    ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                    NrTabRows = 16;
                                    row = new string[NrTabRows, NrTabCols];

                                    index = 0;

                                    index_col = 0;

                                    #region riempimento tabella

                                    row[0, 0] = "dati input pareti - legenda";
                                    index = 1;

                                    index_col = 0;
                                    row[index++, index_col] = "num";
                                    row[index++, index_col] = "tipo";
                                    row[index++, index_col] = "mat";
                                    row[index++, index_col] = "piano";
                                    row[index++, index_col] = "filo in";
                                    row[index++, index_col] = "filo fin";
                                    row[index++, index_col] = "L";

                                    row[index++, index_col] = "dxi";
                                    row[index++, index_col] = "dyi";
                                    row[index++, index_col] = "dxf";
                                    row[index++, index_col] = "dyf";
                                    row[index++, index_col] = "dzi";
                                    row[index++, index_col] = "dzf";

                                    row[index++, index_col] = "dist.c";
                                    row[index++, index_col] = "hc";

                                    index = 1;
                                    index_col++;
                                    row[index++, index_col] = "numero della parete";
                                    row[index++, index_col] = "numero archivio parete tipo: 0 = custom";
                                    row[index++, index_col] = "numero materiale muratura in archivio";
                                    row[index++, index_col] = "piano";
                                    row[index++, index_col] = "filo iniziale";
                                    row[index++, index_col] = "filo finale";
                                    row[index++, index_col] = "lunghezza in pianta";

                                    row[index++, index_col] = "scostamento trasversale dal filo iniziale (>0 verso destra)";
                                    row[index++, index_col] = "scostamento longitudinale dal filo iniziale (>0 verso filo fin.)";
                                    row[index++, index_col] = "scostamento trasversale dal filo finale (>0 verso destra)";
                                    row[index++, index_col] = "scostamento longitudinale dal filo finale (<0 verso filo in.)";
                                    row[index++, index_col] = "delta quota iniziale rispetto alla quota del piano";
                                    row[index++, index_col] = "delta quota finale rispetto alla quota del piano";

                                    row[index++, index_col] = "per le pareti dell'ultimo piano indica la presenza di eventuale falda/e inclinate all'estradosso come distanza del punto di colmo della copertura dal punto (filo) iniziale della parete misurato sul piano orizzontale";
                                    row[index++, index_col] = "come per dist.c indica l'altezza dell'eventuale punto di colmo di falda/e di copertura (misurato rispetto all'altezza della parete nel punto iniziale)";
                                    #endregion

                                    stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols, tabName,
                                        colsw, "l", bordi, "dati input pareti - legenda", "", row);

                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                        NrTabCols.ToString() + "|1");
                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                }
                                #endregion

                                #region tabelle parete suddivise per piano

                                // One input table per floor with non-zero height; floors with h 0
                                // get none.
                                foreach (clPiano p in piani)
                                {
                                    if (p.h != 0)
                                    {
                                        #region tabella parete piano
                                        tabName = "tabella_input_pareti_piano_" + p.numero.ToString();
                                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                        if (tabella == null)
                                        {
                                            // The caption is set only when the table is new, which
                                            // after the reset at the start is always the case. It
                                            // is passed to the table builder below.
                                            txt = "DATI INPUT PARETI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                            tabella = xmlDoc.CreateElement("tabella");
                                            xmur.AppendChild(tabella);
                                        }
                                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                        ((XmlElement)tabella).SetAttribute("border", bordi);
                                        // Fourteen columns, 35 wide each: number, type, material,
                                        // two fili, length, six offsets and two ridge values.
                                        NrTabCols = 14;
                                        colsw = "35";
                                        for (i = 1; i < NrTabCols; i++)
                                            colsw = colsw + "|35";

                                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                        // w counts the walls on this floor. The rows are title,
                                        // group row, names row, units row and one per wall.
                                        w = 0;
                                        foreach (clParete p2 in pareti)
                                            if (p2.piano == p.numero) w++;
                                        NrTabRows = 4 + w;
                                        row = new string[NrTabRows, NrTabCols];

                                        index = 0;
                                        row[0, 0] = "DATI INPUT PARETI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                        index_col = 0;
                                        index++;
                                        // Group labels sit above the first column of each group:
                                        // fili at 3, scostamenti at 6 and colmo at 12. They are
                                        // merged over 2, 6 and 2 columns once the table is built.
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "fili";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "scostamenti";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "colmo";
                                        row[index, index_col++] = "";

                                        str = "";

                                        index_col = 0;
                                        index++;
                                        row[index, index_col++] = "num";
                                        row[index, index_col++] = "tipo";
                                        row[index, index_col++] = "mat";
                                        row[index, index_col++] = "in";
                                        row[index, index_col++] = "fin";
                                        row[index, index_col++] = "L";

                                        row[index, index_col++] = "dxi";
                                        row[index, index_col++] = "dyi";
                                        row[index, index_col++] = "dxf";
                                        row[index, index_col++] = "dyf";
                                        row[index, index_col++] = "dzi";
                                        row[index, index_col++] = "dzf";

                                        row[index, index_col++] = "dist.c";
                                        row[index, index_col++] = "hc";
                                        str = "";
                                        index_col = 0;
                                        index++;
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "[m]";

                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";

                                        row[index, index_col++] = "[cm]";
                                        row[index, index_col++] = "[cm]";

                                        // This floor's walls are copied to a separate list and
                                        // passed to riordina_pareti_num. The rows follow the order
                                        // that call leaves, not the order in pareti.
                                        List<clParete> xpareti = new List<clParete>();
                                        foreach (clParete pi in pareti)
                                            if (pi.piano == p.numero) xpareti.Add(pi);

                                        riordina_pareti_num(xpareti);

                                        foreach (clParete par in xpareti)
                                        {
                                            if (par.piano != p.numero) continue;

                                            str = "";

                                            index_col = 0;
                                            index++;
                                            row[index, index_col++] = par.numero.ToString();

                                            // The type is cut to at most four characters, and
                                            // Math.Min keeps Substring in range for shorter types.
                                            // "custom" prints as "cust" and "ab" as "ab".
                                            row[index, index_col++] = par.tipo.Substring(0, Math.Min(par.tipo.Length, 4));
                                            row[index, index_col++] = par.materiale.numero.ToString();

                                            if (par != null)
                                            {
                                                row[index, index_col++] = par.filoIn.ToString();
                                                row[index, index_col++] = par.filoFin.ToString();
                                            }
                                            else
                                            {
                                                index_col++;
                                                index_col++;
                                            }
                                            // Length in plan, converted from centimetres to metres
                                            // with two decimals.
                                            row[index, index_col++] = Math.Round(par.b / 100d, 2).ToString();

                                            // x is the rounding precision: one decimal for the
                                            // offsets in cm. scostamenti_fili gives dxi, dyi, dxf
                                            // and dyf in that order, and scostamenti_z_sup gives
                                            // dzi and dzf.
                                            x = 1;
                                            row[index, index_col++] = Math.Round(par.scostamenti_fili[0], x).ToString();
                                            row[index, index_col++] = Math.Round(par.scostamenti_fili[1], x).ToString();
                                            row[index, index_col++] = Math.Round(par.scostamenti_fili[2], x).ToString();
                                            row[index, index_col++] = Math.Round(par.scostamenti_fili[3], x).ToString();
                                            row[index, index_col++] = Math.Round(par.scostamenti_z_sup[0], x).ToString();
                                            row[index, index_col++] = Math.Round(par.scostamenti_z_sup[1], x).ToString();

                                            // Ridge distance and height measured from the wall
                                            // start, as described in the legend for top-floor
                                            // walls.
                                            row[index, index_col++] = Math.Round(par.colmo_dx, x).ToString();
                                            row[index, index_col++] = Math.Round(par.colmo_h, x).ToString();

                                        }
                                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                            colsw, "c", bordi, txt, "", row);

                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                            NrTabCols.ToString() + "|1");
                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                        // Header row 1 is bold in every cell. The colmo,
                                        // scostamenti and fili group cells are then merged and
                                        // bolded.
                                        for (i = 0; i < NrTabCols; i++)
                                        {
                                            xPar = tabella.ChildNodes[1].ChildNodes[i];
                                            ((XmlElement)xPar).SetAttribute("style", "bold");
                                        }
                                        xPar = tabella.ChildNodes[1].ChildNodes[12];
                                        ((XmlElement)xPar).SetAttribute("merge", "2|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        xPar = tabella.ChildNodes[1].ChildNodes[6];
                                        ((XmlElement)xPar).SetAttribute("merge", "6|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        xPar = tabella.ChildNodes[1].ChildNodes[3];
                                        ((XmlElement)xPar).SetAttribute("merge", "2|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");
                                        #endregion
                                    }
                                }
                                #endregion
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Errore in fase di stampa DEI DATI INPUT PARETI:\n\n" + exc.Message);
                            }
                            try
                            {
                                #region tabella - legenda quadro carichi pareti
                                // Load legend, also printed only with ps_lt: 13 entries plus the
                                // title make 14 rows.
                                if (stampaVociAnalisi)
                                {
                                    tabName = "tabella_dati_pareti_carichi";
                                    tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                    if (tabella == null)
                                    {
                                        tabella = xmlDoc.CreateElement("tabella");
                                        xmur.AppendChild(tabella);
                                    }
                                    ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                    ((XmlElement)tabella).SetAttribute("border", bordi);
                                    NrTabCols = 2;
                                    colsw = "";
                                    for (i = 0; i < NrTabCols - 1; i++)
                                        colsw = colsw + "60|";
                                    colsw = colsw + "400";
                                    ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                    NrTabRows = 14;
                                    row = new string[NrTabRows, NrTabCols];

                                    index = 0;

                                    index_col = 0;

                                    #region riempimento tabella

                                    row[0, 0] = "dati carichi pareti - legenda";
                                    index = 1;

                                    index_col = 0;
                                    row[index++, index_col] = "num";
                                    row[index++, index_col] = "fili";
                                    row[index++, index_col] = "L";
                                    row[index++, index_col] = "peso";
                                    row[index++, index_col] = "solai";
                                    row[index++, index_col] = "volte";
                                    row[index++, index_col] = "altri";
                                    row[index++, index_col] = "pp";
                                    row[index++, index_col] = "perm";
                                    row[index++, index_col] = "var";
                                    row[index++, index_col] = "tot";
                                    row[index++, index_col] = "TOT";
                                    row[index++, index_col] = "Srvi";

                                    index = 1;
                                    index_col++;
                                    row[index++, index_col] = "numero della parete";
                                    row[index++, index_col] = "fili iniziale e finale di input della parete";
                                    row[index++, index_col] = "lunghezza in pianta";
                                    row[index++, index_col] = "carichi propri della parete (peso muratura, intonaco etc.)";

                                    row[index++, index_col] = "carico di solai complessivo direttamente applicato sulla parete";
                                    row[index++, index_col] = "carico volte complessivo direttamente applicato sulla parete";
                                    row[index++, index_col] = "altri carichi complessivi direttamente applicati sulla parete";
                                    row[index++, index_col] = "risultante peso proprio del carico";
                                    row[index++, index_col] = "risultante permanente del carico";
                                    row[index++, index_col] = "risultante variabile del carico (inclusa neve)";
                                    row[index++, index_col] = "risultante carico";
                                    row[index++, index_col] = "risultante dei carichi gravitazionali dei carichi direttamente applicati sulla parete per combinazioni sismiche";
                                    row[index++, index_col] = "totale scarichi delle pareti superiori";
                                    #endregion

                                    stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols, tabName,
                                        colsw, "l", bordi, "dati input pareti - legenda", "", row);

                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                        NrTabCols.ToString() + "|1");
                                    ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                }
                                #endregion
                                #region tabelle carichi pareti suddivise per piano
                                // One load table per floor with non-zero height, laid out like the
                                // input tables above.
                                foreach (clPiano p in piani)
                                {
                                    if (p.h != 0)
                                    {
                                        #region tabella parete piano
                                        tabName = "tabella_carichi_pareti_piano_" + p.numero.ToString();
                                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                        if (tabella == null)
                                        {
                                            txt = "DATI CARICHI PARETI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                            tabella = xmlDoc.CreateElement("tabella");
                                            xmur.AppendChild(tabella);
                                        }
                                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                        ((XmlElement)tabella).SetAttribute("border", bordi);
                                        // Thirteen columns: the number column is 25 wide and the
                                        // other twelve 30.
                                        NrTabCols = 13;
                                        colsw = "25";
                                        for (i = 1; i < NrTabCols; i++)
                                            colsw = colsw + "|30";

                                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                        w = 0;
                                        foreach (clParete p2 in pareti)
                                            if (p2.piano == p.numero) w++;
                                        NrTabRows = 4 + w;
                                        row = new string[NrTabRows, NrTabCols];

                                        index = 0;
                                        row[0, 0] = "DATI CARICHI PARETI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                        index_col = 0;
                                        index++;
                                        // Group row: fili over in and fin (merged 2), peso over pp
                                        // and per (merged 2), solai over pp, per and var (merged
                                        // 3). volte and altri head single columns.
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "fili";
                                        row[index, index_col++] = "";

                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "peso";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "solai";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";

                                        row[index, index_col++] = "volte";
                                        row[index, index_col++] = "altri";

                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        str = "";

                                        index_col = 0;
                                        index++;
                                        row[index, index_col++] = "num";
                                        row[index, index_col++] = "in";
                                        row[index, index_col++] = "fin";
                                        row[index, index_col++] = "L";

                                        row[index, index_col++] = "pp";
                                        row[index, index_col++] = "per";
                                        row[index, index_col++] = "pp";
                                        row[index, index_col++] = "per";
                                        row[index, index_col++] = "var";
                                        row[index, index_col++] = "tot";
                                        row[index, index_col++] = "tot";
                                        row[index, index_col++] = "TOT";
                                        row[index, index_col++] = "Srvi";
                                        str = "";
                                        index_col = 0;
                                        index++;
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "[m]";

                                        // Every load column shares the [t] unit, and the values
                                        // below are divided by 10 to match it.
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";
                                        row[index, index_col++] = "[t]";

                                        // Unlike the input table, walls are taken straight from
                                        // pareti in their stored order and filtered by floor.
                                        foreach (clParete par in pareti)
                                        {
                                            if (par.piano != p.numero) continue;

                                            str = "";

                                            index_col = 0;
                                            index++;
                                            row[index, index_col++] = par.numero.ToString();

                                            if (par != null)
                                            {
                                                row[index, index_col++] = par.filoIn.ToString();
                                                row[index, index_col++] = par.filoFin.ToString();
                                            }
                                            else
                                            {
                                                index_col++;
                                                index_col++;
                                            }
                                            row[index, index_col++] = Math.Round(par.b / 100d, 2).ToString();

                                            x = 1;
                                            // Own weight divided by 10 with one decimal, so 235
                                            // prints as 23.5.
                                            row[index, index_col++] = Math.Round(par.Peso / 10d, x).ToString();

                                            // The wall's intonaco load is looked up among its
                                            // loads. If there is none, the column is skipped and
                                            // its cell left empty, so the following values stay in
                                            // their columns.
                                            clCarico c = clFunctionsGen.find_carico("intonaco", 0, ref par.carichi);
                                            if (c == null)
                                                index_col++;
                                            else
                                                row[index, index_col++] = Math.Round(c.Tot_permanenente / 10d,x).ToString ();

                                            // The slab load in its three parts, own weight,
                                            // permanent and variable, each divided by 10.
                                            row[index, index_col++] = Math.Round(par.carico_solaio_pp / 10d, x).ToString();
                                            row[index, index_col++] = Math.Round(par.carico_solaio_perm / 10d, x).ToString();
                                            row[index, index_col++] = Math.Round(par.carico_solaio_var / 10d, x).ToString();

                                            row[index, index_col++] = Math.Round(par.volta_Fv / 10d, x).ToString();

                                            // The altri column is what remains of Rvi after the
                                            // vault and slab parts, floored at zero. Rvi 500 with
                                            // vault 100 and slab parts 100, 150 and 50 leaves 100,
                                            // printed as 10. A negative remainder prints 0.
                                            val = Math.Max(0, par.Rvi - par.volta_Fv - par.carico_solaio_perm
                                                - par.carico_solaio_pp - par.carico_solaio_var);
                                            row[index, index_col++] = Math.Round(val / 10d, x).ToString();

                                            // TOT is Rvi itself, and Srvi is SRvi minus Rvi, the
                                            // part added by the walls above. SRvi 1200 with Rvi
                                            // 500 prints 70.
                                            row[index, index_col++] = Math.Round(par.Rvi / 10d, x).ToString();
                                            row[index, index_col++] = Math.Round((par.SRvi - par.Rvi) / 10d, x).ToString();

                                        }
                                        // The caption is the per-floor text set when the table was
                                        // created.
                                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                            colsw, "c", bordi, txt, "", row);

                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                            NrTabCols.ToString() + "|1");
                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                        for (i = 0; i < NrTabCols; i++)
                                        {
                                            xPar = tabella.ChildNodes[1].ChildNodes[i];
                                            ((XmlElement)xPar).SetAttribute("style", "bold");
                                        }
                                        xPar = tabella.ChildNodes[1].ChildNodes[6];
                                        ((XmlElement)xPar).SetAttribute("merge", "3|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        xPar = tabella.ChildNodes[1].ChildNodes[4];
                                        ((XmlElement)xPar).SetAttribute("merge", "2|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        xPar = tabella.ChildNodes[1].ChildNodes[1];
                                        ((XmlElement)xPar).SetAttribute("merge", "2|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");
                                        #endregion
                                    }
                                }
                                #endregion
                            }
                            catch (Exception exc)
                            {
                                MessageBox.Show("Errore in fase di stampa DEI DATI INPUT PARETI:\n\n" + exc.Message);
                            }

                            #endregion

                            #region STAMPA DATI INPUT MASCHI
                            // Piers are printed only when the maschi list is not empty. Being
                            // nested in the walls block, they also need i_gp, all or test. The
                            // section starts on a new page because breakPIANI is true.
                            if (maschi.Count > 0)
                            {
                                if (breakPIANI)
                                    clFunctionsGen.Stampa_Xml_Add_breakPage(ref xmur);

                                // The counter is bumped before use, giving for example "3.6 - DATI
                                // MASCHI MURARI".
                                c_sottosezione++;
                                stringa = "";
                                if (stampa_num_sottosezioni)
                                {
                                    stringa = c_sezione.ToString() + "." + c_sottosezione + " - ";
                                }
                                txt = "" + stringa + "DATI MASCHI MURARI";
                                xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                                ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                                xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");

                                #region tabella - legenda quadro input aggregati - maschi
                                try
                                {
                                    if (stampaVociAnalisi)
                                    {
                                        #region tabella legenda maschi murari
                                        tabName = "tabella_dati_maschi_murari";
                                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                        if (tabella == null)
                                        {
                                            tabella = xmlDoc.CreateElement("tabella");
                                            xmur.AppendChild(tabella);
                                        }
                                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                        ((XmlElement)tabella).SetAttribute("border", bordi);
                                        NrTabCols = 2;
                                        colsw = "";
                                        for (i = 0; i < NrTabCols - 1; i++)
                                            colsw = colsw + "60|";
                                        colsw = colsw + "400";
                                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                        NrTabRows = 21;
                                        row = new string[NrTabRows, NrTabCols];

                                        index = 0;

                                        index_col = 0;

                                        #region riempimento tabella

                                        row[0, 0] = "dati maschi murari - legenda";
                                        index = 1;

                                        index_col = 0;
                                        row[index++, index_col] = "num";
                                        row[index++, index_col] = "par";
                                        row[index++, index_col] = "mat";

                                        row[index++, index_col] = "xp";
                                        row[index++, index_col] = "yp";
                                        row[index++, index_col] = "x";
                                        row[index++, index_col] = "y";
                                        row[index++, index_col] = "alfa";
                                        row[index++, index_col] = "L";
                                        row[index++, index_col] = "s";
                                        row[index++, index_col] = "h";
                                        row[index++, index_col] = "heff";
                                        row[index++, index_col] = "k";
                                        row[index++, index_col] = "alfa'";
                                        row[index++, index_col] = "Ff";
                                        row[index++, index_col] = "Fv";
                                        row[index++, index_col] = "dy";
                                        row[index++, index_col] = "du";
                                        row[index++, index_col] = "sig0";

                                        index = 1;
                                        index_col++;
                                        row[index++, index_col] = "numero del maschio murario nel modello 3D";
                                        row[index++, index_col] = "numero della parete alla quale appartiene il maschio murario";
                                        row[index++, index_col] = "numero materiale in archivio materiali";

                                        row[index++, index_col] = "distanza del punto iniziale del maschio misurato sulla progressiva della parete";
                                        row[index++, index_col] = "quota del maschio rispetto al piano della parete (piede)";
                                        row[index++, index_col] = "coordinata x assoluta del punto iniziale del maschio murario nel modello 3D";
                                        row[index++, index_col] = "coordinata y assoluta del punto iniziale del maschio murario nel modello 3D";
                                        row[index++, index_col] = "angolo in pianta del maschio murario misurato rispetto all'asse X (anti-orario)";
                                        row[index++, index_col] = "lunghezza del maschio murario";
                                        row[index++, index_col] = "spessore";
                                        row[index++, index_col] = "altezza lorda";
                                        row[index++, index_col] = "altezza efficace del maschio murario";
                                        row[index++, index_col] = "rigidezza nel piano del maschio";
                                        row[index++, index_col] = "coeff. di vincolo (mensola = 3.33; asta impedita di ruotare = 0.83)";
                                        row[index++, index_col] = "resistenza ultima per presso-flessione";
                                        row[index++, index_col] = "resistenza ultima per taglio";
                                        row[index++, index_col] = "spostamento al limite elastico";
                                        row[index++, index_col] = "spostamento (drift) ultimo del maschio murario";
                                        row[index++, index_col] = "tensione di compressione sulla muratura";

                                        #endregion

                                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols, tabName,
                                            colsw, "l", bordi, "dati maschi murari - legenda", "", row);

                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                            NrTabCols.ToString() + "|1");
                                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                        #endregion
                                    }


                                    // The per-floor pier list is rebuilt for every floor. It holds
                                    // the piers whose piano equals that floor's number.
                                    List<clMascioMurario> xMascHtml = new List<clMascioMurario>();

                                    #region tabelle maschi suddivise per piano
                                    foreach (clPiano p in piani)
                                    {
                                        if (p.h != 0)
                                        {
                                            xMascHtml = new List<clMascioMurario>();
                                            foreach (clMascioMurario pr in maschi)
                                                if (pr.piano == p.numero) xMascHtml.Add(pr);


                                            #region tabella maschi piano
                                            tabName = "tabella_dati_maschi_piano_" + p.numero.ToString();
                                            tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                            if (tabella == null)
                                            {
                                                txt = "DATI MASCHI MURARI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                                tabella = xmlDoc.CreateElement("tabella");
                                                xmur.AppendChild(tabella);
                                            }
                                            ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                            ((XmlElement)tabella).SetAttribute("border", bordi);
                                            // Nineteen columns: three at 25, fifteen at 28 and the
                                            // sig0 column at 35, which gives 19 colsw entries.
                                            NrTabCols = 19;
                                            colsw = "25|25|25";
                                            for (i = 3; i < NrTabCols - 1; i++)
                                                colsw = colsw + "|28";

                                            colsw = colsw + "|35";

                                            ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                            // Rows: title, group row, names row, units row and one
                                            // per pier on the floor.
                                            NrTabRows = 4 + xMascHtml.Count;
                                            row = new string[NrTabRows, NrTabCols];

                                            index = 0;
                                            row[0, 0] = "DATI MASCHI MURARI - PIANO " + p.numero.ToString() + " - h." + Math.Round(p.h / 100d, 2).ToString() + " m";
                                            index = index + 1;
                                            index_col = 0;
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            // Group labels: posizione at column 3 over xp to alfa
                                            // (5 columns), geometria at column 8 over L to heff
                                            // (4), and the capacity group at column 12 over k to
                                            // du (6).
                                            row[index, index_col++] = "posizione";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "geometria";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "rigidezze, capacità e resistenza";

                                            str = "";

                                            index = index + 1;
                                            index_col = 0;
                                            row[index, index_col++] = "num";
                                            row[index, index_col++] = "par";
                                            row[index, index_col++] = "mat";

                                            row[index, index_col++] = "xp";
                                            row[index, index_col++] = "yp";
                                            row[index, index_col++] = "x";
                                            row[index, index_col++] = "y";
                                            row[index, index_col++] = "alfa";
                                            row[index, index_col++] = "L";
                                            row[index, index_col++] = "s";
                                            row[index, index_col++] = "h";
                                            row[index, index_col++] = "heff";
                                            row[index, index_col++] = "k";
                                            row[index, index_col++] = "alfa'";
                                            row[index, index_col++] = "Ff";
                                            row[index, index_col++] = "Fv";
                                            row[index, index_col++] = "dy";
                                            row[index, index_col++] = "du";
                                            row[index, index_col++] = "sig0";

                                            str = "";
                                            index = index + 1;
                                            index_col = 0;
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "";

                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[m]";
                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[°]";

                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[cm]";
                                            row[index, index_col++] = "[cm]";

                                            row[index, index_col++] = "[kN/mm]";
                                            row[index, index_col++] = "";
                                            row[index, index_col++] = "[kN]";
                                            row[index, index_col++] = "[kN]";
                                            row[index, index_col++] = "[mm]";
                                            row[index, index_col++] = "[mm]";
                                            row[index, index_col++] = "[N/mm2]";

                                            foreach (clMascioMurario mm in xMascHtml)
                                            {
                                                // The pier's wall is fetched by number for its
                                                // material and vincolo_alfa. If no wall comes back,
                                                // dereferencing it throws, and the catch below ends
                                                // the pier tables for all remaining floors.
                                                clParete par = clFunctionsGen.find_parete(mm.parete_numero, ref pareti);

                                                str = "";
                                                index = index + 1;
                                                index_col = 0;
                                                row[index, index_col++] = mm.numero3D.ToString();

                                                row[index, index_col++] = mm.parete_numero.ToString();
                                                row[index, index_col++] = par.materiale.numero.ToString();

                                                x = 2;

                                                // Position along the wall is printed as stored, in
                                                // cm. Absolute coordinates Pin are divided by 100
                                                // into metres; both use two decimals.
                                                row[index, index_col++] = Math.Round(mm.parete_x0, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.parete_y0, x).ToString();

                                                row[index, index_col++] = Math.Round(mm.Pin[0] / 100d, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.Pin[1] / 100d, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.alfa, 2).ToString();

                                                // Geometry is in cm with one decimal. k is divided
                                                // by 1000 and rounded to a whole number for kN/mm.
                                                x = 1;
                                                row[index, index_col++] = Math.Round(mm.b, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.s, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.h, x).ToString();
                                                row[index, index_col++] = Math.Round(mm.heff, x).ToString();
                                                x = 0;
                                                row[index, index_col++] = Math.Round(mm.k / 1000d, x).ToString();

                                                row[index, index_col++] = Math.Round(par.vincolo_alfa, 2).ToString();

                                                // Ff and Fv are divided by 1000 for the kN header
                                                // and rounded to whole numbers.
                                                row[index, index_col++] = Math.Round(mm.Ff / 1000d).ToString();
                                                row[index, index_col++] = Math.Round(mm.Fv / 1000d).ToString();
                                                str = "V";
                                                if (mm.crisi_vf == 1) str = "PF";
                                                // Displacements are in mm with two decimals, and
                                                // sigma0 has one decimal.
                                                row[index, index_col++] = Math.Round(mm.dy, 2).ToString();
                                                row[index, index_col++] = Math.Round(mm.du, 2).ToString();
                                                row[index, index_col++] = Math.Round(mm.sigma0, 1).ToString();

                                            }
                                            stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), tabName,
                                                colsw, "c", bordi, txt, "", row);

                                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                                NrTabCols.ToString() + "|1");
                                            ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                                            for (i = 0; i < NrTabCols; i++)
                                            {
                                                xPar = tabella.ChildNodes[1].ChildNodes[i];
                                                ((XmlElement)xPar).SetAttribute("style", "bold");
                                            }

                                            xPar = tabella.ChildNodes[1].ChildNodes[12];
                                            ((XmlElement)xPar).SetAttribute("merge", "6|1");
                                            ((XmlElement)xPar).SetAttribute("style", "bold");

                                            xPar = tabella.ChildNodes[1].ChildNodes[8];
                                            ((XmlElement)xPar).SetAttribute("merge", "4|1");
                                            ((XmlElement)xPar).SetAttribute("style", "bold");

                                            xPar = tabella.ChildNodes[1].ChildNodes[3];
                                            ((XmlElement)xPar).SetAttribute("merge", "5|1");
                                            ((XmlElement)xPar).SetAttribute("style", "bold");

                                            // Units row 3 gets font size 8 in columns 1 to 17;
                                            // column 0 and the last column keep the default size.
                                            for (i = 1; i < row.GetLength(1) - 1; i++)
                                            {
                                                ((XmlElement)tabella.ChildNodes[3].ChildNodes[i]).SetAttribute("size", "8");
                                            }
                                            #endregion
                                        }
                                    }
                                    #endregion
                                }
                                catch (Exception exc)
                                {
                                    MessageBox.Show("Errore in fase di stampa DEI DATI MASCHI MURARI:\n\n" + exc.Message);
                                }
                                #endregion
                            }
                            #endregion
                        }
                        #endregion
                    }
                    #endregion
                }

                #region DATI VERIFICA
                // Output section, printed for all, for test, or for any token containing o_.
                if ((voci == "all") || (voci == "test") || (voci.Contains("o_")))
                {
                    #region titoli
                    // A page break comes before the output only when some |i_ token asked for
                    // input content.
                    if (breakPIANI && voci.Contains("|i_"))
                        clFunctionsGen.Stampa_Xml_Add_breakPage(ref xmur);

                    // New top-level section with subsections from zero; the first is bumped to 1
                    // before use.
                    c_sezione++;
                    c_sottosezione = 0;

                    // nuova sezione         

                    txt = "";
                    stringa = "";
                    if (stampa_num_sottosezioni)
                    {
                        stringa = c_sezione.ToString() + ". ";
                    }

                    txt = "" + stringa + "DATI DI OUTPUT - VERIFICHE";
                    xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                    ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                    xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");

                    #endregion

                    #region sintesi risultati globali aggregato

                    // General results synthesis, for o_srg, all or test.
                    if ((voci.Contains("o_srg")) || (voci == "test") || (voci == "all"))
                    {
                        c_sottosezione++;
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            stringa = c_sezione.ToString() + "." + c_sottosezione + " ";
                        }

                        txt = "" + stringa + "SINTESI DEI RISULTATI - GENERALE";
                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);

                        xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");


                        // The colour map part needs the img_colver token.
                        if (voci.Contains("img_colver"))
                        {
                            #region regola parametri visualizzazione e nome immagine colormap
                            // Floor 0, results mode vis_ris_piani, check number 0 and the first
                            // results toggle are set before visualizza_risultati_aggregato draws
                            // and salva_IMG saves the picture.
                            piano_attivo = 0;
                            VisRisMode = "vis_ris_piani";
                            int verNum = 0;
                            VisRisVerNum = verNum;
                            tsbTop_VisCurva_onOff.Checked = false;
                            tsbTop_VisRis2.Checked = false;
                            tsbTop_VisRis1.Checked = true;


                            visualizza_risultati_aggregato(VisRisMode, 0, 0);
                            bmpFIle = salva_IMG("jpg", ref VD1, "verifica_generale_bitmap.jpg", 1d, false, false, dirImg);

                            // The saved colour map is resized to fit 500 by 600.
                            clFunctionsGen.ResizeImage(bmpFIle, bmpFIle.Replace(".bmp", ".bmp"),
                                     500, 600, true);


                            // The current picture of pictureBox1 is written as JPEG to the
                            // temporary folder. This call sits outside the inner try, so a missing
                            // image throws into the outer catch and ends the report body.
                            string fileToStamp = Path.Combine(DirTmp, "tabcolormap_verifica_generale.jpg"); 
                            pictureBox1.Image.Save(fileToStamp, System.Drawing.Imaging.ImageFormat.Jpeg);
                            // Borderless 2x2 layout table. Row 0 holds the model colour map and
                            // the pictureBox1 image side by side (400 and 120 wide), and row 1
                            // holds the caption merged across both.
                            xPar = xmlDoc.CreateElement("tabella");
                            xmur.AppendChild(xPar);
                            ((XmlElement)xPar).SetAttribute("align", "l");
                            ((XmlElement)xPar).SetAttribute("nome", "tabella_colormap_vergen");
                            ((XmlElement)xPar).SetAttribute("border", "0,0");

                            colsw = "400|120|";
                            int NrRow1 = 2;
                            int NrCol1 = 2;
                            string[,] row1 = new string[NrRow1, NrCol1];
                            row1[1, 0] = "colormap sintesi inviluppo verifiche";
                            #endregion
                            try
                            {
                                stampa_xml_crea_tabella(ref xmlDoc, ref xPar, NrRow1, NrCol1,
                                      "tabella_colormap_vergen", colsw, "center", "1|0", "", "", row1);

                                ((XmlElement)xPar.ChildNodes[0].ChildNodes[0]).SetAttribute("img", bmpFIle);

                                // The picture is saved again under a second name, and that file is
                                // the one referenced in cell 0,1.
                                fileToStamp = Path.Combine(DirTmp, "tabcolormap_vergen.jpg"); 
                                pictureBox1.Image.Save(fileToStamp, System.Drawing.Imaging.ImageFormat.Jpeg); 
                                ((XmlElement)xPar.ChildNodes[0].ChildNodes[1]).SetAttribute("img", fileToStamp);

                                ((XmlElement)xPar.ChildNodes[1].ChildNodes[0]).SetAttribute("merge", NrCol1.ToString() + "|1");
                                ((XmlElement)xPar.ChildNodes[1].ChildNodes[0]).SetAttribute("size", "11");
                                ((XmlElement)xPar.ChildNodes[1].ChildNodes[0]).SetAttribute("style", "bold");
                            }
                            catch
                            {
                            }
                        }


                        #region inserimento tabella di sintesi generale verifiche
                        // The global synthesis table is always appended as a new element. It is
                        // not inside an inner try, so an error here goes to the outer catch.
                        tabName = "tabella_sintesi_verinvaggr";
                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                        tabella = xmlDoc.CreateElement("tabella");
                        xmur.AppendChild(tabella);
                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                        ((XmlElement)tabella).SetAttribute("border", bordi);
                        NrTabCols = 7;
                        colsw = "60|60|40|40|40|40|40";
                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                        // Rows: title, two header rows, and one per check excluding entry 0.
                        NrTabRows = 3 + ProgettoAggregati.Verifiche.Count-1;
                        row = new string[NrTabRows, NrTabCols];

                        index = 0;
                        index_col = 0;
                        row[0, 0] = "SINTESI INVILUPPO VERIFICA US";

                        // prima riga
                        index = 1;
                        index_col = 0;
                        row[index, index_col++] = "verif. num.";
                        row[index, index_col++] = "tipo verifica";
                        // Row 1 holds the number, the type, the risk-index group label at column 2
                        // (merged over four columns below) and the status label at column 6.
                        row[index, index_col++] = "Indice di rischio (c/d) in"; row[index, 6] = "status verifica";

                        txt = "";
                        index = index + 1;
                        index_col = 2;
                        row[index, index_col++] = "du";
                        row[index, index_col++] = "PGA";
                        row[index, index_col++] = "Se(T)";
                        row[index, index_col++] = "Tr";

                        for (j = 1; j < ProgettoAggregati.Verifiche.Count; j++)
                        {
                            clVerifica_Aggregati v = ProgettoAggregati.Verifiche[j];
                            txt = "";
                            index = index + 1;
                            index_col = 0;
                            row[index, index_col++] = v.numero.ToString();
                            row[index, index_col++] = v.descrizione;

                            // The du ratio is dustar divided by Sde, so 12 over 8 gives 1.5.
                            // Double division does not throw, so an Sde of 0 prints an infinite or
                            // NaN value.
                            val = v.Sde;
                            val = v.dustar / val;
                            row[index, index_col++] = Math.Round(val, 3).ToString();

                            // The PGA ratio divides v.PGA by the Ag of the check's limit state,
                            // where SL 0 to 3 means SLO to SLC. PGA 0.2 with AgSLV 0.25 gives 0.8.
                            // Other SL values keep a divisor of 1, but the Tr lookup below then
                            // indexes out of range and throws.
                            val = 1;
                            if (v.SL == 0) val = ProgettoAggregati.ParametriCalcolo.AgSLO;
                            if (v.SL == 1) val = ProgettoAggregati.ParametriCalcolo.AgSLD;
                            if (v.SL == 2) val = ProgettoAggregati.ParametriCalcolo.AgSLV;
                            if (v.SL == 3) val = ProgettoAggregati.ParametriCalcolo.AgSLC;
                            val = v.PGA / val;
                            row[index, index_col++] = Math.Round(val, 3).ToString();

                            // The Se(T) column is left empty.
                            row[index, index_col++] = "";

                            val = ProgettoAggregati.ParametriCalcolo.Tr[v.SL];
                            val = v.Tr / val;
                            row[index, index_col++] = Math.Round(val, 3).ToString();

                            // A status of 1 or more prints SI, below 1 prints NO, and exactly -1
                            // prints N/A. The N/A test comes last, so it overrides NO.
                            val = v.status;
                            txt = "SI";
                            if (val < 1) txt = "NO";
                            if (val == -1) txt = "N/A";
                            row[index, index_col++] = txt;
                        }

                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), 
                            tabName, colsw, "c", bordi, "", "", row);

                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                            NrTabCols.ToString() + "|1");
                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");

                        xPar = tabella.ChildNodes[1].ChildNodes[2];
                        ((XmlElement)xPar).SetAttribute("merge", "4|1");
                        ((XmlElement)xPar).SetAttribute("style", "bold");
                        #endregion

                        #region inserimento tabella di sintesi verifiche di piano
                        // Floor synthesis, with one row per floor whose height is not zero.
                        tabName = "tabella_sintesi_verpiano";
                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                        tabella = xmlDoc.CreateElement("tabella");
                        xmur.AppendChild(tabella);
                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                        ((XmlElement)tabella).SetAttribute("border", bordi);
                        NrTabCols = 5;
                        colsw = "60|60|120|60|60";
                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                        // Sized as title, header and piani.Count - 1 data rows. Data rows are
                        // written only for floors whose h is not zero.
                        NrTabRows = 2 + piani.Count-1;
                        row = new string[NrTabRows, NrTabCols];

                        index = 0;
                        index_col = 0;
                        row[0, 0] = "SINTESI INVILUPPO VERIFICHE DI PIANO";

                        // prima riga
                        index = 1;
                        index_col = 0;
                        row[index, index_col++] = "piano";
                        row[index, index_col++] = "verif. num.";
                        row[index, index_col++] = "tipo verifica";
                        row[index, index_col++] = "Indice di rischio (c/d) in"; 
                        row[index, index_col++] = "status verifica"; 

                        txt = "";

                        // Entry 0 of each floor's Verifiche is read as that floor's envelope.
                        foreach (clPiano p in piani)
                        {
                            if (p.h != 0)
                            {
                                txt = "";
                                index = index + 1;
                                index_col = 0;
                                row[index, index_col++] = p.numero.ToString() + " (h " + Math.Round(p.h / 100d, 2).ToString()+ " m)";

                                // The first check from index 1 upward whose status exactly equals
                                // the envelope's is printed as the governing one, with its index
                                // and description. If none matches, those cells stay empty and
                                // index_col is not advanced, so the status and verdict land in
                                // columns 1 and 2.
                                for (j = 1; j < p.Verifiche.Count; j++)
                                {
                                    if (p.Verifiche[j].status == p.Verifiche[0].status)
                                    {
                                        row[index, index_col++] =
                                            j.ToString();


                                        row[index, index_col++] =
                                            p.Verifiche[j].descrizione;
                                        break;

                                    }
                                }
                                // Envelope status with three decimals, followed by the same SI, NO
                                // and N/A rule as the global table.
                                row[index, index_col++] =
                                    Math.Round(p.Verifiche[0].status, 3).ToString();


                                txt = "SI";
                                val = p.Verifiche[0].status;
                                if (val < 1) txt = "NO";
                                if (val == -1) txt = "N/A";
                                row[index, index_col++] = txt;
                            }

                        }

                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), 
                            tabName, colsw, "c", bordi, "", "", row);

                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                            NrTabCols.ToString() + "|1");
                        ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                        #endregion

                        // The global synthesis always ends with a page break.
                        clFunctionsGen.Stampa_Xml_Add_breakPage(ref xmur);
                    }
                    #endregion

                    #region sintesi risultati verifiche di piano
                    // Per-floor results, for o_srp, all or test.
                    if ((voci.Contains("o_srp")) || (voci == "test") || (voci == "all"))
                    {
                        c_sottosezione++;
                        stringa = "";
                        if (stampa_num_sottosezioni)
                        {
                            stringa = c_sezione.ToString() + "." + c_sottosezione + " - ";
                        }
                        txt = "";

                        txt = "" + stringa + "SINTESI RISULTATI DELLE VERIFICHE DI PIANO";
                        xPar = stampa_xml_addText("", ref xmur, "1", "p", 0, "", "l");

                        xPar = stampa_xml_addText(txt, ref xmur, "", "H1", 0, "u", "l");
                        ((XmlElement)xPar).SetAttribute("insertafter", insAfter);
                        xPar = stampa_xml_addText("", ref xmur, "", "", 0, "", "l");


                        // The single-floor 3D toggle and vis_ris_piani mode are set before the
                        // loop below redraws the results for each floor and check.
                        breakPage = 0;
                        tsb_aggregati_view2D.Checked = false;
                        tsb_aggregati_view3D_1.Checked = true;
                        tsb_aggregati_view3D_all.Checked = false;
                        VisRisMode = "vis_ris_piani";
                        try
                        {
                            if (stampaVociAnalisi)
                            {
                                #region tabella dati curva e domanda - legenda
                                tabName = "tabella_sintesi_verifiche_piano_legenda";
                                tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                if (tabella == null)
                                {
                                    tabella = xmlDoc.CreateElement("tabella");
                                    xmur.AppendChild(tabella);
                                }
                                ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                ((XmlElement)tabella).SetAttribute("border", bordi);
                                NrTabCols = 2;
                                colsw = "";
                                for (i = 0; i < NrTabCols - 1; i++)
                                    colsw = colsw + "60|";
                                colsw = colsw + "400";
                                ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                // The legend lists 31 symbols plus the title row, so it has 32
                                // rows.
                                NrTabRows = 32;
                                row = new string[NrTabRows, NrTabCols];

                                index = 0;

                                index_col = 0;

                                #region riempimento tabella

                                row[0, 0] = "Legenda dati di curva e domanda";
                                index = 1;

                                index_col = 0;
                                row[index++, index_col] = "ver. n.";
                                row[index++, index_col] = "descrizione";
                                row[index++, index_col] = "Dd";
                                row[index++, index_col] = "Dc";
                                row[index++, index_col] = "plast";
                                row[index++, index_col] = "coeff. sic";
                                row[index++, index_col] = "status verif.";

                                row[index++, index_col] = "dy,min";
                                row[index++, index_col] = "dy,max";
                                row[index++, index_col] = "du,min";
                                row[index++, index_col] = "du,max";
                                row[index++, index_col] = "du*";

                                row[index++, index_col] = "Kmax";
                                row[index++, index_col] = "Kmin,a";
                                row[index++, index_col] = "Kmin,b1";
                                row[index++, index_col] = "Kmin,b2";
                                row[index++, index_col] = "Rt";
                                row[index++, index_col] = "Ry";

                                row[index++, index_col] = "Ep*";
                                row[index++, index_col] = "Fy*";
                                row[index++, index_col] = "Tus";
                                row[index++, index_col] = "eps1";
                                row[index++, index_col] = "gam1";
                                row[index++, index_col] = "K*";
                                row[index++, index_col] = "1/K*";
                                row[index++, index_col] = "fik";
                                row[index++, index_col] = "fik,n";
                                row[index++, index_col] = "Kus";
                                row[index++, index_col] = "Mus";
                                row[index++, index_col] = "Sde,p";
                                row[index++, index_col] = "Dd,p";

                                index = 1;
                                index_col++;
                                row[index++, index_col] = "numero della verifica";
                                row[index++, index_col] = "descrizione";
                                row[index++, index_col] = "spostamento di domanda";
                                row[index++, index_col] = "capacità di spostamento";
                                row[index++, index_col] = "tipo di plasticizzazione del piano: totale o parziale";
                                row[index++, index_col] = "coefficiente di sicurezza o indice di rischio sismico";
                                row[index++, index_col] = "status verifica";

                                row[index++, index_col] = "spostamento di interpiano che provoca la plasticizzazione del primo maschio";
                                row[index++, index_col] = "spostamento di interpiano che provoca la plasticizzazione di tutti i maschi";
                                row[index++, index_col] = "valore minimo di spostamento ultimo a flessione e taglio, di tutti i maschi";
                                row[index++, index_col] = "valore massimo di spostamento ultimo a flessione e taglio, di tutti i maschi";
                                row[index++, index_col] = "spostamento ultimo della curva di interpiano bilineare equivalente \n(circolare 2 febbraio 2009 n. 617, C7.8.1.5.4)";

                                row[index++, index_col] = "somma di tutte le rigidezze elastiche ki delle pareti";
                                row[index++, index_col] = "rigidezza secante fra i due estremi dy, min e dy, max";
                                row[index++, index_col] = "rigidezza secante fra dy, min e du, min";
                                row[index++, index_col] = "rigidezza secante fra du, min e dy, max";
                                row[index++, index_col] = "sommatoria delle resistenze dei maschi nel caso di collasso di piano per plasticizzazione parziale";
                                row[index++, index_col] = "sommatoria delle resistenze dei maschi nel caso di collasso di piano per plasticizzazione totale";

                                row[index++, index_col] = "modulo elastico della curva di interpiano bilineare equivalente";
                                row[index++, index_col] = "forza di snervamento della curva di interpiano bilineare equivalente";
                                row[index++, index_col] = "periodo proprio della US nella direzione considerata";
                                row[index++, index_col] = "percentuale di massa eccitata della US";
                                row[index++, index_col] = "coefficiente di partecipazione della US";
                                row[index++, index_col] = "rigidezza della curva bilineare equivalente dell'i-esimo interpiano";
                                row[index++, index_col] = "flessibilità della curva bilineare equivalente dell'i-esimo interpiano";
                                row[index++, index_col] = "componente k-esima del vettore modale approssimato";
                                row[index++, index_col] = "componente k-esima del vettore modale approssimato normalizzata alla componente dell'ultimo piano";
                                row[index++, index_col] = "rigidezza della US";
                                row[index++, index_col] = "massa della US";
                                row[index++, index_col] = "domanda elastica in spostamento del j-esimo piano rispetto al punto fisso (fondazione)";
                                row[index++, index_col] = "drift del j-esimo piano";

                                #endregion

                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols, tabName,
                                    colsw, "l", bordi, "Legenda dati di curva e domanda", "", row);

                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("merge",
                                    NrTabCols.ToString() + "|1");
                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("style", "bold");
                                #endregion
                            }
                            #region tabelle dati_inviluppo_verifiche_piano
                            // Floors with zero height or without checks are skipped.
                            foreach (clPiano p in piani)
                            {
                                if ((p.h != 0) && (p.Verifiche.Count != 0))
                                {
                                    xPar = stampa_xml_addText("", ref xmur, "1", "p", 0, "", "l");
                                    txt = "TABULATI VERIFICA PIANO " + p.numero.ToString();
                                    xPar = stampa_xml_addText(txt, ref xmur, "", "H3", 0, "", "l");

                                    // piano_attivo here, and VisRisVerNum inside the loop, are set
                                    // before each visualiza_risultati_aggregato call and pick the
                                    // floor and check to draw.
                                    piano_attivo = p.numero;
                                    // The loop includes entry 0, the envelope, which is labelled
                                    // "Inviluppo verifiche" instead of by number.
                                    foreach (clVerifica_Aggregati v in p.Verifiche)
                                    {

                                        VisRisVerNum = v.numero;

                                        txt = "Verifica " + v.numero.ToString();
                                        txt = txt + " - " + v.descrizione;
                                        if (v.numero == 0) txt = "Inviluppo verifiche";
                                        xPar = stampa_xml_addText(txt, ref xmur, "", "H3", 0, "", "l");

                                        // Everything up to this branch's closing brace depends on
                                        // img_colver: the colour map, the envelope summary table
                                        // and the curve picture. Without the token, only the
                                        // detailed table per check is printed, entry 0 included.
                                        if (voci.Contains("img_colver"))
                                        {
                                            visualizza_risultati_aggregato(VisRisMode, 0, 0);

                                            #region screenshot necessario se voglio la capacità di spostamento aggregata e colormap
                                            // File and table names carry the floor and check
                                            // numbers, so each capture gets its own file.
                                            str = "colormap_piano_" + p.numero.ToString() + "_ver_" +
                                                v.numero.ToString();
                                            tabName = "tabella_img_piano_" + p.numero.ToString() +
                                                "_ver_" + v.numero.ToString();

                                            bmpFIle = salva_IMG("jpg", ref VD1, str + ".jpg", 1d, false, false, dirImg);

                                            // Resized in place to fit 500 by 600.
                                            clFunctionsGen.ResizeImage(bmpFIle, bmpFIle, 500, 600, true);

                                            // The legend picture from pictureBox1 is saved per
                                            // check in the temporary folder and referenced in cell
                                            // 0,1.
                                            string fileToStamp = Path.Combine(DirTmp, "tab_" + str + ".jpg"); 
                                            pictureBox1.Image.Save(fileToStamp, System.Drawing.Imaging.ImageFormat.Jpeg);

                                            tabella = xmlDoc.CreateElement("tabella");
                                            xmur.AppendChild(tabella);
                                            ((XmlElement)tabella).SetAttribute("align", "l");
                                            ((XmlElement)tabella).SetAttribute("nome", "tabella_colormap_vergen");
                                            ((XmlElement)tabella).SetAttribute("border", "0,0");

                                            colsw = "400|120|";
                                            NrTabRows = 2;
                                            NrTabCols = 2;
                                            row = new string[NrTabRows, NrTabCols];
                                            row[1, 0] = "colormap status verifica";

                                            try
                                            {
                                                // Same 2x2 layout as the general colour map:
                                                // picture, legend, and caption across. Errors are
                                                // swallowed by the empty catch.
                                                stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols,
                                                    tabName, colsw, "center", "0|0", "", "", row);

                                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[0]).SetAttribute("img", bmpFIle);

                                                ((XmlElement)tabella.ChildNodes[0].ChildNodes[1]).SetAttribute("img", fileToStamp);

                                                ((XmlElement)tabella.ChildNodes[1].ChildNodes[0]).SetAttribute("merge", NrTabCols.ToString() + "|1");
                                                ((XmlElement)tabella.ChildNodes[1].ChildNodes[0]).SetAttribute("size", "11");
                                                ((XmlElement)tabella.ChildNodes[1].ChildNodes[0]).SetAttribute("style", "bold");
                                                xPar = tabella.ChildNodes[1].ChildNodes[0];

                                                ((XmlElement)xPar).SetAttribute("merge", NrTabCols.ToString() + "2|1");
                                                ((XmlElement)xPar).SetAttribute("style", "bold");
                                            }
                                            catch
                                            {
                                            }
                                            #endregion

                                            // Spacer paragraph after the colour map layout.
                                            xPar = stampa_xml_addText("", ref xmur, "", "p", 0, "", "l");

                                            // For the envelope entry, a summary of all of the
                                            // floor's checks is printed. continue then skips both
                                            // the curve picture and the detailed table for that
                                            // entry.
                                            if (v.numero == 0)
                                            {
                                                #region tabella sintesi inviluppo
                                                tabName = "tabella_dati_inviluppo_ver_" + p.numero.ToString();
                                                tabella = xmlDoc.CreateElement("tabella");
                                                xmur.AppendChild(tabella);
                                                ((XmlElement)tabella).SetAttribute("align", "l");
                                                ((XmlElement)tabella).SetAttribute("nome", tabName);
                                                ((XmlElement)tabella).SetAttribute("border", "1,1");

                                                colsw = "50|120|40|40|50|50|60";
                                                // Rows: title, header and one per check excluding
                                                // entry 0, in seven columns.
                                                NrTabRows = 2 + p.Verifiche.Count - 1;
                                                NrTabCols = 7;
                                                row = new string[NrTabRows, NrTabCols];

                                                #region riempimento tabella delle verifiche
                                                row[0, 0] = "sintesi risultati verifiche piano";
                                                // prima riga intestazione campi dati
                                                index = 1;
                                                index_col = 0;
                                                row[index, index_col++] = "ver. n.";
                                                row[index, index_col++] = "descrizione";
                                                row[index, index_col++] = "Dd \n [mm]";
                                                row[index, index_col++] = "Dc \n [mm]";
                                                row[index, index_col++] = "plast";
                                                row[index, index_col++] = "coeff. sic";
                                                row[index, index_col++] = "status verif.";

                                                // k is reused as the loop index here.
                                                for (k = 1; k < p.Verifiche.Count; k++)
                                                {
                                                    index++;
                                                    index_col = 0;

                                                    clVerifica_Aggregati vx = p.Verifiche[k];

                                                    row[index, index_col++] = vx.numero.ToString();
                                                    row[index, index_col++] = vx.descrizione;
                                                    // The Dd and Dc columns take dustar and drift_d,
                                                    // with two decimals.
                                                    row[index, index_col++] = Math.Round(vx.dustar, 2).ToString();
                                                    row[index, index_col++] = Math.Round(vx.drift_d, 2).ToString();

                                                    // plasticizzazione_totale 0 prints parz; any other
                                                    // value prints tot.
                                                    txt = "tot";
                                                    if (vx.plasticizzazione_totale == 0) txt = "parz";
                                                    row[index, index_col++] = txt;

                                                    // Status with two decimals; SI at 1 or more,
                                                    // otherwise NO. There is no N/A case here.
                                                    row[index, index_col++] = Math.Round(vx.status, 2).ToString();
                                                    txt = "SI";
                                                    if (vx.status < 1) txt = "NO";
                                                    row[index, index_col++] = txt;
                                                }
                                                #endregion
                                                try
                                                {
                                                    stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, NrTabCols,
                                                        tabName, colsw, "center", "1|-1", "", "", row);

                                                    xPar = tabella.ChildNodes[0].ChildNodes[0];

                                                    ((XmlElement)xPar).SetAttribute("merge", NrTabCols.ToString() + "7|1");
                                                    ((XmlElement)xPar).SetAttribute("style", "bold");
                                                }
                                                catch
                                                {
                                                }
                                                #endregion

                                                xPar = stampa_xml_addText("", ref xmur, "1", "p", 0, "", "l");
                                                continue;
                                            }

                                            #region immagine curva di resistenza
                                            // The curve picture is added only for real checks
                                            // whose bmp_curva file exists. It is resized in place
                                            // to 600 by 600 before being referenced.
                                            if ((File.Exists(v.bmp_curva)) && (v.numero > 0))
                                            {
                                                clFunctionsGen.ResizeImage(v.bmp_curva, v.bmp_curva, 600, 600, true);
                                                xPar = xmlDoc.CreateElement("img");
                                                xmur.AppendChild(xPar);
                                                ((XmlElement)xPar).SetAttribute("img", v.bmp_curva);
                                                txt = "curva verifica " + v.descrizione;
                                                xPar = stampa_xml_addText(txt, ref xmur, "", "p", 0, "b", "c");
                                                xPar = stampa_xml_addText("", ref xmur, "", "p", 0, "", "l");
                                            }
                                            #endregion
                                        }

                                        #region tabella1 dati_sintesi_verifiche_piano (1 tab per verifica)
                                        // Detailed table per check, also printed for entry 0 when
                                        // img_colver is absent. It is always appended as a new
                                        // element.
                                        tabName = "tabella_verifica_" + v.numero.ToString() + "_piano_" +
                                            p.numero.ToString();
                                        tabella = xmur.SelectSingleNode("tabella[@nome='" + tabName + "']");
                                        tabella = xmlDoc.CreateElement("tabella");
                                        xmur.AppendChild(tabella);
                                        ((XmlElement)tabella).SetAttribute("align", testoAlign);
                                        ((XmlElement)tabella).SetAttribute("border", bordi);
                                        // Thirteen 40-wide columns.
                                        NrTabCols = 13;
                                        colsw = "";
                                        for (i = 0; i < NrTabCols; i++)
                                            colsw = colsw + "40|";

                                        ((XmlElement)tabella).SetAttribute("colsw", colsw);
                                        // Eight rows: title; names, units and values for the
                                        // curve; an empty separator; then names, units and values
                                        // for the demand.
                                        NrTabRows = 8;
                                        row = new string[NrTabRows, NrTabCols];


                                        #region riempimento tabella curva
                                        txt = "Dati curva " + v.descrizione;
                                        row[0, 0] = txt;
                                        txt = "";

                                        index = 0;
                                        index_col = 0;
                                        index++;
                                        row[index, index_col++] = "dy,min";
                                        row[index, index_col++] = "dy,max";
                                        row[index, index_col++] = "du,min";
                                        row[index, index_col++] = "du,max";
                                        row[index, index_col++] = "du*";

                                        row[index, index_col++] = "Kmax";
                                        row[index, index_col++] = "Kmin,a";
                                        row[index, index_col++] = "Kmin,b,1";
                                        row[index, index_col++] = "Kmin,b,2";
                                        row[index, index_col++] = "Rt";
                                        row[index, index_col++] = "Ry";

                                        row[index, index_col++] = "Ep*";
                                        row[index, index_col++] = "Fy*";

                                        index = index + 1;
                                        index_col = 0;
                                        row[index, index_col++] = "[mm]";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";

                                        row[index, index_col++] = "[kN/mm]";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "[kN]";
                                        row[index, index_col++] = "[kN]";

                                        row[index, index_col++] = "[kNmm]";
                                        row[index, index_col++] = "[kN]";

                                        index = index + 1;
                                        index_col = 0;
                                        x = 3;
                                        // Curve displacements in mm with three decimals.
                                        row[index, index_col++] = Math.Round(v.dymin, x).ToString();
                                        row[index, index_col++] = Math.Round(v.dymax, x).ToString();
                                        row[index, index_col++] = Math.Round(v.dumin, x).ToString();
                                        row[index, index_col++] = Math.Round(v.dumax, x).ToString();
                                        row[index, index_col++] = Math.Round(v.dustar, x).ToString();

                                        x = 2;
                                        // Stiffnesses are divided by 1000 with two decimals for
                                        // kN/mm. Rt, Ry, Ep* and Fy* are divided by 1000 and
                                        // rounded to whole numbers.
                                        row[index, index_col++] = Math.Round(v.Kmax / 1000d, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Kmina / 1000d, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Kminb1 / 1000d, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Kminb2 / 1000d, x).ToString();
                                        x = 0;
                                        row[index, index_col++] = Math.Round(v.Rt / 1000d, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Ry / 1000d, x).ToString();

                                        row[index, index_col++] = Math.Round(v.Epstar / 1000d, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Fystar / 1000d, x).ToString();

                                        // riga di separazione
                                        index = index + 1;

                                        // Row 4 stays empty in the data and is merged across all
                                        // 13 columns further down.
                                        index = index + 1;
                                        index_col = 0;
                                        row[index, index_col++] = "Tus";
                                        row[index, index_col++] = "eps1";
                                        row[index, index_col++] = "gam1";
                                        row[index, index_col++] = "K*";
                                        row[index, index_col++] = "1/K*";

                                        row[index, index_col++] = "fik";
                                        row[index, index_col++] = "fik,n";
                                        row[index, index_col++] = "Kus";
                                        row[index, index_col++] = "Mus";
                                        row[index, index_col++] = "Sde,p";
                                        row[index, index_col++] = "Dd,p";
                                        row[index, index_col++] = "plast";
                                        row[index, index_col++] = "status";

                                        index = index + 1;
                                        index_col = 0;
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "[%]";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";

                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "[mm]";
                                        row[index, index_col++] = "[mm]";
                                        row[index, index_col++] = "";
                                        row[index, index_col++] = "ver";

                                        index = index + 1;
                                        index_col = 0;
                                        x = 2;
                                        // Second block of values: period, mass participation,
                                        // modal factors and demand, each with its own number of
                                        // decimals.
                                        row[index, index_col++] = Math.Round(v.Tus, x).ToString();
                                        row[index, index_col++] = Math.Round(v.epsilon1, 3).ToString();
                                        row[index, index_col++] = Math.Round(v.gamma1, x).ToString();

                                        row[index, index_col++] = Math.Round(v.Kstar / 1000d, x).ToString();
                                        // 1/K* is computed from the stored Kstar, not from the
                                        // value divided by 1000 printed beside it.
                                        row[index, index_col++] = Math.Round(1d / v.Kstar, 3).ToString();

                                        x = 4;
                                        row[index, index_col++] = Math.Round(v.fik, x).ToString();
                                        row[index, index_col++] = Math.Round(v.fik_norm, x).ToString();
                                        row[index, index_col++] = Math.Round(v.Kus / 1000d, 1).ToString();
                                        row[index, index_col++] = Math.Round(v.Mus, 1).ToString();

                                        x = 2;
                                        row[index, index_col++] = Math.Round(v.Sde, x).ToString();
                                        // Sde and drift_d are shown with two decimals, matching
                                        // the [mm] units above them.
                                        row[index, index_col++] = Math.Round(v.drift_d, x).ToString();
                                        txt = "tot";
                                        if (v.plasticizzazione_totale == 0) txt = "parz";
                                        row[index, index_col++] = txt;

                                        // SI at status 1 or more, otherwise NO.
                                        txt = "SI";
                                        if (v.status < 1) txt = "NO";
                                        row[index, index_col++] = txt;
                                        #endregion

                                        stampa_xml_crea_tabella(ref xmlDoc, ref tabella, NrTabRows, row.GetLength(1), 
                                            tabName, colsw, "c", bordi, "", "", row);

                                        xPar = tabella.ChildNodes[0].ChildNodes[0];
                                        ((XmlElement)xPar).SetAttribute("merge", NrTabCols.ToString() + "|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        for (i = 0; i < NrTabCols; i++)
                                        {
                                            xPar = tabella.ChildNodes[1].ChildNodes[i];
                                            ((XmlElement)xPar).SetAttribute("style", "bold");
                                        }

                                        // Row 4, the separator, spans all 13 columns.
                                        xPar = tabella.ChildNodes[4].ChildNodes[0];
                                        ((XmlElement)xPar).SetAttribute("merge", "13|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        // In the first units row, "[mm]" spans the five
                                        // displacement columns and "[kN/mm]" the four stiffness
                                        // columns.
                                        xPar = tabella.ChildNodes[2].ChildNodes[5];
                                        ((XmlElement)xPar).SetAttribute("merge", "4|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        xPar = tabella.ChildNodes[2].ChildNodes[0];
                                        ((XmlElement)xPar).SetAttribute("merge", "5|1");
                                        ((XmlElement)xPar).SetAttribute("style", "bold");

                                        // Both unit rows get font size 9, and both name rows are
                                        // bold.
                                        for (i = 0; i < NrTabCols; i++)
                                        {
                                            ((XmlElement)tabella.ChildNodes[2].ChildNodes[i]).SetAttribute("size", "9");
                                            ((XmlElement)tabella.ChildNodes[5].ChildNodes[i]).SetAttribute("size", "9");

                                            ((XmlElement)tabella.ChildNodes[1].ChildNodes[i]).SetAttribute("style", "bold");
                                            ((XmlElement)tabella.ChildNodes[4].ChildNodes[i]).SetAttribute("style", "bold");
                                        }
                                        #endregion
                                        // Separator after each check's table.
                                        xPar = stampa_xml_addText("", ref xmur, "1", "p", 0, "", "l");
                                    }

                                }

                            }
                            #endregion
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show("Errore in fase di stampa del tabulato di verifica dei piani\n\n" + exc.Message);
                        }
                    }
                    #endregion
                }
                #endregion

                // salvataggio dati globali della classe
                ProgettoAggregati.xStampa = xmur;

            }
            catch (Exception exc)
            {
                // Reached only for errors outside the inner catches. The rendering step below
                // still runs on the partial tree.
                MessageBox.Show("Impossibile completare la relazione.\n\n" + exc.Message);
            }

            #region stampa in formato RTF
            try
            {
                // The report is rendered from xmur whether or not the build completed.
                stampa_report_RTF_XML("", xmur);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Impossibile stampare la relazione.\n\n" + exc.Message);
            }

            #endregion

            // The cursor is restored once rendering has returned or failed.
            this.Cursor = Cursors.Default;

            #region reset stili video e variabili
            try
            {
                // The viewer was left showing the last floor or result drawn. Pen width, layers
                // and content are reset, and any error during the reset is ignored.
                clFunctionsGen.reset_VD_penwidth(0, ref VD1);
                imposta_layers_default();
                clear_VD1();
            }
            catch { }
            #endregion
        }
    }
}
