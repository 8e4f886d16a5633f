using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxXtremePropertyGrid;
using elraTro;
using XtremePropertyGrid;
using Meccanismi.Tests;
using Xunit;

// modulo aggregati (finestra: da eseguire sotto Xvfb)
public class AggregatiTests : Dialoghi
{
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    static T campo<T>(frmMain f, string nome) => (T)typeof(frmMain).GetField(nome, Priv).GetValue(f);
    static void clic(frmMain main, string voce) => campo<ToolStripMenuItem>(main, voce).PerformClick();

    [Fact]
    public void Input_automatico_aggregati_pareti_numerate_con_la_muratura_dxf()
    {
        // Set before the window is created, so the answer is already in place for the first
        // question it asks.
        Risposta = DialogResult.Yes; // inizializza l'archivio murature
        frmMain main = new frmMain(new[] { "aggregati" });
        main.nuovo_progetto("aggregati");
        clic(main, "automaticoToolStripMenuItem");
        // Last() takes the most recently opened frmInput, in case an earlier one is still open.
        frmInput frm = Application.OpenForms.OfType<frmInput>().Last();
        ((Button)frm.Controls["butGenera"]).PerformClick(); // 2 piani (350;320), lati S, E, N, W
        clic(main, "generaStrutturaDaInputAutomaticoToolStripMenuItem");

        // Two floors with four sides each give 8 walls, numbered 1 to 8 in order.
        Assert.Equal(Enumerable.Range(1, 8), frmMain.pareti.Select(p => p.numero));
        Assert.All(frmMain.pareti, p => Assert.Equal(frmMain.ProgettoAggregati.dxf_materiale_tipo, p.materiale.numero));
        // Skip(1) leaves out the first floor entry; the others are cumulative: 350 + 320 = 670.
        Assert.Equal(new[] { 350.0, 670.0 }, frmMain.piani.Skip(1).Select(p => p.h_fond));
        clParete nord = frmMain.pareti.First(p => p.piano == 1 && p.lato == "N"); // dal filo 3 (600, 400) al filo 4 (0, 400)
        // x and y are the start point, filo 3. The wall runs towards -x to filo 4, hence Rz = 180.
        Assert.Equal(new double[] { 600, 400, 180 }, new[] { nord.x, nord.y, nord.Rz });
        main.Dispose();
    }

    [Fact]
    public void Nuova_parete_dal_nodo_pareti_entra_con_i_due_fili()
    {
        Risposta = DialogResult.Yes;
        frmMain f = new frmMain(new[] { "aggregati" });
        f.Show(); // frmMain_Load: nuovo progetto aggregati
        f.nuovo_piano();
        f.nuovo_filofisso(); // fili 1 e 2 (nell'origine), il 2 a x = 500
        int n2 = f.nuovo_filofisso();
        // Find returns the list's own filo, so setting x changes the project.
        frmMain.fili.Find(q => q.numero == n2).x = 500;
        TreeView tv = campo<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes[0].Nodes["pareti"];
        ToolStripMenuItem voce = campo<ToolStripMenuItem>(f, "msTV1");
        Assert.Equal("nuova parete", voce.Text);
        voce.PerformClick();
        AxPropertyGrid pg = campo<AxPropertyGrid>(f, "PG1");
        Assert.Equal("parete-123456789", pg.Tag); // numero fittizio: non ancora tra le pareti
        Assert.Empty(frmMain.pareti);

        foreach (string filo in new[] { "filo iniziale", "filo finale" }) // la griglia si ricompila a ogni modifica
        {
            // The item is looked up again on each pass, because the previous change rebuilt the
            // grid.
            PropertyGridItem it = pg.Categories.SelectMany(c => c.Childs).First(i => i.Caption == filo);
            it.Value = filo == "filo iniziale" ? "1" : "2";
            // The handler is called directly, with a null sender, so it must work from the event
            // argument alone.
            typeof(frmMain).GetMethod("PG1_ValueChanged", Priv).Invoke(f, new object[] { null, new _DPropertyGridEvents_ValueChangedEvent(it) });
        }
        clParete p = Assert.Single(frmMain.pareti);
        // b = 500 is the distance from filo 1 at the origin to filo 2 at x = 500.
        Assert.Equal(new double[] { 1, 1, 500 }, new[] { p.numero, p.piano, p.b });
        Assert.Equal(1, p.materiale.numero);
        Assert.Equal("parete-1", pg.Tag);
        Assert.Equal("aggiungi", voce.Text);
        f.nuovo_piano(); // il menu sopra l'albero lascia la parete 1 per il nuovo piano
        Assert.Equal("nuovo piano", voce.Text);
        f.Dispose();
    }

