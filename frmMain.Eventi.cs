/*
 * Event handlers of the main form that turn user actions into project edits and redraws. They
 * cover buttons in the PG1 property grid, node selection and context menus in the TV1 tree, the
 * msTV items and a few menu and toolbar entries. Most handlers split a string tag of the form
 * key-number (such as "parete-3") from a node, grid or menu item, look the element up by that
 * number in shared lists such as pareti and piani, and change it. They then pass a key and number
 * to PG1_compila, or redraw VD1 through disegna_struttura or disegna_aggregato. Context menu items
 * carry an "action-number" tag written by Compila_contextMenuStripTV or the opening handlers and
 * read back by contextMenuStripTV_ClickedItem, so action names written in one place must match the
 * cases in the other. DXF paths and the shared layer list on ProgettoAggregati are filled by
 * several grid buttons in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using VDProLib5;
using XtremePropertyGrid;
using AxXtremePropertyGrid;
using DW.RtfWriter;

namespace elraTro
{
    public partial class frmMain : Form
    {
        private void PG1_Verb_click(object sender, AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEvent e)
        {
            string verb = ((XtremePropertyGrid.IPropertyGridVerb)e.verb).Caption + "-" + ((XtremePropertyGrid.IPropertyGridVerb)e.verb).Id;

            frmHelp frm = new frmHelp();
            frm.Text = SwTitle;
            // A second frmMain is built with a null argument only so that its Icon can be copied
            // onto the help form.
            frmMain main = new frmMain(null);
            frm.Icon = main.Icon;
            // Only the verb captioned "categoria carichi" sets VerbStr; any other verb opens the
            // help form with VerbStr as it already was.
            if ((((XtremePropertyGrid.IPropertyGridVerb)e.verb).Caption) == "categoria carichi")
            {
                VerbStr = "catcarichi";
            }
            // Show does not wait for the help form to close, so VerbStr holds "catcarichi" only
            // while Show runs and is cleared right after.
            frm.Show();
            VerbStr = "";
        }

     
        private void PG1_SelectionChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_SelectionChangedEvent e)
        {
            frmHelp frm = new frmHelp();
        }
        /// <summary>
        /// Dispatches on the Id of the pressed in-place button; the context it acts on comes from
        /// PG1.Tag (the page shown) and from the Tag of the selected grid item.
        /// </summary>
        private void PG1_InplaceButtonDown(object sender, AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEvent e)
        {
            int id = ((XtremePropertyGrid.IPropertyGridInplaceButton)e.button).Id;
            string nometag = "";
           // nometag stays "" when the selected item has no Tag; the 181836 branch returns early
           // on that value.
           if(((XtremePropertyGrid.IPropertyGridItem)PG1.Selected).Tag!=null) nometag  = ((XtremePropertyGrid.IPropertyGridItem)PG1.Selected).Tag.ToString();

            int numero;
            // Creates a new filofisso, shows it, and returns at once so none of the later id
            // checks run.
            if (id == 2001)
            {
                numero = nuovo_filofisso();
                PG1_compila("filofisso", numero, 0);
                return;
            }
            // Ids 20200 to 20299 encode a load number as the offset from 20200: id 20205 with
            // PG1.Tag "carichiparete-3" removes load 5 from wall 3. No later branch tests an id in
            // this range, so execution only reaches the end of the method afterwards.
            if (id >= 20200 && id < 20300)
            {
                if (PG1.Tag == null) return;
                if (!(PG1.Tag.ToString().StartsWith("carichiparete-"))) return;
                // Stripping the "carichiparete-" prefix leaves only the wall number to convert.
                int numerop = clFunctionsGen.func_converti_string_to_int(PG1.Tag.ToString().Replace("carichiparete-", ""));
                int numerotag = (id - 20200);
                clParete p = clFunctionsGen.find_parete(numerop, ref pareti);
                if (p == null) return;
                clCarico d = clFunctionsGen.find_carico("", numerotag, ref p.carichi);
                // If no load matches the number, the list is left as it was, but the page is still
                // recompiled.
                if (d != null) p.carichi.Remove(d);
                PG1_compila("carichiparete", numerop, 0);
            }

            if (id == 16878)
            {
                select_diwrk_progetto();
                PG1_compila("dati_generali", 0, 0);
            }
            if (id == 16872)
            {
                // The chosen path is read back from openFileDialog1.FileName after file_apri, with
                // the working folder as the starting place. dxf_pianta_tipo is overwritten even
                // when the result names no existing file, and in that case the drawing is not
                // touched.
                file_apri("dxf",Progetto.DirWork);
               ProgettoAggregati.dxf_pianta_tipo = this.openFileDialog1.FileName;
                if (System.IO.File.Exists(ProgettoAggregati.dxf_pianta_tipo) )
                {
                    // The view is cleared, set to top view and wireframe, the DXF is opened
                    // replacing the current content, and the view is zoomed to extents.
                    clear_VD1();
                    VD1.CommandAction.View3D("VTOP");
                    VD1.CommandAction.View3D("WIRE");
                    VD1.ActiveDocument.Open(ProgettoAggregati.dxf_pianta_tipo, (int )vdOpenFlags.vdOpenFlagAsClear  , (short )0 );
                    VD1.CommandAction.Zoom("E", (object)null, (object)null);
                    // When no existing wires file is set yet, the floor-plan file also serves as
                    // the wires file.
                    if (!System.IO.File.Exists(ProgettoAggregati.dxf_Import_fili)) 
                    {
                        ProgettoAggregati.dxf_Import_fili= ProgettoAggregati.dxf_pianta_tipo;
                    }
                    // The layer list is rebuilt from scratch from the layers of the opened
                    // floor-plan drawing, discarding names collected earlier.
                    ProgettoAggregati.dxf_import_layers = new List<string>();
                    foreach(VDProLib5.vdLayer l in VD1 .ActiveDocument.Layers) {
                        ProgettoAggregati.dxf_import_layers.Add (l.LayerName );
                    }
                }
                PG1_compila("import_da_dxf", 0, 0);
            }
           

            // Opens the wires DXF, starting from its current path, and adds its layers to the
            // shared list.
            if (id == 16873)
            {
                file_apri("dxf", ProgettoAggregati.dxf_Import_fili );
                ProgettoAggregati.dxf_Import_fili = this.openFileDialog1.FileName;
                if (System.IO.File.Exists(ProgettoAggregati.dxf_Import_fili))
                {
                    clear_VD1();
                    VD1.ActiveDocument.Open(ProgettoAggregati.dxf_Import_fili, (int)vdOpenFlags.vdOpenFlagAsClear, (short)0);
                    VD1.CommandAction.Zoom("E", (object)null, (object)null);
                    // When the wires file is the floor-plan file, its layers were already
                    // collected by the 16872 branch, so the merge is skipped.
                    if (ProgettoAggregati.dxf_Import_fili  != ProgettoAggregati.dxf_pianta_tipo ) { 
                    foreach (VDProLib5.vdLayer l in VD1.ActiveDocument.Layers)
                    {
                        string nomeLayer = l.LayerName;
                        bool NewLay = true;
                        // Linear search keeps the list free of duplicates: with a list of
                        // {"A","B"} and a file holding {"B","C"}, only "C" is appended.
                        for (int i = 0;i<ProgettoAggregati.dxf_import_layers.Count ;i++) {
                            if (ProgettoAggregati.dxf_import_layers[i] == nomeLayer) {
                                NewLay = false;
                                break;
                            } 
                        }
                        if (NewLay)
                        {
                            ProgettoAggregati.dxf_import_layers.Add (nomeLayer );
                        }
                    }
                    }
                }
                PG1_compila("import_da_dxf", 0, 0);
            }
                clPiano pi;

            // PG1.Tag is expected as "<key>-<number>", for example "piano-2", giving floor 2.
            if (id == 16570)
            {
                if (PG1.Tag == null) return;
                string[] divid = PG1.Tag.ToString().Split(new char[] { '-' }); if (divid.Length < 2) return;
                // -100 marks a failed conversion; the empty catch leaves it in place so the
                // following check returns.
                int numj = -100;
                try
                {
                    numj = clFunctionsGen.func_converti_string_to_int(divid[1]);
                }
                catch { 
                
                }
                if (numj == -100) return;
                pi = clFunctionsGen.find_piano(numj, ref piani);
                if (pi == null) return;
                string Olddxf=pi.dxf_pianta;
                // The dialog starts from the floor's own DXF, else the shared floor-plan DXF, else
                // the project working folder.
                if (Olddxf == "") Olddxf = ProgettoAggregati.dxf_pianta_tipo;
                if (Olddxf == "") Olddxf = Progetto.DirWork;
                file_apri("dxf",Olddxf);
                pi.dxf_pianta = this.openFileDialog1.FileName;
                if (System.IO.File.Exists(pi.dxf_pianta ))
                {
                    clear_VD1();
                    VD1.ActiveDocument.Open(pi.dxf_pianta , (int)vdOpenFlags.vdOpenFlagAsClear, (short)0);
                    VD1.CommandAction.Zoom("E", (object)null, (object)null);
                   // The layer list is filled from this floor's drawing only when it is still
                   // empty, so layers gathered by the 16872 or 16873 branches are kept.
                   if (ProgettoAggregati.dxf_import_layers .Count ==0){
                       ProgettoAggregati.dxf_import_layers = new List<string>();
                       foreach(VDProLib5.vdLayer l in VD1 .ActiveDocument.Layers) {
                           ProgettoAggregati.dxf_import_layers.Add (l.LayerName );
                     }
                   }
                }
                // The floor page is recompiled even if no existing file was chosen; by then
                // pi.dxf_pianta already holds the dialog result.
                PG1_compila("piano", pi.numero, 0);
            }

            if (id == 15220)
            {
                clMateriale m = ProgettoAggregati_addnew_materiale_archivio();

                // The page key is the part of PG1.Tag before the first '-': with
                // "archivio_murature_aggregati-4" the same page is compiled for the new material's
                // number.
                PG1_compila(PG1.Tag.ToString().Split(new char[] { '-' })[0], m.numero, 0);
                // The tree is rebuilt for the project only when TV1 has no Tag yet.
                if (TV1.Tag == null) { compila_TV("progetto"); }
            }

            // Deletes a transverse connection: a selected item Tag of "delammtrasv-7" with PG1.Tag
            // "ammorstrasv-3" removes connection 7 from wall 3, then recompiles that wall's page.
            if (id == 181836)
            {
                if (nometag == "") return;
                string[] com = nometag.ToString().Split(new char[] { '-' }); if (com.Length < 2) return;
                if (com[0] != "delammtrasv") return;
                if (PG1.Tag == null) return;
                string[] tagp = PG1.Tag.ToString().Split(new char[] { '-' }); if (tagp.Length < 2) return;
                int numparete = clFunctionsGen.func_converti_string_to_int(tagp[1]);
                int numtransv = clFunctionsGen.func_converti_string_to_int(com[1]);
                clParete p = clFunctionsGen.find_parete(numparete, ref pareti);
                if (p == null) return;
                clAmmorsamentoTrasversale a = clFunctionsGen.find_ammorsamento_trasversale("", numtransv, ref p.Ammorsam_trasv);
                if (a != null) { p.Ammorsam_trasv.Remove(a); };
                PG1_compila("ammorstrasv", numparete, 0);

            }
           
       
           

            // Ids 16581 to 16598 encode a floor number as the offset from 16580: id 16583 imports
            // floor 3.
            if (id > 16580 && id < 16599)
            {
                int numpiano = id - 16580;
                clPiano pianoDaEs = clFunctionsGen.find_piano(numpiano, ref piani);
                if (pianoDaEs == null) return;
                string msg = "Tutti gli elementi attuali del piano " + pianoDaEs.numero.ToString() + " verranno eliminati.";
                msg += "Con la procedura di import verranno generate solo le pareti, le aperture e le finestre come da pianta dxf.\n\n";
                msg += "Vuoi procedere con l'import?";
                System.Windows.Forms.DialogResult rs = System.Windows.Forms.MessageBox.Show(msg, "import da dxf", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                // Only Yes proceeds; No and Cancel both leave the floor untouched.
                if (rs != System.Windows.Forms.DialogResult.Yes) return;
                // The import reads the floor's own dxf_pianta path, then the layer defaults are
                // applied before the assembly is redrawn.
                Aggregati_Importa_piano_da_DXF(ref pianoDaEs, pianoDaEs.dxf_pianta);
                imposta_layers_default_aggregati(ref VD1);
                disegna_aggregato();
            }
        }

        /// <summary>
        /// Reacts to a tree selection. Group nodes trigger redraws, and the node Tag is split into
        /// a key and a number that pick the grid page, the msTV menu and the context menu. The
        /// selected element is then highlighted.
        /// </summary>
        private void TV1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // While mnuTop_insertParete.Tag holds "new_parete_inserted", selections are ignored
            // entirely.
            if ( this.mnuTop_insertParete .Tag!=null && this.mnuTop_insertParete .Tag .ToString ()=="new_parete_inserted" ){return;}
            
            if (e.Node.Name == "piani" && tipo_progetto != "aggregati")
            {
                disegna_albero_piani();
            }

            if (e.Node.Name == "pareti" || e.Node.Name == "solai" || e.Node.Name == "tiranti")
            {
                if (tipo_progetto != "aggregati")
                {
                    disegna_struttura();
                }
            }

            if (e.Node.Tag == null) return;
            string txp = "";
            if (e.Node.Name != null) txp = e.Node.Name;
            string tagp = e.Node.Tag.ToString();
            // The Tag is split on several separators, not only '-': "piano 2" and "piano:2" both
            // give key "piano" and number 2, and any '.' inside the number also splits it.
            char[] delimiter = new char[] { '-', ' ', ',', '.', ':', '\t' };
            string[] tagvalues = tagp.Split(delimiter);


            if (tagvalues[0] == "piano" && tagvalues.Length > 1)
            {
                try
                {
                    // A floor number of "0" never changes the active floor, and a floor that is
                    // already active causes no redraw.
                    if (tagvalues[1] != "0")
                    {
                        int piano_selezionato = clFunctionsGen.func_converti_string_to_int(tagvalues[1]);
                        if (piano_selezionato != piano_attivo)
                        {
                            piano_attivo = clFunctionsGen.func_converti_string_to_int(tagvalues[1]);
                            if (PG1.Tag != null)
                            {
                                // When PG1 shows results (its Tag starts with "vis_ris_"), the
                                // results are redisplayed for the new floor with the stored
                                // direction and limit state, and the method returns. If that
                                // throws, it falls back to redrawing the assembly.
                                if (PG1.Tag.ToString().StartsWith("vis_ris_"))
                                {
                                        string[] tag = PG1.Tag.ToString().Trim().Split(new Char[] { '-' });
                                        try
                                        {
                                            visualizza_risultati_aggregato(tag[0], VisRis_Aggregato_Dir, VisRis_Aggregato_SL);
                                            return ;
                                        }
                                        catch
                                        {
                                        }

                                }

                            }
                            disegna_aggregato();
                        }
                    }
                }
                catch
                {

                }
            }

            // Material nodes of an aggregati project either create a new archive material,
            // rebuilding the tree, or look one up by number in the masonry archive. Both open the
            // archive page and return before the generic path.
            if ((tagvalues[0] == "materialeAagg_addnew" || tagvalues[0] == "materialeAagg") && tipo_progetto == "aggregati")
            {
                clMateriale mA = null;
                if (tagvalues[0] == "materialeAagg_addnew")
                {
                    mA = ProgettoAggregati_addnew_materiale_archivio();
                    compila_TV ("");//Ripopolo Tv1
                }
                if (tagvalues[0] == "materialeAagg") { tagvalues[0] = "archivio_murature_aggregati";
                    mA = clFunctionsGen.find_muratura("", clFunctionsGen.func_converti_string_to_int(tagvalues[1]) , ref ProgettoAggregati.Archivio_Materiale_Muratura);
                }
                if (mA == null) return;
                PG1_compila("archivio_murature_aggregati",mA.numero , 0);
                
                return;
            }
            
            // Same pattern for floor types: a new archive entry rebuilds the tree, while an
            // existing one is looked up in ArchivioSolai and the context menu is rebuilt.
            if ((tagvalues[0] == "solaioAagg_addnew" || tagvalues[0] == "solaioAagg") && tipo_progetto == "aggregati")
            {
                if (tipo_progetto == "aggregati")
                {
                    clSolaioTipo so = null;
                    if (tagvalues[0] == "solaioAagg_addnew")
                    {
                        so = Progetto_Aggregati_addnew_solaioTipo_archivio();
                        compila_TV("");//Ripopolo Tv1
                    }
                    if (tagvalues[0] == "solaioAagg")
                    {
                        tagvalues[0] = "archivio_solai_aggregati";
                        so = clFunctionsGen.find_solaiotipo("", clFunctionsGen.func_converti_string_to_int(tagvalues[1]), ref ArchivioSolai);
                       
                        Compila_contextMenuStripTV();
                    }
                    if (so == null) return;
                    PG1_compila("solaioA", so.numero, 0);
                    return;
                }
            }


            // Generic path: the number defaults to 0 when the Tag has no second part, so a Tag
            // such as "progetto" compiles the page for number 0.
            int numeloverifica = 0;
            if (tagvalues.Length > 1) { 
            numeloverifica = clFunctionsGen.func_converti_string_to_int(tagvalues[1]); }
            PG1_compila(tagvalues[0], numeloverifica , 0);
            if (tagvalues[0] == "verifica")
            {
                visualizza_risultati_verifica(numeloverifica);
            }
            compila_msTV(tagvalues[0], numeloverifica);
            this.msTV .Visible = true;
            Compila_contextMenuStripTV();
            // The full, unsplit Tag is passed for highlighting, not the parsed parts.
            evidenzia_elemento(tagp);
        }

        private void TV1_Click(object sender, MouseEventArgs e)
        {

        }
      
        private void blocchiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VD1.CommandAction.CmdInsertBlockDialog();
        }

        /// <summary>
        /// A new wall takes the first character of the last wall's lato, for example "N2" gives
        /// "N". With no walls yet it uses "S".
        /// </summary>
        private void pareteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string lato = "S";
            if (pareti.Count > 0) lato = pareti[pareti.Count-1].lato.Substring(0, 1);
            aggiungi_parete(lato);
        }

        private void materialiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            compila_archivio_materiali();
        }

        /// <summary>
        /// Shows the material archive in the tree; in a "meccanismi" project it also swaps the
        /// visible menustrip2 item and tags the second one with "progetto".
        /// </summary>
        private void compila_archivio_materiali()
        {
            compila_TV("archivio materiali");
            if (tipo_progetto == "meccanismi")
            {
                this.menustrip2_item1.Visible = false;
                this.menustrip2_item2.Visible = true;
                this.menustrip2_item2.Tag = "progetto";
            }
            compila_msTV("materialeA", 0);
           
        }
            
      

        private void nuovoProgettoToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void pianoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            nuovo_piano();
        }

        /// <summary>
        /// Prepares the tree context menu from the selected node's Tag. Each item gets a caption
        /// and an "action-number" Tag that contextMenuStripTV_ClickedItem later reads.
        /// </summary>
        private void contextMenuStripTV_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TV1.SelectedNode == null) {return ;} ;
           
            
            // The caption of the first item is captured before the switch, so RTB1 shows the
            // previous caption, not the new one.
            string assunto = this.contextMenuStripTV.Items[0].Text;

            if (TV1.SelectedNode.Tag == null)
            {
                TV1.ContextMenuStrip.Visible = false;
                foreach (ToolStripMenuItem T in this.contextMenuStripTV.Items) { T.Visible = false; }
                return;
            }


            string[] tag = TV1.SelectedNode.Tag.ToString().Split(new Char[] { '-' });

            // A Tag without '-' returns early and leaves the items as they were last set.
            if (tag.GetLength(0) == 1) { return; }

            switch (tag[0])
            {
                case "parete":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deleteparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individuaparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "lineadistacco":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletelineadistacco" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individualineadistacco" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "volta":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletevolta" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "coperturalegno":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletecoperturalegno" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "solaio":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletesolaio" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "tirante":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletetirante" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                default:
                    // Unknown keys hide the whole strip instead of single items.
                    this.contextMenuStripTV.Visible = false;
                    break;
            }

            RTB1.Text = assunto;
        }

        /// <summary>
        /// Runs the action stored in the clicked item's Tag: with "deleteparete-5", wall 5 is
        /// passed to elimina_elemento.
        /// </summary>
        private void contextMenuStripTV_ClickedItem(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;
            this.RTB1.Text = e.ClickedItem.Tag.ToString();

            string[] tag = e.ClickedItem.Tag.ToString().Split(new Char[] { '-' });

            // A Tag with no number part (no '-') does nothing, though its text was already echoed
            // to RTB1.
            if (tag.GetLength(0) == 1) {  return; }

            int val = clFunctionsGen.func_converti_string_to_int(tag[1]);
            switch (tag[0])
            {
                case "deletesolaioAagg":
                    elimina_elemento("solaioAagg", val); break;
                case "deletepiano":
                    elimina_elemento("piano", val); break;
                case "deletetirante":
                    elimina_elemento("tirante", val); break;
                case "deleteparete":
                    elimina_elemento("parete", val); break;
                case "deletecoperturalegno":
                    elimina_elemento("coperturalegno", val); break;
                case "deletevolta":
                   elimina_elemento("volta", val); break;
                case "deletesolaio":
                    elimina_elemento("solaio", val); break;
                case "deletelineadistacco":
                    elimina_elemento("lineadistacco", val); break;
                case "copypianodwn":
                    func_aggregati_copia_piano_dal_sottostante(val);
                    disegna_aggregato();
                    break;
                case "addnewpiano":
                    nuovo_piano();
                    break;

                // Actions with no case here, such as "individuaparete", "individualineadistacco"
                // and "addnewfilo", fall through and do nothing in this handler.
                default: return;
            }

        }
        /// <summary>
        /// Sets the item captions and Tags again for the selected node, with its own set of keys.
        /// Here "piano" gets a delete action, and there are no cases for lineadistacco, volta or
        /// coperturalegno.
        /// </summary>
        private void contextMenuStripTV_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (TV1.SelectedNode == null) { return; }

            string assunto = this.contextMenuStripTV.Items[0].Text;

            if (TV1.SelectedNode.Tag == null)
            {
                TV1.ContextMenuStrip.Visible = false;
                foreach (ToolStripMenuItem T in this.contextMenuStripTV.Items) { T.Visible = false; }
                return;
            }


            string[] tag = TV1.SelectedNode.Tag.ToString().Split(new Char[] { '-' });

            if (tag.GetLength(0) == 1) { return; }

            switch (tag[0])
            {
                case "parete":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deleteparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individuaparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "piano":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletepiano" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    
                    break;
                
                case "tirante":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletetirante" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "solaio":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletesolaio" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                
                default:
                    this.contextMenuStripTV.Visible = false;
                    break;
            }

            RTB1.Text = assunto;
        }

        /// <summary>
        /// Rebuilds the tree context menu for the selected node and covers all node keys handled in
        /// this file.
        /// </summary>
        private void Compila_contextMenuStripTV()
        {
            // Both items are hidden first so that an entry from the previously selected node
            // cannot stay visible; cases that only set item 0 keep item 1 hidden.
            this.contextMenuStripTV.Items[0].Visible = false;
            this.contextMenuStripTV.Items[1].Visible = false;
            string[] tag = new string[2]; ;
            string assunto = "";
            if (this.contextMenuStripTV.Items.Count > 0) assunto = this.contextMenuStripTV.Items[0].Text;
            if (TV1.SelectedNode != null)
            {
                try
                {
                    if (TV1.SelectedNode.Tag == null)
                    {
                        TV1.ContextMenuStrip.Visible = false;
                        foreach (ToolStripMenuItem T in this.contextMenuStripTV.Items) { T.Visible = false; }
                        return;
                    }
                }
                catch { }
                
            }
            // With no selected node, the NullReferenceException is caught, tag stays a two-element
            // array of nulls, and the next check returns.
            try
            {
                tag = TV1.SelectedNode.Tag.ToString().Split(new Char[] { '-' });
                if (tag.GetLength(0) == 1) { return; }
            }
            catch { }
            if (TV1.SelectedNode == null) { return; }
            switch (tag[0])
            {
                // For solaioAagg nodes the second item is given a Tag but kept hidden, so only
                // delete is offered.
                case "solaioAagg":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletesolaioAagg" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individuaparete" + "-" + tag[1];
                   this.contextMenuStripTV.Items[1].Visible = false;
                    break;
                case "parete":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deleteparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individuaparete" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "lineadistacco":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletelineadistacco" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    this.contextMenuStripTV.Items[1].Text = "individua";
                    this.contextMenuStripTV.Items[1].Tag = "individualineadistacco" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;
                    break;
                case "piano":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletepiano" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    // Floor nodes also offer copying from the floor below, handled by the
                    // "copypianodwn" case of contextMenuStripTV_ClickedItem.
                    this.contextMenuStripTV.Items[1].Text = "copia dal sottostante";
                    this.contextMenuStripTV.Items[1].Tag = "copypianodwn" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = true;

                    break;
                case "piani":
                    this.contextMenuStripTV.Items[0].Text = "aggiungi nuovo piano";
                    this.contextMenuStripTV.Items[0].Tag = "addnewpiano" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;

                    this.contextMenuStripTV.Items[1].Text = "";
                    // The floor-group entry's second item gets a placeholder Tag and stays hidden.
                    this.contextMenuStripTV.Items[1].Tag = "" + "0n" + "-" + tag[1];
                    this.contextMenuStripTV.Items[1].Visible = false;

                    break;
                case "fili":
                    this.contextMenuStripTV.Items[0].Text = "aggiungi nuovo filo";
                    this.contextMenuStripTV.Items[0].Tag = "addnewfilo" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;

                case "tirante":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletetirante" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "solaio":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletesolaio" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "volta":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletevolta" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                case "coperturalegno":
                    this.contextMenuStripTV.Items[0].Text = "elimina";
                    this.contextMenuStripTV.Items[0].Tag = "deletecoperturalegno" + "-" + tag[1];
                    this.contextMenuStripTV.Items[0].Visible = true;
                    break;
                default:
                    this.contextMenuStripTV.Visible = false;
                    break;
            }
            RTB1.Text = assunto;
        }

        /// <summary>
        /// msTV11's Tag is "&lt;action&gt;-&lt;wall number&gt;". With "addforo-3", an opening is
        /// added to wall 3. The openings page for that number is recompiled whatever the action.
        /// </summary>
        private void msTV11ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] delimiter = new char[] { '-' };
            string[] tagvalues = this.msTV11.Tag.ToString().Split(delimiter);

            if (tagvalues[0] == "addforo")
            {
                nuovo_foro(clFunctionsGen.func_converti_string_to_int( tagvalues[1]),1);
            }
            PG1_compila("foriparete", clFunctionsGen.func_converti_string_to_int(tagvalues[1]), 0);
        }

        private void msTV12ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] delimiter = new char[] { '-' };
            string[] tagvalues = this.msTV12.Tag.ToString().Split(delimiter);

            if (tagvalues[0] == "addsolaio")
            {
                // With "addsolaio-<n>", a floor is added for number n; no page is recompiled here.
                nuovo_solaio(clFunctionsGen.func_converti_string_to_int(tagvalues[1]),0);
            }
            if (tagvalues[0] == "addlineadistacco")
            {
                // Finds the wall by number and passes its allineamento to crea_linee_frattura in
                // "manuale" mode; the number must match an existing wall, because p is used
                // without a null check.
                clParete p = pareti.Find(p => p.numero == clFunctionsGen.func_converti_string_to_int(tagvalues[1]));
                crea_linee_frattura("manuale",p.allineamento);
               
              }
        }

        private void msTV13ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] delimiter = new char[] { '-' };
            string[] tagvalues = this.msTV13.Tag.ToString().Split(delimiter);

            if (tagvalues[0] == "addtirante")
            {
                // With "addtirante-<n>", a tie is added for number n; nothing is redrawn here.
                nuovo_tirante(clFunctionsGen.func_converti_string_to_int(tagvalues[1]),0);
            }
        }

        private void msTV14ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] delimiter = new char[] { '-' };
            string[] tagvalues = this.msTV14.Tag.ToString().Split(delimiter);

            if (tagvalues[0] == "addcarico")
            {
                // Adds a load for the number in the Tag, then redraws the structure whatever the
                // action.
                nuovo_carico(clFunctionsGen.func_converti_string_to_int(tagvalues[1]),1);
            }
            disegna_struttura();
        }

        private void msTV15ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] delimiter = new char[] { '-' };
            string[] tagvalues = this.msTV15.Tag.ToString().Split(delimiter);

            if (tagvalues[0] == "addvolta")
            {
                // Adds a vault for the number in the Tag, then redraws the structure whatever the
                // action.
                nuova_volta(clFunctionsGen.func_converti_string_to_int(tagvalues[1]),0);
            }
            disegna_struttura();
        }


        private void msTV3_Changed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the user pick a point in VD1 and shows the Label of the 3D entity found there.
        /// Nothing is shown when no entity is hit or its Label is empty.
        /// </summary>
        private void selezionaASchermoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object obj = VD1.ActiveDocument.Get3dEntityFromPOINT("USER");
            vdFigure fig = (vdFigure)obj;
            object pt = VD1.Utility.GetPoint();
            string entLabel = "";
            fig = VD1.ActiveDocument.Get3dEntityFromPOINT(pt);
            if (fig != null) { entLabel = fig.Label; }
            if (entLabel.Length > 0) { System.Windows.Forms.MessageBox.Show(entLabel); }
        }

        private void tsbLeft_Schema_Click(object sender, EventArgs e)
        {
            // The left schema button only redraws the structure from the current data.
            disegna_struttura();
        }
    }
}
