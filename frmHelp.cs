/*
 * Shows a read-only help text in a docked multiline box; on load it picks the text by
 * frmMain.VerbStr, and for "catcarichi" it lists each load category code beside its description
 * from the two parallel frmMain arrays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// help della voce della griglia indicata da frmMain.VerbStr
    /// </summary>
    public class frmHelp : Form
    {
        public frmHelp()
        {
            ClientSize = new Size(480, 320);
            TextBox txt = new TextBox { Name = "txtHelp", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            Controls.Add(txt);
            Load += (s, e) =>
            {
                // Default text, kept for every VerbStr other than "catcarichi".
                string testo = "Help non ancora disponibile nella versione beta \r\n Stiamo aggiornando il software";
                if (frmMain.VerbStr == "catcarichi")
                {
                    testo = "categorie dei carichi variabili:\r\n";
                    // ArrCat1str is read at each index of ArrCat1, so it must hold at least as
                    // many entries.
                    for (int i = 0; i < frmMain.ArrCat1.Length; i++)
                        testo += frmMain.ArrCat1[i] + " : " + frmMain.ArrCat1str[i] + "\r\n";
                }
                txt.Text = testo;
                // Puts the caret at the start with nothing selected, so the text does not open
                // highlighted.
                txt.Select(0, 0);
            };
        }
    }
}
