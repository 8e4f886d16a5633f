/*
 * Draws the 2D cross-section of the structure into the VectorDraw control VD1, unless the project
 * type sends it to the aggregate drawing. After the canvas is cleared and structure data
 * recomputed, each primary wall gets its own block with its section, plaster, corner walls,
 * centroid and data text. Detach lines, slabs, vaults, timber covers and ties touching that wall
 * get separate blocks, all inserted at the shared origin. Data of walls under 200 tall collect in
 * one auxiliary text block. A final pass scales and draws load arrows, frames and places that text
 * block, and zooms to extents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using System.Xml.Serialization;
using VDProLib5;
namespace elraTro
{
	public partial class frmMain : Form
	{


        /// <summary>
        /// Builds the whole section. dati forces every text label and dimension on even when the
        /// tsLeft_Schema_txtdati toggle is off. A positive allineamento selects which corner walls
        /// are drawn next to each primary wall.
        /// </summary>
        public void disegna_schema(bool dati, int allineamento)
        {
            // Aggregate project types use a separate drawing routine and skip everything below.
            if (tipo_progetto == "aggregati" || tipo_progetto == "aggregatiS")
            {
                disegna_schema_aggregati(dati, allineamento);
                return;
            }
            // Locals are declared up front and reused across unrelated drawing steps, so a
            // variable's meaning at any point depends on its last assignment.
            double[] origin, pt, basePt, textPt, cornerPt, dimStart, dimEnd, dimPos;
            double textOffset, val, shift;
            double[] bbox;
            vdInsert ins;
            vdBlock wallBlock, tieBlock, slabBlock, vaultBlock, restraintBlock, textBlock;
            vdPolyline pline;
            vdRect rect;
            vdLine line;
            double[] pt2, pt3;
            Random rnd;
            double diagramWidth;
            vdCircle circle;
            vdText txt;
            string str;
            int textHeight, lineStep;
            vdDimstyle dimStyle;
            double hatchStep;
            double[,] triangle;
            List<clParete> walls;
            double plasterThickness;
            double[] plasterPt, plasterCopyPt;
            List<clParete> cornerWalls;
            vdBlock detachBlock, hatchBlock, coverBlock, loadBlock;
            vdRect hatchRect, coverRect;
            double vaultW, vaultKey, vaultRinf, vaultSlab, vaultS, vaultDx, vaultDy;
            double[] bulges;
            double[,] vaultOuter, vaultFill;
            int coverType;
            clTrave beam;
            double deckH, deckL, aux, maxLoad, angle, forceScale;

            // Working points are 2D arrays that are reused and overwritten throughout. origin
            // stays at (0,0) except briefly inside the slab hatch block setup, and every block is
            // defined and inserted relative to it.
            origin = new double[2];
            pt = new double[2];
            basePt = new double[2];
            textPt = new double[2];
            cornerPt = new double[2];
            dimStart = new double[2];
            dimEnd = new double[2];
            dimPos = new double[2];
            textOffset = 40d;
            val = 0d;
            shift = 0d;
            pt2 = new double[2];
            pt3 = new double[2];
            rnd = new Random();
            // Notable heights are rebuilt on every call. A zero level is seeded only when
            // Progetto.Pyci is below 1, then each wall top and each tie height is appended as the
            // walls are drawn.
            ListH_notevoli.Clear();
            if (Progetto.Pyci < 1d)
            {
                ListH_notevoli.Add(0d);
            }
            // The space reserved for the check diagrams drops to zero when the diagram toggle is
            // off or there are no checks. Whatever remains pushes the wall labels further right
            // through textOffset, which is 40 plus this width.
            diagramWidth = Settings.Schema_W_diagrammi;
            if (!tsLeft_Schema_diagrammi.Checked || verifiche.Count == 0)
            {
                diagramWidth = 0d;
            }
            textOffset += diagramWidth;
            // Dimension style for the wall height dimensions: aligned text of height 12 with no
            // decimals, so a height of 312.4 is shown as 312.
            dimStyle = VD1.ActiveDocument.DimStyles.Add("stiledim");
            dimStyle.DimTol = false;
            dimStyle.ArrowSize = 1d;
            dimStyle.TextHeight = 12d;
            dimStyle.TextHorRotation = VdConstDimTextHorRot.vdDimTextHorRotAligned;
            dimStyle.ExtLineDist1 = 30d;
            dimStyle.ExtLineDist2 = 0.01;
            dimStyle.DecimalPrecision = 0;
            textHeight = Settings.Schema_h_testi;
            lineStep = textHeight + 5;
            // The canvas is cleared and the structure quantities recomputed before any geometry is
            // read, because the positions, centroids and resultants below come from those computed
            // fields.
            clear_VD1();
            Calcola_dati_struttura();
            // The restraint symbol is built once and reused whenever a block with that name
            // already exists in the document.
            restraintBlock = VD1.ActiveDocument.Blocks.FindName("blk_vincolo");
            if (restraintBlock == null)
            {
                val = 30d;
                hatchStep = val / 5d;
                restraintBlock = VD1.ActiveDocument.Blocks.Add("blk_vincolo", origin);
                // The four-row array leaves rows 0 and 3 at (0,0), so the polyline is a closed
                // triangle. Its apex is at the block origin and its base lies on x = 30, spanning
                // y = ±30·tan(30°) ≈ ±17.3.
                triangle = new double[4, 2];
                triangle[1, 0] = val;
                triangle[1, 1] = val * Math.Tan(PI / 6d);
                triangle[2, 0] = val;
                triangle[2, 1] = -val * Math.Tan(PI / 6d);
                pline = restraintBlock.AddPolyLine(triangle);
                pt[0] = val;
                pt[1] = -val / 2d;
                // Hatch ticks run from x = 30 to 37.5, each dropping 10 units. Starting at y = −15
                // and stepping 6 while y < 16, the loop draws six ticks, at y = −15, −9, −3, 3, 9
                // and 15.
                pt2[0] = pt[0] + val / 4d;
                while (pt[1] < val / 2d + 1d)
                {
                    pt2[1] = pt[1] - val / 3d;
                    line = restraintBlock.AddLine(pt, pt2);
                    pt[1] = pt[1] + hatchStep;
                }
            }
            // Only primary walls are drawn as sections. With none found the method returns after
            // the canvas has already been cleared, leaving it empty.
            walls = clFunctionsGen.find_parete_all("primaria", 0, 0, ref pareti);
            if (walls.Count == 0)
            {
                return;
            }
            // The product is multiplied by zero, so shift is 0 and the x positions that add it are
            // not moved.
            shift = walls[0].s / 2d * 0d;
            // Collects the data text of walls shorter than 200. The text is later framed and
            // inserted below the section as one block.
            textBlock = VD1.ActiveDocument.Blocks.Add("AuxTextblk", origin);
            foreach (clParete wall in walls)
            {
                // Each wall's geometry goes into its own block, named by wall.blkname. The block
                // is inserted at the origin at the end of this iteration, once everything drawn
                // into it has been added, slab joists included.
                wallBlock = VD1.ActiveDocument.Blocks.Add(wall.blkname, origin);
                ListH_notevoli.Add(wall.z + wall.h);
                // pt starts at the wall's lower-left corner. dyi marks the wall axis, so
                // subtracting half the thickness gives the inner face: dyi 0 and s 30 give x =
                // −15. basePt keeps this corner for the slabs, because pt is reused.
                pt[0] = wall.dyi - wall.s / 2d + shift;
                pt[1] = wall.z;
                basePt[0] = pt[0];
                basePt[1] = pt[1];
                // The rectangle includes the ridge height colmo_h above the interpolated height h.
                // With force drawing enabled the fill is switched off and only the outline
                // remains.
                rect = wallBlock.AddRect(pt, wall.s, wall.h + wall.colmo_h);
                rect.FillBkColor.StringValue = wall.materiale.pencolor;
                rect.FillMode = VdConstFill.vdFillModeSolid;
                if (Settings.Schema_disegna_forze)
                {
                    rect.FillMode = VdConstFill.vdFillModeNone;
                }
                // A top restraint places the triangle symbol at the top of the outer face (x + s,
                // z + h). The triangle opens towards positive x from there.
                if (wall.vincolata == 1)
                {
                    pt2[0] = pt[0] + wall.s;
                    pt2[1] = pt[1] + wall.h;
                    ins = wallBlock.InsertBlock(pt2, restraintBlock.Name, 1d, 1d, 0d);
                }
                // With a ridge, a dash-dot line across the thickness marks where the interpolated
                // height ends inside the taller rectangle.
                if (wall.colmo_h > 0d)
                {
                    pt2[0] = pt[0];
                    pt2[1] = pt[1] + wall.h;
                    pt3[0] = pt2[0] + wall.s;
                    pt3[1] = pt2[1];
                    line = wallBlock.AddLine(pt2, pt3);
                    line.PenStyle = VdConstPen.vdPenStyleDashRoundDot;
                }
                // The height dimension stands 20 to the right of the outer face and spans z to z +
                // h, leaving out the ridge. It is drawn only when text data are requested.
                dimStart[0] = pt[0] + wall.s + 20d;
                dimStart[1] = pt[1];
                dimEnd[0] = dimStart[0];
                dimEnd[1] = dimStart[1] + wall.h;
                dimPos[0] = dimStart[0] + 50d;
                if (dati || tsLeft_Schema_txtdati.Checked)
                {
                    wallBlock.AddDimAligned(dimStart, dimEnd, dimPos);
                }
                // Plaster is a strip of thickness s_intonaco. It lies against the outer face for
                // lato_intonaco 0 or 2. For 1 it lies against the inner face, shifted left by its
                // own thickness. Other values leave it at the lower-left corner.
                if (wall.s_intonaco > 0d)
                {
                    plasterThickness = wall.s_intonaco;
                    plasterPt = new double[2];
                    plasterPt[0] = pt[0];
                    plasterPt[1] = pt[1];
                    if (wall.lato_intonaco == 0 || wall.lato_intonaco == 2)
                    {
                        plasterPt[0] = plasterPt[0] + wall.s;
                    }
                    if (wall.lato_intonaco == 1)
                    {
                        plasterPt[0] = plasterPt[0] - wall.s_intonaco;
                    }
                    rect = wallBlock.AddRect(plasterPt, plasterThickness, wall.h + wall.colmo_h);
                    rect.FillBkColor.StringValue = VD1.ActiveDocument.Layers.FindName("intonaco").PenColor.StringValue;
                    rect.FillMode = VdConstFill.vdFillModeBlockIndipendentHatch;
                    // For plaster on both sides, the rectangle just added is copied and moved left
                    // by s plus the plaster thickness. With x = −15, s = 30 and thickness 2, the
                    // outer strip spans 15..17 and the copy spans −17..−15.
                    if (wall.lato_intonaco == 2)
                    {
                        plasterCopyPt = new double[2];
                        plasterCopyPt[0] = plasterPt[0] - wall.s - plasterThickness;
                        plasterCopyPt[1] = plasterPt[1];
                        rect = (vdRect)wallBlock.Last.Copy();
                        wallBlock.AddItem(rect);
                        wallBlock.Last.Move(plasterPt, plasterCopyPt);
                    }
                }
                // The centroid marker sits on the wall axis at height Gy, raised by the first
                // load's vertical eccentricity times the thickness. carichi[0] is read here and in
                // the text below, so every primary wall needs at least one load.
                pt[0] = pt[0] + wall.s / 2d;
                pt[1] = pt[1] + wall.Gy + wall.carichi[0].eccV * wall.s;
                circle = wallBlock.AddCircle(pt, 2d);
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    txt = wallBlock.AddText("Yg" + wall.numero, pt, textHeight);
                }
                // The label column starts at 80% of the wall height. It sits to the right of the
                // centroid by twice the first wall's thickness plus textOffset, so every wall's
                // labels use the same horizontal gap from its axis.
                pt[1] = wall.z + wall.h * 4d / 5d;
                pt[0] = pt[0] + pareti[0].s * 2d + textOffset;
                str = "parete " + wall.numero;
                if (tsLeft_Schema_txtdati.Checked || dati)
                {
                    txt = wallBlock.AddText(str, pt, textHeight);
                }
                textPt = new double[2];
                // For walls under 200, the data lines go into the shared text block. Each group
                // starts one line below the block's lowest point, reading the bounding box as
                // [minX, minY, maxX, maxY], the order the frame at the end relies on. Taller walls
                // get the same lines beside them in their own block.
                if (wall.h < 200d)
                {
                    bbox = (double[])textBlock.GetBoundingBox();
                    textPt = new double[2];
                    textPt[1] = bbox[1] - lineStep;
                    // This wall name line is added without the text toggle check, so the auxiliary
                    // block gains it for every short wall. Two line steps then leave a blank line
                    // before the geometry line.
                    txt = textBlock.AddText(str, textPt, textHeight);
                    textPt[1] = textPt[1] - lineStep;
                    textPt[1] = textPt[1] - lineStep;
                    // The geometry line gives thickness, interpolated height, base level and
                    // transverse offset.
                    str = "geometria: s = " + wall.s + " cm ; Hinterp = " + wall.h + " cm; quota = " + wall.z;
                    str = str + " cm; scost.trasv = " + wall.dyi.ToString();
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    str = "materiale: " + wall.materiale.descrizione;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    str = "carichi:";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    // Load lines are indented by 10. The resultants section later takes the 10
                    // back off.
                    textPt[0] = textPt[0] + 10d;
                    str = "peso : " + Math.Round(wall.carichi[0].Tot_pproprio, 2) + " + perm. " + Math.Round(wall.carichi[0].Tot_permanenente, 2) + " " + kNg;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    // The slab load shown is the permanent plus the variable slab load, with no
                    // factor applied, next to the slab eccentricity.
                    val = wall.carico_solaio_perm;
                    val += wall.carico_solaio_var;
                    str = "solaio : " + Math.Round(val, 2) + " " + kNg + " | eccS " + Math.Round(wall.ecc_solaio, 2) + " cm";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    // The seismic mass line shows Pai, Pnai and fi, each rounded to two decimals.
                    str = "masse sismiche : Pai (dirette) " + Math.Round(wall.Pai, 2) + " | Pnai (indirette)" + Math.Round(wall.Pnai, 2);
                    str = str + " | fi (equilibr.) " + Math.Round(wall.fi, 2) + " " + kNg;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                }
                else
                {
                    // Taller walls stack the same lines downward from the label position inside
                    // the wall block, again leaving one blank line after the name.
                    pt[1] = pt[1] - lineStep;
                    pt[1] = pt[1] - lineStep;
                    str = "geometria: s = " + wall.s + " cm ; Hinterp = " + wall.h + " cm; quota = " + wall.z;
                    str = str + " cm; scost.trasv = " + wall.dyi.ToString();
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "materiale: " + wall.materiale.descrizione;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "carichi:";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    pt[0] = pt[0] + 10d;
                    str = "peso : " + Math.Round(wall.carichi[0].Tot_pproprio, 2) + " + perm. " + Math.Round(wall.carichi[0].Tot_permanenente, 2) + " " + kNg;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    val = wall.carico_solaio_perm;
                    val += wall.carico_solaio_var;
                    str = "solaio : " + Math.Round(val, 2) + " " + kNg + " | eccS " + Math.Round(wall.ecc_solaio, 2) + " cm";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "masse sismiche : Pai (dirette) " + Math.Round(wall.Pai, 2) + " | Pnai (indirette)" + Math.Round(wall.Pnai, 2);
                    str = str + " | fi (equilibr.) " + Math.Round(wall.fi, 2) + " " + kNg;
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                }
                // Corner walls attached to this wall are first looked up with alignment 0. A
                // positive allineamento replaces that list with the one for that alignment.
                cornerWalls = clFunctionsGen.find_parete_all("cantonale", wall.numero, 0, ref pareti);
                if (allineamento > 0)
                {
                    cornerWalls = clFunctionsGen.find_parete_all("cantonale", wall.numero, allineamento, ref pareti);
                }
                foreach (clParete cornerWall in cornerWalls)
                {
                    // Corner walls share the primary wall's inner face and extend leftwards, using
                    // a negative width b, from their own base z over their own height. Those on
                    // side "e" are drawn dash-dot with scale 20.
                    cornerPt[0] = wall.dyi - wall.s / 2d + shift;
                    cornerPt[1] = cornerWall.z;
                    rect = wallBlock.AddRect(cornerPt, -cornerWall.b, cornerWall.h);
                    rect.PenColor.StringValue = "(70,104,108)";
                    if (cornerWall.lato == "e")
                    {
                        rect.PenStyle = VdConstPen.vdPenStyleDashRoundDot;
                        rect.LineTypeScale = 20d;
                    }

                    foreach (clForo opening in cornerWall.fori)
                    {
                        // Openings are placed back from the inner face by x and up by y. Their
                        // negative width makes them grow leftwards like the corner wall. textPt is
                        // only borrowed here as a scratch point.
                        textPt[0] = cornerPt[0] - opening.x;
                        textPt[1] = cornerPt[1] + opening.y;
                        rect = wallBlock.AddRect(textPt, -opening.b, opening.h);
                        rect.PenColor.StringValue = "(124,167,171)";
                        if (cornerWall.lato == "e")
                        {
                            rect.PenStyle = VdConstPen.vdPenStyleDashRoundDot;
                        }
                        rect.LineTypeScale = 20d;
                    }
                }
                // This loop sits inside the wall loop. For every primary wall, each detach line
                // has its masses recomputed and its block added and inserted again.
                foreach (clLineaDistacco detachLine in LineeDistacco)
                {
                    calcola_masse_lineadistacco(detachLine);
                    str = "lineadistacco-" + detachLine.numero;
                    detachBlock = VD1.ActiveDocument.Blocks.Add(str, origin);
                    // The detach line is a polyline in absolute coordinates, coloured from the
                    // line itself. Alignment 3 draws it dash-dot.
                    pline = detachBlock.AddPolyLine(detachLine.pl.VertexList);
                    pline.PenColor.StringValue = detachLine.colore;
                    if (detachLine.allineamento == 3)
                    {
                        pline.PenStyle = VdConstPen.vdPenStyleDashDot;
                        pline.LineTypeScale = 10d;
                    }
                    detachBlock.Label = str;
                    // Each mass centroid Pg gets a radius-5 circle in the line's colour.
                    foreach (Massa mass in detachLine.masse)
                    {
                        pt3 = new double[2];
                        pt3[0] = mass.Pg[0];
                        pt3[1] = mass.Pg[1];
                        circle = detachBlock.AddCircle(pt3, 5d);
                        circle.Label = "massa ";
                        circle.PenColor.StringValue = detachLine.colore;
                    }
                    // When the tree's selected node is tagged with this block's name, the pieces
                    // and masses are also drawn directly into the document entities, outside any
                    // block. The selected node's Tag must be non-null for ToString to succeed.
                    if (TV1.SelectedNode != null && TV1.SelectedNode.Tag.ToString() == str)
                    {
                        foreach (vdPolyline piece in detachLine.polilinee)
                        {
                            pline = VD1.ActiveDocument.Entities.AddPolyLine(piece.VertexList);
                            pline.Flag = VdConstPlineFlag.vdPlineClosed;
                            pline.FillMode = VdConstFill.vdFillModeSolid;
                            vdColor fillColor = pline.FillColor;
                            // Each piece gets a random fill colour. Random.Next(0, 250) excludes
                            // 250, so each component falls in 0..249.
                            fillColor.StringValue = "(" + rnd.Next(0, 250) + "," + rnd.Next(0, 250) + "," + rnd.Next(0, 250) + ")";
                            for (int vertexIdx = 0; vertexIdx < piece.GetNumVerticies(); vertexIdx++)
                            {
                                // Every vertex is labelled with its index, which is converted to
                                // short through its string form for GetVertexAt.
                                txt = VD1.ActiveDocument.Entities.AddText(vertexIdx.ToString(), piece.GetVertexAt(short.Parse(vertexIdx.ToString())), 10d);
                            }
                            if (detachLine.allineamento == 3)
                            {
                                pline.PenStyle = VdConstPen.vdPenStyleDashDot;
                                pline.LineTypeScale = 10d;
                            }
                        }
                        foreach (Massa mass in detachLine.masse)
                        {
                            pt3 = new double[2];
                            pt3[0] = mass.Pg[0];
                            pt3[1] = mass.Pg[1];
                            // Mass weights are rounded to one decimal and written at the centroid
                            // in text height 20.
                            txt = VD1.ActiveDocument.Entities.AddText(Math.Round(mass.peso, 1) + " kN", pt3, 20d);
                            circle = VD1.ActiveDocument.Entities.AddCircle(pt3, 2d);
                        }
                    }
                    ins = VD1.ActiveDocument.Entities.InsertBlock(origin, detachBlock.Name, 1d, 1d, 0d);
                    ins.Label = detachBlock.Name;
                    ins.Invalidate();
                }

                // Each load numbered above 3 gets an extra line, continuing down from pt inside
                // the wall block whatever the wall height. The value is self weight plus permanent
                // plus variable times psi plus snow times psi_neve: 2 + 3 + 4·0.3 + 1·0.5 = 6.7.
                foreach (clCarico load in wall.carichi)
                {
                    if (load.numero > 3)
                    {
                        pt[1] = pt[1] - lineStep;
                        str = load.descrizione + " : " + Math.Round(load.Tot_pproprio + load.Tot_permanenente + load.Tot_variabile * load.psi + load.Tot_neve * load.psi_neve, 2);
                        str = str + kNg + " | eccV " + Math.Round(load.eccV, 2);
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            txt = wallBlock.AddText(str, pt, textHeight);
                        }
                    }
                }
                // For short walls, the resultants are written under the text block's current
                // contents. They start two line steps below its lowest y and 10 left of its
                // leftmost x.
                if (wall.h < 200d)
                {
                    bbox = (double[])textBlock.GetBoundingBox();
                    textPt = new double[2];
                    textPt[0] = bbox[0];
                    textPt[1] = bbox[1] - lineStep;
                    textPt[0] = textPt[0] - 10d;
                    textPt[1] = textPt[1] - lineStep;
                    str = "risultanti azioni statiche :";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    str = "Rvi: " + Math.Round(wall.Rvi, 2) + " | eccRvi: " + Math.Round(wall.eccRvi, 2);
                    str = str + " | Roi: " + Math.Round(wall.Roi, 2) + " | eccRoi: " + Math.Round(wall.HRoi, 2);
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    str = "SRvi: " + Math.Round(wall.SRvi, 2) + " | eccSRvi: " + Math.Round(wall.eccSRvi, 2);
                    str = str + " | SRoi: " + Math.Round(wall.SRoi, 2) + " | eccSRoi: " + Math.Round(wall.HSRoi, 2);
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    str = "s_compresso: " + Math.Round(wall.s_compresso, 2);
                    // xc and xt are the edge stresses from axial load plus bending, N/A ± N·e/W,
                    // with A = b·s and W = b·s²/6, scaled by 1000. For SRvi 10, b 100, s 30 and
                    // eccSRvi 5: A = 3000 and W = 15000, both terms are 0.00333, so xc = 6.67 and
                    // xt = 0. A zero b or s gives an infinite or NaN double instead of an
                    // exception.
                    val = wall.SRvi / (wall.b * wall.s);
                    val += wall.SRvi * wall.eccSRvi / (wall.b * wall.s * wall.s / 6d);
                    str = str + " | xc = " + Math.Round(1000d * val, 2);
                    val = wall.SRvi / (wall.b * wall.s);
                    val -= wall.SRvi * wall.eccSRvi / (wall.b * wall.s * wall.s / 6d);
                    str = str + " | xt = " + Math.Round(1000d * val, 2) + " N/cm2";
                    str = str + " | eccXci = " + Math.Round(wall.eccXci, 2) + " cm2";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                    textPt[1] = textPt[1] - lineStep;
                    // The top restraint is reported as SI only when vincolata equals 1.
                    str = "vincolata in testa: NO";
                    if (wall.vincolata == 1)
                    {
                        str = "vincolata in testa: SI";
                    }
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = textBlock.AddText(str, textPt, textHeight);
                    }
                }
                else
                {
                    // Taking 10 off x undoes the load indent, so the resultant lines line up with
                    // the name and geometry lines.
                    pt[0] = pt[0] - 10d;
                    pt[1] = pt[1] - lineStep;
                    str = "risultanti azioni statiche :";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "Rvi: " + Math.Round(wall.Rvi, 2) + " | eccRvi: " + Math.Round(wall.eccRvi, 2);
                    str = str + " | Roi: " + Math.Round(wall.Roi, 2) + " | eccRoi: " + Math.Round(wall.HRoi, 2);
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "SRvi: " + Math.Round(wall.SRvi, 2) + " | eccSRvi: " + Math.Round(wall.eccSRvi, 2);
                    str = str + " | SRoi: " + Math.Round(wall.SRoi, 2) + " | eccSRoi: " + Math.Round(wall.HSRoi, 2);
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "s_compresso: " + Math.Round(wall.s_compresso, 2);
                    val = wall.SRvi / (wall.b * wall.s);
                    val += wall.SRvi * wall.eccSRvi / (wall.b * wall.s * wall.s / 6d);
                    str = str + " | xc = " + Math.Round(1000d * val, 2);
                    val = wall.SRvi / (wall.b * wall.s);
                    val -= wall.SRvi * wall.eccSRvi / (wall.b * wall.s * wall.s / 6d);
                    str = str + " | xt = " + Math.Round(1000d * val, 2) + " N/cm2";
                    str = str + " | eccXci = " + Math.Round(wall.eccXci, 2) + " cm2";
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                    pt[1] = pt[1] - lineStep;
                    str = "vincolata in testa: NO";
                    if (wall.vincolata == 1)
                    {
                        str = "vincolata in testa: SI";
                    }
                    if (tsLeft_Schema_txtdati.Checked || dati)
                    {
                        txt = wallBlock.AddText(str, pt, textHeight);
                    }
                }

                // The slab section pattern block is built only once. It moves origin while placing
                // its parts, so origin is reset to (0,0) at the end. Every later block definition
                // and insertion uses origin.
                hatchBlock = VD1.ActiveDocument.Blocks.FindName("Hblocksolaio");
                if (hatchBlock == null)
                {
                    origin[0] = 0d;
                    origin[1] = 0d;
                    VD1.ActiveDocument.ActiveLayer = "0";
                    hatchBlock = VD1.ActiveDocument.Blocks.Add("Hblocksolaio", origin);
                    // The pattern in block units is a 40 × 24 rectangle at x = 5 with a short base
                    // line and a diagonal from (45, 24) back to (5, 0). It is topped by a solid 52
                    // × 5 strip at y = 30 and a hatched one at y = 35. hatchScale later scales it
                    // by the slab height over 40.
                    pt[0] = 5d;
                    pt[1] = 0d;
                    hatchBlock.AddLine(origin, pt);
                    hatchBlock.AddRect(pt, 40d, 24d);
                    origin[0] = 45d;
                    origin[1] = 24d;
                    hatchBlock.AddLine(origin, pt);
                    origin[0] = 0d;
                    pt[0] = 52d;
                    origin[1] = 30d;
                    pt[1] = 30d;
                    hatchRect = hatchBlock.AddRect(origin, 52d, 5d);
                    hatchRect.FillMode = VdConstFill.vdFillModeSolid;
                    origin[1] = 35d;
                    pt[1] = 35d;
                    hatchRect = hatchBlock.AddRect(origin, 52d, 5d);
                    hatchRect.FillMode = VdConstFill.vdFillModeBlockIndipendentHatch;
                    origin[0] = 0d;
                    origin[1] = 0d;
                }
                // A slab is drawn for this wall when either of its ends rests on it, so a slab
                // spanning two primary walls is drawn once for each wall.
                foreach (clSolaio slab in solai)
                {
                    if (slab.pareteIn == wall.numero || slab.pareteFin == wall.numero)
                    {
                        slabBlock = VD1.ActiveDocument.Blocks.Add(slab.blkname, origin);
                        // Orthogonal slabs start at basePt + base_appoggio·verso − l·(verso +
                        // 1)/2. With basePt −15, bearing 20 and l 400, verso 1 spans −395..5,
                        // reaching 20 into the wall, and verso −1 spans −35..365. Parallel slabs
                        // drop the bearing term. The 0·dyi term adds nothing.
                        pt[0] = basePt[0] + 0d * wall.dyi + slab.base_appoggio * slab.verso - slab.l * (slab.verso + 1) / 2d;
                        if (!slab.ortogonale)
                        {
                            pt[0] = basePt[0] + 0d * wall.dyi - slab.l * (slab.verso + 1) / 2d;
                        }
                        // The slab's top sits at the wall top, lowered by estradossato.
                        pt[1] = wall.z + wall.h - slab.h - slab.estradossato;
                        rect = slabBlock.AddRect(pt, slab.l, slab.h);
                        rect.FillBkColor.RGB = slab.layer.PenColor.RGB;
                        rect.FillColor.RGB = slab.layer.PenColor.RGB;
                        rect.FillMode = VdConstFill.vdFillModeSpray;
                        // Orthogonal slabs show their type through the fill: a gradient for
                        // "c.a.". Timber or steel joists add a joist-height band, drawn into the
                        // wall block rather than the slab block.
                        if (slab.ortogonale)
                        {
                            if (slab.tipi[slab.tipo] == "c.a.")
                            {
                                rect.FillMode = VdConstFill.vdFillModeGradient;
                            }
                            if (slab.tipi[slab.tipo] == "legno")
                            {
                                rect = wallBlock.AddRect(pt, slab.l, slab.travi_h);
                                rect.FillMode = VdConstFill.vdFillModeSpray;
                                rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                            }
                            if (slab.tipi[slab.tipo].Contains("putrel"))
                            {
                                rect = wallBlock.AddRect(pt, slab.l, slab.travi_h);
                                rect.FillMode = VdConstFill.vdFillModeSpray;
                                rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_acciaio").PenColor.StringValue;
                            }
                        }
                        else
                        {
                            // Slabs parallel to the section show their cross-section. Concrete
                            // uses the pattern block when the setting is on, scaled so its 40-unit
                            // height matches slab.h.
                            if (slab.tipi[slab.tipo] == "c.a.")
                            {
                                if (Settings.Schema_BlockSezioneSolaio)
                                {
                                    rect.FillMode = VdConstFill.vdFillModeUserDefined;
                                    rect.hatchBlock = "Hblocksolaio";
                                    rect.hatchScale = slab.h / 40d;
                                }
                                else
                                {
                                    rect.FillMode = VdConstFill.vdFillModeBlockUserDefinHatch;
                                }
                            }
                            if (slab.tipi[slab.tipo] == "legno")
                            {
                                // Offset of the first joist, for l 400, travi_b 10 and travi_passo
                                // 50: floor(390/50) = 7, leftover 400 − 350 − 10 = 40, offset 40/2
                                // − 10/2 = 15, never below 0.
                                val = 0d;
                                if (slab.travi_passo > 0d)
                                {
                                    val = slab.l - slab.travi_b;
                                    val = Math.Floor(val / slab.travi_passo);
                                    val = slab.l - val * slab.travi_passo - slab.travi_b;
                                    val = val / 2d - slab.travi_b / 2d;
                                    val = Math.Max(val, 0d);
                                }
                                textPt[0] = pt[0] + val;
                                textPt[1] = pt[1];
                                // Joists are drawn while their left edge stays within the slab
                                // length, which gives 8 joists at 15, 65, …, 365 in that example.
                                // With a zero or negative spacing the offset stays 0 and the break
                                // stops after one joist, because the position would never pass the
                                // end.
                                while (textPt[0] <= pt[0] + slab.l)
                                {
                                    rect = wallBlock.AddRect(textPt, slab.travi_b, slab.travi_h);
                                    rect.FillMode = VdConstFill.vdFillModeSpray;
                                    rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                                    textPt[0] += slab.travi_passo;
                                    if (slab.travi_passo <= 0d)
                                    {
                                        break;
                                    }
                                }
                                // The deck above the joists is 5 thick, or slab.h − travi_h when
                                // that is smaller. When the joists are as tall as the slab or
                                // taller, it stays 5.
                                val = 5d;
                                if (slab.h > slab.travi_h)
                                {
                                    val = Math.Min(val, slab.h - slab.travi_h);
                                }
                                textPt[0] = pt[0];
                                textPt[1] = pt[1] + slab.travi_h;
                                rect = wallBlock.AddRect(textPt, slab.l, val);
                                rect.FillMode = VdConstFill.vdFillModeSolid;
                                rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                                rect.FillBkColor.StringValue = rect.FillColor.StringValue;
                                textPt[0] += slab.travi_passo;
                            }
                            if (slab.tipi[slab.tipo].Contains("putrel"))
                            {
                                val = 0d;
                                if (slab.travi_passo > 0d)
                                {
                                    val = slab.l - slab.travi_b;
                                    val = Math.Floor(val / slab.travi_passo);
                                    val = slab.l - val * slab.travi_passo - slab.travi_b;
                                    val = val / 2d - slab.travi_b / 2d;
                                    val = Math.Max(val, 0d);
                                }
                                textPt[0] = pt[0] + val;
                                textPt[1] = pt[1];
                                while (textPt[0] <= pt[0] + slab.l)
                                {
                                    // Each steel section is built by SezioneAcciaio around the
                                    // origin, once for its vertices and once for its bulges. It is
                                    // closed and then moved from origin to the joist position,
                                    // which needs origin to be (0,0).
                                    pline = wallBlock.AddPolyLine(SezioneAcciaio(slab.sezioneAcciaio, wallBlock, false, slab).VertexList);
                                    pline.BulgeList = SezioneAcciaio(slab.sezioneAcciaio, wallBlock, false, slab).BulgeList;
                                    pline.Flag = VdConstPlineFlag.vdPlineClosed;
                                    pline.FillMode = VdConstFill.vdFillModeSpray;
                                    pline.Thickness = 1d;
                                    pline.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_acciaio").PenColor.StringValue;
                                    pline.PenColor.StringValue = "(0,0,0)";
                                    pline.Move(origin, textPt);
                                    textPt[0] += slab.travi_passo;
                                    if (slab.travi_passo <= 0d)
                                    {
                                        break;
                                    }
                                }
                                val = 5d;
                                if (slab.h > slab.travi_h)
                                {
                                    val = Math.Min(val, slab.h - slab.travi_h);
                                }
                                textPt[0] = pt[0];
                                textPt[1] = pt[1] + slab.travi_h;
                                rect = wallBlock.AddRect(textPt, slab.l, val);
                                rect.FillMode = VdConstFill.vdFillModeSolid;
                                // The deck over steel joists is put on the travi_legno layer,
                                // filled with that layer's colour and given a black outline.
                                rect.LayerName = "travi_legno";
                                rect.FillColor.StringValue = VD1.ActiveDocument.Layers.FindName("travi_legno").PenColor.StringValue;
                                rect.FillBkColor.StringValue = rect.FillColor.StringValue;
                                rect.PenColor.StringValue = "(0,0,0)";
                                textPt[0] += slab.travi_passo;
                            }
                        }
                        // Slab labels go above the slab centre, at start + l/2 − 20 with middle
                        // justification. If this wall's top is below the last wall's top and that
                        // last wall is under 70 tall, the labels drop below the slab by 2·h + 20
                        // plus two line steps. Only slabs with positive verso get labels.
                        str = "solaio in " + slab.tipi[slab.tipo];
                        pt[1] = pt[1] + slab.h + 20d + lineStep;
                        pt[0] = pt[0] + slab.l / 2d - 20d;
                        if (wall.h + wall.z < pareti[pareti.Count - 1].h + pareti[pareti.Count - 1].z && pareti[pareti.Count - 1].h < 70d)
                        {
                            pt[1] = pt[1] - 2d * slab.h - 20d - 2 * lineStep;
                        }
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            if (slab.verso > 0)
                            {
                                txt = slabBlock.AddText(str, pt, textHeight);
                                txt.HorJustify = VdConstHorJust.vdTextHorMid;
                            }
                        }
                        str = "carichi : pp " + slab.pp + " | perm " + slab.pperm + " | var " + slab.pvar + " " + kNg + "/mq";
                        str = str + "; psi,var = " + slab.psi;
                        pt[1] = pt[1] - lineStep;
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            if (slab.verso > 0)
                            {
                                txt = slabBlock.AddText(str, pt, textHeight);
                                txt.HorJustify = VdConstHorJust.vdTextHorMid;
                            }
                        }
                        // The third line lists the timber joist size, class and spacing, or the
                        // steel section and spacing. Other slab types leave it empty. It is placed
                        // a further slab height lower.
                        str = "";
                        if (slab.tipi[slab.tipo].Contains("legno"))
                        {
                            str = "travi " + slab.travi_b + " x " + slab.travi_h;
                            str = str + "classe " + slab.legno_classe + " ";
                            str = str + " passo " + slab.travi_passo + " [cm]";
                        }
                        if (slab.tipi[slab.tipo].Contains("putrel"))
                        {
                            str = "travi acciaio " + slab.sezioneAcciaio + " ";
                            str = str + " passo " + slab.travi_passo + " [cm]";
                        }
                        pt[1] = pt[1] - lineStep - slab.h;
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            if (slab.verso > 0)
                            {
                                txt = slabBlock.AddText(str, pt, textHeight);
                                txt.HorJustify = VdConstHorJust.vdTextHorMid;
                            }
                        }

                        // The slab block is inserted only after its texts have been added to it.
                        ins = VD1.ActiveDocument.Entities.InsertBlock(origin, slabBlock.Name, 1d, 1d, 0d);
                        ins.Label = slabBlock.Name;
                        ins.Invalidate();
                    }
                }
                // One bulge array is shared by all vaults. Entries 1 and 3 are zeroed during each
                // vault, so the next vault's first polyline gets straight segments there.
                bulges = new double[4];
                foreach (clVolta vault in volte)
                {
                    if (vault.pareteIn == wall.numero || vault.pareteFin == wall.numero)
                    {
                        // Vault quantities are recomputed before use. The active layer switches to
                        // "volta" and is not restored here.
                        calcola_volta(vault);
                        VD1.ActiveDocument.ActiveLayer = "volta";
                        vaultBlock = VD1.ActiveDocument.Blocks.Add(vault.blkname, origin);
                        // The vault stack is placed so that key height, key infill, thickness and
                        // slab add up to the wall top. The base is at z + h − (h_chiave +
                        // h_rinf_chiave + s + s_solaio), and the slab rectangle ends exactly at z
                        // + h.
                        pt[0] = wall.dyi - wall.s / 2d;
                        pt[1] = wall.z + wall.h - (vault.h_chiave + vault.h_rinf_chiave + vault.s + vault.s_solaio);
                        vaultW = vault.W;
                        vaultS = vault.s;
                        vaultKey = vault.h_chiave;
                        vaultRinf = vault.h_rinf_chiave;
                        vaultSlab = vault.s_solaio;
                        vaultDx = vault.s * Math.Sin(vault.gamma);
                        vaultDy = vault.s * Math.Cos(vault.gamma);
                        // The outer outline has five points with z = 0: (−W/2, key), (0, 0) left
                        // at its default, (s·sinγ, s·cosγ), (−W/2, key + s), and back to the
                        // start. Its first and third segments become arcs.
                        vaultOuter = new double[5, 3];
                        vaultOuter[0, 0] = -vaultW / 2d;
                        vaultOuter[0, 1] = vaultKey;
                        vaultOuter[2, 0] = vaultDx;
                        vaultOuter[2, 1] = vaultDy;
                        vaultOuter[3, 0] = -vaultW / 2d;
                        vaultOuter[3, 1] = vaultKey + vaultS;
                        vaultOuter[4, 0] = -vaultW / 2d;
                        vaultOuter[4, 1] = vaultKey;
                        vaultFill = new double[5, 3];
                        vaultFill[0, 0] = -vaultW / 2d;
                        vaultFill[0, 1] = vaultKey + vaultS;
                        vaultFill[1, 0] = vaultDx;
                        vaultFill[1, 1] = vaultDy;
                        vaultFill[2, 0] = vaultDx;
                        vaultFill[2, 1] = vaultKey + vaultS + vaultRinf;
                        vaultFill[3, 0] = -vaultW / 2d;
                        vaultFill[3, 1] = vaultRinf + vaultKey + vaultS;
                        vaultFill[4, 0] = -vaultW / 2d;
                        vaultFill[4, 1] = vaultKey + vaultS;
                        pline = vaultBlock.AddPolyLine(vaultOuter);
                        pline.Move(origin, pt);
                        // A bulge of tan(γ/4) turns a segment into an arc with included angle γ;
                        // for γ = 90° the bulge is about 0.414, a quarter circle. The two arcs
                        // carry opposite signs because they are travelled in opposite directions.
                        bulges[0] = -Math.Tan(vault.gamma / 4d);
                        bulges[2] = Math.Tan(vault.gamma / 4d);
                        pline.BulgeList = bulges;
                        pline.FillColor.StringValue = "(255,191,128)";
                        pline.FillMode = VdConstFill.vdFillModeSpray;
                        // The infill outline runs from (−W/2, key + s) to the extrados point, then
                        // up to key + s + rinf. Its first segment repeats the outer polyline's
                        // second arc in reverse, hence −tan(γ/4), so the fill shares that curve.
                        pline = vaultBlock.AddPolyLine(vaultFill);
                        pline.Move(origin, pt);
                        bulges[1] = 0d;
                        bulges[3] = 0d;
                        bulges[2] = 0d;
                        bulges[0] = -Math.Tan(vault.gamma / 4d);
                        pline.BulgeList = bulges;
                        pline.FillColor.StringValue = "(216,216,216)";
                        pline.FillMode = VdConstFill.vdFillModeSpray;
                        dimStart[0] = -vaultW / 2d;
                        dimStart[1] = vaultKey + vaultRinf + vaultS;
                        // The slab over the vault runs horizontally from −W/2 to the extrados
                        // point, a width of W/2 + s·sinγ.
                        rect = vaultBlock.AddRect(dimStart, vaultW / 2d + vaultDx, vaultSlab);
                        rect.Move(origin, pt);
                        rect.FillMode = VdConstFill.vdFillModeSolid;
                        rect.FillBkColor.StringValue = "(132,159,202)";
                        rect.FillColor.StringValue = "(250,250,250)";
                        // The vault block is inserted here and again after its labels are added
                        // below.
                        ins = VD1.ActiveDocument.Entities.InsertBlock(origin, vaultBlock.Name, 1d, 1d, 0d);
                        ins.Label = vaultBlock.Name;
                        ins.Invalidate();
                        str = "volta in muratura ";
                        // Labels are in absolute coordinates, centred half the vault span L to the
                        // left of the wall face. Their height works out to z + h − s + 20 plus
                        // three line steps.
                        pt[1] = pt[1] + 20d + 3 * lineStep + vault.h_chiave + vault.h_rinf_chiave + vault.s_solaio;
                        pt[0] = pt[0] - vault.L / 2d;
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            txt = vaultBlock.AddText(str, pt, textHeight);
                            txt.HorJustify = VdConstHorJust.vdTextHorMid;
                        }
                        str = "carichi: perm. " + vault.carico_perm + " | var. " + vault.carico_var + " " + kNg + "/m2 | psi, var. " + vault.carico_psi;
                        pt[1] = pt[1] - lineStep;
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            txt = vaultBlock.AddText(str, pt, textHeight);
                            txt.HorJustify = VdConstHorJust.vdTextHorMid;
                        }
                        str = "spinte all'imposta: Foriz. " + Math.Round(vault.Fo_imposta, 1) + " | Fvert " + Math.Round(vault.Fv_imposta, 1) + " " + kNg;
                        pt[1] = pt[1] - lineStep;
                        if (tsLeft_Schema_txtdati.Checked || dati)
                        {
                            txt = vaultBlock.AddText(str, pt, textHeight);
                            txt.HorJustify = VdConstHorJust.vdTextHorMid;
                        }
                        ins = VD1.ActiveDocument.Entities.InsertBlock(origin, vaultBlock.Name, 1d, 1d, 0d);
                        ins.Label = vaultBlock.Name;
                        ins.Invalidate();
                    }
                }
                // Cover type 1 draws left and right slopes with purlins on both sides, and type 0
                // draws a single slope. A type 0 cover on a wall with a ridge height becomes type
                // 2, which draws only a filled band.
                coverType = 0;
                foreach (clCoperturaLegno cover in coperture)
                {
                    if (cover.pareteIn == wall.numero || cover.pareteFin == wall.numero)
                    {
                        coverType = cover.tipo;
                        if (coverType == 0 && wall.colmo_h > 0d)
                        {
                            coverType = 2;
                        }
                        // The 2D truss block is created under the copertura name, then renamed to
                        // capriata. That frees the name for the wrapper block created next, which
                        // inserts the truss only when it exists.
                        coverBlock = disegna_coperturalegno_2D_blk(cover, "blkcopertura2D_" + cover.numero);
                        coverBlock.Name = "blkcapriata2D_" + cover.numero;
                        vdBlock trussBlock = coverBlock;
                        pt[0] = -cover.larghezza - wall.s / 2d + wall.dyi + cover.L_appoggio;
                        pt[1] = wall.z + wall.h + cover.dz;
                        coverBlock = VD1.ActiveDocument.Blocks.Add("blkcopertura2D_" + cover.numero, origin);
                        if (cover.capriata_esiste == 1)
                        {
                            ins = coverBlock.InsertBlock(origin, trussBlock.Name, 1d, 1d, 0d);
                        }
                        beam = cover.arcareccio;
                        if (beam.esiste == 1)
                        {
                            if (coverType == 1)
                            {
                                pt[0] = cover.larghezza;
                                pt[1] = cover.arcarecci_dz;
                                if (cover.capriata.corrInf.esiste == 1)
                                {
                                    pt[1] = pt[1] + cover.capriata.corrInf.h;
                                }
                                aux = cover.arcarecci_passo;
                                for (int idx = 0; idx < cover.arcarecci_numero_dx; idx++)
                                {
                                    if (idx > 0)
                                    {
                                        pt[0] = pt[0] - aux * Math.Cos(cover.alfadx);
                                        pt[1] = pt[1] + aux * Math.Sin(cover.alfadx);
                                    }
                                    coverRect = coverBlock.AddRect(pt, -beam.b, beam.h);
                                    coverRect.Rotate(pt, -cover.alfadx);
                                }
                                // Left-side purlins mirror this from x = 0, stepping right and up
                                // along alfasx.
                                pt[0] = 0d;
                                pt[1] = cover.arcarecci_dz;
                                if (cover.capriata.corrInf.esiste == 1)
                                {
                                    pt[1] = pt[1] + cover.capriata.corrInf.h;
                                }
                                for (int idx = 0; idx < cover.arcarecci_numero_sx; idx++)
                                {
                                    if (idx > 0)
                                    {
                                        pt[0] = pt[0] + aux * Math.Cos(cover.alfasx);
                                        pt[1] = pt[1] + aux * Math.Sin(cover.alfasx);
                                    }
                                    coverRect = coverBlock.AddRect(pt, beam.b, beam.h);
                                    coverRect.Rotate(pt, cover.alfasx);
                                }
                            }
                            if (coverType == 0)
                            {
                                // A single-slope purlin starts at the inner face plus the bearing
                                // length, with the overhang added only when that x is not
                                // negative. It is then rotated about (dyi, dz) by the slope,
                                // converted from degrees to radians.
                                aux = cover.L_appoggio - wall.s / 2d + wall.dyi;
                                if (aux >= 0d)
                                {
                                    aux += cover.arcarecci_sporgenza;
                                }
                                pt[0] = aux;
                                pt[1] = cover.arcarecci_dz;
                                aux = cover.alfa_falda_diretta * PI / 180d;
                                coverRect = coverBlock.AddRect(pt, -beam.L, beam.h);
                                pt[0] = wall.dyi;
                                coverRect.Rotate(pt, -aux);
                            }
                        }
                        // The ridge beam is centred at half the width plus the chord eccentricity,
                        // at the truss height H.
                        if (cover.colmo.esiste == 1 && coverType < 2)
                        {
                            beam = cover.colmo;
                            pt[0] = cover.larghezza / 2d + cover.capriata.eccCorr - cover.colmo.b / 2d;
                            pt[1] = cover.capriata.H;
                            coverRect = coverBlock.AddRect(pt, beam.b, beam.h);
                        }
                        // The deck is a 10-thick board. On the right it starts at the truss span
                        // end, raised by the lower chord. With purlins it is pushed along the
                        // slope normal, π/2 − alfadx, by the purlin height plus dz, so it rests on
                        // them.
                        deckH = 10d;
                        deckL = 0d;
                        pt[0] = cover.capriata.L;
                        pt[1] = 0d;
                        if (cover.capriata.corrInf.esiste == 1)
                        {
                            pt[1] = pt[1] + cover.capriata.corrInf.h;
                        }
                        if (cover.arcareccio.esiste == 1)
                        {
                            aux = PI / 2d - cover.alfadx;
                            pt = (double[])VD1.Utility.geomPolar(pt, aux, cover.arcareccio.h + cover.arcarecci_dz);
                        }
                        if (coverType == 1)
                        {
                            deckL = cover.Lfalda_dx;
                            val = cover.alfadx;
                        }
                        // Type 0 recomputes the deck start from the bearing, the overhang and
                        // dLfalda, and uses the purlin length. The rectangle is then rotated about
                        // (dyi, 0).
                        if (coverType == 0)
                        {
                            aux = cover.L_appoggio - wall.s / 2d;
                            if (aux >= 0d)
                            {
                                aux += cover.arcarecci_sporgenza;
                            }
                            pt[0] = aux + cover.dLfalda + wall.dyi;
                            pt[1] = cover.arcarecci_dz + cover.arcareccio.h;
                            val = cover.alfa_falda_diretta * PI / 180d;
                            deckL = cover.arcareccio.L;
                        }
                        if (coverType < 2)
                        {
                            coverRect = coverBlock.AddRect(pt, -deckL, deckH);
                            if (coverType == 0)
                            {
                                pt[0] = wall.dyi;
                                pt[1] = 0d;
                            }
                            coverRect.Rotate(pt, -val);
                            coverRect.FillMode = VdConstFill.vdFillModeBlockIndipendentHatch;
                            coverRect.FillMode = VdConstFill.vdFillModeBlockIndipendentHatch;
                            coverRect.PenColor.StringValue = cover.arcareccio.colorstring;
                        }
                        // The left deck starts at (0, lower chord height) and follows the left
                        // slope in the same way, along π/2 + alfasx.
                        pt[0] = 0d;
                        pt[1] = cover.capriata.corrInf.h;
                        if (cover.arcareccio.esiste == 1)
                        {
                            aux = PI / 2d + cover.alfasx;
                            pt = (double[])VD1.Utility.geomPolar(pt, aux, cover.arcareccio.h + cover.arcarecci_dz);
                        }
                        if (coverType == 1)
                        {
                            coverRect = coverBlock.AddRect(pt, cover.Lfalda_sx, deckH);
                            coverRect.Rotate(pt, cover.alfasx);
                            coverRect.FillMode = VdConstFill.vdFillModeBlockIndipendentHatch;
                        }
                        // Type 2 draws a gradient band with the cover length and the wall's ridge
                        // height from the bearing point, with no slope.
                        if (coverType == 2)
                        {
                            aux = cover.L_appoggio - wall.s / 2d;
                            if (aux >= 0d)
                            {
                                aux += cover.arcarecci_sporgenza;
                            }
                            pt[0] = aux + 0d * cover.dLfalda + wall.dyi;
                            pt[1] = 0d;
                            deckL = cover.lunghezza;
                            deckH = wall.colmo_h;
                            coverRect = coverBlock.AddRect(pt, -deckL, deckH);
                            coverRect.FillMode = VdConstFill.vdFillModeGradient;
                            coverRect.PenColor.StringValue = cover.arcareccio.colorstring;
                        }
                        // Types other than 0 and 2 are placed so that local x = 0 lands at the
                        // inner face minus the width plus the bearing. Types 0 and 2 already
                        // include dyi in their x, so they are inserted at x = 0. All types are
                        // inserted at height z + h + dz.
                        pt[0] = -cover.larghezza - wall.s / 2d + wall.dyi + cover.L_appoggio;
                        pt[1] = wall.z + wall.h + cover.dz;
                        if (coverType == 0 || coverType == 2)
                        {
                            pt[0] = 0d;
                        }
                        str = "";
                        ins = VD1.ActiveDocument.Entities.InsertBlock(pt, coverBlock.Name, 1d, 1d, 0d);
                        ins.Label = coverBlock.Name;
                        ins.Invalidate();
                    }
                }
                // Every tie gets a block added and inserted for every wall. Geometry goes into the
                // block only when one of the tie's ends is this wall.
                foreach (clTirante tie in tiranti)
                {
                    tieBlock = VD1.ActiveDocument.Blocks.Add(tie.blkname, origin);
                    if (tie.numero_parete_in == wall.numero || tie.numero_parete_fin == wall.numero)
                    {
                        // The bar is d/10 thick and centred on the tie height Pos[1] through the
                        // d/20 offset. Its right end lies 10 beyond the outer edge of an unshifted
                        // head plate.
                        pt[0] = wall.s / 2d + wall.dyi + tie.stesta - tie.lunghezza + 10d;
                        pt[1] = wall.z + tie.Pos[1] - tie.d / 20d;
                        rect = tieBlock.AddRect(pt, tie.lunghezza, tie.d / 10d);
                        rect.FillColor.RGB = tie.layer.PenColor.RGB;
                        rect.FillMode = VdConstFill.vdFillModeSpray;
                        // The head plate sits on the outer face. It is pushed out by the plaster
                        // thickness when verso is 1 and plaster covers that face, and pulled back
                        // by it when verso is −1 and plaster covers the inner face. It is testa
                        // tall, centred on the tie height.
                        pt[0] = wall.s / 2d + wall.dyi;
                        if (wall.lato_intonaco == 0 || wall.lato_intonaco == 2)
                        {
                            if (tie.verso == 1)
                            {
                                pt[0] = pt[0] + wall.s_intonaco;
                            }
                        }
                        if (wall.lato_intonaco == 1 || wall.lato_intonaco == 2)
                        {
                            if (tie.verso == -1)
                            {
                                pt[0] = pt[0] - wall.s_intonaco;
                            }
                        }
                        pt[1] = wall.z + tie.Pos[1] - tie.testa / 2d;
                        rect = tieBlock.AddRect(pt, tie.stesta, tie.testa);
                        rect.FillBkColor.RGB = tie.layer.PenColor.RGB;
                        rect.FillColor.RGB = tie.layer.PenColor.RGB;
                        rect.FillMode = VdConstFill.vdFillModeSpray;
                        ListH_notevoli.Add(wall.z + tie.Pos[1]);
                    }
                    ins = VD1.ActiveDocument.Entities.InsertBlock(origin, tieBlock.Name, 1d, 1d, 0d);
                    ins.Label = tieBlock.Name;
                    ins.Invalidate();
                }
                // The wall block is inserted only now, after the slab joists and every other
                // wall-block entity have been added.
                ins = VD1.ActiveDocument.Entities.InsertBlock(origin, wallBlock.Name, 1d, 1d, 0d);
                ins.Label = wallBlock.Name;
                ins.Invalidate();
            }
            // After all walls are drawn, the structure height is recomputed. The force scale below
            // reads Progetto.H.
            calcola_H_struttura();
            // The first pass over primary walls finds the largest force among the loads. In both
            // passes, loads named peso, intonaco, volte, coperturelegno and solai are skipped.
            maxLoad = 0d;
            angle = 0d;
            loadBlock = VD1.ActiveDocument.Blocks.Add("carichi", origin);
            foreach (clParete wall in pareti)
            {
                if (wall.tipo == "primaria")
                {
                    foreach (clCarico load in wall.carichi)
                    {
                        if (load.nome != "peso" && load.nome != "intonaco" && load.nome != "volte" && load.nome != "coperturelegno" && load.nome != "solai")
                        {
                            // A load's size is its combined vertical value plus Fv, or Fh or Fo if
                            // either is larger. Loads of tipo 0 are multiplied by wall.b/100.
                            val = load.Tot_pproprio + load.Tot_permanenente + load.Tot_variabile * load.psi + load.Tot_neve * load.psi_neve + load.Fv;
                            val = Math.Max(val, load.Fh);
                            val = Math.Max(val, load.Fo);
                            if (load.tipo == 0)
                            {
                                val = val * wall.b / 100d;
                            }
                            maxLoad = Math.Max(maxLoad, val);
                        }
                    }
                }
            }
            // By default the largest force is drawn as a third of the structure height: H 900 and
            // maxLoad 60 give a scale of 5, so the largest arrow is 300 long. With no forces the
            // scale stays 1. A positive setting overrides both.
            forceScale = 1d;
            if (maxLoad > 0d)
            {
                forceScale = Progetto.H / (3d * maxLoad);
            }
            if (Settings.Schema_scala_forze > 0d)
            {
                forceScale = Settings.Schema_scala_forze;
            }
            foreach (clParete wall in pareti)
            {
                if (wall.tipo == "primaria")
                {
                    foreach (clCarico load in wall.carichi)
                    {
                        if (load.nome != "peso" && load.nome != "intonaco" && load.nome != "volte" && load.nome != "coperturelegno" && load.nome != "solai")
                        {
                            // Vertical arrows point down (−90°) from (dyi + eccV, z + Hc). The
                            // label carries the unscaled value, with /m added for tipo 0. Zero
                            // values draw nothing.
                            val = load.Tot_pproprio + load.Tot_permanenente + load.Tot_variabile * load.psi + load.Tot_neve * load.psi_neve + load.Fv;
                            if (load.tipo == 0)
                            {
                                val = val * wall.b / 100d;
                            }
                            pt[0] = wall.dyi + load.eccV;
                            pt[1] = load.Hc + wall.z;
                            angle = 0d;
                            str = load.descrizione + " - " + Math.Round(val, 1);
                            str = str + " [" + kNg;
                            if (load.tipo == 0)
                            {
                                str += "/m";
                            }
                            str += "]";
                            val *= forceScale;
                            if (val != 0d)
                            {
                                disegna_forza(pt, val, -90d, loadBlock.Name, str);
                            }
                            pt[0] = wall.dyi + load.eccV;
                            pt[1] = load.Hc + wall.z;
                            // The horizontal arrow uses the larger of Fh and Fo, and a negative
                            // result is drawn at 180°. Its value is not multiplied by b/100.
                            val = Math.Max(load.Fh, load.Fo);
                            str = "Fo - " + Math.Round(val, 1);
                            str = str + " [" + kNg;
                            if (load.tipo == 0)
                            {
                                str += "/m";
                            }
                            str += "]";
                            angle = 0d;
                            if (val < 0d)
                            {
                                angle = 180d;
                            }
                            if (val != 0d)
                            {
                                disegna_forza(pt, val * forceScale, angle, loadBlock.Name, str);
                            }
                        }
                    }
                }
            }
            // The text block is placed so its highest point lands 10 below y = 0 and, when walls
            // exist, at x = twice the first wall's thickness. The frame adds 5 on every side of
            // the bounding box, which was measured before the frame was added.
            bbox = (double[])textBlock.GetBoundingBox();
            textPt = new double[2];
            textPt[1] = -bbox[3] - 10d;
            if (pareti.Count > 0)
            {
                textPt[0] = 2d * pareti[0].s;
            }
            double[] framePt = new double[2];
            framePt[0] = bbox[0] - 5d;
            framePt[1] = bbox[1] - 5d;
            rect = textBlock.AddRect(framePt, bbox[2] - bbox[0] + 10d, bbox[3] - bbox[1] + 10d);
            ins = VD1.ActiveDocument.Entities.InsertBlock(textPt, textBlock.Name, 1d, 1d, 0d);
            ins.Invalidate();
            // The force block is inserted last. The view is then zoomed to extents and set to a
            // top wireframe view.
            ins = VD1.ActiveDocument.Entities.InsertBlock(origin, loadBlock.Name, 1d, 1d, 0d);
            ins.Invalidate();
            VD1.CommandAction.Zoom("E", 0, 0);
            VD1.CommandAction.View3D("VTOP");
            VD1.CommandAction.View3D("WIRE");
        }
    }
}
