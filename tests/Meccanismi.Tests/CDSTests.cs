/*
 * Tests that frmMain's CDS menu commands read RTF printouts from a temporary project folder and
 * fill the project data, floors, walls and masonry archives. Each test gets a fresh window from
 * finestra, which empties the folder and points both the private DirTmp field and the project's
 * CDS folder at it. stampe then writes Stampa1.rtf and Stampa6.rtf and stores their paths in the
 * project. The private handlers are invoked by reflection, with input reading before wall
 * verification loading. Dialog answers are set through Risposta and shown messages are read from
 * Testi, both inherited from Dialoghi. Progetto, piani and pareti are static on frmMain, so their
 * contents persist between tests in the same process.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AxXtremePropertyGrid;
using elraTro;
using XtremePropertyGrid;
using Meccanismi.Tests;
using Xunit;

// import delle stampe CDS dal menu "Leggi dati CDS"; sotto Xvfb
public class CDSTests : Dialoghi
{
    /// <summary>
    /// only private and internal instance members match, so static members are not reachable
    /// through these helpers
    /// </summary>
    const BindingFlags Tutti = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field fails with
    /// NullReferenceException
    /// </summary>
    static void imposta(frmMain f, string nome, object v) => typeof(frmMain).GetField(nome, Tutti).SetValue(f, v);
    /// <summary>
    /// handlers are called like events with null sender and null args, so the target must take
    /// exactly two parameters
    /// </summary>
    static void esegui(frmMain f, string metodo) => typeof(frmMain).GetMethod(metodo, Tutti).Invoke(f, new object[] { null, null });
    /// <summary>
    /// builds a minimal RTF: rows are separated by \par and tabs become \tab control words so
    /// columns survive, e.g. "1\t3.00" becomes "1\tab 3.00"
    /// </summary>
    static string rtf(params string[] righe) => @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0 " + string.Join(@"\par ", righe.Select(r => r.Replace("\t", @"\tab "))) + @"\par}";

    // cartella del progetto CDS e file temporanei della prova (datiCDS.xml) tutti in dir
    static frmMain finestra(string dir)
    {
        // removes files left by an earlier run, so only what this test writes is found
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        frmMain f = new frmMain(new string[0]);
        imposta(f, "DirTmp", dir);
        frmMain.Progetto.CDS_DirPrj = dir;
        return f;
    }

    // Stampa1 (quote dei piani, murature) e Stampa6 (geometria dei maschi e sforzi normali) di due piani, nella cartella del progetto CDS
    static void stampe(string dir, params string[] altre)
    {
        // the assignment inside the call records the path in the project and writes the file
        // there; extra sections in altre follow the masonry tables
        File.WriteAllText(frmMain.Progetto.CDS_Stampe_Input = Path.Combine(dir, "Stampa1.rtf"), rtf(new[] {
            "QUOTE PIANI SISMICI ED INTERPIANI", "", "", "1\t3.00\tP\t\t2\t6.00\tP", "",
            "DATI MASCHI MURARI 1/2", "", "Mat\tDescrizione Estesa\tTipo\tPeso", "\t\t\tkg/mc", "1\tPietrame\tE\t1900", "",
            "DATI MASCHI MURARI 2/2", "", "Mat\tGamma\tfk\tfkv\tMod.E\tMod.G", "\t\tN/mmq\tN/mmq\tN/mmq\tN/mmq", "1\t2\t1.00\t0.018\t870\t290", "" }.Concat(altre).ToArray()));
        // two walls per level; level 2 has Hinf 3.00, which the test expects as z 300
        File.WriteAllText(frmMain.Progetto.CDS_Stampe_VerMurature = Path.Combine(dir, "Stampa6.rtf"), rtf(
            "GEOMETRIA MASCHI MURARI ALLA QUOTA 1", "Muro\tAsta\tXin\tYin\tXfin\tYfin\tHinf\tHmur\tSpess\tMat",
            "1\t11\t0.00\t0.00\t6.00\t0.00\t0.00\t300\t40\t1", "2\t12\t6.00\t0.00\t6.00\t4.00\t0.00\t300\t40\t1",
            "GEOMETRIA MASCHI MURARI ALLA QUOTA 2", "1\t21\t0.00\t0.00\t6.00\t0.00\t3.00\t300\t30\t1", "2\t22\t6.00\t0.00\t6.00\t4.00\t3.00\t300\t30\t1",
            "VERIFICHE STATICHE ALLA QUOTA 1", "Muro\tN (t)", "1\t12.50", "2\t10.00",
            "VERIFICHE STATICHE ALLA QUOTA 2", "Muro\tN (t)", "1\t6.00", "2\t5.00"));
    }

    [Fact]
    public void Le_stampe_CDS_danno_piani_pareti_carichi_e_murature()
    {
        string dir = Path.Combine(Path.GetTempPath(), "prova_CDS");
        frmMain f = finestra(dir);
        // dati generali: sito (prima la longitudine est), livello di conoscenza tra i coefficienti parziali; combinazioni dei carichi
        stampe(dir, "DATI GENERALI DI STRUTTURA", "P A R A M E T R I    S I S M I C I", "Vita Nominale\t50\tClasse d'Uso\tII",
            "Longitudine Est\t12.49\tLatitudine Nord\t41.89", "Categoria Suolo\tB\tCoeff. Topografico\t1.00", "Sistema X\tM\tSistema Y\tM",
            "Regolarita' Altezza\tNO\tRegolarita' Pianta\tNO", "Direzione Sisma\t0\tSisma Verticale\tNO",
            "\tCOEFFICIENTI DI SICUREZZA PARZIALI DEI MATERIALI", "Gamma M muratura\t3.00\tLivello di Conoscenza\tLC2", "Fatt. Confidenza\t1.20\tGamma M acciaio\t1.05", "",
            "\tCOMBINAZIONI CARICHI SLU", "Cmb\tG1\tQ1\tQ2", "1\t1.30\t1.50\t0", "");
        // input data are read before the verification printout, the order the menu expects
        esegui(f, "rileggiDatiDiInputToolStripMenuItem_Click");
        esegui(f, "caricaDatiVerificheMuraturaToolStripMenuItem_Click");

        // the printout gives longitude first, but the assertion lists latitude first
        Assert.Equal(new[] { 41.89, 12.49 }, new[] { frmMain.Progetto.latitudine, frmMain.Progetto.longitudine });
        // "LC2" becomes the number 2
        Assert.Equal(2, frmMain.Progetto.LC);
        System.Xml.XmlDocument cds = new System.Xml.XmlDocument();
        cds.Load(Path.Combine(dir, "datiCDS.xml"));
        Assert.Equal(new[] { "1", "1.30" }, new[] { "numero", "G1" }.Select(a => cds.SelectSingleNode("//COMBINAZIONI_CARICHI/carico/@" + a)?.Value));
        // floor heights 3.00 and 6.00 m arrive as 300 and 600 cm
        Assert.Equal(new double[] { 300, 600 }, frmMain.piani.Select(p => p.h_fond));
        // two walls on each of two levels
        Assert.Equal(4, frmMain.pareti.Count);
        clParete p2 = frmMain.pareti[1];
        // wall 2 on level 1 runs from (6,0) to (6,4): b 400 cm, s 40, x 600 from Xin, z 0 from
        // Hinf
        Assert.Equal(new double[] { 1, 400, 40, 600, 0 }, new[] { p2.piano, p2.b, p2.s, p2.x, p2.z });
        Assert.Equal(300, frmMain.pareti[3].z);
        Assert.Equal(125, frmMain.pareti[0].CDS_N); // 12.50 t in decine di kN
        Assert.Equal(new[] { "Pietrame", "1" }, new[] { p2.materiale.descrizione, p2.materiale.fk.ToString() });
        f.Dispose();
    }

    [Fact]
    public void Aggregati_archivio_materiali_ogni_muratura_nella_pagina_della_sua_lista()
    {
        string dir = Path.Combine(Path.GetTempPath(), "prova_CDS_archivio");
        frmMain f = finestra(dir);
        f.Show(); // l'albero da' la selezione (AfterSelect) nella finestra mostrata
        Risposta = DialogResult.Yes; // inizializza l'archivio murature
        f.nuovo_progetto("aggregati");
        f.ProgettoAggregati_addnew_materiale_archivio().descrizione = "muratura del progetto";
        stampe(dir);
        esegui(f, "rileggiDatiDiInputToolStripMenuItem_Click");
        esegui(f, "caricaDatiVerificheMuraturaToolStripMenuItem_Click");
        esegui(f, "materialiToolStripMenuItem_Click"); // Archivio > materiali
        // the tree and the property grid are private fields, read by reflection
        TreeView tv = (TreeView)typeof(frmMain).GetField("TV1", Tutti).GetValue(f);
        AxPropertyGrid pg = (AxPropertyGrid)typeof(frmMain).GetField("PG1", Tutti).GetValue(f);
        // prefix match returns the first item in category order whose caption starts with the
        // label
        PropertyGridItem voce(string etichetta) => pg.Categories.SelectMany(c => c.Childs).First(i => i.Caption.StartsWith(etichetta));

        tv.SelectedNode = tv.Nodes["archivio materiali muratura"].Nodes[0]; // archivio murature Tab.C8A.2.1: la muratura letta da CDS
        Assert.Equal(new object[] { "Pietrame", 1.0, 870.0 }, new[] { voce("descrizione").Value, voce("fk").Value, voce("E [MPa]").Value });
        voce("fk").Value = "1.5";
        // the handler is invoked directly with an event built on the fk item, so the edit reaches
        // the archive
        typeof(frmMain).GetMethod("PG1_ValueChanged", Tutti).Invoke(f, new object[] { null, new _DPropertyGridEvents_ValueChangedEvent(voce("fk")) });
        Assert.Equal(1.5, frmMain.Archivio_materiali_muratura[0].fk);
        // the grid still shows 1.5 after the change is handled
        Assert.Equal(1.5, voce("fk").Value);

        tv.SelectedNode = tv.Nodes["archivio murature progetto"].Nodes[0]; // archivio del progetto aggregati: la sua pagina
        Assert.Equal("muratura del progetto", voce("descrizione").Value);
        f.Dispose();
    }

    [Fact]
    public void Cartella_senza_le_stampe_rifiutata()
    {
        frmMain f = finestra(Path.Combine(Path.GetTempPath(), "prova_CDS_vuota"));
        frmMain.pareti.Clear();
        Risposta = DialogResult.Yes; // rilegge la cartella; sceglie i file (nessuno)
        esegui(f, "apriProgettoCDSToolStripMenuItem_Click");
        // one message per missing printout; the regex extracts the file name, expected in this
        // order
        Assert.Equal(new[] { "Stampa1.rtf", "Stampa2.rtf", "Stampa6.rtf" }, Testi.Where(t => t.StartsWith("Nella directory non è stato trovato")).Select(t => Regex.Match(t, @"Stampa\d\.rtf").Value));
        // a folder without printouts imports no walls
        Assert.Empty(frmMain.pareti);
        f.Dispose();
    }
}
