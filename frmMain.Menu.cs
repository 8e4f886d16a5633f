/*
 * Handles the main form's menus, toolbars and context items. Most handlers pass a fixed selector
 * string to routines elsewhere in the same form that fill the property grid, fill the tree, redraw
 * the structure or open child forms. Two strips dispatch on their items' Tag strings. menuStrip2
 * splits its tag on '-' into a command and an optional number, while the aggregate toolbar
 * compares whole tags. Child forms report back through CommunicateFrm. The external seismic map
 * application is started with pipe-joined arguments, and the form's watcher field then catches the
 * first file created in DirTmp to update the seismic parameters. At load, the aggregate start mode
 * rearranges the panels before it creates the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Management;
using System.Xml.Serialization;

namespace elraTro
{
    public partial class frmMain : Form
    {
        private void VD1_CoordMouseMove_1(object sender, AxVDProLib5._DVdrawEvents_CoordMouseMoveEvent e)
        {

        }

        /// <summary>
        /// nuovo_piano is shared by this item, the insert-wall item and mnuTop_insertParete, which
        /// also wraps it with a temporary tag.
        /// </summary>
        private void pianoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            nuovo_piano();
        }
        /// <summary>
        /// Opens the automatic input form without blocking; its callback lands in CommunicateFrm,
        /// whose "input_automatico" action reveals the generate-structure menu item.
        /// </summary>
        private void automaticoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmInput frm = new frmInput();
            frm.CommunicateEvent += new frmInput.Communicate(CommunicateFrm);
            frm.Show();
        }

        /// <summary>
        /// Refills the tree with an empty selector first, then redraws the structure, always in
        /// that order.
        /// </summary>
        public void butGenera_Click(object sender, EventArgs e)
        {
            compila_TV("");
            disegna_struttura();
        }

        /// <summary>
        /// Raised only through OnGestisciExternal, with this form as the sender.
        /// </summary>
        public event ClCommonEventHandler ExternalAction;

        /// <summary>
        /// Passes the given arguments to every subscriber of ExternalAction; with no subscribers
        /// nothing happens.
        /// </summary>
        protected virtual void OnGestisciExternal(clCommonEventArgs e)
        {
            // Only raise the event if someone has actually subscribed to it.
            if (ExternalAction != null)
            {
                // Copy to a temporary variable to be thread-safe.
                ClCommonEventHandler handler = ExternalAction;
                handler(this, e);
            }
        }



        /// <summary>
        /// Only shows a fixed notice; no project or form state changes.
        /// </summary>
        private void versioneDemoToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            MessageBox.Show("La versione light/demo ha tutte le funzioni abilitate \n ad eccezione della stampa della relazione e del salvataggio dei file \n\n Per attivare la versione full è necessario essere registrati ed effttuare il login \n (Attenzione: il login può essere effettuato solo se il programma può accedere alla rete)");
        }

        private void meltaniaOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.apri_frmWeb("meltaniahome");
        }

        private void controllaAggiornamentiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.apri_frmWeb("downloadapp");
        }
        /// <summary>
        /// Shared by the web-related items, which differ only in the mode string. The mode is
        /// assigned before Show, so it is already set when the form first loads. The form is
        /// non-modal and this method returns at once.
        /// </summary>
        private void apri_frmWeb(string modo)
        {
            frmWeb frm = new frmWeb();
            frm.modo = modo;
            frm.Show();
        }

        private void inserisciPareteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nuovo_piano();
        }

        /// <summary>
        /// In the aggregate start mode, the panels are rearranged before the aggregate project is
        /// created; the update check at the end runs in every start mode.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            if (SwStartMode == "aggregati")
            {
                //aprendo l'applicazione aggregati viene automaticamente caricato il modulo dell'aggregato

                tipo_progetto = "aggregati";
                // All four controls are detached from their current panels first, so each one is
                // placed again in the new layout below.
                splitContainer4.Panel2.Controls.Remove(PG1);
                splitContainer4.Panel2.Controls.Remove(butPG1);
                splitContainer4.Panel2.Controls.Remove(msTV);
                splitContainer4.Panel1.Controls.Remove(TV1);


                // The tree menu moves to the other split container, the property grid and its
                // button go to the first panel, and the tree view goes to the second panel, where
                // it fills the space.
                splitContainer2.Panel2.Controls.Add(msTV);
                splitContainer4.Panel1.Controls.Add(butPG1);
                splitContainer4.Panel1.Controls.Add(PG1);
                splitContainer4.Panel2.Controls.Add(TV1);

                TV1.Dock = DockStyle.Fill;
                // Vertical orientation puts the panels side by side. With a width of 600 and a
                // splitter distance of 200, the first panel gets 200 pixels and the tree gets the
                // remaining width minus the splitter.
                splitContainer4.Orientation = Orientation.Vertical;
                splitContainer4.Width = 600;
                splitContainer4.SplitterDistance = 200;

                // The project is created only after the layout is complete.
                nuovo_progetto("aggregati");
            }


            // Runs for every start mode, not only the aggregate one.
            check_update_tot();
        }

        private void datToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The selector picks which project data set the property grid shows.
            PG1_compila("progetto_datigen");
        }

        private void parametriSismiciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("progetto_parsismici");
        }

        private void mappeINGVToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.mostra_mappeINGV();
        }

        private void mostra_mappeINGV()
        {
            apri_frmINGV();
        }

        /// <summary>
        /// Looks up the installed path of the external map application; an empty result means it is
        /// not installed. If it is installed, control goes to apri_frmINGV_2022. If not, the user
        /// is offered an install. Answering anything but Yes to the first prompt falls through to
        /// the older map form at the end.
        /// </summary>
        private void apri_frmINGV()
        {
            string mng = "";
            string path_inst = clFunctionsGen.search_software_installed_path("mappesismiche");
            int new_software = 0;
            // new_software is 1 only when the path lookup returns an empty string.
            if (path_inst == "") new_software = 1;
            if (new_software > 0)
            {
                mng = "E' disponibile la nuova procedura di gestione delle mappe sismiche : 'mappe sismiche 2.0'.\n\n";
                mng += "Vuoi installare ora l'applicazione?";
                DialogResult dr = MessageBox.Show(mng, "mappe sismiche 2.0", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                // No or Cancel skips this block, and execution continues to the older map form
                // below.
                if (dr == DialogResult.Yes)
                {
                    string path_exe = "https://downloads.example/sw/download/MappeSismicheInstall.exe";

                    mng = "Per installare la nuova funzionalità di gestione delle mappe sismiche seguire la procedura indicata:\n\n";
                    mng += "1. salvare il file di installazione (download automatico)\n\n";
                    mng += "2. selezionare il file -> tasto destro -> proprietà -> Annulla Blocco (se presente)\n\n";
                    mng += "3. selezionare il file -> tasto destro -> esegui come amministratore\n\n";
                    mng += "Nota: per una corretta installazione è consigliabile riavviare il computer al termine dell'installazione.";
                    mng += "\n\n SI = prosegui con l'installazione\n NO = annulla";

                    dr = MessageBox.Show(mng, "installazione mappe sismiche 2.0", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    // Declining the second prompt returns without opening any form.
                    if (dr == DialogResult.No) return;

                    // Starting a URL hands it to the shell's default handler, which downloads the
                    // installer; the method then returns without opening the older form.
                    Process myProcess = Process.Start(path_exe);
                    return;
                }
            }
            else
            {
                // Installed case: it launches the external application and returns before the
                // older form code.
                apri_frmINGV_2022();
                return;
            }

            //mappe 2017
            frmMappaINGV frm = new frmMappaINGV();
            // Reached only when the application is not installed and the first prompt was not
            // answered Yes. The callback lets this form refill the seismic parameter grid.
            frm.CommunicateEvent += new frmMappaINGV.Communicate(CommunicateFrm);
            frm.Show();
        }

        /// <summary>
        /// Launches the external map application once its installed path is known. It refuses when
        /// a matching process is already running. Otherwise it writes the current seismic
        /// parameters, starts the executable and arms the watcher that picks up the result.
        /// </summary>
        private void apri_frmINGV_2022()
        {
            string mng = "";
            string path_inst = clFunctionsGen.search_software_installed_path("mappesismiche");
            // When the application is not found, the method offers the install and always returns
            // without launching, whatever the answer.
            if (path_inst == "")
            {
                mng = "Impossibile trovare l'applicazione 'mappe sismiche 2.0'.\n\n";
                mng += "Vuoi installare ora l'applicazione?";
                DialogResult dr = MessageBox.Show(mng, "mappe sismiche 2.0", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                if (dr == DialogResult.Yes)
                {
                    string path_install = "https://downloads.example/sw/app/MappeSismicheInstall.exe";

                    mng = "Per installare la nuova funzionalità di gestione delle mappe sismiche seguire la procedura indicata:\n\n";
                    mng += "1. salvare il file di installazione (download automatico)\n\n";
                    mng += "2. selezionare il file -> tasto destro -> proprietà -> Annulla Blocco (se presente)\n\n";
                    mng += "3. selezionare il file -> tasto destro -> esegui come amministratore\n\n";
                    mng += "Nota: per una corretta installazione è consigliabile riavviare il computer al termine dell'installazione.";
                    mng += "\n\n SI = prosegui con l'installazione\n NO = annulla";

                    dr = MessageBox.Show(mng, "installazione mappe sismiche 2.0", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (dr == DialogResult.No) return;

                    Process myProcess = Process.Start(path_install);

                }
                return;
            }



            // The installed path may hold several '|'-separated fields, and only the first is used
            // as the directory. For example, "C:\Apps\Mappe|x" gives
            // "C:\Apps\Mappe\MappeSismiche.exe".
            string[] str_arr = path_inst.Split('|');

            string filename = "MappeSismiche.exe";
            string path_exe = Path.Combine(str_arr[0], filename);

            //verifico che già l'applicazione non è aperta

            Process[] pp = Process.GetProcesses();



            bool open_sw = false;

            foreach (Process proc in Process.GetProcesses())
            {
                // Any running process whose lowercased name contains "mappe" counts as already
                // open, not only the target executable.
                if (proc.ProcessName.ToLower().Contains("mappe"))
                {
                    open_sw = true;
                    break;
                }
            }
            if (!open_sw)
            {
                //apro l'applicazione 
                Process myProcess = new Process();
                try
                {
                    // The parameters file is written before the process starts, so it exists by
                    // the time the application begins.
                    string file_para_sism = Path.Combine(DirTmp, "ParSism_temp.xml");
                    Progetto.parametri_sismici_INGV_write_file(file_para_sism);

                    myProcess.StartInfo.FileName = path_exe;
                    // All arguments travel as one '|'-joined string: the temp directory, the
                    // output file name, then two fixed tokens.
                    myProcess.StartInfo.Arguments = DirTmp + "|" + "ParaSism_data.xml" + "|" + "Meccanismi" + "|" + "APP_KEY_PLACEHOLDER";
                    // Redirecting standard output is only allowed when UseShellExecute is false.
                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.RedirectStandardOutput = true;
                    myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    myProcess.StartInfo.CreateNoWindow = false;
                    myProcess.Start();


                    string filename_out = Path.Combine(DirTmp, "ParaSism_data.xml");
                    //attivo EventHandel per intercettare quando il file viene salvato
                    watcher = new FileSystemWatcher(DirTmp);
                    // watcher is a form field that watches the whole DirTmp directory; creating
                    // any file there raises Created, not only the named output. Each launch
                    // replaces the field with a new watcher.
                    watcher.Created += watcher_Created;
                    watcher.EnableRaisingEvents = true;




                }
                catch (Exception e)
                {
                    // Reports failures from writing the parameters file or starting the process.
                    // The watcher is armed only after Start succeeds, because it comes after Start
                    // in the try block.
                    MessageBox.Show("Impossibile eseguire l'applicazione 'mappe sismiche'':\n" + e.Message, "errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                mng = "L'applicazione 'mappe sismiche 2.0' è già aperta.\n";
                mng += "Chiudere l'applicazione e riprovare";
                MessageBox.Show(mng, "mappe sismiche 2.0", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// One-shot handler: the first created file triggers the parameter update, then the watcher
        /// is disabled and disposed, so later files are ignored until the next launch.
        /// </summary>
        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            this.Parametri_sismici_update_da_mappe();
            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }

        /// <summary>
        /// Creates the older map form, shows it and closes it at once. Show raises the form's Load
        /// before Close, and the callback is wired beforehand so anything reported in that time
        /// reaches CommunicateFrm.
        /// </summary>
        private void carica_dati_mappeINGV()
        {
            frmMappaINGV frm = new frmMappaINGV();
            frm.Text = frmMain.SwTitle;
            frm.CommunicateEvent += new frmMappaINGV.Communicate(CommunicateFrm);
            frm.Show();
            frm.Close();
        }

        /// <summary>
        /// Callback shared by child forms. Each action is tested independently, unknown actions are
        /// ignored, and only "input_automatico" uses the tag.
        /// </summary>
        private void CommunicateFrm(string action, string tag)
        {
            if (action == "PG1_parametrisismici")
            {
                PG1_compila("progetto_parsismici");
            }
            if (action == "input_automatico")
            {
                // The tag is stored on the menu item for later use by the generate command, and
                // the item becomes visible only from this point.
                generaStrutturaDaInputAutomaticoToolStripMenuItem.Tag = tag;
                generaStrutturaDaInputAutomaticoToolStripMenuItem.Visible = true;
            }

        }


        private void inserisciSolaioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("solaio");
        }




        private void mnuTop_insertParete_Click(object sender, EventArgs e)
        {
            // Tag.ToString() throws if the Tag is null, so the item needs a tag set beforehand.
            // The marker is kept only while nuovo_piano runs, then the saved value is put back.
            string x = mnuTop_insertParete.Tag.ToString();
            mnuTop_insertParete.Tag = "new_parete_inserted";
            nuovo_piano();
            mnuTop_insertParete.Tag = x;
        }

        /// <summary>
        /// Builds the key "new" plus the element, so "tirante" becomes "newtirante". The same key
        /// is stored in PG1.Tag and passed to PG1_compila, so the grid's tag and its content match.
        /// </summary>
        private void insert_nuovo_elemento(string elemento)
        {
            string k = "";
            k = "new" + elemento;
            PG1.Tag = k;
            PG1_compila(k);
        }




        private void inserisciVoltaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("volta");
        }


        private void mnuTop_InsertSolaio_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("solaio");
        }

        private void mnuTop_nuovaVolta_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("volta");
        }

        private void mnuTop_insertTirante_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("tirante");
        }
        private void mnuTop_inserisciCoperturaLegno_Click(object sender, EventArgs e)
        {
            // Unlike the other insert handlers, this toolbar variant also redraws the structure
            // after filling the grid.
            insert_nuovo_elemento("coperturalegno");
            disegna_struttura();
        }



        private void inserisciTiranteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("tirante");
        }


        private void inserisciCoperturaInLegnoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insert_nuovo_elemento("coperturalegno");
        }



        private void leggiArchivioAcciaioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            leggi_archivio_sezioni_acciaio();
        }



        private void tsbDisLineeFrattura_Click(object sender, EventArgs e)
        {
            // This toolbar button loads the steel section archive, the same as the menu item
            // above.
            leggi_archivio_sezioni_acciaio();
        }




        private void profiliInAcciaioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows only the steel profiles in the tree.
            compila_TV("profiliacciaio");
        }



        private void sendcommtsB_Click(object sender, EventArgs e)
        {
            this.apri_frmWeb("sendcomm");
        }

        private void wishlistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.apri_frmWeb("sendreq");
        }

        private void segnalaUnErroreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.apri_frmWeb("sendbug");
        }





        /// <summary>
        /// Tag dispatch: "parete_delete-12" splits into command "parete_delete" and numero 12. A
        /// null tag is ignored, and a tag without '-' leaves numero at 0.
        /// </summary>
        private void menuStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            string[] str = e.ClickedItem.Tag.ToString().Split('-');
            int numero = 0;

            string mng = "";
            if (str.GetLength(0) > 1) numero = clFunctionsGen.func_converti_string_to_int(str[1]);
            switch (str[0])
            {
                case "archivioA_regen":
                    // Only Yes proceeds. The masonry archive is then emptied, rebuilt from table
                    // data for the project's standard and shown again.
                    mng = "Sei sicuro di voler rigenerare l'archivio murature?\n\nSi: verranno eliminate le tipologie esistenti e ripristinato l'archivio come da Tabb. C.8.A.2.1 e C.8.A.2.2";

                    DialogResult dr = MessageBox.Show(mng, "archivio murature", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr != DialogResult.Yes) return;
                    Archivio_materiali_muratura.Clear();
                    crea_archivio_materiali_da_TabD11(Progetto.Norma);
                    compila_archivio_materiali();
                    break;
                // This and "archivioA_chiudi" do the same thing: reset the tree and its menu, hide
                // item2, show item1 and put the project back in the grid.
                case "close_archivio_materiali":
                    compila_TV("");
                    compila_msTV("");
                    this.menustrip2_item2.Visible = false;
                    this.menustrip2_item1.Visible = true;
                    PG1_compila("progetto");
                    break;
                case "archivioA_chiudi":
                    compila_TV("");
                    compila_msTV("");
                    this.menustrip2_item2.Visible = false;
                    this.menustrip2_item1.Visible = true;
                    PG1_compila("progetto");
                    break;


                case "progetto":
                    // The tree and its menu are filtered to the project, then the grid shows the
                    // project as the first active object.
                    compila_TV("progetto");
                    compila_msTV("progetto");
                    this.menustrip2_item2.Visible = false;
                    this.menustrip2_item1.Visible = true;

                    //attiva il primo oggetto
                    PG1_compila("progetto");

                    break;
                case "close_visris":
                    // Leaves results view. Unchecking the walls button also raises its
                    // CheckedChanged handler, which redraws when the state actually changes.
                    // PareteX, the grid tag and VisRisMode are then cleared, and menu item1 is
                    // hidden.
                    this.tsbTop_VisMaschiPareti.Checked = false;
                    this.PareteX = null;
                    disegna_aggregato();
                    this.PG1.Tag = "";
                    PG1_compila("");
                    menustrip2_item1.Visible = false;
                    VisRisMode = "";
                    break;
                case "pareti_addnew":
                    func_pareti_add_new();
                    break;
                case "parete_delete":
                    // Parses the number again from str[1]. A tag without a '-' part makes str[1]
                    // throw, and the empty catch then leaves everything unchanged, as it does for
                    // any error raised during the delete.
                    try
                    {
                        numero = clFunctionsGen.func_converti_string_to_int(str[1].ToString());
                        this.elimina_elemento("parete", numero);
                    }
                    catch { }
                    break;
                case "importa_da_dxf":
                    // Import runs only in aggregate projects. When walls already exist, anything
                    // but Yes cancels; with no walls, the import starts without asking.
                    if (tipo_progetto != "aggregati") break;
                    if (pareti.Count > 0)
                    {
                        mng = "Attenzione!\nCon l'import da DXF la struttura attuale verrà eliminata e generata nuovamente da dxf.\n";
                        mng += "\nVuoi procedere?";
                        DialogResult dr2 = MessageBox.Show(mng, "Import US da dxf", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (dr2 != DialogResult.Yes) break;
                    }
                    
                    Aggregati_Importa_struttura_da_DXF("");
                    disegna_struttura();
                    break;
                default:
                    break;



            }
        }
        private void menustrip2_item1_Click(object sender, EventArgs e)
        {

        }

        private void stampaToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void mnutop_opt_dettverifiche_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo box has nothing selected, and that value is
            // passed on unchanged.
            stampa_dettagli_verifica(this.tsbTop_cboVer.SelectedIndex);
        }

        private void stampaInPDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void cantonaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void msTV17ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Expects a tag such as "addcantonale-3", which calls nuovo_cantonale(3). Other
            // prefixes are ignored, and the prefix needs a '-' and a number after it.
            char[] cc = { '-' };
            string[] splstr = msTV17.Tag.ToString().Split(cc);
            if (splstr[0] == "addcantonale")
            {
                nuovo_cantonale(clFunctionsGen.func_converti_string_to_int(splstr[1]));
            }

        }

        private void parametriDiCalcoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("progetto_parcalcolo");
        }

        private void tsbVD2_showAxis_Click(object sender, EventArgs e)
        {
            check_axis();
            
        }
        /// <summary>
        /// The button's checked state chooses the axis icon value, 5 or 0. The view is redrawn in
        /// both branches so the change appears at once.
        /// </summary>
        private void check_axis()
        {
            if (this.tsbVD2_showAxis.Checked)
            {
                this.VD1.ShowWCSAxis = (VDProLib5.VdConstUCSIcon)5;
                this.VD1.Redraw();
            }
            else
            {
                this.VD1.ShowWCSAxis = (VDProLib5.VdConstUCSIcon)0;     //VDPRO_UCS_NONE
                this.VD1.Redraw();
            }
        }

        private void definisciToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void contextMenuStripVD1_Opening(object sender, CancelEventArgs e)
        {

        }

        private void verificheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //verify staic analysis
            verifiche_esegui_tutte("");
        }

        private void eliminaTutteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only Yes clears every break line. The drawing and then the tree are refreshed so
            // that neither still shows the removed lines.
            if (MessageBox.Show("sei sicuro di eliminare tutte le linee di frattura", "message", MessageBoxButtons.YesNoCancel) != DialogResult.Yes) return;
            LineeDistacco.Clear();
            disegna_struttura();
            compila_TV();
        }

        private void spettriToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches the grid, the tree menu and the drawing to spectra together.
            this.PG1_compila("spettro", -1, 0);
            this.compila_msTV("spettri");
            this.disegna_spettri("tutti");
        }

        private void solaiToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string mng = "Attenzione! nella versione attuale vengono svolte le verifiche a :\n";
            mng += "flessione pura, taglio, freccia elastica e viscosa.\n";
            mng += "Le verifiche di stabilità presso-flessionale o";
            // Only the slab verification runs here.
            verifica_solai();
        }

        private void sintesiComeANTEOPERAMToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa anteoperam");
        }

        private void splitContainer4_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click(object sender, EventArgs e)
        {

            apri_frmWeb("reqAttLicoffline|");
        }

        private void apriProgettoDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The demo project is expected as a "demo" file in the startup directory; any error
            // from opening it is shown in a message box.
            string file = Path.Combine(Application.StartupPath, "demo");
            try
            {
                this.apri_file(file);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire il file.\n" + ex.Message);
            }

        }

        /// <summary>
        /// Replaces all walls with 100 random ones. Because the upper bound of Random.Next is
        /// exclusive, thickness is 30–69, length 100–599, height 300–599, x and y are 0–9999 and
        /// rotation is 0–179. Every wall has z 0 and numbers run from 1 to 100.
        /// </summary>
        private void aggregatiDisegnaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int n_pareti = 100;

            Random myrnd = new Random();

            pareti.Clear();
            for (int i = 0; i < n_pareti; i++)
            {
                clParete par = new clParete();
                par.s = myrnd.Next(30, 70);
                par.b = myrnd.Next(100, 600);
                par.h = myrnd.Next(300, 600);
                par.x = myrnd.Next(0, 10000);
                par.y = myrnd.Next(0, 10000);
                par.z = 0;
                par.Rz = myrnd.Next(0, 180);
                par.numero = i + 1;
                pareti.Add(par);

            }

            disegna_struttura();
        }


        private void richiediAssistenzaRemotaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("QS");
        }



        private void richiediPresentazioneOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.remote_help("QJ");
        }

        /// <summary>
        /// Maps the type to a file in the help folder, and Process.Start opens it with its default
        /// handler. An unknown type leaves the path empty, File.Exists returns false, and the
        /// contact message is shown instead.
        /// </summary>
        private void remote_help(string tipo)
        {
            string path_exe = "";
            if (tipo == "QS")
                path_exe = Path.Combine(Path.Combine(Application.StartupPath, "help"), "meltania_QS.exe");
            if (tipo == "QJ")
                path_exe = Path.Combine(Path.Combine(Application.StartupPath, "help"), "meltania_QJ.exe");
            if (tipo == "Manuale_PDF")
                path_exe = Path.Combine(Path.Combine(Application.StartupPath, "help"), "Manuale_Legno.pdf");

            if (File.Exists(path_exe))
            {
                Process myProcess = Process.Start(path_exe);
            }
            else
            {
                MessageBox.Show("Impossibile avviare l'applicazione.\nConttare l'assistenza meltania per informazioni:\n 06 5550 1234 / 5550 5678 \n email assistenza@support.example");
            }
        }

        private void meccanismiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.nuovo_progetto("meccanismi");
        }




        private void aggregatiImportaDaDxfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Aggregati_Importa_struttura_da_DXF("");
            disegna_struttura();
        }

        private void aggregatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.nuovo_progetto("aggregati");
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            Aggregati_Importa_struttura_da_DXF("");
            disegna_struttura();
        }

        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            compila_archivio_materiali();
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            this.Aggregati_importa_struttura_da_CDS();
        }

        private void apriProgettoCDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.apri_dir_CDS(Progetto.CDS_DirPrj);
        }

        private void rileggiDatiDiInputToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.carica_RTF_CDS("input");
        }

        private void caricaDatiDiOutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.carica_RTF_CDS("output");
        }

        private void caricaDatiVerificheMuraturaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.carica_RTF_CDS("verifiche_murature");
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            genera_progetto_aggregati_excel();
        }

        /// <summary>
        /// Tags are tested in independent ifs, not a switch; a null tag is ignored.
        /// </summary>
        private void toolstripAggregati_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string tag = "";
            if (e.ClickedItem.Tag == null) return;
            tag = e.ClickedItem.Tag.ToString();

            if (tag == "disegna_albero_quote")
            {
                disegna_albero_piani();
            }
            // The three view buttons act as one exclusive group, and each branch checks exactly
            // one of them.
            if (tag == "view2D_piano")
            {
                this.tsb_aggregati_view3D_1.Checked = false;
                this.tsb_aggregati_view3D_all.Checked = false;
                this.tsb_aggregati_view2D.Checked = true;
                disegna_aggregato();
            }
            if (tag == "view3D_piano")
            {
                this.tsb_aggregati_view2D.Checked = false;
                this.tsb_aggregati_view3D_1.Checked = true;
                this.tsb_aggregati_view3D_all.Checked = false;
                disegna_aggregato();
            }
            if (tag == "view3D_all")
            {
                this.tsb_aggregati_view2D.Checked = false;
                this.tsb_aggregati_view3D_1.Checked = false;
                this.tsb_aggregati_view3D_all.Checked = true;
                disegna_aggregato();
            }

            if (tag == "VisRis_0")
            {
                // When the input-data button was not checked, the aggregate is drawn here and
                // again below, so twice in total. CheckOnClick is disabled so that only code sets
                // these states.
                if (!this.tsbTop_VisDatiInput.Checked) disegna_aggregato();
                this.tsbTop_VisDatiInput.CheckOnClick = false;
                this.tsbTop_VisRis2.CheckOnClick = false;
                this.tsbTop_VisRis1.CheckOnClick = false;
                this.tsbTop_VisCurva_onOff.CheckOnClick = false;

                this.tsbTop_VisDatiInput.Checked = true;
                this.tsbTop_VisRis1.Checked = false;
                this.tsbTop_VisRis2.Checked = false;
                this.tsbTop_VisCurva_onOff.Checked = false;
                disegna_aggregato();
            }

            if (tag == "VisRis_1")
            {
                this.tsbTop_VisRis2.CheckOnClick = false;
                this.tsbTop_VisRis1.CheckOnClick = false;
                this.tsbTop_VisCurva_onOff.CheckOnClick = false;

                this.tsbTop_VisRis1.Checked = true;
                this.tsbTop_VisRis2.Checked = false;
                this.tsbTop_VisDatiInput.Checked = false;
                this.tsbTop_VisCurva_onOff.Checked = false;
                // Shows first-level results with the stored direction and SL values.
                visualizza_risultati_aggregato("liv1", this.VisRis_Aggregato_Dir, this.VisRis_Aggregato_SL);
            }

            if (tag == "VisRis_2")
            {
                this.tsbTop_VisRis2.CheckOnClick = false;
                this.tsbTop_VisRis1.CheckOnClick = false;
                this.tsbTop_VisCurva_onOff.CheckOnClick = false;

                this.tsbTop_VisRis1.Checked = false;
                // Unlike VisRis_1, this branch also checks the input-data button and leaves the
                // curve button unchanged.
                this.tsbTop_VisRis2.Checked = true;
                this.tsbTop_VisDatiInput.Checked = true;
                visualizza_risultati_aggregato("liv2", this.VisRis_Aggregato_Dir, this.VisRis_Aggregato_SL);
            }
            if (tag == "VisRis_curva_piano")
            {
                //verifico che sia definito un piano

                this.tsbTop_VisRis2.CheckOnClick = false;
                this.tsbTop_VisRis1.CheckOnClick = false;
                this.tsbTop_VisCurva_onOff.CheckOnClick = false;

                this.tsbTop_VisRis1.Checked = false;
                this.tsbTop_VisRis2.Checked = false;
                this.tsbTop_VisDatiInput.Checked = false;
                this.tsbTop_VisCurva_onOff.Checked = true;
                string mng = "";
                // The curve needs one floor and one verification, so zeros are replaced by
                // defaults. With piano_attivo 0 and VisRisVerNum 0, floor 1 and verification 1 are
                // shown; with 2 and 3, the values are kept.
                if (piano_attivo == 0)
                {
                    piano_attivo = 1;
                    mng += "\n La curva non è disponibilile per l'intero aggregato: \n verrà visualizzata la curva relativa al piano 1 (ver. n. ";
                    if (VisRisVerNum == 0) mng += "1)\n";
                    if (VisRisVerNum > 0) mng += VisRisVerNum.ToString() + ")\n";
                }
                if (VisRisVerNum == 0)
                {
                    VisRisVerNum = 1;
                    mng += "\n La curva non è disponibilile per l'inviluppo delle verifiche: \n verrà visualizzata la curva relativa alla verifica n. 1 del piano " + piano_attivo.ToString() + "\n";
                }

                VisRisMode = "vis_ris_piani";
                visualizza_risultati_aggregato("vis_ris_piani", this.VisRis_Aggregato_Dir, this.VisRis_Aggregato_SL);
            }

            

            // view3D_piano is drawn a second time here, and an empty tag is drawn only here.
            if (tag == "view3D_piano" || tag == "") disegna_aggregato();
        }

        private void cboVisualThemePG1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string str = this.cboVisualThemePG1.Text;
            imposta_PG1_theme(str);
        }

        private void progettiRecentiToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void progettiRecentiToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The item text is used as the file path. A file that no longer exists is skipped
            // without a message, while errors from opening a file are shown.
            string nomefile = e.ClickedItem.Text;
            if (File.Exists(nomefile))
            {
                try
                {
                    this.apri_file(nomefile);
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file.\n" + ex.Message); 
                }
            }
        }

        private void testColoRandomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Random myrnd = new Random();

            // Each wall's colour string is cleared before the wall is redrawn by reference. The
            // view is then redrawn and refreshed once, after the loop.
            for (int i=0; i<pareti.Count; i++)
            {
                clParete par = pareti[i];
                par.color_string = "";
                disegna_parete_aggregati(ref par);
            }
            VD1.Redraw();
            VD1.Refresh();
        }

        private void uS5CsicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Random myrnd = new Random();
            foreach (clParete p in pareti)
            {
                switch(p.piano)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    default:
                        break;
                }
            }
        }

        private void calToolStripMenuItem_Click(object sender, EventArgs e)
        {
            calcola_aggregato();
        }

        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {

        }

        private void tsbTop_VisRis1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Redraws on every checked change, including changes made by code such as the
        /// "close_visris" branch.
        /// </summary>
        private void tsbTop_VisMaschiPareti_CheckedChanged(object sender, EventArgs e)
        {
            disegna_aggregato();
        }

        private void datiECurveDiPianoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Floor and verification are reset to 0, and literal zeros are passed for the
            // direction and SL, where the toolbar branches pass the stored VisRis_Aggregato_Dir
            // and VisRis_Aggregato_SL.
            VisRisMode = "vis_ris_piani";
            VisRisVerNum = 0;
            piano_attivo = 0;
            visualizza_risultati_aggregato(VisRisMode, 0, 0);
        }

        private void relazioneDiCalcoloToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa relazione");
        }
    }
}
