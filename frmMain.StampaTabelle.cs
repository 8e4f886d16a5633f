/*
 * Turns an XML table description (a node with tr rows of td cells) into a table in a DW.RtfWriter
 * document, placed in the body, the page header or the page footer. stampa_rtf_tabella counts rows
 * and columns and pads short rows with empty td elements. It then works out column widths and
 * creates the table, and stampa_rtf_impostatabella_xml applies the defaults from
 * StampaSetting_Gen. After that it applies the table, row and cell attributes, adds text, images
 * and nested tables to each cell, and in a last pass merges cells. testo_senza_tabelle supplies
 * each cell's text without the text of nested tables.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using DW.RtfWriter;
using ixraVel;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds one RTF table from xTabella. Table-wide attributes set the defaults, row
        /// attributes override them, and cell attributes override the row. The input node is
        /// changed: rows with fewer children than the column count get empty td elements appended.
        /// </summary>
        private void stampa_rtf_tabella(ref RtfDocument Doc, XmlNode xTabella, FontDescriptor font, string header)
        {
            int[] colsw;
            string[] s;

            DW.RtfWriter.Align allinea = DW.RtfWriter.Align.Left;
            double perc = StampaSetting_Gen.r_punti_pixel;
            int row;
            int col;
            int colw;
            int newsize;
            string cola;
            string tmp;
            string[] bordi = "|BTLF||".Split('|');
            int BoldR;
            int ItalicR;
            int UnderlineR;
            int Bold;
            int Underline;
            int Italic;
            XmlNodeList rs;
            XmlNode r;
            int Righe;
            int Colonne;
            int tmpint;
            int ii;
            int tmpsize;

            clStampaSetting setting;
            // Page width and margins are read from this setting, which is a fresh clStampaSetting
            // when StampaSetting_Gen is null.
            setting = StampaSetting_Gen;
            if (setting == null)
                setting = new clStampaSetting();

            int page_W = setting.page_W;
            int Margini_L = setting.Margini_L;
            int Margini_R = setting.Margini_R;
            int Margini_T = setting.Margini_T;
            int Margini_B = setting.Margini_B;
            // Printable width is the page width minus both side margins, e.g. 12000 - 1000 - 1000
            // = 10000. It is also stored in setting.Wimg.
            int Wt = page_W - Margini_L - Margini_R;
            setting.Wimg = Wt;
            colw = 0;
            Colonne = 0;
            newsize = StampaSetting_Gen.size.p;
            if (xTabella.Attributes.GetNamedItem("size") != null)
                newsize = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value);
            if (xTabella.Attributes.GetNamedItem("font") != null)
                tmp = xTabella.Attributes.GetNamedItem("font").Value;
            DW.RtfWriter.Align newallinea = DW.RtfWriter.Align.Left;
            // The table-level align is matched on its first letter, case-sensitively: l, c, r, j
            // or d. Any other value, or no attribute, keeps Left.
            if (xTabella.Attributes.GetNamedItem("align") != null)
            {
                tmp = xTabella.Attributes.GetNamedItem("align").Value;
                if (tmp.StartsWith("l"))
                    allinea = DW.RtfWriter.Align.Left;
                if (tmp.StartsWith("c"))
                    allinea = DW.RtfWriter.Align.Center;
                if (tmp.StartsWith("r"))
                    allinea = DW.RtfWriter.Align.Right;
                if (tmp.StartsWith("j"))
                    allinea = DW.RtfWriter.Align.FullyJustify;
                if (tmp.StartsWith("d"))
                    allinea = DW.RtfWriter.Align.Distributed;
            }
            newallinea = allinea;
            Righe = 0;
            if (xTabella.Attributes.GetNamedItem("rows") != null)
                Righe = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);
            if (Righe == 0)
                Righe = xTabella.SelectNodes("tr").Count;
            // The row count always ends up as the number of tr children, whatever the rows
            // attribute held.
            Righe = xTabella.SelectNodes("tr").Count;
            Colonne = 0;
            if (xTabella.Attributes.GetNamedItem("cols") != null)
                Colonne = clFunctionsGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value);
            // ricavo il numero delle colonne dalle righe
            rs = xTabella.SelectNodes("tr");
            // The column count is the larger of the cols attribute and the widest row, so no td is
            // dropped.
            foreach (XmlNode rr in rs)
            {
                int ncol_riga = rr.SelectNodes("td").Count;
                if (ncol_riga > Colonne)
                    Colonne = ncol_riga;
            }

            // il numero di celle per tr può cambiare, quindi le faccio tutte uguali
            foreach (XmlNode rr in xTabella.SelectNodes("tr"))
            {
                // ChildNodes counts every child, not only td elements, so a row whose other
                // children bring it up to the column count gets no padding.
                if (rr.ChildNodes.Count < Colonne)
                {
                    tmp = "";
                    for (ii = rr.ChildNodes.Count; ii < Colonne; ii++)
                        tmp += "<td/>";
                    rr.InnerXml += tmp;
                }
            }

            // ricalcolo la larghezza
            colw = (int)Math.Min(50, Math.Round((double)Wt / (double)Colonne, 0));
            tmp = "";

            // The default width is Wt / Colonne rounded and capped at 50, e.g. 10000 / 4 = 2500
            // becomes 50. A colw attribute replaces it, and if the converter throws, the empty
            // catch keeps the computed value.
            if (xTabella.Attributes.GetNamedItem("colw") != null)
            {
                tmp = xTabella.Attributes.GetNamedItem("colw").Value;
                try
                {
                    colw = clFunctionsGen.func_converti_string_to_int(tmp);
                }
                catch { }
            }

            colsw = new int[Colonne];
            int tot = 0;
            if (xTabella.Attributes.GetNamedItem("colsw") != null)
            {

                // colsw lists widths separated by '|'. Entries beyond the column count are
                // ignored, and a failed parse leaves that column at colw and out of the total.
                tmp = xTabella.Attributes.GetNamedItem("colsw").Value;
                s = tmp.Split('|');
                for (tmpint = 0; tmpint < Math.Min(Colonne, s.Length); tmpint++)
                {
                    colsw[tmpint] = colw;
                    try
                    {
                        colsw[tmpint] = clFunctionsGen.func_converti_string_to_int(s[tmpint]);
                        tot += colsw[tmpint];
                    }
                    catch { }
                }

                int rems = Colonne - s.Length;
                int w_col_restanti = 0;
                if (rems > 0)
                {
                    // Columns not listed in colsw share what is left of the printable width. With
                    // Wt 10000, colsw "3000|2000" and 4 columns, each of the last two gets 2500.
                    // When nothing is left, those entries stay 0.
                    w_col_restanti = (page_W - Margini_L - Margini_R - tot) / rems;
                }
                tmpint = s.Length;
                for (tmpint = s.Length; tmpint < Colonne; tmpint++)
                {
                    if (w_col_restanti > 0)
                    {
                        colsw[tmpint] = w_col_restanti;
                    }
                }

            }

            DW.RtfWriter.RtfTable table;
            // "header" and "footer" place the table in the page header or footer, and any other
            // value places it in the document body.
            if (header == "header")
                table = Doc.Header.addTable(Righe, Colonne, 800);
            else if (header == "footer")
                table = Doc.Footer.addTable(Righe, Colonne, 800);
            else
                table = Doc.addTable(Righe, Colonne);

            // The defaults are applied first, so the border and cellpadding attributes read below
            // overwrite the defaults set there.
            stampa_rtf_impostatabella_xml(ref table, ref Doc, Righe, Colonne, font, newsize, colw, colsw, allinea);

            if (xTabella.Attributes.GetNamedItem("newpage") != null && xTabella.Attributes.GetNamedItem("newpage").Value == "1")
                table.StartNewPage = true;

            // border is "outer|inner": 0 is none, 1 single, 2 double and -1 broken. The inner part
            // is optional.
            if (xTabella.Attributes.GetNamedItem("border") != null)
            {
                tmp = xTabella.Attributes.GetNamedItem("border").Value;
                string[] bordi_tabella = tmp.Split('|');
                if (bordi_tabella[0] == "0")
                    table.setOuterBorder(DW.RtfWriter.BorderStyle.None, 0);
                if (bordi_tabella[0] == "1")
                    table.setOuterBorder(DW.RtfWriter.BorderStyle.Single, 1);
                if (bordi_tabella[0] == "2")
                    table.setOuterBorder(DW.RtfWriter.BorderStyle.Double, 1);
                if (bordi_tabella[0] == "-1")
                    table.setOuterBorder(DW.RtfWriter.BorderStyle.Dashed, 1);
                if (bordi_tabella[0] == "-1")
                    table.setOuterBorder(DW.RtfWriter.BorderStyle.Dotted, 1);
                if (bordi_tabella.Length > 1)
                {
                    if (bordi_tabella[1] == "0")
                        table.setInnerBorder(DW.RtfWriter.BorderStyle.None, 0);
                    if (bordi_tabella[1] == "1")
                        table.setInnerBorder(DW.RtfWriter.BorderStyle.Single, 1);
                    if (bordi_tabella[1] == "2")
                        table.setInnerBorder(DW.RtfWriter.BorderStyle.Double, 1);
                    if (bordi_tabella[1] == "-1")
                        table.setInnerBorder(DW.RtfWriter.BorderStyle.Dashed, 1);
                    if (bordi_tabella[1] == "-1")
                        table.setInnerBorder(DW.RtfWriter.BorderStyle.Dotted, 1);
                }
            }

            // When the value does not convert, the padding falls back to
            // StampaSetting_Gen.cell_paddings.
            if (xTabella.Attributes.GetNamedItem("cellpadding") != null)
            {
                tmp = xTabella.Attributes.GetNamedItem("cellpadding").Value;
                int cell_padding = StampaSetting_Gen.cell_paddings;
                try
                {
                    cell_padding = clFunctionsGen.func_converti_string_to_int(tmp);
                }
                catch { }

                table.CellPadding = cell_padding;
            }
            row = 0;
            tmpsize = newsize;
            tmpsize = newsize;
            // Fills the cells row by row. row and col follow td order, so they match the grid only
            // because the rows were padded above.
            foreach (XmlNode rr in xTabella.SelectNodes("tr"))
            {
                tmp = "";
                cola = "";
                col = 0;

                newallinea = allinea;
                if (rr.Attributes.GetNamedItem("align") != null)
                {
                    tmp = rr.Attributes.GetNamedItem("align").Value.ToLower();
                    if (tmp.StartsWith("c"))
                        newallinea = DW.RtfWriter.Align.Center;
                    if (tmp.StartsWith("d"))
                        newallinea = DW.RtfWriter.Align.Distributed;
                    if (tmp.StartsWith("j"))
                        newallinea = DW.RtfWriter.Align.FullyJustify;
                    if (tmp.StartsWith("l"))
                        newallinea = DW.RtfWriter.Align.Left;
                    if (tmp.StartsWith("r"))
                        newallinea = DW.RtfWriter.Align.Right;
                }

                // default
                BoldR = 0;
                ItalicR = 0;
                UnderlineR = 0;
                // The row font attribute is lowercased and searched for bold, italic and
                // underline. Those flags become the starting style for every cell in the row.
                if (rr.Attributes.GetNamedItem("font") != null)
                {
                    tmp = rr.Attributes.GetNamedItem("font").Value.ToLower();
                    if (tmp.Contains("bold"))
                        BoldR = 1;
                    if (tmp.Contains("italic"))
                        ItalicR = 1;
                    if (tmp.Contains("underline"))
                        UnderlineR = 1;
                }
                Underline = UnderlineR;
                Bold = BoldR;
                Italic = ItalicR;

                // A row size replaces the table size for that row's cells unless a cell sets its
                // own.
                tmpsize = newsize;
                if (rr.Attributes.GetNamedItem("size") != null)
                {
                    tmp = rr.Attributes.GetNamedItem("size").Value.ToLower();
                    tmpsize = clFunctionsGen.func_converti_string_to_int(tmp);
                }
                // applica le stesse proprieta' a tutta la riga

                foreach (XmlNode rc in rr.SelectNodes("td"))
                {
                    // The flags are reset to the row's values at every cell so one cell's styling
                    // does not carry over to the next.
                    Underline = UnderlineR;
                    Bold = BoldR;
                    Italic = ItalicR;

                    r = rc.Attributes.GetNamedItem("font");
                    table.cell(row, col).DefaultCharFormat.Font = font;
                    if (r != null)
                    {
                        // Unlike the row attribute, the cell font value is not lowercased, so only
                        // lowercase words match here.
                        if (r.Value.Contains("bold"))
                            Bold = 1;
                        if (r.Value.Contains("italic"))
                            Italic = 1;
                        if (r.Value.Contains("underline"))
                            Underline = 1;
                    }
                    // Styles are only added, never removed, so the bold set on cell 0,0 by
                    // stampa_rtf_impostatabella_xml stays. Any exception here is swallowed and the
                    // cell keeps its current format.
                    try
                    {
                        table.cell(row, col).Alignment = newallinea;
                        if (Bold == 1)
                        {
                            table.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                        }
                        if (Italic == 1)
                        {
                            table.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                        }
                        if (Underline == 1)
                        {
                            table.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline);
                        }
                    }
                    catch { }


                    r = rc.Attributes.GetNamedItem("bgcolor");
                    perc = 1;
                    r = rc.Attributes.GetNamedItem("img");
                    // The image is loaded as JPEG only if the file exists. It is scaled to fit the
                    // cell width and never enlarged: a 2000-wide cell with a 4000 x 3000 image
                    // gives 0.5. With resize_ifbigger 0, resize_images on and images_scala 0.8,
                    // the factor becomes 0.4 and the image 1600 x 1200.
                    if (r != null)
                    {
                        tmp = r.Value;
                        if (System.IO.File.Exists(tmp))
                        {
                            RtfImage img = table.cell(row, col).addImage(tmp, ImageFileType.Jpeg);
                            double wC = table.cell(row, col).Width;
                            double infitted = (wC) / img.Width;
                            infitted = Math.Min(1, infitted);
                            infitted *= perc;
                            if (StampaSetting_Gen.resize_ifbigger == 0)
                            {
                                if (StampaSetting_Gen.resize_images && StampaSetting_Gen.images_scala > 0)
                                {
                                    infitted *= StampaSetting_Gen.images_scala;
                                }
                            }

                            img.Width = float.Parse(Math.Floor(img.Width * infitted).ToString());
                            img.Heigth = (float)Math.Floor(img.Heigth * infitted);
                            img.StartNewPage = false;
                            img.Alignment = allinea;
                        }
                    }
                    // Text from nested tabella elements is left out here because those are
                    // rendered as nested tables below.
                    cola = testo_senza_tabelle(rc);
                    if (cola.Length > 0)
                    {
                        try
                        {
                            table.cell(row, col).addParagraph().Text = cola;
                        }
                        catch (System.Exception ex)
                        {
                            MessageBox.Show("testo non stampabile:\n" + cola + "\n\n" + ex.Message);
                        }
                    }
                    // Each tabella child becomes its own 1 x 1 table inside the cell, filled by
                    // stampa_rtf_tabella_Inner.
                    if (rc.SelectNodes("tabella").Count > 0)
                    {
                        // ci sono delle sotto tabelle
                        foreach (XmlNode rt in rc.SelectNodes("tabella"))
                        {
                            // metto l'aggiunta di tabelle dentro le tabelle (ex: righiere, boxbar...)
                            RtfTable subTabella = table.cell(row, col).addTable(1, 1, 100F);
                            stampa_rtf_tabella_Inner(ref subTabella, ref Doc, rt, font);
                        }
                    }


                    // The font size comes from the cell size if set, else the row size, else the
                    // table size. It replaces the sizes set by stampa_rtf_impostatabella_xml,
                    // including the special size of cell 0,0.
                    int cellsize;
                    if (rc.Attributes.GetNamedItem("size") != null)
                        cellsize = clFunctionsGen.func_converti_string_to_int(rc.Attributes.GetNamedItem("size").Value);
                    else
                        cellsize = tmpsize;
                    table.cell(row, col).DefaultCharFormat.FontSize = cellsize;

                    r = rc.Attributes.GetNamedItem("font");
                    // The cell align (any case) replaces the row alignment. An unmatched value
                    // keeps the row alignment already assigned in the try block above.
                    if (rc.Attributes.GetNamedItem("align") != null)
                    {
                        tmp = rc.Attributes.GetNamedItem("align").Value;
                        bordi[0] = "";
                        if (tmp.ToLower().StartsWith("c"))
                            table.cell(row, col).Alignment = DW.RtfWriter.Align.Center;
                        if (tmp.ToLower().StartsWith("l"))
                            table.cell(row, col).Alignment = DW.RtfWriter.Align.Left;
                        if (tmp.ToLower().StartsWith("r"))
                            table.cell(row, col).Alignment = DW.RtfWriter.Align.Right;
                        if (tmp.ToLower().StartsWith("j"))
                            table.cell(row, col).Alignment = DW.RtfWriter.Align.FullyJustify;
                    }
                    else
                        table.cell(row, col).Alignment = newallinea;
                    col += 1;
                }
                col = 1;
                row += 1;
            }

            // Merging is done in a separate pass after all cells have been filled, so the filling
            // loop addresses every cell by its plain row and column.
            row = 0;
            col = 0;
            foreach (XmlNode rr in xTabella.SelectNodes("tr"))
            {
                tmp = "";
                col = 0;
                foreach (XmlNode rc in rr.SelectNodes("td"))
                {
                    if (rc.Attributes.GetNamedItem("merge") != null)
                    {
                        tmp = rc.Attributes.GetNamedItem("merge").Value;
                        s = tmp.Split('|');
                        ii = 1;
                        tmpint = 1;
                        try
                        {
                            // merge is "columns|rows". A column count of 0 means to the end of the
                            // row. With a single value, reading s[1] throws, and the empty catch
                            // keeps the row span at 1 while the parsed column span stands.
                            tmpint = clFunctionsGen.func_converti_string_to_int(s[0]);
                            if (tmpint == 0)
                                tmpint = Colonne - col;
                            if (s.Length > 0)
                                ii = clFunctionsGen.func_converti_string_to_int(s[1]);
                        }
                        catch { }

                        // Spans are clipped to the grid. With 5 columns at col 2, "0|3" gives 3
                        // columns, and on row 3 of 4 the 3 rows become 1.
                        if (tmpint > 1 || ii > 1)
                        {
                            tmpint = Math.Min(Colonne - col, tmpint);
                            ii = Math.Min(Righe - row, ii);

                            table.merge(row, col, ii, tmpint);
                        }
                    }
                    col += 1;
                }
                row += 1;
            }
        }
        /// <summary>
        /// Sets up a new table's defaults: borders, alignment, padding, column widths, row heights
        /// and cell fonts. The caller then overrides them from the XML.
        /// </summary>
        private void stampa_rtf_impostatabella_xml(ref RtfTable table, ref RtfDocument doc, int rows, int cols, FontDescriptor font, int size, int colw, int[] colsw, DW.RtfWriter.Align allinea)
        {
            int i;
            int n;
            int h;

            ColorDescriptor tmpcolor;

            string tabella_borders = StampaSetting_Gen.tabella_borders;
            string[] bordi = tabella_borders.Split('|');

            tmpcolor = StampaSetting_Gen.color.grey;

            // Default borders come from StampaSetting_Gen.tabella_borders, which uses the same
            // "outer|inner" codes as the border attribute. Inner borders are drawn in grey.
            if (bordi[0] == "0")
                table.setOuterBorder(DW.RtfWriter.BorderStyle.None, 0);
            if (bordi[0] == "1")
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Single, 1);
            if (bordi[0] == "2")
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Double, 1);
            if (bordi[0] == "-1")
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Dashed, 1);
            if (bordi[0] == "-1")
                table.setOuterBorder(DW.RtfWriter.BorderStyle.Dotted, 1);
            if (bordi.Length > 1)
            {
                if (bordi[1] == "0")
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.None, 0, tmpcolor);
                if (bordi[1] == "1")
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Single, 1, tmpcolor);
                if (bordi[1] == "2")
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Double, 1, tmpcolor);
                if (bordi[1] == "-1")
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Dashed, 1, tmpcolor);
                if (bordi[1] == "-1")
                    table.setInnerBorder(DW.RtfWriter.BorderStyle.Dotted, 1, tmpcolor);
            }

            table.Alignment = allinea;
            table.CellPadding = (float)(StampaSetting_Gen.cell_paddings);

            size = 10;
            // dimensione delle colonne
            for (i = 0; i < cols; i++)
            {
                // A zero or missing entry uses colw, and colw is reassigned by every positive
                // entry. With colw 50 and colsw {120, 0, 80}, the widths are 120, 120 and 80.
                if (colsw.Length > i && colsw[i] > 0)
                    colw = colsw[i];
                table.setColWidth(i, colw);
            }

            // dimensioni delle righe
            h = (StampaSetting_Gen.cell_paddings * 2) + StampaSetting_Gen.size.p;
            // Every row gets the same height: the padding on both sides plus the base font size.
            // Padding 3 and size 10 give 16.
            for (i = 0; i < rows; i++)
                table.setRowHeight(i, h);

            // Every cell gets the passed font and the base size. The caller later replaces the
            // size of every td it visits.
            for (i = 0; i < rows; i++)
            {
                for (n = 0; n < cols; n++)
                {
                    table.cell(i, n).DefaultCharFormat.Font = font;
                    table.cell(i, n).DefaultCharFormat.FontSize = StampaSetting_Gen.size.p;
                }
            }
            // Marks the first row as the table's title row.
            table.TitleRowCount = 1;
            i = 0;
            // Cell 0,0 is bold and gets the first-row size. This needs at least one row and one
            // column.
            table.cell(0, 0).DefaultCharFormat.Font = font;
            table.cell(0, 0).DefaultCharFormat.FontSize = StampaSetting_Gen.size.table_1_row;
            table.cell(0, 0).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);

            table.Margins[Direction.Bottom] = 5;
        }
        /// <summary>
        /// Concatenates the InnerText of the node's direct children, skipping tabella elements and
        /// so any nested table's text. A node with no children gives "".
        /// </summary>
        private static string testo_senza_tabelle(XmlNode nodo)
        {
            string t = "";
            foreach (XmlNode c in nodo.ChildNodes)
            {
                if (c.Name != "tabella")
                    t += c.InnerText;
            }
            return t;
        }
    }
}
