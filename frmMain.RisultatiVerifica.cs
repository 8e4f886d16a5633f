/*
 * Draws the result of one verification as a CAD block and fills the project tree view.
 * visualizza_risultati_verifica finds a verification by number and redraws the base schema. It
 * then builds a block that draws the primary walls as rectangles, rotates them according to the
 * mechanism (overturning, compound overturning, vertical flexure or single-wall vertical flexure),
 * adds the verification comments and tie-rod strengths, and inserts the block. compila_TV clears
 * TV1 and rebuilds its nodes from the form's lists, choosing branches by tipo_progetto and a mode
 * string. Both methods work on shared form state such as pareti, verifiche, tiranti, VD1 and TV1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VDProLib5;
using DW.RtfWriter;



namespace elraTro
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns without drawing when no verification has number nverifica. The active colour is
        /// set to black while the block is built and restored at the end. angolo_rotazione is a
        /// fixed drawing angle of -π/8, which the vertical flexure case may scale down.
        /// </summary>
        public void visualizza_risultati_verifica(int nverifica)
        {
            clVerifica Vx = clFunctionsGen.find_verifica("", "", nverifica, ref verifiche);
            if (Vx == null)
            {
                return;
            }
            string ColoreRestore;
            VDProLib5.vdRect rettangolo_calc, rettangolo_calc2;
            VDProLib5.vdCircle centroide;
            VDProLib5.vdInsert vd_insert;
            VDProLib5.vdBlock block1;
            // MeccCenter starts at the verification's hinge (Xci, Hpci). Vertical flexure replaces
            // it with Centri[0], and overturning shifts its x. SchemaBasePoint stays at (0,0) and
            // serves both as the block base and as the origin for Move.
            double[] SchemaBasePoint = new double[2], G1BasePoint = new double[2], GScalePoint = new double[2], MeccCenter = new double[2] { Vx.Xci, Vx.Hpci };
            double[] trasladabase = new double[2], trasladabase2 = new double[2];
            double scalatura_etichetta = 100, spessoreaggiuntivo = 0;
            double angolo_rotazione = -PI / 8;
            double spostamento = 0;
            double Htmp = 0;
            // W1 is the width reserved for diagrams. It is zero when the diagram option is
            // unchecked or no verification exists. It later sets the length of the leader line and
            // the x offset of the inserted block.
            double W1 = Settings.Schema_W_diagrammi;
            if (tsLeft_Schema_diagrammi.Checked == false || verifiche.Count == 0)
            {
                W1 = 0;
            }
            clParete w = new clParete(), e = new clParete(), n = new clParete(), s = new clParete();
            scalatura_etichetta += W1;
            int i;
            int h_font = Settings.Schema_h_testi;
            int h_font2 = h_font + 8;
            // The schema is redrawn first, so the result block is added on top of it in layer 0.
            disegna_schema(false, 0);
            VD1.ActiveDocument.ActiveLayer = VD1.ActiveDocument.Layers[0].LayerName;
            block1 = VD1.ActiveDocument.Blocks.Add("dati verifica", SchemaBasePoint);
            ColoreRestore = VD1.ActiveDocument.ActiveColor.StringValue;
            VD1.ActiveDocument.ActiveColor.StringValue = "(0,0,0)";
            //inizzializzazione
            var pw0 = clFunctionsGen.find_parete_all("primaria", 0, 1, ref pareti);
            clParete pwall = clFunctionsGen.find_parete(Vx.paretiN[0], ref pareti);



            // Vertical flexure splits the participating walls at the hinge height, then sets two
            // pivots and matching rotations for the lower and upper parts.
            if (Vx.meccanismo == "flessione verticale")
            {
                spostamento = 0;
                spostamento = 0;
                //impostazione dati
                List<clParete> par_inf = new List<clParete>();
                List<clParete> par_sup = new List<clParete>();
                List<clTirante> ptiranti = new List<clTirante>();
                clParete pX;
                int numero_parete, npar, fnpar;
                double Hsotto = Vx.Hpci;
                // Each participating wall is classed by its base height: walls below Hpci go to
                // the lower group, walls at or above it to the upper group. A number not found
                // among the primary walls shows a message and stops the drawing.
                for (i = 0; i < Vx.paretiN.Length; i++)
                {
                    pX = clFunctionsGen.find_parete(Vx.paretiN[i], ref pw0);
                    if (pX == null)
                    {
                        string caption = "attenzione! errore nel numero di pareti partecipanti al meccanismo!\n contattare il servizio di assistenza assistenza@assistenza.example";
                        MessageBox.Show(caption);
                        return;
                    }
                    numero_parete = pX.numero;
                    if (pX.z < Hsotto) { par_inf.Add(pX); }
                    else { par_sup.Add(pX); }
                }
                // Both groups pass through calcola_riordina_pareti_H before their first and last
                // entries are taken as the end walls.
                calcola_riordina_pareti_H(par_inf);
                calcola_riordina_pareti_H(par_sup);
                // Both groups must be non-empty, since the indexing below reads their first and
                // last items; otherwise the user is told and nothing more is drawn.
                if (par_sup.Count == 0 || par_inf.Count == 0)
                {
                    string caption = "Impossibile eseguire la verifica \n il numero di pareti inf. o sup. non è corretto";
                    MessageBox.Show(caption);
                    return;
                }
                npar = par_inf.Count - 1;
                int psup = par_sup.Count - 1;
                fnpar = 0;
                w = par_inf[npar];
                e = par_sup[0];
                n = par_sup[psup];
                s = par_inf[fnpar];
                if (e == null || w == null)
                {
                    return;
                }
                // H_s1 is the height from the base of the first lower wall up to the hinge. H_s2
                // is the height from the hinge up to the top of the last upper wall.
                double H_s1, H_s2;
                H_s1 = Vx.Hpci - s.z;
                H_s2 = n.z + n.h - Vx.Hpci;
                // When the upper part is shorter, the base angle is scaled by H_s2/H_s1. For
                // example, H_s1 = 200 and H_s2 = 100 give -π/16.
                if (H_s2 < H_s1)
                {
                    angolo_rotazione = angolo_rotazione * H_s2 / H_s1;
                }
                // Htmp is chosen so that H_s2·tan(Htmp) = H_s1·tan(angle), so both parts give the
                // same horizontal shift at the hinge. With H_s1 = 200, H_s2 = 300 and angle -π/8
                // (tan ≈ -0.414), Htmp = atan(-0.276) ≈ -0.27 rad.
                Htmp = Math.Atan(H_s1 * Math.Tan(angolo_rotazione) / H_s2);
                // Centri[1] and Centri[2] become the lower and upper rotation points used in the
                // wall loop. Each is marked by a filled red circle of radius 5.
                G1BasePoint = Vx.Centri[1];
                GScalePoint = Vx.Centri[2];
                MeccCenter = Vx.Centri[0];
                centroide = block1.AddCircle(G1BasePoint, 5);
                centroide.FillColor.StringValue = "(250,0,0)";
                centroide.FillMode = VdConstFill.VdFillModeSolid;
                centroide = block1.AddCircle(GScalePoint, 5);
                centroide.FillColor.StringValue = "(250,0,0)";
                centroide.FillMode = VdConstFill.VdFillModeSolid;
            }
            // Single-wall vertical flexure uses only the first participating wall, split at Hpci.
            if (Vx.meccanismo == "flessione verticale singola")
            {
                spostamento = 0;
                clParete par_crit = clFunctionsGen.find_parete(Vx.paretiN[0], ref pareti);
                if (par_crit == null) { return; };
                // spostamento is briefly the hinge height above the wall base, and Htmp = atan((h
                // - spostamento)·tan(angle)/spostamento). For h = 300, base 0 and Hpci = 100 this
                // is atan(200·-0.414/100) ≈ -0.69 rad. spostamento is then reset to 0.
                spostamento = Vx.Hpci - par_crit.z;
                Htmp = Math.Atan((par_crit.h - spostamento) * Math.Tan(angolo_rotazione) / spostamento);
                spostamento = 0;
            }
            // Random supplies a fill colour for each hatched fracture polygon, so the colours
            // change from call to call.
            Random rnd = new Random();

            // For both overturning cases, the rotation centre is moved in x by the first
            // participating wall's dyi offset.
            if (Vx.meccanismo == "ribaltamento composto" || Vx.meccanismo == "ribaltamento")
            {
                MeccCenter[0] = Vx.Xci + pwall.dyi;
            }
            if (Vx.meccanismo == "ribaltamento composto")
            {
                // PareteX is the last participating wall. The fracture polygons are shifted in x
                // by its dyi - s/2, the same left-edge formula the wall rectangles use below. If
                // the wall is not found, the shift stays 0.
                PareteX = clFunctionsGen.find_parete(Vx.paretiN[Vx.paretiN.GetLength(0) - 1], ref pw0);
                if (PareteX != null)
                {
                    spostamento = -PareteX.s / 2 + PareteX.dyi;
                }
                trasladabase[0] = spostamento;
                trasladabase[1] = 0;
                //disegna linee di frattura primario
                clLineaDistacco pLineaDx = new clLineaDistacco();
                // Only polylines whose first vertex lies above Hpci are copied. Each copy is
                // hatched, translated from the origin by trasladabase and rotated about
                // MeccCenter, matching the rotated walls.
                foreach (int ldist in Vx.LineeDistaccoList)
                {
                    pLineaDx = clFunctionsGen.find_Lineadistacco("", ldist, ref LineeDistacco);
                    if (pLineaDx != null)
                    {
                        foreach (vdPolyline poly1 in pLineaDx.polilinee)
                        {
                            double[] vtx_list1 = (double[])poly1.GetVertexAt(0);
                            if (vtx_list1[1] <= Vx.Hpci) { continue; };
                            vdPolyline mypoly = block1.AddPolyLine(poly1.VertexList);
                            mypoly.FillMode = VdConstFill.VdFillModeHatch;
                            mypoly.FillColor.StringValue = "(" + rnd.Next(0, 250) + "," + rnd.Next(0, 250) + "," + rnd.Next(0, 250) + ")";
                            mypoly.Move(SchemaBasePoint, trasladabase);
                            mypoly.Rotate(MeccCenter, angolo_rotazione);
                        }
                    }
                }
            }
            // Each primary wall becomes a rectangle with its lower-left corner at (dyi - s/2, z),
            // width s and height h + colmo_h. The mechanism then decides which rectangles are
            // rotated.
            foreach (clParete p2d in pw0)
            {
                trasladabase[0] = p2d.dyi - (p2d.s / 2);
                trasladabase[1] = p2d.z;
                rettangolo_calc = block1.AddRect(trasladabase, p2d.s, p2d.h + p2d.colmo_h);
                //ruota la parete
                if (Vx.meccanismo == "ribaltamento composto" && p2d.z >= Vx.Hpci)
                {
                    spostamento = p2d.z - Vx.Hpci;
                    // Walls whose base is at or above Hpci rotate about MeccCenter by
                    // angolo_rotazione, so the whole part above the hinge turns as one. Simple
                    // overturning below uses the same rule.
                    rettangolo_calc.Rotate(MeccCenter, angolo_rotazione);
                }
                if (Vx.meccanismo == "ribaltamento" && p2d.z >= Vx.Hpci)
                {
                    spostamento = p2d.z - Vx.Hpci; ;
                    rettangolo_calc.Rotate(MeccCenter, angolo_rotazione);
                }
                // For the critical wall, a second rectangle covers the part from Hpci to the top,
                // and the first rectangle is cut to end at the hinge. For example, z = 0, Hpci =
                // 100, h = 300 and colmo_h = 0 give a lower rectangle from 0 to 100 and an upper
                // one from 100 to 300.
                if (Vx.meccanismo == "flessione verticale singola" && p2d.numero == Vx.paretiN[0])
                {
                    spostamento = Vx.Hpci - p2d.z;
                    trasladabase[0] = p2d.dyi - (p2d.s / 2);
                    trasladabase[1] = Vx.Hpci;
                    double old_height = p2d.h;
                    rettangolo_calc2 = block1.AddRect(trasladabase, p2d.s, p2d.h + p2d.colmo_h - spostamento);
                    if (p2d.numero == Vx.paretiN[0])
                    {
                        rettangolo_calc.Height = spostamento;
                        // The lower part turns by angolo_rotazione about a point at the wall base,
                        // offset in x by eccXci. The upper part turns by -Htmp about GScalePoint,
                        // the top of the wall's left face. Both pivots get red markers.
                        G1BasePoint[0] = p2d.dyi + p2d.eccXci;
                        G1BasePoint[1] = p2d.z;
                        rettangolo_calc.Rotate(G1BasePoint, angolo_rotazione);
                        double delta_h = rettangolo_calc.Height - old_height;
                        double Hmax = rettangolo_calc.Height;
                        double s_asse_rotaz = Hmax - Hmax * Math.Tan(angolo_rotazione);
                        trasladabase[0] = SchemaBasePoint[0];
                        trasladabase[1] = SchemaBasePoint[1] + delta_h;
                        centroide = block1.AddCircle(G1BasePoint, 5);
                        centroide.FillColor.StringValue = "(250,0,0)";
                        centroide.FillMode = VdConstFill.VdFillModeSolid;

                        rettangolo_calc.Invalidate();
                        GScalePoint[0] = p2d.dyi - (p2d.s / 2);
                        GScalePoint[1] = p2d.z + p2d.h; ;
                        rettangolo_calc2.Rotate(GScalePoint, -Htmp);
                        rettangolo_calc2.Invalidate();
                        // disegna centro di istantanea rotazione
                        centroide = block1.AddCircle(GScalePoint, 5);
                        centroide.FillColor.StringValue = "(250,0,0)";
                        centroide.FillMode = VdConstFill.VdFillModeSolid;
                    }
                }
                //ruota la parete
                if (Vx.meccanismo == "flessione verticale")
                {
                    // Walls rotate by base height. Those from the lower pivot's y up to Hpci turn
                    // about G1BasePoint by the base angle. Those from Hpci up to the upper pivot's
                    // y turn about GScalePoint by -Htmp. Walls outside both ranges stay in place.
                    if (p2d.z >= G1BasePoint[1] && p2d.z < Vx.Hpci)
                    {
                        rettangolo_calc.Rotate(G1BasePoint, angolo_rotazione);
                    }
                    if (p2d.z >= Vx.Hpci && p2d.z < GScalePoint[1])
                    {
                        rettangolo_calc.Rotate(GScalePoint, -Htmp);
                    }
                }
                rettangolo_calc.Invalidate();

            }
            // The hinge marker is drawn at MeccCenter. For both flexure mechanisms it is rotated
            // with the lower part about G1BasePoint, so it follows the displaced hinge.
            trasladabase[0] = MeccCenter[0]; trasladabase[1] = MeccCenter[1];
            centroide = block1.AddCircle(trasladabase, 5);
            if (Vx.meccanismo == "flessione verticale") { centroide.Rotate(G1BasePoint, angolo_rotazione); }
            if (Vx.meccanismo == "flessione verticale singola") { centroide.Rotate(G1BasePoint, angolo_rotazione); }
            centroide.FillColor.ColorIndex = 3;
            centroide.FillMode = VdConstFill.VdFillModeSolid;
            //scrive dati verifiche
            //linea quotatura
            spostamento = Vx.commenti.Count * h_font2;
            // CenterPoint is read after the marker's rotation, so the labels sit beside its
            // displaced position.
            trasladabase = (double[])centroide.CenterPoint;
            trasladabase[0] += 10 + centroide.Radius;
            trasladabase2[1] = trasladabase[1];
            trasladabase2[0] = trasladabase[0] + W1;
            block1.AddLine(trasladabase, trasladabase2);
            trasladabase[0] = trasladabase2[0];
            trasladabase[1] = trasladabase[1] + (spostamento / 2);
            trasladabase2[1] = trasladabase[1] - spostamento;
            block1.AddLine(trasladabase, trasladabase2);
            // The text starts 10 units right of the bar and h_font below its top. Each line moves
            // down by h_font2, which is h_font + 8.
            trasladabase[0] += 10;
            trasladabase[1] = trasladabase[1] - h_font;
            foreach (string stringa in Vx.commenti)
            {
                block1.AddText(stringa, trasladabase, h_font);
                trasladabase[1] -= h_font2;
            }
            // allega info tiranti
            if (tiranti.Count > 0)
            {
                trasladabase[1] -= h_font2;
                string stringtmp = "Caratteristiche resistenza tirante singolo / Resist. tot. (num. tir. * Fmax,tir)";
                block1.AddText(stringtmp, trasladabase, h_font);
                trasladabase[1] -= h_font2;
                
            }
            foreach (clTirante pTir in tiranti)
            {
                string stringtmp = "tirante " + pTir.numero + " : Rd,1 = ";
                stringtmp = stringtmp + System.Math.Round(pTir.Fmax, 1) + " [KN] / Rd,tot = ";
                stringtmp = stringtmp + System.Math.Round(pTir.vFmax, 1) + " kN (";
                int np = pTir.num_tiranti;
                stringtmp = stringtmp + np.ToString() + " tiranti)";
                block1.AddText(stringtmp, trasladabase, h_font);
                trasladabase[1] -= h_font2;
            }
            // The block is inserted at (W1, 0) with unit scale and no rotation. The view is then
            // zoomed to extents, the saved colour restored and the display set to wireframe.
            trasladabase[0] = W1;
            trasladabase[1] = 0.0f;
            vd_insert = VD1.ActiveDocument.Entities.InsertBlock(trasladabase, block1.Name, 1, 1, 0);
            vd_insert.Invalidate();
            VD1.CommandAction.Zoom((object)"E", (object)0, (object)0);
            VD1.ActiveDocument.ActiveColor.StringValue = ColoreRestore;
            VD1.CommandAction.View3D((object)"WIRE");
        }
        private clVerifica Verifica_sisma_ortogonale(int nparete)
        {
            clVerifica V1 = new clVerifica();
            V1.meccanismo = "sisma ortogonale";
            V1.visualizza = 0;
            V1.stampa = 0;
            clParete p1 = pareti.Find(p => p.numero == nparete);

            return null;
        }
        private void elencoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu command that rebuilds the full project tree with the default empty mode.
            compila_TV("");
        }
        /// <summary>
        /// Rebuilds TV1 from scratch on every call. The 'dati progetto' root is always added, then
        /// tipo_progetto and mode choose the rest, and an empty mode acts like 'progetto'. Each
        /// node's Tag has the form prefix-number; add-new nodes use 999 or 100 as the number.
        /// </summary>
        private void compila_TV(string mode = "")
        {
            TreeNode tn, tnx = new TreeNode(), tn1, tn2, tn3;
            TreeNode tnp = new TreeNode();
            TreeNode tnpar = new TreeNode();
            string linea = "";
            TV1.Nodes.Clear();
            tnp = TV1.Nodes.Add("dati progetto", "dati progetto");
            tnp.Tag = "progetto-0";
            if (tipo_progetto == "meccanismi" || tipo_progetto == "")
            {
                if (mode == "" || mode == "progetto")
                {
                    //pareti e solai/tiranti
                    tn = TV1.Nodes.Add("piani", "piani");
                    foreach (clPiano piano in piani)
                    {
                        tnx = tn.Nodes.Add("piano " + piano.numero.ToString(),
                            "piano " + piano.numero.ToString() + " (h " + piano.h.ToString() + ")");
                        tnx.Tag = "piano-" + piano.numero.ToString();
                        tnx.ImageKey = null;
                    }
                    tn = TV1.Nodes.Add("pareti", "pareti");
                    // Each primary wall gets a node. Under it go the slabs, tie rods, vaults and
                    // timber roofs whose start or end wall number matches, so an element joining
                    // two walls appears under both.
                    foreach (clParete parete in pareti)
                    {
                        if (parete.tipo == "primaria")
                        {
                            tnx = tn.Nodes.Add("parete " + parete.numero.ToString(),
                                "parete " + parete.numero.ToString());
                            tnx.Tag = "parete-" + parete.numero.ToString();
                            tnx.ImageIndex = 4;
                        }
                        foreach (clSolaio solaio in solai)
                        {
                            if ((solaio.pareteFin == parete.numero) ||
                                (solaio.pareteIn == parete.numero))
                            {
                                tn1 = tnx.Nodes.Add("solaio " + solaio.numero.ToString(), "solaio " + solaio.numero.ToString());
                                tn1.Tag = "solaio-" + solaio.numero.ToString();
                                tn1.ImageIndex = 10;
                            }
                        }
                        foreach (clTirante tirante in tiranti)
                        {
                            if ((tirante.numero_parete_in == parete.numero) ||
                                (tirante.numero_parete_fin == parete.numero))
                            {
                                tn1 = tnx.Nodes.Add("tirante " + tirante.numero.ToString(), "tirante " + tirante.numero.ToString());
                                tn1.Tag = "tirante-" + tirante.numero.ToString();
                                tn1.ImageIndex = 12;
                            }
                        }
                        foreach (clVolta volta in volte)
                        {
                            if ((volta.pareteIn == parete.numero) ||
                                (volta.pareteFin == parete.numero))
                            {
                                tn1 = tnx.Nodes.Add("volta " + volta.numero.ToString(), "volta " + volta.numero.ToString());
                                tn1.Tag = "volta-" + volta.numero.ToString();
                                tn1.ImageIndex = 8;
                            }
                        }
                        foreach (clCoperturaLegno copertura in coperture)
                        {
                            if ((copertura.pareteIn == parete.numero) ||
                                (copertura.pareteFin == parete.numero))
                            {
                                tn1 = tnx.Nodes.Add("copertura " + copertura.numero.ToString(), "copertura " + copertura.numero.ToString());
                                tn1.Tag = "coperturalegno-" + copertura.numero.ToString();
                                tn1.ImageIndex = 3;
                            }
                        }
                        //cerca cantonali
                        List<clParete> par1 = new List<clParete>();
                        foreach (clParete cantonale in pareti)
                        {
                            if (cantonale.tipo == "cantonale" && cantonale.np_primaria == parete.numero)
                            {
                                par1.Add(cantonale);
                            }
                        }
                        foreach (clParete cantonale in par1)
                        {
                            if (cantonale.lato == "w")
                            {
                                tn1 = tnx.Nodes.Add("cantonale iniziale", "cantonale iniziale");
                                tn1.Tag = "parete-" + cantonale.numero.ToString();
                            }
                            if (cantonale.lato == "e")
                            {
                                tn1 = tnx.Nodes.Add("cantonale finale", "cantonale finale");
                                tn1.Tag = "parete-" + cantonale.numero.ToString();
                            }
                        }
                    }
                    tn.Expand();
                    // Standalone slab and tie-rod lists appear only when Progetto.num_collasso is
                    // above 1.
                    if (Progetto.num_collasso > 1)
                    {
                        tn = TV1.Nodes.Add("solai", "solai");
                        foreach (clSolaio solaio in solai)
                        {

                            tnx = tn.Nodes.Add("solaio " + solaio.numero.ToString(), "solaio " + solaio.numero.ToString());
                            tnx.Tag = "solaio-" + solaio.numero.ToString();
                        }
                        tn = TV1.Nodes.Add("tiranti", "tiranti");
                        foreach (clTirante tirante in tiranti)
                        {
                            tnx = tn.Nodes.Add("tirante " + tirante.numero.ToString(), "tirante " + tirante.numero.ToString());
                            tnx.Tag = "tirante-" + tirante.numero.ToString();
                        }
                    }
                    if (LineeDistacco.Count > 0)
                    {
                        tn = TV1.Nodes.Add("linee di frattura", "linee di frattura");
                        foreach (clLineaDistacco pLineaDx in LineeDistacco)
                        {
                            tnx = tn.Nodes.Add("linea " + pLineaDx.numero.ToString(), "linea " + pLineaDx.numero.ToString());
                            tnx.Tag = "lineadistacco-" + pLineaDx.numero.ToString();
                        }
                    }
                    tn = TV1.Nodes.Add("VERIFICHE", "VERIFICHE");
                    foreach (clVerifica Verifica in verifiche)
                    {
                        linea = "verifica " + Verifica.numero.ToString() + "  (" + Verifica.meccanismo + ")";
                        tnx = tn.Nodes.Add(linea, linea);
                        tnx.Tag = "verifica-" + Verifica.numero.ToString();
                        // The verification icon follows stampa: 0 picks image 24 and 1 picks image
                        // 23. Other values keep the default image.
                        if (Verifica.stampa == 0)
                        {
                            tnx.ImageIndex = 24;
                        }
                        if (Verifica.stampa == 1)
                        {
                            tnx.ImageIndex = 23;
                        }
                    }
                    tn.Expand();
                }
            }
            if (tipo_progetto == "aggregati")
            {
                // For aggregate projects, these groups hang under the 'dati progetto' root instead
                // of at top level. Bold font marks the main groups.
                if (mode == "" || mode == "progetto" || mode == "dati progetto")
                {
                    tn = tnp.Nodes.Add("dati generali", "dati generali"); tn.Tag = "dati_generali-0";
                    tn = tnp.Nodes.Add("parametri sismici", "parametri sismici"); tn.Tag = "parametri_sismici-0";
                    tn = tnp.Nodes.Add("dati di calcolo", "dati di calcolo"); tn.Tag = "dati_calcolo-0";
                    tn.NodeFont = new Font(TV1.Font, FontStyle.Bold);
                    linea = "parametri di calcolo";
                    tnx = tn.Nodes.Add(linea, linea); tnx.ToolTipText = linea;
                    tnx.Tag = "progetto_parcalcolo-0";
                    linea = "coeff. parziali";
                    tnx = tn.Nodes.Add(linea, linea); tnx.ToolTipText = linea;
                    tnx.Tag = "dati_calcolo_coeffparz-0";
                    tnx = tn.Nodes.Add("carico neve", "carico neve"); tnx.Tag = "dati_calcolo_neve-0";
                    //archivio murature
                    tn = tnp.Nodes.Add("archivio murature", "archivio murature"); tn.Tag = "archivio_murature_aggregati";
                    tn.NodeFont = new Font(TV1.Font, FontStyle.Bold);
                    foreach (clMateriale Materiale_Muratura in ProgettoAggregati.Archivio_Materiale_Muratura)
                    {
                        linea = Materiale_Muratura.numero.ToString() + ". " + Materiale_Muratura.descrizione;
                        // An empty description gets 'non definito' appended, so the node has
                        // visible text. The archive lists below use the same rule.
                        if (Materiale_Muratura.descrizione == "") { linea += "non definito"; }
                        tnx = tn.Nodes.Add(linea, linea); tnx.Tag = "materialeAagg-" + Materiale_Muratura.numero.ToString();
                        tnx.ToolTipText = linea;
                        if (Materiale_Muratura.descr2 != "")
                        {
                            tnx.ToolTipText = tnx.ToolTipText + " (" + Materiale_Muratura.descr2 + ")";
                        }
                    }
                    tnx = tn.Nodes.Add("aggiungi nuovo...", "aggiungi nuovo...");
                    tnx.Tag = "materialeAagg_addnew-999"; tnx.ToolTipText = "aggiungi un nuvo materiale all'archivio";
                    tn.ExpandAll();
                    tn = tnp.Nodes.Add("archivio solai", "archivio solai"); tn.Tag = "archivio_solai_aggregati";
                    foreach (clSolaioTipo st in ArchivioSolai)
                    {
                        linea = st.numero.ToString() + ". " + st.descrizione;
                        if (st.descrizione == "") { linea += "non definito"; }
                        tnx = tn.Nodes.Add(linea, linea); tnx.Tag = "solaioAagg-" + st.numero.ToString();
                        tnx.ToolTipText = linea;
                    }
                    tnx = tn.Nodes.Add("aggiungi nuovo...", "aggiungi nuovo...");
                    tnx.Tag = "solaioAagg_addnew-999"; tnx.ToolTipText = "aggiungi un nuvo materiale all'archivio";
                    tn.ExpandAll();
                    tn = tnp.Nodes.Add("import da DXF", "dati import da dxf"); tn.Tag = "import_da_dxf-0";
                    tn.ToolTipText = "dati per import struttura da piante dxf";
                    tn.NodeFont = new Font(TV1.Font, FontStyle.Bold);
                    tn = tnp.Nodes.Add("piani", "piani"); tn.Tag = "piani-1000";
                    // The floors group is bold only when there is more than one floor.
                    if (piani.Count > 1) { tn.NodeFont = new Font(TV1.Font, FontStyle.Bold); }
                    foreach (clPiano piano in piani)
                    {
                        // h_fond is divided by 100 and shown with an 'm' suffix, so 350 shows as
                        // 3.5 m.
                        linea = "piano " + piano.numero.ToString() + " (" + (piano.h_fond / 100d).ToString() + " m)";
                        tnx = tn.Nodes.Add(linea, linea);
                        tnx.ToolTipText = linea + " " + piano.descrizione;
                        tnx.Tag = "piano-" + piano.numero.ToString();
                    }
                    tn.Expand();
                    //fili fissi
                    tn = tnp.Nodes.Add("fili fissi", "fili fissi"); tn.Tag = "filifissi-1";
                    //pareti
                    tn = tnp.Nodes.Add("pareti", "pareti"); tn.Tag = "pareti-1";
                    //solai
                    tn = tnp.Nodes.Add("solai", "solai"); tn.Tag = "solai-1";
                }
            }
            // Archive modes replace the tree. compila_msTV runs first, then TV1 is cleared again,
            // so only the archive nodes remain.
            if (mode == "archivio materiali")
            {
                compila_msTV(mode, 0);
                TV1.Nodes.Clear();
                if (tipo_progetto == "aggregati")
                {
                    tn2 = TV1.Nodes.Add("archivio murature progetto", "archivio murature progetto");
                    foreach (clMateriale materiale in ProgettoAggregati.Archivio_Materiale_Muratura)
                    {
                        linea = materiale.numero.ToString() + "-" + materiale.descrizione;
                        if (materiale.descrizione == "") { linea += "non definito"; }
                        tn = tn2.Nodes.Add(linea, linea);
                        tn.Tag = "materialeAagg-" + materiale.numero.ToString();
                    }
                    tn = tn2.Nodes.Add("...aggiungi nuovo", "...aggiungi nuovo");
                    tn.Tag = "materialeAagg_addnew-100";
                }
                tn3 = TV1.Nodes.Add("archivio materiali muratura", "archivio materiali muratura");
                // For aggregate projects, the general masonry archive is relabelled to set it
                // apart from the project archive above.
                if (tipo_progetto == "aggregati") { tn3.Text = "archivio murature Tab.C8A.2.1"; }
                foreach (clMateriale materiale in Archivio_materiali_muratura)
                {
                    linea = materiale.numero.ToString() + ". " + materiale.descrizione;
                    if (materiale.descrizione == "") { linea += "non definito"; }
                    tn = tn3.Nodes.Add(linea, linea);
                    tn.Tag = "materialeA-" + materiale.numero.ToString();
                }
                TV1.ExpandAll();
            }
            if (mode == "profiliacciaio")
            {
                compila_msTV(mode, 0);
                TV1.Nodes.Clear();
                tn3 = TV1.Nodes.Add("archivio profili acciaio", "archivio profili acciaio");
                int k = 0;
                // Rows whose first cell is 'Des:' are skipped, and k counts only the rows added.
                // Tags are therefore numbered 1, 2, 3 over the kept profiles.
                foreach (string[] riga in ArchivioProfiliHE)
                {
                    if (riga[0] != "Des:")
                    {
                        tn = tn3.Nodes.Add(riga[0], riga[0]);
                        k++;
                        tn.Tag = "profiloacciaio-" + k.ToString();
                    }
                }
                TV1.ExpandAll();
            }
            // TV1 is not cleared again here, so the 'dati progetto' root stays and the slab
            // archive is added beside it. Each node's key is 'numero. descrizione' and its text is
            // the description alone.
            if (mode == "archivio solai")
            {
                tn = TV1.Nodes.Add("archivio solai", "archivio solai");
                foreach (clSolaioTipo st in ArchivioSolai)
                {
                    tnx = tn.Nodes.Add((st.numero + ". " + st.descrizione ), st.descrizione);
                    tnx.Tag = "solaioA-" + st.numero.ToString();
                    tnx.Tag = "solaioA-" + st.numero.ToString();
                }
            }
            // This final ExpandAll opens every node in every mode, so the earlier selective Expand
            // calls do not limit what is shown.
            TV1.ExpandAll();
        }
    }

}
