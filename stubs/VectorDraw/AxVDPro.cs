// Stand-in for the VectorDraw Professional ActiveX control (AxVDProLib5.AxVDPro), written for the Meccanismi project:
// a Windows Forms control holding a VDProLib5 document, drawing it flat (plan X-Y) fitted to the window,
// and raising CoordMouseMove / LeftMouseButtonDown with the drawing coordinates under the mouse; in a user command
// (CmdLine, CmdPolyLine, GetPoint) it takes the user's picks instead: left click a point, right click or Enter ends, Esc cancels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VDProLib5;

namespace AxVDProLib5
{
    public class _DVdrawEvents_CoordMouseMoveEvent
    {
        public double xPos, yPos, zPos;
        public _DVdrawEvents_CoordMouseMoveEvent(double x, double y, double z) { xPos = x; yPos = y; zPos = z; }
    }
    public class _DVdrawEvents_LeftMouseButtonDownEvent
    {
        public double xPos, yPos, zPos;
        public _DVdrawEvents_LeftMouseButtonDownEvent(double x, double y, double z) { xPos = x; yPos = y; zPos = z; }
    }
    public delegate void _DVdrawEvents_CoordMouseMoveEventHandler(object sender, _DVdrawEvents_CoordMouseMoveEvent e);
    public delegate void _DVdrawEvents_LeftMouseButtonDownEventHandler(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e);

    public class AxVDPro : Control, ISupportInitialize
    {
        public vdDocument ActiveDocument { get; } = new vdDocument();
        public vdUtility Utility { get; } = new vdUtility();
        public vdCommand CommandAction { get; } = new vdCommand();
        public vdPalette Palette { get; } = new vdPalette();
        /// <summary>The designer's saved ActiveX state: accepted and ignored.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }
        public VdConstUCSIcon ShowWCSAxis { get; set; }
        public bool StatusBarOptionSnap { get; set; }

        public event _DVdrawEvents_CoordMouseMoveEventHandler CoordMouseMove;
        public event _DVdrawEvents_LeftMouseButtonDownEventHandler LeftMouseButtonDown;

        public AxVDPro()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            ResizeRedraw = true;
            CommandAction.Redraw = Invalidate;
            CommandAction.Doc = ActiveDocument;
            CommandAction.Pick = Utility.Pick = Pick;
        }
        public void BeginInit() { }
        public void EndInit() { }

        public object CreateInstance(VdConstObjectType type) { return new vdmatrix(); }
        /// <summary>Transparency (0 clear .. 1 opaque) of a palette colour.</summary>
        public void SetColorTrasparency(short colorIndex, double alpha) { vdPalette.Alpha[colorIndex & 255] = alpha; }
        public void Redraw() { Invalidate(); }

        double[] p1, p2;
        /// <summary>Extents plus a margin, the window the control shows.</summary>
        void Window()
        {
            var b = (double[])ActiveDocument.GetBoundExtends();
            double m = Math.Max(b[2] - b[0], b[3] - b[1]) * 0.05 + 1;
            p1 = new[] { b[0] - m, b[1] - m }; p2 = new[] { b[2] + m, b[3] + m };
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Window();
            ActiveDocument.Draw(e.Graphics, Width, Height, p1, p2);
            if (picks != null) // the points picked so far, joined
            {
                double s, ox, oy;
                Scale(out s, out ox, out oy);
                var q = picks.ConvertAll(w => new PointF((float)((w[0] - ox) * s), (float)(Height - (w[1] - oy) * s)));
                foreach (var c in q) e.Graphics.DrawRectangle(Pens.Red, c.X - 2, c.Y - 2, 4, 4);
                if (q.Count > 1) e.Graphics.DrawLines(Pens.Red, q.ToArray());
            }
        }
        void Scale(out double s, out double ox, out double oy)
        {
            if (p1 == null) Window();
            s = Math.Min(Width / (p2[0] - p1[0]), Height / (p2[1] - p1[1]));
            ox = p1[0] - (Width / s - (p2[0] - p1[0])) / 2; oy = p1[1] - (Height / s - (p2[1] - p1[1])) / 2;
        }
        double[] World(int x, int y)
        {
            double s, ox, oy;
            Scale(out s, out ox, out oy);
            return new[] { ox + x / s, oy + (Height - y) / s, 0 };
        }

        List<double[]> picks;
        int pickEnd; // 0 picking, 1 ended (right click, Enter), -1 cancelled (Esc)
        /// <summary>A user command: waits, as the control does, for up to max picks on the drawing; null when cancelled.</summary>
        List<double[]> Pick(int max)
        {
            picks = new List<double[]>(); pickEnd = 0;
            Focus();
            Capture = true; Capture = false; // takes the mouse from a menu still open (its command runs from the menu's click)
            while (pickEnd == 0 && picks.Count < max && !IsDisposed) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            var r = pickEnd < 0 ? null : picks;
            picks = null; Invalidate();
            return r;
        }
        protected override bool IsInputKey(Keys k) { return picks != null && (k == Keys.Enter || k == Keys.Escape) || base.IsInputKey(k); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (picks != null && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)) pickEnd = e.KeyCode == Keys.Enter ? 1 : -1;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var w = World(e.X, e.Y);
            CoordMouseMove?.Invoke(this, new _DVdrawEvents_CoordMouseMoveEvent(w[0], w[1], w[2]));
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var w = World(e.X, e.Y);
            if (picks != null && e.Button == MouseButtons.Left) { picks.Add(w); Invalidate(); }
            if (picks != null && e.Button == MouseButtons.Right) pickEnd = 1;
            if (picks != null || e.Button != MouseButtons.Left) return;
            LeftMouseButtonDown?.Invoke(this, new _DVdrawEvents_LeftMouseButtonDownEvent(w[0], w[1], w[2]));
        }
    }
}
