/*
 * Regression checks on frmMain that reach private members by name through reflection, so a rename
 * fails only at run time. A detachment line built from a drawn polyline must keep its second
 * vertex after saving, reopening and saving again. A hand-written DXF must yield wires from its
 * text labels and a wall ending on two of them. A four-point seismic grid must give site
 * parameters whose return period follows ag exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxVDProLib5;
using elraTro;
using Meccanismi.Tests;
using Xunit;

public class RiparazioniTests : Dialoghi
{
    /// <summary>
    /// Reads the private drawing control VD1; the polyline below is added to its active document.
    /// </summary>
    static AxVDPro vd(frmMain f) => (AxVDPro)typeof(frmMain).GetField("VD1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

    [Fact]
    public void Linea_di_distacco_riaperta_si_salva()
    {
        using (var f = new frmMain(new string[0]))
        {
            var l = new clLineaDistacco { numero = 1, allineamento = 1 };
            // Vertices are x, y, z triples; the second one, (120, 350), is the one checked after
            // the second save.
            l.pl = vd(f).ActiveDocument.Entities.AddPolyLine(new double[,] { { 0, 0, 0 }, { 120, 350, 0 }, { 300, 700, 0 } });
            // Clearing the static list first makes this line index 0.
            frmMain.LineeDistacco.Clear(); frmMain.LineeDistacco.Add(l);
            string file = Path.Combine(Path.GetTempPath(), "prj_" + Guid.NewGuid().ToString("N") + ".kmec");
            f.scrivi_dataXML(file);
            f.nuovo_progetto("meccanismi");
            f.leggi_dataXML(file);

            // This save of the reopened line is the case under test; Pti is read only after it.
            f.scrivi_dataXML(file);

            Assert.Equal(new double[] { 120, 350 }, new[] { frmMain.LineeDistacco[0].Pti[1, 0], frmMain.LineeDistacco[0].Pti[1, 1] });
            File.Delete(file);
        }
    }

    [Fact]
    public void Importa_da_dxf_legge_i_fili_dai_testi()
    {
        using (var f = new frmMain(new string[0]))
        {
            f.nuovo_progetto("aggregati"); // con i layer del programma (fili, pareti, ...)
            if (frmMain.Archivio_materiali_muratura.All(m => m.numero != 1)) frmMain.Archivio_materiali_muratura.Add(new clMateriale { numero = 1, nome = "muratura" });
            string file = Path.Combine(Path.GetTempPath(), "fili_" + Guid.NewGuid().ToString("N") + ".dxf");
            // Builds a TEXT entity as DXF group code/value pairs: 8 is the layer, 10 and 20 the
            // insertion x and y, 40 the height and 1 the string.
            string testo(string t, string x, string y) => "0\nTEXT\n8\nFILI\n10\n" + x + "\n20\n" + y + "\n40\n0.2\n1\n" + t + "\n";
            // A closed polyline (70 = 1) with four vertices (90 = 4) on layer MURI forms a 5 by
            // 0.3 rectangle. It comes with the labels "7" at (0, 0.15), "3" at (2.5, 2) and "A" at
            // (5, 0.17).
            File.WriteAllText(file, "0\nSECTION\n2\nENTITIES\n0\nLWPOLYLINE\n8\nMURI\n90\n4\n70\n1\n10\n0\n20\n0\n10\n5\n20\n0\n10\n5\n20\n0.3\n10\n0\n20\n0.3\n"
                + testo("7", "0", "0.15") + testo("3", "2.5", "2") + testo("A", "5", "0.17") + "0\nENDSEC\n0\nEOF\n");
            clProgettoAggregati pa = frmMain.ProgettoAggregati;
            // The file writes the layer as FILI, while the setting is "fili". dxf_ug = 100 scales
            // drawing units to the centimetres in the expected wires: 2.5 becomes 250 and 0.15
            // becomes 15.
            pa.layer_import_pareti = "MURI"; pa.layer_import_fili = "fili"; pa.dxf_ug = 100; pa.dxf_materiale_tipo = 1; // "fili" come lo offre la griglia
            pa.dxf_pianta_tipo = pa.dxf_Import_fili = file;
            frmMain.piani.Add(new clPiano { numero = 1, h = 350, h_interpiano = 350 });

            // Calls the private import method with an empty string as its only argument.
            typeof(frmMain).GetMethod("Aggregati_Importa_struttura_da_DXF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { "" });

            // Expected wires: "7" gives wire 7 at (0, 15) and "3" gives wire 3 at (250, 200). The
            // non-numeric "A" ends up as wire 1 at (500, 17).
            Assert.Equal(new[] { "7:0:15", "3:250:200", "1:500:17" }, frmMain.fili.Select(x => x.numero + ":" + x.x + ":" + x.y));
            // The wall runs from wire 7 to wire 1; wire 3, which lies away from the rectangle, is
            // at neither end.
            Assert.Equal(new[] { 7, 1 }, new[] { frmMain.pareti[0].filoIn, frmMain.pareti[0].filoFin });
            File.Delete(file);
        }
    }

    [Fact]
    public void Verifiche_con_i_parametri_del_sito_danno_i_periodi_di_ritorno()
    {
        using (var f = new frmMain(new string[0]))
        {
            // These lists are static and shared between tests, so they are emptied first.
            frmMain.pareti.Clear(); frmMain.tiranti.Clear(); frmMain.solai.Clear(); frmMain.LineeDistacco.Clear(); frmMain.verifiche.Clear();
            clParete p = new clParete { numero = 1, b = 500, h = 320, s = 40, materiale = frmMain.Archivio_materiali_muratura[0] };
            p.carichi.Add(new clCarico { nome = "peso", descrizione = "peso", Pai = 121.6, Hc = 160 });
            frmMain.pareti.Add(p);
            // griglia di 4 punti uguali (ag = Tr / 1000 m/s2, F0, Tc*): il sito al centro ne ha gli stessi valori
            string grid = Path.GetTempFileName();
            // Builds one CSV row: id, lon and lat, then a triple for each of nine return periods
            // with ag = Tr/1000, F0 = 2.5 and Tc* = 0.3. It uses the invariant culture, so Tr 475
            // adds ",0.475,2.5,0.3" under any locale.
            string riga(int id, int lon, int lat) => id + "," + lon + "," + lat + string.Concat(new[] { 30, 50, 72, 101, 140, 201, 475, 975, 2475 }.Select(tr => "," + (tr / 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",2.5,0.3"));
            File.WriteAllLines(grid, new[] { "ID,LON,LAT", riga(1, 12, 42), riga(2, 13, 42), riga(3, 12, 43), riga(4, 13, 43) });
            // The site (lat 42.5, lon 12.5) lies at the centre of the four grid points, and the
            // call is expected to return 1.
            Assert.Equal(1, frmMain.Progetto.parametri_sismici_INGV_da_coordinate(42.5, 12.5, grid));
            File.Delete(grid);

            ((ToolStripMenuItem)typeof(frmMain).GetField("verificheToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick();

            clVerifica v = frmMain.verifiche[0];
            // Testi gathers the message texts shown during the test; the err 51 message must not
            // be among them.
            Assert.DoesNotContain("Impossibile calcolare i parametri sismici (err 51)!", Testi);
            Assert.Equal(v.PGA_A_slv * 9810, v.Tr_slv, 6); // ag proporzionale a Tr: l'interpolazione logaritmica è esatta
        }
    }
}
