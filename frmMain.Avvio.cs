/*
 * Startup part of the main form. The constructor reads the start module from the first argument,
 * prepares the temporary folder and the config path, fills the section, floor and masonry archives
 * and reads the configuration. Outside the aggregates module it also creates a new project.
 * Closing asks whether to save and can be cancelled.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace elraTro
{
    public partial class frmMain : Form
    {
        #region avvio applicazione

        public string SwStartMode = "meccanismi"; //modulo di avvio: "meccanismi" o "aggregati" (primo argomento)
        public string tipo_progetto = "";

        //tabelle murature (Tab. 11.D.1 / C8.5.I): descrizione e parametri meccanici
        public string[,] Tab11_descr = new string[9, 2];
        public double[,] Tab11_1 = new double[9, 18];

        public frmMain(string[] args)
        {
            InitializeComponent();
            // A null args skips all the setup below, so such an instance has no archives, project
            // or temp folder.
            if (args == null) { return; } //finestra usata solo per l'icona (show_report)

            if (args.Length > 0) { SwStartMode = args[0]; }
            DirTmp = Path.Combine(Path.GetTempPath(), "Meccanismi");
            Directory.CreateDirectory(DirTmp);
            fileConfig = Path.Combine(Application.StartupPath, "config.ini");

            ArchivioSezioni.Clear(); ArchivioSolai.Clear(); Archivio_materiali_muratura.Clear();
            crea_archivio_SezioniAste();
            crea_archivio_solai();
            file_leggi_config(fileConfig);

            //il modulo aggregati crea il progetto in frmMain_Load
            if (SwStartMode != "aggregati") { nuovo_progetto(SwStartMode); }
            // Reads Progetto.Norma in every module, including aggregates, where no project was
            // created just above.
            carica_Tabelle_11D_3274(Progetto.Norma);
            if (SwStartMode != "aggregati") { crea_archivio_materiali_da_TabD11(Progetto.Norma); }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = MessageBox.Show("Vuoi salvare il progetto attuale?", "salva progetto", MessageBoxButtons.YesNoCancel);
            // Cancel keeps the form open; No closes without saving.
            if (result == DialogResult.Cancel) { e.Cancel = true; return; }

            if (result == DialogResult.Yes)
            {
                // Saving goes through check_login with the save-as action.
                check_login("salva con nome");
            }
        }

        #endregion
    }
}
