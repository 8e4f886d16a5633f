/*
 * Drawing part of the main form on the VD1 control. It builds barrel-vault blocks and their thrust
 * scheme, the plane geometry and 3D block of a timber truss, and the 2D section of a timber roof.
 * It also handles views, render modes, zoom, plan clipping, DXF export and picking on the canvas.
 * Vault parts are drawn as closed polylines in the section plane, extruded, turned into polyface
 * meshes inside a named block and placed with a transformation matrix. Plan clipping is a
 * two-click state kept in clip_punti and consumed by VD1_Click until BoxClipXY is set and the
 * structure is redrawn.
 */
using System;
using System.Collections.Generic;
using AxVDProLib5;
using VDProLib5;

namespace elraTro
{
    // disegno: volte, capriata della copertura in legno, layer, viste e zoom di VD1, stampa DXF
    public partial class frmMain
    {
        // layer del disegno aggregati (imposta_layers_default_aggregati)
        public string Layer_pareti = "pareti";
        public string Layer_fili = "fili";
        public string Layer_testi = "testi";
        public string Layer_solai = "solai";
        public string Layer_tratteggio = "tratteggio";
        public string Layer_sezioni = "sezioni";
        public string Layer_carichi = "carichi";
        public string Layer_quote = "quote";
        public string Layer_linee_costruzione = "linee_costruzione";

        public double[] BoxClipXY = new double[0];   // finestra di clip in pianta {xmin, ymin, xmax, ymax}; vuota = pianta intera
        List<double[]> clip_punti;                   // punti della finestra di clip indicati finora (null = nessuna richiesta)
        public string Vis3D = "VISW";                // vista 3D corrente
        public string VisRender = "SHADEON";         // modo di rappresentazione corrente
        public string color_selected = "(255,0,0)";  // colore dell'elemento selezionato

        public enum vdOpenFlags { vdOpenFlagAsClear = 0 }

