/*
 * Builds the default data held by the main form for a masonry project: a demo collapse-mechanism
 * model, the drawing layers of the VDPro control, two sets of masonry property tables chosen by
 * Norma, and the archives of masonry materials, beam sections and floor types. The two table
 * loaders fill the shared arrays Tab11_descr and Tab11_1 and hand off to each other by Norma
 * value. crea_archivio_materiali_da_TabD11 then makes one material per row of the chosen set (9 or
 * 8 rows) and passes each to materiale_da_Tab11D. Layers are created by name in VD1's active
 * document and later looked up with FindName. inizializza_progetto empties the project collections
 * and the drawing, then seeds a foundation floor and, for mechanism projects, three grid lines.
 */
using System;
using System.Reflection.Emit;
using System.Management;
using System.Windows.Forms;
using VDProLib5;
using System.Runtime;
using System.Drawing.Design;


namespace elraTro
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Fills the empty project with a fixed demo model when num_collasso is 1. The model has
		/// two stacked walls, one tie rod and one ground floor. The tree view is rebuilt at the end
		/// whatever the case.
		/// </summary>
		public void dati_default_collasso()
		{
			// Any value below 1, including 0 or negatives, is raised to 1, so the demo branch
			// below always runs.
			if (Progetto.num_collasso < 1)
			{
				Progetto.num_collasso = 1;
			}

			// After the clamp above, only a value above 1 skips the demo data. compila_TV still
			// runs in that case.
			if (Progetto.num_collasso == 1) //Meccanismo di collasso
			{
				//Parete
				//parete 1
                clParete p1;
				clForo f1;
				clForo f2;
				clForo f3 = new clForo();

				//Solai
				//SOLAIO 1
				clSolaio s1 = new clSolaio();

				//Tirante
				//Tirante 1
				clTirante t1 = new clTirante();

				//Fili
				clFilo fil1 = new clFilo();


				Progetto.descrizione = "progetto demo";
				Progetto.input = 4;

                //Modalit? di analisi
				Progetto.num_collasso = 1;

				Progetto.numero = 1;
				Progetto.Pyci = -1;


				//Fili di riferimento
				clFilo f_0 = new clFilo();
				// This grid line is numbered 1 and placed at the origin, where wall 1 also starts
				// (x = 0, y = 0). fil1 below is numbered 2 and sits 5 units along x.
				f_0.numero = 1;
				f_0.num_descr = f_0.numero.ToString();
				f_0.x = 0;
				f_0.y = 0;
				fili.Add(f_0);


				fil1.num_descr = "2";
				fil1.numero = 2;
				fil1.x = 5;
				fil1.y = 0;



				fili.Add(fil1);
				p1 = new clParete();
				p1.nome = "parete 1";
				p1.numero = 1;
				// Wall 1 is 500 wide, 320 high and 40 thick. Its two 120 x 120 openings sit at x =
				// 100 and x = 300, both raised 120.
				p1.b = 500;//cm
				p1.h = 320;//cm
				p1.s = 40;//cm
                p1.x = 0; //cm
                p1.y = 0; //cm

				p1.lato = "S";
				// The wall first gets row 3 of the masonry table, and materiale_da_Tab11D then
				// builds its material from that row. The material number and gm are set only after
				// that call.
				p1.materiale.n_tab11D = 3;
				materiale_da_Tab11D(p1.materiale); //passa da T11D a materiale composito
				p1.materiale.numero = 1;
				//Foro 1
				f1 = new clForo();
				f1.b = 120;
				f1.h = 120;
				f1.x = 100;
				f1.y = 120;
				f1.numero = 1;
				f1.nome = "foro 1";
				p1.fori.Add(f1);
				//Foro 2
				f2 = new clForo();
				f2.b = 120;
				f2.h = 120;
				f2.x = 300;
				f2.y = 120;
				f2.numero = 2;
				f2.nome = "foro 2";
				p1.fori.Add(f2);
				p1.allineamento = 1;
				p1.materiale.gm = Progetto.gm;
				pareti.Add(p1);

				//Tirante 1 
				t1.nome = "tirante 1";
                // Numbered before the Add, so with an empty tirante list the rod gets number 1.
                // Each later rod gets one more than the count at its creation.
                t1.numero = tiranti.Count + 1;
				t1.numero_parete_in = 1;			
				// The default position is computed while the rod is already tied to wall 1 through
				// numero_parete_in.
				posizione_default_tirante(t1);
				tiranti.Add(t1);
				// The name equals the model here, so crea_layer skips its tirante branch and only
				// adds a black layer if none named "tirante" exists yet. The layer must exist
				// before FindName, or the rod's layer would not be found.
				crea_layer("tirante", "tirante");
				t1.layer = VD1.ActiveDocument.Layers.FindName("tirante");


				//Parete 2
				clParete p2 = new clParete();
				p2.nome = "parete 2";
				p2.numero = 2;
				p2.allineamento = 1;
				p2.b = 450;//cm
				p2.h = 320;//cm
				p2.s = 30;//cm
                // Wall 2 sits on top of wall 1, shifted 20 along x and 5 along y. Its base height
                // is wall 1's height plus its base: 320 + p1.z, which is 320 when p1.z is 0.
                p2.x = p1.x + 20; //cm
                p2.y = p1.y + 5; //cm
				p2.z = p1.h + p1.z;
				p2.lato = "S";

				p2.materiale.n_tab11D = 3;
				materiale_da_Tab11D(p2.materiale);
				p2.materiale.numero = 1;

				f3.b = 120;
				f3.h = 120;
				f3.x = 200;
				f3.y = 120;
				f3.numero = 1;
				f3.nome = "foro 1";
				p2.fori.Add(f3);
				p2.materiale.gm = Progetto.gm;
				pareti.Add(p2);
				//SOLAIO DI TERRA
				s1.descrizione = "solaio 1";
				s1.numero = 1;
				s1.h = 40;
				// The floor spans the full width of wall 2, which is 450, and is 250 deep. It is
				// attached to wall 1 through pareteIn = 1.
				s1.w = p2.b;
				s1.l = 250;
				s1.pareteIn = 1;
				// Per the inline comments, the eccentricity is in metres and the loads are in
				// Kg/mq, while the wall sizes above are in cm.
				s1.ecc_app = 0.15; //metri
				s1.pp = 300;  //Kg/mq
				s1.pperm = 200; //Kg/mq
				s1.pvar = 200; //Kg/mq
				s1.tipo = 1;
				solai.Add(s1); //Inserisco il solaio nell'elenco solai
				// As for the tie rod, the name equals the model, so only the fallback black layer
				// is created when none exists, before the floor takes the layer.
				crea_layer("solaio", "solaio");
				s1.layer = VD1.ActiveDocument.Layers.FindName("solaio");
			}




			// Runs even when no demo data was built, so the tree view always reflects the current
			// lists.
			compila_TV("");



		}







		/// <summary>
		/// Sets up the layers of the main drawing VD1. It adds one layer per archived masonry
		/// material, named after the material and drawn in its pencolor, then the fixed layers for
		/// walls, floors, tie rods, vaults, roofs, beams and plaster.
		/// </summary>
		public void imposta_layers_default()
		{
			vdLayer l1;
			foreach(clMateriale m in Archivio_materiali_muratura)
			{
				l1 = VD1.ActiveDocument.Layers.Add(m.nome);
				l1.Label = m.nome;
				l1.LayerName = m.nome;
				l1.PenColor.StringValue = m.pencolor;
			}
			// Layer "0" is the layer that crea_layer and imposta_layer fall back on for layers
			// with no known model.
			l1 = VD1.ActiveDocument.Layers.Add("0");
			l1.Label = "0";
			l1.LayerName = "0";
            l1.PenColor.ColorIndex = 1;
            VD1.Palette.RGBToVdColorIndex(0, 0, 0, l1.PenColor.ColorIndex);

			l1 = VD1.ActiveDocument.Layers.Add("parete");
			l1.Label = "parete";
			l1.LayerName = "parete";
            l1.PenColor.ColorIndex = 12;

			l1 = VD1.ActiveDocument.Layers.Add("solaio");
			l1.Label = "solaio";
			l1.LayerName = "solaio";
            l1.PenColor.ColorIndex = 254;

			l1 = VD1.ActiveDocument.Layers.Add("tirante");
			l1.Label = "tirante";
			l1.LayerName = "tirante";
            l1.PenColor.ColorIndex = 134;

			l1 = VD1.ActiveDocument.Layers.Add("volta");
			l1.Label = "volta";
			l1.LayerName = "volta";
			l1.PenColor.StringValue = "(0,0,0)";
			
			l1 = VD1.ActiveDocument.Layers.Add("copertura");
			l1.Label = "copertura";
			l1.LayerName = "copertura";
			l1.PenColor.StringValue = "(0,0,0)";


			l1 = VD1.ActiveDocument.Layers.Add("travi_legno");
			l1.Label = "travi_legno";
			l1.LayerName = "travi_legno";
			l1.PenColor.StringValue = "(117,58,0)";

			l1 = VD1.ActiveDocument.Layers.Add("travi_acciaio");
			l1.Label = "travi_acciaio";
			l1.LayerName = "travi_acciaio";
			l1.PenColor.StringValue = "(71,104,122)";

			l1 = VD1.ActiveDocument.Layers.Add("intonaco");
			l1.Label = "intonaco";
			l1.LayerName = "intonaco";
			l1.PenColor.StringValue = "(250,220,220)";
			// The index set here replaces the RGB string set just above as the pen colour. Palette
			// entry 10 is then given the same RGB and 0.5 transparency.
			l1.PenColor.ColorIndex = 10; //rosa
			VD1.Palette.RGBToVdColorIndex(250,220,220,l1.PenColor.ColorIndex);
			VD1.SetColorTrasparency(l1.PenColor.ColorIndex, 0.5);
		}

		/// <summary>
		/// Same job as imposta_layers_default, but on the drawing control passed in and with the
		/// layer names kept in the Layer_ fields. It is used for aggregate projects, where
		/// construction lines, dimensions, hatching, texts, sections, loads, grid lines, floors and
		/// walls get their own layers.
		/// </summary>
		public void imposta_layers_default_aggregati(ref AxVDProLib5.AxVDPro VD)
		{
			vdLayer l1;
			foreach (clMateriale m in Archivio_materiali_muratura)
			{
				l1 = VD.ActiveDocument.Layers.Add(m.nome);
				l1.Label = m.nome;
				l1.LayerName = m.nome;
				l1.PenColor.StringValue = m.pencolor;
			}

			l1 = VD.ActiveDocument.Layers.Add(Layer_linee_costruzione);
			l1.Label = "linee_costruzione";
            l1.PenColor.ColorIndex = 0;
			// The pen style is cast from the raw value 101. The inline comment names it.
			l1.PenStyle = (VdConstPen)101; //giriggolo

			l1 = VD.ActiveDocument.Layers.Add(Layer_quote);
			l1.Label = "quote";
			l1.PenColor.StringValue = "(134,134,134)";

			l1 = VD.ActiveDocument.Layers.Add(Layer_tratteggio);
			l1.Label = Layer_tratteggio;
			l1.PenColor.StringValue = "(200,200,200)";

			l1 = VD.ActiveDocument.Layers.Add(Layer_testi);
			l1.Label = Layer_testi;
			l1.PenColor.ColorIndex = 0;

			l1 = VD.ActiveDocument.Layers.Add(Layer_sezioni);
			l1.Label = Layer_sezioni;
			l1.PenColor.ColorIndex = 1;

			l1 = VD.ActiveDocument.Layers.Add(Layer_carichi);
			l1.Label = Layer_carichi;
			l1.PenColor.StringValue = "(255,0,0)";

			l1 = VD.ActiveDocument.Layers.Add(Layer_fili);
			l1.Label = Layer_fili;
			l1.PenColor.StringValue = "(0,0,0)";

			l1 = VD.ActiveDocument.Layers.Add(Layer_solai);
			l1.Label = Layer_solai;
			l1.PenColor.StringValue = "(148,162,180)";

			l1 = VD.ActiveDocument.Layers.Add(Layer_pareti);
			l1.Label = Layer_pareti;
			l1.PenColor.StringValue = "(128,64,0)";
			// The wall layer's pen colour is set from an RGB string, and then the palette entry at
			// that layer's index is given a different RGB with 0.5 transparency.
			VD.Palette.RGBToVdColorIndex(126, 143, 165, l1.PenColor.ColorIndex);
			VD.SetColorTrasparency(l1.PenColor.ColorIndex, 0.5);
		}

		/// <summary>
		/// Makes the named layer the active one, so that entities drawn next go on it. A missing
		/// layer is first created through crea_layer with model "0", which falls through to the
		/// black default.
		/// </summary>
		public void imposta_layer(string nome)
		{
            vdLayer l1 = VD1.ActiveDocument.Layers.FindName(nome);
			if (l1 == null)
			{
				crea_layer(nome, "0");
				l1 = VD1.ActiveDocument.Layers.FindName(nome);
			}

			// The layer is activated by name, so this relies on the layer having been created just
			// above when it was missing.
			VD1.ActiveDocument.ActiveLayer = nome;

		}						   
		
		/// <summary>
		/// Adds a layer named nome whose colour depends on the model name modello. The solaio and
		/// tirante models only apply when nome differs from the model name. Any other model, or a
		/// call where nome equals the model name, reaches the final check, which adds a black layer
		/// only if no layer of that name exists.
		/// </summary>
		public void crea_layer(string nome, string modello)
		{
			vdLayer l1;
			// For example, crea_layer("solaio 2", "solaio") adds an orange layer (index 254) here.
			// The later FindName then finds it, so no second layer is added.
			if (modello == "solaio" && nome != "solaio")
			{
				l1 = VD1.ActiveDocument.Layers.Add(nome);
				l1.Label = nome;
				l1.LayerName = nome;
				l1.PenColor.ColorIndex = 254; //arancione

			}
			// Unlike the other branches, this one adds the layer without first looking it up.
			if (modello == "acciaio")
			{
				l1 = VD1.ActiveDocument.Layers.Add(nome);
				l1.Label = nome;
				l1.LayerName = nome;
				l1.PenColor.StringValue = "(71,104,122)";
			}
			if (modello == "tirante" && nome != "tirante")
			{
				l1 = VD1.ActiveDocument.Layers.Add(nome);
				l1.Label = nome;
				l1.LayerName = nome;
				l1.PenColor.ColorIndex = 155;
			}
            // This lookup runs after the branches above, so a layer they just created is found and
            // not added again.
            vdLayer l2 = VD1.ActiveDocument.Layers.FindName(nome);
            if (l2 == null)
			{
				l1 = VD1.ActiveDocument.Layers.Add(nome);
				l1.Label = nome;
				l1.LayerName = nome;
				l1.PenColor.ColorIndex = 0; //nero


			}
		}



		/// <summary>
		/// Loads the nine-row masonry table used when Norma is 0: two description lines per row in
		/// Tab11_descr and sixteen values per row in Tab11_1. Norma 1 is handed to
		/// carica_Tabelle_murature_C85I_2019. That method hands Norma 0 back here, and neither
		/// hands off any other value, so they never call each other in a loop.
		/// </summary>
		public void carica_Tabelle_11D_3274(int Norma)
		{
			// Any value other than 1, for example 2, loads this nine-row set.
			if (Norma == 1)
			{
				carica_Tabelle_murature_C85I_2019(Norma);
				return;
			}
			// Writes rows 0 to 8, so Tab11_descr must already have at least nine rows.
			Tab11_descr[0, 0] = "in pietrame disordinata";
			Tab11_descr[0, 1] =  "(ciottoli, pietre erratiche e irregolari)";
			
			Tab11_descr[1, 0] = "conci sbozzati, con paramento di limitato spessore e nucleo interno";
			Tab11_descr[1, 1] = "";

			Tab11_descr[2, 0] = "pietre a spacco con buona tessitura";
			Tab11_descr[2, 1] =  "";

			Tab11_descr[3, 0] =  "conci di pietra tenera";
			Tab11_descr[3, 1] =  "(tufo, calcarenite, etc..)" ;

			Tab11_descr[4, 0] = "blocchi lapidei squadrati";
			Tab11_descr[4, 1] =  "";

			Tab11_descr[5, 0] = "mattoni pieni e malta di calce";
			Tab11_descr[5, 1] = "";

			Tab11_descr[6, 0] = "blocchi laterizi semipieni con con giunti verticali a secco";
			Tab11_descr[6, 1] = "(perc. foratura<45%)";

			Tab11_descr[7, 0] = "blocchi di calcestruzzo o argilla espansa";
			Tab11_descr[7, 1] = "(perc. foratura tra 45% e 65%)";

            Tab11_descr[8, 0] = "blocchi calcestruzzo semipieni";
			Tab11_descr[8, 1] = "(perc. foratura <45%)";

		
			// Tab11_1 is not reallocated here, so it must already hold at least 9 x 16 cells. num
			// selects the row and col++ walks the columns 0 to 15 in order. Any columns beyond 15
			// keep whatever the array already held.
			int num = 0;
			int col = 0;
            Tab11_1[num,col++] = 100.0;
			Tab11_1[num,col++] = 180.0;
			Tab11_1[num,col++] = 2.0;
			Tab11_1[num,col++] = 3.2;
			Tab11_1[num,col++] = 690.0;
			Tab11_1[num,col++] = 1050.0;
			Tab11_1[num,col++] = 230.0;
			Tab11_1[num,col++] = 350.0;
			Tab11_1[num,col++] = 19.0;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.3;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 0.9;
			Tab11_1[num,col++] = 2.0;
			Tab11_1[num,col++] = 2.5;

			num ++ ;
			col = 0;
			Tab11_1[num,col++] = 200.0;
			Tab11_1[num,col++] = 300.0;
			Tab11_1[num,col++] = 3.5;
			Tab11_1[num,col++] = 5.1;
			Tab11_1[num,col++] = 1020.0;
			Tab11_1[num,col++] = 1440.0;
			Tab11_1[num,col++] = 340.0;
			Tab11_1[num,col++] = 480.0;
			Tab11_1[num,col++] = 20.0;
			Tab11_1[num,col++] = 1.4;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 0.8;
			Tab11_1[num,col++] = 1.7;
			Tab11_1[num,col++] = 2.00;

			num ++;
			col = 0;
			Tab11_1[num,col++] = 260.0;
			Tab11_1[num,col++] = 380.0;
			Tab11_1[num,col++] = 5.6;
			Tab11_1[num,col++] = 7.4;
			Tab11_1[num,col++] = 1500.0;
			Tab11_1[num,col++] = 1980.0;
			Tab11_1[num,col++] = 500.0;
			Tab11_1[num,col++] = 660.0;
			Tab11_1[num,col++] = 21.0;
			Tab11_1[num,col++] = 1.3;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.1;
			Tab11_1[num,col++] = 1.3;
			Tab11_1[num,col++] = 0.8;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.5;

			num ++;
			col = 0;
			Tab11_1[num,col++] = 140.0;
			Tab11_1[num,col++] = 240.0;
			Tab11_1[num,col++] = 2.8;
			Tab11_1[num,col++] = 4.2;
			Tab11_1[num,col++] = 900.0;
			Tab11_1[num,col++] = 1260.0;
			Tab11_1[num,col++] = 300.0;
			Tab11_1[num,col++] = 420.0;
			Tab11_1[num,col++] = 16.0;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 0.9;
			Tab11_1[num,col++] = 1.7;
			Tab11_1[num,col++] = 2.0;

			num ++;
			col = 0;
			Tab11_1[num,col++] = 600.0;
			Tab11_1[num,col++] = 800.0;
			Tab11_1[num,col++] = 9.0;
			Tab11_1[num,col++] = 12.0;
			Tab11_1[num,col++] = 2400.0;
			Tab11_1[num,col++] = 3200.0;
			Tab11_1[num,col++] = 780.0;
			Tab11_1[num,col++] = 940.0;
			Tab11_1[num,col++] = 22.0;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 0.7;
			Tab11_1[num,col++] = 1.2;
			Tab11_1[num,col++] = 1.2;

			num ++;
			col = 0;
			Tab11_1[num,col++] = 240.0;
			Tab11_1[num,col++] = 400.0;
			Tab11_1[num,col++] = 6.0;
			Tab11_1[num,col++] = 9.2;
			Tab11_1[num,col++] = 1200.0;
			Tab11_1[num,col++] = 1800.0;
			Tab11_1[num,col++] = 400.0;
			Tab11_1[num,col++] = 600.0;
			Tab11_1[num,col++] = 18.0;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.3;
			Tab11_1[num,col++] = 0.7;
			Tab11_1[num,col++] = 1.5;
			Tab11_1[num,col++] = 1.5;


			num ++;
			col = 0;
			Tab11_1[num,col++] = 300.0;
			Tab11_1[num,col++] = 400.0;
			Tab11_1[num,col++] = 10.0;
			Tab11_1[num,col++] = 13.0;
			Tab11_1[num,col++] = 2700.0;
			Tab11_1[num,col++] = 3600.0;
			Tab11_1[num,col++] = 810.0;
			Tab11_1[num,col++] = 1080.0;
			Tab11_1[num,col++] = 11.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;


			num ++;
			col = 0;
			Tab11_1[num,col++] = 150.0;
			Tab11_1[num,col++] = 200.0;
			Tab11_1[num,col++] = 9.5;
			Tab11_1[num,col++] = 12.5;
			Tab11_1[num,col++] = 1200.0;
			Tab11_1[num,col++] = 1600.0;
			Tab11_1[num,col++] = 300.0;
			Tab11_1[num,col++] = 400.0;
			Tab11_1[num,col++] = 12.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
	
			num ++;
			col = 0;
			Tab11_1[num,col++] = 300.0;
			Tab11_1[num,col++] = 440.0;
			Tab11_1[num,col++] = 18.0;
			Tab11_1[num,col++] = 24.0;
			Tab11_1[num,col++] = 2400.0;
			Tab11_1[num,col++] = 3520.0;
			Tab11_1[num,col++] = 600.0;
			Tab11_1[num,col++] = 880.0;
			Tab11_1[num,col++] = 14.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
			Tab11_1[num,col++] = 1.0;
		}
        /// <summary>
        /// Loads the eight-row masonry table used when Norma is 1, with eighteen values per row.
        /// Norma 0 is handed back to carica_Tabelle_11D_3274, and every other value loads this set.
        /// </summary>
        public void carica_Tabelle_murature_C85I_2019(int Norma)
        {
            if (Norma == 0)
            {
                carica_Tabelle_11D_3274(Norma);
                return;
            }
            // Blanks every description row first, so row 8, left over from the nine-row set, does
            // not remain after switching to this eight-row set.
            for (int Index = 0; Index < Tab11_descr.GetLength(0); Index++)
            {
                Tab11_descr[Index, 0] = "";
                Tab11_descr[Index, 1] = "";
            }
            Tab11_descr[0, 0] = "in pietrame disordinata";
            Tab11_descr[0, 1] = "(ciottoli, pietre erratiche e irregolari)";

            Tab11_descr[1, 0] = "muratura a conci sbozzati, con paramenti di spessore disomogeneo";
            Tab11_descr[1, 1] = "";

            Tab11_descr[2, 0] = "muratura in pietre a spacco con buona tessitura";
            Tab11_descr[2, 1] = "";

            Tab11_descr[3, 0] = "muratura irregolare di pietra tenera";
            Tab11_descr[3, 1] = "(tufo, calcarenite, etc..)";

            Tab11_descr[4, 0] = "muratura a conci regolari di pietra tenera";
            Tab11_descr[4, 1] = "(tufo, calcarenite, etc..)";

            Tab11_descr[5, 0] = "muratura a blocchi lapidei squadrati";
            Tab11_descr[5, 1] = "";

            Tab11_descr[6, 0] = "mattoni pieni e malta di calce";
            Tab11_descr[6, 1] = "";

            Tab11_descr[7, 0] = "muratura in mattoni semipieni con malta cementizia";
            Tab11_descr[7, 1] = "(es.: doppio UNI foratura <= 40%)";


            int num = 0;
            int col = 0;
            // Tab11_1 is replaced by a new array with one row per description row and 18 columns.
            // Rows below 8 that are not written here stay at zero.
            Tab11_1 = new double[Tab11_descr.GetLength(0), 18];

            //MURATURA in pietrame disordinata
            Tab11_1[num, col++] = 100;
            Tab11_1[num, col++] = 200;
            Tab11_1[num, col++] = 1.8;
            Tab11_1[num, col++] = 3.2;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 690;
            Tab11_1[num, col++] = 1050;
            Tab11_1[num, col++] = 230;
            Tab11_1[num, col++] = 350;
            Tab11_1[num, col++] = 19;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 2;
            Tab11_1[num, col++] = 2.5;
            Tab11_1[num, col++] = 1.6;
            Tab11_1[num, col++] = 3.5;

            //MURATURA in a sacco
            num++; col = 0;
            Tab11_1[num, col++] = 200;
            Tab11_1[num, col++] = 300;
            Tab11_1[num, col++] = 3.5;
            Tab11_1[num, col++] = 5.1;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 1020;
            Tab11_1[num, col++] = 1440;
            Tab11_1[num, col++] = 340;
            Tab11_1[num, col++] = 480;
            Tab11_1[num, col++] = 20;
            Tab11_1[num, col++] = 1.4;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.7;
            Tab11_1[num, col++] = 2;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 3;

            num++; col = 0;
            Tab11_1[num, col++] = 260;
            Tab11_1[num, col++] = 380;
            Tab11_1[num, col++] = 5.6;
            Tab11_1[num, col++] = 7.4;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 1500;
            Tab11_1[num, col++] = 1980;
            Tab11_1[num, col++] = 500;
            Tab11_1[num, col++] = 660;
            Tab11_1[num, col++] = 21;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.1;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.4;
            Tab11_1[num, col++] = 2.4;

            //MURATURA a conci in pietra tenera
            num++; col = 0;
            Tab11_1[num, col++] = 140;
            Tab11_1[num, col++] = 220;
            Tab11_1[num, col++] = 2.8;
            Tab11_1[num, col++] = 4.2;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 0;
            Tab11_1[num, col++] = 900;
            Tab11_1[num, col++] = 1260;
            Tab11_1[num, col++] = 300;
            Tab11_1[num, col++] = 420;
            Tab11_1[num, col++] = 16;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.4;
            Tab11_1[num, col++] = 1.7;
            Tab11_1[num, col++] = 1.1;
            Tab11_1[num, col++] = 2;

            num++; col = 0;
            Tab11_1[num, col++] = 200;
            Tab11_1[num, col++] = 320;
            Tab11_1[num, col++] = 4;
            Tab11_1[num, col++] = 8;
            Tab11_1[num, col++] = 10;
            Tab11_1[num, col++] = 19;
            Tab11_1[num, col++] = 1200;
            Tab11_1[num, col++] = 1620;
            Tab11_1[num, col++] = 400;
            Tab11_1[num, col++] = 500;
            Tab11_1[num, col++] = 16;
            Tab11_1[num, col++] = 1.6;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.8;

            num++; col = 0;
            Tab11_1[num, col++] = 580;
            Tab11_1[num, col++] = 820;
            Tab11_1[num, col++] = 9;
            Tab11_1[num, col++] = 12;
            Tab11_1[num, col++] = 18;
            Tab11_1[num, col++] = 28;
            Tab11_1[num, col++] = 2400;
            Tab11_1[num, col++] = 3300;
            Tab11_1[num, col++] = 800;
            Tab11_1[num, col++] = 1100;
            Tab11_1[num, col++] = 22;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.4;


            num++; col = 0;

            Tab11_1[num, col++] = 260;
            Tab11_1[num, col++] = 430;
            Tab11_1[num, col++] = 5;
            Tab11_1[num, col++] = 13;
            Tab11_1[num, col++] = 13;
            Tab11_1[num, col++] = 27;
            Tab11_1[num, col++] = 1200;
            Tab11_1[num, col++] = 1800;
            Tab11_1[num, col++] = 400;
            Tab11_1[num, col++] = 600;
            Tab11_1[num, col++] = 18;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.5;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.8;

            num++; col = 0;
            Tab11_1[num, col++] = 500;
            Tab11_1[num, col++] = 800;
            Tab11_1[num, col++] = 8;
            Tab11_1[num, col++] = 17;
            Tab11_1[num, col++] = 20;
            Tab11_1[num, col++] = 36;
            Tab11_1[num, col++] = 3500;
            Tab11_1[num, col++] = 5600;
            Tab11_1[num, col++] = 875;
            Tab11_1[num, col++] = 1400;
            Tab11_1[num, col++] = 15;
            Tab11_1[num, col++] = 1.2;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.3;
            Tab11_1[num, col++] = 1.0;
            Tab11_1[num, col++] = 1.3;
        }

        /// <summary>
        /// Builds the masonry material archive from the table set of the given Norma: 9 materials
        /// for Norma 0 and 8 for Norma 1, matching the number of rows each loader fills. Any other
        /// Norma value leaves the archives unchanged.
        /// </summary>
        private void crea_archivio_materiali_da_TabD11(int Norma)
		{
			int index;
			if (Norma == 0)
			{
				for(index = 0; index < 9; index++)
				{
					clMateriale m = new clMateriale();
					// A material already at this position in the archive is reused and updated in
					// place. Calling the method again therefore refreshes the existing materials
					// instead of appending copies.
					if (Archivio_materiali_muratura.Count > index)
					{
						m = Archivio_materiali_muratura[index];
					}
					// numero is 1-based for display, while numT11D is the 0-based table row. For
					// example, index 0 gives material 1 on row 0.
					m.numero = index + 1;
					m.numT11D = index;
					m.Norma = Norma;
					m.LC = Progetto.LC;
					materiale_da_Tab11D(m);						   
					// The Contains checks stop a reused material from being added twice to either
					// list. A material made new in this pass is added to both lists.
					if (!Archivio_materiali_muratura.Contains(m))
						Archivio_materiali_muratura.Add(m);
					if (!ArchivioMateriali_T11D.Contains(m))
						ArchivioMateriali_T11D.Add(m);
				}
			}
			if (Norma == 1)
			{
				for (index = 0; index < 8; index++)
				{
					clMateriale m = new clMateriale();
					if (Archivio_materiali_muratura.Count> index)
					{
						m = Archivio_materiali_muratura[index];
					}
					m.numero = index + 1;
					m.numT11D = index;
					m.Norma = Norma;
					m.LC = Progetto.LC;
					materiale_da_Tab11D(m);						   
					if (!Archivio_materiali_muratura.Contains(m))
						Archivio_materiali_muratura.Add(m);
					if (!ArchivioMateriali_T11D.Contains(m))
						ArchivioMateriali_T11D.Add(m);
				}
			}
		}


		/// <summary>
		/// Reapplies materiale_da_Tab11D to every archived masonry material and to each wall's own
		/// material, so all of them are refreshed from their table rows. For aggregate projects it
		/// does the same for the aggregate archive.
		/// </summary>
		private void modifica_muratura_da_FC()
		{

			foreach (clMateriale m in Archivio_materiali_muratura)
			{
				materiale_da_Tab11D(m);
			}
			foreach (clParete p in pareti)
			{
				materiale_da_Tab11D(p.materiale);
			}
			if (tipo_progetto == "aggregati")
			{
				foreach (clMateriale m in ProgettoAggregati.Archivio_Materiale_Muratura)
				{
					materiale_da_Tab11D(m);
				}
			}
		}

		private void crea_archivio_MaterialiAste()
		{
			clMaterialeAste p;
			clMaterialeAste a;
			p = new clMaterialeAste();

			a = new clMaterialeAste();
		}

		/// <summary>
		/// Adds three rectangular timber sections: 20 x 30, 30 x 40 and 12 x 24. Each takes the
		/// first beam material whose tipo is "legno". List.Find returns null when there is none, so
		/// MaterialiAste should be filled first.
		/// </summary>
		private void crea_archivio_SezioniAste()
		{
			clSezione s;


			s = new clSezione();

			s.materiale = MaterialiAste.Find(delegate(clMaterialeAste m) { return m.tipo == "legno"; });
			s.tipo = "Rett";
			s.b = 20;
			s.h = 30;
			// For b = 20 and h = 30, this gives "L-Rett200x300", because a "0" is appended after
			// each size.
			s.descrizione = "L-Rett"+ s.b.ToString()+ "0x" + s.h.ToString()+"0";
			ArchivioSezioni.Add(s);


			s = new clSezione();
			s.materiale = MaterialiAste.Find(delegate(clMaterialeAste m) { return m.tipo == "legno"; });
			s.tipo = "Rett";
			s.b = 30;
			s.h = 40;
			s.descrizione = "L-Rett" + s.b.ToString() + "0x" + s.h.ToString() + "0";
			ArchivioSezioni.Add(s);

            s = new clSezione();
            s.materiale = MaterialiAste.Find(delegate(clMaterialeAste m) { return m.tipo == "legno"; });
			s.tipo = "Rett";
			s.b = 12;
			s.h = 24;
			s.descrizione = "L-Rett" + s.b.ToString() + "0x" + s.h.ToString() + "0";
			ArchivioSezioni.Add(s);



		}

		/// <summary>
		/// Adds the two default floor types: an intermediate floor and a roof. Both take the
		/// project's load category. Only the roof gets its own self-weight, permanent load and the
		/// project's snow load.
		/// </summary>
		private void crea_archivio_solai()
		{
			clSolaioTipo s;
            s = new clSolaioTipo();
            s.numero = 1;
            s.descrizione = "solaio di piano";
            s.NcatCarichi = Progetto.NcatCarichi;
            // NcatCarichi is set before psi and pvar are computed from CatCarichi, in the same
            // order for both types.
            s.psi = calcola_psi(s.CatCarichi);
            s.pvar = calcola_CaricoVariabile_solaio(s.CatCarichi);
            ArchivioSolai.Add(s);

			s = new clSolaioTipo();
			s.numero = 2;
			s.descrizione = "solaio di copertura";
			s.NcatCarichi = Progetto.NcatCarichi;
			s.psi = calcola_psi(s.CatCarichi);
			s.pvar = calcola_CaricoVariabile_solaio(s.CatCarichi);
			s.pp = 2.5;
			s.pperm = 2;
			s.pneve = Progetto.neve_qs;
			ArchivioSolai.Add(s);
		}

		/// <summary>
		/// Resets the form to an empty project. It clears the model lists, the detachment lines and
		/// the checks, and disables the button that generates detachment lines. It then seeds the
		/// foundation floor, clears the drawing and refills the project property grid.
		/// </summary>
		public void inizializza_progetto()
		{
			pareti.Clear();
			solai.Clear();
			tiranti.Clear();
			piani.Clear();
			fili.Clear();
			carichi.Clear();
			coperture.Clear();
			volte.Clear();
			LineeDistacco.Clear();
			butGeneraLineeDistacco.Enabled = false;

			verifiche.Clear();

			//Piani
			clPiano piano = new clPiano();
			// The foundation floor is numbered 0 at height 0. Its description is set after the
			// Add, which still reaches the stored object because clPiano is a class.
			piano.numero = 0;
			piano.h = 0;
			piani.Add(piano);
			piano.descrizione = "piano fondazione";

			// Grid lines are seeded only for mechanism projects or when no project type is set.
			// Aggregate projects start with none.
			if (tipo_progetto == "meccanismi" || tipo_progetto == "")
			{
				clFilo f_0 = new clFilo();
				clFilo f_0a = new clFilo();
				clFilo f_0b = new clFilo();

				f_0.numero = 0;
				f_0.x = 0;
				f_0.y = 0;

				f_0a.numero = 1;
				f_0a.x = 0;
				f_0a.y = 0;


				f_0b.numero = 2;
				f_0b.x = 500;
				f_0b.y = 0;

				fili.Add(f_0);
				fili.Add(f_0a);
				fili.Add(f_0b);
            }


			// The drawing is cleared after the lists, so nothing left in it refers to the old
			// model.
			clear_VD1();
			
			// The inline comment says the two zero arguments only serve to fill in the variables.
			PG1_compila("progetto", 0, 0); //semplicemente V non ha alcun valore, serve solo a compilare le variabili
		}

	}
}
