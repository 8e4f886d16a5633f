/*
 * Builds a 3D timber roof in the VDProLib5 drawing held by VD1. disegna_copertura_legno creates an
 * empty roof block and two pitch blocks. It then runs the geometry calculations and fills the
 * blocks with trusses, purlins, ridge beam and slab plates. Next it adds up the roof area and
 * weight and inserts the roof block on top of the supporting wall. The beam helpers each make a
 * named block from a section that they extrude: a b×h rectangle by the beam length, or a profile
 * polyline by its width. Each turns the extrusion into a polyface and stores its volume on the
 * beam object. A beam's block must be created with disegna_trave_blk_sez before its blkname is
 * inserted.
 */
using System;
using elraTro;

namespace elraTro
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Draws the whole roof and writes results back into copertura: layer, Peso, Area_tot,
        /// Lfalda_dx/sx, purlin counts, colmo.L and colmo.esiste. The support wall is looked up
        /// from pareteIn, then pareteFin. If neither is found, Pins stays at the origin and the hip
        /// branch is skipped.
        /// </summary>
        public void disegna_copertura_legno(clCoperturaLegno copertura)
        {
            VDProLib5.vdBlock blk_copertura;
            VDProLib5.vdInsert blkRif;
            VDProLib5.vdBlock blk_faldaSx;
            VDProLib5.vdBlock blk_faldaDx;
            VDProLib5.vdRect rct;
            double spess_solaio = 10.0;
            clSolaio solaioFalde = new clSolaio();
            VDProLib5.vdPolyface pface;
            VDProLib5.vdBlock myblk;

            double[] Porigin = new double[3];
            double[] Pins = new double[3];
            double[] Pt = new double[3];
            double[] Pt00 = new double[3];
            double[] Pxy;
            double[] fi;
            int j = 0;
            int num = 0;
            int num_cap = 0;
            double ctrasl = 0.0;
            clParete myparete;
            double gamma;
            VDProLib5.vdmatrix traslRot;
            double ang_match = 0.0;
            double ang_RTY = 0.0;
            double alfarad = 0.0;
            int num_q = 0;
            double passo = 0.0;
            double dx = 0.0;
            double zz = 0.0;
            double hcolmo = 0.0;
            double dz_corr = 0.0;
            double dz_corr_arc = 0.0;
            // Creates and stores the "copertura" layer when none is set, so the imposta_layer call
            // below can read LayerName.
            if (copertura.layer == null)
            {
                imposta_layer("copertura");
                copertura.layer = VD1.ActiveDocument.Layers.FindName("copertura");
            }
            imposta_layer(copertura.layer.LayerName);
            myparete = func_find_parete(copertura.pareteIn);
            
            if (myparete == null)
                myparete = func_find_parete(copertura.pareteFin);

            if (myparete != null)
            {
                // Insertion point on the wall: x at wall origin plus dxi, y at the wall face (half
                // thickness) minus the bearing length, z at wall top. Example: y=0, dyi=0, s=30,
                // L_appoggio=10 gives Pins[1]=5.
                Pins[0] = myparete.x + myparete.dxi;
                Pins[1] = myparete.y + myparete.dyi + myparete.s / 2.0 - copertura.L_appoggio;
                Pins[2] = myparete.h + myparete.z;
            }
            // One density is used for every weight below: the ridge material's, or the first truss
            // member's when the truss has members.
            gamma = copertura.colmo.materiale.gamma;
            if (copertura.capriata.travi.Count > 0)
                gamma = copertura.capriata.travi[0].materiale.gamma;

            // BLOCCO FALDA SX 
            blk_faldaSx = VD1.ActiveDocument.Blocks.Add("falda_sinistra", Pt00);
            // BLOCCO FALDA DX 
            blk_faldaDx = VD1.ActiveDocument.Blocks.Add("falda_destra", Pt00);
            // Peso is recomputed from zero further down, after all volumes are known.
            copertura.Peso = 0.0;

            // BLOCCO COPERTURA
            blk_copertura = VD1.ActiveDocument.Blocks.Add(copertura.blkname, Pt00);
            // Geometry must be computed before drawing, since capriata.L, H, corrInf and the slope
            // angles are read below.
            calcola_geometria_coperturalegno(copertura);
            calcola_geometria_capriata(copertura.capriata);

            // DISEGNA BLOCCO CAPRIATA 
            disegna_capriata_3D_blk(copertura.capriata);

            // DISEGNA CAPRIATE     
            num_cap = copertura.capriate_numero;
            // A single matrix is reused for every placement. Init resets it to identity before
            // each new one.
            traslRot = (VDProLib5.vdmatrix)(object)VD1.CreateInstance(VDProLib5.VdConstObjectType.vdObject3dTransfMatr);
            if (copertura.capriata_esiste == 1)
            {
                Pt[0] = 0.0;
                // Each truss stands upright (X 90°, then Z −90°) and is moved along x by
                // dxIn_capriata + j·capriata_passo + half the bottom chord width. Example:
                // dxIn=50, passo=100, b=12, j=2 gives x=256.
                for (j = 0; j < num_cap; j++)
                {
                    blkRif = blk_copertura.InsertBlock(Pt00, copertura.capriata.blkname, 1.0, 1.0, 0.0);
                    traslRot.Init();
                    traslRot.RotateX(PI / 2.0);
                    traslRot.RotateZ(-PI / 2.0);
                    traslRot.Translate(copertura.dxIn_capriata + (double)j * copertura.capriata_passo + copertura.capriata.corrInf.b / 2.0, copertura.capriata.L, 0);
                    blkRif.Transformby(traslRot);
                    blkRif.Label = blk_copertura.Name;
                    blkRif.Invalidate();
                }
            }

            /// DISEGNA ARCARECCI 
            ang_match = copertura.alfadx;
            if (copertura.arcareccio.esiste == 1)
            {
                // Gable roof: purlins are laid along the right pitch, then along the left one, all
                // inside the roof block.
                if (copertura.tipo == 1)
                {
                    copertura.arcareccio.L = copertura.lunghezza;
                    disegna_trave_blk_sez(copertura.arcareccio);
                    traslRot.Init();
                    if (copertura.tipo == 0)
                        traslRot.RotateZ(PI / 2.0);
                    if (copertura.tipo == 1)
                        traslRot.RotateZ(ang_match + PI / 2.0);
                    traslRot.RotateY(PI / 2.0);
                    Pt[0] = copertura.dxIn_capriata - copertura.arcarecci_sporgenza;
                    // Horizontal projection of the first purlin's offset measured along the right
                    // slope.
                    Pt[1] = copertura.arcarecci_dxin * Math.Cos(copertura.capriata.alfadx);
                    Pt[2] = Pt00[2] + copertura.arcarecci_dz;
                    if (copertura.capriata_esiste == 1)
                        Pt[2] += copertura.capriata.corrInf.h;

                    traslRot.Translate(Pt[0], Pt[1], Pt[2]);
                    // Purlin counts are refreshed from the spacing before they are read.
                    copertura.calcola_num_arcarecci_da_passo(); //aggiornato numero arcarecci in base e passo 

                    // Right-pitch purlins are dropped entirely when the slope exceeds 75°.
                    if (ang_match > 75.0 * PI / 180.0)
                        copertura.arcarecci_numero_dx = 0;

                    num_q = copertura.arcarecci_numero_dx;
                    passo = copertura.arcarecci_passo;
                    num = num_q;

                    // traslRot is not reset inside the loop, so each Translate after the first
                    // adds one more step along the slope. Purlin j ends up j steps up. Example:
                    // passo=100, slope 30° gives +86.6 in y and +50 in z per step.
                    for (j = 0; j < num_q; j++)
                    {
                        ctrasl = passo * Math.Cos(copertura.alfadx);

                        blkRif = blk_copertura.InsertBlock(Pt00, copertura.arcareccio.blkname, 1.0, 1.0, 0.0);
                        if (j > 0)
                            traslRot.Translate(0.0, ctrasl, passo * Math.Sin(ang_match));
                        blkRif.Transformby(traslRot);
                    }

                    //ESTREMO FALDA SX
                    ang_match = copertura.alfasx;
                    traslRot.Init();
                    traslRot.RotateZ(-ang_match + PI / 2.0);
                    traslRot.RotateY(PI / 2.0);
                    Pt[0] = copertura.dxIn_capriata - copertura.arcarecci_sporgenza;
                    // The left pitch starts from the far edge (larghezza), set back by the purlin
                    // width plus the offset projected on the left slope.
                    Pt[1] = copertura.larghezza - (copertura.arcareccio.b + copertura.arcarecci_dxin) * Math.Cos(copertura.capriata.alfasx); 
                    Pt[2] = Pt00[2] + copertura.arcareccio.b * Math.Sin(ang_match);
                    if (copertura.capriata_esiste == 1)
                        Pt[2] += copertura.capriata.corrInf.h;
                    
                    traslRot.Translate(Pt[0], Pt[1], Pt[2]);

                    if (ang_match > 75.0 * PI / 180.0)
                        copertura.arcarecci_numero_sx = 0;
                    num_q = copertura.arcarecci_numero_sx;

                    for (j = 0; j < num_q; j++)
                    {
                        // The negative y step moves the left purlins back from larghezza toward
                        // the ridge. They use the same spacing as the right pitch.
                        ctrasl = -passo * Math.Cos(copertura.capriata.alfasx);

                        blkRif = blk_copertura.InsertBlock(Pt00, copertura.arcareccio.blkname, 1.0, 1.0, 0.0);
                        if (j > 0)
                            traslRot.Translate(0.0, ctrasl, passo * Math.Sin(ang_match));
                        blkRif.Transformby(traslRot);
                    }

                }
                ///////////////////////////
                ///// HIP
                ///////////////////////////
                /// / // Falda coperture hip          
                if (copertura.tipo == 0 && myparete != null)
                {

                    copertura.Area_tot = 0.0;
                    disegna_trave_blk_sez(copertura.arcareccio);

                    // IMPOSTANDO COLMO_H > 0
                    // POSSIAMO SIMULARE I FALDINI

                    alfarad = copertura.alfa_falda_diretta * PI / 180.0;
                    // A positive colmo_h draws the pitches flat (alfarad 0) and tilts them about Y
                    // by ang_RTY / ang_match instead.
                    if (myparete.colmo_h > 0.0)
                        alfarad = 0.0;
                    var xcol = myparete.colmo_h;
                    var dxcol = myparete.colmo_dx;
                    // Pitch lengths are the hypotenuses of run and ridge height. Example:
                    // lunghezza 500, colmo_dx 200, colmo_h 150 gives right sqrt(300²+150²)=335.4
                    // and left sqrt(200²+150²)=250. The left stays 0 unless both values are
                    // positive.
                    var Lfalda = copertura.lunghezza - dxcol;
                    if (xcol > 0)
                        Lfalda = Math.Sqrt(Lfalda * Lfalda + xcol * xcol);
                    copertura.Lfalda_dx = Lfalda;
                    var Lfalda2 = 0.0;
                    if (xcol > 0 && dxcol > 0)
                        Lfalda2 = Math.Sqrt(dxcol * dxcol + xcol * xcol);
                    copertura.Lfalda_sx = Lfalda2;

                    copertura.calcola_num_arcarecci_da_passo();

                    traslRot.Init();
                    traslRot.RotateX(alfarad - PI / 2.0);
                    ctrasl = myparete.dxi;
                    traslRot.Translate(ctrasl, Pt[0], Pt[1]);

                    ctrasl = (copertura.arcareccio.h + copertura.arcarecci_dz) * copertura.arcareccio.esiste;
                    ctrasl = (myparete.s / 2 - copertura.L_appoggio);
                    if (copertura.arcarecci_sporgenza > 0)
                        ctrasl = 0.0;

                    num_q = copertura.arcarecci_numero_sx;
                    passo = copertura.arcarecci_passo;
                    num = num_q;
                    // No left purlins when a ridge height is set but the ridge offset is below 1.
                    if (xcol > 0 && dxcol < 1)
                        num_q = 0;
                    ang_RTY = 0.0;
                    // Left tilt from ridge height over offset. Example: 150/200 gives 36.87°.
                    if (dxcol > 0)
                        ang_RTY = Math.Atan(xcol / dxcol);
                    // Unlike the gable loop, the matrix is reset every iteration, so purlin j sits
                    // at j·passo along local x. The −90° X turn lays it in the pitch plane.
                    for (j = 0; j < num_q; j++)
                    {
                        traslRot.Init();
                        traslRot.RotateX(-PI / 2);
                        ctrasl = passo * j;
                        Pt[0] = 0.0;
                        Pt[1] = 0.0;
                        blkRif = blk_faldaSx.InsertBlock(Pt00, copertura.arcareccio.blkname, 1.0, 1.0, 0.0);
                        if (j > 0)
                            traslRot.Translate(ctrasl, Pt[0], Pt[1]);
                        blkRif.Transformby(traslRot);
                    }

                    // FALDA RETTANGOLARE
                    if (xcol > 0 && dxcol > 0)
                    {
                        Porigin[0] = Pt00[0] - copertura.dLfalda;
                        Porigin[1] = Pt00[1] - 0 * copertura.arcarecci_sporgenza;
                        Porigin[2] = 0 * copertura.arcareccio.h ;
                        ctrasl = copertura.Lfalda_sx + 0  * copertura.arcareccio.h  * Math.Tan(ang_RTY) + copertura.dLfalda;
                        copertura.Area_tot = ctrasl * copertura.arcareccio.L;
                        rct = blk_faldaSx.AddRect(Porigin, ctrasl, copertura.arcareccio.L);
                        rct.Thickness = spess_solaio;
                        rct.FillMode = (VDProLib5.VdConstFill)5;
                        rct.PenColor.StringValue = (string)solaioFalde.colorstring;
                        rct.PenColor.ColorIndex = (short)solaioFalde.colorIndex;
                    }


                    zz = 0.0;
                    if (copertura.arcarecci_sporgenza > 0 && copertura.L_appoggio <= myparete.s)
                        zz = myparete.s / 2 + copertura.arcarecci_sporgenza;

                    ctrasl = copertura.arcarecci_dxin;
                    zz = copertura.arcarecci_sporgenza;
                    if (copertura.L_appoggio < myparete.s)
                        zz = copertura.L_appoggio - myparete.s;

                    // Pt[1] ends up as minus the overhang, or as s − L_appoggio when the bearing
                    // is shorter than the wall thickness. Example: s=30, L_appoggio=10 gives 20.
                    Pt[1] = -zz;

                    dz_corr_arc = (0 * copertura.arcareccio.h + copertura.arcarecci_dz) * copertura.arcareccio.esiste;

                    Pt[0] = myparete.dyi - myparete.s / 2.0 + copertura.L_appoggio;

                    ctrasl = 0.0;
                    if (copertura.arcareccio.esiste == 1)
                        ctrasl = copertura.arcareccio.h + copertura.arcarecci_dz;



                    Pt[0] = 0.0;
                    traslRot.RotateX(alfarad); // inclinazione della falda
                    traslRot.RotateY(ang_RTY);
                    ctrasl = myparete.dxi - copertura.arcareccio.b + myparete.b;
                    ctrasl = 0.0;
                    traslRot.Translate(ctrasl, Pt[0], Pt[1]);

                    // Left pitch transform: slope tilt about X, −ang_RTY about Y, and a y shift by
                    // Pt[1].
                    traslRot.Init();
                    traslRot.RotateX(alfarad);
                    traslRot.RotateY(-ang_RTY);
                    ctrasl = 0 * myparete.b + Pt[0];
                    dx = 0 + Pt[1];
                    dz_corr = 0 + 0 * Pt[2];
                    traslRot.Translate(ctrasl, dx, dz_corr);

                    // The left pitch block is inserted only under the same condition that drew its
                    // slab.
                    if (xcol > 0 && dxcol > 0)
                    {
                        blkRif = blk_copertura.InsertBlock(Pt00, blk_faldaSx.Name, 1, 1, 0);
                        blkRif.Transformby(traslRot);
                        blkRif.Invalidate();
                    }



                    num_q = copertura.arcarecci_numero_dx;
                    passo = copertura.arcarecci_passo;
                    num = num_q;
                    // No right purlins when the ridge offset equals the wall length b.
                    if (xcol > 0 && dxcol == myparete.b)
                        num_q = 0;
                    ang_match = 0.0;
                    // Right tilt uses the remaining run. Example: b=500, colmo_dx=200, colmo_h=150
                    // gives atan(0.5)=26.57°.
                    if (myparete.b - dxcol > 0)
                        ang_match = Math.Atan(xcol / (myparete.b - dxcol));

                   
                    // Right purlins go toward negative local x, offset by one purlin width, so the
                    // right pitch grows back from its origin at the far wall end.
                    for (j = 0; j < num_q; j++)
                    {
                        traslRot.Init();
                        traslRot.RotateX(-PI / 2);
                        ctrasl = passo * j + copertura.arcareccio.b;
                        Pt[0] = 0.0;
                        Pt[1] = 0.0;
                        blkRif = blk_faldaDx.InsertBlock(Pt00, copertura.arcareccio.blkname, 1.0, 1.0, 0.0);
                        traslRot.Translate(-ctrasl, Pt[0], 0.0 * copertura.arcareccio.h / 2.0);
                        blkRif.Transformby(traslRot);
                    }


                    // FALDA RETTANGOLARE
                    if (dxcol < myparete.b)
                    {
                        // Right slab origin moves forward by dLfalda, twice when colmo_dx is 0.
                        // The width grows the same way. The negative width makes the plate extend
                        // toward −x like the purlins.
                        Porigin[0] = Pt00[0] + 0 * copertura.arcareccio.b + copertura.dLfalda;
                        if (dxcol == 0.0)
                            Porigin[0] += copertura.dLfalda;
                        Porigin[1] = Pt00[1] - 0 * copertura.arcarecci_sporgenza;
                        Porigin[2] = 0 * copertura.arcareccio.h;
                        ctrasl = Lfalda + copertura.dLfalda;
                        if (dxcol == 0.0)
                            ctrasl += copertura.dLfalda;
                        copertura.Area_tot += ctrasl * copertura.arcareccio.L;
                        rct = blk_faldaDx.AddRect(Porigin, -ctrasl, copertura.arcareccio.L);
                        rct.Thickness = spess_solaio;
                        rct.FillMode = (VDProLib5.VdConstFill)5;
                        rct.PenColor.StringValue = (string)solaioFalde.colorstring;
                        rct.PenColor.ColorIndex = (short)solaioFalde.colorIndex;
                    }

                    traslRot.Init();
                    zz = 0.0;
                    if (copertura.arcarecci_sporgenza > 0 && copertura.L_appoggio <= myparete.s)
                        zz = myparete.s / 2 + copertura.arcarecci_sporgenza;

                    ctrasl = copertura.arcarecci_dxin;
                    zz = copertura.arcarecci_sporgenza;
                    if (copertura.L_appoggio < myparete.s)
                        zz = copertura.L_appoggio - myparete.s;

                    Pt[1] = -zz;

                    dz_corr_arc = (0 * copertura.arcareccio.h + copertura.arcarecci_dz) * copertura.arcareccio.esiste;

                    Pt[0] = myparete.dyi - myparete.s / 2.0 + copertura.L_appoggio;

                    ctrasl = 0.0;
                    if (copertura.arcareccio.esiste == 1)
                        ctrasl = copertura.arcareccio.h + copertura.arcarecci_dz;



                    Pt[0] = 0.0;

                    traslRot.RotateX(alfarad); // inclinazione della falda
                    traslRot.RotateY(ang_match);
                    ctrasl = myparete.dxi - copertura.arcareccio.b + myparete.b;
                    traslRot.Translate(ctrasl, Pt[0], Pt[1]);

                    // Right pitch transform: slope tilt, +ang_match about Y, and x moved to the
                    // wall length b. Pt[2] is still 0 here because only the gable branch writes
                    // it.
                    traslRot.Init();
                    traslRot.RotateX(alfarad);
                    traslRot.RotateY(ang_match);
                    ctrasl = myparete.b + Pt[0];
                    dx = 0 + Pt[1];
                    dz_corr = 0 + Pt[2];
                    traslRot.Translate(ctrasl, dx, dz_corr);

                    if (dxcol < myparete.b)
                    {
                        blkRif = blk_copertura.InsertBlock(Pt00, blk_faldaDx.Name, 1.0, 1.0, 0.0);
                        blkRif.Transformby(traslRot);
                        blkRif.Invalidate();
                    }

                }
            }

            // DISEGNO COLMO
            if (copertura.tipo == 0 && myparete != null && myparete.colmo_h > 0.0)
                copertura.colmo.esiste = 1;
            if (copertura.colmo.esiste == 1)
            {
                // The ridge runs the roof length, or the purlin length in hip mode with a ridge
                // height.
                copertura.colmo.L = copertura.lunghezza;
                if (copertura.tipo == 0 && myparete != null && myparete.colmo_h > 0.0) copertura.colmo.L = copertura.arcareccio.L;
                disegna_trave_blk_sez(copertura.colmo);
                traslRot.Init();
                traslRot.RotateZ(PI / 2.0);
                traslRot.RotateY(PI / 2.0);
                Pt[0] = copertura.dxIn_capriata - copertura.arcarecci_sporgenza;
                // Default ridge position: centred on the truss apex at L/2 − eccCorr − b/2, at
                // truss height plus colmo_dz.
                Pt[1] = -copertura.capriata.eccCorr + copertura.capriata.L / 2.0 - copertura.colmo.b / 2.0;
                Pt[2] = Pt00[2] + copertura.capriata.H + copertura.colmo_dz;
                traslRot.Translate(Pt[0], Pt[1], Pt[2]);
                blkRif = blk_copertura.InsertBlock(Pt00, copertura.colmo.blkname, 1.0, 1.0, 0.0);
                // Hip mode replaces the matrix before it is applied. The beam's left face goes at
                // colmo_dx − b/2, clamped to 0. Example: colmo_dx=4, b=12 gives ctrasl=2 and
                // Pt[0]=0.
                if (copertura.tipo == 0 && myparete != null && myparete.colmo_h > 0.0) // IMPLEMENTAZIONE HIP
                {
                    copertura.colmo.L = copertura.arcareccio.L;
                    traslRot.Init();
                    traslRot.RotateX(-PI / 2);
                    ctrasl = 0.0;
                    if (myparete.colmo_dx < copertura.colmo.b / 2.0)
                        ctrasl = copertura.colmo.b / 2 - myparete.colmo_dx;
                    Pt[0] = myparete.colmo_dx - copertura.colmo.b / 2.0 + ctrasl;
                    Pt[1] = -copertura.arcarecci_sporgenza;
                    Pt[2] = myparete.colmo_h - 0 * copertura.colmo.h / 2.0;
                    traslRot.Translate(Pt[0], Pt[1], Pt[2]);
                }
                blkRif.Transformby(traslRot);
            }

            // Start point for the gable slab offset: the truss span and bottom chord height. The
            // height is zero when there is no truss or no bottom chord.
            fi = new double[] { copertura.capriata.L, copertura.capriata.corrInf.h };
            if (copertura.capriata_esiste == 0 || copertura.capriata.corrInf.esiste == 0)
                fi[1] = 0.0;
            zz = 0.0;
            if (copertura.arcareccio.esiste == 1)
                zz = copertura.arcareccio.h + copertura.arcarecci_dz;
            // Offsets perpendicular to the right slope by purlin height plus dz, then along the
            // slope by dLfalda. The result Pxy places the slab on top of the purlins, extended at
            // the eave.
            Pxy = (double[])VD1.Utility.geomPolar(fi, PI / 2.0 - copertura.alfadx, zz);
            Pxy = (double[])VD1.Utility.geomPolar(Pxy, -copertura.alfadx, copertura.dLfalda);
            // DRAW FALDA RETTANGOLARE
            Pt00[0] = 0.0;
            Pt00[1] = 0.0;
            Pt00[2] = 0.0;
            zz = copertura.lunghezza;
            traslRot.Init();
            if (copertura.tipo == 1)
            {
                // Gable slab: a plate spess_solaio thick and Lfalda_dx long, extruded by the roof
                // length. It becomes a polyface in its own block, turned upright, tilted by alfadx
                // and placed at the truss end minus Pxy.
                rct = blk_faldaDx.AddRect(Pt00, -spess_solaio, copertura.Lfalda_dx);
                rct.Thickness = zz;
                rct.FillMode = (VDProLib5.VdConstFill)5;
                rct.PenColor.StringValue = (string)solaioFalde.colorstring;
                rct.PenColor.ColorIndex = (short)solaioFalde.colorIndex;
                traslRot.RotateY(PI / 2.0);
                traslRot.RotateX(copertura.alfadx);
                traslRot.Translate(copertura.dxIn_capriata - copertura.arcarecci_sporgenza, copertura.capriata.L - Pxy[0], Pxy[1]);
                pface = rct.GetPolyFace(0);
                rct.Erase();
                myblk = VD1.ActiveDocument.Blocks.Add("blk_faldadx", Pt00);
                myblk.AddItem((VDProLib5.vdFigure)(object)pface);
                blkRif = blk_copertura.InsertBlock(Pt00, myblk.Name, 1.0, 1.0, 0.0);
                blkRif.Transformby(traslRot);
                blkRif.Invalidate();

                // For gable roofs, this replaces any area set earlier with both pitch lengths
                // times the roof length.
                copertura.Area_tot = (copertura.Lfalda_dx + copertura.Lfalda_sx) * zz; //lunghezza_tetto 
            }


            // The total purlin count is both sides, even when one side was zeroed above.
            copertura.arcarecci_numero = copertura.arcarecci_numero_dx + copertura.arcarecci_numero_sx;
            num = copertura.arcarecci_numero;

            var Varc = copertura.arcareccio.Volume;
            var Vcol = copertura.colmo.Volume;
            copertura.Peso = 0.0;
            // Weight = volume / 1e6 × gamma × count. Example: a 12×16×500 purlin has volume 96000,
            // which gives 0.096·gamma per piece.
            if (copertura.capriata_esiste == 1)
                copertura.Peso += copertura.capriata.Volume / 1E+06 * gamma * (double)num_cap;
            if (copertura.arcareccio.esiste == 1)
            {
                double PesoArc = Varc / 1E+06 * gamma * (double)num;
                // In hip mode with a ridge height below 10, only right-pitch purlins are weighed.
                if (copertura.tipo == 0 && myparete != null && myparete.colmo_h < 10.0)
                    PesoArc = Varc / 1E+06 * gamma * copertura.arcarecci_numero_dx;
                copertura.Peso += PesoArc;
            }
            if (copertura.colmo.esiste == 1)
                copertura.Peso += Vcol / 1E+06 * gamma;
            // The seismic mass is computed after Peso is final.
            calcola_massa_sismica_copertura(copertura);

            hcolmo = 0.0;
            traslRot.Init();

            // The roof block goes into model space at the wall top raised by copertura.dz, with an
            // identity transform.
            Pins[2] += copertura.dz;
            Pins[0] += 0 * copertura.dxIn_capriata;

            blkRif = VD1.ActiveDocument.Entities.InsertBlock(Pins, blk_copertura.Name, 1.0, 1.0, hcolmo);
            blkRif.Transformby(traslRot);
            blkRif.Invalidate();

            // Leaves layer "0" active for later drawing.
            imposta_layer("0");
        }

        /// <summary>
        /// Plan angle of the beam from Pin to Pfin, passed through a string conversion to get a
        /// double.
        /// </summary>
        private double trave_calcola_Rotpiano(clTrave trave)
        {
            double RotPiano;

            var angle = VD1.Utility.geomAngle(trave.Pin, trave.Pfin);
            RotPiano = clFunctionsGen.func_converti_string_to_db(angle.ToString());

            return RotPiano;
        }

        /// <summary>
        /// Resets the bottom chord to run from (0,0,0) to (L,0,0) and the left top chord from the
        /// origin to the apex (L/2+e, 0, H), then recomputes that chord's length. Example: L=800,
        /// e=0, H=200 gives apex (400,0,200) and length 447.2.
        /// </summary>
        public void capriata_verifica_geometria(clCapriata capriata)
        {
            double L = capriata.L;
            double H = capriata.H;
            double e = capriata.eccCorr;

            // Falda inferiore capriata
            capriata.corrInf.Pin[0] = 0.0;
            capriata.corrInf.Pin[1] = 0.0;
            capriata.corrInf.Pin[2] = 0.0;
            capriata.corrInf.Pfin[0] = L;
            capriata.corrInf.Pfin[1] = 0.0;
            capriata.corrInf.Pfin[2] = 0.0;

            // Falda superiore capriata sx
            capriata.corrSupsx.Pin[0] = 0.0;
            capriata.corrSupsx.Pin[1] = 0.0;
            capriata.corrSupsx.Pin[2] = 0.0;
            capriata.corrSupsx.Pfin[0] = L / 2.0 + e;
            capriata.corrSupsx.Pfin[1] = 0.0;
            capriata.corrSupsx.Pfin[2] = H;

            capriata.corrSupsx.calcola_L_daPunti();
        }

        /// <summary>
        /// Makes a named block holding a b×h rectangle extruded by the beam length and converted to
        /// a polyface. The polyface is kept in trave.pf, and Volume is set to section area × L.
        /// </summary>
        private VDProLib5.vdBlock disegna_trave_blk_sez(clTrave trave)
        {
            // DISEGNA TRAVE CON SEZIONE RETTANGOLARE
            VDProLib5.vdBlock blk_trave;
            VDProLib5.vdRect rct;
            VDProLib5.vdPolyface pface;
            string blkname;
            double[] Pt = new double[3];
            double bb, hh;
            int i = 0;

            VD1.ActiveDocument.ActiveLayer = trave.layername;
            VD1.ActiveDocument.Layers.FindName(trave.layername);
            blkname = trave.blkname;
            // Tries up to 99 times until blkname is not taken, then jumps i to 200 to stop. Each
            // retry appends the index to nome, e.g. "T" becomes "T1", then "T12".
            for (i = 0; i < 100; i++)
            {
                if (i > 0)
                    trave.nome = trave.nome + i.ToString();
                blkname = trave.blkname;
                if (VD1.ActiveDocument.Blocks.FindName(blkname) == null)
                    i = 200;
            }

            bb = trave.b;
            hh = trave.h;

            blk_trave = VD1.ActiveDocument.Blocks.Add(blkname, Pt);

            rct = blk_trave.AddRect(Pt, bb, hh);
            // lunghezza del trave
            rct.Thickness = trave.L;
            rct.FillMode = (VDProLib5.VdConstFill)1;
            rct.FillColor.StringValue = "(53,27,0)";
            rct.PenColor.StringValue = trave.colorstring;
            rct.SolidFillTransparency = 100;
            VD1.SetColorTrasparency((short)2, 0.3);
            // The polyface is taken before the temporary rectangle is erased, so the block keeps
            // only the polyface.
            pface = rct.GetPolyFace(0);
            trave.pf = pface;
            blk_trave.AddItem((VDProLib5.vdFigure)(object)pface);
            // Example: b=12, h=16, L=500 gives 192·500=96000.
            trave.Volume = rct.Area * (double)trave.L;
            rct.Erase();
            return blk_trave;
        }

        /// <summary>
        /// Like disegna_trave_blk_sez, but extrudes the profile polyline trave.pl by the width b
        /// and sets Volume to profile area × b. It has no name-collision loop.
        /// </summary>
        private VDProLib5.vdBlock disegna_trave_blk_sagomato(clTrave trave)
        {
            // DISEGNA TRAVE CON SEZIONE SAGOMATA
            VDProLib5.vdBlock blk_trave;
            VDProLib5.vdPolyface pface;
            VDProLib5.vdPolyline ply;
            string blkname;
            double[] Pt = new double[3];

            VD1.ActiveDocument.ActiveLayer = trave.layername;
            VD1.ActiveDocument.Layers.FindName(trave.layername);
            blkname = trave.blkname;

            blk_trave = VD1.ActiveDocument.Blocks.Add(blkname, Pt);

            ply = blk_trave.AddPolyLine(trave.pl.VertexList);
            ply.Thickness = trave.b;

            ply.FillMode = (VDProLib5.VdConstFill)1;
            ply.FillColor.StringValue = "(53,27,0)";
            ply.PenColor.StringValue = trave.colorstring;
            ply.SolidFillTransparency = 100;
            VD1.SetColorTrasparency((short)2, 0.3);
            pface = ply.GetPolyFace(0);

            blk_trave.AddItem((VDProLib5.vdFigure)(object)pface);
            trave.Volume = ply.Area * ply.Thickness;
            ply.Erase();
            return blk_trave;
        }

        /// <summary>
        /// Returns a free polyface aligned with Pin→Pfin. It rotates Z 90°, then Y by −(90° +
        /// elevation), then Z by the plan bearing. It is not moved to Pin, and the temporary block
        /// and rectangle are erased.
        /// </summary>
        private VDProLib5.vdPolyface disegna_trave_pf(clTrave trave)
        {
            // DISEGNA TRAVE CON SEZIONE RETTANGOLARE
            VDProLib5.vdBlock blk_trave;
            VDProLib5.vdRect rct;
            VDProLib5.vdPolyface pface;
            VDProLib5.vdLayer layer;
            string blkname;
            double[] Pt = new double[3];
            double bb = 0.0;
            double hh = 0.0;
            double ang = 0.0;
            VDProLib5.vdmatrix matrTrasformazione;
            double varx = 0.0;
            double vary = 0.0;
            double varz = 0.0;

            VD1.ActiveDocument.ActiveLayer = trave.layername;
            layer = VD1.ActiveDocument.Layers.FindName(trave.layername);
            // Sets the document's active colour to the beam layer's pen colour.
            VD1.ActiveDocument.ActiveColor.StringValue = layer.PenColor.StringValue;

            blkname = trave.blkname;
            bb = trave.b;
            hh = trave.h;

            blk_trave = VD1.ActiveDocument.Blocks.Add(blkname, Pt);

            rct = blk_trave.AddRect(Pt, bb, hh);
            rct.Thickness = trave.L;
            rct.FillMode = (VDProLib5.VdConstFill)1;
            rct.FillColor.StringValue = "(53,27,0)";
            rct.PenColor.StringValue = trave.colorstring;
            rct.SolidFillTransparency = 100;
            VD1.SetColorTrasparency((short)2, 0.3);
            pface = rct.GetPolyFace(0);

            matrTrasformazione = (VDProLib5.vdmatrix)(object)VD1.CreateInstance(VDProLib5.VdConstObjectType.vdObject3dTransfMatr);
            varx = trave.Pfin[0] - trave.Pin[0];
            vary = trave.Pfin[1] - trave.Pin[1];
            varz = trave.Pfin[2] - trave.Pin[2];
            matrTrasformazione.RotateZ(PI / 2.0);
            // Example: Pin (0,0,0), Pfin (300,400,0) gives elevation 0 and bearing
            // atan2(400,300)=53.13°.
            ang = Math.Atan2(varz, Math.Sqrt(varx * varx + vary * vary));
            matrTrasformazione.RotateY(-PI / 2.0 - ang);
            ang = Math.Atan2(vary, varx);
            matrTrasformazione.RotateZ(ang);
            pface.Transformby(matrTrasformazione);
            rct.Erase();
            blk_trave.Erase();
            return pface;
        }

        /// <summary>
        /// Builds the shaped-section block, inserts it in model space at Pt0, rotates it about X by
        /// Rx and labels the insert with the block name.
        /// </summary>
        private void disegna_trave(clTrave trave, double[] Pt0, double Rx, double Ry, double Rz)
        {
            VDProLib5.vdBlock blk = disegna_trave_blk_sagomato(trave);
            blk = VD1.ActiveDocument.Blocks.FindName(trave.blkname);
            VDProLib5.vdInsert blkRif = VD1.ActiveDocument.Entities.InsertBlock(Pt0, trave.blkname, 1.0, 1.0, 0.0);
            VDProLib5.vdmatrix matr = (VDProLib5.vdmatrix)(object)VD1.CreateInstance(VDProLib5.VdConstObjectType.vdObject3dTransfMatr);
            matr.RotateX(Rx);
            blkRif.Transformby(matr);
            blkRif.Label = blk.Name;
            blkRif.Invalidate();
        }


    }
}
