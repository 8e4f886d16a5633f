/*
 * Turns a table described in XML into an RTF table, and builds such XML from a two-dimensional
 * array. stampa_xml_crea_tabella writes rows, cols and optional layout attributes onto a table
 * node and fills it with tr/td children. stampa_rtf_tabella_Inner reads that shape back: it pads
 * short rows, sizes columns and hands the layout to stampa_rtf_impostatabella_xml. It then fills
 * each cell with style, size, alignment, image and text, and applies merges in a second pass.
 * Formatting cascades from table to row to cell, and a level overrides the one above only where
 * its attribute is present.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Resources;
using System.Security.Cryptography;
using System.Timers;
using System.Xml;
using System.Xml.Schema;
using DW.RtfWriter;
using ixraVel;
namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// tabella and doc go by reference so stampa_rtf_impostatabella_xml can set them up; the
        /// cells are then filled from xTabella's tr/td children, with font as every cell's default
        /// font.
        /// </summary>
        private void stampa_rtf_tabella_Inner(ref DW.RtfWriter.RtfTable tabella, ref DW.RtfWriter.RtfDocument doc, System.Xml.XmlNode xTabella, DW.RtfWriter.FontDescriptor font)
        {

            string strtemp = null;
            string[] strtemp2 = null;
            DW.RtfWriter.Align rwAlign = DW.RtfWriter.Align.Left;
            int row1 = 0, col1 = 0;
            int[] colsw = null;
            string[] arrColum1 = new string[4] { "", "BTLF", "", "" };
            int Bold = 0;
            int Underline = 0;
            int Italic = 0;
            int BoldR = 0;
            int UnderlineR = 0;
            int ItalicR = 0;
            int rows = 0;
            int cols = 0;
            int FsizeT = 0;
            int Fsize_r = 0;
            int Fsize_t = 0;
            int ix = 0;
            // Falls back to a fresh settings object when no shared one exists; otherwise the
            // shared object's Wimg is overwritten below with the printable width.
            clStampaSetting ss = StampaSetting_Gen;
            if (ss == null) { ss = new clStampaSetting(); }
            int width1 = ss.page_W;
            int wl = ss.Margini_L;
            int wr = ss.Margini_R;
            int iT = ss.Margini_T;
            int iB = ss.Margini_B;
            // Printable width is page width less the left and right margins, e.g. 12000 - 1000 -
            // 1000 = 10000.
            int wimg = width1 - wl - wr;
            ss.Wimg = wimg;

            col1 = 0; row1 = 0; Fsize_t = 12;

            // Table-level font size, 12 when the attribute is absent.
            if (!(xTabella.Attributes.GetNamedItem("size") == null)) { Fsize_t = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value); }
            if (!(xTabella.Attributes.GetNamedItem("font") == null)) { strtemp = xTabella.Attributes.GetNamedItem("font").Value; }
            DW.RtfWriter.Align curralign = DW.RtfWriter.Align.Left;
            if (!(xTabella.Attributes.GetNamedItem("align") == null))
            {
                strtemp = xTabella.Attributes.GetNamedItem("align").Value;
                // Only the first letter counts and the match is case-sensitive here, unlike the
                // row and cell checks that lower-case first; an unmatched value leaves Left.
                if (strtemp.StartsWith("l")) { curralign = DW.RtfWriter.Align.Left; }
                if (strtemp.StartsWith("c")) { curralign = DW.RtfWriter.Align.Center; }
                if (strtemp.StartsWith("r")) { curralign = DW.RtfWriter.Align.Right; }
                if (strtemp.StartsWith("j")) { curralign = DW.RtfWriter.Align.FullyJustify; }
                if (strtemp.StartsWith("d")) { curralign = DW.RtfWriter.Align.Distributed; }
            }
            rwAlign = curralign;
            // aRCT[0] is the row count and aRCT[1] the column count used to size the RTF table.
            int[] aRCT = clFunctionsGen.func_count_cols_rows_tabella(ref xTabella);
            rows = aRCT[0]; cols = aRCT[1];
            foreach (System.Xml.XmlNode ntr in xTabella.SelectNodes("tr"))
            {
                // A row with fewer child nodes than the column count is padded with empty td
                // elements, so each row gets a cell per column; the padding is written into the
                // caller's XML.
                if (ntr.ChildNodes.Count < cols)
                {
                    strtemp = "";
                    for (int ii = ntr.ChildNodes.Count; ii < cols; ii++) { strtemp += "<td/>"; }
                    ntr.InnerXml += strtemp;
                }
            }
            // Default column width is the printable width split evenly, capped at 50: 10000 over 4
            // columns rounds to 2500, so 50 is used. A colw attribute replaces it, and a parse
            // failure keeps the default.
            int Wcol = (int)Math.Min(50, System.Math.Round((double)wimg / cols, 0));
            strtemp = "";
            if (!(xTabella.Attributes.GetNamedItem("colw") == null)) { strtemp = xTabella.Attributes.GetNamedItem("colw").Value; try { Wcol = clFunctionsGen.func_converti_string_to_int(strtemp); } catch { } }
            colsw = new int[cols];
            // colsw is a pipe-separated list of per-column widths; values past cols are ignored
            // and missing ones stay 0, so "30|40" on three columns gives 30, 40, 0.
            if (!(xTabella.Attributes.GetNamedItem("colsw") == null))
            {
                strtemp = xTabella.Attributes.GetNamedItem("colsw").Value;
                strtemp2 = strtemp.Split('|');
                for (ix = 0; ix < Math.Min(cols, strtemp2.Length); ix++) { colsw[ix] = clFunctionsGen.func_converti_string_to_int(strtemp2[ix]); }
            }
            aRCT = clFunctionsGen.func_count_cols_rows_tabella(ref xTabella);
            this.stampa_rtf_impostatabella_xml(ref tabella, ref doc, rows, cols, font, Fsize_t, Wcol, colsw, curralign);
            // Only the exact value "1" forces the table onto a new page.
            if (!(xTabella.Attributes.GetNamedItem("newpage") == null) && xTabella.Attributes.GetNamedItem("newpage").Value == "1") { tabella.StartNewPage = true; }
            // border is "outer|inner": 0 none, 1 single, 2 double, and -1 runs the dashed call and
            // then the dotted call; any other value leaves the border as set up.
            if (!(xTabella.Attributes.GetNamedItem("border") == null))
            {
                strtemp = xTabella.Attributes.GetNamedItem("border").Value;
                strtemp2 = strtemp.Split('|');
                if (strtemp2[0] == "0") { tabella.setOuterBorder(DW.RtfWriter.BorderStyle.None, 0); }
                if (strtemp2[0] == "1") { tabella.setOuterBorder(DW.RtfWriter.BorderStyle.Single, 1); }
                if (strtemp2[0] == "2") { tabella.setOuterBorder(DW.RtfWriter.BorderStyle.Double, 1); }
                if (strtemp2[0] == "-1") { tabella.setOuterBorder(DW.RtfWriter.BorderStyle.Dashed, 1); }
                if (strtemp2[0] == "-1") { tabella.setOuterBorder(DW.RtfWriter.BorderStyle.Dotted, 1); }
                if (strtemp2.Length > 1)
                {
                    if (strtemp2[1] == "0") { tabella.setInnerBorder(DW.RtfWriter.BorderStyle.None, 0); }
                    if (strtemp2[1] == "1") { tabella.setInnerBorder(DW.RtfWriter.BorderStyle.Single, 1); }
                    if (strtemp2[1] == "2") { tabella.setInnerBorder(DW.RtfWriter.BorderStyle.Double, 1); }
                    if (strtemp2[1] == "-1") { tabella.setInnerBorder(DW.RtfWriter.BorderStyle.Dashed, 1); }
                    if (strtemp2[1] == "-1") { tabella.setInnerBorder(DW.RtfWriter.BorderStyle.Dotted, 1); }
                }
            }

            row1 = 0;
            string nomeimg;
            DW.RtfWriter.RtfImage img;
            double ratio;
            System.Xml.XmlNode node;
            // FsizeT keeps the table size because Fsize_t is reused below for each cell's size.
            FsizeT = Fsize_t;
            Fsize_r = Fsize_t;
            foreach (System.Xml.XmlNode ntr1 in xTabella.SelectNodes("tr"))
            {
                strtemp = "";
                col1 = 0;
                rwAlign = curralign;
                // A row's align overrides the table alignment for its cells; rwAlign is reset to
                // curralign at each row so it does not carry over.
                if (!(ntr1.Attributes.GetNamedItem("align") == null))
                {
                    strtemp = ntr1.Attributes.GetNamedItem("align").Value.ToLower();
                    if (strtemp.StartsWith("c")) { rwAlign = DW.RtfWriter.Align.Center; }
                    if (strtemp.StartsWith("d")) { rwAlign = DW.RtfWriter.Align.Distributed; }
                    if (strtemp.StartsWith("j")) { rwAlign = DW.RtfWriter.Align.FullyJustify; }
                    if (strtemp.StartsWith("l")) { rwAlign = DW.RtfWriter.Align.Left; }
                    if (strtemp.StartsWith("r")) { rwAlign = DW.RtfWriter.Align.Right; }
                }
                BoldR = 0; ItalicR = 0;
                UnderlineR = 0;
                // Row font flags are found by substring in the lower-cased value, so "Bold Italic"
                // sets both; they restart at 0 for each row.
                if (!(ntr1.Attributes.GetNamedItem("font") == null))
                {
                    strtemp = ntr1.Attributes.GetNamedItem("font").Value.ToLower();
                    if (strtemp.Contains("bold")) { BoldR = 1; }
                    if (strtemp.Contains("italic")) { ItalicR = 1; }
                    if (strtemp.Contains("underline")) { UnderlineR = 1; }
                }
                Underline = UnderlineR;
                Bold = BoldR;
                Italic = ItalicR;
                Fsize_r = FsizeT;
                // A row size replaces the table size for that row's cells only.
                if (!(ntr1.Attributes.GetNamedItem("size") == null))
                {
                    strtemp = ntr1.Attributes.GetNamedItem("size").Value.ToLower();
                    Fsize_r = clFunctionsGen.func_converti_string_to_int(strtemp);
                }
                foreach (System.Xml.XmlNode ntr2 in ntr1.SelectNodes("td"))
                {
                    // Cell flags start from the row flags and can only add styles, never drop one
                    // the row set; the cell's font value is matched as written, without
                    // lower-casing.
                    Underline = UnderlineR;
                    Bold = BoldR; Italic = ItalicR;
                    node = ntr2.Attributes.GetNamedItem("font");
                    tabella.cell(row1, col1).DefaultCharFormat.Font = font;
                    if (!(node == null))
                    {
                        if (node.Value.Contains("bold")) { Bold = 1; }
                        if (node.Value.Contains("italic")) { Italic = 1; }
                        if (node.Value.Contains("underline")) { Underline = 1; }
                    }
                    // Any exception from the alignment or style calls is swallowed and the cell
                    // loop goes on.
                    try
                    {
                        tabella.cell(row1, col1).Alignment = rwAlign;
                        if ((Bold == 1)) { tabella.cell(row1, col1).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold); }
                        if ((Italic == 1)) { tabella.cell(row1, col1).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic); }
                        if (Underline == 1) { tabella.cell(row1, col1).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline); }
                    }
                    catch { }
                    // An img path that does not exist is skipped silently; an existing file is
                    // added as PNG.
                    if (!(ntr2.Attributes.GetNamedItem("img") == null))
                    {
                        nomeimg = ntr2.Attributes.GetNamedItem("img").Value;
                        if (System.IO.File.Exists(nomeimg))
                        {
                            img = tabella.cell(row1, col1).addImage(nomeimg, ImageFileType.Png);
                            // Images are only ever shrunk to the cell width, keeping their
                            // proportions: a 400-wide image in a 200-wide cell gives ratio 2 and
                            // becomes 200 wide with half its height, while a 100-wide image gets
                            // ratio 1 and keeps its size.
                            ratio = Math.Max(1f, img.Width / tabella.cell(row1, col1).Width);
                            img.Width = float.Parse((System.Math.Floor(img.Width / ratio)).ToString());
                            img.Heigth = (float)Math.Floor(img.Heigth / ratio);
                            img.StartNewPage = false;
                            img.Alignment = curralign;
                        }
                    }

                    // Text goes in as one paragraph after any image; a cell with empty text gets
                    // no paragraph.
                    string strtxt = ntr2.InnerText;
                    if (strtxt.Length > 0) { tabella.cell(row1, col1).addParagraph().Text = strtxt; }
                    // A cell size overrides the row size, which already holds the table size when
                    // the row had none.
                    if (!(ntr2.Attributes.GetNamedItem("size") == null)) { Fsize_t = clFunctionsGen.func_converti_string_to_int(ntr2.Attributes.GetNamedItem("size").Value); }
                    else Fsize_t = Fsize_r;
                    tabella.cell(row1, col1).DefaultCharFormat.FontSize = Fsize_t;

                    // Cell align overrides the alignment set earlier from the row; a value
                    // starting with any other letter leaves that earlier alignment, and there is
                    // no distributed case at cell level.
                    node = ntr2.Attributes.GetNamedItem("align");
                    if (!(node == null))
                    {
                        arrColum1[0] = "";
                        if (node.Value.ToLower().StartsWith("c")) { tabella.cell(row1, col1).Alignment = DW.RtfWriter.Align.Center; }
                        if (node.Value.ToLower().StartsWith("l")) { tabella.cell(row1, col1).Alignment = DW.RtfWriter.Align.Left; }
                        if (node.Value.ToLower().StartsWith("r")) { tabella.cell(row1, col1).Alignment = DW.RtfWriter.Align.Right; }
                        if (node.Value.ToLower().StartsWith("j")) { tabella.cell(row1, col1).Alignment = DW.RtfWriter.Align.FullyJustify; }
                    }
                    else { tabella.cell(row1, col1).Alignment = rwAlign; }
                    col1++;

                }
                col1 = 1;
                row1++;
            }

            row1 = 0; col1 = 0;
            // Merges run in a second pass over the same rows, with row and column indices counted
            // by tr and td position.
            foreach (System.Xml.XmlNode ntr1 in xTabella.SelectNodes("tr"))
            {
                strtemp = "";
                col1 = 0;
                foreach (System.Xml.XmlNode ntr2 in ntr1.SelectNodes("td"))
                {
                    node = ntr2.Attributes.GetNamedItem("merge");
                    if (!(node == null))
                    {
                        // merge is "rows|cols"; with a single value such as "3", reading the
                        // second part throws and the catch keeps ncols at 1, so only rows merge. A
                        // cell with both spans at 1 or less is left alone.
                        strtemp = node.Value;
                        strtemp2 = strtemp.Split('|');
                        int ncols=1; int nrows=1;
                        try
                        {
                            nrows = clFunctionsGen.func_converti_string_to_int(strtemp2[0]);
                            if (strtemp2.Length > 0) { ncols = clFunctionsGen.func_converti_string_to_int(strtemp2[1]); }
                        } catch{}
                        if (nrows > 1 || ncols > 1) { tabella.merge(row1, col1,ncols,nrows); }
                    }
                    col1++;
                }
                row1++;
            }
        }

        /// <summary>
        /// Sets rows and cols on xTabella, then each optional attribute only when its string is not
        /// empty; the cast requires xTabella to be an element.
        /// </summary>
        private void stampa_xml_crea_tabella(ref System.Xml.XmlDocument xDoc, ref System.Xml.XmlNode xTabella, int rows, int cols, string nome, string colsw, string align, string border, string titolo, string style, string[,] ArrDati)
        {
            ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("rows", rows.ToString());
            ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("cols", cols.ToString());
            if (nome != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("nome", nome); }
            if (colsw != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("colsw", colsw); }
            if (align != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("align", align); }
            if (border != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("border", border); }
            if (titolo != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("titolo", titolo); }
            if (style != "") { ((System.Xml.XmlElement)(System.Object)xTabella).SetAttribute("style", style); }
            // With ArrDati given, one tr per row and one td per column are appended after any
            // existing children, each td's text taken from ArrDati[row, col], so the array must be
            // at least rows by cols; a null array leaves the table with attributes only.
            if (ArrDati != null)
            {
                for (int row = 0; row < rows; row++)
                {
                    int col;
                    System.Xml.XmlNode currcol;
                    System.Xml.XmlNode currrow = xDoc.CreateElement("tr");
                    xTabella.AppendChild(currrow);
                    for (col = 0; col < cols; col++)
                    {
                        currcol = xDoc.CreateElement("td");
                        currrow.AppendChild(currcol);
                        currcol.InnerText = ArrDati[row, col];
                    }
                }
            }
        }
    }
}