        /// <summary>
        /// volta a botte tra le pareti di appoggio: arco (luce W, freccia h_chiave, spessore s), rinfianco fino a
        /// h_rinf_chiave sopra l'estradosso in chiave e solaio s_solaio, estrusi lungo la parete di appoggio
        /// </summary>
        public void disegna_volta(clVolta volta)
        {
            // The support is the starting wall, else the end wall; if neither is found, nothing is
            // drawn.
            clParete parete = func_find_parete(volta.pareteIn);
            if (parete == null) parete = func_find_parete(volta.pareteFin);
            if (parete == null) return;

            // A vault without a layer gets the shared "volta" layer, set through imposta_layer,
            // then looked up and stored on the vault.
            if (volta.layer == null)
            {
                imposta_layer("volta");
                volta.layer = VD1.ActiveDocument.Layers.FindName("volta");
            }
            imposta_layer(volta.layer.LayerName);

            string etichetta = "volta-" + volta.numero.ToString();
            // Any earlier insert labelled volta-<n> and any block with the same name are erased,
            // so a redraw replaces the vault instead of duplicating it.
            vdFigure figura = VD1.ActiveDocument.Entities.FindName(etichetta);
            if (figura != null) figura.Erase();
            double[] origine = new double[3];
            vdBlock blocco = VD1.ActiveDocument.Blocks.FindName(volta.blkname);
            if (blocco != null) blocco.Erase();
            blocco = VD1.ActiveDocument.Blocks.Add(volta.blkname, origine);

            // sezione nel piano dell'arco: imposta in (0,0) e (W,0), chiave in (W/2, h_chiave)
            double W = volta.W;
            // dx, dy move the outer springing point away from the inner one by the thickness s at
            // angle gamma; e.g. s = 30, gamma = 60° gives dx ≈ 26, dy = 15.
            double dx = volta.s * Math.Sin(volta.gamma), dy = volta.s * Math.Cos(volta.gamma);
            // yt is the top of the fill: crown height, plus thickness, plus fill above the
            // extrados crown.
            double yt = volta.h_chiave + volta.s + volta.h_rinf_chiave;
            // The full arc spans 2·gamma and a bulge is tan of a quarter of the included angle,
            // hence tan(gamma/2).
            double bu = Math.Tan(volta.gamma / 2.0);

            // Closed ring: intrados arc from (0,0) to (W,0), straight to the outer springing,
            // extrados arc back, straight to close.
            vdPolyline arco = blocco.AddPolyLine(new double[,] { { 0, 0, 0 }, { W, 0, 0 }, { W + dx, dy, 0 }, { -dx, dy, 0 } });
            arco.BulgeList = new double[] { -bu, 0, bu, 0 };
            arco.Flag = VdConstPlineFlag.PlFlagCLOSE;
            // The fill's bottom edge is the extrados arc drawn left to right, with vertical sides
            // up to yt.
            vdPolyline rinfianco = blocco.AddPolyLine(new double[,] { { -dx, dy, 0 }, { W + dx, dy, 0 }, { W + dx, yt, 0 }, { -dx, yt, 0 } });
            rinfianco.BulgeList = new double[] { -bu, 0, 0, 0 };
            rinfianco.Flag = VdConstPlineFlag.PlFlagCLOSE;
            // Slab of depth s_solaio on top of the fill, as wide as the outer springing span W +
            // 2·dx.
            vdRect solaio = blocco.AddRect(new double[] { -dx, yt, 0 }, W + 2 * dx, volta.s_solaio);

            vdFigure[] parti = { arco, rinfianco, solaio };
            string[] colori = { volta.colore_muratura, volta.colore_riempimento, volta.colore_solaio };
            // Each part is extruded by the wall's b and added to the block as a polyface, then the
            // source figure is erased, so only the meshes remain.
            for (int i = 0; i < parti.Length; i++)
            {
                parti[i].Thickness = parete.b;
                parti[i].FillMode = VdConstFill.vdFillModeSolid;
                // With colorbylayer set, the parts keep the layer colour.
                if (!volta.colorbylayer) parti[i].PenColor.StringValue = colori[i];
                blocco.AddItem(parti[i].GetPolyFace(0));
                parti[i].Erase();
            }
            VD1.SetColorTrasparency((short)volta.colorIndex, volta.colorTransparency);

            // luce verso +y (verso >= 0) o -y della parete, imposta in sommità della parete meno l'altezza della volta
            vdInsert inserimento = VD1.ActiveDocument.Entities.InsertBlock(origine, blocco.Name, 1.0, 1.0, 0.0);
            vdmatrix matrice = (vdmatrix)VD1.CreateInstance(VdConstObjectType.OBJ_MATRIX);
            int verso = volta.verso >= 0 ? 1 : -1;
            // The order matters: stand the section upright, turn the span along ±y, shift for the
            // negative side, lift, rotate by the wall's Rz in degrees, and move to the wall's plan
            // position last.
            matrice.RotateX(PI / 2.0);
            matrice.RotateZ(verso * PI / 2.0);
            if (verso < 0) matrice.Translate(parete.b, 0, 0);
            // Offset by half the wall thickness toward the span side; the lift puts the slab top
            // (section height yt + s_solaio) at the wall's z + h.
            matrice.Translate(0, verso * parete.s / 2.0, parete.z + parete.h - yt - volta.s_solaio);
            matrice.RotateZ(parete.Rz * PI / 180.0);
            // Aggregate projects place walls by their start point Pin; other projects use the
            // wall's x, y corrected by the start offsets.
            if (tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS") matrice.Translate(parete.Pin[0], parete.Pin[1], 0);
            else matrice.Translate(parete.x + parete.dxi, parete.y - parete.dyi, 0);
            inserimento.Transformby(matrice);
            inserimento.Label = etichetta;
            inserimento.Invalidate();

            imposta_layer("0");
        }

        /// <summary>
        /// schema della mezza volta (chiave in x = 0): arco con i giunti dei conci, rinfianco, solaio,
        /// baricentri e pesi dei conci, poligono funicolare e spinte all'imposta di calcola_volta
        /// </summary>
        public void disegna_schema_volta(clVolta volta)
        {
            // Recomputes the vault through calcola_volta before drawing, so the voussoirs and
            // thrusts match the current data.
            clear_VD1();
            calcola_volta(volta);
            imposta_layer("volta");

            double g = volta.gamma, Ri = volta.Rint, Re = volta.Rext;
            // Both arcs share this centre, Ri below the crown, so the intrados crown sits at
            // h_chiave.
            double yc = volta.h_chiave - Ri;                       // centro degli archi
            double yt = volta.h_chiave + volta.s + volta.h_rinf_chiave;
            // The half arc spans gamma, so its bulge is tan(gamma/4).
            double bu = Math.Tan(g / 4.0);
            // xe, ye: the outer springing point on the extrados, at angle gamma from the vertical.
            double xe = Re * Math.Sin(g), ye = yc + Re * Math.Cos(g);
            vdEntities ent = VD1.ActiveDocument.Entities;

            vdPolyline pl = ent.AddPolyLine(new double[,] { { 0, volta.h_chiave, 0 }, { Ri * Math.Sin(g), yc + Ri * Math.Cos(g), 0 }, { xe, ye, 0 }, { 0, volta.h_chiave + volta.s, 0 } });
            pl.BulgeList = new double[] { -bu, 0, bu, 0 };
            pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            pl.PenColor.StringValue = volta.colore_muratura;
            pl = ent.AddPolyLine(new double[,] { { 0, volta.h_chiave + volta.s, 0 }, { xe, ye, 0 }, { xe, yt, 0 }, { 0, yt, 0 } });
            pl.BulgeList = new double[] { -bu, 0, 0, 0 };
            pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            pl.PenColor.StringValue = volta.colore_riempimento;
            ent.AddRect(new double[] { 0, yt, 0 }, xe, volta.s_solaio).PenColor.StringValue = volta.colore_solaio;

            // num_conci + 1 radial lines from the crown (a = 0) to the springing (a = gamma) mark
            // the joints; e.g. 4 voussoirs with gamma = 60° give a joint every 15°.
            for (int k = 0; k <= volta.num_conci; k++)
            {
                double a = k * g / volta.num_conci;
                ent.AddLine(new double[] { Ri * Math.Sin(a), yc + Ri * Math.Cos(a), 0 }, new double[] { Re * Math.Sin(a), yc + Re * Math.Cos(a), 0 });
            }

            double pmax = 0;
            foreach (clconcio cc in volta.conci) pmax = Math.Max(pmax, cc.P);
            // Weights are scaled so the largest is drawn a quarter of the crown height long; with
            // no positive weight the scale is 1.
            double scala = pmax > 0 ? 0.25 * volta.h_chiave / pmax : 1;
            double hh = Settings.Schema_h_testi;
            foreach (clconcio cc in volta.conci)
            {
                ent.AddCircle(new double[] { cc.G[0], cc.G[1], 0 }, volta.s / 10.0);
                ent.AddLine(new double[] { cc.G[0], cc.G[1], 0 }, new double[] { cc.G[0], cc.G[1] - cc.P * scala, 0 }).PenColor.StringValue = "(255,0,0)";
                // The blue segment from Pfi to Pff is each voussoir's piece of the funicular
                // polygon.
                ent.AddLine(new double[] { cc.Pfi[0], cc.Pfi[1], 0 }, new double[] { cc.Pff[0], cc.Pff[1], 0 }).PenColor.StringValue = "(0,0,255)";
                ent.AddText(Math.Round(cc.P, 2).ToString(), new double[] { cc.G[0], cc.G[1] - cc.P * scala - hh, 0 }, hh / 2.0);
            }

            // The titles go above the slab, three text heights clear.
            double y = yt + volta.s_solaio + 3 * hh;
            ent.AddText("volta " + volta.numero.ToString() + " - luce " + volta.W + " cm, freccia " + volta.h_chiave + " cm, spessore " + volta.s + " cm", new double[] { 0, y, 0 }, hh);
            // Thrusts are rounded to one decimal and labelled with the unit in kNg.
            ent.AddText("spinte all'imposta: Foriz. " + Math.Round(volta.Fo_imposta, 1) + " | Fvert. " + Math.Round(volta.Fv_imposta, 1) + " " + kNg, new double[] { 0, y - 1.5 * hh, 0 }, hh);

            imposta_layer("0");
            VD1.CommandAction.View3D("VTOP");
            VD1.CommandAction.View3D("WIRE");
            VD1.CommandAction.Zoom("E", 0, 0);
            VD1.Refresh();
        }

        /// <summary>
        /// sagome delle aste della capriata nel piano (x lungo la luce da 0 a L, y in altezza dall'intradosso della catena):
        /// catena, puntoni inclinati di alfasx / alfadx fino al monaco in L/2 + eccCorr, monaco; Pin/Pfin come (x, 0, z)
        /// </summary>
        public void calcola_geometria_capriata(clCapriata capriata)
        {
            double L = capriata.L;
            double xa = L / 2.0 + capriata.eccCorr;
            // Members with esiste = 0 get zero height, so a missing tie beam or king post drops
            // out of the geometry.
            double hc = capriata.corrInf.h * capriata.corrInf.esiste;
            double hm = capriata.monaco.h * capriata.monaco.esiste;
            double tsx = Math.Tan(capriata.alfasx), tdx = Math.Tan(capriata.alfadx);
            // xs, xd are the king-post faces, half its width either side of xa.
            double xs = xa - hm / 2.0, xd = xa + hm / 2.0;
            // Rafter tops at the post faces rise from the tie at tan(alfa) per unit run; e.g. L =
            // 800, eccCorr = 0, hc = 20, hm = 20, alfa = 30°: xs = 390, zs ≈ 20 + 390·0.577 ≈ 245.
            double zs = hc + xs * tsx, zd = hc + (L - xd) * tdx, zt = hc + (L - xa) * tdx;
            // Vertical depth of each rafter: section height over cos(alfa).
            double hs = capriata.corrSupsx.h / Math.Cos(capriata.alfasx), hd = capriata.corrSupdx.h / Math.Cos(capriata.alfadx);

            capriata.corrInf.pl = sagoma_trave(new double[,] { { 0, 0, 0 }, { L, 0, 0 }, { L, hc, 0 }, { 0, hc, 0 } });
            // Left rafter: top edge up to the post face, underside hs lower, lower end where the
            // underside meets the tie, capped at xs.
            capriata.corrSupsx.pl = sagoma_trave(new double[,] { { 0, hc, 0 }, { xs, zs, 0 }, { xs, zs - hs, 0 }, { Math.Min(hs / tsx, xs), hc, 0 } });
            capriata.corrSupdx.pl = sagoma_trave(new double[,] { { L, hc, 0 }, { xd, zd, 0 }, { xd, zd - hd, 0 }, { L - Math.Min(hd / tdx, L - xd), hc, 0 } });
            capriata.monaco.pl = sagoma_trave(new double[,] { { xs, hc, 0 }, { xd, hc, 0 }, { xd, zt, 0 }, { xs, zt, 0 } });

            // Axis points are (x, 0, z): the tie at mid-height, the rafters from the tie top to
            // their top at the post face, the king post along x = xa.
            capriata.corrInf.Pin = new double[] { 0, 0, hc / 2.0 };
            capriata.corrInf.Pfin = new double[] { L, 0, hc / 2.0 };
            capriata.corrSupsx.Pin = new double[] { 0, 0, hc };
            capriata.corrSupsx.Pfin = new double[] { xs, 0, zs };
            capriata.corrSupdx.Pin = new double[] { L, 0, hc };
            capriata.corrSupdx.Pfin = new double[] { xd, 0, zd };
            capriata.monaco.Pin = new double[] { xa, 0, hc };
            capriata.monaco.Pfin = new double[] { xa, 0, zt };
            // Member lengths are then recomputed from these points.
            foreach (clTrave t in capriata.travi) t.calcola_L_daPunti();
        }

        // polilinea chiusa della sagoma di un'asta (non resta nel disegno)
        private vdPolyline sagoma_trave(double[,] vertici)
        {
            // Added only to build the polyline and erased at once; callers read the returned
            // object's VertexList afterwards.
            vdPolyline pl = VD1.ActiveDocument.Entities.AddPolyLine(vertici);
            pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            pl.Erase();
            return pl;
        }

        /// <summary>
        /// blocco 3D della capriata: ogni asta presente estrusa per la sua larghezza b (disegna_trave_blk_sagomato),
        /// centrata sulla catena; le aste danno il Volume della capriata
        /// </summary>
        public vdBlock disegna_capriata_3D_blk(clCapriata capriata)
        {
            // The truss block is rebuilt from scratch at each call.
            vdBlock blk = VD1.ActiveDocument.Blocks.FindName(capriata.blkname);
            if (blk != null) blk.Erase();
            blk = VD1.ActiveDocument.Blocks.Add(capriata.blkname, new double[3]);
            foreach (clTrave t in capriata.travi)
            {
                // Absent members and members without a shape are skipped, so
                // calcola_geometria_capriata must run first for members to appear.
                if (t.esiste != 1 || t.pl == null) continue;
                // Each member block is erased before disegna_trave_blk_sagomato recreates it.
                vdBlock bt = VD1.ActiveDocument.Blocks.FindName(t.blkname);
                if (bt != null) bt.Erase();
                disegna_trave_blk_sagomato(t);
                // A z offset of (tie width − member width)/2 centres every member on the tie
                // beam's width.
                blk.InsertBlock(new double[] { 0, 0, (capriata.corrInf.b - t.b) / 2.0 }, t.blkname, 1.0, 1.0, 0.0);
            }
            return blk;
        }

        /// <summary>
        /// blocco della sezione 2D della copertura (schema): le aste della capriata, se presente, nel piano
        /// x = 0 (lato sx) .. larghezza (lato dx), y dall'intradosso della catena
        /// </summary>
        public vdBlock disegna_coperturalegno_2D_blk(clCoperturaLegno copertura, string nome)
        {
            // Roof and truss geometry are recomputed first, so the member polylines read below are
            // current.
            calcola_geometria_coperturalegno(copertura);
            calcola_geometria_capriata(copertura.capriata);
            vdBlock blk = VD1.ActiveDocument.Blocks.FindName(nome);
            if (blk != null) blk.Erase();
            blk = VD1.ActiveDocument.Blocks.Add(nome, new double[3]);
            // Without a truss the block is returned empty.
            if (copertura.capriata_esiste == 1)
            {
                foreach (clTrave t in copertura.capriata.travi)
                {
                    if (t.esiste != 1) continue;
                    // The shapes come from calcola_geometria_capriata just above; members with
                    // esiste other than 1 are skipped.
                    vdPolyline pl = blk.AddPolyLine(t.pl.VertexList);
                    pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                    pl.PenColor.StringValue = t.colorstring;
                }
            }
            return blk;
        }

        // Stampa > DXF: il disegno di VD1 in un file DXF
        private void stampa_DXF()
        {
            // An empty name stops the export.
            string nomefile = file_salva_con_nome("dxf", Progetto.DirWork, "");
            if (nomefile == "") return;
            // SaveAs reports failure through its return value, which is shown as a message.
            if (!VD1.ActiveDocument.SaveAs(nomefile)) System.Windows.Forms.MessageBox.Show("Impossibile salvare il file \n" + nomefile);
        }

        #region viste e zoom

        private void set_vista(string vista)
        {
            // Stores the view and ticks only the matching toolbar button; VROT ticks none of the
            // three.
            Vis3D = vista;
            VISW.Checked = vista == "VISW";
            VFRONT.Checked = vista == "VFRONT";
            VLEFT.Checked = vista == "VLEFT";
            VD1.CommandAction.View3D(vista);
            VD1.Refresh();
        }

        private void VISW_Click(object sender, EventArgs e) { set_vista("VISW"); }
        private void VFRONT_Click(object sender, EventArgs e) { set_vista("VFRONT"); }
        private void VLEFT_Click(object sender, EventArgs e) { set_vista("VLEFT"); }
        private void vISWToolStripMenuItem_Click(object sender, EventArgs e) { set_vista("VISW"); }
        private void vROTToolStripMenuItem_Click(object sender, EventArgs e) { set_vista("VROT"); }
        private void wIREToolStripMenuItem_Click(object sender, EventArgs e) { set_render("WIRE"); }
        private void sHADEONToolStripMenuItem_Click(object sender, EventArgs e) { set_render("SHADEON"); }
        private void rENDERToolStripMenuItem1_Click(object sender, EventArgs e) { set_render("RENDER"); }

        private void zoome_Click(object sender, EventArgs e)
        {
            VD1.CommandAction.Zoom("E", 0, 0);
            VD1.Refresh();
        }

        private void tsbLzoomw_Click(object sender, EventArgs e)
        {
            VD1.CommandAction.Zoom("W", null, null);
        }

        // clip in pianta: i due clic successivi su VD1 danno gli angoli della finestra (VD1_Click)
        private void tsb_clipXY_Click(object sender, EventArgs e)
        {
            // A new empty list arms the two-click capture handled in VD1_Click.
            clip_punti = new List<double[]>();
            tsMsgBottom.Text = "clip in pianta: indicare i due angoli della finestra";
        }

        private void tsb_clipXY_No_Click(object sender, EventArgs e)
        {
            // An empty BoxClipXY makes the redraw show the whole plan.
            BoxClipXY = new double[0];
            clip_punti = null;
            disegna_struttura();
        }

        // clic sinistro su VD1: angolo della finestra di clip richiesta, altrimenti l'elemento indicato nella griglia
        private void VD1_Click(object sender, _DVdrawEvents_LeftMouseButtonDownEvent e)
        {
            double[] p = { e.xPos, e.yPos, e.zPos };
            // While capture is armed, clicks only collect corners and never pick entities.
            if (clip_punti != null)
            {
                clip_punti.Add(p);
                if (clip_punti.Count < 2) return;
                double[] a = clip_punti[0];
                // Corners are normalised to min/max, so either diagonal works; e.g. clicks at
                // (500, 100) and (200, 400) give {200, 100, 500, 400}.
                BoxClipXY = new double[] { Math.Min(a[0], p[0]), Math.Min(a[1], p[1]), Math.Max(a[0], p[0]), Math.Max(a[1], p[1]) };
                clip_punti = null;
                tsMsgBottom.Text = "";
                disegna_struttura();
                return;
            }
            // Otherwise the entity under the point is picked and its label shown.
            vdFigure fig = VD1.ActiveDocument.Get3dEntityFromPOINT(p);
            if (fig == null) return;
            tsMsgBottom.Text = fig.Label;
            // Labels of the form "type-number", such as "volta-3", open that item in the property
            // grid; other labels are only shown.
            string[] s = fig.Label.Split('-');
            int n;
            if (s.Length == 2 && int.TryParse(s[1], out n)) PG1_compila(s[0], n);
        }

        private void VD1_CoordMouseMove_2(object sender, _DVdrawEvents_CoordMouseMoveEvent e)
        {
            VD1_CoordMouseMove_1(sender, e);
        }

        #endregion
    }
}
