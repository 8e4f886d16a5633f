using System;
using VDProLib5;
using System.Xml;
using System.Windows.Forms;

namespace elraTro
{
    //copertura in legno
    //struttura di una copertura
    //Copertura su pianta
    //Capriata su pianta (Appoggi delle capriate)
    //Piano orizziontale: Colmo
    //Piano verticale: Arcarecci
    public class clCoperturaLegno
    {
        //DATAMEMBER: var principali
        public int numero; //numero della copertura
        public string descrizione;
        /// <summary>
        /// Derived from numero, so numero 3 gives "copertura-3". The setter discards its value, so
        /// only numero changes it.
        /// </summary>
        public string blkname { get { return "copertura-" + numero.ToString(); } set { } }
        public clCapriata capriata = new clCapriata();
        public double capriata_passo = 200; //passo delle capriate in cm
        /// <summary>
        /// Only 1 adds truss weight in calcola_peso_proprio.
        /// </summary>
        public int capriata_esiste = 1; //seve a definire se la capriata è presente 
        public int capriate_numero = 1; //n.ro di capriate in totale ancge se alcune possono essere tagliate a una falda
        public int spingente = 0; //0-spinte, l'entrata appoggia sulla spalla della muratura, 1-spingente, l'entrata appoggia sull'orditura del tetto

        public int pareteIn; //0-appoggio su parete, 1-appoggio su pilastri 
        public int pareteFin = 0; //0-appoggio su parete, 1-appoggio su pilastri 
        public double larghezza = 600; //larghezza della copertura in cm
        public double lunghezza = 500; //lunghezza della copertura in cm
        public double H = 200;//altezza mura d'imposta del tetto
        /// <summary>
        /// 0 drops the extra right-side purlin when there is no ridge beam, and weighs only
        /// right-side purlins.
        /// </summary>
        public int tipo = 1; //la rispettiva serie di cod_tipo in cat_trave
        public double alfa_falda_diretta = 15;//inclinazione falda principale in gradi sessagesimali
        public clTrave arcareccio = new clTrave();//travi perpendicolari alla direzione lunghezza che si appoggiano alle capriate
        public double arcarecci_passo = 120; //interasse degli arcarecci in cm
        public double arcarecci_sporgenza = 60; //arcarecci_sporgenza  in alto incidenza delle capriate
        /// <summary>
        /// Both calcola methods recompute it as sx + dx, while xml_read loads the saved value as
        /// is.
        /// </summary>
        public int arcarecci_numero = 6; //numero degli arcarecci in totale in II+,ecc
        public int arcarecci_numero_sx = 3; //numero degli arcarecci in lato sx
        public int arcarecci_numero_dx = 3; //numero degli arcarecci in lato dx
        public double dxIn_capriata; //copertura in alto incidenza delle capriate
        public double dz; //copertura in altezza incidenza delle capriate da margiglione a martello

        public double arcarecci_dz; //copertura in altezza incidenza delle capriate da margiglione a martello
        public double arcarecci_dxin; //copertura in alto incidenza delle capriate
        public clTrave colmo = new clTrave();
        public double colmo_dz = 0;
        public int colorIndex = 5;
        /// <summary>
        /// It is not written to or read from XML.
        /// </summary>
        public VDProLib5.vdLayer layer;
        public bool colorbylayer = false; //dice se il colore è propriò o preso dal layer
        public double colorTransparency= 0.2; //grado di trasparenza
        


        public double Peso = 0; //peso della copertura in Kg (non include il peso delle diaframmi o parti verticali)
        public double sovr_pp; //carico a metro quadrato per il peso della struttura
        public double sovr_pemanente; //carico a metro quadrato per il peso della struttura
        public double sovr_var; //carico a metro quadrato per il carico vari
        public double sovr_var_psi; //coefficiente psi definitivo
        public double sovr_neve; //carico a metro quadrato per la neve
        public int sovr_NCatCar; //categoria per il definitivo dei carico variabile
        public double sovr_add_conc; //carico concentrato nel caso di un peso non definito che agisce in un definito punto
        public double ecc_appoggio;//eccentricità dell'applicazione del carico
        public double L_appoggio;//eccentricità dell'applicazione del carico

