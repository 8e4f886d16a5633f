/*
 * Draws a numbered cross at each point in fili, and lets the user trace a polyline that is stored
 * in LineeDistacco with a number, alignment and random colour. crea_linee_frattura draws in a
 * fixed colour, then restores the previous one, refreshes the tree and property grid and redraws
 * the scheme.
 */
using System;
using System.Windows.Forms;

namespace elraTro
{
    public partial class frmMain : Form
    {
      private void disegna_fili()
      {
        // Half-length of each cross arm. A point at (100,50) gets a horizontal line from (90,50)
        // to (110,50) and a vertical line from (100,40) to (100,60).
        double distanza_dal_centro_punto = 10;
        double[] p11, p12, p21, p22;
        p11 = new double[2];
        p12 = new double[2];
        p21 = new double[2];
        p22 = new double[2];
        clear_VD1();
        VD1.ActiveDocument.ActiveLayer = VD1.ActiveDocument.Layers[0].LayerName;
        for (int i = 0; i < fili.Count; i++)
        {
          clFilo f = fili[i] as clFilo;
          p11[0] = f.x - distanza_dal_centro_punto;
          p11[1] = f.y;
          p12[0] = f.x + distanza_dal_centro_punto;
          p12[1] = f.y;
          p21[0] = f.x;
          p21[1] = f.y - distanza_dal_centro_punto;
          p22[0] = f.x;
          p22[1] = f.y + distanza_dal_centro_punto;
          // Elements whose number is zero or negative get no cross. The label sits at p22, the top
          // end of the vertical arm.
          if (f.numero > 0)
          {
            VD1.ActiveDocument.Entities.AddLine(p11, p12);
            VD1.ActiveDocument.Entities.AddLine(p21, p22);
            VD1.ActiveDocument.Entities.AddText(f.numero.ToString(), p22, 12); 
          }
        }
      }

      private void crea_linee_frattura(string mode, int allineamento)
      {
        // Nothing is drawn or recorded for alignment values below 1.
        if (allineamento >= 1)
        {
          disegna_schema(false, allineamento);
          disegna_schema(false, allineamento);
          VD1.ActiveDocument.OsnapMode = 1055;
          VD1.StatusBarOptionSnap = true;
          VDProLib5.vdPolyline vd_pl;
          string precedente_colore;
          string nuovo_colore = "(254,53,21)";
          string linea_colore;
          System.Random r = new System.Random();
          precedente_colore = VD1.ActiveDocument.ActiveColor.StringValue;
          VD1.ActiveDocument.ActiveColor.StringValue = nuovo_colore;
          clLineaDistacco curr = new clLineaDistacco();
          if (mode == "manuale")
          {
            if (VD1.CommandAction.CmdPolyLine("USER"))
            {
              // The finished polyline is taken as the last entity added to the document.
              vd_pl = (VDProLib5.vdPolyline)VD1.ActiveDocument.Entities.Last;
              curr.pl = vd_pl;
              curr.leggi_pti_da_pl();
              curr.numero = numera_nuovo_elemento("lineadistacco", 0);
              curr.allineamento = allineamento;
              // Each channel comes from Next(0, 250), so it ranges from 0 to 249, giving text like
              // "(17,200,3)".
              linea_colore = "(" + r.Next(0, 250).ToString() + ",";
              linea_colore = linea_colore + r.Next(0, 250).ToString() + ",";
              linea_colore = linea_colore + r.Next(0, 250).ToString() + ")";
              curr.colore = linea_colore;
              LineeDistacco.Add(curr);
            }
          }
          // This runs whether or not the user finished the polyline.
          VD1.ActiveDocument.ActiveColor.StringValue = precedente_colore;
          compila_TV("");
          // curr gets a number only inside the branch where the polyline command succeeded.
          if (curr.numero > 0)
            PG1_compila("lineadistacco", curr.numero, 0);
          disegna_schema(false, allineamento);
        }
      }


    }
}
