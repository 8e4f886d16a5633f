/*
 * Fills the property grid PG1 with one page of rows, chosen by a mode string and an element number
 * that are stored together in PG1.Tag. The pages cover project data, seismic parameters, archive
 * entries, single structural elements, settings, inputs for new elements and aggregate results.
 * PG1_campi turns compact descriptor strings into categories and rows, resolving each field path
 * by reflection through PG1_membro. It also records in PG1_oggetti which object each row edits. On
 * an edit, PG1_ValueChanged reads mode and number back from PG1.Tag, writes the converted value
 * through the same reflected setter, runs the recalculation that mode needs, and rebuilds the page
 * with PG1_compila, keeping the secondary index in PG1_n2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XtremePropertyGrid;
using AxXtremePropertyGrid;

namespace elraTro
{
    // griglia dati PG1: pagine dei dati di progetto e degli elementi, modifica dei valori
    public partial class frmMain : Form
    {
        // oggetto di cui ciascuna voce della griglia mostra il campo (Tag della voce = percorso del campo)
        private Dictionary<PropertyGridItem, object> PG1_oggetti = new Dictionary<PropertyGridItem, object>();
        /// <summary>
        /// Secondary item number of the page on show (for example a single load of a wall).
        /// PG1_ValueChanged passes it back to PG1_compila so that the rebuilt page shows the same
        /// subset of rows.
        /// </summary>
        private int PG1_n2;
        // pareti iniziale e finale scelte per l'inserimento di un nuovo elemento (pagine "new...")
        private int[] PG1_nuovo = new int[] { 0, 0, 0 };

        /// <summary>
        /// compila la griglia PG1 con i dati di "mode" (elemento numero n1; n2: voce secondaria, es. carico);
        /// PG1.Tag = "mode-n1"
        /// </summary>
        public void PG1_compila(string mode, int n1 = 0, int n2 = 0)
        {
            // The grid content and the row-to-object map are cleared together, so PG1_oggetti only
            // ever holds rows of the page now on show.
            PG1.ResetContent();
            PG1_oggetti.Clear();
            // Stored before any rows are built, so a rebuild started from PG1_ValueChanged keeps
            // the same secondary filter.
            PG1_n2 = n2;
            // PG1_ValueChanged takes the mode from the text before the first '-' and n1 from the
            // text after it, so a mode name must not itself contain '-'.
            PG1.Tag = mode + "-" + n1.ToString();
            // Aggregate projects take their masonry archive and several pages from
            // ProgettoAggregati instead of the standard archives.
            bool agg = tipo_progetto == "aggregati";
            // The four limit states in index order 0..3, the same order used by Tr, F0, Tcstar,
            // MatrSpettri and Csic below.
            string sl = "SLO/SLD/SLV/SLC";
            // Choice list of material numbers in descriptor form: materials numbered 1, 3 and 7
            // give "1/3/7", which PG1_campi splits on '/' into the row's allowed values.
            string mur = string.Join("/", (agg ? ProgettoAggregati.Archivio_Materiale_Muratura : Archivio_materiali_muratura).ConvertAll(m => m.numero.ToString()));
            string lay = string.Join("/", ProgettoAggregati.dxf_import_layers);
            // Wall numbers as a '/'-separated choice list, used by every page that picks a start
            // or end wall.
            string elenco_pareti = string.Join("/", pareti.ConvertAll(p => p.numero.ToString()));
            // Shared by the wall-based cases below; each case looks the wall up again from n1.
            clParete par;
            switch (mode)
            {
                case "progetto":
                case "dati progetto":
                case "dati_generali":
                case "progetto_datigen":
                    // Aggregate projects get the same general rows but no standard-selection row.
                    if (agg)
                        PG1_campi(ProgettoAggregati, "#dati generali", "titolo:titolo", "titolo (sez. 2):titolo2", "autore:autore", "descrizione:descrizione");
                    else
                        PG1_campi(Progetto, "#dati generali", "titolo:titolo", "titolo (sez. 2):titolo2", "autore:autore", "descrizione:descrizione",
                            "norma (0 = NTC 2008, 1 = NTC 2018):Norma:0/1");
                    // A leading '=' makes the row read-only, so the folder changes only through
                    // the in-place button whose id follows '@'.
                    PG1_campi(Progetto, "#cartella di lavoro", "=cartella di lavoro:DirWork:@16878");
                    compila_msTV("progetto");
                    break;
                case "progetto_parcalcolo":
                case "dati_calcolo":
                    // A third descriptor part such as "1/2/3" limits the row to those values. Rows
                    // are grouped under the category named by the most recent "#" entry.
                    PG1_campi(Progetto, "#analisi", "numero di meccanismi di collasso:num_collasso", "tipo di input:input", "n. max allineamenti:nmax_allineamenti",
                        "input esteso:input_esteso",
                        "#livello di conoscenza", "livello di conoscenza LC:LC:1/2/3", "livello di conoscenza (secondario):LC3", "FC esplicito (0 = da LC):FC_espl",
                        "=fattore di confidenza FC:FC", "gamma materiale gm:gm",
                        "#intervento", "adeguamento (1 = si, 0 = miglioramento):adeguamento:0/1", "miglioramento [%]:miglioramento_perc",
                        "#calcolo", "periodo T1 (-1 da H, -2 da Tb e Tc, -3 da n. piani) [s]:T1rif", "altezza struttura H [cm]:H", "=periodo T1 [s]:T1",
                        "SLV pannelli con q > 1:SLV_ver_opt_q", "fasciatura trasversale solai [cm]:fasciaTrasvSolai",
                        "categorie di carichi sul solaio:NcatCarichi", "Pci:Pci", "Pyci:Pyci");
                    // Appended after the common calculation rows. Because PG1_campi opens its own
                    // "#aggregati" category first, these rows do not mix with the previous group.
                    if (agg)
                        PG1_campi(ProgettoAggregati.ParametriCalcolo, "#aggregati", "gamma M:gM", "gamma M non lineare:gM_NL", "beta materiale:gM_beta", "k beta:k_beta",
                            "limite L/h maschi:lim_Lh", "eccentricità accidentale sisma:sisma_ecc_acc", "angolo iniziale sisma [°]:sisma_angolo_0",
                            "passo angolo sisma [°]:sisma_angolo_passo", "passo di calcolo [cm]:calcolo_aggregato_passo", "spostamento max [cm]:calcolo_aggregato_max_d");
                    break;
                case "progetto_parsismici":
                case "parametri_sismici":
                    PG1_campi(Progetto, "#sito", "latitudine [°]:latitudine", "longitudine [°]:longitudine",
                        "#periodo di riferimento", "vita nominale Vn [anni]:Vn:10/50/100", "classe d'uso:Cluso:1/2/3/4", "=coefficiente d'uso Cu:cu",
                        "Vr modificato (0 = Vn x Cu) [anni]:Vrmod", "=periodo di riferimento Vr [anni]:Vr",
                        "=Tr SLO [anni]:Tr.0", "=Tr SLD [anni]:Tr.1", "=Tr SLV [anni]:Tr.2", "=Tr SLC [anni]:Tr.3");
                    // Builds one category per limit state. For i = 2, s is "SLV": the rows bind to
                    // the field "AgSLV" and to element 2 of the arrays F0 and Tcstar, through the
                    // paths "F0.2" and "Tcstar.2".
                    for (int i = 0; i < 4; i++)
                    {
                        string s = sl.Split('/')[i];
                        PG1_campi(Progetto, "#parametri " + s, "ag " + s + " [g]:Ag" + s, "F0 " + s + ":F0." + i, "Tc* " + s + " [s]:Tcstar." + i);
                    }
                    PG1_campi(Progetto, "#suolo e topografia", "categoria di suolo (1=A, 2=B, 3=C, 4=D, 5=E):CatTerr:1/2/3/4/5",
                        "categoria topografica (0=T1, 1=T2, 2=T3, 3=T4):nSt:0/1/2/3", "=St:St", "risposta sismica locale (1 = si):rsl:0/1",
                        "#spettro", "fattore di struttura q:q", "smorzamento Xi [%]:Xi");
                    break;
                case "dati_calcolo_neve":
                    PG1_campi(Progetto, "#carico neve", "zona (11 = I alpina, 12 = I mediterranea, 2 = II, 3 = III):neve_zona:11/12/2/3", "quota s.l.m. [m]:neve_hslm", "coeff. di esposizione Ce:neve_ce",
                        "coeff. termico Ct:neve_ct", "inclinazione falde [°]:neve_alfa", "copertura automatica:neve_copertura_automatico:0/1",
                        "qs esplicito (< 0 da calcolo) [kN/m²]:neve_qsespl", "=qsk [kN/m²]:neve_qsk", "=Cf:neve_cf", "=qs [kN/m²]:neve_qs");
                    break;
                case "spettro":
                    // Spectrum values are recomputed before display. The rows are added straight
                    // to the grid rather than through PG1_campi, so they carry no Tag and no map
                    // entry, and PG1_ValueChanged ignores them.
                    calcola_punti_spettro();
                    for (int i = 0; i < 4; i++)
                    {
                        // A negative n1 shows all four spectra, while n1 from 0 to 3 shows only
                        // that one (n1 = 2 gives only SLV). Any n1 of 4 or more shows none.
                        if (n1 >= 0 && n1 != i) continue;
                        PropertyGridItem c = PG1.AddCategory("spettro " + sl.Split('/')[i]);
                        string[] voci = { "ag x S [g]", "TB [s]", "TC [s]", "TD [s]", "Se(TB-TC) [g]", "Se(TD) [g]" };
                        // Columns 0..5 of MatrSpettri follow the order of the labels in voci,
                        // rounded to 4 decimals.
                        for (int k = 0; k < 6; k++) c.AddChildItem(PropertyItemType.PropertyItemDouble, voci[k], Math.Round(MatrSpettri[i, k], 4)).ReadOnly = true;
                    }
                    break;
                case "import_da_dxf":
                    // Each layer row may only take a name from
                    // ProgettoAggregati.dxf_import_layers.
                    PG1_campi(ProgettoAggregati, "#file dxf", "=pianta tipo:dxf_pianta_tipo:@16872", "=fili fissi:dxf_Import_fili:@16873",
                        "#layers", "pareti:layer_import_pareti:" + lay, "fili:layer_import_fili:" + lay, "finestre:layer_import_finestre:" + lay,
                        "porte:layer_import_porte:" + lay, "solai:layer_import_solai:" + lay, "travi:layer_import_travi:" + lay, "pilastri:layer_import_pilastri:" + lay,
                        "fili dai testi del layer (0 = si, 1 = no):layer_import_fili_testo:0/1",
                        "#geometria", "unità di disegno (cm per unità):dxf_ug", "materiale muratura (archivio):dxf_materiale_tipo:" + mur,
                        "altezza porte [cm]:dxf_h_porta", "altezza sottofinestra [cm]:dxf_h_sottofinestra", "altezza finestre [cm]:dxf_h_finestra", "altezza travi [cm]:dxf_h_travi");
                    break;
                case "archivio_murature_aggregati":
                case "materialeA":
                    // One case serves two archives: the mode picks which material list is searched
                    // for number n1.
                    clMateriale m = mode == "archivio_murature_aggregati" ? clFunctionsGen.find_muratura("", n1, ref ProgettoAggregati.Archivio_Materiale_Muratura)
                                        : clFunctionsGen.find_muratura("", n1, ref Archivio_materiali_muratura);
                    // No rows appear for an unknown material number, but the archive button below
                    // is still added for the aggregate archive.
                    if (m != null)
                        PG1_campi(m, "#muratura " + m.numero, "descrizione:descrizione", "note:descr2", "peso specifico [kN/m³]:gamma",
                            "caratteristiche meccaniche automatiche:carMecc_auto", "E [MPa]:E", "G [MPa]:G", "fk [N/cm²]:fk", "fvk0 [N/cm²]:fvk0", "fv0 [N/cm²]:fv0",
                            "=fm [N/cm²]:fm", "=tau0 [N/cm²]:tau0", "gamma M:gm", "beta:beta", "spost. ultimo taglio:duT", "spost. ultimo flessione:duf",
                            "#coefficienti Tab. C8.5.II", "malta buona:T2_malta_buona", "giunti sottili:T2_giunti_sottili", "ricorsi o listature:T2_ricorsi_listature",
                            "connessione trasversale:T2_connessione_trasversale", "nucleo scadente:T2_nucleo_scadente", "iniezioni di malta:T2_iniezioni_malta",
                            "intonaco armato:T2_intonaco_armato", "ristilatura armata:T2_ristilatura_armata", "coeff. massimo:T2_max_2019");
                    // A null object with an empty field path yields a row that only carries the
                    // button, since PG1_campi skips reflection when the path is empty.
                    if (mode == "archivio_murature_aggregati") PG1_campi(null, "#archivio", "=aggiungi nuovo materiale::@15220");
                    break;
                case "profiloacciaio": // riga n1 dell'archivio (0: intestazione del csv, i nomi delle voci)
                    // Row 0 holds the column names, so it is never shown as a profile, and
                    // out-of-range numbers give an empty page.
                    if (n1 > 0 && n1 < ArchivioProfiliHE.Count)
                        PG1_campi(ArchivioProfiliHE[n1], new[] { "#profilo " + ArchivioProfiliHE[n1][0] }.Concat(ArchivioProfiliHE[0].Skip(1).Select((h, k) => "=" + h + ":" + (k + 1))).ToArray());
                    break;
                case "solaioA":
                    // The solaio-type archive is searched by number only; a miss leaves the page
                    // empty.
                    clSolaioTipo st = clFunctionsGen.find_solaiotipo("", n1, ref ArchivioSolai);
                    if (st != null)
                        PG1_campi(st, "#solaio tipo " + st.numero, "descrizione:descrizione", "tipo:tipo", "peso proprio [kN/m²]:pp", "permanenti portati [kN/m²]:pperm",
                            "variabile [kN/m²]:pvar", "neve [kN/m²]:pneve", "psi:psi", "categoria carichi:NcatCarichi", "eccentricità appoggio:ecc_app");
                    break;
                case "piano":
                    clPiano pi = clFunctionsGen.find_piano(n1, ref piani);
                    // An unknown floor leaves the grid empty and skips the tree refresh.
                    if (pi == null) break;
                    compila_msTV(mode, pi.numero);
                    PG1_campi(pi, "#piano " + pi.numero, "descrizione:descrizione", "quota del piano [cm]:h", "altezza di interpiano [cm]:h_interpiano",
                        "quota dal piano di fondazione [cm]:h_fond", "quota dal piano campagna [cm]:h_campagna");
                    // The import button id depends on the floor: floor 2 gets id 16582, so each
                    // floor's button is told apart by its id alone.
                    if (agg) PG1_campi(pi, "#pianta dxf", "=file dxf della pianta:dxf_pianta:@16570", "=importa pareti dalla pianta::@" + (16580 + pi.numero));
                    break;
                case "parete":
                case "cantonale":
                    // A wall not yet in pareti can still be edited when it is PareteX with the
                    // same number, as happens for a wall being added.
                    par = clFunctionsGen.find_parete(n1, ref pareti);
                    if (par == null && PareteX != null && PareteX.numero == n1) par = PareteX;
                    if (par == null) break;
                    compila_msTV(mode, par.numero);
                    // "!materiale" is handled outside reflection: it shows the wall's material
                    // number, chosen from mur. "materiale.descrizione" walks the nested path and
                    // is read-only.
                    PG1_campi(par, "#parete " + par.numero, "descrizione:descrizione", "nome:nome", "tipo:tipo:primaria/cantonale", "piano:piano",
                        "allineamento:allineamento", "lato:lato", "parete primaria (cantonale):np_primaria",
                        "#geometria", "filo iniziale:filoIn", "filo finale:filoFin", "scostamento iniziale dx [cm]:dxi", "scostamento iniziale dy [cm]:dyi",
                        "scostamento finale dx [cm]:dxf", "scostamento finale dy [cm]:dyf", "=lunghezza b [cm]:b", "altezza h [cm]:h", "spessore s [cm]:s",
                        "quota z [cm]:z", "=rotazione Rz [°]:Rz", "altezza efficace heff [cm]:heff", "altezza colmo [cm]:colmo_h", "posizione colmo [cm]:colmo_dx",
                        "#muratura", "materiale (archivio):!materiale:" + mur, "=descrizione materiale:materiale.descrizione",
                        "#intonaco", "spessore intonaco [cm]:s_intonaco", "peso specifico intonaco [kN/m³]:g_intonaco", "lato intonaco:lato_intonaco",
                        "#vincoli", "vincolata (1 = si):vincolata:0/1", "coeff. vincolo alfa:vincolo_alfa", "parete superiore:num_parete_sup", "coeff. taglio b:taglio_b",
                        "schema (-1 automatico):schema", "limite L/h maschi:lim_Lh", "tratto rigido [%]:Perc_tratto_rigido", "angolo max tratto rigido [°]:alfa_max_trattorigido",
                        "#carichi dal solaio", "eccentricità solaio [cm]:ecc_solaio", "spessore solaio [cm]:t_solaio");
                    break;
                case "carichiparete":
                    par = clFunctionsGen.find_parete(n1, ref pareti);
                    if (par == null) break;
                    // n2 > 0: il solo carico n2 (es. appena aggiunto), altrimenti tutti
                    foreach (clCarico c in par.carichi.FindAll(c => n2 <= 0 || c.numero == n2))
                        PG1_campi(c, "#carico " + c.numero + " " + c.nome, "descrizione:descrizione", "permanente [kN]:Tot_permanenente", "variabile [kN]:Tot_variabile",
                            "neve [kN]:Tot_neve", "peso proprio [kN]:Tot_pproprio", "psi:psi", "psi neve:psi_neve", "direzione (0 = X, 1 = Y):direzione:0/1",
                            "inclinazione [°]:inclinazione", "eccentricità [cm]:eccV", "quota di applicazione Hc [cm]:Hc", "tipo:tipo", "diretto:diretto",
                            "=elimina carico::@" + (20200 + c.numero) + "=elimina");
                    // Added once per page, after all the load rows.
                    PG1.Verbs.Add("categoria carichi", 1);
                    break;
                case "foriparete":
                    par = clFunctionsGen.find_parete(n1, ref pareti);
                    if (par == null) break;
                    // Every opening of the wall gets its own category; a wall without openings
                    // gives an empty page.
                    foreach (clForo f in par.fori)
                        PG1_campi(f, "#foro " + f.numero, "nome:nome", "larghezza b [cm]:b", "altezza h [cm]:h", "posizione x [cm]:x", "quota y [cm]:y",
                            "architrave:architrave:nessuna/da/sta");
                    break;
                case "ammorstrasv":
                    par = clFunctionsGen.find_parete(n1, ref pareti);
                    if (par == null) break;
                    foreach (clAmmorsamentoTrasversale a in par.Ammorsam_trasv)
                    {
                        // All delete buttons here share one id, so the Tag set next is what tells
                        // which ammorsamento a button belongs to.
                        PG1_campi(a, "#ammorsamento " + a.numero, "descrizione:descrizione", "esiste (1 = si):esiste:0/1", "numero di ricorsi n:n",
                            "lunghezza ammorsamento l (< 0 = s) [cm]:l", "altezza blocco hb [cm]:hb", "coeff. di attrito mi:mi", "peso specifico w (< 0 da muratura):w",
                            "spessore ts (< 0 = s) [cm]:ts", "altezza h (< 0 = h parete) [cm]:h", "rh:rh", "=elimina ammorsamento::@181836=elimina");
                        // The button row is the last child of the category just opened. Its path
                        // is empty, so it has no other Tag and no map entry and is never written
                        // back.
                        PG1.Categories.Last().Childs.Last().Tag = "delammtrasv-" + a.numero;
                    }
                    break;
                case "filofisso":
                    clFilo fi = clFunctionsGen.find_filo(n1, ref fili);
                    // The new-filo button category is added even when no filo has number n1.
                    if (fi != null) PG1_campi(fi, "#filo fisso " + fi.numero, "descrizione:descrizione", "etichetta:num_descr", "x [cm]:x", "y [cm]:y");
                    PG1_campi(null, "#fili fissi", "=nuovo filo fisso::@2001");
                    break;
                case "solaio":
                    // Looked up directly in solai, unlike most elements, which go through a
                    // clFunctionsGen helper.
                    clSolaio so = solai.Find(s => s.numero == n1);
                    if (so == null) break;
                    PG1_campi(so, "#solaio " + so.numero, "descrizione:descrizione", "tipo:tipo", "verso:verso", "solaio tipo (archivio):num_archivio_solai",
                        "parete iniziale:pareteIn:" + elenco_pareti, "parete finale:pareteFin:" + elenco_pareti, "piano:piano",
                        "#geometria", "luce l [cm]:l", "larghezza w [cm]:w", "spessore h [cm]:h", "estradossato [cm]:estradossato", "dxi [cm]:dxi", "dxf [cm]:dxf",
                        "inclinazione [°]:inclinazione", "inclinazione copertura [°]:copertura_alfa", "base di appoggio [cm]:base_appoggio", "eccentricità appoggio:ecc_app",
                        "#orditura", "passo travi [cm]:travi_passo", "base travi [cm]:travi_b", "altezza travi [cm]:travi_h", "numero ritegni:num_ritegni",
                        "sezione acciaio:sezioneAcciaio", "fym acciaio [MPa]:acciaio_fym", "classe legno:legno_classe", "classe di servizio legno:legno_NKL", "durata carico variabile:legno_LED_var",
                        "#carichi", "peso proprio [kN/m²]:pp", "permanenti portati [kN/m²]:pperm", "variabile [kN/m²]:pvar", "neve [kN/m²]:pneve", "psi:psi", "psi neve:psi_neve",
                        "categoria carichi:NcatCarichi",
                        "#comportamento", "rigido:rigido", "ortogonale:ortogonale", "efficace:efficace", "efficace in direz. trasversale:efficace_trasv",
                        "L efficace (< 0 in % della luce):L_efficace", "attrito:attrito", "opzione attrito:attrito_opt", "eta1 (deformabile):eta1_perc_deformabile",
                        "eta2 (rigido non collegato):eta2_perc_rigNocollegato", "r base appoggio / ecc.:r_baseappoggio_eccApp",
                        "#verifica", "esegui verifica (1 = si):verifica_esegui:0/1", "verifica di instabilità (1 = si):verifica_instabilita_on:0/1",
                        "L freccia elastica [cm]:L_w_el", "L freccia quasi permanente [cm]:L_w_q");
                    break;
                case "volta":
                    clVolta vo = clFunctionsGen.find_volta(n1, ref volte);
                    if (vo == null) break;
                    PG1_campi(vo, "#volta " + vo.numero, "descrizione:descrizione", "tipo:tipo", "parete iniziale:pareteIn:" + elenco_pareti,
                        "parete finale:pareteFin:" + elenco_pareti, "piano:piano", "verso:verso",
                        "#geometria", "luce L [cm]:L", "altezza di chiave [cm]:h_chiave", "spessore arco in chiave [cm]:s", "larghezza W [cm]:W", "numero conci:num_conci",
                        "rinfianco minimo in chiave [cm]:h_rinf_chiave", "spessore solaio [cm]:s_solaio",
                        "#pesi e carichi", "peso specifico solaio [kN/m³]:ps_solaio", "peso specifico arco [kN/m³]:ps_arco", "peso specifico riempimento [kN/m³]:ps_rinfianco",
                        "carico permanente [kN/m²]:carico_perm", "sovraccarico variabile [kN/m²]:carico_var", "psi:carico_psi", "categoria carichi:NcatCarichi",
                        "#spinte (calcolate)", "=F imposta [kN]:F_imposta", "=Fv imposta [kN]:Fv_imposta", "=Fo imposta [kN]:Fo_imposta", "=Fo chiave [kN]:Fo_chiave");
                    break;
                case "tirante":
                    clTirante ti = tiranti.Find(t => t.numero == n1);
                    if (ti == null) break;
                    // "Pos.0" and "Pos.1" bind to elements 0 and 1 of the array Pos.
                    PG1_campi(ti, "#tirante " + ti.numero, "descrizione:descrizione", "nome:nome", "parete di partenza:numero_parete_in:" + elenco_pareti,
                        "parete di arrivo:numero_parete_fin:" + elenco_pareti, "numero tiranti:num_tiranti", "passo [cm]:passo", "posizione x [cm]:Pos.0", "quota [cm]:Pos.1",
                        "lunghezza [cm]:lunghezza", "verso:verso",
                        "#tirante e piastra", "diametro [mm]:d", "fy [MPa]:fy", "gamma acciaio:gy", "piastra, lato a [cm]:testa", "piastra, lato b [cm]:testab",
                        "piastra, spessore [cm]:stesta", "F max imposta [kN]:Fmaximp", "quota Hc [cm]:Hc",
                        "#nervature", "disposizione:nervatura_disposizione", "altezza:nervatura_h", "spessore:nervatura_s", "perno diam. esterno:nervatura_perno_dext",
                        "perno diam. interno:nervatura_perno_dint", "perno altezza:nervatura_perno_h",
                        "#verifica muratura", "fattore:vfatt", "fvk [N/cm²]:vfvk", "gamma M:vgm", "spessore muro [cm]:vsmuro");
                    break;
                case "coperturalegno":
                    clCoperturaLegno co = clFunctionsGen.find_copertura(n1, ref coperture);
                    if (co == null) break;
                    PG1_campi(co, "#copertura " + co.numero, "descrizione:descrizione", "tipo:tipo", "parete iniziale:pareteIn:" + elenco_pareti,
                        "parete finale:pareteFin:" + elenco_pareti, "spingente (1 = si):spingente:0/1",
                        "#geometria", "larghezza [cm]:larghezza", "lunghezza [cm]:lunghezza", "altezza d'imposta H [cm]:H", "inclinazione falda [°]:alfa_falda_diretta",
                        "dz [cm]:dz", "dz colmo [cm]:colmo_dz",
                        "#capriate", "capriata presente (1 = si):capriata_esiste:0/1", "passo capriate [cm]:capriata_passo", "numero capriate:capriate_numero",
                        "distanza prima capriata [cm]:dxIn_capriata",
                        "#arcarecci", "passo [cm]:arcarecci_passo", "sporgenza [cm]:arcarecci_sporgenza", "numero:arcarecci_numero", "numero lato sx:arcarecci_numero_sx",
                        "numero lato dx:arcarecci_numero_dx", "dx iniziale [cm]:arcarecci_dxin", "dz [cm]:arcarecci_dz",
                        "#carichi", "peso proprio [kN/m²]:sovr_pp", "permanente [kN/m²]:sovr_pemanente", "variabile [kN/m²]:sovr_var", "psi:sovr_var_psi",
                        "neve [kN/m²]:sovr_neve", "categoria carichi:sovr_NCatCar", "carico concentrato [kN]:sovr_add_conc", "eccentricità appoggio [cm]:ecc_appoggio",
                        "lunghezza appoggio [cm]:L_appoggio", "massa sismica partecipante (0.25-1):perc_msismica",
                        "#risultati", "=peso [kg]:Peso", "=massa sismica [kg]:massa_sismica", "=falda dx [°]:alfadx", "=falda sx [°]:alfasx", "=Fv [kN]:Fv", "=Fo [kN]:Fo");
                    break;
                case "lineadistacco":
                    clLineaDistacco li = clFunctionsGen.find_Lineadistacco("", n1, ref LineeDistacco);
                    if (li != null)
                        PG1_campi(li, "#linea di frattura " + li.numero, "attiva (1 = si):attiva:0/1", "allineamento (0 centrata, 1 verso sx, 2 verso dx):allineamento:0/1/2");
                    break;
                case "verifica":
                    clVerifica v = clFunctionsGen.find_verifica("", "", n1, ref verifiche);
                    if (v != null)
                        PG1_campi(v, "#verifica " + v.numero, "=meccanismo:meccanismo", "inclusa nella stampa (1 = si):stampa:0/1",
                            "#risultati", "=moltiplicatore alfa0:alfa0", "=massa partecipante M*:Mstar", "=a0* [m/s²]:a0star",
                            "=coeff. sicurezza SLO:Csic.0", "=coeff. sicurezza SLD:Csic.1", "=coeff. sicurezza SLV:Csic.2", "=coeff. sicurezza SLC:Csic.3");
                    break;
                case "settings":
                    // Project-level settings (Progetto.settings) and application-level Settings
                    // are separate objects, so they get separate calls.
                    PG1_campi(Progetto.settings, "#verifiche", "verifica anche allo SLD (1 = si):Verifica_SLD:0/1",
                        "classe sismabonus (1 = si, con verifica SLD):Calcola_classe_sisma_bonus:0/1",
                        "cantonali (0 no, 1 se ammorsati, 2 si):VerCantonaliAuto:0/1/2",
                        "flessione verticale singola automatica:VerFlessioneSingolaAuto",
                        "#spettri disegnati (1 = si)", "SLO:stampa_spettri.0:0/1", "SLD:stampa_spettri.1:0/1", "Se SLV:stampa_spettri.2:0/1",
                        "Sd SLV:stampa_spettri.3:0/1", "Se SLC:stampa_spettri.4:0/1", "Sd SLC:stampa_spettri.5:0/1", "periodo T1:stampa_spettri_T1:0/1");
                    PG1_campi(Settings, "#report e schemi", "report dopo le verifiche:ReportAuto", "disegna le forze:Schema_disegna_forze",
                        "sezione del solaio a blocchi:Schema_BlockSezioneSolaio", "altezza testi:Schema_h_testi", "larghezza diagrammi:Schema_W_diagrammi",
                        "scala forze (0 = automatica):Schema_scala_forze", "solai con soletta/pavimento (1 = si):solai_pavimlegno:0/1");
                    if (agg) PG1_campi(ProgettoAggregati.settings, "#aggregati", "tolleranza aggancio ai fili [cm]:Toll_fili_auto");
                    break;
                case "layers":
                    // One category per drawing layer. "PenColor.StringValue" is a nested path, and
                    // a string the colour setter refuses is dropped by the try/catch in
                    // PG1_ValueChanged.
                    foreach (VDProLib5.vdLayer l in VD1.ActiveDocument.Layers)
                        PG1_campi(l, "#layer " + l.LayerName, "congelato (nascosto):Frozen", "colore (r,g,b):PenColor.StringValue");
                    break;
                case "newsolaio":
                case "newvolta":
                case "newtirante":
                case "newcoperturalegno":
                    // The three slots of PG1_nuovo are bound by the index paths "0", "1" and "2".
                    // Substring(3) drops "new", so "newvolta" gives the category "nuovo volta".
                    // The end wall may also be 0.
                    PG1_campi(PG1_nuovo, "#nuovo " + mode.Substring(3), "parete iniziale:0:" + elenco_pareti, "parete finale (0 = nessuna):1:0/" + elenco_pareti,
                        "inserisci (1 = si):2:0/1");
                    break;
                default:
                    // Any other mode that does not start with "vis_ris_" leaves the grid empty.
                    if (!mode.StartsWith("vis_ris_")) break;
                    double[] ang = ProgettoAggregati.ParametriCalcolo.sisma_angoli; // direzioni del calcolo: indici degli angoli
                    // The label lists every angle and the choices are its indices: angles {0, 90}
                    // give "direzione (0 = 0°, 1 = 90°)" with the choices "0/1". Both rows bind to
                    // fields of the form itself.
                    PG1_campi(this, "#visualizza risultati", "direzione (" + string.Join(", ", ang.Select((a, i) => i + " = " + a + "°")) + "):VisRis_Aggregato_Dir:"
                        + string.Join("/", Enumerable.Range(0, ang.Length)), "stato limite (1 = SLD, 2 = SLV):VisRis_Aggregato_SL:1/2");
                    // verifiche dei piani (il calcolo riempie quelle per direzione, non l'inviluppo): del piano attivo, o di tutti
                    foreach (clVerifica_Aggregati va in piani.Where(p => p.numero != 0 && (piano_attivo <= 0 || p.numero == piano_attivo)).SelectMany(p => p.Verifiche))
                    {
                        // Envelope checks are skipped. In "vis_ris_piano" mode only the check
                        // numbered n1 is shown; otherwise only checks matching the chosen
                        // direction and limit state are shown.
                        if (va.descrizione == "inviluppo" || (mode == "vis_ris_piano" ? va.numero != n1 : (va.direzione != VisRis_Aggregato_Dir || va.SL != VisRis_Aggregato_SL))) continue;
                        PG1_campi(va, "#piano " + va.piano + " verifica " + va.numero, "=descrizione:descrizione", "=piano:piano", "=direzione:direzione", "=stato limite:SL",
                            "=coeff. sicurezza min:csic_min", "=coeff. sicurezza max:csic_max", "=rigidezza max:Kmax");
                    }
                    break;
            }
        }

        /// <summary>
        /// aggiunge voci alla griglia: "#categoria", "[=]etichetta:campo[:scelta1/scelta2...][:@Id[=testo]]"
        /// ("=" sola lettura; campo: percorso con '.' e indici, "!nome" voce gestita a parte; vuoto: sola riga del pulsante)
        /// </summary>
        private void PG1_campi(object o, params string[] voci)
        {
            // Rows placed before any "#" entry join the last category already in the grid, which
            // is how a later call continues an earlier one.
            PropertyGridItem cat = PG1.Categories.LastOrDefault();
            foreach (string voce in voci)
            {
                if (voce.StartsWith("#")) { cat = PG1.AddCategory(voce.Substring(1)); continue; }
                // Splitting on ':' means labels and choices cannot contain ':'. Every non-category
                // entry needs at least "label:field"; the field may be empty, as in "=label::@id".
                string[] a = voce.Split(':');
                string campo = a[1];
                // A row with no field shows an empty string as a string item.
                object val = "";
                Type t = typeof(string);
                // This branch assumes the object is a wall and shows its material number as text.
                if (campo == "!materiale") val = ((clParete)o).materiale.numero.ToString();
                else if (campo != "") { Func<object> get; Action<object> set; t = PG1_membro(o, campo, out get, out set); val = get(); }
                // Doubles are shown with at most 4 decimals, so 0.123456 appears as 0.1235.
                if (val is double) val = Math.Round((double)val, 4);
                // Only bool and string map to their own item types; every other type, int
                // included, is shown as a double item.
                PropertyGridItem it = cat.AddChildItem(t == typeof(bool) ? PropertyItemType.PropertyItemBool : t == typeof(string) ? PropertyItemType.PropertyItemString
                                                     : PropertyItemType.PropertyItemDouble, a[0].TrimStart('='), val);
                // Read-only comes from a leading '=' on the label, which is trimmed from the shown
                // text.
                it.ReadOnly = a[0].StartsWith("=");
                // Only rows with a field are recorded, so PG1_ValueChanged can find both the
                // object and the path of any edited row.
                if (campo != "") { it.Tag = campo; PG1_oggetti[it] = o; }
                // Parts after the field are either buttons ("@") or '/'-separated choices.
                // "Vn:10/50/100" adds the constraints 10, 50 and 100, and empty pieces are
                // dropped.
                for (int j = 2; j < a.Length; j++)
                {
                    if (a[j].StartsWith("@"))
                    {
                        // "@20203=elimina" gives button id 20203 with the caption "elimina";
                        // without '=' the caption is left as the grid sets it.
                        string[] b = a[j].Substring(1).Split('=');
                        PropertyGridInplaceButton bt = it.AddInplaceButton(clFunctionsGen.func_converti_string_to_int(b[0]));
                        if (b.Length > 1) bt.Caption = b[1];
                    }
                    else foreach (string s in a[j].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) it.Constraints.Add(s);
                }
            }
        }

        /// <summary>campo del percorso "a.b.2" di o: tipo, lettura e scrittura</summary>
        private static Type PG1_membro(object o, string percorso, out Func<object> get, out Action<object> set)
        {
            // A path such as "Tr.2" is split into a member name followed by an index, walked left
            // to right.
            string[] k = percorso.Split('.');
            // Each intermediate segment is resolved by a recursive single-name call, and its
            // current value becomes the object for the next segment.
            for (int i = 0; i < k.Length - 1; i++) { Func<object> g; Action<object> s; PG1_membro(o, k[i], out g, out s); o = g(); }
            string nome = k[k.Length - 1];
            int idx;
            Array arr = o as Array;
            // On an array, a numeric last segment is an index; the reported type is the array's
            // element type.
            if (arr != null && int.TryParse(nome, out idx)) { get = () => arr.GetValue(idx); set = v => arr.SetValue(v, idx); return arr.GetType().GetElementType(); }
            var bf = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // Fields are tried first, public and non-public alike, and properties only when no
            // field has that name.
            var f = o.GetType().GetField(nome, bf);
            // The getter and setter close over the object reached at the end of the path, so later
            // writes go to that same instance.
            object ob = o;
            if (f != null) { get = () => f.GetValue(ob); set = v => f.SetValue(ob, v); return f.FieldType; }
            var p = o.GetType().GetProperty(nome, bf);
            // A name that is neither a field nor a property leaves p null, and the call then
            // throws instead of returning a type.
            get = () => p.GetValue(ob, null); set = v => p.SetValue(ob, v, null);
            return p.PropertyType;
        }

        /// <summary>
        /// valore modificato dall'utente: scritto nel campo (stesso tipo; un numero vuoto o non valido è rifiutato),
        /// ricalcolo di ciò che ne dipende, aggiornamento di albero, disegno e griglia
        /// </summary>
        private void PG1_ValueChanged(object sender, _DPropertyGridEvents_ValueChangedEvent e)
        {
            PropertyGridItem it = e.item as PropertyGridItem;
            // Rows without a field (buttons, spectrum values) have no map entry and are ignored
            // here.
            if (it == null || !PG1_oggetti.ContainsKey(it) || PG1.Tag == null) return;
            object o = PG1_oggetti[it];
            string campo = it.Tag.ToString();
            string[] tag = PG1.Tag.ToString().Split('-');
            string mode = tag[0];
            // Mode and element number come back from the "mode-n1" text set by PG1_compila.
            int n1 = tag.Length > 1 ? clFunctionsGen.func_converti_string_to_int(tag[1]) : 0;
            string testo = Convert.ToString(it.Value).Trim();
            double d = clFunctionsGen.func_converti_string_to_db(testo);
            // Empty text is rejected. So is a converted 0 whose text still holds characters other
            // than 0 . , - + after trimming those, while "0" or "-0,0" count as a real zero.
            bool numero_errato = testo == "" || (d == 0 && testo.Trim('0', '.', ',', '-', '+') != "");

            // The number typed is looked up in the archive that matches the project type. An
            // unknown number leaves the wall's material unchanged.
            if (campo == "!materiale")
            {
                List<clMateriale> arch = tipo_progetto == "aggregati" ? ProgettoAggregati.Archivio_Materiale_Muratura : Archivio_materiali_muratura;
                clMateriale m = clFunctionsGen.find_muratura("", clFunctionsGen.func_converti_string_to_int(testo), ref arch);
                if (m != null) ((clParete)o).materiale = m;
            }
            else
            {
                Func<object> get; Action<object> set;
                Type t = PG1_membro(o, campo, out get, out set);
                if (t == typeof(bool)) set(Convert.ToBoolean(it.Value));
                else if (t == typeof(string)) try { set(testo); } catch (Exception) { } // es. colore non "(r,g,b)": rifiutato
                else if (!numero_errato) set(t == typeof(int) ? (object)clFunctionsGen.func_converti_string_to_int(testo) : Convert.ChangeType(d, t));
            }

            // When true, the whole structure is recalculated and redrawn after the mode-specific
            // step.
            bool elemento = true;
            switch (mode)
            {
                case "progetto_parsismici":
                case "parametri_sismici":
                    // The topographic category is clamped to 0..3 before indexing the table, so
                    // nSt = 5 uses entry 3.
                    if (campo == "nSt") Progetto.St = St_arrVal[Math.Max(0, Math.Min(3, Progetto.nSt))];
                    // A change of coordinates always reloads from the INGV grid. A period input
                    // does too when fewer than 5 rows of points are stored; otherwise the stored
                    // points are reused.
                    if (campo == "latitudine" || campo == "longitudine" || (Progetto.Punti_INGV.Count < 5 && new[] { "Vn", "Cluso", "Vrmod" }.Contains(campo)))
                        Progetto.parametri_sismici_INGV_da_coordinate(Progetto.latitudine, Progetto.longitudine, "");
                    else if (new[] { "Vn", "Cluso", "Vrmod" }.Contains(campo))
                    {
                        // nuovi periodi di ritorno: parametri dai 4 punti del reticolo INGV già letti per il sito
                        clINGVPoint pt = new clINGVPoint { LAT = Progetto.latitudine, LON = Progetto.longitudine };
                        // The first stored row is skipped. Parameters are only applied when
                        // interpolation returns 1.
                        if (pt.interpola_da_punti(Progetto.Punti_INGV.Skip(1).Select(r => { clINGVPoint q = new clINGVPoint(); q.get_from_array_str(r); return q; }).ToList()) == 1)
                            Progetto.ParametriSismici_da_ptoINGV(pt);
                    }
                    // The spectrum depends on every seismic input, so it is recomputed after any
                    // edit on this page.
                    calcola_punti_spettro();
                    elemento = false;
                    break;
                case "settings":
                case "layers":
                    // Keeps the toolbar button in step with the setting, which the grid may just
                    // have changed.
                    tsLeft_SchemaDisForze.Checked = Settings.Schema_disegna_forze;
                    VD1.Redraw();
                    elemento = false;
                    break;
                case "progetto_parcalcolo":
                case "dati_calcolo":
                    // Only LC and FC_espl feed LC_da_Progetto; other calculation rows are stored
                    // as typed.
                    if (campo == "LC" || campo == "FC_espl") LC_da_Progetto();
                    elemento = false;
                    break;
                case "parete":
                case "cantonale":
                    // Wall geometry is recomputed from its filos after every edit, before the wall
                    // may join the list.
                    calcola_geom_parete_da_fili((clParete)o);
                    // nuova parete di pareti_addnew (numero fittizio): entra nelle pareti, numerata come dall'import dxf, quando ha i due fili
                    if (o == PareteX && !pareti.Contains(PareteX) && PareteX.filoIn > 0 && PareteX.filoFin > 0)
                    {
                        // nn[0] is the wall's overall number and nn[1] its number within the
                        // floor. n1 takes the new number so the rebuilt page finds the wall in
                        // pareti.
                        int[] nn = clFunctionsGen.parete_get_new_numero(ref pareti, PareteX.piano);
                        n1 = PareteX.numero = nn[0];
                        PareteX.numero_x_piano = nn[1];
                        PareteX.nome = "parete-" + n1;
                        pareti.Add(PareteX);
                    }
                    break;
                case "piano":
                    // Every wall on the edited floor gets its heights recomputed from that floor.
                    foreach (clParete p in pareti.FindAll(p => p.piano == n1)) p.calcolaHfronPiano((clPiano)o);
                    break;
                case "filofisso":
                    // Every wall that starts or ends on the edited filo is recomputed.
                    foreach (clParete p in pareti.FindAll(p => p.filoIn == n1 || p.filoFin == n1)) calcola_geom_parete_da_fili(p);
                    break;
                case "solaio": calcola_Area_solaio((clSolaio)o); break;
                case "volta": calcola_volta((clVolta)o); break;
                case "tirante": calcola_Fmax_tirante((clTirante)o); break;
                case "lineadistacco": calcola_masse_lineadistacco((clLineaDistacco)o); break;
                case "coperturalegno":
                    calcola_geometria_coperturalegno((clCoperturaLegno)o);
                    calcola_massa_sismica_copertura((clCoperturaLegno)o);
                    break;
                case "newsolaio":
                case "newvolta":
                case "newtirante":
                case "newcoperturalegno":
                    // Only setting "inserisci" to a nonzero value creates the element. Other edits
                    // here return early, with no recalculation and no page rebuild.
                    if (campo != "2" || PG1_nuovo[2] == 0) return;
                    // The flag is cleared before the element is built, so the next edit of this
                    // page does not insert it again.
                    PG1_nuovo[2] = 0;
                    if (mode == "newsolaio") nuovo_solaio(PG1_nuovo[0], PG1_nuovo[1]);
                    if (mode == "newvolta") nuova_volta(PG1_nuovo[0], PG1_nuovo[1]);
                    if (mode == "newtirante") nuovo_tirante(PG1_nuovo[0], PG1_nuovo[1]);
                    if (mode == "newcoperturalegno") nuova_copertura_legno(PG1_nuovo[0], PG1_nuovo[1]);
                    // The tree is refreshed, and the early return leaves the grid page as it is.
                    compila_TV("");
                    return;
                default:
                    // Result pages only redraw the results with the chosen direction and limit
                    // state and do not rebuild the grid.
                    if (mode.StartsWith("vis_ris_")) { visualizza_risultati_aggregato(mode, VisRis_Aggregato_Dir, VisRis_Aggregato_SL); return; }
                    // Among the remaining modes, only the load, opening and ammorsamento pages
                    // trigger the full recalculation.
                    elemento = mode == "carichiparete" || mode == "foriparete" || mode == "ammorstrasv";
                    break;
            }
            if (elemento)
            {
                // Structure data is recalculated before drawing, so the drawing shows the new
                // values.
                Calcola_dati_struttura();
                disegna_struttura();
            }
            // Edits to these fields refresh the tree.
            if (new[] { "descrizione", "h", "h_fond", "pareteIn", "pareteFin", "numero_parete_in", "numero_parete_fin", "tipo", "lato", "np_primaria", "meccanismo", "stampa" }.Contains(campo))
                compila_TV("");
            // The page is rebuilt to show derived read-only values and to replace rejected input
            // with the stored value, using the possibly renumbered n1 and the kept PG1_n2.
            PG1_compila(mode, n1, PG1_n2);
        }

        /// <summary>aspetto della griglia dati: "default", "semplice", "Office2003", "OfficeXP"</summary>
        private void imposta_PG1_theme(string tema)
        {
            // The theme name is passed straight to the grid control.
            PG1.VisualTheme = tema;
        }
    }
}
