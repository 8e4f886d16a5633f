namespace elraTro {
	using System;
	using System.Collections.Generic;
	
	using System.Windows.Forms;
	
	using System.Xml; // per usar xNode;
    
	


	/// <summary>
	/// Results of one check, stored as attributes of a single verifica element. Every attribute is
	/// optional on read.
	/// </summary>
	public class clVerifica_Aggregati
	{
		
		/// <summary> numero verifica </summary>
		public int numero = 0;
		
		/// <summary> status della verifica </summary>
		public double status = 0;
		
		/// <summary> stato limite della verifica (SLD=1, SLV=2) </summary>
		public int SL = 0;

		/// <summary> direzione incidente della verifica (x=1, y=2) </summary>
		public int direzione = 0;

		/// <summary> flag verifica attiva </summary>
		public int attiva = 0;

		/// <summary> piano in cui è trovato il taglio </summary>
		public int piano = 0;

		/// <summary> descrizione </summary>
		public string descrizione = "";

		/// <summary>
		/// Starts at -1 and keeps that value on load when its attribute is absent.
		/// </summary>
		public double csic_min = -1;
		
		public double csic_max = -1;
		
		/// <summary> minimo spost. inferiore piano indeformato </summary>
		public double dymin = 0;

		/// <summary> massimo spost. inferiore piano indeformato </summary>
		public double dymax = 0;

		/// <summary> minimo spost. superiore deltaaattivazione</summary>
		public double dumin = 0;

		/// <summary> massimo spost. superiore deltaaattivazione</summary>
		public double dumax = 0;

		/// <summary> flag controllo se una parete è andata in plasticizzazione</summary>
		public int plasticizzazione_totale = 0;

		/// <summary> rigidezzza massima </summary>
		public double Kmax = 0;

		/// <summary> rigidezzza minima verifica di pareti lente </summary>
		public double Kmina = 0;

		/// <summary> rigidezzza minima verifica di pareti veloci </summary>
		public double Kminb1 = 0;

		/// <summary> rigidezzza minima verifica di pareti veloci </summary>
		public double Kminb2 = 0;

		/// <summary> 1/rapporto fra le rigidezze Kmin/Kmax pareti lente </summary>
		public double Rt = 0;

		/// <summary> rapporto thid/dh limite pareti veloci </summary>
		public double Ruj = 0;

		/// <summary> rapporto thid/dh piano limite pareti veloci </summary>
		public double Ry = 0;

		
		/// <summary> rapporto thid/dh piano limite pareti veloci </summary>
		public double Rymax = 0;

		/// <summary> rapporto attivazione limite pareti veloci </summary>
		public double Rumin = 0;

		/// <summary> rigidezza di piano verifica </summary>
		public double Kstar = 0;

		/// <summary> rigidezza verifica </summary>
		public double Fystar = 0;

		/// <summary> spostamento elastico verifica </summary>
		public double dystar = 0;

		/// <summary> spostamento plastico verifica </summary>
		public double dustar = 0;
		
		/// <summary> drift di piano limite verifica </summary>
		public double drift_d = 0;

		
		/// <summary> Spostamento di piano dell'edificio per lo stato limite considerato </summary>
		public double Sde = 0;

		/// <summary> tempo di ritorno </summary>
		public double Tr = 0;

		/// <summary> accelerazione picco al suolo </summary>
		public double PGA = 0;

		/// <summary> capacity </summary>
		public double fik = 0;

		/// <summary> capacity normalizzata </summary>
		public double fik_norm = 0;

		/// <summary> capacity minima </summary>
		public double Fi = 0;
		
		/// <summary> coefficente per il calcolo dello spostamento massimo </summary>
		public double gamma1 = 0;

		/// <summary> duttilità di piano </summary>
		public double Epstar = 0;

		/// <summary> duttilità di piano rbint </summary>
		public double Kus = 0;

		/// <summary> momento di plasticizzazione globale </summary>
		public double Mus = 0;

		/// <summary> taglio di plasticizzazione globale </summary>
		public double Tus = 0;

		/// <summary> massa totale partecipante </summary>
		public double Mtot = 0;

		/// <summary> del/dh del sistema </summary>
		public double epsilon1 = 0;
		


		/// <summary>
		/// Counts are kept as double and saved under the short names npp and nppp. The areas are
		/// saved as App and Appp.
		/// </summary>
		public double num_pareti_partecipanti = 0;
		public double num_pareti_partec_pesato = 0;
		public double Area_pareti_partec = 0;
		public double Area_pareti_partec_pesata = 0;

		public List<double[]> Curva_SFDR = new List<double[]>();

		public string tag = "";

		public string bmp_curva = "";
		
		/// <summary>
        /// traduce i dati in un xmlNode
        /// </summary>
		public XmlNode xml_write(ref System.Xml.XmlDocument xDoc)
		{
			// The element is created in xDoc but not attached, so the caller must append it. Only
			// the attributes listed here are saved. piano, Kminb1 through epsilon1, Curva_SFDR and
			// bmp_curva keep their construction values after a load.
			XmlNode xN = xDoc.CreateElement("verifica");
			((XmlElement)xN).SetAttribute("numero", this.numero.ToString());
			((XmlElement)xN).SetAttribute("status", this.status.ToString());
			((XmlElement)xN).SetAttribute("attiva", this.attiva.ToString());
			((XmlElement)xN).SetAttribute("SL", this.SL.ToString());
			((XmlElement)xN).SetAttribute("direzione", this.direzione.ToString());
			((XmlElement)xN).SetAttribute("descrizione", this.descrizione);
			((XmlElement)xN).SetAttribute("tag", this.tag);
			((XmlElement)xN).SetAttribute("csic_min", this.csic_min.ToString());
			((XmlElement)xN).SetAttribute("csic_max", this.csic_max.ToString());

			((XmlElement)xN).SetAttribute("PGA", this.PGA.ToString());
			((XmlElement)xN).SetAttribute("Tr", this.Tr.ToString());
			((XmlElement)xN).SetAttribute("dymin", this.dymin.ToString());
			((XmlElement)xN).SetAttribute("dymax", this.dymax.ToString());
			((XmlElement)xN).SetAttribute("dumin", this.dumin.ToString());
			((XmlElement)xN).SetAttribute("dumax", this.dumax.ToString());
			((XmlElement)xN).SetAttribute("plasticizzazione_totale", this.plasticizzazione_totale.ToString());
			((XmlElement)xN).SetAttribute("Kmax", this.Kmax.ToString());
			((XmlElement)xN).SetAttribute("Kmina", this.Kmina.ToString());
			((XmlElement)xN).SetAttribute("Rt", this.Rt.ToString());
			((XmlElement)xN).SetAttribute("Ruj", this.Ruj.ToString());

			
			((XmlElement)xN).SetAttribute("npp", this.num_pareti_partecipanti.ToString());
			((XmlElement)xN).SetAttribute("nppp", this.num_pareti_partec_pesato.ToString());
			((XmlElement)xN).SetAttribute("App", this.Area_pareti_partec.ToString());
			((XmlElement)xN).SetAttribute("Appp", this.Area_pareti_partec_pesata.ToString());
			
			return xN;
		}

		/// <summary>
		/// If the attribute is missing, the given value comes back unchanged. If it is unreadable,
		/// a message naming the check is recorded and the given value is returned, so one bad
		/// attribute does not stop the load.
		/// </summary>
		private double leggi_db(XmlNode xN, string nome, double valore, List<string> errori)
		{
			if (xN.Attributes.GetNamedItem(nome) == null) return valore;
			try { return clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem(nome).Value); }
			catch (Exception) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); return valore; }
		}

		
		/// <summary>
        /// legge da file xml i dati della verifica
        /// </summary>
        public List<string> xml_read(XmlNode xN)
        {
            List<string> errori = new List<string>();

			// Read first because every error message below includes numero. It is reset to 0
			// before parsing, so a failed read leaves 0 and later messages report check 0. A
			// missing attribute keeps the current number.
			if (xN.Attributes.GetNamedItem("numero") != null)
			{
				numero = 0;
				try
				{
                    numero = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("numero").Value);
					
				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			// Each attribute follows the same pattern. If it is absent, the current value stays;
			// if it is unreadable, the value stays and a message is added.
			if (xN.Attributes.GetNamedItem("attiva") != null)
			{
				try
				{
                    attiva = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("attiva").Value);

                }
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}
			
			if (xN.Attributes.GetNamedItem("status") != null)
			{
				try
				{
                    status = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("status").Value);

                }
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("SL") != null)
			{
				try
				{
                    SL = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("SL").Value);

                }
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("piano") != null)
			{
				
			}

			if (xN.Attributes.GetNamedItem("direzione") != null)
			{
				try
				{
                    direzione = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("direzione").Value);

                }
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("PGA") != null)
			{
				try
				{
                    PGA = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("PGA").Value);

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("Tr") != null)
			{
				try
				{
                    Tr = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("Tr").Value);

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("csic_min") != null)
			{
				try
				{
                    csic_min = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("csic_min").Value);

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("csic_max") != null)
			{
				try
				{
                    csic_max = clFunctionsGen.func_converti_string_to_db(xN.Attributes.GetNamedItem("csic_max").Value);

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}



			// Same rules as above through leggi_db. The names must match those used by xml_write,
			// such as npp for num_pareti_partecipanti.
			dymin = leggi_db(xN, "dymin", dymin, errori);
			dymax = leggi_db(xN, "dymax", dymax, errori);
			dumin = leggi_db(xN, "dumin", dumin, errori);
			dumax = leggi_db(xN, "dumax", dumax, errori);
			Kmax = leggi_db(xN, "Kmax", Kmax, errori);
			Kmina = leggi_db(xN, "Kmina", Kmina, errori);
			Rt = leggi_db(xN, "Rt", Rt, errori);
			Ruj = leggi_db(xN, "Ruj", Ruj, errori);
			num_pareti_partecipanti = leggi_db(xN, "npp", num_pareti_partecipanti, errori);
			num_pareti_partec_pesato = leggi_db(xN, "nppp", num_pareti_partec_pesato, errori);
			Area_pareti_partec = leggi_db(xN, "App", Area_pareti_partec, errori);
			Area_pareti_partec_pesata = leggi_db(xN, "Appp", Area_pareti_partec_pesata, errori);

			if (xN.Attributes.GetNamedItem("plasticizzazione_totale") != null)
			{
				try
				{
					plasticizzazione_totale = clFunctionsGen.func_converti_string_to_int(xN.Attributes.GetNamedItem("plasticizzazione_totale").Value);

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			// Text attributes are taken as they are, with no conversion.
			if (xN.Attributes.GetNamedItem("tag") != null)
			{
				try
				{
					tag = xN.Attributes.GetNamedItem("tag").Value;

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			if (xN.Attributes.GetNamedItem("descrizione") != null)
			{
				try
				{
					descrizione = xN.Attributes.GetNamedItem("descrizione").Value;

				}
				catch (Exception ex) { errori.Add("impossibile leggere i dati della verifica " + numero.ToString()); };
			}

			// An empty list means no attribute failed to convert. Messages can repeat, one per
			// failure, all with the same text.
			return errori;


        }


		
		
	}

}
