namespace elraTro
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.progettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nuovoProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meccanismiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aggregatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaConNomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriProgettoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriProgettoDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progettiRecentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progetto8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.versioneDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.versioneFullToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.leggiDatiCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.apriProgettoCDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rileggiDatiDiInputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caricaDatiDiOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caricaDatiVerificheMuraturaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.archivioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solaiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.archiviocarichiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profiliInAcciaioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impostazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsVerificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mappeINGVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.graficaDatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mascheraDatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cboVisualThemePG1 = new System.Windows.Forms.ToolStripComboBox();
            this.datiGeneraliToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parametriDiCalcoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parametriSismiciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mappeINGVToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.automaticoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.pianoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciPareteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciSolaioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciVoltaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciTiranteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inserisciCoperturaInLegnoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaTutteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.solaiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.risultatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datiECurveDiPianoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.coeffSicurezzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.livello1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.livello2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visualizzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spettriToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relazioneDiCalcoloToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportVerificheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaInPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampareportAVideoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampademoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampabitmapImmagineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stampaimpostaStampaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.dXFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.elencoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blocchiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selezionaASchermoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.voltaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaTraveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaCapriataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intersezioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.misuraDistanzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaCoperturaInLegnoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.salvaBitmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verificaOldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leggiArchivioAcciaioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aggregatiDisegnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aggregatiImportaDaDxfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testColoRandomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uS5CsicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testDisegnaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disegnaPareteDefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calcolaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caricoNeveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenzaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.attivaLicenzaOFFLINEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpOnLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filmatiDemoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controllaAggiornamentiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.meltaniaOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.infoSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.registratiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.sendcommtsB = new System.Windows.Forms.ToolStripMenuItem();
            this.wishlistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.segnalaUnErroreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenzaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.richiediAssistenzaRemotaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.richiediPresentazioneOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsMsgBottom = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tsleft1 = new System.Windows.Forms.ToolStrip();
            this.tsbLzoome = new System.Windows.Forms.ToolStripButton();
            this.tsbLzoomw = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.VISW = new System.Windows.Forms.ToolStripButton();
            this.VFRONT = new System.Windows.Forms.ToolStripButton();
            this.VLEFT = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbL_rend_WIRE = new System.Windows.Forms.ToolStripButton();
            this.tsbL_rend_HIDE = new System.Windows.Forms.ToolStripButton();
            this.tsbL_rend_SHADEON = new System.Windows.Forms.ToolStripButton();
            this.tsbL_rend_SHADE = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.tsbL_rend_RENDER = new System.Windows.Forms.ToolStripButton();
            this.tsbLRENDER = new System.Windows.Forms.ToolStripButton();
            this.tsbVD2_showAxis = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbLeft_Schema = new System.Windows.Forms.ToolStripButton();
            this.tbs_soletta = new System.Windows.Forms.ToolStripButton();
            this.tsLeftVerAuto = new System.Windows.Forms.ToolStripButton();
            this.tsLeft_Schema_diagrammi = new System.Windows.Forms.ToolStripButton();
            this.tsLeft_Schema_txtdati = new System.Windows.Forms.ToolStripButton();
            this.tsLeft_SchemaDisForze = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton31 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDisLineeFrattura = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.VD1 = new AxVDProLib5.AxVDPro();
            this.labelMsg = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.TV1 = new System.Windows.Forms.TreeView();
            this.contextMenuStripTV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.PG1 = new AxXtremePropertyGrid.AxPropertyGrid();
            this.butPG1 = new System.Windows.Forms.Button();
            this.msTV = new System.Windows.Forms.MenuStrip();
            this.msTV1 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV11 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV12 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV13 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV14 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV15 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV16 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV17 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV2 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV21 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV22 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV23 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV24 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV3 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV4 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV41 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV42 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV43 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV44 = new System.Windows.Forms.ToolStripMenuItem();
            this.msTV5 = new System.Windows.Forms.ToolStripMenuItem();
            this.RTB1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.menustrip2_item1 = new System.Windows.Forms.ToolStripMenuItem();
            this.filoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pianoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.coperturaInLegnoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menustrip2_item2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTop = new System.Windows.Forms.ToolStrip();
            this.mnuTop_insertParete = new System.Windows.Forms.ToolStripButton();
            this.mnuTop_InsertSolaio = new System.Windows.Forms.ToolStripButton();
            this.mnuTop_nuovaVolta = new System.Windows.Forms.ToolStripButton();
            this.mnuTop_insertTirante = new System.Windows.Forms.ToolStripButton();
            this.mnuTop_inserisciCoperturaLegno = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton21 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTop_bckVer = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_cboVer = new System.Windows.Forms.ToolStripComboBox();
            this.tsbTop_fwdVer = new System.Windows.Forms.ToolStripButton();
            this.mnutop_opt_dettverifiche = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_spettri = new System.Windows.Forms.ToolStripComboBox();
            this.butGenera = new System.Windows.Forms.ToolStripButton();
            this.butGeneraLineeDistacco = new System.Windows.Forms.ToolStripButton();
            this.toolstripAggregati = new System.Windows.Forms.ToolStrip();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_aggregati_view2D = new System.Windows.Forms.ToolStripButton();
            this.tsb_aggregati_view3D_1 = new System.Windows.Forms.ToolStripButton();
            this.tsb_aggregati_view3D_all = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_VisMaschiPareti = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_clipXY = new System.Windows.Forms.ToolStripButton();
            this.tsb_clipXY_No = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbTop_VisDatiInput = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_VisRis1 = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_VisRis2 = new System.Windows.Forms.ToolStripButton();
            this.tsbTop_VisCurva_onOff = new System.Windows.Forms.ToolStripButton();
            this.cmsTV1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTV2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsTV3 = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vISWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vROTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wIREToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sHADEONToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rENDERToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hIDEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripVD1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsVD1_01 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsVD1_02 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tsleft1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.contextMenuStripTV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).BeginInit();
            this.msTV.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            this.toolStripTop.SuspendLayout();
            this.toolstripAggregati.SuspendLayout();
            this.contextMenuStripVD1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progettoToolStripMenuItem,
            this.leggiDatiCDSToolStripMenuItem,
            this.archivioToolStripMenuItem,
            this.impostazioniToolStripMenuItem,
            this.datiGeneraliToolStripMenuItem,
            this.inserisciToolStripMenuItem1,
            this.calToolStripMenuItem,
            this.verificaToolStripMenuItem,
            this.risultatiToolStripMenuItem,
            this.visualizzaToolStripMenuItem,
            this.stampaToolStripMenuItem,
            this.testToolStripMenuItem,
            this.testDisegnaToolStripMenuItem,
            this.calcolaToolStripMenuItem,
            this.licenzaToolStripMenuItem1,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1362, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // progettoToolStripMenuItem
            // 
            this.progettoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuovoProgettoToolStripMenuItem,
            this.salvaToolStripMenuItem,
            this.salvaConNomeToolStripMenuItem,
            this.apriProgettoToolStripMenuItem,
            this.apriProgettoDemoToolStripMenuItem,
            this.progettiRecentiToolStripMenuItem,
            this.toolStripSeparator7,
            this.versioneDemoToolStripMenuItem,
            this.versioneFullToolStripMenuItem,
            this.toolStripSeparator11});
            this.progettoToolStripMenuItem.Name = "progettoToolStripMenuItem";
            this.progettoToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.progettoToolStripMenuItem.Text = "Progetto";
            // 
            // nuovoProgettoToolStripMenuItem
            // 
            this.nuovoProgettoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.meccanismiToolStripMenuItem,
            this.aggregatiToolStripMenuItem});
            this.nuovoProgettoToolStripMenuItem.Name = "nuovoProgettoToolStripMenuItem";
            this.nuovoProgettoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.nuovoProgettoToolStripMenuItem.Text = "nuovo progetto";
            this.nuovoProgettoToolStripMenuItem.Click += new System.EventHandler(this.nuovoProgettoToolStripMenuItem_Click);
            // 
            // meccanismiToolStripMenuItem
            // 
            this.meccanismiToolStripMenuItem.Name = "meccanismiToolStripMenuItem";
            this.meccanismiToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.meccanismiToolStripMenuItem.Text = "meccanismi";
            this.meccanismiToolStripMenuItem.Click += new System.EventHandler(this.meccanismiToolStripMenuItem_Click);
            // 
            // aggregatiToolStripMenuItem
            // 
            this.aggregatiToolStripMenuItem.Name = "aggregatiToolStripMenuItem";
            this.aggregatiToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.aggregatiToolStripMenuItem.Text = "aggregati";
            this.aggregatiToolStripMenuItem.Click += new System.EventHandler(this.aggregatiToolStripMenuItem_Click);
            // 
            // salvaToolStripMenuItem
            // 
            this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
            this.salvaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.salvaToolStripMenuItem.Text = "salva";
            this.salvaToolStripMenuItem.Click += new System.EventHandler(this.salvaToolStripMenuItem_Click);
            // 
            // salvaConNomeToolStripMenuItem
            // 
            this.salvaConNomeToolStripMenuItem.Name = "salvaConNomeToolStripMenuItem";
            this.salvaConNomeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.salvaConNomeToolStripMenuItem.Text = "salva con nome";
            this.salvaConNomeToolStripMenuItem.Click += new System.EventHandler(this.salvaConNomeToolStripMenuItem_Click);
            // 
            // apriProgettoToolStripMenuItem
            // 
            this.apriProgettoToolStripMenuItem.Name = "apriProgettoToolStripMenuItem";
            this.apriProgettoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.apriProgettoToolStripMenuItem.Text = "apri progetto";
            this.apriProgettoToolStripMenuItem.Click += new System.EventHandler(this.apriProgettoToolStripMenuItem_Click);
            // 
            // apriProgettoDemoToolStripMenuItem
            // 
            this.apriProgettoDemoToolStripMenuItem.Name = "apriProgettoDemoToolStripMenuItem";
            this.apriProgettoDemoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.apriProgettoDemoToolStripMenuItem.Text = "apri progetto demo";
            this.apriProgettoDemoToolStripMenuItem.Click += new System.EventHandler(this.apriProgettoDemoToolStripMenuItem_Click);
            // 
            // progettiRecentiToolStripMenuItem
            // 
            this.progettiRecentiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progetto1ToolStripMenuItem,
            this.progetto2ToolStripMenuItem,
            this.progetto3ToolStripMenuItem,
            this.progetto4ToolStripMenuItem,
            this.progetto5ToolStripMenuItem,
            this.progetto6ToolStripMenuItem,
            this.progetto8ToolStripMenuItem});
            this.progettiRecentiToolStripMenuItem.Name = "progettiRecentiToolStripMenuItem";
            this.progettiRecentiToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.progettiRecentiToolStripMenuItem.Text = "progetti recenti";
            this.progettiRecentiToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.progettiRecentiToolStripMenuItem_DropDownItemClicked);
            this.progettiRecentiToolStripMenuItem.Click += new System.EventHandler(this.progettiRecentiToolStripMenuItem_Click);
            // 
            // progetto1ToolStripMenuItem
            // 
            this.progetto1ToolStripMenuItem.Name = "progetto1ToolStripMenuItem";
            this.progetto1ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto1ToolStripMenuItem.Text = "progetto 1";
            // 
            // progetto2ToolStripMenuItem
            // 
            this.progetto2ToolStripMenuItem.Name = "progetto2ToolStripMenuItem";
            this.progetto2ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto2ToolStripMenuItem.Text = "progetto 2";
            // 
            // progetto3ToolStripMenuItem
            // 
            this.progetto3ToolStripMenuItem.Name = "progetto3ToolStripMenuItem";
            this.progetto3ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto3ToolStripMenuItem.Text = "progetto 3";
            // 
            // progetto4ToolStripMenuItem
            // 
            this.progetto4ToolStripMenuItem.Name = "progetto4ToolStripMenuItem";
            this.progetto4ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto4ToolStripMenuItem.Text = "progetto 4";
            // 
            // progetto5ToolStripMenuItem
            // 
            this.progetto5ToolStripMenuItem.Name = "progetto5ToolStripMenuItem";
            this.progetto5ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto5ToolStripMenuItem.Text = "progetto 5";
            // 
            // progetto6ToolStripMenuItem
            // 
            this.progetto6ToolStripMenuItem.Name = "progetto6ToolStripMenuItem";
            this.progetto6ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto6ToolStripMenuItem.Text = "progetto 6";
            // 
            // progetto8ToolStripMenuItem
            // 
            this.progetto8ToolStripMenuItem.Name = "progetto8ToolStripMenuItem";
            this.progetto8ToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.progetto8ToolStripMenuItem.Text = "progetto 8";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(174, 6);
            // 
            // versioneDemoToolStripMenuItem
            // 
            this.versioneDemoToolStripMenuItem.Name = "versioneDemoToolStripMenuItem";
            this.versioneDemoToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.versioneDemoToolStripMenuItem.Text = "versione light";
            this.versioneDemoToolStripMenuItem.Click += new System.EventHandler(this.versioneDemoToolStripMenuItem_Click_1);
            // 
            // versioneFullToolStripMenuItem
            // 
            this.versioneFullToolStripMenuItem.Name = "versioneFullToolStripMenuItem";
            this.versioneFullToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.versioneFullToolStripMenuItem.Text = "versione full";
            this.versioneFullToolStripMenuItem.Click += new System.EventHandler(this.versioneFullToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(174, 6);
            // 
            // leggiDatiCDSToolStripMenuItem
            // 
            this.leggiDatiCDSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.apriProgettoCDSToolStripMenuItem,
            this.rileggiDatiDiInputToolStripMenuItem,
            this.caricaDatiDiOutputToolStripMenuItem,
            this.caricaDatiVerificheMuraturaToolStripMenuItem});
            this.leggiDatiCDSToolStripMenuItem.Name = "leggiDatiCDSToolStripMenuItem";
            this.leggiDatiCDSToolStripMenuItem.Size = new System.Drawing.Size(96, 20);
            this.leggiDatiCDSToolStripMenuItem.Text = "Leggi dati CDS";
            this.leggiDatiCDSToolStripMenuItem.Visible = false;
            // 
            // apriProgettoCDSToolStripMenuItem
            // 
            this.apriProgettoCDSToolStripMenuItem.Image = global::elraTro.Properties.Resources.cds_ico_rid;
            this.apriProgettoCDSToolStripMenuItem.Name = "apriProgettoCDSToolStripMenuItem";
            this.apriProgettoCDSToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.apriProgettoCDSToolStripMenuItem.Text = "Apri progetto CDS";
            this.apriProgettoCDSToolStripMenuItem.Click += new System.EventHandler(this.apriProgettoCDSToolStripMenuItem_Click);
            // 
            // rileggiDatiDiInputToolStripMenuItem
            // 
            this.rileggiDatiDiInputToolStripMenuItem.Name = "rileggiDatiDiInputToolStripMenuItem";
            this.rileggiDatiDiInputToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.rileggiDatiDiInputToolStripMenuItem.Text = "carica dati di input";
            this.rileggiDatiDiInputToolStripMenuItem.Click += new System.EventHandler(this.rileggiDatiDiInputToolStripMenuItem_Click);
            // 
            // caricaDatiDiOutputToolStripMenuItem
            // 
            this.caricaDatiDiOutputToolStripMenuItem.Name = "caricaDatiDiOutputToolStripMenuItem";
            this.caricaDatiDiOutputToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.caricaDatiDiOutputToolStripMenuItem.Text = "carica dati di output";
            this.caricaDatiDiOutputToolStripMenuItem.Click += new System.EventHandler(this.caricaDatiDiOutputToolStripMenuItem_Click);
            // 
            // caricaDatiVerificheMuraturaToolStripMenuItem
            // 
            this.caricaDatiVerificheMuraturaToolStripMenuItem.Name = "caricaDatiVerificheMuraturaToolStripMenuItem";
            this.caricaDatiVerificheMuraturaToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.caricaDatiVerificheMuraturaToolStripMenuItem.Text = "carica dati verifiche muratura";
            this.caricaDatiVerificheMuraturaToolStripMenuItem.Click += new System.EventHandler(this.caricaDatiVerificheMuraturaToolStripMenuItem_Click);
            // 
            // archivioToolStripMenuItem
            // 
            this.archivioToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.materialiToolStripMenuItem,
            this.solaiToolStripMenuItem,
            this.archiviocarichiToolStripMenuItem,
            this.profiliInAcciaioToolStripMenuItem});
            this.archivioToolStripMenuItem.Name = "archivioToolStripMenuItem";
            this.archivioToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.archivioToolStripMenuItem.Text = "Archivio";
            // 
            // materialiToolStripMenuItem
            // 
            this.materialiToolStripMenuItem.Name = "materialiToolStripMenuItem";
            this.materialiToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.materialiToolStripMenuItem.Text = "materiali";
            this.materialiToolStripMenuItem.Click += new System.EventHandler(this.materialiToolStripMenuItem_Click);
            // 
            // solaiToolStripMenuItem
            // 
            this.solaiToolStripMenuItem.Name = "solaiToolStripMenuItem";
            this.solaiToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.solaiToolStripMenuItem.Text = "solai";
            this.solaiToolStripMenuItem.Visible = false;
            this.solaiToolStripMenuItem.Click += new System.EventHandler(this.solaiToolStripMenuItem_Click);
            // 
            // archiviocarichiToolStripMenuItem
            // 
            this.archiviocarichiToolStripMenuItem.Name = "archiviocarichiToolStripMenuItem";
            this.archiviocarichiToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.archiviocarichiToolStripMenuItem.Text = "carichi";
            // 
            // profiliInAcciaioToolStripMenuItem
            // 
            this.profiliInAcciaioToolStripMenuItem.Name = "profiliInAcciaioToolStripMenuItem";
            this.profiliInAcciaioToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.profiliInAcciaioToolStripMenuItem.Text = "profili in acciaio";
            this.profiliInAcciaioToolStripMenuItem.Click += new System.EventHandler(this.profiliInAcciaioToolStripMenuItem_Click);
            // 
            // impostazioniToolStripMenuItem
            // 
            this.impostazioniToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.layersToolStripMenuItem,
            this.settingsVerificaToolStripMenuItem,
            this.mappeINGVToolStripMenuItem,
            this.graficaDatiToolStripMenuItem});
            this.impostazioniToolStripMenuItem.Name = "impostazioniToolStripMenuItem";
            this.impostazioniToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.impostazioniToolStripMenuItem.Text = "Impostazioni";
            // 
            // layersToolStripMenuItem
            // 
            this.layersToolStripMenuItem.Name = "layersToolStripMenuItem";
            this.layersToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.layersToolStripMenuItem.Text = "layers";
            this.layersToolStripMenuItem.Click += new System.EventHandler(this.layersToolStripMenuItem_Click);
            // 
            // settingsVerificaToolStripMenuItem
            // 
            this.settingsVerificaToolStripMenuItem.Name = "settingsVerificaToolStripMenuItem";
            this.settingsVerificaToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.settingsVerificaToolStripMenuItem.Text = "settings verifica";
            this.settingsVerificaToolStripMenuItem.Click += new System.EventHandler(this.settingsVerificaToolStripMenuItem_Click);
            // 
            // mappeINGVToolStripMenuItem
            // 
            this.mappeINGVToolStripMenuItem.Name = "mappeINGVToolStripMenuItem";
            this.mappeINGVToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.mappeINGVToolStripMenuItem.Text = "mappe INGV";
            this.mappeINGVToolStripMenuItem.Visible = false;
            this.mappeINGVToolStripMenuItem.Click += new System.EventHandler(this.mappeINGVToolStripMenuItem_Click);
            // 
            // graficaDatiToolStripMenuItem
            // 
            this.graficaDatiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mascheraDatiToolStripMenuItem});
            this.graficaDatiToolStripMenuItem.Name = "graficaDatiToolStripMenuItem";
            this.graficaDatiToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.graficaDatiToolStripMenuItem.Text = "impostazioni grafiche";
            // 
            // mascheraDatiToolStripMenuItem
            // 
            this.mascheraDatiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cboVisualThemePG1});
            this.mascheraDatiToolStripMenuItem.Name = "mascheraDatiToolStripMenuItem";
            this.mascheraDatiToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.mascheraDatiToolStripMenuItem.Text = "form dati";
            // 
            // cboVisualThemePG1
            // 
            this.cboVisualThemePG1.Items.AddRange(new object[] {
            "default",
            "semplice",
            "Office2003",
            "OfficeXP"});
            this.cboVisualThemePG1.Name = "cboVisualThemePG1";
            this.cboVisualThemePG1.Size = new System.Drawing.Size(121, 23);
            this.cboVisualThemePG1.Text = "default";
            this.cboVisualThemePG1.ToolTipText = "impostazioni grafiche form dati";
            this.cboVisualThemePG1.SelectedIndexChanged += new System.EventHandler(this.cboVisualThemePG1_SelectedIndexChanged);
            // 
            // datiGeneraliToolStripMenuItem
            // 
            this.datiGeneraliToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datToolStripMenuItem,
            this.parametriDiCalcoloToolStripMenuItem,
            this.parametriSismiciToolStripMenuItem,
            this.mappeINGVToolStripMenuItem1});
            this.datiGeneraliToolStripMenuItem.Name = "datiGeneraliToolStripMenuItem";
            this.datiGeneraliToolStripMenuItem.Size = new System.Drawing.Size(86, 20);
            this.datiGeneraliToolStripMenuItem.Text = "Dati Generali";
            // 
            // datToolStripMenuItem
            // 
            this.datToolStripMenuItem.Name = "datToolStripMenuItem";
            this.datToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.datToolStripMenuItem.Text = "dati generali progetto";
            this.datToolStripMenuItem.Click += new System.EventHandler(this.datToolStripMenuItem_Click);
            // 
            // parametriDiCalcoloToolStripMenuItem
            // 
            this.parametriDiCalcoloToolStripMenuItem.Name = "parametriDiCalcoloToolStripMenuItem";
            this.parametriDiCalcoloToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.parametriDiCalcoloToolStripMenuItem.Text = "parametri di calcolo";
            this.parametriDiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.parametriDiCalcoloToolStripMenuItem_Click);
            // 
            // parametriSismiciToolStripMenuItem
            // 
            this.parametriSismiciToolStripMenuItem.Name = "parametriSismiciToolStripMenuItem";
            this.parametriSismiciToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.parametriSismiciToolStripMenuItem.Text = "parametri sismici";
            this.parametriSismiciToolStripMenuItem.Click += new System.EventHandler(this.parametriSismiciToolStripMenuItem_Click);
            // 
            // mappeINGVToolStripMenuItem1
            // 
            this.mappeINGVToolStripMenuItem1.Name = "mappeINGVToolStripMenuItem1";
            this.mappeINGVToolStripMenuItem1.Size = new System.Drawing.Size(188, 22);
            this.mappeINGVToolStripMenuItem1.Text = "mappe INGV";
            this.mappeINGVToolStripMenuItem1.Click += new System.EventHandler(this.mappeINGVToolStripMenuItem1_Click);
            // 
            // inserisciToolStripMenuItem1
            // 
            this.inserisciToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.automaticoToolStripMenuItem,
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem,
            this.toolStripSeparator3,
            this.pianoToolStripMenuItem1,
            this.inserisciPareteToolStripMenuItem,
            this.inserisciSolaioToolStripMenuItem,
            this.inserisciVoltaToolStripMenuItem,
            this.inserisciTiranteToolStripMenuItem,
            this.inserisciCoperturaInLegnoToolStripMenuItem});
            this.inserisciToolStripMenuItem1.Name = "inserisciToolStripMenuItem1";
            this.inserisciToolStripMenuItem1.Size = new System.Drawing.Size(47, 20);
            this.inserisciToolStripMenuItem1.Text = "Input";
            // 
            // automaticoToolStripMenuItem
            // 
            this.automaticoToolStripMenuItem.Name = "automaticoToolStripMenuItem";
            this.automaticoToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.automaticoToolStripMenuItem.Text = "automatico";
            this.automaticoToolStripMenuItem.Click += new System.EventHandler(this.automaticoToolStripMenuItem_Click);
            // 
            // generaStrutturaDaInputAutomaticoToolStripMenuItem
            // 
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem.Name = "generaStrutturaDaInputAutomaticoToolStripMenuItem";
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem.Text = "genera struttura da input automatico";
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem.Visible = false;
            this.generaStrutturaDaInputAutomaticoToolStripMenuItem.Click += new System.EventHandler(this.generaStrutturaDaInputAutomaticoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(266, 6);
            // 
            // pianoToolStripMenuItem1
            // 
            this.pianoToolStripMenuItem1.Name = "pianoToolStripMenuItem1";
            this.pianoToolStripMenuItem1.Size = new System.Drawing.Size(269, 22);
            this.pianoToolStripMenuItem1.Text = "manuale: inserisci piano";
            this.pianoToolStripMenuItem1.Click += new System.EventHandler(this.pianoToolStripMenuItem1_Click);
            // 
            // inserisciPareteToolStripMenuItem
            // 
            this.inserisciPareteToolStripMenuItem.Name = "inserisciPareteToolStripMenuItem";
            this.inserisciPareteToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.inserisciPareteToolStripMenuItem.Text = "inserisci parete";
            this.inserisciPareteToolStripMenuItem.Click += new System.EventHandler(this.inserisciPareteToolStripMenuItem_Click);
            // 
            // inserisciSolaioToolStripMenuItem
            // 
            this.inserisciSolaioToolStripMenuItem.Name = "inserisciSolaioToolStripMenuItem";
            this.inserisciSolaioToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.inserisciSolaioToolStripMenuItem.Text = "inserisci solaio";
            this.inserisciSolaioToolStripMenuItem.Click += new System.EventHandler(this.inserisciSolaioToolStripMenuItem_Click);
            // 
            // inserisciVoltaToolStripMenuItem
            // 
            this.inserisciVoltaToolStripMenuItem.Name = "inserisciVoltaToolStripMenuItem";
            this.inserisciVoltaToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.inserisciVoltaToolStripMenuItem.Text = "inserisci volta";
            this.inserisciVoltaToolStripMenuItem.Click += new System.EventHandler(this.inserisciVoltaToolStripMenuItem_Click);
            // 
            // inserisciTiranteToolStripMenuItem
            // 
            this.inserisciTiranteToolStripMenuItem.Name = "inserisciTiranteToolStripMenuItem";
            this.inserisciTiranteToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.inserisciTiranteToolStripMenuItem.Text = "inserisci tirante";
            this.inserisciTiranteToolStripMenuItem.Click += new System.EventHandler(this.inserisciTiranteToolStripMenuItem_Click);
            // 
            // inserisciCoperturaInLegnoToolStripMenuItem
            // 
            this.inserisciCoperturaInLegnoToolStripMenuItem.Name = "inserisciCoperturaInLegnoToolStripMenuItem";
            this.inserisciCoperturaInLegnoToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.inserisciCoperturaInLegnoToolStripMenuItem.Text = "inserisci copertura in legno";
            this.inserisciCoperturaInLegnoToolStripMenuItem.Click += new System.EventHandler(this.inserisciCoperturaInLegnoToolStripMenuItem_Click);
            // 
            // calToolStripMenuItem
            // 
            this.calToolStripMenuItem.Name = "calToolStripMenuItem";
            this.calToolStripMenuItem.Size = new System.Drawing.Size(117, 20);
            this.calToolStripMenuItem.Text = "Calcola Aggregato";
            this.calToolStripMenuItem.Click += new System.EventHandler(this.calToolStripMenuItem_Click);
            // 
            // verificaToolStripMenuItem
            // 
            this.verificaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.verificheToolStripMenuItem,
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem,
            this.solaiToolStripMenuItem1});
            this.verificaToolStripMenuItem.Name = "verificaToolStripMenuItem";
            this.verificaToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.verificaToolStripMenuItem.Tag = "verifica";
            this.verificaToolStripMenuItem.Text = "Verifica";
            this.verificaToolStripMenuItem.Click += new System.EventHandler(this.verificaToolStripMenuItem_Click);
            // 
            // verificheToolStripMenuItem
            // 
            this.verificheToolStripMenuItem.Name = "verificheToolStripMenuItem";
            this.verificheToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.verificheToolStripMenuItem.Text = "Esegui tutte le verifiche";
            this.verificheToolStripMenuItem.Click += new System.EventHandler(this.verificheToolStripMenuItem_Click);
            // 
            // lineeDiFratturaPerRibaltCompostoToolStripMenuItem
            // 
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eliminaTutteToolStripMenuItem});
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem.Name = "lineeDiFratturaPerRibaltCompostoToolStripMenuItem";
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
            this.lineeDiFratturaPerRibaltCompostoToolStripMenuItem.Text = "linee di frattura per ribalt. composto";
            // 
            // eliminaTutteToolStripMenuItem
            // 
            this.eliminaTutteToolStripMenuItem.Name = "eliminaTutteToolStripMenuItem";
            this.eliminaTutteToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.eliminaTutteToolStripMenuItem.Text = "elimina tutte";
            this.eliminaTutteToolStripMenuItem.Click += new System.EventHandler(this.eliminaTutteToolStripMenuItem_Click);
            // 
            // solaiToolStripMenuItem1
            // 
            this.solaiToolStripMenuItem1.Name = "solaiToolStripMenuItem1";
            this.solaiToolStripMenuItem1.Size = new System.Drawing.Size(264, 22);
            this.solaiToolStripMenuItem1.Text = "verifica solai";
            this.solaiToolStripMenuItem1.Click += new System.EventHandler(this.solaiToolStripMenuItem1_Click);
            // 
            // risultatiToolStripMenuItem
            // 
            this.risultatiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datiECurveDiPianoToolStripMenuItem,
            this.coeffSicurezzaToolStripMenuItem});
            this.risultatiToolStripMenuItem.Enabled = false;
            this.risultatiToolStripMenuItem.Name = "risultatiToolStripMenuItem";
            this.risultatiToolStripMenuItem.Size = new System.Drawing.Size(79, 20);
            this.risultatiToolStripMenuItem.Text = "Vis.Risultati";
            // 
            // datiECurveDiPianoToolStripMenuItem
            // 
            this.datiECurveDiPianoToolStripMenuItem.Name = "datiECurveDiPianoToolStripMenuItem";
            this.datiECurveDiPianoToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.datiECurveDiPianoToolStripMenuItem.Text = "dati e curve di piano";
            this.datiECurveDiPianoToolStripMenuItem.Click += new System.EventHandler(this.datiECurveDiPianoToolStripMenuItem_Click);
            // 
            // coeffSicurezzaToolStripMenuItem
            // 
            this.coeffSicurezzaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.livello1ToolStripMenuItem,
            this.livello2ToolStripMenuItem});
            this.coeffSicurezzaToolStripMenuItem.Name = "coeffSicurezzaToolStripMenuItem";
            this.coeffSicurezzaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.coeffSicurezzaToolStripMenuItem.Text = "coeff. sicurezza";
            // 
            // livello1ToolStripMenuItem
            // 
            this.livello1ToolStripMenuItem.Name = "livello1ToolStripMenuItem";
            this.livello1ToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.livello1ToolStripMenuItem.Text = "livello 1";
            // 
            // livello2ToolStripMenuItem
            // 
            this.livello2ToolStripMenuItem.Name = "livello2ToolStripMenuItem";
            this.livello2ToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.livello2ToolStripMenuItem.Text = "livello 2";
            // 
            // visualizzaToolStripMenuItem
            // 
            this.visualizzaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spettriToolStripMenuItem});
            this.visualizzaToolStripMenuItem.Name = "visualizzaToolStripMenuItem";
            this.visualizzaToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.visualizzaToolStripMenuItem.Text = "Visualizza";
            // 
            // spettriToolStripMenuItem
            // 
            this.spettriToolStripMenuItem.Name = "spettriToolStripMenuItem";
            this.spettriToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.spettriToolStripMenuItem.Text = "spettri";
            this.spettriToolStripMenuItem.Click += new System.EventHandler(this.spettriToolStripMenuItem_Click);
            // 
            // stampaToolStripMenuItem
            // 
            this.stampaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.relazioneDiCalcoloToolStripMenuItem,
            this.reportVerificheToolStripMenuItem,
            this.stampaInPDFToolStripMenuItem,
            this.stampareportAVideoToolStripMenuItem,
            this.stampademoToolStripMenuItem,
            this.stampabitmapImmagineToolStripMenuItem,
            this.stampaimpostaStampaToolStripMenuItem,
            this.toolStripSeparator8,
            this.dXFToolStripMenuItem});
            this.stampaToolStripMenuItem.Name = "stampaToolStripMenuItem";
            this.stampaToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.stampaToolStripMenuItem.Text = "Stampa";
            this.stampaToolStripMenuItem.Click += new System.EventHandler(this.stampaToolStripMenuItem_Click);
            // 
            // relazioneDiCalcoloToolStripMenuItem
            // 
            this.relazioneDiCalcoloToolStripMenuItem.Name = "relazioneDiCalcoloToolStripMenuItem";
            this.relazioneDiCalcoloToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.relazioneDiCalcoloToolStripMenuItem.Text = "relazione di calcolo";
            this.relazioneDiCalcoloToolStripMenuItem.Click += new System.EventHandler(this.relazioneDiCalcoloToolStripMenuItem_Click);
            // 
            // reportVerificheToolStripMenuItem
            // 
            this.reportVerificheToolStripMenuItem.Name = "reportVerificheToolStripMenuItem";
            this.reportVerificheToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.reportVerificheToolStripMenuItem.Text = "report verifiche";
            this.reportVerificheToolStripMenuItem.Visible = false;
            this.reportVerificheToolStripMenuItem.Click += new System.EventHandler(this.reportVerificheToolStripMenuItem_Click);
            // 
            // stampaInPDFToolStripMenuItem
            // 
            this.stampaInPDFToolStripMenuItem.Name = "stampaInPDFToolStripMenuItem";
            this.stampaInPDFToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stampaInPDFToolStripMenuItem.Text = "stampa in PDF";
            this.stampaInPDFToolStripMenuItem.Click += new System.EventHandler(this.stampaInPDFToolStripMenuItem_Click);
            // 
            // stampareportAVideoToolStripMenuItem
            // 
            this.stampareportAVideoToolStripMenuItem.Name = "stampareportAVideoToolStripMenuItem";
            this.stampareportAVideoToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stampareportAVideoToolStripMenuItem.Text = "report a video";
            this.stampareportAVideoToolStripMenuItem.Click += new System.EventHandler(this.reportAVideoToolStripMenuItem_Click);
            // 
            // stampademoToolStripMenuItem
            // 
            this.stampademoToolStripMenuItem.Name = "stampademoToolStripMenuItem";
            this.stampademoToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stampademoToolStripMenuItem.Text = "demo";
            this.stampademoToolStripMenuItem.Click += new System.EventHandler(this.demoToolStripMenuItem_Click);
            // 
            // stampabitmapImmagineToolStripMenuItem
            // 
            this.stampabitmapImmagineToolStripMenuItem.Name = "stampabitmapImmagineToolStripMenuItem";
            this.stampabitmapImmagineToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stampabitmapImmagineToolStripMenuItem.Text = "bitmap immagine";
            this.stampabitmapImmagineToolStripMenuItem.Click += new System.EventHandler(this.bitmapImmagineToolStripMenuItem_Click);
            // 
            // stampaimpostaStampaToolStripMenuItem
            // 
            this.stampaimpostaStampaToolStripMenuItem.Name = "stampaimpostaStampaToolStripMenuItem";
            this.stampaimpostaStampaToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.stampaimpostaStampaToolStripMenuItem.Text = "imposta stampa";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(172, 6);
            // 
            // dXFToolStripMenuItem
            // 
            this.dXFToolStripMenuItem.Name = "dXFToolStripMenuItem";
            this.dXFToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.dXFToolStripMenuItem.Text = "DXF ";
            this.dXFToolStripMenuItem.Click += new System.EventHandler(this.dXFToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collectionsToolStripMenuItem,
            this.blocchiToolStripMenuItem,
            this.selezionaASchermoToolStripMenuItem,
            this.voltaToolStripMenuItem,
            this.disegnaTraveToolStripMenuItem,
            this.disegnaCapriataToolStripMenuItem,
            this.intersezioneToolStripMenuItem,
            this.misuraDistanzaToolStripMenuItem,
            this.disegnaToolStripMenuItem,
            this.disegnaCoperturaInLegnoToolStripMenuItem,
            this.testToolStripMenuItem1,
            this.salvaBitmapToolStripMenuItem,
            this.verificaOldToolStripMenuItem,
            this.leggiArchivioAcciaioToolStripMenuItem,
            this.aggregatiDisegnaToolStripMenuItem,
            this.aggregatiImportaDaDxfToolStripMenuItem,
            this.testColoRandomToolStripMenuItem,
            this.uS5CsicToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(38, 20);
            this.testToolStripMenuItem.Text = "test";
            // 
            // collectionsToolStripMenuItem
            // 
            this.collectionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.elencoToolStripMenuItem});
            this.collectionsToolStripMenuItem.Name = "collectionsToolStripMenuItem";
            this.collectionsToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.collectionsToolStripMenuItem.Text = "collections";
            // 
            // elencoToolStripMenuItem
            // 
            this.elencoToolStripMenuItem.Name = "elencoToolStripMenuItem";
            this.elencoToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
            this.elencoToolStripMenuItem.Text = "elenco";
            this.elencoToolStripMenuItem.Click += new System.EventHandler(this.elencoToolStripMenuItem_Click);
            // 
            // blocchiToolStripMenuItem
            // 
            this.blocchiToolStripMenuItem.Name = "blocchiToolStripMenuItem";
            this.blocchiToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.blocchiToolStripMenuItem.Text = "blocchi";
            this.blocchiToolStripMenuItem.Click += new System.EventHandler(this.blocchiToolStripMenuItem_Click);
            // 
            // selezionaASchermoToolStripMenuItem
            // 
            this.selezionaASchermoToolStripMenuItem.Name = "selezionaASchermoToolStripMenuItem";
            this.selezionaASchermoToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.selezionaASchermoToolStripMenuItem.Text = "seleziona a schermo";
            this.selezionaASchermoToolStripMenuItem.Click += new System.EventHandler(this.selezionaASchermoToolStripMenuItem_Click);
            // 
            // voltaToolStripMenuItem
            // 
            this.voltaToolStripMenuItem.Name = "voltaToolStripMenuItem";
            this.voltaToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.voltaToolStripMenuItem.Text = "volta";
            this.voltaToolStripMenuItem.Click += new System.EventHandler(this.voltaToolStripMenuItem_Click);
            // 
            // disegnaTraveToolStripMenuItem
            // 
            this.disegnaTraveToolStripMenuItem.Name = "disegnaTraveToolStripMenuItem";
            this.disegnaTraveToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.disegnaTraveToolStripMenuItem.Text = "disegna trave";
            this.disegnaTraveToolStripMenuItem.Click += new System.EventHandler(this.disegnaTraveToolStripMenuItem_Click);
            // 
            // disegnaCapriataToolStripMenuItem
            // 
            this.disegnaCapriataToolStripMenuItem.Name = "disegnaCapriataToolStripMenuItem";
            this.disegnaCapriataToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.disegnaCapriataToolStripMenuItem.Text = "disegna capriata";
            this.disegnaCapriataToolStripMenuItem.Click += new System.EventHandler(this.disegnaCapriataToolStripMenuItem_Click);
            // 
            // intersezioneToolStripMenuItem
            // 
            this.intersezioneToolStripMenuItem.Name = "intersezioneToolStripMenuItem";
            this.intersezioneToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.intersezioneToolStripMenuItem.Text = "intersezione";
            this.intersezioneToolStripMenuItem.Click += new System.EventHandler(this.intersezioneToolStripMenuItem_Click);
            // 
            // misuraDistanzaToolStripMenuItem
            // 
            this.misuraDistanzaToolStripMenuItem.Name = "misuraDistanzaToolStripMenuItem";
            this.misuraDistanzaToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.misuraDistanzaToolStripMenuItem.Text = "misura distanza";
            this.misuraDistanzaToolStripMenuItem.Click += new System.EventHandler(this.misuraDistanzaToolStripMenuItem_Click);
            // 
            // disegnaToolStripMenuItem
            // 
            this.disegnaToolStripMenuItem.Name = "disegnaToolStripMenuItem";
            this.disegnaToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.disegnaToolStripMenuItem.Text = "disegna ";
            // 
            // disegnaCoperturaInLegnoToolStripMenuItem
            // 
            this.disegnaCoperturaInLegnoToolStripMenuItem.Name = "disegnaCoperturaInLegnoToolStripMenuItem";
            this.disegnaCoperturaInLegnoToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.disegnaCoperturaInLegnoToolStripMenuItem.Text = "disegna copertura in legno";
            this.disegnaCoperturaInLegnoToolStripMenuItem.Click += new System.EventHandler(this.disegnaCoperturaInLegnoToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem1
            // 
            this.testToolStripMenuItem1.Name = "testToolStripMenuItem1";
            this.testToolStripMenuItem1.Size = new System.Drawing.Size(215, 22);
            this.testToolStripMenuItem1.Text = "test";
            this.testToolStripMenuItem1.Click += new System.EventHandler(this.testToolStripMenuItem1_Click);
            // 
            // salvaBitmapToolStripMenuItem
            // 
            this.salvaBitmapToolStripMenuItem.Name = "salvaBitmapToolStripMenuItem";
            this.salvaBitmapToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.salvaBitmapToolStripMenuItem.Text = "salva bitmap";
            this.salvaBitmapToolStripMenuItem.Click += new System.EventHandler(this.salvaBitmapToolStripMenuItem_Click);
            // 
            // verificaOldToolStripMenuItem
            // 
            this.verificaOldToolStripMenuItem.Name = "verificaOldToolStripMenuItem";
            this.verificaOldToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.verificaOldToolStripMenuItem.Text = "verifica old";
            this.verificaOldToolStripMenuItem.Click += new System.EventHandler(this.verificaOldToolStripMenuItem_Click);
            // 
            // leggiArchivioAcciaioToolStripMenuItem
            // 
            this.leggiArchivioAcciaioToolStripMenuItem.Name = "leggiArchivioAcciaioToolStripMenuItem";
            this.leggiArchivioAcciaioToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.leggiArchivioAcciaioToolStripMenuItem.Text = "leggi archivio acciaio";
            this.leggiArchivioAcciaioToolStripMenuItem.Click += new System.EventHandler(this.leggiArchivioAcciaioToolStripMenuItem_Click);
            // 
            // aggregatiDisegnaToolStripMenuItem
            // 
            this.aggregatiDisegnaToolStripMenuItem.Name = "aggregatiDisegnaToolStripMenuItem";
            this.aggregatiDisegnaToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.aggregatiDisegnaToolStripMenuItem.Text = "aggregati disegna";
            this.aggregatiDisegnaToolStripMenuItem.Click += new System.EventHandler(this.aggregatiDisegnaToolStripMenuItem_Click);
            // 
            // aggregatiImportaDaDxfToolStripMenuItem
            // 
            this.aggregatiImportaDaDxfToolStripMenuItem.Name = "aggregatiImportaDaDxfToolStripMenuItem";
            this.aggregatiImportaDaDxfToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.aggregatiImportaDaDxfToolStripMenuItem.Text = "aggregati importa da dxf";
            this.aggregatiImportaDaDxfToolStripMenuItem.Click += new System.EventHandler(this.aggregatiImportaDaDxfToolStripMenuItem_Click);
            // 
            // testColoRandomToolStripMenuItem
            // 
            this.testColoRandomToolStripMenuItem.Name = "testColoRandomToolStripMenuItem";
            this.testColoRandomToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.testColoRandomToolStripMenuItem.Text = "test color random";
            this.testColoRandomToolStripMenuItem.Click += new System.EventHandler(this.testColoRandomToolStripMenuItem_Click);
            // 
            // uS5CsicToolStripMenuItem
            // 
            this.uS5CsicToolStripMenuItem.Name = "uS5CsicToolStripMenuItem";
            this.uS5CsicToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.uS5CsicToolStripMenuItem.Text = "US5 csic";
            this.uS5CsicToolStripMenuItem.Click += new System.EventHandler(this.uS5CsicToolStripMenuItem_Click);
            // 
            // testDisegnaToolStripMenuItem
            // 
            this.testDisegnaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disegnaPareteDefToolStripMenuItem});
            this.testDisegnaToolStripMenuItem.Name = "testDisegnaToolStripMenuItem";
            this.testDisegnaToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.testDisegnaToolStripMenuItem.Text = "Test disegna";
            this.testDisegnaToolStripMenuItem.Visible = false;
            // 
            // disegnaPareteDefToolStripMenuItem
            // 
            this.disegnaPareteDefToolStripMenuItem.Name = "disegnaPareteDefToolStripMenuItem";
            this.disegnaPareteDefToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.disegnaPareteDefToolStripMenuItem.Text = "collasso modo 1";
            this.disegnaPareteDefToolStripMenuItem.Click += new System.EventHandler(this.disegnaPareteDefToolStripMenuItem_Click);
            // 
            // calcolaToolStripMenuItem
            // 
            this.calcolaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.caricoNeveToolStripMenuItem});
            this.calcolaToolStripMenuItem.Name = "calcolaToolStripMenuItem";
            this.calcolaToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.calcolaToolStripMenuItem.Text = "Calcola";
            // 
            // caricoNeveToolStripMenuItem
            // 
            this.caricoNeveToolStripMenuItem.Name = "caricoNeveToolStripMenuItem";
            this.caricoNeveToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.caricoNeveToolStripMenuItem.Text = "carico neve";
            this.caricoNeveToolStripMenuItem.Click += new System.EventHandler(this.caricoNeveToolStripMenuItem_Click);
            // 
            // licenzaToolStripMenuItem1
            // 
            this.licenzaToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1,
            this.attivaLicenzaOFFLINEToolStripMenuItem,
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem});
            this.licenzaToolStripMenuItem1.Name = "licenzaToolStripMenuItem1";
            this.licenzaToolStripMenuItem1.Size = new System.Drawing.Size(58, 20);
            this.licenzaToolStripMenuItem1.Text = "Licenza";
            // 
            // richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1
            // 
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1.Name = "richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1.Size = new System.Drawing.Size(285, 22);
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1.Text = "Richiedi attivazione licenza OFF-LINE";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1.Click += new System.EventHandler(this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1_Click);
            // 
            // attivaLicenzaOFFLINEToolStripMenuItem
            // 
            this.attivaLicenzaOFFLINEToolStripMenuItem.Name = "attivaLicenzaOFFLINEToolStripMenuItem";
            this.attivaLicenzaOFFLINEToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.attivaLicenzaOFFLINEToolStripMenuItem.Text = "Attiva licenza OFF-LINE";
            this.attivaLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.attivaLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem
            // 
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem.Name = "codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem";
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem.Size = new System.Drawing.Size(285, 22);
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem.Text = "Codice macchina per attivazione licenza";
            this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem.Click += new System.EventHandler(this.codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.helpOnLineToolStripMenuItem,
            this.filmatiDemoToolStripMenuItem,
            this.softwareSiteToolStripMenuItem,
            this.controllaAggiornamentiToolStripMenuItem,
            this.meltaniaOnlineToolStripMenuItem,
            this.toolStripSeparator4,
            this.infoSoftwareToolStripMenuItem,
            this.toolStripSeparator5,
            this.registratiToolStripMenuItem,
            this.loginToolStripMenuItem,
            this.toolStripSeparator9,
            this.sendcommtsB,
            this.wishlistToolStripMenuItem,
            this.segnalaUnErroreToolStripMenuItem,
            this.toolStripSeparator10,
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem,
            this.licenzaToolStripMenuItem,
            this.toolStripSeparator12,
            this.richiediAssistenzaRemotaToolStripMenuItem,
            this.richiediPresentazioneOnlineToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.helpToolStripMenuItem.Text = "help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // helpOnLineToolStripMenuItem
            // 
            this.helpOnLineToolStripMenuItem.Enabled = false;
            this.helpOnLineToolStripMenuItem.Name = "helpOnLineToolStripMenuItem";
            this.helpOnLineToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.helpOnLineToolStripMenuItem.Text = "help on line";
            this.helpOnLineToolStripMenuItem.Visible = false;
            this.helpOnLineToolStripMenuItem.Click += new System.EventHandler(this.helpOnLineToolStripMenuItem_Click);
            // 
            // filmatiDemoToolStripMenuItem
            // 
            this.filmatiDemoToolStripMenuItem.Name = "filmatiDemoToolStripMenuItem";
            this.filmatiDemoToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.filmatiDemoToolStripMenuItem.Text = "filmati demo";
            this.filmatiDemoToolStripMenuItem.Click += new System.EventHandler(this.filmatiDemoToolStripMenuItem_Click);
            // 
            // softwareSiteToolStripMenuItem
            // 
            this.softwareSiteToolStripMenuItem.Name = "softwareSiteToolStripMenuItem";
            this.softwareSiteToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.softwareSiteToolStripMenuItem.Text = "software site";
            this.softwareSiteToolStripMenuItem.Click += new System.EventHandler(this.softwareSiteToolStripMenuItem_Click);
            // 
            // controllaAggiornamentiToolStripMenuItem
            // 
            this.controllaAggiornamentiToolStripMenuItem.Name = "controllaAggiornamentiToolStripMenuItem";
            this.controllaAggiornamentiToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.controllaAggiornamentiToolStripMenuItem.Text = "controlla aggiornamenti";
            this.controllaAggiornamentiToolStripMenuItem.Click += new System.EventHandler(this.controllaAggiornamentiToolStripMenuItem_Click);
            // 
            // meltaniaOnlineToolStripMenuItem
            // 
            this.meltaniaOnlineToolStripMenuItem.Name = "meltaniaOnlineToolStripMenuItem";
            this.meltaniaOnlineToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.meltaniaOnlineToolStripMenuItem.Text = "meltania on-line";
            this.meltaniaOnlineToolStripMenuItem.Click += new System.EventHandler(this.meltaniaOnlineToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(265, 6);
            // 
            // infoSoftwareToolStripMenuItem
            // 
            this.infoSoftwareToolStripMenuItem.Name = "infoSoftwareToolStripMenuItem";
            this.infoSoftwareToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.infoSoftwareToolStripMenuItem.Text = "info software";
            this.infoSoftwareToolStripMenuItem.Click += new System.EventHandler(this.infoSoftwareToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(265, 6);
            // 
            // registratiToolStripMenuItem
            // 
            this.registratiToolStripMenuItem.Name = "registratiToolStripMenuItem";
            this.registratiToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.registratiToolStripMenuItem.Text = "registrati";
            this.registratiToolStripMenuItem.Click += new System.EventHandler(this.registratiToolStripMenuItem_Click);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            this.loginToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.loginToolStripMenuItem.Text = "login";
            this.loginToolStripMenuItem.Click += new System.EventHandler(this.loginToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(265, 6);
            // 
            // sendcommtsB
            // 
            this.sendcommtsB.Name = "sendcommtsB";
            this.sendcommtsB.Size = new System.Drawing.Size(268, 22);
            this.sendcommtsB.Text = "invia un commento";
            this.sendcommtsB.Click += new System.EventHandler(this.sendcommtsB_Click);
            // 
            // wishlistToolStripMenuItem
            // 
            this.wishlistToolStripMenuItem.Name = "wishlistToolStripMenuItem";
            this.wishlistToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.wishlistToolStripMenuItem.Text = "invia una richiesta / wish-list";
            this.wishlistToolStripMenuItem.Click += new System.EventHandler(this.wishlistToolStripMenuItem_Click);
            // 
            // segnalaUnErroreToolStripMenuItem
            // 
            this.segnalaUnErroreToolStripMenuItem.Name = "segnalaUnErroreToolStripMenuItem";
            this.segnalaUnErroreToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.segnalaUnErroreToolStripMenuItem.Text = "segnala un errore";
            this.segnalaUnErroreToolStripMenuItem.Click += new System.EventHandler(this.segnalaUnErroreToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(265, 6);
            this.toolStripSeparator10.Visible = false;
            // 
            // richiediAttivazioneLicenzaOFFLINEToolStripMenuItem
            // 
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Name = "richiediAttivazioneLicenzaOFFLINEToolStripMenuItem";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Text = "Richiedi attivazione licenza OFF-LINE";
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Visible = false;
            this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem.Click += new System.EventHandler(this.richiediAttivazioneLicenzaOFFLINEToolStripMenuItem_Click);
            // 
            // licenzaToolStripMenuItem
            // 
            this.licenzaToolStripMenuItem.Name = "licenzaToolStripMenuItem";
            this.licenzaToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.licenzaToolStripMenuItem.Text = "Attiva licenza OFF-LINE";
            this.licenzaToolStripMenuItem.Visible = false;
            this.licenzaToolStripMenuItem.Click += new System.EventHandler(this.licenzaToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(265, 6);
            // 
            // richiediAssistenzaRemotaToolStripMenuItem
            // 
            this.richiediAssistenzaRemotaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("richiediAssistenzaRemotaToolStripMenuItem.Image")));
            this.richiediAssistenzaRemotaToolStripMenuItem.Name = "richiediAssistenzaRemotaToolStripMenuItem";
            this.richiediAssistenzaRemotaToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.richiediAssistenzaRemotaToolStripMenuItem.Text = "richiedi assistenza remota";
            this.richiediAssistenzaRemotaToolStripMenuItem.Click += new System.EventHandler(this.richiediAssistenzaRemotaToolStripMenuItem_Click);
            // 
            // richiediPresentazioneOnlineToolStripMenuItem
            // 
            this.richiediPresentazioneOnlineToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("richiediPresentazioneOnlineToolStripMenuItem.Image")));
            this.richiediPresentazioneOnlineToolStripMenuItem.Name = "richiediPresentazioneOnlineToolStripMenuItem";
            this.richiediPresentazioneOnlineToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
            this.richiediPresentazioneOnlineToolStripMenuItem.Text = "richiedi presentazione on-line";
            this.richiediPresentazioneOnlineToolStripMenuItem.Click += new System.EventHandler(this.richiediPresentazioneOnlineToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMsgBottom});
            this.statusStrip1.Location = new System.Drawing.Point(0, 711);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1362, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsMsgBottom
            // 
            this.tsMsgBottom.Name = "tsMsgBottom";
            this.tsMsgBottom.Size = new System.Drawing.Size(38, 17);
            this.tsMsgBottom.Text = "status";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(99, 63);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(515, 351);
            this.splitContainer1.SplitterDistance = 322;
            this.splitContainer1.TabIndex = 2;
            // 
            // tsleft1
            // 
            this.tsleft1.Dock = System.Windows.Forms.DockStyle.None;
            this.tsleft1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLzoome,
            this.tsbLzoomw,
            this.toolStripSeparator1,
            this.VISW,
            this.VFRONT,
            this.VLEFT,
            this.toolStripButton4,
            this.toolStripSeparator6,
            this.tsbL_rend_WIRE,
            this.tsbL_rend_HIDE,
            this.tsbL_rend_SHADEON,
            this.tsbL_rend_SHADE,
            this.toolStripButton2,
            this.tsbL_rend_RENDER,
            this.tsbLRENDER,
            this.tsbVD2_showAxis,
            this.toolStripSeparator2,
            this.tsbLeft_Schema,
            this.tbs_soletta,
            this.tsLeftVerAuto,
            this.tsLeft_Schema_diagrammi,
            this.tsLeft_Schema_txtdati,
            this.tsLeft_SchemaDisForze,
            this.toolStripButton31,
            this.tsbDisLineeFrattura});
            this.tsleft1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.tsleft1.Location = new System.Drawing.Point(0, 3);
            this.tsleft1.Name = "tsleft1";
            this.tsleft1.Size = new System.Drawing.Size(62, 383);
            this.tsleft1.TabIndex = 0;
            this.tsleft1.Text = "toolStrip1";
            // 
            // tsbLzoome
            // 
            this.tsbLzoome.Checked = true;
            this.tsbLzoome.CheckOnClick = true;
            this.tsbLzoome.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbLzoome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLzoome.Image = ((System.Drawing.Image)(resources.GetObject("tsbLzoome.Image")));
            this.tsbLzoome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLzoome.Name = "tsbLzoome";
            this.tsbLzoome.Size = new System.Drawing.Size(60, 20);
            this.tsbLzoome.Tag = "E";
            this.tsbLzoome.Text = "zoom extend";
            this.tsbLzoome.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbLzoome.ToolTipText = "zoom esteso";
            this.tsbLzoome.Click += new System.EventHandler(this.zoome_Click);
            // 
            // tsbLzoomw
            // 
            this.tsbLzoomw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLzoomw.Image = ((System.Drawing.Image)(resources.GetObject("tsbLzoomw.Image")));
            this.tsbLzoomw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLzoomw.Name = "tsbLzoomw";
            this.tsbLzoomw.Size = new System.Drawing.Size(60, 20);
            this.tsbLzoomw.Tag = "zoomW";
            this.tsbLzoomw.Text = "zoom window";
            this.tsbLzoomw.Click += new System.EventHandler(this.tsbLzoomw_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(60, 6);
            // 
            // VISW
            // 
            this.VISW.Checked = true;
            this.VISW.CheckOnClick = true;
            this.VISW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.VISW.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VISW.Image = ((System.Drawing.Image)(resources.GetObject("VISW.Image")));
            this.VISW.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.VISW.Name = "VISW";
            this.VISW.Size = new System.Drawing.Size(60, 20);
            this.VISW.Tag = "View3D";
            this.VISW.Text = "VISW";
            this.VISW.Click += new System.EventHandler(this.VISW_Click);
            // 
            // VFRONT
            // 
            this.VFRONT.CheckOnClick = true;
            this.VFRONT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VFRONT.Image = ((System.Drawing.Image)(resources.GetObject("VFRONT.Image")));
            this.VFRONT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.VFRONT.Name = "VFRONT";
            this.VFRONT.Size = new System.Drawing.Size(60, 20);
            this.VFRONT.Text = "VFRONT";
            this.VFRONT.Click += new System.EventHandler(this.VFRONT_Click);
            // 
            // VLEFT
            // 
            this.VLEFT.CheckOnClick = true;
            this.VLEFT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VLEFT.Image = ((System.Drawing.Image)(resources.GetObject("VLEFT.Image")));
            this.VLEFT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.VLEFT.Name = "VLEFT";
            this.VLEFT.Size = new System.Drawing.Size(60, 20);
            this.VLEFT.Text = "VLEFT";
            this.VLEFT.Click += new System.EventHandler(this.VLEFT_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(60, 20);
            this.toolStripButton4.Text = "VROT";
            this.toolStripButton4.Click += new System.EventHandler(this.vROTToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(60, 6);
            // 
            // tsbL_rend_WIRE
            // 
            this.tsbL_rend_WIRE.CheckOnClick = true;
            this.tsbL_rend_WIRE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_WIRE.Image = ((System.Drawing.Image)(resources.GetObject("tsbL_rend_WIRE.Image")));
            this.tsbL_rend_WIRE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbL_rend_WIRE.Name = "tsbL_rend_WIRE";
            this.tsbL_rend_WIRE.Size = new System.Drawing.Size(60, 20);
            this.tsbL_rend_WIRE.Tag = "VisRender-WIRE";
            this.tsbL_rend_WIRE.Text = "WIRE";
            this.tsbL_rend_WIRE.Click += new System.EventHandler(this.wIREToolStripMenuItem_Click);
            // 
            // tsbL_rend_HIDE
            // 
            this.tsbL_rend_HIDE.CheckOnClick = true;
            this.tsbL_rend_HIDE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_HIDE.Image = ((System.Drawing.Image)(resources.GetObject("tsbL_rend_HIDE.Image")));
            this.tsbL_rend_HIDE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbL_rend_HIDE.Name = "tsbL_rend_HIDE";
            this.tsbL_rend_HIDE.Size = new System.Drawing.Size(60, 20);
            this.tsbL_rend_HIDE.Tag = "View3D";
            this.tsbL_rend_HIDE.Text = "HIDE";
            this.tsbL_rend_HIDE.Click += new System.EventHandler(this.tsbL_rend_HIDE_Click);
            // 
            // tsbL_rend_SHADEON
            // 
            this.tsbL_rend_SHADEON.Checked = true;
            this.tsbL_rend_SHADEON.CheckOnClick = true;
            this.tsbL_rend_SHADEON.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbL_rend_SHADEON.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_SHADEON.Image = ((System.Drawing.Image)(resources.GetObject("tsbL_rend_SHADEON.Image")));
            this.tsbL_rend_SHADEON.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbL_rend_SHADEON.Name = "tsbL_rend_SHADEON";
            this.tsbL_rend_SHADEON.Size = new System.Drawing.Size(60, 20);
            this.tsbL_rend_SHADEON.Text = "SHADEON";
            this.tsbL_rend_SHADEON.Click += new System.EventHandler(this.sHADEONToolStripMenuItem_Click);
            // 
            // tsbL_rend_SHADE
            // 
            this.tsbL_rend_SHADE.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_SHADE.Image = ((System.Drawing.Image)(resources.GetObject("tsbL_rend_SHADE.Image")));
            this.tsbL_rend_SHADE.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbL_rend_SHADE.Name = "tsbL_rend_SHADE";
            this.tsbL_rend_SHADE.Size = new System.Drawing.Size(60, 20);
            this.tsbL_rend_SHADE.Text = "SHADE";
            this.tsbL_rend_SHADE.ToolTipText = "shade";
            this.tsbL_rend_SHADE.Click += new System.EventHandler(this.tsbLSHADE_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(60, 20);
            this.toolStripButton2.Tag = "render";
            this.toolStripButton2.Text = "tsb_rend_RENDER";
            this.toolStripButton2.ToolTipText = "render";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click_1);
            // 
            // tsbL_rend_RENDER
            // 
            this.tsbL_rend_RENDER.Checked = true;
            this.tsbL_rend_RENDER.CheckOnClick = true;
            this.tsbL_rend_RENDER.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbL_rend_RENDER.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbL_rend_RENDER.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbL_rend_RENDER.Name = "tsbL_rend_RENDER";
            this.tsbL_rend_RENDER.Size = new System.Drawing.Size(60, 4);
            this.tsbL_rend_RENDER.Text = "RENDER";
            this.tsbL_rend_RENDER.Click += new System.EventHandler(this.tsbL_rend_RENDER_Click);
            // 
            // tsbLRENDER
            // 
            this.tsbLRENDER.CheckOnClick = true;
            this.tsbLRENDER.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLRENDER.Name = "tsbLRENDER";
            this.tsbLRENDER.Size = new System.Drawing.Size(60, 4);
            this.tsbLRENDER.Text = "RENDER";
            this.tsbLRENDER.Click += new System.EventHandler(this.tsbL_rend_RENDER_Click);
            // 
            // tsbVD2_showAxis
            // 
            this.tsbVD2_showAxis.Checked = true;
            this.tsbVD2_showAxis.CheckOnClick = true;
            this.tsbVD2_showAxis.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbVD2_showAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVD2_showAxis.Image = ((System.Drawing.Image)(resources.GetObject("tsbVD2_showAxis.Image")));
            this.tsbVD2_showAxis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVD2_showAxis.Name = "tsbVD2_showAxis";
            this.tsbVD2_showAxis.Size = new System.Drawing.Size(60, 20);
            this.tsbVD2_showAxis.Tag = "tsb_show_axis";
            this.tsbVD2_showAxis.Text = "mostra/nascondi assi sistema di riferimento";
            this.tsbVD2_showAxis.Click += new System.EventHandler(this.tsbVD2_showAxis_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(60, 6);
            // 
            // tsbLeft_Schema
            // 
            this.tsbLeft_Schema.CheckOnClick = true;
            this.tsbLeft_Schema.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLeft_Schema.Image = global::elraTro.Properties.Resources.ProspSchema_h24;
            this.tsbLeft_Schema.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbLeft_Schema.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLeft_Schema.Name = "tsbLeft_Schema";
            this.tsbLeft_Schema.Size = new System.Drawing.Size(60, 28);
            this.tsbLeft_Schema.Text = "schema";
            this.tsbLeft_Schema.ToolTipText = "prospettiva 3D / schema sezione 2D";
            this.tsbLeft_Schema.Click += new System.EventHandler(this.tsbLeft_Schema_Click);
            // 
            // tbs_soletta
            // 
            this.tbs_soletta.CheckOnClick = true;
            this.tbs_soletta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbs_soletta.Image = global::elraTro.Properties.Resources.solaio_03_h20;
            this.tbs_soletta.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tbs_soletta.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbs_soletta.Name = "tbs_soletta";
            this.tbs_soletta.Size = new System.Drawing.Size(60, 24);
            this.tbs_soletta.Text = "soletta";
            this.tbs_soletta.ToolTipText = "visualizza la soletta dei solai in legno";
            this.tbs_soletta.Click += new System.EventHandler(this.tbs_soletta_Click);
            // 
            // tsLeftVerAuto
            // 
            this.tsLeftVerAuto.CheckOnClick = true;
            this.tsLeftVerAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLeftVerAuto.Image = ((System.Drawing.Image)(resources.GetObject("tsLeftVerAuto.Image")));
            this.tsLeftVerAuto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeftVerAuto.Name = "tsLeftVerAuto";
            this.tsLeftVerAuto.Size = new System.Drawing.Size(62, 19);
            this.tsLeftVerAuto.Text = "verAuto";
            this.tsLeftVerAuto.ToolTipText = "verifica automatica dopo le modifiche";
            this.tsLeftVerAuto.Visible = false;
            this.tsLeftVerAuto.Click += new System.EventHandler(this.tsLeftVerAuto_Click);
            // 
            // tsLeft_Schema_diagrammi
            // 
            this.tsLeft_Schema_diagrammi.Checked = true;
            this.tsLeft_Schema_diagrammi.CheckOnClick = true;
            this.tsLeft_Schema_diagrammi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsLeft_Schema_diagrammi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLeft_Schema_diagrammi.Image = ((System.Drawing.Image)(resources.GetObject("tsLeft_Schema_diagrammi.Image")));
            this.tsLeft_Schema_diagrammi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeft_Schema_diagrammi.Name = "tsLeft_Schema_diagrammi";
            this.tsLeft_Schema_diagrammi.Size = new System.Drawing.Size(62, 19);
            this.tsLeft_Schema_diagrammi.Text = "digrammi";
            this.tsLeft_Schema_diagrammi.ToolTipText = "disegna diagrammi per verifiche multiple";
            this.tsLeft_Schema_diagrammi.Visible = false;
            this.tsLeft_Schema_diagrammi.Click += new System.EventHandler(this.tsLeft_Schema_diagrammi_Click);
            // 
            // tsLeft_Schema_txtdati
            //
            this.tsLeft_Schema_txtdati.CheckOnClick = true;
            this.tsLeft_Schema_txtdati.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLeft_Schema_txtdati.Image = ((System.Drawing.Image)(resources.GetObject("tsLeft_Schema_txtdati.Image")));
            this.tsLeft_Schema_txtdati.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeft_Schema_txtdati.Name = "tsLeft_Schema_txtdati";
            this.tsLeft_Schema_txtdati.Size = new System.Drawing.Size(60, 19);
            this.tsLeft_Schema_txtdati.Text = "dati";
            this.tsLeft_Schema_txtdati.ToolTipText = "riporta i dati di paretie  carichi sullo schema";
            this.tsLeft_Schema_txtdati.Visible = false;
            // 
            // tsLeft_SchemaDisForze
            // 
            this.tsLeft_SchemaDisForze.CheckOnClick = true;
            this.tsLeft_SchemaDisForze.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLeft_SchemaDisForze.Image = ((System.Drawing.Image)(resources.GetObject("tsLeft_SchemaDisForze.Image")));
            this.tsLeft_SchemaDisForze.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLeft_SchemaDisForze.Name = "tsLeft_SchemaDisForze";
            this.tsLeft_SchemaDisForze.Size = new System.Drawing.Size(60, 19);
            this.tsLeft_SchemaDisForze.Text = "DisForze";
            this.tsLeft_SchemaDisForze.ToolTipText = "mostra le forze nello schema";
            this.tsLeft_SchemaDisForze.Visible = false;
            this.tsLeft_SchemaDisForze.Click += new System.EventHandler(this.tsLeft_SchemaDisForze_Click);
            // 
            // toolStripButton31
            // 
            this.toolStripButton31.Name = "toolStripButton31";
            this.toolStripButton31.Size = new System.Drawing.Size(60, 6);
            // 
            // tsbDisLineeFrattura
            // 
            this.tsbDisLineeFrattura.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDisLineeFrattura.Image = ((System.Drawing.Image)(resources.GetObject("tsbDisLineeFrattura.Image")));
            this.tsbDisLineeFrattura.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDisLineeFrattura.Name = "tsbDisLineeFrattura";
            this.tsbDisLineeFrattura.Size = new System.Drawing.Size(60, 20);
            this.tsbDisLineeFrattura.Text = "toolStripButton1";
            this.tsbDisLineeFrattura.Visible = false;
            this.tsbDisLineeFrattura.Click += new System.EventHandler(this.tsbDisLineeFrattura_Click);
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.pictureBox1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer2);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1300, 593);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.tsleft1);
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1362, 687);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripTop);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolstripAggregati);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::elraTro.Properties.Resources.solaio_eta_parall_2;
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(114, 201);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.VD1);
            this.splitContainer2.Panel1.Controls.Add(this.labelMsg);
            this.splitContainer2.Panel1.Controls.Add(this.webBrowser1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel2.Controls.Add(this.menuStrip2);
            this.splitContainer2.Size = new System.Drawing.Size(1300, 593);
            this.splitContainer2.SplitterDistance = 819;
            this.splitContainer2.TabIndex = 0;
            // 
            // VD1
            // 
            this.VD1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VD1.Enabled = true;
            this.VD1.Location = new System.Drawing.Point(0, 0);
            this.VD1.Name = "VD1";
            this.VD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("VD1.OcxState")));
            this.VD1.Size = new System.Drawing.Size(819, 593);
            this.VD1.TabIndex = 6;
            this.VD1.CoordMouseMove += new AxVDProLib5._DVdrawEvents_CoordMouseMoveEventHandler(this.VD1_CoordMouseMove_2);
            this.VD1.LeftMouseButtonDown += new AxVDProLib5._DVdrawEvents_LeftMouseButtonDownEventHandler(this.VD1_Click);
            // 
            // labelMsg
            // 
            this.labelMsg.AutoSize = true;
            this.labelMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.labelMsg.Location = new System.Drawing.Point(397, 130);
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.Size = new System.Drawing.Size(35, 13);
            this.labelMsg.TabIndex = 5;
            this.labelMsg.Text = "label1";
            this.labelMsg.Visible = false;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(114, 24);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(250, 250);
            this.webBrowser1.TabIndex = 4;
            this.webBrowser1.Visible = false;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 24);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.splitContainer4);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.BackColor = System.Drawing.SystemColors.Info;
            this.splitContainer3.Panel2.Controls.Add(this.RTB1);
            this.splitContainer3.Size = new System.Drawing.Size(477, 569);
            this.splitContainer3.SplitterDistance = 516;
            this.splitContainer3.TabIndex = 1;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.TV1);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.PG1);
            this.splitContainer4.Panel2.Controls.Add(this.butPG1);
            this.splitContainer4.Panel2.Controls.Add(this.msTV);
            this.splitContainer4.Size = new System.Drawing.Size(477, 516);
            this.splitContainer4.SplitterDistance = 181;
            this.splitContainer4.TabIndex = 0;
            this.splitContainer4.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer4_SplitterMoved);
            // 
            // TV1
            // 
            this.TV1.ContextMenuStrip = this.contextMenuStripTV;
            this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TV1.ImageIndex = 14;
            this.TV1.ImageList = this.imageList1;
            this.TV1.Location = new System.Drawing.Point(0, 0);
            this.TV1.Name = "TV1";
            this.TV1.SelectedImageIndex = 9;
            this.TV1.ShowNodeToolTips = true;
            this.TV1.Size = new System.Drawing.Size(477, 181);
            this.TV1.StateImageList = this.imageList1;
            this.TV1.TabIndex = 0;
            this.TV1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TV1_Click);
            this.TV1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterSelect);
            // 
            // contextMenuStripTV
            // 
            this.contextMenuStripTV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStripTV.Name = "contextMenuStripTV";
            this.contextMenuStripTV.Size = new System.Drawing.Size(68, 48);
            this.contextMenuStripTV.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripTV_ClickedItem);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(67, 22);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(67, 22);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Icona-2.ico");
            this.imageList1.Images.SetKeyName(1, "arret_cerniera.PNG");
            this.imageList1.Images.SetKeyName(2, "help_aperture.png");
            this.imageList1.Images.SetKeyName(3, "coperturalegno1.PNG");
            this.imageList1.Images.SetKeyName(4, "parete_01.PNG");
            this.imageList1.Images.SetKeyName(5, "solaio_01.PNG");
            this.imageList1.Images.SetKeyName(6, "solaio_02.PNG");
            this.imageList1.Images.SetKeyName(7, "tirante_01.PNG");
            this.imageList1.Images.SetKeyName(8, "volta_01.PNG");
            this.imageList1.Images.SetKeyName(9, "pen.png");
            this.imageList1.Images.SetKeyName(10, "solaio_16.png");
            this.imageList1.Images.SetKeyName(11, "blank16.png");
            this.imageList1.Images.SetKeyName(12, "tiranti_16.png");
            this.imageList1.Images.SetKeyName(13, "blank1.png");
            this.imageList1.Images.SetKeyName(14, "blank.png");
            this.imageList1.Images.SetKeyName(15, "solaio_03_h20.png");
            this.imageList1.Images.SetKeyName(16, "Add-icon_24.png");
            this.imageList1.Images.SetKeyName(17, "delete.png");
            this.imageList1.Images.SetKeyName(18, "bck1.GIF");
            this.imageList1.Images.SetKeyName(19, "fwdred.GIF");
            this.imageList1.Images.SetKeyName(20, "clipXY48.png");
            this.imageList1.Images.SetKeyName(21, "clipXY_off48.png");
            this.imageList1.Images.SetKeyName(22, "LogoCS48.ico");
            this.imageList1.Images.SetKeyName(23, "printButton.png");
            this.imageList1.Images.SetKeyName(24, "printButtonNO.png");
            // 
            // PG1
            // 
            this.PG1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PG1.Location = new System.Drawing.Point(0, 23);
            this.PG1.Name = "PG1";
            this.PG1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PG1.OcxState")));
            this.PG1.Size = new System.Drawing.Size(477, 288);
            this.PG1.TabIndex = 3;
            this.PG1.ValueChanged += new AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEventHandler(this.PG1_ValueChanged);
            this.PG1.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(this.PG1_InplaceButtonDown);
            this.PG1.PropertySortChanged += new System.EventHandler(this.PG1_PropertySortChanged);
            this.PG1.VerbClick += new AxXtremePropertyGrid._DPropertyGridEvents_VerbClickEventHandler(this.PG1_Verb_click);
            // 
            // butPG1
            // 
            this.butPG1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.butPG1.Location = new System.Drawing.Point(0, 311);
            this.butPG1.Name = "butPG1";
            this.butPG1.Size = new System.Drawing.Size(477, 20);
            this.butPG1.TabIndex = 2;
            this.butPG1.Text = "inserisci";
            this.butPG1.UseVisualStyleBackColor = true;
            // 
            // msTV
            // 
            this.msTV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV1,
            this.msTV2,
            this.msTV3,
            this.msTV4,
            this.msTV5});
            this.msTV.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.msTV.Location = new System.Drawing.Point(0, 0);
            this.msTV.Name = "msTV";
            this.msTV.ShowItemToolTips = true;
            this.msTV.Size = new System.Drawing.Size(477, 23);
            this.msTV.TabIndex = 1;
            this.msTV.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStripTV_ItemClicked);
            // 
            // msTV1
            // 
            this.msTV1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV11,
            this.msTV12,
            this.msTV13,
            this.msTV14,
            this.msTV15,
            this.msTV16,
            this.msTV17});
            this.msTV1.Name = "msTV1";
            this.msTV1.Size = new System.Drawing.Size(54, 19);
            this.msTV1.Text = "msTV1";
            this.msTV1.Click += new System.EventHandler(this.msTV1_Click);
            // 
            // msTV11
            // 
            this.msTV11.Name = "msTV11";
            this.msTV11.Size = new System.Drawing.Size(115, 22);
            this.msTV11.Text = "msTV11";
            this.msTV11.Click += new System.EventHandler(this.msTV11ToolStripMenuItem_Click);
            // 
            // msTV12
            // 
            this.msTV12.Name = "msTV12";
            this.msTV12.Size = new System.Drawing.Size(115, 22);
            this.msTV12.Text = "msTV12";
            this.msTV12.Click += new System.EventHandler(this.msTV12ToolStripMenuItem_Click);
            // 
            // msTV13
            // 
            this.msTV13.Name = "msTV13";
            this.msTV13.Size = new System.Drawing.Size(115, 22);
            this.msTV13.Text = "msTV13";
            this.msTV13.Click += new System.EventHandler(this.msTV13ToolStripMenuItem_Click);
            // 
            // msTV14
            // 
            this.msTV14.Name = "msTV14";
            this.msTV14.Size = new System.Drawing.Size(115, 22);
            this.msTV14.Text = "msTV14";
            this.msTV14.Click += new System.EventHandler(this.msTV14ToolStripMenuItem_Click);
            // 
            // msTV15
            // 
            this.msTV15.Name = "msTV15";
            this.msTV15.Size = new System.Drawing.Size(115, 22);
            this.msTV15.Text = "msTV15";
            this.msTV15.Click += new System.EventHandler(this.msTV15ToolStripMenuItem_Click);
            // 
            // msTV16
            // 
            this.msTV16.Name = "msTV16";
            this.msTV16.Size = new System.Drawing.Size(115, 22);
            this.msTV16.Text = "msTV16";
            this.msTV16.Click += new System.EventHandler(this.msTV16_Click);
            // 
            // msTV17
            // 
            this.msTV17.Name = "msTV17";
            this.msTV17.Size = new System.Drawing.Size(115, 22);
            this.msTV17.Text = "msTV17";
            this.msTV17.Click += new System.EventHandler(this.msTV17ToolStripMenuItem_Click);
            // 
            // msTV2
            // 
            this.msTV2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV21,
            this.msTV22,
            this.msTV23,
            this.msTV24});
            this.msTV2.Name = "msTV2";
            this.msTV2.Size = new System.Drawing.Size(54, 19);
            this.msTV2.Text = "msTV2";
            this.msTV2.Click += new System.EventHandler(this.msTV2_Click_1);
            // 
            // msTV21
            // 
            this.msTV21.Name = "msTV21";
            this.msTV21.Size = new System.Drawing.Size(117, 22);
            this.msTV21.Text = "msTV21";
            // 
            // msTV22
            // 
            this.msTV22.Name = "msTV22";
            this.msTV22.Size = new System.Drawing.Size(117, 22);
            this.msTV22.Text = "msTV22";
            // 
            // msTV23
            // 
            this.msTV23.Name = "msTV23";
            this.msTV23.Size = new System.Drawing.Size(117, 22);
            this.msTV23.Text = "msTV23";
            // 
            // msTV24
            // 
            this.msTV24.Name = "msTV24";
            this.msTV24.Size = new System.Drawing.Size(117, 22);
            this.msTV24.Text = "mnTV24";
            // 
            // msTV3
            // 
            this.msTV3.AccessibleRole = System.Windows.Forms.AccessibleRole.ListItem;
            this.msTV3.Name = "msTV3";
            this.msTV3.Size = new System.Drawing.Size(54, 19);
            this.msTV3.Text = "msTV3";
            this.msTV3.Click += new System.EventHandler(this.msTV3_Click);
            // 
            // msTV4
            // 
            this.msTV4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msTV41,
            this.msTV42,
            this.msTV43,
            this.msTV44});
            this.msTV4.Name = "msTV4";
            this.msTV4.Size = new System.Drawing.Size(54, 19);
            this.msTV4.Text = "msTV4";
            // 
            // msTV41
            // 
            this.msTV41.Name = "msTV41";
            this.msTV41.Size = new System.Drawing.Size(115, 22);
            this.msTV41.Text = "msTV41";
            // 
            // msTV42
            // 
            this.msTV42.Name = "msTV42";
            this.msTV42.Size = new System.Drawing.Size(115, 22);
            this.msTV42.Text = "msTV42";
            // 
            // msTV43
            // 
            this.msTV43.Name = "msTV43";
            this.msTV43.Size = new System.Drawing.Size(115, 22);
            this.msTV43.Text = "msTV43";
            // 
            // msTV44
            // 
            this.msTV44.Name = "msTV44";
            this.msTV44.Size = new System.Drawing.Size(115, 22);
            this.msTV44.Text = "msTV44";
            // 
            // msTV5
            // 
            this.msTV5.Name = "msTV5";
            this.msTV5.Size = new System.Drawing.Size(54, 19);
            this.msTV5.Text = "msTV5";
            // 
            // RTB1
            // 
            this.RTB1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RTB1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB1.Location = new System.Drawing.Point(0, 0);
            this.RTB1.Name = "RTB1";
            this.RTB1.Size = new System.Drawing.Size(477, 49);
            this.RTB1.TabIndex = 0;
            this.RTB1.Text = "";
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menustrip2_item1,
            this.menustrip2_item2});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(477, 24);
            this.menuStrip2.TabIndex = 0;
            this.menuStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip2_ItemClicked);
            // 
            // menustrip2_item1
            // 
            this.menustrip2_item1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filoToolStripMenuItem,
            this.pianoToolStripMenuItem,
            this.materialeToolStripMenuItem,
            this.coperturaInLegnoToolStripMenuItem});
            this.menustrip2_item1.Name = "menustrip2_item1";
            this.menustrip2_item1.Size = new System.Drawing.Size(61, 20);
            this.menustrip2_item1.Text = "inserisci";
            this.menustrip2_item1.Click += new System.EventHandler(this.menustrip2_item1_Click);
            // 
            // filoToolStripMenuItem
            // 
            this.filoToolStripMenuItem.Name = "filoToolStripMenuItem";
            this.filoToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.filoToolStripMenuItem.Text = "filo";
            this.filoToolStripMenuItem.Visible = false;
            // 
            // pianoToolStripMenuItem
            // 
            this.pianoToolStripMenuItem.Name = "pianoToolStripMenuItem";
            this.pianoToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.pianoToolStripMenuItem.Text = "piano";
            this.pianoToolStripMenuItem.Click += new System.EventHandler(this.pianoToolStripMenuItem_Click);
            // 
            // materialeToolStripMenuItem
            // 
            this.materialeToolStripMenuItem.Name = "materialeToolStripMenuItem";
            this.materialeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.materialeToolStripMenuItem.Text = "materiale";
            this.materialeToolStripMenuItem.Visible = false;
            // 
            // coperturaInLegnoToolStripMenuItem
            // 
            this.coperturaInLegnoToolStripMenuItem.Name = "coperturaInLegnoToolStripMenuItem";
            this.coperturaInLegnoToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.coperturaInLegnoToolStripMenuItem.Text = "copertura in legno";
            this.coperturaInLegnoToolStripMenuItem.Visible = false;
            this.coperturaInLegnoToolStripMenuItem.Click += new System.EventHandler(this.coperturaInLegnoToolStripMenuItem_Click);
            // 
            // menustrip2_item2
            // 
            this.menustrip2_item2.Name = "menustrip2_item2";
            this.menustrip2_item2.Size = new System.Drawing.Size(108, 20);
            this.menustrip2_item2.Tag = "progetto";
            this.menustrip2_item2.Text = "torna al progetto";
            this.menustrip2_item2.Visible = false;
            // 
            // toolStripTop
            // 
            this.toolStripTop.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTop.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTop_insertParete,
            this.mnuTop_InsertSolaio,
            this.mnuTop_nuovaVolta,
            this.mnuTop_insertTirante,
            this.mnuTop_inserisciCoperturaLegno,
            this.toolStripButton21,
            this.tsbTop_bckVer,
            this.tsbTop_cboVer,
            this.tsbTop_fwdVer,
            this.mnutop_opt_dettverifiche,
            this.tsbTop_spettri,
            this.butGenera,
            this.butGeneraLineeDistacco});
            this.toolStripTop.Location = new System.Drawing.Point(3, 0);
            this.toolStripTop.Name = "toolStripTop";
            this.toolStripTop.Size = new System.Drawing.Size(491, 39);
            this.toolStripTop.TabIndex = 0;
            // 
            // mnuTop_insertParete
            // 
            this.mnuTop_insertParete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuTop_insertParete.Image = ((System.Drawing.Image)(resources.GetObject("mnuTop_insertParete.Image")));
            this.mnuTop_insertParete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTop_insertParete.Name = "mnuTop_insertParete";
            this.mnuTop_insertParete.Size = new System.Drawing.Size(36, 36);
            this.mnuTop_insertParete.Tag = "inserisci nuova parete";
            this.mnuTop_insertParete.ToolTipText = "inserisci nuova parete";
            this.mnuTop_insertParete.Click += new System.EventHandler(this.mnuTop_insertParete_Click);
            // 
            // mnuTop_InsertSolaio
            // 
            this.mnuTop_InsertSolaio.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuTop_InsertSolaio.Image = ((System.Drawing.Image)(resources.GetObject("mnuTop_InsertSolaio.Image")));
            this.mnuTop_InsertSolaio.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTop_InsertSolaio.Name = "mnuTop_InsertSolaio";
            this.mnuTop_InsertSolaio.Size = new System.Drawing.Size(36, 36);
            this.mnuTop_InsertSolaio.Tag = "inserisci nuovo solaio";
            this.mnuTop_InsertSolaio.ToolTipText = "inserisci nuovo solaio";
            this.mnuTop_InsertSolaio.Click += new System.EventHandler(this.mnuTop_InsertSolaio_Click);
            // 
            // mnuTop_nuovaVolta
            // 
            this.mnuTop_nuovaVolta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuTop_nuovaVolta.Image = ((System.Drawing.Image)(resources.GetObject("mnuTop_nuovaVolta.Image")));
            this.mnuTop_nuovaVolta.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTop_nuovaVolta.Name = "mnuTop_nuovaVolta";
            this.mnuTop_nuovaVolta.Size = new System.Drawing.Size(36, 36);
            this.mnuTop_nuovaVolta.Tag = "inserisci nuova volta";
            this.mnuTop_nuovaVolta.ToolTipText = "inserisci nuova volta";
            this.mnuTop_nuovaVolta.Click += new System.EventHandler(this.mnuTop_nuovaVolta_Click);
            // 
            // mnuTop_insertTirante
            // 
            this.mnuTop_insertTirante.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuTop_insertTirante.Image = ((System.Drawing.Image)(resources.GetObject("mnuTop_insertTirante.Image")));
            this.mnuTop_insertTirante.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTop_insertTirante.Name = "mnuTop_insertTirante";
            this.mnuTop_insertTirante.Size = new System.Drawing.Size(36, 36);
            this.mnuTop_insertTirante.Tag = "inserisci tirante";
            this.mnuTop_insertTirante.Text = "inserisci tirante";
            this.mnuTop_insertTirante.ToolTipText = "inserisci tirante";
            this.mnuTop_insertTirante.Click += new System.EventHandler(this.mnuTop_insertTirante_Click);
            // 
            // mnuTop_inserisciCoperturaLegno
            // 
            this.mnuTop_inserisciCoperturaLegno.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuTop_inserisciCoperturaLegno.Image = ((System.Drawing.Image)(resources.GetObject("mnuTop_inserisciCoperturaLegno.Image")));
            this.mnuTop_inserisciCoperturaLegno.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTop_inserisciCoperturaLegno.Name = "mnuTop_inserisciCoperturaLegno";
            this.mnuTop_inserisciCoperturaLegno.Size = new System.Drawing.Size(36, 36);
            this.mnuTop_inserisciCoperturaLegno.Tag = "inserisci copertura legno";
            this.mnuTop_inserisciCoperturaLegno.Text = "inserisci copertura legno";
            this.mnuTop_inserisciCoperturaLegno.ToolTipText = "inserisci copertura in legno";
            this.mnuTop_inserisciCoperturaLegno.Click += new System.EventHandler(this.mnuTop_inserisciCoperturaLegno_Click);
            // 
            // toolStripButton21
            // 
            this.toolStripButton21.Name = "toolStripButton21";
            this.toolStripButton21.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbTop_bckVer
            // 
            this.tsbTop_bckVer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTop_bckVer.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_bckVer.Image")));
            this.tsbTop_bckVer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_bckVer.Name = "tsbTop_bckVer";
            this.tsbTop_bckVer.Size = new System.Drawing.Size(27, 36);
            this.tsbTop_bckVer.Text = "<<";
            this.tsbTop_bckVer.Click += new System.EventHandler(this.tsbTop_bckVer_Click);
            // 
            // tsbTop_cboVer
            // 
            this.tsbTop_cboVer.Name = "tsbTop_cboVer";
            this.tsbTop_cboVer.Size = new System.Drawing.Size(160, 39);
            this.tsbTop_cboVer.Tag = "0";
            this.tsbTop_cboVer.Text = "risultati verifiche";
            this.tsbTop_cboVer.SelectedIndexChanged += new System.EventHandler(this.tsbTop_cboVer_SelectedIndexChanged);
            // 
            // tsbTop_fwdVer
            // 
            this.tsbTop_fwdVer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbTop_fwdVer.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_fwdVer.Image")));
            this.tsbTop_fwdVer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_fwdVer.Name = "tsbTop_fwdVer";
            this.tsbTop_fwdVer.Size = new System.Drawing.Size(27, 36);
            this.tsbTop_fwdVer.Text = ">>";
            this.tsbTop_fwdVer.Click += new System.EventHandler(this.tsbTop_fwdVer_Click);
            // 
            // mnutop_opt_dettverifiche
            // 
            this.mnutop_opt_dettverifiche.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnutop_opt_dettverifiche.Image = ((System.Drawing.Image)(resources.GetObject("mnutop_opt_dettverifiche.Image")));
            this.mnutop_opt_dettverifiche.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnutop_opt_dettverifiche.Name = "mnutop_opt_dettverifiche";
            this.mnutop_opt_dettverifiche.Size = new System.Drawing.Size(83, 36);
            this.mnutop_opt_dettverifiche.Text = "dett. verifiche";
            this.mnutop_opt_dettverifiche.Visible = false;
            this.mnutop_opt_dettverifiche.Click += new System.EventHandler(this.mnutop_opt_dettverifiche_Click);
            // 
            // tsbTop_spettri
            // 
            this.tsbTop_spettri.Items.AddRange(new object[] {
            "tutti",
            "SLO",
            "SLD",
            "SeSLV",
            "SdSLV",
            "SeSLC",
            "SdSLC"});
            this.tsbTop_spettri.Name = "tsbTop_spettri";
            this.tsbTop_spettri.Size = new System.Drawing.Size(75, 39);
            this.tsbTop_spettri.Text = "visualizza spettri";
            this.tsbTop_spettri.SelectedIndexChanged += new System.EventHandler(this.tsbTop_spettri_SelectedIndexChanged);
            // 
            // butGenera
            // 
            this.butGenera.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butGenera.Enabled = false;
            this.butGenera.Image = ((System.Drawing.Image)(resources.GetObject("butGenera.Image")));
            this.butGenera.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butGenera.Name = "butGenera";
            this.butGenera.Size = new System.Drawing.Size(102, 36);
            this.butGenera.Text = "rigenera struttura";
            this.butGenera.ToolTipText = "rigenera la struttura 3D";
            this.butGenera.Visible = false;
            this.butGenera.Click += new System.EventHandler(this.butGenera_Click);
            // 
            // butGeneraLineeDistacco
            // 
            this.butGeneraLineeDistacco.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butGeneraLineeDistacco.Image = ((System.Drawing.Image)(resources.GetObject("butGeneraLineeDistacco.Image")));
            this.butGeneraLineeDistacco.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butGeneraLineeDistacco.Name = "butGeneraLineeDistacco";
            this.butGeneraLineeDistacco.Size = new System.Drawing.Size(116, 36);
            this.butGeneraLineeDistacco.Text = "crea linea di frattura";
            this.butGeneraLineeDistacco.ToolTipText = "crea linea di frattura delle pareti trasversali/cantonali per meccanismi di ribal" +
                "tamento composto";
            this.butGeneraLineeDistacco.Visible = false;
            // 
            // toolstripAggregati
            // 
            this.toolstripAggregati.Dock = System.Windows.Forms.DockStyle.None;
            this.toolstripAggregati.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.toolstripAggregati.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton3,
            this.toolStripSeparator16,
            this.toolStripButton6,
            this.toolStripButton7,
            this.toolStripSeparator13,
            this.tsb_aggregati_view2D,
            this.tsb_aggregati_view3D_1,
            this.tsb_aggregati_view3D_all,
            this.tsbTop_VisMaschiPareti,
            this.toolStripSeparator14,
            this.tsb_clipXY,
            this.tsb_clipXY_No,
            this.toolStripButton5,
            this.toolStripSeparator15,
            this.toolStripButton8,
            this.toolStripSeparator17,
            this.tsbTop_VisDatiInput,
            this.tsbTop_VisRis1,
            this.tsbTop_VisRis2,
            this.tsbTop_VisCurva_onOff});
            this.toolstripAggregati.Location = new System.Drawing.Point(3, 39);
            this.toolstripAggregati.Name = "toolstripAggregati";
            this.toolstripAggregati.Size = new System.Drawing.Size(718, 55);
            this.toolstripAggregati.TabIndex = 1;
            this.toolstripAggregati.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolstripAggregati_ItemClicked);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::elraTro.Properties.Resources.muratura_arch_48;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(52, 52);
            this.toolStripButton3.Text = "archivio muratura";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click_1);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 55);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = global::elraTro.Properties.Resources.vista_pianta_48_w;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(52, 52);
            this.toolStripButton6.Text = "importa dati da DXF";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = global::elraTro.Properties.Resources.cdscds;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(52, 52);
            this.toolStripButton7.Text = "importa dati da un progetto CDS";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 55);
            // 
            // tsb_aggregati_view2D
            // 
            this.tsb_aggregati_view2D.Checked = true;
            this.tsb_aggregati_view2D.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsb_aggregati_view2D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_aggregati_view2D.Image = global::elraTro.Properties.Resources.vista_pianta_48_2;
            this.tsb_aggregati_view2D.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_aggregati_view2D.Name = "tsb_aggregati_view2D";
            this.tsb_aggregati_view2D.Size = new System.Drawing.Size(52, 52);
            this.tsb_aggregati_view2D.Tag = "view2D_piano";
            this.tsb_aggregati_view2D.Text = "vista in pianta 2D";
            // 
            // tsb_aggregati_view3D_1
            // 
            this.tsb_aggregati_view3D_1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_aggregati_view3D_1.Image = global::elraTro.Properties.Resources.strPF_1Piano_48;
            this.tsb_aggregati_view3D_1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_aggregati_view3D_1.Name = "tsb_aggregati_view3D_1";
            this.tsb_aggregati_view3D_1.Size = new System.Drawing.Size(52, 52);
            this.tsb_aggregati_view3D_1.Tag = "view3D_piano";
            this.tsb_aggregati_view3D_1.Text = "vista 3D intero piano";
            // 
            // tsb_aggregati_view3D_all
            // 
            this.tsb_aggregati_view3D_all.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_aggregati_view3D_all.Image = global::elraTro.Properties.Resources.strPF_3Piano_48;
            this.tsb_aggregati_view3D_all.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_aggregati_view3D_all.Name = "tsb_aggregati_view3D_all";
            this.tsb_aggregati_view3D_all.Size = new System.Drawing.Size(52, 52);
            this.tsb_aggregati_view3D_all.Tag = "view3D_all";
            this.tsb_aggregati_view3D_all.Text = "vista 3D intero aggregato";
            // 
            // tsbTop_VisMaschiPareti
            // 
            this.tsbTop_VisMaschiPareti.CheckOnClick = true;
            this.tsbTop_VisMaschiPareti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTop_VisMaschiPareti.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_VisMaschiPareti.Image")));
            this.tsbTop_VisMaschiPareti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_VisMaschiPareti.Name = "tsbTop_VisMaschiPareti";
            this.tsbTop_VisMaschiPareti.Size = new System.Drawing.Size(52, 52);
            this.tsbTop_VisMaschiPareti.Tag = "view3D_MaschiPareti";
            this.tsbTop_VisMaschiPareti.Text = "Visualizza maschi (ON) / pareti/ (OFF)";
            this.tsbTop_VisMaschiPareti.CheckedChanged += new System.EventHandler(this.tsbTop_VisMaschiPareti_CheckedChanged);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 55);
            // 
            // tsb_clipXY
            // 
            this.tsb_clipXY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_clipXY.Image = ((System.Drawing.Image)(resources.GetObject("tsb_clipXY.Image")));
            this.tsb_clipXY.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_clipXY.Name = "tsb_clipXY";
            this.tsb_clipXY.Size = new System.Drawing.Size(52, 52);
            this.tsb_clipXY.Tag = "clip_XY";
            this.tsb_clipXY.Text = "clip in pianta";
            this.tsb_clipXY.Click += new System.EventHandler(this.tsb_clipXY_Click);
            // 
            // tsb_clipXY_No
            // 
            this.tsb_clipXY_No.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_clipXY_No.Image = ((System.Drawing.Image)(resources.GetObject("tsb_clipXY_No.Image")));
            this.tsb_clipXY_No.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_clipXY_No.Name = "tsb_clipXY_No";
            this.tsb_clipXY_No.Size = new System.Drawing.Size(52, 52);
            this.tsb_clipXY_No.Tag = "clip_XY_off";
            this.tsb_clipXY_No.Text = "clip XY off / visualizza intera pianta";
            this.tsb_clipXY_No.Click += new System.EventHandler(this.tsb_clipXY_No_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = global::elraTro.Properties.Resources.albero_quote_02_48;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(52, 52);
            this.toolStripButton5.Tag = "disegna_albero_quote";
            this.toolStripButton5.Text = "visualizza albero quote e piani";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click_1);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 55);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = global::elraTro.Properties.Resources.Vevus_48;
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(52, 52);
            this.toolStripButton8.Text = "lancia solutore VeVus";
            this.toolStripButton8.Visible = false;
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(6, 55);
            // 
            // tsbTop_VisDatiInput
            // 
            this.tsbTop_VisDatiInput.CheckOnClick = true;
            this.tsbTop_VisDatiInput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTop_VisDatiInput.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_VisDatiInput.Image")));
            this.tsbTop_VisDatiInput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_VisDatiInput.Name = "tsbTop_VisDatiInput";
            this.tsbTop_VisDatiInput.Size = new System.Drawing.Size(52, 52);
            this.tsbTop_VisDatiInput.Tag = "VisRis_0";
            this.tsbTop_VisDatiInput.Text = "visualizza dati di input maschi/pareti";
            // 
            // tsbTop_VisRis1
            // 
            this.tsbTop_VisRis1.CheckOnClick = true;
            this.tsbTop_VisRis1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTop_VisRis1.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_VisRis1.Image")));
            this.tsbTop_VisRis1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_VisRis1.Name = "tsbTop_VisRis1";
            this.tsbTop_VisRis1.Size = new System.Drawing.Size(52, 52);
            this.tsbTop_VisRis1.Tag = "VisRis_1";
            this.tsbTop_VisRis1.Text = "visualiizazione risultati liv. 1";
            this.tsbTop_VisRis1.ToolTipText = "visualizzaizone risultati di livello 1";
            this.tsbTop_VisRis1.Click += new System.EventHandler(this.tsbTop_VisRis1_Click);
            // 
            // tsbTop_VisRis2
            // 
            this.tsbTop_VisRis2.CheckOnClick = true;
            this.tsbTop_VisRis2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTop_VisRis2.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_VisRis2.Image")));
            this.tsbTop_VisRis2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_VisRis2.Name = "tsbTop_VisRis2";
            this.tsbTop_VisRis2.Size = new System.Drawing.Size(52, 52);
            this.tsbTop_VisRis2.Tag = "VisRis_2";
            this.tsbTop_VisRis2.Text = "visualizzaizone risultati di livello 2";
            this.tsbTop_VisRis2.ToolTipText = "visualizzaizone risultati di livello 2";
            // 
            // tsbTop_VisCurva_onOff
            // 
            this.tsbTop_VisCurva_onOff.CheckOnClick = true;
            this.tsbTop_VisCurva_onOff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTop_VisCurva_onOff.Image = ((System.Drawing.Image)(resources.GetObject("tsbTop_VisCurva_onOff.Image")));
            this.tsbTop_VisCurva_onOff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTop_VisCurva_onOff.Name = "tsbTop_VisCurva_onOff";
            this.tsbTop_VisCurva_onOff.Size = new System.Drawing.Size(52, 52);
            this.tsbTop_VisCurva_onOff.Tag = "VisRis_curva_piano";
            this.tsbTop_VisCurva_onOff.Text = "visulizza curva piano o colormap risultati";
            this.tsbTop_VisCurva_onOff.Visible = false;
            // 
            // cmsTV1
            // 
            this.cmsTV1.Name = "cmsTV1";
            this.cmsTV1.Size = new System.Drawing.Size(116, 22);
            this.cmsTV1.Text = "cmsTV1";
            this.cmsTV1.Visible = false;
            this.cmsTV1.Click += new System.EventHandler(this.cmsTV1_Click);
            // 
            // cmsTV2
            // 
            this.cmsTV2.Name = "cmsTV2";
            this.cmsTV2.Size = new System.Drawing.Size(116, 22);
            this.cmsTV2.Text = "cmsTV2";
            this.cmsTV2.Visible = false;
            // 
            // cmsTV3
            // 
            this.cmsTV3.Name = "cmsTV3";
            this.cmsTV3.Size = new System.Drawing.Size(116, 22);
            this.cmsTV3.Text = "cmsTV3";
            this.cmsTV3.Visible = false;
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eToolStripMenuItem,
            this.pToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.zoomToolStripMenuItem.Text = "zoom";
            // 
            // eToolStripMenuItem
            // 
            this.eToolStripMenuItem.Name = "eToolStripMenuItem";
            this.eToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
            this.eToolStripMenuItem.Text = "E";
            this.eToolStripMenuItem.Click += new System.EventHandler(this.zoome_Click);
            // 
            // pToolStripMenuItem
            // 
            this.pToolStripMenuItem.Name = "pToolStripMenuItem";
            this.pToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
            this.pToolStripMenuItem.Text = "P";
            // 
            // view3DToolStripMenuItem
            // 
            this.view3DToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vISWToolStripMenuItem,
            this.vROTToolStripMenuItem});
            this.view3DToolStripMenuItem.Name = "view3DToolStripMenuItem";
            this.view3DToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.view3DToolStripMenuItem.Text = "View3D";
            // 
            // vISWToolStripMenuItem
            // 
            this.vISWToolStripMenuItem.Name = "vISWToolStripMenuItem";
            this.vISWToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.vISWToolStripMenuItem.Text = "VISW";
            this.vISWToolStripMenuItem.Click += new System.EventHandler(this.vISWToolStripMenuItem_Click);
            // 
            // vROTToolStripMenuItem
            // 
            this.vROTToolStripMenuItem.Name = "vROTToolStripMenuItem";
            this.vROTToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.vROTToolStripMenuItem.Text = "VROT";
            this.vROTToolStripMenuItem.Click += new System.EventHandler(this.vROTToolStripMenuItem_Click);
            // 
            // renderToolStripMenuItem
            // 
            this.renderToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wIREToolStripMenuItem,
            this.sHADEONToolStripMenuItem,
            this.rENDERToolStripMenuItem1,
            this.hIDEToolStripMenuItem});
            this.renderToolStripMenuItem.Name = "renderToolStripMenuItem";
            this.renderToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.renderToolStripMenuItem.Text = "render";
            // 
            // wIREToolStripMenuItem
            // 
            this.wIREToolStripMenuItem.Name = "wIREToolStripMenuItem";
            this.wIREToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.wIREToolStripMenuItem.Text = "WIRE";
            this.wIREToolStripMenuItem.Click += new System.EventHandler(this.wIREToolStripMenuItem_Click);
            // 
            // sHADEONToolStripMenuItem
            // 
            this.sHADEONToolStripMenuItem.Name = "sHADEONToolStripMenuItem";
            this.sHADEONToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.sHADEONToolStripMenuItem.Text = "SHADEON";
            this.sHADEONToolStripMenuItem.Click += new System.EventHandler(this.sHADEONToolStripMenuItem_Click);
            // 
            // rENDERToolStripMenuItem1
            // 
            this.rENDERToolStripMenuItem1.Name = "rENDERToolStripMenuItem1";
            this.rENDERToolStripMenuItem1.Size = new System.Drawing.Size(129, 22);
            this.rENDERToolStripMenuItem1.Text = "RENDER";
            this.rENDERToolStripMenuItem1.Click += new System.EventHandler(this.rENDERToolStripMenuItem1_Click);
            // 
            // hIDEToolStripMenuItem
            // 
            this.hIDEToolStripMenuItem.Name = "hIDEToolStripMenuItem";
            this.hIDEToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.hIDEToolStripMenuItem.Text = "HIDE";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // contextMenuStripVD1
            // 
            this.contextMenuStripVD1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsVD1_01,
            this.cmsVD1_02});
            this.contextMenuStripVD1.Name = "contextMenuStripVD1";
            this.contextMenuStripVD1.Size = new System.Drawing.Size(181, 48);
            this.contextMenuStripVD1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripVD1_Opening);
            // 
            // cmsVD1_01
            // 
            this.cmsVD1_01.Name = "cmsVD1_01";
            this.cmsVD1_01.Size = new System.Drawing.Size(180, 22);
            this.cmsVD1_01.Text = "toolStripMenuItem4";
            // 
            // cmsVD1_02
            // 
            this.cmsVD1_02.Name = "cmsVD1_02";
            this.cmsVD1_02.Size = new System.Drawing.Size(180, 22);
            this.cmsVD1_02.Text = "toolStripMenuItem4";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1362, 733);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.Text = "Meccanismi 1.5.2. beta - Meltania engineering / http://www.software-site.example";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.tsleft1.ResumeLayout(false);
            this.tsleft1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VD1)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            this.splitContainer4.ResumeLayout(false);
            this.contextMenuStripTV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PG1)).EndInit();
            this.msTV.ResumeLayout(false);
            this.msTV.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.toolStripTop.ResumeLayout(false);
            this.toolStripTop.PerformLayout();
            this.toolstripAggregati.ResumeLayout(false);
            this.toolstripAggregati.PerformLayout();
            this.contextMenuStripVD1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem progettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nuovoProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meccanismiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aggregatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salvaConNomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apriProgettoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apriProgettoDemoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progettiRecentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem progetto8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem versioneDemoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem versioneFullToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem leggiDatiCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem apriProgettoCDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rileggiDatiDiInputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem caricaDatiDiOutputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem caricaDatiVerificheMuraturaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem archivioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem materialiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem solaiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem archiviocarichiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem profiliInAcciaioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impostazioniToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsVerificaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mappeINGVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem graficaDatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mascheraDatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox cboVisualThemePG1;
        private System.Windows.Forms.ToolStripMenuItem datiGeneraliToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parametriDiCalcoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem parametriSismiciToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mappeINGVToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem inserisciToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem automaticoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generaStrutturaDaInputAutomaticoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem pianoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem inserisciPareteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inserisciSolaioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inserisciVoltaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inserisciTiranteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inserisciCoperturaInLegnoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verificaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verificheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineeDiFratturaPerRibaltCompostoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eliminaTutteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem solaiToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem risultatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datiECurveDiPianoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem coeffSicurezzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem livello1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem livello2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visualizzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spettriToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relazioneDiCalcoloToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportVerificheToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampaInPDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampareportAVideoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampademoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampabitmapImmagineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stampaimpostaStampaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem dXFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collectionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem elencoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blocchiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selezionaASchermoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem voltaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaTraveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaCapriataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intersezioneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem misuraDistanzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaCoperturaInLegnoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem salvaBitmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verificaOldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leggiArchivioAcciaioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aggregatiDisegnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aggregatiImportaDaDxfToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testColoRandomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uS5CsicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testDisegnaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disegnaPareteDefToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calcolaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem caricoNeveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenzaToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem richiediAttivazioneLicenzaOFFLINEToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem attivaLicenzaOFFLINEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem codiceMacchinaPerAttivazioneLicenzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpOnLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filmatiDemoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareSiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controllaAggiornamentiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem meltaniaOnlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem infoSoftwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem registratiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem sendcommtsB;
        private System.Windows.Forms.ToolStripMenuItem wishlistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem segnalaUnErroreToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem richiediAttivazioneLicenzaOFFLINEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenzaToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem richiediAssistenzaRemotaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem richiediPresentazioneOnlineToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsMsgBottom;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip tsleft1;
        private System.Windows.Forms.ToolStripButton tsbLzoome;
        private System.Windows.Forms.ToolStripButton tsbLzoomw;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton VFRONT;
        private System.Windows.Forms.ToolStripButton VLEFT;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbL_rend_WIRE;
        private System.Windows.Forms.ToolStripButton tsbL_rend_HIDE;
        private System.Windows.Forms.ToolStripButton tsbL_rend_SHADEON;
        private System.Windows.Forms.ToolStripButton tsbL_rend_SHADE;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton tsbL_rend_RENDER;
        private System.Windows.Forms.ToolStripButton tsbLRENDER;
        private System.Windows.Forms.ToolStripButton tsbVD2_showAxis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbs_soletta;
        private System.Windows.Forms.ToolStripButton tsLeftVerAuto;
        private System.Windows.Forms.ToolStripButton tsLeft_Schema_diagrammi;
        private System.Windows.Forms.ToolStripButton tsLeft_Schema_txtdati;
        private System.Windows.Forms.ToolStripButton tsLeft_SchemaDisForze;
        private System.Windows.Forms.ToolStripSeparator toolStripButton31;
        private System.Windows.Forms.ToolStripButton tsbDisLineeFrattura;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label labelMsg;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.TreeView TV1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTV;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ImageList imageList1;
        private AxXtremePropertyGrid.AxPropertyGrid PG1;
        private System.Windows.Forms.Button butPG1;
        private System.Windows.Forms.MenuStrip msTV;
        private System.Windows.Forms.ToolStripMenuItem msTV1;
        private System.Windows.Forms.ToolStripMenuItem msTV11;
        private System.Windows.Forms.ToolStripMenuItem msTV12;
        private System.Windows.Forms.ToolStripMenuItem msTV13;
        private System.Windows.Forms.ToolStripMenuItem msTV14;
        private System.Windows.Forms.ToolStripMenuItem msTV15;
        private System.Windows.Forms.ToolStripMenuItem msTV16;
        private System.Windows.Forms.ToolStripMenuItem msTV17;
        private System.Windows.Forms.ToolStripMenuItem msTV2;
        private System.Windows.Forms.ToolStripMenuItem msTV21;
        private System.Windows.Forms.ToolStripMenuItem msTV22;
        private System.Windows.Forms.ToolStripMenuItem msTV23;
        private System.Windows.Forms.ToolStripMenuItem msTV24;
        private System.Windows.Forms.ToolStripMenuItem msTV3;
        private System.Windows.Forms.ToolStripMenuItem msTV4;
        private System.Windows.Forms.ToolStripMenuItem msTV41;
        private System.Windows.Forms.ToolStripMenuItem msTV42;
        private System.Windows.Forms.ToolStripMenuItem msTV43;
        private System.Windows.Forms.ToolStripMenuItem msTV44;
        private System.Windows.Forms.ToolStripMenuItem msTV5;
        private System.Windows.Forms.RichTextBox RTB1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem menustrip2_item1;
        private System.Windows.Forms.ToolStripMenuItem filoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pianoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem materialeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem coperturaInLegnoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menustrip2_item2;
        private System.Windows.Forms.ToolStrip toolStripTop;
        private System.Windows.Forms.ToolStripButton mnuTop_insertParete;
        private System.Windows.Forms.ToolStripButton mnuTop_InsertSolaio;
        private System.Windows.Forms.ToolStripButton mnuTop_nuovaVolta;
        private System.Windows.Forms.ToolStripButton mnuTop_insertTirante;
        private System.Windows.Forms.ToolStripButton mnuTop_inserisciCoperturaLegno;
        private System.Windows.Forms.ToolStripSeparator toolStripButton21;
        private System.Windows.Forms.ToolStripButton tsbTop_bckVer;
        private System.Windows.Forms.ToolStripButton tsbTop_fwdVer;
        private System.Windows.Forms.ToolStripButton mnutop_opt_dettverifiche;
        private System.Windows.Forms.ToolStripComboBox tsbTop_spettri;
        private System.Windows.Forms.ToolStripButton butGenera;
        private System.Windows.Forms.ToolStripButton butGeneraLineeDistacco;
        private System.Windows.Forms.ToolStrip toolstripAggregati;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton tsbTop_VisMaschiPareti;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton tsb_clipXY;
        private System.Windows.Forms.ToolStripButton tsb_clipXY_No;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton tsbTop_VisDatiInput;
        private System.Windows.Forms.ToolStripMenuItem cmsTV1;
        private System.Windows.Forms.ToolStripMenuItem cmsTV2;
        private System.Windows.Forms.ToolStripMenuItem cmsTV3;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vISWToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vROTToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wIREToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sHADEONToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rENDERToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hIDEToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripVD1;
        private System.Windows.Forms.ToolStripMenuItem cmsVD1_01;
        private System.Windows.Forms.ToolStripMenuItem cmsVD1_02;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Drawing.SizeF AutoScaleDimensions;
        private System.Drawing.Size ClientSize;
    }
}
