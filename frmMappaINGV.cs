/*
 * Form that works out the site's seismic parameters from a latitude and a longitude. On Load it
 * fills both boxes from frmMain.Progetto and runs calcola; the button runs calcola again after the
 * user edits the boxes. calcola parses both values and asks the shared project object to compute
 * its parameters. It then reads Tr, ag, F0 and Tc* back from that same object, writes them as a
 * table for the four limit states, and raises CommunicateEvent with "PG1_parametrisismici".
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// mappe INGV: dalle coordinate del sito i parametri sismici (ag, F0, Tc*) di SLO, SLD, SLV, SLC del progetto
    /// (clProgetto.parametri_sismici_INGV_da_coordinate sulla griglia files/INGV_allB.csv);
    /// all'apertura calcola con le coordinate del progetto, poi avvisa frmMain ("PG1_parametrisismici").
    /// </summary>
    public class frmMappaINGV : Form
    {
        public delegate void Communicate(string action, string tag);
        public event Communicate CommunicateEvent;

        private TextBox txtLat, txtLon, txtRis;

        public frmMappaINGV()
        {
            Text = "mappe INGV";
            ClientSize = new Size(420, 260);
            Controls.Add(new Label { Text = "latitudine", Location = new Point(10, 14), AutoSize = true });
            Controls.Add(new Label { Text = "longitudine", Location = new Point(10, 42), AutoSize = true });
            txtLat = new TextBox { Name = "txtLat", Location = new Point(90, 10), Width = 120 };
            txtLon = new TextBox { Name = "txtLon", Location = new Point(90, 38), Width = 120 };
            Button butCalcola = new Button { Name = "butCalcola", Text = "calcola", Location = new Point(230, 36) };
            butCalcola.Click += (s, e) => calcola();
            txtRis = new TextBox { Name = "txtRis", Location = new Point(10, 72), Size = new Size(400, 178), Multiline = true, ReadOnly = true, Font = new Font(FontFamily.GenericMonospace, 9) };
            Controls.AddRange(new Control[] { txtLat, txtLon, butCalcola, txtRis });
            Load += (s, e) =>
            {
                txtLat.Text = frmMain.Progetto.latitudine.ToString(CultureInfo.InvariantCulture);
                txtLon.Text = frmMain.Progetto.longitudine.ToString(CultureInfo.InvariantCulture);
                calcola();
            };
        }

        private void calcola()
        {
            double lat, lon;
            // The box is cleared first, so a failed parse or calculation never leaves the previous
            // table on screen.
            txtRis.Text = "";
            // A comma becomes a dot so that both "41,9" and "41.9" parse as 41.9 under the
            // invariant culture. Text that still fails to parse shows the message and stops before
            // any calculation.
            if (!double.TryParse(txtLat.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
            { MessageBox.Show("Impossibile leggere il valore della latitudine.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            if (!double.TryParse(txtLon.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
            { MessageBox.Show("Impossibile leggere il valore della longitudine.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            clProgetto p = frmMain.Progetto;
            // A zero result stops here, leaving the result box empty and raising no event.
            if (p.parametri_sismici_INGV_da_coordinate(lat, lon, "") == 0) return;

            string[] sl = { "SLO", "SLD", "SLV", "SLC" };
            // ag comes from four separate properties, while Tr, F0 and Tcstar are indexed arrays.
            // The order here must match sl, so that index i names the same limit state in every
            // array.
            double[] ag = { p.AgSLO, p.AgSLD, p.AgSLV, p.AgSLC };
            string ris = "stato limite   Tr [anni]   ag [g]    F0     Tc* [s]\r\n";
            for (int i = 0; i < 4; i++)
                ris += string.Format(CultureInfo.InvariantCulture, "{0,-14} {1,9:0} {2,8:0.0000} {3,6:0.000} {4,8:0.000}\r\n", sl[i], p.Tr[i], ag[i], p.F0[i], p.Tcstar[i]);
            txtRis.Text = ris;

            // The event is raised only after a successful calculation; the null check lets the
            // form run with no subscriber.
            if (CommunicateEvent != null) CommunicateEvent("PG1_parametrisismici", "");
        }
    }
}
