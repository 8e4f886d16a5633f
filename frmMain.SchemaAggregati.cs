/*
 * Draws, in the VD1 control, a 2D cross-section schema of the wall line that holds the selected
 * wall PareteX. Each wall sharing its filoIn and filoFin is drawn with plaster, a height dimension
 * and data texts, followed by the detachment lines, slabs, vaults, timber roofs and tie rods
 * attached to it, and finally the load arrows of the primary walls. Each element is built as a
 * named block in absolute coordinates and inserted at the point p, which has to be (0,0) at every
 * insertion and move. Texts for walls lower than 200 collect in the shared block blk2, stacked
 * downward from its current bounding box; after the wall loop it is framed and placed below the
 * section. The method clears the drawing and recomputes the structure data first, so each call
 * redraws from scratch.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Collections.Generic;

namespace elraTro
{
public partial class frmMain : System.Windows.Forms.Form
{
 /// <summary>
 /// Redraws the whole schema. dati turns every optional data text on, even when the
 /// tsLeft_Schema_txtdati toggle is off. allineamento, when 0, is taken from PareteX. A nonzero
 /// allineamento with PareteX null passes the first check, but the method then ends once
 /// pareti_filo comes out empty, after the drawing has already been cleared.
 /// </summary>
 public void disegna_schema_aggregati(bool dati, int allineamento)
    {
        // Without a selected wall there is no allineamento to fall back on, so the user is asked
        // to pick one and the drawing is neither cleared nor redrawn.
        if (allineamento == 0 && PareteX == null)
        {
            MessageBox.Show("Selezionare una parete o un allinemento");
            return;
        }
        int ii = 0;
        double[] p = new double[2];  // POINT
        double[] p0 = new double[2];  // POINT
        double[] p3 = new double[2];  // POINT
        double[] p4 = new double[2];  // POINT
        double[] p5 = new double[2];  // POINT
        double[] p8 = new double[2];  // POINT
        // escursione is still 40 when offset_notevole is computed below. It is set to 30 only
        // later, inside the blk_vincolo construction, so that change does not move the wall
        // labels.
        double escursione = 40;
        double v = 0;
        double[] point;
        double[] p_tmp = new double[2]; // POINT pincipale di accumulo
        double[] p_tmp2;
        double[] p_pos1 = new double[2]; // POINT dimensioni
        double[] p_pos2 = new double[2]; // POINT dimensioni
        double[] p_base = new double[2]; // POINT dimensioni
        // Supplies the random hatch colours for the sub-polygons of a selected detachment line;
        // each RGB component comes from Next(0, 250), so it ranges from 0 to 249.
        System.Random myRandom = new System.Random();
        string descrizione = "";

        double offset_quote = (double)Settings.Schema_W_diagrammi, offset_notevole = 0;
        double offset_parete = 0;

        double ls;
        double ltmp;
        double dz;
        double v0, v2;
        double[,] arrai;
        double[,] arraii;

        if (allineamento == 0)
        {
            allineamento = PareteX.allineamento;
        }

        offset_quote = (double)Settings.Schema_W_diagrammi;
        // The diagram strip width counts only when the diagram toggle is on and there are
        // verifiche to plot; otherwise it drops to 0, so the labels are not pushed right for an
        // empty column.
        if (!(tsLeft_Schema_diagrammi.Checked) || verifiche.Count == 0)
        {
            offset_quote = (double)0.0;
        }

        // offset_notevole is the extra horizontal gap for the wall description labels: with
        // escursione 40 and a Schema_W_diagrammi of 100 the labels shift by 140, or by 40 when the
        // diagram column is off.
        offset_notevole = escursione;
        offset_notevole += offset_quote;

        VDProLib5.vdInsert box_inserimento;
        VDProLib5.vdBlock blk;
        VDProLib5.vdBlock blk2;
        VDProLib5.vdBlock blk3;
        VDProLib5.vdBlock blk_linea;
        VDProLib5.vdBlock blk_solaio;
        VDProLib5.vdBlock blk_volta;
        VDProLib5.vdBlock blk_copertura;
        VDProLib5.vdBlock blk_tirante;
        VDProLib5.vdBlock blk_carichi;
        VDProLib5.vdPolyline pl_aux;
        VDProLib5.vdPolyline pl_ag;
        VDProLib5.vdRect rect;
        VDProLib5.vdLine lineaAg;
        double[] p_auxEnt, p_auxEnt2;
        double[] p_offset_y;
        VDProLib5.vdText vd1_text;
        int h_txt = 0;
        int offset_txt = 0;
        // Dimension style for the wall height dimensions: 12-unit text, small arrows, extension
        // lines starting 30 off the measured points, and zero decimal precision, so heights show
        // as whole numbers.
        VDProLib5.vdDimstyle vdstile = VD1.ActiveDocument.DimStyles.Add("stiledim");
        vdstile.DimTol = false;
        vdstile.ArrowSize = 1.0;
        vdstile.TextHeight = (double)12;
        vdstile.TextHorRotation = VDProLib5.VdConstDimTextHorRot.vdRotatedHorizontal;
        vdstile.ExtLineDist1 = (double)30;
        vdstile.ExtLineDist2 = (double).01;
        vdstile.DecimalPrecision = (short)0;
        // offset_txt is the line pitch for every stacked text: with Schema_h_testi 10, each new
        // line sits 15 below the previous one.
        h_txt = Settings.Schema_h_testi;
        offset_txt = h_txt + 5;

        // Order matters here. The drawing is cleared before anything is added, and
        // Calcola_dati_struttura runs before any text is built, because the labels read per-wall
        // values such as Gy, Pai, SRvi and eccSRvi.
        clear_VD1();
        Calcola_dati_struttura();

        // The restraint symbol block is defined only the first time; if the document already holds
        // blk_vincolo, its geometry is left as it is.
        blk = VD1.ActiveDocument.Blocks.FindName("blk_vincolo");
        if (blk == null)
        {
            escursione = 30;
            dz = escursione / 5;
            blk = VD1.ActiveDocument.Blocks.Add("blk_vincolo", p);
            // tmparr1 rows are (0,0), (30, 30·tan 30°) ≈ (30, 17.32), (30, −17.32), and a last row
            // left at (0,0). The polyline therefore closes back to the tip as a triangle pointing
            // at the origin.
            double[,] tmparr1;
            tmparr1 = new double[4, 2];
            tmparr1[1, 0] = escursione;
            tmparr1[1, 1] = escursione * Math.Tan(PI / 6);
            tmparr1[2, 0] = escursione;
            tmparr1[2, 1] = -escursione * Math.Tan(PI / 6);
            pl_ag = blk.AddPolyLine((object)tmparr1);
            // Hatch strokes along the triangle base start at (30, −15); each stroke runs to x 37.5
            // and 10 lower. y steps by dz 6 while below 16, giving strokes at −15, −9, −3, 3, 9
            // and 15, six in all.
            p4[0] = escursione;
            p4[1] = -escursione / 2;
            p3[0] = p4[0] + escursione / 4;
            while (p4[1] < escursione / 2 + 1)
            {
                p3[1] = p4[1] - escursione / 3;
                lineaAg = blk.AddLine((object)p4, (object)p3);
                p4[1] = p4[1] + dz;
            }
        }

        // Collects every wall in pareti whose filoIn and filoFin both match the selected wall's,
        // so the schema shows all walls stacked on that line, not only the picked one; PareteX
        // itself qualifies when it is in pareti.
        List<clParete> pareti_filo = new List<clParete>();
        if (PareteX != null)
        {
            foreach (var pp in pareti)
            {
                if (pp.filoFin == PareteX.filoFin && pp.filoIn == PareteX.filoIn)
                {
                    pareti_filo.Add(pp);
                }
            }
        }
        // Nothing matched, or PareteX was null: the method stops here and the cleared drawing
        // stays empty.
        if (pareti_filo.Count == 0)
        {
            return;
        }

        // Multiplying by zero keeps offset_parete at 0, so every wall rectangle starts at dyi −
        // s/2 and is centred on dyi.
        offset_parete = pareti_filo[0].s / 2 * 0;
        // blk2 is shared by all walls in the loop: balloon texts of low walls are appended below
        // its current bounding box, and the block is framed and inserted only after the loop.
        blk2 = VD1.ActiveDocument.Blocks.Add("AuxTextblk", p);
        // è importante utilizzare non la parete selezionata, ma quella filopar a cui appartiene, 
        // in quanto si dovranno disegnare tutti gli elementi che vi appartengono
        foreach (var pp_o in pareti_filo)
        {
            // disegno ogni parete nello schema
            blk = VD1.ActiveDocument.Blocks.Add(pp_o.blkname, p);
            // p4 is the wall's lower-left corner, e.g. dyi 0, s 30 and z 300 give (−15, 300). p5
            // keeps a copy because p4 is reused as a text cursor, and the slab placement later
            // needs the original corner.
            p4[0] = pp_o.dyi - pp_o.s / 2 + offset_parete;
            p4[1] = pp_o.z;
            p5[0] = p4[0];
            p5[1] = p4[1];
            // The rectangle covers h plus colmo_h, so a wall with a ridge part is drawn to its
            // full height, while the dimension below measures h only.
            rect = blk.AddRect(p4, pp_o.s, pp_o.h + pp_o.colmo_h);
            rect.FillBkColor.StringValue = pp_o.materiale.pencolor;
            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
			if (Settings.Schema_disegna_forze)
			{
				rect.FillMode = VDProLib5.VdConstFill.VdFillModeNone;
			}

            // A dashed line across the thickness at height h marks where the ridge part colmo_h
            // begins.
            if (pp_o.colmo_h > 0)
            {
                p3[0] = p4[0];
                p3[1] = p4[1] + pp_o.h;
                p8[0] = p3[0] + pp_o.s;
                p8[1] = p3[1];
                lineaAg = blk.AddLine(p3, p8);
                lineaAg.PenStyle = VDProLib5.VdConstPen.vdPenTrattoTratto;
            }
            p_pos1[0] = p4[0] + pp_o.s + 20;
            p_pos1[1] = p4[1];
            p_pos2[0] = p_pos1[0];
            p_pos2[1] = p_pos1[1] + pp_o.h;
            p_base[0] = p_pos1[0] + 50;
            if (dati || tsLeft_Schema_txtdati.Checked)
            {
                blk.AddDimAligned(p_pos1, p_pos2, p_base);
            }
            // Plaster strip of thickness s_intonaco. lato_intonaco 0 or 2 puts it on the right
            // face (x + s) and 1 on the left face (x − s_intonaco); any other value leaves it at
            // the wall's left corner.
            if (pp_o.s_intonaco > 0)
            {
                double s_intonaco = pp_o.s_intonaco;
                point = new double[2];
                point[0] = p4[0];
                point[1] = p4[1];
                if (pp_o.lato_intonaco == 0 || pp_o.lato_intonaco == 2)
                {
                    point[0] = point[0] + pp_o.s;
                }
                if (pp_o.lato_intonaco == 1)
                {
                    point[0] = point[0] - pp_o.s_intonaco;
                }
                rect = blk.AddRect(point, s_intonaco, pp_o.h + pp_o.colmo_h);
                // The plaster colour is read from the pen colour of the "intonaco" layer, so that
                // layer has to exist in the document.
                rect.FillBkColor.StringValue = VD1.ActiveDocument.Layers.FindName("intonaco").PenColor.StringValue;
                rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchFDiagonal;
                // For plaster on both faces, the right strip just drawn is copied and moved by −(s
                // + s_intonaco). With p4 x −15, s 30 and s_intonaco 2, the original sits at 15 and
                // the copy at −17, flush with the left face.
                if (pp_o.lato_intonaco == 2)
                {
                    p_tmp2 = new double[2];
                    p_tmp2[0] = point[0] - pp_o.s - s_intonaco;
                    p_tmp2[1] = point[1];
                    rect = (VDProLib5.vdRect)blk.Last.Copy();
                    blk.AddItem((VDProLib5.vdFigure)rect);
                    blk.Last.Move(point, p_tmp2);

                }
            }
            // Switching the active layer here puts the centroid marker and the following texts on
            // Layer_testi.
            VD1.ActiveDocument.ActiveLayer = Layer_testi;
            // The centroid marker sits at mid-thickness, at z + Gy plus the first load's eccV
            // times s. This reads carichi[0], so every wall drawn needs at least one load entry.
            p4[0] = p4[0] + pp_o.s / 2;
            p4[1] = p4[1] + pp_o.Gy + pp_o.carichi[0].eccV * pp_o.s;
            blk.AddCircle(p4, 2);
            if (tsLeft_Schema_txtdati.Checked || dati)
            {
                vd1_text = blk.AddText("Yg" + pp_o.numero.ToString(), p4, h_txt);
            }
            // Label cursor: at 4/5 of the wall height, shifted right by twice the first wall's
            // thickness plus offset_notevole, e.g. 2·30 + 40 = 100 beyond mid-thickness.
            p4[1] = pp_o.z + pp_o.h * 4 / 5;
            p4[0] = p4[0] + pareti[0].s * 2 + offset_notevole;
            descrizione = "parete " + pp_o.numero.ToString();
            if (tsLeft_Schema_txtdati.Checked || dati)
            {
                vd1_text = blk.AddText(descrizione, p4, h_txt);
            }

            p_auxEnt = new double[2];
            p_auxEnt[0] = 0;
            p_auxEnt[1] = 0;
            // Walls under 200 get their data in the blk2 balloon. Taller walls get the text
            // stacked downward from the label cursor p4, inside the wall's own block.
            if (pp_o.h < 200)
            {
                // dati parete in baloon
                p_auxEnt2 = (double[])blk2.GetBoundingBox();
                p_auxEnt = new double[2];
                p_auxEnt[1] = p_auxEnt2[1] - offset_txt;
                // The "parete N" heading goes into the balloon whatever the values of dati and the
                // text toggle; the double step after it leaves one blank line.
                vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

				p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "geometria: s = " + pp_o.s.ToString() + " cm ; Hinterp = " + pp_o.h + " cm; quota = " + pp_o.z.ToString() + " cm; scost.trasv = " + pp_o.dyi.ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "materiale: " + pp_o.materiale.descrizione;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "carichi:";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                // Load lines are indented by 10; the results section later moves back by 10.
                p_auxEnt[0] = p_auxEnt[0] + 10;
                descrizione = "peso : " + Math.Round(pp_o.carichi[0].Tot_pproprio, 2).ToString() + " + perm. " + Math.Round(pp_o.carichi[0].Tot_permanenente, 2).ToString() + " " + kNg;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                // v sums the permanent and variable slab loads carried by this wall for the slab
                // line.
                v = pp_o.carico_solaio_perm;
                v = v + pp_o.carico_solaio_var;
                descrizione = "solaio : " + Math.Round(v, 2).ToString() + " " + kNg + " | eccS " + Math.Round(pp_o.ecc_solaio, 2).ToString() + " cm";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                // Seismic masses are printed only in the balloon layout.
                descrizione = "masse sismiche : Pai (dirette) " + Math.Round(pp_o.Pai, 2).ToString() + " | Pnai (indirette)" + Math.Round(pp_o.Pnai, 2).ToString() + " | fi (equilibr.) " + Math.Round(pp_o.fi, 2).ToString() + " " + kNg;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }

            }
            else
            {
                // Tall walls: stepping two pitches down from the "parete N" label leaves a blank
                // line before the geometry text.
                p4[1] = p4[1] - offset_txt;
                p4[1] = p4[1] - offset_txt;

                descrizione = "geometria: s = " + pp_o.s.ToString() + " cm ; Hinterp = " + pp_o.h + " cm; quota = " + pp_o.z.ToString() + " cm; scost.trasv = " + pp_o.dyi.ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                descrizione = "materiale: " + pp_o.materiale.descrizione;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                descrizione = "carichi:";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                p4[0] = p4[0] + 10;
                descrizione = "peso : " + Math.Round(pp_o.carichi[0].Tot_pproprio, 2).ToString() + " + perm. " + Math.Round(pp_o.carichi[0].Tot_permanenente, 2).ToString() + " " + kNg;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                v = pp_o.carico_solaio_perm;
                v = v + pp_o.carico_solaio_var;

            }

            // linee di distacco
            foreach (clLineaDistacco linea in LineeDistacco)
            {
                calcola_masse_lineadistacco(linea);
                descrizione = "lineadistacco-" + linea.numero.ToString();
                blk_linea = VD1.ActiveDocument.Blocks.Add(descrizione, p);
                // The block copies the line's vertex list. Lines with allineamento 3 get the
                // dash-dot pen with a linetype scale of 10.
                pl_aux = blk_linea.AddPolyLine(linea.pl.VertexList);
                pl_aux.PenColor.StringValue = linea.colore;
                if (linea.allineamento == 3)
                {
                    pl_aux.PenStyle = VDProLib5.VdConstPen.vdPenTrattoPuntoVirgola;
                    pl_aux.LineTypeScale = 10;
                }
                blk_linea.Label = descrizione;
                // When the tree selection's tag equals this block's label, the line's sub-polygons
                // are added straight to the document entities, closed and hatched in a random
                // colour. Each vertex is numbered in text of height 10, and each mass gets its
                // weight (one decimal) and a radius-2 circle at its point Pg.
                if (TV1.SelectedNode != null && TV1.SelectedNode.Tag.ToString() == descrizione)
                {
                    foreach (var po in linea.polilinee)
                    {
                        pl_aux = VD1.ActiveDocument.Entities.AddPolyLine(po.VertexList);
                        pl_aux.Flag = VDProLib5.VdConstPlineFlag.vdPlFlagPolyLineClosed;
                        pl_aux.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
                        VDProLib5.vdColor cc_tmp = pl_aux.FillColor;
                        cc_tmp.StringValue = "(" + myRandom.Next(0, 250) + "," + myRandom.Next(0, 250) + "," + myRandom.Next(0, 250) + ")";

                        for (ii = 0; ii < po.GetNumVerticies(); ii++)
                        {
                            // GetVertexAt takes a short index, so ii goes through its string form
                            // into short.Parse. An index above 32767 makes the parse throw an
                            // OverflowException.
                            vd1_text = VD1.ActiveDocument.Entities.AddText(ii.ToString(), po.GetVertexAt(short.Parse(ii.ToString())), 10);
                        }

                        if (linea.allineamento == 3)
                        {
                            pl_aux.PenStyle = VDProLib5.VdConstPen.vdPenTrattoPuntoVirgola;
                            pl_aux.LineTypeScale = 10;
                        }
                    }
					
					foreach (var msc in linea.masse)
                    {
                        p4 = msc.Pg;
                        vd1_text = VD1.ActiveDocument.Entities.AddText(Math.Round(msc.peso, 1).ToString(), p4, (double)20.0);
                        VD1.ActiveDocument.Entities.AddCircle(p4, (double)2.0);
                    }
                }


                // inserimento
                box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_linea.Name, (double)1, (double)1, (double)0);
                box_inserimento.Label = blk_linea.Name;
                box_inserimento.Invalidate();
            }
            // carichi ...
            foreach (var mmm in pp_o.carichi)
            {
                // Loads numbered above 3 are listed one per line below the cursor p4. The value
                // combines self weight, permanent, variable times psi and snow times psi_neve,
                // e.g. 2 + 1 + 3·0.3 + 1·0.5 = 4.4. In the balloon layout p4 is still at the wall
                // label, so these lines go under it.
                if (mmm.numero > 3)
                {
                    p4[1] = p4[1] - offset_txt;
                    descrizione = mmm.descrizione + " : " + Math.Round(mmm.Tot_pproprio + mmm.Tot_permanenente + mmm.Tot_variabile * mmm.psi + mmm.Tot_neve * mmm.psi_neve, 2).ToString() + kNg + " | eccV " + Math.Round(mmm.eccV, 2).ToString();
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        vd1_text = blk.AddText(descrizione, p4, h_txt);
                    }
                }
            }

            if (pp_o.h < 200)
            {
                // dati parete in baloon
                p_auxEnt2 = (double[])blk2.GetBoundingBox();
                p_auxEnt = new double[2];
                p_auxEnt[0] = p_auxEnt2[0];
                p_auxEnt[1] = p_auxEnt2[1] - offset_txt;
                p_auxEnt[0] = p_auxEnt[0] - 10;
				p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "risultanti azioni statiche :";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "Rvi: " + Math.Round(pp_o.Rvi, 2).ToString() + " | eccRvi: " + Math.Round(pp_o.eccRvi, 2).ToString() + " | Roi: " + Math.Round(pp_o.Roi, 2).ToString() + " | eccRoi: " + Math.Round(pp_o.HRoi, 2).ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "SRvi: " + Math.Round(pp_o.SRvi, 2).ToString() + " | eccSRvi: " + Math.Round(pp_o.eccSRvi, 2).ToString() + " | SRoi: " + Math.Round(pp_o.SRoi, 2).ToString() + " | eccSRoi: " + Math.Round(pp_o.HSRoi, 2).ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                descrizione = "s_compresso: " + Math.Round(pp_o.s_compresso, 2).ToString();
                // Edge stresses of the section by N/(b·s) ± N·e/(b·s²/6), with N = SRvi and e =
                // eccSRvi, shown ×1000. Example: SRvi 60000, b 100, s 30, e 5 give 20 + 20 = 40
                // and 20 − 20 = 0, printed as 40000 and 0. A zero b or s gives Infinity or NaN
                // text rather than an exception.
                v = (pp_o.SRvi) / (pp_o.b * pp_o.s);
                v = v + pp_o.SRvi * pp_o.eccSRvi / (pp_o.b * pp_o.s * pp_o.s / 6);
                descrizione = descrizione + " | xc = " + Math.Round(1000 * v, 2).ToString();

                v = (pp_o.SRvi) / (pp_o.b * pp_o.s);
                v = v - pp_o.SRvi * pp_o.eccSRvi / (pp_o.b * pp_o.s * pp_o.s / 6);
				descrizione = descrizione + " | xt = " + Math.Round(1000 * v, 2).ToString() + " N/cm2";

                descrizione = descrizione + " | eccXci = " + Math.Round(pp_o.eccXci, 2).ToString() + " cm2";

                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
                p_auxEnt[1] = p_auxEnt[1] - offset_txt;

                // Only vincolata equal to 1 prints SI; any other value prints NO.
                descrizione = "vincolata in testa: NO";
                if (pp_o.vincolata == 1)
                {
                    descrizione = "vincolata in testa: SI";
                }
				if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk2.AddText(descrizione, p_auxEnt, h_txt);
                }
            }
            else
            {
                // The same result lines for tall walls, written into the wall block at the cursor
                // p4, first undoing the 10-unit indent of the load lines.
                p4[0] = p4[0] - 10;
                p4[1] = p4[1] - offset_txt;
                descrizione = "risultanti azioni statiche :";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                descrizione = "Rvi: " + Math.Round(pp_o.Rvi, 2).ToString() + " | eccRvi: " + Math.Round(pp_o.eccRvi, 2).ToString() + " | Roi: " + Math.Round(pp_o.Roi, 2).ToString() + " | eccRoi: " + Math.Round(pp_o.HRoi, 2).ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                descrizione = "SRvi: " + Math.Round(pp_o.SRvi, 2).ToString() + " | eccSRvi: " + Math.Round(pp_o.eccSRvi, 2).ToString() + " | SRoi: " + Math.Round(pp_o.SRoi, 2).ToString() + " | eccSRoi: " + Math.Round(pp_o.HSRoi, 2).ToString();
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
				p4[1] = p4[1] - offset_txt;

                descrizione = "s_compresso: " + Math.Round(pp_o.s_compresso, 2).ToString();
                v = (pp_o.SRvi) / (pp_o.b * pp_o.s);
                v = v + pp_o.SRvi * pp_o.eccSRvi / (pp_o.b * pp_o.s * pp_o.s / 6);
                descrizione = descrizione + " | xc = " + Math.Round(1000 * v, 2).ToString();

                v = (pp_o.SRvi) / (pp_o.b * pp_o.s);
                v = v - pp_o.SRvi * pp_o.eccSRvi / (pp_o.b * pp_o.s * pp_o.s / 6);
				descrizione = descrizione + " | xt = " + Math.Round(1000 * v, 2).ToString() + " N/cm2";

                descrizione = descrizione + " | eccXci = " + Math.Round(pp_o.eccXci, 2).ToString() + " cm2";
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }
                p4[1] = p4[1] - offset_txt;

                descrizione = "vincolata in testa: NO";
                if (pp_o.vincolata == 1)
                {
                    descrizione = "vincolata in testa: SI";
                }
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    vd1_text = blk.AddText(descrizione, p4, h_txt);
                }

            }
            // if solaio è collegato alla parete in esame allora disegnalo
            // DISEGNA SOLAI
            blk3 = VD1.ActiveDocument.Blocks.FindName("Hblocksolaio"); 
            if (blk3 == null)
            {
            p[0] = 0;
            p[1] = 0;
            VD1.ActiveDocument.ActiveLayer = "0";
            blk3 = VD1.ActiveDocument.Blocks.Add("Hblocksolaio", p);
            p0[0] = (double)(0 + 5);
            p0[1] = 0;
            blk3.AddLine(p, p0);
            // The pattern holds a 40×24 box with a connecting line and a diagonal, plus two 52×5
            // strips at y 30 and 35 with opposite hatches. Its overall height of 40 matches the
            // divisor of hatchScale below, so a 20-high slab scales the pattern by 0.5.
            blk3.AddRect(p0, 40, 24);
            p[0] = 0 + 45;
            p[1] = 24;
            blk3.AddLine(p, p0);
            // traccia disposizione travetti
            p[0] = (double)(0);
            p0[0] = (double)(0 + + 52);
            p[1] = (double)(0 + 30);
            p0[1] = (double)(0 + 30);
            rect = blk3.AddRect(p, 52, 5);
            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
            p[1] = (double)(0 + 35);
            p0[1] = (double)(0 + 35);
            rect = blk3.AddRect(p, 52, 5);
            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchFDiagonal;
			
            p[0] = (double)(0);
            p[1] = (double)(0);
            }
            // Only slabs resting on this wall, as pareteIn or pareteFin, are drawn, each in its
            // own block named blkname.
            foreach (clSolaio solaio in solai)
            {
                if ((solaio.pareteIn == pp_o.numero) || (solaio.pareteFin == pp_o.numero))
                {
                    blk_solaio = VD1.ActiveDocument.Blocks.Add(solaio.blkname, p);
                    // Horizontal start of the slab from the wall's left corner p5: with verso 1 it
                    // is p5 − base_appoggio − l, with verso −1 it is p5 + base_appoggio. Example:
                    // p5 −15, l 400, base_appoggio 10; verso 1 spans −425 to −25, verso −1 spans
                    // −5 to 395. The 0·dyi term adds nothing.
                    p4[0] = p5[0] + (double)(0) * pp_o.dyi - solaio.base_appoggio * solaio.verso - solaio.l * (solaio.verso + 1) / 2;
                    // A slab not flagged orthogonal ignores base_appoggio: with the same numbers
                    // it spans −415 to −15 or −15 to 385, touching the wall's left face.
                    if (solaio.ortogonale == false)
                    {
                        p4[0] = p5[0] + (double)(0) * pp_o.dyi - solaio.l * (solaio.verso + 1) / 2;
                    }
                    // The slab top is set at the wall top less any estradossato, so the rectangle
                    // hangs down by its depth h.
                    p4[1] = (double)(pp_o.z + pp_o.h - solaio.h - solaio.estradossato);
                    rect = blk_solaio.AddRect(p4, solaio.l, solaio.h);
                    // The solid fill in the slab layer colour is the default. The type checks
                    // below replace it with a hatch for concrete, while timber and steel keep it
                    // and add beams.
                    rect.FillBkColor.RGB = solaio.layer.PenColor.RGB;
                    rect.FillColor.RGB = solaio.layer.PenColor.RGB;
                    rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;

                    if (solaio.ortogonale == true)
                    {
                        if (solaio.tipi[solaio.tipo] == "c.a.")
                        {
                            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchHorizontal;
                        }
                        // For an orthogonal timber slab, a single beam band of depth travi_h runs
                        // along the full length. It is added to the wall block blk, not to
                        // blk_solaio, so it appears with the wall insertion.
                        if (solaio.tipi[solaio.tipo] == "legno")
                        {
                            rect = blk.AddRect(p4, solaio.l, solaio.travi_h);
                            rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                            rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                        }
                        if (solaio.tipi[solaio.tipo].Contains("putrel"))
                        {
                            rect = blk.AddRect(p4, solaio.l, solaio.travi_h);
                            rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                            rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_acciaio").PenColor.StringValue;
                        }
                    }
                    else
                    {
                        if (solaio.tipi[solaio.tipo] == "c.a.")
                        {
							if (Settings.Schema_BlockSezioneSolaio)
                            {
                                rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBlock;
                                rect.hatchBlock = "Hblocksolaio";
                                rect.hatchScale = solaio.h / 40;
                            }
                            else
                            {
                                rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchVertical;
                            }
                        }
                        if (solaio.tipi[solaio.tipo] == "legno")
                        {
                            // Centres the row of timber beams. With l 400, travi_b 12 and
                            // travi_passo 50: floor(388/50) = 7 pitches, leftover 400 − 350 − 12 =
                            // 38, first offset 38/2 − 6 = 13, clamped at 0. Beams then start at
                            // 13, 63, … 363, eight in all, since 413 exceeds 400.
                            v = 0;
                            if (solaio.travi_passo > 0)
                            {
                                v = solaio.l - solaio.travi_b;
                                v = Math.Floor(v / solaio.travi_passo);
                                v = solaio.l - v * solaio.travi_passo - solaio.travi_b;
                                v = v / 2 - solaio.travi_b / 2;
                                v = Math.Max(v, 0);
                            }
                            p_auxEnt[0] = p4[0] + v;
                            p_auxEnt[1] = p4[1];
                            // The travi_passo > 0 test stops a zero or negative pitch from looping
                            // forever; with such a pitch no beam is drawn.
                            while (solaio.travi_passo > 0 && p_auxEnt[0] <= p4[0] + solaio.l)
                            {
                                rect = blk.AddRect(p_auxEnt, solaio.travi_b, solaio.travi_h);
                                rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                                rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                                p_auxEnt[0] = p_auxEnt[0] + solaio.travi_passo;
                            }
                            // The deck board thickness is 5, reduced to h − travi_h when the slab
                            // is deeper than the beams by less than 5 (h 24 with travi_h 20 gives
                            // 4). When h ≤ travi_h it stays 5.
                            v = 5;
                            if (solaio.h > solaio.travi_h)
                            {
                                v = Math.Min(v, solaio.h - solaio.travi_h);
                            }
                            p_auxEnt[0] = p4[0];
                            p_auxEnt[1] = p4[1] + solaio.travi_h;
                            rect = blk.AddRect(p_auxEnt, solaio.l, v);
                            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
                            rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                            rect.FillBkColor.StringValue = rect.FillColor.StringValue;
                            p_auxEnt[0] = p_auxEnt[0] + solaio.travi_passo;

                        }
                        if (solaio.tipi[solaio.tipo].Contains("putrel"))
                        {
                            v = 0;
                            if (solaio.travi_passo > 0)
                            {
                                v = solaio.l - solaio.travi_b;
                                v = Math.Floor(v / solaio.travi_passo);
                                v = solaio.l - v * solaio.travi_passo - solaio.travi_b;
                                v = v / 2 - solaio.travi_b / 2;
                                v = Math.Max(v, 0);
                            }
                            p_auxEnt[0] = p4[0] + v;
                            p_auxEnt[1] = p4[1];
                            while (solaio.travi_passo > 0 && p_auxEnt[0] <= p4[0] + solaio.l)
                            {
                                // Each steel section is built around the origin by SezioneAcciaio,
                                // called once for its vertex list and once for its bulge list, and
                                // then moved from p to the beam position. This relies on p being
                                // (0,0).
                                pl_aux = blk.AddPolyLine(SezioneAcciaio(solaio.sezioneAcciaio, blk, false, solaio).VertexList);
                                pl_aux.BulgeList = SezioneAcciaio(solaio.sezioneAcciaio, blk, false, solaio).BulgeList;
                                pl_aux.Flag = VDProLib5.VdConstPlineFlag.vdPlFlagPolyLineClosed;
                                pl_aux.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                                pl_aux.Thickness = 1;
                                pl_aux.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_acciaio").PenColor.StringValue;
                                pl_aux.PenColor.StringValue = "(0,0,0)";
                                pl_aux.Move(p, p_auxEnt);
                                p_auxEnt[0] = p_auxEnt[0] + solaio.travi_passo;
                            }
                            v = 5;
                            if (solaio.h > solaio.travi_h)
                            {
                                v = Math.Min(v, solaio.h - solaio.travi_h);
                            }
                            p_auxEnt[0] = p4[0];
                            p_auxEnt[1] = p4[1] + solaio.travi_h;
                            rect = blk.AddRect(p_auxEnt, solaio.l, v);
                            rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
                            rect.LayerName = "travi_legno";
                            rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                            rect.FillBkColor.StringValue = rect.FillColor.StringValue;
                            rect.PenColor.StringValue = "(0,0,0)";
                            p_auxEnt[0] = p_auxEnt[0] + solaio.travi_passo;

                        }
                    }

                    // cartiglio
                    descrizione = "";
                    descrizione = "solaio in " + solaio.tipi[solaio.tipo];
                    p4[1] = p4[1] + solaio.h + 20 + offset_txt;
                    p4[0] = p4[0];
                    // If this wall ends lower than the last wall in pareti, and that last wall is
                    // under 70 high, the caption moves below the slab. Subtracting 2h + 20 + 2
                    // pitches takes it from bottom + h + 20 + o to bottom − h − o.
                    if ((pp_o.h + pp_o.z) < pareti[pareti.Count - 1].h + pareti[pareti.Count - 1].z && pareti[pareti.Count - 1].h < 70)
                    {
                        p4[1] = p4[1] - 2 * solaio.h - 20 - 2 * offset_txt;
                    }
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        if (solaio.verso > 0)
                        {
                            vd1_text = blk_solaio.AddText(descrizione, p4, h_txt);
                            vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                        }
                    }
                    descrizione = "";
                    descrizione = "carichi : pp " + solaio.pp.ToString() + " | perm " + solaio.pperm + " | var " + solaio.pvar + " " + kNg + "/mq";
                    descrizione = descrizione + "; psi,var = " + solaio.psi.ToString();
                    p4[1] = p4[1] - offset_txt;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        if (solaio.verso > 0)
                        {
                            vd1_text = blk_solaio.AddText(descrizione, p4, h_txt);
                            vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                        }
                    }
                    descrizione = "";
                    if (solaio.tipi[solaio.tipo].Contains("legno"))
                    {
                        descrizione = "travi " + solaio.travi_b.ToString() + " x " + solaio.travi_h.ToString();
                        descrizione = descrizione + "classe " + solaio.legno_classe + " ";
                        descrizione = descrizione + " passo " + solaio.travi_passo.ToString() + " [cm]";
                    }
                    if (solaio.tipi[solaio.tipo].Contains("putrel"))
                    {
                        descrizione = "travi acciaio " + solaio.sezioneAcciaio + " ";
                        descrizione = descrizione + " passo " + solaio.travi_passo.ToString() + " [cm]";
                    }
           
                    // The beam line drops an extra h below the load line. descrizione stays empty
                    // for slab types other than timber or steel.
                    p4[1] = p4[1] - offset_txt - solaio.h;

                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        if (solaio.verso > 0)
                        {
                            vd1_text = blk_solaio.AddText(descrizione, p4, h_txt);
                            vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                        }
                    }

                    box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_solaio.Name, (double)1, (double)1, (double)0);
                    box_inserimento.Label = blk_solaio.Name;
                    box_inserimento.Invalidate();


                } // se il solaio è appoggiato
            }	// disegna solaio
		// DISEGNA VOLTE	
			p_offset_y = new double[4];
            foreach (clVolta volta in volte)
            {
                if ((volta.pareteIn == pp_o.numero) || (volta.pareteFin == pp_o.numero))
                {
                    // calcola_volta runs before the vault's fields are read for geometry and text.
                    calcola_volta(volta);
                    VD1.ActiveDocument.ActiveLayer = "volta";
                    blk_volta = VD1.ActiveDocument.Blocks.Add(volta.blkname, p);
                    // Local origin of the vault drawing: the wall's left face, lowered from the
                    // wall top by crown rise + fill + thickness + slab. The slab drawn on top
                    // therefore ends exactly at the wall top.
                    p4[0] = (double)(pp_o.dyi - pp_o.s / 2);
                    p4[1] = (double)(pp_o.z + pp_o.h - (volta.h_chiave + volta.h_rinf_chiave + volta.s + volta.s_solaio));

                    double W, s, h_chiave, h_rinf_chiave, s_solaio, s_sin, s_cos;
                    W = volta.W;
                    s = volta.s;
                    h_chiave = volta.h_chiave;
                    h_rinf_chiave = volta.h_rinf_chiave;
                    s_solaio = volta.s_solaio;
                    s_sin = volta.s * Math.Sin(volta.gamma);
                    s_cos = volta.s * Math.Cos(volta.gamma);
                    // superfice arco
                    double[,] matVoltaArco =
                    {
                    { -W / 2, h_chiave, 0.0},
                    { 0.0, 0.0, 0.0},
                    { s_sin, s_cos, 0.0},
                    { -W / 2, h_chiave + s, 0.0},
                    { -W / 2, h_chiave, 0.0}
                    };
                    // Vault ring: from (−W/2, h_chiave) down to the springing at the origin,
                    // across the thickness to (s·sinγ, s·cosγ), back up to the crown at h_chiave +
                    // s, and closed.
                    arrai = matVoltaArco;
                    // superfice di rinfianco
                    double[,] matVoltaR =
                    {
                    { -W / 2, h_chiave+s, 0.0},
                    { s_sin, s_cos, 0.0},
                    { s_sin, h_chiave + s + h_rinf_chiave, 0.0},
                    { -W / 2, h_rinf_chiave+h_chiave+s, 0.0},
                    { -W / 2, h_chiave+s, 0.0}
                    };
                    // Fill above the ring: from the crown extrados down to (s·sinγ, s·cosγ),
                    // straight up to h_chiave + s + h_rinf_chiave, across to −W/2, and closed.
                    arraii = matVoltaR;
                    pl_aux = blk_volta.AddPolyLine((object)arrai);
                    pl_aux.Move(p, p4);
                    // Bulge −tan(γ/4) on segment 0 and +tan(γ/4) on segment 2 turn both long sides
                    // into arcs of angle γ, following the usual polyline bulge rule; for γ = 90°
                    // that is ±0.414. Entries 1 and 3 stay 0, so those segments are straight.
                    p_offset_y[0] = -Math.Tan(volta.gamma / 4);
                    p_offset_y[2] = Math.Tan(volta.gamma / 4);
                    pl_aux.BulgeList = (object)p_offset_y;
                    pl_aux.FillColor.StringValue = "(255,191,128)";
                    pl_aux.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                    pl_aux = blk_volta.AddPolyLine((object)arraii);
                    pl_aux.Move(p, p4);
                    // The fill's first segment runs along the extrados opposite to the ring's
                    // third segment, so it takes the negated bulge and traces the same arc. Entry
                    // 2 is cleared because p_offset_y still holds the ring's values.
                    p_offset_y[1] = 0.0;
                    p_offset_y[3] = 0.0;
                    p_offset_y[2] = 0.0;
                    p_offset_y[0] = -Math.Tan(volta.gamma / 4);
                    pl_aux.BulgeList = (object)p_offset_y;
                    pl_aux.FillColor.StringValue = "(216,216,216)";
                    pl_aux.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                    // superfice di solaio
                    p_pos1[0] = -W / 2;
                    p_pos1[1] = h_chiave + h_rinf_chiave + s;
                    // The slab over the vault starts at x −W/2, spans W/2 + s·sinγ and sits on top
                    // of the fill.
                    rect = blk_volta.AddRect(p_pos1, W / 2 + s_sin, s_solaio);
                    rect.Move(p, p4);
                    rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchBDiagonal;
                    rect.FillBkColor.StringValue = "(132,159,202)";
                    rect.FillColor.StringValue = "(250,250,250)";

                    box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_volta.Name, (double)1, (double)1, (double)0);
                    box_inserimento.Label = blk_volta.Name;
                    box_inserimento.Invalidate();

                    descrizione = "";
                    descrizione = "volta in muratura ";
                    // The vault caption sits above the slab, at 20 + three pitches plus crown
                    // rise, fill and slab above the local origin, centred at half the span L left
                    // of the wall face.
                    p4[1] = p4[1] + 20 + 3 * offset_txt + volta.h_chiave + volta.h_rinf_chiave + volta.s_solaio;
                    p4[0] = p4[0] - volta.L / 2;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        vd1_text = blk_volta.AddText(descrizione, p4, h_txt);
                        vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                    }
                    descrizione = "";
                    descrizione = "carichi: perm. " + volta.carico_perm.ToString() + " | var. " + volta.carico_var.ToString() + " " + kNg + "/m2 | psi, var. " + volta.carico_psi.ToString();
                    p4[1] = p4[1] - offset_txt;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        vd1_text = blk_volta.AddText(descrizione, p4, h_txt);
                        vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                    }
                    descrizione = "";
                    descrizione = "spinte all'imposta: Foriz. " + Math.Round(volta.Fo_imposta, 1).ToString() + " | Fvert " + Math.Round(volta.Fv_imposta, 1).ToString() + " " + kNg;
                    p4[1] = p4[1] - offset_txt;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        vd1_text = blk_volta.AddText(descrizione, p4, h_txt);
                        vd1_text.HorJustify = VDProLib5.VdConstHorJust.vdTextJustHorCenter;
                    }
                    box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_volta.Name, (double)1, (double)1, (double)0);
                    box_inserimento.Label = blk_volta.Name;
                    box_inserimento.Invalidate();
                }
            }

            // DISEGNA COPERTURE LEGNO        
            int tipo = 0;

			foreach (var mcop in coperture)
            {
                if ((mcop.pareteIn == pp_o.numero) || (mcop.pareteFin == pp_o.numero))
                {
                    // tipo 0 on a wall with a ridge part is drawn as tipo 2. tipo 1 draws two
                    // slopes with purlins, tipo 0 a single slope, and tipo 2 only a block of
                    // height colmo_h.
                    tipo = mcop.tipo;
                    if (tipo == 0 && pp_o.colmo_h>0) tipo = 2;
                    // The truss drawing comes from disegna_coperturalegno_2D_blk. A second block,
                    // named with "_ins", gathers the truss insert, purlins and slopes so they are
                    // placed together.
                    blk_copertura = disegna_coperturalegno_2D_blk(mcop, "blkcopertura2D_" + mcop.numero);
                    blk_copertura.Name = "blkcopertura2D_" + mcop.numero;

                    p4[0] = (double)(0 - mcop.larghezza - pp_o.s / 2 + pp_o.dyi + mcop.L_appoggio);
                    p4[1] = (double)(pp_o.z + pp_o.h + mcop.dz); // filocostruzione(esterno)		
                    string nome_capriata = blk_copertura.Name;
                    blk_copertura = VD1.ActiveDocument.Blocks.Add(nome_capriata + "_ins", p);
                    // inserisci capriata
                    if (mcop.capriata_esiste == 1)
                    {
                        box_inserimento = blk_copertura.InsertBlock(p, nome_capriata, 1d, 1d, 0d);
                    }
                    // inserisci arcareccio
                    clTrave arcare_tmp = new clTrave();
                    arcare_tmp = mcop.arcareccio;
                    // Purlins are drawn only when the arcareccio exists, and only for tipo 1 or 0;
                    // tipo 2 gets none.
                    if (arcare_tmp.esiste == 1)
                    {
                        if (tipo == 1)
                        {
                            // Right-slope purlins start at x larghezza, raised by the lower chord
                            // depth when present, and climb by one pitch along alfadx (radians). A
                            // pitch of 100 at 0.3 rad moves each purlin −95.5 in x and +29.6 in y.
                            // Width −b draws each one leftward before it is rotated to the slope.
                            p4[0] = mcop.larghezza;
                            p4[1] = mcop.arcarecci_dz;
                            if (mcop.capriata.corrInf.esiste == 1)
                            {
                                p4[1] = p4[1] + mcop.capriata.corrInf.h;
                            }
                            ltmp = mcop.arcarecci_passo;
                            // arcarecci a dx
                            for (int rrr = 0; rrr < mcop.arcarecci_numero_dx; rrr++)
                            {
                                if (rrr > 0)
                                {
                                    p4[0] = p4[0] - ltmp * Math.Cos(mcop.alfadx);
                                    p4[1] = p4[1] + ltmp * Math.Sin(mcop.alfadx);
                                }
                                rect = blk_copertura.AddRect(p4, -arcare_tmp.b, arcare_tmp.h);
                                rect.Rotate(p4, -mcop.alfadx);
                            }
                            // arcarecci a sx
                            p4[0] = (double)(0 + 0);
                            p4[1] = (double)(0 + mcop.arcarecci_dz);
                            if (mcop.capriata.corrInf.esiste == 1)
                            {
                                p4[1] = p4[1] + mcop.capriata.corrInf.h;
                            }
                            for (int rrr = 0; rrr < mcop.arcarecci_numero_sx; rrr++)
                            {
                                if (rrr > 0)
                                {
                                    p4[0] = p4[0] + ltmp * Math.Cos(mcop.alfasx);
                                    p4[1] = p4[1] + ltmp * Math.Sin(mcop.alfasx);
                                }
                                rect = blk_copertura.AddRect(p4, arcare_tmp.b, arcare_tmp.h);
                                rect.Rotate(p4, mcop.alfasx);
                            }
                        }
                        if (tipo == 0)
                        {
                            // Single slope: the purlin starts past the bearing, plus the overhang
                            // arcarecci_sporgenza when that position is not negative, and runs
                            // leftward for length L. alfa_falda_diretta is in degrees (20° = 0.349
                            // rad), and the pivot is (dyi, arcarecci_dz).
                            ltmp = mcop.L_appoggio - pp_o.s / 2 + pp_o.dyi;
                            if (ltmp >= 0)
                            {
                                ltmp += mcop.arcarecci_sporgenza;
                            }
                            p4[0] = ltmp;
                            p4[1] = mcop.arcarecci_dz;
                            // falda diretta
                            ltmp = mcop.alfa_falda_diretta * PI / 180;
                            rect = blk_copertura.AddRect(p4, -arcare_tmp.L, arcare_tmp.h);
                            p4[0] = pp_o.dyi;
                            rect.Rotate(p4, -ltmp);
                        }
                    }
                    // inserisci colmo
                    if (mcop.colmo.esiste == 1 && tipo < 2)
                    {
                        arcare_tmp = mcop.colmo;
                        p4[0] = (double)(0 + mcop.larghezza / (double)2 + mcop.capriata.eccCorr - mcop.colmo.b / 2);
                        p4[1] = (double)(0 + mcop.capriata.H);
                        rect = blk_copertura.AddRect(p4, arcare_tmp.b, arcare_tmp.h);
                    }
                    // inserisci falde
                    v2 = (double)(10);
                    v0 = 0;
                    clSolaio solaio_tmp = new clSolaio();
                    // falda dx
                    p4[0] = (double)(0 + mcop.capriata.L);
                    p4[1] = (double)(0);
                    if (mcop.capriata.corrInf.esiste == 1)
                    {
                        p4[1] = p4[1] + mcop.capriata.corrInf.h;
                    }
                    // With purlins present, the right-slope start is offset by arcareccio.h +
                    // arcarecci_dz along angle π/2 − alfadx through geomPolar, so the boards sit
                    // above the purlins.
                    if (mcop.arcareccio.esiste == 1)
                    {
                        ltmp = (double)(PI / 2) - mcop.alfadx;
                        p4 = (double[])VD1.Utility.geomPolar(p4, ltmp, mcop.arcareccio.h + mcop.arcarecci_dz);
                    }
                    if (tipo == 1)
                    {
                        v0 = mcop.Lfalda_dx;
                        v = mcop.alfadx;
                    }
                    if (tipo == 0)
                    {
                        ltmp = mcop.L_appoggio - pp_o.s / 2;
                        if (ltmp >= 0)
                        {
                            ltmp += mcop.arcarecci_sporgenza;
                        }
                        p4[0] = ltmp + mcop.dLfalda + pp_o.dyi;
                        p4[1] = mcop.arcarecci_dz + mcop.arcareccio.h;
                        v = mcop.alfa_falda_diretta * PI / 180;
                        v0 = mcop.arcareccio.L;
                    }
                    // The board runs leftward for length v0 and is turned by −v about its start,
                    // or, for tipo 0, about (dyi, 0).
                    if (tipo < 2)
                    {
                        rect = blk_copertura.AddRect(p4, -v0, v2);
                        if (tipo == 0)
                        {
                            p4[0] = pp_o.dyi;
                            p4[1] = 0;
                        }
                        rect.Rotate(p4, -v);
                        rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchFDiagonal;
                        rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchFDiagonal;
                        rect.PenColor.StringValue = mcop.arcareccio.colorstring;
                    }
                    // falda sx
                    p4[0] = (double)(0);
                    p4[1] = (double)(0 + mcop.capriata.corrInf.h);
                    if (mcop.arcareccio.esiste == 1)
                    {
                        ltmp = (double)(PI / 2) + mcop.alfasx;
                        p4 = (double[])VD1.Utility.geomPolar(p4, ltmp, mcop.arcareccio.h + mcop.arcarecci_dz);
                    }
                    if (tipo == 1)
                    {
                        rect = blk_copertura.AddRect(p4, mcop.Lfalda_sx, v2);
                        rect.Rotate(p4, mcop.alfasx);
                        rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchFDiagonal;
                    }
                    // tipo 2 draws one horizontally hatched block, running leftward from the
                    // bearing point for lunghezza and as high as the wall's colmo_h.
                    if (tipo == 2)
                    {
                        ltmp = mcop.L_appoggio - pp_o.s / 2;
                        if (ltmp >= 0)
                        {
                            ltmp += mcop.arcarecci_sporgenza;
                        }
                        p4[0] = ltmp + 0 * mcop.dLfalda + pp_o.dyi;
                        p4[1] = 0;
                        v0 = mcop.lunghezza;
                        v2 = pp_o.colmo_h;
                        rect = blk_copertura.AddRect(p4, -v0, v2);
                        rect.FillMode = VDProLib5.VdConstFill.VdFillModeHatchHorizontal;
                        rect.PenColor.StringValue = mcop.arcareccio.colorstring;
                    }

                    // Insertion point of the roof block. For tipo 1, x = −larghezza − s/2 + dyi +
                    // L_appoggio, so 600, 30, 0 and 20 give −595. tipo 0 and 2 use x 0 because
                    // their local coordinates already include dyi. In every case y is the wall top
                    // plus dz.
                    p4[0] = (double)(0 - mcop.larghezza - pp_o.s / 2 + pp_o.dyi + mcop.L_appoggio);
                    p4[1] = (double)(pp_o.z + pp_o.h + mcop.dz); // filocostruzione(esterno)		
                    if (tipo == 0 || tipo == 2) p4[0] = 0;
                    descrizione = "";
                    // inserisci blocco nel disegno completo
                    box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p4, blk_copertura.Name, (double)1, (double)1, (double)0);
                    box_inserimento.Label = blk_copertura.Name;
                    box_inserimento.Invalidate();

                } // se la parete è fra quelle di competenza della copertura
            }  // for cop

            // DISEGNA TIRANTI
            foreach (var mt in tiranti)
            {
                blk_tirante = VD1.ActiveDocument.Blocks.Add(mt.blkname, (object)p);
                if ((mt.numero_parete_in == pp_o.numero) || (mt.numero_parete_fin == pp_o.numero))
                {
                    // The rod bar is centred on z + Pos[1] with thickness d/10, so d 20 gives 2,
                    // reaching from 1 below to 1 above. Its right end lies at the right wall face
                    // + stesta + 10.
                    p4[0] = pp_o.s / 2 + pp_o.dyi + mt.stesta - mt.lunghezza+10;
                    p4[1] = pp_o.z + mt.Pos[1] - mt.d / 20;
                    rect = blk_tirante.AddRect(p4, mt.lunghezza, (double)(mt.d / 10));
                    rect.FillColor.RGB = mt.layer.PenColor.RGB;
                    rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;

                    // The plate starts at the right wall face, shifted by s_intonaco: outward for
                    // verso 1 with plaster on the right (0 or 2), inward for verso −1 with plaster
                    // on the left (1 or 2).
                    p4[0] = pp_o.s / 2 + pp_o.dyi;
                    if (pp_o.lato_intonaco == 0 || pp_o.lato_intonaco == 2)
                    {
                        if (mt.verso == 1) p4[0] = p4[0] + pp_o.s_intonaco;
                    }
                    if (pp_o.lato_intonaco == 1 || pp_o.lato_intonaco == 2)
                    {
                        if (mt.verso == -1) p4[0] = p4[0] - pp_o.s_intonaco;
                    }
                    p4[1] = pp_o.z + mt.Pos[1] - mt.testa / 2;
                    rect = blk_tirante.AddRect(p4, mt.stesta, mt.testa);

                    rect.FillBkColor.RGB = mt.layer.PenColor.RGB;
                    rect.FillColor.RGB = mt.layer.PenColor.RGB;
                    rect.FillMode = VDProLib5.VdConstFill.VdFillModeSolid;
                    // The rod's absolute height is recorded in ListH_notevoli.
                    ListH_notevoli.Add(pp_o.z + mt.Pos[1]);
                }

                box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_tirante.Name, (double)1, (double)1, (double)0);
                box_inserimento.Label = blk_tirante.Name;
                box_inserimento.Invalidate();
            }   // for tirante

            // The wall block is inserted only after the plaster, texts and beam rectangles that
            // the slab code placed in blk are in it.
            box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk.Name, (double)1, (double)1, (double)0);
            box_inserimento.Label = blk.Name;
            box_inserimento.Invalidate();
        } // pareti selezionate
        //------

        blk_carichi = VD1.ActiveDocument.Blocks.Add("carichi", p);
        // disegna le forze dei carichi delle pareti primarie
        double massimoF = 0;
        // determinazione massimo
        foreach (var ppp in pareti)
        {
            if (ppp.tipo == "primaria")
            {
                foreach (var mc in ppp.carichi)
                {
                    if (!((mc.nome == "peso")) && !((mc.nome == "intonaco")) && !((mc.nome == "volte")) && !((mc.nome == "coperturelegno")) && !((mc.nome == "solai")))
                    {
                        // The first pass finds the largest value for scaling the arrows: the
                        // combined vertical value plus Fv, or Fh or Fo if larger. tipo 0 loads are
                        // per length and multiplied by b/100, so b 250 turns 4 into 10.
                        v = mc.Tot_pproprio + mc.Tot_permanenente + mc.Tot_variabile * mc.psi + mc.Tot_neve * mc.psi_neve + (double)mc.Fv;
                        v = Math.Max(v, mc.Fh);
                        v = Math.Max(v, mc.Fo);
                        if (mc.tipo == 0)
                        {
                            v = v * (double)ppp.b / 100;
                        }
                        massimoF = Math.Max(massimoF, v);
                    }	// if non md.nome=...
                } 	// for md
            } // if solo per pareti primarie
        } //for pp
        // The largest force is drawn as a third of Progetto.H, so H 900 with a maximum of 150
        // gives a scale of 2. With no positive force the scale stays 1, and a positive
        // Schema_scala_forze overrides both.
        double scala_forze = 1;
        if (massimoF > 0)
        {
            scala_forze = (double)Progetto.H / (3 * massimoF);
        }
        if (Settings.Schema_scala_forze > 0)
        {
            scala_forze = Settings.Schema_scala_forze;
        }

        foreach (var ppp in pareti)
        {
            if (ppp.tipo == "primaria")
            {
                foreach (var mc in ppp.carichi)
                {
                    if (!((mc.nome == "peso")) && !((mc.nome == "intonaco")) && !((mc.nome == "volte")) && !((mc.nome == "coperturelegno")) && !((mc.nome == "solai")))
                    {
                        // Vertical arrow at (dyi + eccV, z + Hc), pointing down (−90°). The label
                        // shows the unscaled value, with /m for per-length loads; only the arrow
                        // length is multiplied by scala_forze. Zero values draw nothing.
                        v = mc.Tot_pproprio + mc.Tot_permanenente + mc.Tot_variabile * mc.psi + mc.Tot_neve * mc.psi_neve + (double)mc.Fv;
                        if (mc.tipo == 0)
                        {
                            v = v * ppp.b / 100;
                        }
                        p4[0] = ppp.dyi + mc.eccV;
                        p4[1] = mc.Hc + ppp.z;
                        ls = 0;
                        descrizione = mc.descrizione + " - " + Math.Round(v, 1).ToString();
                        descrizione = descrizione + " [" + kNg;
                        if (mc.tipo == 0)
                        {
                            descrizione = descrizione + "/m";
                        }
                        descrizione = descrizione + "]";
                        v = v * scala_forze;
                        if (v != 0) disegna_forza(p4, v, -90, blk_carichi.Name, descrizione);
                        p4[0] = ppp.dyi + mc.eccV;
                        p4[1] = mc.Hc + ppp.z;
                        // Horizontal arrow from the same point, using the larger of Fh and Fo; a
                        // negative value sets the angle to 180.
                        v = Math.Max(mc.Fh, mc.Fo);
                        descrizione = "Fo - " + Math.Round(v, 1).ToString();
                        descrizione = descrizione + " [" + kNg;
                        if (mc.tipo == 0)
                        {
                            descrizione = descrizione + "/m";
                        }
                        descrizione = descrizione + "]";
                        ls = 0;
                        if (v < 0)
                        {
                            ls = 180;
                        }
                        if (v != 0) disegna_forza(p4, v * scala_forze, ls, blk_carichi.Name, descrizione);
                    }	// if non md.nome=...
                } 	// for md
            } // if solo per pareti primarie
        } //for pp

        // The balloon block is measured before its frame is added. Inserting it at y −ymax − 10
        // puts its top text 10 below the origin and the frame, drawn 5 outside the box, 5 below. x
        // is twice the first wall thickness.
        p_auxEnt2 = (double[])blk2.GetBoundingBox();
        p_auxEnt = new double[2];
        p_auxEnt[0] = 0;
        p_auxEnt[1] = -p_auxEnt2[3] - 10;
        if (pareti.Count > 0) p_auxEnt[0] = 2 * pareti[0].s;   // sposta il diagramma fino alla distanza di 1 muro 

        p_tmp[0] = p_auxEnt2[0] - 5;
        p_tmp[1] = p_auxEnt2[1] - 5;
        rect = blk2.AddRect(p_tmp, p_auxEnt2[2] - p_auxEnt2[0] + 2 * 5, p_auxEnt2[3] - p_auxEnt2[1] + 2 * 5);
        box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p_auxEnt, blk2.Name, (double)1, (double)1, (double)0);
        box_inserimento.Invalidate();
        box_inserimento = VD1.ActiveDocument.Entities.InsertBlock(p, blk_carichi.Name, (double)1, (double)1, (double)0);
        box_inserimento.Invalidate();

        // Zooming to extents and switching to a top wireframe view show the finished 2D schema.
        VD1.CommandAction.Zoom("E", 0, 0);
        VD1.CommandAction.View3D((object)"VTOP");
        VD1.CommandAction.View3D((object)"WIRE");
    }
    } // classe
} // namespace