    [Fact]
    public void Calcola_aggregato_coefficienti_di_sicurezza_dei_piani_dai_maschi()
    {
        Risposta = DialogResult.Yes;
        frmMain main = new frmMain(new[] { "aggregati" });
        main.nuovo_progetto("aggregati");
        clic(main, "automaticoToolStripMenuItem");
        ((Button)Application.OpenForms.OfType<frmInput>().Last().Controls["butGenera"]).PerformClick(); // 2 piani (350;320)
        clic(main, "generaStrutturaDaInputAutomaticoToolStripMenuItem");
        clic(main, "calToolStripMenuItem");
        clic(main, "datiECurveDiPianoToolStripMenuItem"); // Vis.Risultati > dati e curve di piano: tutti i piani

        // pagina: per ciascun piano min e max dei coefficienti dei suoi maschi nella direzione mostrata (verifica 1)
        List<PropertyGridItem> voci = campo<AxPropertyGrid>(main, "PG1").Categories.SelectMany(c => c.Childs).ToList();
        string[] min = voci.Where(v => v.Caption == "coeff. sicurezza min").Select(v => v.Value.ToString()).ToArray();
        string[] max = voci.Where(v => v.Caption == "coeff. sicurezza max").Select(v => v.Value.ToString()).ToArray();
        // csic[0] holds the piers of floor 1 and csic[1] those of floor 2, with verification index
        // 1.
        double[][] csic = new[] { 1, 2 }.Select(n => frmMain.pareti.Where(p => p.piano == n).SelectMany(p => p.Maschi_murari).Select(m => m.Ver_csic[1]).ToArray()).ToArray();
        // The comparison is on default ToString text, so the page must format the numbers the same
        // way.
        Assert.Equal(csic.Select(c => c.Min().ToString()), min);
        Assert.Equal(csic.Select(c => c.Max().ToString()), max);
        // Without this check, equal or zero values on both floors would let the comparisons above
        // pass trivially.
        Assert.True(csic[0].Min() > 0 && csic[0].Min() != csic[1].Min());

        // direzioni del calcolo (12, ogni 30°) numerate da 0: la 3 (90°) mostra le sue verifiche di ciascun piano
        PropertyGridItem dir = voci.First(v => v.Caption.StartsWith("direzione"));
        // There are 12 directions 30° apart, numbered 0 to 11: direction 3 is 3 × 30 = 90°.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i.ToString()), dir.Constraints.Cast<string>());
        Assert.Contains("3 = 90°", dir.Caption);
        dir.Value = "3";
        typeof(frmMain).GetMethod("PG1_ValueChanged", Priv).Invoke(main, new object[] { null, new _DPropertyGridEvents_ValueChangedEvent(dir) });
        // PG1 is read again after the change, since the page is rebuilt.
        string[] descr = campo<AxPropertyGrid>(main, "PG1").Categories.SelectMany(c => c.Childs).Where(v => v.Caption == "descrizione").Select(v => v.Value.ToString()).ToArray();
        // There is one description per floor, and there are two floors.
        Assert.Equal(2, descr.Length);
        Assert.All(descr, d => Assert.EndsWith("SLV  - dir. 90°", d));
        main.Dispose();
    }
}
