/*
 * Computes an earlier form of the vertical bending check for exactly two walls, treated as a
 * three-hinge arch: the lower wall paretiN[0] and the upper wall paretiN[1]. Hinge offsets come
 * from the compressed-zone depth, the thickness or Pci. The loads and ties of both walls are then
 * summed into moments, with the upper wall's arms rescaled to the lower wall's height. The sums
 * give alfa0, M* and a0*, followed by the demand accelerations and verifica_calcola_Agd_csic, and
 * a report entry keyed by ver_num is then rebuilt in the shared reports list.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using XtremePropertyGrid;
using DW.RtfWriter;
using System.Management;
using System.Linq;


namespace elraTro
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		public void verifica_flessione_verticale_old3(clVerifica verifica)
		{
			clParete p_inf = frmMain.pareti.Find(delegate (clParete p) { return p.numero == verifica.paretiN[0]; });
			clParete p_sup = frmMain.pareti.Find(delegate (clParete p) { return p.numero == verifica.paretiN[1]; });
			// A missing wall ends the method silently. Any entries of paretiN beyond the first two
			// are ignored.
			if (p_sup == null || p_inf == null) return;

			double d = 0.0;
			double P_inf;
			double B = 1;

			double b0 = verifica.Hpci;
			double Max_v = 0;
			double[] P0 = new double[2];
			double[] P1 = new double[2];
			double[] P2 = new double[2];

			double Pai, Pnai, ecc_aiH, ecc_aiV, Fh;
			double sum_Pai = 0;
			double sum_Pnai = 0;
			double sum_Pan = 0;
			double sum_Pn = 0;
			double sum_PH = 0;
			double sum_PVH = 0;
			double sum_PHH = 0;
			double sum_PV = 0;
			double Nd1 = 0; // supporto ad alto in alto parete sinistra (superiore)
			double P1d1 = 0; // peso parete sup + intonaco
			double Ns2 = 0;
			double P1d2 = 0; // peso parete inf + intonaco
			double eccN2 = 0;
			double Nns2 = 0;
			double eccNt2 = 0;


			Pai = 0;
			Pnai = 0;
			ecc_aiH = 0;
			ecc_aiV = 0;
			Fh = 0;

			sum_Pai = 0;
			sum_Pnai = 0;
			sum_PH = 0;
			sum_PV = 0;
			sum_PHH = 0;
			sum_PVH = 0;
			sum_Pn = 0;
			sum_Pan = 0;

			// calcolo Pi
			//rettangolo
			P_inf = p_sup.s / 2 - 2 * (p_sup.SRvi - p_sup.Peso) * 1000 / (p_sup.materiale.fm * p_sup.b);
			double ecc_V_super = p_inf.eccXci;
			double ecc_V_inf = p_sup.eccXci;
			double Pci = P_inf;

			// Pci replaces these offsets: 1 gives half the thickness, and a value in [0,1) gives
			// s·(Pci − 0.5). The two ranges do not overlap, and any other value keeps the
			// defaults.
			if (Progetto.Pci == 1)
			{
				ecc_V_super = p_inf.s / 2;
				Pci = p_sup.s / 2;
				ecc_V_inf = p_sup.s / 2;
			}
			if (Progetto.Pci >= 0 && Progetto.Pci < 1)
			{
				ecc_V_super = p_inf.s * (Progetto.Pci - 0.5);
				Pci = p_sup.s * (Progetto.Pci - 0.5);
				ecc_V_inf = p_sup.s * (Progetto.Pci - 0.5);
			}
			// P0 is the top of the upper wall, P1 the base of the upper wall and P2 the base of
			// the lower wall, each shifted by the wall's dyi.
			P0[0] = Pci + p_sup.dyi;
			P0[1] = p_sup.z + p_sup.h;
			P2[0] = ecc_V_super + p_inf.dyi;
			P2[1] = p_inf.z;
			P1[0] = -ecc_V_inf + p_sup.dyi;
			P1[1] = p_sup.z;

			//parete in alto destra
			Nd1 = 0;
			P1d1 = 0;

			//Acquisizione dettagli carichi pareti inferiori e superiori e calcolo cerniere
			List<string> ss;
			double ecc_aiV0;
			foreach (clCarico c_inf in p_inf.carichi)
			{
				Pai = c_inf.Pai;
				Pnai = c_inf.Pnai;
				ecc_aiH = c_inf.Hc;
				ecc_aiV = c_inf.eccV;
				Fh = c_inf.Fh;

				ecc_aiH = c_inf.Hc;
				// For lower-wall loads, the vertical arm is Hc and the horizontal arm is eccV +
				// ecc_V_super. sum_PVH holds the Fh moments and sum_PHH the second moments of
				// total weight.
				ecc_aiV0 = c_inf.eccV + ecc_V_super;

				sum_Pai += Pai;
				sum_Pnai += Pnai;

				sum_PV += Pai * ecc_aiH;
				sum_Pn += Pnai * ecc_aiH;
				sum_PVH+=Fh*ecc_aiH;
				sum_Pan += Pai * ecc_aiV0;
				sum_PHH += (Pnai + Pai) * ecc_aiH * ecc_aiH;
				ss = new List<string>();
				ss.Add(c_inf.descrizione);
				ss.Add("|");
				ss.Add(Math.Round(c_inf.Pai, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(c_inf.Pnai, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(c_inf.Hc, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(c_inf.eccV, 2).ToString());
				ss.Add("|");
				ss.Add(Math.Round(c_inf.Fh, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(ecc_aiH, 2).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_Pai, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_Pnai / B, 2).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_PV / B, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_Pn, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_Pan / B, 2).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_PVH / B, 0).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_PH, 2).ToString());
				ss.Add("|");
				ss.Add(Math.Round(sum_PHH / (B * B), 0).ToString());

				verifica.report.datiVerifica.Add(String.Join("", ss));
			}


			List<string> ss2;

			foreach (clTirante t in tiranti)
			{
				// A tie at either end of the wall lowers sum_PVH by Fmax·height·count, but only
				// when its height Pos[1] is positive. For example, Fmax 20, height 300 and 2 ties
				// remove 12000.
				if (t.numero_parete_in == p_inf.numero || t.numero_parete_fin == p_inf.numero)
				{
					double ht = t.Pos[1];
					if (ht > 0)
					{
						sum_PVH -= t.Fmax * ht * t.num_tiranti;
					}
				}
			}

			//Parete sotto
			Ns2 = 0;
			P1d2 = 0;

			eccN2 = 0;
			// This second pass only feeds the report. Weight and plaster loads add up into P1d2,
			// and the last 'solai' load sets Ns2, Nns2 and eccN2.
			foreach (clCarico c_inf in p_inf.carichi)
			{
				if (c_inf.nome == "peso" || c_inf.nome == "intonaco") P1d2 += c_inf.Pai;
				if (c_inf.nome == "solai") { Ns2 = c_inf.Pai; Nns2 = c_inf.Pnai; eccN2 = c_inf.eccV; }
			}
			//Acquisizione dettagli carichi pareti inferiori e superiori
			foreach (clCarico c_sup in p_sup.carichi)
			{
				Pai = c_sup.Pai;
				Pnai = c_sup.Pnai;
				ecc_aiH = c_sup.Hc;
				ecc_aiV = c_sup.eccV;
				Fh = c_sup.Fh;

				ecc_aiH = p_sup.h - c_sup.Hc;
				// The upper arm is measured down from the top of the upper wall, then scaled by
				// the ratio of the wall heights. For example, h 300, Hc 100 and a lower h of 450
				// give 200·1.5 = 300.
				ecc_aiH = ecc_aiH * p_inf.h / p_sup.h;
				ecc_aiV0 = c_sup.eccV + Pci;

				sum_Pai += Pai;
				sum_Pnai += Pnai;

				sum_PV += Pai * ecc_aiH;
				sum_Pn += Pnai * ecc_aiH;
				sum_PVH += Fh * ecc_aiH;
				sum_Pan += Pai * ecc_aiV0;
				sum_PHH += (Pnai + Pai) * ecc_aiH * ecc_aiH;
				if (c_sup.nome == "peso" || c_sup.nome == "intonaco") P1d1 += Pai;
				else if (Pai != 0) { eccNt2 = (eccNt2 * Nd1 + ecc_aiV * Pai) / (Nd1 + Pai); Nd1 += Pai; }

				ss2 = new List<string>();
				ss2.Add(c_sup.descrizione);
				ss2.Add("|");
				ss2.Add(Math.Round(c_sup.Pai, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(c_sup.Pnai, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(c_sup.Hc, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(c_sup.eccV, 2).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(c_sup.Fh, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(ecc_aiH, 2).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_Pai, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_Pnai / B, 2).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_PV / B, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_Pn, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_Pan / B, 2).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_PVH / B, 0).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_PH, 2).ToString());
				ss2.Add("|");
				ss2.Add(Math.Round(sum_PHH / (B * B), 0).ToString());

				verifica.report.datiVerifica.Add(String.Join("", ss2));

			}
			foreach (clTirante t in tiranti)
			{
				if (t.numero_parete_in == p_sup.numero || t.numero_parete_fin == p_sup.numero)
				{
					double ht = t.Pos[1];
					if (ht > 0)
					{
						sum_PVH -= t.Fmax * ht * t.num_tiranti;
					}
				}
			}

			double kh = 1; //moltiplicatore orizzontale
			double kv = 1; //moltiplicatore verticale
			// b0 is reset to the top of the lower wall, replacing Hpci. It is the height used in
			// the demand factor and passed to verifica_calcola_Agd_csic.
			b0 = p_inf.z + p_inf.h;

			// kh and kv are 1, so these products leave the sums unchanged.
			sum_PV = sum_PV * kh * kv;
			sum_Pn = sum_Pn * kh * kv;
			sum_Pan = sum_Pan * kh * kv;
			sum_PVH = sum_PVH * kv * kh;
			sum_PHH = sum_PHH * kv * kh * kh;

			verifica.alfa0 = 0;
			// Here a negative numerator is not clamped, so alfa0 can be negative. It stays 0 only
			// when the denominator is zero.
			if (sum_PV + sum_Pn != 0) verifica.alfa0 = (sum_Pan - sum_PVH) / (sum_PV + sum_Pn);

			if (sum_PHH == 0)
			{
				verifica.Mstar = 0;
				verifica.gm = 0;
			}
			else
			{
				// M* = (Σ moments of Pai and Pnai)² / (g · Σ(Pai+Pnai)·arm²). With a zero second
				// moment it stays 0 and nothing below in this branch runs.
				if (sum_PHH != 0) verifica.Mstar = Math.Pow(sum_Pn + sum_PV, 2) / (g * sum_PHH);
				verifica.gm = verifica.gm / ecc_V_super;
				verifica.gm = Max_v / sum_PHH;
				verifica.a0star = verifica.alfa0 * (sum_Pai + sum_Pnai) / (verifica.Mstar * Progetto.FC);

				// A zero q is replaced by 2 in the shared project settings.
				if (Progetto.q == 0)
					Progetto.q = 2;
				d = Progetto.Ss[2]; //Parametro per metodo statico equivalente
				if (Progetto.Ss[6] > 0) d = Progetto.Ss[6];
				verifica.agd_SLV = g * Progetto.AgSLV * d * Progetto.St * (1 + 1.5 * b0 / Progetto.H) / Progetto.q;
				d = Progetto.Ss[1]; //Parametro per metodo statico equivalente
				if (Progetto.Ss[5] > 0) d = Progetto.Ss[5];
				verifica.agd_SLD = g * Progetto.AgSLD * d * Progetto.St * (1 + 1.5 * b0 / Progetto.H);

				// The stored accelerations come from column 0 of rows 1 and 2 of MatrSpettri.
				verifica.agd_SLD = MatrSpettri[1, 0]; //come da comuni emilia romagna 20/07/2012
				verifica.agd_SLV = MatrSpettri[2, 0];//come da comuni emilia romagna 20/07/2012
				if (Progetto.SLV_ver_opt_q > 0 && Progetto.Norma == 1)//20/07/2012 Norme tecniche
				{
					verifica.agd_SLV = verifica.agd_SLD * Progetto.SLV_ver_opt_q;
				}
			}
			verifica_calcola_Agd_csic(verifica, b0);

			string lz = "";
			//creazione report
			clReport rp = reports.Find(delegate (clReport r) { return r.ver_num == verifica.numero; });
			if (rp != null) { reports.Remove(rp); rp.datiInput.Clear(); }
			else rp = new clReport();
			rp.ver_num = verifica.numero;
			rp.numero = reports.Count + 1;
			rp.tipo = "verifica";
			rp.titolo = "Verifica n." + rp.numero.ToString() + ": Arco 3 cerniere";
			rp.datiInput.Add("DATI DI INPUT");
			lz = "n. pareti nel meccanismo: " + verifica.paretiN;
			rp.datiInput.Add(lz);

			lz = "PARETE INFERIORE";

			rp.datiInput.Add(lz);
			lz = "numero :" + p_inf.numero;
			rp.datiInput.Add(lz);

			lz = "h :" + p_inf.h;
			rp.datiInput.Add(lz);

			lz = "z :" + p_inf.z;
			rp.datiInput.Add(lz);


			lz = "s :" + p_inf.s;
			rp.datiInput.Add(lz);
			lz = " ";

			lz = "PARETE SUPERIORE";
			rp.datiInput.Add(lz);
			lz = "numero :" + p_sup.numero;
			rp.datiInput.Add(lz);

			lz = "h :" + p_sup.h;
			rp.datiInput.Add(lz);

			lz = "z :" + p_sup.z;
			rp.datiInput.Add(lz);


			lz = "s :" + p_sup.s;
			rp.datiInput.Add(lz);
			lz = " ";

			rp.datiInput.Add(lz);
			lz = "CARICHI";
			rp.datiInput.Add(lz);
			// The loads section reports the weight and floor values gathered in the report-only
			// pass and the upper-wall sums.
			lz = "peso P1: " + P1d2.ToString() + " KN (peso parete + intonaco)";
			rp.datiInput.Add(lz);
			lz = "eccP1 : " + p_inf.ecc_solaio.ToString() + " cm (eccentricità peso)";
			rp.datiInput.Add(lz);
			lz = "Pa : " + Ns2.ToString() + " KN (peso solaio direttamente poggiato sulla parete)";
			rp.datiInput.Add(lz);
			lz = "eccPa : " + eccN2.ToString() + " cm (eccentricità carico solaio)";
			rp.datiInput.Add(lz);
			lz = "Pna : " + Nns2.ToString() + " KN (peso solaio non direttamente poggiato sulla parete)";
			rp.datiInput.Add(lz);
			lz = "eccPna : " + eccN2.ToString() + " cm (eccentricità carico solaio)";
			rp.datiInput.Add(lz);
			lz = "peso P2: " + P1d1.ToString() + " KN (peso parete + intonaco)";
			rp.datiInput.Add(lz);
			lz = "eccP2 : " + p_sup.ecc_solaio.ToString() + " cm (eccentricità peso)";
			rp.datiInput.Add(lz);
			lz = "carico N2t: " + Nd1.ToString() + " KN (scarichi sulla parete superiore)";
			rp.datiInput.Add(lz);
			lz = "eccNt2 : " + eccNt2.ToString() + " cm (eccentricità Nt2)";
			rp.datiInput.Add(lz);

			lz = "\n VERIFICA";
			rp.datiInput.Add(lz);

			reports.Add(rp);
		}

	}




}
