/*
 * Reads the table of timber load combinations from a CDS output print saved as RTF, and writes it
 * into the OUTPUT section of the CDS data XML file. file_RTF_txt loads the RTF into RTB1 and
 * writes RTB1's plain text to a temporary file. file_carica_dati_CDS_output calls it, then scans
 * that text line by line for the print headed with STAMPA PROGETTO S.L.U., AZIONI and LEGNO, and
 * turns each tab-separated row of its table into a combinazione element. Both methods may set the
 * shared fields fileDat and fileRTF, and fileRTF is stored as an attribute on the OUTPUT node.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;//invalidate()
using System.Collections;//ArrayList class
using System.IO;
using System.Globalization;//Number Format Info
using System.Xml;

using System.Management;
using DW.RtfWriter;

using VDProLib5;
using AxVDProLib5;
using XtremePropertyGrid;

namespace elraTro
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Returns true once the RTF has been loaded. Empty arguments fall back to fields: an empty
		/// filetxt becomes fileDat, which itself gets a random name such as DirTmp\123456.dat when
		/// empty, and an empty fileRTFloc becomes fileRTF.
		/// </summary>
		bool file_RTF_txt(string fileRTFloc, string filetxt)    
		{
			
			object locker = new Object();
			
			Random rnd = new Random();
			
			if (fileDat=="")
			{
				fileDat = Path.Combine(DirTmp, rnd.Next() + ".dat");
				
			}
			
			if (filetxt=="")
			{
				filetxt = fileDat;
			}
			
			
			if (fileRTFloc=="")
			{
				fileRTFloc = fileRTF;
			}
			
			
			System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			
			
			//per evitare situazioni di conflitto
			lock (locker)
			{
				
				// Makes sure the text file exists, holding one empty line, before it is
				// overwritten below.
				if (!(File.Exists(filetxt)))
				{
					StreamWriter wr = File.CreateText(filetxt);
					
					using( wr)
					{
						wr.WriteLine("");
						wr.Close();
						wr.Dispose();
					}
				}
				
				
				
				
				bool importato= false;
				
				// A missing RTF ends the method here with false, before any dialog or message.
				if (!(File.Exists(fileRTFloc)))
				{
					return false;
				}
				
				if (!(File.Exists(fileRTFloc)) || fileRTFloc=="" )
				{
					OpenFileDialog1.Filter = "RTF(*.rtf)|*.rtf";
					OpenFileDialog1.FileName = "";
					OpenFileDialog1.InitialDirectory =  DirPrjCDS;
					
					OpenFileDialog1.ShowDialog();
					fileRTF = OpenFileDialog1.FileName;
					if (fileRTFloc=="")
						return false;
				}
				
				
				if(!(File.Exists(fileRTFloc)))
				{
					MessageBox.Show("File RTF " + fileRTFloc+" inesistente!");
					return false;
				}
				
				
				try
				{
					
					// Any load failure, such as the file being held open by another program, shows
					// a warning and returns false.
					RTB1.LoadFile(fileRTFloc);
					importato = true;
					
				}catch(Exception)
				{
					MessageBox.Show("Attenzione! non è possibile caricare il file di stampe CDS. \n Chiudere il file (se aperto da un'altra applicazione) e riprovare");
					return false;
				}
				
				
				
				//finalmente scrivo il file di testo!!!!
				
				
				StreamReader rdr = new StreamReader(filetxt);
				
				using (rdr)
				{
				}
				
				try
				{
					// append is false, so the text file is replaced with the plain text of RTB1.
					using (  StreamWriter wrt = new StreamWriter(filetxt, false))
					{
						wrt.Write(RTB1.Text);
					}
					
					importato = true;
				}
				catch (Exception ss)
				{
					// A write error only shows its message; importato is already true from the
					// load, so the method still returns true.
					MessageBox.Show(ss.Message);
					
				}
				
				
				return importato;
				
			}//fine lock  locker
			
			
			
		}
		
		
		
		
		void file_carica_dati_CDS_output()
		{
			
			
			
			string fileRTFOutput_txt;
			
			// The names are fixed: with DirTmp as C:\tmp, fileDat is C:\tmp\dati.dat and the text
			// file is C:\tmp\dati_output.dat.
			fileDat = Path.Combine(DirTmp, "dati.dat");
			fileRTFOutput_txt = fileDat.Replace(".dat", "_output.dat");
			
			tsMsgBottom.Visible = true;
			tsMsgBottom.Text = "lettura dati dalle stampe di output CDS - " + fileRTFOutput + " in corso....";
			this.Cursor = Cursors.WaitCursor;
			
			
			// fileRTF is set before the conversion, so this is the path written on the OUTPUT node
			// later.
			fileRTF = fileRTFOutput;
			
			// If the conversion fails, no XML is read or written.
			if (!(file_RTF_txt(fileRTFOutput, fileRTFOutput_txt)))
			{
				
				return;
			}
			
			
			string filetxt = fileRTFOutput_txt;
			if (!(File.Exists(filetxt)))
			{
				MessageBox.Show("Impossibile leggere il file " + filetxt, "warning");
				return;
			}
			
			StreamReader reader;
			
			using (reader = new StreamReader(filetxt))
			{
				reader.Close();
				reader.Dispose();
			}
			
			try
			{
				reader = new StreamReader(filetxt);
				
			}
			catch (Exception ee)
			{
				MessageBox.Show("impossibile aprire il file di testo per dati output CDS. \n" + ee.Message);
			}
			
			string rec = "";
			string[] values;
			
			string UM="";
			
			bool leggi = true;
			int start_pos = 0;
			
			//apro il file XML che contiene i dati
			
			string filename = fileXML_CDS;           // XML file name
			XmlDocument doc = new XmlDocument();
			
			// crea_xmlDatiCDS is expected to create fileXML_CDS; the second check stops here if it
			// did not.
			if (File.Exists(filename)==false)
			{
				
				crea_xmlDatiCDS();
				
			}
			
			if (File.Exists(filename)==false)
			{
				MessageBox.Show("Impossibile creare il file di dati CDS");
				return;
				
			}
			
			doc.Load(filename);
			
			
			XmlNode nodeRoot = doc.SelectSingleNode("ROOT");
			
			if (nodeRoot==null)
			{
				nodeRoot = doc.CreateElement("ROOT");
				doc.AppendChild(nodeRoot);
			}
			
			
			
			// Any previous OUTPUT section is dropped so each run writes it from scratch, leaving
			// other children of ROOT intact.
			XmlNode n_CDS = nodeRoot.SelectSingleNode("OUTPUT");
			if (n_CDS!=null)
			{
				nodeRoot.RemoveChild(n_CDS);
				
			}
			
			
			n_CDS = doc.CreateElement("OUTPUT");
			nodeRoot.AppendChild(n_CDS);
			
			
			
			//imposto il percorso del file RTF
			((XmlElement)n_CDS).SetAttribute("fileRTF", fileRTF );
			
			string v;
			
			
			int idurata=0;
			
			//ciclo per tutte le righe nel file
			this.Cursor = Cursors.WaitCursor;
			v="";
			int num_rows = RTB1.Lines.GetLength(0);
			int num_currentrow=0;
			
			
			try
			{
				rec = reader.ReadLine();
				num_currentrow++;
				
				// Lines are skipped until one contains all three heading strings. leggi is never
				// cleared, so the loops below end only by break or return.
				while (rec!=null)
				{
					
					if (rec.Contains( "STAMPA PROGETTO S.L.U.") && rec.Contains("AZIONI") && rec.Contains("LEGNO"))
					{
						
						int n;
						
						n=0;
						
						XmlNode n_comb_dur;
						
						// Reuses the DURATA_CARICO_COMBINAZIONI node but empties it, so rows never
						// pile up across runs.
						n_comb_dur = n_CDS.SelectSingleNode("DURATA_CARICO_COMBINAZIONI");
						if (n_comb_dur!=null)
						{
							n_comb_dur.InnerXml="";
						}else
						{
							n_comb_dur = doc.CreateElement("DURATA_CARICO_COMBINAZIONI");
							n_CDS.AppendChild(n_comb_dur);
						}
						
						XmlNode n_com;
						
						UM = "";
						//cerco la riga di intestazione con "n.ro"
						while (leggi == true)
						{
							
							rec = reader.ReadLine();
							num_currentrow++;
							
							// Reaching end of file here returns at once, so the XML is not saved
							// and the text file is kept.
							if (rec == null)
							{
								return;
								
							}
							
							// The header is matched case-insensitively, and its unit decides UM: a
							// header containing Kg/cmq gives kg/cmq, any other header leaves UM
							// empty.
							if (rec.ToLower().Contains( "n.ro")== true)
							{
								if (rec.ToLower().Contains("kg/cmq")== false)
								{
									
									UM="";
									break;
								}
								else
								{
									UM = "kg/cmq";
									break;
									
								}
								
								
								
							}
							
							
							
							
							
						}
						
						((XmlElement)n_comb_dur).SetAttribute("UM",UM );
						
						
						//leggo la prima riga di dati
						rec = reader.ReadLine();
						num_currentrow++;
						
						if (rec == null)
						{
							return;
							
						}
						
						
						values = rec.Split('\t');
						
						
						n = 0;
						
						// A blank first cell means the row starts with a tab, so every column
						// index shifts by one.
						if (values[0].Trim()=="")
						{
							n =1;
							
						}
						
						
						
						while (leggi)
						{
							// Columns n to n+9 are read, so a row needs n+10 cells: 10 normally,
							// or 11 with the leading tab.
							if (values.Length < n+10)
							{
								break;
							}
							
							//aggiungo valore al nodo XML
							n_com = doc.CreateElement("combinazione");
							
							// Column n+2 gives numero and n+3 the duration text. Empty material,
							// class and coefficient cells leave their attribute out.
							n_comb_dur.AppendChild(n_com);
							
							((XmlElement)n_com).SetAttribute( "numero", values[n+2].Trim());
							((XmlElement)n_com).SetAttribute( "durata", values[n+3].Trim());
							
							
							//imposto il materiale
							v = values[n].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "materiale", v);
							}
							
							//imposto la classe di servizio
							v = values[n+1].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "classe_servizio",v);
							}
							
							
							
							//imposto la classe di durata  
							v = values[n+3].ToLower().Trim(); 
							// lunga gives 1, media 2, breve 3, istant 4, anything else 0. The
							// tests run in that order and a later match overrides, so " Media "
							// lowercases to media and gives 2.
							idurata=0;
							if (v.Contains("lunga")==true)
							{
								idurata= 1;
							}
							if (v.Contains("media")==true)
							{
								idurata= 2;
							}
							if (v.Contains("breve")==true)
							{
								idurata= 3;
							}
							if (v.Contains("istant")==true)
							{
								idurata= 4;
							}
							
							((XmlElement)n_com).SetAttribute( "idurata", idurata.ToString());
							
							
							
							//impostazione coefficienti
							v = values[n+4].Trim();
							// kmod, gamma, fmd, fcd, ftd and fvd come from columns n+4 to n+9 in
							// that order.
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "kmod", v);
							}
							
							
							v = values[n+5].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "gamma", v);
							}
							
							
							v = values[n+6].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "fmd", v);
							}
							
							v = values[n+7].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "fcd", v);
							}
							
							v = values[n+8].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "ftd", v);
							}
							
							v = values[n+9].Trim();
							if (v != "")
							{
								((XmlElement)n_com).SetAttribute( "fvd", v);
							}
							
							
							rec = reader.ReadLine();
							num_currentrow++;
							if (rec == null)
							{
								break;
							}
							
							
							values = rec.Split('\t');
							
							// A row with fewer than 9 cells ends the table. A row with 9 or 10
							// cells passes here, but the n+10 test at the top of the loop then
							// stops it.
							if (values.Length <9)
							{
								
								//finita lettura tabella!!!!
								break;
								
							}	
							
						}
						
						
						//esco dal ciclo principale!!!!!
						if (leggi == true)
						{
							// Only the first matching print section is read; the scan stops after
							// its table.
							break;
						}
						
					}
					
					
					if (rec==null)
						break;
					
					
					rec = reader.ReadLine();
					num_currentrow++;
					if (rec == null)
						break;
					
					
				}// fine ciclo principale!
			}
			catch (Exception ee)
			{
				// A read error is shown, then the reader is closed and the partly filled XML is
				// still saved below.
				MessageBox.Show("Errore nella lettura dei dati CDS. \n " + ee.Message);
			}finally
			{
				reader.Close();
				reader.Dispose();
				
			}
			
			
			try
			{
				doc.Save(filename);
				
			}
			catch(Exception eee)
			{
				MessageBox.Show("Impossibile salvare il file Output CDS\n" + eee.Message);
			}
			
			
			this.Cursor = Cursors.Default;
			
			using (reader = new StreamReader(filetxt))
			{
				reader.Close();
				reader.Dispose();
				
			}
			
			try
			{
				// Delete failures are ignored, leaving the text file in DirTmp.
				File.Delete(filetxt);
			}
			catch
			{
				
			}
			
		}
		
		
	}
}
