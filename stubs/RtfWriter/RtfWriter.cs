// Replacement for DW.RtfWriter (an RTF writer library), written for the Meccanismi project from the way its
// print code calls it. Only the members the project calls. It writes a real RTF 1.x file: font and colour
// tables, paragraphs (alignment, indent, line spacing, character formats over ranges, page / page-count
// fields, footnotes), header and footer, margins, page breaks, tables (column widths, merged cells, borders,
// row heights, nested tables) and embedded JPEG/PNG pictures. Sizes are in points, as the callers use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DW.RtfWriter
{
    public enum Align { Left, Right, Center, FullyJustify, Distributed, left = Left, right = Right, centered = Center, justified = FullyJustify }
    public enum AlignVertical { Top, Middle }
    public enum BorderStyle { None, Single, Dotted, Dashed, Double }
    public enum Direction { Top, Right, Bottom, Left }
    public enum FontStyleFlag { Bold, Italic, Underline, bold = Bold, italic = Italic, underline = Underline }
    public enum ImageFileType { Jpg, Png, Jpeg = Jpg }   // the picture's own bytes decide how it is embedded
    public enum Lcid { TraditionalChinese = 1028, ItalianStandard = 1040 }
    public enum PaperSize { A4 }
    public enum PaperOrientation { Portrait }
    public enum TwoInOneStyle { Braces = 4 }

    public class Color
    {
        internal byte R, G, B;
        public Color(byte red, byte green, byte blue) { R = red; G = green; B = blue; }
        public Color(string hex) : this(Convert.ToByte(hex.Substring(0, 2), 16), Convert.ToByte(hex.Substring(2, 2), 16), Convert.ToByte(hex.Substring(4, 2), 16)) { }
    }
    public class FontDescriptor { internal int n; internal FontDescriptor(int i) { n = i; } }
    public class ColorDescriptor { internal int n; internal ColorDescriptor(int i) { n = i; } }

    public class RtfFontStyle
    {
        internal readonly HashSet<FontStyleFlag> flags = new HashSet<FontStyleFlag>();
        public void addStyle(FontStyleFlag f) { flags.Add(f); }
    }

    public class RtfCharFormat
    {
        internal int begin, end;
        public FontDescriptor Font, AnsiFont;
        public float FontSize;
        public ColorDescriptor FgColor, BgColor;
        public TwoInOneStyle TwoInOneStyle;
        public RtfFontStyle FontStyle { get; } = new RtfFontStyle();

        internal string Codici()
        {
            var s = new StringBuilder();
            if (Font != null) s.Append("\\f" + Font.n);
            if (AnsiFont != null) s.Append((Font != null ? "\\dbch\\af" + Font.n : "") + "\\loch\\f" + AnsiFont.n);
            if (FontSize > 0) s.Append("\\fs" + (int)Math.Round(FontSize * 2));
            if (FontStyle.flags.Contains(FontStyleFlag.Bold)) s.Append("\\b");
            if (FontStyle.flags.Contains(FontStyleFlag.Italic)) s.Append("\\i");
            if (FontStyle.flags.Contains(FontStyleFlag.Underline)) s.Append("\\ul");
            if (FgColor != null) s.Append("\\cf" + FgColor.n);
            if (BgColor != null) s.Append("\\highlight" + BgColor.n);
            if (TwoInOneStyle != 0) s.Append("\\twoinone" + (int)TwoInOneStyle);
            return s.ToString();
        }
    }

    /// <summary>Page, page count, date or time field written after the character at its position.</summary>
    public class RtfFieldControlWord
    {
        public enum FieldType { Page, NumPages, Date, Time }
        internal int pos; internal FieldType tipo;
        internal string Rtf()
        {
            string[] ist = { "PAGE", "NUMPAGES", "DATE \\\\@ \"dd/MM/yyyy\"", "TIME \\\\@ \"HH:mm\"" };
            string[] ris = { "1", "1", DateTime.Now.ToString("dd/MM/yyyy"), DateTime.Now.ToString("HH:mm") };
            return "{\\field{\\*\\fldinst " + ist[(int)tipo] + "}{\\fldrslt " + ris[(int)tipo] + "}}";
        }
    }

    public class RtfMargins
    {
        readonly float[] v = new float[4];
        public float this[Direction d] { get { return v[(int)d]; } set { v[(int)d] = value; } }
    }

    public class RtfBorder
    {
        public BorderStyle Style;
        internal float Width; internal ColorDescriptor Color;
        internal string Rtf(string lato)
        {
            if (Style == BorderStyle.None) return "";
            string[] tipi = { "", "\\brdrs", "\\brdrdot", "\\brdrdash", "\\brdrdb" };
            return "\\clbrdr" + lato + tipi[(int)Style] + "\\brdrw" + Math.Max(2, (int)Math.Round((Width > 0 ? Width : 0.5f) * 20)) + (Color != null ? "\\brdrcf" + Color.n : "");
        }
    }

    public class RtfBorders
    {
        readonly RtfBorder[] b = { new RtfBorder(), new RtfBorder(), new RtfBorder(), new RtfBorder() };
        public RtfBorder this[Direction d] { get { return b[(int)d]; } }
    }

    /// <summary>Anything that holds paragraphs, tables and pictures: document, header, footer, table cell, footnote.</summary>
    public abstract class RtfBlockList
    {
        internal readonly List<object> blocks = new List<object>();
        internal abstract float Larghezza { get; }

        public RtfParagraph addParagraph() { var p = new RtfParagraph(); blocks.Add(p); return p; }
        public RtfTable addTable(int rows, int cols, float width = 0) { var t = new RtfTable(rows, cols, width > 0 ? width : Larghezza); blocks.Add(t); return t; }
        public RtfImage addImage(string path, ImageFileType type) { var i = new RtfImage(path); blocks.Add(i); return i; }

        internal static string Allinea(Align a) { return new[] { "\\ql", "\\qr", "\\qc", "\\qj", "\\qd" }[(int)a]; }

        // itap: 0 in the body, n inside a cell of a table nested n deep. The last block is left open when chiudi is false
        // (the caller ends it with \cell, \nestcell, or the end of a header / footer / footnote).
        internal void Scrivi(StringBuilder sb, int itap, string cf, Align? al, bool chiudi)
        {
            string tbl = itap > 0 ? "\\intbl\\itap" + itap : "";
            for (int k = 0; k < blocks.Count; k++)
            {
                if (blocks[k] is RtfParagraph p) p.Scrivi(sb, tbl, cf, al);
                else if (blocks[k] is RtfImage im) im.Scrivi(sb, tbl);
                else ((RtfTable)blocks[k]).Scrivi(sb, itap + 1, cf);
                if (chiudi || k < blocks.Count - 1) sb.Append("\\par\n");
            }
            if (blocks.Count == 0 && itap > 0) sb.Append("\\pard\\plain" + tbl + " ");
        }
    }

    public class RtfFootnote : RtfBlockList
    {
        internal int pos;
        internal override float Larghezza { get { return 400; } }
    }

    public class RtfHeaderFooter : RtfBlockList
    {
        readonly RtfDocument doc;
        internal RtfHeaderFooter(RtfDocument d) { doc = d; }
        internal override float Larghezza { get { return doc.Larghezza; } }
    }

    public class RtfParagraph
    {
        public string Text = "";
        internal Align? al;
        public Align Alignment { get { return al ?? Align.Left; } set { al = value; } }
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();
        public float FirstLineIndent, LineSpacing;
        public bool StartNewPage;
        readonly List<RtfCharFormat> formati = new List<RtfCharFormat>();
        readonly List<object> inserti = new List<object>();   // fields and footnotes

        public RtfCharFormat addCharFormat(int begin, int end) { var f = new RtfCharFormat { begin = begin, end = end }; formati.Add(f); return f; }
        public void addControlWord(int position, RtfFieldControlWord.FieldType type) { inserti.Add(new RtfFieldControlWord { pos = position, tipo = type }); }
        public RtfFootnote addFootnote(int position) { var f = new RtfFootnote { pos = position }; inserti.Add(f); return f; }

        internal static string Esc(char c)
        {
            if (c == '\\' || c == '{' || c == '}') return "\\" + c;
            if (c == '\n') return "\\line ";
            if (c == '\t') return "\\tab ";
            if (c == '\r') return "";
            return c < 128 ? c.ToString() : "\\u" + (short)c + "?";
        }

        string Inserti(int i, bool fine)
        {
            var s = new StringBuilder();
            foreach (var o in inserti)
            {
                int pos = o is RtfFootnote fn ? fn.pos : ((RtfFieldControlWord)o).pos;
                if (pos != i && !(fine && pos >= i)) continue;
                if (o is RtfFieldControlWord cw) s.Append(cw.Rtf());
                else
                {
                    var nota = new StringBuilder();
                    ((RtfFootnote)o).Scrivi(nota, 0, "", null, false);
                    s.Append("{\\super\\chftn}{\\footnote\\pard\\plain{\\super\\chftn} " + nota + "}");
                }
            }
            return s.ToString();
        }

        internal void Scrivi(StringBuilder sb, string tbl, string cf, Align? alBase)
        {
            sb.Append("\\pard\\plain" + tbl + RtfBlockList.Allinea(al ?? alBase ?? Align.Left));
            if (FirstLineIndent != 0) sb.Append("\\fi" + (int)(FirstLineIndent * 20));
            if (LineSpacing > 0) sb.Append("\\sl" + (int)(LineSpacing * 20) + "\\slmult0");
            if (StartNewPage) sb.Append("\\pagebb");
            sb.Append(cf + DefaultCharFormat.Codici() + " ");
            string aperto = "";
            for (int i = 0; i < Text.Length; i++)
            {
                string cod = string.Concat(formati.Where(f => f.begin <= i && i <= f.end).Select(f => f.Codici()));
                if (cod != aperto)
                {
                    if (aperto != "") sb.Append("}");
                    if (cod != "") sb.Append("{" + cod + " ");
                    aperto = cod;
                }
                sb.Append(Esc(Text[i]) + Inserti(i, i == Text.Length - 1));
            }
            if (aperto != "") sb.Append("}");
            if (Text.Length == 0) sb.Append(Inserti(0, true));
        }
    }

    public class RtfImage
    {
        readonly byte[] dati; readonly bool png; readonly int px, py;
        public float Width, Heigth;
        public Align Alignment;
        public bool StartNewPage;

        internal RtfImage(string path)
        {
            dati = File.ReadAllBytes(path);
            using (var im = System.Drawing.Image.FromStream(new MemoryStream(dati)))
            {
                px = im.Width; py = im.Height;
                png = dati[0] == 0x89;
                if (!png && !(dati[0] == 0xFF && dati[1] == 0xD8))
                {   // neither PNG nor JPEG (bmp, gif): embedded as PNG
                    var ms = new MemoryStream(); im.Save(ms, System.Drawing.Imaging.ImageFormat.Png); dati = ms.ToArray(); png = true;
                }
            }
            Width = px * 0.75f; Heigth = py * 0.75f;   // 96 dpi pixels to points
        }

        internal void Scrivi(StringBuilder sb, string tbl)
        {
            sb.Append("\\pard\\plain" + tbl + RtfBlockList.Allinea(Alignment) + (StartNewPage ? "\\pagebb" : "") + " {\\pict" + (png ? "\\pngblip" : "\\jpegblip")
                + "\\picw" + px + "\\pich" + py + "\\picwgoal" + (int)(Width * 20) + "\\pichgoal" + (int)(Heigth * 20) + "\n");
            for (int i = 0; i < dati.Length; i++) { sb.Append(dati[i].ToString("x2")); if (i % 64 == 63) sb.Append('\n'); }
            sb.Append("}");
        }
    }

    public class RtfTableCell : RtfBlockList
    {
        readonly RtfTable tab; internal readonly int r, c;
        internal RtfTableCell owner; internal int nr = 1, nc = 1;   // merge: top-left cell and its span
        public Align Alignment;
        public AlignVertical AlignmentVertical;
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();
        public RtfBorders Borders { get; } = new RtfBorders();
        internal RtfTableCell(RtfTable t, int row, int col) { tab = t; r = row; c = col; owner = this; }
        public float Width { get { return Enumerable.Range(c, nc).Sum(j => tab.colW[j]); } }
        internal override float Larghezza { get { return Width; } }
    }

    public class RtfTable
    {
        readonly RtfTableCell[,] celle;
        internal readonly float[] colW; readonly float[] rowH;
        public int RowCount { get; } public int ColCount { get; }
        public Align Alignment;
        public float CellPadding;
        public int TitleRowCount;
        public bool StartNewPage;
        public RtfMargins Margins { get; } = new RtfMargins();
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();

        internal RtfTable(int rows, int cols, float width)
        {
            RowCount = rows; ColCount = cols;
            celle = new RtfTableCell[rows, cols];
            for (int i = 0; i < rows; i++) for (int j = 0; j < cols; j++) celle[i, j] = new RtfTableCell(this, i, j);
            colW = Enumerable.Repeat(width / cols, cols).ToArray();
            rowH = new float[rows];
        }

        public RtfTableCell cell(int row, int col) { return celle[row, col]; }
        public void setColWidth(int col, float width) { colW[col] = width; }
        public void setRowHeight(int row, float height) { rowH[row] = height; }
        public void setOuterBorder(BorderStyle style, float width, ColorDescriptor color = null) { Bordi(style, width, color, true); }
        public void setInnerBorder(BorderStyle style, float width, ColorDescriptor color = null) { Bordi(style, width, color, false); }

        void Bordi(BorderStyle style, float width, ColorDescriptor color, bool esterni)
        {
            foreach (var x in celle)
                foreach (Direction d in Enum.GetValues(typeof(Direction)))
                {
                    bool esterno = d == Direction.Top ? x.r == 0 : d == Direction.Bottom ? x.r == RowCount - 1 : d == Direction.Left ? x.c == 0 : x.c == ColCount - 1;
                    if (esterno != esterni) continue;
                    x.Borders[d].Style = style; x.Borders[d].Width = width; x.Borders[d].Color = color;
                }
        }

        /// <summary>Joins rowSpan x colSpan cells from (row, col) into one.</summary>
        public void merge(int row, int col, int rowSpan, int colSpan)
        {
            var o = celle[row, col]; o.nr = rowSpan; o.nc = colSpan;
            for (int i = row; i < row + rowSpan; i++) for (int j = col; j < col + colSpan; j++) if (i != row || j != col) celle[i, j].owner = o;
        }

        internal void Scrivi(StringBuilder sb, int itap, string cf)
        {
            string tbl = "\\intbl\\itap" + itap, fuori = itap > 1 ? "\\intbl\\itap" + (itap - 1) : "";
            if (StartNewPage || Margins[Direction.Top] > 0)
                sb.Append("\\pard\\plain" + fuori + (StartNewPage ? "\\pagebb" : "") + "\\fs2\\sl-" + Math.Max(20, (int)(Margins[Direction.Top] * 20)) + "\\slmult0\\par\n");
            for (int i = 0; i < RowCount; i++)
            {
                var riga = new StringBuilder("\\trowd\\trgaph" + (int)(CellPadding * 20) + "\\trleft0");
                foreach (var s in new[] { "l", "r", "t", "b" }) riga.Append("\\trpadd" + s + (int)(CellPadding * 20) + "\\trpaddf" + s + "3");
                riga.Append(Alignment == Align.Center ? "\\trqc" : Alignment == Align.Right ? "\\trqr" : "\\trql");
                if (i < TitleRowCount) riga.Append("\\trhdr");
                if (rowH[i] > 0) riga.Append("\\trrh" + (int)(rowH[i] * 20));
                var scritte = new List<RtfTableCell>();
                float x = 0;
                for (int j = 0; j < ColCount; j++)
                {
                    var o = celle[i, j].owner;
                    if (o != celle[i, j] && (o.r == i || o.c != j)) continue;   // covered by a cell on its left
                    var ultima = celle[i, j + o.nc - 1];
                    if (o.nr > 1) riga.Append(o == celle[i, j] ? "\\clvmgf" : "\\clvmrg");
                    riga.Append(o.AlignmentVertical == AlignVertical.Middle ? "\\clvertalc" : "\\clvertalt");
                    var b = celle[i, j].Borders;
                    riga.Append(b[Direction.Top].Rtf("t") + b[Direction.Left].Rtf("l") + b[Direction.Bottom].Rtf("b") + ultima.Borders[Direction.Right].Rtf("r"));
                    x += o.Width;
                    riga.Append("\\cellx" + (int)(x * 20));
                    scritte.Add(celle[i, j]);
                }
                if (itap == 1) sb.Append(riga + "\n");
                foreach (var cl in scritte)
                {
                    cl.Scrivi(sb, itap, cf + DefaultCharFormat.Codici() + cl.DefaultCharFormat.Codici(), cl.Alignment, false);
                    sb.Append(itap == 1 ? "\\cell\n" : "\\nestcell\n");
                }
                if (itap == 1) sb.Append("\\row\n");
                else sb.Append("\\pard\\plain" + tbl + "{\\*\\nesttableprops " + riga + "\\nestrow}{\\nonesttables\\par}\n");
            }
            // a paragraph after the table keeps the next table apart; it also gives the bottom margin
            sb.Append("\\pard\\plain" + fuori + "\\fs2\\sl-" + Math.Max(20, (int)(Margins[Direction.Bottom] * 20)) + "\\slmult0 ");
        }
    }

    public class RtfDocument : RtfBlockList
    {
        readonly Lcid lingua;
        readonly List<string> fonts = new List<string> { "Times New Roman" };
        readonly List<Color> colori = new List<Color>();
        public RtfMargins Margins { get; } = new RtfMargins();
        public RtfHeaderFooter Header { get; }
        public RtfHeaderFooter Footer { get; }
        const float W = 595.3f, H = 841.9f;   // A4 portrait, points

        public RtfDocument(PaperSize size, PaperOrientation orientation, Lcid lcid)
        {
            lingua = lcid;
            Header = new RtfHeaderFooter(this); Footer = new RtfHeaderFooter(this);
            foreach (Direction d in Enum.GetValues(typeof(Direction))) Margins[d] = 72;
        }

        internal override float Larghezza { get { return W - Margins[Direction.Left] - Margins[Direction.Right]; } }
        public FontDescriptor createFont(string name) { fonts.Add(name); return new FontDescriptor(fonts.Count - 1); }
        public ColorDescriptor createColor(Color c) { colori.Add(c); return new ColorDescriptor(colori.Count); }

        public void save(string path)
        {
            var sb = new StringBuilder("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang" + (int)lingua + "\n{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++) sb.Append("{\\f" + i + "\\fnil " + string.Concat(fonts[i].Select(RtfParagraph.Esc)) + ";}");
            sb.Append("}\n{\\colortbl;" + string.Concat(colori.Select(c => "\\red" + c.R + "\\green" + c.G + "\\blue" + c.B + ";")) + "}\n");
            sb.Append("\\paperw" + (int)(W * 20) + "\\paperh" + (int)(H * 20) + "\\margl" + (int)(Margins[Direction.Left] * 20) + "\\margr" + (int)(Margins[Direction.Right] * 20)
                + "\\margt" + (int)(Margins[Direction.Top] * 20) + "\\margb" + (int)(Margins[Direction.Bottom] * 20) + "\n");
            sb.Append("{\\header "); Header.Scrivi(sb, 0, "", null, false); sb.Append("}\n");
            sb.Append("{\\footer "); Footer.Scrivi(sb, 0, "", null, false); sb.Append("}\n");
            Scrivi(sb, 0, "", null, true);
            sb.Append("}");
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
        }
    }
}
