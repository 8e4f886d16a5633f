using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using elraTro;
using Meccanismi.Tests;
using Xunit;

// finestre del programma (mostrano finestre: da eseguire sotto Xvfb)
public class FinestreTests : Dialoghi
{
    static void clic(frmMain main, string voce) =>
        ((ToolStripMenuItem)typeof(frmMain).GetField(voce, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();

    [Fact]
    public void Input_automatico_genera_piani_e_pareti()
    {
        frmMain main = new frmMain(new string[0]);
        clic(main, "automaticoToolStripMenuItem");
        // Last() takes the most recently opened input window.
        frmInput frm = Application.OpenForms.OfType<frmInput>().Last();
        frm.Controls["txtH"].Text = "350;300"; // lati S, E, N, W predefiniti: 600, 400, 600, 400 cm; S con 2 aperture larghe 120
        ((Button)frm.Controls["butGenera"]).PerformClick();
        clic(main, "generaStrutturaDaInputAutomaticoToolStripMenuItem");

        Assert.Equal(3, frmMain.piani.Count); // fondazione + 2 piani
        // The top floor's h is cumulative: 350 + 300 = 650.
        Assert.Equal(650, frmMain.piani[2].h);
        // Four sides on each of two floors.
        Assert.Equal(8, frmMain.pareti.Count);
        foreach (clParete p in frmMain.pareti.Where(p => p.piano == 2))
        {
            Assert.Equal(350, p.z);
            Assert.Equal(300, p.h);
        }
        Assert.Equal(new[] { "E", "N", "S", "W" }, frmMain.pareti.Where(p => p.piano == 1).Select(p => p.lato).OrderBy(l => l));
        clParete sud = frmMain.pareti.First(p => p.piano == 1 && p.lato == "S");
        Assert.Equal(new double[] { 140, 340 }, sud.fori.Select(f => f.x)); // 600/3 - 60, 1200/3 - 60
        clParete nord = frmMain.pareti.First(p => p.piano == 1 && p.lato == "N");
        // The north wall starts at the opposite corner (600, 400) and is turned by 180 degrees.
        Assert.Equal(new double[] { 600, 400, 180 }, new[] { nord.x, nord.y, nord.Rz });
        main.Dispose();
    }

    [Fact]
    public void Parametri_sismici_del_sito_dalla_griglia()
    {
        // 4 punti: il sito coincide con il punto 2 (ag in m/s2, F0, Tc* per Tr 30 ... 2475)
        string f = Path.GetTempFileName();
        // Point id k gets ag = k·Tr/1000 for every return period; the site at point 2 therefore
        // has ag = 2·Tr/1000.
        string riga(int id, double lon, double lat, double k) => id + "," + lon + "," + lat + string.Concat(
            new[] { 30, 50, 72, 101, 140, 201, 475, 975, 2475 }.Select(tr => "," + (k * tr / 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",2.5,0.3"));
        File.WriteAllLines(f, new[] { "ID,LON,LAT," + string.Join(",", Enumerable.Repeat("ag,F0,Tc", 9)),
            riga(1, 12, 42, 1), riga(2, 13, 42, 2), riga(3, 12, 43, 3), riga(4, 13, 43, 4) });
        clProgetto p = new clProgetto();
        try
        {
            // The return value is 0 and the error message box is collected in Testi by the base
            // class.
            Assert.Equal(0, p.parametri_sismici_INGV_da_coordinate(44, 13, f)); // fuori dalla maglia dei 4 punti
            Assert.Contains("Impossibile calcolare i parametri sismici (err 52)!", Testi);
            Assert.Equal(1, p.parametri_sismici_INGV_da_coordinate(42, 13, f));
        }
        finally { File.Delete(f); }

        // Tr = 30, 50, 475, 975 (VR = 50 anni): ag = 2 Tr / 1000 m/s2
        Assert.Equal(0.06 / clFunctionsGen.g, p.AgSLO, 6);
        Assert.Equal(0.10 / clFunctionsGen.g, p.AgSLD, 6);
        Assert.Equal(0.95 / clFunctionsGen.g, p.AgSLV, 6);
        Assert.Equal(1.95 / clFunctionsGen.g, p.AgSLC, 6);
        Assert.Equal(2.5, p.F0[2], 6);
        Assert.Equal(0.3, p.Tcstar[3], 6);
    }

    [Fact]
    public void Login_rifiutato()
    {
        frmLogin frm = new frmLogin();
        frm.mode = "login";
        frm.form_login();
        frm.Show();
        frm.Controls["txtUtente"].Text = "utente@example.org";
        frm.Controls["txtPassword"].Text = "password";
        ((Button)frm.Controls["butInvia"]).PerformClick();
        Assert.Contains("rifiutata", frm.Controls["lblEsito"].Text);
        // A rejected login leaves Auth at 0.
        Assert.Equal(0, frmMain.Auth);
        frm.Close();
    }
}
