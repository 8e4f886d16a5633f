// Replacement for the Codejock Xtreme PropertyGrid ActiveX control (namespace AxXtremePropertyGrid), written for the
// Meccanismi project. Not the vendor's control: a plain Windows Forms control, written from the project's calls, that
// shows categories and items (caption, value, choice list, check box, in-place button) and verbs, lets the user edit
// a value in place and raises ValueChanged, SelectionChanged, InplaceButtonDown, VerbClick and PropertySortChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XtremePropertyGrid;

namespace AxXtremePropertyGrid
{
    /// <summary>
    /// Shows categories, items and verbs in a DataGridView with caption, value and button columns,
    /// plus a toolbar that switches between category and A-Z order. Every content change goes
    /// through Changed, which queues a single Rebuild by BeginInvoke once the window handle exists,
    /// or runs it when the handle is created. While the rows are being rebuilt, the building flag
    /// stops the handlers from raising selection and value events. In tree order, expanded
    /// categories show their children indented. In A-Z order, only the leaf items are listed,
    /// sorted by caption. An edit in the value column is passed to the item's SetFromUser. A click
    /// in the button column raises InplaceButtonDown, and in tree order a click on a caption with
    /// children opens or closes it. The event argument classes only carry the item, button or verb.
    /// </summary>
    public class _DPropertyGridEvents_ValueChangedEvent { public object item; public _DPropertyGridEvents_ValueChangedEvent(object item) { this.item = item; } }
    public class _DPropertyGridEvents_SelectionChangedEvent { public object item; public _DPropertyGridEvents_SelectionChangedEvent(object item) { this.item = item; } }
    public class _DPropertyGridEvents_InplaceButtonDownEvent { public object button; public _DPropertyGridEvents_InplaceButtonDownEvent(object button) { this.button = button; } }
    public class _DPropertyGridEvents_VerbClickEvent { public object verb; public _DPropertyGridEvents_VerbClickEvent(object verb) { this.verb = verb; } }
    public delegate void _DPropertyGridEvents_ValueChangedEventHandler(object sender, _DPropertyGridEvents_ValueChangedEvent e);
    public delegate void _DPropertyGridEvents_SelectionChangedEventHandler(object sender, _DPropertyGridEvents_SelectionChangedEvent e);
    public delegate void _DPropertyGridEvents_InplaceButtonDownEventHandler(object sender, _DPropertyGridEvents_InplaceButtonDownEvent e);
    public delegate void _DPropertyGridEvents_VerbClickEventHandler(object sender, _DPropertyGridEvents_VerbClickEvent e);

    public class AxPropertyGrid : UserControl, ISupportInitialize
    {
        readonly DataGridView dgv = new DataGridView();
        readonly FlowLayoutPanel verbsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Visible = false };
        readonly ToolStripButton butCat = new ToolStripButton("categorie") { Checked = true }, butAlf = new ToolStripButton("A-Z");
        bool pending, building, alphabetic;
        PropertyGridItem selected;
        Color catBack = SystemColors.ControlLight;
        string theme = "default";

        public List<PropertyGridItem> Categories { get; } = new List<PropertyGridItem>();
        public PropertyGridVerbs Verbs { get; }
        public AxHost.State OcxState { get; set; }
        /// <summary>The item of the current row (an IPropertyGridItem), or null.</summary>
        public object Selected => selected;

        public event _DPropertyGridEvents_ValueChangedEventHandler ValueChanged;
        public event _DPropertyGridEvents_SelectionChangedEventHandler SelectionChanged;
        public event _DPropertyGridEvents_InplaceButtonDownEventHandler InplaceButtonDown;
        public event _DPropertyGridEvents_VerbClickEventHandler VerbClick;
        public event EventHandler PropertySortChanged;