        public double massa_sismica = 0; //espressa in kg
        public double perc_msismica = 1; //espressa percentuale espressa 0.25-0.50-0.75-1 della massa sismica
        
        public double alfadx; //angolo di inclinazione della falda destra  in gradi sessagesimali
        public double alfasx; //angolo di inclinazione della falda sinistra  in gradi sessagesimali
        public double Lfalda_dx; //lunghezza in proiezione orizzontale della falda destra
        public double Lfalda_sx; //lunghezza in proiezione orizzontale della falda sinistra
        public double dLfalda = 0; //differenza di linghezza delle falde per il calcolo della pendenza del tetto
        public double Area_tot; //area totale della copertura proiettata
        public double Fv = 0, Fo = 0; //perimetri verticale e orizzontale
        //-------------pubblic methods-------------------
        public void inizializza()
        {
            // The truss is replaced with defaults and its data is lost. colmo and arcareccio keep
            // theirs and only get the names xml_read matches on.
            capriata = new clCapriata();
            colmo.nome = "colmo";
            arcareccio.nome = "arcareccio";
        }

        public double Area_totOld
        {
            get {
                // cm × cm / 10000 gives m²: slopes of 300 + 300 with lunghezza 500 give 600 × 500
                // / 10000 = 30. The setter ignores its value.
                return ((Lfalda_sx + Lfalda_dx) * lunghezza/10000);
            }
           set {
           }
        }
        //calcolo il numero di arcarecci in base alla lunghezza della falda
        public void calcola_num_arcarecci_da_passo() {
            
            int ind=0;
            
            
            double semifalda=0;
            //-----------------CALCOLO PER falda sinistra-------------
            semifalda = Lfalda_sx/ arcarecci_passo;
            if (semifalda - Math.Floor(semifalda) > (arcareccio.b / arcarecci_passo))
            {
                ind = 0;
            }


            arcarecci_numero_sx = clFunctionsGen.func_converti_string_to_int(Math.Ceiling(semifalda).ToString()) + ind;
            //senza colmo aggiungo un arcareccio
            if ((colmo.esiste==0)) {
                arcarecci_numero_sx = arcarecci_numero_sx+ 1;
            }


            //-----------------CALCOLO PER falda destra-------------
            semifalda = Lfalda_dx / arcarecci_passo;
            ind = 0;
            if (semifalda - Math.Floor(semifalda) > (arcareccio.b / arcarecci_passo))
            {
                ind = 0;
            }
            
            arcarecci_numero_dx = clFunctionsGen.func_converti_string_to_int(Math.Ceiling(semifalda).ToString()) + ind;
            //senza colmo aggiungo un arcareccio
            if ((colmo.esiste == 0)&&(tipo!=0))
            {
                arcarecci_numero_dx = arcarecci_numero_dx + 1;
            }

            arcarecci_numero = arcarecci_numero_dx + arcarecci_numero_sx;
        }


        //aggiorna il valore della var Peso
        public void calcola_peso_proprio()
        {
            if ((sovr_pp > 0) && (Area_tot > 0))
            {
                Peso = sovr_pp * Area_tot;
            }

            // It must be refreshed before colmo_numero copies it, so the purlin multiplier matches
            // the current sides.
            arcarecci_numero = arcarecci_numero_dx + arcarecci_numero_sx;

            double Pesoarcareccio = 0, Pesocolmo = 0;
            int colmo_numero = arcarecci_numero;
            
            // The ridge beam's gamma also weighs the truss and the purlins.
            double gamma = colmo.materiale.gamma;
            double cap_num = capriate_numero;
            double tmp;

            // Volumes are in cm³, and dividing by 1000000 gives m³, multiplied by gamma. A 200000
            // cm³ truss with gamma 500 and 5 trusses gives 0.2 × 500 × 5 = 500.
            Pesoarcareccio = arcareccio.Volume;


            Pesocolmo = colmo.Volume;
            Peso = 0;
            //peso della capriata
            if (capriata_esiste == 1)
            {
                // capriata.Volume counts only members with esiste == 1.
                Peso = Peso + (capriata.Volume / 1000000) * gamma * cap_num;
            }
            //peso degli arcarecci
            if (arcareccio.esiste == 1)
            {
                
                tmp = (Pesoarcareccio / 1000000) * gamma * colmo_numero;
                // Type 0 counts only right-side purlins.
                if (tipo==0) {
                    tmp = (Pesoarcareccio / 1000000) * gamma * arcarecci_numero_dx;
                }
                Peso = Peso + tmp;
                
            }
            //peso del colmo
            if (colmo.esiste == 1)
            {
                // One ridge beam per roof.
                Peso = Peso + (Pesocolmo / 1000000) * gamma * 1;
            }
        }

