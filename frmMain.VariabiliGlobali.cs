using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Management;
namespace elraTro
{
    public partial class frmMain : Form
    {

        #region variabili GLOBALI

        /// <summary>
        /// Static, so one list per process is shared by every frmMain instance and every partial
        /// file of the form. Each starts empty, never null.
        /// </summary>
        public static List<clParete> pareti = new List<clParete>();  //lista delle pareti
        public static List<clMascioMurario> maschi = new List<clMascioMurario>(); //lista dei maschi murari
        public static List<clSolaio> solai = new List<clSolaio>(); //lista solai di piano
        public static List<clSolaioTipo> ArchivioSolai = new List<clSolaioTipo>();//tabella solai
        public static List<clSezione> ArchivioSezioni = new List<clSezione>();// tabella sezioni aste
        public static List<clMaterialeAste> MaterialiAste = new List<clMaterialeAste>();//tabella proprietà materiali
        public static List<clMaterialeLegno> ArchivioMaterialeLegno = new List<clMaterialeLegno>();//tabella materiali legno
        public static List<clMateriale> Archivio_materiali_muratura = new List<clMateriale>();// tabella materiali muratura
        public static List<clMateriale> MaterialiMuraturaCDS = new List<clMateriale>();// materiali caratteristici guidaCDS
        public static List<clMateriale> ArchivioMateriali_T11D = new List<clMateriale>();// materiali caratteristici guidaT11D    
        public static List<clTirante> tiranti = new List<clTirante>();  //lista dei tiranti
        public static List<clVolta> volte = new List<clVolta>(); //lista delle volte
        public static List<clCarico> carichi = new List<clCarico>(); // lista carichi singoli puntuali distribuiti e variabili
        public static List<clPiano> piani = new List<clPiano>();
        public static List<clFilo> fili = new List<clFilo>();
        public static List<clCoperturaLegno> coperture = new List<clCoperturaLegno>();
        public static List<clLineaDistacco> LineeDistacco = new List<clLineaDistacco>();
        /// <summary>
        /// Progetto.Coefficienti supplies gammaG, gammaPerm, gammaQ, psi and the steel gammaM used
        /// by verifica_solaio.
        /// </summary>
        public static clProgetto Progetto = new clProgetto();
        public static clProgettoAggregati ProgettoAggregati = new clProgettoAggregati();
        public static List<string> report = new List<string>();
        public static List<clReport> reports = new List<clReport>();


        
        //Variabili graficiche 2019
        public static List<double> ListH_notevoli = new List<double>();

        ////verifica per i ribaltamenti
        public static List<clVerifica> verifiche = new List<clVerifica>(); //lista delle verifiche

        /***********Verbose messages temporanei**********************/
        public static string VerbStr = "";
        /************************/
        // parametro di input forze orizzontali
        public static double cForze = 1.0;
        /// <summary>
        /// ArrCat1 and ArrCat1str are read by the same index. Both hold 11 entries, and the last
        /// three labels are empty.
        /// </summary>
        public static string[] ArrCat1 = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "vento", "neve<1000slm", "neve>1000slm" };
        public static string[] ArrCat1str = new string[] { "residenziale", "uffici", "susc. affollam.", "commerciale", "Biblio, mag, arch,, ind.", 
            "rimesse,parch.<30kN", "rimesse,parch.>30kN", "coperture", "", "", "" };
        public static string[] ArrCat2 = new string[]{"A","B1","B2","C1","C2","C3","D1","D2","E1","E2","F","G","H1","H2","H3"};
        public static double [] ArrValPsi= new double[] { 0.3, 0.3, 0.6, 0.6, 0.8, 0.6, 0.3, 0, 0, 0, 0, 0.2 };
        /// <summary>
        /// St_arrVal[i] pairs with St_arrStr[i]. Both hold four entries.
        /// </summary>
        public static double[] St_arrVal = new double[] { 1.0, 1.2, 1.2, 1.4 };
        public static string[] St_arrStr = new string[] { "T1", "T2", "T3", "T4" };
        /// <summary>
        /// Empty until set. The value is either imperial or metric.
        /// </summary>
        public static string SettingMode = ""; //imperiale o metrico

        //settaggio stampa
        public static int[] ParStampa = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        public static clStampa Stampa = new clStampa();
        internal static clSetting Settings = new clSetting(); //classe delle variabili paramentro

        public static string Voci_stampa = "all";
        public static string SwTitle = "Meccanismi 1.14.09.15 - Studio Esempio engineering / http://www.studio-esempio.example";

        /// <summary>
        /// All three authorisation flags start at 0, so no activation is assumed until they are
        /// set.
        /// </summary>
        public static int Auth = 0;  //codice di attivazione presente o meno.
        public static int AuthM = 0; //autorizzazione alle funzionalità aggiuntive
        public static int AuthA = 0; //autorizzazione alle funzionalità aggiuntive
        /// <summary>
        /// Default separators are "." for decimals and "," for thousands.
        /// </summary>
        public static string Virgoladecimale = ".";
        public static string Virgolamigliaia = ",";
        public static ixraVel.clStampaSetting StampaSetting_Gen = new ixraVel.clStampaSetting();
        #endregion

    }
}
