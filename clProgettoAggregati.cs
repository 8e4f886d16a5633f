/*
 * Holds the settings of one aggregate-verification project and moves them to and from XML.
 * xml_write builds a ProgettoAggregati element with the XmlDocument it is given but does not
 * attach it, so the caller places the returned node. Scalar fields become attributes. The
 * verification list, the two DXF layer lists, the calculation parameters and the masonry material
 * archive become child nodes, each serialized by its own object. xml_read walks the same names
 * back and changes a field or list only when its attribute or child node is present, so anything
 * missing from the file keeps the value the object already had. A new project is expected to be
 * set up with inizializza before use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Management.Instrumentation;
using Microsoft.Win32;

namespace elraTro
{
    //classe per la memorizzazione delle informazioni del progetto
    public class clProgettoAggregati
    {
        public int numero = 0;
        public string descrizione = "";
        public string titolo = "";
        public string titolo2 = "";
        public string autore = "";
        public string filename = "";
        public string CDS_DirPrj = "";
        public string CDS_Stampe_Output = "";
        public string CDS_Stampe_Input = "";
        public string CDS_Stampe_Servizio = "";
        public string DirPrj = "";
        public string layer_import_pareti = "";
        public string layer_import_fili = "";
        public string layer_import_finestre = "";
        public string layer_import_porte = "";
        public string layer_import_solai = "";
        public string layer_import_travi = "";
        public string layer_import_pilastri = "";
        public string dxf_Import_fili = "";
        public string dxf_pianta_tipo = "";
        /// <summary>
        /// Layer names saved one per layer element under dxf_import_layers; xml_read replaces this
        /// list only when that container node exists.
        /// </summary>
        public List<string> dxf_import_layers = new List<string>();
        /// <summary>
        /// Separate layer list for wires, kept under its own container node so the two lists
        /// round-trip independently.
        /// </summary>
        public List<string> dxf_import_layers_FILI = new List<string>();
        /// <summary>
        /// Written as an integer attribute by xml_write; starts at 1 for a new object.
        /// </summary>
        public int dxf_materiale_tipo = 1;
        public double dxf_ug = 1;
        /// <summary>
        /// The defaults 220, 90, 140 and 24 on this and the next lines apply to a new object. They
        /// also survive loading a file that lacks the matching attribute, because xml_read
        /// overwrites a value only when the attribute exists.
        /// </summary>
        public double dxf_h_porta = 220;
        public double dxf_h_sottofinestra = 90;
        public double dxf_h_finestra = 140;
        public double dxf_h_travi = 24;

        public string stampe_import_file = "";
        /// <summary>
        /// When not null, xml_write appends a clone of this node to the document passed in, not to
        /// the project element it returns; xml_read never assigns it.
        /// </summary>
        public XmlNode xData;
        public XmlNode xStampa;

        //list di verifiche
        public List<clVerifica_Aggregati> Verifiche = new List<clVerifica_Aggregati>();
        /// <summary>
        /// Starts as a one-element array; neither XML method in this class writes or reads it.
        /// </summary>
        public double[] VetMod_fi = new double[1];

        //parametri geometria
        public int stampe_import_tipo = 0;
        /// <summary>
        /// Integer flag stored as an attribute and parsed back through
        /// clFunctionsGen.func_converti_string_to_int; 0 for a new object.
        /// </summary>
        public int layer_import_fili_testo = 0;

        //Archivio materiali
        public List<clMateriale> Archivio_Materiale_Muratura = new List<clMateriale>();

        //parametri di calcolo
        public clParCalcolo ParametriCalcolo = new clParCalcolo();

        //documento xml e impostazioni
        public XmlDocument XmlDoc = new XmlDocument();
        /// <summary>
        /// Neither xml_write nor xml_read in this class touches the settings or XmlDoc objects, so
        /// their contents are not part of the saved project node.
        /// </summary>
        public clSetting settings = new clSetting();

        // Inizializza valori predefiniti di un nuovo progetto
        public void inizializza()
        {
            // Only numero and descrizione are set here. Every other field keeps its initializer or
            // any value already assigned, so calling this on a used object does not clear paths,
            // lists or verifications.
            this.numero = 1;
            this.descrizione = "Progetto verifica aggregato";
        }

        //scrittura file xml nel nodo radice
        public XmlNode xml_write(ref XmlDocument xDoc)
        {
            // xN is reused as the container for each child section in turn; xPar is not used in
            // the method body.
            XmlNode xN, xPar;
            // Created by xDoc but left detached: the caller must append the returned node wherever
            // the project belongs in the document.
            XmlNode xNodo = xDoc.CreateElement("ProgettoAggregati");

            ((XmlElement)xNodo).SetAttribute("numero", numero.ToString());
            ((XmlElement)xNodo).SetAttribute("descrizione", descrizione);
            ((XmlElement)xNodo).SetAttribute("titolo", titolo);
            ((XmlElement)xNodo).SetAttribute("titolo2", titolo2);
            ((XmlElement)xNodo).SetAttribute("autore", autore);
            ((XmlElement)xNodo).SetAttribute("filename", filename);
            ((XmlElement)xNodo).SetAttribute("DirPrj", DirPrj);
            ((XmlElement)xNodo).SetAttribute("CDS_DirPrj", CDS_DirPrj);
            ((XmlElement)xNodo).SetAttribute("CDS_Stampe_Input", CDS_Stampe_Input);
            ((XmlElement)xNodo).SetAttribute("CDS_Stampe_Output", CDS_Stampe_Output);
            ((XmlElement)xNodo).SetAttribute("CDS_Stampe_Servizio", CDS_Stampe_Servizio);
            ((XmlElement)xNodo).SetAttribute("dxf_Import_fili", dxf_Import_fili);
            ((XmlElement)xNodo).SetAttribute("dxf_pianta_tipo", dxf_pianta_tipo);
            ((XmlElement)xNodo).SetAttribute("dxf_materiale_tipo", dxf_materiale_tipo.ToString());
            ((XmlElement)xNodo).SetAttribute("stampe_import_tipo", stampe_import_tipo.ToString());
            ((XmlElement)xNodo).SetAttribute("stampe_import_file", this.stampe_import_file);
            ((XmlElement)xNodo).SetAttribute("layer_import_fili", this.layer_import_fili);
            ((XmlElement)xNodo).SetAttribute("layer_import_pareti", layer_import_pareti);
            ((XmlElement)xNodo).SetAttribute("layer_import_finestre", layer_import_finestre);
            ((XmlElement)xNodo).SetAttribute("layer_import_porte", layer_import_porte);
            ((XmlElement)xNodo).SetAttribute("layer_import_pilastri", this.layer_import_pilastri);
            ((XmlElement)xNodo).SetAttribute("layer_import_solai", this.layer_import_solai);
            ((XmlElement)xNodo).SetAttribute("layer_import_travi", this.layer_import_travi);
            ((XmlElement)xNodo).SetAttribute("layer_import_fili_testo", layer_import_fili_testo.ToString());

            ((XmlElement)xNodo).SetAttribute("layer_import_fili_testo", layer_import_fili_testo.ToString());

            //Creo e compilo nodo delle verifiche
            xN = xDoc.CreateElement("Verifiche");
            // The Verifiche container is appended even when the list is empty. On load, its
            // presence makes xml_read replace the list, so an empty saved list loads back as an
            // empty list.
            xNodo.AppendChild(xN);
            foreach (clVerifica_Aggregati V in Verifiche)
            {
                // Each verification builds its node with the same xDoc and is appended in list
                // order. xml_read rebuilds the list in that same document order.
                xN.AppendChild(V.xml_write(ref xDoc));
            }

            //salvataggio dei layers di import
            xN = xDoc.CreateElement("dxf_import_layers");
            xNodo.AppendChild(xN);
            XmlNode xL;
            foreach (string layer in dxf_import_layers)
            {
                // One layer element per name, with the name as inner text. xml_read trims the
                // text, so leading or trailing spaces in a layer name do not survive a save and
                // load.
                xL = xDoc.CreateElement("layer");
                xN.AppendChild(xL);
                xL.InnerText = layer;
            }

            // The wire layer list uses the same layout under its own container, which lets
            // xml_read fill the two lists separately.
            xN = xDoc.CreateElement("dxf_import_layers_FILI");
            xNodo.AppendChild(xN);
            foreach (string layer in dxf_import_layers_FILI)
            {
                xL = xDoc.CreateElement("layer");
                xN.AppendChild(xL);
                xL.InnerText = layer;
            }

            // The calculation parameters' node goes in as a child. xml_read looks for it as
            // ParametriCalcolo or, failing that, ParCalcolo, so the element clParCalcolo.xml_write
            // produces must carry one of those names to be found again. The double attributes that
            // follow use ToString() with the current culture, e.g. 1.5 may be written as "1,5"
            // under a comma culture; reading relies on func_converti_string_to_db accepting that
            // form.
            xNodo.AppendChild(ParametriCalcolo.xml_write(ref xDoc));
            ((XmlElement)xNodo).SetAttribute("dxf_ug", dxf_ug.ToString());
            ((XmlElement)xNodo).SetAttribute("dxf_h_porta", dxf_h_porta.ToString());
            ((XmlElement)xNodo).SetAttribute("dxf_h_sottofinestra", dxf_h_sottofinestra.ToString());
            ((XmlElement)xNodo).SetAttribute("dxf_h_finestra", dxf_h_finestra.ToString());
            ((XmlElement)xNodo).SetAttribute("dxf_h_travi", dxf_h_travi.ToString());

            // The material archive container is written even when the archive is empty, so a saved
            // project always has this section.
            xN = xDoc.CreateElement("Archivio_Materiali_Muratura");
            xNodo.AppendChild(xN);
            foreach (clMateriale M in Archivio_Materiale_Muratura)
            {
                // Each material returns a markup string that is concatenated onto InnerXml. Every
                // += re-serializes and reparses the accumulated content, so the combined text must
                // be well-formed XML or the assignment throws. On reading, each child's InnerXml
                // is what clMateriale.xml_read receives.
                xN.InnerXml += M.xml_write();
            }

            // Conserva un nodo letto 
            if (xData != null)
            {
                try
                {
                    // The clone is added to the document node itself, not to xNodo. Any exception
                    // from the append is discarded, so the project element is still returned.
                    xDoc.AppendChild(xData.Clone());
                }
                catch { }
            }


            // The caller receives the project element still unattached to xDoc.
            return xNodo;
        }

        //lettura nodo XML
        public void xml_read(XmlNode xN)
        {
            // xR is reused for each child section looked up below (parameters, layer lists,
            // verifications, materials).
            XmlNode xR;

            //numero del progetto
            if (xN.Attributes.GetNamedItem("numero") != null)
            {
                try
                {
                    // The conversion is done by clFunctionsGen. If it throws, the user sees a
                    // message, numero keeps its previous value and reading goes on with the next
                    // attribute. Most string attributes below follow the same guard-try-message
                    // pattern.
                    this.numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //titolo
            if (xN.Attributes.GetNamedItem("descrizione") != null)
            {
                try
                {
                    // Read only when present, like every attribute here. A file without
                    // descrizione leaves the value set before the call, e.g. the text assigned by
                    // inizializza.
                    this.descrizione = xN.Attributes.GetNamedItem("descrizione").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //autore
            if (xN.Attributes.GetNamedItem("autore") != null)
            {
                try
                {
                    this.autore = xN.Attributes.GetNamedItem("autore").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //titolo1
            if (xN.Attributes.GetNamedItem("titolo") != null)
            {
                try
                {
                    this.titolo = xN.Attributes.GetNamedItem("titolo").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //titolo2
            if (xN.Attributes.GetNamedItem("titolo2") != null)
            {
                try
                {
                    this.titolo2 = xN.Attributes.GetNamedItem("titolo2").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //nome file
            if (xN.Attributes.GetNamedItem("filename") != null)
            {
                try
                {
                    this.filename = xN.Attributes.GetNamedItem("filename").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //cartella prj
            if (xN.Attributes.GetNamedItem("CDS_DirPrj") != null)
            {
                try
                {
                    this.CDS_DirPrj = xN.Attributes.GetNamedItem("CDS_DirPrj").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //cartella prj su A3D
            if (xN.Attributes.GetNamedItem("DirPrj") != null)
            {
                try
                {
                    this.DirPrj = xN.Attributes.GetNamedItem("DirPrj").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //cartella input A3D
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Input") != null)
            {
                try
                {
                    CDS_Stampe_Input = xN.Attributes.GetNamedItem("CDS_Stampe_Input").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //cartella output A3D
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Output") != null)
            {
                try
                {
                    CDS_Stampe_Output = xN.Attributes.GetNamedItem("CDS_Stampe_Output").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //cartella Servizio A3D
            if (xN.Attributes.GetNamedItem("CDS_Stampe_Servizio") != null)
            {
                try
                {
                    CDS_Stampe_Servizio = xN.Attributes.GetNamedItem("CDS_Stampe_Servizio").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //tipo pianta dxf
            if (xN.Attributes.GetNamedItem("dxf_pianta_tipo") != null)
            {
                try
                {
                    dxf_pianta_tipo = xN.Attributes.GetNamedItem("dxf_pianta_tipo").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //dxf fili
            if (xN.Attributes.GetNamedItem("dxf_Import_fili") != null)
            {
                try
                {
                    dxf_Import_fili = xN.Attributes.GetNamedItem("dxf_Import_fili").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }
            //file stampe importate

            if (xN.Attributes.GetNamedItem("stampe_import_file") != null)
            {
                try
                {
                    // Unlike most attributes, a failure here and in stampe_import_tipo below is
                    // discarded with no message, leaving the field unchanged.
                    stampe_import_file = xN.Attributes.GetNamedItem("stampe_import_file").Value;

                }
                catch (Exception ex)
                {

                }

            }
            //formato file in A3D 
            if (xN.Attributes.GetNamedItem("stampe_import_tipo") != null)
            {
                try
                {
                    stampe_import_tipo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("stampe_import_tipo").Value);
                }
                catch (Exception ex)
                {

                }
            }


            //se disponibile lettura dei parametri di calcolo
            xR = xN.SelectSingleNode("ParametriCalcolo");
            // The parameters node is searched under two element names: ParametriCalcolo first,
            // then ParCalcolo as a fallback.
            if (xR == null)
            {
                xR = xN.SelectSingleNode("ParCalcolo");
            }

            if (xR == null)
            {
                // A missing parameters node only produces a message. ParametriCalcolo keeps its
                // current values and the rest of the project still loads.
                MessageBox.Show("Impossibile leggere i parametri di calcolo del progetto");
            }
            else
            {
                // The existing ParametriCalcolo object fills itself from the node; no new instance
                // is created.
                ParametriCalcolo.xml_read(xR);
            }



            //parametri geometria

            //pareti
            if (xN.Attributes.GetNamedItem("layer_import_pareti") != null)
            {
                try
                {
                    // Layer name attributes for the geometry import are read with the same
                    // presence check and message on failure.
                    layer_import_pareti = xN.Attributes.GetNamedItem("layer_import_pareti").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            //fili
            if (xN.Attributes.GetNamedItem("layer_import_fili") != null)
            {
                try
                {
                    layer_import_fili = xN.Attributes.GetNamedItem("layer_import_fili").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //finestre
            if (xN.Attributes.GetNamedItem("layer_import_finestre") != null)
            {
                try
                {
                    layer_import_finestre = xN.Attributes.GetNamedItem("layer_import_finestre").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            //porte
            if (xN.Attributes.GetNamedItem("layer_import_porte") != null)
            {
                try
                {
                    layer_import_porte = xN.Attributes.GetNamedItem("layer_import_porte").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //pilastri
            if (xN.Attributes.GetNamedItem("layer_import_pilastri") != null)
            {
                try
                {
                    layer_import_pilastri = xN.Attributes.GetNamedItem("layer_import_pilastri").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //travi
            if (xN.Attributes.GetNamedItem("layer_import_travi") != null)
            {
                try
                {
                    layer_import_travi = xN.Attributes.GetNamedItem("layer_import_travi").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            //solai
            if (xN.Attributes.GetNamedItem("layer_import_solai") != null)
            {
                try
                {
                    layer_import_solai = xN.Attributes.GetNamedItem("layer_import_solai").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }



            //editor legge testo fili
            if (xN.Attributes.GetNamedItem("layer_import_fili_testo") != null)
            {
                try
                {
                    // Parsed with the same integer conversion as numero; a failure shows a message
                    // and leaves the previous value (0 on a new object).
                    layer_import_fili_testo = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("layer_import_fili_testo").Value);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }



            if (xN.Attributes.GetNamedItem("dxf_pianta_tipo") != null)
            {
                try
                {
                    dxf_pianta_tipo = xN.Attributes.GetNamedItem("dxf_pianta_tipo").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }

            if (xN.Attributes.GetNamedItem("dxf_Import_fili") != null)
            {
                try
                {
                    dxf_Import_fili = xN.Attributes.GetNamedItem("dxf_Import_fili").Value;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Impossibile caricare correttamente i dati del progetto.\n Errore in fase di lettura.\n\n" + ex.Message);
                }
            }


            // Without a dxf_import_layers node the current list is kept as is.
            xR = xN.SelectSingleNode("dxf_import_layers");
            if (xR != null)
            {
                // The list is replaced rather than added to, so reading into the same object twice
                // does not duplicate layer names.
                dxf_import_layers = new List<string>();
                foreach (XmlNode xL in xR.SelectNodes("layer"))
                {
                    // Text is trimmed before storing, e.g. a layer text of " MURI " is kept as
                    // "MURI".
                    dxf_import_layers.Add(xL.InnerText.Trim());
                }
            }

            xR = xN.SelectSingleNode("dxf_import_layers_FILI");
            if (xR != null)
            {
                // The wire layer list follows the same replace-when-present rule.
                dxf_import_layers_FILI = new List<string>();
                foreach (XmlNode xL in xR.SelectNodes("layer"))
                {
                    dxf_import_layers_FILI.Add(xL.InnerText.Trim());
                }
            }


            // The double attributes here are read silently: a missing attribute or a conversion
            // exception leaves the prior value, e.g. dxf_h_porta stays 220 on a new object.
            if (xN.Attributes.GetNamedItem("dxf_ug") != null)
            {
                try
                {
                    dxf_ug = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_ug").Value);
                }
                catch (Exception ex)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("dxf_h_porta") != null)
            {
                try
                {
                    dxf_h_porta = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_porta").Value);
                }
                catch (Exception ex)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("dxf_h_sottofinestra") != null)
            {
                try
                {
                    dxf_h_sottofinestra = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_sottofinestra").Value);
                }
                catch (Exception ex)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("dxf_h_finestra") != null)
            {
                try
                {
                    dxf_h_finestra = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_finestra").Value);
                }
                catch (Exception ex)
                {

                }
            }
            if (xN.Attributes.GetNamedItem("dxf_h_travi") != null)
            {
                try
                {
                    dxf_h_travi = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("dxf_h_travi").Value);
                }
                catch (Exception ex)
                {

                }
            }





            //carica le verifiche
            xR = xN.SelectSingleNode("Verifiche");

            // A present Verifiche node, even with no children, replaces the whole list; a missing
            // one keeps the current verifications.
            if (xR != null)
            {
                Verifiche = new List<clVerifica_Aggregati>();

                // Every child node yields one clVerifica_Aggregati, in document order.
                foreach (XmlNode xNN in xR.ChildNodes)
                {
                    clVerifica_Aggregati V = new clVerifica_Aggregati();
                    // Each verification is constructed fresh and filled by its own xml_read before
                    // being added, so no state is shared between entries.
                    V.xml_read(xNN);
                    Verifiche.Add(V);
                }
            }

            //carica gli archivi
            xR = xN.SelectSingleNode("Archivio_Materiali_Muratura");
            // The material archive is rebuilt only when its container exists; otherwise the
            // current archive stays.
            if (xR != null)
            {
                Archivio_Materiale_Muratura = new List<clMateriale>();
                foreach (XmlNode N in xR.ChildNodes)
                {
                    clMateriale M = new clMateriale();
                    // Each child's inner markup, not the child element itself, is handed to
                    // clMateriale.xml_read as a string.
                    M.xml_read(N.InnerXml);
                    Archivio_Materiale_Muratura.Add(M);
                }
            }
        }


    }

}
