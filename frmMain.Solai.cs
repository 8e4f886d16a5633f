/*
 * Draws masonry walls, split into piers, and floor slabs as 3D entities in the VDProLib5 document
 * of VD1, and can colour piers by verification results. Each drawer follows the same sequence. It
 * selects or creates a layer, then removes entities and blocks left from an earlier drawing of the
 * same element by label or name. It then rebuilds a block of polyfaces and places it with a matrix
 * built from the supporting wall's position and its Rz rotation in degrees. Slabs are routed on
 * the type string from solaio.tipi to timber-beam, steel-joist-with-tile or plain polyline
 * drawers, and supporting walls are looked up by number in the static list frmMain.pareti.
 */
using System;
using System.Windows.Forms;

namespace elraTro
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Redraws one wall as a set of vertical rectangles, one per Arr_Lx row, each labelled
		/// "maschio-i-numero" so a later call can find and remove it. When b_color is true and
		/// nverif is zero or more, the fill reflects the check results for verification nverif;
		/// Csicmax selects how they are coloured.
		/// </summary>
		private void disegna_parete_maschi(clParete parete, bool b_color, int nverif, double Csicmax)
		{
			// Falls back to the shared "parete" layer, creating it only if the lookup fails, so
			// parete.layer is non-null from here on.
			if (parete.layer == null)
			{
				parete.layer = this.VD1.ActiveDocument.Layers.FindName("parete");
				if (parete.layer == null)
				{
					this.crea_layer("parete", "parete");
					parete.layer = this.VD1.ActiveDocument.Layers.FindName("parete");
				}
			}
			// Re-fetches the layer by name so the stored reference belongs to the current
			// document's layer table.
			parete.layer = this.VD1.ActiveDocument.Layers.FindName(parete.layer.LayerName);
			this.imposta_layer(parete.layer.LayerName);
			// Any wall lower than 1.0 is only reported to the user and nothing is drawn, and the
			// same happens silently when the wall has no piers.
			if (parete.h < 1.0)
			{
				MessageBox.Show("attenzione: parete " + parete.numero.ToString() + " con altezza nulla");
			}
			else
			{
				if (parete.Maschi_murari.Count != 0)
				{
					double[] origine = new double[]
					{
						0.0,
						0.0,
						0.0
					};
					VDProLib5.vdBlock blocco = null;
					VDProLib5.vdPolyface faccia = null;
					double csic = 0.0;
					string colore = "";
					string etichetta = "";
					// Removes this wall's pier faces from an earlier call, plus any entity
					// labelled with the wall name; any exception raised while removing is
					// swallowed and the loop moves on.
					foreach (VDProLib5.vdFigure figura in this.VD1.ActiveDocument.Entities)
					{
						if (figura.Label != null)
						{
							etichetta = figura.Label;
							try
							{
								if (etichetta.StartsWith("maschio-") && etichetta.EndsWith("-" + parete.numero.ToString()))
								{
									this.VD1.ActiveDocument.Entities.RemoveItem(figura);
								}
								if (figura.Label == parete.nome)
								{
									this.VD1.ActiveDocument.Entities.RemoveItem(figura);
								}
							}
							catch
							{
							}
						}
					}
					((Control)this.VD1).Refresh();
					// The named entity and the 3D block are erased and the block is recreated
					// empty, so repeated calls do not stack copies.
					VDProLib5.vdFigure figuraParete = this.VD1.ActiveDocument.Entities.FindName(parete.nome);
					if (figuraParete != null)
					{
						figuraParete.Erase();
					}
					blocco = this.VD1.ActiveDocument.Blocks.FindName(parete.blk3Dname);
					if (blocco != null)
					{
						blocco.Erase();
					}
					blocco = this.VD1.ActiveDocument.Blocks.Add(parete.blk3Dname, origine);
					VDProLib5.vdmatrix matrice = (VDProLib5.vdmatrix)this.VD1.CreateInstance(VDProLib5.VdConstObjectType.vdmg3DMatrix);
					double altezza = 0.0;
					double larghezza = 0.0;
					// Maschi_murari is indexed by the same i as the Arr_Lx rows, so it needs at
					// least as many entries as Arr_Lx has rows; otherwise an index exception
					// escapes.
					for (int i = 0; i < parete.Arr_Lx.GetLength(0); i++)
					{
						clMascioMurario maschio = null;
						if (parete.Maschi_murari.Count > 0)
						{
							maschio = parete.Maschi_murari[i];
						}
						double[] linea = new double[]
						{
							parete.Arr_Lx[i, 1],
							0.0
						};
						// With the piers toggle on, each rectangle uses the pier's own width b,
						// effective height heff and origin (parete_x0, parete_y0); otherwise
						// column 0 of Arr_Lx is the width, column 1 the x offset, and the full
						// wall height h is used.
						if (this.tsbTop_VisMaschiPareti.Checked)
						{
							if (parete.Maschi_murari.Count > 0 && this.tsbTop_VisMaschiPareti.Checked)
							{
								maschio = parete.Maschi_murari[i];
								larghezza = maschio.b;
								altezza = maschio.heff;
								linea = new double[]
								{
									maschio.parete_x0,
									maschio.parete_y0
								};
							}
							else
							{
								if (parete.Maschi_murari.Count > 0)
								{
									MessageBox.Show("Attenzione! rilevata incongruenza tra maschi e pareti");
								}
							}
						}
						else
						{
							larghezza = parete.Arr_Lx[i, 0];
							altezza = parete.h;
							linea = new double[]
							{
								parete.Arr_Lx[i, 1],
								0.0
							};
						}
						// The rectangle is only a template: its solid polyface, extruded by the
						// wall thickness s, is kept and the rectangle itself is erased below.
						VDProLib5.vdRect rettangolo = blocco.AddRect(linea, larghezza, altezza);
						rettangolo.Thickness = parete.s;
						rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeNone;
						rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
						faccia = rettangolo.GetPolyFace(0);
						faccia.Label = "maschio-" + i.ToString() + "-" + parete.numero.ToString();
						blocco.AddItem(faccia);
						faccia.PenColor.StringValue = parete.materiale.pencolor;
						// Colour precedence, lowest to highest: material pen colour, then the
						// selection colour when this is the selected wall PareteX, then the
						// verification colour when colouring is active.
						if (parete == this.PareteX)
						{
							faccia.PenColor.StringValue = this.color_selected;
						}
						rettangolo.Erase();
						// A negative nverif means no verification is chosen, so colouring is
						// turned off whatever b_color says.
						if (nverif < 0)
						{
							b_color = false;
						}
						if (b_color)
						{
							csic = 0.0;
							colore = "(250,250,250)";
							string coloreNeutro = "(200,200,200)";
							// Csicmax of -1 means no scale: piers are neutral grey, or the wall's
							// color_string when the pier has more than nverif Ver_csic results;
							// any other negative value leaves the near-white default.
							if (Csicmax == -1.0)
							{
								colore = coloreNeutro;
								if (maschio.Ver_csic.Length > nverif)
								{
									colore = parete.color_string;
								}
							}
							if (Csicmax >= 0.0)
							{
								try
								{
									// Reads coefficient i of verification nverif; in pass/fail
									// mode 1.0 is the threshold, so 0.95 gives red and 1.0 gives
									// green. If the lookup throws, colore keeps whatever value it
									// held before.
									csic = parete.ListCsicMaschi[nverif][i];
									if (this.tsbTop_VisRis1.Checked)
									{
										colore = this.color_green;
										if (csic < 1.0)
										{
											colore = this.color_red;
										}
									}
									else
									{
										colore = clFunctionsGen.verifica_get_color(csic, Csicmax);
									}
								}
								catch
								{
								}
							}
							faccia.PenColor.StringValue = colore;
						}
						this.VD1.ActiveDocument.Entities.AddItem(faccia);
						// The matrix is reused for every pier, so it is reset each time; the face
						// is first shifted by -s/2 to centre its thickness on the wall axis, stood
						// upright by the 90° X rotation, then turned by Rz, e.g. 90 becomes PI/2.
						matrice.Init();
						matrice.Translate(0.0, 0.0, -parete.s / 2.0);
						matrice.RotateX(frmMain.PI / 2.0);
						matrice.RotateZ(parete.Rz * frmMain.PI / 180.0);
						double[] posizione = new double[]
						{
							parete.x + parete.dxi,
							parete.y - parete.dyi,
							parete.z
						};
						// In aggregate projects the wall's start point Pin replaces the x + dxi, y
						// - dyi placement.
						if (this.tipo_progetto == "aggregati")
						{
							posizione = new double[]
							{
								parete.Pin[0],
								parete.Pin[1],
								parete.z
							};
						}
						matrice.Translate(posizione[0], posizione[1], posizione[2]);
						faccia.Transformby(matrice);
					}
					this.imposta_layer("0");
				}
			}
		}

		private void disegna_carichi_parete(clParete parete, VDProLib5.vdBlock blkparete)
		{
			foreach (clCarico carico in parete.carichi)
			{
			}
		}

		/// <summary>
		/// Chooses the slab drawer from the type string: "legno" goes to the timber drawer,
		/// "putrelle+tav" to the joist-and-tile drawer, and a null or any other type to
		/// disegna_solaio. Unlike disegna_solaio, it routes by type before any project-type test.
		/// </summary>
		private void disegna_solaio_gen(ref clSolaio solaio)
		{
			string tipo;
			if ((tipo = solaio.tipi[solaio.tipo]) != null)
			{
				if (!(tipo == "legno"))
				{
					if (tipo == "putrelle+tav")
					{
						this.disegna_solaio_PutrelleTavelloni(solaio);
						return;
					}
				}
				else
				{
					this.disegna_solaio_legno(solaio);
					return;
				}
			}
			this.disegna_solaio(solaio);
		}

		private void disegna_solaio(clSolaio solaio)
		{
			// Any exception thrown by the type lookup or by a specialised drawer is swallowed, and
			// execution falls through to the generic polyline slab below.
			try
			{
				// Aggregate projects are handed entirely to disegna_solaio_aggregati and never
				// reach the type dispatch.
				if (this.tipo_progetto == "aggregati")
				{
					this.disegna_solaio_aggregati(ref solaio);
					return;
				}
				string tipo;
				if ((tipo = solaio.tipi[solaio.tipo]) != null)
				{
					if (!(tipo == "legno"))
					{
						if (tipo == "putrelle+tav")
						{
							this.disegna_solaio_PutrelleTavelloni(solaio);
							return;
						}
					}
					else
					{
						this.disegna_solaio_legno(solaio);
						return;
					}
				}
			}
			catch
			{
			}
			double[] origine = new double[3];
			// A slab without a layer is given the "solaio" layer, selected through imposta_layer.
			if (solaio.layer == null)
			{
				this.imposta_layer("solaio");
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName("solaio");
			}
			this.imposta_layer(solaio.layer.LayerName);
			if (solaio.layer == null)
			{
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName(solaio.layer.LayerName);
			}
			this.VD1.ActiveDocument.ActiveLayer = solaio.layer.LayerName;
			string etichetta = "solaio-" + solaio.numero.ToString();
			// Only the first entity labelled "solaio-N" is removed; leaving the loop right after
			// the removal means the collection is not enumerated further once changed.
			foreach (VDProLib5.vdFigure figura in this.VD1.ActiveDocument.Entities)
			{
				if (figura.Label == etichetta)
				{
					this.VD1.ActiveDocument.Entities.RemoveItem(figura);
					((Control)this.VD1).Refresh();
					break;
				}
			}
			VDProLib5.vdFigure figuraEsistente = this.VD1.ActiveDocument.Entities.FindName(etichetta);
			if (figuraEsistente != null)
			{
				figuraEsistente.Erase();
			}
			// The outline comes from ArrVert, which crea_ArrVert builds just before; it is closed
			// and extruded by the slab thickness h.
			VDProLib5.vdBlock blocco = this.VD1.ActiveDocument.Blocks.Add(solaio.blkname, origine);
			blocco.AddPolyHatch();
			solaio.crea_ArrVert();
			VDProLib5.vdPolyline polilinea = blocco.AddPolyLine(solaio.ArrVert);
			polilinea.Flag = VDProLib5.VdConstPlineFlag.vdPLineClosed;
			polilinea.Thickness = solaio.h;
			polilinea.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
			polilinea.SolidFillTransparency = 50;
			// The polyline area is divided by 10000, so an outline of 100000 square units gives an
			// Area of 10.0.
			solaio.Area = polilinea.Area / 10000.0;
			VDProLib5.vdPolyface faccia = polilinea.GetPolyFace(0);
			// An explicit colour index is applied only when it is positive and the slab is not set
			// to follow its layer colour.
			if (solaio.colorIndex > 0 && !solaio.colorbylayer)
			{
				faccia.PenColor.ColorIndex = short.Parse(solaio.colorIndex.ToString());
			}
			polilinea.Erase();
			this.VD1.SetColorTrasparency(solaio.layer.PenColor.ColorIndex, solaio.colorTransparency);
			blocco.AddItem(faccia);
			VDProLib5.vdInsert inserimento = this.VD1.ActiveDocument.Entities.InsertBlock(origine, blocco.Name, 1.0, 1.0, 0.0);
			VDProLib5.vdmatrix matrice = (VDProLib5.vdmatrix)this.VD1.CreateInstance(VDProLib5.VdConstObjectType.vdmg3DMatrix);
			double posX = 0.0;
			double posY = 0.0;
			double posZ = 0.0;
			double rotazione = 0.0;
			// The roof pitch copertura_alfa tilts the slab about X only for values strictly
			// between 0 and 80 degrees; 0, 80 or more leave it flat.
			if (solaio.copertura_alfa > 0.0 && solaio.copertura_alfa < 80.0)
			{
				matrice.RotateX(solaio.copertura_alfa * frmMain.PI / 180.0);
			}
			// If several walls share the number pareteIn the last one wins; if none matches, the
			// slab stays at the origin with no rotation.
			foreach (clParete parete in frmMain.pareti)
			{
				if (parete.numero == solaio.pareteIn)
				{
					clParete pareteAppoggio = new clParete();
					pareteAppoggio = parete;
					posX = pareteAppoggio.x + solaio.dxi;
					// The side offset moves the slab by half the wall thickness times ecc_app,
					// signed by verso; with y 1000, dyi 0, s 30, ecc_app 1, verso 1 the result is
					// 1015, and with verso -1 it is 985 before l is subtracted.
					posY = pareteAppoggio.y - (pareteAppoggio.dyi - parete.s / 2.0 * solaio.ecc_app) * solaio.verso;
					if (solaio.verso == -1)
					{
						posY -= solaio.l;
					}
					// Sets the slab's base so its top lies flush with the top of the supporting
					// wall.
					posZ = pareteAppoggio.z + pareteAppoggio.h - solaio.h;
					rotazione = pareteAppoggio.Rz;
				}
			}
			matrice.RotateZ(rotazione * frmMain.PI / 180.0);
			matrice.Translate(posX, posY, posZ);
			inserimento.Transformby(matrice);
			inserimento.Label = "solaio-" + solaio.numero.ToString();
			inserimento.Invalidate();
			this.imposta_layer("0");
		}

		/// <summary>
		/// Draws a slab of an aggregate project as a plain rectangle w by l with a fixed thickness
		/// of 20, coloured by floor type and placed at the start point Pin of the wall pareteIn;
		/// nothing is drawn when that wall is not found.
		/// </summary>
		private void disegna_aggregati_solaio(ref clSolaio solaio)
		{
			if (solaio != null)
			{
				string coloreLegno = "(162,106,4)";
				string coloreDefault = "(192,192,192)";
				string colorePutrelle = "(64,128,128)";
				string etichetta = "solaio-" + solaio.numero.ToString();
				double[] origine = new double[3];
				double[] puntoFine = new double[3];
				double[] puntoInizio = new double[3];
				double[] puntoFreccia = new double[3];
				double spessore = 20.0;
				foreach (VDProLib5.vdFigure figura in this.VD1.ActiveDocument.Entities)
				{
					if (figura.Label == etichetta)
					{
						this.VD1.ActiveDocument.Entities.RemoveItem(figura);
						((Control)this.VD1).Refresh();
						break;
					}
				}
				VDProLib5.vdFigure figuraEsistente = this.VD1.ActiveDocument.Entities.FindName(etichetta);
				if (figuraEsistente != null)
				{
					figuraEsistente.Erase();
				}
				if (solaio.layer == null)
				{
					this.imposta_layer("solaio");
					solaio.layer = this.VD1.ActiveDocument.Layers.FindName("solaio");
				}
				this.imposta_layer(solaio.layer.LayerName);
				if (solaio.layer == null)
				{
					solaio.layer = this.VD1.ActiveDocument.Layers.FindName(solaio.layer.LayerName);
				}
				this.VD1.ActiveDocument.ActiveLayer = solaio.layer.LayerName;
				clParete pareteIniziale = clFunctionsGen.find_parete(solaio.pareteIn, ref frmMain.pareti);
				if (pareteIniziale != null)
				{
					clFunctionsGen.find_parete(solaio.pareteFin, ref frmMain.pareti);
					VDProLib5.vdBlock blocco = this.VD1.ActiveDocument.Blocks.FindName(solaio.blkname);
					if (blocco != null)
					{
						blocco.Erase();
					}
					blocco = this.VD1.ActiveDocument.Blocks.Add(solaio.blkname, origine);
					VDProLib5.vdmatrix matrice = (VDProLib5.vdmatrix)this.VD1.CreateInstance(VDProLib5.VdConstObjectType.vdmg3DMatrix);
					// Multiplying the length by verso, which the code uses as +1 or -1, makes the
					// rectangle extend to either side of the wall line.
					VDProLib5.vdRect rettangolo = blocco.AddRect(origine, solaio.w, solaio.l * solaio.verso);
					rettangolo.Thickness = spessore;
					// The 2D view draws a span arrow from just inside the support wall to near the
					// far end, with 20-unit diagonal heads at each end. With w 400, l 500, s 30
					// and verso 1 the shaft runs from (200,30) to (200,485), and the heads end at
					// (220,50) and (180,465).
					if (this.tsb_aggregati_view2D.Checked)
					{
						puntoInizio = new double[]
						{
							solaio.w / 2.0,
							pareteIniziale.s * solaio.verso
						};
						puntoFine = new double[]
						{
							solaio.w / 2.0,
							(solaio.l - pareteIniziale.s / 2.0) * solaio.verso
						};
						blocco.AddLine(puntoInizio, puntoFine);
						puntoFreccia = new double[]
						{
							puntoInizio[0] + spessore,
							puntoInizio[1] + spessore * solaio.verso
						};
						blocco.AddLine(puntoInizio, puntoFreccia);
						puntoFreccia = new double[]
						{
							puntoFine[0] - spessore,
							puntoFine[1] - spessore * solaio.verso
						};
						blocco.AddLine(puntoFine, puntoFreccia);
						string tipo;
						if ((tipo = solaio.tipi[solaio.tipo]) != null)
						{
							if (!(tipo == "legno"))
							{
								if (tipo == "putrelle+tav")
								{
									rettangolo.PenColor.StringValue = colorePutrelle;
								}
								else
								{
									rettangolo.PenColor.StringValue = coloreDefault;
								}
							}
							else
							{
								rettangolo.PenColor.StringValue = coloreLegno;
							}
						}
						else
						{
							rettangolo.PenColor.StringValue = coloreDefault;
						}
					}
					else
					{
						// The 3D view instead draws a half-transparent solid.
						rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
						rettangolo.SolidFillTransparency = 50;
					}
					solaio.Area = solaio.w * solaio.l / 10000.0;
					if (!this.tsb_aggregati_view2D.Checked)
					{
						VDProLib5.vdPolyface faccia = rettangolo.GetPolyFace(0);
						if (solaio.colorIndex > 0 && !solaio.colorbylayer)
						{
							faccia.PenColor.ColorIndex = short.Parse(solaio.colorIndex.ToString());
						}
						faccia.LayerName = this.Layer_solai;
						rettangolo.Erase();
						blocco.AddItem(faccia);
						string tipoFaccia;
						if ((tipoFaccia = solaio.tipi[solaio.tipo]) != null)
						{
							if (!(tipoFaccia == "legno"))
							{
								if (tipoFaccia == "putrelle+tav")
								{
									faccia.PenColor.StringValue = colorePutrelle;
								}
								else
								{
									faccia.PenColor.StringValue = coloreDefault;
								}
							}
							else
							{
								faccia.PenColor.StringValue = coloreLegno;
							}
						}
						else
						{
							faccia.PenColor.StringValue = coloreDefault;
						}
						// A non-empty colorstring overrides both the type colour and the colour
						// index unless the slab follows its layer colour.
						if (solaio.colorstring != "" && !solaio.colorbylayer)
						{
							faccia.PenColor.StringValue = solaio.colorstring;
						}
					}
					VDProLib5.vdInsert inserimento = this.VD1.ActiveDocument.Entities.InsertBlock(origine, blocco.Name, 1.0, 1.0, 0.0);
					matrice.Init();
					matrice.RotateZ(pareteIniziale.Rz * frmMain.PI / 180.0);
					double posX = pareteIniziale.Pin[0];
					double posY = pareteIniziale.Pin[1];
					double posZ = pareteIniziale.z + pareteIniziale.h - spessore;
					// In the 2D view the slab is placed at elevation 0 instead of 20 below the
					// wall top.
					if (this.tsb_aggregati_view2D.Checked)
					{
						posZ = 0.0;
					}
					matrice.Translate(posX, posY, posZ);
					inserimento.Transformby(matrice);
					inserimento.Invalidate();
					inserimento.Label = etichetta;
					((Control)this.VD1).Refresh();
					this.VD1.Redraw();
				}
			}
		}

		/// <summary>
		/// Builds a timber floor: one beam block extruded to the span, inserted at a regular pitch
		/// across the width, plus an optional 15-thick board. It also stores the beam self-weight
		/// in Peso_componenti[0] when the timber class is found in ArchivioMaterialeLegno.
		/// </summary>
		public void disegna_solaio_legno(clSolaio solaio)
		{
			double[] origine = new double[3];
			int numeroTravi = 0;
			double offset = 0.0;
			double spessorePavimento = 15.0;
			int indice = 0;
			double posX = 0.0;
			double posZ = 0.0;
			// When the floor is not orthogonal, span and width are swapped, so the beams run along
			// w and are repeated along l.
			double lunghezzaTravi = solaio.l;
			double larghezzaSolaio = solaio.w;
			if (!solaio.ortogonale)
			{
				lunghezzaTravi = solaio.w;
				larghezzaSolaio = solaio.l;
			}
			if (solaio.layer == null)
			{
				this.imposta_layer("solaio");
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName("solaio");
			}
			this.imposta_layer(solaio.layer.LayerName);
			if (solaio.layer == null)
			{
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName(solaio.layer.LayerName);
			}
			this.VD1.ActiveDocument.ActiveLayer = solaio.layer.LayerName;
			// The supporting wall is pareteIn, or pareteFin if pareteIn is not found; with
			// neither, the method draws nothing.
			clParete pareteAppoggio = frmMain.pareti.Find((clParete p) => p.numero == solaio.pareteIn);
			if (pareteAppoggio == null)
			{
				pareteAppoggio = frmMain.pareti.Find((clParete p) => p.numero == solaio.pareteFin);
			}
			if (pareteAppoggio != null)
			{
				string etichetta = "solaio-" + solaio.numero.ToString();
				foreach (VDProLib5.vdFigure figura in this.VD1.ActiveDocument.Entities)
				{
					if (figura.Label == etichetta)
					{
						this.VD1.ActiveDocument.Entities.RemoveItem(figura);
						((Control)this.VD1).Refresh();
						break;
					}
				}
				VDProLib5.vdFigure figuraEsistente = this.VD1.ActiveDocument.Entities.FindName(etichetta);
				if (figuraEsistente != null)
				{
					figuraEsistente.Erase();
				}
				VDProLib5.vdBlock blocco = this.VD1.ActiveDocument.Blocks.Add(solaio.blkname, origine);
				VDProLib5.vdBlock bloccoTrave = this.VD1.ActiveDocument.Blocks.Add("trave_solaio_" + solaio.numero.ToString(), origine);
				VDProLib5.vdmatrix matrice = (VDProLib5.vdmatrix)this.VD1.CreateInstance(VDProLib5.VdConstObjectType.vdmg3DMatrix);
				// The beam cross-section travi_b by travi_h is drawn in the floor block, then
				// extruded to the span length, converted to a polyface held in the beam block, and
				// erased.
				VDProLib5.vdRect rettangolo = blocco.AddRect(origine, solaio.travi_b, solaio.travi_h);
				rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
				string coloreLegno = "(176,88,0)";
				rettangolo.FillColor.StringValue = coloreLegno;
				rettangolo.PenColor.StringValue = coloreLegno;
				rettangolo.SolidFillTransparency = 50;
				rettangolo.Thickness = lunghezzaTravi;
				this.VD1.SetColorTrasparency(2, 0.3);
				VDProLib5.vdPolyface facciaTrave = rettangolo.GetPolyFace(0);
				bloccoTrave.AddItem(facciaTrave);
				rettangolo.Erase();
				// Beam count fits beams of width travi_b at pitch travi_passo; with width 400, b
				// 12 and pitch 50, floor(388/50) is 7, giving 8 beams. The offset (400 - 7*50)/2 =
				// 25 centres them at 25, 75, up to 375.
				numeroTravi = clFunctionsGen.func_converti_string_to_int(Math.Floor((larghezzaSolaio - solaio.travi_b) / solaio.travi_passo).ToString()) + 1;
				offset = (larghezzaSolaio - (numeroTravi - 1) * solaio.travi_passo) / 2.0;
				indice = 0;
				while (indice < numeroTravi)
				{
					VDProLib5.vdInsert inserimentoTrave = blocco.InsertBlock(origine, bloccoTrave.Name, 1.0, 1.0, 0.0);
					matrice.Init();
					// Each beam insert is laid along the span by the -90° X rotation;
					// non-orthogonal floors are also turned -90° about Z and stepped along Y
					// instead of X.
					matrice.RotateX(-frmMain.PI / 2.0);
					if (solaio.ortogonale)
					{
						matrice.Translate(offset + indice * solaio.travi_passo, 0.0, 0.0);
					}
					else
					{
						matrice.RotateZ(-frmMain.PI / 2.0);
						matrice.Translate(0.0, offset + indice * solaio.travi_passo, 0.0);
					}
					inserimentoTrave.Transformby(matrice);
					inserimentoTrave.Label = blocco.Name;
					inserimentoTrave.Invalidate();
					indice++;
				}
				clMaterialeLegno materiale = frmMain.ArchivioMaterialeLegno.Find((clMaterialeLegno m) => m.classe.ToLower() == solaio.legno_classe.ToLower());
				if (materiale != null)
				{
					// Weight is rok times the total beam section area, divided by width times 100;
					// it is only updated when the class matches, compared case-insensitively.
					solaio.Peso_componenti[0] = materiale.rok * solaio.travi_b * solaio.travi_h * numeroTravi / (larghezzaSolaio * 100.0);
				}
				// The board and its Area are only produced when the timber floor setting is 1.
				if (frmMain.Settings.solai_pavimlegno == 1)
				{
					rettangolo = blocco.AddRect(origine, solaio.w, solaio.l);
					rettangolo.Thickness = spessorePavimento;
					rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
					rettangolo.SolidFillTransparency = 50;
					solaio.Area = solaio.w * solaio.l / 10000.0;
					VDProLib5.vdPolyface facciaPavimento = rettangolo.GetPolyFace(0);
					if (solaio.colorIndex > 0 && !solaio.colorbylayer)
					{
						facciaTrave.PenColor.ColorIndex = short.Parse(solaio.colorIndex.ToString());
					}
					rettangolo.Erase();
					this.VD1.SetColorTrasparency(solaio.layer.PenColor.ColorIndex, solaio.colorTransparency);
					blocco.AddItem(facciaPavimento);
				}
				VDProLib5.vdInsert inserimento = this.VD1.ActiveDocument.Entities.InsertBlock(origine, blocco.Name, 1.0, 1.0, 0.0);
				posX = 0.0;
				double posY = 0.0;
				double rotazione = 0.0;
				matrice.Init();
				posX = pareteAppoggio.x + solaio.dxi;
				posY = pareteAppoggio.y - (pareteAppoggio.dyi - pareteAppoggio.s / 2.0 * solaio.ecc_app) * solaio.verso;
				if (solaio.verso == -1)
				{
					posY -= solaio.l;
				}
				// The slab sits 15 below the wall top when the board is drawn and at the wall top
				// when solai_pavimlegno is 0.
				posZ = pareteAppoggio.z + pareteAppoggio.h - spessorePavimento * frmMain.Settings.solai_pavimlegno;
				rotazione = pareteAppoggio.Rz;
				matrice.RotateZ(rotazione * frmMain.PI / 180.0);
				matrice.Translate(posX, posY, posZ);
				inserimento.Transformby(matrice);
				inserimento.Label = "solaio-" + solaio.numero.ToString();
				inserimento.Invalidate();
				this.imposta_layer("0");
			}
		}

		/// <summary>
		/// Builds a steel joist floor: the steel profile from SezioneAcciaio is extruded to the
		/// span and repeated at pitch travi_passo. When the floor setting is 1, one tile block
		/// fills the span between the flanges. The method also stores the steel self-weight per
		/// unit of Area in Peso_componenti[0].
		/// </summary>
		public void disegna_solaio_PutrelleTavelloni(clSolaio solaio)
		{
			double[] origine = new double[3];
			double[] puntoTavelloni = new double[3];
			int numeroPutrelle = 0;
			double offset = 0.0;
			double spessorePavimento = 15.0;
			int indice = 0;
			double posX = 0.0;
			double posZ = 0.0;
			double lunghezzaTravi = solaio.l;
			double larghezzaSolaio = solaio.w;
			if (!solaio.ortogonale)
			{
				lunghezzaTravi = solaio.w;
				larghezzaSolaio = solaio.l;
			}
			if (solaio.layer == null)
			{
				this.imposta_layer("solaio");
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName("solaio");
			}
			this.imposta_layer(solaio.layer.LayerName);
			if (solaio.layer == null)
			{
				solaio.layer = this.VD1.ActiveDocument.Layers.FindName("solaio");
			}
			this.VD1.ActiveDocument.ActiveLayer = solaio.layer.LayerName;
			clParete pareteAppoggio = frmMain.pareti.Find((clParete p) => p.numero == solaio.pareteIn);
			if (pareteAppoggio == null)
			{
				pareteAppoggio = frmMain.pareti.Find((clParete p) => p.numero == solaio.pareteFin);
			}
			if (pareteAppoggio != null)
			{
				string etichetta = "solaio-" + solaio.numero.ToString();
				foreach (VDProLib5.vdFigure figura in this.VD1.ActiveDocument.Entities)
				{
					if (figura.Label == etichetta)
					{
						this.VD1.ActiveDocument.Entities.RemoveItem(figura);
						((Control)this.VD1).Refresh();
						break;
					}
				}
				VDProLib5.vdFigure figuraEsistente = this.VD1.ActiveDocument.Entities.FindName(etichetta);
				if (figuraEsistente != null)
				{
					figuraEsistente.Erase();
				}
				VDProLib5.vdBlock blocco = this.VD1.ActiveDocument.Blocks.Add(solaio.blkname, origine);
				VDProLib5.vdBlock bloccoPutrella = this.VD1.ActiveDocument.Blocks.Add("putrella_solaio_" + solaio.numero.ToString(), origine);
				VDProLib5.vdBlock bloccoTavellone = this.VD1.ActiveDocument.Blocks.Add("tavellone_solaio_" + solaio.numero.ToString(), origine);
				VDProLib5.vdmatrix matrice = (VDProLib5.vdmatrix)this.VD1.CreateInstance(VDProLib5.VdConstObjectType.vdmg3DMatrix);
				// The "travi_acciaio" layer is created if missing, since its pen colour is read
				// next to colour the joists.
				if (this.VD1.ActiveDocument.Layers.FindName("travi_acciaio") == null)
				{
					this.crea_layer("travi_acciaio", "acciaio");
				}
				VDProLib5.vdPolyline sezione = blocco.AddPolyLine(this.SezioneAcciaio(solaio.sezioneAcciaio, blocco, false, solaio).VertexList);
				sezione.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
				string coloreAcciaio = this.VD1.ActiveDocument.Layers.FindName("travi_acciaio").PenColor.StringValue;
				sezione.FillColor.StringValue = coloreAcciaio;
				sezione.PenColor.StringValue = coloreAcciaio;
				sezione.SolidFillTransparency = 50;
				sezione.Thickness = lunghezzaTravi;
				sezione.Flag = VDProLib5.VdConstPlineFlag.vdPLineClosed;
				this.VD1.SetColorTrasparency(2, 0.3);
				VDProLib5.vdPolyface facciaPutrella = sezione.GetPolyFace(0);
				bloccoPutrella.AddItem(facciaPutrella);
				sezione.Erase();
				// No +1 here, so with width 400 and pitch 60 floor(6.67) gives 6 joists. The
				// offset (400 - 5*60)/2 = 50 places them at 50, 110, up to 350.
				numeroPutrelle = clFunctionsGen.func_converti_string_to_int(Math.Floor(larghezzaSolaio / solaio.travi_passo).ToString());
				offset = (larghezzaSolaio - (numeroPutrelle - 1) * solaio.travi_passo) / 2.0;
				indice = 0;
				while (indice < numeroPutrelle)
				{
					VDProLib5.vdInsert inserimentoPutrella = blocco.InsertBlock(origine, bloccoPutrella.Name, 1.0, 1.0, 0.0);
					matrice.Init();
					matrice.RotateX(-frmMain.PI / 2.0);
					if (solaio.ortogonale)
					{
						matrice.Translate(offset + indice * solaio.travi_passo, 0.0, 0.0);
					}
					else
					{
						matrice.RotateZ(-frmMain.PI / 2.0);
						matrice.Translate(0.0, offset + indice * solaio.travi_passo, 0.0);
					}
					inserimentoPutrella.Transformby(matrice);
					inserimentoPutrella.Label = blocco.Name;
					inserimentoPutrella.Invalidate();
					indice++;
				}
				solaio.Area = solaio.w * solaio.l / 10000.0;
				// 7850, the usual steel density, times span, section area and joist count, divided
				// by 1000000, is then divided by Area to give a weight per unit of area.
				solaio.Peso_componenti[0] = 7850.0 * lunghezzaTravi * sezione.Area * numeroPutrelle / 1000000.0;
				solaio.Peso_componenti[0] = solaio.Peso_componenti[0] / solaio.Area;
				// The profile height is taken from sezioneAcciaio_dati[2] and the flange thickness
				// from [4], so that array needs at least five entries.
				double altezzaProfilo = solaio.sezioneAcciaio_dati[2];
				double spessoreAla = solaio.sezioneAcciaio_dati[4];
				if (frmMain.Settings.solai_pavimlegno == 1)
				{
					double larghezzaTavellone = solaio.w;
					// The tile is as thick as the profile minus both flanges and 5 shorter than l.
					// With a height of 160 and a flange of 7.4 it is 145.2 thick and is inserted
					// at z = -145.2 - 7.4 = -152.6.
					double spessoreTavellone = altezzaProfilo - 2.0 * spessoreAla;
					double lunghezzaTavellone = solaio.l - 5.0;
					VDProLib5.vdRect rettangolo = bloccoTavellone.AddRect(origine, larghezzaTavellone, lunghezzaTavellone);
					rettangolo.Thickness = spessoreTavellone;
					string coloreTavellone = "(244,122,0)";
					rettangolo.FillMode = VDProLib5.VdConstFill.vdFillModeSolid;
					rettangolo.SolidFillTransparency = 50;
					rettangolo.FillColor.StringValue = coloreTavellone;
					rettangolo.PenColor.StringValue = rettangolo.FillColor.StringValue;
					this.VD1.SetColorTrasparency(rettangolo.PenColor.ColorIndex, solaio.colorTransparency);
					VDProLib5.vdPolyface facciaTavellone = rettangolo.GetPolyFace(0);
					if (solaio.colorIndex > 0 && !solaio.colorbylayer)
					{
						facciaPutrella.PenColor.ColorIndex = short.Parse(solaio.colorIndex.ToString());
					}
					rettangolo.Erase();
					this.VD1.SetColorTrasparency(solaio.layer.PenColor.ColorIndex, solaio.colorTransparency);
					bloccoTavellone.AddItem(facciaTavellone);
					puntoTavelloni[0] = 0.0;
					puntoTavelloni[1] = 0.0;
					puntoTavelloni[2] = -spessoreTavellone - (altezzaProfilo - spessoreTavellone) / 2.0;
					VDProLib5.vdInsert inserimentoTavelloni = blocco.InsertBlock(puntoTavelloni, bloccoTavellone.Name, 1.0, 1.0, 0.0);
					inserimentoTavelloni.Invalidate();
					matrice.Init();
				}
				VDProLib5.vdInsert inserimento = this.VD1.ActiveDocument.Entities.InsertBlock(origine, blocco.Name, 1.0, 1.0, 0.0);
				posX = 0.0;
				double posY = 0.0;
				double rotazione = 0.0;
				matrice.Init();
				posX = pareteAppoggio.x + solaio.dxi;
				posY = pareteAppoggio.y - (pareteAppoggio.dyi - pareteAppoggio.s / 2.0 * solaio.ecc_app) * solaio.verso;
				if (solaio.verso == -1)
				{
					posY -= solaio.l;
				}
				// Both terms are multiplied by zero, so the slab is placed at the top of the
				// supporting wall, z + h, whatever the floor setting.
				posZ = pareteAppoggio.z + pareteAppoggio.h - (0.0 * spessorePavimento + 0.0 * altezzaProfilo) * frmMain.Settings.solai_pavimlegno;
				rotazione = pareteAppoggio.Rz;
				matrice.RotateZ(rotazione * frmMain.PI / 180.0);
				matrice.Translate(posX, posY, posZ);
				inserimento.Transformby(matrice);
				inserimento.Label = etichetta;
				inserimento.Invalidate();
				this.imposta_layer("0");
			}
		}
	}
}
