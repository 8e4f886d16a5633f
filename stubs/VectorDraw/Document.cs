// Stand-in for the VectorDraw Professional document (VDProLib5), written for the Meccanismi project:
// layers, blocks and entities as the code creates them, extents, a flat (plan X-Y) picture of them,
// plain ASCII DXF out and in (layers; LINE, LWPOLYLINE, POLYLINE, CIRCLE, TEXT).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace VDProLib5
{
    /// <summary>A list of figures: the document's entities, or a block's.</summary>
    public class vdEntities : IEnumerable
    {
        internal vdDocument Doc;
        internal List<vdFigure> Items = new List<vdFigure>();
        public int Count { get { return Items.Count; } }
        public vdFigure this[int i] { get { return Items[i]; } }
        public vdFigure Last { get { return Items.Count > 0 ? Items[Items.Count - 1] : null; } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }

        internal T Put<T>(T f) where T : vdFigure
        {
            f.Doc = Doc; f.Owner = this; Items.Add(f);
            return f;
        }
        T New<T>() where T : vdFigure, new()
        {
            var f = new T { LayerName = Doc.ActiveLayer };
            f.PenColor.CopyFrom(Doc.ActiveColor);
            return Put(f);
        }
        internal void Remove(vdFigure f) { Items.Remove(f); f.Owner = null; }
        bool walking;
        /// <summary>Visits the figures; a block inserted into itself is not entered again.</summary>
        internal void Walk(vdmatrix m, Action<vdFigure, vdmatrix> visit)
        {
            if (walking) return;
            walking = true;
            try { foreach (var f in Items.ToList()) f.Walk(m, visit); }
            finally { walking = false; }
        }

        public vdLine AddLine(object p1, object p2) { var l = New<vdLine>(); l.StartPoint = p1; l.EndPoint = p2; return l; }
        public vdPolyline AddPolyLine(object vertexList) { var p = New<vdPolyline>(); p.VertexList = vertexList; return p; }
        public vdRect AddRect(object ins, double width, double height) { var r = New<vdRect>(); r.Ins = G.P(ins); r.W = width; r.H = height; return r; }
        public vdCircle AddCircle(object center, double radius) { var c = New<vdCircle>(); c.CenterPoint = center; c.Radius = radius; return c; }
        public vdText AddText(string text, object ins, double height) { var t = New<vdText>(); t.TextString = text; t.InsertionPoint = ins; t.H = height; return t; }
        public vdPolyhatch AddPolyHatch() { return New<vdPolyhatch>(); }
        public vdDimension AddDimAligned(object p1, object p2, object pos)
        { var d = New<vdDimension>(); d.A = G.P(p1); d.B = G.P(p2); d.Pos = G.P(pos); return d; }
        public vdInsert InsertBlock(object ins, string blockName, double xScale, double yScale, double rotation)
        { var i = New<vdInsert>(); i.Ins = G.P(ins); i.BlockName = blockName; i.Sx = xScale; i.Sy = yScale; i.Rot = rotation; return i; }
        public void AddItem(vdFigure f) { if (f.Owner != null) f.Owner.Remove(f); Put(f); }
        public void RemoveItem(vdFigure f) { Remove(f); }
        public vdFigure FindName(string label) { return Items.FirstOrDefault(f => f.Label == label); }
        public void EraseAll() { foreach (var f in Items.ToList()) Remove(f); }
    }

    public class vdBlock : vdEntities
    {
        internal double[] Base = new double[3];
        public string Name { get; set; }
        public string Label { get; set; } = "";
        public void Erase() { Doc.Blocks.RemoveItem(this); }
        public object GetBoundingBox() { return vdDocument.Bounds(Items); }
    }

    public class vdBlocks : IEnumerable
    {
        internal vdDocument Doc;
        internal List<vdBlock> Items = new List<vdBlock>();
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
        /// <summary>The block of that name, made (empty, with that base point) if missing.</summary>
        public vdBlock Add(string name, object basePoint)
        {
            var b = FindName(name);
            if (b == null) { b = new vdBlock { Doc = Doc, Name = name, Base = G.P(basePoint) }; Items.Add(b); }
            return b;
        }
        public vdBlock FindName(string name) { return Items.FirstOrDefault(b => b.Name == name); }
        public void RemoveItem(vdBlock b) { Items.Remove(b); }
    }

    public class vdLayer
    {
        vdColor pen = new vdColor { ByLayer = false };
        string name = "";
        /// <summary>As the ActiveX control takes it: a null name is an empty one.</summary>
        public string LayerName { get { return name; } set { name = value ?? ""; } }
        public string Name { get { return LayerName; } }
        public string Label { get; set; }
        public vdColor PenColor { get { return pen; } }
        public VdConstPen PenStyle { get; set; }
        public bool Frozen { get; set; }
    }

    public class vdLayers : IEnumerable
    {
        internal List<vdLayer> Items = new List<vdLayer>();
        public vdLayer this[int i] { get { return Items[i]; } }
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
        /// <summary>The layer of that name, made if missing.</summary>
        public vdLayer Add(string name)
        {
            var l = FindName(name);
            if (l == null) { l = new vdLayer { LayerName = name, Label = name }; Items.Add(l); }
            return l;
        }
        public vdLayer FindName(string name) { return Items.FirstOrDefault(l => string.Equals(l.LayerName, name ?? "", StringComparison.OrdinalIgnoreCase)); }
    }

    public class vdDimstyle
    {
        public double ArrowSize { get; set; }
        public int DecimalPrecision { get; set; }
        public bool DimTol { get; set; }
        public double ExtLineDist1 { get; set; }
        public double ExtLineDist2 { get; set; }
        public double TextHeight { get; set; }
        public VdConstDimTextHorRot TextHorRotation { get; set; }
    }

    public class vdDimstyles
    {
        readonly Dictionary<string, vdDimstyle> items = new Dictionary<string, vdDimstyle>();
        public vdDimstyle Add(string name)
        {
            if (!items.ContainsKey(name)) items[name] = new vdDimstyle();
            return items[name];
        }
    }

    public class vdSelection : IEnumerable
    {
        internal vdDocument Doc;
        internal List<vdFigure> Items = new List<vdFigure>();
        public IEnumerator GetEnumerator() { return Items.ToList().GetEnumerator(); }
        /// <summary>"ALL" selects every entity of the document.</summary>
        public void Select(string mode, object p1, object p2)
        {
            // Only the mode ALL has an effect; any other mode leaves the selection as it was and
            // ignores both points, where the control selects by that mode, for example by a
            // window.
            if (string.Equals(mode, "ALL", StringComparison.OrdinalIgnoreCase)) Items = Doc.Entities.Items.ToList();
        }
    }

    public class vdSelections
    {
        internal vdDocument Doc;
        public vdSelection Add(string name) { return new vdSelection { Doc = Doc }; }
    }

    /// <summary>Commands: view, render mode and zoom are only recorded (and redraw the view); interactive ones find no user input.</summary>
    public class vdCommand
    {
        public string ViewMode = "VTOP", RenderMode = "WIRE", ZoomMode = "E";
        internal Action Redraw = () => { };
        internal vdDocument Doc;
        /// <summary>The control's picks for a user command (up to n points; null when cancelled).</summary>
        internal Func<int, List<double[]>> Pick;
        public void View3D(object mode)
        {
            string m = Convert.ToString(mode).ToUpperInvariant();
            if (m == "WIRE" || m == "SHADE" || m == "SHADEON" || m == "RENDER" || m == "HIDE") RenderMode = m; else ViewMode = m;
            Redraw();
        }
        public void Zoom(object mode, object p1 = null, object p2 = null) { ZoomMode = Convert.ToString(mode); Redraw(); }
        /// <summary>"USER": a line between two points picked by the user.</summary>
        public bool CmdLine(object mode)
        {
            var p = Pick(2);
            if (p == null || p.Count < 2) return false;
            Doc.Entities.AddLine(p[0], p[1]); Redraw();
            return true;
        }
        /// <summary>"USER": a polyline through the points picked by the user (two at least).</summary>
        public bool CmdPolyLine(object mode)
        {
            var p = Pick(int.MaxValue);
            if (p == null || p.Count < 2) return false;
            Doc.Entities.AddPolyLine(p); Redraw();
            return true;
        }
        /// <summary>
        /// No dialog opens and nothing is inserted; it always returns false, whereas the VectorDraw
        /// control shows its insert-block dialog for the user.
        /// </summary>
        public bool CmdInsertBlockDialog() { return false; }
        public void CmdScale(vdSelection sel, object basePoint, double factor) { foreach (vdFigure f in sel) f.Scale(basePoint, factor); }
    }

    public class vdUtility
    {
        public double geomDistance(object p1, object p2) { return G.Dist(G.P(p1), G.P(p2)); }
        public double geomAngle(object p1, object p2) { double[] a = G.P(p1), b = G.P(p2); return Math.Atan2(b[1] - a[1], b[0] - a[0]); }
        public double[] geomPolar(object p, double angle, double dist)
        { var a = G.P(p); return new[] { a[0] + dist * Math.Cos(angle), a[1] + dist * Math.Sin(angle), a[2] }; }
        public double[] geomMidPoint(object p1, object p2)
        { double[] a = G.P(p1), b = G.P(p2); return new[] { (a[0] + b[0]) / 2, (a[1] + b[1]) / 2, (a[2] + b[2]) / 2 }; }
        internal Func<int, List<double[]>> Pick;
        /// <summary>A point picked by the user; null when cancelled.</summary>
        public object GetPoint(object prompt = null) { var p = Pick(1); return p != null && p.Count > 0 ? p[0] : null; }
        /// <summary>Writes a picture made by RenderToBitmap; the format follows the file's extension.</summary>
        public bool ExportPictureToFile(object picture, string file) { ((Image)picture).Save(file, vdDocument.FormatOf(file)); return true; }
        public object GetFilePicture(string file) { using (var i = Image.FromFile(file)) return new Picture(i); }
    }

    /// <summary>A picture handed out as stdole.IPictureDisp (sizes in HIMETRIC, 0.01 mm), drawn with GDI+.</summary>
    class Picture : stdole.IPictureDisp
    {
        readonly Bitmap bmp;
        internal Picture(Image i) { bmp = new Bitmap(i); }
        public int Handle { get { return bmp.GetHbitmap().ToInt32(); } }
        public int hPal { get; set; }
        public short Type { get { return 1; } }
        public int Width { get { return (int)(bmp.Width * 2540 / bmp.HorizontalResolution); } }
        public int Height { get { return (int)(bmp.Height * 2540 / bmp.VerticalResolution); } }
        public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prcWBounds)
        {
            using (var g = Graphics.FromHdc(new IntPtr(hdc))) g.DrawImage(bmp, new Rectangle(x, y, cx, cy), xSrc, ySrc, cxSrc, cySrc, GraphicsUnit.Pixel);
        }
    }

    public class vdPalette
    {
        internal static Color[] Colors = MakeColors();
        internal static double[] Alpha = Enumerable.Repeat(1.0, 256).ToArray();
        static Color[] MakeColors()
        {
            var c = new Color[256];
            Color[] basic = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.Black, Color.Gray, Color.LightGray };
            for (int i = 0; i < 256; i++)
            {
                if (i < basic.Length) { c[i] = basic[i]; continue; }
                double h = (i - 10) / 246.0 * 360 % 360, v = 0.55 + 0.45 * ((i % 10) / 9.0);
                int k = (int)(h / 60); double f = h / 60 - k; int V = (int)(255 * v), p = 0, q = (int)(V * (1 - f)), t = (int)(V * f);
                int[][] rgb = { new[] { V, t, p }, new[] { q, V, p }, new[] { p, V, t }, new[] { p, q, V }, new[] { t, p, V }, new[] { V, p, q } };
                c[i] = Color.FromArgb(rgb[k][0], rgb[k][1], rgb[k][2]);
            }
            return c;
        }
        /// <summary>Gives palette entry index the colour (r,g,b).</summary>
        public void RGBToVdColorIndex(int r, int g, int b, short index) { Colors[index & 255] = Color.FromArgb(r, g, b); }
    }

    public class vdDocument
    {
        public vdEntities Entities;
        public vdBlocks Blocks;
        public vdLayers Layers = new vdLayers();
        public vdDimstyles DimStyles = new vdDimstyles();
        public vdSelections Selections;
        public vdColor ActiveColor = new vdColor();
        /// <summary>
        /// Only stored: points picked through the control are taken where the mouse is and are
        /// never snapped to objects, whatever mode is set here.
        /// </summary>
        public int OsnapMode { get; set; }
        string active = "0";
        public string ActiveLayer { get { return active; } set { active = Layers.Add(value).LayerName; } } // a name differing only in case is the same layer

        public vdDocument()
        {
            Entities = new vdEntities { Doc = this };
            Blocks = new vdBlocks { Doc = this };
            Selections = new vdSelections { Doc = this };
            Layers.Add("0");
        }

        /// <summary>{xmin, ymin, xmax, ymax, zmin, zmax} of the figures, inserts resolved.</summary>
        internal static double[] Bounds(IEnumerable<vdFigure> figs)
        {
            var b = new[] { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MaxValue, double.MinValue };
            foreach (var f in figs)
                f.Walk(new vdmatrix(), (g, m) =>
                {
                    foreach (var path in g.Paths()) foreach (var p0 in path)
                    {
                        var p = m.Apply(p0);
                        b[0] = Math.Min(b[0], p[0]); b[1] = Math.Min(b[1], p[1]); b[2] = Math.Max(b[2], p[0]);
                        b[3] = Math.Max(b[3], p[1]); b[4] = Math.Min(b[4], p[2]); b[5] = Math.Max(b[5], p[2]);
                    }
                });
            if (b[0] > b[2]) b = new double[6];
            return b;
        }
        public object GetBoundExtends() { return Bounds(Entities.Items); }
        /// <summary>The last entity whose extents hold the point (x, y); null for an interactive pick ("USER").</summary>
        public vdFigure Get3dEntityFromPOINT(object point)
        {
            if (!(point is IList)) return null;
            var p = G.P(point);
            return Entities.Items.LastOrDefault(f => { var b = Bounds(new[] { f }); return p[0] >= b[0] && p[0] <= b[2] && p[1] >= b[1] && p[1] <= b[3]; });
        }

        Color ColorOf(vdFigure f, vdColor c)
        {
            if (!c.ByLayer) return c.Rgb;
            var l = Layers.FindName(f.LayerName);
            return l != null ? l.PenColor.Rgb : Color.Black;
        }

        /// <summary>Draws the entities seen from above (X right, Y up) so that the window p1-p2 fills w x h.</summary>
        internal void Draw(Graphics g, int w, int h, double[] p1, double[] p2)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            double sx = w / Math.Max(1e-9, p2[0] - p1[0]), sy = h / Math.Max(1e-9, p2[1] - p1[1]), s = Math.Min(sx, sy);
            double ox = p1[0] - (w / s - (p2[0] - p1[0])) / 2, oy = p1[1] - (h / s - (p2[1] - p1[1])) / 2;
            Func<double[], PointF> T = p => new PointF((float)((p[0] - ox) * s), (float)(h - (p[1] - oy) * s));
            Entities.Walk(new vdmatrix(), (f, m) =>
            {
                var layer = Layers.FindName(f.LayerName);
                if (layer != null && layer.Frozen) return;
                Color pc = ColorOf(f, f.PenColor);
                if (f.HighLight == VdConstHighLight.VD_HL_ON) pc = Color.Orange;
                using (var pen = new Pen(pc, (float)Math.Max(1, f.PenWidth * s)))
                {
                    if (f.PenStyle != VdConstPen.vdPenByLtype) pen.DashStyle = DashStyle.DashDot;
                    if (f is vdText t)
                    {
                        var a = T(m.Apply(t.Xf.Apply(t.Ins)));
                        var b = T(m.Apply(t.Xf.Apply(new[] { t.Ins[0] + 1, t.Ins[1], t.Ins[2] })));
                        float size = (float)Math.Max(1, t.H * Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y)));
                        var st = g.Save();
                        g.TranslateTransform(a.X, a.Y);
                        g.RotateTransform((float)(Math.Atan2(b.Y - a.Y, b.X - a.X) * 180 / Math.PI));
                        using (var font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Pixel))
                        using (var br = new SolidBrush(pc))
                        {
                            float tw = g.MeasureString(t.TextString, font).Width;
                            g.DrawString(t.TextString, font, br, t.HorJustify == VdConstHorJust.vdTextHorMid ? -tw / 2 : 0, -size * 1.15f);
                        }
                        g.Restore(st);
                        return;
                    }
                    Color fc = ColorOf(f, f.FillColor.ByLayer ? f.PenColor : f.FillColor);
                    using (var br = new SolidBrush(Color.FromArgb(f is vdPolyface ? 60 : 110, fc)))
                        foreach (var path in f.Paths())
                        {
                            var pts = path.Select(p => T(m.Apply(p))).ToArray();
                            if (pts.Length < 2) continue;
                            bool closed = pts.Length > 2 && G.Dist(path[0], path[path.Count - 1]) < 1e-9;
                            if (f.Filled && closed && pts.Length > 3) g.FillPolygon(br, pts);
                            g.DrawLines(pen, pts);
                        }
                    if (f is vdDimension d)
                        using (var font = new Font(FontFamily.GenericSansSerif, 10, GraphicsUnit.Pixel))
                        using (var br = new SolidBrush(pc))
                            g.DrawString(d.Measure, font, br, T(m.Apply(d.Pos)));
                }
            });
        }

        /// <summary>A picture of the window p1-p2 (world coordinates) w x h pixels.</summary>
        public object RenderToBitmap(int w, int h, object p1, object p2)
        {
            var bmp = new Bitmap(Math.Max(1, w), Math.Max(1, h));
            using (var g = Graphics.FromImage(bmp)) { g.Clear(Color.White); Draw(g, bmp.Width, bmp.Height, G.P(p1), G.P(p2)); }
            return bmp;
        }

        internal static ImageFormat FormatOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                default: return ImageFormat.Bmp;
            }
        }

        /// <summary>.dxf: plain ASCII DXF; .bmp/.jpg/.jpeg/.png/.gif: a picture of the extents; other formats are not written.</summary>
        public bool SaveAs(string file, VdConstFileVer version = VdConstFileVer.vdFileVerLatest)
        {
            // The version argument is not used, and only .dxf and the five picture extensions
            // write a file, whereas the control also saves its own drawing formats.
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".dxf") { File.WriteAllText(file, Dxf.Write(this)); return true; }
            if (new[] { ".bmp", ".jpg", ".jpeg", ".png", ".gif" }.Contains(ext))
            {
                var b = Bounds(Entities.Items); double m = Math.Max(b[2] - b[0], b[3] - b[1]) * 0.05 + 1;
                var bmp = (Bitmap)RenderToBitmap(1123, 748, new[] { b[0] - m, b[1] - m }, new[] { b[2] + m, b[3] + m });
                bmp.Save(file, FormatOf(file));
                return true;
            }
            return false;
        }

        /// <summary>Replaces the document with the content of a DXF file.</summary>
        public bool Open(string file, int flag1 = 0, int flag2 = 0)
        {
            // The file is parsed as ASCII DXF whatever its extension, and both flags are ignored;
            // only entities and blocks are cleared, so layers and dimension styles already in the
            // document stay, unlike the control, which loads a whole new drawing.
            if (!File.Exists(file)) return false;
            Entities.EraseAll(); Blocks.Items.Clear();
            Dxf.Read(this, File.ReadAllLines(file));
            return true;
        }
    }

    static class Dxf
    {
        static string N(double d) { return d.ToString("0.######", CultureInfo.InvariantCulture); }
        static short Aci(Color c)
        {
            int best = 0; double bd = double.MaxValue;
            for (int i = 1; i < 256; i++)
            {
                var p = vdPalette.Colors[i];
                double d = Math.Pow(p.R - c.R, 2) + Math.Pow(p.G - c.G, 2) + Math.Pow(p.B - c.B, 2);
                if (d < bd) { bd = d; best = i; }
            }
            return (short)best;
        }

        internal static string Write(vdDocument doc)
        {
            var w = new StringWriter { NewLine = "\r\n" };
            Action<int, object> o = (c, v) => { w.WriteLine(c); w.WriteLine(v is double d ? N(d) : v.ToString()); };
            o(0, "SECTION"); o(2, "TABLES"); o(0, "TABLE"); o(2, "LAYER"); o(70, doc.Layers.Items.Count);
            foreach (var l in doc.Layers.Items) { o(0, "LAYER"); o(2, l.LayerName); o(70, l.Frozen ? 1 : 0); o(62, Aci(l.PenColor.Rgb)); o(6, "CONTINUOUS"); }
            o(0, "ENDTAB"); o(0, "ENDSEC"); o(0, "SECTION"); o(2, "ENTITIES");
            doc.Entities.Walk(new vdmatrix(), (f, m) =>
            {
                Action head = () => { o(8, f.LayerName); if (!f.PenColor.ByLayer) o(62, Aci(f.PenColor.Rgb)); };
                if (f is vdText t)
                {
                    var c0 = t.LocalPaths()[0][0];
                    double[] p = m.Apply(t.Xf.Apply(c0)), q = m.Apply(t.Xf.Apply(new[] { c0[0] + 1, c0[1], c0[2] }));
                    double dx = q[0] - p[0], dy = q[1] - p[1];
                    o(0, "TEXT"); head(); o(10, p[0]); o(20, p[1]); o(30, p[2]); o(40, t.H * Math.Sqrt(dx * dx + dy * dy)); o(1, t.TextString);
                    o(50, Math.Atan2(dy, dx) * 180 / Math.PI);
                    return;
                }
                if (f is vdCircle c)
                {
                    // moved, rotated or scaled alike in x and y (a wall's insert), it stays a circle
                    Func<double, double, double[]> at = (dx, dy) => m.Apply(c.Xf.Apply(new[] { c.C[0] + dx, c.C[1] + dy, c.C[2] }));
                    double[] p = at(0, 0), u = at(1, 0), v = at(0, 1);
                    if (Math.Abs(u[0] - p[0] - (v[1] - p[1])) < 1e-9 && Math.Abs(u[1] - p[1] + v[0] - p[0]) < 1e-9 && u[2] == p[2] && v[2] == p[2])
                    {
                        o(0, "CIRCLE"); head(); o(10, p[0]); o(20, p[1]); o(30, p[2]); o(40, c.Radius * G.Dist(p, u));
                        return;
                    }
                }
                foreach (var path in f.Paths())
                {
                    var pts = path.Select(m.Apply).ToList();
                    if (pts.Count == 2)
                    {
                        o(0, "LINE"); head(); o(10, pts[0][0]); o(20, pts[0][1]); o(30, pts[0][2]); o(11, pts[1][0]); o(21, pts[1][1]); o(31, pts[1][2]);
                        continue;
                    }
                    bool closed = pts.Count > 2 && G.Dist(pts[0], pts[pts.Count - 1]) < 1e-9;
                    if (closed) pts.RemoveAt(pts.Count - 1);
                    o(0, "POLYLINE"); head(); o(66, 1); o(10, 0.0); o(20, 0.0); o(30, 0.0); o(70, 8 + (closed ? 1 : 0));
                    foreach (var p in pts) { o(0, "VERTEX"); o(8, f.LayerName); o(10, p[0]); o(20, p[1]); o(30, p[2]); o(70, 32); }
                    o(0, "SEQEND");
                }
                if (f is vdDimension d)
                {
                    var p = m.Apply(d.Pos);
                    o(0, "TEXT"); head(); o(10, p[0]); o(20, p[1]); o(30, p[2]); o(40, 10.0); o(1, d.Measure);
                }
            });
            o(0, "ENDSEC"); o(0, "EOF");
            return w.ToString();
        }

        internal static void Read(vdDocument doc, string[] lines)
        {
            var pairs = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add(new KeyValuePair<int, string>(int.Parse(lines[i].Trim()), lines[i + 1].Trim()));
            string section = "";
            string savedLayer = doc.ActiveLayer;
            var savedColor = doc.ActiveColor.StringValue;
            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Key != 0) continue;
                string type = pairs[i].Value;
                var g = new List<KeyValuePair<int, string>>();
                int j = i + 1;
                for (; j < pairs.Count && pairs[j].Key != 0; j++) g.Add(pairs[j]);
                Func<int, string> S = c => g.Where(x => x.Key == c).Select(x => x.Value).FirstOrDefault();
                Func<int, double> D = c => double.Parse(S(c) ?? "0", CultureInfo.InvariantCulture);
                if (type == "SECTION") { section = S(2); continue; }
                if (section == "TABLES" && type == "LAYER" && S(2) != null)
                {
                    var l = doc.Layers.Add(S(2));
                    if (S(62) != null) l.PenColor.ColorIndex = (short)Math.Abs(int.Parse(S(62)));
                    continue;
                }
                if (section != "ENTITIES") continue;
                // Only these five entity types are read; others, such as arcs or block inserts,
                // are skipped, so a drawing read here can lack content that the control would
                // load.
                if (new[] { "LINE", "LWPOLYLINE", "POLYLINE", "CIRCLE", "TEXT" }.Contains(type))
                {
                    doc.ActiveLayer = S(8) ?? "0";
                    doc.ActiveColor.StringValue = "ByLayer";
                }
                vdFigure f = null;
                switch (type)
                {
                    case "LINE":
                        f = doc.Entities.AddLine(new[] { D(10), D(20), D(30) }, new[] { D(11), D(21), D(31) });
                        break;
                    case "LWPOLYLINE":
                        {
                            var xs = g.Where(x => x.Key == 10).Select(x => double.Parse(x.Value, CultureInfo.InvariantCulture)).ToList();
                            var ys = g.Where(x => x.Key == 20).Select(x => double.Parse(x.Value, CultureInfo.InvariantCulture)).ToList();
                            var v = xs.Select((x, k) => new[] { x, ys[k], D(38) }).ToList();
                            var p = doc.Entities.AddPolyLine(v);
                            if (((int)D(70) & 1) == 1) p.Flag = VdConstPlineFlag.PlFlagCLOSE;
                            f = p;
                        }
                        break;
                    case "POLYLINE":
                        {
                            var v = new List<double[]>();
                            int k = j;
                            while (k < pairs.Count && !(pairs[k].Key == 0 && pairs[k].Value == "SEQEND"))
                            {
                                if (pairs[k].Key == 0 && pairs[k].Value == "VERTEX")
                                {
                                    double x = 0, y = 0, z = 0;
                                    for (k++; k < pairs.Count && pairs[k].Key != 0; k++)
                                    {
                                        double val = pairs[k].Key == 10 || pairs[k].Key == 20 || pairs[k].Key == 30 ? double.Parse(pairs[k].Value, CultureInfo.InvariantCulture) : 0;
                                        if (pairs[k].Key == 10) x = val; if (pairs[k].Key == 20) y = val; if (pairs[k].Key == 30) z = val;
                                    }
                                    v.Add(new[] { x, y, z });
                                }
                                else k++;
                            }
                            var p = doc.Entities.AddPolyLine(v);
                            if (((int)D(70) & 1) == 1) p.Flag = VdConstPlineFlag.PlFlagCLOSE;
                            f = p;
                            j = k;
                        }
                        break;
                    case "CIRCLE":
                        f = doc.Entities.AddCircle(new[] { D(10), D(20), D(30) }, D(40));
                        break;
                    case "TEXT":
                        f = doc.Entities.AddText(S(1) ?? "", new[] { D(10), D(20), D(30) }, D(40));
                        if (D(50) != 0) f.Rotate(new[] { D(10), D(20), D(30) }, D(50) * Math.PI / 180);
                        break;
                }
                if (f != null && S(62) != null) f.PenColor.ColorIndex = (short)Math.Abs(int.Parse(S(62)));
                i = j - 1;
            }
            doc.ActiveLayer = savedLayer;
            doc.ActiveColor.StringValue = savedColor;
        }
    }
}
