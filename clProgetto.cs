/*
 * Holds the settings of one structural calculation project and derives from them the seismic and
 * snow-load values used elsewhere in the program. Site seismic data arrive in one of three ways:
 * parametri_sismici_INGV_da_coordinate interpolates a point from a CSV grid and applies it through
 * ParametriSismici_da_ptoINGV, parametri_sismici_INGV_da_file loads them from XML, or xml_read and
 * xml_read_2 restore a saved project. Most derived properties (FC, Tr, Cc, Tc, Tb, Td, T1, snow
 * values) are recomputed on every read from the current fields. When rsl is 1, the period getters
 * return stored arrays and the site loaders return at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace elraTro
{
    /// <summary>
    /// Every four-element array indexed by limit state follows the pairing used in calcola_Ss:
    /// index 0 goes with AgSLO, 1 with AgSLD, 2 with AgSLV and 3 with AgSLC. Tr, Pvr, F0, Tcstar,
    /// Tb, Tc, Td and Cc all use this order. MatrixParSis is laid out differently. It has one row
    /// per quantity (ag in g, F0, Tc*) and nine columns for the return periods 30, 50, 72, 101,
    /// 140, 201, 475, 975 and 2475, the bounds used by Calcola_param_sismici_da_Tr.
    /// </summary>
    public class clProgetto
    {
        /// <summary>
        /// riferimento (solo a livello utente)
        /// </summary>
        public int numero;

        /// <summary>
        /// descrizione
        /// </summary>
        public string descrizione;

        /// <summary>
        /// titolo incipit della relazione di calcolo
        /// </summary>
        public string titolo;

        /// <summary>
        /// titolo sez 2 (relazione)
        /// </summary>
        public string titolo2;

        /// <summary>
        /// autore
        /// </summary>
        public string autore;

        /// <summary>
        /// cartella relativa ai files di lavoro associati
        /// </summary>
        public string DirWork;

        /// <summary>
        /// Norma main: 0 : NTC 2008, 1: NTC 2018
        /// </summary>
        public int Norma;

        /// <summary>
        /// stringhe relative ad N norme
        /// </summary>
        public string[] norme;

        /// <summary>
        /// Cartella di lavoro CDS (relativa paths non assoluta)
        /// </summary>
        public string CDS_DirPrj;

        /// <summary>
        /// file XML che contiene le verifiche delle murature
        /// </summary>
        public string CDS_Stampe_VerMurature;

        /// <summary>
        /// file XML che contiene le info sull'input
        /// </summary>
        public string CDS_Stampe_Input;

        /// <summary>
        /// file XML che contiene le info sull'output
        /// </summary>
        public string CDS_Stampe_Output;

        /// <summary>
        /// numero di meccanismi di collasso
        /// </summary>
        public int num_collasso;

        /// <summary>
        /// tipo di input
        /// </summary>
        public int input;

        /// <summary>
        /// massimo numero di allineamenti
        /// </summary>
        public int nmax_allineamenti;

        /// <summary>
        /// Livello di conoscenza (1,2,3)
        /// </summary>
        public int LC;

        /// <summary>
        /// Livello di conoscenza (secondario)
        /// </summary>
        public int LC3;

        /// <summary>
        /// coefficiente di sicurezza gamma materiale (generico)
        /// </summary>
        public double gm;

        /// <summary>
        /// Coefficiente di sicurezza usato (esplicito)
        /// </summary>
        public double FC_espl;


        /// <summary>
        /// Coefficiente di sicurezza usato (da FCstd o FC_espl)
        /// </summary>
        public double FC
        {
            // An explicit FC_espl greater than zero overrides the table value. Zero or a negative
            // value falls back to FCstd, so with the constructor's LC = 2 and FC_espl left at 0
            // the result is 1.2.
            get
            {
                if (FC_espl > 0.0) { return FC_espl; }
                else { return FCstd; }
            }
            set { }
        }

        /// <summary>
        /// Coefficiente di sicurezza usato da NTC18 C08 (in funzione LC)
        /// </summary>
        public double FCstd
        {
            // Table lookup on LC: 1 gives 1.35 and 2 gives 1.2. Every other value, including 3 and
            // out-of-range numbers such as 0 or 4, gives 1.0.
            get
            {
                switch (LC)
                {
                    case 1:
                        return 1.35;
                    case 2:
                        return 1.2;
                    default:
                        return 1.0;
                }
            }
            set { }
        }

        /// <summary>
        /// SLV x verifica fuori piano di pannelli con q > 1
        /// </summary>
        public double SLV_ver_opt_q;

        /// <summary>
        /// adeguamento
        /// </summary>
        public int adeguamento;

        /// <summary>
        /// percentuale di miglioramento
        /// </summary>
        public double miglioramento_perc;

        // SISMICA: INGV
        public double latitudine;
        /// <summary>
        /// Stored together with latitudine. parametri_sismici_INGV_da_coordinate writes both only
        /// after the site interpolation succeeds; otherwise they come from the constructor or from
        /// saved XML.
        /// </summary>
        public double longitudine;
        /// <summary>
        /// Peak ground accelerations per limit state, in units of g, because
        /// ParametriSismici_da_ptoINGV divides the site ag by clFunctionsGen.g before storing them.
        /// calcola_Ss and the Td getter read these four fields directly.
        /// </summary>
        public double AgSLO;
        public double AgSLD;
        public double AgSLV;
        public double AgSLC;
        /// <summary>
        /// Carried through the XML round trip only; no calculation in this class reads it.
        /// </summary>
        public double Agmin;
        /// <summary>
        /// Overwritten by Calcola_param_sismici_da_Tr with MatrixParSis[0, 8], the ag of the last
        /// return-period column, each time that method passes its early exits.
        /// </summary>
        public double Agmax;
        /// <summary>
        /// Four values, one per limit state. ParametriSismici_da_ptoINGV copies the site values
        /// into this existing array, and Cc and Tc raise it to a power and multiply by it.
        /// </summary>
        public double[] Tcstar;
        /// <summary>
        /// Four values, one per limit state, read by calcola_Ss. ParametriSismici_da_ptoINGV writes
        /// into this array in place, so it must hold at least four entries.
        /// </summary>
        public double[] F0;
        /// <summary>
        /// Eight slots, although calcola_Ss writes only indices 0 to 3. xml_read_2 replaces an
        /// attribute array that does not have exactly eight values with eight zeros.
        /// </summary>
        public double[] Ss;
        /// <summary>
        /// elenco punti INGV
        /// </summary>
        public List<string[]> Punti_INGV;

        /// <summary>
        /// usa risposta sismica locale
        /// </summary>
        public int rsl;

        /// <summary>
        /// periodi tipici dello spettro elastico specifico
        /// </summary>
        public double[] _Tb, _Tc, _Td;

        /// <summary>
        /// coefficiente St
        /// </summary>
        public double St;
        public int nSt;

        public double I;
        /// <summary>
        /// Read by T1 only when T1rif is -1. Values above 100 are divided by 100 first, so 500
        /// becomes 5.
        /// </summary>
        public double H;
        public double q;
        /// <summary>
        /// Feeds eta as sqrt(10 / (5 + Xi)); the constructor's value of 5 gives eta = 1.
        /// </summary>
        public double Xi;

        /// <summary>
        /// Vita nominale della struttura
        /// </summary>
        public int Vn;

        /// <summary>
        /// 1 | 2 | 3 | 4 (classe d uso)
        /// </summary>
        public int Cluso;

        // correzione dei parametri sismici
        /// <summary>
        /// Vr modificato
        /// </summary>
        public double Vrmod;

        /// <summary>
        /// Pvr
        /// </summary>
        public double[] Pvr;

        /// <summary>
        /// Periodi di ritorno SL
        /// </summary>
        public double[] _Tr;

        /// <summary>
        /// Periodo T1 di riferimento (valori negativi: calcolo automatico)
        /// </summary>
        public double T1rif;

        /// <summary>
        /// Used only when T1rif is -3. T1 then becomes one tenth of this value, so 4 gives 0.4.
        /// </summary>
        public double T1_numpiani;

        /// <summary>
        /// Parametri sismici "tabellati" restituiti dal file parsed
        /// </summary>
        public double[,] MatrixParSis;

        /// <summary>
        /// Categoria di terreno
        /// </summary>
        public int CatTerr;

        /// <summary>
        /// numero di categorie di carichi distinti agenti sul solaio [per TS]
        /// </summary>
        public int NcatCarichi;

        public double Pci;
        /// <summary>
        /// inizializza resets this to -1 on every call. Pci starts at -1 in the constructor.
        /// </summary>
        public double Pyci;

        public double[] Csic;

        /// <summary>
        /// carico neve
        /// </summary>
        public int neve_zona;
        /// <summary>
        /// Drives two thresholds: above 200 neve_qsk switches from the flat zone value to the
        /// altitude formula, and above 999 neve_psi becomes 0.2.
        /// </summary>
        public double neve_hslm; //quota s.l.m.
        public double neve_ce; //esposizione
        public double neve_ct; //termico

        /// <summary>
        /// Roof pitch angle; neve_cf is derived from it.
        /// </summary>
        public double neve_alfa; //inclinazione falde

        public double neve_qsespl;/* >= 0 si intende applicazione carico neve esplicito escludendo tutti i parametri Ce Ct .... */

        public int neve_copertura_automatico;//tipologia copertura

        /// <summary>
        /// Cf inclinazione falda
        /// </summary>
        public double neve_cf
        {
            // Piecewise in the pitch angle. Up to and including 30 (negative angles too) the
            // result is 0.8. Strictly between 30 and 60 it falls linearly from 0.8 toward 0, and
            // at 60 or more it is 0. Example: 45 gives 0.8 × (60 - 45) / 30 = 0.4; the
            // constructor's 15 gives 0.8.
            get
            {
                if ((neve_alfa > 30) && (neve_alfa < 60))
                {
                    return 0.8 * (60 - neve_alfa) / 30;
                }
                else if (neve_alfa >= 60)
                {
                    return 0.0;
                }
                else
                {
                    return 0.8;
                }
            }
            set { }
        }

        /// <summary>
        /// qsk (al suolo)
        /// </summary>
        public double neve_qsk
        {
            // Each recognised zone code (11, 12, 2, 3) has a flat value up to and including 200.
            // Above 200 the value grows with the square of the altitude over a zone-specific
            // divisor. Any other code gives 0. Example: zone 2 at 500 gives 0.85 × (1 + (500 /
            // 481)²) = 0.85 × 2.081 ≈ 1.77, while zone 2 at 200 stays at 1.00.
            get
            {
                double qsk = 0.0;

                switch (neve_zona)
                {
                    case 11:
                        qsk = 1.50;
                        if (neve_hslm > 200)
                        {
                            qsk = 1.39 * (1 + Math.Pow((neve_hslm / 728.0), 2.0));
                        }
                        break;
                    case 12:
                        qsk = 1.50;
                        if (neve_hslm > 200)
                        {
                            qsk = 1.35 * (1 + Math.Pow((neve_hslm / 602.0), 2.0));
                        }
                        break;
                    case 2:
                        qsk = 1.00;
                        if (neve_hslm > 200)
                        {
                            qsk = 0.85 * (1 + Math.Pow((neve_hslm / 481.0), 2.0));
                        }
                        break;
                    case 3:
                        qsk = 0.60;
                        if (neve_hslm > 200)
                        {
                            qsk = 0.51 * (1 + Math.Pow((neve_hslm / 481.0), 2.0));
                        }
                        break;
                    default:
                        qsk = 0.0;
                        break;
                }
                return qsk;
            }
            set { }
        }

        /// <summary>
        /// coeff di riduzione SL
        /// </summary>
        public double neve_psi
        {
            // The result depends on altitude alone: 0.2 when neve_hslm exceeds 999, otherwise 0.
            get
            {
                double psi = 0.0;
                if (neve_hslm > 999) { psi = 0.2; }
                return psi;
            }
            set { }
        }

        /// <summary>
        /// carico neve sulla copertura
        /// </summary>
        public double neve_qs
        {
            // A negative neve_qsespl (the constructor uses -1) selects the computed value qsk × Ct
            // × Cf × Ce. Zero or a positive value is returned as given, so an explicit 0 means no
            // snow load. With the constructor defaults (zone 2, altitude 0, Ce = Ct = 1, pitch 15)
            // the result is 1.00 × 1 × 0.8 × 1 = 0.8.
            get
            {
                if (neve_qsespl < 0)
                {
                    return neve_qsk * neve_ct * neve_cf * neve_ce;
                }
                else
                {
                    return neve_qsespl;
                }
            }
            set { }
        }


        /// <summary>
        /// spessore fasciatura degli orizzontamenti [cm]
        /// </summary>
        public double fasciaTrasvSolai;

        /// <summary>
        /// input esteso
        /// </summary>
        public bool input_esteso;

        /// <summary>
        /// Created in the constructor. xml_write appends its XML, and xml_read requires a "setting"
        /// child whose inner XML is passed to it.
        /// </summary>
        public clSetting settings;

        /// <summary>
        /// Created in the constructor. Its XML follows the settings block in xml_write, and
        /// xml_read hands it the "coefficienti" node only when that node exists.
        /// </summary>
        public clCoefficienti Coefficienti;

        /// <summary>
        /// Fields not assigned here keep their zero defaults. rsl = 0 keeps the period getters
        /// computing, Vrmod = 0 makes Tr use Vn × cu, and FC_espl = 0 lets FC follow LC.
        /// MatrixParSis starts as a 3×9 table of zeros, so Calcola_param_sismici_da_Tr yields zeros
        /// until a site table is loaded.
        /// </summary>
        public clProgetto()
        {
            descrizione = "";

            titolo = "";
            titolo2 = "";
            autore = "Studio Esempio / www.studio-esempio.example ";

            DirWork = "";
            // Norma is used as an index into norme, so 1 selects the second label.
            Norma = 1; // 0 : NTC 2008, 1: NTC 2018

            norme = new string[2];
            norme[0] = "NTC 2008";
            norme[1] = "NTC 2018";


            CDS_DirPrj = "";
            CDS_Stampe_VerMurature = "";
            CDS_Stampe_Input = "";
            CDS_Stampe_Output = "";

            num_collasso = 1;

            input = 3;

            nmax_allineamenti = 1;

            LC = 2;
            LC3 = 1;
            gm = 2.0;

            // vulnerabilità
            adeguamento = 1;
            miglioramento_perc = 60;

            // sismica
            latitudine = 41.9102251;
            longitudine = 12.4470326;
            AgSLO = 0.039;
            AgSLD = 0.047;
            AgSLV = 0.091;
            AgSLC = 0.108;
            Agmax = 1.0;
            // Default per-limit-state site values, in the SLO, SLD, SLV, SLC order used throughout
            // the class.
            Tcstar = new double[4] { 0.25, 0.27, 0.32, 0.34 };
            F0 = new double[4] { 2.54, 2.54, 2.72, 2.77 };
            // calcola_Ss is not called here, so Ss stays all zeros until inizializza, a site
            // loader or Calcola_param_sismici_da_Tr runs it.
            Ss = new double[8];

            Punti_INGV = new List<string[]>();

            _Tb = new double[4];
            _Tc = new double[4];
            _Td = new double[4];
            St = 1.0;
            I = 1.0;
            q = 2.0;
            Xi = 5.0;
            Vn = 50;
            Cluso = 2;

            // Exceedance probabilities per limit state. With Vn = 50 and Cluso = 2, the Tr getter
            // turns them into 30, 50, 475 and 975, all of which match MatrixParSis columns.
            Pvr = new double[4] { 0.81, 0.63, 0.1, 0.05 };
            _Tr = new double[4];
            // The -2 code makes T1 the mean of Tb[1] and Tc[1].
            T1rif = -2;

            MatrixParSis = new double[3, 9];
            CatTerr = 2;
            Pci = -1;

            Csic = new double[4];

            neve_zona = 2;
            neve_ce = 1.0;
            neve_ct = 1.0;
            neve_alfa = 15;
            // The negative value selects the computed snow load in neve_qs.
            neve_qsespl = -1;
            neve_copertura_automatico = 1;


            Coefficienti = new clCoefficienti();

            fasciaTrasvSolai = 50;

            settings = new clSetting();
        }



        /// <summary>
        /// Coefficiente d'uso
        /// </summary>
        public double cu
        {
            // Cluso 1 gives 0.7, 3 gives 1.5 and 4 gives 2. Class 2 and any unrecognised value
            // fall back to 1.0.
            get
            {
                double cu1 = 1.0;
                if (Cluso == 1) cu1 = 0.7;
                if (Cluso == 3) cu1 = 1.5;
                if (Cluso == 4) cu1 = 2;

                return cu1;
            }
            set { }
        }

        /// <summary>
        /// Periodo di riferimento della costruzione
        /// </summary>
        public double Vr
        {
            // Product of nominal life and the use coefficient. Vn = 50 with Cluso = 3 gives 75;
            // the Tr getter uses Vrmod instead when that is positive.
            get
            {
                return Vn * cu;
            }
            set { }
        }

        /// <summary>
        /// Periodi di ritorno SL
        /// </summary>
        public double[] Tr
        {
            // Each entry is round(-VR / ln(1 - Pvr[i])), where VR is Vrmod when positive and Vr
            // otherwise. With VR = 50: 0.81 → ln 0.19 = -1.661 → 30.1 → 30; 0.63 → 50; 0.10 →
            // 474.6 → 475; 0.05 → 974.8 → 975. A Pvr of exactly 1 gives 0, and above 1 gives NaN.
            // Every read rewrites and returns the same _Tr array object.
            get
            {
                double vrif = Vr;
                if (Vrmod > 0) vrif = Vrmod;

                _Tr[0] = Math.Round(-vrif / (Math.Log(1 - Pvr[0])));
                _Tr[1] = Math.Round(-vrif / (Math.Log(1 - Pvr[1])));
                _Tr[2] = Math.Round(-vrif / (Math.Log(1 - Pvr[2])));
                _Tr[3] = Math.Round(-vrif / (Math.Log(1 - Pvr[3])));
                return _Tr;
            }
            set { _Tr = value; }
        }

        /// <summary>
        /// Calcola (da parametri sismici da tabella) parametri sismici a Tr
        /// </summary>
        /// <param name="Tr"></param>
        /// <param name="limit_30"></param>
        /// <returns></returns>
        public Dictionary<string, double> Calcola_param_sismici_da_Tr(double Tr, bool limit_30)
        {
            // Maps one return period to ag, F0 and Tc* using MatrixParSis. Exact column values are
            // used at tabulated periods and log interpolation between neighbouring columns. At
            // 2475 and above the last column is used. At 30 and below it uses the first column,
            // either as is (limit_30 true) or scaled linearly down to zero at 10. The Tb, Tc and
            // Td keys always stay 0. Side effects: Agmax is overwritten and Ss is recomputed.
            Dictionary<string, double> valori = new Dictionary<string, double>();

            double _agg = 0;
            double _F0 = 0;
            double _Tcstar = 0;
            double _Tb = 0;
            double _Tc = 0;
            double _Td = 0;

            // All six keys are added up front, so every early return below still hands back a
            // complete dictionary with zeros.
            valori.Add("agg", _agg);
            valori.Add("F0", _F0);
            valori.Add("Tcstar", _Tcstar);
            valori.Add("Tb", _Tb);
            valori.Add("Tc", _Tc);
            valori.Add("Td", _Td);

            // No table, fewer than three rows, or site response in use (rsl 1) all return the zero
            // dictionary without touching Agmax or Ss.
            if (MatrixParSis == null) return valori;
            if (MatrixParSis.GetLength(0) < 3) return valori;
            if (rsl == 1) return valori;

            // At 30 and below the first column is the starting point; exactly 30 lands here and
            // not in the interpolation blocks, which use strict inequalities.
            if (Tr <= 30)
            {
                /* param sismici sugli spettri rettificati NTC18
                 * [https://www.cslp.it/cslp/index.php/sezione-ii-spettri-di-risposta-e-altri-parametri/tabelle-parametriche-spettri-di-riposta]
                 */
                _agg = MatrixParSis[0, 0];
                _F0 = MatrixParSis[1, 0];
                _Tcstar = MatrixParSis[2, 0];
            }

            // The scaling factor is (Tr - 10) / 20 after raising Tr to at least 10. Tr = 20 halves
            // all three values, Tr = 30 keeps them, and Tr = 5 becomes 10 and yields zeros.
            // Because the parameter itself is changed, the later equality tests see the clamped
            // value, which cannot match any of them.
            if ((Tr <= 30) && (!limit_30))
            {
                // correzione per TR < 30
                // interpolazione con agg(Tr=10) = 0

                if (Tr < 10) Tr = 10;

                _agg = _agg * (Tr - 10) / (20.0);
                _F0 = _F0 * (Tr - 10) / (20.0);
                _Tcstar = _Tcstar * (Tr - 10) / (20.0);
            }


            // Exact hits use double equality, so only a period exactly equal to a column value
            // selects that column. A value such as 50.4 falls into the 50–72 interpolation block
            // instead.
            if (Tr == 50)
            {
                _agg = MatrixParSis[0, 1];
                _F0 = MatrixParSis[1, 1];
                _Tcstar = MatrixParSis[2, 1];
            }

            if (Tr == 72)
            {
                _agg = MatrixParSis[0, 2];
                _F0 = MatrixParSis[1, 2];
                _Tcstar = MatrixParSis[2, 2];
            }
            if (Tr == 101)
            {
                _agg = MatrixParSis[0, 3];
                _F0 = MatrixParSis[1, 3];
                _Tcstar = MatrixParSis[2, 3];
            }
            if (Tr == 140)
            {
                _agg = MatrixParSis[0, 4];
                _F0 = MatrixParSis[1, 4];
                _Tcstar = MatrixParSis[2, 4];
            }
            if (Tr == 201)
            {
                _agg = MatrixParSis[0, 5];
                _F0 = MatrixParSis[1, 5];
                _Tcstar = MatrixParSis[2, 5];
            }

            if (Tr == 475)
            {
                _agg = MatrixParSis[0, 6];
                _F0 = MatrixParSis[1, 6];
                _Tcstar = MatrixParSis[2, 6];
            }
            if (Tr == 975)
            {
                _agg = MatrixParSis[0, 7];
                _F0 = MatrixParSis[1, 7];
                _Tcstar = MatrixParSis[2, 7];
            }
            // At or above 2475 the last column is used as is, with no extrapolation.
            if (Tr >= 2475)
            {
                _agg = MatrixParSis[0, 8];
                _F0 = MatrixParSis[1, 8];
                _Tcstar = MatrixParSis[2, 8];
            }


            // Agmax always takes the ag of the 2475 column, whatever Tr was requested.
            Agmax = MatrixParSis[0, 8];

            // interpolazioni

            if ((Tr > 30) && (Tr < 50))
            {
                // Each block passes the two column values first, then the two bounding periods,
                // then Tr, the same argument order ParametriSismici_da_ptoINGV uses. With strict
                // inequalities the blocks never overlap the exact-match branches above.
                int i0 = 0; int i1 = 1;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 30; double x2 = 50;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }


            if ((Tr > 50) && (Tr < 72))
            {
                // Example: Tr = 60 lies here and is interpolated between columns 1 and 2 with
                // period bounds 50 and 72.
                int i0 = 1; int i1 = 2;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 50; double x2 = 72;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            if ((Tr > 72) && (Tr < 101))
            {
                int i0 = 2; int i1 = 3;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 72; double x2 = 101;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            if ((Tr > 101) && (Tr < 140))
            {
                int i0 = 3; int i1 = 4;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 101; double x2 = 140;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            if ((Tr > 140) && (Tr < 201))
            {
                int i0 = 4; int i1 = 5;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 140; double x2 = 201;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            if ((Tr > 201) && (Tr < 475))
            {
                int i0 = 5; int i1 = 6;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 201; double x2 = 475;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            if ((Tr > 475) && (Tr < 975))
            {
                int i0 = 6; int i1 = 7;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 475; double x2 = 975;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            // The last interval; beyond 2475 the earlier branch has already taken column 8.
            if ((Tr > 975) && (Tr < 2475))
            {
                int i0 = 7; int i1 = 8;
                double x0 = MatrixParSis[0, i0];
                double x1 = MatrixParSis[0, i1];
                double x = 975; double x2 = 2475;

                _agg = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[1, i0];
                x1 = MatrixParSis[1, i1];
                _F0 = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);

                x0 = MatrixParSis[2, i0];
                x1 = MatrixParSis[2, i1];
                _Tcstar = clFunctionsGen.INGV_interpolazione_log(x0, x1, x, x2, Tr);
            }

            // parametri sismici nel punto richiesto
            valori["agg"] = _agg;
            valori["F0"] = _F0;
            valori["Tcstar"] = _Tcstar;

            // calcola_Ss reads the fields F0 and AgSLO…AgSLC, not the values just computed, so Ss
            // reflects the stored limit-state parameters.
            calcola_Ss();

            return valori;
        }

        /// <summary>
        /// parametri sismici da punto INGV (interpolazione sui periodi di ritorno)
        /// </summary>
        /// <returns></returns>
        public int ParametriSismici_da_ptoINGV(clINGVPoint Pto)
        {
            // Turns one site point, holding nine values each of ag, F0 and Tc* for the INGV return
            // periods, into this project's four limit-state values. It returns 0 and leaves the
            // fields untouched for a null point, arrays not of length nine, or any non-positive
            // value. It returns 1 without changes when rsl is 1. On success it overwrites
            // AgSLO…AgSLC, F0, Tcstar and MatrixParSis and recomputes Ss.
            int ret = 0;
            if (Pto == null) return ret;

            if (rsl == 1) return 1;

            int i = 0;
            if ((Pto.ag.Length != 9) || (Pto.F0.Length != 9) || (Pto.Tc.Length != 9)) return 0;
            for (i = 0; i < Pto.ag.Length; i++)
            {
                if (Pto.ag[i] <= 0) return 0;
                if (Pto.F0[i] <= 0) return 0;
                if (Pto.Tc[i] <= 0) return 0;
            }

            // Every access to Tr recomputes the array from Vn, Cluso, Vrmod and Pvr. The loops
            // below read it many times, but the values do not change between reads.
            if (Tr == null) return 0;
            if (Tr.Length < 4) return 0;
            // The point's own return periods. Index 0 and index 8 serve as the lower and upper
            // bounds, and the interval tests assume they are in ascending order.
            double[] TR2 = Pto.Tr;
            double g2 = clFunctionsGen.g;

            double[] agg = new double[4] { 0, 0, 0, 0 };
            double[] F0 = new double[4] { 0, 0, 0, 0 };
            double[] Tc = new double[4] { 0, 0, 0, 0 };

            // periodi di ritorno oltre gli estremi INGV: si usano i valori limite
            for (i = 0; i < 4; i++)
            {
                // A period at or below the first INGV period takes that period's values, and one
                // at or above the ninth takes the last. Nothing is extrapolated.
                if (this.Tr[i] <= TR2[0])
                {
                    agg[i] = Pto.ag[0];
                    F0[i] = Pto.F0[0];
                    Tc[i] = Pto.Tc[0];
                }
                else if (this.Tr[i] >= TR2[8])
                {
                    agg[i] = Pto.ag[8];
                    F0[i] = Pto.F0[8];
                    Tc[i] = Pto.Tc[8];
                }
                else
                {
                    // nel caso in cui Tr sia uguale ad un Tr INGV (parametri sismici noti accesso array diretto)
                    for (int j = 1; j < 8; j++)
                    {
                        // A period equal to one of the inner INGV periods (indices 1 to 7) copies
                        // that column directly.
                        if (this.Tr[i] == TR2[j])
                        {
                            agg[i] = Pto.ag[j];
                            F0[i] = Pto.F0[j];
                            Tc[i] = Pto.Tc[j];
                        }
                    }
                }
            }

            // altrimenti calcolo interpolazione ln
            // per trovare i parametri sismici specifici [NON UGUALI a TR INGV]
            for (i = 0; i < 4; i++)
            {
                // The strictly-between test matches each period to at most one interval and skips
                // exact matches, so values set by the previous loop are kept. For example, a
                // period between TR2[3] and TR2[4] is interpolated from columns 3 and 4.
                for (int j = 1; j < 9; j++)
                {
                    if ((this.Tr[i] > TR2[j - 1]) && (this.Tr[i] < TR2[j]))
                    {
                        agg[i] = clFunctionsGen.INGV_interpolazione_log(Pto.ag[j - 1], Pto.ag[j], TR2[j - 1], TR2[j], this.Tr[i]);
                        F0[i] = clFunctionsGen.INGV_interpolazione_log(Pto.F0[j - 1], Pto.F0[j], TR2[j - 1], TR2[j], this.Tr[i]);
                        Tc[i] = clFunctionsGen.INGV_interpolazione_log(Pto.Tc[j - 1], Pto.Tc[j], TR2[j - 1], TR2[j], this.Tr[i]);
                    }
                }
            }

            // Dividing by clFunctionsGen.g stores ag in units of g, the same unit used in row 0 of
            // the rebuilt table.
            AgSLO = agg[0] / g2;
            AgSLD = agg[1] / g2;
            AgSLV = agg[2] / g2;
            AgSLC = agg[3] / g2;
            // The table is rebuilt from the site point so that Calcola_param_sismici_da_Tr can
            // later produce values for any return period.
            MatrixParSis = new double[3, 9]; //ag [g], F0, Tc* del sito per i 9 Tr INGV (letti da verifica_calcola_Tr)
            for (i = 0; i < 9; i++) { MatrixParSis[0, i] = Pto.ag[i] / g2; MatrixParSis[1, i] = Pto.F0[i]; MatrixParSis[2, i] = Pto.Tc[i]; }

            for (i = 0; i < 4; i++)
            {
                // The left-hand names refer to the fields and the right-hand F0 to the local
                // array. The existing field arrays are filled in place, not replaced.
                this.F0[i] = F0[i];
                Tcstar[i] = Tc[i];
            }

            // Ss is recomputed only now, after F0 and AgSLO…AgSLC hold the new site values it
            // depends on.
            calcola_Ss();

            return 1;
        }

        /// <summary>
        /// restituisce i valori KL1 => ordine ingv_paramsismici: Tr = 30, 50, 72, 101, 140, 201, 475, 975, 2475
        /// </summary>
        public int parametri_sismici_INGV_da_coordinate(double lat, double lon, string fileINGV)
        {
            // Finds nearby grid points for (lat, lon) in a CSV file, interpolates a point at the
            // site and applies it through ParametriSismici_da_ptoINGV. An empty fileINGV falls
            // back to INGV_allB.csv in the "files" folder under the start-up path. Each failure
            // shows an error box with a code from 51 to 56 and returns 0. rsl 1 returns 1 with no
            // work done.
            int i = 0;
            if (rsl == 1) return 1;
            if (fileINGV == "") fileINGV = Path.Combine(Path.Combine(Application.StartupPath, "files"), "INGV_allB.csv");
            Punti_INGV = clFunctionsGen.INGV_get_4_closest_pt(lat, lon, fileINGV);

            if (Punti_INGV == null)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 51)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            // At least five entries are required. Points are built from entry 1 onward, so entry 0
            // is never turned into a point.
            if (Punti_INGV.Count < 5)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 52)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            // ora che ho i 4 punti => NTC 2018 par 3.2.3.d

            if (Punti_INGV.Count == 2)
            {
                if (Punti_INGV[0] == null)
                {
                    MessageBox.Show("Impossibile calcolare i parametri sismici (err 53)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }

                // considero il punto come valido se i dati sono in numero >= 30
                if ((Punti_INGV[0].Length < 30) || (Punti_INGV[1].Length < 30))
                {
                    MessageBox.Show("Impossibile calcolare i parametri sismici (err 54)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }


            }

            // Each remaining string array is parsed into a clINGVPoint by get_from_array_str
            // before interpolation.
            List<clINGVPoint> gg = new List<clINGVPoint>();
            for (i = 1; i < Punti_INGV.Count; i++)
            {
                clINGVPoint rrr = new clINGVPoint();
                rrr.get_from_array_str(Punti_INGV[i]);
                gg.Add(rrr);
            }

            // The site point takes the requested coordinates. interpola_da_punti fills its values
            // from the nearby points and returns 0 when it cannot.
            clINGVPoint pt_camp = new clINGVPoint();
            pt_camp.LAT = lat;
            pt_camp.LON = lon;
            int ttp = pt_camp.interpola_da_punti(gg);

            if (ttp == 0)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 55)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            // The coordinates are stored only after interpolation succeeds. A later failure in
            // ParametriSismici_da_ptoINGV still leaves them updated.
            this.latitudine = lat;
            this.longitudine = lon;

            ttp = ParametriSismici_da_ptoINGV(pt_camp);

            if (ttp == 0)
            {
                MessageBox.Show("Impossibile calcolare i parametri sismici (err 56)!", "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// restituisce i valori KL1 => ordine ingv_paramsismici: Tr = 30, 50, 72, 101, 140, 201, 475, 975, 2475 da file
        /// </summary>
        public int parametri_sismici_INGV_da_file(string filename)
        {
            // Loads site parameters from an XML file whose "root" element contains a
            // "ParametriINGV" node, handing that node to xml_read_2. Returns 1 on success. Returns
            // 0 when the file is missing, cannot be turned into readable XML, lacks either node,
            // or throws while loading. rsl 1 returns 1 immediately.
            if (rsl == 1) return 1;
            if (!File.Exists(filename)) return 0;

            string tempPath = Path.Combine(Application.StartupPath, "temp");
            string tmp2 = Path.Combine(tempPath, "tmpOFA.kleg");

            bool decriptato = false;
            // When the check reports "1", the file is first passed through clCripta.EncryptFile
            // into tmpOFA.kleg in the "temp" folder under the start-up path, and that copy is read
            // instead. A false result, a missing output file or an exception returns 0; only the
            // exception also shows a message.
            string ss = clFunctionsGen.file_check_if_encrypted(filename, "", "<?xml", 0, 0);
            if (ss == "1")
            {
                bool failed = true;
                try
                {
                    // Any earlier copy is removed first, so the File.Exists test after the call
                    // reflects only this run's output.
                    if (File.Exists(tmp2)) File.Delete(tmp2);
                    NorvaVio.clCripta cr = new NorvaVio.clCripta();

                    if (File.Exists(tmp2)) File.Delete(tmp2);

                    decriptato = cr.EncryptFile(filename, tmp2, tempPath);

                    filename = tmp2;

                    if (decriptato && File.Exists(tmp2))
                        failed = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile aprire il file (errore 8484):\n\n" + ex.Message, "apertura file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (failed) return 0;
            }

            try
            {
                // The reader is opened and closed at once, so an unreadable file throws into the
                // catch and returns 0. The XML is then loaded from the path, not from the reader.
                using (StreamReader sr = new StreamReader(filename))
                {
                    sr.Close();
                    sr.Dispose();

                    System.Xml.XmlDocument xmlF = new System.Xml.XmlDocument();
                    // With no resolver the loader does not fetch external DTDs or entities
                    // referenced by the file.
                    xmlF.XmlResolver = null;
                    xmlF.Load(filename);

                    System.Xml.XmlNode root = xmlF.SelectSingleNode("root");
                    if (root == null) return 0;

                    System.Xml.XmlNode nS = root.SelectSingleNode("ParametriINGV");
                    if (nS == null) return 0;

                    // opt_msg 0 turns off every dialog in xml_read_2, so bad attributes are
                    // skipped silently.
                    xml_read_2(nS, 0);

                    return 1;
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// salva su file i risultati INGV
        /// </summary>
        public int parametri_sismici_INGV_write_file(string filename)
        {
            // crea stringa XML dei valori di presentazione
            // azzera se esiste gia'
            try
            {
                // Writes a new XML file containing a "root" element with the project node from
                // xml_write_2, replacing any existing file. Returns 1 after saving and 0 if any
                // step throws, for example when the existing file cannot be opened or deleted.
                if (File.Exists(filename))
                {
                    using (StreamReader sr = new StreamReader(filename))
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }
                // File.Delete does not throw for a path that does not exist, so a first save takes
                // the same route.
                File.Delete(filename);

                {
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

                    System.Xml.XmlNode root = xmlDoc.CreateElement("root");

                    xmlDoc.AppendChild(root);


                    if (root == null) return 0;

                    // xml_write_2 receives this document so the node it creates can be appended
                    // here.
                    root.AppendChild(xml_write_2(ref xmlDoc));

                    xmlDoc.Save(filename);
                    return 1;
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Ss e Cc
        /// </summary>
        public void calcola_Ss()
        {
            // For soil categories 2 to 5, each limit state gets a − b × F0[i] × ag[i], clamped to
            // the category's [ssmin, ssmax]. Any other CatTerr leaves every value at 1. Example
            // for category 2 at SLV with F0 2.72 and ag 0.091: 1.4 − 0.4 × 2.72 × 0.091 = 1.301,
            // capped to 1.2. Only Ss[0] to Ss[3] are written.
            double[] ssresult = new double[] { 1, 1, 1, 1 };
            double[] ccresult = new double[] { 1, 1, 1, 1 };
            double ssmin = 1.0;
            double ssmax = 1.0;

            switch (CatTerr)
            {
                case 2:
                    ccresult[0] = 1.4 - 0.4 * F0[0] * AgSLO;
                    ccresult[1] = 1.4 - 0.4 * F0[1] * AgSLD;
                    ccresult[2] = 1.4 - 0.4 * F0[2] * AgSLV;
                    ccresult[3] = 1.4 - 0.4 * F0[3] * AgSLC;
                    ssmin = 1.0;
                    ssmax = 1.2;
                    break;
                case 3:
                    ccresult[0] = 1.7 - 0.6 * F0[0] * AgSLO;
                    ccresult[1] = 1.7 - 0.6 * F0[1] * AgSLD;
                    ccresult[2] = 1.7 - 0.6 * F0[2] * AgSLV;
                    ccresult[3] = 1.7 - 0.6 * F0[3] * AgSLC;
                    ssmin = 1.0;
                    ssmax = 1.5;
                    break;
                case 4:
                    ccresult[0] = 2.4 - 1.5 * F0[0] * AgSLO;
                    ccresult[1] = 2.4 - 1.5 * F0[1] * AgSLD;
                    ccresult[2] = 2.4 - 1.5 * F0[2] * AgSLV;
                    ccresult[3] = 2.4 - 1.5 * F0[3] * AgSLC;
                    ssmin = 0.9;
                    ssmax = 1.8;
                    break;
                case 5:
                    ccresult[0] = 2.0 - 1.10 * F0[0] * AgSLO;
                    ccresult[1] = 2.0 - 1.10 * F0[1] * AgSLD;
                    ccresult[2] = 2.0 - 1.10 * F0[2] * AgSLV;
                    ccresult[3] = 2.0 - 1.10 * F0[3] * AgSLC;
                    ssmin = 1.0;
                    ssmax = 1.6;
                    break;
                default: // A
                    break;
            }

            // The lower bound is applied first, then the cap, so each result lies within [ssmin,
            // ssmax].
            ssresult[0] = Math.Max(ssmin, ccresult[0]);
            ssresult[0] = Math.Min(ssmax, ssresult[0]);
            ssresult[1] = Math.Max(ssmin, ccresult[1]);
            ssresult[1] = Math.Min(ssmax, ssresult[1]);
            ssresult[2] = Math.Max(ssmin, ccresult[2]);
            ssresult[2] = Math.Min(ssmax, ssresult[2]);
            ssresult[3] = Math.Max(ssmin, ccresult[3]);
            ssresult[3] = Math.Min(ssmax, ssresult[3]);

            Ss[0] = ssresult[0];
            Ss[1] = ssresult[1];
            Ss[2] = ssresult[2];
            Ss[3] = ssresult[3];
        }

        /// <summary>
        /// Coefficiente Cc
        /// </summary>
        public double[] Cc
        {
            // Per limit state, coefficient × Tcstar^exponent, with both numbers chosen by CatTerr.
            // The default branch keeps 1 and 0, giving 1 for any positive Tc*. Example for
            // category 2 with Tc* 0.32: 0.32^−0.2 ≈ 1.256, times 1.10 ≈ 1.382. A Tcstar of 0 with
            // a negative exponent gives infinity.
            get
            {
                double[] cc1 = new double[] { 1, 1, 1, 1 };
                double xc2 = 1.0;
                double disc = 0.0;

                switch (CatTerr)
                {
                    case 2:
                        xc2 = 1.10;
                        disc = -0.20;
                        break;
                    case 3:
                        xc2 = 1.05;
                        disc = -0.33;
                        break;
                    case 4:
                        xc2 = 1.25;
                        disc = -0.50;
                        break;
                    case 5:
                        xc2 = 1.15;
                        disc = -0.40;
                        break;
                    default: //A
                        break;
                }

                cc1[0] = xc2 * Math.Pow(Tcstar[0], disc);
                cc1[1] = xc2 * Math.Pow(Tcstar[1], disc);
                cc1[2] = xc2 * Math.Pow(Tcstar[2], disc);
                cc1[3] = xc2 * Math.Pow(Tcstar[3], disc);

                return cc1;
            }
            set
            {
            }
        }

        /// <summary>
        /// PARAM SISMICI: periodo Tc CORRETTO
        /// </summary>
        public double[] Tc
        {
            get
            {
                // With rsl 1 the stored _Tc is returned as loaded. Otherwise the value is Cc ×
                // Tc*, cached in _Tc; continuing the Cc example, 1.382 × 0.32 ≈ 0.442.
                if (rsl == 1) return _Tc;

                // The Cc getter runs once for each element here, building a new array each time
                // from the same fields.
                double[] tc = new double[] { Cc[0] * Tcstar[0], Cc[1] * Tcstar[1], Cc[2] * Tcstar[2], Cc[3] * Tcstar[3] };
                _Tc = tc;
                return tc;
            }
            set
            {
                _Tc = value;
            }
        }

        /// <summary>
        /// PARAM SISMICI: periodo Tb CORRETTO
        /// </summary>
        public double[] Tb
        {
            get
            {
                if (rsl == 1) return _Tb;

                // One third of the corrected Tc, e.g. 0.442 / 3 ≈ 0.147. Reading Tb also refreshes
                // _Tc through the Tc getter.
                double[] tcx = new double[] { Tc[0] / 3.0, Tc[1] / 3.0, Tc[2] / 3.0, Tc[3] / 3.0 };
                _Tb = tcx;
                return tcx;
            }
            set
            {
                _Tb = value;
            }
        }

        /// <summary>
        /// PARAM SISMICI: periodo Td
        /// </summary>
        public double[] Td
        {
            get
            {
                if (rsl == 1) return _Td;

                // Linear in ag expressed in g: 4 × ag + 1.6. For example, AgSLV 0.091 gives 1.964.
                double[] tdx = new double[] { (4 * AgSLO + 1.6), 4 * AgSLD + 1.6, 4 * AgSLV + 1.6, 4 * AgSLC + 1.6 };
                _Td = tdx;
                return tdx;
            }
            set
            {
                _Td = value;
            }
        }


        /// <summary>
        /// eta
        /// </summary>
        public double eta
        {
            get
            {
                // The constructor's Xi = 5 gives 1, and Xi = 10 gives sqrt(10 / 15) ≈ 0.816. Xi =
                // −5 divides by zero.
                return Math.Pow((10 / (5 + Xi)), 0.5);
            }
            set { }
        }

        /// <summary>
        /// T1: -1 da altezza H, -2 da Tb e Tc, -3 da numero piani, altrimenti T1rif
        /// </summary>
        public double T1
        {
            get
            {
                // T1rif values −1, −2 and −3 select a formula. Any other value, including other
                // negatives, is returned unchanged.
                double T1fin = T1rif;
                double HH = H;
                // Heights above 100 are divided by 100 (the existing example: 500 becomes 5). For
                // −1 with H = 1000: HH = 10, so T1 = 0.05 × 10^0.75 ≈ 0.281.
                if (H > 100) HH = H / 100.0;
                if (HH > 100) HH = H / 100.0; // ad esempio 5m = 500
                if (T1rif == -1)
                {
                    T1fin = 0.05 * Math.Pow(HH, 0.75);
                }
                if (T1rif == -2)
                {
                    // Tb is Tc / 3, so this equals two thirds of Tc[1]. With Tc[1] = 0.3 the
                    // result is 0.2.
                    T1fin = (Tb[1] + Tc[1]) / 2.0;
                }
                if (T1rif == -3)
                {
                    T1fin = T1_numpiani * 0.1;
                }

                return T1fin;
            }
            set { }
        }

        /// <summary>
        /// INIZIALIZZA
        /// </summary>
        public void inizializza()
        {
            // Resets a subset of project fields; site values, snow data and Norma are left as they
            // are. Because num_collasso has just been set to 1, Pyci is reset to −1 on every call.
            // calcola_Ss then refreshes Ss from the current F0 and accelerations, and Vrmod = 0
            // makes Tr use Vn × cu again.
            numero = 1;
            descrizione = "";
            num_collasso = 1;
            input = 0;
            LC = 2;

            if (num_collasso == 1)
            {
                Pyci = -1;
            }
            calcola_Ss();
            Vrmod = 0.0;
        }

        /// <summary>
        /// Xml scrittura
        /// </summary>
        /// <returns>stringa xml</returns>
        public string xml_write()
        {
            // Builds the project XML by string concatenation. Text fields pass through
            // SecurityElement.Escape, so characters such as < and & are written as entities.
            // Numbers use ToString() with the current culture. Derived values FC, Tb, Tc, Td and
            // T1 are written as computed at the moment of the call.
            string ss = "";

            ss = "<progetto numero='" + numero.ToString() + "'>";


            ss = ss + "<numero>" + numero.ToString() + "</numero>";
            ss = ss + "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";

            ss = ss + "<titolo>" + System.Security.SecurityElement.Escape(titolo) + "</titolo>";
            ss = ss + "<titolo2>" + System.Security.SecurityElement.Escape(titolo2) + "</titolo2>";
            ss = ss + "<autore>" + System.Security.SecurityElement.Escape(autore) + "</autore>";
            ss = ss + "<Norma>" + Norma.ToString() + "</Norma>";
            ss = ss + "<DirWork>" + System.Security.SecurityElement.Escape(DirWork) + "</DirWork>";

            ss = ss + "<num_collasso>" + num_collasso.ToString() + "</num_collasso>";
            ss = ss + "<input>" + input.ToString() + "</input>";
            ss = ss + "<nmax_allineamenti>" + nmax_allineamenti.ToString() + "</nmax_allineamenti>";
            ss = ss + "<adeg>" + adeguamento.ToString() + "</adeg>";
            ss = ss + "<migl_perc>" + Math.Round(miglioramento_perc, 2).ToString() + "</migl_perc>";
            ss = ss + "<LC>" + LC.ToString() + "</LC>";
            ss = ss + "<LC3>" + LC3.ToString() + "</LC3>";
            ss = ss + "<FC>" + this.FC.ToString() + "</FC>";
            ss = ss + "<FC_espl>" + this.FC_espl.ToString() + "</FC_espl>";
            ss = ss + "<SLV_ver_opt_q>" + SLV_ver_opt_q.ToString() + "</SLV_ver_opt_q>";

            ss = ss + "<rsl>" + rsl.ToString() + "</rsl>";
            ss = ss + "<latitudine>" + latitudine.ToString() + "</latitudine>";
            ss = ss + "<longitudine>" + longitudine.ToString() + "</longitudine>";
            ss = ss + "<AgSLO>" + AgSLO.ToString() + "</AgSLO>";
            ss = ss + "<AgSLD>" + AgSLD.ToString() + "</AgSLD>";
            ss = ss + "<nSt>" + nSt.ToString() + "</nSt>";
            ss = ss + "<St>" + St.ToString() + "</St>";
            // Arrays get a '|' after every value, including the last. Four values become
            // "a|b|c|d|", which splits into five parts, and xml_read copies only as many parts as
            // its array holds.
            ss = ss + "<Tb>";
            int i;
            // Each read of Tb or Tc here recomputes them (unless rsl is 1), so _Tb and _Tc are
            // refreshed as a side effect of saving.
            for (i = 0; i < this.Tb.Length; i++)
            {
                ss = ss + this.Tb[i].ToString() + "|";
            }
            ss = ss + "</Tb>";
            ss = ss + "<Tc>";
            int j;
            for (j = 0; j < this.Tb.Length; j++)
            {
                ss = ss + this.Tc[j].ToString() + "|";
            }
            ss = ss + "</Tc>";
            ss = ss + "<Td>";
            int k;
            for (k = 0; k < this.Tb.Length; k++)
            {
                ss = ss + this.Td[k].ToString() + "|";
            }
            ss = ss + "</Td>";
            ss = ss + "<Ss>";

            int l;
            for (l = 0; l < this.Ss.Length; l++)
            {
                ss = ss + this.Ss[l].ToString() + "|";
            }
            ss = ss + "</Ss>";

            ss = ss + "<Tcstar>";
            int lm;
            for (lm = 0; lm < this.Tcstar.Length; lm++)
            {
                ss = ss + this.Tcstar[lm].ToString() + "|";
            }
            ss = ss + "</Tcstar>";

            ss = ss + "<F0>";
            int m;
            for (m = 0; m < this.F0.Length; m++)
            {
                ss = ss + this.F0[m].ToString() + "|";
            }
            ss = ss + "</F0>";

            ss = ss + "<Vrmod>" + this.Vrmod.ToString() + "</Vrmod>";
            ss = ss + "<T1rif>" + this.T1rif.ToString() + "</T1rif>";


            // SISMICA
            ss = ss + "<AgSLV>" + AgSLV.ToString() + "</AgSLV>";
            ss = ss + "<AgSLC>" + AgSLC.ToString() + "</AgSLC>";
            ss = ss + "<Agmin>" + Agmin.ToString() + "</Agmin>";
            ss = ss + "<Agmax>" + Agmax.ToString() + "</Agmax>";



            ss = ss + "<I>" + I.ToString() + "</I>";
            ss = ss + "<H>" + H.ToString() + "</H>";
            ss = ss + "<q>" + q.ToString() + "</q>";
            ss = ss + "<Xi>" + Xi.ToString() + "</Xi>";
            ss = ss + "<Vn>" + Vn.ToString() + "</Vn>";
            ss = ss + "<Cluso>" + Cluso.ToString() + "</Cluso>";
            // T1 is saved as its computed value, but xml_read restores T1rif, from which T1 is
            // derived again on demand.
            ss = ss + "<T1>" + T1.ToString() + "</T1>";

            ss = ss + "<CatTerr>" + CatTerr.ToString() + "</CatTerr>";
            ss = ss + "<NcatCarichi>" + NcatCarichi.ToString() + "</NcatCarichi>";
            ss = ss + "<Pci>" + Pci.ToString() + "</Pci>";
            ss = ss + "<Pyci>" + Pyci.ToString() + "</Pyci>";
            ss = ss + "<neve_zona>" + neve_zona.ToString() + "</neve_zona>";
            ss = ss + "<neve_hslm>" + neve_hslm.ToString() + "</neve_hslm>";
            ss = ss + "<neve_ce>" + neve_ce.ToString() + "</neve_ce>";
            ss = ss + "<neve_ct>" + neve_ct.ToString() + "</neve_ct>";
            ss = ss + "<neve_copertura_automatico>" + neve_copertura_automatico.ToString() + "</neve_copertura_automatico>";
            ss = ss + "<neve_qsespl>" + neve_qsespl.ToString() + "</neve_qsespl>";
            ss = ss + "<neve_alfa>" + neve_alfa.ToString() + "</neve_alfa>";

            ss = ss + "<input_esteso>" + input_esteso.ToString() + "</input_esteso>";

            ss = ss + "<fasciaTrasvSolai>" + fasciaTrasvSolai.ToString() + "</fasciaTrasvSolai>";
            ss = ss + "<CDS_DirPrj>" + System.Security.SecurityElement.Escape(CDS_DirPrj) + "</CDS_DirPrj>";
            ss = ss + "<CDS_Stampe_Input>" + System.Security.SecurityElement.Escape(CDS_Stampe_Input) + "</CDS_Stampe_Input>";
            ss = ss + "<CDS_Stampe_Output>" + System.Security.SecurityElement.Escape(CDS_Stampe_Output) + "</CDS_Stampe_Output>";
            ss = ss + "<CDS_Stampe_VerMurature>" + System.Security.SecurityElement.Escape(CDS_Stampe_VerMurature) + "</CDS_Stampe_VerMurature>";


            // The nested blocks are appended inside the progetto element, so xml_read can find
            // "setting" and "coefficienti" as children.
            ss = ss + settings.xml_write();

            ss = ss + Coefficienti.xml_write();

            ss = ss + "</progetto>";
            return ss;
        }

        public System.Xml.XmlNode xml_write_2(ref System.Xml.XmlDocument xDoc)
        {
            // Wraps the output of xml_write in a "progetto" element created in the caller's
            // document, with numero as an attribute. Assigning InnerXml parses the string, so
            // malformed output throws here.
            System.Xml.XmlNode nRoot = xDoc.CreateElement("progetto");
            ((System.Xml.XmlElement)nRoot).SetAttribute("numero", numero.ToString());
            nRoot.InnerXml = xml_write();
            return nRoot;
        }

        /// <summary>
        /// Xml lettura
        /// </summary>
        /// <param name="xml">stringa</param>
        public void xml_read(string xml)
        {
            // Restores a project from a string in the xml_write format. Several elements are read
            // without a null check, including the acceleration and coordinate values, descrizione,
            // titolo, H, I, LC and setting; a missing one throws NullReferenceException. Guarded
            // elements keep their current value when absent, except Norma and rsl, which fall back
            // to 0.
            System.Xml.XmlDocument ss = new System.Xml.XmlDocument();
            string ares; string[] ares2;
            int ap; int ax;
            double pres;

            ss.XmlResolver = null;
            ss.LoadXml(xml);
            // FirstChild is taken as the project element, so the string must start directly with
            // that element; a leading declaration would become the first child instead.
            System.Xml.XmlNode rei = ss.FirstChild;

            // SISMICA
            AgSLC = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("AgSLC").InnerText));
            AgSLD = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("AgSLD").InnerText));
            AgSLO = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("AgSLO").InnerText));
            ares = frmMain.kf_format_str_number(rei.SelectSingleNode("AgSLV").InnerText);
            AgSLV = clFunctionsGen.func_converti_string_to_db(ares);
            if (rei.SelectSingleNode("Agmin") != null)
                Agmin = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("Agmin").InnerText));
            if (rei.SelectSingleNode("Agmax") != null)
                Agmax = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("Agmax").InnerText));
            latitudine = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("latitudine").InnerText));
            longitudine = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("longitudine").InnerText));
            CatTerr = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("CatTerr").InnerText);
            Cluso = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("Cluso").InnerText);

            descrizione = rei.SelectSingleNode("descrizione").InnerText;
            titolo = rei.SelectSingleNode("titolo").InnerText;
            titolo2 = rei.SelectSingleNode("titolo2").InnerText;
            autore = rei.SelectSingleNode("autore").InnerText;
            if (rei.SelectSingleNode("DirWork") != null)
                DirWork = rei.SelectSingleNode("DirWork").InnerText.Trim();

            // Norma and rsl are zeroed before the optional read. A file without them therefore
            // gets 0, not the constructor's Norma = 1.
            Norma = 0;
            if (rei.SelectSingleNode("Norma") != null) Norma = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("Norma").InnerText.Trim());
            rsl = 0;
            if (rei.SelectSingleNode("rsl") != null) rsl = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("rsl").InnerText);

            fasciaTrasvSolai = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("fasciaTrasvSolai").InnerText));
            H = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("H").InnerText));
            I = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("I").InnerText));
            input = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("input").InnerText);
            // bool.Parse accepts the "True"/"False" text written by bool.ToString, ignoring case,
            // and throws on anything else.
            input_esteso = bool.Parse(rei.SelectSingleNode("input_esteso").InnerText);
            LC = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("LC").InnerText);
            if (rei.SelectSingleNode("LC3") != null)
                LC3 = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("LC3").InnerText);
            if (rei.SelectSingleNode("FC") != null)
                this.FC = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("FC").InnerText));
            if (rei.SelectSingleNode("FC_espl") != null)
                this.FC_espl = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("FC_espl").InnerText));
            if (rei.SelectSingleNode("SLV_ver_opt_q") != null)
                this.SLV_ver_opt_q = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("SLV_ver_opt_q").InnerText));

            if (rei.SelectSingleNode("St") != null) St = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("St").InnerText));
            if (rei.SelectSingleNode("nSt") != null) nSt = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("nSt").InnerText);

            NcatCarichi = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("NcatCarichi").InnerText);
            neve_alfa = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("neve_alfa").InnerText));
            neve_ce = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("neve_ce").InnerText));
            neve_ct = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("neve_ct").InnerText));
            neve_hslm = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("neve_hslm").InnerText));
            neve_zona = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("neve_zona").InnerText);
            if (rei.SelectSingleNode("neve_copertura_automatico") != null) neve_copertura_automatico = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("neve_copertura_automatico").InnerText);
            if (rei.SelectSingleNode("neve_qsespl") != null) neve_qsespl = clFunctionsGen.func_converti_string_to_db(rei.SelectSingleNode("neve_qsespl").InnerText);

            nmax_allineamenti = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("nmax_allineamenti").InnerText);
            num_collasso = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("num_collasso").InnerText);
            numero = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("numero").InnerText);
            Pci = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("Pci").InnerText));
            Pyci = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("Pyci").InnerText));
            q = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("q").InnerText));

            // The inner XML of "setting" is passed as a string; this element must exist or the
            // call throws.
            settings.xml_read(rei.SelectSingleNode("setting").InnerXml);

            if (rei.SelectSingleNode("coefficienti") != null)
            {
                Coefficienti.xml_read(rei.SelectSingleNode("coefficienti"));
            }

            if (rei.SelectSingleNode("Vrmod") != null)
                Vrmod = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("Vrmod").InnerText));

            // Each array is split on '|' and min(target length, part count) entries are copied. A
            // part that fails to convert becomes 0, and the target array's existing length caps
            // how many values are kept.
            if (rei.SelectSingleNode("Ss") != null)
            {
                ares = rei.SelectSingleNode("Ss").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(Ss.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    Ss[ax] = pres;
                }
            }

            if (rei.SelectSingleNode("Tb") != null)
            {
                ares = rei.SelectSingleNode("Tb").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(Tb.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    Tb[ax] = pres;
                    // The backing arrays are written directly as well. With rsl 1 the getters
                    // return these stored arrays; with rsl 0 they are recomputed on the next read.
                    _Tb[ax] = pres;
                }
            }

            if (rei.SelectSingleNode("Tc") != null)
            {
                ares = rei.SelectSingleNode("Tc").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(Tc.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    Tc[ax] = pres;
                    _Tc[ax] = pres;
                }
            }

            if (rei.SelectSingleNode("Td") != null)
            {
                ares = rei.SelectSingleNode("Td").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(Td.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    Td[ax] = pres;
                    _Td[ax] = pres;
                }
            }

            if (rei.SelectSingleNode("Tcstar") != null)
            {
                ares = rei.SelectSingleNode("Tcstar").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(Tcstar.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    Tcstar[ax] = pres;
                }
            }

            if (rei.SelectSingleNode("F0") != null)
            {
                ares = rei.SelectSingleNode("F0").InnerText;
                ares2 = ares.Split(new char[] { '|' });
                ap = Math.Min(F0.GetLength(0), ares2.GetLength(0));
                for (ax = 0; ax < ap; ax++)
                {
                    pres = 0;
                    try
                    {
                        pres = clFunctionsGen.func_converti_string_to_db(ares2[ax]);
                    }
                    catch
                    {

                    }
                    F0[ax] = pres;
                }
            }

            // Only the reference code is restored; T1 itself is derived from it when read.
            if (rei.SelectSingleNode("T1rif") != null)
            {
                T1rif = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(rei.SelectSingleNode("T1rif").InnerText));
            }

            if (rei.SelectSingleNode("Vn") != null)
            {
                Vn = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("Vn").InnerText);
            }

            if (rei.SelectSingleNode("CDS_DirPrj") != null)
            {
                CDS_DirPrj = rei.SelectSingleNode("CDS_DirPrj").InnerText;
            }
            if (rei.SelectSingleNode("CDS_Stampe_Output") != null)
            {
                CDS_Stampe_Output = rei.SelectSingleNode("CDS_Stampe_Output").InnerText;
            }
            if (rei.SelectSingleNode("CDS_Stampe_Input") != null)
            {
                CDS_Stampe_Input = rei.SelectSingleNode("CDS_Stampe_Input").InnerText;
            }
            if (rei.SelectSingleNode("CDS_Stampe_VerMurature") != null)
            {
                CDS_Stampe_VerMurature = rei.SelectSingleNode("CDS_Stampe_VerMurature").InnerText;
            }

            if (rei.SelectSingleNode("adeg") != null)
            {
                adeguamento = clFunctionsGen.func_converti_string_to_int(rei.SelectSingleNode("adeg").InnerText);
            }
            if (rei.SelectSingleNode("migl_perc") != null)
            {
                miglioramento_perc = clFunctionsGen.func_converti_string_to_db(rei.SelectSingleNode("migl_perc").InnerText);
            }
        }

        public void xml_read_2(System.Xml.XmlNode xN, int opt_msg)
        {
            // Reads parameters from attributes of xN plus a MatrixParSis child. An absent
            // attribute keeps the current value. A conversion exception is caught and shown in a
            // dialog only when opt_msg is 1; failures on q are never shown. Array attributes must
            // split into exactly four values (eight for Ss) or are replaced by zeros. A missing
            // array attribute keeps the old array and shows a message only with opt_msg 1.
            System.Xml.XmlNode nx;

            // SISMICA
            if (xN.Attributes.GetNamedItem("Norma") != null)
                try
                {
                    Norma = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Norma").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("latitudine") != null)
                try
                {
                    latitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("latitudine").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("longitudine") != null)
                try
                {
                    longitudine = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("longitudine").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("AgSLO") != null)
                try
                {
                    AgSLO = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLO").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("AgSLD") != null)
                try
                {
                    AgSLD = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLD").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("AgSLV") != null)
                try
                {
                    AgSLV = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLV").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("AgSLC") != null)
                try
                {
                    AgSLC = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("AgSLC").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Agmin") != null)
                try
                {
                    Agmin = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmin").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Agmax") != null)
                try
                {
                    Agmax = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Agmax").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Tcstar") != null)
            {
                // The value is split on '|' and the resulting length is checked, so a trailing
                // separator that produced an extra entry would fail the length test.
                Tcstar = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Tcstar").Value, new char[] { '|' }, false);
                if (Tcstar.Length != 4)
                {
                    Tcstar = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> Tcstar");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo: \n Parametri di calcolo -> Tcstar");
                }
            }
            if (xN.Attributes.GetNamedItem("F0") != null)
            {
                F0 = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("F0").Value, new char[] { '|' }, false);

                if (F0.Length != 4)
                {
                    F0 = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err F0");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : F0");
                }
            }

            if (xN.Attributes.GetNamedItem("Ss") != null)
            {
                Ss = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Ss").Value, new char[] { '|' }, false);

                if (Ss.Length != 8)
                {
                    // A wrong-length Ss is replaced by eight zeros, which stay until calcola_Ss
                    // runs again.
                    Ss = new double[] { 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Ss");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : Ss");
                }
            }

            if (xN.Attributes.GetNamedItem("_Tb") != null)
            {
                _Tb = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tb").Value, new char[] { '|' }, false);

                if (_Tb.Length != 4)
                {
                    _Tb = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tb");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : \n - Tb");
                }
            }
            if (xN.Attributes.GetNamedItem("_Tc") != null)
            {
                _Tc = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tc").Value, new char[] { '|' }, false);

                if (_Tc.Length != 4)
                {
                    _Tc = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tc");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Tc ");
                }
            }
            if (xN.Attributes.GetNamedItem("_Td") != null)
            {
                _Td = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Td").Value, new char[] { '|' }, false);

                if (_Td.Length != 4)
                {
                    _Td = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Td");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Td ");
                }
            }
            if (xN.Attributes.GetNamedItem("Pvr") != null)
            {
                // A wrong-length Pvr is replaced by zeros, which makes every entry of the Tr
                // getter round(−VR / ln 1) → −∞ or NaN until valid probabilities are set.
                Pvr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("Pvr").Value, new char[] { '|' }, false);

                if (Pvr.Length != 4)
                {
                    Pvr = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err Pvr");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo : \n  - Pvr");
                }
            }
            if (xN.Attributes.GetNamedItem("_Tr") != null)
            {
                _Tr = clFunctionsGen.Array_db_from_str(xN.Attributes.GetNamedItem("_Tr").Value, new char[] { '|' }, false);

                if (_Tr.Length != 4)
                {
                    _Tr = new double[] { 0.0f, 0.0f, 0.0f, 0.0f };

                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile leggere i dati di calcolo \n err _Tr");
                    }
                }
            }
            else
            {
                if (opt_msg == 1)
                {
                    MessageBox.Show("Impossibile leggere i dati di calcolo  : \n  - _Tr");
                }
            }

            if (xN.Attributes.GetNamedItem("St") != null)
                try
                {
                    St = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("St").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("nSt") != null)
                try
                {
                    nSt = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("nSt").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("I") != null)
                try
                {
                    I = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("I").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("H") != null)
                try
                {
                    H = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("H").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("q") != null)
                try
                {
                    q = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("q").Value);
                }
                catch (Exception ) { }
            if (xN.Attributes.GetNamedItem("Xi") != null)
                try
                {
                    Xi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Xi").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Vn") != null)
                try
                {
                    Vn = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Vn").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Vrmod") != null)
                try
                {
                    Vrmod = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Vrmod").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("Cluso") != null)
                try
                {
                    Cluso = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("Cluso").Value);
                }
                catch (Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("T1rif") != null)
                try
                {
                    T1rif = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("T1rif").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("CatTerr") != null)
                try
                {
                    CatTerr = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("CatTerr").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("NcatCarichi") != null)
                try
                {
                    NcatCarichi = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("NcatCarichi").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }

            // The table is read from "row" elements, each holding "col" children. Its size comes
            // from the number of rows and the number of cols in the first row. A conversion
            // failure midway leaves the new matrix with zeros in every cell not yet filled. With
            // no col in the first row, the existing table is kept.
            nx = xN.SelectSingleNode("MatrixParSis");

            if (nx != null)
            {
                if (nx.SelectSingleNode("row").SelectNodes("col").Count > 0)
                {
                    try
                    {
                        MatrixParSis = new double[nx.SelectNodes("row").Count, nx.SelectSingleNode("row").SelectNodes("col").Count];
                        for (int z = 0; z < MatrixParSis.GetLength(0); z++)
                        {
                            for (int ag = 0; ag < MatrixParSis.GetLength(1); ag++)
                            {
                                MatrixParSis[z, ag] = clFunctionsGen.func_converti_string_to_db(nx.SelectNodes("row")[z].SelectNodes("col")[ag].InnerText);
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }


            if (xN.Attributes.GetNamedItem("neve_ce") != null)
                try
                {
                    neve_ce = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ce").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("neve_ct") != null)
                try
                {
                    neve_ct = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_ct").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("neve_cf") != null)
                try
                {
                    neve_cf = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_cf").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("neve_qsk") != null)
                try
                {
                    neve_qsk = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qsk").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
            if (xN.Attributes.GetNamedItem("neve_qs") != null)
                try
                {
                    neve_qs = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qs").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }

            if (xN.Attributes.GetNamedItem("neve_qsespl") != null)
                try
                {
                    // Read last; a negative value makes neve_qs compute the load from the zone,
                    // altitude and coefficients instead of using it directly.
                    neve_qsespl = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("neve_qsespl").Value);
                }
                catch (System.Exception aq)
                {
                    if (opt_msg == 1)
                    {
                        MessageBox.Show("Impossibile caricare correttamente i dati di calcolo.\n Errore in fase di lettura.\n\n" + aq.Message);
                    }
                }
        }
    }
}
