using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxVDProLib5;
using elraTro;
using VDProLib5;
using Meccanismi.Tests;
using Xunit;

// disegni (VD1 e' un controllo: da eseguire sotto Xvfb). Estensioni lette come {xmin, ymin, xmax, ymax, zmin, zmax}.
public class DisegnoTests : Dialoghi
{
    const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Public is included so public fields are found too; an unknown name throws a
    /// NullReferenceException instead of returning null.
    /// </summary>
    static T campo<T>(frmMain f, string nome) => (T)typeof(frmMain).GetField(nome, Priv | BindingFlags.Public).GetValue(f);
    static object esegui(frmMain f, string metodo, params object[] args) => typeof(frmMain).GetMethod(metodo, Priv).Invoke(f, args);

    static frmMain nuovo()
    {
        // The element lists are static on frmMain, so they are emptied before each new window or
        // the previous test's elements would stay in the drawing.
        frmMain.pareti.Clear(); frmMain.piani.Clear(); frmMain.solai.Clear(); frmMain.volte.Clear();
        frmMain.tiranti.Clear(); frmMain.coperture.Clear(); frmMain.fili.Clear();
        return new frmMain(new string[0]);
    }

    // piano, due pareti parallele (asse y = 0 e y = 600, lunghe 500, spesse 30, alte 350), solaio, volta tra le due, tirante, copertura
    static frmMain struttura_disegnata(bool menu_nuovo = false)
    {
        frmMain f = nuovo();
        f.tipo_progetto = "meccanismi";
        if (menu_nuovo) campo<ToolStripMenuItem>(f, "meccanismiToolStripMenuItem").PerformClick(); // Progetto > nuovo progetto > meccanismi: layer dei materiali senza nome
        frmMain.piani.Add(new clPiano { numero = 1, h = 350, h_interpiano = 350 });
        frmMain.pareti.Add(new clParete { numero = 1, b = 500, h = 350, s = 30, piano = 1, tipo = "primaria" });
        frmMain.pareti.Add(new clParete { numero = 2, b = 500, h = 350, s = 30, y = 600, piano = 1, tipo = "primaria" });
        frmMain.solai.Add(new clSolaio { numero = 1, pareteIn = 1, pareteFin = 2, tipo = 0, piano = 1 });
        frmMain.volte.Add(new clVolta { numero = 1, pareteIn = 1, pareteFin = 2, W = 570, h_chiave = 150, s = 20, h_rinf_chiave = 30, s_solaio = 10, verso = 1, piano = 1 });
        frmMain.tiranti.Add(new clTirante { numero = 1, numero_parete_in = 1, numero_parete_fin = 2 });
        frmMain.coperture.Add(new clCoperturaLegno { numero = 1, pareteIn = 1, pareteFin = 2, larghezza = 570 });
        f.butGenera_Click(null, EventArgs.Empty);
        return f;
    }

    [Fact]
    public void Genera_disegna_la_struttura()
    {
        frmMain f = struttura_disegnata();
        vdDocument doc = campo<AxVDPro>(f, "VD1").ActiveDocument;

        foreach (string lb in new[] { "parete-1", "parete-2", "solaio-1", "volta-1", frmMain.tiranti[0].blkname })
            Assert.NotNull(doc.Entities.FindName(lb));
        // parete 1: x 0..500, y -15..15, z 0..350
        double[] p = (double[])doc.Entities.FindName("parete-1").GetBoundingBox();
        // Wall axis at y = 0 with thickness 30 gives y -15..15; b = 500 gives x 0..500; h = 350
        // gives z 0..350.
        Assert.Equal(new double[] { 0, -15, 500, 15, 0, 350 }, p.Select(v => Math.Round(v, 6)));
        // volta: arco, rinfianco e solaio estrusi lungo la parete 1, imposta sulla faccia y = 15, sommita' a quota 350
        clVolta v1 = frmMain.volte[0];
        Assert.Equal(3, doc.Blocks.FindName(v1.blkname).Count);
        // The arch thickness leans out of the imposta by s·sin(gamma), so the box grows by dx on
        // each side.
        double dx = v1.s * Math.Sin(v1.gamma);
        double[] b = (double[])doc.Entities.FindName("volta-1").GetBoundingBox();
        // y runs 15..585, the inner faces of the two walls (600 - 15), which is the W of 570. The
        // drop of 210 equals 150 + 20 + 30 + 10 (h_chiave, s, h_rinf_chiave, s_solaio). The
        // tolerance absorbs the sine.
        Assert.Equal(new double[] { 0, 15 - dx, 500, 585 + dx, 350 - 210, 350 }, b.Select(v => Math.Round(v, 6)), new Tol());
        // capriata della copertura: catena, puntoni e monaco
        Assert.Equal(4, doc.Blocks.FindName(frmMain.coperture[0].capriata.blkname).Count);
        // The tie beam is as long as the roof's larghezza of 570.
        Assert.Equal(570, frmMain.coperture[0].capriata.corrInf.L, 6);
        // schema: la capriata e' un blocco a se', inserito in quello della copertura
        f.disegna_schema(true, 0);
        Assert.NotNull(campo<AxVDPro>(f, "VD1").ActiveDocument.Blocks.FindName("blkcapriata2D_1"));
        f.Dispose();
    }

