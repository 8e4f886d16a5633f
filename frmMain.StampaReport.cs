/*
 * Builds the pieces of an RTF report with DW.RtfWriter and exports drawing images for it, and also
 * handles many menu and toolbar clicks of the main form. The static helpers all work on an
 * RtfDocument passed in. stampa_rtf_impostatabella creates a bordered table, Tcolw works out a
 * column width against the width limit Stampa.Wimg, stampa_rtf_insertdatitabella fills one row or
 * column from a pipe-separated string, and stampa_insertImg places a JPEG clamped to that same
 * limit. crea_bitmaps redraws VD1's active document several times in a fixed order and renders
 * each state through crea_bitmap into image files. Each drawing step must therefore finish before
 * its render. The remaining handlers mostly pass on to drawing, login, save and settings routines
 * of the form.
 */
#region Using Directives

using System;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;
using System.Management;

using VDProLib5;
using DW.RtfWriter;
using BorderStyle = DW.RtfWriter.BorderStyle;





#endregion

namespace elraTro
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Appends an image to the document and shrinks it to fit: the width is capped at
        /// Stampa.Wimg, and the height at maxH only when maxH is positive. A missing file is
        /// skipped without any message. The file is always added as ImageFileType.Jpg, whatever its
        /// extension.
        /// </summary>
        public static void stampa_insertImg(string imgpath, RtfDocument doc, int maxH, Align allinea)
        {
            if (System.IO.File.Exists(imgpath) == false) { return; }

            RtfImage img = doc.addImage(imgpath, ImageFileType.Jpg);

            if (img.Width > Stampa.Wimg)
            {
                img.Width = (float)Stampa.Wimg;
            }

            if (img.Heigth > maxH && maxH > 0)
            {
                img.Heigth = (float)maxH;
            }
            img.StartNewPage = false;
            img.Alignment = allinea;



        }

        // new table
        public static RtfTable stampa_rtf_impostatabella(RtfDocument doc, int rows, int cols, FontDescriptor font, int size, int colw, Align allinea)
        {
            int i;
            // Two near-black colours are registered in the document's colour table: the darker one
            // is for the outer frame and the lighter one for the inner grid lines.
            ColorDescriptor grigio = doc.createColor(new DW.RtfWriter.Color((byte)50, (byte)50, (byte)50));
            ColorDescriptor nero = doc.createColor(new DW.RtfWriter.Color((byte)10, (byte)10, (byte)10));


            // Every column gets the same width colw, usually taken from Tcolw, and every row is 18
            // high.
            RtfTable table1 = doc.addTable(rows, cols);
            table1.Alignment = allinea;
            table1.setInnerBorder(BorderStyle.Single, (float)0.2, grigio);
            table1.setOuterBorder(BorderStyle.Single, 1, nero);


            size = 10;
            for (i = 0; i < cols; i++)
            {
                table1.setColWidth(i, colw);
            }
            for (i = 0; i < rows; i++)
            {
                table1.setRowHeight(i, 18);
            }
            // Row 0 repeats as the title row on each page that the table continues onto, so
            // callers should put the heading text in row 0.
            table1.TitleRowCount = 1;                                    //setta titolo per pagine successive



            i = 0;                                                      // imposta stile intestazione
            // Only cell (0,0) gets the heading font, size 14 and bold. The other cells of row 0
            // keep their defaults unless stampa_rtf_insertdatitabella formats them later.
            table1.cell(i, 0).DefaultCharFormat.Font = font;
            table1.cell(i, 0).DefaultCharFormat.FontSize = 14;
            table1.cell(i, 0).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            table1.Margins[Direction.Bottom] = 5;



            // bordatura
            table1.setInnerBorder(BorderStyle.Single, (float)0.2, grigio);
            table1.setOuterBorder(BorderStyle.Single, 1, nero);


            return table1;
        }


        /// <summary>
        /// Returns the width of each data column after col0w is set aside for the first column out
        /// of the usable width wpf. When col0w is below 1, the first column is counted as one more
        /// equal column. Example: wpf 500, col0w 100, ncol 4 gives (500-100)/4 = 100; wpf 500,
        /// col0w 0, ncol 4 gives 500/5 = 100. The bounds minColW and maxColw apply only when they
        /// are positive. If ncol is 0 and col0w is positive, nc is 0 and the division throws.
        /// </summary>
        public static int Tcolw(int col0w, int ncol, int minColW, int maxColw, int wpf)
        {
            /// calcola la larghezza di ciascuna colonna della tabella
            int w = 0;
            int nc = 0;
            double dw = 0;


            // A wpf below 1 means the caller gave no width, so the Stampa.Wimg limit is used.
            if (wpf < 1) { wpf = Stampa.Wimg; }
            w = wpf - col0w;
            nc = ncol;
            if (col0w < 1) { nc++; }

            // w and nc are both int, so this is integer division and the result is already whole.
            // The Floor call and the string round trip do not change the value.
            dw = w / nc;
            w = clFunctionsGen.func_converti_string_to_int(System.Math.Floor(dw).ToString());

            if (w < minColW && minColW > 0) { w = minColW; }
            if (w > maxColw && maxColw > 0) { w = maxColw; }

            return w;



        }
        
        /// <summary>
        /// Writes the '|'-separated values of str into consecutive cells, starting at (row_in,
        /// col_in). With horiz true the values go along the row; with horiz false they go down the
        /// column. Values past the last column or row are dropped. Example: "A|&lt;b&gt;B|C" at
        /// column 1 of a 3-column table puts A in column 1, bold B in column 2, and drops C. The
        /// horizontal branch reads stile[0] and stile[1], so stile needs at least two elements
        /// there.
        /// </summary>
        public static void stampa_rtf_insertdatitabella(string str, RtfTable tab, int row_in, int col_in, bool horiz, FontDescriptor font, int size, Align pos, string [] stile)
        {
            //le quatto proprietà di stile vengono inserite in un vettore
            // la prima contiene le proprietà del testo - parola chiave: b - grassetto, i - corsivo
            // la seconda contiene le proprietà dei bordi - BLTR - (BBottom, LLeft, TTop, R Right) - x none


            int i;
            char[] delimiter = "|".ToCharArray();
            string[] split = str.Split(delimiter);
            int ncell = split.GetLength(0);
            string str_cella = "";

            if (horiz)                      // la prima riga è intestazione e pertanto non varia
            {
                // Inline <b> and <i> markers make just this cell bold or italic and are stripped
                // from the text. A cell that ends up empty gets no paragraph, but its font,
                // alignment and borders are still set.
                for (i = col_in; i < (col_in + ncell); i++)
                {
                    if (i < tab.ColCount)
                    {
                        str_cella = split[i - col_in];
                        if (str_cella.Contains("<b>"))
                        {
                            tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                            str_cella = str_cella.Replace("<b>", "");
                        }
                        if (str_cella.Contains("<i>"))
                        {
                            tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                            str_cella = str_cella.Replace("<i>", "");
                        }

                        if (str_cella.Length > 0)
                        {
                            tab.cell(row_in, i).addParagraph().Text = str_cella;
                        }
                        tab.cell(row_in, i).DefaultCharFormat.Font = font;
                        tab.cell(row_in, i).DefaultCharFormat.FontSize = size;
                        tab.cell(row_in, i).Alignment = pos;

                        //bordo dell cella
                        if (stile[1].Contains("B") == false)
                        {
                            tab.cell(row_in, i).Borders[Direction.Bottom].Style = BorderStyle.Single;
                        }
                        if (stile[1].Contains("L") == false)
                        {
                            tab.cell(row_in, i).Borders[Direction.Left].Style = BorderStyle.Single;
                        }
                        if (stile[1].Contains("R") == false)
                        {
                            tab.cell(row_in, i).Borders[Direction.Right].Style = BorderStyle.Single;
                        }
                        if (stile[1].Contains("T") == false)
                        {
                            tab.cell(row_in, i).Borders[Direction.Top].Style = BorderStyle.Single;
                        }

                        // imposta lo stile del testo
                        if (stile[0].Contains("b"))
                        {
                            tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                        }
                        if (stile[0].Contains("i"))
                        {
                            tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                        }


                    }
                }
            }

            else
            {
                // The vertical branch ignores stile and inline markers. Each cell gets a dashed
                // bottom border and no other borders, which gives a lined list look.
                for (i = row_in; i < (row_in + ncell); i++)
                {
                    if (i < tab.RowCount)
                    {
                        tab.cell(i, col_in).addParagraph().Text = split[i - row_in];
                        tab.cell(i, col_in).DefaultCharFormat.Font = font;
                        tab.cell(i, col_in).DefaultCharFormat.FontSize = size;
                        tab.cell(i, col_in).Alignment = pos;
                        tab.cell(i, col_in).Borders[Direction.Bottom].Style = BorderStyle.Dashed;
                        tab.cell(i, col_in).Borders[Direction.Left].Style = BorderStyle.None;
                        tab.cell(i, col_in).Borders[Direction.Right].Style = BorderStyle.None;
                        tab.cell(i, col_in).Borders[Direction.Top].Style = BorderStyle.None;

                    }
                }
            }
            return;
        }
        // TEST DEMO RTF
        private void stampa_report_RTF_demo()
        {

            // Builds a fixed sample document that shows fonts, character ranges, a footnote,
            // header and footer fields, a table and combined characters. It saves the result as
            // Demo.rtf in the current working directory and then asks the system to open it.
            RtfDocument doc = new RtfDocument(PaperSize.A4, PaperOrientation.Portrait, Lcid.TraditionalChinese);
            FontDescriptor f1 = doc.createFont("Times New Roman");
            FontDescriptor f2 = doc.createFont("Courier New");
            ColorDescriptor red = doc.createColor(new DW.RtfWriter.Color("ff0000"));
            ColorDescriptor blue = doc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)255));
            ColorDescriptor black = doc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)0));


            // demo 1: Unicode/Tradition Chinese font
            RtfParagraph p;
            p = doc.addParagraph();
            // The font name and the text below are literal sample strings. AnsiFont sets a
            // separate font for the plain ANSI characters of the same paragraph.
            p.DefaultCharFormat.Font = doc.createFont("¼Ð·¢Åé");
            p.DefaultCharFormat.AnsiFont = f2;
            p.Text = "Demo1: ¤À§O³]©w¤¤\u00AD^¤å¦r«¬";

            // demo 2: Character Formatting
            p = doc.addParagraph();
            p.DefaultCharFormat.Font = f1;
            p.Text = "Demo2: Character Formatting";
            RtfCharFormat cf;
            // addCharFormat takes a start and end character offset into the paragraph text. Here
            // offsets 4 to 8 and 8 to 10 get different formatting.
            cf = p.addCharFormat(4, 8);
            cf.FgColor = blue;
            cf.BgColor = red;
            cf.FontSize = 18;
            cf = p.addCharFormat(8, 10);
            cf.FontStyle.addStyle(FontStyleFlag.Bold);
            cf.FontStyle.addStyle(FontStyleFlag.Underline);
            cf.Font = f2;

            // demo 3: Footnote
            p = doc.addParagraph();
            p.Text = "Demo3: Footnote";
            RtfParagraph notepar;
            // The footnote is anchored at character offset 7 of the paragraph. The footnote body
            // is its own paragraph, returned by addParagraph.
            notepar = p.addFootnote(7).addParagraph();
            notepar.Text = "Footnote details here.";

            // demo y: Footer
            p = doc.Footer.addParagraph();
            p.Text = "Demo4: Page: / Date: Time:";
            p.Alignment = Align.Center;
            p.DefaultCharFormat.FontSize = 15;
            // The numbers are character offsets into the footer text where each field is inserted.
            // For example, offset 12 falls just after "Page:" and offset 13 is at the '/'.
            p.addControlWord(12, RtfFieldControlWord.FieldType.Page);
            p.addControlWord(13, RtfFieldControlWord.FieldType.NumPages);
            p.addControlWord(19, RtfFieldControlWord.FieldType.Date);
            p.addControlWord(25, RtfFieldControlWord.FieldType.Time);

            // demo 4: Header
            p = doc.Header.addParagraph();
            p.Text = "Demo4: Header";

            // demo 6: Table
            RtfTable table1 = doc.addTable(5, 4);
            table1.DefaultCharFormat.FgColor = red;
            for (int r = 0; r < table1.RowCount; r++)
            {
                for (int c = 0; c < table1.ColCount; c++)
                {
                    table1.cell(r, c).Alignment = Align.Right;
                    table1.cell(r, c).AlignmentVertical = AlignVertical.Middle;
                    table1.cell(r, c).addParagraph().Text = "CELL " + r.ToString() + "," + c.ToString();
                    table1.cell(r, c).Borders[Direction.Top].Style = BorderStyle.Single;
                    table1.cell(r, c).Borders[Direction.Bottom].Style = BorderStyle.Single;
                    table1.cell(r, c).Borders[Direction.Left].Style = BorderStyle.Single;
                    table1.cell(r, c).Borders[Direction.Right].Style = BorderStyle.Single;

                }
            }
            table1.Margins[Direction.Top] = 10;                                 // margine superiore di 10
            // Border calls replace earlier ones. The inner borders are cleared, the outer frame is
            // set to double, and then the inner borders are redrawn as single red lines, so only
            // the last inner setting shows.
            table1.setInnerBorder(BorderStyle.None, 1.5F);                      // cancella i bordi interni
            table1.setOuterBorder(BorderStyle.Double, 3F);                      // seta i bordi esterni
            table1.setInnerBorder(BorderStyle.Single, 3F, red);                     // riscrive i bordi interni
            // Merges rows 1 to 4 of column 0 into one cell, and the label paragraph is added to
            // that merged cell.
            table1.merge(1, 0, 4, 1);
            table1.cell(1, 0).addParagraph().Text = "Demo6: Table";

            // demo 7: Text border
            p = doc.addParagraph();
            p.Text = "Demo7: aaa¨Ã±Æ¤å¦raaa";
            cf = p.addCharFormat(10, 13);
            cf.TwoInOneStyle = TwoInOneStyle.Braces;
            cf.FontSize = 16;
            doc.save("Demo.rtf");
            Process rtfprocess = new Process();
            rtfprocess.StartInfo.FileName = "Demo.rtf";
            rtfprocess.Start();
        }

        /// <summary>
        /// Despite the paragraph passed in, this method overwrites its text and then builds the
        /// same kind of sample content as the demo. It also adds an image from a relative path on
        /// its own new page, then saves and opens Demo.rtf.
        /// </summary>
        private void stampa_report_RTF_inputpareti(RtfParagraph par, RtfDocument doc, FontDescriptor font)
        {

            par.Text = "DATI PARETI";

            par.DefaultCharFormat.Font = font;
            par.Text = "Demo2: Character Formatting";
            RtfCharFormat cf;
            cf = par.addCharFormat(4, 8);
            cf.FontSize = 14;
            cf = par.addCharFormat(8, 10);
            cf.FontStyle.addStyle(FontStyleFlag.Bold);
            cf.FontStyle.addStyle(FontStyleFlag.Underline);


            // demo 3: Footnote
            par = doc.addParagraph();
            par.Text = "Demo3: Footnote";
            RtfParagraph notepar;
            notepar = par.addFootnote(7).addParagraph();                        //creazione note a pie di doc
            notepar.Text = "Footnote details here.";                            // addParagraph restituisce il puntatore al nuovo paragrafo

            // demo 4: Footer
            par = doc.Footer.addParagraph();
            par.Text = "Demo4: Page: / Date: Time:";
            par.Alignment = Align.Center;
            par.DefaultCharFormat.FontSize = 15;
            par.addControlWord(12, RtfFieldControlWord.FieldType.Page);
            par.addControlWord(13, RtfFieldControlWord.FieldType.NumPages);
            par.addControlWord(19, RtfFieldControlWord.FieldType.Date);
            par.addControlWord(25, RtfFieldControlWord.FieldType.Time);

            // demo 4: Header
            par = doc.Header.addParagraph();
            par.Text = "Demo4: Header";

            // demo 5: Image
            RtfImage img = doc.addImage("../../demo5.jpg", ImageFileType.Jpg);
            img.Width = 130;
            img.StartNewPage = true;

            // demo 6: Table

            RtfTable table1 = doc.addTable(5, 4);
            table1.Margins[Direction.Bottom] = 20;                              // applica un margine inferiore di 20
            for (int r = 0; r < table1.RowCount; r++)
            {
                for (int c = 0; c < table1.ColCount; c++)
                {
                    table1.cell(r, c).Alignment = Align.Right;
                    table1.cell(r, c).AlignmentVertical = AlignVertical.Middle;
                    table1.cell(r, c).addParagraph().Text = "CELL " + r.ToString() + "," + c.ToString();
                }
            }
            table1.setInnerBorder(BorderStyle.Dotted, 1.5F);
            table1.setOuterBorder(BorderStyle.Double, 3F);
            table1.merge(1, 0, 4, 1);
            table1.cell(1, 0).addParagraph().Text = "Demo6: Table";

            // demo 7: Text border
            par = doc.addParagraph();
            par.Text = "Demo7: aaa¨Ã±Æ¤å¦raaa";
            cf = par.addCharFormat(10, 13);
            cf.TwoInOneStyle = TwoInOneStyle.Braces;
            cf.FontSize = 16;

            // The wait cursor is shown while the file is written and the viewer is launched.
            Application.UseWaitCursor = true;
            doc.save("Demo.rtf");
            Process rtfprocess = new Process();
            rtfprocess.StartInfo.FileName = "Demo.rtf";
            rtfprocess.Start();
            Application.UseWaitCursor = false;

        }

        /// <summary>
        /// Printing the report first goes through check_login with the action name, which decides
        /// whether the action may go on.
        /// </summary>
        private void reportAVideoToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // verifica di aver abilitato il programma
            check_login("stampa report");
        }

        private void demoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any exception from building, saving or launching the demo is shown to the user
            // instead of being thrown.
            try { stampa_report_RTF_demo(); }
            catch (Exception ex) { MessageBox.Show("Impossibile aprire il file Demo.rtf\n" + ex.Message); }
        }

        private void bitmapImmagineToolStripMenuItem_Click(object sender, EventArgs e)
        {

            string strTipoFile = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
            SaveFileDialog f_Save = new SaveFileDialog();

            //mostra solo le immagini
            f_Save.DefaultExt = ".jpg";
            f_Save.Filter = strTipoFile;
            f_Save.RestoreDirectory = true;
            f_Save.Title = "salva immagine";
            f_Save.InitialDirectory = "C:/";
            // A cancelled dialog leaves FileName empty, and the check below then ends the handler
            // without writing anything.
            f_Save.ShowDialog();
            string nomefile = f_Save.FileName;
            if (nomefile == "") { return; }

            crea_bitmap(nomefile);

        }

        /// <summary>
        /// Renders the current drawing to an image file. The image is 650 pixels wide, its height
        /// follows the drawing's aspect ratio, and it is scaled down so that the height is at most
        /// 950.
        /// </summary>
        private void crea_bitmap(string nome)
        {
            double[] p1, p2;
            double off, Wbmp, Hbmp, hb, wb, rapporto;
            object bound;
            double[] bounds;
            p1 = new double[2] { 0, 0 };
            p2 = new double[2] { VD1.Width, VD1.Height };

            //  off di default dai punti estremi delle entities nel disegno   
            off = 10;
            Wbmp = 650;
            // The four extent values are used as min x, min y, max x, max y, and are widened by
            // off on every side.
            bound = VD1.ActiveDocument.GetBoundExtends();
            bounds = (double[])bound;
            p1[0] = bounds[0] - off; p1[1] = bounds[1] - off;
            p2[0] = bounds[2] + off; p2[1] = bounds[3] + off;
            rapporto = 1;
            if (p1[0] != p2[0])
            {
                // The ratio is height over width of the padded extents. Example: extents 0,0 to
                // 200,100 become -10,-10 to 210,110, so the ratio is 120/220 ≈ 0.545 and Hbmp =
                // floor(0.545*650) = 354. When both x values are equal the ratio stays 1, which
                // avoids dividing by zero.
                rapporto = (p1[1] - p2[1]) / (p1[0] - p2[0]);
            }



            Hbmp = System.Math.Floor((double)(rapporto * Wbmp));


            rapporto = 1;
            // Tall drawings are scaled down in both directions. Example: extents 0,0 to 100,300
            // give a ratio of 320/120 ≈ 2.667 and Hbmp 1733. The scale is then 950/1733, which
            // makes Hbmp about 950 and Wbmp floor(356.3) = 356.
            if (Hbmp > 950)
            {
                rapporto = 950 / Hbmp;
            }


            Hbmp = System.Math.Floor((double)(Hbmp * rapporto));
            Wbmp = System.Math.Floor((double)(Wbmp * rapporto));

            // The region between p1 and p2 is rendered at Wbmp by Hbmp pixels and written to nome.
            VD1.Utility.ExportPictureToFile(VD1.ActiveDocument.RenderToBitmap(clFunctionsGen.func_converti_string_to_int(Wbmp.ToString()), clFunctionsGen.func_converti_string_to_int(Hbmp.ToString()), p1, p2), nome);
        }

        /// <summary>
        /// Sets up the shared saveFileDialog1 with a filter and default extension picked from tipo,
        /// shows it, and returns the chosen FileName. An unrecognised tipo gets a generic "file
        /// tipo (*.tipo)" filter with tipo as its extension. "kmec" keeps "kmec" as its extension
        /// and also changes the dialog title.
        /// </summary>
        private string file_salva_con_nome(string tipo, string IniDir, string defname)
        {

            string strTipoFile = tipo.ToUpper() + " (*." + tipo + ")|*." + tipo;           // stringa contentente il tipo di file da salvare
            string nomeTipo = "salva " + tipo.ToUpper();
            string def_ext = "";                                    // estensione del file

            strTipoFile = "file " + tipo + "(*." + tipo + ")|*." + tipo;
            def_ext = tipo;
            if (tipo == "immagine" || tipo == "img")
            {
                strTipoFile = "immagini(*.bmp;*.jpeg;*.jpg;*.png;*.gif)|*.bmp;*.jpeg;*.jpg;*.png;*.gif|";
                strTipoFile += "immagine bitmap (*.bmp)|*.bmp|";
                strTipoFile += "immagine jpeg (*.jpeg)|*.jpeg|";
                strTipoFile += "immagine png (*.png)|*.png|";
                strTipoFile += "immagine gif (*.gif)|*.gif";
                def_ext = "jpg";
            }
            if (tipo == "rtf")
            {
                strTipoFile = "testo (*.rtf)|*.rtf";
                def_ext = "rtf";
            }

            if (tipo == "dwg" || tipo == "dxf")
            {
                strTipoFile = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg";
                def_ext = "dxf";
            }
            if (tipo == "dwgdxf")
            {
                strTipoFile = "file DXF (*.dxf)|*.dxf|file DWG (*.dwg)|*.dwg";
                def_ext = "dxf";
            }
            if (tipo == "kmec")
            {
                strTipoFile = "Progetto Meccanismi/Aggregati (*.kmec)|*.kmec";
                nomeTipo = "apri progetto meccanismi/aggregati";
            }
            // apre il dialogo per salvataggio
            saveFileDialog1.DefaultExt = def_ext;
            saveFileDialog1.FileName = defname;
            saveFileDialog1.Filter = strTipoFile;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Title = nomeTipo;
            // An empty IniDir makes the dialog start in the application's startup folder.
            if (IniDir == "")
            {
                IniDir = Application.StartupPath;
            }
            saveFileDialog1.InitialDirectory = IniDir;
            saveFileDialog1.ShowDialog();


            return saveFileDialog1.FileName;

        }

        /// <summary>
        /// Saves the active document of VD to a file and returns the path it used; an empty string
        /// means the user cancelled. With a non-empty nome, the file goes into IniDir, or into
        /// DirImg when IniDir does not exist. With an empty nome, a save dialog asks for the name.
        /// The path is returned even when the save fails.
        /// </summary>
        private string salva_IMG(string mode, ref AxVDProLib5.AxVDPro VD, string nome, double pen_width, bool show, bool bopendir, string IniDir)
        {


            // crea l'immagine
            bool result = false;
            string nomefile;
            string def_ext = "bmp";
            string pathdefault = IniDir;                                // default

            // verifica l'esistenza della directory
            if (System.IO.Directory.Exists(IniDir) == false) { pathdefault = DirImg; }



            nomefile = Path.Combine(pathdefault, nome);                 // comunque un nome di default per l'immagine esiste
            // Only "jpg" and "img" change the extension offered in the dialog; any other mode
            // offers bmp.
            if (mode == "jpg") { def_ext = "jpg"; }
            if (mode == "img") { def_ext = "img"; }

            if (nome != "") { nomefile = Path.Combine(pathdefault, nome); }

            else { nomefile = file_salva_con_nome(def_ext, "", nome); }

            
            // apre il form di salvataggio

            if (nomefile == "") { return nomefile; }


            // modifica i pesi di tutte le entities
            if (pen_width >= 0)
            {
                foreach (vdFigure f in VD.ActiveDocument.Entities)
                {
                    f.PenWidth = pen_width;
                }
            }

            // salva immagine
            result = VD.ActiveDocument.SaveAs(nomefile, VdConstFileVer.vdFileVerLatest);
            // mostra in file nel folder
            if (result == true)
            {
                // A failure to open the folder is reported only in the status bar, not as a
                // message box.
                if (bopendir)
                {
                    try
                    {

                        FileInfo finfo = new FileInfo(nomefile);
                        Process.Start(finfo.DirectoryName);
                    }
                    catch (System.Exception ex) { tsMsgBottom.Text = "Impossibile aprire il file \n" + nomefile + "\n\n" + ex.Message; }
                }
            }
            else { MessageBox.Show("Impossibile salvare il file \n" + nomefile); }

            // apre il file
            if (show && System.IO.File.Exists(nomefile))
            {
                try
                {

                    FileInfo finfo = new FileInfo(nomefile);
                    Process.Start(finfo.DirectoryName);
                    return nomefile;
                }
                catch (System.Exception ex) { MessageBox.Show("Impossibile aprire il file \n" + nomefile + "\n\n" + ex.Message); }
            }

            return nomefile;
        }

        /// <summary>
        /// Produces every report image in order by redrawing the model in each state and rendering
        /// it. The order is: structure, schema, each volta, each printable verifica, then the
        /// spectra. VD1 stays hidden throughout, and the structure is redrawn at the end. Each
        /// crea_bitmap call renders whatever the preceding drawing call left in the active
        /// document.
        /// </summary>
        private void crea_bitmaps()
        {
            string pathdefault = Stampa.dirImg;
            VD1.Visible = false;
            tsbLeft_Schema.Checked = false;

            // modello prospettiva
            disegna_struttura();
            VD1.CommandAction.View3D("RENDER");
            VD1.CommandAction.View3D("SHADEON");
            string nomefile = Path.Combine(pathdefault, Stampa.ImgProspettiva);
            // The perspective view is saved through SaveAs in the v13 format rather than through
            // crea_bitmap, so it keeps the render and shade settings applied just before.
            VD1.ActiveDocument.SaveAs(nomefile, VdConstFileVer.v13);

            // modello schema
            disegna_schema(true, 0);
            VD1.CommandAction.View3D("WIRE");

            nomefile = Path.Combine(pathdefault, Stampa.ImgSchema);
            crea_bitmap(nomefile);

            // modello schema e diagrammi volte
            string[] splittedname = Stampa.ImgVolte.Split(".".ToCharArray());
            foreach (clVolta v in volte)
            {
                disegna_schema_volta(v);
                nomefile = Path.Combine(pathdefault, splittedname[0] + v.numero.ToString() + "." + splittedname[1]);
                VD1.CommandAction.View3D("WIRE");
                crea_bitmap(nomefile);
            }

            // modello verifica
            splittedname = Stampa.ImgVerifiche.Split(".".ToCharArray());
            foreach (clVerifica v in verifiche)
            {
                if (v != null)
                {
                    // Only non-null verifiche whose stampa flag is non-zero get an image.
                    if (v.stampa != 0)
                    {
                        visualizza_risultati_verifica(v.numero);
                        nomefile = Path.Combine(pathdefault, splittedname[0] + v.numero.ToString() + "." + splittedname[1]);
                        VD1.CommandAction.View3D("WIRE");
                        crea_bitmap(nomefile);

                    }
                }

            }

            // spettri
            disegna_spettri("tutti");
            VD1.CommandAction.View3D("WIRE");
            // The spectra image goes to DirImg, not to Stampa.dirImg like the other images.
            nomefile = Path.Combine(DirImg, Stampa.ImgSpettri);
            crea_bitmap(nomefile);


            //ridisegna la struttura
            disegna_struttura();

            VD1.Visible = true;

        }

        private void tsLeft_Schema_diagrammi_Click(object sender, EventArgs e)
        {

        }

        private void voltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates a new volta with fixed starting dimensions and weights, gives it the next
            // free number, adds it to volte, and shows it in the property grid and the drawing.
            clVolta v = new clVolta();
            v.h_chiave = 300;
            v.W = 800;
            v.s = 80;
            v.ps_arco = 21;
            v.ps_solaio = 5;
            v.ps_rinfianco = 8;
            v.numero = numera_nuovo_elemento("volta");
            volte.Add(v);
            PG1_compila("volta", v.numero);
            disegna_schema_volta(v);
        }

        private void msTV15_Click(object sender, EventArgs e)
        {

        }

        private void tsbLSHADE_Click(object sender, EventArgs e)
        {
            set_render("SHADE");
        }

        private void tsbL_rend_RENDER_Click(object sender, EventArgs e)
        {
            set_render("RENDER");
        }

        /// <summary>
        /// Unchecks all five render buttons and switches the 3D view to the given mode. The mode is
        /// stored uppercased in VisRender, and the button for the chosen mode is not checked here.
        /// </summary>
        private void set_render(string rend)
        {
            tsbL_rend_SHADEON.Checked = false;
            tsbL_rend_WIRE.Checked = false;
            tsbL_rend_SHADE.Checked = false;
            tsbL_rend_HIDE.Checked = false;
            tsbLRENDER.Checked = false;


            VisRender = rend.ToUpper();
            VD1.CommandAction.View3D(rend.ToUpper());
        }

        private void salvaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("salva");
        }

        private void disegnaTraveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clTrave t = new clTrave();
            t.numero = 1;
        }

        private void disegnaCapriataToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void intersezioneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Builds a diagonal line from (0,0) to (100,100) and a vertical line from (50,0) to
            // (50,100). It intersects them, which should give the point (50,50), and casts the
            // result to a 2D array. Both lines remain in the drawing.
            double[] p1 = new double[2], p2 = new double[2];
            vdLine l1, l2;
            object inter;
            p1[0] = 0; p1[1] = 0;
            p2[0] = 100; p2[1] = 100;

            l1 = VD1.ActiveDocument.Entities.AddLine(p1, p2);

            p1[0] = 50; p2[0] = 50;

            l2 = VD1.ActiveDocument.Entities.AddLine(p1, p2);

            inter = l1.IntersectWith(l2);
            double[,] intersezioni = (double[,])inter;

        }

        private void misuraDistanzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the "USER" command and then reads the last entity as a line. If that entity is
            // not a vdLine the cast throws. The line is erased after its length is shown.
            VD1.CommandAction.CmdLine("USER");
            vdLine l1 = (vdLine)VD1.ActiveDocument.Entities.Last;
            tsMsgBottom.Text = "distanza: " + l1.Length;

            l1.Erase();

        }

        private void disegnaCoperturaInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clCoperturaLegno c = new clCoperturaLegno();
            disegna_copertura_legno(c);
        }

        private void coperturaInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // creo le coperture
            double zmax = 0;
            int nparete = 0;
            // Picks the primary parete whose top (z + h) is highest. When tops are equal the first
            // one stays. nparete stays 0 when there is no primary parete, and then nothing is
            // created.
            foreach (clParete p in pareti)
            {
                if (p.z + p.h > zmax && p.tipo == "primaria") { zmax = p.z + p.h; nparete = p.numero; }
            }
            if (nparete > 0)
            {
                nuova_copertura_legno(nparete);
                disegna_struttura();
            }

        }

        private void msTV16_Click(object sender, System.EventArgs e)
        {
            // esegue il comando del menu
            char[] splitChar = "-".ToCharArray();
            // The menu item's Tag holds "command-number", for example "addcoperturalegno-3". Split
            // on '-' gives the command and the target number. The structure is redrawn whatever
            // the command was.
            string[] split = msTV16.Tag.ToString().Split(splitChar);

            if (split[0] == "addcoperturalegno")
            {
                nuova_copertura_legno(clFunctionsGen.func_converti_string_to_int(split[1]));
            }

            disegna_struttura();

        }

        private void apriProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // apri_file gets an empty name, and its errors are caught and shown in a message box.
            try { apri_file(""); }
            catch (System.Exception ex) { MessageBox.Show("Impossibile aprire il file.\n" + ex.Message); }
        }

        private void salvaConNomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("salva con nome");
        }

        private void testToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Feeds a fixed run of settings elements with no enclosing root element to
            // Settings.xml_read.
            string test = "<VerAuto>False</VerAuto><ReportAuto>True</ReportAuto><Schema_mostradati>False</Schema_mostradati><SchemaAfterVerifica>True</SchemaAfterVerifica><Schema_DisDiagMoltiplicatori>True</Schema_DisDiagMoltiplicatori><Schema_BlockSezioneSolaio>False</Schema_BlockSezioneSolaio><Schema_h_testi>16</Schema_h_testi><Schema_W_diagrammi>150</Schema_W_diagrammi><Schema_scala_forze>100</Schema_scala_forze><Schema_disegna_forze>False</Schema_disegna_forze><cForze>1</cForze>";
            Settings.xml_read(test);

        }

        private void salvaBitmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Renders the area from (0,0) to (1123,748) at the same pixel size to test.bmp in the
            // startup folder, then loads that file back as a picture.
            double[] p1 = new double[3] { 0, 0, 0 };
            double[] p2 = new double[3] { 1123, 748, 0 };
            object pic;
            pic = VD1.ActiveDocument.RenderToBitmap(1123, 748, p1, p2);
            VD1.Utility.ExportPictureToFile(pic, Path.Combine(Application.StartupPath, "test.bmp"));

            stdole.IPictureDisp Img = (stdole.IPictureDisp)VD1.Utility.GetFilePicture(Path.Combine(Application.StartupPath, "test.bmp"));

        }

        private void verificaOldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            verifica_collasso("old");
        }

        private void PG1_PropertySortChanged(object sender, EventArgs e)
        {


        }

        private void versioneDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets Auth to 0, which is read elsewhere as the demo level.
            Auth = 0;
        }

        private void versioneCompletaToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void versioneFullToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Per abilitare la versione completa di stampe e salvataggio progetti \n è necessario effettuare il login o registrarsi. \n\n NB: registrazione e login sono accessibili solo se il programma può disporre di accesso a internet");
        }

        private void dXFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            stampa_DXF();

        }

        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            // axis left
            set_render("RENDER");
        }

        private void tbs_soletta_Click(object sender, EventArgs e)
        {
            // In "aggregati" projects the button freezes or thaws the layer named Layer_solai to
            // match its checked state, and stops at the first layer with that name. In other
            // projects it sets Settings.solai_pavimlegno to 1 or 0 and redraws the whole structure
            // instead.
            if (tipo_progetto == "aggregati")
            {
                foreach (VDProLib5.vdLayer l in VD1.ActiveDocument.Layers)
                {
                    if (l.Name == Layer_solai)
                    {
                        l.Frozen = tbs_soletta.Checked;
                        VD1.Redraw();
                        VD1.Refresh();
                        return;
                    }
                }
            }
            else
            {
                Settings.solai_pavimlegno = 0;
                if (tbs_soletta.Checked) { Settings.solai_pavimlegno = 1; }
                disegna_struttura();
            }
            
            
            
            
        }

        private void registratiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openform_registrazione();
        }

        private void openform_registrazione()
        {
            // Each call creates a new frmLogin and shows it non-modally, so several can be open at
            // once. mode is set before form_registra prepares the form.
            frmLogin frmlog = new frmLogin();
            frmlog.mode = "registrazione";
            frmlog.form_registra();
            frmlog.Show();
        }

        private void openform_login()
        {
            // Same pattern as registration, but in login mode, prepared by form_login.
            frmLogin frmlog = new frmLogin();
            frmlog.mode = "login";
            frmlog.form_login();
            frmlog.Show();
        }

        private void loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("login");
        }
   
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The notice is shown first, and show_help_basic runs after it is closed.
            MessageBox.Show("Help non ancora disponibile nella versione beta \n Stiamo aggiornando il software"); 
             
            show_help_basic();
           
        }
  
        private void infoSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string mess = "";
            mess = "Meccanismi è prodotta da Meltania engineering \n www.software.example \n assistenza: assistenza@software.example \n tel. 00 0000 0000";
            MessageBox.Show(mess);
        }
    }
}
