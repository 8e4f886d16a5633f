/*
 * Adds new structural elements to the form's model: floors, walls, slabs, vaults, timber roofs,
 * tie rods, corner walls, loads, openings, and archive entries for slab types and masonry
 * materials. Each creator builds a fresh object and fills defaults from neighbouring elements or
 * from the Progetto settings. It then takes a number from numera_nuovo_elemento, appends the
 * object to the form-level list it shares with the rest of the form, and refreshes the view
 * through compila_TV, disegna_struttura (or the aggregate drawing routines) and PG1_compila with
 * the element kind and number. When tipo_progetto equals "aggregati", several methods take a
 * separate path. Numbering picks the smallest free positive number, so gaps in a list's numbering
 * are filled before new numbers are used.
 */
namespace elraTro
{
    using System;
    using System.Collections.Generic;
    using System.Management;
    using System.Runtime.InteropServices.ComTypes;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {

        /// <summary>
        /// Appends a floor to piani and sets its heights from the floor before it. In aggregate
        /// projects it only refreshes the tree and property grid. Otherwise it also creates the
        /// floor's first wall and selects the last wall in the property grid.
        /// </summary>
        public void nuovo_piano()
        {
            clPiano pianotemp = new clPiano();
            if ((this.tipo_progetto == "aggregati"))
            {
                double h_interpTemp = 300;
                // The test is for more than one floor, so with exactly one floor the 300 default
                // is kept rather than copied.
                if ((piani.Count > 1))
                {
                    h_interpTemp = piani[(piani.Count - 1)].h_interpiano;
                }
                pianotemp.h_interpiano = h_interpTemp;
                // The new foundation level sits one interstorey above the highest existing floor;
                // for example a maximum of 900 and an interstorey of 300 give h_fond = 1200, and h
                // starts at the same value.
                pianotemp.h_fond = (clFunctionsGen.get_H_max_piani(ref piani) + h_interpTemp);
                pianotemp.h = pianotemp.h_fond;
                pianotemp.numero = clFunctionsGen.get_num_new_piano(ref piani);
                piani.Add(pianotemp);
                this.compila_TV("");
                this.PG1_compila("piano", pianotemp.numero, 0);
                return;
            }
            // The number equals the list position before Add, so piani[numero] is this floor;
            // nuova_parete relies on that because it indexes piani directly by floor number.
            pianotemp.numero = piani.Count;
            if ((piani.Count > 0))
            {
                clPiano pianoprecedente = piani[(piani.Count - 1)];
                pianotemp.h_interpiano = pianoprecedente.h_interpiano;
                // An inherited interstorey below 200 falls back to 350. For example, a previous
                // floor with h = 700 and h_interpiano = 350 gives a new floor with h = 1050.
                if ((pianoprecedente.h_interpiano < 200))
                {
                    pianotemp.h_interpiano = 350;
                }
                pianotemp.h = (pianoprecedente.h + pianotemp.h_interpiano);
            }
            else
            {
                pianotemp.h_interpiano = 350;
                pianotemp.h = 350;
            }
            piani.Add(pianotemp);
            // Passing 0 for both thread numbers makes nuova_parete use threads 1 and 2.
            this.nuova_parete(pianotemp.numero, 0, 0);
            this.compila_TV("");
            // Redraws only when at least one wall exists, then shows the last wall in the list,
            // which is not necessarily the one just created.
            if ((pareti.Count > 0))
            {
                this.disegna_struttura();
                this.PG1_compila("parete", pareti[(pareti.Count - 1)].numero, 0);
            }
        }

        /// <summary>
        /// Builds a wall on floor npiano, using npiano as an index into piani, so floor numbers
        /// must match list positions. Only when Progetto.num_collasso is 1 does the wall reach
        /// pareti. Even then it is added only if the floor has no wall yet. The drawing and
        /// property-grid refresh at the end run in every case.
        /// </summary>
        public void nuova_parete(int npiano, int nFiloIn, int nFiloFin)
        {
            clPiano piano;
            clParete partemp = new clParete();
            piano = piani[(npiano)];
            // Zero stands for "not given" and is replaced by threads 1 and 2, so fili must hold
            // entries at indices 1 and 2.
            if ((nFiloIn == 0))
            {
                nFiloIn = 1;
            }
            if ((nFiloFin == 0))
            {
                nFiloFin = 2;
            }
            clFilo FiloInTemp = fili[(nFiloIn)];
            clFilo FiloFinTemp = fili[(nFiloFin)];
            partemp.h = piano.h_interpiano;
            // The wall's base is the floor top minus the interstorey: h = 1050 and h_interpiano =
            // 350 give z = 700 and a wall height of 350.
            partemp.z = (piano.h-piano.h_interpiano);
            partemp.piano = npiano;
            partemp.materiale.LC = Progetto.LC;
            partemp.numero = this.numera_nuovo_elemento("parete", 0);
            partemp.nome = ("parete-" + partemp.numero.ToString());
            partemp.descrizione = ("parete " + partemp.numero.ToString());
            // In this branch the thread arguments are ignored and threads 1 and 2 are used, and
            // the material becomes the first archive entry.
            if ((Progetto.num_collasso == 1))
            {
                FiloInTemp = fili[(1)];
                FiloFinTemp = fili[(2)];
                partemp.filoIn = 1;
                partemp.filoFin = 2;
                partemp.descrizione = partemp.nome;
                partemp.materiale = Archivio_materiali_muratura[0];
                this.calcola_geom_parete_da_fili(partemp);
                // The height is set again after the geometry step so that the wall ends with the
                // interstorey height.
                partemp.h = piano.h_interpiano;
                // manuale stays 1 only if no existing wall already belongs to this floor. If one
                // does, the new wall is not added at all.
                short manuale = 1;
                foreach (clParete partempo in pareti)
                {
                    if ((partempo.piano == piano.numero))
                    {
                        manuale = 0;
                    }
                }
                // Floors above 1 copy thickness, offsets, width and openings from a wall on the
                // floor below that has the same start thread, end thread and tipo.
                if (((manuale == 1)
                            && (npiano > 1)))
                {
                    // The loop has no break, so if several walls below match, the dimensions of
                    // the last one win and each match appends its own openings.
                    foreach (clParete parpre in pareti)
                    {
                        if ((((((parpre.piano == (piano.numero - 1))
                                        && (parpre.filoIn == partemp.filoIn))
                                        && (partemp.filoFin == parpre.filoFin))
                                        && (partemp.tipo == parpre.tipo))))
                        {
                            partemp.s = parpre.s;
                            partemp.dxi = parpre.dxi;
                            partemp.dyi = parpre.dyi;
                            partemp.dxf = parpre.dxf;
                            partemp.dyf = parpre.dyf;
                            partemp.b = parpre.b;
                            int k = 0;
                            // Each opening is rebuilt as a new clForo with its fields copied, so
                            // the new wall gets its own list entries.
                            for (k = 0; (k < parpre.fori.Count); k++)
                            {
                                clForo foretemp = new clForo();
                                foretemp.b = parpre.fori[(k)].b;
                                foretemp.h = parpre.fori[(k)].h;
                                foretemp.x = parpre.fori[(k)].x;
                                foretemp.y = parpre.fori[(k)].y;
                                foretemp.numero = parpre.fori[(k)].numero;
                                partemp.fori.Add(foretemp);
                            }
                        }
                    }
                }
                if ((manuale == 1))
                {
                    partemp.materiale.gm = Progetto.gm;
                    pareti.Add(partemp);
                    // crea_layer runs before the lookup so FindName is asked for a layer of the
                    // same name that was just ensured.
                    this.crea_layer("parete", "parete");
                    partemp.layer = VD1.ActiveDocument.Layers.FindName("parete");
                }
            }
            this.disegna_struttura();
            this.PG1_compila("parete", partemp.numero, 0);
        }

        /// <summary>
        /// Pushes the project's FC_espl and LC into every archive material and into each wall's
        /// material. In aggregate projects it also sets beta from gM_beta on the walls and on the
        /// aggregate masonry archive.
        /// </summary>
        private void LC_da_Progetto()
        {
            foreach (clMateriale mat in Archivio_materiali_muratura)
            {
                mat.FC_espl = Progetto.FC_espl;
                mat.LC = Progetto.LC;
            }
            foreach (clParete par in pareti)
            {
                par.materiale.FC_espl = Progetto.FC_espl;
                if ((this.tipo_progetto == "aggregati"))
                {
                    par.materiale.beta = ProgettoAggregati.ParametriCalcolo.gM_beta;
                }
                par.materiale.LC = Progetto.LC;
            }
            if ((this.tipo_progetto == "aggregati"))
            {
                foreach (clMateriale mat in ProgettoAggregati.Archivio_Materiale_Muratura)
                {
                    mat.FC_espl = Progetto.FC_espl;
                    mat.LC = Progetto.LC;
                    mat.beta = ProgettoAggregati.ParametriCalcolo.gM_beta;
                }
            }
        }

        /// <summary>
        /// Stacks a new wall on top of the highest wall on side lato, copying its width, height,
        /// position and thickness.
        /// </summary>
        public void aggiungi_parete(string lato)
        {
            clParete partemp = new clParete();
            clParete utl = new clParete();
            double somma_h = 0;
            // The starting reference is a dummy with z = 0 and h = 300, so only a wall with z
            // above 0 can replace it.
            utl.h = 300;
            utl.z = 0;
            foreach (clParete par in pareti)
            {
                // Each wall's lato must be non-empty because its first character is read. Only a
                // one-character lato argument can match, after upper-casing.
                if ((par.lato.Substring(0, 1) == lato.ToUpper()))
                {
                    somma_h = (somma_h + par.h);
                    if ((par.z > utl.z))
                    {
                        utl = par;
                    }
                }
            }
            // Example: if the highest wall on the side has z = 300 and h = 300, the new wall gets
            // z = 600. With no walls at all, only threads 1 and 2 are set.
            if ((pareti.Count > 0))
            {
                partemp.b = utl.b;
                partemp.h = utl.h;
                partemp.x = utl.x;
                partemp.y = utl.y;
                partemp.numero = this.numera_nuovo_elemento("parete", 0);
                partemp.nome = ("parete" + partemp.numero.ToString());
                partemp.z = (utl.z + utl.h);
                partemp.s = utl.s;
                partemp.lato = lato;
                partemp.materiale.LC = Progetto.LC;
                // The material number is set to the last archive index, Count - 1.
                partemp.materiale.numero = (Archivio_materiali_muratura.Count - 1);
            }
            else
            {
                partemp.filoIn = 1;
                partemp.filoFin = 2;
            }
            partemp.materiale.gm = Progetto.gm;
            pareti.Add(partemp);
            this.disegna_struttura();
            this.compila_TV("");
        }

        /// <summary>
        /// Creates a slab spanning from wall pareteIn to wall pareteFin, with 0 meaning no wall on
        /// that side. Each side looks up the wall, sets the width and inspects slabs already
        /// bearing there; the user may cancel, switch to a balcony, or confirm. If both walls are
        /// given, the end wall's width overwrites the start wall's.
        /// </summary>
        public void nuovo_solaio(int pareteIn, int pareteFin)
        {
            clSolaio soltemp = new clSolaio();
            List<clSolaio> solaili = new List<clSolaio>();
            DialogResult r = default(DialogResult);
            clParete ParIn;
            clParete ParFin;
            int n = 0;

            soltemp.numero = this.numera_nuovo_elemento("solaio", 0);
            soltemp.pareteFin = pareteFin;
            soltemp.pareteIn = pareteIn;
            soltemp.descrizione = ("solaio " + soltemp.numero.ToString());

            if ((pareteIn > 0))
            {
                // The index is used only if it falls below pareti.Count; otherwise this side is
                // skipped.
                int in_pare = this.trova_elemento("parete", pareteIn);
                if ((in_pare < pareti.Count))
                {
                    ParIn = pareti[(in_pare)];
                    soltemp.w = ParIn.b;
                    // The bearing length is twice (0.5 - ecc_app) times half the wall thickness.
                    // For example, ecc_app 0.1 and s = 40 give 2 × 0.4 × 20 = 16.
                    soltemp.base_appoggio = ((2 * (0.5 - soltemp.ecc_app)
                                    * (ParIn.s / 2)));
                    solaili.Clear();
                    foreach (clSolaio solt in solai)
                    {
                        if ((solt.pareteIn == ParIn.numero))
                        {
                            solaili.Add(solt);
                        }
                    }
                    // A single existing slab on the same side with verso 1 triggers the balcony
                    // question. Cancel aborts, while both Yes and No go on and set verso to -1.
                    if (((solaili.Count == 1)
                                && (solaili[0].verso == 1)))
                    {
                        r = MessageBox.Show("Esiste già un solaio su questa parete \n vuoi inserire in ballatoio?", "alert", MessageBoxButtons.YesNoCancel);
                        if ((r == DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            if ((r == DialogResult.Yes))
                            {
                                // A balcony is centred on the wall at two thirds of its width. For
                                // b = 600, w = 400 with 100 on each side (100 + 400 + 100 = 600).
                                // Only the start side sets l to 120.
                                soltemp.pvar = 4;
                                soltemp.tipo = 0;
                                soltemp.w = ((2 * ParIn.b)
                                            / 3);
                                soltemp.dxi = (ParIn.b / 6);
                                soltemp.dxf = soltemp.dxi;
                                soltemp.l = 120;
                                soltemp.descrizione = "ballatoio";
                            }
                        }
                        soltemp.verso = -1;
                    }
                    // With two or more slabs already present, only No aborts; Yes and Cancel both
                    // continue.
                    if ((solaili.Count > 1))
                    {
                        r = MessageBox.Show(("Attenzione! ci sono già " + ("\n " 
                                        + (solaili.Count.ToString() + " solai su questa parete " 
                                        + "\n vuoi inserire un altro?"))), "alert", MessageBoxButtons.YesNoCancel);
                        if ((r == DialogResult.No))
                        {
                            return;
                        }
                    }
                    solaili.Clear();
                }
            }
            if ((pareteFin > 0))
            {
                n = this.trova_elemento("parete", pareteFin);
                if ((n < pareti.Count))
                {
                    ParFin = pareti[n];
                    soltemp.w = ParFin.b;
                    solaili.Clear();
                    foreach (clSolaio sol in solai)
                    {
                        if ((sol.pareteFin == ParFin.numero))
                        {
                            solaili.Add(sol);
                        }
                    }
                    if (((solaili.Count == 1)
                                && (solaili[0].verso == 1)))
                    {
                        r = MessageBox.Show("Esiste già un solaio su questa parete \n vuoi inserire in ballatoio?", "alert", MessageBoxButtons.YesNoCancel);
                        if ((r == DialogResult.Cancel))
                        {
                            return;
                        }
                        else
                        {
                            if ((r == DialogResult.Yes))
                            {
                                soltemp.pvar = 4;
                                // The end-side balcony uses tipo 2 where the start side uses tipo
                                // 0; the rest mirrors the start-side logic.
                                soltemp.tipo = 2;
                                soltemp.w = ((2 * ParFin.b)
                                            / 3);
                                soltemp.dxi = (ParFin.b / 6);
                                soltemp.dxf = soltemp.dxi;
                                soltemp.descrizione = "ballatoio";
                            }
                        }
                        soltemp.verso = -1;
                    }
                    if ((solaili.Count > 1))
                    {
                        r = MessageBox.Show(("Attenzione! ci sono già " + ("\n " 
                                        + (solaili.Count.ToString() + " solai su questa parete " 
                                        + "\n vuoi inserire un altro?"))), "alert", MessageBoxButtons.YesNoCancel);
                        if ((r == DialogResult.No))
                        {
                            return;
                        }
                    }
                    solaili.Clear();
                }
            }
            // The floor is taken from the start wall only. If that wall is not found, the slab
            // keeps its default piano.
            soltemp.h = 40;
            this.crea_layer("solaio", "solaio");
            soltemp.layer = VD1.ActiveDocument.Layers.FindName("solaio");
            soltemp.fasciaTrasv = Progetto.fasciaTrasvSolai;
            clParete parete_del_solaio = clFunctionsGen.find_parete(soltemp.pareteIn, ref pareti);
            if (parete_del_solaio != null)
            {
                soltemp.piano = parete_del_solaio.piano;
            }

            solai.Add(soltemp);

            // Aggregate projects draw just this slab; other projects redraw the whole structure.
            if (this.tipo_progetto == "aggregati")
            {
                this.disegna_solaio_aggregati(ref soltemp);
            }
            else
            {
                this.disegna_struttura();
            }

            this.compila_TV("");
            this.PG1_compila("solaio", soltemp.numero, 0);
        }

        /// <summary>
        /// Creates a vault on one or both walls. Each wall's volte flag allows only one vault per
        /// wall. The vault is added if at least one side accepts it. L takes the width of the last
        /// wall examined.
        /// </summary>
        public void nuova_volta(int pareteIn, int pareteFin)
        {
            clVolta volttemp = new clVolta();
            clParete ParIn;
            clParete ParFin;
            bool aggiungi = false;
            volttemp.numero = this.numera_nuovo_elemento("volta", 0);
            volttemp.pareteFin = pareteFin;
            volttemp.pareteIn = pareteIn;
            volttemp.descrizione = ("volta " + volttemp.numero.ToString());
            int n = 0;
            if ((pareteIn > 0))
            {
                n = this.trova_elemento("parete", pareteIn);
                if ((n < pareti.Count))
                {
                    ParIn = pareti[(n)];
                    volttemp.L = ParIn.b;
                    // A side with an existing vault only shows a message. The flag is set as soon
                    // as a side is accepted.
                    if ((ParIn.volte > 0))
                    {
                        MessageBox.Show("volta già esistente sulla parete", "alert", MessageBoxButtons.OK);
                    }
                    else
                    {
                        ParIn.volte = 1;
                        volttemp.W = 500;
                        aggiungi = true;
                    }
                }
            }
            if ((pareteFin > 0))
            {
                n = this.trova_elemento("parete", pareteFin);
                if ((n < pareti.Count))
                {
                    ParFin = pareti[(n)];
                    volttemp.L = ParFin.b;
                    if ((ParFin.volte > 0))
                    {
                        MessageBox.Show("volta già esistente sulla parete", "alert", MessageBoxButtons.OK);
                    }
                    else
                    {
                        ParFin.volte = 1;
                        volttemp.W = 500;
                        aggiungi = true;
                    }
                }
            }
            if ((aggiungi == true))
            {
                this.crea_layer("volta", "volta");
                volttemp.layer = VD1.ActiveDocument.Layers.FindName("volta");
                volte.Add(volttemp);
                this.compila_TV("");
                this.disegna_struttura();
                this.PG1_compila("volta", volttemp.numero, 0);
            }
        }

        /// <summary>
        /// Creates a timber roof on a wall. Each side is rejected if a roof already exists on that
        /// wall number. The whole structure is redrawn even when nothing is added.
        /// </summary>
        public void nuova_copertura_legno(int pareteIn, int pareteFin = 0)
        {
            clCoperturaLegno temp = new clCoperturaLegno();
            bool aggiungi = false;
            temp.numero = this.numera_nuovo_elemento("coperturalegno", 0);
            temp.pareteFin = pareteFin;
            temp.pareteIn = pareteIn;
            temp.descrizione = ("copertura " + temp.numero.ToString());
            if ((pareteIn > 0))
            {
                int n = this.trova_elemento("parete", pareteIn);
                if ((n < pareti.Count))
                {
                    clParete ParIn = pareti[(n)];
                    temp.lunghezza = ParIn.b;
                    temp.pareteIn = ParIn.numero;
                    temp.descrizione = "copertura in legno";
                    // Truss spacing is worked out over the length minus the overhang at both ends.
                    double ltemp = (temp.lunghezza 
                                - (2 * temp.arcarecci_sporgenza));
                    // A spacing below 20 is treated as unset and replaced by 300.
                    if ((temp.capriata_passo < 20))
                    {
                        temp.capriata_passo = 300;
                    }
                    // Example: b = 1000 with no overhang and spacing 300 gives n = 3, four
                    // trusses, and a spacing of 1000 / 3 ≈ 333.3, so they spread evenly over the
                    // span.
                    n = short.Parse((Math.Floor((ltemp / temp.capriata_passo))).ToString());
                    temp.capriate_numero = (n + 1);
                    if ((n > 0))
                    {
                        // Dividing by n only when it is positive avoids a zero divisor when the
                        // span is shorter than one spacing.
                        ltemp = (ltemp / n);
                        temp.capriata_passo = ltemp;
                    }
                    temp.dxIn_capriata = temp.arcarecci_sporgenza;
                    // A roof counts as a duplicate if it starts on the same wall. The end side
                    // checks against existing roofs' end walls.
                    clCoperturaLegno c = coperture.Find((CoperturaLegno) => CoperturaLegno.pareteIn == ParIn.numero);
                    if ((c != null))
                    {
                        MessageBox.Show("copertura già esistente sulla parete", "alert", MessageBoxButtons.OK);
                    }
                    else
                    {
                        aggiungi = true;
                    }
                }
            }
            if ((pareteFin > 0))
            {
                int n = this.trova_elemento("parete", pareteFin);
                if ((n < pareti.Count))
                {
                    clParete ParFin = pareti[(n)];
                    temp.lunghezza = ParFin.b;
                    temp.pareteFin = ParFin.numero;
                    clCoperturaLegno c = coperture.Find((CoperturaLegno) => CoperturaLegno.pareteFin == ParFin.numero);
                    if ((c != null))
                    {
                        MessageBox.Show("copertura già esistente sulla parete", "alert", MessageBoxButtons.OK);
                    }
                    else
                    {
                        aggiungi = true;
                    }
                }
            }
            if ((aggiungi == true))
            {
                this.crea_layer("copertura legno", "copertura legno");
                temp.layer = VD1.ActiveDocument.Layers.FindName("copertura legno");
                coperture.Add(temp);
                this.compila_TV("");
                this.PG1_compila("coperturalegno", temp.numero, 0);
            }
            this.disegna_struttura();
        }

        /// <summary>
        /// Creates a tie rod and adds it even if neither wall is found. Its position and spacing
        /// come only from the start wall.
        /// </summary>
        public void nuovo_tirante(int pareteIn, int pareteFin)
        {
            clTirante tiratemp = new clTirante();
            tiratemp.numero = this.numera_nuovo_elemento("tirante", 0);
            tiratemp.numero_parete_in = pareteIn;
            tiratemp.numero_parete_fin = pareteFin;
            tiratemp.nome = ("tirante " + tiratemp.numero.ToString());
            if ((pareteIn > 0))
            {
                int n = this.trova_elemento("parete", pareteIn);
                if ((n < pareti.Count))
                {
                    clParete ParIn = pareti[(n)];
                    // The anchor sits at mid-width, 50 below the wall's top.
                    tiratemp.Pos[0] = (ParIn.b / 2);
                    tiratemp.Pos[1] = (ParIn.h - 50);
                    // The spacing is the wall width minus 100, floored at 0: b = 600 gives 500, b
                    // = 80 gives 0.
                    tiratemp.passo = Math.Max(0, (ParIn.b - 100));
                }
            }
            if ((pareteFin > 0))
            {
                int n = this.trova_elemento("parete", pareteFin);
                if ((n < pareti.Count))
                {
                    clParete parete = pareti[(n)];
                }
            }
            this.crea_layer("tirante", "tirante");
            tiratemp.layer = VD1.ActiveDocument.Layers.FindName("tirante");
            tiranti.Add(tiratemp);
            this.disegna_struttura();
            this.compila_TV("");
            this.PG1_compila("tirante", tiratemp.numero, 0);
        }

        /// <summary>
        /// Adds a corner wall to the wall numbered nparete, first the start corner ("w"), then the
        /// end corner ("e"). A third call only shows a message. Corner walls themselves and unknown
        /// wall numbers are ignored.
        /// </summary>
        public void nuovo_cantonale(int nparete)
        {
            bool esiste = true;
            clParete cantonale;
            clParete parete = pareti.Find((Parete) => Parete.numero == nparete);
            if ((parete == null))
            {
                return;
            }
            if ((parete.tipo == "cantonale"))
            {
                return;
            }
            cantonale = new clParete();

            // The corner is found by side and primary wall number, using lower-case "w" and "e".
            cantonale = pareti.Find((c) => c.lato == "w" & c.np_primaria == parete.numero );

            if (cantonale == null)
            {
                // cantonale iniziale
                cantonale = new clParete();
                cantonale.z = parete.z;
                cantonale.h = parete.h;
                cantonale.Rz = 90;
                cantonale.tipo = "cantonale";
                // Corner numbers are derived from the primary wall rather than
                // numera_nuovo_elemento: wall 7 gets 700 for its start corner and 701 for its end
                // corner.
                cantonale.numero = (parete.numero * 100);
                cantonale.nome = ("cantonale-" + cantonale.numero.ToString());
                cantonale.np_primaria = parete.numero;
                cantonale.descrizione = "cantonale iniziale";
                cantonale.allineamento = 2;
                cantonale.x = parete.x;
                cantonale.y = parete.y;
                cantonale.dxi = parete.dxi;
                cantonale.dyi = parete.dyi;
                cantonale.lato = "w";
                cantonale.piano = parete.piano;
                cantonale.materiale.gm = Progetto.gm;
                pareti.Add(cantonale);
                esiste = false;
            }
            else
            {
                cantonale = pareti.Find((c) => c.lato == "e" & c.np_primaria == parete.numero );
                if (cantonale == null)
                {

                    // cantonale finale
                    cantonale = new clParete();
                    cantonale.z = parete.z;
                    cantonale.h = parete.h;
                    cantonale.Rz = 90;
                    cantonale.tipo = "cantonale";
                    cantonale.numero = ((parete.numero * 100) + 1);
                    cantonale.np_primaria = parete.numero;
                    // The end corner is placed past the primary wall's width plus its start
                    // offset: x = 100, b = 500, dxi = 20 give 620.
                    cantonale.x = (parete.x + parete.b + parete.dxi);
                    cantonale.dxi = parete.dxi;
                    cantonale.y = parete.y;
                    cantonale.dyi = parete.dyi;
                    cantonale.lato = "e";
                    cantonale.descrizione = "cantonale finale";
                    cantonale.allineamento = 3;
                    cantonale.nome = ("cantonale-" + cantonale.numero.ToString());
                    cantonale.piano = parete.piano;
                    cantonale.materiale.gm = Progetto.gm;
                    pareti.Add(cantonale);
                    esiste = false;
                }
            }
            // esiste stays true only when both corners were found.
            if ((esiste == true))
            {
                MessageBox.Show("sono già presenti 2 cantonali sulla parete", "alert", MessageBoxButtons.OK);
                return;
            }
            this.crea_layer("parete", "parete");
            cantonale.layer = VD1.ActiveDocument.Layers.FindName("parete");
            this.compila_TV("");
            this.PG1_compila("cantonale", cantonale.numero, 0);
            this.disegna_struttura();
            // Having a corner wall enables the button for generating separation lines.
            this.butGeneraLineeDistacco.Enabled = true;
        }

        /// <summary>
        /// Adds a load to the wall with number nparete. The load is numbered within that wall's own
        /// loads, and its height Hc starts at the wall height. Only disegna equal to 1 redraws;
        /// otherwise the caller must redraw.
        /// </summary>
        public void nuovo_carico(int nparete, int disegna)
        {
            clParete parete;
            clCarico cartemp = new clCarico();
            int n = this.trova_elemento("parete", nparete);
            if ((n < pareti.Count))
            {
                parete = pareti[(n)];
                cartemp.numero = this.numera_nuovo_elemento("carico", parete.numero);
                cartemp.nome = ("carico" + cartemp.numero.ToString());
                cartemp.descrizione = cartemp.nome;
                cartemp.Hc = parete.h;
                parete.carichi.Add(cartemp);
                this.PG1_compila("carichiparete", parete.numero, cartemp.numero);
            }
            if ((disegna == 1))
            {
                this.disegna_struttura();
            }
        }

        /// <summary>
        /// Adds an opening to a wall, returning silently if the wall is not found. The first
        /// opening keeps clForo defaults; later ones copy the size and height of the last one in
        /// the list.
        /// </summary>
        public void nuovo_foro(int nparete, int disegna)
        {
            clParete parete = clFunctionsGen.find_parete(nparete, ref pareti);
            if (parete == null)
            {
                return;
            }
            int n = 0;
            clForo foretemp = new clForo();
            if ((parete.fori.Count > 0))
            {
                n = parete.fori.Count;
                foretemp.b = parete.fori[(n - 1)].b;
                foretemp.y = parete.fori[(n - 1)].y;
                // The new opening is placed one width plus a 50 gap after the last: x = 100 and b
                // = 120 give x = 270.
                foretemp.x = ((parete.fori[(n - 1)].x
                            + (foretemp.b + 50)));
                foretemp.h = parete.fori[(n - 1)].h;
            }
            foretemp.numero = this.numera_nuovo_elemento("foro", parete.numero);
            parete.fori.Add(foretemp);
            this.PG1_compila("parete", parete.numero, 0);
            // Aggregate projects redraw only this wall; other projects redraw everything.
            if ((this.tipo_progetto == "aggregati"))
            {
                this.disegna_parete_aggregati(ref parete);
            }
            else
            {
                this.disegna_struttura();
            }
        }

        /// <summary>
        /// Adds a slab type to ArchivioSolai under the lowest number from 1 to Count that
        /// find_solaiotipo cannot find, or Count + 1 if all are taken. For example, numbers {1, 2,
        /// 4} give 3, and {1, 2, 3} give 4.
        /// </summary>
        public clSolaioTipo Progetto_Aggregati_addnew_solaioTipo_archivio()
        {
            clSolaioTipo solaiotemp = new clSolaioTipo();
            solaiotemp.numero = ArchivioSolai.Count + 1;
            for (int i = 1; i < (ArchivioSolai.Count + 1); i++)
            {
                clSolaioTipo solaiosec = clFunctionsGen.find_solaiotipo("", i, ref ArchivioSolai);
                if (solaiosec == null)
                {
                    solaiotemp.numero = i;
                    break;
                }
            }
            ArchivioSolai.Add(solaiotemp);
            return solaiotemp;
        }
        /// <summary>
        /// Adds a masonry material to the aggregate archive using the same lowest-free-number
        /// search.
        /// </summary>
        public clMateriale ProgettoAggregati_addnew_materiale_archivio()
        {
            clMateriale templocale = new clMateriale();
            for (int i = 1; i < (ProgettoAggregati.Archivio_Materiale_Muratura.Count + 1); i++)
            {
                clMateriale mat = clFunctionsGen.find_muratura("", i, ref ProgettoAggregati.Archivio_Materiale_Muratura);
                if (mat == null)
                {
                    // A material that fills a gap is returned without materiale_da_Tab11D, so it
                    // keeps clMateriale's initial values.
                    templocale.numero = i;
                    ProgettoAggregati.Archivio_Materiale_Muratura.Add(templocale);
                    return templocale;
                }
            }
            // When there is no gap, defaults come from Tab11D entry 0, and the number is the count
            // after Add. Three materials numbered 1 to 3 give a new number 4.
            templocale.numT11D = 0;
            this.materiale_da_Tab11D(templocale);// materiale di default, metto il numero in coda
            ProgettoAggregati.Archivio_Materiale_Muratura.Add(templocale);
            templocale.numero = ProgettoAggregati.Archivio_Materiale_Muratura.Count;
            return templocale;
        }
        /// <summary>
        /// Returns the smallest positive number that no element of kind tipo uses. Foro and carico
        /// are numbered within the wall numbered nparete. Each branch tries 1 to Count + 1; Count
        /// elements cannot use all of them, so a branch that is entered always returns. Numbers {2,
        /// 3} give 1, and {1, 2, 4} give 3.
        /// </summary>
        public int numera_nuovo_elemento(string tipo, int nparete = 0)
        {
            int kk = 0;
            int nn = -1;
            // The placeholder wall stands in until a real wall is looked up for foro and carico.
            // Its index comes from trova_elemento and is used without a range check.
            clParete parete_dell_elemento = new clParete();
            if ((nparete > 0))
            {
                nn = this.trova_elemento("parete", nparete);
                parete_dell_elemento = pareti[(nn)];
            }
			if ((tipo == "parete"))
			{
				// An empty list returns 1 at once. The other kinds below repeat this scheme on
				// their own lists.
				if ((pareti.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (pareti.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clParete parettemp in pareti)
					{
						if ((nn == parettemp.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if ((tipo == "lineadistacco"))
			{
				if ((LineeDistacco.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (LineeDistacco.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clLineaDistacco linedet in LineeDistacco)
					{
						if ((nn == linedet.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if ((tipo == "solaio"))
			{
				if ((solai.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (solai.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clSolaio solt in solai)
					{
						if ((nn == solt.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if ((tipo == "tirante"))
			{
				if ((tiranti.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (tiranti.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clTirante tirantt in tiranti)
					{
						if ((nn == tirantt.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if ((tipo == "volta"))
			{
				if ((volte.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (volte.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clVolta voltat in volte)
					{
						if ((nn == voltat.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if ((tipo == "coperturalegno"))
			{
				if ((coperture.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (coperture.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clCoperturaLegno copet in coperture)
					{
						if ((nn == copet.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			// Openings and loads are numbered only when a wall number is given.
			if (((tipo == "foro")
						&& (nparete > 0)))
			{
				if ((parete_dell_elemento.fori.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (parete_dell_elemento.fori.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clForo forot in parete_dell_elemento.fori)
					{
						if ((nn == forot.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}
			if (((tipo == "carico")
						&& (nparete > 0)))
			{
				if ((parete_dell_elemento.carichi.Count == 0))
				{
					return 1;
				}
				kk = 1;
				for (; (kk <= (parete_dell_elemento.carichi.Count + 1)); kk++)
				{
					nn = kk;
					foreach (clCarico caret in parete_dell_elemento.carichi)
					{
						if ((nn == caret.numero))
						{
							nn = 0;
						}
					}
					if ((nn > 0))
					{
						return nn;
					}
				}
			}

            // 100 is reached only for a tipo that none of the branches handles, or for foro and
            // carico when nparete is 0.
            return 100;
		}
    }
}