    [Fact]
    public void Stampa_bitmap_immagine()
    {
        frmMain f = struttura_disegnata();
        // A unique name keeps parallel or repeated runs from sharing the file.
        string file = Path.Combine(Path.GetTempPath(), "vd_" + Guid.NewGuid().ToString("N") + ".jpg");
        esegui(f, "crea_bitmap", file);
        using (var bmp = new Bitmap(file))
        {
            Assert.True(bmp.Width <= 650);
            bool disegnato = false;
            // Sampling every other pixel and stopping at the first one darker than 0.8 brightness
            // is enough to show something was drawn on the light background.
            for (int x = 0; x < bmp.Width && !disegnato; x += 2)
                for (int y = 0; y < bmp.Height && !disegnato; y += 2)
                    disegnato = bmp.GetPixel(x, y).GetBrightness() < 0.8;
            Assert.True(disegnato);
        }
        File.Delete(file);
        f.Dispose();
    }

    [Fact]
    public void Stampa_DXF()
    {
        frmMain f = struttura_disegnata(true);
        AxVDPro VD1 = campo<AxVDPro>(f, "VD1");
        double[] ext = (double[])VD1.ActiveDocument.GetBoundExtends();
        string dir = Path.GetTempPath(), nome = "vd_" + Guid.NewGuid().ToString("N") + ".dxf";
        esegui(f, "salva_IMG", "bmp", VD1, nome, -1.0, false, false, dir);

        string dxf = File.ReadAllText(Path.Combine(dir, nome));
        // In DXF, group code 2 after LAYER holds the layer name. The match also needs CRLF line
        // endings.
        Assert.Contains("LAYER\r\n2\r\nparete", dxf);
        Assert.Contains("LAYER\r\n2\r\nvolta", dxf);
        // il DXF riaperto ha le stesse estensioni del disegno
        VD1.ActiveDocument.Open(Path.Combine(dir, nome), 0, 0);
        // Extents are compared to 3 decimals, not exactly.
        Assert.Equal(ext.Select(v => Math.Round(v, 3)), ((double[])VD1.ActiveDocument.GetBoundExtends()).Select(v => Math.Round(v, 3)));
        File.Delete(Path.Combine(dir, nome));
        f.Dispose();
    }