        public AxPropertyGrid()
        {
            Verbs = new PropertyGridVerbs { Grid = this };
            dgv.Dock = DockStyle.Fill; dgv.AllowUserToAddRows = false; dgv.AllowUserToDeleteRows = false; dgv.AllowUserToResizeRows = false;
            dgv.RowHeadersVisible = false; dgv.ColumnHeadersVisible = false; dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.CellSelect; dgv.BackgroundColor = SystemColors.Window;
            dgv.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 55 });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, FillWeight = 45 });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, Width = 60 });
            dgv.CurrentCellDirtyStateChanged += (s, e) => { if (dgv.IsCurrentCellDirty && !(dgv.CurrentCell is DataGridViewTextBoxCell)) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            dgv.CellValueChanged += Dgv_CellValueChanged;
            dgv.CellClick += Dgv_CellClick;
            dgv.CurrentCellChanged += (s, e) =>
            {
                if (building || dgv.CurrentRow == null) return;
                selected = dgv.CurrentRow.Tag as PropertyGridItem;
                SelectionChanged?.Invoke(this, new _DPropertyGridEvents_SelectionChangedEvent(selected));
            };
            dgv.DataError += (s, e) => e.ThrowException = false;
            var bar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.AddRange(new ToolStripItem[] { butCat, butAlf });
            butCat.Click += (s, e) => SetSort(false);
            butAlf.Click += (s, e) => SetSort(true);
            Controls.Add(dgv); Controls.Add(verbsPanel); Controls.Add(bar);
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Adds a category (top-level item) and returns it.</summary>
        public PropertyGridItem AddCategory(string title)
        {
            var c = new PropertyGridItem(this, PropertyItemType.PropertyItemCategory, title, null);
            Categories.Add(c); Changed();
            return c;
        }

        /// <summary>Empties the grid: categories, items and verbs.</summary>
        public void ResetContent() { Categories.Clear(); Verbs.list.Clear(); selected = null; Changed(); }

        /// <summary>Look: "default", "semplice", "Office2003", "OfficeXP".</summary>
        public string VisualTheme
        {
            get => theme;
            set
            {
                theme = value;
                catBack = value == "semplice" ? SystemColors.Window : value == "Office2003" ? Color.FromArgb(196, 218, 250) : value == "OfficeXP" ? Color.FromArgb(219, 216, 209) : SystemColors.ControlLight;
                dgv.GridColor = value == "semplice" ? SystemColors.Window : SystemColors.ControlDark;
                Changed();
            }
        }

        void SetSort(bool alf)
        {
            butCat.Checked = !alf; butAlf.Checked = alf;
            if (alf == alphabetic) return;
            alphabetic = alf; Changed();
            PropertySortChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void Select(PropertyGridItem it) { selected = it; Changed(); }

        internal void RaiseValueChanged(PropertyGridItem it) => ValueChanged?.Invoke(this, new _DPropertyGridEvents_ValueChangedEvent(it));

        /// <summary>The content changed: the rows are made again once the control can show them.</summary>
        internal void Changed()
        {
            if (pending) return;
            pending = true;
            if (IsHandleCreated) BeginInvoke((MethodInvoker)Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); if (pending) Rebuild(); }

        void Rebuild()
        {
            pending = false; building = true;
            dgv.Rows.Clear();
            if (alphabetic)
                foreach (var it in Categories.SelectMany(Leaves).OrderBy(i => i.Caption)) AddRow(it, 0, false);
            else
                foreach (var c in Categories) AddRow(c, 0, true);
            var cur = dgv.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == selected);
            if (cur != null) dgv.CurrentCell = cur.Cells[0];
            verbsPanel.Controls.Clear();
            foreach (PropertyGridVerb v in Verbs)
            {
                var l = new LinkLabel { Text = v.Caption, AutoSize = true };
                l.LinkClicked += (s, e) => VerbClick?.Invoke(this, new _DPropertyGridEvents_VerbClickEvent(v));
                verbsPanel.Controls.Add(l);
            }
            verbsPanel.Visible = Verbs.Count > 0;
            building = false;
        }

        static IEnumerable<PropertyGridItem> Leaves(PropertyGridItem it) =>
            it.Childs.Count == 0 ? new[] { it } : it.Childs.SelectMany(Leaves);

        void AddRow(PropertyGridItem it, int depth, bool tree)
        {
            var row = new DataGridViewRow { Tag = it };
            bool cat = it.Type == PropertyItemType.PropertyItemCategory;
            string sign = tree && it.Childs.Count > 0 ? (it.Expanded ? "- " : "+ ") : "";
            row.Cells.Add(new DataGridViewTextBoxCell { Value = new string(' ', depth * 3) + sign + it.Caption });
            DataGridViewCell vc;
            if (it.Type == PropertyItemType.PropertyItemBool) vc = new DataGridViewCheckBoxCell { Value = it.Value is bool b && b };
            else if (it.Constraints.Count > 0 && !it.ReadOnly)
            {
                var cb = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                foreach (string s in it.Constraints) cb.Items.Add(s);
                if (!cb.Items.Contains(it.ValueText)) cb.Items.Add(it.ValueText);
                cb.Value = it.ValueText; vc = cb;
            }
            else vc = new DataGridViewTextBoxCell { Value = it.ValueText };
            row.Cells.Add(vc);
            row.Cells.Add(it.InplaceButtons.Count > 0 ? (DataGridViewCell)new DataGridViewButtonCell { Value = it.InplaceButtons[0].Caption } : new DataGridViewTextBoxCell());
            dgv.Rows.Add(row);
            vc.ReadOnly = it.ReadOnly || cat;
            if (cat) { row.DefaultCellStyle.BackColor = catBack; row.DefaultCellStyle.Font = new Font(dgv.Font, FontStyle.Bold); }
            else if (it.ReadOnly) vc.Style.ForeColor = SystemColors.GrayText;
            if (tree && it.Expanded) foreach (var c in it.Childs) AddRow(c, depth + 1, true);
        }

        void Dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (building || e.RowIndex < 0 || e.ColumnIndex != 1) return;
            var it = dgv.Rows[e.RowIndex].Tag as PropertyGridItem;
            if (it == null || it.ReadOnly) return;
            selected = it;
            it.SetFromUser(dgv.Rows[e.RowIndex].Cells[1].Value);
        }

        void Dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var it = dgv.Rows[e.RowIndex].Tag as PropertyGridItem;
            if (it == null) return;
            selected = it;
            if (e.ColumnIndex == 2 && it.InplaceButtons.Count > 0)
                InplaceButtonDown?.Invoke(this, new _DPropertyGridEvents_InplaceButtonDownEvent(it.InplaceButtons[0]));
            else if (e.ColumnIndex == 0 && it.Childs.Count > 0 && !alphabetic) { it.Expanded = !it.Expanded; Changed(); }
        }
    }
}
