/*
 * Turns an XML print description into an RTF report and writes it to disk. stampa_xml_addText
 * builds the <testo> elements that describe paragraphs. stampa_rtf_crea_doc walks the header and
 * the children of the print node and passes each one to stampa_rtf_insert_testo,
 * stampa_rtf_insertImg or stampa_rtf_tabella. stampa_report_RTF_XML then chooses a target file and
 * saves through save_doc_stampa on a worker thread. Stampa.Wimg is set while the document is built
 * and caps image width later in the same pass. GlobRtfDoc and GlobRtfDoc_filename carry the
 * document and path to the saving thread, so both must be assigned before that thread starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml;

namespace elraTro
{
	public partial class frmMain: Form
	{
		//////////////////////////////////
		//STAMPA_REPORT_RTF
		//////////////////////////////////

		XmlNode stampa_xml_addText(string testo,ref XmlNode XParent,string newpage,string classe,int size , string style,string align,string extra = null)  //semplifica la creazione di nodi di testo
		{
		string flag_border = StampaSetting_Gen.tabella_borders;

			// Without a parent there is no owner document to create the element from, so null is
			// returned and nothing is added.
			if (XParent == null)	{ return null;}
			System.Xml.XmlNode tmpXmlNodeTesto = XParent.OwnerDocument.CreateElement("testo");
			XParent.AppendChild(tmpXmlNodeTesto);

			tmpXmlNodeTesto.InnerText = testo;
			((XmlElement)tmpXmlNodeTesto).SetAttribute("class",classe);
			((XmlElement)tmpXmlNodeTesto).SetAttribute("style",style);
			// Optional attributes are written only when they carry something: size above zero,
			// newpage exactly "1" and a non-empty align; stampa_rtf_insert_testo treats a missing
			// attribute as its default.
			if (size>0)	{((XmlElement)tmpXmlNodeTesto).SetAttribute("size",size.ToString());}
			if (newpage == "1")	{((XmlElement)tmpXmlNodeTesto).SetAttribute("newpage",newpage);}
			if (align != "")	{((XmlElement)tmpXmlNodeTesto).SetAttribute("align",align);}

			// The tc attribute is set only when extra begins with "|tc"; any other extra value,
			// including null, leaves it out.
			if (extra != null && extra.StartsWith("|tc"))
				{((XmlElement)tmpXmlNodeTesto).SetAttribute("tc",extra.Substring(2,1));}

			// The returned node is already appended to XParent, so callers can keep adding
			// attributes to it.
			return tmpXmlNodeTesto;
		}

        
        //STAMPA RTF
		//CREA IL DOCUMENTO RTF DAI NODI XML DELLA STAMPA
		DW.RtfWriter.RtfDocument stampa_rtf_crea_doc(XmlNode xStampa)
		{
		//Define the document
		DW.RtfWriter.RtfDocument rtfDoc= new DW.RtfWriter.RtfDocument(DW.RtfWriter.PaperSize.A4, DW.RtfWriter.PaperOrientation.Portrait, DW.RtfWriter.Lcid.ItalianStandard);

		//IMPOSTO PARAMETRI DOCUMENTO E VARIABILI
		StampaSetting_Gen.imposta_doc(ref rtfDoc);

		DW.RtfWriter.FontDescriptor tmptitolo_voce = StampaSetting_Gen.font.times;
		DW.RtfWriter.FontDescriptor tmptitolo_voce1 = StampaSetting_Gen.font.arial;
		DW.RtfWriter.FontDescriptor tmptitolo_voce2 = StampaSetting_Gen.font.courier;
		DW.RtfWriter.FontDescriptor tmptitolo_voce3 = StampaSetting_Gen.font.calibri;
		DW.RtfWriter.FontDescriptor tmptitolo_voce4 = StampaSetting_Gen.font.verdana;


		DW.RtfWriter.FontDescriptor font_default= StampaSetting_Gen.font.font;

		DW.RtfWriter.ColorDescriptor color_red  = StampaSetting_Gen.color.red;
		DW.RtfWriter.ColorDescriptor color_blue = StampaSetting_Gen.color.blue;
		DW.RtfWriter.ColorDescriptor color_nero= StampaSetting_Gen.color.nero;
		DW.RtfWriter.ColorDescriptor color_grey = StampaSetting_Gen.color.grey;


		DW.RtfWriter.RtfParagraph rtfParagraph;
		
		string imgpath;

		//SETTING PER ELEMENTI DEL DOCUMENTO________________

			
			
			//INSERISCO PARAGRAFI E ELEMENTI DI DIAGNOSTICA -------------------------------
			int tot_doc_width=600; //12 circa 
			int left_margin_relaz=45; //2.5 cm
			int right_margin_relaz=45;
			// With these values the usable width is 600 - 45 - 45 = 510.
			int effective_doc_width=tot_doc_width - left_margin_relaz - right_margin_relaz; //12 margini 3
			
			// stampa_rtf_insertImg reads Stampa.Wimg as the largest image width, so it must be set
			// before the body loop inserts any img node.
			Stampa.Wimg = effective_doc_width;
			
			

			// The page margins come from StampaSetting_Gen; the relaz margin values above only
			// feed the image width.
			rtfDoc.Margins[DW.RtfWriter.Direction.Left]=(float)StampaSetting_Gen.Margini_L;
			rtfDoc.Margins[DW.RtfWriter.Direction.Right]=(float)StampaSetting_Gen.Margini_R;
			rtfDoc.Margins[DW.RtfWriter.Direction.Top]=(float)StampaSetting_Gen.Margini_T;
			rtfDoc.Margins[DW.RtfWriter.Direction.Bottom]=(float)StampaSetting_Gen.Margini_B;
			
			
				//HEADER		
				System.Xml.XmlNode xHeader = xStampa.SelectSingleNode("header");
				// Without a header node, a single centred paragraph is written. A non-empty
				// Progetto.titolo replaces the generic "Relazione di calcolo" text outright.
				if (xHeader == null)
				{
					rtfParagraph= rtfDoc.Header.addParagraph();
					//Define the first Paragraph on the Header using the following default
					rtfParagraph.Text="Relazione di calcolo - " + Progetto.titolo   + " - " ;
					if (Progetto.titolo.Length > 0 ) {rtfParagraph.Text=Progetto.titolo;}
					

					
					rtfParagraph.Alignment=DW.RtfWriter.Align.centered;
					rtfParagraph.DefaultCharFormat.FontSize=10;
					rtfParagraph.DefaultCharFormat.Font=font_default;
				}
				else
				{
					// Only testo and tabella children of the header are rendered. Each has its own
					// try, so a failing element is reported in a message box and the rest still
					// print.
					foreach(System.Xml.XmlNode xTesto in xHeader)	
					{
						if (xTesto.Name == "testo")
						{
							try {stampa_rtf_insert_testo(xTesto, ref rtfDoc, "header");}	
							catch (Exception ex)  { System.Windows.Forms.MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);}
						}
						if (xTesto.Name == "tabella")
						{
							try { stampa_rtf_tabella(ref rtfDoc, xTesto, font_default,"header");	}	
							catch (Exception ex)  { System.Windows.Forms.MessageBox.Show("Impossibile stampare la tabella \n" + ex.Message);}
						}

					}
					
				}
				
				
				
				
				//	FOOTER
				
				rtfParagraph= rtfDoc.Footer.addParagraph();
				//Define the first Paragraph on the Footer using the following defaults
				rtfParagraph.Text="Studio tecnico / www.studiotecnico.example - \n Pag.   /      ";
				
				// Both footer texts end in the same " Pag.   /      " suffix, and the control-word
				// offsets below depend on it.
				if (Progetto.autore.Length >0) {rtfParagraph.Text=Progetto.autore + "  \n Pag.   /      ";}
				rtfParagraph.Alignment=DW.RtfWriter.Align.centered;

				// Both offsets count back from the end of the text into that fixed suffix.
				// Changing its length or its trailing spaces moves where the page number and page
				// count fields land.
				int textLength=rtfParagraph.Text.Length;
 
		        //Add Control Words for Document Page and Page Count
		        rtfParagraph.addControlWord(textLength-9,DW.RtfWriter.RtfFieldControlWord.FieldType.Page);
		        rtfParagraph.addControlWord(textLength-7,DW.RtfWriter.RtfFieldControlWord.FieldType.NumPages);

				//Format the Characters with this font
				rtfParagraph.DefaultCharFormat.Font=font_default;
				rtfParagraph.DefaultCharFormat.FontSize=10;
			


			
			// The body is every direct child of xStampa in document order, chosen by element name.
			// The header child and any unknown names match no branch and are skipped.
			foreach(System.Xml.XmlNode xTesto1 in xStampa)	
			{
				// breakPage emits an empty paragraph whose only effect is to start a new page
				// before the next content.
				if (xTesto1.Name == "breakPage")
				{
					rtfParagraph= rtfDoc.addParagraph();
					rtfParagraph.StartNewPage=true;		
				}

				if (xTesto1.Name == "testo"	)	
				{
					try {this.stampa_rtf_insert_testo (xTesto1, ref  rtfDoc, "");}	
					catch (Exception ex)  { System.Windows.Forms.MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);}
				}

				// An img node is rendered only when its img attribute names an existing file; the
				// image is centred and its height is limited to 500.
				if (xTesto1.Name == "img")
				{
					try 
					{

					imgpath = "";


					if (xTesto1.Attributes.GetNamedItem("img")!=null)
						{
							imgpath  = xTesto1.Attributes.GetNamedItem("img").Value;
								
							if (System.IO.File.Exists(imgpath)){
								this.stampa_rtf_insertImg(imgpath, ref rtfDoc, 500, DW.RtfWriter.Align.centered);
							}
						}
					
					}
					catch (Exception ex)  { System.Windows.Forms.MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);}
				}

				
				if (xTesto1.Name == "tabella")
				{
					try 
					{							
					stampa_rtf_tabella(ref rtfDoc, xTesto1, font_default,"");
					}	
					catch (Exception ex)  { System.Windows.Forms.MessageBox.Show("Impossibile stampare la tabella \n" + ex.Message);}
				}


			}
			// The document is returned unsaved; stampa_report_RTF_XML writes it to disk.
			return rtfDoc;
		}

        /// <summary>
        /// Returns false when the user cancels the save dialog or the process check finds a match.
        /// Otherwise it returns true after the save thread has finished and opening the result has
        /// been attempted.
        /// </summary>
        bool stampa_report_RTF_XML(string voci, XmlNode xStampa)
		{
		DW.RtfWriter.RtfDocument rtfDoc = stampa_rtf_crea_doc(xStampa);
		string filename = "";
		double W = 0; //somma larghezza colonne
			
			
			// The default file name depends on tipo_progetto: "aggregati" gives
			// Relazione_Aggregati.rtf, and any other value gives Relazione_Meccanismi.rtf.
			filename = tipo_progetto == "aggregati" ? "Relazione_Aggregati.rtf" : "Relazione_Meccanismi.rtf";
			
			// A null or empty project folder falls back to Progetto.DirWork, and that value is
			// stored back into ProgettoAggregati.DirPrj for later calls.
			if(ProgettoAggregati.DirPrj == null) {ProgettoAggregati.DirPrj = "";}
			if (ProgettoAggregati.DirPrj == "") {ProgettoAggregati.DirPrj = Progetto.DirWork;}	
			
			string tmp = ProgettoAggregati.DirPrj;
			
			
			DirectoryInfo d;
			try {
				d = new DirectoryInfo(ProgettoAggregati.DirPrj); 
					if (d.Exists)
					{
					W = (W * 2) / 2;
					}
					} catch {} //no catch
					// If the folder still doesn't exist, the user picks one and a valid pick
					// becomes the project folder. Otherwise the save dialog starts in Temp_dir
					// under the startup path, and DirPrj is left unchanged.
					if (Directory.Exists(ProgettoAggregati.DirPrj)==false) //if first directory doesn't exist chooses a new one
					{
						FolderBrowserDialog fb = new FolderBrowserDialog();
						fb.ShowNewFolderButton = true;
						fb.Description = "crea/seleziona directory dati progetto";
						fb.ShowDialog();
						
						if (Directory.Exists(fb.SelectedPath))
						{ProgettoAggregati.DirPrj = tmp = fb.SelectedPath;}
						else
						{tmp = Path.Combine(System.Windows.Forms.Application.StartupPath,Temp_dir);}
						
						
					}
			
					string fullpath = Path.Combine(tmp,filename);
					
					string StrFilter = "file rtf (*.rtf)|*.rtf";
					
					saveFileDialog1.DefaultExt="*.rtf";
					saveFileDialog1.FileName = filename;
					saveFileDialog1.Filter = StrFilter;
					saveFileDialog1.RestoreDirectory =true ;
					saveFileDialog1.Title = "relazione di calcolo";
					saveFileDialog1.InitialDirectory=tmp;
					
					DialogResult StatoFD3=saveFileDialog1.ShowDialog();
					// Cancelling stops here, before anything is written and before the wait cursor
					// is set.
					if(StatoFD3==DialogResult.Cancel) {return false;}
					
					// The path the user confirmed replaces the one built from tmp, so the file may
					// be saved anywhere.
					fullpath = saveFileDialog1.FileName;
					FileInfo f = new FileInfo(fullpath);
				
				try
					{
					Process[] ps = Process.GetProcessesByName(fullpath);
					if (ps.Length>0)
					{
						MessageBox.Show("Il file della stampa risulta già aperto.\n Chiudere il file " + filename + " e rilanciaqre la stampa");
						return false;
					}
					} catch{}
					
					// The wait cursor stays on through saving and opening the result, and is
					// cleared only after both.
					System.Windows.Forms.Application.UseWaitCursor = true;
					
					
					// These shared fields are the only input save_doc_stampa reads, so they must
					// be assigned before the thread starts.
					GlobRtfDoc = rtfDoc;
					GlobRtfDoc_filename = fullpath;
					
					Thread thd = new Thread(new System.Threading.ThreadStart(this.save_doc_stampa));
					thd.Start();
					
					// Join blocks until saving ends, so the file is written, or its failure
					// reported, before the folder and file are opened.
					thd.Join();
					
					
					try
					{
					System.IO.FileInfo fInfo = new FileInfo(fullpath);
					// The containing folder is opened first, then the file with its associated
					// program; a failure in either shows the same message box.
					Process.Start((fInfo.Directory.ToString()));
					Process.Start(fullpath);
					} 
					catch (Exception ex)
					{MessageBox.Show("Impossibile aprire la relazione.\n Assiscurarsi che il file non sia già aperto.\n\n" + ex.Message);}
					
					System.Windows.Forms.Application.UseWaitCursor = false;
					
				lock(lockThis)
				{
				}
				
				return true;
		}

		/// <summary>
		/// Runs on the worker thread started by stampa_report_RTF_XML. A save error is shown only
		/// in a message box, so the caller's return value does not reflect it.
		/// </summary>
		void save_doc_stampa()
		{
		try
					{
					GlobRtfDoc.save(GlobRtfDoc_filename); 
					}
					catch (Exception ex)
					{MessageBox.Show("Impossibile salvare il file " + GlobRtfDoc_filename + " : \n\n" + ex.Message);}
		}
		
		//INSERISCI TESTO FORMATTATO
		public void stampa_rtf_insert_testo_formatted(XmlNode xTesto, ref DW.RtfWriter.RtfDocument doc, string header) {}
		
		
		
		//INSERICI TESTO
		public void stampa_rtf_insert_testo(XmlNode xTesto, ref DW.RtfWriter.RtfDocument doc, string header) {
		// A stampa attribute of "0" suppresses the element entirely, and no paragraph is created.
		if (xTesto.Attributes.GetNamedItem("stampa")!=null)
		{if (xTesto.Attributes.GetNamedItem("stampa").Value == "0" ) {return;}}

		DW.RtfWriter.RtfParagraph rtfParagraph;

		string text ="";

		// The header argument picks the target section: "header" and "footer" add there, and any
		// other value adds to the body.
		if (header == "header")	{rtfParagraph = doc.Header.addParagraph();}
		else if (header=="footer") {rtfParagraph = doc.Footer.addParagraph();}
		else {rtfParagraph= doc.addParagraph();}
		
		string align ="";
		
		if (xTesto.Attributes != null )
		{
		if (xTesto.Attributes.GetNamedItem("newpage") != null)
			{
			if (xTesto.Attributes.GetNamedItem("newpage").Value == "1") 
			{rtfParagraph.StartNewPage=true;}
			}
		}
											
		text = xTesto.InnerText;
		
		string tipo_testo = "p";
		// Without a class attribute the text counts as "p" and keeps the base line spacing 12,
		// indent 10 and size.p font size set below.
		if (xTesto.Attributes.GetNamedItem("class") != null)
			{tipo_testo = xTesto.Attributes.GetNamedItem("class").Value;}
		
		rtfParagraph.LineSpacing=12;
		rtfParagraph.FirstLineIndent=10;

		rtfParagraph.DefaultCharFormat.Font=StampaSetting_Gen.font.font; 
		rtfParagraph.DefaultCharFormat.FontSize=(float)StampaSetting_Gen.size.p; 
		
		// H1, H2 and H3 raise the indent to 15 and set left alignment and bold. They differ in
		// font size and line spacing: 30 for H1 and 20 for the others.
		if (tipo_testo == "H1")
		{
			rtfParagraph.FirstLineIndent=15;
			rtfParagraph.LineSpacing = 30;

			rtfParagraph.DefaultCharFormat.FontSize=(float)StampaSetting_Gen.size.H1; 
			rtfParagraph.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.bold);
			rtfParagraph.Alignment=DW.RtfWriter.Align.left;
		}
			
		if (tipo_testo == "H2")
		{
			rtfParagraph.FirstLineIndent=15;
			rtfParagraph.LineSpacing = 20;

			rtfParagraph.DefaultCharFormat.FontSize=(float)StampaSetting_Gen.size.H2;
			rtfParagraph.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.bold);
			rtfParagraph.Alignment=DW.RtfWriter.Align.left;
			
		}
				
		if (tipo_testo == "H3")
		{
			rtfParagraph.FirstLineIndent=15;
			rtfParagraph.LineSpacing = 20;

			rtfParagraph.DefaultCharFormat.FontSize=(float)StampaSetting_Gen.size.H3;
			rtfParagraph.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.bold);
			rtfParagraph.Alignment=DW.RtfWriter.Align.left;
			
		}
			

		rtfParagraph.Text=text;
		
		// Text with <i> markers is not written into this paragraph. It stays empty and only lends
		// its formatting to the pieces built at the end.
		if (text.Contains("<i>"))
		{rtfParagraph.Text="";}
		
		// These attributes are read after the class defaults, so they override them. size replaces
		// the font size, and font adds bold or underline when those words appear anywhere in its
		// value.
		if (xTesto.Attributes.GetNamedItem("size")!=null)
		{rtfParagraph.DefaultCharFormat.FontSize = clFunctionsGen.func_converti_string_to_int(xTesto.Attributes.GetNamedItem("size").Value);}
				
		
		align = "";
		if (xTesto.Attributes.GetNamedItem("font")!=null)
		{align = xTesto.Attributes.GetNamedItem("font").Value;}	
		if (align.Contains("bold")) {rtfParagraph.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.bold);}
		if (align.Contains("underline")) {rtfParagraph.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.underline);}
		

		
		align = "";
		if (xTesto.Attributes.GetNamedItem("align")!=null)
		{align = xTesto.Attributes.GetNamedItem("align").Value;}
		
		// Alignment is chosen by the first letter, ignoring case: r, l, c or j. Any other value
		// keeps the class default.
		if (align.ToLower().StartsWith("r")) {rtfParagraph.Alignment=DW.RtfWriter.Align.right;}
		if (align.ToLower().StartsWith("l")) {rtfParagraph.Alignment=DW.RtfWriter.Align.left;}
		if (align.ToLower().StartsWith("c")) {rtfParagraph.Alignment=DW.RtfWriter.Align.centered;}
		if (align.ToLower().StartsWith("j")) {rtfParagraph.Alignment=DW.RtfWriter.Align.justified;}
	
		align = "";
		if (xTesto.Attributes.GetNamedItem("newpage")!=null) {align = xTesto.Attributes.GetNamedItem("newpage").Value;}
		if (align == "1") {rtfParagraph.StartNewPage=true;}
				
		if (text.Contains("<i>"))
		{
			// The separator starts as '|' and moves to '#', '@', '$', '£' or '^' as the nested
			// checks find earlier candidates in the text. Both <i> and </i> are then replaced by
			// it.
			char separatore='|';
			if (text.Contains("|"))
			{
			separatore='#';
				if (text.Contains("#"))
				{
				separatore='@';
					if (text.Contains("@"))
					{
					separatore='$';
					}
					if (text.Contains("$"))
					{
					separatore='£';
						if (text.Contains("£"))
						{
						separatore='^';
						}
					}
				}
			}
			
			
			string[] paragrafi =  text.Split(separatore);
			int primo=0;
			// primo records whether the first piece is italic, and a leading marker's separator is
			// dropped so no empty piece starts the list. Example: "<i>b</i> c" becomes "|b| c",
			// then "b| c", and splits into "b" (italic) and " c".
			if (text.StartsWith("<i>")) {primo=1;}
			
			text = text.Replace("</i>",separatore.ToString()).Replace("<i>",separatore.ToString());
			if (primo==1) {text = text.Substring(1);}
			
			paragrafi =  text.Split(separatore);
			
			// Italic alternates piece by piece: divNum holds the current state and primo flips
			// after each piece. For "a <i>b</i> c" the pieces are "a ", "b" and " c", and only "b"
			// is italic.
			int divNum = 0;
			for (int i=0; i<paragrafi.Length ; i++)
			{
				divNum = primo;
				
				// Each piece becomes a new paragraph that copies only alignment, size, line
				// spacing, indent and font from the template paragraph.
				DW.RtfWriter.RtfParagraph rtfParagraph1 = doc.addParagraph();
				

				rtfParagraph1.Alignment=rtfParagraph.Alignment;
				
				rtfParagraph1.DefaultCharFormat.FontSize=rtfParagraph.DefaultCharFormat.FontSize;
			
				rtfParagraph1.LineSpacing=rtfParagraph.LineSpacing;
				rtfParagraph1.FirstLineIndent=rtfParagraph.FirstLineIndent;
				
				rtfParagraph1.DefaultCharFormat.Font=rtfParagraph.DefaultCharFormat.Font; 
				
										if (primo==1)	
										{rtfParagraph1.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.italic);
			
										}
		
				rtfParagraph1.Text = paragrafi[i] ;
				
				if (divNum == 1)	{primo =0;}
				if (divNum == 0)	{primo =1;}
				
			}

		}
		
		
	}		
		
		//INSERISCI IMMAGINE
		void stampa_rtf_insertImg(string imgpath, ref DW.RtfWriter.RtfDocument doc , int maxH, DW.RtfWriter.Align allinea)
		{
			// Missing files return without adding anything, so callers need not check first.
			if (System.IO.File.Exists(imgpath)==false) {return;}
		
			// The file is always added with the Jpeg image type, whatever its extension.
			DW.RtfWriter.RtfImage rtfImmagine = doc.addImage(imgpath,DW.RtfWriter.ImageFileType.Jpeg);

			// Width is capped at Stampa.Wimg, which is 510 once stampa_rtf_crea_doc has set it.
			// Height is capped at maxH only when maxH is positive; each dimension is checked
			// separately.
			if (rtfImmagine.Width > Stampa.Wimg)
					{rtfImmagine.Width = (float)Stampa.Wimg;}
			if (rtfImmagine.Heigth > maxH && maxH > 0)
					{rtfImmagine.Heigth = (float)maxH;}

			rtfImmagine.StartNewPage=false;
			rtfImmagine.Alignment=allinea;

		}
	}
	

}
