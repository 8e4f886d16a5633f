/*
 * Menu handlers of the main form: INGV maps, help and demo pages, the machine code and offline
 * licence activation, and the building generator fed by frmInput. The generator reads the packed
 * tag stored on its menu item and asks before replacing an existing structure. It then resets the
 * project and lays out a rectangular plan on four corner grid lines. Finally it creates, for each
 * storey, one wall per side with evenly spaced openings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace elraTro
{
    public partial class frmMain : Form
    {
        private void mappeINGVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mostra_mappeINGV();
        }

        /// <summary>
        /// genera piani e pareti dai dati di frmInput (Tag del menu, formato in frmInput): ogni piano con nuovo_piano,
        /// la prima parete del piano è quella creata da nuovo_piano, le altre con aggiungi_parete;
        /// i lati S, E, N, W vanno dai fili d'angolo 1, 2, 3, 4 del rettangolo di pianta (dall'origine) al filo seguente,
        /// una parete più corta del suo lato termina prima del filo finale (scostamento dxf); muratura: la prima dell'archivio
        /// (aggregati: la muratura dxf_materiale_tipo, come l'import da dxf)
        /// </summary>
        private void generaStrutturaDaInputAutomaticoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a tag, nothing is generated.
            if (generaStrutturaDaInputAutomaticoToolStripMenuItem.Tag == null) return;
            string[] dati = generaStrutturaDaInputAutomaticoToolStripMenuItem.Tag.ToString().Split('|');
            // Tag numbers are in invariant format, as frmInput writes them.
            double num(string s) => double.Parse(s, CultureInfo.InvariantCulture);

            // Only an existing structure triggers the prompt; any answer but Yes leaves it
            // untouched.
            if (pareti.Count > 0)
            {
                string mng = "Attenzione!\nLa struttura attuale verrà eliminata e generata nuovamente dall'input automatico.\n\nVuoi procedere?";
                if (MessageBox.Show(mng, "input automatico", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) return;
            }
            inizializza_progetto();

            // Plan size: Lx is the longest S or N wall, Ly the longest wall on any other side.
            double Lx = 0, Ly = 0;
            for (int j = 1; j < dati.Length; j++)
            {
                string[] v = dati[j].Split(':');
                if (v[0] == "S" || v[0] == "N") Lx = Math.Max(Lx, num(v[1]));
                else Ly = Math.Max(Ly, num(v[1]));
            }
            while (fili.Count < 2) nuovo_filofisso(); // aggregati: inizializza_progetto non crea i fili 1 e 2
            int[] angoli = { 1, 2, nuovo_filofisso(), nuovo_filofisso() };
            for (int k = 0; k < 4; k++)
            {
                clFilo f = fili.Find(q => q.numero == angoli[k]);
                f.x = (k == 1 || k == 2) ? Lx : 0;
                f.y = k >= 2 ? Ly : 0;
            }

            foreach (string h in dati[0].Split(';'))
            {
                nuovo_piano();
                clPiano pn = piani[piani.Count - 1];
                pn.h_interpiano = num(h);
                // Each storey's level is the previous level plus its interstorey height, so a
                // preceding storey must exist; e.g. with a base at 0, "350;320" gives 350 and 670.
                pn.h_fond = pn.h = piani[piani.Count - 2].h + pn.h_interpiano;
                for (int j = 1; j < dati.Length; j++)
                {
                    string[] v = dati[j].Split(':');
                    // Only the first side of each storey may reuse the wall made by nuovo_piano;
                    // if none is found, it is added like the others.
                    clParete p = j == 1 ? pareti.Find(q => q.piano == pn.numero) : null;
                    if (p == null)
                    {
                        int[] nn = clFunctionsGen.parete_get_new_numero(ref pareti, pn.numero); // come l'import dxf (aggiungi_parete dà 0 alla prima)
                        aggiungi_parete(v[0]);
                        p = pareti[pareti.Count - 1];
                        p.numero = nn[0];
                        p.numero_x_piano = nn[1];
                        p.nome = "parete-" + p.numero;
                    }
                    // lato indexes "SENW"; the wall runs from its corner to the next one, with W
                    // wrapping back to corner 1.
                    int lato = "SENW".IndexOf(v[0]);
                    p.lato = v[0];
                    p.filoIn = angoli[lato];
                    p.filoFin = angoli[(lato + 1) % 4];
                    p.dxi = p.dyi = p.dyf = 0;
                    // dxf is negative for a wall shorter than its side: length minus Lx for S and
                    // N (even index), minus Ly for E and W; e.g. a 500 wall on a 600 side gives
                    // −100.
                    p.dxf = num(v[1]) - (lato % 2 == 0 ? Lx : Ly);
                    calcola_geom_parete_da_fili(p);
                    p.s = num(v[2]);
                    // Aggregate projects use the masonry of type dxf_materiale_tipo; other
                    // projects use the first masonry in the archive.
                    p.materiale = tipo_progetto == "aggregati" ? clFunctionsGen.find_muratura("", ProgettoAggregati.dxf_materiale_tipo, ref Archivio_materiali_muratura) : Archivio_materiali_muratura[0];
                    p.piano = pn.numero;
                    p.h = pn.h_interpiano;
                    // The wall fills the storey: its base is the storey level minus the
                    // interstorey height.
                    p.z = pn.h - pn.h_interpiano;
                    p.descrizione = "parete " + p.numero + " lato " + v[0];
                    p.fori.Clear();
                    int nf = (int)num(v[3]);
                    for (int k = 0; k < nf; k++)
                    {
                        clForo f = new clForo();
                        f.numero = k + 1;
                        f.nome = "foro " + f.numero;
                        f.b = num(v[4]);
                        f.h = num(v[5]);
                        f.y = num(v[6]);
                        // Openings are spread evenly with centre k+1 at b·(k+1)/(nf+1); e.g. b =
                        // 600 with 2 openings of 120 gives x = 140 and 340.
                        f.x = p.b * (k + 1) / (nf + 1) - f.b / 2;
                        p.fori.Add(f);
                    }
                }
            }
            // The tree, the drawing and the property grid are refreshed last, showing the first
            // wall.
            compila_TV("");
            disegna_struttura();
            PG1_compila("parete", pareti[0].numero, 0);
        }

        private void helpOnLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmWeb("helponline");
        }

        private void filmatiDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmWeb("filmatidemo");
        }

        private void softwareSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            apri_frmWeb("softwaresite");
        }

        private void richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click(sender, e);
        }

        private void codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NorvaVio.clCripta cr = new NorvaVio.clCripta();
            string codice = cr.func_get_CPU_number() + "-" + cr.func_get_SerialNumber();
            // If both readings come back empty, only the dash is left, so a message is shown
            // instead.
            if (codice == "-") codice = "non disponibile: impossibile leggere processore e scheda madre";
            MessageBox.Show("Codice macchina per l'attivazione della licenza OFF-LINE:\n\n" + codice, "licenza", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// attiva la licenza OFF-LINE da un file .lic verificato da clCripta.leggi_licenza (legato al codice macchina):
        /// un file non valido è rifiutato
        /// </summary>
        private void attivaLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog { Filter = "licenza (*.lic)|*.lic", Title = "Attiva licenza OFF-LINE" };
            if (ofd.ShowDialog() != DialogResult.OK) return;
            // A zero result from leggi_licenza rejects the file, and nothing is copied.
            if (new NorvaVio.clCripta().leggi_licenza(ofd.FileName, "meccanismi") == 0)
            {
                MessageBox.Show("Il file non contiene una licenza valida per questo computer: attivazione rifiutata.", "licenza", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A valid file is copied into the program folder under a fixed name, overwriting any
            // earlier licence.
            File.Copy(ofd.FileName, Path.Combine(Application.StartupPath, "licenzakip_meccanismi.lic"), true);
            MessageBox.Show("Licenza OFF-LINE attivata.", "licenza", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void licenzaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            attivaLicenzaOFFLINEToolStripMenuItem_Click(sender, e);
        }
    }
}
