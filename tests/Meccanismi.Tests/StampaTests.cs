using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using elraTro;
using Meccanismi.Tests;
using Xunit;

// stampe di issue 8: i nodi xml della relazione (stampa_xml_relazione_Meccanismi, come stampa_dettagli_verifica) diventano
// il documento RTF di stampa_report_RTF_XML (stampa_rtf_crea_doc) salvato su file; la finestra di salvataggio resta fuori.
public class StampaTests : Dialoghi
{
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    static object esegui(frmMain f, string metodo, params object[] args) => typeof(frmMain).GetMethod(metodo, Priv).Invoke(f, args);

    // progetto di due pareti con due verifiche eseguite
    static frmMain progetto()
    {
        frmMain.pareti.Clear(); frmMain.piani.Clear(); frmMain.verifiche.Clear(); frmMain.reports.Clear();
        frmMain f = new frmMain(new string[0]);
        frmMain.Progetto.titolo = "Casa Rossi";
        frmMain.piani.Add(new clPiano { numero = 1, descrizione = "terra", h = 350, h_interpiano = 350 });
        frmMain.pareti.Add(new clParete { numero = 1, piano = 1, s = 45, h = 350, b = 510 });
        frmMain.pareti.Add(new clParete { numero = 2, piano = 1, s = 38, h = 350, b = 420 });
        var v1 = new clVerifica { numero = 1, meccanismo = "ribaltamento", paretiN = new[] { 1 }, alfa0 = 0.1234, a0star = 0.9876, Csic = new[] { 1.5, 1.25, 0.875, 0.5 } };
        v1.report.datiVerifica.Add("Mr stat: 77.7 kNm");
        var v2 = new clVerifica { numero = 2, meccanismo = "flessione verticale", paretiN = new[] { 2 }, alfa0 = 0.4321, Csic = new[] { 2.5, 2.25, 1.625, 1.5 } };
        frmMain.verifiche.Add(v1);
        frmMain.verifiche.Add(v2);
        return f;
    }

    static string rtf(frmMain f, int n)
    {
        XmlNode x = (XmlNode)esegui(f, "stampa_xml_relazione_Meccanismi", n);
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
            string s = rtf(f, 0);

            Assert.StartsWith("{\\rtf1", s);
            Assert.Contains("Casa Rossi", s);
            Assert.Contains("RELAZIONE DI CALCOLO", s);
            Assert.Contains("\\cell", s);                               // tabelle
            Assert.Contains(" 45\\cell", s);                            // spessore parete 1
            Assert.Contains(" 420\\cell", s);                           // lunghezza parete 2
            Assert.Contains(0.1234.ToString(), s);                      // alfa0 verifica 1
            Assert.Contains(0.875.ToString(), s);                       // Csis SLV verifica 1
            Assert.Contains(1.625.ToString(), s);                       // Csis SLV verifica 2
            Assert.Contains("Mr stat: 77.7 kNm", s);                    // report della verifica
            Assert.Contains("\\field{\\*\\fldinst PAGE}", s);           // numero di pagina a pie' pagina
        }
    }

    [Fact]
    public void Dettagli_della_verifica_scelta_nella_lista()
    {
        using (frmMain f = progetto())
        {
            var cbo = (ToolStripComboBox)typeof(frmMain).GetField("tsbTop_cboVer", Priv).GetValue(f);
            cbo.Items.Clear();
            cbo.Items.AddRange(new object[] { "ver. n.", "1 - ribaltamento", "2 - flessione verticale" });

            string s = rtf(f, 2);

            Assert.Contains("DETTAGLI VERIFICA", s);
            Assert.Contains(0.4321.ToString(), s);
            Assert.DoesNotContain(0.1234.ToString(), s);
            Assert.DoesNotContain("DATI DI INPUT", s);
        }
    }

    [Fact]
    public void Demo_scrive_il_documento_di_prova()
    {
        using (frmMain f = new frmMain(new string[0]))
        {
            string file = Path.Combine(Environment.CurrentDirectory, "Demo.rtf");
            File.Delete(file);
            try { esegui(f, "stampa_report_RTF_demo"); }
            catch (TargetInvocationException) { } // Process.Start: nessun programma che apra l'rtf

            string s = File.ReadAllText(file);
            Assert.Contains("Demo6: Table", s);
            Assert.Contains("\\clvmgf", s);                             // celle unite (merge 1,0 per 4 righe)
            Assert.Contains("\\field{\\*\\fldinst NUMPAGES}", s);
        }
    }
}
