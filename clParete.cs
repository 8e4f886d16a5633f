/*
 * Holds one masonry wall of a storey as public fields, plus getters that recompute area, weight,
 * centroid, edge stresses, eccentricities and lateral stiffness from those fields on every read;
 * every property's setter is empty. The stiffness getter K and genera_maschi both cut the wall
 * into piers between openings and rate each pier through Ki, which depends on materiale, beta,
 * vincolo_alfa and lim_Lh. genera_maschi needs one Arr_Lx row per pier and ends by calling
 * calcola_FvFf_maschi, which uses SRvi and the pier stiffnesses. xml_write and xml_read store the
 * wall, its openings, loads, material and per-pier data in one parete element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Security;
using System.Text.RegularExpressions;
using VDProLib5;
using System.Windows.Forms;
namespace elraTro
{
    /// <summary>
    /// The getters read fori and materiale without null checks; the constructor creates both, along
    /// with the other lists.
    /// </summary>
    public class clParete
    {
        //numero  foro e progressivo al piano, è utilizzato X associazioni
        public List<clForo> fori;

        public List<clCarico> carichi;
        public List<clAmmorsamentoTrasversale> Ammorsam_trasv;

        /// <summary>
        /// Returns s/2 minus half the depth of a uniform block at 0.85*fd that carries 1000*SRvi
        /// over the net width, which is b minus the summed widths of openings with positive height.
        /// </summary>
        public double eccXci
        {
            get
            {
                double filoFori = 0;

                foreach (clForo foro in fori)
                {
                    // Openings with zero or negative height do not reduce the width that carries
                    // the load.
                    if (foro.h > 0)
                    {
                        filoFori += foro.b;
                    }
                }

                double ecc = 0;
                ecc = Math.Max(0, smin);
                ecc = (smax + ecc) / 2;
                ecc = ecc / materiale.fd;
                ecc = (SRvi * 1000) / (0.85 * materiale.fm * b);
                // Example: s=50, SRvi=10, fd=1, b=500 and one 100-wide opening give
                // 10000/(0.85*400)=29.41, so the value returned is 25-14.71=10.29; the result
                // turns negative once the block is deeper than s.
                ecc = ((1000 * SRvi) / (0.85 * materiale.fd * (b - filoFori)));
                ecc = ((s / 2) - (ecc / 2));
                return ecc;
            }

            set { }
        }

        /// <summary>
        /// Same stress-block eccentricity as eccXci, but for SRvi minus Rvi and over the gross
        /// width b, since no opening widths are subtracted.
        /// </summary>
        public double eccXciSup
        {
            get
            {
                double filoFori = 0;

                foreach (clForo foro in fori)
                {
                }

                double ecc = 0;
                ecc = Math.Max(0, smin);
                ecc = (smax + ecc) / 2;
                ecc = ecc / materiale.fd;
                ecc = ((SRvi - Rvi) * 1000) / (0.85 * materiale.fm * b);
                // Example: s=50, SRvi=10, Rvi=4, fd=1, b=500 give 6000/(0.85*500)=14.12, so the
                // value returned is 25-7.06=17.94.
                ecc = ((1000 * (SRvi - Rvi)) / (0.85 * materiale.fd * (b - filoFori)));
                ecc = ((s / 2) - (ecc / 2));
                return      ecc;
            }

            set { }
        }
        /// <summary>
        /// Returns the lowest i from 1 to fori.Count for which clFunctionsGen.find_foro returns
        /// null, or fori.Count+1 when none does. Example: with three openings, if 1 and 2 are found
        /// but 3 is not, 3 is returned; if all three are found, 4 is returned.
        /// </summary>
        public int parete_get_new_numero_apertura()
        {
            int max_idx = fori.Count + 1;
            for (int i = 1; i < fori.Count + 1; i++)
            {
                if (clFunctionsGen.find_foro("", i, ref fori) == null)
                {
                    return i;
                }
            }
            return max_idx;
        }
        /// <summary>
        /// Also builds blkname, blk3Dname and blk2Dname_top, and is copied into each generated
        /// pier's parete_numero.
        /// </summary>
        public int numero;
        public int numero_x_piano;
        public string CDS_numero_per_piano;
        public string CDS_numero_asta;
        public double CDS_N;

        public string nome;

        public string descrizione;

        //tipo  

        //primaria longitudinale
        //primaria trasversale

        //arco
        //setto
        //tiranti ecc...
        public string tipo;
        public string tag;
        public int np_primaria;

        //posizionamento  (allineamenti)
        public double b;
        public double h;
        public double heff;  //mxima altezza inflessa determinata nell'analisis delle pareti generate automaticamente
        public double s;
        public double x;
        public double y;
        public double z;
        public double dxi;
        public double dxf;
        public double dyi;
        public double dyf;
        /// <summary>
        /// Rotation in degrees; genera_maschi splits each pier's stiffness into kx and ky using the
        /// squared cosine and sine of this angle.
        /// </summary>
        public double Rz;
        public int volte;
        public int piano; // piano di inserimento a partire da 1
        public int filoIn;
        public int filoFin;
        /// <summary>
        /// Three-element coordinate triples; xml_write writes all three, and xml_read accepts only
        /// strings with three or more parts.
        /// </summary>
        public double[] Pin;
        public double[] Pfin;
        /// <summary>
        /// Four values; xml_read replaces a stored list of any other length with four zeros.
        /// </summary>
        public double[] scostamenti_fili;
        /// <summary>
        /// Two values; xml_read replaces a stored list of any other length with two zeros.
        /// </summary>
        public double[] scostamenti_z_sup;
        /// <summary>
        /// Thickness under compression for the linear stress field given by smax and smin: the full
        /// s when smin is at least 0, none when smax is at most 0, otherwise s*smax/(smax-smin).
        /// Example: s=50, smax=2, smin=-1 give 50/(1+0.5)=33.3.
        /// </summary>
        public double s_compresso
        {
            get
            {
                double value = 0;
                if (this.smin >= 0)
                {
                    value = this.s;
                }
                // The last check runs after the first, so when smin and smax are both 0, the full
                // thickness set by the first check is replaced by 0.
                if (this.smin < 0 && this.smax > 0)
                {
                    value = this.s / (1 - this.smin / this.smax);
                }
                if (this.smax <= 0)
                {
                    value = 0;
                }
                return value;
            }
            set { }
        }


        /// <summary>
        /// Edge stresses of the b by s section under SRvi with eccentricity eccSRvi: the mean
        /// stress SRvi/(b*s), plus or minus the moment over the section modulus b*s*s/6. Both b and
        /// s must be nonzero. Example: SRvi=100, eccSRvi=5, b=500, s=50 give 0.004+0.0024=0.0064
        /// here and 0.0016 for smin.
        /// </summary>
        public double smax
        {
            get
            {
                return (SRvi / (b * s) + SRvi * eccSRvi / (b * s * s / 6));
            }
            set { }
        }
        /// <summary>
        /// Same terms as smax with the bending term subtracted, so for positive SRvi the value
        /// turns negative once eccSRvi exceeds s/6.
        /// </summary>
        public double smin
        {
            get
            {
                return (SRvi / (b * s) - SRvi * eccSRvi / (b * s * s / 6));

            }
            set { }
        }

        public int allineamento;
        public string lato;

        public double s_intonaco;
        public double g_intonaco;

        //se diverso da zero la parete o lo spessore dell'intonaco
        //viene spostata di s/2 o s_intonaco/2 a seconda del valore assegnato 
        public int lato_intonaco;

        /// <summary>
        /// Height of a triangular gable above h; Area adds b*colmo_h/2, and Gy places the gable's
        /// centroid at h+colmo_h/3.
        /// </summary>
        public double colmo_h;

        /// <summary>
        /// In Gx this serves as both the width and the lever arm of the gable term.
        /// </summary>
        public double colmo_dx;
        //calcolo in base alle coordinate

        public void calcolaXYfromFili(clFilo filo_In, clFilo filo_Fin)
        {
            // The filo numbers are taken from the arguments only while they are still 0. The
            // constructor sets them to 1 and 2, so a new wall keeps those unless they are reset. x
            // and y are always copied from filo_In.
            if (this.filoIn == 0)
            {
                this.filoIn = filo_In.numero;
            }
            if (this.filoFin == 0)
            {
                this.filoFin = filo_Fin.numero;
            }
            this.x = filo_In.x;
            this.y = filo_In.y;
        }

        public void calcolaHfronPiano(clPiano piano_P)
        {
            // h becomes the storey's h_interpiano, and z becomes piano_P.h minus that height.
            // Example: piano h=700 with h_interpiano=350 gives z=350.
            this.h = piano_P.h_interpiano;
            this.z = piano_P.h - this.h;
        }

        /// <summary>
        /// The three block names are rebuilt from numero on every read, so renumbering a wall
        /// renames its blocks; assigning a name has no effect.
        /// </summary>
        public string blkname
        {
            get { return "parete-" + this.numero.ToString(); }
            set
            {
            }
        }

        public string blk3Dname
        {
            get
            {
                return "blk_parete_3D_" + this.numero.ToString();
            }
            set { }
        }

        public string blk2Dname_top
        {
            get { return "blk_parete_2D_top_" + this.numero.ToString(); }
            set { }
        }
        //POLIGONALE
        public VDProLib5.vdPolyline pl;
        /// <summary>
        /// When true, Area uses the polyline pl and xml_read rebuilds pl from the stored vertices;
        /// when false, Area uses b, h and colmo_h.
        /// </summary>
        public bool pl_perpunti;
        public VDProLib5.vdPolyline pl_cantonale;
        /// <summary>
        /// Gross area, either pl.Area or the b*h rectangle plus the b*colmo_h/2 gable, minus every
        /// opening's b*h in both modes, scaled by 1/10000. Example: defaults b=500 and h=350 with
        /// one 100 by 200 opening give (175000-20000)/10000=15.5.
        /// </summary>
        public double Area
        {
            get
            {


                double areaTot = 0;
                if (pl_perpunti)
                {
                    areaTot = pl.Area;
                }
                else
                {
                    areaTot = b * h;
                    if (this.colmo_h != 0)
                    {
                        areaTot += b * this.colmo_h / 2;
                    }
                }

                foreach (clForo foro in fori)
                {
                    areaTot -= foro.b * foro.h;
                }

                return areaTot / 10000;
            }
            set { }
        }

        /// <summary>
        /// Area times s/100; with the defaults and no openings, 17.5*50/100=8.75.
        /// </summary>
        public double Volume
        {
            get
            {
                return Area * s / 100;
            }
            set { }
        }
        /// <summary>
        /// Volume times the material's gamma, so it follows any change to the openings, b, h, s or
        /// the material.
        /// </summary>
        public double Peso
        {
            get
            {
                return Volume * materiale.gamma;
            }
            set { }
        }
        /// <summary>
        /// Horizontal centroid: the first moment of the b by h rectangle about x=0, plus colmo_dx
        /// times colmo_dx*colmo_h/2, minus each opening's area times its centre x+b/2. The sum is
        /// divided by Area*10000 to undo Area's scaling. Example: the defaults, with no openings
        /// and no gable, give 500*350*250/175000=250, which is b/2.
        /// </summary>
        public double Gx
        {
            get
            {
                double G = 0;
                foreach (clForo foro in fori)
                {
                    G += foro.b * foro.h * (foro.x + foro.b / 2);
                }

                double col = colmo_dx * colmo_h / 2;

                return ((b * h * b / 2) + (colmo_dx * col) - G) / (this.Area * 10000);
            }
            set { }

        }
        /// <summary>
        /// Vertical centroid built the same way: the rectangle at h/2, a gable of area b*colmo_h/2
        /// at h+colmo_h/3, and the openings at y+h/2 subtracted. The defaults without openings give
        /// 175, half of h.
        /// </summary>
        public double Gy
        {
            get
            {
                double G = 0;
                double col = 0;
                double area = 0;
                foreach (clForo foro in fori)
                {
                    G += foro.b * foro.h * (foro.y + foro.h / 2);
                }
                area = this.b * colmo_h / 2;
                col = (h + colmo_h / 3) * area;
                return ((b * h * h / 2) + col - G) / (Area * 10000);

            }
            set
            {
            }
        }
        public double carico_solaio_pp;
        public double carico_solaio_perm;
        public double carico_solaio_var;
        public double ecc_solaio;
        public double t_solaio;
        public double Pai;
        public double Pnai;
        public double Ri;
        public double fi;
        public double Fh;
        public double HFh;
        public int vincolata;
        public int ultimo_piano;
        public int num_parete_sup;
        public double Perc_tratto_rigido;
        public double alfa_max_trattorigido;

        /// <summary>
        /// Lateral stiffness: Ki of the whole panel when there are no openings, otherwise the sum
        /// of Ki over the piers between the wall ends and consecutive openings. Reading K sorts
        /// fori by x in place, which changes the list order that genera_maschi and xml_write see
        /// afterwards.
        /// </summary>
        public double K
        {
            get
            {
                double ki = 0.0;

                if (fori.Count < 1)
                {
                    ki = Ki(b, s, h);
                }
                else
                {
                    ki = 0;
                    double ytop = h;
                    double yinf = 0;
                    double ythis = h;
                    double yinfThis = 0;
                    double xPrev = 0d;
                    double xInit = 0d;
                    double L = 0d;
                    double hk;
                    double dy;
                    double ala;
                    double ykTop;
                    double ykInf;
                    ythis = h;
                    //ordine dei fori in senso crescente in funzione di x
                    //necessità di avere eseguito prima la associazione architettonica
                    fori.Sort((f1, f2) => { return Comparer<double>.Default.Compare(f1.x, f2.x); });
                    // Each pass rates the pier to the left of this opening. Its width L runs from
                    // the end of the previous opening (0 at first) to foro.x, and its height comes
                    // from the tops and bottoms on both sides; ytop and yinf start at the wall's
                    // top h and bottom 0.
                    foreach (clForo foro in fori)
                    {
                        ythis = foro.h + foro.y;
                        yinfThis = foro.y;
                        xInit = foro.x;
                        L = xInit - xPrev;
                        // When the line joining the two tops is steeper than alfa_max_trattorigido
                        // degrees, the top is the higher side lowered by half of L*tan(alfa);
                        // otherwise it is the mean of the two. Example: h=300, opening top 210,
                        // L=150 and a limit of 30 give atan(90/150)=31 degrees, so the top is
                        // 300-150*0.577*0.5=256.7 instead of 255.
                        dy = Math.Abs(ytop - ythis);
                        ala = Math.Atan(dy / L);
                        if ((ala * 180) / Math.PI > alfa_max_trattorigido)
                        {
                            ala = Math.Max(ytop, ythis);
                            ykTop = ala - (L * Math.Tan(alfa_max_trattorigido * Math.PI / 180) * 0.5);
                        }
                        else
                        {
                            ykTop = (ytop + ythis) / 2;
                        }

                        // Bottoms use the mirrored rule: past the angle limit, the lower side is
                        // raised by half of L*tan(alfa); otherwise the mean is used.
                        dy = Math.Abs(yinf - yinfThis);
                        ala = Math.Atan(dy / L);
                        if ((ala * 180) / Math.PI > alfa_max_trattorigido)
                        {
                            ala = Math.Min(yinf, yinfThis);
                            ykInf = ala + (L * Math.Tan(alfa_max_trattorigido * Math.PI / 180) * 0.5);
                        }
                        else
                        {
                            ykInf = (yinf + yinfThis) / 2;
                        }
                        // hk is the pier height between the two derived edges. With the default
                        // limit of 90 degrees, atan never exceeds the limit, so both edges are
                        // means.
                        hk = ykTop - ykInf;

                        // This opening's top and bottom become the left side of the next pier.
                        ytop = ythis;
                        yinf = yinfThis;

                        xPrev = foro.x + foro.b;
                        // L is clamped only after the angle tests, so overlapping openings give a
                        // zero-width pier, which Ki rates as 0 while lim_Lh is positive.
                        if (L < 0) { L = 0; }
                        ala = Ki(L, s, hk);
                        ki += ala;//aggiornamento sommatoria

                    }
                    // Final pier: from the end of the last opening in sorted order to the wall end
                    // b, with the wall's top h and bottom 0 on its right side.
                    ytop = ythis;
                    yinf = yinfThis;

                    yinfThis = 0;
                    ythis = h;
                    xPrev = fori[fori.Count - 1].x + fori[fori.Count - 1].b;
                    xInit = b;
                    L = xInit - xPrev;
                    dy = Math.Abs(ytop - ythis);
                    ala = Math.Atan(dy / L);
                    if ((ala * 180) / Math.PI > this.alfa_max_trattorigido)
                    {
                        ala = Math.Max(ytop, ythis);
                        ykTop = ala - (L * Math.Tan(this.alfa_max_trattorigido * Math.PI / 180) * 0.5);
                    }
                    else
                    {
                        ykTop = (ytop + ythis) / 2;
                    }

                    dy = Math.Abs(yinf - yinfThis);
                    ala = Math.Atan(dy / L);
                    if ((ala * 180) / Math.PI > alfa_max_trattorigido)
                    {
                        ala = Math.Min(yinf, yinfThis);
                        ykInf = ala + (L * Math.Tan(alfa_max_trattorigido * Math.PI / 180) * 0.5);
                    }
                    else
                    {
                        ykInf = (yinf + yinfThis) / 2;
                    }
                    hk = ykTop - ykInf;
                    // A limit above 89.8 degrees gives the last pier the full wall height, while
                    // earlier piers keep their derived heights. Example: b=500, h=300 and one
                    // opening at x=150 (100 wide, y=90, h=120) with the default limit give a first
                    // pier with L=150 and hk=255-45=210, and a last pier with L=250 and hk=300.
                    if (this.alfa_max_trattorigido > 89.8) { hk = h; }
                    ala = Ki(L, s, hk);
                    ki += ala;// aggiornamento sommatoria

                }
                return ki;
            }
            set
            {

            }
        }


        /// <summary>
        /// Pier stiffness from materiale.G and E: beta*a/(1+vincolo_alfa*G*h*h/(E*L*L)), with a =
        /// G*L*s*100/(12*h). It returns 0 for squat piers, for a material whose E and G sum to 0,
        /// and for results below 1.
        /// </summary>
        double Ki(double L, double s, double h)
        {
            // Squat check: when lim_Lh is positive and L/h is below it, the pier contributes
            // nothing. Example: L=100 and h=350 give 0.29, which is below the default 0.4, so the
            // result is 0.
            if (this.lim_Lh > 0 && L / h < this.lim_Lh)
            {
                return 0;
            }

            double a, b, k;
            double _G = materiale.G;
            double E = materiale.E;
            // A material whose E and G sum to 0 returns 0 before any division.
            if ((E + _G) == 0)
            { return 0; }
            double ki = 0.0;
            {
                k = L * s * 100;
                double A1 = L * s * 100;

                double I1 = s * Math.Pow(L, 3) / 12;
                a = _G * k / ((1.2 * h * h) * 100);
                b = this.vincolo_alfa * _G * A1 / (12 * E * I1);
                ki = this.beta * a / ((1 / (10 * h)) + b);
            }
            {
                // Example with G=500, E=1500, L=200, s=50, h=300, beta 0.5 and vincolo_alfa 0.83:
                // a=5e8/3600=138889, the flexural term is 500*90000/(1500*40000)=0.75, so
                // ki=69444/(1+0.6225)=42801.
                a = _G * k / (1.2 * h * 10);
                b = _G * h * h / (1.2 * E * L * L);
                b = _G * h * h / (1 * E * L * L);
                ki = beta * a / ((1 + (vincolo_alfa * b)));
                // Results below 1 count as no stiffness; genera_maschi and calcola_FvFf_maschi
                // then treat the pier as inactive.
                if (ki < 1)
                {
                    ki = 0;
                }

            }
            return ki;

        }



        /// <summary>
        /// Among the calculations here, only eccXciSup uses Rvi, subtracting it from SRvi.
        /// </summary>
        public double Rvi;
        public double eccRvi;


        /// <summary>
        /// SRvi drives eccXci, smax, smin and each pier's sigma0; eccSRvi is its eccentricity in
        /// smax and smin.
        /// </summary>
        public double SRvi;
        public double eccSRvi;

        public double Roi;
        public double HRoi;

        public double SRoi;
        public double HSRoi;
        public double volta_Hv;
        public double volta_Ecco;
        public double volta_Fo;
        public double volta_Fv;

        public double copertura_Fv;
        public double copertura_Fo;
        public double copertura_ecc;
        public double carico_pareti;
        /// <summary>
        /// Piers with L/h below this ratio get zero stiffness in Ki; a value of 0 or less turns the
        /// check off.
        /// </summary>
        public double lim_Lh;
        /// <summary>
        /// One row per pier: column 0 is the pier width and column 1 its x offset; genera_maschi
        /// reads fori.Count+1 rows.
        /// </summary>
        public double[,] Arr_Lx;
        public double[] Klat_arr;
        public List<clVerifica_Aggregati> Verifiche_Aggregati;
        /// <summary>
        /// Rows of numbers of any length; xml_read drops any row with a value that fails
        /// conversion.
        /// </summary>
        public List<double[]> ListCsicMaschi;
        public clMateriale materiale;
        public vdLayer layer;
        public int color;
        public string color_string;
        public double transparency;
        /// <summary>
        /// Weight of the flexural term in Ki; calcola_FvFf_maschi also halves the lever arm when
        /// schema is -1 and this value is below 2.
        /// </summary>
        public double vincolo_alfa;
        /// <summary>
        /// Factor applied to every Ki result.
        /// </summary>
        public double beta;
        public double taglio_b;
        /// <summary>
        /// A value of 0, or -1 with vincolo_alfa below 2, makes calcola_FvFf_maschi use heff/2 as
        /// the lever arm; other values use heff.
        /// </summary>
        public int schema;
        public List<clMascioMurario> Maschi_murari;
        /// <summary>
        /// Stiffness entered directly per pier: a positive entry replaces the Ki value of the pier
        /// at the same index.
        /// </summary>
        double[] ki_maschi_esplicita;

        /// <summary>
        /// Defaults: a 500 by 350 by 50 primary wall on storey 1 between fili 1 and 2, an angle
        /// limit of 90 so that K uses mean pier edges, and schema -1 with vincolo_alfa 0.83, which
        /// selects the heff/2 lever arm.
        /// </summary>
        public clParete()
        {
            fori = new List<clForo>();
            carichi = new List<clCarico>();
            Ammorsam_trasv = new List<clAmmorsamentoTrasversale>();
            CDS_numero_per_piano = "";
            CDS_numero_asta = "";
            this.tipo = "primaria";
            this.tag = "";// nessun Tag
            this.b = 500;
            this.h = 350;
            this.s = 50;
            this.piano = 1;
            this.filoIn = 1;
            this.filoFin = 2;
            this.Pin = new double[3];
            this.Pfin = new double[3];
            this.scostamenti_fili = new double[4];
            this.scostamenti_z_sup = new double[2];
            this.allineamento = 1;
            this.lato = "S";
            this.g_intonaco = 20;
            this.lim_Lh = 0.4;
            //Sezioni AREA TOTALE DELLE PARETE
            this.Arr_Lx = new double[1, 2];
            // Arr_Lx has a single row here, which is enough for a wall without openings;
            // genera_maschi needs one row per pier.
            this.Arr_Lx[0, 0] = -1;
            this.Klat_arr = new double[1];
            this.Perc_tratto_rigido = 0.5;
            this.alfa_max_trattorigido = 90;
            Verifiche_Aggregati = new List<clVerifica_Aggregati>();
            ListCsicMaschi = new List<double[]>();

            this.materiale = new clMateriale();
            this.color_string = "";
            this.vincolo_alfa = 0.83;
            this.beta = 0.5;
            this.taglio_b = 1.50;
            this.schema = -1;
            ki_maschi_esplicita = new double[1];

            Maschi_murari = new List<clMascioMurario>();


        }


        /// <summary>
        /// Rebuilds Maschi_murari with one pier per gap between openings, in fori list order.
        /// Widths and offsets come from Arr_Lx and heights from
        /// clFunctionsGen.maschio_calcola_Heff; each pier is then rated, and the method finishes
        /// with calcola_FvFf_maschi.
        /// </summary>
        public void genera_maschi()
        {
            Maschi_murari = new List<clMascioMurario>();

            int n_fori = fori.Count + 1;

            clMascioMurario pdg = new clMascioMurario();//pier door generator

            clForo leftCut = null;
            clForo rightCut = null;

            // The squared cosine and sine of Rz sum to 1, so kx+ky equals k. Example: Rz=30 gives
            // 0.75 and 0.25.
            double cosq2 = Math.Pow(Math.Cos((Rz) * Math.PI / 180), 2);
            double senq2 = Math.Pow(Math.Sin((Rz) * Math.PI / 180), 2);



            // Resizes ki_maschi_esplicita to the pier count, keeping existing entries by index:
            // extra entries are dropped and new ones start at 0. Example: two stored values and
            // three openings give four entries, the last two being 0.
            double[] kcpy = new double[n_fori];
            for (int i = 0; i < this.ki_maschi_esplicita.Length; i++)
            {
                if (i == n_fori)
                {
                    break;
                }
                kcpy[i] = this.ki_maschi_esplicita[i];
            }
            this.ki_maschi_esplicita = new double[n_fori];
            for (int i = 0; i < this.ki_maschi_esplicita.Length; i++)
            {
                this.ki_maschi_esplicita[i] = kcpy[i];
            }

            // A failure for one pier, such as Arr_Lx having too few rows, is caught inside the
            // loop. A message is shown and that pier is left out, and since numero is the list
            // count, later piers are numbered without a gap.
            for (int i = 0; i < n_fori; i++)
            {

                pdg = new clMascioMurario();
                pdg.numero = this.Maschi_murari.Count;
                pdg.parete_numero = this.numero;
                pdg.parete_x0 = 0;
                pdg.s = s;
                pdg.b = b;
                pdg.piano = this.piano;
                pdg.alfa = this.Rz;
                leftCut = null;
                rightCut = null;
                try
                {

                    // The first pier gets the first opening on its right. The last pier, when
                    // there are openings, is also given the last opening as rightCut. Middle piers
                    // sit between fori[i-1] and fori[i]. With no openings, the single pier has no
                    // cuts.
                    if (i == 0 && fori.Count > 0)
                    {
                        rightCut = fori[i];
                    }
                    if (i == n_fori - 1 && i > 0)
                    {
                        rightCut = fori[fori.Count - 1];
                    }
                    if (i > 0 && i < n_fori - 1)
                    {
                        leftCut = fori[i - 1];//
                        rightCut = fori[i];
                    }
                    // The returned array supplies heff at index 0, parete_y0 at index 1 and h1 at
                    // index 2.
                    double[] Mb_h0 = clFunctionsGen.maschio_calcola_Heff(this.h, this.Arr_Lx[i, 0], leftCut, rightCut);
                    pdg.heff = Mb_h0[0];
                    pdg.h1 = Mb_h0[2];
                    pdg.parete_y0 = Mb_h0[1];
                    pdg.parete_x0 = this.Arr_Lx[i, 1];
                    pdg.h = h;
                    pdg.b = this.Arr_Lx[i, 0];
                    // Pier area is b*h plus half of the wall area above each neighbouring opening
                    // (its width times the height from the opening's top to h, never negative),
                    // scaled by 1/10000. Example: b=150, h=300 and a 100-wide right opening
                    // topping at 210 give 45000+4500, or 4.95.
                    pdg.Area_tot = pdg.b * pdg.h;

                    if (leftCut != null)
                    {
                        pdg.Area_tot += 0.5 * (leftCut.b * Math.Max(0, pdg.h - leftCut.h - leftCut.y));
                    }
                    if (rightCut != null)
                    {
                        pdg.Area_tot += 0.5 * (rightCut.b * Math.Max(0, pdg.h - rightCut.h - rightCut.y));
                    }
                    pdg.Area_tot /= 10000;

                    // Half of each neighbouring opening's width is credited to the pier;
                    // calcola_FvFf_maschi adds these halves to the pier width when sharing out
                    // SRvi.
                    if (leftCut != null)
                    {
                        pdg.dLin = leftCut.b / 2.0;
                    }
                    if (rightCut != null)
                    {
                        pdg.dLfin = rightCut.b / 2.0;
                    }
                    //determitiare coefficiente di rigidezza in quesingolo maschio
                    pdg.k = this.Ki(pdg.b, s, pdg.heff);
                    // A zero Ki (a squat pier or a result below 1) sets dy to 0 here;
                    // calcola_FvFf_maschi zeroes the other results unless the explicit stiffness
                    // below replaces it.
                    if (pdg.k == 0)
                    {
                        pdg.dy = 0;
                    }

                    // An explicit value wins even when Ki gave 0, which makes the pier active
                    // again.
                    if (ki_maschi_esplicita[i] > 0)
                    {
                        pdg.k = ki_maschi_esplicita[i];
                    }


                    pdg.kx = pdg.k * cosq2;
                    pdg.ky = pdg.k * senq2;

                    Maschi_murari.Add(pdg);

                }
                catch (Exception genErr)
                {
                    // The message names only the wall and the storey, not the exception.
                    MessageBox.Show("Errore in fase di generazione dei maschi murari della parete " + this.numero.ToString() + " al piano " + this.piano.ToString());
                }
            }
            // Capacities are recomputed for every generated pier, so SRvi and materiale must be
            // current before this call.
            calcola_FvFf_maschi();


        }
        //calcola Fv e Ff
        public void calcola_FvFf_maschi()
        {

            // For each pier, computes the axial stress, the shear capacity Fv and the flexural
            // capacity Ff, and takes the smaller as Fu. crisi_vf records the outcome: 0 when Fv
            // governs, 1 when Ff governs, 2 for zero-stiffness piers. du is set from du_vf, and dy
            // is Fu/k.
            double fvd0 = this.materiale.fvd0;
            double denom;
            double At;
            double z;
            foreach (clMascioMurario p in this.Maschi_murari)
            {
                // Zero-stiffness piers get all results zeroed, which also keeps dy=Fu/k from
                // dividing by zero.
                if (p.k == 0)
                {
                    p.dy = 0;
                    p.Ff = 0;
                    p.Fu = 0;
                    p.Fv = 0;
                    p.crisi_vf = 2;
                    p.du_vf = new double[2] { 0, 0 };
                    continue;
                }
                // Tributary width is the pier width plus half of each neighbouring opening; its
                // share of b takes that fraction of SRvi, spread over the pier's own section s*b.
                // Example: wall b=500, pier 150, dLfin 50, SRvi=100, s=50 give
                // 0.4*100000/7500=5.33.
                At = (p.b + p.dLin + p.dLfin);
                z = At / this.b;
                p.sigma0 = z * 1000 * this.SRvi / ((p.s) * p.b);

                // The slenderness factor h/b is clamped to the range 1 to 1.5 and stored on the
                // pier. Example: h=300 and b=150 give 2, clamped to 1.5.
                p.taglio_b = Math.Min(1.50, Math.Max(1, p.h / p.b));
                // Fv = b*s*1.5*fvd0/taglio_b times sqrt(1+sigma0/(1.5*fvd0)). Example: b=150,
                // s=50, fvd0=0.1, sigma0=0.3 and taglio_b 1.5 give 750*1.732=1299.
                z = Math.Sqrt(1 + p.sigma0 / (1.5 * fvd0));
                z *= (p.b * (p.s) * 1.5 * fvd0) / p.taglio_b ;

                p.Fv = z;

                // Ff = (1-sigma0/(0.85*fd))*b*b*s*sigma0/2 divided by the lever arm; when sigma0
                // exceeds 0.85*fd the result is negative and is clamped to 0 below.
                z = 1 - p.sigma0 / (0.85 * this.materiale.fd);

                z = z * Math.Pow(p.b, 2) * (p.s) * p.sigma0 / 2.0;
                denom = ((p.heff));

                // The lever arm is heff, halved for schema 0 or for schema -1 with vincolo_alfa
                // below 2, which covers the constructor defaults.
                if (schema == 0)
                {
                    denom = p.heff / 2;
                }
                if (schema == -1 && this.vincolo_alfa < 2)
                {
                    denom = p.heff / 2;

                }


                z = z / denom;

                p.Ff = z;
                if (p.Ff < 0)
                {
                    p.Ff = 0;
                }

                // The weaker mechanism governs. The ultimate displacement uses du_vf[0] when Fv
                // governs and du_vf[1] when Ff governs, times heff*10, so du_vf must hold two
                // values for active piers.
                if (p.Ff > p.Fv)
                {
                    p.Fu = p.Fv;
                    p.du = p.du_vf[0] * p.heff * 10;
                    p.crisi_vf = 0;
                }
                else
                {
                    p.Fu = p.Ff;
                    p.du = p.du_vf[1] * p.heff * 10;
                    p.crisi_vf = 1;
                }
                if (p.Fu < 0)
                {
                    p.Fu = 0;
                }
                // k is nonzero here, because zero-stiffness piers were skipped above.
                p.dy = p.Fu / p.k;
            }
        }
        /// <summary>
        /// Builds the parete element as a string by concatenation; xDoc is only passed on to the
        /// aggregate checks and transverse connections. Numbers use ToString with no culture given.
        /// </summary>
        public string xml_write(ref System.Xml.XmlDocument xDoc)
        {
            string st_xml = "";

            st_xml = "<parete numero='" + this.numero.ToString() + "'>";
            // The free-text fields descrizione, tag, nome and lato go through
            // SecurityElement.Escape, so markup characters in them stay text.
            st_xml = st_xml + "<descrizione>" + SecurityElement.Escape(this.descrizione) + "</descrizione>";
            st_xml = st_xml + "<tag>" + SecurityElement.Escape(this.tag) + "</tag>";
            st_xml = st_xml + "<numero>" + this.numero.ToString() + "</numero>";
            st_xml = st_xml + "<np_primaria>" + this.np_primaria.ToString() + "</np_primaria>";

            st_xml += "<fori>";
            foreach (clForo foro in this.fori)
            {
                st_xml += foro.xml_write();
            }

            st_xml += "</fori>";

            st_xml += "<carichi>";
            foreach (clCarico carico in this.carichi)
            {
                st_xml += carico.xml_write();
            }

            st_xml += "</carichi>";


            st_xml = st_xml + "<nome>" + SecurityElement.Escape(this.nome) + "</nome>";

            st_xml = st_xml + "<tipo>" + this.tipo + "</tipo>";

            st_xml = st_xml + "<Pin>" + Pin[0] + "|" + Pin[1] + "|" + Pin[2] + "</Pin>";
            st_xml = st_xml + "<Pfin>" + Pfin[0] + "|" + Pfin[1] + "|" + Pfin[2] + "</Pfin>";

            st_xml = st_xml + "<b>" + this.b.ToString() + "</b>";
            st_xml = st_xml + "<h>" + this.h.ToString() + "</h>";
            st_xml = st_xml + "<heff>" + this.heff.ToString() + "</heff>";
            st_xml = st_xml + "<vincolata>" + this.vincolata.ToString() + "</vincolata>";
            st_xml = st_xml + "<vincolo_alfa>" + this.vincolo_alfa.ToString() + "</vincolo_alfa>";
            st_xml = st_xml + "<num_parete_sup>" + this.num_parete_sup.ToString() + "</num_parete_sup>";
            st_xml = st_xml + "<taglio_b>" + this.taglio_b.ToString() + "</taglio_b>";
            st_xml = st_xml + "<schema>" + this.schema.ToString() + "</schema>";
            st_xml = st_xml + "<lim_Lh>" + this.lim_Lh.ToString() + "</lim_Lh>";

            st_xml = st_xml + "<s>" + this.s.ToString() + "</s>";
            st_xml = st_xml + "<x>" + this.x.ToString() + "</x>";
            st_xml = st_xml + "<y>" + this.y.ToString() + "</y>";
            st_xml = st_xml + "<z>" + this.z.ToString() + "</z>";
            st_xml = st_xml + "<dxi>" + this.dxi.ToString() + "</dxi>";
            st_xml = st_xml + "<dxf>" + this.dxf.ToString() + "</dxf>";
            st_xml = st_xml + "<dyi>" + this.dyi.ToString() + "</dyi>";
            st_xml = st_xml + "<dyf>" + this.dyf.ToString() + "</dyf>";
            st_xml = st_xml + "<Rz>" + this.Rz.ToString() + "</Rz>";
            st_xml = st_xml + "<piano>" + this.piano.ToString() + "</piano>";
            st_xml = st_xml + "<descrizione>" + SecurityElement.Escape(this.descrizione) + "</descrizione>";

            st_xml = st_xml + "<filoIn>" + this.filoIn.ToString() + "</filoIn>";
            st_xml = st_xml + "<filoFin>" + this.filoFin.ToString() + "</filoFin>";

            st_xml = st_xml + "<allineamento>" + this.allineamento.ToString() + "</allineamento>";
            st_xml = st_xml + "<lato>" + SecurityElement.Escape(this.lato) + "</lato>";

            st_xml = st_xml + "<s_intonaco>" + this.s_intonaco.ToString() + "</s_intonaco>";
            st_xml = st_xml + "<g_intonaco>" + this.g_intonaco.ToString() + "</g_intonaco>";
            st_xml = st_xml + "<lato_intonaco>" + this.lato_intonaco.ToString() + "</lato_intonaco>";

            st_xml = st_xml + "<colmo_h>" + this.colmo_h.ToString() + "</colmo_h>";
            st_xml = st_xml + "<colmo_dx>" + this.colmo_dx.ToString() + "</colmo_dx>";


            st_xml = st_xml + "<carico_solaio_pp>" + this.carico_solaio_pp.ToString() + "</carico_solaio_pp>";
            st_xml = st_xml + "<carico_solaio_perm>" + this.carico_solaio_perm.ToString() + "</carico_solaio_perm>";

            st_xml = st_xml + "<carico_solaio_var>" + this.carico_solaio_var.ToString() + "</carico_solaio_var>";
            st_xml = st_xml + "<carico_pareti>" + this.carico_pareti.ToString() + "</carico_pareti>";

            st_xml = st_xml + "<ecc_solaio>" + this.ecc_solaio.ToString() + "</ecc_solaio>";
            st_xml = st_xml + "<t_solaio>" + this.t_solaio.ToString() + "</t_solaio>";

            st_xml = st_xml + "<Pai>" + this.Pai.ToString() + "</Pai>";
            st_xml = st_xml + "<Pnai>" + this.Pnai.ToString() + "</Pnai>";
            st_xml = st_xml + "<Ri>" + this.Ri.ToString() + "</Ri>";
            st_xml = st_xml + "<fi>" + this.fi.ToString() + "</fi>";

            st_xml = st_xml + "<Perc_tratto_rigido>" + this.Perc_tratto_rigido.ToString() + "</Perc_tratto_rigido>";
            st_xml = st_xml + "<alfa_max_trattorigido>" + this.alfa_max_trattorigido.ToString() + "</alfa_max_trattorigido>";

            // eccXci, s_compresso, smax and smin are written as computed at this moment; xml_read
            // does not read them back.
            st_xml = st_xml + "<eccXci>" + this.eccXci.ToString() + "</eccXci>";

            st_xml = st_xml + "<s_compresso>" + this.s_compresso.ToString() + "</s_compresso>";
            st_xml = st_xml + "<smax>" + this.smax.ToString() + "</smax>";
            st_xml = st_xml + "<smin>" + this.smin.ToString() + "</smin>";

            st_xml = st_xml + "<volte>" + this.volte.ToString() + "</volte>";
            st_xml = st_xml + "<volta_Hv>" + this.volta_Hv.ToString() + "</volta_Hv>";
            st_xml = st_xml + "<volta_Ecco>" + this.volta_Ecco.ToString() + "</volta_Ecco>";

            st_xml = st_xml + "<copertura_Fv>" + this.copertura_Fv.ToString() + "</copertura_Fv>";
            st_xml = st_xml + "<copertura_Fo>" + this.copertura_Fo.ToString() + "</copertura_Fo>";
            st_xml = st_xml + "<copertura_ecc>" + this.copertura_ecc.ToString() + "</copertura_ecc>";


            st_xml += this.materiale.xml_write();
            // layername appears only when a layer is assigned, and xml_read does not read it.
            if (this.layer != null)
            {
                st_xml = st_xml + "<layername>" + this.layer.LayerName + "</layername>";
            }
            st_xml = st_xml + "<color>" + this.color.ToString() + "</color>";
            st_xml = st_xml + "<transparency>" + this.transparency.ToString() + "</transparency>";

            st_xml = st_xml + "<g_intonaco>" + this.g_intonaco.ToString() + "</g_intonaco>";

            // Each polyline vertex is written as "|x-y-z". Any exception while reading pl, such as
            // no polyline being set, leaves the pl element empty.
            st_xml += "<pl>";
            try
            {
                double[,] vertici = (double[,])this.pl.VertexList;
                for (int v = 0; v < vertici.Length / 3; v++)
                {
                    st_xml += "|" + vertici[v, 0].ToString() + "-" + vertici[v, 1].ToString() + "-" + vertici[v, 2].ToString();
                }
            }
            catch { }
            st_xml += "</pl>";
            st_xml = st_xml + "<pl_perpunti>" + this.pl_perpunti.ToString() + "</pl_perpunti>";

            st_xml += "<Arr_Lx>";
            for (int i = 0; i < this.Arr_Lx.GetLength(0); i++)
            {
                for (int u = 0; u < this.Arr_Lx.GetLength(1); u++)
                {
                    st_xml += this.Arr_Lx[i, u].ToString();
                }
                if (i < this.Arr_Lx.GetLength(0) - 1)
                {
                    st_xml += "|";
                }
            }
            st_xml += "</Arr_Lx>";


            // Each stiffness is followed by "|", and xml_read trims this trailing separator before
            // splitting.
            st_xml += "<ki_maschi_esplicita>";
            for (int i = 0; i < this.ki_maschi_esplicita.Length; i++)
            {
                st_xml += this.ki_maschi_esplicita[i] + "|";
            }
            st_xml += "</ki_maschi_esplicita>";


            // The first value is written without a separator, so both arrays must have at least
            // one element.
            st_xml += "<scostamenti_fili>";
            st_xml += this.scostamenti_fili[0].ToString();;
            for (int i = 1; i < this.scostamenti_fili.Length; i++)
            {
                st_xml += "|" + this.scostamenti_fili[i].ToString();
            }
            st_xml += "</scostamenti_fili>";

            st_xml += "<scostamenti_z_sup>";
            st_xml += this.scostamenti_z_sup[0].ToString(); ;
            for (int i = 1; i < this.scostamenti_z_sup.Length; i++)
            {
                st_xml += "|" + this.scostamenti_z_sup[i].ToString();
            }
            st_xml += "</scostamenti_z_sup>";


            // Each aggregate check is wrapped in a verifica element that holds the inner content
            // of the node its xml_write returns; xml_read hands each child node back to
            // clVerifica_Aggregati.xml_read.
            st_xml += "<Verifiche_Aggregati>";
            foreach (clVerifica_Aggregati v in this.Verifiche_Aggregati)
            {
                st_xml += "<verifica>";
                st_xml += v.xml_write(ref xDoc).InnerXml;
                st_xml += "</verifica>";
            }
            st_xml += "</Verifiche_Aggregati>";

            // One Csic element per row, with the values separated by "|".
            st_xml += "<MatCsic>";
            for (int i = 0; i < this.ListCsicMaschi.Count; i++)
            {
                st_xml += "<Csic>";
                for (int c = 0; c < this.ListCsicMaschi[i].Length; c++)
                {
                    st_xml += this.ListCsicMaschi[i][c].ToString();
                    if (c < this.ListCsicMaschi[i].Length - 1)
                    {
                        st_xml += "|";
                    }
                }
                st_xml += "</Csic>";
            }
            st_xml += "</MatCsic>";

            // xml_read keeps only the child elements named ammtrasv from this section.
            st_xml += "<ammors_trasv>";
            foreach (clAmmorsamentoTrasversale ammtrasv in this.Ammorsam_trasv)
            {
                st_xml += ammtrasv.xml_write(ref xDoc);
            }
            st_xml += "</ammors_trasv>";

            st_xml += "</parete>";
            return st_xml;
        }

        /// <summary>
        /// legge una parete da xml
        /// </summary>
        /// <param name="xml"></param>
        public void xml_read(string xml)
        {
            // With XmlResolver set to null, LoadXml does not resolve external resources such as
            // DTDs.
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.XmlResolver = null;
            // Input that lacks the parete wrapper, such as inner content alone, is wrapped so the
            // root is parete; input that already starts with a parete tag, attributes included, is
            // left as it is.
            if (xml.StartsWith("<parete") == false)
            {
                xml = "<parete>" + xml;
            }
            if (xml.EndsWith("</parete>") == false)
            {
                xml = xml + "</parete>";
            }

            xDoc.LoadXml(xml);
            // node is the root parete element; the lookups below are relative to it and find
            // direct children only.
            XmlNode node = xDoc.FirstChild;
            //lettura FORI
            this.fori.Clear();
            // Openings, and then loads, are cleared and rebuilt from each child's inner XML, so
            // the stored data replaces any existing entries.
            if (node.SelectNodes("fori") != null)
            {
                clForo foro;
                if (node.SelectSingleNode("fori").HasChildNodes)
                {
                    foreach (XmlNode xforo in node.SelectSingleNode("fori").ChildNodes)
                    {
                        foro = new clForo();
                        foro.xml_read(xforo.InnerXml);
                        this.fori.Add(foro);
                    }
                }
            }



            this.carichi.Clear();
            if (node.SelectNodes("carichi").Count > 0)
            {
                clCarico carico;
                foreach (XmlNode xcarico in node.SelectSingleNode("carichi").ChildNodes)
                {
                    carico = new clCarico();
                    carico.xml_read(xcarico.InnerXml);
                    this.carichi.Add(carico);
                }
            }



            // Elements read without a presence check must exist: a missing one throws
            // NullReferenceException partway, after the fields read so far have already been
            // overwritten. Optional elements keep their current values when absent.
            this.allineamento = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("allineamento").InnerText);

            if (node.SelectNodes("volte").Count > 0)
            {
                this.volte = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("volte").InnerText);
            }

            if (node.SelectNodes("volta_Hv").Count > 0)
            {
                this.volta_Hv = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("volta_Hv").InnerText));
            }
            if (node.SelectNodes("volta_Fv").Count > 0)
            {
                this.volta_Fv = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("volta_Fv").InnerText));
            }
            if (node.SelectNodes("volta_Fo").Count > 0)
            {
                this.volta_Fo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("volta_Fo").InnerText));
            }
            if (node.SelectNodes("volta_Ecco").Count > 0)
            {
                this.volta_Ecco = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("volta_Ecco").InnerText));
            }

            if (node.SelectNodes("np_primaria").Count > 0)
            {
                this.np_primaria = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("np_primaria").InnerText);
            }



            // Pin and Pfin need at least three "|" parts; a conversion error leaves the remaining
            // coordinates at their previous values.
            if (node.SelectSingleNode("Pin") != null)
            {
                string[] temp11 = node.SelectSingleNode("Pin").InnerText.Trim().Split('|');
                if (temp11.Length > 2)
                {
                    try
                    {
                        Pin[0] = clFunctionsGen.func_converti_string_to_db(temp11[0].Trim());
                        Pin[1] = clFunctionsGen.func_converti_string_to_db(temp11[1].Trim());
                        Pin[2] = clFunctionsGen.func_converti_string_to_db(temp11[2].Trim());
                    }
                    catch
                    {

                    }
                }
            }

            if (node.SelectSingleNode("Pfin") != null)
            {
                string[] temp2 = node.SelectSingleNode("Pfin").InnerText.Trim().Split('|');
                if (temp2.Length > 2)
                {
                    try
                    {
                        Pfin[0] = clFunctionsGen.func_converti_string_to_db(temp2[0].Trim());
                        Pfin[1] = clFunctionsGen.func_converti_string_to_db(temp2[1].Trim());
                        Pfin[2] = clFunctionsGen.func_converti_string_to_db(temp2[2].Trim());
                    }
                    catch
                    {

                    }
                }
            }

            this.numero = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("numero").InnerText);
            this.nome = node.SelectSingleNode("nome").InnerText;
            this.descrizione = node.SelectSingleNode("descrizione").InnerText;

            if (node.SelectSingleNode("tag") != null)
            {
                this.tag = node.SelectSingleNode("tag").InnerText;
            }

            this.piano = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("piano").InnerText);
            this.tipo = node.SelectSingleNode("tipo").InnerText;

            this.filoIn = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("filoIn").InnerText);
            this.filoFin = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("filoFin").InnerText);
            this.lato = node.SelectSingleNode("lato").InnerText;
            if (node.SelectSingleNode("Perc_tratto_rigido") != null)
            {
                this.Perc_tratto_rigido = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("Perc_tratto_rigido").InnerText));
            }
            if (node.SelectSingleNode("alfa_max_trattorigido") != null)
            {
                this.alfa_max_trattorigido = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("alfa_max_trattorigido").InnerText));
            }
            if (node.SelectSingleNode("num_parete_sup") != null)
            {
                this.num_parete_sup = clFunctionsGen.func_converti_string_to_int(frmMain.kf_format_str_number(node.SelectSingleNode("num_parete_sup").InnerText));
            }

            this.b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("b").InnerText));
            this.h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("h").InnerText));

            this.s = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("s").InnerText));

            this.z = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("z").InnerText));

            this.dxf = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("dxf").InnerText));
            this.dxi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("dxi").InnerText));
            this.dyi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("dyi").InnerText));
            this.dyf = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("dyf").InnerText));

            this.Rz = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("Rz").InnerText));
            this.colmo_dx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("colmo_dx").InnerText));
            this.colmo_h = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("colmo_h").InnerText));

            if (node.SelectSingleNode("heff") != null)
            {
                this.heff = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("heff").InnerText));
            }
            if (node.SelectSingleNode("taglio_b") != null)
            {
                this.taglio_b = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("taglio_b").InnerText));
            }

            if (node.SelectSingleNode("vincolo_alfa") != null)
            {
                this.vincolo_alfa = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("vincolo_alfa").InnerText));
            }
            if (node.SelectSingleNode("vincolata") != null)
            {
                this.vincolata = clFunctionsGen.func_converti_string_to_int(frmMain.kf_format_str_number(node.SelectSingleNode("vincolata").InnerText));
            }
            if (node.SelectSingleNode("schema") != null)
            {
                this.schema = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("schema").InnerText);
            }

            if (node.SelectSingleNode("lim_Lh") != null)
            {
                this.lim_Lh = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("lim_Lh").InnerText));
            }

            this.s_intonaco = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("s_intonaco").InnerText));

            this.g_intonaco = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("g_intonaco").InnerText));

            this.lato_intonaco = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("lato_intonaco").InnerText);
            // Arrays with the wrong count are replaced by zeros, so later code can rely on four
            // and two entries.
            if (node.SelectSingleNode("scostamenti_fili") != null)
            {
                this.scostamenti_fili = clFunctionsGen.Array_db_from_str(node.SelectSingleNode("scostamenti_fili").InnerText, '|', false);
                if (this.scostamenti_fili.Length != 4)
                {
                    this.scostamenti_fili = new double[4] { 0, 0, 0, 0 };
                }
            }
            if (node.SelectSingleNode("scostamenti_z_sup") != null)
            {
                this.scostamenti_z_sup = clFunctionsGen.Array_db_from_str(node.SelectSingleNode("scostamenti_z_sup").InnerText, '|', false);
                if (this.scostamenti_z_sup.Length != 2)
                {
                    this.scostamenti_z_sup = new double[2] { 0, 0 };

                }
            }

            this.carico_solaio_pp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("carico_solaio_pp").InnerText));
            this.carico_solaio_perm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("carico_solaio_perm").InnerText));
            this.carico_solaio_var = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("carico_solaio_var").InnerText));
            this.t_solaio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("t_solaio").InnerText));

            this.ecc_solaio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("ecc_solaio").InnerText));
            this.carico_pareti = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("carico_pareti").InnerText));

            this.copertura_ecc = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("copertura_ecc").InnerText));
            this.copertura_Fo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("copertura_Fo").InnerText));
            this.copertura_Fv = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("copertura_Fv").InnerText));
            this.Pai = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("Pai").InnerText));

            this.Pnai = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("Pnai").InnerText));
            this.Ri = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("Ri").InnerText));
            this.fi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("fi").InnerText));

            this.materiale.xml_read(node.SelectSingleNode("materiale").InnerXml);

            this.color = clFunctionsGen.func_converti_string_to_int(node.SelectSingleNode("color").InnerText);

            if (node.SelectSingleNode("transparency") != null)
            {
                this.transparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(node.SelectSingleNode("transparency").InnerText));
            }
            // bool.Parse accepts the True or False that bool.ToString wrote, in any letter case;
            // any other text throws.
            this.pl_perpunti = bool.Parse(node.SelectSingleNode("pl_perpunti").InnerText);

            // Vertices are appended to the existing pl, which must already exist and is not
            // cleared first.
            if (this.pl_perpunti)
            {
                string temppl = node.SelectSingleNode("pl").InnerText;
                string[] vertici = temppl.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                double[] verticed = new double[] { 0, 0, 0 };
                for (int v = 0; v < vertici.GetLength(0); v++)
                {
                    // Splits on "-" only when the previous character is not "-", "E" or "e", so
                    // signs and exponents stay with their numbers. Example: "10--5-1E-3" gives 10,
                    // -5 and 1E-3.
                    string[] xyz = Regex.Split(vertici[v], "(?<=[^-Ee])-");
                    verticed[0] = clFunctionsGen.func_converti_string_to_db(xyz[0]);
                    verticed[1] = clFunctionsGen.func_converti_string_to_db(xyz[1]);
                    verticed[2] = clFunctionsGen.func_converti_string_to_db(xyz[2]);
                    this.pl.AppendVertex(verticed);
                    this.pl.Flag = VdConstPlineFlag.VdPlFlagClosed;
                }
            }

            // The Csic rows list is always replaced, and is left empty when the section is absent;
            // a row with a value that fails conversion is skipped.
            this.ListCsicMaschi = new List<double[]>();
            if (node.SelectSingleNode("MatCsic") != null)
            {
                foreach (XmlNode row in node.SelectNodes("MatCsic/Csic"))
                {
                    try
                    {
                        string[] temp = row.InnerText.Trim().Split('|');
                        double[] rowtemp = new double[temp.Length];
                        for (int i = 0; i < temp.Length; i++)
                        {
                            rowtemp[i] = clFunctionsGen.func_converti_string_to_db(temp[i]);
                        }
                        this.ListCsicMaschi.Add(rowtemp);
                    }
                    catch { }
                }
            }

            // Aggregate checks, and below them the transverse connections, are replaced only when
            // their sections exist; otherwise the current lists stay.
            XmlNode vif = node.SelectSingleNode("Verifiche_Aggregati");
            if (vif != null)
            {
                Verifiche_Aggregati = new List<clVerifica_Aggregati>();
                clVerifica_Aggregati v2;
                foreach (XmlNode d in vif.ChildNodes)
                {
                    v2 = new clVerifica_Aggregati();
                    v2.xml_read(d);
                    this.Verifiche_Aggregati.Add(v2);
                }
            }


            // An empty stored list becomes a single zero, so the array is never left empty.
            if (node.SelectSingleNode("ki_maschi_esplicita") != null)
            {
                this.ki_maschi_esplicita = clFunctionsGen.Array_db_from_str(node.SelectSingleNode("ki_maschi_esplicita").InnerText.Trim().TrimEnd('|'), '|', false);
                if (this.ki_maschi_esplicita.Length <= 0)
                {
                    this.ki_maschi_esplicita = new double[1] { 0 };
                }


            }

            XmlNode ammtrasv_node = node.SelectSingleNode("ammors_trasv");
            if (ammtrasv_node != null)
            {
                this.Ammorsam_trasv = new List<clAmmorsamentoTrasversale>();
                clAmmorsamentoTrasversale ammtrasv;
                foreach (XmlNode ax_t in ammtrasv_node.SelectNodes("ammtrasv"))
                {
                    ammtrasv = new clAmmorsamentoTrasversale();
                    if (ax_t != null)
                    {
                        ammtrasv.xml_read(ax_t);
                        this.Ammorsam_trasv.Add(ammtrasv);
                    }
                }
            }
        }


    }
}
