using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AxXtremePropertyGrid;
using elraTro;
using XtremePropertyGrid;
using Meccanismi.Tests;
using Xunit;

// griglia dati PG1: pagine compilate da PG1_compila, modifiche per la via dell'evento ValueChanged
public class PG1Tests : Dialoghi
{
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    static AxPropertyGrid PG(frmMain f) => (AxPropertyGrid)typeof(frmMain).GetField("PG1", Priv).GetValue(f);
    /// <summary>
    /// Matching is by caption prefix and takes the first hit in category order, so a label that
    /// prefixes another can pick the wrong item.
    /// </summary>
    static PropertyGridItem voce(frmMain f, string etichetta) => PG(f).Categories.SelectMany(c => c.Childs).First(i => i.Caption.StartsWith(etichetta));
    static void cambia(frmMain f, string etichetta, object valore)
    {
        PropertyGridItem it = voce(f, etichetta);
        it.Value = valore;
        // Calling the ValueChanged handler with an event built on the item sends the new value
        // down the same path as an edit made in the grid.
        typeof(frmMain).GetMethod("PG1_ValueChanged", Priv).Invoke(f, new object[] { null, new _DPropertyGridEvents_ValueChangedEvent(it) });
    }
    static frmMain nuovo() => new frmMain(new string[0]);

    [Fact]
    public void Dati_generali_mostra_e_modifica_il_titolo()
    {
        frmMain f = nuovo();
        f.PG1_compila("dati_generali");
        // The grid's Tag names the page and the shown element as "page-number".
        Assert.Equal("dati_generali-0", PG(f).Tag);
        cambia(f, "titolo", "Scuola elementare");
        Assert.Equal("Scuola elementare", frmMain.Progetto.titolo);
        Assert.Equal("Scuola elementare", voce(f, "titolo").Value);
    }

    [Fact]
    public void Vita_nominale_cambia_Tr_ag_e_spettro_e_rifiuta_numeri_non_validi()
    {
        frmMain f = nuovo();
        // 4 punti del reticolo nel sito (stessi valori): ag, F0, Tc* per Tr = 30 ... 2475
        string[] riga = new[] { "1", "12.4470326", "41.9102251" }.Concat(Enumerable.Range(0, 9).SelectMany(i => new[] { (0.3 + 0.1 * i).ToString(System.Globalization.CultureInfo.InvariantCulture), "2.5", "0.3" })).ToArray();
        // Element 0 is left as an empty 30-column row; the four grid points follow with identical
        // values, so any interpolation gives the same numbers.
        frmMain.Progetto.Punti_INGV = new List<string[]> { new string[30], riga, riga, riga, riga };
        f.PG1_compila("progetto_parsismici");
        // The default Tr SLV before the nominal life changes.
        Assert.Equal(475.0, (double)voce(f, "Tr SLV").Value);

        cambia(f, "vita nominale", "100");

        // Vr = 100 x 1.0; Tr SLV = -100 / ln(1 - 0.10) = 949; ag tra Tr 475 (0.9) e 975 (1.0), interpolazione logaritmica
        Assert.Equal(100, frmMain.Progetto.Vn);
        // Index 2 of Tr is SLV.
        Assert.Equal(949.0, frmMain.Progetto.Tr[2]);
        Assert.Equal(949.0, (double)voce(f, "Tr SLV").Value);
        Assert.Equal(clFunctionsGen.INGV_interpolazione_log(0.9, 1.0, 475, 975, 949) / clFunctionsGen.g, frmMain.Progetto.AgSLV, 9);
        // The first value of the SLV spectrum is ag · Ss · St.
        Assert.Equal(frmMain.Progetto.AgSLV * frmMain.Progetto.Ss[2] * frmMain.Progetto.St, f.MatrSpettri[2, 0], 9);

        // An empty value and a non-numeric value are both refused: Vn stays 100 and the grid shows
        // 100 again.
        cambia(f, "vita nominale", "");
        cambia(f, "vita nominale", "abc");
        Assert.Equal(100, frmMain.Progetto.Vn);
        Assert.Equal("100", voce(f, "vita nominale").Value.ToString());
    }

    [Fact]
    public void Parametri_di_calcolo_e_spettri()
    {
        frmMain f = nuovo();
        f.PG1_compila("progetto_parcalcolo");
        cambia(f, "livello di conoscenza LC", "3");
        Assert.Equal(3, frmMain.Progetto.LC);
        // Changing LC on the project also sets it on every masonry material.
        Assert.All(frmMain.Archivio_materiali_muratura, m => Assert.Equal(3, m.LC));

        f.PG1_compila("spettro", -1, 0);
        Assert.Equal(4, PG(f).Categories.Count);
        // The grid shows the spectrum value rounded to 4 decimals.
        Assert.Equal(Math.Round(f.MatrSpettri[2, 2], 4), (double)PG(f).Categories[2].Childs[2].Value);
    }

    [Fact]
    public void Parete_nuova_dal_menu_e_modifica_di_spessore_e_geometria()
    {
        frmMain f = nuovo();
        // nuovo_piano adds a floor with one wall and opens that wall's page.
        f.nuovo_piano();
        clParete p = frmMain.pareti.Last();
        Assert.Equal("parete-" + p.numero, PG(f).Tag);

        cambia(f, "spessore s", "45");
        cambia(f, "scostamento finale dx", "100");

        // fili 1 (0,0) e 2 (500,0): con dxf = 100 la parete va da 0 a 600
        Assert.Equal(45, p.s);
        Assert.Equal(600, p.b, 6);
        Assert.Equal(600.0, (double)voce(f, "lunghezza b").Value);

        // con 2 meccanismi di collasso il piano nuovo non porta una parete
        f = nuovo();
        f.PG1_compila("dati_calcolo");
        cambia(f, "numero di meccanismi di collasso", "2");
        f.nuovo_piano();
        Assert.Equal(2, frmMain.piani.Count);
        Assert.Empty(frmMain.pareti);
    }

