using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace elraTro
{
    // import dalle stampe del programma CDS: cartella del progetto, file delle stampe e file dei dati letti
    public partial class frmMain : Form
    {
        string DirPrjCDS = "";
        string fileRTFInput = "", fileRTFOutput = "", fileRTFVerMurature = ""; //Stampa1.rtf, Stampa2.rtf, Stampa6.rtf
        string fileDat = ""; //testo della stampa in lettura (file_RTF_txt)

        // dati letti dalle stampe (nodi INPUT, OUTPUT, VERIFICHE_MURATURE), usati da Aggregati_importa_struttura_da_CDS
        string fileXML_CDS { get { return Path.Combine(DirTmp, "datiCDS.xml"); } }

        /// <summary>
        /// stampe delle verifiche murature: tabelle "GEOMETRIA MASCHI MURARI ... QUOTA n" (muro, asta, xin, yin, xfin, yfin [m],
        /// hinf [m], hmur, spess [cm], materiale) e "VERIFICHE STATICHE ... QUOTA n" (muro, N con l'unità nell'intestazione "N (t)"),
        /// righe a colonne separate da tabulazioni; scritte in VERIFICHE_MURATURE/GEOMETRIA_MASCHI_MURARI/PIANO/muro e
        /// VERIFICHE_MURATURE/VERIFICHE_STATICHE/VERIFICA/muro
        /// </summary>
        private void file_carica_dati_CDS_verificheMurature()
        {
            // Example: "dati.dat" in DirTmp becomes "dati_vermur.dat", the plain-text copy of the
            // RTF that is parsed below.
            fileDat = Path.Combine(DirTmp, "dati.dat");
            string filetxt = fileDat.Replace(".dat", "_vermur.dat");
            tsMsgBottom.Text = "lettura dati dalle stampe delle verifiche murature CDS - " + fileRTFVerMurature + " in corso....";
            if (!file_RTF_txt(fileRTFVerMurature, filetxt))
            {
                tsMsgBottom.Text = "impossibile caricare il file di stampe delle verifiche murature";
                return;
            }
            // The XML is created on demand so this node can sit next to INPUT and OUTPUT even if
            // they were never read.
            if (!File.Exists(fileXML_CDS)) crea_xmlDatiCDS();
            XmlDocument doc = new XmlDocument();
            doc.Load(fileXML_CDS);
            XmlNode root = doc.SelectSingleNode("ROOT");
            XmlNode vm = root.SelectSingleNode("VERIFICHE_MURATURE");
            // Any earlier VERIFICHE_MURATURE is dropped, so a reload replaces the walls instead of
            // appending to them.
            if (vm != null) root.RemoveChild(vm);
            vm = root.AppendChild(doc.CreateElement("VERIFICHE_MURATURE"));
            ((XmlElement)vm).SetAttribute("fileRTF", fileRTFVerMurature);
            XmlNode geo = vm.AppendChild(doc.CreateElement("GEOMETRIA_MASCHI_MURARI"));
            XmlNode ver = vm.AppendChild(doc.CreateElement("VERIFICHE_STATICHE"));
            string[] campi = null;
            string quota = "";
            XmlElement tab = null;
            foreach (string riga in File.ReadAllLines(filetxt))
            {
                bool g = riga.Contains("GEOMETRIA MASCHI MURARI");
                if (g || riga.Contains("VERIFICHE STATICHE"))
                {
                    // The floor level is the first token after the last "QUOTA". For example "...
                    // QUOTA 3.50 m" gives "3.50". A title without "QUOTA" gives "0".
                    quota = riga.Contains("QUOTA") ? riga.Substring(riga.LastIndexOf("QUOTA") + 5).Trim().Split(' ', '\t')[0] : "0";
                    tab = (XmlElement)(g ? geo : ver).AppendChild(doc.CreateElement(g ? "PIANO" : "VERIFICA"));
                    tab.SetAttribute("quota", quota);
                    // Names are matched to cells by position. Cells beyond campi.Length are
                    // ignored.
                    campi = g ? new[] { "numero", "asta", "xin", "yin", "xfin", "yfin", "hinf", "hmur", "spess", "mat" } : new[] { "numero", "n" };
                    continue;
                }
                // Empty cells are discarded, so a blank column shifts every later value one field
                // to the left.
                string[] c = riga.Split('\t').Select(x => x.Trim()).Where(x => x != "").ToArray();
                if (c.Length == 0) continue;
                // A non-blank line without tabs closes the current table. Its rows are ignored
                // until the next recognised title.
                if (!riga.Contains("\t")) { tab = null; continue; } //titolo di un'altra tabella
                if (tab == null) continue;
                // The unit is taken from a "N (t)" heading, giving "t". Only VERIFICA tables keep
                // it, and a later match overwrites an earlier one.
                Match um = Regex.Match(riga, @"\bN\s*\(([^)]*)\)");
                if (um.Success && tab.Name == "VERIFICA") tab.SetAttribute("UM", um.Groups[1].Value);
                int k;
                // Heading rows, whose first cell is not an integer, and short rows are skipped.
                // campi is always set whenever tab is set.
                if (!int.TryParse(c[0], out k) || c.Length < campi.Length) continue;
                XmlElement muro = (XmlElement)tab.AppendChild(doc.CreateElement("muro"));
                muro.SetAttribute("quota", quota);
                for (int i = 0; i < campi.Length; i++) muro.SetAttribute(campi[i], c[i]);
            }
            // The text copy is deleted only after the XML is saved. If saving fails, the copy
            // stays and the import below is not run.
            try
            {
                doc.Save(fileXML_CDS);
                File.Delete(filetxt);
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Impossibile salvare il file delle verifiche murature CDS\n" + e.Message);
                return;
            }
            tsMsgBottom.Text = "lettura dati delle verifiche murature CDS terminata";
            Aggregati_importa_struttura_da_CDS(); //dai maschi murari letti: piani, pareti, carichi e murature dell'aggregato
        }
    }
}
