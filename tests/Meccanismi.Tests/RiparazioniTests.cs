using System;
using System.IO;
using System.Reflection;
using AxVDProLib5;
using elraTro;
using Meccanismi.Tests;
using Xunit;

public class RiparazioniTests : Dialoghi
{
    static AxVDPro vd(frmMain f) => (AxVDPro)typeof(frmMain).GetField("VD1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

    [Fact]
    public void Linea_di_distacco_riaperta_si_salva()
    {
        using (var f = new frmMain(new string[0]))
        {
            var l = new clLineaDistacco { numero = 1, allineamento = 1 };
            l.pl = vd(f).ActiveDocument.Entities.AddPolyLine(new double[,] { { 0, 0, 0 }, { 120, 350, 0 }, { 300, 700, 0 } });
            frmMain.LineeDistacco.Add(l);
            string file = Path.Combine(Path.GetTempPath(), "prj_" + Guid.NewGuid().ToString("N") + ".kmec");
            f.scrivi_dataXML(file);
            f.nuovo_progetto("meccanismi");
            f.leggi_dataXML(file);

            f.scrivi_dataXML(file);

            Assert.Equal(new double[] { 120, 350 }, new[] { frmMain.LineeDistacco[0].Pti[1, 0], frmMain.LineeDistacco[0].Pti[1, 1] });
            File.Delete(file);
        }
    }
}
