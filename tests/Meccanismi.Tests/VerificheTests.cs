using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using elraTro;
using Meccanismi.Tests;
using Xunit;

// verifiche, archivi e carico neve; sotto Xvfb
public class VerificheTests : Dialoghi
{
    const BindingFlags Tutti = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
    static T campo<T>(frmMain f, string nome) => (T)typeof(frmMain).GetField(nome, Tutti).GetValue(f);
    static void imposta(frmMain f, string nome, object v) => typeof(frmMain).GetField(nome, Tutti).SetValue(f, v);
    static void esegui(frmMain f, string metodo, params object[] a) => typeof(frmMain).GetMethod(metodo, Tutti).Invoke(f, a);

    // parete singola 500 x 320, s = 40, peso 121.6 kN (19 kN/m3) con baricentro a 160 cm; cerniera sul filo esterno (Xci = s/2)
    static frmMain parete_singola()
    {
        frmMain f = new frmMain(new string[0]);
        frmMain.pareti.Clear(); frmMain.tiranti.Clear(); frmMain.solai.Clear(); frmMain.LineeDistacco.Clear();
        clParete p = new clParete { numero = 1, b = 500, h = 320, s = 40, z = 0 };
        p.materiale = frmMain.Archivio_materiali_muratura[0];
        p.carichi.Add(new clCarico { nome = "peso", descrizione = "peso", Pai = 121.6, Hc = 160, eccV = 0 });
        frmMain.pareti.Add(p);
        return f;
    }

    [Fact]
    public void Ribaltamento_semplice()
    {
        frmMain f = parete_singola();
        clVerifica v = new clVerifica { numero = 1, meccanismo = "ribaltamento", paretiN = new[] { 1 } };
        f.verifica_ribaltamento(v);
        // alfa0 = P (s/2) / (P h/2) = 40 / 320; M* = (P h/2)^2 / (g P (h/2)^2) = P / g
        Assert.Equal(0.125, v.alfa0, 6);
        Assert.Equal(121.6 / 9.81, v.Mstar, 4);
        Assert.Equal(1 / 160.0, v.gm, 6); // somma P dx / somma P dx2
        Assert.True(File.Exists(Path.Combine(campo<string>(f, "DirTmp"), "dati_verifica_1.txt")));
        // solaio ortogonale in testa con attrito 0.4: il suo carico sulla parete, 10 m2 x (3 + 2) kN/m2 / 2 = 25 kN, da' F = 10 kN a 320 cm
        frmMain.solai.Add(new clSolaio { numero = 1, pareteIn = 1, attrito_opt = 1, Area = 10, pp = 3, pperm = 2, pvar = 0, pneve = 0 });
        f.verifica_ribaltamento(v);
        Assert.Equal((121.6 * 20 + 10 * 320) / (121.6 * 160), v.alfa0, 6);
        f.Dispose();
    }

    [Fact]
    public void Ribaltamento_composto_con_il_cantonale_della_linea_di_frattura()
    {
        frmMain f = parete_singola();
        clLineaDistacco l = new clLineaDistacco { numero = 1 };
        l.masse.Add(new Massa { peso = 20, Pg = new double[] { -10, 200, 0 } });
        frmMain.LineeDistacco.Add(l);
        clVerifica v = new clVerifica { numero = 2, meccanismo = "ribaltamento composto", paretiN = new[] { 1 } };
        v.LineeDistaccoList.Add(1);
        f.verifica_ribaltamento(v);
        // cantonale: braccio s/2 + 10 = 30, quota 200: alfa0 = (121.6 x 20 + 20 x 30) / (121.6 x 160 + 20 x 200) = 3032 / 23456
        Assert.Equal(3032.0 / 23456.0, v.alfa0, 6);
        f.Dispose();
    }

