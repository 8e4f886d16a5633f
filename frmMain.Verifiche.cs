using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VDProLib5;

namespace elraTro
{
    // verifiche, barra dei risultati, archivi (materiali, solai, profili in acciaio, legno) e altezze dei piani
    public partial class frmMain : Form
    {
        #region verifiche

        // risultati della verifica dei solai (verifica_solaio)
        string FileXML_verifica_solai { get { return Path.Combine(DirTmp, "verifica_solai.xml"); } }

        // dati e risultati di una verifica in dati_verifica_n.txt (cartella temporanea)
        public void Salva_dati_verifica(clVerifica v)
        {
            // The file holds a header block, then the report's input data, verification data and
            // comments, in that order. Csic index 1 is written as SLD and index 2 as SLV; index 0
            // is not written. A later save with the same numero overwrites the file.
            List<string> righe = new List<string> { "verifica n. " + v.numero + " - " + v.meccanismo, "pareti: " + string.Join(", ", v.paretiN),
                "alfa0: " + v.alfa0, "M*: " + v.Mstar, "a0*: " + v.a0star, "Csic SLD: " + v.Csic[1], "Csic SLV: " + v.Csic[2] };
            righe.AddRange(v.report.datiInput);
            righe.AddRange(v.report.datiVerifica);
            righe.AddRange(v.commenti);
            File.WriteAllLines(Path.Combine(DirTmp, "dati_verifica_" + v.numero + ".txt"), righe);
        }

        public void elimina_file_dati_verifica_txt()
        {
            // Removes every per-verification file in DirTmp, whichever verification wrote it.
            foreach (string f in Directory.GetFiles(DirTmp, "dati_verifica_*.txt")) File.Delete(f);
        }

        // menu Verifica: le voci sono attive solo se c'è ciò su cui agiscono
        private void verificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu state is recomputed each time the menu opens. Each item depends on its own
            // list: walls for the verifications, LineeDistacco for "delete all", floors for the
            // floor check.
            verificheToolStripMenuItem.Enabled = pareti.Count > 0;
            eliminaTutteToolStripMenuItem.Enabled = LineeDistacco.Count > 0;
            solaiToolStripMenuItem1.Enabled = solai.Count > 0;
        }

        // barra dei risultati: scorre le verifiche dell'elenco (voce 0 = intestazione) e mostra quella scelta
        private void tsbTop_bckVer_Click(object sender, EventArgs e)
        {
            // Item 0 is the header, so stepping back stops at item 1.
            if (tsbTop_cboVer.SelectedIndex > 1) tsbTop_cboVer.SelectedIndex--;
        }

        private void tsbTop_fwdVer_Click(object sender, EventArgs e)
        {
            // From the header (0) or from no selection (-1) this jumps to the first verification.
            // Past the last item it does nothing.
            int i = Math.Max(1, tsbTop_cboVer.SelectedIndex + 1);
            if (i < tsbTop_cboVer.Items.Count) tsbTop_cboVer.SelectedIndex = i;
        }

