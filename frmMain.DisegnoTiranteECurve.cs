/*
 * Builds and places 3D and 2D geometry in the VD1 drawing control, working through its active
 * document, blocks and layers. disegna_tirante assembles one block per tie rod from a rod
 * cylinder, an optional boss, an anchor plate and ribs. It then inserts that block once per rod
 * along the wall found in pareti, writes Hc and Ms back onto the tie and appends heights to
 * ListH_notevoli. disegna_curva_verifica plots a verification's force-displacement curve with its
 * bilinear fit, and optionally draws axes, ticks, markers and a legend block rebuilt under the
 * fixed name "legenda_curva". disegna_albero_piani clears the drawing and draws each floor of
 * piani as a level line with a caption.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Linq;


namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the block named by tirante.blkname in local coordinates, with the rod axis along
        /// local z and the origin at p0. An anchor plate is rectangular when testa &gt; 0, circular
        /// when testa &lt; 0 and absent when testa == 0. The block is then inserted num_tiranti
        /// times and the layer is set back to "0".
        /// </summary>
        private void disegna_tirante(clTirante tirante)
        {
            VDProLib5.vdBlock bbb;
            VDProLib5.vdCircle cccd;
            VDProLib5.vdPolyface polf;
            VDProLib5.vdInsert cb;
            double[] p0, p1;

            p0 = new double[3];
            p1 = new double[3];

            // On the first draw the tie gets the "tirante" layer, looked up by name after
            // imposta_layer. Every later PenColor read relies on tirante.layer being non-null.
            if (tirante.layer == null)
            {
                imposta_layer("tirante");
                tirante.layer = VD1.ActiveDocument.Layers.FindName("tirante");
            }

            imposta_layer(tirante.layer.LayerName);
            VD1.ActiveDocument.ActiveLayer = tirante.layer.LayerName;

            // p0 stays (0,0,0) throughout, so it is both the block base point and the zero
            // reference for every Move below.
            bbb = VD1.ActiveDocument.Blocks.Add(tirante.blkname, p0);

            // The radius is d/20, which is half the diameter scaled by 1/10, the same factor later
            // applied to the rib and boss sizes. For example, d = 20 gives radius 1. Thickness
            // extrudes the circle along local z for the full rod length.
            cccd = (VDProLib5.vdCircle)bbb.AddCircle(p0, tirante.d / 20);
            cccd.Thickness = tirante.lunghezza;

            foreach (clMateriale Mat_m in Archivio_materiali_muratura)
            {

            }

            cccd.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
            cccd.FillColor.StringValue = tirante.layer.PenColor.StringValue;
            cccd.SolidFillTransparency = 100;
            VD1.SetColorTrasparency((short)2, 0.3);
            // The filled circle is turned into a 10-segment polyface that is added to the block as
            // its own figure. The circle itself stays in the block as well.
            polf = (VDProLib5.vdPolyface)cccd.GetPolyFace(10);
            bbb.AddItem((VDProLib5.vdFigure)polf);
            polf.PenColor.StringValue = tirante.layer.PenColor.StringValue;

            double xt = 0, yt = 0, zt = 0, dt = 0, ht = 0, ddt = 0;
            clParete par;
            // Every wall whose numero matches overwrites the placement, so the last match wins.
            // With no match, xt, yt, zt, ht, ddt and dt all stay 0 and the rods are placed
            // relative to the drawing origin.
            foreach (clParete p in pareti)
            {
                if (p.numero == tirante.numero_parete_in)
                {
                    par = new clParete();
                    par = p;
                    xt = par.x + tirante.Pos[0];
                    // yt starts at the wall's y plus dyi and steps off the wall by 10 + stesta +
                    // s/2 on the side given by verso. For example, y = 0, dyi = 0, stesta = 1, s =
                    // 40 and verso = 1 give yt = -31.
                    yt = par.y + par.dyi - (10 + tirante.stesta + par.s / 2) * tirante.verso;
                    zt = par.z + tirante.Pos[1];
                    ht = par.Rz;
                    // ddt, which is half the wall thickness plus dyi, reappears as a subtraction
                    // in every plate z offset.
                    ddt = par.s / 2 + par.dyi;
                    // dt is -s_intonaco for verso 1 with plaster on side 0 or 2, and +s_intonaco
                    // for verso -1 with plaster on side 1 or 2. Otherwise it stays 0, so yt moves
                    // further in the same direction as the stesta + s/2 offset only when the rod
                    // exits on a plastered face.
                    if (par.lato_intonaco == 0 || p.lato_intonaco == 2)
                    {
                        if (tirante.verso == 1)
                        {
                            dt = -tirante.verso * par.s_intonaco;
                        }
                    }
                    if (par.lato_intonaco == 1 || p.lato_intonaco == 2)
                    {
                        if (tirante.verso == -1)
                        {
                            dt = -tirante.verso * par.s_intonaco;
                        }
                    }
                    yt = yt + dt;
                }
            }
            // unit is a fixed 1 subtracted in every plate and rib z offset below.
            double unit = 1;

            double H_piastra_esterna;
            double d_piastra_esterna;
            H_piastra_esterna = tirante.stesta;

            // A positive nervatura_perno_dext is halved as given, while a negative one is a
            // multiple of the rod diameter. For example, -2 with d = 16 gives 16 before the later
            // division by 10. A value of zero leaves no boss.
            d_piastra_esterna = 0;
            if (tirante.nervatura_perno_dext > 0)
            {
                d_piastra_esterna = 0.5 * tirante.nervatura_perno_dext;
            }
            if (tirante.nervatura_perno_dext < 0)
            {
                d_piastra_esterna = -0.5 * tirante.nervatura_perno_dext * tirante.d;
            }

            double H_nervatura;
            H_nervatura = 0;
            // A positive nervatura_perno_h is taken as given, while a negative one is a multiple
            // of 10 × stesta. For example, -0.5 with stesta = 1 gives 5.
            if (tirante.nervatura_perno_h > 0)
            {
                H_nervatura = tirante.nervatura_perno_h;
            }
            if (tirante.nervatura_perno_h < 0)
            {
                H_nervatura = -tirante.nervatura_perno_h * H_piastra_esterna * 10;
            }
            // If either boss size is zero, both are forced to zero, so the boss below is drawn
            // only when diameter and height are both set.
            if (d_piastra_esterna == 0)
            {
                H_nervatura = 0;
            }
            if (H_nervatura == 0)
            {
                d_piastra_esterna = 0;
            }
            int n_nervatura;
            n_nervatura = tirante.nervatura_disposizione;
            double h_nervatura;
            h_nervatura = tirante.nervatura_h;
            // Negative rib height or width is read as a multiple of 10 × stesta, as for the boss
            // height. When the product of the two is zero or negative, n_nervatura becomes 0 and
            // no rib is drawn whatever nervatura_disposizione says.
            if (tirante.nervatura_h < 0)
            {
                h_nervatura = -10 * H_piastra_esterna * tirante.nervatura_h;
            }
            double s_nervatura;
            s_nervatura = tirante.nervatura_s;
            if (tirante.nervatura_s < 0)
            {
                s_nervatura = -10 * H_piastra_esterna * tirante.nervatura_s;
            }
            if (h_nervatura * s_nervatura <= 0)
            {
                n_nervatura = 0;
            }
            // Only these four sizes are divided by 10. stesta (H_piastra_esterna), testa and
            // testab are used unscaled below.
            d_piastra_esterna = d_piastra_esterna / 10;
            H_nervatura = H_nervatura / 10;
            s_nervatura = s_nervatura / 10;
            h_nervatura = h_nervatura / 10;

            double[] PTMPZ;
            // The boss circle is created off-centre at PTMPZ and then moved so that its centre
            // lands on (0,0,z). Its base sits H_nervatura below the plate base and its extrusion
            // is H_nervatura, so its top meets the plate. It stays a circle and is not turned into
            // a polyface.
            if (d_piastra_esterna * H_nervatura > 0)
            {
                PTMPZ = new double[2];
                PTMPZ[0] = p0[0] - d_piastra_esterna;
                PTMPZ[1] = p0[1] - d_piastra_esterna;

                cccd = (VDProLib5.vdCircle)bbb.AddCircle(PTMPZ, d_piastra_esterna);
                cccd.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                cccd.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                cccd.Thickness = H_nervatura;

                double[] PP0z = new double[3];
                PP0z[0] = p0[0];
                PP0z[1] = p0[1];
                // The -yt term in this and every later plate offset pairs with the translation by
                // yt applied to each insert.
                PP0z[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna - H_nervatura;

                cccd.Move(PTMPZ, PP0z);
            }

            double[] PTMPZ1;

            VDProLib5.vdRect rM;
            VDProLib5.vdPolyface polfRect;

            if (tirante.testa > 0)
            {
                // PTMPZ1 is the p1 array itself, so the writes below overwrite p1.
                PTMPZ1 = p1;
                PTMPZ1[0] = p0[0] - tirante.testa / 2;
                PTMPZ1[1] = p0[1] - tirante.testab / 2;

                rM = bbb.AddRect(PTMPZ1, tirante.testa, tirante.testab);
                rM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                rM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                rM.Thickness = tirante.stesta;

                PTMPZ1[0] = p0[0];
                PTMPZ1[1] = p0[1];
                // With x and y reset to 0, the Move from the origin p0 becomes a pure shift along
                // local z to the plate base.
                PTMPZ1[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna;

                rM.Move(p0, PTMPZ1);
                // The rectangle is replaced by its polyface, added to the block, and then erased
                // so only the mesh stays in the block.
                polfRect = (VDProLib5.vdPolyface)rM.GetPolyFace(0);
                bbb.AddItem((VDProLib5.vdFigure)polfRect);
                rM.Erase();
                // A layout of 1 or more adds a rib along the plate's testa side. A layout of 2 or
                // more also adds a rib along testab, forming a cross. Each rib is s_nervatura
                // wide, h_nervatura tall and placed so its top meets the plate base.
                if (n_nervatura > 0)
                {
                    PTMPZ1[0] = p0[0] - tirante.testa / 2;
                    PTMPZ1[1] = p0[1] - s_nervatura / 2;
                    PTMPZ1[2] = 0;

                    rM = bbb.AddRect(PTMPZ1, tirante.testa, s_nervatura);
                    rM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                    rM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                    rM.Thickness = h_nervatura;

                    double[] PP0x = new double[3];
                    PP0x[0] = p0[0];
                    PP0x[1] = p0[1];
                    PP0x[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna - h_nervatura;
                    rM.Move(p0, PP0x);
                    polfRect = (VDProLib5.vdPolyface)rM.GetPolyFace(0);
                    bbb.AddItem((VDProLib5.vdFigure)polfRect);
                    rM.Erase();
                }
                if (n_nervatura > 1)
                {
                    PTMPZ1[0] = p0[0] - s_nervatura / 2;
                    PTMPZ1[1] = p0[1] - tirante.testab / 2;
                    PTMPZ1[2] = 0;

                    rM = bbb.AddRect(PTMPZ1, s_nervatura, tirante.testab);
                    rM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                    rM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                    rM.Thickness = h_nervatura;

                    double[] PP0x = new double[3];
                    PP0x[0] = p0[0];
                    PP0x[1] = p0[1];
                    PP0x[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna - h_nervatura;
                    rM.Move(p0, PP0x);
                    polfRect = (VDProLib5.vdPolyface)rM.GetPolyFace(0);
                    bbb.AddItem((VDProLib5.vdFigure)polfRect);
                    rM.Erase();
                }
            }


            VDProLib5.vdCircle CirM;
            VDProLib5.vdRect RectM;

            // ---------------------------------------- impostazione piastra esterna -------------------
            double raggio_piastra_imp;
            // The circular plate radius is -testa, so testa = -8 gives radius 8. The 0 * factors
            // leave the centre on the rod axis, and the circle becomes a 12-segment polyface.
            if (tirante.testa < 0)
            {
                raggio_piastra_imp = -tirante.testa;
                PTMPZ1 = p1;
                PTMPZ1[0] = p0[0] + 0 * tirante.testa / 2;
                PTMPZ1[1] = p0[1] + 0 * tirante.testa / 2;

                CirM = (VDProLib5.vdCircle)bbb.AddCircle(PTMPZ1, -tirante.testa);
                CirM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                CirM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                CirM.Thickness = tirante.stesta;

                PTMPZ1[0] = p0[0];
                PTMPZ1[1] = p0[1];
                PTMPZ1[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna;

                CirM.Move(p0, PTMPZ1);
                VDProLib5.vdPolyface polfCirc = (VDProLib5.vdPolyface)CirM.GetPolyFace(12);
                bbb.AddItem((VDProLib5.vdFigure)polfCirc);
                CirM.Erase();
                if (n_nervatura > 0)
                {
                    // On a circular plate each rib spans the full diameter 2 × raggio_piastra_imp.
                    PTMPZ1[0] = p0[0] - raggio_piastra_imp;
                    PTMPZ1[1] = p0[1] - s_nervatura / 2;
                    PTMPZ1[2] = 0;
                    RectM = bbb.AddRect(PTMPZ1, 2 * raggio_piastra_imp, s_nervatura);
                    RectM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                    RectM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                    RectM.Thickness = h_nervatura;

                    double[] PPp0x = new double[3];
                    PPp0x[0] = p0[0];
                    PPp0x[1] = p0[1];
                    PPp0x[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna - h_nervatura;

                    RectM.Move(p0, PPp0x);
                    polfRect = (VDProLib5.vdPolyface)RectM.GetPolyFace(0);
                    bbb.AddItem((VDProLib5.vdFigure)polfRect);
                    RectM.Erase();
                }
                if (n_nervatura > 1)
                {
                    // PTMPZ1[2] is not reset here but is already 0, because n_nervatura > 1 means
                    // the branch above has just set it.
                    PTMPZ1[0] = p0[0] - s_nervatura / 2;
                    PTMPZ1[1] = p0[1] - raggio_piastra_imp;

                    RectM = bbb.AddRect(PTMPZ1, s_nervatura, 2 * raggio_piastra_imp);
                    RectM.FillMode = VDProLib5.VdConstFill.VD_FILL_SOLID;
                    RectM.PenColor.StringValue = tirante.layer.PenColor.StringValue;
                    RectM.Thickness = h_nervatura;

                    PTMPZ1[0] = p0[0];
                    PTMPZ1[1] = p0[1];
                    PTMPZ1[2] = -yt - ddt - unit + dt - 0.5 * H_piastra_esterna - h_nervatura;

                    RectM.Move(p0, PTMPZ1);
                    polfRect = (VDProLib5.vdPolyface)RectM.GetPolyFace(0);
                    bbb.AddItem((VDProLib5.vdFigure)polfRect);
                    RectM.Erase();
                }
            }
            // ---------------------------------------- fine impostazione piastra esterna -------------------
            for (int i = 1; i < tirante.num_tiranti + 1; i++)
            {
                cb = VD1.ActiveDocument.Entities.InsertBlock(p0, bbb.Name, 1, 1, 0);
                VDProLib5.vdmatrix trM = (VDProLib5.vdmatrix)VD1.CreateInstance(VDProLib5.VdConstObjectType.VD_OBJ_XFORM);
                trM.RotateX(-PI / 2 * tirante.verso);
                trM.RotateX(ht);
                double px = xt + (i - 1) * tirante.passo;
                trM.Translate(px, yt, zt);
                // One zt entry is appended per copy, so ListH_notevoli receives the same height
                // num_tiranti times.
                ListH_notevoli.Add(zt);
                cb.Transformby(trM);
                cb.Label = bbb.Name;
                cb.Invalidate();
            }
            tirante.Hc = zt;
            // Hc is the zt of the matched wall. For example, Fmax = 20, Hc = 300 and two rods give
            // Ms = 20 × 300 × 2 / 100 = 120.
            tirante.Ms = tirante.Fmax * tirante.Hc * tirante.num_tiranti / 100;

            imposta_layer("0");
        }

        /// <summary>
        /// Plots verifica.Curva_SFDR and its bilinear fit into VD1, and draws axes, ticks, markers
        /// and the legend block only when dassi is true. When verifica is non-null, the caller's
        /// scalaX and scalaY are replaced by values fitted to the curve. The method never reassigns
        /// verifica.
        /// </summary>
        void disegna_curva_verifica(
        ref clVerifica_Aggregati verifica,
        double scalaX,
        double scalaY,
        bool clearVD,
        string gcolor,
        bool dassi
        )
        {
            if (clearVD)
            {
                clear_VD1();
            }
            imposta_layer("0");
            clFunctionsGen.reset_VD_penwidth(0, ref VD1);
            VD1.ActiveDocument.ActiveLayer = VD1.ActiveDocument.Layers[0].LayerName;

            VDProLib5.vdLine lM;
            VDProLib5.vdLine l_asseX;
            VDProLib5.vdLine l_asseY;


            VDProLib5.vdText txtM;

            VDProLib5.vdCircle ccM;
            VDProLib5.vdRect rrM;
            VDProLib5.vdInsert cb;

            string stMsg = "";
            double hht = 0.5;

            double px, py;
            double[] p0, p1, p2, p3, p4, p5, p6;
            VDProLib5.vdPolyline pL;
            VDProLib5.vdBlock bbb;
            double[] p_ins;
            string[] DL;
            // An empty colour becomes a random "(r,g,b)" string. Each component lies in 0–254
            // because the upper bound of Random.Next is exclusive.
            if (gcolor == "")
            {
                Random r = new Random();
                gcolor = "(" + r.Next(0, 255) + "," + r.Next(0, 255) + "," + r.Next(0, 255) + ")";
            }
            // These zero-scale defaults only matter when verifica is null, since a non-null
            // verifica recomputes both scales.
            if (scalaX == 0) scalaX = 1;
            if (scalaY == 0) scalaY = 1000;
            p0 = new double[2];
            p1 = new double[2];
            p2 = new double[2];
            p3 = new double[2];
            p4 = new double[2];
            p5 = new double[2];
            p6 = new double[2];

            // Any previous legend block is removed first, so each call rebuilds one block under
            // the same name. Without dassi that block is created but never inserted.
            bbb = VD1.ActiveDocument.Blocks.FindName("legenda_curva");
            if (bbb != null)
            {
                VD1.ActiveDocument.Blocks.RemoveItem(bbb);
            }
            bbb = VD1.ActiveDocument.Blocks.Add("legenda_curva", p0);

            DL = new string[4];
            DL[0] = "SLO";
            DL[1] = "SLD";
            DL[2] = "SLV";
            DL[3] = "SLC";
            // Curve points can only raise the maxima taken from the document extents. scalaY =
            // yMax/xMax squeezes forces into the displacement range. For example, xMax = 40 and
            // yMax = 800 give scalaY = 20, so the point (40, 800) is drawn at (40, 40). yMax = 0
            // falls back to 1.
            if (verifica != null)
            {
                double[] extsC = (double[])VD1.ActiveDocument.GetBoundExtends();
                double xMax, yMax;
                xMax = extsC[1];
                yMax = extsC[3];
                foreach (double[] v in verifica.Curva_SFDR)
                {
                    if (v[0] > xMax) xMax = v[0];
                    if (v[1] > yMax) yMax = v[1];
                }

                scalaX = 1;
                scalaY = yMax / xMax;
                if (yMax == 0) scalaY = 1;
            }
            if (verifica != null)
            {
                // The polyline begins at the origin before the curve points are appended. Its
                // label carries the curve number and floor.
                pL = VD1.ActiveDocument.Entities.AddPolyLine(p0);
                pL.Label = "curva-" + verifica.numero.ToString() + "-piano-" + verifica.piano.ToString();
                pL.PenColor.StringValue = gcolor;

                pL.AppendVertex(p0);
                foreach (double[] v in verifica.Curva_SFDR)
                {

                    pL.AppendVertex(new double[] { v[0] / scalaX, v[1] / scalaY });
                }
                VD1.Refresh();
            }
            // The bilinear fit is drawn in red from the origin to (dy*, Fy*), then horizontally at
            // Fy* out to du*.
            if (verifica != null)
            {
                stMsg = "(255,0,0)";
                p2 = new double[] { verifica.dystar / scalaX, verifica.Fystar / scalaY };
                lM = VD1.ActiveDocument.Entities.AddLine(p0, p2);
                lM.Label = "bilatera1";
                lM.PenColor.StringValue = stMsg;
                p3 = new double[] { verifica.dustar / scalaX, p2[1] };
                lM = VD1.ActiveDocument.Entities.AddLine(p2, p3);
                lM.Label = "bilatera1";
                lM.PenColor.StringValue = stMsg;
            }
            if (dassi)
            {
                // dd1 is one twentieth of the current x extent. It is the overhang of each axis
                // past the drawing and, through w = dd1/3, the size of every marker.
                double[] extsC = (double[])VD1.ActiveDocument.GetBoundExtends();
                double dd1 = extsC[2] / 20;
                p2 = new double[] { -dd1, 0 };
                p3 = new double[] { extsC[2] + dd1, p2[1] };
                l_asseX = VD1.ActiveDocument.Entities.AddLine(p2, p3);

                l_asseX.Label = "asseX";
                p2 = new double[] { 0, -dd1 };
                p3 = new double[] { p2[0], extsC[3] + dd1 };
                l_asseY = VD1.ActiveDocument.Entities.AddLine(p2, p3);
                l_asseY.Label = "asseY";

                double w, hs, hbx, pwsp;
                w = 5;
                hs = 0.1;
                hbx = 0.3;
                pwsp = 0;
                if (verifica != null)
                {

                    // Each marker goes twice: once on the x axis at its scaled value, and once in
                    // the legend block beside its text. Legend lines start at p4 = (0,0) and step
                    // down by interlinea = -3w. The markers are a green circle for dymin, a red
                    // circle for dymax, a blue square for dumin, a red square for dumax and a
                    // dark-red diamond for drift_d.
                    p2 = new double[] { verifica.dymin / scalaX, 0 };
                    w = dd1 / 3;
                    pwsp = w;
                    w = 1 * w;
                    double interlinea = -3 * w;
                    stMsg = "Curva verifica n. " + verifica.numero.ToString();
                    stMsg = stMsg + " : " + verifica.descrizione;
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] - w, p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;

                    p3 = new double[] { p2[0], p2[1] - pwsp };
                    lM = VD1.ActiveDocument.Entities.AddLine(p3, p2);
                    lM.Label = "asseX";

                    ccM = VD1.ActiveDocument.Entities.AddCircle(new double[] { p2[0] + 0 * w, p2[1] }, w);
                    ccM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    ccM.FillColor.StringValue = "(10,255,10)";

                    ccM = bbb.AddCircle(new double[] { p4[0] + w, p4[1] }, w);
                    ccM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    ccM.FillColor.StringValue = "(10,255,10)";


                    stMsg = " dy,min = " + Math.Round(verifica.dymin, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] - w }, hbx);
                    p4[1] = p4[1] + interlinea;
                    p2 = new double[] { verifica.dymax / scalaX, 0 };
                    ccM = VD1.ActiveDocument.Entities.AddCircle(p2, w);
                    ccM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    ccM.FillColor.StringValue = "(255,10,10)";
                    ccM = bbb.AddCircle(new double[] { p4[0] + w, p4[1] }, w);
                    ccM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    ccM.FillColor.StringValue = "(255,10,10)";
                    stMsg = " dy,max = " + Math.Round(verifica.dymax, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] - w }, hbx);
                    p4[1] = p4[1] + interlinea - w;
                    // The square starts w left of and below the value, so its 2w side is centred
                    // on the value along x.
                    p2 = new double[] { verifica.dumin / scalaX - w, -w };
                    rrM = VD1.ActiveDocument.Entities.AddRect(p2, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(10,10,255)";

                    rrM = bbb.AddRect(p4, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(10,10,255)";

                    stMsg = " du,min = " + Math.Round(verifica.dumin, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;

                    p2 = new double[] { verifica.dumax / scalaX - w, -w };
                    rrM = VD1.ActiveDocument.Entities.AddRect(p2, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(255,10,10)";

                    rrM = bbb.AddRect(p4, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(255,10,10)";
                    stMsg = " du,max = " + Math.Round(verifica.dumax, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + 1.3 * interlinea;

                    // verifica.SL indexes DL, so it must be 0–3. Any other value throws
                    // IndexOutOfRangeException.
                    stMsg = "capacità di spostamento " + DL[verifica.SL] + " : ";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0], p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;
                    stMsg = " du* = " + Math.Round(verifica.dustar, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;

                    p2 = new double[] { verifica.drift_d / scalaX - w, -w };
                    rrM = VD1.ActiveDocument.Entities.AddRect(p2, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(130,10,10)";

                    // Rotate by π/4 about the square's corner turns it into a diamond pivoting on
                    // that corner.
                    rrM.Rotate(p2, PI / 4);
                    stMsg = "domanda di spostamento : ";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0], p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;
                    rrM = bbb.AddRect(p4, 2 * w, 2 * w);
                    rrM.FillMode = (VDProLib5.VdConstFill.VD_FILL_SOLID);
                    rrM.FillColor.StringValue = "(130,10,10)";
                    rrM.Rotate(p4, PI / 4);
                    stMsg = " drift,d = " + Math.Round(verifica.drift_d, 3).ToString() + " mm";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + 1.2 * interlinea;

                    stMsg = " coeff. sic = " + Math.Round(verifica.status, 3).ToString() + " (drift,d/du*)";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + 1.5 * interlinea;

                    stMsg = " status verifica : ";
                    // A status below 1 shows NO and a status of 1 or more shows SI. A NaN status
                    // matches neither test and leaves the text without a verdict.
                    if (verifica.status < 1)
                        stMsg = stMsg + "NO";
                    if (verifica.status >= 1)
                        stMsg = stMsg + "SI";
                    txtM = bbb.AddText(stMsg, new double[] { p4[0] + 2 * w + hs, p4[1] }, hbx);
                    p4[1] = p4[1] + interlinea;


                    p6[0] = 0;
                    p6[1] = 0;

                    // X ticks go every 1 unit up to the smaller of the axis end and dumax. px
                    // grows before each draw, so the last tick can pass st; for example, st = 3.5
                    // gives ticks at 1, 2, 3 and 4. itk is never reset, so only the 5th tick gets
                    // a 2w mark and only the 10th a 4w mark.
                    p2 = new double[] { 0, -w };
                    lM = VD1.ActiveDocument.Entities.AddLine(p0, p2);
                    px = 0;
                    int itk = 0;
                    int nt, pt, ppt;
                    double incr, st;

                    pt = 5;
                    ppt = 10;
                    incr = 1;

                    p3 = (double[])l_asseX.EndPoint;
                    st = System.Math.Min(p3[0], verifica.dumax);
                    for (px = 0; px < st; )
                    {
                        itk = itk + 1;
                        px = px + incr;
                        p6[0] = px;
                        p2[0] = px;
                        p2[1] = -w;
                        if (itk == pt)
                        {
                            p2[1] = 2 * -w;
                        }
                        if (itk == ppt && ppt > 0)
                        {
                            p2[1] = 4 * -w;
                            p3[0] = p2[0];
                            p3[1] = p2[1] - 2 * incr;
                        }
                        lM = VD1.ActiveDocument.Entities.AddLine(p6, p2);
                    }
                    px = 0;
                    p2 = new double[] { 0, -w };
                    lM = VD1.ActiveDocument.Entities.AddLine(p0, p2);
                    px = 0;
                    p6[0] = 0;
                    p3 = (double[])l_asseY.EndPoint;
                    // Y ticks are counted in unscaled force units up to the smaller of the
                    // scaled-back axis top and Rt/1000, and drawn at py/scalaY. Below 600 the step
                    // falls from 100 to 10. With <=, st = 250 yields ticks from 10 through 260.
                    // itk carries on from the x loop, so nt and ppt are compared against the
                    // running total of ticks.
                    st = System.Math.Min(p3[1] * scalaY, verifica.Rt / 1000);
                    incr = 100;
                    nt = 500;
                    ppt = 1000;
                    if (st < 600)
                    {
                        incr = 10;
                        nt = 50;
                        ppt = 100;
                    }
                    for (py = 0; py <= st; )
                    {
                        itk = itk + 1;
                        py = py + incr;
                        p6[1] = py / scalaY;
                        p2[0] = -w;
                        p2[1] = p6[1];
                        if (itk == nt)
                        {
                            p2[0] = 2 * -w;
                        }
                        if (itk == ppt && ppt > 0)
                        {
                            p2[0] = 4 * -w;
                        }

                        lM = VD1.ActiveDocument.Entities.AddLine(p6, p2);

                    }

                    p3 = (double[])l_asseX.EndPoint;
                    p3[0] = p3[0] + 1 / scalaX;
                    stMsg = "d [mm]";
                    txtM = VD1.ActiveDocument.Entities.AddText(stMsg, p0, hht);
                    // The text is measured while it sits at the origin p0, so its bounding box
                    // gives its own size. The Move from p0 then places it by that size: this label
                    // goes below the x axis end by its height, shifted right by 1/scalaX.
                    p1 = (double[])txtM.GetBoundingBox();

                    p3[1] = p3[1] - p1[3] + p1[1];
                    txtM.Move(p0, p3);

                    p3 = (double[])l_asseY.EndPoint;
                    p3[1] = p3[1] + 1 / scalaX;
                    stMsg = "Fd [kN]";
                    txtM = VD1.ActiveDocument.Entities.AddText(stMsg, p0, hht);
                    p1 = (double[])txtM.GetBoundingBox();
                    // The force label sits 1/scalaX above the y axis top and is shifted left by
                    // its own width, so it ends on the axis.
                    p3[0] = p3[0] - p1[2] + p1[0];
                    txtM.Move(p0, p3);


                    // Rt/1000 is scaled the same way as the y ticks. A blue stub from -5w to the
                    // axis marks it, and its rounded value sits to the left by the text width.
                    p3[1] = verifica.Rt / (1000 * scalaY);
                    p3[0] = 0;
                    p2[0] = p3[0] - 5 * w;
                    p2[1] = p3[1];
                    lM = VD1.ActiveDocument.Entities.AddLine(p2, p3);
                    lM.PenColor.StringValue = "(0,0,255)";
                    stMsg = "Rt = " + Math.Round(verifica.Rt / 1000, 1).ToString();
                    txtM = VD1.ActiveDocument.Entities.AddText(stMsg, p0, hht);
                    txtM.PenColor.StringValue = lM.PenColor.StringValue;
                    p1 = (double[])txtM.GetBoundingBox();
                    p3[0] = p3[0] - p1[2] + p1[0];
                    txtM.Move(p0, p3);



                }
                // The legend is framed with a 0.1 margin on every side. A failure to assign
                // Layer_testi is swallowed, leaving the frame's layer unchanged.
                double[] pmin = (double[])bbb.GetBoundingBox();

                p3[0] = pmin[0] - 0.1;
                p3[1] = pmin[1] - 0.1;
                rrM = bbb.AddRect(p3, pmin[2] - pmin[0] + 0.2, pmin[3] - pmin[1] + 0.2);
                try { rrM.LayerName = Layer_testi; } catch { }


                extsC = (double[])VD1.ActiveDocument.GetBoundExtends();
                // The legend is inserted at the top-right of the current extents, 0.2 to the
                // right. The zoom window then pads the new extents by one twentieth of their x
                // maximum on each side.
                p0[0] = extsC[2] + 0.2;
                p0[1] = extsC[3];
                p_ins = p0;
                cb = VD1.ActiveDocument.Entities.InsertBlock(p_ins, bbb.Name, 1, 1, 0);

                cb.Invalidate();

                extsC = (double[])VD1.ActiveDocument.GetBoundExtends();
                dd1 = extsC[2] / 20;

                p4[0] = extsC[0] - dd1;
                p4[1] = extsC[1] - dd1;
                p5[0] = extsC[2] + dd1;
                p5[1] = extsC[3] + dd1;
                VD1.CommandAction.View3D("VTOP");
                VD1.CommandAction.View3D("WIRE");
                VD1.CommandAction.Zoom("W", p4, p5);

            }
        }

        /// <summary>
        /// Clears the drawing, then for each floor draws a vertical segment of its interstorey
        /// height ending at h on x = 0 and a 50-unit level line at h. Its caption is placed at the
        /// line's right end with text height 12. For example, h = 600 and h_interpiano = 300 give a
        /// vertical from 300 to 600. The view ends zoomed to extents, seen from the top in
        /// wireframe.
        /// </summary>
        private void disegna_albero_piani()
        {

            VDProLib5.vdLine p2;
            VDProLib5.vdText pT;

            double lunghezza = 25;
            double[] p0, p1, p0d, p1d;
            p0 = new double[2];
            p1 = new double[2];

            p0d = new double[2];
            p1d = new double[2];

            p0d[0] = -lunghezza;
            p1d[0] = lunghezza;

            clear_VD1();
            imposta_layer("0");
            VD1.ActiveDocument.ActiveLayer = VD1.ActiveDocument.Layers[0].LayerName;

            foreach (clPiano p in piani)
            {
                p1[1] = p.h;
                p0[1] = p.h - p.h_interpiano;
                p2 = VD1.ActiveDocument.Entities.AddLine(p0, p1);
                p2.Label = "piano-" + p.numero.ToString();
                p0d[1] = p1[1];
                p1d[1] = p1[1];
                p2 = VD1.ActiveDocument.Entities.AddLine(p0d, p1d);
                p2.Label = "piano-" + p.numero.ToString();
                pT = VD1.ActiveDocument.Entities.AddText(p.numero.ToString()
                    + " " + p.descrizione + " Htot: " + p.h.ToString() + " - h interp. " + p.h_interpiano.ToString(), p1d, 12);
                pT.Label = "piano-" + p.numero.ToString();

            }
            VD1.CommandAction.Zoom("E", 0, 0);
            VD1.CommandAction.View3D("VTOP");
            VD1.CommandAction.View3D("WIRE");
            imposta_layer("0");


        }
    }
}