    [Fact]
    public void Linea_di_frattura_disegnata_sul_cantonale_e_ribaltamento_composto()
    {
        frmMain f = parete_singola();
        f.Show(); // l'albero da' la selezione (AfterSelect) nella finestra mostrata
        f.nuovo_cantonale(1); // cantonale iniziale 100 (allineamento 2)
        TreeView tv = campo<TreeView>(f, "TV1");
        tv.SelectedNode = tv.Nodes.Find("cantonale iniziale", true).Single();
        ToolStripMenuItem voce = campo<ToolStripMenuItem>(f, "msTV12");
        Assert.Equal(new[] { "linea di frattura", "addlineadistacco-100" }, new[] { voce.Text, voce.Tag });

        // schema della parete: sezione in x (il cantonale da -s/2 verso -x), quote in y. Mentre il comando attende, i clic sul
        // disegno (pixel dalle coordinate dei due spigoli del controllo, CoordMouseMove): sotto la base al filo della parete,
        // in sommita' a 100 cm da esso, poi il tasto destro
        AxVDProLib5.AxVDPro vd = campo<AxVDProLib5.AxVDPro>(f, "VD1");
        MethodInfo mouse(string m) => typeof(Control).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance);
        double[] w = new double[4];
        int k = 0;
        vd.CoordMouseMove += (o, e) => { w[k++] = e.xPos; w[k++] = e.yPos; };
        Timer t = new Timer { Interval = 50 };
        t.Tick += delegate
        {
            if (k > 0) return;
            vd.Refresh();
            mouse("OnMouseMove").Invoke(vd, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0) });
            mouse("OnMouseMove").Invoke(vd, new object[] { new MouseEventArgs(MouseButtons.None, 0, vd.Width, vd.Height, 0) });
            foreach (double[] p in new[] { new[] { -20.0, -10 }, new[] { -120.0, 320 } })
                mouse("OnMouseDown").Invoke(vd, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)System.Math.Round((p[0] - w[0]) / (w[2] - w[0]) * vd.Width),
                    (int)System.Math.Round((p[1] - w[1]) / (w[3] - w[1]) * vd.Height), 0) });
            mouse("OnMouseDown").Invoke(vd, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
        };
        t.Start();
        voce.PerformClick();
        t.Dispose();

        clLineaDistacco l = Assert.Single(frmMain.LineeDistacco);
        Assert.Equal(new[] { -20.0, -10, -120, 320 }, new[] { l.Pti[0, 0], l.Pti[0, 1], l.Pti[1, 0], l.Pti[1, 1] }, new Tol(2));
        Assert.NotNull(tv.Nodes.Find("linea 1", true).SingleOrDefault());
        Assert.Equal("lineadistacco-1", campo<Control>(f, "PG1").Tag);

        campo<ToolStripMenuItem>(f, "verificheToolStripMenuItem").PerformClick();
        clVerifica semplice = frmMain.verifiche.First(v => v.meccanismo == "ribaltamento"), composto = frmMain.verifiche.Single(v => v.meccanismo == "ribaltamento composto");
        Assert.Equal(1, composto.LineeDistaccoList.Single()); // con la massa del cantonale oltre la linea
        Assert.True(composto.alfa0 > semplice.alfa0);
        f.Dispose();
    }

    class Tol : System.Collections.Generic.IEqualityComparer<double>
    {
        readonly double d;
        public Tol(double d) { this.d = d; }
        public bool Equals(double x, double y) => System.Math.Abs(x - y) <= d;
        public int GetHashCode(double v) => 0;
    }

    [Fact]
    public void Flessione_verticale_singola()
    {
        frmMain f = parete_singola();
        clVerifica v = new clVerifica { numero = 3, meccanismo = "flessione verticale singola", paretiN = new[] { 1 } };
        f.verifica_flessione_verticale_singola(v);
        // cerniera a metà altezza: due blocchi 500 x 160 da P = 60.8 kN, baricentri a 80 cm da essa; Xci = s/2 = 20
        // alfa0 = P (Xci + s/2 + Xci + s/2) / (2 P 80) = 80 / 160; M* = (2 P 80)^2 / (g 2 P 80^2) = 2 P / g
        Assert.Equal(0.5, v.alfa0, 6);
        Assert.Equal(121.6 / 9.81, v.Mstar, 4);
        f.Dispose();
    }

    // flessione verticale tra le pareti di due piani (tirante in testa), con le NTC 2018 e le NTC 2008
    [Fact]
    public void Flessione_verticale_tra_due_piani_carichi_del_report_e_massa_partecipante()
    {
        foreach (int norma in new[] { 1, 0 })
        {
            frmMain f = new frmMain(new string[0]);
            frmMain.reports.Clear();
            frmMain.Progetto.Norma = norma;
            f.nuovo_piano();
            f.nuovo_piano();
            frmMain.tiranti.Add(new clTirante { numero = 1, numero_parete_in = 2, numero_parete_fin = 2, Pos = new double[] { 0, 320 } });
            f.verifiche_esegui_tutte("noaskver");
            clVerifica v = frmMain.verifiche.Single(x => x.meccanismo == "flessione verticale");
            Assert.All(frmMain.verifiche, x => Assert.True(x.gm > 0)); // anche i ribaltamenti
            var dati = frmMain.reports.Single(r => r.numero == v.numero).datiInput;
            Assert.Contains("peso P1: " + frmMain.pareti[0].Peso + " KN (peso parete + intonaco)", dati);
            Assert.Contains("peso P2: " + frmMain.pareti[1].Peso + " KN (peso parete + intonaco)", dati);
            f.Dispose();
        }
    }

    [Fact]
    public void Classificazione_sismabonus()
    {
        frmMain f = new frmMain(new string[0]);
        frmMain.Progetto.settings.Calcola_classe_sisma_bonus = 1;
        clVerifica v = new clVerifica { numero = 1, Tr_slv = 475, Tr_sld = 50, Csic = new[] { 0, 0.7, 0.5, 0 } };
        frmMain.verifiche.Clear();
        frmMain.verifiche.Add(v);
        f.verifiche_calcola_classe_sismica();
        // lamda SLV = 1/475, SLC = SLR = 0.49/475, SLD = 1/50, SLO = 1.67/50 (Tr SLO = Tr SLD / 1.67)
        // PAM = 100 x 0.49/475 + 65 x 0.51/475 + 32.5 (1/50 - 1/475) + 11 (1.67/50 - 1/50) = 0.9019% -> A; IS-V = min(70%, 50%) -> C; classe = la peggiore
        Assert.Equal(0.9019, v.PAM);
        Assert.Equal(new[] { 1, 3, 3 }, new[] { v.sismabonus_classe_PAM, v.sismabonus_classe_RS, v.sismabonus_classe });
        f.Dispose();
    }

    [Fact]
    public void Esegui_tutte_le_verifiche_e_barra_dei_risultati()
    {
        frmMain f = parete_singola();
        f.nuovo_tirante(1, 0);
        f.nuovo_solaio(1, 0); // in legno: lo schema di ogni verifica ne disegna le travi
        Risposta = DialogResult.Yes; // attiva la flessione verticale della parete col tirante
        campo<ToolStripMenuItem>(f, "verificheToolStripMenuItem").PerformClick();
        Assert.Equal(new[] { "ribaltamento", "flessione verticale singola" }, frmMain.verifiche.Select(v => v.meccanismo));
        Assert.Contains("sono state eseguite 2 verifiche", Testi);
        ToolStripButton avanti = campo<ToolStripButton>(f, "tsbTop_fwdVer");
        avanti.PerformClick(); avanti.PerformClick(); avanti.PerformClick(); // oltre l'ultima resta sull'ultima
        Assert.Equal("verifica-2", campo<Control>(f, "PG1").Tag);
        campo<ToolStripButton>(f, "tsbTop_bckVer").PerformClick();
        Assert.Equal("verifica-1", campo<Control>(f, "PG1").Tag);
        f.Dispose();
    }

    [Fact]
    public void Calcola_aggregato_di_un_piano()
    {
        Risposta = DialogResult.Yes;
        frmMain f = new frmMain(new string[] { "aggregati" });
        f.nuovo_progetto("aggregati");
        f.ProgettoAggregati_addnew_materiale_archivio();
        f.nuovo_piano();
        foreach (int k in new[] { 1, 2 })
            frmMain.pareti.Add(new clParete { numero = k, piano = 1, b = 400, h = 300, s = 40, Rz = 90 * (k - 1), materiale = new clMateriale { numero = 1 } });
        esegui(f, "calcola_aggregato");
        Assert.Equal(new[] { "Vuoi inizializzare l'archivio murature?", "Calcolo aggregato terminato" }, Testi);
        // sisma a 0°: porta la parete 1 (Rz 0, cos² = 1), non la 2 (Rz 90, cos 90° < cos 60°): Rt = somma dei Fu dei maschi della 1
        clVerifica_Aggregati v = frmMain.piani.Find(p => p.numero == 1).Verifiche[1];
        Assert.Equal(frmMain.pareti[0].Maschi_murari.Sum(m => m.Fu), v.Rt, 6);
        Assert.True(frmMain.pareti[0].Maschi_murari[0].Fu > 0 && v.status > 0);
        // la verifica 0 del piano è la peggiore delle direzioni
        var pv = frmMain.piani.Find(p => p.numero == 1).Verifiche;
        Assert.Equal(pv.Skip(1).Min(x => x.status), pv[0].status);
        Assert.True(campo<ToolStripMenuItem>(f, "risultatiToolStripMenuItem").Enabled);
        // con SLD e SLV attivi ogni verifica del progetto prende quella del piano nella sua direzione
        double status = v.status;
        frmMain.ProgettoAggregati.ParametriCalcolo.Stati_limite_attiva = new[] { 0, 1, 1, 0 };
        Testi.Clear();
        esegui(f, "calcola_aggregato");
        Assert.Equal(new[] { "Calcolo aggregato terminato" }, Testi);
        Assert.Equal(status, frmMain.piani.Find(p => p.numero == 1).Verifiche[1].status);
        f.Dispose();
    }

    [Fact]
    public void Archivio_murature_dalla_tabella_e_livello_di_conoscenza()
    {
        frmMain f = new frmMain(new string[0]);
        // NTC 2018, Tab. C8.5.I riga 1 (pietrame disordinata): fm 100-200, tau0 1.8-3.2 N/cm2, E 690-1050, G 230-350 N/mm2, w 19
        clMateriale m = frmMain.Archivio_materiali_muratura[0];
        Assert.Equal("in pietrame disordinata", m.descrizione);
        Assert.Equal(new[] { 150, 2.5, 870, 290, 19 }, new[] { m.fk, m.fvk0, m.E, m.G, m.gamma });
        m.LC = 1; // LC1: resistenze minime, moduli medi
        f.materiale_da_Tab11D(m);
        Assert.Equal(new[] { 100, 1.8, 870 }, new[] { m.fk, m.fvk0, m.E });
        // riga 2 (conci sbozzati): fm 200-300 N/cm2
        Assert.Equal(250, frmMain.Archivio_materiali_muratura[1].fk);
        m.LC = 2;
        f.materiale_da_Tab11D(m);
        f.Dispose();
    }

    [Fact]
    public void Verifica_solaio_in_acciaio_senza_rapporto_luce_freccia()
    {
        frmMain f = new frmMain(new string[0]);
        // l'archivio dei profili che il programma legge da files/ accanto all'exe
        string csv = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "files", "ArchivioProfiliAcciaio.csv");
        imposta(f, "archivioProfiliHE", File.ReadAllLines(csv).Where(r => r.Trim() != "").Select(r => r.Split(';')).ToList());
        frmMain.solai.Clear();
        clSolaio s = new clSolaio { numero = 1, tipo = 2, sezioneAcciaio = "HEB200", l = 400, travi_passo = 100, pp = 2, L_w_el = 0 };
        frmMain.solai.Add(s);
        campo<ToolStripMenuItem>(f, "solaiToolStripMenuItem1").PerformClick(); // Verifica > solai
        // senza L/w la freccia non ha limite: si salta, come nei solai in legno
        Assert.StartsWith("status verifica:Verifica|", s.verifica_freccia);
        f.Dispose();
    }

    [Fact]
    public void Carico_neve_del_sito()
    {
        frmMain f = new frmMain(new string[0]);
        frmMain.Progetto.neve_hslm = 400; // zona II, Ce = Ct = 1, falde a 15°
        campo<ToolStripMenuItem>(f, "caricoNeveToolStripMenuItem").PerformClick();
        // qsk = 0.85 (1 + (400/481)^2) = 1.43783 kN/m2, qs = 0.8 qsk
        Assert.Equal("dati_calcolo_neve-0", campo<Control>(f, "PG1").Tag);
        Assert.Equal(1.15026, frmMain.Progetto.neve_qs, 4);
        f.Dispose();
    }
}