        private void tsbTop_cboVer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The header or an empty selection shows nothing.
            if (tsbTop_cboVer.SelectedIndex < 1) return;
            // The item text starts with the verification number before the first '-'. For example,
            // "3 - ribaltamento" gives 3. Results are drawn before the grid is filled.
            int n = clFunctionsGen.func_converti_string_to_int(tsbTop_cboVer.SelectedItem.ToString().Split('-')[0].Trim());
            visualizza_risultati_verifica(n);
            PG1_compila("verifica", n);
        }

        private void tsbTop_spettri_SelectedIndexChanged(object sender, EventArgs e)
        {
            disegna_spettri(tsbTop_spettri.SelectedItem.ToString());
        }

        // verAuto: attivato, esegue subito le verifiche
        private void tsLeftVerAuto_Click(object sender, EventArgs e)
        {
            // Only turning the option on runs the checks. Turning it off leaves the shown results
            // as they are.
            if (tsLeftVerAuto.Checked) verifiche_esegui_tutte("noaskver");
        }

        // forze nello schema: ridisegna la verifica mostrata o lo schema
        private void tsLeft_SchemaDisForze_Click(object sender, EventArgs e)
        {
            // The setting is stored first so that either redraw uses it. When a verification is
            // shown, the selection handler redraws it; otherwise the plain schema is drawn.
            Settings.Schema_disegna_forze = tsLeft_SchemaDisForze.Checked;
            if (tsbTop_cboVer.SelectedIndex > 0) tsbTop_cboVer_SelectedIndexChanged(sender, e);
            else disegna_schema(false, 0);
        }

        private void tsbL_rend_HIDE_Click(object sender, EventArgs e)
        {
            set_render("HIDE");
        }

        // test > collasso modo 1: schema deformato del primo ribaltamento semplice
        private void disegnaPareteDefToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Takes the first non-null verification whose meccanismo is exactly "ribaltamento".
            clVerifica v = verifiche.Find(x => x != null && x.meccanismo == "ribaltamento");
            if (v == null) { MessageBox.Show("nessuna verifica di ribaltamento: eseguire le verifiche", "collasso modo 1"); return; }
            visualizza_risultati_verifica(v.numero);
        }

        #endregion

        #region impostazioni e calcoli

        private void layersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("layers");
        }

        private void settingsVerificaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("settings");
        }

        // carico neve del sito (§3.4 NTC): zona, quota e coefficienti nella griglia, qsk e qs calcolati
        private void caricoNeveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PG1_compila("dati_calcolo_neve");
        }

        // quota del piano campagna rispetto al piano di fondazione [cm]
        public double h_campagna = 0;

        // aggregati: altezza e quota di ogni parete da quelle del suo piano
        private void ricalcola_h_pareti_dapiani()
        {
            // Walls whose floor is not found, or whose floor has h_interpiano of zero or less,
            // keep their own height.
            foreach (clParete p in pareti)
            {
                clPiano pi = clFunctionsGen.find_piano(p.piano, ref piani);
                if (pi != null && pi.h_interpiano > 0) p.calcolaHfronPiano(pi);
            }
        }

        // il server degli aggiornamenti è di un altro prodotto e non viene interpellato
        private void check_update_tot()
        {
            tsMsgBottom.Text = "nessun aggiornamento disponibile";
        }

        #endregion

        #region archivi

        private void solaiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            compila_TV("archivio solai");
        }

        // materiale muratura dalla riga numT11D delle tabelle caricate per Progetto.Norma (0: Tab. 11.D.1/11.D.2, 1: Tab. C8.5.I/C8.5.II):
        // resistenze minime con LC1, medie con LC2 e LC3; moduli medi
        public void materiale_da_Tab11D(clMateriale m)
        {
            int i = m.numT11D;
            // Only materials with carMecc_auto set are filled. An index outside the description
            // table leaves the material unchanged.
            if (!m.carMecc_auto || i < 0 || i >= Tab11_descr.GetLength(0)) return;
            // Under Norma 1 the extra fv0 column pair shifts E, G and gamma two columns to the
            // right.
            int k = Progetto.Norma == 1 ? 2 : 0; //colonne di fv0 (solo Tab. C8.5.I)
            // Each quantity occupies a pair of columns. With LC1 the strengths (columns before
            // 4+k) take the first column of the pair; every other case takes the mean of the pair.
            // E and G are therefore always means. For example, a pair 2.4 and 3.2 gives 2.4 with
            // LC1 and 2.8 with LC2.
            Func<int, double> val = c => m.LC == 1 && c < 4 + k ? Tab11_1[i, c] : (Tab11_1[i, c] + Tab11_1[i, c + 1]) / 2;
            m.descrizione = Tab11_descr[i, 0];
            m.descr2 = Tab11_descr[i, 1];
            m.fk = val(0);
            m.fvk0 = val(2);
            // Without the fv0 columns, fv0 is set to zero.
            m.fv0 = k > 0 ? val(4) : 0;
            m.E = val(4 + k);
            m.G = val(6 + k);
            // gamma is a single column and is not averaged.
            m.gamma = Tab11_1[i, 8 + k];
            // Column 17 is read only for the Norma 1 table.
            if (k > 0) m.T2_max_2019 = Tab11_1[i, 17];
        }

        // profili in acciaio (files/ArchivioProfiliAcciaio.csv, ';'): Des, G, b, h, tw, tf, r, hi, d [mm], A, Iz, Avz, Iy, iy, iz, Wel,y, Wel,z [cm]
        List<string[]> archivioProfiliHE;
        List<string[]> ArchivioProfiliHE
        {
            get
            {
                // Loaded on first use. A missing file leaves an empty, non-null list, so the load
                // and its message happen once.
                if (archivioProfiliHE == null) leggi_archivio_sezioni_acciaio();
                return archivioProfiliHE;
            }
        }

        private void leggi_archivio_sezioni_acciaio()
        {
            archivioProfiliHE = new List<string[]>();
            string f = Path.Combine(Path.Combine(Application.StartupPath, "files"), "ArchivioProfiliAcciaio.csv");
            if (!File.Exists(f)) { MessageBox.Show("Impossibile trovare l'archivio dei profili in acciaio:\n" + f); return; }
            foreach (string riga in File.ReadAllLines(f))
                if (riga.Trim() != "") archivioProfiliHE.Add(riga.Split(';'));
            tsMsgBottom.Text = "archivio profili in acciaio: " + (archivioProfiliHE.Count - 1) + " profili";
        }

        // sezione a doppio T del profilo (cm, origine nello spigolo in basso a sinistra, raccordi anima-ali con bulge);
        // profilo assente dall'archivio: rettangolo travi_b x travi_h. Dati del profilo in solaio.sezioneAcciaio_dati
        // (G [kg/m], b, h, tw, tf, r [cm]); la polilinea resta nel blocco solo con disegna
        public vdPolyline SezioneAcciaio(string nome, vdBlock blk, bool disegna, clSolaio solaio)
        {
            // Matches the name exactly against the first field.
            string[] pr = ArchivioProfiliHE.Find(r => r[0] == nome);
            // Columns 1 to 6 are G, b, h, tw, tf, r. G stays in kg/m and the rest go from mm to
            // cm; for example, h 200 mm becomes 20 cm. In the fallback, web width b and flange tf
            // = h/2 make x1 = 0 and x2 = b, and r = 0, so the outline reduces to a b x h
            // rectangle.
            double[] d = pr != null ? Enumerable.Range(1, 6).Select(c => clFunctionsGen.func_converti_string_to_db(pr[c]) / (c > 1 ? 10 : 1)).ToArray()
                                    : new[] { 0, solaio.travi_b, solaio.travi_h, solaio.travi_b, solaio.travi_h / 2, 0 };
            solaio.sezioneAcciaio_dati = d;
            // The web is centred. For example, b = 10 and tw = 0.6 give x1 = 4.7 and x2 = 5.3.
            double b = d[1], h = d[2], tf = d[4], r = d[5], x1 = (b - d[3]) / 2, x2 = (b + d[3]) / 2;
            // There are 16 vertices, counter-clockwise from the bottom-left corner. Vertex pairs
            // 3-4, 5-6, 11-12 and 13-14 bound the four web-flange fillets.
            double[,] v = { { 0, 0 }, { b, 0 }, { b, tf }, { x2 + r, tf }, { x2, tf + r }, { x2, h - tf - r }, { x2 + r, h - tf }, { b, h - tf }, { b, h },
                            { 0, h }, { 0, h - tf }, { x1 - r, h - tf }, { x1, h - tf - r }, { x1, tf + r }, { x1 - r, tf }, { 0, tf } };
            // Bulge = tan(angle/4); for 90° that is tan(π/8) ≈ 0.414. The negative sign turns the
            // arc inward.
            double q = -Math.Tan(Math.PI / 8); //raccordo di 90° concavo
            vdPolyline pl = blk.AddPolyLine(v);
            // Each bulge applies to the segment from its vertex to the next, so only segments 3,
            // 5, 11 and 13 are arcs.
            pl.BulgeList = new double[] { 0, 0, 0, q, 0, q, 0, 0, 0, 0, 0, q, 0, q, 0, 0 };
            pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            // Without disegna the polyline is removed from the block but still returned for its
            // geometry.
            if (!disegna) blk.RemoveItem(pl);
            return pl;
        }

        // classi del legno (files/ArchivioLegno.xml, EN 338 / EN 1194): al primo uso ne riempie ArchivioMaterialeLegno
        string ArchivioLegno_filename
        {
            get
            {
                string f = Path.Combine(Path.Combine(Application.StartupPath, "files"), "ArchivioLegno.xml");
                // Reading the path fills ArchivioMaterialeLegno as a side effect, only while the
                // list is empty. A file with no MaterialeLegno nodes is therefore reread on every
                // access. The path is returned even when the file is missing.
                if (ArchivioMaterialeLegno.Count == 0 && File.Exists(f))
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(f);
                    foreach (System.Xml.XmlNode n in doc.SelectNodes("ArchivioMateriali/MaterialeLegno"))
                    {
                        clMaterialeLegno m = new clMaterialeLegno();
                        m.xml_read(n.InnerXml);
                        ArchivioMaterialeLegno.Add(m);
                    }
                }
                return f;
            }
        }

        #endregion
    }
}
