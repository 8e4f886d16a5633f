/*
 * Collects interstorey heights and one wall per side (length, thickness, openings). On "genera" it
 * checks them and packs them into one tag string, raises CommunicateEvent with it, then closes.
 * Heights come from the ';'-separated text box and walls from the grid rows. Every number goes
 * through numero, which takes ',' or '.' as the decimal separator and rejects negatives. Any
 * invalid value shows a message and returns before the event, so a subscriber only receives a tag
 * that passed every check.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// input automatico di un edificio: altezze interpiano dei piani, una parete per lato con le sue aperture.
    /// "genera" passa i dati a frmMain (CommunicateFrm) con action "input_automatico" e
    /// tag = "h1;h2;...|lato:b:s:n_aperture:b_ap:h_ap:quota_ap|..." (cm, separatore decimale '.')
    /// </summary>
    public class frmInput : Form
    {
        public delegate void Communicate(string action, string tag);
        /// <summary>
        /// Raised once per successful generate; with no subscriber the data is dropped, but the
        /// form still closes.
        /// </summary>
        public event Communicate CommunicateEvent;

        private TextBox txtH;
        private DataGridView dgvPareti;

        public frmInput()
        {
            Text = "input automatico";
            ClientSize = new Size(620, 300);
            Controls.Add(new Label { Text = "altezze interpiano dei piani dal basso [cm], separate da ';'", Location = new Point(10, 12), AutoSize = true });
            txtH = new TextBox { Name = "txtH", Text = "350;320", Location = new Point(10, 32), Width = 300 };
            dgvPareti = new DataGridView { Name = "dgvPareti", Location = new Point(10, 65), Size = new Size(600, 185), AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (string c in new[] { "lato", "b [cm]", "s [cm]", "n. aperture", "b aperture [cm]", "h aperture [cm]", "quota aperture [cm]" })
                dgvPareti.Columns.Add(c, c);
            // The side letter is fixed per row; only the numeric columns can be edited.
            dgvPareti.Columns[0].ReadOnly = true;
            // Default building of four rows S, E, N, W; row order is the order of the walls in the
            // tag.
            dgvPareti.Rows.Add("S", "600", "40", "2", "120", "150", "90");
            dgvPareti.Rows.Add("E", "400", "40", "1", "120", "150", "90");
            dgvPareti.Rows.Add("N", "600", "40", "2", "120", "150", "90");
            dgvPareti.Rows.Add("W", "400", "40", "1", "120", "150", "90");
            Button butGenera = new Button { Name = "butGenera", Text = "genera", Location = new Point(530, 262) };
            butGenera.Click += butGenera_Click;
            Controls.AddRange(new Control[] { txtH, dgvPareti, butGenera });
        }

        /// <summary>
        /// Null cells become an empty string and fail to parse; zero passes, negatives fail, e.g.
        /// "1,5" gives 1.5 and true, "-2" gives false.
        /// </summary>
        private static bool numero(object s, out double v)
        {
            return double.TryParse(Convert.ToString(s).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v) && v >= 0;
        }

        private void butGenera_Click(object sender, EventArgs e)
        {
            string tag = "";
            // hmin keeps the lowest storey, because the openings must fit within every storey.
            double hmin = double.MaxValue, v;
            foreach (string s in txtH.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Heights must be strictly positive, unlike the wall numbers, where numero alone
                // lets zero through.
                if (!numero(s, out v) || v <= 0) { MessageBox.Show("Altezza interpiano non valida: " + s, Text); return; }
                hmin = Math.Min(hmin, v);
                // Heights are rewritten in invariant format, so "3,5e2" is sent as 350.
                tag += (tag == "" ? "" : ";") + v.ToString(CultureInfo.InvariantCulture);
            }
            // Only an empty box or bare separators such as ";;" leave the tag empty at this point.
            if (tag == "") { MessageBox.Show("Indicare l'altezza interpiano di almeno un piano", Text); return; }
            if (dgvPareti.Rows.Count == 0) { MessageBox.Show("Indicare almeno una parete", Text); return; }
            foreach (DataGridViewRow r in dgvPareti.Rows)
            {
                // d holds the six numeric columns in grid order: length, thickness, opening count,
                // opening width, opening height, opening sill level.
                double[] d = new double[6];
                for (int i = 0; i < 6; i++)
                    if (!numero(r.Cells[i + 1].Value, out d[i])) { MessageBox.Show("Valore non valido nella parete del lato " + r.Cells[0].Value, Text); return; }
                // The opening count must be a whole number; zero openings is allowed and skips the
                // next check.
                if (d[0] <= 0 || d[1] <= 0 || d[2] != Math.Floor(d[2])) { MessageBox.Show("Lunghezza, spessore o numero di aperture non validi nella parete del lato " + r.Cells[0].Value, Text); return; }
                // Total opening width must stay below the wall length and sill plus height below
                // the lowest storey, e.g. 2 openings of 120 in a 600 wall: 240 < 600, and 90 + 150
                // = 240 < 320 passes.
                if (d[2] > 0 && (d[2] * d[3] >= d[0] || d[4] + d[5] >= hmin))
                { MessageBox.Show("Le aperture non sono contenute nella parete del lato " + r.Cells[0].Value, Text); return; }
                // Appends "|side:b:s:n:b_ap:h_ap:quota_ap" to the heights, e.g.
                // "350;320|S:600:40:2:120:150:90|E:...".
                tag += "|" + r.Cells[0].Value;
                foreach (double x in d) tag += ":" + x.ToString(CultureInfo.InvariantCulture);
            }
            if (CommunicateEvent != null) CommunicateEvent("input_automatico", tag);
            Close();
        }
    }
}
