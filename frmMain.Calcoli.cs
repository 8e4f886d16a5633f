/*
 * Computes structural results for masonry elements: masses of corner walls bounded by a detachment
 * line, timber roof geometry, vault weights and springing thrust, the minimum safety coefficients
 * over printed checks, seismic response spectrum points, and anchor-tie resistances. Several
 * methods create temporary polylines or lines in VD1's active document to use its area, vertex and
 * intersection routines, then erase them. Results are written into the objects passed in or into
 * the shared Progetto and MatrSpettri fields, so callers read them from there after the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using VDProLib5;
using System.Management;

using System.Xml;

namespace elraTro
{
	/// <summary>
	/// Description of frmMain.
	/// </summary>
	/// 
	public partial class frmMain : Form
	{
		///<summary>
		///Calcola il peso della massa cantonale.
		///</summary>
		public void calcola_masse_lineadistacco(clLineaDistacco linea)
		{
			// An empty point array returns before the lists are reset, so masse and polilinee keep
			// whatever an earlier call left in them.
			if (linea.Pti.GetLength(0) == 0) return;

			// Outputs are cleared before any early return below, so a line with no corner walls or
			// no primary walls ends up with empty lists.
			linea.masse = new List<Massa>();
			linea.polilinee.Clear();
			Massa mm = new Massa();

			List<clParete> cantonali = clFunctionsGen.find_parete_all("cantonale", 0, linea.allineamento, ref pareti);

			if (cantonali.Count < 1) return;

			double[] pt0 = new double[3];
			double[] ptOrig = new double[3];
			double[] ptMin = new double[3];
			double[] pint = new double[3];

			double s_primarie = 0;

			// Fallback thickness from the base primary wall; it is replaced at each corner wall by
			// the primary wall found at that wall's z.
			clParete p_pri = clFunctionsGen.find_parete_allineam_z(1, 0, ref pareti);
			if (p_pri != null) s_primarie = p_pri.s;

			int x;
			x = 0;
			List<double[]> pt_pri = new List<double[]>();
			double[] ptrif = new double[2];

			try
			{
				List<clParete> pp = clFunctionsGen.find_parete_all("primaria", 0, 0, ref pareti);

				if (pp == null || pp.Count == 0) return;
				clFunctionsGen.pareti_ordina(ref pp, "z", false);

				x = -1;
				ptrif = new double[2] { 0, 0 };
				double[] ppt;
				double[] ppt1;

				foreach (clParete pr in pp)
				{
					x++;
					ppt = new double[2] { pr.dyi - pr.s / 2, pr.z };
					ppt1 = new double[2] { pr.dyi - pr.s / 2, pr.z + pr.h };

					if (x == 0) pt_pri.Add(ppt);
					else if (ptrif[0] != ppt[0]) pt_pri.Add(ppt);

					pt_pri.Add(ppt1);
					ptrif = new double[2] { ppt1[0], ppt1[1] };
				}

				ptrif = new double[2] { 0, 0 };
				if (linea.Pti == null) return;
				if (linea.Pti.GetLength(0) < 2) return;

				List<double[]> pbase = new List<double[]>();

				int rp = linea.Pti.GetLength(0);
				// If the line runs downward (first y above last y), columns 0 and 1 are reversed
				// in place so pbase starts at the lowest end; column 2 is left as it was. Example:
				// y values 500, 250, 0 become 0, 250, 500.
				if(linea.Pti[0,1] > linea.Pti[rp-1,1])
				{
					double[,] ptt = new double[rp,3];
					for(x=0;x<rp;x++)
					{
						ptt[x,0] = linea.Pti[(rp-1)-x,0];
						ptt[x,1] = linea.Pti[(rp-1)-x,1];
					}
					for(x=0;x<rp;x++)
					{
						linea.Pti[x,0] = ptt[x,0];
						linea.Pti[x,1] = ptt[x,1];
					}
				}

				for (x = 0; x < rp; x++)
				{
					pbase.Add(new double[2] { 
						linea.Pti[x, 0],
						linea.Pti[x, 1] });
				}

				// pt0pol and ptMaxbase are the bottom and top endpoints that each corner wall is
				// clipped against.
				double[] pt0pol = pbase[0];
				double[] ptMaxbase = pbase[rp - 1];

				clParete pas;
				double[] p_0;
				double[] p_1;
				double[] p0pol;
				double[] ptMaxpol;
				vdBlock bl;
				vdPolyline ppl;

				foreach (clParete p in cantonali)
				{
					// Temporary block that hosts the mass polyline so its Area and VertexList can
					// be read; it is erased after the mass is stored.
					bl = VD1.ActiveDocument.Blocks.Add("temp", ptOrig);

					// Corner walls lying wholly below the line's start or starting at or above its
					// end are skipped.
					if (p.z + p.h < pt0pol[1] || p.z >= ptMaxbase[1]) continue;


					// The primary wall at the corner's base height gives the vertical face x = dyi
					// - s/2. p_0 is its foot and p_1 its top, capped at the lower of the two wall
					// tops.
					pas = clFunctionsGen.find_parete_allineam_z(1, p.z, ref pareti);
					if (pas != null) s_primarie = pas.s;

					if (pas != null)
					{
						p_0 = new double[] { pas.dyi - s_primarie / 2, pas.z };
						double hh = Math.Min(pas.z + pas.h, p.z + p.h);
						p_1 = new double[] { pas.dyi - s_primarie / 2, hh };
						p0pol = new double[] { pt0pol[0], pt0pol[1] };
						// iPtInf ends on the last vertex in list order whose y is at or below
						// p_0's height. Example: y values 0, 200, 400 with p_0 at 300 give iPtInf
						// = 1.
						int iPtInf = 0;
						x = -1;
						foreach (double[] pptt in pbase)
						{
							x++;
							if (pptt[1] <= p_0[1])
							{
								p0pol = new double[] { pptt[0], pptt[1] };
								iPtInf = x;
							}
						}

						// Scanning down and keeping each hit leaves iPtSup on the lowest index
						// whose y reaches p_1. Example: y values 0, 200, 400 with p_1 at 350 give
						// iPtSup = 2. With no hit it stays at rp-1.
						ptMaxpol = new double[] { ptMaxbase[0], ptMaxbase[1] };
						int iPtSup = rp - 1;
						x = rp - 1;
						for (x = rp - 1; x >= 0; x--)
						{
							if (pbase[x][1] >= p_1[1])
							{
								iPtSup = x;
								ptMaxpol = new double[] { pbase[x][0], pbase[x][1] };
							}
						}
						// Degenerate cases are skipped: clipped endpoints that coincide, a lower
						// index already at the last vertex, or an upper index at the first.
						if (clFunctionsGen.geomDistance(p0pol, ptMaxpol) == 0 || iPtInf == rp - 1 || iPtSup == 0) continue;

						// A lower vertex below p_0 is replaced by the crossing of segment
						// iPtInf→iPtInf+1 with the horizontal through p_0. That horizontal is
						// built from a point 1000 units to the left. A null crossing skips the
						// wall.
						if (p0pol[1] < p_0[1])
						{
							pt0 = new double[] { pbase[iPtInf + 1][0], pbase[iPtInf + 1][1] };
							ptMin = new double[] { p_0[0] - 1000, p_0[1] };

							pint = clFunctionsGen.geomInters(0, pt0, p0pol, p_0, ptMin);
							if (pint == null) continue;
							p0pol = new double[] { pint[0], pint[1] };
						}

						// The top end is brought to p_1's height the same way, using segment
						// iPtSup-1→iPtSup, whether the vertex lies above or below that height.
						if (ptMaxpol[1] > p_1[1])
						{
							pt0 = new double[] { pbase[iPtSup - 1][0], pbase[iPtSup - 1][1] };
							ptMin = new double[] { p_1[0] - 1000, p_1[1] };

							pint = clFunctionsGen.geomInters(0, pt0, ptMaxpol, p_1, ptMin);
							if (pint == null) continue;
							ptMaxpol = new double[] { pint[0], pint[1] };
						}
						if (ptMaxpol[1] < p_1[1])
						{
							pt0 = new double[] { pbase[iPtSup - 1][0], pbase[iPtSup - 1][1] };
							ptMin = new double[] { p_1[0] - 1000, p_1[1] };

							pint = clFunctionsGen.geomInters(0, pt0, ptMaxpol, p_1, ptMin);
							if (pint == null) continue;
							ptMaxpol = new double[] { pint[0], pint[1] };
						}
						// If the line's clipped top lies right of the wall face, no mass is formed
						// for this wall.
						if (p_1[0] < ptMaxpol[0]) continue;


						// When the lower end lies right of the face, the scan moves to the last
						// vertex at or left of the face x. The segment ending there is then cut by
						// the vertical face p_0–p_1.
						if (p0pol[0] > p_0[0])
						{
							pt0 = new double[] { pbase[iPtInf + 1][0], pbase[iPtInf + 1][1] };

							if (pt0[0] > p_0[0])
							{
								for (x = iPtInf + 1; x < rp; x++)
								{
									if (pbase[x][0] <= p_0[0])
									{
										iPtInf = x - 1;
										p0pol = new double[] { pbase[iPtInf][0], pbase[iPtInf][1] };
										pt0 = new double[] { pbase[x][0], pbase[x][1] };
									}
								}
							}

							if (iPtInf == iPtSup) continue;

							pint = clFunctionsGen.geomInters(0, pt0, p0pol, p_0, p_1);
							if (pint == null) continue;
							p0pol = new double[] { pint[0], pint[1] };
						}

						// The face ends are clamped to the clipped line ends, so the vertical side
						// never runs past the polygon.
						p_0[1] = Math.Max(p0pol[1], p_0[1]);
						p_1[1] = Math.Min(ptMaxpol[1], p_1[1]);

						// Closed polygon order: face top, face foot, lower line end, the line's
						// inner vertices, upper line end. Its Area and vertices give the mass.
						ppl = bl.AddPolyLine(p_1);
						ppl.AppendVertex(p_1);
						ppl.AppendVertex(p_0);
						ppl.AppendVertex(p0pol);
						for (x = iPtInf + 1; x < iPtSup; x++)
						{
							ppl.AppendVertex(pbase[x]);
						}
						ppl.AppendVertex(ptMaxpol);
						ppl.Flag = VdConstPlineFlag.PlFlagCLOSE;

						linea.polilinee.Add(ppl);

						mm = new Massa();
						mm.Pg = clFunctionsGen.calcola_baricentro_massa_cantonale((double[,])ppl.VertexList);
						// Weight is area × wall thickness × gamma / 1,000,000. Example: area
						// 20000, s 40, gamma 18 gives 14.4.
						mm.peso = ppl.Area * p.s * p.materiale.gamma / 1000000;
						mm.parete_num = p.numero;

						linea.masse.Add(mm);

						bl.Erase();
					}
				}
			}
			catch (Exception e)
			{
				// Any exception ends the whole loop after the message, leaving the masses of walls
				// processed so far.
				MessageBox.Show("Errore in fase di calcolo delle masse dei cantonali (err. 2644A):\n" + e.Message, "calcolo masse", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
			}
		}

		///<summary>
		///Legge da XmlNode la geometria dell' arcareccio, li inserisce in un poliline A UN PUNTO VUOTA e li assegna alla linea in oggetto
		///</summary>
		public void leggi_pl_lineafrattura_da_XmlNode(clLineaDistacco linea, XmlNode XnPti)
		{
			vdPolyline ppl;
			vdBlock bl;
			string[] stt;
			double[] pt = new double[3];
			int jj = 0;

			// Each child node's text is split on '|' into x and y; nodes with fewer than two parts
			// are ignored. The first valid point overwrites the polyline's initial vertex, and
			// later points are appended.
			bl = VD1.ActiveDocument.Blocks.Add("temp", pt);
			ppl = bl.AddPolyLine(pt);

			linea.pl = ppl;

			foreach (XmlNode xntt in XnPti)
			{
				stt = xntt.InnerText.Split('|');
				if (stt.Length > 1)
				{
					pt[0] = func_converti_string_to_db(stt[0]);
					pt[1] = func_converti_string_to_db(stt[1]);
					if (jj == 0) ppl.SetVertexAt(0, pt);
					if (jj > 0) ppl.AppendVertex(pt);
					jj++;
				}
			}
			linea.pl = ppl;
			// Called only after pl holds every parsed vertex.
			linea.leggi_pti_da_pl();

			bl.Erase();
		}

		public void calcola_geometria_coperturalegno(clCoperturaLegno copertura)
		{
			double[] pA = new double[3]; double[] pB = new double[3]; double[] pC = new double[3];
			double yx, d1, d2, hsx, dz, zcdx;

			zcdx = 0;
			// The start wall is tried first, then the end wall; with neither, nothing on the roof
			// is changed.
			clParete p1=func_find_parete(copertura.pareteIn);

			if (p1==null) p1 = func_find_parete(copertura.pareteFin);
			if (p1 == null) return;
			int tipo = copertura.tipo;
			// The local tipo promotes type 0 to 2 when the wall has a ridge height; copertura.tipo
			// itself keeps 0.
			if (copertura.tipo==0 && p1.colmo_h > 0) tipo = 2;

			double L = copertura.lunghezza;
			double BB = copertura.larghezza;
			copertura.capriata.L = BB;

			double H = copertura.H;
			double ecc = copertura.capriata.eccCorr;
			double H1 = copertura.capriata.H;
			double d = copertura.capriata.corrInf.h;
			double dmonacodx = copertura.capriata.corrSupdx.h;
			double dmonacosx = copertura.capriata.corrSupsx.h;
			double hmonaco = copertura.capriata.monaco.h;

			double WH = copertura.arcareccio.h;

			double alfa = (copertura.alfa_falda_diretta * PI) / 180;

			double alfadx = 0;
			double alfasx = 0;

			// Tested on copertura.tipo, not the promoted local tipo, so types 0 and 2 never
			// compute the truss slopes below.
			if (copertura.tipo == 2 || copertura.tipo== 0) copertura.capriata_esiste = 0;
			
			// Horizontal runs to the apex shifted by the tie eccentricity. Example: BB 800, ecc 50
			// give d1 350, d2 450.
			d1 = BB / 2 - ecc;
			d2 = BB / 2 + ecc;
			zcdx = d * copertura.capriata.corrInf.esiste * copertura.capriata_esiste;

			// Rafter length is sqrt(yx² + d² - dz²), with dz the purlin depth plus spacing. Slope
			// is π/2 - atan(d/yx) - atan(dz/length). Example: yx 300, d1 400, dz 0 give length 500
			// and slope atan(0.75), about 0.6435 rad.
			if (copertura.capriata_esiste == 1)
			{
				yx = H - zcdx;
				dz = (WH + copertura.arcarecci_dz) * copertura.arcareccio.esiste;
				zcdx = Math.Sqrt(yx * yx + d1 * d1 - dz * dz);
				copertura.Lfalda_dx=zcdx + copertura.dLfalda;
				yx = Math.Atan(d1 / yx);
				dz = Math.Atan(dz / zcdx);
				alfadx = PI / 2 - yx - dz;
				copertura.alfadx = alfadx;
				copertura.capriata.alfadx = alfadx;

				// zcdx was overwritten by the right-side length, so the tie depth is recomputed
				// before the left side.
				zcdx = d * copertura.capriata.corrInf.esiste * copertura.capriata_esiste;
				yx = H - zcdx;
				dz = (WH + copertura.arcarecci_dz)* copertura.arcareccio.esiste;
				zcdx = Math.Sqrt(yx * yx + d2 * d2 - dz * dz);
				copertura.Lfalda_sx=zcdx + copertura.dLfalda;
				yx = Math.Atan(d2 / yx);
				dz = Math.Atan(dz / zcdx);
				alfasx = PI / 2 - yx - dz;
				copertura.alfasx = alfasx;
				copertura.capriata.alfasx = alfasx;
			}

			// Gable on the wall's own ridge: slopes are atan(ridge height / run). Example: b 1000,
			// colmo_dx 400, H 200 give d1 600 and alfadx atan(1/3).
			if (tipo == 2)
			{
				d1 = p1.b - p1.colmo_dx;
				d2 = p1.colmo_dx;

				H = p1.colmo_h;
				alfadx = Math.Atan(H/d1);
				alfasx = Math.Atan(H / d2);

				copertura.arcareccio.esiste = 1;
				copertura.Lfalda_dx = Math.Sqrt(H * H + d1 * d1) + copertura.dLfalda;
				copertura.Lfalda_sx = Math.Sqrt(H * H + d2 * d2) + copertura.dLfalda;

				copertura.arcareccio.L = copertura.larghezza;
				copertura.colmo.L = copertura.larghezza;
			}
			if (tipo == 0)
			{
				d1 = p1.b;
				d2 = 0;
				H = 0;
				alfadx = 0;
				alfasx = 0;
				zcdx = copertura.arcarecci_sporgenza * copertura.arcareccio.esiste;
				copertura.Lfalda_dx = d1 + copertura.dLfalda;
				copertura.Lfalda_sx = 0;

				// Single pitch: the purlin spans the width plus the overhang, or the width alone
				// when the bearing is shorter than the wall thickness, divided by cos(alfa).
				// Example: 500 + 50 at 30° give about 635.
				zcdx = copertura.larghezza + copertura.arcarecci_sporgenza;
				if (copertura.L_appoggio < p1.s) zcdx = copertura.larghezza;

				copertura.arcareccio.L = zcdx / Math.Cos(alfa);
				copertura.Lfalda_dx = copertura.arcareccio.L + copertura.dLfalda;
				copertura.Lfalda_sx = 0;

				copertura.colmo.esiste = 0;
				copertura.calcola_num_arcarecci_da_passo();
			}

			if (d1 == 0) alfadx = 100;
			if (d2 == 0) alfasx = 100;

			copertura.alfadx = alfadx;
			copertura.alfasx = alfasx;
			copertura.capriata.alfadx = copertura.alfadx;
			copertura.capriata.alfasx = copertura.alfasx;

			// Truss height is run × tan(slope), plus the tie depth if the tie exists, minus half
			// the king post width × tan(slope) if that exists. Example: run 400, tan 0.75, tie 20,
			// king post 20 give 300 + 20 - 7.5 = 312.5.
			if (tipo == 1)
			{
				zcdx = copertura.capriata.corrInf.esiste * d;
				pC[0] = BB;
				pC[1] = zcdx;

				pA[0] = (BB / 2) + ecc;
				pA[1] = 0;

				pB[0] = pA[0];
				pB[1] = 100;

				zcdx = (BB / 2) - ecc;
				hsx = zcdx * Math.Tan(alfadx) + copertura.capriata.corrInf.h * copertura.capriata.corrInf.esiste;
				if (copertura.capriata.monaco.esiste == 1)
				{
					zcdx = copertura.capriata.monaco.h / 2;
					zcdx = zcdx * Math.Tan(alfadx);
					hsx -= zcdx;
				}
				copertura.capriata.H = hsx;
				// A truss spacing below 1 is reset to 300.
				if (copertura.capriata_passo < 1) copertura.capriata_passo = 300;
				copertura.arcareccio.L = copertura.lunghezza;
			}
			copertura.ecc_appoggio = 0;
			// A bearing shorter than the wall offsets the support by minus half the difference.
			// Example: s 40, L_appoggio 30 give -5.
			if (copertura.L_appoggio < p1.s)
			{
				copertura.ecc_appoggio = (-(p1.s - copertura.L_appoggio))/2;
			}
		}

		///<summary>
		///Calcola il peso della volta
		///
		///</summary>
		public void calcola_volta(clVolta volta)
		{
			int i = 0;
			double Prinf, Parco, Psol, ps, bb, ps_o, qual, Lp, Hrinf;
			double gamma2;
			double htot = volta.h_rinf_chiave + volta.h_chiave + volta.s;
			double P = 0;
			double x1, x2, yx, Pt, px;
			double RINT = volta.Rint;
			double REXT = volta.Rext;
			// Fewer than two voussoirs falls back to six.
			if (volta.num_conci < 2) volta.num_conci = 6;

			volta.conci.Clear();
			double[] pt1 = { Math.Floor(volta.W / 3D),0 };
			volta.V1 = pt1;
			double fi0 = 0;

			i = 0;
			for (i = 0; i < volta.num_conci; i++)
			{
				clconcio cc = new clconcio();
				// Each voussoir gets Area_arco / (2·num_conci) and an equal share of the angle
				// gamma. Its mid angle is (i + 0.5)·alfa. Example: gamma 1.2 and 6 voussoirs give
				// alfa 0.2 and a first mid angle of 0.1.
				cc.Area = volta.Area_arco / (2 * volta.num_conci);
				cc.numero = i;

				cc.alfa = volta.gamma / volta.num_conci;

				gamma2 = (i + 0.5) * cc.alfa;
				cc.gamma = gamma2;
				cc.Hrinf = volta.h_rinf_chiave + volta.Rext * (1 - Math.Cos(gamma2));
				cc.Lp = volta.Lc * Math.Cos(gamma2);

				P = htot + RINT * Math.Cos(volta.gamma) - REXT * Math.Cos(gamma2 - cc.alfa / 2);
			

				// Floor load on the voussoir's horizontal projection Lp: slab weight plus
				// permanent load plus psi times variable load.
				Psol = (volta.ps_solaio + volta.carico_perm + volta.carico_psi * volta.carico_var) * cc.Lp / 100;
				Prinf = cc.Arinf * volta.ps_rinfianco / 10000;
				Parco = cc.Area * volta.ps_arco / 10000;
				ps = Psol + Prinf;

				cc.Psol = Psol;
				cc.Pp = Parco;
				cc.Prinf = Prinf;

				// Centroid radius of an annular sector: alfa(Rext³ - Rint³)/3 divided by its area.
				// The y coordinate is shifted by Rint - h_chiave into the vault's reference frame.
				bb = cc.alfa * (Math.Pow(REXT, 3) - Math.Pow(RINT, 3)) / 3;
				bb /= cc.Area;

				qual = bb * Math.Sin(gamma2);
				cc.Garco[0] = qual;
				qual = bb * Math.Cos(gamma2);
				qual -= RINT - volta.h_chiave;
				cc.Garco[1] = qual;

				qual = volta.Rext * Math.Sin(gamma2);
				cc.Gsol[0] = qual;
				qual = volta.s_solaio / 2;
				ps_o = htot + qual;
				cc.Gsol[1] = ps_o;

				// The backfill centroid is the weighted mean of a rectangle Lp × P and a second
				// part x2 that depends on the backfill height above P.
				x1 = volta.Rext * Math.Sin(gamma2);
				yx = htot - P / 2;
				Lp = cc.Lp * P;
				Hrinf = x1 + cc.Lp / 6;
				qual = yx - P / 2 - 2 * (cc.Hrinf - P) / 3;

				x2 = cc.Lp * 2 * (cc.Hrinf - P) / 2;
				cc.Grinf[0] = (x1 * Lp + Hrinf * x2) / (Lp + x2);
				cc.Grinf[1] = (yx * Lp + qual * x2) / (Lp + x2);

				// Gp weights the slab and backfill centroids by their loads; G then combines Gp
				// with the arch centroid by weight.
				cc.Gp[0] = (cc.Gsol[0] * Psol + cc.Grinf[0] * Prinf) / (Psol + Prinf);
				cc.Gp[1] = (cc.Gsol[1] * Psol + cc.Grinf[1] * Prinf) / (Psol + Prinf);


				x1 = cc.Garco[0];
				Hrinf = cc.Gp[0];
				yx = cc.Garco[1];
				qual = cc.Gp[1];

				cc.G[0] = (x1 * Parco + Hrinf * ps) / (ps + Parco);
				cc.G[1] = (yx * Parco + qual * ps) / (ps + Parco);

				cc.P = ps + Parco;
				// fi0 accumulates weight from the crown outward. The funicular slope alfafun is
				// -fi0 / V1[0], with V1[0] set to -W/3 only if it was zero.
				fi0 = cc.P * 1 + fi0;

				cc.Pf0[0] = 0;
				cc.Pf0[1] = fi0;

				if (volta.V1[0] == 0) volta.V1[0] = -volta.W / 3;
				Pt = -fi0 / volta.V1[0];
				cc.alfafun = Pt;

				volta.conci.Add(cc);
			}



			volta.Fv_imposta = 0;
			double pm = 0;
			foreach (clconcio cc in volta.conci)
			{
				if (cc.P > pm) pm = cc.P;
				volta.Fv_imposta = volta.Fv_imposta + cc.P;
			}
			// Heaviest voussoir is scaled to a quarter of the crown height. Example: h_chiave 40
			// and pm 200 give px 0.05.
			px = 1;
			if (pm > 0) px = 0.25 * volta.h_chiave / pm;

			double[] pf0x = new double[2];
			// Funicular polygon: each segment starts at its voussoir's centroid x and runs to the
			// next centroid x (Lp for the last). It rises px·dx·alfafun, and each segment starts
			// at the height where the previous one ended.
			foreach (clconcio cc in volta.conci)
			{
				double px1;
				px1 = cc.Lp;
				if (cc.numero < volta.conci.Count - 1) px1 = volta.conci[cc.numero + 1].G[0] - cc.G[0];

				if (cc.numero == 0)
				{
					pf0x[0] = cc.G[0];
				}
				cc.Pfi[0] = cc.G[0];
				cc.Pfi[1] = pf0x[1];

				cc.Pff[0] = cc.Pfi[0] + px1;
				qual = px * px1 * cc.alfafun;
				cc.Pff[1] = cc.Pfi[1] + qual;

				pf0x = cc.Pff;
			}

			double[] pin = new double[2];
			vdLine linea;
			vdLine linea1;
			object pint;
			// The first segment's line from the origin and the last segment, both extended, meet
			// at the resultant's line of action; its x becomes G[0]. The temporary lines are
			// erased at once.
			linea = VD1.ActiveDocument.Entities.AddLine(pin, volta.conci[0].Pfi);
			linea1 = VD1.ActiveDocument.Entities.AddLine(volta.conci[volta.conci.Count - 1].Pfi, volta.conci[volta.conci.Count - 1].Pff);

			pint = linea.IntersectWith((vdFigure)linea1, VdConstInters.VdIntExtendBoth);
			linea.Erase();
			linea1.Erase();


			double[,] pr = (double[,])pint;
			volta.G[0] = pr[0, 0];
			volta.C0[0] = 0;
			// Thrust line through G at crown height h_chiave + 2s/3 and through C1 on radius Rint
			// + s/3 at the springing. Its angle splits the total vertical load into horizontal
			// thrust and resultant.
			volta.C0[1] = volta.h_chiave + 2 * volta.s / 3;
			volta.G[1] = volta.C0[1];

			Pt = RINT + volta.s / 3;
			volta.C1[0] = Pt * Math.Sin(volta.gamma);
			volta.C1[1] = Pt * Math.Cos(volta.gamma) - RINT + volta.h_chiave;


			x1 = volta.C1[0] - volta.G[0];
			yx = volta.G[1] - volta.C1[1];
			volta.alfa_Fimposta = Math.Atan(yx / x1);

			volta.Fo_imposta = volta.Fv_imposta / Math.Tan(volta.alfa_Fimposta);
			volta.F_imposta = Math.Sqrt(Math.Pow(volta.Fv_imposta, 2) + Math.Pow(volta.Fo_imposta, 2));

			// Per-unit-width forces are scaled by L/100 to the vault's length.
			volta.F_imposta = volta.F_imposta * volta.L / 100;
			volta.Fo_chiave = volta.Fo_chiave * volta.L / 100;
			volta.Fo_imposta = volta.Fo_imposta * volta.L / 100;
			volta.Fv_imposta = volta.Fv_imposta * volta.L / 100;
		}

		public void calcola_Csic_min()
		{
			int i = 0;
			// -100 marks an unset entry. Each of the four slots takes the minimum over non-null
			// checks whose stampa is not zero. Example: 1.2 and 0.9 give 0.9. With no such checks
			// the slots stay -100.
			Progetto.Csic[0] = -100;
			Progetto.Csic[1] = -100;
			Progetto.Csic[2] = -100;
			Progetto.Csic[3] = -100;
			foreach (clVerifica vv in verifiche)
			{
				if (vv==null || vv.stampa == 0) continue;
				for (i = 0; i < 4; i++)
				{
					if (Progetto.Csic[i] == -100) Progetto.Csic[i] = vv.Csic[i];
					if (vv.Csic[i] < Progetto.Csic[i]) Progetto.Csic[i] = vv.Csic[i];
				}
			}
		}

		private double calcola_CaricoVariabile_solaio(string cat)
		{
			// Category codes map by position to the values in v; an unknown code returns 0.
			string[] s = new string[] { "A", "B1", "B2", "C1", "C2", "C3", "D1", "D2", "E1", "E2", "F", "G", "H1", "H2", "H3" };
			double[] v = new double[] { 2, 2, 3, 3, 4, 5, 4, 5, 6, -1, 2.5, -1, 0.5, -1, -2 };
			int i = 0;
			i = 0;
			for (i = 0; i < s.GetLength(0); i++)
			{
				if (s[i] == cat) return v[i];
			}
			return 0;
		}

		private double calcola_psi(string cat)
		{
			// psi values map by position to the categories in ArrCat1; a code not found returns 0.
			double[] psipsi ={ 0.3, 0.3, 0.6, 0.6, 0.8, 0.6, 0.3, 0, 0, 0, 0, 0.2 };
			int i = 0;
			i = 0;
			for (i = 0; i < ArrCat1.GetLength(0); i++)
			{
				if (ArrCat1[i] == cat) return psipsi[i];
			}
			return 0;
		}

		private void Parametri_sismici_update_da_mappe()
		{
			string file_para_sism = Path.Combine(DirTmp, "ParaSism_data.xml");
			try
			{
				// The file is deleted after reading whether the update succeeded or not, so a
				// later call does nothing until a new file appears.
				if (File.Exists(file_para_sism))
				{
					int res = Progetto.parametri_sismici_INGV_da_file(file_para_sism);
					string msg = "Parametri sismici aggiornati";
					if (res == 0)
					{
						msg = "Impossibile aggiornare i parametri sismici nel progetto:\n\ncontattare il servizio di assistenza allo 01 23 456 7890";
						MessageBox.Show(msg, "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
					}
					File.Delete(file_para_sism);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Impossibile aggiornare correttamente i parametriu sismici.\n\n" + e.Message, "parametri sismici", MessageBoxButtons.OK, MessageBoxIcon.Error); ;
			}
		}


		///<summary>
		///Calcola i 4 punti per lo spettro di risposta orizzontale.
		///</summary>
		public void calcola_punti_spettro()
		{
			int T;
			double xx = 0;
			double Q = 1;
			double x1 = 1;
			// States 0–3 use AgSLO, AgSLD, AgSLV, AgSLC. Q and x1 are not reset between passes: Q
			// stays 1 for the first two, and x1 keeps eta for the last two.
			for (T = 0; T < 4; T++)
			{
				switch (T)
				{
					case 0:
						xx = Progetto.AgSLO;
						x1 = Progetto.eta;
						break;
					case 1:
						T = 1;
						xx = Progetto.AgSLD;
						x1 = Progetto.eta;
						break;

					case 2:
						T = 2;
						xx = Progetto.AgSLV;
						Q = Progetto.q;
						break;

					case 3:
						T = 3;
						xx = Progetto.AgSLC;
						Q = Progetto.q;
						break;
					default:
						x1 = 1;
						break;
				}

				double ff, dd0, cc, bb, aa, aa1, aa2;
				// TC = Cc·Tc*, TB = TC/3, TD = 4·ag + 1.6. When rsl is 1, all three come from
				// stored arrays instead.
				ff = Progetto.Cc[T] * Progetto.Tcstar[T];
				if (Progetto.rsl == 1) ff = Progetto.Tc[T];

				dd0 = ff / 3;

				if (Progetto.rsl == 1)
				{
					dd0 = Progetto._Tb[T];
				}
				cc = 4 * xx + 1.6;
				if (Progetto.rsl == 1)
				{
					cc = Progetto.Td[T];
				}

				// Ss is recomputed each pass before reading; a non-zero Ss[T+4] overrides Ss[T].
				Progetto.calcola_Ss();
				bb = Progetto.Ss[T] * Progetto.St;
				if (Progetto.Ss[T + 4] != 0) bb = Progetto.Ss[T + 4] * Progetto.St;

				aa = Progetto.F0[T];

				// Row layout: ag·S, TB, TC, TD, plateau ag·S·η·F0/q, and its value times TC/TD.
				// Example: 0.2·1.2·1·2.5/1 = 0.6, then × 0.5/2.4 = 0.125.
				aa1 = xx * bb * x1 * aa / Q;
				aa2 = (xx * bb * (x1 / Q) * aa) * ff / cc;
				MatrSpettri[T, 0] = xx * bb;
				MatrSpettri[T, 1] = dd0;
				MatrSpettri[T, 2] = ff;
				MatrSpettri[T, 3] = cc;
				MatrSpettri[T, 4] = aa1;
				MatrSpettri[T, 5] = aa2;
			}
		}
		public void calcola_Fmax_tirante(clTirante tirante)
		{
			// Uses the start wall, else the end wall. The verification list is cleared first, so a
			// missing wall leaves it empty.
			int np = tirante.numero_parete_in;

			if (np < 1) np = tirante.numero_parete_fin;
			tirante.DatiVerifiche.Clear();
			if (np < 1) return;

			double nt, nc;
			clParete p = func_find_parete(np);
			if (p == null) return;

			double sigma_v, s, Sx, z, N_vert, r1, r2, qtg, fi, fi1, xx, F, T, z1;
			double fatt = tirante.vfatt;
			s = p.s;
			tirante.vsmuro = s;
			Sx = p.b * p.s;
			z = p.h - tirante.Pos[1];
			N_vert = 0;
			// Vertical load at the anchor: SRvi less the wall weight above it, in proportion.
			// Example: SRvi 100, Peso 60, h 300, Pos[1] 100 give z 200 and N 60. With b 100, s 40,
			// sigma is 60000/4000 = 15.
			if (p.h > 0) N_vert = p.SRvi - p.Peso * z / p.h;

			sigma_v = 0;
			if (Sx > 0) sigma_v = 1000 * N_vert / Sx;
			tirante.vsigma = sigma_v;

			string tp = "q";
			// A negative head size marks a circular plate ("c") and its magnitude is used;
			// otherwise the plate is square or rectangular.
			if (tirante.testa < 0) tp = "c";
			double testa = tirante.testa;
			if (testa < 0) testa = -testa;

			tirante.vfvk = p.materiale.fvk0;
			tirante.vgm = p.materiale.gm;
			tirante.DatiVerifiche.Add("parete| " + p.numero.ToString());
			tirante.DatiVerifiche.Add("fvk0 parete| " + p.materiale.fvk0.ToString());
			tirante.DatiVerifiche.Add("spessore parete| " + p.s.ToString());
			tirante.statusVerifica = 1;

			double altezza_testa = s / System.Math.Sin(PI / 4);
			tirante.VFpiastra = 0;

			// Rib diameters are normalised: negatives are multiples of d, positives absolute.
			// Outer ≥ 2d, inner ≥ d, both capped by the plate size, inner also ≤ 1.2d.
			if (tirante.nervatura_perno_dext > -2 && tirante.nervatura_perno_dext < 0) tirante.nervatura_perno_dext = -2;
			if (tirante.nervatura_perno_dext > 0 && tirante.nervatura_perno_dext < 2 * tirante.d) tirante.nervatura_perno_dext = 2 * tirante.d;
			if (-tirante.nervatura_perno_dext * tirante.d > 10 * testa ) tirante.nervatura_perno_dext = -Math.Round(10 * testa / tirante.d, 1);
			if (tirante.nervatura_perno_dext > 10 * testa ) tirante.nervatura_perno_dext = 10 * testa;
			if (tirante.nervatura_perno_dint > -1 && tirante.nervatura_perno_dint < 0) tirante.nervatura_perno_dint = -1;
			if (tirante.nervatura_perno_dint > 0 && tirante.nervatura_perno_dint < tirante.d) tirante.nervatura_perno_dint = tirante.d;
			if (-tirante.nervatura_perno_dint * tirante.d > 10 * testa  - 10) tirante.nervatura_perno_dint = -Math.Round((10 * testa  - 10) / tirante.d, 1);
			if (-tirante.nervatura_perno_dint * tirante.d > 1.2 * tirante.d) tirante.nervatura_perno_dint = -1.2;
			if (tirante.nervatura_perno_dint > 10 * testa  - 10) tirante.nervatura_perno_dint = 10 * testa  - 10;
			if (tirante.nervatura_perno_dint > 1.2 * tirante.d) tirante.nervatura_perno_dint = 1.2 * tirante.d;
			
			r1 = tirante.d;
			if (tirante.nervatura_perno_dext < 0) r1 = -0.5 * tirante.d * tirante.nervatura_perno_dext;
			if (tirante.nervatura_perno_dext > 0) r1 = 0.5 * tirante.nervatura_perno_dext;
			if (tirante.nervatura_perno_h <= 0) r1 = 2 * tirante.d;

			r2 = 1.1 * tirante.d;
			if (tirante.nervatura_perno_dint < 0) r2 = -0.5 * tirante.d * tirante.nervatura_perno_dint;
			if (tirante.nervatura_perno_dint > 0) r2 = 0.5 * tirante.nervatura_perno_dint;

			if (tirante.stesta < 1) tirante.stesta = 1;
			// Plate thickness is 10·stesta with stesta at least 1. z1 is the circular radius or
			// half the smaller side, times 10.
			T = 10 * tirante.stesta;
			qtg = 0;
			z1 = 10 * testa;
			if (tp != "c") z1 = 10 * Math.Min(tirante.testa, tirante.testab) / 2;


			F = 1000;
			xx = 0;
			int unitelementiT = tirante.nervatura_disposizione;
			double rh = tirante.nervatura_h;
			if (tirante.nervatura_h < 0) rh = -T * tirante.nervatura_h;
			double rs = tirante.nervatura_s;
			if (tirante.nervatura_s < 0) rs = -T * tirante.nervatura_s;
			if (rh * rs <= 0) unitelementiT = 0;
			// Without ribs, qtg·fd is the plate moment capacity; divided by the lever 0.5(z1 - r1)
			// and the annulus area ratio it gives the plate force.
			if (unitelementiT == 0)
			{
				qtg = 2 * Math.PI * r1 * T * T / 4;
				double Stondellasezcorr = Math.PI * (z1 * z1 - r2 * r2);

				double StondellasezcorrTot = Math.PI * (z1 * z1 - r1 * r1);
				double rapportotondellecorr = StondellasezcorrTot / Stondellasezcorr;
				if (Stondellasezcorr == 0) rapportotondellecorr = 1;

				fi = qtg * tirante.fd;
				fi1 = fi / (0.5 * z1 - 0.5 * r1);
				if (rapportotondellecorr > 0) fi1 /= rapportotondellecorr;
				tirante.VFpiastra = fi1 / 1000;
			}
			else
			{
				qtg = 0;
				if (tp == "c")
				{
					qtg = 2 * z1 * T * T / 4;
					// With ribs, a trial load F of 1000 gives the Von Mises stress sqrt(σ² + 3τ²).
					// Scaling F by fd/sid gives capacity, which is multiplied by the rib count.
					// Rectangles check both directions and keep the smaller.
					xx = 0.5 * F * 2 * z1 / (3 * Math.PI);
					double sigma = xx / qtg;
					double tau = 0.5 * F / (2 * z1 * T);
					double sid = Math.Sqrt(sigma * sigma + 3 * tau * tau);
					double coeff = tirante.fd / sid;
					tirante.VFpiastra = F * coeff / 1000;
				}
				else
				{
					double lato1 = tirante.testa * 10;
					double lato2 = tirante.testab * 10;
					if (lato2 <= 0) lato2 = lato1;
					qtg = lato1 * T * T / 4;
					xx = 0.5 * F * 0.5 * lato2;
					double sigma = xx / qtg;
					double tau = 0.5 * F / (lato1 * T);
					double sid = Math.Sqrt(sigma * sigma + 3 * tau * tau);
					double coeff = tirante.fd / sid;
					tirante.VFpiastra = F * coeff / 1000;
					if (lato2 != lato1)
					{
						qtg = lato2 * T * T / 4;
						xx = 0.5 * F * 0.5 * lato1;
						sigma = xx / qtg;
						tau = 0.5 * F / (lato2 * T);
						sid = Math.Sqrt(sigma * sigma + 3 * tau * tau);
						coeff = tirante.fd / sid;
						tirante.VFpiastra = Math.Min(tirante.VFpiastra, F * coeff / 1000);
					}
				}
				tirante.VFpiastra = unitelementiT * tirante.VFpiastra;
			}

			if (tp == "c")
			{
				// Punching capacity uses the shear surface area × fvk0/gm/√2. Friction capacity
				// uses the pulled area × vfatt × sigma_v.
				nc = PI * (2 * testa + s) * s * System.Math.Sqrt(2);

				tirante.vAtag = nc;
				nt = nc * p.materiale.fvk0 / p.materiale.gm;
				nt = nt / System.Math.Sqrt(2);
				nt = nt / 1000;
				tirante.vFtag = nt;

				tirante.vAtiro = 2 * s * (2 * testa + s);


				nc = tirante.vAtiro * fatt * sigma_v / 1000;
				tirante.vFtiro = nc;

			}
			else
			{
				// Square head: altezza_testa = s/sin 45° = s√2 sets the shear surface depth around
				// the perimeter.
				nc = 2 * altezza_testa * (tirante.testa + tirante.testab + 2 * s);
				tirante.vAtag = nc;
				nt = nc * p.materiale.fvk0 / p.materiale.gm;
				nt = nt / System.Math.Sqrt(2);
				nt = nt / 1000;
				tirante.vFtag = nt;

				tirante.vAtiro = 2 * s * (testa + s);


				nc = tirante.vAtiro * fatt * sigma_v / 1000;
				tirante.vFtiro = nc;
			}
			// Compression at the key is Achiave·fm/(1000·gm).
			tirante.VFcomprm = tirante.Achiave * p.materiale.fm / (1000 * p.materiale.gm);

		}
	}
}