        //--------------XML INPUT OUTPUT------------------------------


        //scrive su un xml la classe
        public string xml_write()
        {
            
            string xml = "";
            //copertura
            xml = "<CoperturaLegno numero='" + numero.ToString() + "'>";
            
            xml = xml + "<numero>" + numero.ToString() + "</numero>";
            xml = xml + "<descrizione>" + System.Security.SecurityElement.Escape(descrizione) + "</descrizione>";

            xml = xml + "<tipo>" + tipo + "</tipo>";

            // Truss members nest inside <capriata>, so the root-level "trave" lookup in xml_read
            // finds only arcareccio and colmo.
            xml = xml + capriata.xml_write();

            xml = xml + "<capriata_passo>" + capriata_passo.ToString() + "</capriata_passo>";
            xml = xml + "<capriata_esiste>" + capriata_esiste.ToString() + "</capriata_esiste>";
            xml = xml + "<capriate_numero>" + capriate_numero.ToString() + "</capriate_numero>"; 
            xml = xml + "<spingente>" + spingente.ToString() + "</spingente>";
            xml = xml + "<alfa_falda_diretta>" + alfa_falda_diretta.ToString() + "</alfa_falda_diretta>";
            xml = xml + "<pareteIn>" + pareteIn.ToString() + "</pareteIn>";
            xml = xml + "<pareteFin>" + pareteFin.ToString() + "</pareteFin>";
            // Doubles are written with the current culture. Reading passes the text through
            // frmMain.kf_format_str_number first.
            xml = xml + "<larghezza>" + larghezza.ToString() + "</larghezza>";
            xml = xml + "<lunghezza>" + lunghezza.ToString() + "</lunghezza>";
            xml = xml + "<H>" + H.ToString() + "</H>";
            
            xml = xml + "<dxIn_capriata>" + dxIn_capriata.ToString() + "</dxIn_capriata>";
            xml = xml + "<dz>" + dz.ToString() + "</dz>";
            
            // The name is set before writing because xml_read picks the beam by nome, compared
            // lower-cased.
            arcareccio.nome = "arcareccio";
            xml = xml + arcareccio.xml_write();
            
            xml = xml + "<arcarecci_passo>" + arcarecci_passo.ToString() + "</arcarecci_passo>";
            xml = xml + "<arcarecci_dxin>" + arcarecci_dxin.ToString() + "</arcarecci_dxin>";
            
            xml = xml + "<arcarecci_dz>" + arcarecci_dz.ToString() + "</arcarecci_dz>";
            xml = xml + "<arcarecci_sporgenza>" + arcarecci_sporgenza.ToString() + "</arcarecci_sporgenza>";
            xml = xml + "<arcarecci_numero>" + arcarecci_numero.ToString() + "</arcarecci_numero>";
            xml = xml + "<arcarecci_numero_sx>" + arcarecci_numero_sx.ToString() + "</arcarecci_numero_sx>";
            xml = xml + "<arcarecci_numero_dx>" + arcarecci_numero_dx.ToString() + "</arcarecci_numero_dx>";
            
            colmo.nome = "colmo";
            xml = xml + "<colmo_dz>" + colmo_dz.ToString() + "</colmo_dz>";
            xml = xml + colmo.xml_write();
            
            xml = xml + "<colorIndex>" + colorIndex.ToString() + "</colorIndex>";
            // bool.ToString gives "True" or "False", which bool.Parse accepts on reading.
            xml = xml + "<colorbylayer>" + colorbylayer.ToString() + "</colorbylayer>";
            xml = xml + "<colorTransparency>" + colorTransparency.ToString() + "</colorTransparency>"; 
            
            // Peso is saved as computed. Area_tot, blkname and layer are not saved.
            xml = xml + "<Peso>" + Peso.ToString() + "</Peso>";
            xml = xml + "<sovr_pp>" + sovr_pp.ToString() + "</sovr_pp>";
            xml = xml + "<sovr_pemanente>" + sovr_pemanente.ToString() + "</sovr_pemanente>";
            xml = xml + "<sovr_var>" + sovr_var.ToString() + "</sovr_var>";
            xml = xml + "<sovr_var_psi>" + sovr_var_psi.ToString() + "</sovr_var_psi>";
            xml = xml + "<sovr_neve>" + sovr_neve.ToString() + "</sovr_neve>";
            xml = xml + "<sovr_NCatCar>" + sovr_NCatCar.ToString() + "</sovr_NCatCar>";
            xml = xml + "<sovr_add_conc>" + sovr_add_conc.ToString() + "</sovr_add_conc>";
            xml = xml + "<ecc_appoggio>" + ecc_appoggio.ToString() + "</ecc_appoggio>";
            xml = xml + "<L_appoggio>" + L_appoggio.ToString() + "</L_appoggio>";
            
            xml = xml + "<massa_sismica>" + massa_sismica.ToString() + "</massa_sismica>";
            //tipo tetto
            
            xml = xml + "<alfadx>" + alfadx.ToString() + "</alfadx>";
            xml = xml + "<alfasx>" + alfasx.ToString() + "</alfasx>";
            xml = xml + "<Lfalda_dx>" + Lfalda_dx.ToString() + "</Lfalda_dx>";
            xml = xml + "<Lfalda_sx>" + Lfalda_sx.ToString() + "</Lfalda_sx>";
            xml = xml + "<dLfalda>" + dLfalda.ToString() + "</dLfalda>";
            xml = xml + "<Fv>" + Fv.ToString() + "</Fv>";
            xml = xml + "<Fo>" + Fo.ToString() + "</Fo>";
            xml = xml + "<perc_msismica>" + perc_msismica.ToString() + "</perc_msismica>";
            xml = xml + "</CoperturaLegno>";
            return xml;
        }

