// Stand-in for the VectorDraw Professional object model (VDProLib5), written for the Meccanismi project.
// Not the vendor's library: a small replacement, written from the project's calls, that keeps the figures
// the code creates, computes what the code reads back, and draws them flat (plan X-Y).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace VDProLib5
{
    /// <summary>
    /// Keeps the figures the program builds and computes what it reads back from them. Each figure
    /// gives its own outlines as point lists, and Paths runs them through the figure's transform
    /// Xf; Length, GetBoundingBox, IntersectWith and GetPolyFace all work from those outlines.
    /// vdmatrix multiplies each new step in from the left, so calls take effect in the order they
    /// are made. Lines, polylines, hatches and polyfaces move their stored points when transformed,
    /// while the other figures add the step to Xf. An insert walks its block's figures through the
    /// composed block, insert and caller transforms. Copy gives the new figure its own colours,
    /// transform and point lists, and adds it to the original's owner.
    /// </summary>
    public enum VdConstFill
    {
        VdFillModeNone = 0, vdFillModeNone = 0,
        VdFillModeSolid = 1, vdFillModeSolid = 1, VD_FILL_SOLID = 1, vdSolidFillMode = 1,
        VdFillModeHatch = 2, vdHatchFillMode = 2, VdFillModeHatchBlock = 3, vdFillModeBlockIndipendentHatch = 3,
        vdFillModeBlockUserDefinHatch = 3, VdFillModeHatchHorizontal = 4, VdFillModeHatchVertical = 5,
        VdFillModeHatchFDiagonal = 6, VdFillModeHatchBDiagonal = 7, vdFillModeUserDefined = 8,
        vdFillModeGradient = 9, vdGradientFillMode = 9, vdFillModeSpray = 10
    }
    public enum VdConstPen { vdPenByLtype = 0, vdPenStyleDashDot = 4, vdPenStyleDashRoundDot = 5, vdPenTrattoTratto = 6, vdPenTrattoPuntoVirgola = 7 }
    public enum VdConstPlineFlag { PlFlagOPEN = 0, PlFlagCLOSE = 1, VdPlFlagClosed = 1, vdPLineClosed = 1, vdPlineClosed = 1, vdPlFlagPolyLineClosed = 1 }
    public enum VdConstSplineFlag { SFlagSTANDARD = 0, SFlagFITTING = 1 }
    public enum VdConstInters { VdIntExtendNone = 0, VdIntExtendBoth = 3 }
    public enum VdConstHorJust { vdTextHorLeft = 0, vdTextHorMid = 1, vdTextJustHorCenter = 1 }
    public enum VdConstHighLight { VD_HL_OFF = 0, VD_HL_ON = 1 }
    public enum VdConstDimTextHorRot { vdDimTextHorRotAligned = 0, vdRotatedHorizontal = 1 }
    public enum VdConstObjectType { OBJ_MATRIX = 1, VD_OBJ_XFORM = 1, vdObject3dTransfMatr = 1, vdmg3DMatrix = 1 }
    public enum VdConstFileVer { v13 = 13, vdFileVerLatest = 100 }
    public enum VdConstUCSIcon { VDPRO_UCS_NONE = 0 }

    /// <summary>A colour: "ByLayer" until a value is set, "(r,g,b)" as string, or a palette index.</summary>
    public class vdColor
    {
        internal bool ByLayer = true;
        internal Color Rgb = Color.Black;
        short index;
        public string StringValue
        {
            get { return ByLayer ? "ByLayer" : "(" + Rgb.R + "," + Rgb.G + "," + Rgb.B + ")"; }
            set
            {
                string s = (value ?? "").Trim();
                if (s.Equals("ByLayer", StringComparison.OrdinalIgnoreCase)) { ByLayer = true; return; }
                string[] p = s.Trim('(', ')').Split(',');
                Rgb = Color.FromArgb(int.Parse(p[0].Trim()), int.Parse(p[1].Trim()), int.Parse(p[2].Trim()));
                ByLayer = false;
            }
        }
        /// <summary>r + 256 g + 65536 b</summary>
        public int RGB
        {
            get { return Rgb.R + 256 * Rgb.G + 65536 * Rgb.B; }
            set { Rgb = Color.FromArgb(value & 255, (value >> 8) & 255, (value >> 16) & 255); ByLayer = false; }
        }
        public short ColorIndex
        {
            get { return index; }
            set { index = value; Rgb = vdPalette.Colors[value & 255]; ByLayer = false; }
        }
        internal void CopyFrom(vdColor c) { ByLayer = c.ByLayer; Rgb = c.Rgb; index = c.index; }
    }

    /// <summary>4x4 transform; each call applies after the ones before it.</summary>
    public class vdmatrix
    {
        internal double[,] M = Id();
        static double[,] Id() { var m = new double[4, 4]; for (int i = 0; i < 4; i++) m[i, i] = 1; return m; }
        internal void Pre(double[,] a)
        {
            var r = new double[4, 4];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) for (int k = 0; k < 4; k++) r[i, j] += a[i, k] * M[k, j];
            M = r;
        }
        public void Init() { M = Id(); }
        public void Translate(double x, double y, double z) { var a = Id(); a[0, 3] = x; a[1, 3] = y; a[2, 3] = z; Pre(a); }
        public void RotateX(double ang) { Rot(1, 2, ang); }
        public void RotateY(double ang) { Rot(2, 0, ang); }
        public void RotateZ(double ang) { Rot(0, 1, ang); }
        void Rot(int i, int j, double ang)
        {
            var a = Id(); double c = Math.Cos(ang), s = Math.Sin(ang);
            a[i, i] = c; a[i, j] = -s; a[j, i] = s; a[j, j] = c; Pre(a);
        }
        internal void Scale(double sx, double sy, double sz) { var a = Id(); a[0, 0] = sx; a[1, 1] = sy; a[2, 2] = sz; Pre(a); }
        internal double[] Apply(double[] p)
        {
            var r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = M[i, 0] * p[0] + M[i, 1] * p[1] + M[i, 2] * p[2] + M[i, 3];
            return r;
        }
        internal vdmatrix Then(vdmatrix after) { var r = new vdmatrix { M = (double[,])M.Clone() }; r.Pre(after.M); return r; }
        internal vdmatrix Clone() { return new vdmatrix { M = (double[,])M.Clone() }; }
    }

    static class G
    {
        internal static double[] P(object o)
        {
            var l = (IList)o;
            var r = new double[3];
            for (int i = 0; i < 3 && i < l.Count; i++) r[i] = Convert.ToDouble(l[i], CultureInfo.InvariantCulture);
            return r;
        }
        internal static List<double[]> Pts(object o)
        {
            var r = new List<double[]>();
            if (o is double[,] a)
                for (int i = 0; i < a.GetLength(0); i++)
                    r.Add(new[] { a[i, 0], a.GetLength(1) > 1 ? a[i, 1] : 0, a.GetLength(1) > 2 ? a[i, 2] : 0 });
            else if (o is IList l && l.Count > 0 && !(l[0] is IList)) r.Add(P(o));
            else if (o is IEnumerable e) foreach (object p in e) r.Add(P(p));
            return r;
        }
        internal static double[,] Arr(List<double[]> v)
        {
            var a = new double[v.Count, 3];
            for (int i = 0; i < v.Count; i++) for (int j = 0; j < 3; j++) a[i, j] = v[i][j];
            return a;
        }
        internal static double Dist(double[] a, double[] b)
        { return Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]) + (a[2] - b[2]) * (a[2] - b[2])); }
        internal static List<double[]> Ring(double[] c, double r, int n)
        {
            var v = new List<double[]>();
            for (int i = 0; i <= n; i++) v.Add(new[] { c[0] + r * Math.Cos(2 * Math.PI * i / n), c[1] + r * Math.Sin(2 * Math.PI * i / n), c[2] });
            return v;
        }
        internal static List<double[]> Closed(List<double[]> v)
        {
            var r = new List<double[]>(v);
            if (r.Count > 2 && Dist(r[0], r[r.Count - 1]) > 1e-9) r.Add(r[0]);
            return r;
        }
        internal static double SignedArea(List<double[]> v)
        {
            double a = 0;
            for (int i = 0; i < v.Count; i++) { var p = v[i]; var q = v[(i + 1) % v.Count]; a += p[0] * q[1] - q[0] * p[1]; }
            return a / 2;
        }
    }

    /// <summary>Base of every drawn entity.</summary>
    public class vdFigure
    {
        internal vdDocument Doc;
        internal vdEntities Owner;
        internal vdmatrix Xf = new vdmatrix();
        vdColor pen = new vdColor(), fill = new vdColor(), fillBk = new vdColor();
        public string Label { get; set; } = "";
        public string LayerName { get; set; } = "0";
        public vdColor PenColor { get { return pen; } set { pen = value; } }
        public vdColor FillColor { get { return fill; } set { fill = value; } }
        public vdColor FillBkColor { get { return fillBk; } set { fillBk = value; } }
        public double PenWidth { get; set; }
        public VdConstPen PenStyle { get; set; }
        public double LineTypeScale { get; set; } = 1;
        public double Thickness { get; set; }
        public VdConstFill FillMode { get; set; }
        public int SolidFillTransparency { get; set; }
        public VdConstHighLight HighLight { get; set; }
        public bool ShowGrips { get; set; }
        /// <summary>Length of the outlines (for a text, its width).</summary>
        public virtual double Length { get { return Paths().Sum(p => p.Zip(p.Skip(1), G.Dist).Sum()); } }
        public virtual string Type { get { return "VD" + GetType().Name.Substring(2).ToUpperInvariant(); } }

        /// <summary>The figure's own outlines before its transform (closed ones repeat the first point).</summary>
        internal virtual List<List<double[]>> LocalPaths() { return new List<List<double[]>>(); }
        internal List<List<double[]>> Paths()
        { return LocalPaths().Select(p => p.Select(Xf.Apply).ToList()).ToList(); }
        internal virtual bool Filled { get { return FillMode != VdConstFill.VdFillModeNone; } }

        /// <summary>Calls visit for every primitive figure, with the transform from this figure's space to the caller's.</summary>
        internal virtual void Walk(vdmatrix m, Action<vdFigure, vdmatrix> visit) { visit(this, m); }

        public void Erase() { if (Owner != null) Owner.Remove(this); }
        public void Invalidate() { }
        public virtual void Transformby(vdmatrix m) { Xf = Xf.Then(m); }
        public void Move(object from, object to)
        {
            double[] a = G.P(from), b = G.P(to); var m = new vdmatrix();
            m.Translate(b[0] - a[0], b[1] - a[1], b[2] - a[2]); Transformby(m);
        }
        public void Rotate(object center, double angle)
        {
            double[] c = G.P(center); var m = new vdmatrix();
            m.Translate(-c[0], -c[1], -c[2]); m.RotateZ(angle); m.Translate(c[0], c[1], c[2]); Transformby(m);
        }
        public void Scale(object basePoint, double factor)
        {
            double[] c = G.P(basePoint); var m = new vdmatrix();
            m.Translate(-c[0], -c[1], -c[2]); m.Scale(factor, factor, factor); m.Translate(c[0], c[1], c[2]); Transformby(m);
        }
        /// <summary>{xmin, ymin, xmax, ymax, zmin, zmax}</summary>
        public object GetBoundingBox() { return vdDocument.Bounds(new[] { this }); }

        /// <summary>Intersection points (n x 3) of the outlines, ordered along a line argument; null when none.</summary>
        public object IntersectWith(vdFigure other, VdConstInters mode = VdConstInters.VdIntExtendNone)
        {
            bool ext = mode == VdConstInters.VdIntExtendBoth;
            var found = new List<double[]>();
            foreach (var a in Paths()) for (int i = 0; i + 1 < a.Count; i++)
                foreach (var b in other.Paths()) for (int j = 0; j + 1 < b.Count; j++)
                {
                    double[] p = a[i], q = a[i + 1], r = b[j], s = b[j + 1];
                    double dx1 = q[0] - p[0], dy1 = q[1] - p[1], dx2 = s[0] - r[0], dy2 = s[1] - r[1];
                    double den = dx1 * dy2 - dy1 * dx2;
                    if (Math.Abs(den) < 1e-12) continue;
                    double t = ((r[0] - p[0]) * dy2 - (r[1] - p[1]) * dx2) / den;
                    double u = ((r[0] - p[0]) * dy1 - (r[1] - p[1]) * dx1) / den;
                    const double e = 1e-9;
                    if (!ext && (t < -e || t > 1 + e || u < -e || u > 1 + e)) continue;
                    var x = new[] { p[0] + t * dx1, p[1] + t * dy1, p[2] + t * (q[2] - p[2]) };
                    if (!found.Any(f => G.Dist(f, x) < 1e-6)) found.Add(x);
                }
            if (found.Count == 0) return null;
            var dir = other is vdLine ? other.Paths()[0] : Paths()[0];
            found = found.OrderBy(f => G.Dist(f, dir[0])).ToList();
            return G.Arr(found);
        }

        /// <summary>The closed outlines extruded along the figure's z by Thickness.</summary>
        public vdPolyface GetPolyFace(int segments)
        {
            var pf = new vdPolyface { Doc = Doc, LayerName = LayerName };
            pf.PenColor.CopyFrom(PenColor.ByLayer ? FillColor : PenColor);
            double t = Thickness;
            foreach (var path in FacePaths(segments))
            {
                pf.Faces.Add(path.Select(Xf.Apply).ToList());
                if (t == 0) continue;
                pf.Faces.Add(path.Select(p => Xf.Apply(new[] { p[0], p[1], p[2] + t })).ToList());
                for (int i = 0; i + 1 < path.Count; i++)
                {
                    double[] a = path[i], b = path[i + 1];
                    pf.Faces.Add(new[] { a, b, new[] { b[0], b[1], b[2] + t }, new[] { a[0], a[1], a[2] + t }, a }.Select(Xf.Apply).ToList());
                }
            }
            return pf;
        }
        internal virtual List<List<double[]>> FacePaths(int segments) { return LocalPaths(); }

        public vdFigure Copy()
        {
            var c = (vdFigure)MemberwiseClone();
            c.pen = new vdColor(); c.pen.CopyFrom(pen); c.fill = new vdColor(); c.fill.CopyFrom(fill);
            c.fillBk = new vdColor(); c.fillBk.CopyFrom(fillBk); c.Xf = Xf.Clone(); c.Owner = null;
            c.CopyData();
            if (Owner != null) Owner.Put(c);
            return c;
        }
        internal virtual void CopyData() { }
    }

    public class vdLine : vdFigure
    {
        double[] s = new double[3], e = new double[3];
        public object StartPoint { get { return (double[])s.Clone(); } set { s = G.P(value); } }
        public object EndPoint { get { return (double[])e.Clone(); } set { e = G.P(value); } }
        internal override List<List<double[]>> LocalPaths() { return new List<List<double[]>> { new List<double[]> { s, e } }; }
        public override void Transformby(vdmatrix m) { s = m.Apply(s); e = m.Apply(e); }
    }

    public class vdPolyline : vdFigure
    {
        internal List<double[]> V = new List<double[]>();
        public VdConstPlineFlag Flag { get; set; }
        public VdConstSplineFlag SPlineFlag { get; set; }
        /// <summary>double[] of bulges, one per vertex (arc segments)</summary>
        public object BulgeList { get; set; }
        public object VertexList { get { return G.Arr(V); } set { V = G.Pts(value); } }
        public int GetNumVerticies() { return V.Count; }
        public object GetVertexAt(int i) { return (double[])V[i].Clone(); }
        public void SetVertexAt(int i, object p) { V[i] = G.P(p); }
        public void InsertVertex(int i, object p) { V.Insert(i, G.P(p)); }
        public void RemoveVertex(int i) { V.RemoveAt(i); }
        public void AppendVertex(object p) { V.Add(G.P(p)); }
        public double Area { get { return Math.Abs(G.SignedArea(Outline())); } }
        public bool CLOCKWISE { get { return G.SignedArea(Outline()) < 0; } }
        List<double[]> Outline()
        {
            var l = LocalPaths()[0];
            if (l.Count > 1 && G.Dist(l[0], l[l.Count - 1]) < 1e-9) l.RemoveAt(l.Count - 1);
            return l;
        }
        internal override List<List<double[]>> LocalPaths()
        {
            var b = BulgeList as double[];
            var r = new List<double[]>();
            bool closed = Flag == VdConstPlineFlag.PlFlagCLOSE;
            int n = V.Count;
            for (int i = 0; i < n; i++)
            {
                r.Add(V[i]);
                if (i + 1 == n && !closed) break;
                double bu = b != null && i < b.Length ? b[i] : 0;
                if (bu == 0) continue;
                double[] p = V[i], q = V[(i + 1) % n];
                double th = 4 * Math.Atan(bu), d = G.Dist(p, q), rad = d / (2 * Math.Sin(th / 2));
                double mx = (p[0] + q[0]) / 2, my = (p[1] + q[1]) / 2, h = rad * Math.Cos(th / 2);
                double cx = mx - h * (q[1] - p[1]) / d, cy = my + h * (q[0] - p[0]) / d;
                double a0 = Math.Atan2(p[1] - cy, p[0] - cx), ra = Math.Abs(rad);
                for (int k = 1; k < 12; k++)
                {
                    double a = a0 + th * k / 12;
                    r.Add(new[] { cx + ra * Math.Cos(a), cy + ra * Math.Sin(a), p[2] + (q[2] - p[2]) * k / 12 });
                }
            }
            return new List<List<double[]>> { closed ? G.Closed(r) : r };
        }
        internal override List<List<double[]>> FacePaths(int s) { return new List<List<double[]>> { G.Closed(LocalPaths()[0]) }; }
        public override void Transformby(vdmatrix m) { V = V.Select(m.Apply).ToList(); }
        internal override void CopyData() { V = V.Select(p => (double[])p.Clone()).ToList(); }
        internal override bool Filled { get { return base.Filled && Flag == VdConstPlineFlag.PlFlagCLOSE; } }
    }

    public class vdRect : vdFigure
    {
        internal double[] Ins = new double[3];
        internal double W, H;
        public double Height { get { return H; } set { H = value; } }
        public double Area { get { return Math.Abs(W * H); } }
        public object hatchBlock { get; set; }
        public double hatchScale { get; set; } = 1;
        internal override List<List<double[]>> LocalPaths()
        {
            double[] p = Ins;
            return new List<List<double[]>> { new List<double[]> { p, new[] { p[0] + W, p[1], p[2] },
                new[] { p[0] + W, p[1] + H, p[2] }, new[] { p[0], p[1] + H, p[2] }, p } };
        }
    }

    public class vdCircle : vdFigure
    {
        internal double[] C = new double[3];
        public object CenterPoint { get { return Xf.Apply(C); } set { C = G.P(value); Xf = new vdmatrix(); } }
        public double Radius { get; set; }
        internal override List<List<double[]>> LocalPaths() { return new List<List<double[]>> { G.Ring(C, Radius, 48) }; }
        internal override List<List<double[]>> FacePaths(int s) { return new List<List<double[]>> { G.Ring(C, Radius, s < 3 ? 24 : s) }; }
    }

    public class vdText : vdFigure
    {
        internal double[] Ins = new double[3];
        internal double H;
        public string TextString { get; set; } = "";
        public object InsertionPoint { get { return Xf.Apply(Ins); } set { Ins = G.P(value); Xf = new vdmatrix(); } }
        public VdConstHorJust HorJustify { get; set; }
        public override double Length { get { return 0.6 * H * TextString.Length; } }
        /// <summary>Text box: glyphs taken 0.6 of the height wide.</summary>
        internal override List<List<double[]>> LocalPaths()
        {
            double w = 0.6 * H * TextString.Length, x = Ins[0] - (HorJustify == VdConstHorJust.vdTextHorMid ? w / 2 : 0);
            return new List<List<double[]>> { new List<double[]> { new[] { x, Ins[1], Ins[2] }, new[] { x + w, Ins[1], Ins[2] },
                new[] { x + w, Ins[1] + H, Ins[2] }, new[] { x, Ins[1] + H, Ins[2] }, new[] { x, Ins[1], Ins[2] } } };
        }
        internal override bool Filled { get { return false; } }
    }

    public class vdPolyhatch : vdFigure
    {
        internal List<List<double[]>> P = new List<List<double[]>>();
        /// <summary>flag 0 = outer boundary, 16 = hole</summary>
        public void AddPolyPath(int flag, object vertexList) { P.Add(G.Closed(G.Pts(vertexList))); }
        internal override List<List<double[]>> LocalPaths() { return P; }
        public override void Transformby(vdmatrix m) { P = P.Select(p => p.Select(m.Apply).ToList()).ToList(); }
        internal override void CopyData() { P = P.Select(p => p.ToList()).ToList(); }
    }

    public class vdPolyface : vdFigure
    {
        internal List<List<double[]>> Faces = new List<List<double[]>>();
        internal override List<List<double[]>> LocalPaths() { return Faces; }
        public override void Transformby(vdmatrix m) { Faces = Faces.Select(p => p.Select(m.Apply).ToList()).ToList(); }
        internal override void CopyData() { Faces = Faces.Select(p => p.ToList()).ToList(); }
        internal override bool Filled { get { return true; } }
    }

    /// <summary>Aligned dimension: extension lines, dimension line through pos, and the measure.</summary>
    public class vdDimension : vdFigure
    {
        internal double[] A, B, Pos;
        internal override List<List<double[]>> LocalPaths()
        {
            double dx = B[0] - A[0], dy = B[1] - A[1], L = Math.Sqrt(dx * dx + dy * dy);
            double nx = -dy / L, ny = dx / L, off = (Pos[0] - A[0]) * nx + (Pos[1] - A[1]) * ny;
            var a2 = new[] { A[0] + nx * off, A[1] + ny * off, A[2] }; var b2 = new[] { B[0] + nx * off, B[1] + ny * off, B[2] };
            return new List<List<double[]>> { new List<double[]> { A, a2, b2, B } };
        }
        internal string Measure { get { return Math.Round(G.Dist(A, B), 2).ToString(CultureInfo.InvariantCulture); } }
    }

    public class vdInsert : vdFigure
    {
        internal string BlockName;
        internal double[] Ins = new double[3];
        internal double Sx = 1, Sy = 1, Rot;
        /// <summary>Block space to the insert's space, before the insert's own transform Xf.</summary>
        internal vdmatrix Local()
        {
            var blk = Doc.Blocks.FindName(BlockName);
            double[] b = blk != null ? blk.Base : new double[3];
            var m = new vdmatrix();
            m.Translate(-b[0], -b[1], -b[2]); m.Scale(Sx, Sy, 1); m.RotateZ(Rot); m.Translate(Ins[0], Ins[1], Ins[2]);
            return m;
        }
        internal override void Walk(vdmatrix m, Action<vdFigure, vdmatrix> visit)
        {
            var blk = Doc.Blocks.FindName(BlockName);
            if (blk != null) blk.Walk(Local().Then(Xf).Then(m), visit);
        }
        internal override List<List<double[]>> LocalPaths()
        {
            var r = new List<List<double[]>>();
            var blk = Doc.Blocks.FindName(BlockName);
            if (blk != null) blk.Walk(Local(), (f, m) => r.AddRange(f.Paths().Select(p => p.Select(m.Apply).ToList())));
            return r;
        }
    }
}
