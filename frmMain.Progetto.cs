/*
 * Saves and opens the .kmec project file. check_login lets saving and printing go ahead only when
 * Auth is 1. scrivi_dataXML turns the project, the settings and every element and archive list
 * into one XML document under a Meccanismi root. leggi_dataXML reads such a document back into the
 * same lists, then refreshes the tree, the grid and the drawing. Both sides use the generic
 * helpers scrivi_lista and leggi_lista, so each list keeps the same node name when written and
 * when read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace elraTro
{
    public partial class frmMain : Form
    {
        #region file di progetto

        public string PrjFullName = ""; //file del progetto aperto (.kmec)
        public string fileConfig = ""; //file di configurazione con i progetti recenti
        private FileSystemWatcher watcher; //attende il file dei parametri sismici scritto da 'mappe sismiche'

        /// <summary>
        /// controllo della licenza: con Auth == 1 esegue l'azione (salvataggi e stampe),
        /// altrimenti (versione light) e per "login" apre il form di login
        /// </summary>
        public void check_login(string action)
        {
            // Without a licence (Auth other than 1) every action, not just "login", ends at the
            // login form and nothing is saved or printed.
            if (Auth != 1 || action == "login")
            {
                openform_login();
                return;
            }

            switch (action)
            {
                case "salva":
                case "salva con nome":
                    // "salva" reuses the current path; "salva con nome", or a project never saved
                    // (PrjFullName empty), goes to the save dialog, which proposes the current
                    // file name.
                    string filename = action == "salva" ? PrjFullName : "";
                    if (filename == "") filename = file_salva_con_nome("kmec", Progetto.DirWork, Path.GetFileName(PrjFullName));
                    // An empty name from the dialog stops here, leaving both the file and
                    // PrjFullName unchanged.
                    if (filename == "") return;
                    scrivi_dataXML(filename);
                    // Set only after scrivi_dataXML has returned, so an exception during the write
                    // keeps the previous path.
                    PrjFullName = filename;
                    // The configuration file is written and then read again, so it follows the
                    // project file just saved.
                    file_salva_config(false);
                    file_leggi_config(fileConfig);
                    break;
                case "stampa report":
                    stampa_dettagli_verifica(tsbTop_cboVer.SelectedIndex);
                    break;
                case "stampa relazione":
                case "stampa anteoperam":
                    // Aggregate projects print through stampa_xml_relazione_Aggregati with the
                    // Voci_stampa selection; any other type prints the full calculation report
                    // (index 0).
                    if (tipo_progetto == "aggregati") stampa_xml_relazione_Aggregati(Voci_stampa);
                    else stampa_dettagli_verifica(0);
                    break;
            }
        }

        /// <summary>
        /// apre un progetto: il file indicato, oppure quello scelto nella cartella indicata (o nella cartella di default)
        /// </summary>
        public void apri_file(string file)
        {
            // A path that is not an existing file becomes the start folder of the open dialog if
            // it is a directory, otherwise the dialog starts in its default folder; a cancelled or
            // non-existing choice returns without changes.
            if (!File.Exists(file))
            {
                file = file_apri("kmec", Directory.Exists(file) ? file : "");
                if (!File.Exists(file)) return;
            }
            apri_progetto(file);
            file_salva_config(false);
            file_leggi_config(fileConfig);
        }

        /// <summary>
        /// scrive il progetto (dati generali, impostazioni, elementi, archivi, verifiche) nel file
        /// </summary>
        public void scrivi_dataXML(string filename)
        {
            XmlDocument xd = new XmlDocument();
            // With no XmlResolver the document resolves no external resources.
            xd.XmlResolver = null;
            XmlElement root = xd.CreateElement("Meccanismi");
            root.SetAttribute("tipo", tipo_progetto);
            xd.AppendChild(root);

            // Sections are joined as raw markup text; leggi_dataXML looks them up by node name,
            // not by position.
            string xml = Progetto.xml_write();
            xml += "<Settings>" + Settings.xml_write() + "</Settings>";
            xml += scrivi_lista("piani", piani, x => x.xml_write());
            xml += scrivi_lista("fili", fili, x => x.xml_write());
            // Walls alone get the XmlDocument by ref, for the nodes their xml_write builds on xd.
            xml += scrivi_lista("pareti", pareti, x => x.xml_write(ref xd));
            xml += scrivi_lista("solai", solai, x => x.xml_write());
            xml += scrivi_lista("volte", volte, x => x.xml_write());
            xml += scrivi_lista("tiranti", tiranti, x => x.xml_write());
            xml += scrivi_lista("coperture", coperture, x => x.xml_write());
            xml += scrivi_lista("carichi", carichi, x => x.xml_write());
            xml += scrivi_lista("LineeDistacco", LineeDistacco, x => x.xml_write());
            xml += scrivi_lista("verifiche", verifiche, x => x.xml_write());
            xml += scrivi_lista("ArchivioSolai", ArchivioSolai, x => x.xml_write());
            xml += scrivi_lista("ArchivioSezioni", ArchivioSezioni, x => x.xml_write());
            xml += scrivi_lista("MaterialiAste", MaterialiAste, x => x.xml_write());
            xml += scrivi_lista("ArchivioMaterialeLegno", ArchivioMaterialeLegno, x => x.xml_write());
            xml += scrivi_lista("Archivio_materiali_muratura", Archivio_materiali_muratura, x => x.xml_write());
            // Setting InnerXml replaces every child of root, so the aggregate node has to be
            // appended after it or it would be lost.
            root.InnerXml = xml;
            root.AppendChild(ProgettoAggregati.xml_write(ref xd));

            xd.Save(filename);
        }

        /// <summary>
        /// legge un file di progetto nello stato della finestra (progetto, elementi, archivi, verifiche) e lo mostra
        /// </summary>
        public void leggi_dataXML(string filename)
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            xd.Load(filename);
            XmlNode root = xd.DocumentElement;
            XmlNode n;

            n = root.Attributes.GetNamedItem("tipo");
            // When the file's tipo differs from the open project, nuovo_progetto runs before any
            // section is read, so it cannot undo the data loaded below; a file without tipo keeps
            // the current type.
            if (n != null && n.Value != tipo_progetto) nuovo_progetto(n.Value);

            // progetto receives its whole node (OuterXml), Settings only the content of its first
            // setting child, ProgettoAggregati the XmlNode itself; a missing node leaves that part
            // as it was.
            if ((n = root.SelectSingleNode("progetto")) != null) Progetto.xml_read(n.OuterXml);
            if ((n = root.SelectSingleNode("Settings/setting")) != null) Settings.xml_read(n.InnerXml);
            if ((n = root.SelectSingleNode("ProgettoAggregati")) != null) ProgettoAggregati.xml_read(n);

            leggi_lista(root, "piani", piani, (x, s) => x.xml_read(s));
            leggi_lista(root, "fili", fili, (x, s) => x.xml_read(s));
            leggi_lista(root, "pareti", pareti, (x, s) => x.xml_read(s));
            leggi_lista(root, "solai", solai, (x, s) => x.xml_read(s));
            leggi_lista(root, "volte", volte, (x, s) => x.xml_read(s));
            leggi_lista(root, "tiranti", tiranti, (x, s) => x.xml_read(s));
            leggi_lista(root, "coperture", coperture, (x, s) => x.xml_read(s));
            leggi_lista(root, "carichi", carichi, (x, s) => x.xml_read(s));
            leggi_lista(root, "LineeDistacco", LineeDistacco, (x, s) => x.xml_read(s));
            // Pairs by position: the k-th Pti node found goes to the k-th line already read into
            // LineeDistacco.
            XmlNodeList pti = root.SelectNodes("LineeDistacco/linea_distacco/Pti"); //la polilinea di ogni linea dai suoi punti
            for (int k = 0; k < pti.Count; k++) leggi_pl_lineafrattura_da_XmlNode(LineeDistacco[k], pti[k]);
            leggi_lista(root, "verifiche", verifiche, (x, s) => x.xml_read(s));
            leggi_lista(root, "ArchivioSolai", ArchivioSolai, (x, s) => x.xml_read(s));
            leggi_lista(root, "ArchivioSezioni", ArchivioSezioni, (x, s) => x.xml_read(s));
            leggi_lista(root, "MaterialiAste", MaterialiAste, (x, s) => x.xml_read(s));
            leggi_lista(root, "ArchivioMaterialeLegno", ArchivioMaterialeLegno, (x, s) => x.xml_read(s));
            leggi_lista(root, "Archivio_materiali_muratura", Archivio_materiali_muratura, (x, s) => x.xml_read(s));

            // Refresh runs only after every list is loaded: tree, grid page of the project data,
            // drawing.
            compila_TV("");
            PG1_compila("dati progetto", 1, 0);
            disegna_struttura();
        }

        private static string scrivi_lista<T>(string nodo, List<T> lista, Func<T, string> scrivi)
        {
            // An empty list still gives the pair, e.g. "<piani></piani>", which leggi_lista then
            // reads as an empty list; null elements are skipped.
            string xml = "<" + nodo + ">";
            foreach (T el in lista)
            {
                if (el != null) xml += scrivi(el);
            }
            return xml + "</" + nodo + ">";
        }

        //sostituisce la lista con gli elementi del nodo (se il file lo contiene)
        private static void leggi_lista<T>(XmlNode root, string nodo, List<T> lista, Action<T, string> leggi) where T : new()
        {
            // With the section missing, the current list is kept as it is; with it present, the
            // list is cleared and each child node becomes a new T filled from its inner XML, so an
            // empty node empties the list.
            XmlNode xl = root.SelectSingleNode(nodo);
            if (xl == null) return;
            lista.Clear();
            foreach (XmlNode x in xl.ChildNodes)
            {
                T el = new T();
                leggi(el, x.InnerXml);
                lista.Add(el);
            }
        }

        #endregion
    }
}
