// Stand-in for the VectorDraw Professional ActiveX control (AxVDProLib5.AxVDPro), written for the Meccanismi project:
// a Windows Forms control holding a VDProLib5 document, drawing it flat (plan X-Y) fitted to the window,
// and raising CoordMouseMove / LeftMouseButtonDown with the drawing coordinates under the mouse.
using System;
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
        }
        double[] World(int x, int y)
        {
            if (p1 == null) Window();
            double s = Math.Min(Width / (p2[0] - p1[0]), Height / (p2[1] - p1[1]));
            double ox = p1[0] - (Width / s - (p2[0] - p1[0])) / 2, oy = p1[1] - (Height / s - (p2[1] - p1[1])) / 2;
            return new[] { ox + x / s, oy + (Height - y) / s, 0 };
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
            if (e.Button != MouseButtons.Left) return;
            var w = World(e.X, e.Y);
            LeftMouseButtonDown?.Invoke(this, new _DVdrawEvents_LeftMouseButtonDownEvent(w[0], w[1], w[2]));
        }
    }
}
