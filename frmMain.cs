/*
 * Starts a new project of either kind and draws its structure into the VD1 document from the
 * shared lists pareti, solai, volte, fili, tiranti and coperture. nuovo_progetto builds the
 * project object, swaps which toolbar and menus are shown, and fills the tree and grid.
 * disegna_struttura picks the drawing path from tipo_progetto, the 2D/3D toolbar toggles,
 * piano_attivo and the four-value clip window BoxClipXY. Each element is drawn as a block that is
 * rebuilt under a fixed name and then inserted with a label equal to the element's name. Any
 * earlier insert carrying that label is removed first, so a redraw replaces the element instead of
 * adding a copy.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Management;
using XtremePropertyGrid;
using VDProLib5;
using AxVDProLib5;

using Microsoft.Win32;

namespace elraTro
{
    public partial class frmMain : Form
    {
        #region progetto inizializzazione

        /// <summary>
        /// crea un progetto
        /// </summary>
        /// <param name="tipo">tipo può essere: "meccanismi" o "aggregati"</param>
        public void nuovo_progetto(string tipo)
        {

            // The type is stored before any branch runs. A value other than "", "meccanismi",
            // "aggregati" or "aggregatiS" then only resets the file name and header and builds no
            // project.
            tipo_progetto = tipo;
            PrjFullName = ""; // il nuovo progetto non ha ancora un file, come all'avvio
            // Runs after tipo_progetto and PrjFullName are reset, so it reads the new values.
            imposta_header();

            // An empty type takes the mechanisms path, but tipo_progetto stays "". Code that tests
            // for "aggregati" then treats it like mechanisms, and code that tests for "meccanismi"
            // does not.
            if ((tipo == "meccanismi") | (tipo == ""))
            {

                // Replaces the previous project object. The reset, drawing clear, default layers
                // and project initialisation that follow run in this order before the tree and
                // grid are filled.
                Progetto = new clProgetto();

               
                inizializza_progetto();
                clear_VD1();
                imposta_layers_default();
                Progetto.inizializza();

                

                // Tree and grid are filled only after the project is initialised, so they show the
                // fresh data on the "dati progetto" node.
                compila_TV("dati progetto");
                PG1_compila("dati progetto", 1, 0);

                tipo_progetto = tipo;


                // Mechanisms mode shows the verification menu and the main toolbar, and hides the
                // aggregate toolbar and the results, calculation and CDS-import menus.
                verificaToolStripMenuItem.Visible = true;
                toolstripAggregati.Visible = false;
                toolStripTop.Visible = true;
                // Leaves only toolStripTop in the top panel; the aggregate branch makes the
                // opposite call.
                barra_in_alto(toolStripTop, toolstripAggregati);
                risultatiToolStripMenuItem.Visible = false;
                calToolStripMenuItem.Visible = false;
                leggiDatiCDSToolStripMenuItem.Visible = false;

                splitContainer4.Orientation = Orientation.Horizontal;

                tbs_soletta.ToolTipText = "visualizza la soletta dei solai in legno";
            }

            // Both aggregate variants share this set-up. They differ only in whether the user is
            // asked before the masonry archive is rebuilt.
            if (tipo == "aggregati" || tipo == "aggregatiS")
            {

                imposta_header();

                // Aggregate layers are set before clear_VD1. That method erases entities and
                // blocks but leaves layers in place.
                imposta_layers_default_aggregati(ref VD1);

                ProgettoAggregati = new clProgettoAggregati();

                inizializza_progetto();

                clear_VD1();


                ProgettoAggregati.inizializza();

                compila_TV("dati progetto");
                PG1_compila("dati progetto", 1, 0);

                verificaToolStripMenuItem.Visible = false;
                aggregatiToolStripMenuItem.Enabled = true;


                if (tipo == "aggregati")
                {

                  // Answering No keeps the current contents of Archivio_materiali_muratura.
                  DialogResult dr = MessageBox.Show("Vuoi inizializzare l'archivio murature?", "archivio", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        // The archive is emptied before it is rebuilt from table D11, so earlier
                        // entries are not kept alongside the new ones.
                        Archivio_materiali_muratura.Clear();
                        crea_archivio_materiali_da_TabD11(Progetto.Norma);
                    }
                }
                else
                {
                    // The "aggregatiS" variant always rebuilds the archive, with no prompt.
                    Archivio_materiali_muratura.Clear();
                    crea_archivio_materiali_da_TabD11(Progetto.Norma);
                }


                // These visibility settings are the exact reverse of the mechanisms branch.
                toolstripAggregati.Visible = true;
                toolStripTop.Visible = false;
                barra_in_alto(toolstripAggregati, toolStripTop);
                risultatiToolStripMenuItem.Visible = true;
                calToolStripMenuItem.Visible = true;
                leggiDatiCDSToolStripMenuItem.Visible = true;

                tbs_soletta.ToolTipText = "mostra/nascondi solai";
                

            
            }

        }

        /// <summary>
        /// Mono: il pannello in alto tiene la riga (e l'altezza) anche di una barra nascosta e non allarga una barra
        /// a cui si mostra un pulsante: nel pannello resta la sola barra "on", rimessa in riga con la sua larghezza
        /// </summary>
        private void barra_in_alto(ToolStrip on, ToolStrip off)
        {
            // Both strips are taken out so that the hidden one no longer holds a row. Join then
            // adds "on" back as a new row.
            toolStripContainer1.TopToolStripPanel.Controls.Remove(off);
            toolStripContainer1.TopToolStripPanel.Controls.Remove(on);
            toolStripContainer1.TopToolStripPanel.Join(on);
        }
        #endregion

        #region report

        /// <summary>
        /// Opens a non-modal report window for the given report number, titled with SwTitle. Its
        /// icon is copied from a newly built frmMain.
        /// </summary>
        private void show_report(int numero)
        {
            frmReport fr = new frmReport();
            fr.numero_report = numero;
            fr.Text = SwTitle;

            frmMain fm = new frmMain(null);
            fr.Icon = fm.Icon;

            // Show returns at once, so several reports can stay open beside the main form.
            fr.Show();

        }

        #endregion

        #region help

        private void show_help_basic()
        {
            Process proc = new Process();
            proc.StartInfo.FileName = Application.StartupPath + "/help/helpeBook.chm";
        }

        /// <summary>
        /// Opens help.chm from the help folder under the startup path at its index page. The first
        /// control of PG1 is the parent.
        /// </summary>
        private void show_help(Control parent, string url, HelpNavigator navigator)
        {
            string fullUrl = Application.StartupPath + "/help/help.chm";
            Help.ShowHelp(PG1.Controls[0], "file://" + fullUrl, HelpNavigator.Index);
        }

        #endregion

        #region clear_drawing
        /// <summary>
        /// Hides pictureBox1, erases every entity, then erases every block except the two named
        /// VDDIM_DEFAULT and VDDIM_NONE. Because the blocks go too, drawing code that reuses a
        /// block by name (for example blk_filofisso) rebuilds it on its next call.
        /// </summary>
        public void clear_VD1()
        {
            pictureBox1.Visible = false;
            VD1.ActiveDocument.Entities.EraseAll();

            foreach (vdBlock b in VD1.ActiveDocument.Blocks)
            {
                if (b.Name != "VDDIM_DEFAULT" && b.Name != "VDDIM_NONE")
                {
                    b.Erase();
                }
            }

            VD1.Redraw();
        }

        #endregion

        #region disegni


        /// <summary>
        /// Redraws the aggregate model. It draws the plan in 2D view; in 3D view it draws walls,
        /// and also floors and vaults unless wall piers (maschi) are shown.
        /// </summary>
        private void disegna_aggregato()
        {
            ricalcola_h_pareti_dapiani();

            // Empties coperture from the last index down, so removals do not shift the indices
            // still to be visited.
            for (int i = coperture.Count - 1; i >= 0; i--)
            coperture.RemoveAt(i);
            // Plan 0 is never drawn while other plans exist. With plans numbered 0, 1 and 2 and
            // piano_attivo 0, the active plan becomes the number of the second list entry, here 1.
            if (piano_attivo == 0 && piani.Count > 1) { piano_attivo = piani[1].numero; }

            clear_VD1();

            if (tsb_aggregati_view2D.Checked) disegna_aggregati_pianta_2D(ref VD1);

            if (tsb_aggregati_view3D_1.Checked || tsb_aggregati_view3D_all.Checked)
            {

                foreach (clParete par in pareti)
                {
                    
                    // In "all plans" 3D view, view3D_1 is unchecked, so every wall passes this
                    // test whatever its plan.
                    if (par.piano == piano_attivo || tsb_aggregati_view3D_1.Checked==false)
                    {

                        // When BoxClipXY does not hold exactly four values, nothing is clipped.
                        // Otherwise a wall is drawn only if both ends lie inside the box. With box
                        // {0,0,500,300}, a wall from (100,50) to (600,50) is skipped because 600 >
                        // 500. A box of zero width or height, or one whose min and max are
                        // swapped, hides every wall.
                        if (BoxClipXY.Length != 4 || (BoxClipXY[0] != BoxClipXY[2] && BoxClipXY[1] != BoxClipXY[3]
                            && par.Pin[0] >= BoxClipXY[0] && par.Pfin[0] >= BoxClipXY[0]
                            && par.Pin[0] <= BoxClipXY[2] && par.Pfin[0] <= BoxClipXY[2]
                            && par.Pin[1] >= BoxClipXY[1] && par.Pfin[1] >= BoxClipXY[1]
                            && par.Pin[1] <= BoxClipXY[3] && par.Pfin[1] <= BoxClipXY[3]))
                        {
                            // Each wall has its own try block, so a wall that fails shows a
                            // message and the loop goes on with the rest.
                            try 
                            {
                                if(tsbTop_VisMaschiPareti.Checked) disegna_parete_maschi(par, false, -1, 0);
                                else disegna_parete(par); 
                            }
                            catch (Exception e0) { MessageBox.Show("errore in fase di sisegno della parete " + par.numero + " \n " + e0.Message); }

                            
                        }
                    }

                }



                // When wall piers are shown, floors and vaults are left out of the 3D view.
                if (tsbTop_VisMaschiPareti.Checked == false)
                {
                foreach (clSolaio sol in solai)
                {
                    if(sol.piano == piano_attivo || tsb_aggregati_view3D_1.Checked==false) 
                        disegna_solaio(sol);
                }

                foreach (clVolta vol in volte)
                {
                    if(vol.piano == piano_attivo || tsb_aggregati_view3D_1.Checked==false) 
                        disegna_volta(vol);
                }

                }

            }

            // Zoom to extents after all entities are added, so the view frames the whole drawing.
            VD1.CommandAction.Zoom("E", 0, 0);

            // The 3D view and render modes are applied only outside the 2D view.
            if (tsb_aggregati_view2D.Checked == false)
            {
                VD1.CommandAction.View3D(Vis3D);
                VD1.CommandAction.View3D(VisRender);
            }

            VD1.Refresh();

        }

        /// <summary>
        /// Draws the plan of the active floor level into the given document: walls that pass the
        /// clip window, the level's floors, then every grid line (filo). If piano_attivo matches no
        /// plan, only the grid lines are drawn.
        /// </summary>
        private void disegna_aggregati_pianta_2D(ref AxVDPro VD)
        {
            int piano = piano_attivo;

            // The document is cleared only when VD is VD1, matched by control name. Another
            // document passed in keeps its current contents.
            if (VD.Name == VD1.Name) clear_VD1();
            if (pareti.Count > 0)
            {
                clPiano pia = clFunctionsGen.find_piano(piano_attivo, ref piani);
                if (pia != null)
                {
                    vdmatrix omatrix = (vdmatrix)VD.CreateInstance(VdConstObjectType.OBJ_MATRIX);

                    clParete par = new clParete();

                    foreach (clParete p in pareti)
                    {
                        if (p.piano == piano)
                        {

                            if (BoxClipXY.Length != 4 || (BoxClipXY[0] != BoxClipXY[2] && BoxClipXY[1] != BoxClipXY[3]
                                && p.Pin[0] >= BoxClipXY[0] && p.Pfin[0] >= BoxClipXY[0]
                                && p.Pin[0] <= BoxClipXY[2] && p.Pfin[0] <= BoxClipXY[2]
                                && p.Pin[1] >= BoxClipXY[1] && p.Pfin[1] >= BoxClipXY[1]
                                && p.Pin[1] <= BoxClipXY[3] && p.Pfin[1] <= BoxClipXY[3]))
                            {
                                // The loop variable cannot be passed by ref, so the wall is copied
                                // into par first.
                                par = p;
                                try { disegna_aggregati_parete_2D_pianta(ref VD, ref par, true); }
                                catch (Exception e0) { MessageBox.Show("Impossibile disegnare la parete " + p.numero + ":" + "\n" + "\n" + e0.Message); }
                            }
                        }

                    }

                    clSolaio sol = null;
                    foreach (clSolaio s in solai)
                    {
                        if (s.piano == piano)
                        {
                            sol = s;
                            try { disegna_aggregati_solaio(ref sol); }
                            catch (Exception e0) { MessageBox.Show("Impossibile disegnare  il solaio " + sol.numero + ":" + "\n" + "\n" + e0.Message); }
                        }
                    }


                    // Resets the active layer after the wall and floor drawing code may have
                    // changed it.
                    imposta_layer("0");

                }
            }
            //disegna fili
            clFilo fil = new clFilo();
            // Grid lines are drawn at z 0 with no zoom each time, and a single zoom to extents
            // follows the loop.
            foreach (clFilo f in fili)
            {
                fil = f;
                disegna_aggregati_filofisso(ref VD, ref fil, false, 0);
            }

            // The plan is always shown from the top in wireframe, whatever 3D settings are in use.
            VD.CommandAction.View3D("VTOP");
            VD.CommandAction.View3D("WIRE");
            VD.CommandAction.Zoom("E", null, null);



        }

        /// <summary>
        /// Draws one grid line marker as an insert of the shared cross block plus its number as
        /// text. Both carry the label "filofisso-&lt;numero&gt;", so a later call for the same
        /// number can find and remove them first.
        /// </summary>
        private void disegna_aggregati_filofisso(ref AxVDPro VD, ref clFilo filo, bool bzoom, double z)
        {
            if (filo == null) return;

            string lb = "filofisso-" + filo.numero;

            string nome;

            double[] point_ins = { 0.0, 0.0, 0.0 };
            double[] vet = { 0.0, 0.0, 0.0 };
            double dim, alt = 0.0;

            vdBlock block;
            vdText text;
            vdInsert insert;
            vdLine line;

            // Removes the first entity with this label. The loop stops right after the removal,
            // since the collection has just changed.
            foreach (vdFigure ent in VD.ActiveDocument.Entities)
            {
                nome = ent.Label;
                if (nome == lb)
                {
                    VD.ActiveDocument.Entities.RemoveItem(ent);
                    VD.Refresh();
                    break;
                }
            }

            // A second lookup, by name this time, erases one more match if there is one.
            vdFigure figura = VD.ActiveDocument.Entities.FindName(lb);
            if (figura != null) figura.Erase();

            // The cross block is created only when it is missing. It is two lines of half-length
            // dim on Layer_fili, so with dim 10 the cross spans 20 units each way.
            block = VD.ActiveDocument.Blocks.FindName("blk_filofisso");

            dim = 10.0;
            if (block == null) //if the block doesn't exists in active document, create it
            {
                try
                {
                    block = VD.ActiveDocument.Blocks.Add("blk_filofisso", point_ins);
                    line = block.AddLine(new double[] { -dim, 0.0 }, new double[] { dim, 0.0 });
                    line.LayerName = Layer_fili;
                    line = block.AddLine(new double[] { 0, -dim }, new double[] { 0, dim });
                    line.LayerName = Layer_fili;
                }
                catch { }
            }

            // The cross is placed at the grid point at height z, at scale 1 with no rotation.
            vet = new double[] { filo.x, filo.y, z };

            insert = VD.ActiveDocument.Entities.InsertBlock(vet, block.Name, 1.0, 1.0, 0.0);
            insert.Invalidate();
            insert.Label = lb;

            // alt is never set above, so the text height is always 2 × dim = 20.
            if (alt == 0.0) alt = 2.0 * dim;
            // The number is offset by dim on both axes: a grid point at (300,200) gets its label
            // at (310,210).
            vet = new double[] { filo.x + dim, filo.y + dim };

            text = VD.ActiveDocument.Entities.AddText(filo.numero.ToString(), vet, alt);
            try { text.LayerName = Layer_fili; }
            catch { }
            text.Label = lb;
            VD1.Refresh();

            if (bzoom) VD.CommandAction.Zoom("E", null, null);


        }

        /// <summary>
        /// Draws a wall in plan. It rebuilds the wall's top-view block in local coordinates, with
        /// the length along x and the thickness centred on x, then inserts it rotated and moved so
        /// its local origin sits on Pin and its x axis points at Pfin.
        /// </summary>
        private void disegna_aggregati_parete_2D_pianta(ref AxVDPro VD, ref clParete parete, bool bposiziona)
        {
            if (parete == null) return;

            // A wall with no name gets "parete-<numero>". That name is the label used to find and
            // replace the wall's insert.
            if (parete.nome == "" || parete.nome == null)
            {
                parete.nome = "parete-" + parete.numero;
            }

            double[] point_ins = { 0.0, 0.0, 0.0 };
            double[] point_base = { 0.0, 0.0, 0.0 };
            double[] point_tem = { 0.0, 0.0, 0.0 };
            double Rz;

            string sn;
            double[,] varray;

            clPiano piano;
            vdInsert insert;
            vdFigure figura;
            vdRect rect;
            vdBlock bk;
            vdmatrix omatrix;
            vdPolyhatch pl;


            string pencolor_placeholder = "(64,128,128)";

            double ofsz = 0.0;

            // The active plan must exist, otherwise nothing is drawn; the wall's own piano is not
            // checked here.
            piano = clFunctionsGen.find_piano(piano_attivo, ref piani);
            if (piano == null) return;

            omatrix = (vdmatrix)VD.CreateInstance(VdConstObjectType.OBJ_MATRIX);

            // Any old block with this name is erased so that Add below can create it again.
            bk = (vdBlock)VD.ActiveDocument.Blocks.FindName(parete.blk2Dname_top);
            if (bk != null) bk.Erase();

            foreach (vdFigure ent in VD.ActiveDocument.Entities)
            {
                sn = ent.Label;
                if (sn == parete.nome)
                {
                    VD.ActiveDocument.Entities.RemoveItem(ent);
                    VD.Refresh();
                    break;



                }
            }

            figura = VD.ActiveDocument.Entities.FindName(parete.nome);
            if (figura != null) figura.Erase();




            bk = VD.ActiveDocument.Blocks.Add(parete.blk2Dname_top, point_ins);
            // Shifting the insert point by −s/2 centres every rectangle on the wall axis. With s =
            // 30 the wall spans y from −15 to 15.
            point_ins = new double[] { 0, -parete.s / 2, 0 };


            if ((parete.layer) != null) imposta_layer(parete.layer.LayerName);
            else
            {
                try { imposta_layer(Layer_pareti); }
                catch { }
            }

            // Each opening is a rectangle at f.x along the wall, f.b wide and the full wall
            // thickness deep.
            foreach (clForo f in parete.fori)
            {
                point_tem = new double[] { point_ins[0] + f.x, point_ins[1], 0 };

                rect = bk.AddRect(point_tem, f.b, parete.s);
                rect.PenColor.StringValue = "(90,130,160)";
            }

            rect = bk.AddRect(point_ins, parete.b, parete.s);
            if ((parete.layer) != null) rect.LayerName = parete.layer.LayerName;
            else
            {
                try { rect.LayerName = Layer_pareti; }
                catch { }
            }

            // ofsz starts at zero, so the number's text height is always s − 10; with s = 30 that
            // is 20.
            if (ofsz == 0.0) ofsz = parete.s - 10;

            // PareteX gets extra colouring here and a hatch below. The outline is hatched with
            // path flag 0 and each opening is added with path flag 16.
            if (parete == PareteX) rect.FillColor.StringValue = pencolor_placeholder;

            if (parete == PareteX && PareteX != null)
            {

                varray = clFunctionsGen.get_array_points_from_rect(point_ins, parete.b, parete.s);
                pl = bk.AddPolyHatch();
                pl.LayerName = Layer_pareti;
                pl.AddPolyPath(0, varray);
                foreach (clForo f in parete.fori)
                {
                    point_tem = new double[] { point_ins[0] + f.x, point_ins[1], 0 };
                    varray = clFunctionsGen.get_array_points_from_rect(point_tem, f.b, parete.s);
                    pl.AddPolyPath(16, varray);

                }

                pl.PenColor.StringValue = "(255,0,0)";
                pl.FillColor.StringValue = "(120,155,175)";
                pl.FillMode = VdConstFill.vdHatchFillMode;
            }

            // A circle of radius s/8 and the wall number are placed at Gx on the wall axis.
            point_tem = new double[] { parete.Gx, 0, 0 };
            bk.AddCircle(point_tem, parete.s / 8);
            point_ins = (double[])VD.Utility.geomMidPoint(point_base, point_tem);
            bk.AddText(parete.numero.ToString(), point_tem, ofsz);


            // Rz is the angle of the segment Pin→Pfin. Rotating before translating turns the block
            // about its own origin, and the translation then moves that origin onto Pin.
            Rz = VD.Utility.geomAngle(parete.Pin, parete.Pfin);
            if (bposiziona)
            {
                omatrix.Init();
                omatrix.RotateZ(Rz);
                omatrix.Translate(parete.Pin[0], parete.Pin[1], 0);


            }
            insert = VD.ActiveDocument.Entities.InsertBlock(point_base, bk.Name, 1.0, 1.0, 0.0);
            if (parete.layer != null) insert.LayerName = parete.layer.LayerName;
            else
            {
                try { insert.LayerName = Layer_pareti; }
                catch { }
            }
            insert.Transformby(omatrix);
            // Setting the label to the wall name lets the next redraw find and remove this insert.
            insert.Label = parete.nome;
            insert.Invalidate();
            imposta_layer("0");
        }


        #region disegna_struttura
        /// <summary>
        /// Main drawing entry point. Aggregate projects either draw just the active plan in 2D and
        /// return, or go through disegna_aggregato. Other projects check the input geometry, then
        /// draw walls, floors by type, tie rods, vaults and timber roofs, and then compute
        /// structure height and data.
        /// </summary>
        private void disegna_struttura()
        {


            clear_VD1();

            if (tipo_progetto != "aggregati" && tipo_progetto != "aggregatiS") verifica_geometria_input();


            if ((tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS") && tsb_aggregati_view2D.Checked)
            {
                disegna_aggregati_pianta_2D(ref VD1);
                return;
            }


            if (tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS")
                disegna_aggregato();
            else
            {

                foreach (clParete par in pareti)
                {
                    disegna_parete(par);
                }

                clSolaio sol = null;
                foreach (clSolaio solaio in solai)
                {
                    if (tipo_progetto == "aggregati")
                    {
                        sol = solaio;
                        disegna_aggregati_solaio(ref sol);
                    }
                    else
                    {
                        // The floor type name is looked up by solaio.tipo as an index into tipi.
                        // "legno" and "putrelle+tav" have their own drawing routines; every other
                        // name uses the generic one.
                        switch (solaio.tipi[solaio.tipo])
                        {
                            case "legno":
                                disegna_solaio_legno(solaio);
                                break;

                            case "putrelle+tav":
                                disegna_solaio_PutrelleTavelloni(solaio);
                                break;

                            default:
                                disegna_solaio(solaio);
                                break;
                        }

                      
                    }

                }

                foreach (clTirante tir in tiranti) disegna_tirante(tir);

                foreach (clVolta vol in volte) disegna_volta(vol);

                foreach (clCoperturaLegno cop in coperture) disegna_copertura_legno(cop);

                check_axis();

                VD1.CommandAction.View3D(Vis3D);
                VD1.CommandAction.View3D(VisRender);

                object p1 = VD1.ActiveDocument.GetBoundExtends();
                double[] pll1 = (double[])p1;

                // Height and structure data are computed only after all elements are drawn.
                // disegna_parete records the top height of primary walls in ListH_notevoli during
                // the wall loop.
                calcola_H_struttura();
                Calcola_dati_struttura();

                // The schema overlay and zoom to extents run only when their toolbar buttons are
                // checked.
                if (tsbLeft_Schema.Checked) disegna_schema(true, 0);
                if (tsbLzoome.Checked) VD1.CommandAction.Zoom("E", 0, 0);

            }



        }

        /// <summary>
        /// Redraws one aggregate wall in each view that is on: the plan in 2D, and the 3D wall when
        /// it is on the active plan or all plans are shown. The 3D draw removes the wall's old
        /// labelled insert first, so drawing it again replaces it.
        /// </summary>
        private void disegna_parete_aggregati(ref clParete parete)
        {
            if (tsb_aggregati_view2D.Checked)
                disegna_aggregati_parete_2D_pianta(ref VD1, ref parete, true);

            if (tsb_aggregati_view3D_1.Checked && piano_attivo == parete.piano)
            {
                disegna_parete(parete);
            }
            if (tsb_aggregati_view3D_all.Checked) { disegna_parete(parete); }
        }

        /// <summary>
        /// Clips a floor by the ends of its start wall (pareteIn), using the same rule as the
        /// walls: both ends must lie inside a non-degenerate four-value box. A floor whose start
        /// wall is not found is not drawn.
        /// </summary>
        private void disegna_solaio_aggregati(ref clSolaio solaio)
        {
            clParete p = clFunctionsGen.find_parete(solaio.pareteIn, ref pareti);
            if (p == null) return;

            if (BoxClipXY.Length == 4)
            {
                if (BoxClipXY[0] == BoxClipXY[2]) return;
                if (BoxClipXY[1] == BoxClipXY[3]) return;
                if (p.Pin[0] < BoxClipXY[0] || p.Pfin[0] < BoxClipXY[0]) return;
                if (p.Pin[0] > BoxClipXY[2] || p.Pfin[0] > BoxClipXY[2]) return;
                if (p.Pin[1] < BoxClipXY[1] || p.Pfin[1] < BoxClipXY[1]) return;
                if (p.Pin[1] > BoxClipXY[3] || p.Pfin[1] > BoxClipXY[3]) return;
            }

            if (tsb_aggregati_view2D.Checked)
            {
                disegna_aggregati_solaio(ref solaio);
            }

            if (tsb_aggregati_view3D_1.Checked && piano_attivo == p.piano)
            {
                disegna_aggregati_solaio(ref solaio);
            }

            if (tsb_aggregati_view3D_all.Checked)
            {
                disegna_aggregati_solaio(ref solaio);
            }
        }

        /// <summary>
        /// After a grid line changes, each wall that starts or ends on it is recomputed from the
        /// grid lines. For numfilo 3, every wall with filoIn 3 or filoFin 3 is updated and, when
        /// bdisegna is set, redrawn.
        /// </summary>
        private void disegna_pareti_aggregati_mod_filo(int numfilo, bool bdisegna)
        {
            clFilo fil = clFunctionsGen.find_filo(numfilo, ref fili);
            if (fil == null) return;

            clParete par = new clParete();
            foreach (clParete p in pareti)
            {
                if (p.filoIn == numfilo || p.filoFin == numfilo)
                {
                    par = p;
                    clFunctionsGen.parete_geometria_da_fili(ref VD1, ref fili, ref par);
                    if (bdisegna) disegna_parete_aggregati(ref par);

                }
            }

        }

        /// <summary>
        /// Builds the 3D block of a wall: an outline hatch with openings, extruded by the
        /// thickness, and optional plaster faces. The block is inserted, stood upright, rotated by
        /// Rz degrees and moved to the wall's position.
        /// </summary>
        private void disegna_parete(clParete parete)
        {

            if (tsbTop_VisMaschiPareti.Checked)
            {
                disegna_parete_maschi(parete, false, -1, 0);
                return;
            }

            // A wall with no layer gets the "parete" layer, which is created if missing. The layer
            // is then looked up again by name, so the object used is the one in the current
            // document.
            if (parete.layer == null)
            {
                parete.layer = VD1.ActiveDocument.Layers.FindName("parete");
                if (parete.layer == null)
                {
                    crea_layer("parete", "parete");
                    parete.layer = VD1.ActiveDocument.Layers.FindName("parete");

                }
            }
            parete.layer = VD1.ActiveDocument.Layers.FindName(parete.layer.LayerName);
            imposta_layer(parete.layer.LayerName);

            // Walls lower than 1 unit are not drawn, and the user is warned. The layer has already
            // been made active by this point.
            if (parete.h < 1.0)
            {
                MessageBox.Show("attenzione: parete " + parete.numero.ToString() + " con altezza nulla");
                return;
            }


            vdBlock block;
            vdPolyhatch pl;
            vdPolyface face;
            vdInsert insert;
            double[] point_ins = new double[3];
            vdFigure figura;
            vdmatrix omatrix;

            double[] point_temp;

            string pencolor_placeholder = "(64,128,128)";

            parete.nome = "parete-" + parete.numero.ToString();
            foreach (vdFigure ent in VD1.ActiveDocument.Entities)
            {
                if (ent.Label == parete.nome)
                {
                    VD1.ActiveDocument.Entities.RemoveItem(ent);
                    VD1.Refresh();

                    break;

                }
            }
            figura = VD1.ActiveDocument.Entities.FindName(parete.nome);
            if (figura != null) figura.Erase();

            block = VD1.ActiveDocument.Blocks.FindName(parete.blk3Dname);
            if (block != null) block.Erase();

            block = VD1.ActiveDocument.Blocks.Add(parete.blk3Dname, point_ins);
            pl = block.AddPolyHatch();

            double[,] vtx;

            // The outline lies in the wall's local plane, with a gable point at (colmo_dx, h +
            // colmo_h). With b = 400, h = 300, colmo_dx = 200 and colmo_h = 50, the top point is
            // (200,350).
            vtx = new double[,] { { 0, 0, 0 }, { parete.b, 0, 0 }, { parete.b, parete.h, 0 },
                                  { parete.colmo_dx, parete.h + parete.colmo_h, 0 }, { 0, parete.h, 0 } };

            // The polyline is added only to get a vdPolyLine object for parete.pl, and is then
            // erased from the block. Its vertices are used only as the hatch path.
            parete.pl = block.AddPolyLine(vtx);
            block.Last.Erase();
            // With pl_perpunti false, the outline is closed by repeating the first vertex.
            // Otherwise the five-row vertex list is read back into vtx, which the opening loop
            // reuses.
            if (parete.pl_perpunti == false)
            {
                double[,] vtx_chiuso = new double[,] { { 0, 0, 0 }, { parete.b, 0, 0 }, { parete.b, parete.h, 0 },
                                  { parete.colmo_dx, parete.h + parete.colmo_h, 0 }, { 0, parete.h, 0 }, { 0, 0, 0 } };
                parete.pl.VertexList = vtx_chiuso;
            }
            else
            {

                vtx = (double[,])parete.pl.VertexList;

            }

            pl.AddPolyPath(0, parete.pl.VertexList);

            double x, xb, y, yh;
            // Each opening overwrites the first five rows of vtx with a closed rectangle. For f.x
            // = 100, f.b = 80, f.y = 0 and f.h = 210 it runs (100,0) → (180,0) → (180,210) →
            // (100,210) → (100,0).
            foreach (clForo f in parete.fori)
            {
                x = f.x;
                xb = x + f.b;
                y = f.y;
                yh = f.h + y;
                vtx[0, 0] = x; vtx[0, 1] = y; vtx[0, 2] = 0;
                vtx[1, 0] = xb; vtx[1, 1] = y; vtx[1, 2] = 0;
                vtx[2, 0] = xb; vtx[2, 1] = yh; vtx[2, 2] = 0;
                vtx[3, 0] = x; vtx[3, 1] = yh; vtx[3, 2] = 0;
                vtx[4, 0] = x; vtx[4, 1] = y; vtx[4, 2] = 0;
                pl.AddPolyPath(16, vtx);
            }
            // The hatch thickness extrudes the face to the wall thickness.
            pl.Thickness = parete.s;

            // In mechanisms projects, the wall's material is replaced by the archive entry with
            // the same numero. A later match in the loop overrides an earlier one.
            if (tipo_progetto == "meccanismi")
            {
                foreach (clMateriale m in Archivio_materiali_muratura)
                {
                    if (m.numero == parete.materiale.numero)
                        parete.materiale = m;

                }
            }
            pl.FillMode = VdConstFill.vdGradientFillMode;
            pl.FillMode = VdConstFill.vdSolidFillMode;

            // In aggregate projects, only the pen colour of the matching archive material is
            // copied into the wall's own material.
            if (tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS")
            {
                foreach (clMateriale m in ProgettoAggregati.Archivio_Materiale_Muratura)
                {
                    if (m.numero == parete.materiale.numero)
                    {
                        parete.materiale.pencolor = m.pencolor;
                    }
                }
            }

            pl.FillColor.StringValue = parete.materiale.pencolor;
            face = pl.GetPolyFace(0);
            block.AddItem((vdFigure)face);

            face.PenColor.StringValue = parete.materiale.pencolor;

            // Colour precedence: material colour first, then the fixed colour for PareteX, then
            // color_string when it is not empty and is accepted.
            if (parete == PareteX) face.PenColor.StringValue = pencolor_placeholder;

            if (parete.color_string != "")
            {
                try { face.PenColor.StringValue = parete.color_string; }
                catch { }
            }

            // Plaster faces come from the same hatch with thickness s_intonaco and are moved along
            // the local z axis. With s = 40 and s_intonaco = 2: side 0 puts plaster at 40–42, side
            // 1 at −2–0, and side 2 adds both.
            if (parete.s_intonaco > 0)
            {
                VD1.ActiveDocument.ActiveLayer = "intonaco";
                double[] vector = new double[3];

                double offset = parete.s / 2;
                pl.Thickness = parete.s_intonaco;
                pl.SolidFillTransparency = 50;
                pl.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("intonaco").PenColor.StringValue;

                pl.FillMode = VdConstFill.vdSolidFillMode;


                face = pl.GetPolyFace(0);
                if (parete.lato_intonaco == 0 || parete.lato_intonaco == 2) offset = parete.s;
                if (parete.lato_intonaco == 1) offset = -parete.s_intonaco;

                vector[0] = 0;
                vector[1] = 0;
                vector[2] = offset;


                face.Move(point_ins, vector);
                face.LayerName = "intonaco";

                block.AddItem((vdFigure)face);
                if (parete.lato_intonaco == 2)
                {
                    vector[2] = -parete.s_intonaco;

                    face = pl.GetPolyFace(0);
                    face.Move(point_ins, vector);
                    block.AddItem((vdFigure)face);
                    
                }


            }

            // The hatch is erased once the faces are taken from it; only the faces remain in the
            // block.
            pl.Erase();


            insert = VD1.ActiveDocument.Entities.InsertBlock(point_ins, block.Name, 1.0, 1.0, 0.0);
            insert.Label = parete.nome;



            if (parete.np_primaria > 0)
            {
                clFunctionsGen.find_parete2("", parete.np_primaria, ref pareti);
            }

            // Order matters. The block is first shifted by −s/2 so the thickness is centred on the
            // wall line, then turned 90° about X so its local y becomes height, then turned by Rz
            // degrees, then moved into position.
            omatrix = (vdmatrix)VD1.CreateInstance(VdConstObjectType.OBJ_MATRIX);
            omatrix.Translate(0, 0, -parete.s / 2);
            omatrix.RotateX(PI / 2);
            omatrix.RotateZ(parete.Rz * PI / 180.0);

            // Mechanisms walls are placed at (x + dxi, y − dyi, z); aggregate walls at their start
            // point Pin with height z.
            point_temp = new double[] { parete.x + parete.dxi, parete.y - parete.dyi, parete.z };
            if (tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS")
            {
                point_temp = new double[] { parete.Pin[0], parete.Pin[1], parete.z };

            }
            omatrix.Translate(point_temp[0], point_temp[1], point_temp[2]);

            insert.Transformby(omatrix);
            insert.Invalidate();

            // The top height z + h of each primary wall is added to ListH_notevoli every time the
            // wall is drawn.
            if (parete.tipo == "primaria") ListH_notevoli.Add(parete.z + parete.h);

            calcola_scarico_solaio_volta(parete);
           
            imposta_layer("0");
        }

        /// <summary>
        /// Highlights one pier of a wall. Every other pier of the same wall gets a fixed colour,
        /// and the one labelled "maschio-&lt;index&gt;-&lt;wall&gt;" gets color_selected. With wall
        /// 5 and index 1, "maschio-2-5" is dimmed, "maschio-1-5" is highlighted, and "maschio-2-15"
        /// is left alone because it does not end with "-5".
        /// </summary>
        private void disegna_parete_select_maschio(int num_parete, int index_maschio)
        {
            clParete par = clFunctionsGen.find_parete(num_parete, ref pareti);
            string label = "maschio-" + index_maschio + "-" + num_parete;

            foreach (vdFigure f in VD1.ActiveDocument.Entities)
            {
                if (par != null)
                {
                    // The dimming pass needs the wall to exist, but the exact-label highlight
                    // below runs even when it does not.
                    if (f.Label.StartsWith("maschio-") && f.Label.EndsWith("-" + num_parete) && !f.Label.StartsWith("maschio-" + index_maschio + "-"))
                        f.PenColor.StringValue = "(125,125,50)";
                }

                if (f.Label == label)
                    f.PenColor.StringValue = color_selected;
            }
            VD1.Refresh();
            VD1.Redraw();

        }
        #endregion



        #endregion

    }


}
