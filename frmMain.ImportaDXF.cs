/*
 * Imports a building aggregate's structure from DXF drawings into the form's shared lists pareti,
 * fili, solai, volte, tiranti and coperture, using the VDProLib5 drawing control VD1 and writing a
 * report to RTB1. The full import first clears those lists and loads the fixed reference points
 * (fili) from numbered texts. It then imports each floor, and each floor's walls snap their ends
 * to those fili, so the fili step has to come first. Each importer opens its drawing in VD1 and
 * scales every entity about the origin by ProgettoAggregati.dxf_ug; it reads coordinates only
 * after that, with ug reset to 1. Walls come from polylines on a configured layer, and openings
 * are placed where door or window polylines cross the line from a wall's start to its end. An
 * older routine instead reads walls from layers named by a prefix that carries the material
 * number, and splits walls where openings cross them.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using VDProLib5;

namespace elraTro
{
    public partial class frmMain
    {
        //importa via dxf lo stato di fatto solo per i muri in aggregati
        void Aggregati_Importa_piano_da_DXF(ref clPiano piano, string filedxf)
        {
            // Rebuilds one floor's walls and openings from a DXF drawing. It first deletes
            // everything tied to that floor, then opens the drawing in VD1 and scales it to model
            // units. Wall-layer polylines become clParete objects snapped to fili, and openings
            // are attached where door or window polylines cross a wall. Problems are appended to
            // RTB1. A missing default masonry material stops the import after the old elements
            // have already been removed.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            int i = 0;
            double d = 0;

            clParete parete = new clParete();
            clParete pp;
            clMateriale materiale;
            double[] pt1 = new double[3];
            double[] pt2 = new double[3];
            double[] p1 = new double[3];

            VDProLib5.vdPolyline pl = null;
            VDProLib5.vdLine l = null;

            double[,] ipts;

            string dxf_file, dxf_layer_muri, dxf_layer_fili, dxf_layer_porte, dxf_layer_finestre, dxf_layer_solai;

            bool found_muri = false;
            bool found_aperture = false;
            bool found_solai = false;
            bool found_fili = false;

            double pDX, dx;


            // dxf_file ends up as the floor's own plan, falling back to the project template plan.
            // It only decides whether the import goes ahead, since the document opened below is
            // the filedxf argument.
            dxf_file = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "files");
            dxf_file = "";
            dxf_file = piano.dxf_pianta;
            if (!System.IO.File.Exists(dxf_file))
            {
                dxf_file = ProgettoAggregati.dxf_pianta_tipo;
            }
            if (!System.IO.File.Exists(dxf_file)) return;

            // A zero-length scratch line is added so that l is non-null before any intersection
            // work; l.Erase at the end removes whichever line l refers to at that point.
            l = (vdLine)(VD1.ActiveDocument.Entities.AddLine(pt1, pt2));

            if (piano == null) return;

            //cancello elementi precedenti
            List<clParete> rimosse = new List<clParete>();
            List<clSolaio> solaii_rimossi = new List<clSolaio>();
            List<clVolta> volte_rimosse = new List<clVolta>();
            List<clCoperturaLegno> coperture_rimosse = new List<clCoperturaLegno>();
            List<clTirante> tiranti_rimossi = new List<clTirante>();

            // Walls of this floor are gathered first, together with every tie and timber roof
            // whose start or end wall number matches one of them. Removal happens in separate
            // loops because removing from a List inside its own foreach would throw
            // InvalidOperationException. A tie linking two walls of the floor is listed twice, and
            // the second Remove simply returns false.
            foreach (clParete p in pareti)
            {
                if (p.piano == piano.numero)
                {
                    foreach (clTirante t in tiranti)
                    {
                        if (t.numero_parete_fin == p.numero || t.numero_parete_in == p.numero)
                        {
                            tiranti_rimossi.Add(t);
                        }
                    }
                    foreach (clCoperturaLegno c in coperture)
                    {
                        if (c.pareteIn == p.numero || c.pareteFin == p.numero)
                        {
                            coperture_rimosse.Add(c);
                        }
                    }
                    rimosse.Add(p);
                }
            }
            foreach (clParete p in rimosse)
            {
                pareti.Remove(p);
            }
            foreach (clTirante t in tiranti_rimossi)
            {
                tiranti.Remove(t);
            }
            foreach (clCoperturaLegno p in coperture_rimosse)
            {
                coperture.Remove(p);
            }
            // Slabs and vaults are matched on the floor number alone, not through wall references.
            foreach (clSolaio s in solai)
            {
                if (s.piano == piano.numero)
                {
                    solaii_rimossi.Add(s);
                }
            }
            foreach (clSolaio s in solaii_rimossi)
            {
                solai.Remove(s);
            }
            foreach (clVolta s in volte)
            {
                if (s.piano == piano.numero)
                {
                    volte_rimosse.Add(s);
                }
            }
            foreach (clVolta s in volte_rimosse)
            {
                volte.Remove(s);
            }

            // Layer names come from the project settings. Wall, door and window layers are
            // compared case-insensitively, while the fili and slab layers in the detection pass
            // below need an exact match.
            dxf_layer_muri = System.Convert.ToString(ProgettoAggregati.layer_import_pareti);
            dxf_layer_fili = System.Convert.ToString(ProgettoAggregati.layer_import_fili);
            dxf_layer_porte = System.Convert.ToString(ProgettoAggregati.layer_import_porte);
            dxf_layer_finestre = System.Convert.ToString(ProgettoAggregati.layer_import_finestre);
            dxf_layer_solai = System.Convert.ToString(ProgettoAggregati.layer_import_solai);


            // ug is the drawing-to-model scale factor. The whole drawing is scaled by it once
            // here, about the origin (new double[2] is {0,0}), so every coordinate read afterwards
            // is already in model units. Example: with ug = 100 a vertex at (3.5, 2) becomes (350,
            // 200).
            double ug;
            ug = ProgettoAggregati.dxf_ug;
            VD1.ActiveDocument.Open(filedxf, 0, 0);

            VD1.CommandAction.Zoom("E");
            VDProLib5.vdSelection sel1;
            VDProLib5.vdCommand cc;
            {
                sel1 = VD1.ActiveDocument.Selections.Add("sel");
                sel1.Select("ALL", "", "");
                cc = VD1.CommandAction;
                cc.CmdScale(sel1, new double[2], ug);
            }
            // After the bulk scaling ug is set to 1, so the later calls that still take ug (the
            // geometry helper, Scale and the multiplications) do not scale a second time.
            ug = 1;
            VD1.CommandAction.Zoom("E");

            // Detection pass: it only sets flags, which decide which import loops below run and
            // which warnings are reported. Any entity type on a door or window layer counts as an
            // opening here, while the opening loop later accepts polylines only. Texts and points
            // count as fili only when layer_import_fili_testo is 0.
            for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
            {
                if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_muri.ToLower())
                {
                    found_muri = true;
                }
                if (VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_finestre.ToLower())
                {
                    found_aperture = true;
                }
                if (VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_porte.ToLower())
                {
                    found_aperture = true;
                }
                if (VD1.ActiveDocument.Entities[i].Type == "VDTEXT" && VD1.ActiveDocument.Entities[i].LayerName == dxf_layer_fili && ProgettoAggregati.layer_import_fili_testo == 0)
                {
                    found_fili = true;
                }
                if (VD1.ActiveDocument.Entities[i].Type == "VDPOINT" && VD1.ActiveDocument.Entities[i].LayerName == dxf_layer_fili && ProgettoAggregati.layer_import_fili_testo == 0)
                {
                    found_fili = true;
                }
                if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && VD1.ActiveDocument.Entities[i].LayerName == dxf_layer_solai)
                {
                    found_solai = true;
                }
            }

            if (dxf_layer_fili == "")
            {
                RTB1.Text += "\n layer fili non indicato";
            }
            if (dxf_layer_muri == "")
            {
                RTB1.Text += "\n layer pareti non indicato";
            }
            if (!found_muri)
            {
                RTB1.Text += "\n nessun entità parete trovata su layer " + dxf_layer_muri;
            }
            if (!found_fili)
            {
                RTB1.Text += "\n nessun entità filo trovata su layer " + dxf_layer_fili;
            }
            if (!found_aperture)
            {
                RTB1.Text += "\n nessun entità apertura trovata su layer " + dxf_layer_porte + ", " + dxf_layer_finestre;
            }

            RTB1.Text += "REPORT IMPORT DA DXF - piano " + piano.numero.ToString() + " : \n\n";

            // The default masonry material is looked up once and the same object is assigned to
            // every wall built in this call.
            materiale = clFunctionsGen.find_muratura("", ProgettoAggregati.dxf_materiale_tipo, ref Archivio_materiali_muratura);
            if (materiale == null)
            {
                RTB1.Text += "materiale muratura " + ProgettoAggregati.dxf_materiale_tipo.ToString() + " non trovato in archivio \n\n";
                System.Windows.Forms.MessageBox.Show("materiale muratura default non trovato in archivio");
                return;
            }


            if (found_muri)
            {

                // Each wall polyline becomes one wall with base z = piano.h - piano.h_interpiano
                // and height h_interpiano. Example: h = 600 and h_interpiano = 300 give z = 300
                // and h = 300.
                for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                {

                    if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_muri.ToLower())
                    {
                        pl = (vdPolyline)(VD1.ActiveDocument.Entities[i]);
                        double[,] v = (double[,])(pl.VertexList);

                        parete = new clParete();
                        parete.piano = piano.numero;
                        parete.z = piano.h - piano.h_interpiano;

                        parete.materiale = materiale;

                        parete.h = piano.h_interpiano;

                        // The wall's geometry is filled from the polyline's vertex list by the
                        // shared helper; the steps below rely on it having set Pin and Pfin.
                        // Thickness s is then rounded to one decimal, so 29.96 becomes 30.0.
                        clFunctionsGen.parete_geometria_da_VertexList(ref parete, v, ref VD1, ref piano, ug);

                        parete.s = System.Math.Round(parete.s, 1);

                        if (parete != null)
                        {

                            int[] nn;
                            // parete_get_new_numero returns two numbers: element 0 becomes the
                            // wall's global number and element 1 its number within the floor.
                            nn = clFunctionsGen.parete_get_new_numero(ref pareti, piano.numero);
                            parete.numero = nn[0];
                            parete.numero_x_piano = nn[1];

                            pareti.Add(parete);
                            parete.nome = "parete-" + parete.numero.ToString();
                            parete.descrizione = "parete " + parete.numero.ToString();


                            clFilo f1;
                            // Each end of the wall is attached to an existing filo that
                            // get_filo_closer finds within Toll_fili_auto. When none qualifies, a
                            // new filo is created exactly at that end and appended to fili, so a
                            // later wall ending at the same point can reuse it.
                            f1 = clFunctionsGen.get_filo_closer(ref fili, parete.Pin[0], parete.Pin[1], ProgettoAggregati.settings.Toll_fili_auto);

                            if (f1 == null)
                            {
                                f1 = new clFilo();
                                f1.x = parete.Pin[0];
                                f1.y = parete.Pin[1];
                                f1.numero = clFunctionsGen.get_num_new_filo(ref fili);
                                fili.Add(f1);
                            }
                            parete.filoIn = f1.numero;

                            f1 = clFunctionsGen.get_filo_closer(ref fili, parete.Pfin[0], parete.Pfin[1], ProgettoAggregati.settings.Toll_fili_auto);
                            if (f1 == null)
                            {
                                f1 = new clFilo();
                                f1.x = parete.Pfin[0];
                                f1.y = parete.Pfin[1];
                                f1.numero = clFunctionsGen.get_num_new_filo(ref fili);
                                fili.Add(f1);
                            }
                            parete.filoFin = f1.numero;
                            // The offsets from the two fili can only be computed once both filoIn
                            // and filoFin are set.
                            clFunctionsGen.paretePF_calcola_scostamenti_da_fili(ref parete, ref VD1, ref fili);
                            // Rz is the plan direction from Pin to Pfin, converted to degrees by
                            // *180/PI and rounded to 0.1. A wall from (0,0) to (0,300) gets 90.0.
                            d = (double)VD1.Utility.geomAngle(parete.Pin, parete.Pfin);
                            d = System.Math.Round(d * 180 / PI, 1);
                            parete.Rz = d;
                        }

                    } // fine if poline
                } // fine for
            }


            if (found_aperture)
            {

                // Each door or window polyline is tested against every wall of this floor. A line
                // from the wall's Pin to Pfin is intersected with the polyline without extending
                // either, and exactly two crossing points mean the opening cuts across the wall. A
                // polyline that touches a wall once, or crosses it more than twice, adds nothing.
                for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                {
                    if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && (VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_finestre.ToLower() || VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_porte.ToLower()))
                    {
                        pl = (VDProLib5.vdPolyline)(VD1.ActiveDocument.Entities[i]);
                        p1 = (double[])(pl.GetVertexAt(0));
                        pl.Scale(p1, ug);
                        pt1 = new double[] { p1[0] * ug, p1[1] * ug };
                        pl.Move(p1, pt1);

                        foreach (clParete pp1 in pareti)
                        {
                            if (piano == null || pp1.piano == piano.numero)
                            {
                                pt1 = new double[] { pp1.Pin[0], pp1.Pin[1] };
                                pt2 = new double[] { pp1.Pfin[0], pp1.Pfin[1] };
                                l = (vdLine)(VD1.ActiveDocument.Entities.AddLine(pt1, pt2));
                                ipts = (double[,])(l.IntersectWith(VD1.ActiveDocument.Entities[i], VDProLib5.VdConstInters.VdIntExtendNone));
                                if (ipts != null && ipts.GetLength(0) == 2)
                                {
                                    pp = pp1;

                                    #region imposto apertura secondo criteri di default porta o finestra
                                    clForo f1 = new clForo();
                                    f1.numero = pp.parete_get_new_numero_apertura();
                                    // The opening's x is its distance along the wall from Pin to
                                    // the nearer crossing point. Example: a wall from (0,0) to
                                    // (500,0) crossed at x = 240 and x = 120 gives distances 240
                                    // and 120, so x = 120.
                                    dx = VD1.Utility.geomDistance(pt1, new double[] { ipts[0, 0], ipts[0, 1] });
                                    pDX = VD1.Utility.geomDistance(pt1, new double[] { ipts[1, 0], ipts[1, 1] });
                                    dx = System.Math.Min(dx, pDX);

                                    f1.x = dx;
                                    f1.y = 0;
                                    // The default is a door: sill at 0 and height dxf_h_porta,
                                    // capped at parete.h. parete still refers to the last wall
                                    // built in the wall loop, and when that loop ran every wall
                                    // got h = piano.h_interpiano.
                                    f1.h = System.Math.Min(parete.h, ProgettoAggregati.dxf_h_porta);

                                    // Openings on the window layer take the window sill and height
                                    // instead. If the window would reach above the wall, it
                                    // becomes a full-height opening from 0. Example: sill 90 and
                                    // height 150 on a 220 wall give a top of 240, so y = 0 and h =
                                    // 220.
                                    if (VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_finestre.ToLower())
                                    {
                                        f1.y = ProgettoAggregati.dxf_h_sottofinestra;
                                        f1.h = ProgettoAggregati.dxf_h_finestra;
                                        if (f1.y + f1.h > parete.h)
                                        {
                                            f1.y = 0;
                                            f1.h = parete.h;
                                        }
                                    }

                                    // The opening is numbered by the wall that owns it and
                                    // appended to that wall's fori.
                                    pp.fori.Add(f1);
                                    #endregion
                                }
                            }
                        }
                    }
                }
            }


            if (found_solai)
            {

                for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                {
                    if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_solai.ToLower())
                    {
                        pl = (VDProLib5.vdPolyline)(VD1.ActiveDocument.Entities[i]);
                        p1 = (double[])(pl.GetVertexAt(0));
                        pl.Scale(p1, ug);
                        pt1 = new double[] { p1[0] * ug, p1[1] * ug };
                        pl.Move(p1, pt1);

                        foreach (clParete pp1 in pareti)
                        {
                            if (piano == null || pp1.piano == piano.numero)
                            {
                                pt1 = new double[] { pp1.Pin[0], pp1.Pin[1] };
                                pt2 = new double[] { pp1.Pfin[0], pp1.Pfin[1] };
                                l = (vdLine)(VD1.ActiveDocument.Entities.AddLine(pt1, pt2));
                                ipts = (double[,])(l.IntersectWith(VD1.ActiveDocument.Entities[i], VDProLib5.VdConstInters.VdIntExtendNone));
                                if (ipts != null && ipts.GetLength(0) == 2)
                                {
                                    pp = pp1;

                                    clForo f1 = new clForo();
                                    f1.numero = pp.parete_get_new_numero_apertura();
                                    dx = VD1.Utility.geomDistance(pt1, new double[] { ipts[0, 0], ipts[0, 1] });
                                    pDX = VD1.Utility.geomDistance(pt1, new double[] { ipts[1, 0], ipts[1, 1] });
                                    dx = System.Math.Min(dx, pDX);

                                    f1.x = dx;
                                    f1.y = 0;
                                    f1.h = System.Math.Min(parete.h, ProgettoAggregati.dxf_h_porta);

                                    if (VD1.ActiveDocument.Entities[i].LayerName.ToLower() == dxf_layer_finestre.ToLower())
                                    {
                                        f1.y = ProgettoAggregati.dxf_h_sottofinestra;
                                        f1.h = ProgettoAggregati.dxf_h_finestra;
                                        if (f1.y + f1.h > parete.h)
                                        {
                                            f1.y = 0;
                                            f1.h = parete.h;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Erases the line l refers to, which is the last line added to the document by this
            // method.
            l.Erase();

        }

        /// <summary>
        /// Loads the project's fixed points (fili) from numbered text entities. The fili list is
        /// emptied and the drawing is opened and scaled to model units. Each text on the fili layer
        /// then becomes a filo at its insertion point, keeping the text's number when that number
        /// is still free.
        /// </summary>
        void Aggregati_Importa_fili_da_DXF(string filedxf)
        {

            int i = 0;

            double[] pt1 = new double[3];
            double[] pt2 = new double[3];
            double[] p1 = new double[3];

            VDProLib5.vdLine l = null;
            string dxf_file;

            string dxf_layer;

            bool found_filo;

            double ug;

            // The settings file dxf_Import_fili is used unless filedxf names an existing file. If
            // neither exists the method returns before fili is cleared.
            dxf_file = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "files");
            dxf_file = "";
            dxf_file = ProgettoAggregati.dxf_Import_fili;
            if (System.IO.File.Exists(filedxf)) dxf_file = filedxf;
            if (!System.IO.File.Exists(dxf_file)) return;

            l = (vdLine)(VD1.ActiveDocument.Entities.AddLine(pt1, pt2));



            // fili is cleared before the drawing is read, so after this call it holds only the
            // points found in this drawing, and it is empty when the layer has no texts.
            fili.Clear();
            dxf_layer = System.Convert.ToString(ProgettoAggregati.layer_import_fili);

            found_filo = false;

            // Same bulk scaling about the origin as in the floor import; ug is then reset to 1 so
            // the coordinates read below are not scaled again.
            ug = ProgettoAggregati.dxf_ug;
            VD1.ActiveDocument.Open(dxf_file, 0, 0);

            VD1.CommandAction.Zoom("E");
            VDProLib5.vdSelection sel1;
            VDProLib5.vdCommand cc;
            {
                sel1 = VD1.ActiveDocument.Selections.Add("sel");
                sel1.Select("ALL", "", "");
                cc = VD1.CommandAction;
                cc.CmdScale(sel1, new double[2], ug);
            }
            ug = 1;
            VD1.CommandAction.Zoom("E");
            // The layer name is matched case-sensitively here, unlike the wall layers in the floor
            // import.
            for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                if (VD1.ActiveDocument.Entities[i].Type == "VDTEXT" && VD1.ActiveDocument.Entities[i].LayerName == dxf_layer) found_filo = true;

            int nf = 0;
            int newNum = 0;

            RTB1.Text += "REPORT IMPORT Fili fissi :\n";
            // Texts are read only when layer_import_fili_testo is 0; any other setting leaves fili
            // empty.
            if (found_filo && ProgettoAggregati.layer_import_fili_testo == 0)
            {
                for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                {
                    if (VD1.ActiveDocument.Entities[i].Type == "VDTEXT" && VD1.ActiveDocument.Entities[i].LayerName == dxf_layer)
                    {

                        vdText t;
                        string s = "";

                        t = (vdText)(VD1.ActiveDocument.Entities[i]);

                        p1 = (double[])(t.InsertionPoint);
                        s = t.TextString;
                        nf = 0;
                        try
                        {
                            // If the conversion throws, the exception is swallowed and nf stays 0,
                            // which is treated below as an unnumbered filo.
                            nf = clFunctionsGen.func_converti_string_to_int(s.Trim());
                        }
                        catch (Exception)
                        {

                        }

                        clFilo f1 = new clFilo();
                        f1.numero = nf;
                        // Coordinates are rounded to two decimals; ug is 1 here, so the
                        // multiplication leaves them unchanged.
                        f1.x = System.Math.Round(p1[0] * ug, 2);
                        f1.y = System.Math.Round(p1[1] * ug, 2);
                        // Numbering rule: 0 gets a new number from get_numero_filo_new. A number
                        // already in fili is replaced by a new one and the change is reported. Any
                        // other number is kept. Example: two texts reading "5" give filo 5 and
                        // then a renumbered filo, with one report line.
                        if (nf == 0)
                        {
                            f1.numero = clFunctionsGen.get_numero_filo_new(ref fili);
                        }
                        else
                        {
                            if (clFunctionsGen.find_filo(nf, ref fili) != null)
                            {
                                newNum = clFunctionsGen.get_numero_filo_new(ref fili);
                                RTB1.Text += "\n filo " + nf.ToString() + " già esistente : rinumerato come " + newNum.ToString();
                                f1.numero = newNum;
                            }
                            else
                            {
                                f1.numero = nf;
                            }
                        }
                        fili.Add(f1);
                    }
                }
            }

            l.Erase();

            // The count is taken from the whole fili list, which after the Clear above holds only
            // the fili read from this drawing.
            RTB1.Text += "     trovati " + fili.Count.ToString() + " fili fissi\n\n";

        }

        /// <summary>
        /// Rebuilds the whole aggregate from DXF. Every structural list is cleared, and the fili
        /// are imported first so that the walls created per floor can snap to them. Each floor is
        /// then imported from its own plan or from the project template. Finally the layers are
        /// reset and the aggregate is redrawn.
        /// </summary>
        void Aggregati_Importa_struttura_da_DXF(string fileDXF)
        {
            //do non più da nome DXF ma dalle impostazioni in progetto aggregati
            string dfile = ProgettoAggregati.dxf_pianta_tipo;
            string dxf_file = "";

            // Because all lists are emptied here, the per-floor removal step in
            // Aggregati_Importa_piano_da_DXF finds nothing to delete on this path.
            pareti.Clear();
            fili.Clear();
            volte.Clear();
            solai.Clear();
            tiranti.Clear();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // An empty name does not pass File.Exists, so the fili importer reads the project's
            // dxf_Import_fili file.
            Aggregati_Importa_fili_da_DXF("");
            //importo fili

            for (int w = 0; w < piani.Count; w++)
            {
                clPiano piano = piani[w];
                // A floor is imported only when its storey height is non-zero and its number is
                // not 0, so floor 0 is skipped even with h_interpiano 300.
                if (piano.h_interpiano != 0 && piano.numero != 0)
                {
                    dxf_file = dfile;
                    // The floor's own plan is used only when it is set and exists on disk;
                    // otherwise the template dfile is used.
                    if (piano.dxf_pianta != "")
                    {
                        if (System.IO.File.Exists(piano.dxf_pianta))
                        {
                            dxf_file = piano.dxf_pianta;
                        }
                    }
                    // A failure on one floor is written to RTB1 and the loop moves on to the next
                    // floor, so floors already imported keep their walls.
                    try
                    {
                        // piano.h is divided by 100 for display, so 650 is shown as "+6.5 m".
                        tsMsgBottom.Text = "import dati piano " + piano.numero.ToString() + " (+" + (piano.h / 100).ToString() + " m) - file dxf : " + dxf_file + " in corso ...";

                        Aggregati_Importa_piano_da_DXF(ref piano, dxf_file);
                    }
                    catch (Exception ex)
                    {
                        RTB1.Text += "\n errore import piano " + piano.numero.ToString() + " : " + ex.Message;
                    }
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            tsMsgBottom.Text = "import da dxf terminato";
            // Layers and drawing are refreshed once, after all floors have been imported.
            imposta_layers_default_aggregati(ref VD1);
            disegna_aggregato();
        }

        /// <summary>
        /// Older import that takes walls directly from the drawing's layers. Polylines on layers
        /// starting with "kparete_muratura_" become walls, and the layer suffix gives the masonry
        /// material number. Polylines on layer "kapertura" split the walls they cross into two
        /// pieces. Several files can be chosen at once and are processed in turn.
        /// </summary>
        void Aggregati_Importa_struttura_da_DXF_old(string fileDXF)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            string dir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "files");

            int i = 0;
            double d;

            clParete parete;
            double[] pt1 = new double[3];
            double[] pt2 = new double[3];
            double[,] Arr;

            string nome_layer;


            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = dir;
            openFileDialog1.Filter = "file DXF, DWG (*.dxf;*.dwg)|*.dxf;*.dwg;";
            openFileDialog1.Multiselect = true;

            openFileDialog1.FileName = fileDXF;
            // The file dialog is shown only when fileDXF does not exist. Choosing nothing, or a
            // file that does not exist, ends the method before anything is cleared.
            if (!System.IO.File.Exists(fileDXF))
            {
                openFileDialog1.ShowDialog();
                if (openFileDialog1.FileNames.Length < 1) return;
                if (!System.IO.File.Exists(openFileDialog1.FileName)) return;
            }


            string dxf_file;

            dxf_file = openFileDialog1.FileName;

            VDProLib5.vdLine l = null;
            l = (vdLine)(VD1.ActiveDocument.Entities.AddLine(pt1, pt2));



            // pareti, piani and fili are emptied before the first file is read.
            pareti.Clear();
            piani.Clear();
            fili.Clear();

            clPiano piano = null;
            int nPiano = 0;
            int t;

            for (t = 0; t < openFileDialog1.FileNames.Length; t++)
            {

                dxf_file = openFileDialog1.FileNames[t];
                if (System.IO.File.Exists(dxf_file))
                {
                    clear_VD1();
                    VD1.ActiveDocument.Open(dxf_file, 0, 0);
                    VD1.CommandAction.Zoom("E");

                    nome_layer = "";
                    var rnd = new Random();

                    // Walls pass: the layer name is lowered before the prefix test, so
                    // "KPARETE_MURATURA_3" matches too.
                    for (i = 0; i < VD1.ActiveDocument.Entities.Count; i++)
                    {

                        nome_layer = VD1.ActiveDocument.Entities[i].LayerName.ToLower();
                        if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && nome_layer.StartsWith("kparete_muratura_"))
                        {

                            vdPolyline pl;

                            pl = (vdPolyline)(VD1.ActiveDocument.Entities[i]);
                            var v = (double[,])pl.VertexList;
                            Arr = v;

                            // A wall belongs to the floor whose h_fond exactly equals the z of the
                            // polyline's first vertex. Without a match the wall is still numbered
                            // and stored, but none of the floor, height, name or material settings
                            // below are applied.
                            piano = piani.Find(delegate(clPiano p) { return p.h_fond == Arr[0, 2]; });

                            parete = new clParete();
                            parete = crea_parete_da_VertexList(Arr);
                            if (parete != null)
                            {
                                // Walls are numbered pareti.Count + 1, so numbers follow insertion
                                // order across all files.
                                parete.numero = pareti.Count + 1;
                                pareti.Add(parete);
                                if (piano != null)
                                {
                                    parete.piano = piano.numero;
                                    parete.h = piano.h_interpiano;
                                    // Both ends get the same z, h_campagna minus the storey
                                    // height, while the wall's z is set to the floor's h_fond.
                                    parete.Pin[2] = piano.h_campagna - piano.h_interpiano;
                                    parete.Pfin[2] = parete.Pin[2];
                                    parete.x = parete.Pin[0];
                                    parete.y = parete.Pin[1];
                                    parete.z = piano.h_fond;
                                    parete.nome = "parete-" + parete.numero.ToString();

                                    d = (double)VD1.Utility.geomAngle(parete.Pin, parete.Pfin);
                                    d = System.Math.Round(d * 180 / PI, 1);
                                    parete.Rz = d;

                                    // The suffix after the prefix gives the material number: layer
                                    // "kparete_muratura_12" yields "12" and number 12. It is
                                    // written into the wall's current material's numero and used
                                    // for the archive lookup. If the conversion throws, numero
                                    // keeps its previous value.
                                    string str1 = nome_layer.Replace("kparete_muratura_", "").Trim();
                                    try
                                    {

                                        parete.materiale.numero = clFunctionsGen.func_converti_string_to_int(str1);

                                    }
                                    catch (Exception)
                                    {

                                    }

                                    clMateriale m;
                                    // When the archive has no material with that number, a new one
                                    // is appended with numero equal to the new archive size, which
                                    // need not match the suffix. It also gets a random pen colour
                                    // "(r,g,b)" with each component from 0 to 254, since
                                    // Random.Next excludes its upper bound. Example: an archive of
                                    // 4 and suffix 12 give a new material numbered 5.
                                    m = Archivio_materiali_muratura.Find(delegate(clMateriale x) { return x.numero == parete.materiale.numero; });
                                    if (m == null)
                                    {
                                        m = new clMateriale();
                                        Archivio_materiali_muratura.Add(m);
                                        m.numero = Archivio_materiali_muratura.Count;

                                        m.pencolor = "(" + rnd.Next(0, 255).ToString() + "," + rnd.Next(0, 255).ToString() + "," + rnd.Next(0, 255).ToString() + ")";
                                    }
                                    parete.materiale = m;
                                }
                            }
                        }
                    }




                    // divise collects the far pieces of split walls. They are appended to pareti
                    // only after the loop, because adding inside the foreach over pareti would
                    // throw.
                    List<clParete> divise = new List<clParete>();
                    //cerco aperture
                    for (i = 0; i <= VD1.ActiveDocument.Entities.Count - 1; i++)
                    {
                        // The opening layer name is matched case-sensitively, unlike the wall
                        // prefix above.
                        if (VD1.ActiveDocument.Entities[i].Type == "VDPOLYLINE" && VD1.ActiveDocument.Entities[i].LayerName == "kapertura")
                        {
                            vdPolyline pl;
                            double[,] ix, ipts;

                            pl = (vdPolyline)(VD1.ActiveDocument.Entities[i]);
                            ipts = (double[,])(pl.VertexList);
                            foreach (clParete ms in pareti)
                            {
                                if (ms.piano == nPiano)
                                {

                                    // The scratch line is reused: its ends are moved to the wall's
                                    // ends at the z of the opening polyline's first vertex, so the
                                    // intersection is computed in that plane.
                                    l.StartPoint = new double[] { ms.Pin[0], ms.Pin[1], ipts[0, 2] };
                                    l.EndPoint = new double[] { ms.Pfin[0], ms.Pfin[1], ipts[0, 2] };
                                    ix = (double[,])(pl.IntersectWith((vdFigure)l, VDProLib5.VdConstInters.VdIntExtendNone));
                                    if (ix != null && ix.GetLength(0) == 2)
                                    {
                                        // With two crossings the wall is split. The new piece runs
                                        // from the second crossing to the old end, and the
                                        // original is cut back to the first crossing; each length
                                        // b is rounded to a whole number. Example: a wall
                                        // (0,0)-(600,0) crossed at 200 then 300 becomes 0–200 (b
                                        // 200) plus 300–600 (b 300), leaving the gap as the
                                        // opening.
                                        parete = new clParete();
                                        parete.piano = ms.piano;
                                        parete.numero = pareti.Count + 1;
                                        parete.h = ms.h;
                                        parete.Pfin = new double[] { ms.Pfin[0], ms.Pfin[1], ms.Pfin[2] };

                                        parete.Pin = new double[] { ix[1, 0], ix[1, 1], ms.Pfin[2] };
                                        parete.b = System.Math.Round(VD1.Utility.geomDistance(parete.Pin, parete.Pfin), 0);
                                        divise.Add(parete);


                                        // The original is shortened in place while the new pieces
                                        // wait in divise, so later openings in the same file are
                                        // tested only against the shortened walls, not against the
                                        // pieces split off.
                                        ms.Pfin[0] = ix[0, 0];
                                        ms.Pfin[1] = ix[0, 1];
                                        ms.b = System.Math.Round(VD1.Utility.geomDistance(ms.Pin, ms.Pfin), 0);
                                    }

                                }

                            }


                        }
                    }

                    foreach (clParete ms in divise)
                    {
                        // The split pieces are renumbered in the order they are appended,
                        // replacing the number given at creation, which could repeat when several
                        // splits happened in one pass.
                        ms.numero = pareti.Count + 1;
                        pareti.Add(ms);
                    }
                    divise.Clear();
                }
            }
            l.Erase();

        }


    }
}
