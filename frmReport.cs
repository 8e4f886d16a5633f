/*
 * Read-only monospace view of stored reports, built on Load, so numero_report must be set before
 * the form is shown. With numero_report 0 it shows frmMain.report followed by every clReport. With
 * any other value it shows only the reports whose numero matches, and frmMain.report is left out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// mostra il report numero_report di frmMain.reports (0 = il report dell'ultima esecuzione delle verifiche, frmMain.report, e tutti i report)
    /// </summary>
    public class frmReport : Form
    {
        public int numero_report;

        public frmReport()
        {
            ClientSize = new Size(640, 480);
            TextBox txt = new TextBox { Name = "txtReport", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
            Controls.Add(txt);
            Load += (s, e) =>
            {
                string nl = Environment.NewLine, testo = numero_report == 0 ? string.Concat(frmMain.report) + nl : "";
                foreach (clReport r in frmMain.reports)
                {
                    if (numero_report != 0 && r.numero != numero_report) continue;
                    testo += r.titolo + nl + string.Join(nl, r.datiInput) + nl + string.Join(nl, r.datiVerifica) + nl + string.Join(nl, r.dati_calcolo) + nl + nl;
                }
                // Text that is empty or only whitespace gives the "no report" message. Otherwise
                // every "\n" becomes Environment.NewLine, and the "\r\r" this creates from
                // existing "\r\n" pairs is collapsed back. For example, "a\r\nb" becomes
                // "a\r\r\nb" and then "a\r\nb", so bare and full line ends both show as breaks.
                txt.Text = testo.Trim() == "" ? "Nessun report disponibile" : testo.Replace("\n", nl).Replace("\r\r", "\r");
                txt.Select(0, 0);
            };
        }
    }
}