    [Fact]
    public void Carico_aggiunto_e_eliminato_col_pulsante()
    {
        frmMain f = nuovo();
        f.nuovo_piano();
        clParete p = frmMain.pareti.Last();
        f.nuovo_carico(p.numero, 1);
        clCarico c = p.carichi.Last();
        f.PG1_compila("carichiparete", p.numero, c.numero);
        // A comma decimal is accepted: "12,5" is read as 12.5.
        cambia(f, "permanente", "12,5");
        Assert.Equal(12.5, c.Tot_permanenente);

        // The trailing space keeps "carico 1" from matching "carico 10"; the last item of the
        // category carries the delete button.
        PropertyGridItem elimina = PG(f).Categories.Last(k => k.Caption.StartsWith("carico " + c.numero + " ")).Childs.Last();
        elimina.EnsureVisible();
        typeof(frmMain).GetMethod("PG1_InplaceButtonDown", Priv).Invoke(f, new object[] { null, new _DPropertyGridEvents_InplaceButtonDownEvent(elimina.InplaceButtons[0]) });

        Assert.DoesNotContain(c, p.carichi);
        // After deletion the grid goes back to the page listing the wall's loads.
        Assert.Equal("carichiparete-" + p.numero, PG(f).Tag);
    }

    [Fact]
    public void Impostazioni_verifiche_e_layers()
    {
        frmMain f = nuovo();
        f.PG1_compila("settings");
        cambia(f, "verifica anche allo SLD", "0");
        Assert.Equal(0, frmMain.Progetto.settings.Verifica_SLD);

        AxVDProLib5.AxVDPro vd = (AxVDProLib5.AxVDPro)typeof(frmMain).GetField("VD1", Priv).GetValue(f);
        VDProLib5.vdLayer l0 = vd.ActiveDocument.Layers.FindName("0");
        f.PG1_compila("layers");
        cambia(f, "congelato", true);
        cambia(f, "colore", "(255,0,0)");
        // An unreadable colour leaves the previous one, (255,0,0).
        cambia(f, "colore", "abc");
        Assert.True(l0.Frozen);
        Assert.Equal("(255,0,0)", l0.PenColor.StringValue);
    }

    [Fact]
    public void Solaio_volta_tirante_copertura_modificati_dalla_griglia()
    {
        frmMain f = nuovo();
        f.nuovo_piano();
        int np = frmMain.pareti.Last().numero;
        frmMain.solai.Add(new clSolaio { numero = 1, pareteIn = np, piano = 1 });
        frmMain.volte.Add(new clVolta { numero = 1, pareteIn = np, L = 400, piano = 1 });
        frmMain.tiranti.Add(new clTirante { numero = 1, numero_parete_in = np });
        frmMain.coperture.Add(new clCoperturaLegno { numero = 1, pareteIn = np });

        f.PG1_compila("solaio", 1);
        cambia(f, "peso proprio", "2.4");
        Assert.Equal(2.4, frmMain.solai[0].pp);

        f.PG1_compila("volta", 1);
        cambia(f, "altezza di chiave", "150");
        Assert.Equal(150, frmMain.volte[0].h_chiave);

        f.PG1_compila("tirante", 1);
        cambia(f, "diametro", "20");
        Assert.Equal(20, frmMain.tiranti[0].d);

        f.PG1_compila("coperturalegno", 1);
        cambia(f, "larghezza", "650");
        Assert.Equal(650, frmMain.coperture[0].larghezza);
        Assert.Equal("coperturalegno-1", PG(f).Tag);
    }

    [Fact]
    public void Archivio_profili_in_acciaio_mostra_il_profilo_scelto()
    {
        frmMain f = nuovo();
        f.Show(); // l'albero da' la selezione (AfterSelect) nella finestra mostrata
        // l'archivio che il programma legge da files/ accanto all'exe (la cartella di avvio del test e' quella del testhost)
        string csv = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "files", "ArchivioProfiliAcciaio.csv");
        // Blank lines are dropped and each row is split on ';', the format of the csv the program
        // reads.
        typeof(frmMain).GetField("archivioProfiliHE", Priv).SetValue(f, System.IO.File.ReadAllLines(csv).Where(r => r.Trim() != "").Select(r => r.Split(';')).ToList());
        typeof(frmMain).GetMethod("profiliInAcciaioToolStripMenuItem_Click", Priv).Invoke(f, new object[] { null, EventArgs.Empty });
        System.Windows.Forms.TreeView tv = (System.Windows.Forms.TreeView)typeof(frmMain).GetField("TV1", Priv).GetValue(f);
        // Setting SelectedNode on the shown tree raises AfterSelect, which fills the grid.
        tv.SelectedNode = tv.Nodes[0].Nodes["HEB200"];
        // riga del csv: HEB200;61.3;200;200;9.0;15.0;...
        Assert.Equal("profilo HEB200", PG(f).Categories.Single().Caption);
        // The values come back as the csv strings, so "15.0" keeps its decimal.
        Assert.Equal(new object[] { "61.3", "200", "15.0" }, new[] { voce(f, "G [kg/m]").Value, voce(f, "h [mm]").Value, voce(f, "tf [mm]").Value });
        Assert.True(voce(f, "G [kg/m]").ReadOnly);
    }
}
