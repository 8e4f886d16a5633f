/*
 * Reads a tab-separated text rendering of a structural input printout line by line and rebuilds it
 * as XML under ROOT/INPUT in the file named by fileXML_CDS, replacing any earlier INPUT element.
 * Along the way it fills seismic and design values on Progetto and the masonry material list
 * MaterialiMuraturaCDS. The main loop tests each line against a fixed chain of section headings. A
 * matching block reads its own header, unit and data rows through one shared reader and shared
 * cursor variables, then leaves line on the row that ended its table so later tests in the same
 * pass can match it. Some sections also copy their raw rows into a tabella under TABELLE through
 * xTabella_add_row. After parsing, FC and LC are derived from the knowledge level and the three
 * masonry pier tables are merged per material number through trova_muratura; the document is then
 * saved and the temporary text file deleted.
 */
using System;
using System.Windows.Forms;

namespace elraTro
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs on the UI thread and reports progress in tsMsgBottom under a wait cursor. Most
        /// failures are shown in a MessageBox instead of being thrown. Early failures (a failed
        /// conversion, a missing text file, an XML file that cannot be created) return before the
        /// XML is touched. The text file is deleted at the end, so each call converts fileRTFInput
        /// again from scratch.
        /// </summary>
        private void file_carica_dati_CDS_input()
        {
            // The converted text goes next to dati.dat in DirTmp with an _input suffix. With
            // DirTmp = C:\tmp, fileDat becomes C:\tmp\dati.dat and fileDatIN becomes
            // C:\tmp\dati_input.dat. fileDat is not declared in this method, so the dati.dat path
            // stays set on the form after the call.
            fileDat = DirTmp + "\\dati.dat";
            string fileDatIN = fileDat.Replace(".dat", "_input.dat");

            tsMsgBottom.Text = "lettura dati dalle stampe di input CDS - " + fileRTFInput + " in corso....";
            // file_RTF_txt gets the printout path and the target text path, and is expected to
            // write the tab-separated file read below. A false result stops the load with only a
            // status message; no file is opened and no XML is touched.
            if (!file_RTF_txt(fileRTFInput, fileDatIN))
            {
                tsMsgBottom.Text = "impossibile caricare il file di stampe di input";
                return;
            }

            string fileCDSInput = fileDatIN;

            // This guards the case where the conversion reports success but no text file exists.
            // The method returns without loading or changing any XML.
            if (!System.IO.File.Exists(fileCDSInput))
            {
                MessageBox.Show("Impossibile leggere il file " + fileCDSInput, "warning");
                return;
            }
            System.IO.StreamReader reader;
            // The converted file is opened and closed once in a using block before the reader that
            // is actually consumed is created; nothing is read at this point.
            using (reader = new System.IO.StreamReader(fileCDSInput))
            {
                reader.Close();
                reader.Dispose();
            }

            try
            {
                // This reader is the single cursor shared by every section block below. Every
                // ReadLine anywhere in the method advances the same position, so the order in
                // which the blocks test and consume lines decides what each one sees. The reader
                // is closed in the finally clause after parsing.
                reader = new System.IO.StreamReader(fileCDSInput);
            }
            catch (Exception e)
            {
                MessageBox.Show("impossibile aprire il file di testo per dati input CDS. \n" + e.Message);
            }


            // line starts empty rather than null so the main loop runs at least once. The empty
            // line matches no heading, and the first real line is read at the bottom of that first
            // pass.
            string line = "";
            string k = "";

            // sLine1 holds the split header row of the table being parsed, and sLine2 the split
            // current row. Cell j of a row is normally paired with header cell j to name an XML
            // attribute; a few sections pair it with a shifted header instead.
            string[] sLine1 = null;
            string[] sLine2;

            int w = 0;
            int i = 0;
            bool ok = true;
            // i0 is 1 when a row starts with an empty cell (a leading border column in the text)
            // and 0 otherwise. Almost every fixed column index below is written as i0 + n so that
            // the same code reads both layouts.
            int i0 = 0;

            string s = "";
            int j = 0;
            int z = 0;
            // nCol is how many records sit side by side in one printed row (1, 2 or 3). ind is
            // reused freely: as a column count, a header shift, a line counter, a section number
            // or a limit-state index, depending on the block.
            int nCol = 1;
            int ind = 0;

            // The status label is made visible only here, after the text file is known to exist;
            // the earlier messages only set its text.
            tsMsgBottom.Visible = true;

            System.Xml.XmlDocument SchedaCDS = new System.Xml.XmlDocument();
            string filename = fileXML_CDS;

            // When the XML file does not exist yet, crea_xmlDatiCDS is called to create it.
            // Existence is tested again right after, because the Load below needs a real file; if
            // it is still missing, the method returns.
            if (!System.IO.File.Exists(filename))
            {
                crea_xmlDatiCDS();
            }

            if (!System.IO.File.Exists(filename))
            {
                MessageBox.Show("Impossibile creare il file di dati CDS");
                return;
            }

            // The file must hold well-formed XML with a ROOT element, since everything parsed
            // below is hung under ROOT/INPUT.
            SchedaCDS.Load(filename);

            System.Xml.XmlNode input;

            System.Xml.XmlNode root = SchedaCDS.SelectSingleNode("ROOT");

            //elimino dati esistenti
            input = root.SelectSingleNode("INPUT");
            // An existing INPUT element is removed first, so reloading a printout replaces all
            // earlier sections instead of appending a second copy of each.
            if (input != null)
            {
                root.RemoveChild(input);
            }

            input = SchedaCDS.CreateElement("INPUT");
            root.AppendChild(input);

            // tabelle collects display tables (tabella elements with tr rows) that some sections
            // build next to their data elements. tabella, tr and td are the table, row and cell
            // currently being filled.
            System.Xml.XmlNode tabelle, tabella = null, tr = null, td = null;
            tabelle = SchedaCDS.CreateElement("TABELLE");
            input.AppendChild(tabelle);

            // eltRoot is a scratch XmlElement cast, reused throughout to call SetAttribute on
            // whichever node was just created. Here it puts the source printout path on INPUT as
            // fileRTF.
            System.Xml.XmlElement eltRoot = (System.Xml.XmlElement)input;

            eltRoot.SetAttribute("fileRTF", fileRTFInput);

            // TipoSezione is the element of the current section, Sezione the element of the
            // current record inside it, and nd a leaf element holding one value. Every block
            // reuses these same variables.
            System.Xml.XmlNode TipoSezione = null, Sezione = null, nd = null;

            string s1 = "";
            string num = "";
            string num_sup;
            string tipo = "";
            string line0;
            string sMatSetto;
            clMateriale materiale;
            clMateriale materiale_asta;
            j = 0;
            bool debug = false;
            // These strings collect material or section identifiers, each followed by '|'.
            // Contains is checked before each append, so a value already present is not appended
            // again.
            string sMaterialiMuratura = "";
            string sMaterialiSetti = "";
            string sMaterialiShellsMegaPiastre = "";
            string sMateriali_opere_Y = "";
            string sMaterialiPilastriAcciaio = "";
            string sMateriali_opere_X = "";


            // The wait cursor stays on through parsing, post-processing and saving, and is reset
            // just before the final status message.
            this.Cursor = Cursors.WaitCursor;
            // This outer try covers the whole loop. The first section blocks have their own
            // try/catch: they show a message and let the next block continue. From the fixed-wires
            // block on there is no such handler, so an exception there ends the loop here;
            // post-processing and saving still run on whatever was parsed.
            try
            {
                // Each pass tests the current line against every heading in a fixed order. A block
                // that matches consumes its table and leaves line on the row that stopped it,
                // which later tests in the same pass may match in turn. A line no block claims is
                // skipped by the read at the bottom of the loop. A break inside a block but
                // outside that block's own row loop leaves this loop and ends parsing.
                while (line != null)
                {
                    sLine2 = line.Split('\t');
                    try
                    {
                        // Reinforced-concrete section archive. The next line names the shape
                        // ('Tipologia ...'), then come the column header, one skipped line and the
                        // data rows. For some shapes there is one more skipped line before the
                        // data.
                        if (line.Contains("ARCHIVIO SEZIONI ASTE IN C.A.O."))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            // Every matching heading adds a new Archivio_Sezioni_CAO element, so a
                            // printout with several shape tables gives several such elements under
                            // INPUT.
                            TipoSezione = SchedaCDS.CreateElement("Archivio_Sezioni_CAO");
                            input.AppendChild(TipoSezione);

                            //leggo dati tipologia sezioni c.a.o.
                            line = reader.ReadLine();
                            sLine2 = line.Split('\t');

                            // The shape title sits in the first cell, or in the second when a
                            // border column leaves the first one empty. The word 'Tipologia' is
                            // removed so only the shape name is stored.
                            s1 = sLine2[0].Trim();
                            if (s1 == "")
                                s1 = sLine2[1].Trim();

                            s1 = s1.Replace("Tipologia", "").Trim();

                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("tipologia", s1);
                            //rettangolare
                            nCol = 1;

                            // More than three cells on the shape line means records are printed
                            // two per row. A shape containing 'circolare' forces three per row,
                            // overriding that.
                            if (sLine2.Length > 3)
                            {
                                nCol = 2;
                            }

                            if (s1.ToLower().Contains("circolare"))
                            {
                                nCol = 3;
                            }

                            line = reader.ReadLine();
                            // This line is the column header. Its cells name the attributes of
                            // every record below by column position.
                            sLine1 = line.Split('\t');

                            //salto riga vuota conflitto parametri
                            line = reader.ReadLine();
                            //salto parametri verifica
                            line = reader.ReadLine();

                            // For shapes other than rettangolare, poligonale and circolare, one
                            // extra line is skipped before the data. For those three shapes the
                            // line already read is the first data row.
                            if (!s1.ToLower().Contains("rettangolare") && !s1.ToLower().Contains("poligonale") && !s1.ToLower().Contains("circolare"))
                            {
                                line = reader.ReadLine();
                            }

                            sLine2 = line.Split('\t');

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            // ok is only ever set to true in this method. The breaks on end of
                            // file or on a row with fewer than 4 cells are therefore the only ways
                            // out of this row loop and of the similar loops below.
                            while (ok)
                            {
                                i = i0;

                                // One sezione element is created for the first record on each row.
                                // With two or three records per row, the others are created only
                                // when their first cell has text.
                                Sezione = SchedaCDS.CreateElement("sezione");
                                TipoSezione.AppendChild(Sezione);
                                // ind is the number of cells per record. With one record per row
                                // it is every cell after the border. With two it is (Length - 1) /
                                // 2: 11 cells give 5, so with i0 = 1 the records use cells 1-5 and
                                // 6-10. With three it is (Length - 1) / 3: 13 cells give 4, so the
                                // records use cells 1-4, 5-8 and 9-12.
                                ind = sLine2.Length - i0;

                                if (nCol == 2)
                                {
                                    ind = (sLine2.Length - 1) / 2;
                                }

                                if (nCol == 3)
                                {
                                    ind = (sLine2.Length - 1) / 3;
                                }

                                for (j = i0; j < ind + i0; j++)
                                {
                                    // Header text becomes the attribute name after trimming,
                                    // dropping dots and slashes, and turning spaces into
                                    // underscores. For example, 'N. sez.' becomes 'N_sez'. Columns
                                    // whose header is empty after this are skipped.
                                    s1 = sLine1[j].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");
                                    if (s1 != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }
                                }

                                if (nCol > 1)
                                {
                                    // The second record on the row is created only when its first
                                    // cell is non-empty, so a half-filled last row gives a single
                                    // sezione.
                                    if (sLine2[ind + i0].Trim() != "")
                                    {
                                        Sezione = SchedaCDS.CreateElement("sezione");
                                        TipoSezione.AppendChild(Sezione);

                                        // Second-record columns run from ind + i0 up to 2 * ind +
                                        // i0. Their header cells are read at the same positions,
                                        // so the header row must carry a name over each repeated
                                        // column.
                                        for (j = ind + i0; j < 2 * ind + i0; j++)
                                        {
                                            s1 = sLine1[j].Trim();
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace(" ", "_");
                                            s1 = s1.Replace("/", "");
                                            if (s1 != "")
                                            {
                                                eltRoot = (System.Xml.XmlElement)Sezione;
                                                eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                            }
                                        }
                                    }
                                }

                                if (nCol > 2)
                                {
                                    if (sLine2[2 * ind + i0].Trim() != "")
                                    {
                                        Sezione = SchedaCDS.CreateElement("sezione");
                                        TipoSezione.AppendChild(Sezione);

                                        // The third record takes every remaining cell up to the
                                        // end of the row, not only ind cells.
                                        for (j = 2 * ind + i0; j < sLine2.Length; j++)
                                        {
                                            s1 = sLine1[j].Trim();
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace(" ", "_");
                                            s1 = s1.Replace("/", "");
                                            if (s1 != "")
                                            {
                                                eltRoot = (System.Xml.XmlElement)Sezione;
                                                eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                            }
                                        }
                                    }
                                }

                                //leggo le righe fino al nuovo blocco geometrico
                                line = reader.ReadLine();
                                // End of file or a row with fewer than 4 cells ends the table.
                                // line is left on that row for the heading tests that follow.
                                if (line == null)
                                    break;

                                sLine2 = line.Split('\t');
                                if (sLine2 == null || sLine2.Length < 4)
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure in this block shows a message, and control falls through to
                        // the next block with line wherever the reader stopped. The archive blocks
                        // below use the same pattern.
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni c.a.o.\n" + e.Message);
                    }


                    try
                    {

                        // Masonry member section archive, stored as Archivio_Sezioni_aste_muratura
                        // with one sezione per data row. Lines are skipped until the units row,
                        // recognised by '(cm)', and the line after it is the first data row.
                        if (line.Contains("ARCHIVIO SEZIONI ASTE IN MURATURA"))
                        {

                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Archivio_Sezioni_aste_muratura");
                            input.AppendChild(TipoSezione);

                            //salto righe fino ad arrivare ai dati
                            ind = 0;
                            while (ok)
                            {
                                line = reader.ReadLine();

                                if (line == null)
                                {
                                    break;
                                }

                                // ind++ compares the old value and then increments, and it is not
                                // evaluated at all once '(cm)' is found. The search therefore
                                // stops at the 21st line at most; either way, the following line
                                // is taken as the first data row.
                                if (line.Contains("(cm)") || ind++ == 20)
                                {
                                    line = reader.ReadLine();
                                    break;
                                }
                            }

                            // Running out of lines while searching ends the whole parse, not only
                            // this block, because this break sits outside the row loop.
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            // Rows are read by fixed column position instead of through the
                            // header. A row whose first data cell is empty ends the table, as do
                            // end of file and a row with fewer than 4 cells.
                            while (ok)
                            {

                                i = i0;
                                if (sLine2[i].Trim() == "")
                                    break;

                                Sezione = SchedaCDS.CreateElement("sezione");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;

                                // Columns fill fixed attribute names from numero through
                                // sez_arch_n, followed by the two material columns mat_shinf_n and
                                // mat_shsup_n. i moves one cell forward per attribute.
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("binf", sLine2[i++].Trim());
                                eltRoot.SetAttribute("bsup", sLine2[i++].Trim());
                                eltRoot.SetAttribute("scost", sLine2[i++].Trim());
                                eltRoot.SetAttribute("hinf", sLine2[i++].Trim());
                                eltRoot.SetAttribute("hsup", sLine2[i++].Trim());
                                eltRoot.SetAttribute("crit_arch_n", sLine2[i++].Trim());
                                eltRoot.SetAttribute("sez_arch_n", sLine2[i++].Trim());

                                num = sLine2[i].Trim();
                                // Both material numbers are noted in sMaterialiMuratura. Only the
                                // first one (mat_shinf_n) is then looked up in
                                // MaterialiMuraturaCDS.
                                if (!sMaterialiMuratura.Contains("|" + num + "|"))
                                {
                                    sMaterialiMuratura = sMaterialiMuratura + num + "|";
                                }
                                eltRoot.SetAttribute("mat_shinf_n", sLine2[i++].Trim());

                                num_sup = sLine2[i].Trim();
                                eltRoot.SetAttribute("mat_shsup_n", sLine2[i++].Trim());

                                if (!sMaterialiMuratura.Contains("|" + num_sup + "|"))
                                {
                                    sMaterialiMuratura = sMaterialiMuratura + num_sup + "|";
                                }

                                // Find compares num_archivio_CDS by exact string equality, so '3'
                                // and '03' would count as different materials. A missing material
                                // that is neither empty nor '0' is added as a new clMateriale
                                // carrying only its archive number.
                                materiale = MaterialiMuraturaCDS.Find(m => m.num_archivio_CDS == num);

                                if (materiale == null && num != "" && num != "0")
                                {
                                    materiale = new clMateriale();
                                    materiale.num_archivio_CDS = num;
                                    MaterialiMuraturaCDS.Add(materiale);
                                }

                                //leggo le righe fino al nuovo blocco geometrico
                                line = reader.ReadLine();
                                if (line == null)
                                    break;

                                sLine2 = line.Split('\t');
                                if (sLine2 == null || sLine2.Length < 4)
                                    break;
                            }
                        }

                        // This assignment runs on every pass of the main loop, whether or not the
                        // heading matched, so Archivio_materiali_muratura refers to
                        // MaterialiMuraturaCDS as soon as the first pass completes.
                        Archivio_materiali_muratura = MaterialiMuraturaCDS;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio aste muratura.\n" + e.Message);
                    }


                    try
                    {

                        // Steel section archive. The line after the heading selects the sub-table.
                        // Static-property and Eurocode-check sub-tables are not parsed here. A
                        // material-properties sub-table and any other typology are handled by the
                        // two branches below.
                        if (line.Contains("ARCHIVIO SEZIONI IN ACCIAIO"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Archivio_Sezioni_Acciaio");
                            input.AppendChild(TipoSezione);

                            // Reaching end of file right after the heading ends parsing, because
                            // this break is outside any row loop.
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line0 = line;

                            if (!line0.Contains("CARATTERISTICHE STATICHE DEI PROFILI") && !line0.Contains("DATI PER VERIFICHE EUROCODICE"))
                            {
                                if (line0.Contains("CARATTERISTICHE MATERIALE"))
                                {
                                    eltRoot = (System.Xml.XmlElement)TipoSezione;

                                    // An empty caratteristiche_materiale attribute marks that this
                                    // element holds steel material rows and not sections.
                                    eltRoot.SetAttribute("caratteristiche_materiale", "");
                                    line = reader.ReadLine();
                                    sLine1 = line.Split('\t');
                                    line = reader.ReadLine();
                                    sLine2 = line.Split('\t');
                                    // Material properties use a two-line header. Where the second
                                    // line reads 'acciaio' or 'profilat', the two cells are
                                    // joined; for example, 'Tipo' and 'acciaio' give
                                    // 'Tipo_acciaio'. The loop runs to the longer of the two
                                    // lines, so both lines need a cell at every index up to that
                                    // length.
                                    for (j = 0; j < Math.Max(sLine1.Length, sLine2.Length); j++)
                                    {
                                        if (sLine2[j].Trim().ToLower() == "acciaio" || sLine2[j].Trim().ToLower() == "profilat")
                                        {
                                            sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                                        }
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        // Unlike the other end-of-file exits, this one returns
                                        // from the method, so the post-processing, save and file
                                        // deletion below do not run. The finally clause still
                                        // closes the reader.
                                        return;
                                    }

                                    sLine2 = line.Split('\t');
                                    while (ok)
                                    {
                                        // Rows shorter than 5 cells end the material list. The
                                        // test runs before each record, including the first data
                                        // row.
                                        if (sLine2.Length < 5)
                                        {
                                            break;
                                        }

                                        i = i0;

                                        Sezione = SchedaCDS.CreateElement("materiale");
                                        TipoSezione.AppendChild(Sezione);

                                        ind = sLine2.Length;

                                        for (j = i0; j < ind; j++)
                                        {
                                            s1 = sLine1[j].Trim();
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace(" ", "_");
                                            s1 = s1.Replace("/", "");
                                            if (s1 != "")
                                            {
                                                eltRoot = (System.Xml.XmlElement)Sezione;

                                                eltRoot.SetAttribute(s1, sLine2[j].Trim());

                                            }
                                            // num keeps the value of the last column whose cleaned
                                            // name contains 'acciaio', such as the 'Tipo_acciaio'
                                            // built above.
                                            if (s1.ToLower().Contains("acciaio"))
                                            {
                                                num = sLine2[j].Trim();
                                            }
                                        }

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null || sLine2.Length < 4)
                                        {
                                            break;
                                        }

                                    }

                                }
                                else
                                {
                                    // Other typologies. The name comes from the first non-empty of
                                    // the first two cells, and more than three cells on that line
                                    // means two records per row.
                                    sLine2 = line.Split('\t');

                                    s1 = sLine2[0].Trim();
                                    if (s1 == "")
                                        s1 = sLine2[1].Trim();

                                    eltRoot = (System.Xml.XmlElement)TipoSezione;
                                    tipo = s1;
                                    eltRoot.SetAttribute("tipologia", tipo);

                                    //rettangolare
                                    nCol = 1;

                                    if (sLine2.Length > 3)
                                    {
                                        nCol = 2;
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    // sLine1 is the header row. Its leading empty cell, if any,
                                    // sets i0 before the class rename below uses it.
                                    sLine1 = line.Split('\t');

                                    i0 = 0;
                                    if (sLine1[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }


                                    // For a typology whose name contains 'materiale' in any case,
                                    // the fifth data column after the border is renamed
                                    // 'classe_Fe', replacing the printed header.
                                    if (tipo.ToLower().Contains("materiale"))
                                    {
                                        sLine1[i0 + 4] = "classe_Fe";
                                    }


                                    //salto riga vuota verifica
                                    line = reader.ReadLine();
                                    // One line between the header and the data is skipped. End of
                                    // file here ends the whole parse.
                                    if (line == null)
                                    {
                                        break;
                                    }


                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    // i0 is recomputed from the first data row, and the record
                                    // loop uses this value.
                                    sLine2 = line.Split('\t');

                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }

                                    // The element name depends on the original typology text:
                                    // 'materiale' when it contains upper-case 'MATERIALE',
                                    // otherwise 'sezione'. tipo is then reused to hold that
                                    // element name.
                                    s1 = "sezione";
                                    if (tipo.Contains("MATERIALE"))
                                    {
                                        s1 = "materiale";
                                    }
                                    tipo = s1;

                                    while (ok)
                                    {

                                        i = i0;

                                        Sezione = SchedaCDS.CreateElement(tipo);
                                        TipoSezione.AppendChild(Sezione);

                                        // For two records per row, the first record uses cells up
                                        // to (Length - 1) / 2 and the second uses the rest. For
                                        // example, 13 cells give ind = 6, so the records use cells
                                        // i0-5 and 6-12.
                                        ind = sLine2.Length;
                                        if (nCol == 2)
                                        {
                                            ind = (sLine2.Length - 1) / 2;
                                        }
                                        for (j = i0; j < ind; j++)
                                        {
                                            s1 = sLine1[j].Trim();
                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace(" ", "_");
                                            s1 = s1.Replace("/", "");

                                            if (s1 != "")
                                            {
                                                eltRoot = (System.Xml.XmlElement)Sezione;

                                                eltRoot.SetAttribute(s1, sLine2[j].Trim());

                                            }
                                        }

                                        if (nCol > 1)
                                        {
                                            // The second record is created when either of its
                                            // first two cells has text. Its columns run from ind
                                            // to the end of the row and are named by the header at
                                            // the same index.
                                            if (sLine2[ind].Trim() != "" || sLine2[ind + 1].Trim() != "")
                                            {
                                                Sezione = SchedaCDS.CreateElement(tipo);
                                                TipoSezione.AppendChild(Sezione);


                                                for (j = ind; j < sLine2.Length; j++)
                                                {
                                                    s1 = sLine1[j].Trim();
                                                    s1 = s1.Replace(".", "");
                                                    s1 = s1.Replace(" ", "_");
                                                    s1 = s1.Replace("/", "");

                                                    if (s1 != "")
                                                    {
                                                        eltRoot = (System.Xml.XmlElement)Sezione;

                                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());

                                                    }
                                                }
                                            }

                                        }

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null || sLine2.Length < 4)
                                        {
                                            break;
                                        }

                                    }

                                }

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni acciaio\n" + e.Message);
                    }


                    try
                    {

                        // Timber material table. Three lines are skipped, the fourth is the header
                        // and the fifth the units line, and data starts on the sixth. Each data
                        // row becomes one materiale under Caratteristiche_Materiale_Legno.
                        if (line.Contains("CARATTERISTICHE MATERIALE LEGNO"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Caratteristiche_Materiale_Legno");
                            input.AppendChild(TipoSezione);

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine1 = line.Split('\t');

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            // Units are detected by substring on the units line. An absent unit
                            // leaves UM_resist or UM_gamma empty rather than missing, so readers
                            // of the XML can always look the attribute up.
                            s1 = "N/mmq";
                            if (!line.Contains("N/mmq"))
                            {
                                s1 = "";
                            }


                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("UM_resist", s1);

                            s1 = "kg/mc";
                            if (!line.Contains("kg/mc"))
                            {
                                s1 = "";
                            }

                            eltRoot.SetAttribute("UM_gamma", s1);


                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {

                                i = i0;

                                // Unlike most blocks, values are written even when empty here,
                                // because only the header name is tested before SetAttribute.
                                Sezione = SchedaCDS.CreateElement("materiale");
                                TipoSezione.AppendChild(Sezione);

                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    s1 = sLine1[j].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");

                                    // Header fragments are mapped to full names: 'ficaz' becomes
                                    // 'classe', 'di' becomes 'classe_serv' and 'Lung' becomes
                                    // 'R_L_spl'. Commas are removed beforehand, so the comparison
                                    // is made on the cleaned text.
                                    if (s1 == "ficaz")
                                    {
                                        s1 = "classe";
                                    }
                                    if (s1 == "di")
                                    {
                                        s1 = "classe_serv";
                                    }
                                    if (s1 == "Lung")
                                    {
                                        s1 = "R_L_spl";
                                    }

                                    if (s1 != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;

                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());

                                    }
                                }

                                // num takes the value of the record's Mat column just written. The
                                // row therefore needs a column whose cleaned header is exactly
                                // 'Mat'.
                                num = Sezione.Attributes.GetNamedItem("Mat").Value;

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                    break;

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio caratteristiche materiale legno\n" + e.Message);
                    }


                    try
                    {

                        // Generic materials, stored as Caratteristiche_Materiali_Generici. One
                        // line after the heading is skipped, the next is the header, the next the
                        // units line, and data starts after that.
                        if (line.Contains("CARATTERISTICHE MATERIALI GENERICI"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Caratteristiche_Materiali_Generici");
                            input.AppendChild(TipoSezione);

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine1 = line.Split('\t');

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            // UM is the eighth cell (index 7) of the units line, so that line
                            // needs at least eight cells.
                            s1 = sLine2[7].Trim();

                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("UM", s1);

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {

                                i = i0;

                                Sezione = SchedaCDS.CreateElement("materiale");
                                TipoSezione.AppendChild(Sezione);

                                // Each cell from i0 on is named by the header at the same index.
                                // As in the timber block, empty values are still written.
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    s1 = sLine1[j].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");
                                    s1 = s1.Replace(",", "");

                                    if (s1 == "veri")
                                        s1 = "verifica";


                                    if (s1 == "Lung")
                                    {
                                        s1 = "R_L_spl";
                                    }


                                    // Headers repeated further right get distinct names so
                                    // SetAttribute does not overwrite the first value. 'E' beyond
                                    // column 8 becomes 'Ec', 'fy' beyond 9 becomes 'fyc', and 'fu'
                                    // and 'EpsU' beyond 10 become 'fuc' and 'EpsUc'. For example,
                                    // an 'E' header at index 12 is stored as Ec, while one at
                                    // index 5 stays E.
                                    if (s1 == "E" && j > 8)
                                    {
                                        s1 = "Ec";
                                    }

                                    if (s1 == "fy" && j > 9)
                                    {
                                        s1 = "fyc";
                                    }

                                    if (s1 == "fu" && j > 10)
                                    {
                                        s1 = "fuc";
                                    }

                                    if (s1 == "EpsU" && j > 10)
                                    {
                                        s1 = "EpsUc";
                                    }

                                    if (s1 != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;

                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());

                                    }
                                }

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio caratteristiche materiali generici\n" + e.Message);
                    }


                    try
                    {

                        // Plate material matrix. A header line and a units line are followed by
                        // the data rows, one materiale per row.
                        if (line.Contains("ARCHIVIO MATERIALI PIASTRE: MATRICE ELASTICA"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Archivio_materiali_piastre_matrice_elastica");
                            input.AppendChild(TipoSezione);


                            //leggo dati tipologia sezioni 
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine1 = line.Split('\t');

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            // UM is taken from the eleventh cell (index 10) of the units line.
                            s1 = sLine2[10].Trim();

                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("UM", s1);


                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {

                                i = i0;

                                Sezione = SchedaCDS.CreateElement("materiale");
                                TipoSezione.AppendChild(Sezione);

                                // From the second data column on, the header one position to the
                                // left is used. With i0 = 1, cells 1 and 2 both take header 1,
                                // cell 3 takes header 2, and so on. A header reading 'materiale'
                                // in any case is renamed 'numero'.
                                ind = 0;
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (j > i0)
                                        ind = 1;
                                    s1 = sLine1[j - ind].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");
                                    s1 = s1.Replace("'", "");
                                    s1 = s1.Replace("*", "");

                                    if (s1.ToLower() == "materiale")
                                        s1 = "numero";

                                    // Empty values are skipped here. Where two cells share a
                                    // header through the shift, an empty one therefore does not
                                    // clear a value already written.
                                    if (s1 != "" && sLine2[j].Trim() != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }
                                }

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }


                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio materiali piastre matrice elastica\n" + e.Message);
                    }


                    try
                    {

                        // Shell sections, stored as Archivio_Sezioni_Shells. The header line comes
                        // right after the heading, one line is skipped, and the next is the first
                        // data row.
                        if (line.Contains("ARCHIVIO SEZIONI SHELLS"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Archivio_Sezioni_Shells");
                            input.AppendChild(TipoSezione);

                            //leggo dati tipologia sezioni 
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine1 = line.Split('\t');

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {

                                i = i0;

                                Sezione = SchedaCDS.CreateElement("sezione");
                                TipoSezione.AppendChild(Sezione);

                                // Here the header shift starts after the third data column. With
                                // i0 = 1, cells 1-3 use headers 1-3, cell 4 reuses header 3, cell
                                // 5 takes header 4, and so on. 'sezione' becomes 'numero' and
                                // 'tipo' becomes 'Mat'.
                                ind = 0;
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (j > i0 + 2)
                                        ind = 1;
                                    s1 = sLine1[j - ind].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");
                                    s1 = s1.Replace("'", "");
                                    s1 = s1.Replace("*", "");

                                    if (s1.ToLower() == "sezione")
                                        s1 = "numero";
                                    if (s1.ToLower() == "tipo")
                                        s1 = "Mat";

                                    if (s1 != "" && sLine2[j].Trim() != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }
                                }

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }


                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio sezioni shells\n" + e.Message);
                    }


                    try
                    {
                        // Load types are stored twice: as carico elements holding the data, and as
                        // a display tabella of type 'archivio tipologie di carico' titled with the
                        // heading text without tabs.
                        if (line.Contains("ARCHIVIO TIPOLOGIE DI CARICO"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Archivio_Tipologie_Carico");
                            input.AppendChild(TipoSezione);

                            tabella = SchedaCDS.CreateElement("tabella");
                            tabelle.AppendChild(tabella);

                            eltRoot = (System.Xml.XmlElement)tabella;

                            eltRoot.SetAttribute("tipo", "archivio tipologie di carico");

                            s1 = line.Replace("\t", "").Trim();

                            eltRoot.SetAttribute("titolo", s1);

                            sLine2 = line.Split('\t');
                            // Display rows are added in order: the heading itself, the next line,
                            // the column header (also kept as sLine1), the units line, and then
                            // each data row.
                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                            //leggo intestazione tabella
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);
                            sLine1 = line.Split('\t');

                            //leggo unità misura
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                            // UM is the fourth cell (index 3) of the units line. The line after it
                            // is the first data row, and its border offset is stored on the table
                            // as 'fincatura'.
                            s1 = sLine2[3];

                            eltRoot = (System.Xml.XmlElement)TipoSezione;
                            eltRoot.SetAttribute("UM", s1.Trim());

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            eltRoot = (System.Xml.XmlElement)tabella;
                            eltRoot.SetAttribute("fincatura", i0.ToString());

                            while (ok)
                            {
                                i = i0;

                                Sezione = SchedaCDS.CreateElement("carico");
                                TipoSezione.AppendChild(Sezione);

                                // ind stays 0 on both branches, so each cell uses the header at
                                // its own index.
                                ind = 0;
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (j > i0)
                                        ind = 0;

                                    s1 = sLine1[j - ind].Trim();

                                    // The 'Car.' test looks at the raw header, before dots are
                                    // stripped. A 'Car.' past column 8 becomes 'An_car'. An
                                    // earlier one is cleaned to 'car' and renamed 'numero'.
                                    if (sLine1[j].Trim() == "Car." && j > 8)
                                    {
                                        s1 = "An_car";
                                    }

                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");
                                    s1 = s1.Replace("'", "");
                                    s1 = s1.Replace("*", "");

                                    if (s1.ToLower() == "car")
                                        s1 = "numero";


                                    // Header fragments are expanded: 'strut' becomes 'peso_p',
                                    // 'nonstru' becomes 'permanente', 'bile' becomes 'variabile',
                                    // 'destinaz' becomes 'dest_uso', and anything containing
                                    // 'descr' becomes 'descrizione'.
                                    if (s1.ToLower() == "strut")
                                        s1 = "peso_p";

                                    if (s1.ToLower() == "nonstru")
                                        s1 = "permanente";

                                    if (s1.ToLower() == "bile")
                                        s1 = "variabile";

                                    if (s1.ToLower() == "destinaz")
                                        s1 = "dest_uso";

                                    if (s1.ToLower() == "car")
                                        s1 = "anal_car_num";

                                    if (s1.ToLower().Contains("descr"))
                                        s1 = "descrizione";

                                    // Empty values are not written, so a blank cell leaves the
                                    // attribute absent instead of empty.
                                    if (s1 != "" && sLine2[j].Trim() != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }

                                    // A header containing 'psi' also takes the next cell as the
                                    // record's description. The last psi column therefore needs a
                                    // cell after it in the row.
                                    if (s1.ToLower().Contains("psi"))
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute("descrizione", sLine2[j + 1].Trim());
                                    }
                                }

                                line = reader.ReadLine();

                                if (sLine2 == null)
                                    break;


                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }

                                // A row is added to the display table only after it passes the
                                // length test, so the row that ends the table is not mirrored.
                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio tipologie di carico\n" + e.Message);
                    }

                    try
                    {
                        // Design criteria. The line after the heading is both the first display
                        // row and the source of the table type. The type is the second cell (third
                        // with a border), or 'Criteri_SLU_SLE' when the line contains the
                        // limit-state title, or 'OPENSEES' when the line mentions opensees in any
                        // case.
                        if (line.Contains("CRITERI DI PROGETTO"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Criteri_Progetto");
                            input.AppendChild(TipoSezione);

                            // The display table is typed 'criteri di progetto' and titled with the
                            // heading without tabs. The header, units and data lines are all
                            // mirrored as rows.
                            tabella = SchedaCDS.CreateElement("tabella");
                            tabelle.AppendChild(tabella);

                            eltRoot = (System.Xml.XmlElement)tabella;

                            eltRoot.SetAttribute("tipo", "criteri di progetto");

                            s1 = line.Replace("\t", "").Trim();

                            eltRoot.SetAttribute("titolo", s1);

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine1 = line.Split('\t');

                            xTabella_add_row(tabella, ref SchedaCDS, sLine1);

                            s1 = sLine1[1];

                            if (sLine1[0].Trim() == "")
                            {
                                s1 = sLine1[2];
                            }

                            // The limit-state title is compared with all spaces removed, so it
                            // matches whether or not its letters are spaced out.
                            if (line.Replace(" ", "").Contains("STATILIMITEULTIMIEDIESERCIZIO"))
                            {
                                s1 = "Criteri_SLU_SLE";
                            }

                            if (line.ToLower().Contains("opensees"))
                            {
                                s1 = "OPENSEES";
                            }

                            eltRoot.SetAttribute("tipotab", s1);

                            // A table mentioning the Winkler constant is treated as geotechnical
                            // criteria. 'geotecnica' replaces tipotab and is set as 'elementi' on
                            // both the criteria element and the table.
                            if (line.Contains("COSTANTE WINKLER"))
                            {
                                s1 = "geotecnica";
                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("tipotab", s1);

                                ind = 3;
                                eltRoot = (System.Xml.XmlElement)TipoSezione;
                                eltRoot.SetAttribute("elementi", s1.Trim());
                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("elementi", s1.Trim());

                                //intestazione tabella
                                line = reader.ReadLine();

                                sLine1 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine1);

                                //leggo unità misura
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                // UM is the second cell (index 1) of the units line.
                                s1 = sLine2[1];

                                eltRoot = (System.Xml.XmlElement)TipoSezione;

                                eltRoot.SetAttribute("UM", s1.Trim());

                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                i0 = 0;
                                if (sLine2[0].Trim() == "")
                                {
                                    i0 = 1;
                                }

                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("fincatura", i0.ToString());

                                while (ok)
                                {
                                    // Criteria are laid out three per row, each four cells wide,
                                    // and record j starts at i = i0 + 4j. Its three values come
                                    // from cells z + i for z = i0 to i0 + 2 and are named by
                                    // header cells z + i0. With i0 = 1 and j = 1: i = 5, the
                                    // values come from cells 6-8 and the names from header cells
                                    // 2-4.
                                    for (j = 0; j < 3; j++)
                                    {
                                        i = i0 + 4 * j;
                                        if (sLine2[i].Trim() == "")
                                            continue;

                                        // Each group whose first cell has text becomes its own
                                        // criterio element. An empty group is skipped without
                                        // ending the table.
                                        Sezione = SchedaCDS.CreateElement("criterio");
                                        TipoSezione.AppendChild(Sezione);

                                        //esiste bug in cds dove la prima colonna non è allineata
                                        for (z = i0; z < i0 + 3; z++)
                                        {

                                            s1 = sLine1[z + i0].Trim();

                                            s1 = s1.Replace(".", "");
                                            s1 = s1.Replace(" ", "_");
                                            s1 = s1.Replace("/", "");

                                            s1 = s1.Replace(",", "");
                                            s1 = s1.Replace("'", "");
                                            s1 = s1.Replace("*", "");


                                            if (s1 != "")
                                            {
                                                eltRoot = (System.Xml.XmlElement)Sezione;
                                                eltRoot.SetAttribute(s1, sLine2[z + i].Trim());
                                            }
                                        }
                                    }

                                    //leggo le righe fino al nuovo blocco geometrico
                                    line = reader.ReadLine();
                                    if (line == null || sLine2 == null)
                                        break;

                                    sLine2 = line.Split('\t');
                                    // Rows in this branch are mirrored into the display table only
                                    // after passing the length test.
                                    if (sLine2.Length < 4)
                                        break;

                                    xTabella_add_row(tabella, ref SchedaCDS, sLine2);
                                }
                            }
                            else
                            {
                                tipo = s1.Trim();
                                eltRoot = (System.Xml.XmlElement)TipoSezione;

                                // elementi stores the table type found above: 'Criteri_SLU_SLE',
                                // 'OPENSEES', or the printed label.
                                eltRoot.SetAttribute("elementi", tipo);


                                //intestazione tabella
                                line = reader.ReadLine();

                                sLine1 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine1);

                                //unità di misura
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                // This step is skipped when the units line is a dashed rule or the
                                // table is OPENSEES. Otherwise each header is joined to its unit,
                                // except headers containing mod, gamma or elem. Then '%' becomes
                                // 'perc', and '--', dots and '/cmq' are removed. For example,
                                // 'Rck' over 'kg/cmq' gives 'Rck_kg/cmq' and then 'Rck_kg'.
                                if (!line.Contains("-----------") && tipo != "OPENSEES")
                                {
                                    for (j = 0; j < Math.Min(sLine1.Length, sLine2.Length); j++)
                                    {

                                        if (!(sLine1[j].ToLower().Contains("mod") || sLine1[j].ToLower().Contains("gamma") || sLine1[j].ToLower().Contains("elem")))
                                        {
                                            sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                                        }

                                        sLine1[j] = sLine1[j].Replace("%", "perc");
                                        sLine1[j] = sLine1[j].Replace("--", "");
                                        sLine1[j] = sLine1[j].Replace(".", "");


                                        sLine1[j] = sLine1[j].Replace("/cmq", "");



                                        // s1 keeps the last unit cell containing 'N/' or 'kg/cmq'.
                                        // The checks below overwrite it when the units line holds
                                        // one of three known units.
                                        if (sLine2[j].Contains("N/"))
                                        {
                                            s1 = sLine2[j];
                                        }
                                        if (sLine2[j].Contains("kg/cmq"))
                                        {
                                            s1 = sLine2[j];
                                        }
                                    }
                                }

                                // For the OPENSEES type, the printed header is replaced by a fixed
                                // list of 26 column names, placed from index 0 regardless of the
                                // border offset.
                                if (tipo == "OPENSEES")
                                {
                                    sLine1 = new string[] { "Crit_Nro", "Tipo_Elem", "tipo_CLS", "Tipo_Acc", "fcm", "fcr", "fct", "fct0", "fsm", "Ect", "Es", "ec0", "ecu", "ect0", "ectu", "eyu", "Lamda", "Beta", "Cincr_b", "Cincr_a1", "Cincr_a2", "Cincr_a3", "Cincr_a4", "Par_R0", "Param_cR1", "Param_cR2" };
                                }



                                // The three checks run in the order kg/cmq, daN/cmq, N/mmq. When
                                // several units appear on the line, the last match wins, so N/mmq
                                // takes precedence.
                                if (line.Contains("kg/cmq"))
                                {
                                    s1 = "kg/cmq";
                                }
                                if (line.Contains("daN/cmq"))
                                {
                                    s1 = "daN/cmq";
                                }
                                if (line.Contains("N/mmq"))
                                {
                                    s1 = "N/mmq";
                                }

                                eltRoot = (System.Xml.XmlElement)TipoSezione;


                                eltRoot.SetAttribute("UM", s1.Trim());


                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');
                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                i0 = 0;
                                // fincatura on the display table records the border offset of the
                                // first data row.
                                if (sLine2[0].Trim() == "")
                                {
                                    i0 = 1;
                                }

                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("fincatura", i0.ToString());


                                while (ok)
                                {
                                    i = i0;

                                    Sezione = SchedaCDS.CreateElement("criterio");
                                    TipoSezione.AppendChild(Sezione);

                                    ind = 0;
                                    // Columns beyond the shorter of the header and the row are
                                    // ignored. ind stays 0, so each cell uses the header at its
                                    // own index.
                                    for (j = i0; j < Math.Min(sLine1.Length, sLine2.Length); j++)
                                    {

                                        if (j > i0)
                                            ind = 0;

                                        s1 = sLine1[j - ind].Trim();

                                        s1 = s1.Replace(".", "");
                                        s1 = s1.Replace(" ", "_");
                                        s1 = s1.Replace("/", "");

                                        s1 = s1.Replace(",", "");
                                        s1 = s1.Replace("'", "");
                                        s1 = s1.Replace("*", "");

                                        if (s1 != "" && sLine2[j].Trim() != "")
                                        {
                                            eltRoot = (System.Xml.XmlElement)Sezione;
                                            eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                        }
                                    }

                                    //leggo le righe fino al nuovo blocco geometrico
                                    line = reader.ReadLine();
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    // Here a row is mirrored into the display table before the
                                    // length test, so the row that ends the table is included in
                                    // it.
                                    xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                    if (sLine2.Length < 4)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input criteri di progetto\n" + e.Message);
                    }

                    try
                    {

                        // Reinforced-concrete shell materials. The line after the heading selects
                        // a properties table, a design-criteria table, or neither. The element
                        // created just below is never appended; each branch creates and appends
                        // its own element.
                        if (line.Contains("MATERIALI SHELL IN C.A."))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            tabella = SchedaCDS.CreateElement("tabella");
                            tabelle.AppendChild(tabella);

                            eltRoot = (System.Xml.XmlElement)tabella;

                            // The display table is typed 'criteri di progetto' like the design
                            // criteria table and is titled with the heading without tabs.
                            eltRoot.SetAttribute("tipo", "criteri di progetto");

                            s1 = line.Replace("\t", "").Trim();

                            eltRoot.SetAttribute("titolo", s1);

                            TipoSezione = SchedaCDS.CreateElement("Archivio_Materiali_Shells_CA");

                            //leggo dati 
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');

                            xTabella_add_row(tabella, ref SchedaCDS, sLine2);


                            // Properties sub-table. It is marked 'shell_caratteristiche' with page
                            // autofit, and its records go into
                            // Archivio_Materiali_Shells_CA_caratterisiche.
                            if (line.Contains("CARATTERISTICHE"))
                            {
                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("tipotab", "shell_caratteristiche");
                                eltRoot.SetAttribute("autofit", "page");

                                TipoSezione = SchedaCDS.CreateElement("Archivio_Materiali_Shells_CA_caratterisiche");
                                input.AppendChild(TipoSezione);

                                //leggo intestazioni
                                line = reader.ReadLine();

                                sLine1 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine1);

                                //leggo unità misure
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');


                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                i0 = 0;
                                if (sLine2[0].Trim() == "")
                                {
                                    i0 = 1;
                                }

                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("fincatura", i0.ToString());

                                // UM is the unit cell at i0 + 4. A header is joined to its unit
                                // only when that unit cell contains neither this UM nor '(cm)'.
                                // Any header containing 'Mat' becomes 'numero'.
                                s1 = sLine2[4 + i0];
                                s1 = s1.Trim();
                                eltRoot = (System.Xml.XmlElement)TipoSezione;

                                eltRoot.SetAttribute("UM", s1);

                                for (j = 0; j < Math.Min(sLine1.Length, sLine2.Length); j++)
                                {
                                    // For example, with UM 'N/mmq', a header over 'N/mmq' or
                                    // '(cm)' keeps its name, while 'Tipo' over 'a' becomes
                                    // 'Tipo_a'.
                                    if (!(sLine2[j].Contains(s1) || sLine2[j].Contains("(cm)")))
                                    {
                                        sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                                    }

                                    if (sLine1[j].Contains("Mat"))
                                    {
                                        sLine1[j] = "numero";
                                    }

                                }

                                //leggo prima riga dati
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);


                                while (ok)
                                {
                                    i = i0;

                                    Sezione = SchedaCDS.CreateElement("materiale");
                                    TipoSezione.AppendChild(Sezione);

                                    ind = 0;
                                    for (j = i0; j < sLine2.Length; j++)
                                    {
                                        s1 = sLine1[j - ind].Trim();
                                        s1 = s1.Replace(".", "");
                                        s1 = s1.Replace(" ", "_");


                                        s1 = s1.Replace("/", "");
                                        // Dashes are also removed from names in this table, along
                                        // with the usual dots, spaces, slashes, commas, quotes and
                                        // asterisks.
                                        s1 = s1.Replace("-", "");
                                        s1 = s1.Replace(",", "");
                                        s1 = s1.Replace("'", "");
                                        s1 = s1.Replace("*", "");

                                        if (s1.ToLower() == "materiale")
                                            s1 = "numero";


                                        if (s1 != "" && sLine2[j].Trim() != "")
                                        {
                                            eltRoot = (System.Xml.XmlElement)Sezione;
                                            eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                        }
                                    }


                                    line = reader.ReadLine();
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2.Length < 4)
                                    {
                                        break;
                                    }


                                    xTabella_add_row(tabella, ref SchedaCDS, sLine2);
                                }
                            }

                            // Criteria sub-table, marked 'shell_criteri' and stored as
                            // Archivio_Materiali_Shells_CA_Criteri_SLU_SLE. This test runs on line
                            // as the properties branch left it, when that branch ran.
                            if (line.Contains("C R I T E R I   P E R   I L   C A L C O L O "))
                            {
                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("tipotab", "shell_criteri");


                                TipoSezione = SchedaCDS.CreateElement("Archivio_Materiali_Shells_CA_Criteri_SLU_SLE");
                                input.AppendChild(TipoSezione);

                                //leggo intestazioni
                                line = reader.ReadLine();

                                sLine1 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine1);

                                //leggo unità misure
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');


                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);

                                i0 = 0;
                                if (sLine2[0].Trim() == "")
                                {
                                    i0 = 1;
                                }

                                eltRoot = (System.Xml.XmlElement)tabella;
                                eltRoot.SetAttribute("fincatura", i0.ToString());

                                // UM is the unit cell at i0 + 2, with dashes removed.
                                s1 = sLine2[i0 + 2];
                                s1 = s1.Replace("-", "");
                                s1 = s1.Trim();
                                eltRoot = (System.Xml.XmlElement)TipoSezione;

                                eltRoot.SetAttribute("UM", s1);


                                ind = 0;

                                // Successive 'Spo' headers get the suffixes rar, fre, per and vis
                                // in order, so the first becomes 'Spo_rar' and the third
                                // 'Spo_per'. At most four such headers fit the suffix list. sLine2
                                // only borrows the list and is overwritten by the next read. 'At'
                                // and 'Mt' are widened to 'At_Ac' and 'Mt_Mtu'.
                                sLine2 = new string[] { "rar", "fre", "per", "vis" };

                                for (j = 0; j < sLine1.Length; j++)
                                {
                                    if (sLine1[j] == "Spo")
                                    {
                                        sLine1[j] = sLine1[j].Trim() + "_" + sLine2[ind++].Trim();
                                    }

                                    if (sLine1[j] == "At")
                                    {
                                        sLine1[j] = "At_Ac";
                                    }

                                    if (sLine1[j] == "Mt")
                                    {
                                        sLine1[j] = "Mt_Mtu";
                                    }
                                }

                                //leggo prima riga dati
                                line = reader.ReadLine();

                                sLine2 = line.Split('\t');

                                xTabella_add_row(tabella, ref SchedaCDS, sLine2);


                                while (ok)
                                {
                                    i = i0;

                                    Sezione = SchedaCDS.CreateElement("materiale");
                                    TipoSezione.AppendChild(Sezione);

                                    ind = 0;
                                    for (j = i0; j < sLine2.Length; j++)
                                    {
                                        s1 = sLine1[j - ind].Trim();
                                        s1 = s1.Replace(".", "");
                                        s1 = s1.Replace(" ", "_");
                                        s1 = s1.Replace("/", "");

                                        s1 = s1.Replace(",", "");
                                        s1 = s1.Replace("'", "");
                                        s1 = s1.Replace("*", "");

                                        // 'sezione' in any case becomes 'numero'. Empty values are
                                        // not written.
                                        if (s1.ToLower() == "sezione")
                                            s1 = "numero";


                                        if (s1 != "" && sLine2[j].Trim() != "")
                                        {
                                            eltRoot = (System.Xml.XmlElement)Sezione;
                                            eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                        }
                                    }


                                    line = reader.ReadLine();
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2.Length < 4)
                                    {
                                        break;
                                    }


                                    xTabella_add_row(tabella, ref SchedaCDS, sLine2);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input archivio materialòi shells c.a.\n" + e.Message);
                    }

                    try
                    {
                        // First masonry pier table, for headings marked 1/2 or 1/3. One line is
                        // skipped, then come the header and the units line. Each data row becomes
                        // a muratura element.
                        if (line.Contains("DATI MASCHI MURARI 1/2") || line.Contains("DATI MASCHI MURARI 1/3"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Dati_Maschi_Murari_1");
                            input.AppendChild(TipoSezione);


                            //salto riga quota
                            line = reader.ReadLine();

                            line = reader.ReadLine();

                            sLine1 = line.Split('\t');

                            //leggo unità misura
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');

                            // UM is the fourth cell (index 3) of the units line.
                            s1 = sLine2[3];
                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("UM", s1.Trim());

                            //leggo resistenze
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');
                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {
                                i = i0;

                                Sezione = SchedaCDS.CreateElement("muratura");
                                TipoSezione.AppendChild(Sezione);

                                ind = 0;
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (j > i0)
                                        ind = 0;
                                    s1 = sLine1[j - ind].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");
                                    s1 = s1.Replace("'", "");
                                    s1 = s1.Replace("*", "");

                                    // Short headers are expanded: 'mat' becomes 'numero', and
                                    // reinforcement columns get frp_ or cam_ prefixes (for example
                                    // 'gram' becomes 'frp_gram' and 'larg' becomes 'cam_larg').
                                    // Empty values are still written, because only the header is
                                    // tested.
                                    if (s1.ToLower() == "mat")
                                        s1 = "numero";

                                    if (s1.ToLower() == "re")
                                        s1 = "frp_rete";

                                    if (s1.ToLower() == "eul")
                                        s1 = "frp_eul_perc";

                                    if (s1.ToLower() == "descrizione")
                                        s1 = "frp_descrizione";

                                    if (s1.ToLower() == "tipofibra")
                                        s1 = "frp_tipofibra";

                                    if (s1.ToLower() == "gram")
                                        s1 = "frp_gram";
                                    if (s1.ToLower() == "magl")
                                        s1 = "frp_magl";
                                    if (s1.ToLower() == "traz")
                                        s1 = "frp_traz";
                                    if (s1.ToLower() == "sner")
                                        s1 = "cam_sner";
                                    if (s1.ToLower() == "rott")
                                        s1 = "cam_rott";
                                    if (s1.ToLower() == "nm")
                                        s1 = "cam_nmp";
                                    if (s1.ToLower() == "sp")
                                        s1 = "cam_sp";
                                    if (s1.ToLower() == "larg")
                                        s1 = "cam_larg";
                                    if (s1.ToLower() == "intx")
                                        s1 = "cam_intX";
                                    if (s1.ToLower() == "inty")
                                        s1 = "cam_intY";

                                    if (s1 != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }
                                }

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }


                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 1/2.\n" + e.Message);
                    }


                    try
                    {
                        // Second masonry pier table (part 2/3). It is stored both as muratura
                        // elements and as a hand-built display table named
                        // archivio_materiali_muratura_23 with a fixed title.
                        if (line.Contains("DATI MASCHI MURARI 2/3"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Dati_Maschi_Murari_2_3");
                            input.AppendChild(TipoSezione);

                            tabella = SchedaCDS.CreateElement("tabella");
                            tabelle.AppendChild(tabella);

                            // The heading text without tabs becomes the first display cell, in
                            // bold, size 12, merged across 100 columns.
                            s1 = line.Replace("\t", "");


                            eltRoot = (System.Xml.XmlElement)tabella;

                            eltRoot.SetAttribute("tipo", "archivio_materiali_muratura");
                            eltRoot.SetAttribute("nome", "archivio_materiali_muratura_23");

                            eltRoot.SetAttribute("titolo", "COEFFICIENTI CORRETTIVI DEL MATERIALE DI BASE DI MURATURE ESISTENTI ");

                            //intestazione tabella
                            tr = SchedaCDS.CreateElement("tr");
                            tabella.AppendChild(tr);

                            td = SchedaCDS.CreateElement("td");
                            tr.AppendChild(td);
                            td.InnerText = s1;

                            eltRoot = (System.Xml.XmlElement)td;

                            eltRoot.SetAttribute("font", "bold");
                            eltRoot.SetAttribute("size", "12");
                            eltRoot.SetAttribute("merge", "100");


                            //leggo esempi di tipologie di muratura
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');

                            sLine1 = line.Split('\t');

                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            // fincatura is taken from the examples line and stored on the table.
                            eltRoot = (System.Xml.XmlElement)tabella;
                            eltRoot.SetAttribute("fincatura", i0.ToString());


                            //inserisco tabella esempi
                            tr = SchedaCDS.CreateElement("tr");
                            tabella.AppendChild(tr);

                            // The examples line becomes one display row of its non-empty cells. It
                            // is also copied into sLine1, but that copy is replaced before use.
                            for (i = i0; i < sLine2.Length; i++)
                            {
                                if (sLine2[i].Trim() == "")
                                    continue;

                                td = SchedaCDS.CreateElement("td");
                                tr.AppendChild(td);
                                td.InnerText = sLine2[i].Trim();
                            }
                            // After the loop, td is the last cell created, which is the one marked
                            // to merge across.
                            eltRoot = (System.Xml.XmlElement)td;
                            eltRoot.SetAttribute("merge", "100");


                            //inserisco esempi;
                            for (w = i0; w < 2; w++)
                            {
                                // This loop runs 2 - i0 times: twice without a border, once with
                                // one. Each pass adds the next line as a row of its non-empty
                                // cells. The last line read here becomes the header.
                                line = reader.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                sLine2 = line.Split('\t');

                                tr = SchedaCDS.CreateElement("tr");
                                tabella.AppendChild(tr);

                                for (i = i0; i < sLine2.Length; i++)
                                {
                                    if (sLine2[i].Trim() == "")
                                        continue;

                                    td = SchedaCDS.CreateElement("td");
                                    tr.AppendChild(td);
                                    td.InnerText = sLine2[i].Trim();
                                }
                            }

                            //intestazione tabella
                            sLine1 = line.Split('\t');

                            //leggo unità misura
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');
                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            // Each non-empty header is joined to its unit and cleaned: dots are
                            // removed, '(' becomes '_' and ')' is dropped. For example, 'Coef'
                            // over '(a)' gives 'Coef__a'. Any result starting with 'mat_' in any
                            // case becomes 'numero', which is the key trova_muratura matches on.
                            for (w = i0; w < sLine1.Length; w++)
                            {
                                if (sLine1[w].Trim() == "")
                                {
                                    continue;
                                }

                                sLine1[w] = sLine1[w].Trim() + "_" + sLine2[w].Trim();
                                sLine1[w] = sLine1[w].Replace(".", "");
                                sLine1[w] = sLine1[w].Replace("(", "_");
                                sLine1[w] = sLine1[w].Replace(")", "");

                                if (sLine1[w].ToLower().StartsWith("mat_"))
                                {
                                    sLine1[w] = "numero";
                                }
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            while (ok)
                            {
                                tr = SchedaCDS.CreateElement("tr");
                                tabella.AppendChild(tr);

                                Sezione = SchedaCDS.CreateElement("muratura");
                                TipoSezione.AppendChild(Sezione);

                                // Each data row fills a display row (non-empty cells only) and a
                                // muratura element (every cell under a non-empty header, even when
                                // the value is empty). The header already carries its units, so no
                                // renaming happens here.
                                for (w = 0; w < sLine2.Length; w++)
                                {
                                    if (sLine2[w].Trim() != "")
                                    {
                                        td = SchedaCDS.CreateElement("td");
                                        tr.AppendChild(td);
                                        td.InnerText = sLine2[w].Trim();
                                    }


                                    if (sLine1[w].Trim() != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(sLine1[w].Trim(), sLine2[w].Trim());
                                    }
                                }

                                i = i0;

                                ind = 0;

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }


                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 2/3.\n" + e.Message);
                    }


                    try
                    {
                        // Third masonry pier table (parts 2/2 or 3/3). One line is skipped, then
                        // come the header and the units line. UM is 'kg/cmq' when the units line
                        // contains it, otherwise 'N/mmq' when present, otherwise empty.
                        if (line.Contains("DATI MASCHI MURARI 2/2") || line.Contains("DATI MASCHI MURARI 3/3"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }

                            TipoSezione = SchedaCDS.CreateElement("Dati_Maschi_Murari_3");
                            input.AppendChild(TipoSezione);


                            //salto riga quota
                            line = reader.ReadLine();

                            line = reader.ReadLine();

                            sLine1 = line.Split('\t');

                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');

                            s1 = "";
                            if (line.Contains("N/mmq"))
                            {
                                s1 = "N/mmq";
                            }

                            if (line.Contains("kg/cmq"))
                            {
                                s1 = "kg/cmq";
                            }


                            eltRoot = (System.Xml.XmlElement)TipoSezione;

                            eltRoot.SetAttribute("UM", s1.Trim());

                            //identifico le classi
                            for (j = 0; j < sLine2.Length; j++)
                            {

                                // Only headers mentioning 'classe' are joined to their unit cell;
                                // for example, 'Classe' over 'CLS' gives 'Classe_CLS'.
                                if (sLine1[j].ToLower().Contains("classe"))
                                {
                                    sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                                }

                            }

                            //leggo resistenze
                            line = reader.ReadLine();

                            sLine2 = line.Split('\t');
                            i0 = 0;
                            if (sLine2[0].Trim() == "")
                            {
                                i0 = 1;
                            }

                            while (ok)
                            {
                                i = i0;

                                Sezione = SchedaCDS.CreateElement("muratura");
                                TipoSezione.AppendChild(Sezione);

                                ind = 0;
                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (j > i0)
                                        ind = 0;
                                    s1 = sLine1[j - ind].Trim();
                                    s1 = s1.Replace(".", "");
                                    s1 = s1.Replace(" ", "_");
                                    s1 = s1.Replace("/", "");

                                    s1 = s1.Replace(",", "");
                                    s1 = s1.Replace("'", "");
                                    s1 = s1.Replace("*", "");

                                    if (s1.ToLower() == "mat")
                                        s1 = "numero";

                                    // Steel mesh, tie and prestress columns get the rete_acciaio_,
                                    // tirante_ and precomp_ prefixes; for example, 'fi' becomes
                                    // 'rete_acciaio_fi' and 'sforz' becomes 'precomp_sforzo'.
                                    if (s1.ToLower() == "re")
                                        s1 = "rete_acciaio";

                                    if (s1.ToLower() == "fi")
                                        s1 = "rete_acciaio_fi";
                                    if (s1.ToLower() == "pas")
                                        s1 = "rete_acciaio_passo";
                                    if (s1.ToLower() == "spsx")
                                        s1 = "rete_acciaio_spsx";
                                    if (s1.ToLower() == "spdx")
                                        s1 = "rete_acciaio_spdx";


                                    if (s1.ToLower() == "rd")
                                        s1 = "tirante_rd";

                                    if (s1.ToLower() == "sforz")
                                        s1 = "precomp_sforzo";

                                    if (s1.ToLower() == "pass")
                                        s1 = "precomp_passo";

                                    // A header that is exactly 'classe' after cleaning is told
                                    // apart by its neighbours in the header row. It becomes
                                    // Classe_CLS when the next header mentions classe, and
                                    // Classe_Fe when the previous header contains classe_cls.
                                    if (s1.ToLower() == "classe")
                                    {
                                        if (sLine1[j - ind + 1].Trim().ToLower().Contains("classe"))
                                            s1 = "Classe_CLS";
                                        if (sLine1[j - ind - 1].Trim().ToLower().Contains("classe_cls"))
                                            s1 = "Classe_Fe";
                                    }


                                    // Mechanical property headers get the mecc_ prefix. 'gamma',
                                    // 'fk', 'fkv', 'fkf' and 'fkvf' keep their text after the
                                    // prefix, while 'mode' and 'modg' in any case become 'mecc_E'
                                    // and 'mecc_G'.
                                    if (s1.ToLower() == "gamma")
                                        s1 = "mecc_gamma";

                                    if (s1.ToLower() == "fk")
                                        s1 = "mecc_fk";

                                    if (s1.ToLower() == "fkv")
                                        s1 = "mecc_fkv";

                                    if (s1.ToLower() == "fkf")
                                        s1 = "mecc_fkf";

                                    if (s1.ToLower() == "fkvf")
                                        s1 = "mecc_fkvf";
                                    if (s1.ToLower() == "mode")
                                        s1 = "mecc_E";
                                    if (s1.ToLower() == "modg")
                                        s1 = "mecc_G";
                                    if (s1.ToLower() == "mat")
                                        s1 = "numero";

                                    if (s1 != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(s1, sLine2[j].Trim());
                                    }
                                }

                                line = reader.ReadLine();
                                if (sLine2 == null)
                                {
                                    break;
                                }

                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 4)
                                {
                                    break;
                                }


                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati maschi murati 2/2.\n" + e.Message);
                    }


                    //lettura dei dati generali della struttura
                    try
                    {

                        // General structure data, stored under DATI_GENERALI. The sub-blocks are
                        // the general data, seismic parameters, elastic spectra, structural
                        // system, safety coefficients, wind and snow. The inner loop tests them in
                        // that order on the current line.
                        if (line.Contains("DATI GENERALI DI STRUTTURA"))
                        {
                            if (debug)
                            {
                                MessageBox.Show(line);
                            }
                            TipoSezione = SchedaCDS.CreateElement("DATI_GENERALI");
                            input.AppendChild(TipoSezione);

                            Sezione = SchedaCDS.CreateElement("XXX_DATI_GEN");


                            // The first line after the heading is read before the loop so that the
                            // sub-block headings can be tested on it.
                            line = reader.ReadLine();
                            sLine2 = line.Split('\t');
                            if (sLine2 == null)
                            {
                                break;
                            }

                            // Each pass handles whatever sub-blocks start at the current line and
                            // then reads on. It stops on a line shorter than 2 characters, a row
                            // with fewer than 2 cells, or end of file.
                            while (ok)
                            {
                                i = i0;

                                if (line.Contains("D A T I    G E N E R A L I    D I    S T R U T T U R A"))
                                {
                                    Sezione = SchedaCDS.CreateElement("DATI_GENERALI_STRUTTURA");
                                    TipoSezione.AppendChild(Sezione);


                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }
                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }

                                    // Rows in these sub-blocks carry two label/value pairs: cells
                                    // i0 and i0 + 1, then i0 + 2 and i0 + 3. Each value becomes
                                    // the text of an element, with its printed label kept in
                                    // 'descrizione'. For example, with i0 = 1, Max_dim_X comes
                                    // from cells 1-2 and H_edif from cells 3-4.
                                    nd = SchedaCDS.CreateElement("Max_dim_X");
                                    Sezione.AppendChild(nd);

                                    nd.InnerText = sLine2[i0 + 1].Trim();
                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());


                                    nd = SchedaCDS.CreateElement("H_edif");
                                    Sezione.AppendChild(nd);

                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());



                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("Max_dim_Y");
                                    Sezione.AppendChild(nd);

                                    nd.InnerText = sLine2[i0 + 1].Trim();
                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());


                                    nd = SchedaCDS.CreateElement("delta_T");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    // The line after the block is read so that the following
                                    // sub-block tests see it.
                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }
                                }

                                if (line.Contains("P A R A M E T R I    S I S M I C I"))
                                {
                                    Sezione = SchedaCDS.CreateElement("PARAMETRI_SISMICI");
                                    TipoSezione.AppendChild(Sezione);


                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }
                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }

                                    nd = SchedaCDS.CreateElement("Vn");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());



                                    try
                                    {
                                        // Vn is converted with func_converti_string_to_int. Each
                                        // value copied into Progetto here is converted inside its
                                        // own try, so a bad number only shows a message asking for
                                        // manual entry, and parsing continues.
                                        Progetto.Vn = clFunctionsGen.func_converti_string_to_int(sLine2[i0 + 1].Trim());
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore della vita nominale Vn.\n Inserire manualmente il dato successivamente");
                                    }

                                    nd = SchedaCDS.CreateElement("Cluso");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    try
                                    {

                                        // The use class is accepted as a Roman numeral or as an
                                        // ordinal word; for example, 'III' or 'terza' gives Cluso
                                        // = 3. Any other text leaves Progetto.Cluso unchanged.
                                        if (s1 == "I" || s1.ToLower() == "prima")
                                        {
                                            Progetto.Cluso = 1;
                                        }

                                        if (s1 == "II" || s1.ToLower() == "seconda")
                                        {
                                            Progetto.Cluso = 2;
                                        }
                                        if (s1 == "III" || s1.ToLower() == "terza")
                                        {
                                            Progetto.Cluso = 3;
                                        }
                                        if (s1 == "IV" || s1.ToLower() == "quarta")
                                        {
                                            Progetto.Cluso = 4;
                                        }

                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore della classe d'suo.\n Inserire manualmente il dato successivamente");
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("Coord_longE");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());


                                    s1 = sLine2[i0 + 1].Trim();

                                    try
                                    {
                                        // Longitude and latitude are converted with
                                        // func_converti_string_to_db and stored on Progetto. Each
                                        // failure asks for manual entry and parsing goes on.
                                        Progetto.longitudine = func_converti_string_to_db(s1);
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore della longitudine.\n Inserire manualmente il dato successivamente");
                                    }

                                    nd = SchedaCDS.CreateElement("Coord_latN");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    try
                                    {
                                        Progetto.latitudine = func_converti_string_to_db(s1);
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore della latitudine.\n Inserire manualmente il dato successivamente");
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }


                                    nd = SchedaCDS.CreateElement("CatSuolo");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim().ToLower();

                                    try
                                    {

                                        // Soil category letters a to e, in any case, map to
                                        // CatTerr 0 to 4; for example, 'C' gives 2. Other text
                                        // leaves CatTerr unchanged.
                                        if (s1 == "a") { Progetto.CatTerr = 0; }
                                        if (s1 == "b") { Progetto.CatTerr = 1; }
                                        if (s1 == "c") { Progetto.CatTerr = 2; }
                                        if (s1 == "d") { Progetto.CatTerr = 3; }
                                        if (s1 == "e") { Progetto.CatTerr = 4; }

                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore della categoria del suolo.\n Inserire manualmente il dato successivamente");
                                    }

                                    nd = SchedaCDS.CreateElement("CTopog");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    try
                                    {
                                        // The topographic coefficient goes into Progetto.St.
                                        Progetto.St = func_converti_string_to_db(s1);
                                    }
                                    catch (Exception)
                                    {
                                        MessageBox.Show("Impossibile leggere il valore del coeff. topografico.\n Inserire manualmente il dato successivamente");
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }


                                    // SisCostr_X and SisCostr_Y, Reg_H and Reg_Pianta, and
                                    // DirSis_1 and Sis_vert are stored only in the XML; these rows
                                    // change nothing on Progetto.
                                    nd = SchedaCDS.CreateElement("SisCostr_X");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    nd = SchedaCDS.CreateElement("SisCostr_Y");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }


                                    nd = SchedaCDS.CreateElement("Reg_H");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    nd = SchedaCDS.CreateElement("Reg_Pianta");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }


                                    nd = SchedaCDS.CreateElement("DirSis_1");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();
                                    nd = SchedaCDS.CreateElement("Sis_vert");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                }

                                if (line.Contains("PARAMETRI SPETTRO ELASTICO"))
                                {
                                    Sezione = SchedaCDS.CreateElement("PARAMETRI_SPETTRO_ELASTICO");
                                    TipoSezione.AppendChild(Sezione);

                                    s1 = line.Replace("\t", "");
                                    s1 = s1.Trim();
                                    // SL is what remains of the heading after removing tabs, the
                                    // fixed prefix and dots; for example, 'PARAMETRI SPETTRO
                                    // ELASTICO - SISMA S.L.V.' gives 'SLV'.
                                    s1 = s1.Replace("PARAMETRI SPETTRO ELASTICO - SISMA ", "");
                                    s1 = s1.Replace(".", "").Trim();

                                    eltRoot = (System.Xml.XmlElement)Sezione;

                                    eltRoot.SetAttribute("SL", s1);

                                    // The limit state chooses the index into Progetto's per-state
                                    // arrays from letters in SL, with later tests winning. 'SLO'
                                    // gives 0, 'SLD' 1, 'SLV' 2 and 'SLC' 3. A label with none of
                                    // these letters leaves ind at -1.
                                    ind = -1;

                                    if (s1.ToLower().Contains("o"))
                                    {
                                        ind = 0;
                                    }

                                    if (s1.ToLower().Contains("d"))
                                    {
                                        ind = 1;
                                    }

                                    if (s1.ToLower().Contains("v"))
                                    {
                                        ind = 2;
                                    }

                                    if (s1.ToLower().Contains("c"))
                                    {
                                        ind = 3;
                                    }

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    // A short spectrum block gives only the ground acceleration,
                                    // which is copied into the AgSL field for the state. A value
                                    // other than 0,03 or 0.03 triggers an advisory message. The
                                    // full block instead fills the per-state Pvr, Tr, Ag, Tcstar,
                                    // F0, Ss, Tb, Tc and Td entries.
                                    if (line.Contains("Accelerazione"))
                                    {
                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }


                                        nd = SchedaCDS.CreateElement("Accelerazione");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();
                                        if (ind == 0)
                                        {
                                            Progetto.AgSLO = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 1)
                                        {
                                            Progetto.AgSLD = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 2)
                                        {
                                            Progetto.AgSLV = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 3)
                                        {
                                            Progetto.AgSLC = func_converti_string_to_db(s1);
                                        }

                                        s1 = sLine2[i0 + 1].Trim();
                                        if (s1 != "0,03" && s1 != "0.03")
                                        {
                                            MessageBox.Show("Attenzione! Se la struttura è stata progettata in classe IV secondo il DM 2008 verificare il coeff. di intensità sismica Ag/g = " + s1 + "\n Il grado si sismicità previsto per la zona IV è \n S = 5 \n Ag/g = (S-2)/100 = 0.03g");

                                        }
                                    }
                                    else
                                    {

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }

                                        // i0 is recomputed from the first row of the full block
                                        // and is used for its remaining rows.
                                        i0 = 0;
                                        if (sLine2[0].Trim() == "")
                                        {
                                            i0 = 1;
                                        }
                                        nd = SchedaCDS.CreateElement("s_Pvr");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();

                                        // Progetto.Pvr, _Tr, Tcstar, F0, Ss, _Tb, _Tc and _Td are
                                        // indexed by the limit-state index, so each spectrum block
                                        // fills one slot; for example, SLV fills slot 2.
                                        Progetto.Pvr[ind] = func_converti_string_to_db(s1);

                                        nd = SchedaCDS.CreateElement("s_Tr");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 3].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                        s1 = sLine2[i0 + 3].Trim();

                                        Progetto._Tr[ind] = func_converti_string_to_db(s1);

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }


                                        nd = SchedaCDS.CreateElement("s_Agg");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();
                                        if (ind == 0)
                                        {
                                            Progetto.AgSLO = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 1)
                                        {
                                            Progetto.AgSLD = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 2)
                                        {
                                            Progetto.AgSLV = func_converti_string_to_db(s1);
                                        }
                                        if (ind == 3)
                                        {
                                            Progetto.AgSLC = func_converti_string_to_db(s1);
                                        }

                                        nd = SchedaCDS.CreateElement("s_T1c");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 3].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                        s1 = sLine2[i0 + 3].Trim();

                                        Progetto.Tcstar[ind] = func_converti_string_to_db(s1);


                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }


                                        nd = SchedaCDS.CreateElement("s_Fo");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();

                                        Progetto.F0[ind] = func_converti_string_to_db(s1);

                                        // Fv is kept only in the XML; no Progetto field receives
                                        // it.
                                        nd = SchedaCDS.CreateElement("s_Fv");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 3].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }


                                        nd = SchedaCDS.CreateElement("s_Ss");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();

                                        Progetto.Ss[ind] = func_converti_string_to_db(s1);

                                        nd = SchedaCDS.CreateElement("s_Tb");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 3].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                        s1 = sLine2[i0 + 3].Trim();

                                        Progetto._Tb[ind] = func_converti_string_to_db(s1);

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        if (sLine2 == null)
                                        {
                                            break;
                                        }


                                        nd = SchedaCDS.CreateElement("s_Tc");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 1].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        s1 = sLine2[i0 + 1].Trim();

                                        Progetto._Tc[ind] = func_converti_string_to_db(s1);

                                        nd = SchedaCDS.CreateElement("s_Td");
                                        Sezione.AppendChild(nd);
                                        nd.InnerText = sLine2[i0 + 3].Trim();

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                        s1 = sLine2[i0 + 3].Trim();

                                        Progetto._Td[ind] = func_converti_string_to_db(s1);
                                    }
                                }

                                // This loop handles one or more consecutive structural-system
                                // blocks, one per direction. It repeats only when a row inside a
                                // block is itself a new system heading; otherwise it runs once.
                                bool fineSistema = false;
                                while (true)
                                {
                                    // nuovaDirezione is reset for each block. fineSistema, once
                                    // set, stops scanning for the rest of this sub-block.
                                    bool nuovaDirezione = false;

                                    if (line.Contains("P A R A M E T R I   S I S T E M A   C O S T R U T T I V O") || line.Contains("PARAMETRI SISTEMA COSTRUTTIVO"))
                                    {
                                        Sezione = SchedaCDS.CreateElement("PARAMETRI_SISTEMA_COSTRUTTIVO");
                                        TipoSezione.AppendChild(Sezione);

                                        s1 = "";
                                        ind = 0;
                                        // The direction comes from digits in the heading, with '2'
                                        // overriding '1'. The system type comes from keywords,
                                        // with later tests winning; for example, a heading with
                                        // both 'C.A.' and 'isolato' gives 'isolato'.
                                        if (line.Contains("1"))
                                        {
                                            s1 = "1";
                                        }

                                        if (line.Contains("2"))
                                        {
                                            ind = 1;
                                            s1 = "2";
                                        }
                                        eltRoot = (System.Xml.XmlElement)Sezione;

                                        eltRoot.SetAttribute("DIR", s1);

                                        tipo = "";

                                        if (line.Contains("ESPLICITO"))
                                        {
                                            tipo = "esplicito";
                                        }

                                        if (line.Contains("MURATURA"))
                                        {
                                            tipo = "muratura";
                                        }
                                        if (line.Contains("C.A."))
                                        {
                                            tipo = "c.a.";
                                        }
                                        if (line.Contains("acciaio"))
                                        {
                                            tipo = "acciaio";
                                        }

                                        if (line.Contains("isolato"))
                                        {
                                            tipo = "isolato";
                                        }

                                        eltRoot.SetAttribute("sistema_costruttivo", tipo);


                                        // The five ductility elements are created up front, so
                                        // every system element has them even when the printout
                                        // lacks a value. The scan below finds them by name and
                                        // fills their text.
                                        nd = SchedaCDS.CreateElement("dutt_classe");
                                        Sezione.AppendChild(nd);

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", "classe di duttilità");

                                        nd = SchedaCDS.CreateElement("dutt_substr");
                                        Sezione.AppendChild(nd);

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", "");

                                        nd = SchedaCDS.CreateElement("dutt_aua1");
                                        Sezione.AppendChild(nd);

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", "");

                                        nd = SchedaCDS.CreateElement("dutt_kw");
                                        Sezione.AppendChild(nd);

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", "kw");

                                        nd = SchedaCDS.CreateElement("dutt_q");
                                        Sezione.AppendChild(nd);

                                        eltRoot = (System.Xml.XmlElement)nd;
                                        eltRoot.SetAttribute("descrizione", "");

                                        // The first row after the heading is read here. If the
                                        // file ends, the element keeps its empty placeholders.
                                        line = reader.ReadLine();

                                        if (line != null)
                                        {
                                            sLine2 = line.Split('\t');
                                            i0 = 0;
                                            if (sLine2[0].Trim() == "")
                                            {
                                                i0 = 1;
                                            }

                                            while (ok && !nuovaDirezione && !fineSistema)
                                            {
                                                // Each cell is matched against known labels by
                                                // substring, and the following cell is taken as the
                                                // value. A new line is read inside this cell loop
                                                // after every examined cell. Scanning stops on a new
                                                // system heading, which restarts the outer loop on
                                                // it, on end of file, or on a row shorter than 4 +
                                                // i0 cells.
                                                for (j = i0; j < sLine2.Length - 1; j++)
                                                {
                                                    if (sLine2[j].Contains("Classe Duttilita'"))
                                                    {
                                                        nd = Sezione.SelectSingleNode("dutt_classe");

                                                        // SelectSingleNode finds the placeholder created
                                                        // above, so these null branches create an element
                                                        // only if it is not already there.
                                                        if (nd == null)
                                                        {
                                                            nd = SchedaCDS.CreateElement("dutt_classe");
                                                            Sezione.AppendChild(nd);

                                                            eltRoot = (System.Xml.XmlElement)nd;
                                                            eltRoot.SetAttribute("descrizione", "classe di duttilità");

                                                        }


                                                        nd.InnerText = sLine2[j + 1].Trim();
                                                    }

                                                    if (sLine2[j].Contains("Sotto-Sistema Strutturale"))
                                                    {
                                                        nd = Sezione.SelectSingleNode("dutt_substr");

                                                        if (nd == null)
                                                        {
                                                            nd = SchedaCDS.CreateElement("dutt_substr");
                                                            Sezione.AppendChild(nd);
                                                        }


                                                        nd.InnerText = sLine2[j + 1].Trim();

                                                        eltRoot = (System.Xml.XmlElement)nd;
                                                        eltRoot.SetAttribute("descrizione", sLine2[j].Trim());

                                                    }

                                                    if (sLine2[j].Contains("AlfaU/Alfa1"))
                                                    {
                                                        nd = Sezione.SelectSingleNode("dutt_aua1");

                                                        if (nd == null)
                                                        {
                                                            nd = SchedaCDS.CreateElement("dutt_aua1");
                                                            Sezione.AppendChild(nd);
                                                        }


                                                        nd.InnerText = sLine2[j + 1].Trim();
                                                        eltRoot = (System.Xml.XmlElement)nd;
                                                        eltRoot.SetAttribute("descrizione", sLine2[j].Trim());

                                                    }

                                                    if (sLine2[j].Contains("KW"))
                                                    {
                                                        nd = Sezione.SelectSingleNode("dutt_kw");

                                                        if (nd == null)
                                                        {
                                                            nd = SchedaCDS.CreateElement("dutt_kw");
                                                            Sezione.AppendChild(nd);
                                                        }


                                                        nd.InnerText = sLine2[j + 1].Trim();
                                                        eltRoot = (System.Xml.XmlElement)nd;
                                                        eltRoot.SetAttribute("descrizione", sLine2[j].Trim());

                                                    }

                                                    if (sLine2[j].Contains("Fattore di struttura 'q'"))
                                                    {
                                                        nd = Sezione.SelectSingleNode("dutt_q");

                                                        if (nd == null)
                                                        {
                                                            nd = SchedaCDS.CreateElement("dutt_q");
                                                            Sezione.AppendChild(nd);
                                                        }


                                                        nd.InnerText = sLine2[j + 1].Trim();


                                                        s1 = nd.InnerText;

                                                        // The behaviour factor q is the only value in this
                                                        // sub-block that is copied to Progetto, converted
                                                        // with func_converti_string_to_db.
                                                        Progetto.q = func_converti_string_to_db(s1);

                                                        eltRoot = (System.Xml.XmlElement)nd;
                                                        eltRoot.SetAttribute("descrizione", sLine2[j].Trim());

                                                    }

                                                    line = reader.ReadLine();

                                                    if (line.Contains("P A R A M E T R I   S I S T E M A   C O S T R U T T I V O") || line.Contains("PARAMETRI SISTEMA COSTRUTTIVO"))
                                                    {
                                                        nuovaDirezione = true;
                                                        break;
                                                    }


                                                    if (line == null)
                                                    {
                                                        fineSistema = true;
                                                        break;
                                                    }

                                                    sLine2 = line.Split('\t');
                                                    if (sLine2.Length < 4 + i0)
                                                    {
                                                        fineSistema = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // A new heading found while scanning restarts the loop with
                                    // that heading in line; otherwise the loop ends after one
                                    // block.
                                    if (nuovaDirezione)
                                        continue;

                                    break;
                                }


                                // Safety coefficients become a new top-level INPUT child.
                                // TipoSezione now points at it, so wind and snow data read later
                                // in this pass are appended under this element instead of
                                // DATI_GENERALI.
                                if (line.Contains("COEFFICIENTI DI SICUREZZA PARZIALI DEI MATERIALI"))
                                {
                                    TipoSezione = SchedaCDS.CreateElement("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI");
                                    input.AppendChild(TipoSezione);

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }

                                    ok = true;
                                    while (ok)
                                    {
                                        // Each row holds two label/value pairs, and an empty label
                                        // cell skips its pair. The element name is the label with
                                        // spaces turned into '_' and quotes, dots, slashes and
                                        // colons removed; for example, 'F.C. materiale' gives
                                        // 'FC_materiale'.
                                        s1 = sLine2[i0].Trim();

                                        if (s1 != "")
                                        {

                                            s = s1.Replace(" ", "_");
                                            s = s.Replace("'", "");
                                            s = s.Replace(".", "");
                                            s = s.Replace("/", "");
                                            s = s.Replace(":", "");

                                            nd = SchedaCDS.CreateElement(s);
                                            TipoSezione.AppendChild(nd);

                                            nd.InnerText = sLine2[i0 + 1].Trim();

                                            eltRoot = (System.Xml.XmlElement)nd;
                                            eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                        }

                                        s1 = sLine2[i0 + 2].Trim();
                                        if (s1 != "")
                                        {
                                            s = s1.Replace(" ", "_");
                                            s = s.Replace("'", "");
                                            s = s.Replace(".", "");
                                            s = s.Replace("/", "");
                                            s = s.Replace(":", "");

                                            nd = SchedaCDS.CreateElement(s);
                                            TipoSezione.AppendChild(nd);

                                            nd.InnerText = sLine2[i0 + 3].Trim();

                                            eltRoot = (System.Xml.XmlElement)nd;
                                            eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());
                                        }

                                        line = reader.ReadLine();
                                        if (line == null)
                                        {
                                            break;
                                        }

                                        sLine2 = line.Split('\t');
                                        // A line shorter than 5 characters ends the coefficient
                                        // list.
                                        if (sLine2 == null || line.Length < 5)
                                        {
                                            break;
                                        }
                                    }
                                }


                                // Wind data, matched with spaces removed from the line. Five
                                // two-pair rows are followed by a single exposure-category row and
                                // by Classe_aperture, whose 'valore' joins that line and the next
                                // two.
                                if (line.Replace(" ", "").Contains("AZIONEVENTO"))
                                {
                                    Sezione = SchedaCDS.CreateElement("DATI_CALCOLO_VENTO");
                                    eltRoot = (System.Xml.XmlElement)Sezione;

                                    // esiste = 1 marks that wind data were found in the printout.
                                    eltRoot.SetAttribute("esiste", "1");


                                    TipoSezione.AppendChild(Sezione);

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }
                                    nd = SchedaCDS.CreateElement("zona");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Replace("zona", "").Trim();

                                    nd = SchedaCDS.CreateElement("z");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("dist_costa");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("Tr_vento");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("cl_rugosita");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("coeff_topog");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("coeff_dinam");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("coeff_attrito");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("vrif");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("p0rif");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("cat_esposizione");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());


                                    s1 = sLine2[i0 + 1].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }


                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("Classe_aperture");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", "classe aperture");


                                    // The openings class text can span three lines. Tabs are
                                    // removed from each line and the pieces are joined with single
                                    // spaces.
                                    s1 = line.Replace("\t", "").Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }


                                    s1 = s1 + " " + line.Replace("\t", "").Trim();


                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }


                                    s1 = s1 + " " + line.Replace("\t", "").Trim();

                                    eltRoot.SetAttribute("valore", s1);

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }
                                }

                                // Snow data, matched with or without spaced letters. The rows are
                                // zone and thermal coefficient, altitude and cf, exposure and ce,
                                // then qsk and qs.
                                if (line.Replace(" ", "").Contains("AZIONENEVE") || line.Contains("A Z I O N E    N E V E"))
                                {
                                    Sezione = SchedaCDS.CreateElement("DATI_CALCOLO_NEVE");
                                    eltRoot = (System.Xml.XmlElement)Sezione;

                                    eltRoot.SetAttribute("esiste", "1");


                                    TipoSezione.AppendChild(Sezione);

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    i0 = 0;
                                    if (sLine2[0].Trim() == "")
                                    {
                                        i0 = 1;
                                    }
                                    nd = SchedaCDS.CreateElement("zona");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Replace("zona", "").Trim();

                                    nd = SchedaCDS.CreateElement("coeff_term");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("altitudine");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());

                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("cf");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("esposizione_tipo");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());
                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("ce");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());

                                    s1 = sLine2[i0 + 3].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }

                                    nd = SchedaCDS.CreateElement("qsk");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 1].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0].Trim());
                                    // The unit is chosen from qsk's value text, 'kg/mq' when it
                                    // mentions it and 'kN/mq' otherwise, and is applied to both
                                    // qsk and qs.
                                    k = "kN/mq";
                                    if (sLine2[i0 + 1].ToLower().Contains("kg/mq"))
                                    {
                                        k = "kg/mq";
                                    }

                                    eltRoot.SetAttribute("UM", k);


                                    s1 = sLine2[i0 + 1].Trim();

                                    nd = SchedaCDS.CreateElement("qs");
                                    Sezione.AppendChild(nd);
                                    nd.InnerText = sLine2[i0 + 3].Trim();

                                    eltRoot = (System.Xml.XmlElement)nd;
                                    eltRoot.SetAttribute("descrizione", sLine2[i0 + 2].Trim());
                                    eltRoot.SetAttribute("UM", k);

                                    s1 = sLine2[i0 + 1].Trim();

                                    line = reader.ReadLine();
                                    if (line == null)
                                    {
                                        break;
                                    }

                                    sLine2 = line.Split('\t');
                                    if (sLine2 == null)
                                    {
                                        break;
                                    }
                                }

                                // A blank or near-blank line ends the general-data loop. Otherwise
                                // the next line is read, and the loop tests the sub-block headings
                                // on it.
                                if (line.Length < 2)
                                {
                                    break;
                                }

                                //leggo le righe fino a ritornare al blocco successivo
                                line = reader.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }


                                sLine2 = line.Split('\t');
                                if (sLine2.Length < 2)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Impossibile leggere i dati di input - dati generali.\n" + e.Message);
                    }

                    // Fixed wires. From this block on there is no per-block try/catch, so an
                    // exception ends the whole parse through the outer handler.
                    if (line.Contains("COORDINATE E TIPOLOGIA FILI FISSI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        TipoSezione = SchedaCDS.CreateElement("FILI_FISSI");
                        input.AppendChild(TipoSezione);

                        nCol = 2;

                        //salto righe vuote
                        line = reader.ReadLine();

                        //salto righe vuote - impalcati
                        line = reader.ReadLine();

                        //intestazione tabella
                        line = reader.ReadLine();

                        // Two lines after the heading are skipped, and the third is already the
                        // first data row.
                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        while (ok)
                        {
                            i = i0;

                            // Each row holds two records of number, X and Y, separated by one
                            // cell. With i0 = 1 the first record uses cells 1-3 and, after
                            // skipping cell 4, the second uses cells 5-7. When the first record is
                            // empty, i stays at i0 and the second test looks at the same empty
                            // cell, so the row adds nothing.
                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("filofisso");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("X", sLine2[i++].Trim());
                                eltRoot.SetAttribute("Y", sLine2[i++].Trim());

                                i++;
                            }

                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("filofisso");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("X", sLine2[i++].Trim());
                                eltRoot.SetAttribute("Y", sLine2[i++].Trim());

                                i++;
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }


                    //dati nodi

                    if (line.Contains("COORDINATE DEI NODI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Node coordinates. The header is cleaned (dots removed, 'Piano' becomes
                        // 'Piano_sism'), but attributes are named by fixed position: numero, X, Y,
                        // Z, filo, piano_sism and peso. Two lines between the header and the data
                        // are skipped.
                        TipoSezione = SchedaCDS.CreateElement("NODI_SPAZIALE");
                        input.AppendChild(TipoSezione);

                        nCol = 2;

                        //salto righe vuote
                        line = reader.ReadLine();

                        //intestazione tabella
                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        for (i = 0; i < sLine1.Length; i++)
                        {
                            sLine1[i] = sLine1[i].Replace(".", "").Trim();

                            sLine1[i] = sLine1[i].Replace("Piano", "Piano_sism").Trim();
                        }

                        line = reader.ReadLine();

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');
                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        while (ok)
                        {
                            i = i0;
                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("nodo");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("X", sLine2[i++].Trim());
                                eltRoot.SetAttribute("Y", sLine2[i++].Trim());
                                eltRoot.SetAttribute("Z", sLine2[i++].Trim());
                                eltRoot.SetAttribute("filo", sLine2[i++].Trim());
                                eltRoot.SetAttribute("piano_sism", sLine2[i++].Trim());
                                eltRoot.SetAttribute("peso", sLine2[i++].Trim());

                                i++;
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    //dati quote piano

                    if (line.Contains("QUOTE PIANI SISMICI ED INTERPIANI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Floor levels, two records per row, each with numero, h and tipo. When
                        // the row has more than 9 cells, each record also takes two irregularity
                        // columns and so spans five cells instead of three.
                        TipoSezione = SchedaCDS.CreateElement("QUOTE_PIANI");
                        input.AppendChild(TipoSezione);

                        nCol = 2;

                        //salto righe vuote
                        line = reader.ReadLine();

                        //salto righe vuote - impalcati
                        line = reader.ReadLine();

                        //intestazione tabella
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        while (ok)
                        {
                            i = i0;

                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("quota");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("h", sLine2[i++].Trim());
                                eltRoot.SetAttribute("tipo", sLine2[i++].Trim());

                                if (sLine2.Length > 9)
                                {
                                    eltRoot.SetAttribute("irreg_tamp_XY", sLine2[i++].Trim());
                                    eltRoot.SetAttribute("Irreg_tamp_alt", sLine2[i++].Trim());
                                }

                                i++;
                            }

                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("quota");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("numero", sLine2[i++].Trim());
                                eltRoot.SetAttribute("h", sLine2[i++].Trim());
                                eltRoot.SetAttribute("tipo", sLine2[i++].Trim());

                                if (sLine2.Length > 9)
                                {
                                    eltRoot.SetAttribute("irreg_tamp_XY", sLine2[i++].Trim());
                                    eltRoot.SetAttribute("Irreg_tamp_alt", sLine2[i++].Trim());
                                }

                                i++;
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line.Contains("PILASTRI IN C.A."))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        TipoSezione = SchedaCDS.CreateElement("PILASTRI_CA");
                        input.AppendChild(TipoSezione);

                        // The level is taken from the first non-empty cell of the heading, with
                        // the 'PILASTRI IN C.A. QUOTA' prefix removed.
                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("PILASTRI IN C.A. QUOTA", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        //salto righe vuote - impalcati
                        line = reader.ReadLine();
                        //lettura lunghezze
                        line = reader.ReadLine();
                        //lettura altezze
                        line = reader.ReadLine();

                        // Two lines are skipped, and the third is the first data row.
                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        while (ok)
                        {
                            i = i0;

                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("pilastro");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("filo", sLine2[i++].Trim());
                                eltRoot.SetAttribute("sez_n", sLine2[i++].Trim());

                                // tipologia joins four cells as the first cell, a space, then the
                                // other three run together; for example, 'R', '30', 'x', '50'
                                // gives 'R 30x50'.
                                s1 = sLine2[i++].Trim() + " " + sLine2[i++].Trim() + sLine2[i++].Trim() + sLine2[i++].Trim();
                                eltRoot.SetAttribute("tipologia", s1.Trim());

                                eltRoot.SetAttribute("magrone", sLine2[i++].Trim());
                                eltRoot.SetAttribute("ang", sLine2[i++].Trim());
                                eltRoot.SetAttribute("cod", sLine2[i++].Trim());
                                eltRoot.SetAttribute("dx", sLine2[i++].Trim());
                                eltRoot.SetAttribute("dy", sLine2[i++].Trim());

                                s1 = sLine2[i].Trim();

                                // The last two attributes are crit and tipo_elemento. A row with
                                // an empty first data cell is skipped without ending the table.
                                eltRoot.SetAttribute("crit", sLine2[i++].Trim());
                                eltRoot.SetAttribute("tipo_elemento", sLine2[i++].Trim());

                                i++;
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    //leggo pilastri in acciaio

                    if (line.Contains("PILASTRI IN ACCIAIO QUOTA"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Steel columns, with the level taken from the heading in the same way.
                        // Two lines are skipped, and the third is the first data row.
                        TipoSezione = SchedaCDS.CreateElement("PILASTRI_ACCIAIO");
                        input.AppendChild(TipoSezione);

                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("PILASTRI IN ACCIAIO QUOTA", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        //salto righe vuote - impalcati
                        line = reader.ReadLine();
                        //salto riga vuote - materiali fe
                        line = reader.ReadLine();
                        //leggo materiali
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        while (ok)
                        {
                            i = i0;

                            if (sLine2[i].Trim() != "")
                            {
                                Sezione = SchedaCDS.CreateElement("pilastro");
                                TipoSezione.AppendChild(Sezione);

                                eltRoot = (System.Xml.XmlElement)Sezione;
                                eltRoot.SetAttribute("filo", sLine2[i++].Trim());
                                eltRoot.SetAttribute("sez_n", sLine2[i++].Trim());
                                eltRoot.SetAttribute("tipologia", sLine2[i++].Trim());
                                eltRoot.SetAttribute("ang", sLine2[i++].Trim());
                                eltRoot.SetAttribute("cod", sLine2[i++].Trim());
                                eltRoot.SetAttribute("dx", sLine2[i++].Trim());
                                eltRoot.SetAttribute("dy", sLine2[i++].Trim());

                                s1 = sLine2[i].Trim();

                                eltRoot.SetAttribute("crit", sLine2[i++].Trim());
                                eltRoot.SetAttribute("tipo_elemento", sLine2[i++].Trim());

                                i++;

                                //gestione materiali X - dati opere
                                s1 = Sezione.Attributes.GetNamedItem("sez_n").Value;
                                ind = 0;

                                try
                                {
                                    // A section text that does not convert leaves ind at 0,
                                    // because the catch is empty, and the section is not recorded.
                                    ind = clFunctionsGen.func_converti_string_to_int(s1.Trim());
                                }
                                catch
                                {
                                }

                                // Section numbers from 1001 to 9999 are added to
                                // sMaterialiPilastriAcciaio and sMateriali_opere_X, each followed
                                // by '|', when Contains does not already find the text.
                                if (ind > 1000 && ind < 10000)
                                {
                                    if (!sMaterialiPilastriAcciaio.Contains(s1))
                                        sMaterialiPilastriAcciaio = sMaterialiPilastriAcciaio + s1 + "|";

                                    if (!sMateriali_opere_X.Contains(s1))
                                        sMateriali_opere_X = sMateriali_opere_X + s1 + "|";
                                }
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line.Contains("TRAVI IN C.A."))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        TipoSezione = SchedaCDS.CreateElement("TRAVI_CA");
                        input.AppendChild(TipoSezione);

                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        // Concrete beams. The level is the heading with its prefix and every 'm'
                        // removed; for example, '3.50 m' gives '3.50'.
                        s1 = s1.Replace("TRAVI IN C.A. ALLA QUOTA", "").Trim();
                        s1 = s1.Replace("m", "");
                        s1 = s1.Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        //leggo intestazioni colonna
                        line = reader.ReadLine();
                        //leggo intestazioni
                        line = reader.ReadLine();

                        // One column-description line is skipped, then come the header and the
                        // units line.
                        sLine1 = line.Split('\t');
                        //leggo UM
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        // UM comes from index 16 of the units line, so that line needs at least 17
                        // cells.
                        s1 = sLine2[16];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", s1);

                        i0 = 0;

                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        // Columns i0 + 4 and i0 + 5 are renamed fil_in and fil_fin. All headers
                        // are then cleaned once, before the data rows.
                        sLine1[4 + i0] = "fil_in";
                        sLine1[5 + i0] = "fil_fin";


                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');


                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("trave");
                            TipoSezione.AppendChild(Sezione);

                            // Every non-empty header names an attribute, and empty values are
                            // written too.
                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }
                            }

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }


                    // End of file after any of the blocks above ends parsing here. The same check
                    // follows each later block.
                    if (line == null)
                    {
                        break;
                    }
                    //travi in acciaio


                    if (line.Contains("TRAVI IN ACCIAIO ALLA QUOTA"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }


                        // Steel beams are read like concrete beams, with UM again at index 16 and
                        // the same fil_in and fil_fin renames.
                        TipoSezione = SchedaCDS.CreateElement("TRAVI_ACCIAIO_IMPALCATI");
                        input.AppendChild(TipoSezione);


                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("TRAVI IN ACCIAIO ALLA QUOTA", "").Trim();
                        s1 = s1.Replace("m", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        //leggo intestazioni colonna
                        line = reader.ReadLine();

                        //leggo intestazioni
                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        //leggo UM
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        s1 = sLine2[16];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", s1);

                        i0 = 0;

                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        sLine1[4 + i0] = "fil_in";
                        sLine1[5 + i0] = "fil_fin";


                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');


                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("trave");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }

                                // A column whose header mentions 'sez' with a value from 1001 to
                                // 9999 also records that section in sMateriali_opere_Y and
                                // sMateriali_opere_X.
                                if (sLine1[j].ToLower().Contains("sez"))
                                {
                                    ind = 0;
                                    try
                                    {
                                        ind = clFunctionsGen.func_converti_string_to_int(sLine2[j]);
                                    }
                                    catch
                                    {
                                    }

                                    if (ind > 1000 && ind < 10000)
                                    {
                                        if (!sMateriali_opere_Y.Contains(sLine2[j]))
                                            sMateriali_opere_Y = sMateriali_opere_Y + sLine2[j].Trim() + "|";

                                        if (!sMateriali_opere_X.Contains(sLine2[j]))
                                            sMateriali_opere_X = sMateriali_opere_X + sLine2[j].Trim() + "|";
                                    }
                                }
                            }


                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }
                    //lettura aste spaziali
                    if (line.Contains("DATI ASTE SPAZIALI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Spatial members. One line is skipped before the header, and one line
                        // between the header and the first data row.
                        TipoSezione = SchedaCDS.CreateElement("DATI_ASTE_SPAZIALI");
                        input.AppendChild(TipoSezione);

                        //rettangolare
                        nCol = 1;

                        //leggo vuoto
                        line = reader.ReadLine();
                        //leggo intestazioni
                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');

                        //leggo num opere
                        line = reader.ReadLine();

                        //leggo prima riga dati
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        i = i0;

                        // The header is relabelled by position, keeping printed names at the
                        // skipped positions. From i0: 0 numero, 1-2 filo_in and filo_fin, 5-6
                        // nodo_in and nodo_fin, 7 crit_prog, 12-17 the dx, dy and dz offsets at
                        // both ends, 18 crit_geo.
                        sLine1[i++] = "numero";
                        sLine1[i++] = "filo_in";
                        sLine1[i++] = "filo_fin";
                        i++;
                        i++;
                        sLine1[i++] = "nodo_in";
                        sLine1[i++] = "nodo_fin";
                        sLine1[i++] = "crit_prog";
                        i++;
                        i++;
                        i++;
                        i++;
                        sLine1[i++] = "dx_in";
                        sLine1[i++] = "dy_in";
                        sLine1[i++] = "dz_in";
                        sLine1[i++] = "dx_fin";
                        sLine1[i++] = "dy_fin";
                        sLine1[i++] = "dz_fin";
                        sLine1[i++] = "crit_geo";


                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("asta");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }

                                // A 'sez' column also sets 'materiale': above 1000 gives
                                // 'acciaio', 1 to 200 gives 'c.a.', and anything else, including
                                // text that does not convert, gives 'err'. Sections above 1000 not
                                // yet in sMateriali_opere_Y are appended to both opere lists.
                                if (sLine1[j].ToLower().Contains("sez"))
                                {
                                    ind = 0;
                                    try
                                    {
                                        ind = clFunctionsGen.func_converti_string_to_int(sLine2[j].Trim());
                                    }
                                    catch
                                    {
                                    }

                                    s1 = "err";
                                    if (ind > 1000)
                                    {
                                        if (!sMateriali_opere_Y.Contains(sLine2[j]))
                                        {
                                            sMateriali_opere_Y = sMateriali_opere_Y + sLine2[j].Trim() + "|";

                                            sMateriali_opere_X = sMateriali_opere_X + sLine2[j].Trim() + "|";
                                        }

                                        s1 = "acciaio";
                                    }

                                    if (ind > 0 && ind < 201)
                                    {
                                        s1 = "c.a.";
                                    }

                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute("materiale", s1);
                                }
                            }


                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }

                        if (sLine2 == null)
                        {
                            break;
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }

                    //lettura aste spaziali-sezioni in muratura
                    if (line.Contains("ARCHIVIO SEZIONI ASTE IN MURATURA XX"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Masonry member sections. One line is skipped, then come the header and
                        // the units line.
                        TipoSezione = SchedaCDS.CreateElement("ARCHIVIO_SEZIONI_ASTE_MURATURA");
                        input.AppendChild(TipoSezione);

                        line = reader.ReadLine();
                        //leggo intestazioni

                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');

                        //leggo UM
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        // Headers are joined to their units before cleaning; for example, 'Spess'
                        // over 'cm' gives 'Spess_cm'. Only indexes present in both lines are
                        // joined.
                        for (j = 0; j < Math.Min(sLine2.Length, sLine1.Length); j++)
                        {
                            sLine1[j] = sLine1[j] + "_" + sLine2[j];
                        }

                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        //leggo dati - prima riga

                        line = reader.ReadLine();
                        // End of file or a short first data row ends parsing, because these breaks
                        // sit outside the row loop.
                        if (line == null)
                        {
                            break;
                        }

                        sLine2 = line.Split('\t');

                        if (sLine2.Length < 4)
                        {
                            break;
                        }


                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("asta");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }

                                // A non-zero value in a column whose header contains 'mater'
                                // registers that number in MaterialiMuraturaCDS when it is not
                                // already there, using the same exact-string match as the archive
                                // block.
                                if (sLine1[j].ToLower().Contains("mater") && sLine2[j].Trim() != "0" && sLine2[j].Trim() != "")
                                {
                                    s1 = sLine2[j].Trim();

                                    materiale_asta = MaterialiMuraturaCDS.Find(m => m.num_archivio_CDS == s1);

                                    if (materiale_asta == null)
                                    {
                                        materiale_asta = new clMateriale();
                                        materiale_asta.num_archivio_CDS = s1;
                                        MaterialiMuraturaCDS.Add(materiale_asta);
                                    }
                                }
                            }


                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }

                        if (sLine2 == null)
                        {
                            break;
                        }
                    }


                    //lettura carichi aste spaziali
                    if (line == null)
                    {
                        break;
                    }

                    if (line.Contains("CARICHI DISTRIBUITI ASTE"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Distributed member loads, stored as CARICHI_ASTE_SPAZIALI with one asta
                        // per data row.
                        TipoSezione = SchedaCDS.CreateElement("CARICHI_ASTE_SPAZIALI");
                        input.AppendChild(TipoSezione);

                        //rettangolare
                        nCol = 1;

                        line = reader.ReadLine();

                        // The line after the heading is split on ':' with tabs removed. The load
                        // condition is the first word after the first colon, and the seismic share
                        // is the raw text after the second. For example, 'A: 3 b: c' gives '3' and
                        // ' c'.
                        sLine2 = line.Replace("\t", "").Trim().Split(':');
                        s1 = sLine2[1].Trim().Split(' ')[0];

                        s = sLine2[2];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("condizione_carico", s1);
                        eltRoot.SetAttribute("aliquota_sismica", s);

                        line = reader.ReadLine();
                        //leggo intestazioni

                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');

                        //leggo UM
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');
                        // UM is the fifth cell (index 4) of the units line.
                        k = sLine2[4].Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", k);

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }


                        i = i0;
                        // Fixed names cover ten columns from i0. Any further columns keep their
                        // cleaned printed headers.
                        sLine1[i++] = "asta";
                        sLine1[i++] = "riferimento";
                        sLine1[i++] = "Qx_in";
                        sLine1[i++] = "Qy_in";
                        sLine1[i++] = "Qz_in";
                        sLine1[i++] = "Qi_fin";
                        sLine1[i++] = "Qy_fin";
                        sLine1[i++] = "Qz_fin";
                        sLine1[i++] = "Mt";
                        sLine1[i++] = "Pretens";

                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        //leggo prima riga dati
                        line = reader.ReadLine();
                        if (sLine2 == null)
                        {
                            break;
                        }

                        sLine2 = line.Split('\t');
                        if (sLine2.Length < 4)
                        {
                            break;
                        }

                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("asta");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }
                            }

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }
                    //lettura setti spaziali
                    if (line.Contains("SETTI ALLA QUOTA") && !line.Contains("FORI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Walls at a level; headings that mention holes are left out. The level is
                        // the heading without its 'SETTI ALLA QUOTA ' prefix.
                        TipoSezione = SchedaCDS.CreateElement("SETTI_IMPALCATI");
                        input.AppendChild(TipoSezione);


                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("SETTI ALLA QUOTA ", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        line = reader.ReadLine();
                        //leggo intestazioni

                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');

                        //leggo UM
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');
                        // UM is the cell at index 16 of the units line.
                        s1 = sLine2[16];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", s1);

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        // Headers at i0, i0 + 3 and i0 + 4 become numero, fil_in and fil_fin.
                        sLine1[i0] = "numero";
                        sLine1[3 + i0] = "fil_in";
                        sLine1[4 + i0] = "fil_fin";


                        for (j = 0; j < sLine1.Length; j++)
                        {

                            // The 'Mat' test runs before cleaning and also overwrites the two
                            // headers after it with the _In and _Fin names. A 'Mat' header
                            // therefore needs two cells after it in the header row.
                            if (sLine1[j].Trim() == "Mat")
                            {
                                sLine1[j] = "Mat_rinf_mur";
                                sLine1[j + 1] = "Mat_rinf_mur_In";
                                sLine1[j + 2] = "Mat_rinf_mur_Fin";

                            }
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        //leggo prima riga setti

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');


                        //ciclo di letture setti
                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("setto");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }
                            }


                            // The value at i0 + 1 of each wall is recorded in sMaterialiSetti when
                            // Contains does not already find it.
                            sMatSetto = sLine2[i0 + 1].Trim();

                            if (!sMaterialiSetti.Contains(sMatSetto))
                                sMaterialiSetti = sMaterialiSetti + sMatSetto + "|";

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }
                    //lettura dati megapiastre
                    if (line.Contains("GEOMETRIA MEGA-PIASTRE "))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Mega-plates. The level is the heading without its prefix and any 'm'.
                        // The next line is the header, and its first six columns get fixed names.
                        TipoSezione = SchedaCDS.CreateElement("GEOMETRIA_MEGA_PIASTRE");
                        input.AppendChild(TipoSezione);


                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("GEOMETRIA MEGA-PIASTRE ALLA QUOTA", "").Trim();
                        s1 = s1.Replace("m", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;


                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        i0 = 0;
                        if (sLine1[0].Trim() == "")
                        {
                            i0 = 1;
                        }


                        sLine1[i0] = "numero";
                        sLine1[i0 + 1] = "tipo_carico";
                        sLine1[i0 + 2] = "tipo_sez";
                        sLine1[i0 + 3] = "spessore";
                        sLine1[i0 + 4] = "Kwinkler";
                        sLine1[i0 + 5] = "Mat";
                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }


                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');
                        // UM is the cell at i0 + 4 of the units line, the column named Kwinkler
                        // above.
                        s1 = sLine2[i0 + 4];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", s1);

                        //leggo prima riga piastre

                        line = reader.ReadLine();

                        // i0 is recomputed from the first data row. Rows with an empty first data
                        // cell are skipped without ending the table.
                        sLine2 = line.Split('\t');
                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }


                        while (ok)
                        {
                            i = i0;

                            if (sLine2[i0].Trim() != "")
                            {

                                Sezione = SchedaCDS.CreateElement("megapiastra");
                                TipoSezione.AppendChild(Sezione);

                                for (j = i0; j < sLine2.Length; j++)
                                {
                                    if (sLine1[j].Trim() != "")
                                    {
                                        eltRoot = (System.Xml.XmlElement)Sezione;
                                        eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                    }
                                }

                                s1 = "elevazione";
                                // A plate is classed 'fondazione' when its Kwinkler value is
                                // positive or printed '0,0', otherwise 'elevazione'. The key
                                // 'tipo_sez_class_Mat', for example '3_fondazione_2', goes into
                                // sMaterialiShellsMegaPiastre.
                                if (func_converti_string_to_db(sLine2[i0 + 4]) > 0 || sLine2[i0 + 4] == "0,0")
                                {
                                    s1 = "fondazione";
                                }

                                s1 = sLine2[i0 + 2].Trim() + "_" + s1 + "_" + sLine2[i0 + 5].Trim();

                                if (!sMaterialiShellsMegaPiastre.Contains(s1))
                                    sMaterialiShellsMegaPiastre = sMaterialiShellsMegaPiastre + s1 + "|";
                            }

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();

                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }


                    if (line == null)
                    {
                        break;
                    }

                    if (line.Contains("GEOMETRIA PIASTRE"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Plates. The level is the heading without its prefix and any 'm'. A
                        // header and a units line follow.
                        TipoSezione = SchedaCDS.CreateElement("GEOMETRIA_PIASTRE");
                        input.AppendChild(TipoSezione);

                        sLine2 = line.Split('\t');
                        s1 = sLine2[0].Trim();
                        if (s1 == "")
                            s1 = sLine2[1].Trim();

                        s1 = s1.Replace("GEOMETRIA PIASTRE ALLA QUOTA", "").Trim();
                        s1 = s1.Replace("m", "").Trim();

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("quota", s1);

                        //rettangolare
                        nCol = 1;

                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        i0 = 0;
                        if (sLine1[0].Trim() == "")
                        {
                            i0 = 1;
                        }
                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');
                        for (j = 0; j < sLine1.Length; j++)
                        {
                            // The Winkler column supplies UM from its unit cell. Every other
                            // header is joined to its unit before the usual cleaning.
                            if (sLine1[j].Contains("Kwinkl"))
                            {
                                eltRoot = (System.Xml.XmlElement)TipoSezione;
                                eltRoot.SetAttribute("UM", sLine2[j].Trim());
                            }
                            else
                            {
                                sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                            }

                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }


                        //leggo prima riga piastre

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        //ciclo di letture piastre
                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("piastra");
                            TipoSezione.AppendChild(Sezione);

                            // This loop runs over the header length rather than the row length.
                            for (j = i0; j < sLine1.Length; j++)
                            {

                                // When a data row has more cells than the header, each cell after
                                // the first data cell is replaced in place by its right neighbour,
                                // dropping one extra cell. The classification below reads this
                                // shifted array.
                                if (sLine2.Length > sLine1.Length && j > i0)
                                {
                                    sLine2[j] = sLine2[j + 1].Trim();
                                }
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }
                            }

                            s1 = "elevazione";
                            // A plate is classed 'fondazione' when the value at i0 + 12 is
                            // positive. The key built from cells i0 + 10 and i0 + 13 goes into
                            // sMaterialiShellsMegaPiastre.
                            if (func_converti_string_to_db(sLine2[i0 + 12]) > 0)
                            {
                                s1 = "fondazione";
                            }

                            s1 = sLine2[i0 + 10].Trim() + "_" + s1 + "_" + sLine2[i0 + 13];

                            if (!sMaterialiShellsMegaPiastre.Contains(s1))
                                sMaterialiShellsMegaPiastre = sMaterialiShellsMegaPiastre + s1 + "|";

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }
                    if (line == null)
                    {
                        break;
                    }
                    //lettura dei dimensionamenti delle piastre

                    if (line.Contains("DATI SHELL SPAZIALI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Spatial shells. One line is skipped, then come the header and the units
                        // line, and UM is taken from index 16.
                        TipoSezione = SchedaCDS.CreateElement("SHELL_SPAZIALI");
                        input.AppendChild(TipoSezione);

                        //rettangolare
                        nCol = 1;

                        //salto riga righe descrizione colonna
                        line = reader.ReadLine();
                        //leggo intestazioni 

                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');

                        //leggo UM
                        line = reader.ReadLine();
                        sLine2 = line.Split('\t');

                        s1 = sLine2[16];

                        eltRoot = (System.Xml.XmlElement)TipoSezione;

                        eltRoot.SetAttribute("UM", s1);

                        i0 = 0;
                        if (sLine2[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        sLine1[i0] = "numero";

                        for (j = 0; j < sLine1.Length; j++)
                        {
                            // Filo and Nodo3d headers are joined to their units. Headers
                            // containing 'Shell' become 'numero' and those containing 'Tipo'
                            // become 'Mat'.
                            if (sLine1[j].Contains("Filo") || sLine1[j].Contains("Nodo3d"))
                            {
                                sLine1[j] = sLine1[j].Trim() + "_" + sLine2[j].Trim();
                            }

                            if (sLine1[j].Contains("Shell"))
                            {
                                sLine1[j] = "numero";
                            }

                            if (sLine1[j].Contains("Tipo"))
                            {
                                sLine1[j] = "Mat";
                            }

                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;
                        }

                        //leggo dati shell se esiste

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        while (ok)
                        {
                            i = i0;

                            Sezione = SchedaCDS.CreateElement("shell");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length; j++)
                            {
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), sLine2[j].Trim());
                                }
                            }

                            ind = i0 + 15;
                            s1 = "elevazione";
                            if (func_converti_string_to_db(sLine2[ind++]) > 0)
                            {
                                s1 = "fondazione";
                            }

                            //leggo le righe fino al nuovo blocco geometrico
                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }

                    if (line.Contains("COMBINAZIONI CARICHI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Load combinations. SL is the text of the heading's first cell with the
                        // fixed words and dots removed. The header's first column becomes
                        // 'numero'.
                        TipoSezione = SchedaCDS.CreateElement("COMBINAZIONI_CARICHI");
                        input.AppendChild(TipoSezione);

                        sLine1 = line.Split('\t');
                        s1 = sLine1[0];
                        if (sLine1[0].Trim() == "")
                            s1 = sLine1[0];
                        s1 = s1.Replace("COMBINAZIONI CARICHI", "").Trim();
                        s1 = s1.Replace("COMBINAZIONI CARICHI", "").Trim();
                        s1 = s1.Replace(".", "");

                        eltRoot = (System.Xml.XmlElement)TipoSezione;
                        eltRoot.SetAttribute("SL", s1);

                        //rettangolare
                        nCol = 1;

                        //leggo intestazioni
                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        i0 = 0;
                        if (sLine1[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        sLine1[i0] = "numero";
                        ind = 0;


                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;

                            // num_comb counts non-empty headers of one or two characters. Headers
                            // that start with a digit get a 'c' prefix, because XML names cannot
                            // start with a digit; for example, '12' becomes 'c12'.
                            if (sLine1[j].Trim() != "" && sLine1[j].Trim().Length < 3)
                            {
                                ind++;
                            }

                            if (sLine1[j].StartsWith("1") ||
                                sLine1[j].StartsWith("2") ||
                                sLine1[j].StartsWith("3") ||
                                sLine1[j].StartsWith("4") ||
                                sLine1[j].StartsWith("5"))
                            {
                                sLine1[j] = "c" + sLine1[j];
                            }


                            if (sLine1[j].StartsWith("6") ||
                                sLine1[j].StartsWith("7") ||
                                sLine1[j].StartsWith("8") ||
                                sLine1[j].StartsWith("9") ||
                                sLine1[j].StartsWith("0"))
                            {
                                sLine1[j] = "c" + sLine1[j];
                            }
                        }

                        // eltRoot still points at the combinations element here, so num_comb is
                        // stored on it.
                        eltRoot.SetAttribute("num_comb", ind.ToString());

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        //ciclo di letture
                        ind = sLine2.Length - sLine1.Length;
                        while (ok)
                        {
                            Sezione = SchedaCDS.CreateElement("carico");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length - ind; j++)
                            {
                                s1 = sLine2[j];
                                if (ind > 0 && j > 1)
                                {
                                    s1 = sLine2[j + 1];
                                }
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), s1.Trim());
                                }
                            }

                            line = reader.ReadLine();
                            if (sLine2 == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');
                            if (sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }


                    if (line == null)
                    {
                        break;
                    }

                    if (line.Contains("COMBINAZIONI") && !line.Contains("CARICHI"))
                    {
                        if (debug)
                        {
                            MessageBox.Show(line);
                        }

                        // Other combination tables, whose headings mention 'COMBINAZIONI' but not
                        // 'CARICHI', are parsed the same way into COMBINAZIONI_SLE, with
                        // 'COMBINAZIONI ' removed for the SL label.
                        TipoSezione = SchedaCDS.CreateElement("COMBINAZIONI_SLE");
                        input.AppendChild(TipoSezione);

                        sLine1 = line.Split('\t');
                        s1 = sLine1[0];
                        if (sLine1[0].Trim() == "")
                            s1 = sLine1[0];
                        s1 = s1.Replace("COMBINAZIONI ", "").Trim();
                        s1 = s1.Replace("COMBINAZIONI ", "").Trim();
                        s1 = s1.Replace(".", "");

                        eltRoot = (System.Xml.XmlElement)TipoSezione;
                        eltRoot.SetAttribute("SL", s1);

                        //rettangolare
                        nCol = 1;

                        //leggo intestazioni
                        line = reader.ReadLine();

                        sLine1 = line.Split('\t');
                        i0 = 0;
                        if (sLine1[0].Trim() == "")
                        {
                            i0 = 1;
                        }

                        sLine1[i0] = "numero";
                        ind = 0;


                        for (j = 0; j < sLine1.Length; j++)
                        {
                            s1 = sLine1[j].Trim();

                            s1 = s1.Replace(".", "");
                            s1 = s1.Replace(" ", "_");
                            s1 = s1.Replace("/", "");

                            sLine1[j] = s1;

                            if (sLine1[j].Trim() != "" && sLine1[j].Trim().Length < 3)
                            {
                                ind++;
                            }

                            if (sLine1[j].StartsWith("1") ||
                                sLine1[j].StartsWith("2") ||
                                sLine1[j].StartsWith("3") ||
                                sLine1[j].StartsWith("4") ||
                                sLine1[j].StartsWith("5"))
                            {
                                sLine1[j] = "c" + sLine1[j];
                            }


                            if (sLine1[j].StartsWith("6") ||
                                sLine1[j].StartsWith("7") ||
                                sLine1[j].StartsWith("8") ||
                                sLine1[j].StartsWith("9") ||
                                sLine1[j].StartsWith("0"))
                            {
                                sLine1[j] = "c" + sLine1[j];
                            }
                        }

                        eltRoot.SetAttribute("num_comb", ind.ToString());

                        line = reader.ReadLine();

                        sLine2 = line.Split('\t');

                        //ciclo di letture
                        ind = sLine2.Length - sLine1.Length;
                        while (ok)
                        {
                            Sezione = SchedaCDS.CreateElement("carico");
                            TipoSezione.AppendChild(Sezione);

                            for (j = i0; j < sLine2.Length - ind; j++)
                            {
                                s1 = sLine2[j];
                                if (ind > 0 && j > 1)
                                {
                                    s1 = sLine2[j + 1];
                                }
                                if (sLine1[j].Trim() != "")
                                {
                                    eltRoot = (System.Xml.XmlElement)Sezione;
                                    eltRoot.SetAttribute(sLine1[j].Trim(), s1.Trim());
                                }
                            }

                            line = reader.ReadLine();
                            if (line == null)
                            {
                                break;
                            }

                            sLine2 = line.Split('\t');

                            if (sLine2 == null || sLine2.Length < 4)
                            {
                                break;
                            }
                        }
                    }

                    if (line == null)
                    {
                        break;
                    }

                    // Reads the line for the next pass; end of file ends the loop.
                    line = reader.ReadLine();
                    if (line == null || sLine2 == null)
                    {
                        break;
                    }
                }

            }
            catch (Exception e)
            {
                // Reports the error that stopped parsing. Whatever was built up to that point is
                // still post-processed and saved below.
                MessageBox.Show("Errore nella lettura dei dati CDS. \n " + e.Message);
            }
            finally
            {
                // The reader is closed whether parsing ended normally, by a break, by an
                // exception, or by the return in the steel material branch.
                reader.Close();
                reader.Dispose();
            }


            // The knowledge level is read from the coefficient whose description contains
            // 'conoscenza'. The XPath translate lowercases only the letters C, O, N, S and Z, so
            // 'Livello di Conoscenza' matches.
            TipoSezione = input.SelectSingleNode("COEFFICIENTI_SICUREZZA_PARZIALI_MATERIALI/*[contains(translate(@descrizione, 'CONOSZ', 'conosz'), 'conoscenza')]");
            if (TipoSezione != null)
            {
                s1 = TipoSezione.InnerText.Trim();
                // The text sets FC and LC: '1' gives 1.35 and 1, '2' gives 1.20 and 2, '3' gives
                // 1.00 and 3. When several digits appear, the later test wins. No match leaves
                // Progetto unchanged.
                if (s1.Contains("1"))
                {
                    Progetto.FC = 1.35;
                    Progetto.LC = 1;
                }

                if (s1.Contains("2"))
                {
                    Progetto.FC = 1.20;
                    Progetto.LC = 2;
                }

                if (s1.Contains("3"))
                {
                    Progetto.FC = 1.00;
                    Progetto.LC = 3;
                }
            }


            // The three masonry pier tables are merged per material number into ARCHIVIO_MURATURE.
            // That element is added whenever the first and last tables exist; the middle table is
            // optional.
            TipoSezione = input.SelectSingleNode("Dati_Maschi_Murari_1");
            Sezione = input.SelectSingleNode("Dati_Maschi_Murari_2_3");
            nd = input.SelectSingleNode("Dati_Maschi_Murari_3");

            if (TipoSezione != null && nd != null)
            {
                k = "kg";
                s1 = "";
                if (nd.Attributes.GetNamedItem("UM") != null)
                {
                    s1 = nd.Attributes.GetNamedItem("UM").Value;
                }

                if (!s1.ToLower().Contains("kg"))
                {
                    k = "N";
                }


                System.Xml.XmlNode ndArchivio = SchedaCDS.CreateElement("ARCHIVIO_MURATURE");
                input.AppendChild(ndArchivio);
                string sMat = "";
                // Records are driven by the last table. A material that appears only in the first
                // or middle table gets no merged entry.
                foreach (System.Xml.XmlNode n in nd.SelectNodes("muratura"))
                {
                    sMat = "";
                    if (n.Attributes.GetNamedItem("numero") != null)
                    {
                        sMat = n.Attributes.GetNamedItem("numero").Value;
                    }

                    // Merged entries are written only when the last table's UM is non-empty.
                    // Otherwise ARCHIVIO_MURATURE stays empty.
                    if (s1 != "")
                    {
                        System.Xml.XmlNode n1 = SchedaCDS.CreateElement("muratura");
                        ndArchivio.AppendChild(n1);


                        // Attributes are copied from the first, middle and last tables in that
                        // order, so a later table overwrites a same-named attribute. A table with
                        // no record for the number returns null and contributes nothing.
                        TipoSezione = trova_muratura(input, "Dati_Maschi_Murari_1/muratura", sMat);
                        if (TipoSezione != null)
                        {
                            foreach (System.Xml.XmlAttribute attribute in TipoSezione.Attributes)
                            {
                                eltRoot = (System.Xml.XmlElement)n1;
                                eltRoot.SetAttribute(attribute.Name, attribute.Value);
                            }
                        }


                        TipoSezione = trova_muratura(input, "Dati_Maschi_Murari_2_3/muratura", sMat);
                        if (TipoSezione != null)
                        {
                            foreach (System.Xml.XmlAttribute attribute in TipoSezione.Attributes)
                            {
                                eltRoot = (System.Xml.XmlElement)n1;
                                eltRoot.SetAttribute(attribute.Name, attribute.Value);
                            }
                        }

                        TipoSezione = trova_muratura(input, "Dati_Maschi_Murari_3/muratura", sMat);
                        if (TipoSezione != null)
                        {
                            foreach (System.Xml.XmlAttribute attribute in TipoSezione.Attributes)
                            {
                                eltRoot = (System.Xml.XmlElement)n1;
                                eltRoot.SetAttribute(attribute.Name, attribute.Value);
                            }
                        }
                    }
                }
            }

            // Only an element named exactly COMBINAZIONI directly under INPUT is removed.
            // COMBINAZIONI_CARICHI and COMBINAZIONI_SLE are kept.
            TipoSezione = input.SelectSingleNode("COMBINAZIONI");
            if (TipoSezione != null)
            {
                TipoSezione.ParentNode.RemoveChild(TipoSezione);
            }


            try
            {
                // A save failure is only reported. The cursor is reset and the temporary text file
                // is still deleted below.
                SchedaCDS.Save(filename);
            }
            catch (Exception e1)
            {
                MessageBox.Show("Impossibile salvare il file Output CDS\n" + e1.Message);
            }


            this.Cursor = Cursors.Default;
            tsMsgBottom.Text = "lettura dati di input CDS terminata";

            // The text file is opened and closed once more before it is deleted. Delete errors are
            // ignored, so a file that cannot be removed stays in DirTmp.
            using (reader = new System.IO.StreamReader(fileCDSInput))
            {
                reader.Close();
                reader.Dispose();
            }

            try
            {
                System.IO.File.Delete(fileCDSInput);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first node under radice, selected by the XPath percorso, whose 'numero'
        /// attribute equals numero by exact string comparison, so '3' and '03' differ. Nodes
        /// without the attribute are skipped, and null means no match. Nodes are visited in
        /// document order, so with duplicate numbers the earlier record wins.
        /// </summary>
        private System.Xml.XmlNode trova_muratura(System.Xml.XmlNode radice, string percorso, string numero)
        {
            foreach (System.Xml.XmlNode n in radice.SelectNodes(percorso))
            {
                System.Xml.XmlNode attributo = n.Attributes.GetNamedItem("numero");
                if (attributo != null && attributo.Value == numero)
                {
                    return n;
                }
            }
            return null;
        }
    }
}
