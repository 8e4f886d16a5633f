/*
 * Builds a small project and turns its report XML nodes into RTF through the private
 * stampa_rtf_crea_doc. It saves the result to a temp file and searches the RTF text for titles,
 * input values and results. The helpers reach private members of frmMain by name, so a rename
 * shows only when the tests run. Besides the full and single-verification reports, the tests cover
 * the login gate on the print menus, the demo document and the aggregates report.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using elraTro;
using Meccanismi.Tests;
using Xunit;

// stampe: i nodi xml delle relazioni diventano il documento RTF di stampa_report_RTF_XML (stampa_rtf_crea_doc);
// la finestra di salvataggio resta fuori. Il menu passa dal login (check_login), che qui non si supera.
public class StampaTests : Dialoghi
{
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Invoke hands back the method's result as object; an exception thrown inside it arrives
    /// wrapped in TargetInvocationException.
    /// </summary>
    static object esegui(frmMain f, string metodo, params object[] args) => typeof(frmMain).GetMethod(metodo, Priv).Invoke(f, args);
    static T campo<T>(frmMain f, string nome) => (T)typeof(frmMain).GetField(nome, Priv).GetValue(f);

    // due piani con una parete ciascuno (s = 45 e b = 420), tirante in testa: due ribaltamenti e una flessione verticale
    static frmMain progetto()
    {
        frmMain f = new frmMain(new string[0]);
        // reports is static; clearing it keeps reports left by earlier tests out of this document.
        frmMain.reports.Clear();
        frmMain.Progetto.titolo = "Casa Rossi";
        // The two calls give pareti[0] and pareti[1], one wall per floor, which the next lines
        // change.
        f.nuovo_piano();
        f.nuovo_piano();
        frmMain.pareti[0].s = 45;
        frmMain.pareti[1].b = 420;
        // The tie has both ends on wall 2, and running every verification with "noaskver" must
        // then yield exactly three verifications.
        frmMain.tiranti.Add(new clTirante { numero = 1, numero_parete_in = 2, numero_parete_fin = 2, Pos = new double[] { 0, 320 } });
        f.verifiche_esegui_tutte("noaskver");
        Assert.Equal(3, frmMain.verifiche.Count);
        return f;
    }

    static string rtf(frmMain f, XmlNode x)
    {
        string file = Path.Combine(Path.GetTempPath(), "rel_" + Guid.NewGuid().ToString("N") + ".rtf");
        ((DW.RtfWriter.RtfDocument)esegui(f, "stampa_rtf_crea_doc", x)).save(file);
        string s = File.ReadAllText(file);
        File.Delete(file);
        return s;
    }

    [Fact]
    public void Relazione_di_calcolo_con_dati_di_input_e_tutte_le_verifiche()
    {
        using (frmMain f = progetto())
        {
            // Argument 0 asks for the whole report, while list position 2 asks for verification 2
            // alone.
            string s = rtf(f, (XmlNode)esegui(f, "stampa_xml_relazione_Meccanismi", 0));

            Assert.StartsWith("{\\rtf1", s);
            Assert.Contains("Casa Rossi", s);
            // In RTF every table cell ends with \cell, so " 45\cell" matches a cell whose text is
            // exactly 45.
            Assert.Contains(" 45\\cell", s);                            // spessore parete 1
            Assert.Contains(" 420\\cell", s);                           // lunghezza parete 2
            foreach (clVerifica v in frmMain.verifiche)
            {
                // Values are rounded to 4 and 3 decimals and formatted with the current culture,
                // and they must match the report's cell text. For example, alfa0 = 0.125 looks for
                // " 0.125\cell".
                Assert.Contains(" " + Math.Round(v.alfa0, 4) + "\\cell", s);
                Assert.Contains(" " + Math.Round(v.Csic[2], 3) + "\\cell", s);
            }
            Assert.Contains("SPidx2\\cell", s);                         // tabella dei carichi del ribaltamento
            // i dati della flessione verticale stanno sotto la sua verifica (report n. 3), non sotto la n. 1
            Assert.True(s.IndexOf("n. pareti nel meccanismo: 2-1") > s.IndexOf("Verifica n. 3 - flessione verticale"));
            // PAGE is the RTF field for the current page number.
            Assert.Contains("\\field{\\*\\fldinst PAGE}", s);
        }
    }

    [Fact]
    public void Report_della_verifica_scelta_nella_lista()
    {
        using (frmMain f = progetto())
        {
            var cbo = campo<ToolStripComboBox>(f, "tsbTop_cboVer");
            // Position 2 of the list holds verification 2, which is verifiche[1].
            Assert.Equal("2 - ribaltamento", cbo.Items[2]);

            string s = rtf(f, (XmlNode)esegui(f, "stampa_xml_relazione_Meccanismi", 2));

            Assert.Contains("DETTAGLI VERIFICA", s);
            Assert.Contains(" " + Math.Round(frmMain.verifiche[1].a0star, 4) + "\\cell", s);
            Assert.DoesNotContain("Verifica n. 1", s);
            Assert.DoesNotContain("DATI DI INPUT", s);
        }
    }

    [Fact]
    public void Stampa_senza_login_apre_il_login_e_non_scrive()
    {
        using (frmMain f = progetto())
        {
            // Login windows already open are counted first; each of the two menu clicks must add
            // one.
            int login = Application.OpenForms.OfType<frmLogin>().Count();
            campo<ToolStripMenuItem>(f, "relazioneDiCalcoloToolStripMenuItem").PerformClick();
            campo<ToolStripMenuItem>(f, "stampareportAVideoToolStripMenuItem").PerformClick();

            Assert.Equal(login + 2, Application.OpenForms.OfType<frmLogin>().Count());
            Assert.DoesNotContain("relazione di calcolo", Testi);      // nessuna finestra di salvataggio della stampa
            // The new login windows are closed so they stay out of later tests.
            foreach (frmLogin l in Application.OpenForms.OfType<frmLogin>().ToList()) l.Close();
        }
    }

    [Fact]
    public void Demo_scrive_il_documento_di_prova()
    {
        using (frmMain f = new frmMain(new string[0]))
        {
            string file = Path.Combine(Environment.CurrentDirectory, "Demo.rtf");
            // Deleting first (File.Delete ignores a missing file) makes the read below prove that
            // the click wrote the file.
            File.Delete(file);
            campo<ToolStripMenuItem>(f, "stampademoToolStripMenuItem").PerformClick();

            string s = File.ReadAllText(file);
            Assert.Contains("Demo6: Table", s);
            // \clvmgf marks the first cell of a vertical merge.
            Assert.Contains("\\clvmgf", s);                             // celle unite (merge 1,0 per 4 righe)
            // NUMPAGES is the RTF field for the total page count.
            Assert.Contains("\\field{\\*\\fldinst NUMPAGES}", s);
        }
    }

    [Fact]
    public void Relazione_aggregati_con_i_dati_delle_pareti()
    {
        using (frmMain f = new frmMain(new string[0]))
        {
            f.nuovo_progetto("aggregati");
            frmMain.Progetto.titolo = "Aggregato Verdi";
            frmMain.piani.Add(new clPiano { numero = 1, h = 350, h_interpiano = 350 });
            frmMain.pareti.Add(new clParete { numero = 1, b = 530, s = 35, h = 350, piano = 1, materiale = frmMain.Archivio_materiali_muratura[0], Pin = new double[] { 0, 15, 0 }, Pfin = new double[] { 530, 15, 0 } });
            // Wall 2 is rotated by Rz = 90 and runs along y from (15, 0) to (15, 410).
            frmMain.pareti.Add(new clParete { numero = 2, b = 410, s = 35, h = 350, piano = 1, materiale = frmMain.Archivio_materiali_muratura[0], Pin = new double[] { 15, 0, 0 }, Pfin = new double[] { 15, 410, 0 }, Rz = 90 });

            // Fills ProgettoAggregati.xStampa, which the next line renders to RTF.
            esegui(f, "stampa_xml_relazione_Aggregati", "all");     // la finestra di salvataggio risponde No
            string s = rtf(f, frmMain.ProgettoAggregati.xStampa);

            Assert.Contains("Aggregato Verdi", s);
            Assert.Contains("VERIFICA US", s);
            Assert.Contains("DATI INPUT PARETI - PIANO 1", s);
            // The lengths of 530 and 410 cm appear in metres, with the number formatted in the
            // current culture.
            Assert.Contains(" " + 5.3 + "\\cell", s);                      // lunghezza [m] delle pareti
            Assert.Contains(" " + 4.1 + "\\cell", s);
            // \pict opens an embedded picture in RTF.
            Assert.Contains("\\pict", s);                               // modello 3D
        }
    }
}