    [Fact]
    public void Importa_piano_da_DXF()
    {
        frmMain f = nuovo();
        f.tipo_progetto = "aggregati";
        // The material archive is shared across tests, so material 1 is added only once;
        // dxf_materiale_tipo = 1 refers to it.
        if (frmMain.Archivio_materiali_muratura.All(m => m.numero != 1)) frmMain.Archivio_materiali_muratura.Add(new clMateriale { numero = 1, nome = "muratura" });
        clProgettoAggregati pa = frmMain.ProgettoAggregati;
        pa.layer_import_pareti = "MURI"; pa.layer_import_fili = "FILI"; pa.layer_import_porte = "PORTE";
        // dxf_ug = 100 turns the drawing's metres into centimetres: 5 becomes 500 and 0.3 becomes
        // 30.
        pa.layer_import_finestre = "FINESTRE"; pa.layer_import_solai = "SOLAI"; pa.dxf_ug = 100; pa.dxf_materiale_tipo = 1;
        // pianta in metri: parete lungo x (5 x 0.3) e parete lungo y (0.3 x 4)
        string file = Path.Combine(Path.GetTempPath(), "pianta_" + Guid.NewGuid().ToString("N") + ".dxf");
        // A closed (70 = 1) four-vertex polyline on layer MURI. The invariant culture writes '.'
        // as the decimal separator whatever the machine's locale.
        string pl(params double[] xy) => "0\nLWPOLYLINE\n8\nMURI\n90\n4\n70\n1\n" + string.Concat(Enumerable.Range(0, 4).Select(i => "10\n" + xy[2 * i].ToString(CultureInfo.InvariantCulture) + "\n20\n" + xy[2 * i + 1].ToString(CultureInfo.InvariantCulture) + "\n"));
        File.WriteAllText(file, "0\nSECTION\n2\nENTITIES\n" + pl(0, 0, 5, 0, 5, 0.3, 0, 0.3) + pl(0, 0, 0.3, 0, 0.3, 4, 0, 4) + "0\nENDSEC\n0\nEOF\n");
        clPiano piano = new clPiano { numero = 1, h = 350, h_interpiano = 350, dxf_pianta = file };
        frmMain.piani.Add(piano);

        esegui(f, "Aggregati_Importa_piano_da_DXF", piano, file);

        Assert.Equal(2, frmMain.pareti.Count);
        clParete a = frmMain.pareti[0], c = frmMain.pareti[1];
        // The 5 x 0.3 rectangle gives length 500, thickness 30 and an axis at y = 15 from x 0 to
        // 500.
        Assert.Equal(new double[] { 500, 30, 0, 15, 500, 15 }, new[] { a.b, a.s, a.Pin[0], a.Pin[1], a.Pfin[0], a.Pfin[1] }.Select(v => Math.Round(v, 6)));
        // The 0.3 x 4 rectangle gives an axis at x = 15 from y 0 to 400, hence Rz = 90.
        Assert.Equal(new double[] { 400, 30, 15, 0, 15, 400 }, new[] { c.b, c.s, c.Pin[0], c.Pin[1], c.Pfin[0], c.Pfin[1] }.Select(v => Math.Round(v, 6)));
        Assert.Equal(new[] { 0.0, 90.0 }, new[] { a.Rz, c.Rz });
        File.Delete(file);
        f.Dispose();
    }

    [Fact]
    public void Pianta_aggregati()
    {
        frmMain f = nuovo();
        f.tipo_progetto = "aggregati";
        frmMain.piani.Add(new clPiano { numero = 1, h = 350, h_interpiano = 350 });
        frmMain.pareti.Add(new clParete { numero = 1, b = 500, s = 30, h = 350, piano = 1, Pin = new double[] { 0, 15, 0 }, Pfin = new double[] { 500, 15, 0 } });
        frmMain.pareti.Add(new clParete { numero = 2, b = 400, s = 30, h = 350, piano = 1, Pin = new double[] { 15, 0, 0 }, Pfin = new double[] { 15, 400, 0 } });
        frmMain.fili.Add(new clFilo { numero = 1, x = 0, y = 0 });
        f.piano_attivo = 1;
        // Only the 2D plan view is on, so only the active floor is drawn in plan.
        campo<ToolStripButton>(f, "tsb_aggregati_view2D").Checked = true;
        campo<ToolStripButton>(f, "tsb_aggregati_view3D_1").Checked = false;
        campo<ToolStripButton>(f, "tsb_aggregati_view3D_all").Checked = false;

        esegui(f, "disegna_aggregato");

        vdDocument doc = campo<AxVDPro>(f, "VD1").ActiveDocument;
        double[] a = (double[])doc.Entities.FindName("parete-1").GetBoundingBox();
        double[] c = (double[])doc.Entities.FindName("parete-2").GetBoundingBox();
        // pareti lungo i loro assi (numero e baricentro scritti sull'asse)
        Assert.Equal(new double[] { 0, 500 }, new[] { a[0], a[2] }.Select(v => Math.Round(v, 6)));
        Assert.Equal(new double[] { 0, 400 }, new[] { c[1], c[3] }.Select(v => Math.Round(v, 6)));
        Assert.NotNull(doc.Entities.FindName("filofisso-1"));
        f.Dispose();
    }

    [Fact]
    public void Visualizza_spettri()
    {
        frmMain f = nuovo();
        esegui(f, "spettriToolStripMenuItem_Click", null, EventArgs.Empty);
        // sei spettri (SLO, SLD, Se e Sd SLV, Se e Sd SLC), ciascuno con i due rami curvi dopo TC e dopo TD
        Assert.Equal(12, campo<AxVDPro>(f, "VD1").ActiveDocument.Entities.Cast<vdFigure>().Count(e => e is vdPolyline));
        f.Dispose();
    }

    /// <summary>
    /// GetHashCode returns the same value for every number, because a tolerance-based Equals cannot
    /// agree with any real hash; this forces Equals to decide.
    /// </summary>
    class Tol : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double x, double y) => Math.Abs(x - y) < 1e-3;
        public int GetHashCode(double d) => 0;
    }
}
