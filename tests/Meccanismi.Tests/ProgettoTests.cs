/*
 * Saves a project to its file and reads it back. The first test fills frmMain's static lists with
 * a floor, two walls, a slab with one layer, a vault, a tie and a timber roof. It writes them with
 * scrivi_dataXML, starts a new project, reads the file with leggi_dataXML and compares the values.
 * Because the lists are static, the checks read them through the class rather than through f. The
 * second test calls check_login("salva") with no login and expects Auth to stay 0 and no file to
 * appear.
 */
using System;
using System.IO;
using elraTro;
using Meccanismi.Tests;
using Xunit;

public class ProgettoTests : Dialoghi
{
    [Fact]
    public void Salva_e_riapri_il_progetto()
    {
        using (var f = new frmMain(new string[0]))
        {
            // This description, like those of the wall and the slab layer, contains '&', which XML
            // must escape. All three are compared verbatim after reading.
            frmMain.piani.Add(new clPiano { numero = 1, descrizione = "primo & unico", h = 350, h_interpiano = 350 });
            // scostamenti_fili mixes positive, zero and negative offsets and is compared element
            // by element after the reload.
            var p1 = new clParete { numero = 1, nome = "parete-1", descrizione = "muro A & B", s = 45, b = 500, h = 350, piano = 1, scostamenti_fili = new double[] { 10, 0, -5, 0 } };
            p1.carichi.Add(new clCarico { numero = 1, nome = "carico", descrizione = "tramezzi", Fv = 12.5 });
            frmMain.pareti.Add(p1);
            frmMain.pareti.Add(new clParete { numero = 2, nome = "parete-2", s = 30, b = 400, h = 350, piano = 1 });
            frmMain.solai.Add(new clSolaio { numero = 1, pareteIn = 1, pareteFin = 2, pp = 2.2 });
            frmMain.solai[0].strati.Add(new clstrato_solaio { numero = 1, descrizione = "massetto & cotto", pspec = 20, h = 5 });
            frmMain.volte.Add(new clVolta { numero = 1, pareteIn = 1, pareteFin = 2, h_chiave = 250 });
            // corda is never assigned in this test, yet the checks expect it to be 2 after the
            // reload.
            frmMain.tiranti.Add(new clTirante { numero = 1, numero_parete_in = 1, numero_parete_fin = 2, d = 20, Pos = new double[] { -20, 300 } });
            var cop = new clCoperturaLegno { numero = 1, pareteIn = 1, pareteFin = 2, larghezza = 650, dLfalda = 12, alfa_falda_diretta = 20 };
            cop.capriata.corrInf.h = 18;
            cop.arcareccio.b = 14;
            frmMain.coperture.Add(cop);
            // A GUID in "N" format gives each run its own temp file name.
            string file = Path.Combine(Path.GetTempPath(), "prj_" + Guid.NewGuid().ToString("N") + ".kmec");

            f.scrivi_dataXML(file);
            // A new project is started between writing and reading, so the checks below rest on
            // what leggi_dataXML restores.
            f.nuovo_progetto("meccanismi");
            f.leggi_dataXML(file);

            Assert.Equal("primo & unico", frmMain.piani.Find(p => p.numero == 1).descrizione);
            Assert.Equal(2, frmMain.pareti.Count);
            Assert.Equal(45, frmMain.pareti[0].s);
            Assert.Equal(12.5, frmMain.pareti[0].carichi[0].Fv);
            Assert.Equal(2.2, frmMain.solai[0].pp);
            Assert.Equal(250, frmMain.volte[0].h_chiave);
            Assert.Equal(2, frmMain.tiranti[0].corda);
            Assert.Equal(18, frmMain.coperture[0].capriata.corrInf.h);
            Assert.Equal(14, frmMain.coperture[0].arcareccio.b);
            Assert.Equal("muro A & B", frmMain.pareti[0].descrizione);
            Assert.Equal(new double[] { 10, 0, -5, 0 }, frmMain.pareti[0].scostamenti_fili);
            Assert.Equal("massetto & cotto", frmMain.solai[0].strati[0].descrizione);
            Assert.Equal(new double[] { -20, 300 }, frmMain.tiranti[0].Pos);
            Assert.Equal(12, frmMain.coperture[0].dLfalda);
            File.Delete(file);
        }
    }

    [Fact]
    public void Salva_senza_login_non_scrive_il_file()
    {
        using (var f = new frmMain(new string[0]))
        {
            string file = Path.Combine(Path.GetTempPath(), "prj_" + Guid.NewGuid().ToString("N") + ".kmec");
            // The project path points at a fresh temp file, which must still be absent after the
            // save attempt.
            f.PrjFullName = file;

            f.check_login("salva");

            // Auth is static on frmMain and is expected to stay 0 without a login.
            Assert.Equal(0, frmMain.Auth);
            Assert.False(File.Exists(file));
        }
    }
}
