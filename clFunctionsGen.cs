using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace elraTro
{
    /// <summary>
    /// funzioni generali condivise dal progetto (ricerche negli elenchi, conversioni, geometria, sismica, file)
    /// </summary>
    public static class clFunctionsGen
    {
        /// accelerazione di gravita' [m/s2]
        public const double g = 9.81;

        #region ricerche e numerazione
        // primo numero libero a partire da 1 (riempie i buchi della numerazione)
        private static int numero_libero(IEnumerable<int> usati)
        {
            // Smallest positive number not yet used, so gaps left by deletions are reused: {1, 2,
            // 4} gives 3 and an empty list gives 1. Duplicates and non-positive numbers do not
            // affect the result.
            HashSet<int> h = new HashSet<int>(usati);
            int n = 1;
            while (h.Contains(n)) n++;
            return n;
        }

        public static clParete find_parete(int numero, ref List<clParete> pareti)
        {
            return pareti.Find(p => p != null && p.numero == numero);
        }

        /// nome : nome della parete (se vuoto si cerca per numero)
        public static clParete find_parete2(string nome, int numero, ref List<clParete> pareti)
        {
            // A non-empty name takes precedence, and numero is then ignored even when no wall has
            // that name.
            if (nome != "") return pareti.Find(p => p != null && p.nome == nome);
            return find_parete(numero, ref pareti);
        }

        /// pareti del tipo indicato; np_primaria > 0 : solo quelle legate alla primaria n.; allineamento > 0 : solo quell'allineamento
        public static List<clParete> find_parete_all(string tipo, int np_primaria, int allineamento, ref List<clParete> pareti)
        {
            // An empty tipo and zero or negative filters mean no restriction. With all three
            // unset, every non-null wall is returned.
            return pareti.FindAll(p => p != null && (tipo == "" || p.tipo == tipo)
                && (np_primaria <= 0 || p.np_primaria == np_primaria)
                && (allineamento <= 0 || p.allineamento == allineamento));
        }

        /// parete primaria dell'allineamento indicato presente alla quota z
        public static clParete find_parete_allineam_z(int allineamento, double z, ref List<clParete> pareti)
        {
            // The height interval is half-open: at z equal to one wall's top, only the wall
            // starting at that z matches, so stacked walls never both match.
            return pareti.Find(p => p != null && p.tipo == "primaria" && p.allineamento == allineamento && p.z <= z && z < p.z + p.h);
        }

        public static clPiano find_piano(int numero, ref List<clPiano> piani)
        {
            return piani.Find(p => p != null && p.numero == numero);
        }

        public static clSolaioTipo find_solaiotipo(string descrizione, int numero, ref List<clSolaioTipo> archivio)
        {
            if (descrizione != "") return archivio.Find(s => s != null && s.descrizione == descrizione);
            return archivio.Find(s => s != null && s.numero == numero);
        }

        public static clVolta find_volta(int numero, ref List<clVolta> volte)
        {
            return volte.Find(v => v != null && v.numero == numero);
        }

        public static clFilo find_filo(int numero, ref List<clFilo> fili)
        {
            return fili.Find(f => f != null && f.numero == numero);
        }

        public static clForo find_foro(string nome, int numero, ref List<clForo> fori)
        {
            if (nome != "") return fori.Find(f => f != null && f.nome == nome);
            return fori.Find(f => f != null && f.numero == numero);
        }

        public static clCarico find_carico(string nome, int numero, ref List<clCarico> carichi)
        {
            if (nome != "") return carichi.Find(c => c != null && c.nome == nome);
            return carichi.Find(c => c != null && c.numero == numero);
        }

        public static clCoperturaLegno find_copertura(int numero, ref List<clCoperturaLegno> coperture)
        {
            return coperture.Find(c => c != null && c.numero == numero);
        }

        /// etichetta : "lineadistacco-NUMERO" (se vuota si cerca per numero)
        public static clLineaDistacco find_Lineadistacco(string etichetta, int numero, ref List<clLineaDistacco> linee)
        {
            // Only the text after the last '-' is used, and it overrides the numero argument. Text
            // that cannot be parsed gives 0.
            if (etichetta != "")
            {
                string[] sp = etichetta.Split('-');
                numero = func_converti_string_to_int(sp[sp.Length - 1]);
            }
            return linee.Find(l => l != null && l.numero == numero);
        }

        public static clAmmorsamentoTrasversale find_ammorsamento_trasversale(string descrizione, int numero, ref List<clAmmorsamentoTrasversale> ammorsamenti)
        {
            if (descrizione != "") return ammorsamenti.Find(a => a != null && a.descrizione == descrizione);
            return ammorsamenti.Find(a => a != null && a.numero == numero);
        }

        public static clMateriale find_muratura(string nome, int numero, ref List<clMateriale> archivio)
        {
            if (nome != "") return archivio.Find(m => m != null && m.nome == nome);
            return archivio.Find(m => m != null && m.numero == numero);
        }

        /// meccanismo : se non vuoto deve coincidere; variante : parte del nome del meccanismo (vuota = tutte)
        public static clVerifica find_verifica(string meccanismo, string variante, int numero, ref List<clVerifica> verifiche)
        {
            // variante is matched as a substring, so an empty variante accepts every mechanism.
            // Every meccanismo must be non-null because Contains is called on it.
            return verifiche.Find(v => v != null && v.numero == numero
                && (meccanismo == "" || v.meccanismo == meccanismo) && v.meccanismo.Contains(variante));
        }

        /// numero_parete > 0 : solo le verifiche che coinvolgono quella parete
        public static List<clVerifica> find_verifiche_all(string meccanismo, string variante, int numero_parete, ref List<clVerifica> verifiche)
        {
            return verifiche.FindAll(v => v != null && (meccanismo == "" || v.meccanismo == meccanismo)
                && v.meccanismo.Contains(variante)
                && (numero_parete <= 0 || Array.IndexOf(v.paretiN, numero_parete) >= 0));
        }

        public static int get_num_new_carico(ref List<clCarico> carichi)
        {
            // Unlike the find methods, these numbering helpers do not skip null entries, so the
            // lists must contain none.
            return numero_libero(carichi.ConvertAll(c => c.numero));
        }

        public static int get_num_new_filo(ref List<clFilo> fili)
        {
            return numero_libero(fili.ConvertAll(f => f.numero));
        }

        public static int get_numero_filo_new(ref List<clFilo> fili)
        {
            return get_num_new_filo(ref fili);
        }

        public static int get_num_new_parete(ref List<clParete> pareti)
        {
            return numero_libero(pareti.ConvertAll(p => p.numero));
        }

        public static int get_num_new_piano(ref List<clPiano> piani)
        {
            return numero_libero(piani.ConvertAll(p => p.numero));
        }

        public static int get_num_new_solaio(ref List<clSolaio> solai)
        {
            return numero_libero(solai.ConvertAll(s => s.numero));
        }

        /// ritorna { numero nuovo della parete, numero nuovo della parete nel piano }
        public static int[] parete_get_new_numero(ref List<clParete> pareti, int piano)
        {
            // The second number is free only among walls on the same piano, so each storey numbers
            // its walls from 1.
            return new int[] { get_num_new_parete(ref pareti),
                numero_libero(pareti.FindAll(p => p.piano == piano).ConvertAll(p => p.numero_x_piano)) };
        }

        /// imposta num_parete_sup (parete sugli stessi fili al piano immediatamente superiore, 0 se manca)
        /// e ultimo_piano (1 se sopra la parete non ce n'e' un'altra)
        public static void parete_get_num_parete_superiore(clParete parete, ref List<clParete> pareti, ref List<clPiano> piani)
        {
            parete.num_parete_sup = 0;
            parete.ultimo_piano = 1;
            clPiano pp = find_piano(parete.piano, ref piani);
            if (pp == null) return;
            clPiano sup = null;
            // The storey above is the one with the smallest h that is strictly greater, so a
            // storey at the same h never counts as above.
            foreach (clPiano p in piani)
                if (p.h > pp.h && (sup == null || p.h < sup.h)) sup = p;
            if (sup == null) return;
            // Either orientation of the pair of fili matches, and the first match wins.
            clParete ps = pareti.Find(p => p.piano == sup.numero && ((p.filoIn == parete.filoIn && p.filoFin == parete.filoFin)
                || (p.filoIn == parete.filoFin && p.filoFin == parete.filoIn)));
            if (ps == null) return;
            parete.num_parete_sup = ps.numero;
            parete.ultimo_piano = 0;
        }

        /// piano immediatamente sotto (quota h massima inferiore a quella del piano dato)
        public static clPiano piano_find_inf(ref clPiano piano, ref List<clPiano> piani)
        {
            clPiano ret = null;
            foreach (clPiano p in piani)
                if (p != null && p.h < piano.h && (ret == null || p.h > ret.h)) ret = p;
            return ret;
        }

        /// ordina le pareti secondo il campo indicato ("z" quota, altrimenti numero)
        public static void pareti_ordina(ref List<clParete> pareti, string campo, bool decrescente)
        {
            int segno = decrescente ? -1 : 1;
            // segno reverses the order. List.Sort is not stable, so walls with equal keys may swap
            // places.
            if (campo == "z") pareti.Sort((a, b) => segno * a.z.CompareTo(b.z));
            else pareti.Sort((a, b) => segno * a.numero.CompareTo(b.numero));
        }

        /// ordina i piani per quota
        public static void piani_ordina(ref List<clPiano> piani, bool decrescente)
        {
            int segno = decrescente ? -1 : 1;
            piani.Sort((a, b) => segno * a.h.CompareTo(b.h));
        }

        public static double get_H_max_piani(ref List<clPiano> piani)
        {
            double h = 0;
            // Starts at 0, so an empty list or only negative heights returns 0.
            foreach (clPiano p in piani) h = Math.Max(h, p.h);
            return h;
        }

        /// filo piu' vicino al punto (x, y) entro la tolleranza; null se nessuno
        public static clFilo get_filo_closer(ref List<clFilo> fili, double x, double y, double toll)
        {
            clFilo ret = null;
            // Only fili within toll can match. With <=, a later filo at the same distance replaces
            // an earlier one.
            double dmin = toll;
            foreach (clFilo f in fili)
            {
                double d = Math.Sqrt((f.x - x) * (f.x - x) + (f.y - y) * (f.y - y));
                if (d <= dmin) { dmin = d; ret = f; }
            }
            return ret;
        }
        #endregion

        #region conversioni
        /// stringa => double; accetta la virgola o il punto come separatore decimale e l'esponente (1E-3); 0 se vuota o non valida
        public static double func_converti_stringE_to_db(string str)
        {
            double d;
            // Commas become points before an invariant parse, so "1,5" and "1.5" both give 1.5.
            // Thousands separators are rejected: "1.234,5" becomes "1.234.5", which gives 0.
            if (str != null && double.TryParse(str.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        public static double func_converti_string_to_db(string str)
        {
            return func_converti_stringE_to_db(str);
        }

        /// stringa => int (parte intera del numero); 0 se vuota o non valida
        public static int func_converti_string_to_int(string str)
        {
            // The cast truncates toward zero: "2.9" gives 2 and "-2.9" gives -2.
            return (int)func_converti_stringE_to_db(str);
        }

        /// mantieni_vuoti = false : le voci vuote (es. separatore finale) sono scartate
        public static double[] Array_db_from_str(string str, char[] separatori, bool mantieni_vuoti)
        {
            // Kept empty entries convert to 0, so "1;;2" gives {1, 0, 2}. Without them it gives
            // {1, 2}.
            string[] sp = str.Split(separatori, mantieni_vuoti ? StringSplitOptions.None : StringSplitOptions.RemoveEmptyEntries);
            return Array.ConvertAll(sp, func_converti_string_to_db);
        }

        public static double[] Array_db_from_str(string str, char separatore, bool mantieni_vuoti)
        {
            return Array_db_from_str(str, new char[] { separatore }, mantieni_vuoti);
        }

        public static int[] Array_int_from_str(string str, char[] separatori, bool mantieni_vuoti)
        {
            string[] sp = str.Split(separatori, mantieni_vuoti ? StringSplitOptions.None : StringSplitOptions.RemoveEmptyEntries);
            return Array.ConvertAll(sp, func_converti_string_to_int);
        }

        /// tipo "double" : numeri scritti col punto decimale; sep_finale = 1 : separatore anche dopo l'ultimo valore
        public static string Array_to_string(Array arr, string tipo, string separatore, int sep_finale)
        {
            string ret = "";
            if (arr == null) return ret;
            for (int i = 0; i < arr.Length; i++)
            {
                object v = arr.GetValue(i);
                // Doubles use the invariant culture, so they read back through
                // func_converti_string_to_db. With separator ";" and sep_finale = 1, {1.5, 2}
                // gives "1.5;2;".
                ret += (tipo == "double" ? Convert.ToDouble(v).ToString(CultureInfo.InvariantCulture) : v.ToString());
                if (i < arr.Length - 1 || sep_finale == 1) ret += separatore;
            }
            return ret;
        }

        /// data e ora attuali; formato vuoto => "dd/MM/yyyy", con_ora aggiunge " HH:mm:ss"
        public static string func_get_datatime_now(string formato, bool con_ora)
        {
            if (formato == "") formato = "dd/MM/yyyy" + (con_ora ? " HH:mm:ss" : "");
            return DateTime.Now.ToString(formato, CultureInfo.InvariantCulture);
        }

        /// ritorna { righe, colonne } di una tabella xml (righe "tr", colonne = massimo numero di celle per riga)
        public static int[] func_count_cols_rows_tabella(ref XmlNode xTabella)
        {
            XmlNodeList righe = xTabella.SelectNodes("tr");
            int cols = 0;
            // ChildNodes counts every child node of a row, not only cell elements.
            foreach (XmlNode tr in righe) cols = Math.Max(cols, tr.ChildNodes.Count);
            return new int[] { righe.Count, cols };
        }
        #endregion

        #region geometria
        public static double geomDistance(double[] p1, double[] p2)
        {
            double s = 0;
            for (int i = 0; i < Math.Min(p1.Length, p2.Length); i++) s += (p2[i] - p1[i]) * (p2[i] - p1[i]);
            return Math.Sqrt(s);
        }

        /// intersezione (x, y) delle rette per a1-a2 e b1-b2 (modo 0: rette indefinite); null se parallele
        public static double[] geomInters(int modo, double[] a1, double[] a2, double[] b1, double[] b2)
        {
            double dax = a2[0] - a1[0], day = a2[1] - a1[1];
            double dbx = b2[0] - b1[0], dby = b2[1] - b1[1];
            // den is the cross product of the two directions. Near zero, the lines are treated as
            // parallel. The point may lie outside both segments. Example: a (0,0)-(2,0) and b
            // (1,-1)-(1,1) give den = 4, t = 0.5 and the point (1, 0).
            double den = dax * dby - day * dbx;
            if (Math.Abs(den) < 1e-12) return null;
            double t = ((b1[0] - a1[0]) * dby - (b1[1] - a1[1]) * dbx) / den;
            return new double[] { a1[0] + t * dax, a1[1] + t * day, 0 };
        }

        /// vertici (chiusi) del rettangolo b x s con origine in p
        public static double[,] get_array_points_from_rect(double[] p, double b, double s)
        {
            // Five points: the last one repeats the first to close the outline.
            return new double[,] { { p[0], p[1], 0 }, { p[0] + b, p[1], 0 }, { p[0] + b, p[1] + s, 0 }, { p[0], p[1] + s, 0 }, { p[0], p[1], 0 } };
        }

        /// area sottesa alla curva (d, F) fino allo spostamento ultimo; F_lim > 0 : ci si ferma dove, dopo il picco, F scende sotto F_lim
        public static double func_calcola_area_sottesa(ref List<double[]> curva, double F_lim, ref AxVDProLib5.AxVDPro VD1)
        {
            double area = 0;
            double Fmax = 0;
            for (int i = 0; i < curva.Count - 1; i++)
            {
                double[] p1 = curva[i], p2 = curva[i + 1];
                Fmax = Math.Max(Fmax, p1[1]);
                // The stop applies only on a falling branch, where the next F is below both F_lim
                // and the peak reached so far. A rising start below F_lim is still counted.
                if (F_lim > 0 && p2[1] < F_lim && p2[1] < Fmax) break;
                // Trapezoid rule: the points (0, 0) and (2, 10) add 10.
                area += (p2[0] - p1[0]) * (p1[1] + p2[1]) / 2;
            }
            return area;
        }

        // area e momento statico (rispetto alla base) della parete a timpano fino alla quota y
        private static double[] area_momento_parete(double b, double H, double ch, double y)
        {
            // Below H the wall is a rectangle. Above H its width falls linearly from b to 0 at H +
            // ch. Example: b = 4, H = 3, ch = 2 and y = 5 give A = 12 + 4 = 16 and S ≈ 32.67, so
            // the centroid is at ≈ 2.04. When ch <= 0 the wall ends at H.
            if (y <= H) return new double[] { b * y, b * y * y / 2 };
            double t = ch > 0 ? Math.Min(y - H, ch) : 0;
            double A = b * H + b * t - (ch > 0 ? b * t * t / (2 * ch) : 0);
            double S = b * H * H / 2 + b * (H * t + t * t / 2 - (ch > 0 ? H * t * t / (2 * ch) + t * t * t / (3 * ch) : 0));
            return new double[] { A, S };
        }

        /// parete con timpano (colmo_h) tagliata alla quota hcut, H = altezza della parete all'imposta del timpano:
        /// ritorna [0, ] = { area, y baricentro } della parte superiore, [1, ] = della parte inferiore (al netto delle aperture)
        public static double[,] baricentri_parete(clParete parete, double hcut, double H)
        {
            double[] inf = area_momento_parete(parete.b, H, parete.colmo_h, hcut);
            double[] tot = area_momento_parete(parete.b, H, parete.colmo_h, H + parete.colmo_h);
            // The upper part is the whole wall minus the part below hcut, so both parts share one
            // formula.
            double[] sup = { tot[0] - inf[0], tot[1] - inf[1] };
            foreach (clForo f in parete.fori)
            {
                // l is the height of the opening below hcut, clamped between 0 and f.h. Example:
                // f.y = 1, f.h = 2 and hcut = 2.5 put 1.5 below the cut and 0.5 above it.
                double l = Math.Max(0, Math.Min(f.h, hcut - f.y));
                inf[0] -= f.b * l; inf[1] -= f.b * l * (f.y + l / 2);
                sup[0] -= f.b * (f.h - l); sup[1] -= f.b * (f.h - l) * (f.y + l + (f.h - l) / 2);
            }
            // The y centroid is the static moment divided by the area. A zero area gives 0 instead
            // of dividing.
            return new double[,] { { sup[0], sup[0] != 0 ? sup[1] / sup[0] : 0 }, { inf[0], inf[0] != 0 ? inf[1] / inf[0] : 0 } };
        }

        /// baricentro { x, y, 0 } del poligono dei vertici
        public static double[] calcola_baricentro_massa_cantonale(double[,] v)
        {
            double A = 0, cx = 0, cy = 0;
            int n = v.GetLength(0);
            for (int i = 0; i < n; i++)
            {
                // Shoelace formula: A accumulates twice the signed area, hence the division by 3A.
                // Either winding gives the same centroid, and a repeated closing vertex adds
                // nothing. A zero area returns the first vertex.
                int j = (i + 1) % n;
                double c = v[i, 0] * v[j, 1] - v[j, 0] * v[i, 1];
                A += c; cx += (v[i, 0] + v[j, 0]) * c; cy += (v[i, 1] + v[j, 1]) * c;
            }
            if (A == 0) return new double[] { v[0, 0], v[0, 1], 0 };
            return new double[] { cx / (3 * A), cy / (3 * A), 0 };
        }

        // versori lungo (u) e normale (n) alla congiungente dei fili iniziale e finale
        private static double[] versori_fili(clFilo fi, clFilo ff)
        {
            double L = Math.Sqrt((ff.x - fi.x) * (ff.x - fi.x) + (ff.y - fi.y) * (ff.y - fi.y));
            // Coincident fili fall back to the x axis, so the offsets stay defined.
            if (L == 0) return new double[] { 1, 0, 0, 1 };
            double ux = (ff.x - fi.x) / L, uy = (ff.y - fi.y) / L;
            // n is u rotated by +90°, so dy offsets are measured to the left of the direction from
            // the start filo to the end filo.
            return new double[] { ux, uy, -uy, ux };
        }

        /// geometria della parete (Pin, Pfin, b, Rz, x, y) dai fili e dagli scostamenti dxi, dyi, dxf, dyf
        public static void parete_geometria_da_fili(ref AxVDProLib5.AxVDPro VD1, ref List<clFilo> fili, ref clParete parete)
        {
            clFilo fi = find_filo(parete.filoIn, ref fili);
            clFilo ff = find_filo(parete.filoFin, ref fili);
            if (fi == null || ff == null) return;
            parete.calcolaXYfromFili(fi, ff);
            double[] u = versori_fili(fi, ff);
            parete.Pin = new double[] { fi.x + parete.dxi * u[0] + parete.dyi * u[2], fi.y + parete.dxi * u[1] + parete.dyi * u[3], 0 };
            parete.Pfin = new double[] { ff.x + parete.dxf * u[0] + parete.dyf * u[2], ff.y + parete.dxf * u[1] + parete.dyf * u[3], 0 };
            parete.b = geomDistance(parete.Pin, parete.Pfin);
            // Rz is in degrees in (-180, 180], rounded to 0.1.
            parete.Rz = Math.Round(Math.Atan2(parete.Pfin[1] - parete.Pin[1], parete.Pfin[0] - parete.Pin[0]) * 180 / Math.PI, 1);
        }

        /// geometria della parete dal contorno rettangolare (polilinea da dxf, coordinate x ug): asse, lunghezza b, spessore s
        public static void parete_geometria_da_VertexList(ref clParete parete, double[,] v, ref AxVDProLib5.AxVDPro VD1, ref clPiano piano, double ug)
        {
            // Only the first four vertices are used, and fewer than four leave the wall unchanged.
            if (v.GetLength(0) < 4) return;
            double[][] p = new double[4][];
            for (int i = 0; i < 4; i++) p[i] = new double[] { v[i, 0] * ug, v[i, 1] * ug, 0 };
            double l01 = geomDistance(p[0], p[1]), l12 = geomDistance(p[1], p[2]);
            // lati corti: 1-2 e 3-0 se il lato 0-1 e' il lungo, altrimenti 0-1 e 2-3
            double[] a1 = l01 >= l12 ? p[3] : p[0], a2 = l01 >= l12 ? p[0] : p[1];
            double[] b1 = l01 >= l12 ? p[1] : p[2], b2 = l01 >= l12 ? p[2] : p[3];
            // Pin and Pfin are the midpoints of the short sides, so the axis runs along the long
            // side. A square gives b equal to s.
            parete.Pin = new double[] { (a1[0] + a2[0]) / 2, (a1[1] + a2[1]) / 2, 0 };
            parete.Pfin = new double[] { (b1[0] + b2[0]) / 2, (b1[1] + b2[1]) / 2, 0 };
            parete.b = Math.Max(l01, l12);
            parete.s = Math.Min(l01, l12);
            parete.x = parete.Pin[0];
            parete.y = parete.Pin[1];
        }

        /// scostamenti { dxi, dyi, dxf, dyf } degli estremi della parete dai fili, lungo e normalmente alla congiungente dei fili
        public static void paretePF_calcola_scostamenti_da_fili(ref clParete parete, ref AxVDProLib5.AxVDPro VD1, ref List<clFilo> fili)
        {
            clFilo fi = find_filo(parete.filoIn, ref fili);
            clFilo ff = find_filo(parete.filoFin, ref fili);
            if (fi == null || ff == null) return;
            double[] u = versori_fili(fi, ff);
            double xi = parete.Pin[0] - fi.x, yi = parete.Pin[1] - fi.y;
            double xf = parete.Pfin[0] - ff.x, yf = parete.Pfin[1] - ff.y;
            // These are projections onto u and n, the inverse of parete_geometria_da_fili: feeding
            // them back reproduces Pin and Pfin.
            parete.dxi = xi * u[0] + yi * u[1];
            parete.dyi = xi * u[2] + yi * u[3];
            parete.dxf = xf * u[0] + yf * u[1];
            parete.dyf = xf * u[2] + yf * u[3];
            parete.scostamenti_fili = new double[] { parete.dxi, parete.dyi, parete.dxf, parete.dyf };
        }

        /// ordina le aperture lungo la parete e calcola Arr_Lx: per ogni maschio { larghezza, ascissa iniziale }
        public static void parete_verifica_aperture(ref clParete parete)
        {
            // Sorts the wall's own list of openings, so callers see it reordered by x.
            parete.fori.Sort((a, b) => a.x.CompareTo(b.x));
            // There is one pier more than the number of openings. Max keeps overlapping openings
            // from moving a pier start backward. Example: b = 5 with an opening at x = 2 of width
            // 1 gives piers {2, 0} and {2, 3}.
            int n = parete.fori.Count + 1;
            parete.Arr_Lx = new double[n, 2];
            double x0 = 0;
            for (int i = 0; i < n; i++)
            {
                double x1 = i < n - 1 ? parete.fori[i].x : parete.b;
                parete.Arr_Lx[i, 0] = Math.Max(0, x1 - x0);
                parete.Arr_Lx[i, 1] = x0;
                if (i < n - 1) x0 = Math.Max(x0, parete.fori[i].x + parete.fori[i].b);
            }
        }

        /// altezza efficace del maschio (Dolce): h' = altezza minore delle aperture adiacenti,
        /// Heff = h' + b (h - h') / (3 h') <= h. Ritorna { Heff, quota base del maschio, h' }
        public static double[] maschio_calcola_Heff(double h, double b, clForo sx, clForo dx)
        {
            if (sx == null && dx == null) return new double[] { h, 0, h };
            // The shorter adjacent opening governs. On equal heights the left one is used.
            clForo f = (sx == null || (dx != null && dx.h < sx.h)) ? dx : sx;
            double h1 = Math.Min(f.h, h);
            if (h1 <= 0) return new double[] { h, 0, h };
            // Example: h = 3, b = 1 and h' = 2 give Heff = 2 + 1·1/6 ≈ 2.17, never more than h.
            double heff = Math.Min(h, h1 + b * (h - h1) / (3 * h1));
            return new double[] { heff, f.y, h1 };
        }
        #endregion

        #region sismica
        /// legge il file dei punti del reticolo INGV (ID, LON, LAT, ag, F0, Tc* ...) e ritorna
        /// la riga d'intestazione seguita dalle righe dei 4 punti piu' vicini alle coordinate; null se il file non e' leggibile.
        /// Il sito deve cadere nella maglia dei 4 punti (NTC 2008, Allegato A): fuori dal reticolo ritorna la sola intestazione
        public static List<string[]> INGV_get_4_closest_pt(double lat, double lon, string fileINGV)
        {
            if (!File.Exists(fileINGV)) return null;
            string[] righe;
            try { righe = File.ReadAllLines(fileINGV); }
            catch { return null; }
            if (righe.Length == 0) return null;
            // The separator is taken from the header row and applied to every row.
            char sep = righe[0].Contains(";") ? ';' : ',';
            List<string[]> ret = new List<string[]> { righe[0].Split(sep) };
            List<KeyValuePair<double, string[]>> punti = new List<KeyValuePair<double, string[]>>();
            // Longitude differences are scaled by cos(lat) so both axes are comparable. Squared
            // distance is enough for ranking. Columns 1 and 2 are read as LON and LAT.
            double kx = Math.Cos(lat * Math.PI / 180);
            for (int i = 1; i < righe.Length; i++)
            {
                string[] c = righe[i].Split(sep);
                if (c.Length < 3 || c[1].Trim() == "" || c[2].Trim() == "") continue;
                double dx = (func_converti_string_to_db(c[1]) - lon) * kx;
                double dy = func_converti_string_to_db(c[2]) - lat;
                punti.Add(new KeyValuePair<double, string[]>(dx * dx + dy * dy, c));
            }
            punti.Sort((a, b) => a.Key.CompareTo(b.Key));
            for (int i = 0; i < Math.Min(4, punti.Count); i++) ret.Add(punti[i].Value);
            List<string[]> q = ret.GetRange(1, ret.Count - 1);
            // The site must lie within the range of the chosen points in both longitude and
            // latitude; this is a bounding-box test.
            Func<int, double, bool> dentro = (k, v) => q.Exists(c => func_converti_string_to_db(c[k]) <= v) && q.Exists(c => func_converti_string_to_db(c[k]) >= v);
            if (!dentro(1, lon) || !dentro(2, lat)) ret.RemoveRange(1, q.Count);
            return ret;
        }

        /// interpolazione logaritmica tra due periodi di ritorno (NTC 2008, Allegato A):
        /// log(p) = log(p1) + log(p2/p1) log(TR/TR1) / log(TR2/TR1)
        public static double INGV_interpolazione_log(double p1, double p2, double TR1, double TR2, double TR)
        {
            // All arguments must be positive and TR1 must differ from TR2. Example: p1 = 0.1, p2 =
            // 0.2, TR1 = 50, TR2 = 100 and TR ≈ 70.7 give ≈ 0.141.
            return Math.Exp(Math.Log(p1) + Math.Log(p2 / p1) * Math.Log(TR / TR1) / Math.Log(TR2 / TR1));
        }

        /// per l'accelerazione spettrale Se al periodo T ritorna { PGA, Tr }: PGA dalla forma dello spettro SLV,
        /// Tr dall'interpolazione logaritmica inversa sugli ag dei 9 periodi di ritorno INGV (MatrixParSis)
        public static double[] INGV_get_PGA_Tr(clParCalcolo par, double Se, double T)
        {
            // Row 0 of MatrixParSis must hold ag in ascending order, matching these nine periods
            // column by column.
            double[] TrI = { 30, 50, 72, 101, 140, 201, 475, 975, 2475 };
            double forma = par.AgSLV > 0 ? par.spettro.Sed(T, 2, true, ref par) / par.AgSLV : 0;
            double pga = forma > 0 ? Se / forma : 0;
            double tr = 0;
            if (par.MatrixParSis == null || par.MatrixParSis[0, 8] <= 0 || pga <= 0) return new double[] { pga, tr };
            // PGA values outside the table are clamped to the first or last return period.
            if (pga >= par.MatrixParSis[0, 8]) tr = 2475;
            else if (pga <= par.MatrixParSis[0, 0]) tr = 30;
            else
                for (int i = 0; i < 8; i++)
                {
                    double g1 = par.MatrixParSis[0, i], g2 = par.MatrixParSis[0, i + 1];
                    if (g1 <= pga && pga < g2)
                    {
                        // Inverse of INGV_interpolazione_log. Example: g1 = 0.10 and g2 = 0.20
                        // between 475 and 975, with pga = 0.15, give Tr ≈ 723.
                        tr = TrI[i] * Math.Exp(Math.Log(pga / g1) * Math.Log(TrI[i + 1] / TrI[i]) / Math.Log(g2 / g1));
                        break;
                    }
                }
            return new double[] { pga, tr };
        }

        private static readonly string[] classi_sisma_bonus = { "A+", "A", "B", "C", "D", "E", "F", "G" };

        /// classe PAM (Linee guida Sismabonus, DM 58/2017): 0 = A+ (PAM <= 0.50%) ... 7 = G (PAM > 7.5%)
        public static int classe_sisma_bonus_PAM_get_class_num(double PAM)
        {
            double[] lim = { 0.50, 1.0, 1.5, 2.5, 3.5, 4.5, 7.5 };
            // Upper limits are inclusive and in percent: PAM = 1.0 gives class 1 (A).
            for (int i = 0; i < lim.Length; i++) if (PAM <= lim[i]) return i;
            return 7;
        }

        /// classe IS-V [%] (Linee guida Sismabonus, DM 58/2017): 0 = A+ (> 100%) ... 6 = F (<= 15%)
        public static int classe_sisma_bonus_ISV_get_class_num(double ISV)
        {
            // The thresholds match the labels in classe_sisma_bonus_ISV: 80 gives A, and 15 gives
            // F.
            if (ISV > 100) return 0;
            if (ISV >= 80) return 1;
            if (ISV >= 60) return 2;
            if (ISV >= 45) return 3;
            if (ISV >= 30) return 4;
            if (ISV > 15) return 5;
            return 6;
        }

        public static string classe_sisma_bonus(int num)
        {
            // Out-of-range class numbers give "n.d." instead of throwing.
            return (num >= 0 && num < classi_sisma_bonus.Length) ? classi_sisma_bonus[num] : "n.d.";
        }

        public static string classe_sisma_bonus_PAM(int num)
        {
            string[] campi = { "PAM <= 0.50%", "0.50% < PAM <= 1.0%", "1.0% < PAM <= 1.5%", "1.5% < PAM <= 2.5%",
                "2.5% < PAM <= 3.5%", "3.5% < PAM <= 4.5%", "4.5% < PAM <= 7.5%", "PAM > 7.5%" };
            return (num >= 0 && num < campi.Length) ? classe_sisma_bonus(num) + " (" + campi[num] + ")" : "n.d.";
        }

        public static string classe_sisma_bonus_ISV(int num)
        {
            string[] campi = { "IS-V > 100%", "80% <= IS-V <= 100%", "60% <= IS-V < 80%", "45% <= IS-V < 60%",
                "30% <= IS-V < 45%", "15% < IS-V < 30%", "IS-V <= 15%" };
            return (num >= 0 && num < campi.Length) ? classe_sisma_bonus(num) + " (" + campi[num] + ")" : "n.d.";
        }

        /// colore "(R,G,B)" del coefficiente di sicurezza x: rosso se x < 1, da giallo (x = 1) a verde (x >= xmax)
        public static string verifica_get_color(double x, double xmax)
        {
            if (x < 1) return "(255,0,0)";
            // t runs linearly from 0 to 1. With xmax = 2 and x = 1.5 the colour is (128,208,0). x
            // = 1 gives yellow and x >= xmax gives (0,160,0). With xmax <= 1, every x >= 1 is
            // green.
            double t = xmax > 1 ? Math.Min(1, (x - 1) / (xmax - 1)) : 1;
            return "(" + (int)Math.Round(255 * (1 - t)) + "," + (int)Math.Round(255 - 95 * t) + ",0)";
        }
        #endregion

        #region file e sistema
        /// scelta (o creazione) di una cartella; annullando si ritorna quella iniziale
        public static string Apri_directory(string dir_iniziale, string titolo)
        {
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.Description = titolo;
                fd.ShowNewFolderButton = true;
                if (Directory.Exists(dir_iniziale)) fd.SelectedPath = dir_iniziale;
                if (fd.ShowDialog() == DialogResult.OK) return fd.SelectedPath;
            }
            return dir_iniziale;
        }

        /// ridimensiona l'immagine entro larghezza x altezza (mantieni_proporzioni) e la salva in fileOut (anche = fileIn)
        public static void ResizeImage(string fileIn, string fileOut, int larghezza, int altezza, bool mantieni_proporzioni)
        {
            if (!File.Exists(fileIn)) return;
            Bitmap src;
            // Decoding from an in-memory copy leaves fileIn unlocked, so the result can overwrite
            // it when fileOut is the same file.
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(fileIn)))
            using (src = new Bitmap(ms))
            {
                int w = larghezza, h = altezza;
                if (mantieni_proporzioni)
                {
                    // The smaller ratio fits both limits: 2000×1000 into 800×800 gives k = 0.4 and
                    // 800×400. Each side is at least 1 pixel.
                    double k = Math.Min((double)larghezza / src.Width, (double)altezza / src.Height);
                    w = Math.Max(1, (int)(src.Width * k)); h = Math.Max(1, (int)(src.Height * k));
                }
                using (Bitmap dst = new Bitmap(w, h))
                {
                    using (Graphics gr = Graphics.FromImage(dst))
                    {
                        gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        gr.DrawImage(src, 0, 0, w, h);
                    }
                    dst.Save(fileOut, src.RawFormat);
                }
            }
        }

        /// aggiunge all'xml di stampa il salto pagina (nodo "breakPage")
        public static void Stampa_Xml_Add_breakPage(ref XmlNode xStampa)
        {
            xStampa.AppendChild(xStampa.OwnerDocument.CreateElement("breakPage"));
        }

        /// "0" se il file (dalla posizione inizio) comincia con l'intestazione in chiaro (o con intestazione_alt), "1" se criptato, "" se non leggibile
        public static string file_check_if_encrypted(string filename, string intestazione_alt, string intestazione, int inizio, int n_caratteri)
        {
            try
            {
                string testo = File.ReadAllText(filename);
                // n_caratteri <= 0 means the rest of the text. Any read or range error, such as a
                // negative inizio, returns "".
                if (n_caratteri <= 0) n_caratteri = testo.Length;
                testo = testo.Substring(Math.Min(inizio, testo.Length));
                // A byte-order mark and leading whitespace are dropped before the header
                // comparison.
                testo = testo.Substring(0, Math.Min(n_caratteri, testo.Length)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
                if (testo.StartsWith(intestazione) || (intestazione_alt != "" && testo.StartsWith(intestazione_alt))) return "0";
                return "1";
            }
            catch { return ""; }
        }

        /// cartella d'installazione (e versione) "cartella|versione" del programma installato il cui nome contiene nome (senza spazi, maiuscole/minuscole indifferenti); "" se non installato
        public static string search_software_installed_path(string nome)
        {
            string chiave = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            string chiave32 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            nome = nome.Replace(" ", "").ToLowerInvariant();
            // Both hives and both registry views are searched. The first program whose name
            // matches and whose InstallLocation is non-empty wins.
            foreach (RegistryKey radice in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
                foreach (string k in new string[] { chiave, chiave32 })
                {
                    try
                    {
                        using (RegistryKey rk = radice.OpenSubKey(k))
                        {
                            if (rk == null) continue;
                            foreach (string sk in rk.GetSubKeyNames())
                                using (RegistryKey prog = rk.OpenSubKey(sk))
                                {
                                    string dn = prog == null ? null : prog.GetValue("DisplayName") as string;
                                    // Spaces are removed and case ignored on both sides, so "Ab C"
                                    // matches "abc".
                                    if (dn == null || !dn.Replace(" ", "").ToLowerInvariant().Contains(nome)) continue;
                                    string loc = prog.GetValue("InstallLocation") as string;
                                    if (string.IsNullOrEmpty(loc)) continue;
                                    return loc + "|" + (prog.GetValue("DisplayVersion") as string ?? "");
                                }
                        }
                    }
                    catch { }
                }
            return "";
        }

        /// imposta lo spessore di penna di tutte le entita' del disegno
        public static void reset_VD_penwidth(double spessore, ref AxVDProLib5.AxVDPro VD1)
        {
            foreach (VDProLib5.vdFigure f in VD1.ActiveDocument.Entities) f.PenWidth = spessore;
        }
        #endregion
    }
}
