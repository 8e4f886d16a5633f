/*
 * Builds the printed reports as an XML tree of headings, paragraphs and tables under a STAMPA
 * root, which stampa_report_RTF_XML then turns into RTF. stampa_dettagli_verifica is the entry
 * point: it checks the licence and asks stampa_xml_relazione_Meccanismi for either the full
 * calculation report or a single verification. Any exception is shown in a message box. Every list
 * table passes through stampa_xml_lista, which drops null elements and adds a header row. It then
 * goes to stampa_xml_tabella, which makes that row bold and merges it when it is a single title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace elraTro
{
    public partial class frmMain : Form
    {
        #region stampe

        DW.RtfWriter.RtfDocument GlobRtfDoc; //documento salvato dal thread di stampa (save_doc_stampa)
        string GlobRtfDoc_filename = "";
        readonly object lockThis = new object();
        string fileRTF = ""; //file RTF delle stampe CDS letto da file_RTF_txt

        /// <summary>
        /// Temp_dir and DirImg both resolve to DirTmp, so temporary files and print images share
        /// one folder.
        /// </summary>
        string Temp_dir { get { return DirTmp; } } //cartella dei file temporanei
        string DirImg { get { return DirTmp; } } //cartella delle immagini per le stampe

        /// <summary>
        /// intestazione della finestra: programma, tipo di progetto e file aperto
        /// </summary>
        private void imposta_header()
        {
            // E.g. with tipo_progetto "aggregati" and a project opened from casa.kmec the title
            // ends in " - aggregati - casa.kmec"; the file part is left out while PrjFullName is
            // empty.
            this.Text = SwTitle + " - " + tipo_progetto + (PrjFullName != "" ? " - " + Path.GetFileName(PrjFullName) : "");
        }

        private void reportVerificheToolStripMenuItem_Click(object sender, EventArgs e)
        {
            check_login("stampa report");
        }

        /// <summary>
        /// stampa RTF: n = indice della verifica nella lista tsbTop_cboVer (0 = relazione di calcolo con tutte le verifiche);
        /// senza licenza (versione light) passa dal login come le altre stampe
        /// </summary>
        private void stampa_dettagli_verifica(int n)
        {
            // Same licence gate as check_login, for callers that reach this method directly;
            // without a licence the login form opens instead.
            if (Auth != 1) { check_login("stampa report"); return; }
            this.Cursor = Cursors.WaitCursor;
            // The exception is caught here so that the wait cursor is reset on the next line in
            // every case.
            try { stampa_report_RTF_XML("", stampa_xml_relazione_Meccanismi(n)); }
            catch (Exception exc) { MessageBox.Show("Impossibile stampare la relazione.\n\n" + exc.Message); }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// nodi xml della relazione (testi e tabelle letti da stampa_report_RTF_XML): n &lt;= 0 dati generali, parametri
        /// sismici, dati di input e tutte le verifiche da stampare; n &gt; 0 solo la verifica n della lista tsbTop_cboVer
        /// </summary>
        private XmlNode stampa_xml_relazione_Meccanismi(int n)
        {
            XmlDocument xd = new XmlDocument();
            XmlNode xs = xd.AppendChild(xd.CreateElement("STAMPA"));
            // Default selection: verifications marked for printing (stampa other than 0), null
            // entries skipped.
            List<clVerifica> lista = verifiche.FindAll(v => v != null && v.stampa != 0);

            // Only a combo index above 0 and within the item count selects one verification; 0,
            // negative or out-of-range values give the full report.
            if (n > 0 && n < tsbTop_cboVer.Items.Count)
            {
                // The number is the text before the first '-' of the combo item, e.g. "3 -
                // ribaltamento" gives 3; the list becomes every verification with that number,
                // whatever its stampa flag.
                int num = clFunctionsGen.func_converti_string_to_int(tsbTop_cboVer.Items[n].ToString().Split('-')[0].Trim());
                lista = verifiche.FindAll(v => v != null && v.numero == num);
                stampa_xml_addText("DETTAGLI VERIFICA", ref xs, "", "H1", 0, "", "c");
                stampa_xml_addText(Progetto.titolo, ref xs, "", "p", 0, "", "c");
            }
            else
            {
                stampa_xml_addText("RELAZIONE DI CALCOLO", ref xs, "", "H1", 0, "", "c");
                stampa_xml_addText("Verifica dei meccanismi locali di collasso", ref xs, "", "p", 0, "", "c");
                stampa_xml_addText(Progetto.titolo + "\n" + Progetto.titolo2 + "\n" + Progetto.descrizione, ref xs, "", "p", 0, "", "c");

                stampa_xml_addText("1. DATI GENERALI", ref xs, "1", "H1", 0, "", "l");
                // Two-column table whose first row has an empty second cell, so stampa_xml_tabella
                // merges it into one title; Norma 1 prints NTC 2018, any other value NTC 2008.
                stampa_xml_tabella(ref xd, ref xs, "dati generali", "120|300", new string[,] {
                    { "DATI GENERALI", "" }, { "titolo", Progetto.titolo }, { "autore", Progetto.autore },
                    { "normativa", Progetto.Norma == 1 ? "NTC 2018 (D.M. 17/01/2018)" : "NTC 2008 (D.M. 14/01/2008)" },
                    { "latitudine", Progetto.latitudine.ToString() }, { "longitudine", Progetto.longitudine.ToString() },
                    { "vita nominale Vn", Progetto.Vn + " anni" }, { "classe d'uso", Progetto.Cluso.ToString() },
                    { "fattore di confidenza FC", Progetto.FC.ToString() }, { "fattore di struttura q", Progetto.q.ToString() } });

                stampa_xml_addText("1.1 Parametri sismici", ref xs, "", "H2", 0, "", "l");
                string[] sl = { "SLO", "SLD", "SLV", "SLC" };
                double[] ag = { Progetto.AgSLO, Progetto.AgSLD, Progetto.AgSLV, Progetto.AgSLC };
                // Row 0 is the header; rows 1 to 4 take SLO, SLD, SLV and SLC from indices 0 to 3
                // of Tr, F0 and Tcstar, with ag/g rounded to 4 decimals and F0, Tc* to 3.
                string[,] t = new string[5, 5] { { "stato limite", "Tr [anni]", "ag/g", "F0", "Tc* [s]" }, { "", "", "", "", "" }, { "", "", "", "", "" }, { "", "", "", "", "" }, { "", "", "", "", "" } };
                for (int i = 0; i < 4; i++)
                {
                    t[i + 1, 0] = sl[i]; t[i + 1, 1] = Progetto.Tr[i].ToString(); t[i + 1, 2] = Math.Round(ag[i], 4).ToString();
                    t[i + 1, 3] = Math.Round(Progetto.F0[i], 3).ToString(); t[i + 1, 4] = Math.Round(Progetto.Tcstar[i], 3).ToString();
                }
                stampa_xml_tabella(ref xd, ref xs, "parametri sismici", "80", t);

                stampa_xml_addText("2. DATI DI INPUT", ref xs, "1", "H1", 0, "", "l");
                // Each input list becomes a table only if it has non-null elements; an empty list
                // prints neither heading nor table.
                stampa_xml_lista(ref xd, ref xs, "piani", new[] { "n.", "descrizione", "quota [cm]", "h interpiano [cm]" }, piani,
                    p => new[] { p.numero.ToString(), p.descrizione, p.h.ToString(), p.h_interpiano.ToString() });
                stampa_xml_lista(ref xd, ref xs, "pareti", new[] { "n.", "piano", "s [cm]", "h [cm]", "b [cm]", "z [cm]", "muratura" }, pareti,
                    p => new[] { p.numero.ToString(), p.piano.ToString(), p.s.ToString(), p.h.ToString(), p.b.ToString(), p.z.ToString(), p.materiale == null ? "" : p.materiale.descrizione });
                stampa_xml_lista(ref xd, ref xs, "solai", new[] { "n.", "piano", "pareti", "luce [cm]", "pp [kN/m2]", "perm. [kN/m2]", "var. [kN/m2]" }, solai,
                    p => new[] { p.numero.ToString(), p.piano.ToString(), p.pareteIn + "-" + p.pareteFin, p.l.ToString(), p.pp.ToString(), p.pperm.ToString(), p.pvar.ToString() });
                stampa_xml_lista(ref xd, ref xs, "volte", new[] { "n.", "tipo", "pareti", "luce [cm]", "h chiave [cm]", "s [cm]" }, volte,
                    p => new[] { p.numero.ToString(), p.tipo, p.pareteIn + "-" + p.pareteFin, p.L.ToString(), p.h_chiave.ToString(), p.s.ToString() });
                stampa_xml_lista(ref xd, ref xs, "tiranti", new[] { "n.", "pareti", "n. tiranti", "d [mm]", "fy [MPa]" }, tiranti,
                    p => new[] { p.numero.ToString(), p.numero_parete_in + "-" + p.numero_parete_fin, p.num_tiranti.ToString(), p.d.ToString(), p.fy.ToString() });
                stampa_xml_lista(ref xd, ref xs, "coperture in legno", new[] { "n.", "pareti", "larghezza [cm]", "lunghezza [cm]", "falda [°]" }, coperture,
                    p => new[] { p.numero.ToString(), p.pareteIn + "-" + p.pareteFin, p.larghezza.ToString(), p.lunghezza.ToString(), p.alfa_falda_diretta.ToString() });

                stampa_xml_addText("3. VERIFICHE", ref xs, "1", "H1", 0, "", "l");
                // Csic indices 1 and 2 are SLD and SLV, matching the detail table below where 0 is
                // SLO and 3 is SLC.
                stampa_xml_lista(ref xd, ref xs, "sintesi verifiche", new[] { "n.", "meccanismo", "pareti", "alfa0", "a0*", "Csis SLD", "Csis SLV" }, lista,
                    v => new[] { v.numero.ToString(), v.meccanismo, string.Join("-", v.paretiN), Math.Round(v.alfa0, 4).ToString(), Math.Round(v.a0star, 4).ToString(),
                        Math.Round(v.Csic[1], 3).ToString(), Math.Round(v.Csic[2], 3).ToString() });
            }

            // Runs in both modes; for a single verification this loop is the whole body after the
            // title.
            foreach (clVerifica v in lista)
            {
                stampa_xml_addText("Verifica n. " + v.numero + " - " + v.meccanismo + " (pareti " + string.Join("-", v.paretiN) + ")", ref xs, "", "H2", 0, "", "l");
                stampa_xml_tabella(ref xd, ref xs, "risultati verifica " + v.numero, "200|120", new string[,] {
                    { "RISULTATI", "" }, { "quota cerniera Hpci [cm]", Math.Round(v.Hpci, 2).ToString() },
                    { "moltiplicatore di attivazione alfa0", Math.Round(v.alfa0, 4).ToString() }, { "massa partecipante M*", Math.Round(v.Mstar, 3).ToString() },
                    { "frazione di massa partecipante e*", Math.Round(v.gm, 3).ToString() }, { "accelerazione di attivazione a0*", Math.Round(v.a0star, 4).ToString() },
                    { "accelerazione di domanda SLD", Math.Round(v.agd_SLD, 4).ToString() }, { "accelerazione di domanda SLV", Math.Round(v.agd_SLV, 4).ToString() },
                    { "coeff. di sicurezza SLO", Math.Round(v.Csic[0], 3).ToString() }, { "coeff. di sicurezza SLD", Math.Round(v.Csic[1], 3).ToString() },
                    { "coeff. di sicurezza SLV", Math.Round(v.Csic[2], 3).ToString() }, { "coeff. di sicurezza SLC", Math.Round(v.Csic[3], 3).ToString() } });
                // Text of the verification: its own report lines, then the last other report in
                // reports with the same number (input, verification and calculation data), then
                // the comments, all gathered in a new list.
                List<string> righe = new List<string>(v.report.datiInput);
                righe.AddRange(v.report.datiVerifica);
                clReport rep = reports.FindLast(r => r.numero == v.numero && r != v.report);
                if (rep != null) { righe.AddRange(rep.datiInput); righe.AddRange(rep.datiVerifica); righe.AddRange(rep.dati_calcolo); }
                righe.AddRange(v.commenti);
                // righe dei carichi della verifica a ribaltamento (valori separati da '|', nell'ordine di verifica_ribaltamento)
                string[] cc = "carico|Pai|Pnai|Hc|eccV|Fh|dx|SPai|SPnai|SPaidx|SPnaidx|SPnaidy|SFhdh|eccXci|SPidx2".Split('|');
                // A line counts as a load row when it splits into exactly 15 fields, one per
                // column name, and contains no '='; e.g. a line with 14 separators is taken, while
                // "Pai = 12" stays in the text.
                List<string> carichi = righe.FindAll(r => r.Split('|').Length == cc.Length && !r.Contains("="));
                // Every line equal to an extracted row is removed, duplicates included, so no load
                // row is also printed as text.
                righe.RemoveAll(carichi.Contains);
                stampa_xml_lista(ref xd, ref xs, "carichi della verifica " + v.numero, cc, carichi, r => r.Split('|'));
                // The remaining lines form one paragraph; each "\n\n" pair is replaced by a single
                // "\n", e.g. "a\n\nb" becomes "a\nb".
                if (righe.Count > 0) stampa_xml_addText(string.Join("\n", righe).Replace("\n\n", "\n").Trim(), ref xs, "", "p", 0, "", "l");
            }
            return xs;
        }

        // tabella con una riga di intestazione (in grassetto) da un elenco di elementi
        private void stampa_xml_lista<T>(ref XmlDocument xd, ref XmlNode xs, string titolo, string[] colonne, List<T> elementi, Func<T, string[]> riga)
        {
            // FindAll builds a new list, so the caller's list keeps its null entries.
            elementi = elementi.FindAll(x => x != null);
            if (elementi.Count == 0) return;
            // The heading is the title with its first letter in upper case, e.g. "piani" becomes
            // "Piani".
            stampa_xml_addText(titolo.Substring(0, 1).ToUpper() + titolo.Substring(1), ref xs, "", "H3", 0, "", "l");
            // Row 0 holds the column names; each element fills one row from its riga array, which
            // must have at least as many entries as there are columns, extra entries being
            // ignored.
            string[,] t = new string[elementi.Count + 1, colonne.Length];
            for (int j = 0; j < colonne.Length; j++) t[0, j] = colonne[j];
            for (int i = 0; i < elementi.Count; i++)
            {
                string[] r = riga(elementi[i]);
                for (int j = 0; j < colonne.Length; j++) t[i + 1, j] = r[j];
            }
            // The verification summary, recognised by "meccanismo" as second column, gets
            // "30|110"; every other list gets "30".
            stampa_xml_tabella(ref xd, ref xs, titolo, colonne[1] == "meccanismo" ? "30|110" : "30", t);
        }

        private void stampa_xml_tabella(ref XmlDocument xd, ref XmlNode xs, string nome, string colsw, string[,] dati)
        {
            XmlNode tabella = xs.AppendChild(xd.CreateElement("tabella"));
            // Rows and columns come from the array bounds; nome is passed both as table name and
            // as title.
            stampa_xml_crea_tabella(ref xd, ref tabella, dati.GetLength(0), dati.GetLength(1), nome, colsw, "l", StampaSetting_Gen.tabella_borders, nome, "", dati);
            ((XmlElement)tabella.FirstChild).SetAttribute("font", "bold");
            // The first child built by stampa_xml_crea_tabella is set bold; when the second header
            // cell is empty its first cell gets merge "columns|1", e.g. "2|1" for two columns, so
            // dati needs at least two columns.
            if (dati[0, 1] == "") ((XmlElement)tabella.FirstChild.FirstChild).SetAttribute("merge", dati.GetLength(1) + "|1");
        }

        #endregion
    }
}