        //------------leggo i dati e li aggiungo alla classe
        public void xml_read(string xml)
        {


            // Expects the children of <CoperturaLegno> (its InnerXml), not the element itself. The
            // <X> wrapper becomes FirstChild, and every path below is a direct child of it.
            XmlDocument xd = new XmlDocument();
            xml = "<X>" + xml + "</X>";
            //---------------------------
            xd.LoadXml(xml);
            // A missing required node gives null from SelectSingleNode and a
            // NullReferenceException. Null-checked nodes keep their current value when absent:
            // tipo, alfa_falda_diretta, colmo_dz, sovr_pp, dLfalda, perc_msismica, Fv, Fo.
            XmlNode xn = xd.FirstChild;
            //si limiti ad estrarre le variabli
            this.numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("numero").InnerText);
            this.descrizione = xn.SelectSingleNode("descrizione").InnerText;
            //più recente
            if (xn.SelectSingleNode("tipo")!=null)
            {
                this.tipo = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("tipo").InnerText);
            }
            
            this.capriata.xml_read(xn.SelectSingleNode("capriata").InnerXml);

            this.capriata_passo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("capriata_passo").InnerText));
            this.capriata_esiste = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("capriata_esiste").InnerText);
            this.capriate_numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("capriate_numero").InnerText);
            this.spingente = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("spingente").InnerText);

            this.pareteIn = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("pareteIn").InnerText); 
            this.pareteFin = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("pareteFin").InnerText); 
            this.larghezza = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("larghezza").InnerText));
            this.lunghezza = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("lunghezza").InnerText));
            this.H = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("H").InnerText));

            this.dxIn_capriata = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("dxIn_capriata").InnerText));
            this.dz = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("dz").InnerText));
            this.larghezza = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("larghezza").InnerText));

            if (xn.SelectSingleNode("alfa_falda_diretta") != null)
            {
                this.alfa_falda_diretta = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfa_falda_diretta").InnerText));
            }


            //aggancio il sottonodo che descrive la trave
            XmlNodeList hhh = xn.SelectNodes("trave");
            // Only "colmo" and "arcareccio" are taken, any case. Others are ignored, and a missing
            // one keeps the current instance.
            clTrave trav = new clTrave();

            foreach (XmlNode xn2 in hhh)
            {
                trav = new clTrave();
                trav.xml_read(xn2.InnerXml);
                if (trav.nome.ToLower() == "colmo")
                {
                    //colmo
                    this.colmo = trav;
                }
                if (trav.nome.ToLower() == "arcareccio")
                {
                    //arcareccio
                    this.arcareccio = trav;

                }
            }

            this.arcarecci_passo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("arcarecci_passo").InnerText));
            this.arcarecci_sporgenza = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("arcarecci_sporgenza").InnerText));
            this.arcarecci_numero_sx = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("arcarecci_numero_sx").InnerText);
            this.arcarecci_numero_dx = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("arcarecci_numero_dx").InnerText);
            // The saved total is loaded, not recomputed from sx and dx.
            this.arcarecci_numero = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("arcarecci_numero").InnerText);
            this.arcarecci_dxin = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("arcarecci_dxin").InnerText));
            this.arcarecci_passo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("arcarecci_passo").InnerText));
            if (xn.SelectSingleNode("colmo_dz") != null)
            {
                this.colmo_dz = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("colmo_dz").InnerText));
            }
            



            this.colorIndex = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("colorIndex").InnerText);
            // bool.Parse accepts only true or false in any case, otherwise FormatException.
            this.colorbylayer = bool.Parse(xn.SelectSingleNode("colorbylayer").InnerText);
            this.colorTransparency = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("colorTransparency").InnerText));

            // Peso comes back as saved, not recomputed from the members.
            this.Peso = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Peso").InnerText));
            if (xn.SelectSingleNode("sovr_pp")!=null)
            {
                this.sovr_pp = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_pp").InnerText));
            }
            
            this.sovr_pemanente = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_pemanente").InnerText));
            this.sovr_add_conc = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_add_conc").InnerText));
            this.sovr_NCatCar = clFunctionsGen.func_converti_string_to_int(xn.SelectSingleNode("sovr_NCatCar").InnerText);
            this.sovr_neve = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_neve").InnerText));
            this.sovr_var = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_var").InnerText));
            this.sovr_var_psi = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("sovr_var_psi").InnerText));
            this.ecc_appoggio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("ecc_appoggio").InnerText));
            this.L_appoggio = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("L_appoggio").InnerText));

            this.massa_sismica = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("massa_sismica").InnerText));

            this.alfadx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfadx").InnerText));
            this.alfasx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfasx").InnerText));
            this.Lfalda_dx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Lfalda_dx").InnerText));
            this.Lfalda_sx = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Lfalda_sx").InnerText));
            //nel nuovo è stato aggiunto
            if (xn.SelectSingleNode("dLfalda") != null)
            {
                this.dLfalda = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("dLfalda").InnerText));
            }
            
            //------------------memberwise read----------
            if (xn.SelectSingleNode("perc_msismica") != null)
            {
                this.perc_msismica = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("perc_msismica").InnerText));
            }

            if (xn.SelectSingleNode("alfa_falda_diretta") != null)
            {
                this.alfa_falda_diretta = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("alfa_falda_diretta").InnerText));
            }
            if (xn.SelectSingleNode("Fv") != null)
            {
                this.Fv = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Fv").InnerText));
            }
            if (xn.SelectSingleNode("Fo") != null)
            {
                this.Fo = clFunctionsGen.func_converti_string_to_db(frmMain.kf_format_str_number(xn.SelectSingleNode("Fo").InnerText));
            }



        }
        //FINE DELLA CLASSE------------------------------
    }

}
