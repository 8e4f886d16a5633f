/*
 * Builds an XML export of the project's masonry materials and walls, and computes the vertical and
 * horizontal loads acting on each wall. crea_xmlDatiCDS writes a file at fileXML_CDS holding only
 * a ROOT element. genera_progetto_aggregati_excel needs that file to exist, reads per-floor wall
 * counts from it, builds a separate document from the in-memory lists, saves it and starts a
 * helper program. calcola_carichi computes one wall's loads: it first calls
 * calcola_scarico_solaio_volta, then fills named clCarico entries in parete.carichi and sums them
 * into the wall's totals. calcola_scarico_pareti reads Rvi and eccRvi from walls above, so
 * calcola_carichi must run on those walls first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;

namespace elraTro
{
    public partial class frmMain : Form
    {
        #region "strutture xml CDS"

        /// <summary>
        /// Overwrites fileXML_CDS with a document holding a UTF-8 declaration and one empty ROOT
        /// element, discarding whatever the file held before.
        /// </summary>
        private void crea_xmlDatiCDS()
        {
            XmlDocument xDoc = new XmlDocument();
            string strPath = this.fileXML_CDS;

      
            XmlDeclaration xmldecl;
            // Encoding.UTF8.WebName is "utf-8", and the null standalone argument leaves that
            // attribute out of the declaration.
            xmldecl = xDoc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
   
            // The declaration is appended before the root so it is the document's first node, as
            // XmlDocument requires.
            xDoc.AppendChild(xmldecl);

            XmlNode xRoot;        
            xRoot = xDoc.CreateElement("ROOT");     
            xDoc.AppendChild(xRoot);
            // There is no try/catch here, so a bad or read-only path throws to the caller.
            xDoc.Save(strPath);
        }
        
        /// <summary>
        /// The loaded CDS file is used only as a precondition and to read the largest number of
        /// walls on one floor. Every other value comes from Archivio_materiali_muratura, piani,
        /// pareti and Progetto. The method returns after starting the helper process and does not
        /// wait for it to finish.
        /// </summary>
        private void genera_progetto_aggregati_excel()
        {
            //esegue settings di base e generazione struttura xml x CDS

            string sVal;
            double dVal;
            int k;


    

            // A missing CDS file ends the method silently: nothing is written and nothing is
            // launched.
            if (!File.Exists(fileXML_CDS))
            {
                return;
            }

            XmlDocument xDoc = new XmlDocument();
            // Load throws on malformed XML, and nothing in this method catches it.
            xDoc.Load(fileXML_CDS);

            // For a file written by crea_xmlDatiCDS the declaration is the first child and ROOT
            // the last, so xRealeX is the root element the queries below start from.
            XmlNode xRealeX = xDoc.LastChild;
            if (xRealeX == null)
            {
                return;
            }


            XmlDocument xDocX = new XmlDocument();

            XmlNode xRootX;
            xRootX = xDocX.CreateElement("ROOT");
            xDocX.AppendChild(xRootX);

            #region "DATI_GENERALI"
            XmlNode xNodeDatiGenerali;
            xNodeDatiGenerali = xDocX.CreateElement("DATI_GENERALI");
            xRootX.AppendChild(xNodeDatiGenerali);
            XmlElement xel = (XmlElement)xNodeDatiGenerali;

            xel.SetAttribute("tipo_materiali_numero", Archivio_materiali_muratura.Count.ToString());
            xel.SetAttribute("numero_piani", piani.Count.ToString());
            
            int numMuriPiano = 0;

            // If no PIANO node matches, the loop does not run and numero_max_muri_piano is written
            // as 0.
            XmlNodeList xLista = xRealeX.SelectNodes("VERIFICHE_MURATURE/GEOMETRIA_MASCHI_MURARI/PIANO");
            foreach (XmlNode xNodo in xLista)
            {

                if (xNodo != null)
                {
                    // Keeps the largest count of direct muro children. Example: PIANO nodes with
                    // 3, 5 and 4 walls give 5.
                    k = xNodo.SelectNodes("muro").Count;
                    if (xNodo.SelectNodes("muro").Count > numMuriPiano)
                    {
                        numMuriPiano = k;
                    }
                }
            }

            xel.SetAttribute("numero_max_muri_piano", numMuriPiano.ToString());
            // Numbers in this method are turned into text with ToString() and no culture, so the
            // decimal separator follows the current thread culture.
            xel.SetAttribute("FC", Progetto.FC.ToString());

            #endregion




            #region "CARATTERISTICHE_MECCANICHE"
            XmlNode xTemp, xTemp1;

            xTemp = xDocX.CreateElement("CARATTERISTICHE_MECCANICHE");
            xRootX.AppendChild(xTemp);

            foreach (clMateriale mat in Archivio_materiali_muratura)
            {
                xTemp1 = xDocX.CreateElement("muratura");
                xTemp.AppendChild(xTemp1);

                sVal = "";

                xel = (XmlElement)xTemp1;

                xel.SetAttribute("numero", mat.num_archivio_CDS);
                // Defaults come from the clMateriale fields: strengths and moduli are multiplied
                // by 1000, E and G are each written twice (E/Ed, G/Gd), w is gm unscaled and beta
                // is left empty. Example: fk 2.4 gives fm "2400".
                xel.SetAttribute("fm", (1000 * mat.fk).ToString());
                xel.SetAttribute("tau0", (1000 * mat.fvk0).ToString());
                xel.SetAttribute("E", (1000 * mat.E).ToString());
                xel.SetAttribute("G", (1000 * mat.G).ToString());
                xel.SetAttribute("Ed", (1000 * mat.E).ToString());
                xel.SetAttribute("Gd", (1000 * mat.G).ToString());
                xel.SetAttribute("w", (mat.gm).ToString());
                xel.SetAttribute("beta", "");
                xel.SetAttribute("fcd", (1000 * mat.fd).ToString());
                xel.SetAttribute("taucd", (1000 * mat.fvd0).ToString());




                // When the material carries an XMaterialeCDS node, its attributes replace the
                // defaults set above, because SetAttribute overwrites an existing attribute's
                // value.
                if (mat.XMaterialeCDS != null)
                {
                    // The overrides are applied one after another. If an attribute is missing,
                    // GetNamedItem returns null and reading .Value throws, so attributes set
                    // before the failure keep the CDS values and later ones keep the defaults.
                    try
                    {
                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_fk").Value;

                        
                        dVal = 1000 * func_converti_string_to_db(sVal);

                        
                        xel.SetAttribute("fm", dVal.ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_fkv").Value;
                        dVal = 1000 * func_converti_string_to_db(sVal);
                        xel.SetAttribute("tau0", dVal.ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_E").Value;
                        dVal = 1000 * func_converti_string_to_db(sVal);
                        xel.SetAttribute("E", dVal.ToString());
                        xel.SetAttribute("Ed", dVal.ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_G").Value;
                        dVal = 1000 * func_converti_string_to_db(sVal);
                        xel.SetAttribute("G", dVal.ToString());
                        xel.SetAttribute("Gd", dVal.ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_gamma").Value;
                        // Unlike the other values, the converted gamma is divided by 1000, so w
                        // ends up as one thousandth of the converted figure.
                        dVal = func_converti_string_to_db(sVal)/1000.0;

                        xel.SetAttribute("w", (dVal).ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_fkf").Value;
                        dVal = 1000 * func_converti_string_to_db(sVal);

                        xel.SetAttribute("fcd", dVal.ToString());

                        sVal = mat.XMaterialeCDS.Attributes.GetNamedItem("mecc_fkvf").Value;
                        dVal = 1000 * func_converti_string_to_db(sVal);
                        xel.SetAttribute("taucd", dVal.ToString());


                        
                    }
                    catch (Exception ex)
                    {
                        // The error is reported for this material only; the loop goes on to the
                        // next one and the export continues.
                        MessageBox.Show("errore in fase lettura dati materiale CDS:\n" + ex.Message);  
                    }
                    
                }





            }
            #endregion

            #region "DATI_GEOMETRICI"



            xTemp = xDocX.CreateElement("DATI_GEOMETRICI");
            xRootX.AppendChild(xTemp);

            // Writes one parete element per wall. Lengths are divided by 100.0 and Rot is written
            // as is. Heff repeats H, and H0 is half of H. Example: b 350 gives L "3.5"; h 300
            // gives H "3" and H0 "1.5".
            foreach (clParete p in pareti)
            {
                xTemp1 = xDocX.CreateElement("parete");
                xTemp.AppendChild(xTemp1);

                xel = (XmlElement)xTemp1;

                xel.SetAttribute("numero", p.CDS_numero_per_piano);
                xel.SetAttribute("piano", p.piano.ToString());
                xel.SetAttribute("L", (p.b/100.0).ToString());
                xel.SetAttribute("t", (p.s / 100.0).ToString());
                xel.SetAttribute("H", (p.h / 100.0).ToString());
                xel.SetAttribute("Xi", (p.x / 100.0).ToString());
                xel.SetAttribute("Yi", (p.y / 100.0).ToString());
                xel.SetAttribute("Rot", p.Rz.ToString());
                // Each wall needs a materiale, otherwise this line throws outside any try block.
                xel.SetAttribute("materiale", p.materiale.num_archivio_CDS);
                xel.SetAttribute("Heff", (p.h/ 100.0).ToString());
                xel.SetAttribute("H0", (0.5*p.h / 100.0).ToString());
                xel.SetAttribute("Ni", p.CDS_N.ToString());
            }


            #endregion


            // Fixed path under the application folder, so each run overwrites the same file. If
            // the aggregati folder does not exist, Save fails and the message below is shown.
            string percorso = Application.StartupPath + "\\aggregati\\aggregati.xmec";

            try
            {
                xDocX.Save(percorso);
            }
            catch (Exception)
            {
                // After a failed save the method returns, so the helper program is not started.
                MessageBox.Show("Impossibile salvare i dati dell'aggregato:\n Err 64");
                return;
            }



            string app = Application.StartupPath + "\\aggregati\\kipAggregatiAux.exe";
            // A missing helper program ends the method silently, but the .xmec file has already
            // been written.
            if (System.IO.File.Exists(app) == false)
            {
                return;
            }

            // Process.Start returns at once; no exit code is checked.
            System.Diagnostics.Process.Start(app);

        }

        /// <summary>
        /// Appends a tr row to xTabella with one td per string, trimmed. An empty array gives an
        /// empty row. xDoc must be the document that owns xTabella, otherwise AppendChild throws
        /// because the nodes come from different documents. A null element in Arrline throws on
        /// Trim.
        /// </summary>
        private void xTabella_add_row(XmlNode xTabella, ref XmlDocument xDoc, string[] Arrline)
        {
            XmlNode xRiga = xDoc.CreateElement("tr");
            xTabella.AppendChild(xRiga);

            for (int i = 0; i < Arrline.Length; i++)
            {
                XmlNode xCella = xDoc.CreateElement("td");
                xRiga.AppendChild(xCella);
                // InnerText escapes markup characters, so the strings are stored as text and not
                // parsed as XML.
                xCella.InnerText = Arrline[i].Trim();
            }

        }
        #endregion

        #region "funzioni ausiliarie"

        /// <summary>
        /// Resets Progetto.H and raises it while scanning walls of type "primaria". The test
        /// compares z+h against the current H, but the value stored is z+h+colmo_h. Example: wall A
        /// with z 0, h 300 and colmo_h 50 sets H to 350; a later wall with z+h of 340 and colmo_h 0
        /// fails the test because 340 is not above 350, so H stays 350.
        /// </summary>
        public void calcola_H_struttura()
        {

            Progetto.H = 0;
            foreach(clParete p in pareti)
            {
                if(p.tipo == "primaria")
                {
                    if( (p.z + p.h) > Progetto.H )
                    {
                        Progetto.H = p.z + p.h + p.colmo_h;
                    }
                }
            }


            // With an empty piani list this gives -1.
            Progetto.T1_numpiani = piani.Count - 1;

            
        }

        /// <summary>
        /// Finds the centroid of a polyline by summing area moments of vertical strips, one per
        /// edge, between the edge and the line y = ymin, and of horizontal strips between the edge
        /// and the line x = xmax. Each moment is signed by the edge direction and the winding. The
        /// totals are divided by pl.Area, and the result is returned as {x, y}.
        /// </summary>
        public double[] calcola_baricentro_polilinea( VDProLib5.vdPolyline pl)
        {
            double[] coord = new double[2];

            double x, y, Areatotale, areap, areat, areaTratto, braccio, xp, yp, xpesata, ypesata, w, xmax, ymin, v, vt;
            int nVert, W0, inverso;
            short i, n;

            double[] v1,v2,v0;

            x = 0;
            y = 0;
            Areatotale = pl.Area;
            areap = 0;
            xp = 0;
            yp = 0;
            xpesata = 0;
            ypesata = 0;

            // Both reference values start at 0, not at the first vertex. So xmax = max(0, largest
            // vertex x) and ymin = min(0, smallest vertex y). Example: with every vertex y between
            // 2 and 5, ymin stays 0.
            xmax = 0;
            ymin = 0;


            nVert = pl.GetNumVerticies();



            W0 = -1;
            // W0 is +1 for a clockwise polyline and -1 otherwise, and it multiplies every edge's
            // signed moment.
            if (pl.CLOCKWISE)
            {
                W0 = 1;
            }
            inverso = 1;


            v1 = new double[3];
            v2 = new double[3] ;
            v0 = new double[3];

            i = 0;
            while (i < nVert)
            {
                v1 = (double[])pl.GetVertexAt(i);
                if (v1[0] > xmax)
                {
                    xmax = v1[0];
                }
                if (v1[1] < ymin)
                {
                    ymin = v1[1];
                }
                i++;
            }



            double fx, fy;

            fx = 0;
            fy = 0;

            i = 0;
            // Processes the nVert-1 segments from vertex i to vertex i+1. No segment from the last
            // vertex back to the first is added here.
            while (i < nVert - 1)
            {
                v2 = (double[])pl.GetVertexAt(i);
                n = i;
                n++;
                v0 = (double[])pl.GetVertexAt(n);


                // For the segment v2→v0, v is the height of its lower end above ymin and w its
                // x-span. areap is the rectangle under the segment, areat the triangle above that
                // rectangle, and braccio their combined centroid height. Example: v2=(0,2),
                // v0=(4,5), ymin 0 give v 2, areap 8, yp 1, areat 6, ypesata 3, and braccio
                // (8·1+6·3)/14 ≈ 1.857.
                v = Math.Min(v2[1], v0[1]) - ymin;
                w = Math.Abs(v2[0] - v0[0]);
                areap = w * v;
                yp = v / 2;
                vt = Math.Abs(v2[1] - v0[1]);
                areat = w * vt / 2;
                ypesata = v + vt / 3;
                areaTratto = areap + areat;
                braccio = 0;
                if (areaTratto != 0)
                {
                    braccio = (areap * yp + areat * ypesata) / areaTratto;
                }


                inverso = 1;
                // The sign is -1 when the segment runs toward +x, then it is flipped by W0. In the
                // example above v0.x 4 > 0, so a clockwise polyline adds -14·1.857.
                if (v0[0] > v2[0])
                {
                    inverso = -1;
                }
                inverso = inverso * W0;
                fx = fx + (areaTratto * braccio * inverso);



                //*****************************


                v = xmax - Math.Max(v2[0], v0[0]);
                // This half repeats the construction sideways, measured leftward from the vertical
                // line x = xmax. v is the gap between the segment's rightmost point and xmax, w is
                // the segment's y-span, and the sign is -1 when the segment runs toward -y.
                w = Math.Abs(v2[1] - v0[1]);
                areap = w * v;
                xp = v / 2;
                vt = Math.Abs(v2[0] - v0[0]);
                areat = w * vt / 2;
                xpesata = v + vt / 3;
                areaTratto = areap + areat;
                braccio = 0;
                if (areaTratto != 0)
                {
                    braccio = (areap * xp + areat * xpesata) / areaTratto;
                }


                inverso = 1;
                if (v0[1] < v2[1])
                {
                    inverso = -1;
                }
                inverso = inverso * W0;
                fy = fy + (areaTratto * braccio * inverso);



                i += 1;
            }


            // fx/A is a height above ymin and fy/A a distance to the left of xmax. After the
            // negation below, the pair returned is (xmax - fy/A, -(fx/A + ymin)). A zero pl.Area
            // gives Infinity or NaN in double arithmetic, not an exception.
            y = (fx / Areatotale) + ymin;
            x = (fy / Areatotale) - xmax;



            coord[0] = -x;
            coord[1] = -y;


            return coord;

        }

        /// <summary>
        /// Keeps three named entries in parete.carichi. "peso" is created only when missing.
        /// "volte" and "solai" are rebuilt from the vaults and floors resting on the wall, and
        /// removed when there are none. The wall's vault and floor fields are reset and refilled
        /// along the way.
        /// </summary>
        public void calcola_scarico_solaio_volta(clParete parete)
        {
            // dMicro scales each floor's weight and the totals: 0.5 in general, 1 when
            // tipo_progetto is "aggregati".
            double dMicro = 0.5;
            if(tipo_progetto== "aggregati")
            {
                dMicro = 1;
            }

            clCarico carico = new clCarico();

            double app, dist;
            double x;
            double Peso_sp;
            double X, gamma;

            
            double p0, p1;

            parete.vincolata = 0;

            carico = null;
            foreach (clCarico C in parete.carichi)
            {
                // Only the first entry named "peso" is used. A new entry's numero is the list
                // count after Add, which is its 1-based position.
                if (C.nome == "peso")
                {
                    carico = C;
                    break;
                }
            }

            if (carico == null)
            {
                carico = new clCarico();
                parete.carichi.Add(carico);
                carico.numero = parete.carichi.Count;
                carico.nome = "peso";
                carico.descrizione = "peso";
                carico.inizializza();
                // Pai and Hc are set only when the entry is created here; calcola_carichi resets
                // them on every call anyway.
                carico.Pai = parete.Peso;
                carico.Hc = parete.Gy;
            }



            // This list only decides whether any vault rests on the wall. The accumulation loop
            // below filters volte again with the same condition.
            List<clVolta> listavolte = new List<clVolta>();

            foreach (clVolta V in volte)
            {
                if (V.pareteIn == parete.numero || V.pareteFin == parete.numero)
                {
                    listavolte.Add(V);
                }
            }




            carico = null;
            foreach (clCarico C in parete.carichi)
            {
                if (C.nome == "volte")
                {
                    carico = C;
                    break;
                }
            }



            if (listavolte.Count > 0)
            {
                if (carico == null)
                {
                    carico = new clCarico();
                    parete.carichi.Add(carico);
                    carico.numero = parete.carichi.Count;
                    carico.nome = "volte";
                }

                carico.descrizione = "volte";
                // The wall fields and the entry are zeroed before accumulating, so repeated calls
                // do not add the vaults twice.
                parete.volta_Hv = 0;
                parete.volta_Ecco= 0;
                parete.volta_Fo = 0;
                parete.volta_Fv = 0;


                carico.Pai = 0;
                carico.Pnai = 0;
                carico.eccV = 0;
                carico.Hc= 0;
                carico.Fh = 0;





                foreach (clVolta V in volte)
                {
                    if (V.pareteIn == parete.numero || V.pareteFin == parete.numero)
                    {
                        calcola_volta(V);

                        X = V.s;
                        gamma = V.gamma;

                        //carico verticale
                        app = V.Fv_imposta;
                        // The vertical thrust acts V.s·cos(gamma)/3 in from the wall's
                        // mid-thickness, signed by V.verso. Math.Cos takes radians. Example: wall
                        // s 60, V.s 30, gamma 0, verso -1 give dist -(30 - 10) = -20.
                        dist = (V.s * Math.Cos(V.gamma)) / 3;
                        dist = (parete.s / 2) - dist;
                        dist = dist * V.verso;

                        p0 = carico.Pai;
                        carico.Pai = carico.Pai + V.Fv_imposta;
                        // eccV is the Pai-weighted mean of the offsets. A zero total leaves it
                        // unchanged.
                        if (carico.Pai > 0)
                        {
                            carico.eccV = ( (carico.eccV * p0)  + (app * dist)) / carico.Pai;
                        }


                        //carico orizzontale
                        app = carico.Fh;
                        p1 = carico.Hc;
                        // The height of the horizontal thrust is the wall height minus the crown
                        // heights and thicknesses, plus X·sin(gamma)/3. Hc is the Fh-weighted mean
                        // of these heights. If the running Fh is still 0 after adding Fo_imposta,
                        // the division gives NaN.
                        p0 = (parete.h - V.h_chiave - V.h_rinf_chiave - V.s - V.s_solaio);
                        p0 = p0 + (X * Math.Sin(gamma)) / 3;
                        carico.Fh = carico.Fh + V.Fo_imposta;
                        carico.Hc = ((app * p1) + (p0 * V.Fo_imposta)) / carico.Fh;


                    }
                }

                // The totals are copied back to the wall and to Fv/Fo. diretto true later routes
                // Pai, not Pnai, in the summation.
                parete.volta_Fv = carico.Pai;
                parete.volta_Fo = carico.Fh;
                parete.volta_Ecco = carico.eccV;
                parete.volta_Hv = carico.Hc;

                carico.diretto = true;
                carico.tipo = 0;
                carico.Fv = carico.Pai;
                carico.Fo = carico.Fh;

            }
            else
            {
                // No vault rests on the wall any more, so a "volte" entry left from an earlier
                // call is dropped.
                if (carico != null)
                {
                    parete.carichi.Remove(carico);
                }

            }








            List<clSolaio> listasolai = new List<clSolaio>();

            foreach (clSolaio S in solai)
            {
                if (S.pareteFin == parete.numero || S.pareteIn == parete.numero)
                {
                    listasolai.Add(S);
                }
            }



            carico = null;
            foreach (clCarico C in parete.carichi)
            {
                if (C.nome == "solai")
                {
                    carico = C;
                    break;
                }
            }



            if (listasolai.Count > 0)
            {
                if (carico == null)
                {
                    carico = new clCarico();
                    parete.carichi.Add(carico);
                    carico.numero = parete.carichi.Count;
                    carico.nome = "solai";
                }
                carico.descrizione = "solai";


                // Totals and the wall's floor fields are zeroed before accumulation. The Hc set
                // here uses the previous t_solaio, and it is recomputed after the loop.
                carico.Tot_pproprio = 0;
                carico.Tot_permanenente = 0;
                carico.Tot_variabile = 0;
                carico.Tot_neve = 0;

                carico.Pai =  0;
                carico.Pnai =  0;
                carico.Hc = parete.h - (parete.t_solaio/2);
                carico.eccV =0;

                parete.carico_solaio_pp = 0;
                parete.carico_solaio_perm = 0;
                parete.carico_solaio_var = 0;



                parete.vincolata = 0;
                parete.Pai = 0;
                parete.Pnai = 0;
                parete.Ri = 0;
                parete.fi = 0;


                if(carico.eccV == -1)
                {
                    carico.eccV = 0.15;
                }




                foreach (clSolaio S in listasolai)
                {
                    // The area is recomputed only for floors supported on one side; any other
                    // floor keeps its current Area.
                    calcola_Area_solaio(S);

                    // Example: Area 10, pp 2, pperm 1, pvar 2, psi 0.3 and no snow give
                    // 10·(2+1+0.6) = 36, and with dMicro 0.5 this is 18.
                    Peso_sp = dMicro * S.Area * (S.pp + S.pperm + S.pvar * S.psi + S.pneve * S.psi_neve);


                    // Only orthogonal floors, or every floor in "aggregati", add to the vertical
                    // load and the eccentricity. The others act only through the schema switch
                    // below.
                    if (S.ortogonale || tipo_progetto == "aggregati")
                    {
                        // The floor's base_appoggio is capped at the wall thickness; this changes
                        // the clSolaio object itself.
                        if(S.base_appoggio > parete.s)
                        {
                            S.base_appoggio = parete.s;
                        }

                        // Half of each load category goes to this wall. In "aggregati", or when
                        // verso is -1, the same half is added again below. Example: Area 10 and pp
                        // 2 give 10, then 20.
                        parete.carico_solaio_pp = parete.carico_solaio_pp + S.Area* S.pp/2;
                        parete.carico_solaio_perm = parete.carico_solaio_perm + S.Area * S.pperm/2;
                        parete.carico_solaio_var = parete.carico_solaio_var + S.Area * (S.pvar * S.psi + S.pneve * S.psi_neve)/ 2;


                        app = carico.Pai;
                        carico.Pai = carico.Pai + Peso_sp;
                        // The offset is ecc_app times the wall thickness, signed by verso, and it
                        // is folded into the Pai-weighted mean eccentricity.
                        dist = S.verso * (S.ecc_app) * parete.s;
                        x = carico.eccV;
                        if (carico.Pai > 0)
                        {

                            carico.eccV = ((app * x) + (dist * Peso_sp)) / carico.Pai;
                        }

                        if (tipo_progetto== "aggregati" || S.verso== -1)
                        {
                            //----------------------ANALISI ORTOGONALI
                            parete.carico_solaio_pp += S.Area * S.pp/2;
                            parete.carico_solaio_perm += S.Area * S.pperm/2;
                            parete.carico_solaio_var += S.Area*(S.pvar * S.psi + S.pneve * S.psi_neve)/2;
                            //------------------------------------------
                        }

                    }

                  
                    // These wall fields are overwritten for every floor. After the loop they
                    // reflect the last floor in the list, so vincolata is 1 only if that floor is
                    // efficace.
                    parete.ecc_solaio = carico.eccV;
                    parete.t_solaio = S.h;
                    parete.vincolata = 0;


                    if (S.efficace)
                    {
                        parete.vincolata = 1;
                    }
                    // "oe" and "on" add Peso_sp to Ri. The "pn…" codes add 2·eta·Peso_sp to Pnai,
                    // using eta1, eta2 or both. Any other code adds nothing.
                    switch (S.schema)
                    {

                        case "oe":
                            parete.Ri = parete.Ri + Peso_sp;
                            break;

                        case "on":
                            parete.Ri = parete.Ri + Peso_sp;
                            break;

                        case "pnef":                            
                            carico.Pnai = carico.Pnai + (S.eta1_perc_deformabile * 2 * Peso_sp);
                            break;

                        case "pnn":
                            carico.Pnai = carico.Pnai + (S.eta2_perc_rigNocollegato * 2 * Peso_sp);
                            break;

                        case "pned":
                            carico.Pnai = carico.Pnai + (S.eta1_perc_deformabile * 2 * Peso_sp);
                            break;
                        case "pnnd":
                            carico.Pnai = carico.Pnai + ((S.eta1_perc_deformabile + S.eta2_perc_rigNocollegato) * 2 * Peso_sp); 
                            break;

                        case "pnnr":
                            carico.Pnai = carico.Pnai + (S.eta2_perc_rigNocollegato * 2 * Peso_sp);
                            break;

                        default:
                            break;

                    }

                    // psi is also overwritten per floor, so the last floor's value remains.
                    carico.psi = S.psi;



                    //----------------------ANALISI ORTOGONALI
                    if(S.ortogonale || tipo_progetto == "aggregati")
                    {
                        // These totals include dMicro but no psi factors: variable and snow loads
                        // are stored unreduced.
                        carico.Tot_permanenente = carico.Tot_permanenente + (dMicro * S.Area * S.pperm);
                        carico.Tot_pproprio = carico.Tot_pproprio + (dMicro * S.Area * S.pp);
                        carico.Tot_variabile = carico.Tot_variabile + dMicro * S.Area * S.pvar;
                        carico.Tot_neve= carico.Tot_neve + dMicro * S.Area * S.pneve;

                    }
                    //------------------------------------------
                   



                }

                // Uses the t_solaio of the last floor processed.
                carico.Hc = parete.h - (parete.t_solaio / 2);
            }
            else
            {
                if (carico != null)
                {
                    parete.carichi.Remove(carico);
                }
            }

        }

        /// <summary>
        /// Order matters. Floors and vaults are computed first. Then "peso" is reset from the wall
        /// weight, plaster and timber roofs are added, and the remaining entries are rescaled.
        /// Finally every entry is summed into the wall's Rvi, eccRvi, Pai, Pnai, Fh and HFh.
        /// </summary>
        public void calcola_carichi(clParete parete)
        {
            clCarico carico;

            parete.Rvi = 0;
            parete.eccRvi = 0;
            parete.HSRoi = 0;


            calcola_scarico_solaio_volta(parete);

            double FT, _x, _y, _t, app;

            double carico_vert;

            //*******************************************

            carico = parete.carichi.Find(c => c.nome == "peso");
            // An entry created here gets no numero. It is reset by inizializza on every call,
            // whether it is new or old.
            if (carico == null)
            {
                carico = new clCarico();
                parete.carichi.Add(carico);
                carico.descrizione = "peso";
                carico.nome = "peso";
            }
            carico.inizializza();

            carico.Pai = parete.Peso;
            carico.Hc = parete.Gy;
            carico.Tot_pproprio = parete.Peso;

            // The plaster entry is rebuilt only when the thickness is above zero. Otherwise an
            // existing "intonaco" entry is left untouched.
            if (parete.s_intonaco > 0)
            {
                carico = parete.carichi.Find(c => c.nome == "intonaco");
                if (carico == null)
                {
                    carico = new clCarico();
                    parete.carichi.Add(carico);
                    carico.descrizione = "intonaco";
                    carico.nome = "intonaco";
                }

                carico.inizializza();


                // Example: s_intonaco 2, g_intonaco 18 and Area 10 give 0.02·18·10 = 3.6.
                carico.Tot_permanenente = (parete.s_intonaco / 100.0) * (parete.g_intonaco) * parete.Area;
                carico.Pai = carico.Tot_permanenente;
                carico.Hc = parete.Gy;

                FT = 0;
                // lato_intonaco 0 gives +1 and 1 gives -1; any other value gives 0 and so a zero
                // eccentricity. Example: s 40 with 2 of plaster gives eccV ±21.
                if (parete.lato_intonaco == 0)
                {
                    FT = 1;
                }
                if (parete.lato_intonaco == 1)
                {
                    FT = -1;
                }



                carico.eccV = (FT * (parete.s + parete.s_intonaco)) / 2.0;



            }



            List< clCoperturaLegno> lcpl = new List< clCoperturaLegno>();
            foreach (clCoperturaLegno cpl in coperture)
            {
                if(cpl.pareteIn == parete.numero || cpl.pareteFin == parete.numero)
                {
                    lcpl.Add(cpl);
                }
            }


            // Counts the timber-roof entries under both names used for them.
            int numTipi = 0;
            List<clCarico> lc = parete.carichi.FindAll(c => c.nome == "coperturelegno");
            if(lc!=null)
            {
                numTipi += lc.Count;
            }
            lc = parete.carichi.FindAll(c => c.nome == "copert. legno");
            if (lc != null)
            {
                numTipi += lc.Count;
            }

            string strmm;
            DialogResult drMbox;
            // More entries than roofs resting on the wall triggers the prompt. Example: 2 entries
            // and 1 roof. Yes removes every entry under both names, and one is recreated below if
            // roofs remain. No keeps them all, and all of them take part in the final sums.
            if (numTipi > lcpl.Count)
            {
                strmm = "Sulla parete n. " + parete.numero + " sono presenti " + numTipi + " tipologie di carico 'copertura legno'." + "\n\n";
                strmm += "Si consiglia di eseguire una correzione automatica." + "\n\n";
                strmm += "Vuoi procedere con la correzione?";

                drMbox = MessageBox.Show(strmm , "Controllo carichi", System.Windows.Forms.MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
                if(drMbox == System.Windows.Forms.DialogResult.Yes)
                {
                    parete.carichi.RemoveAll(c => c.nome == "coperturelegno");
                    parete.carichi.RemoveAll(c => c.nome == "copert. legno");
                }

            }


            



            if (lcpl.Count > 0)
            {

                // An entry named "coperturelegno" is preferred over one named "copert. legno". A
                // new entry takes the first name, the second as its description, and a numero from
                // get_num_new_carico.
                carico = parete.carichi.Find(c => c.nome == "coperturelegno");
                    
                if (carico == null)
                {
                    carico = parete.carichi.Find(c => c.nome == "copert. legno");
                }



                if (carico == null)
                {
                    carico = new clCarico();
                    carico.descrizione = "copert. legno";
                    carico.nome = "coperturelegno";
                    carico.numero = clFunctionsGen.get_num_new_carico(ref parete.carichi);
                    parete.carichi.Add(carico);
                }

                carico.inizializza();


                foreach (clCoperturaLegno cpl in lcpl)
                {
                    // Fills cpl.Fv and cpl.massa_sismica, which are read next.
                    calcola_massa_sismica_copertura(cpl);

                    //carico verticale
                    app = carico.Pai;
                    double appecc =carico.eccV;
                    carico.Pai = carico.Pai + cpl.Fv;

                    // The double negation leaves FT equal to ecc_appoggio. The moment uses
                    // massa_sismica while Pai adds Fv. Example: one roof with Fv 10, perc 1.2 and
                    // ecc 5 gives eccV 12·5/10 = 6.
                    FT = -cpl.ecc_appoggio;
                    FT = -FT; //'In Setto l'esentricita negativa è verso interno e positiva verso esterno

                    if (carico.Pai > 0)
                    {
                        carico.eccV = ((app * appecc) + (FT * cpl.massa_sismica)) / carico.Pai;
                    }


                    // Overwritten for each roof, so the last roof's dz sets Hc.
                    carico.Hc = parete.h + cpl.dz + parete.colmo_h / 2;



                    // Only roofs with spingente 1 add their horizontal force.
                    if (cpl.spingente == 1)
                    {
                        carico.Fh = carico.Fh + cpl.Fo;
                    }
                    // The reset happens after this roof's eccentricity has been used, so it takes
                    // effect on the next call.
                    if(cpl.L_appoggio < 1)
                    {
                        cpl.L_appoggio = parete.s;
                        cpl.ecc_appoggio = 0;
                    }


                    //--------------------------

                    carico.Tot_pproprio += cpl.Peso / 2;
                    // Each total takes half of the roof: its own weight, and the surcharges times
                    // Area_tot/10000.
                    double dArea = cpl.Area_tot / 10000.0;
                    carico.Tot_permanenente += cpl.sovr_pemanente * dArea/2;
                    carico.Tot_variabile += cpl.sovr_var * dArea / 2;
                    // A factor above 1 adds the excess share of Fv to Pnai. Example: perc 1.2 and
                    // Fv 10 add 2.
                    if (cpl.perc_msismica > 1)
                    {
                        carico.Pnai += (cpl.perc_msismica - 1) * cpl.Fv;
                    }

                }




                parete.copertura_Fv = carico.Pai;
                parete.copertura_Fo = carico.Fh;
                parete.copertura_ecc = carico.eccV;
            }

            double dSurchSism = 0;
            foreach (clCarico c in parete.carichi)
            {
                // Every other entry, including one named "copert. legno", is rescaled by b/100, or
                // by 1 when tipo is 1. Example: b 400 scales by 4. The load goes to Pai when
                // diretto is set, otherwise to Pnai. Inclinazione is atan(vertical/horizontal) in
                // degrees: a zero Fo gives ±90, or NaN when both parts are zero.
                if (c.nome != "peso" && c.nome != "solai" && c.nome != "volte" && c.nome != "coperturelegno" && c.nome != "intonaco")
                {
                    FT = parete.b / 100.0;
                    if (c.tipo == 1)
                    {
                        FT = 1;
                    }

                    _x = c.Tot_pproprio * FT;
                    _y = c.Tot_permanenente * FT;
                    _t = c.Tot_variabile * FT;

                    double _n = c.Tot_neve * FT;
                    dSurchSism = _x + _y + _t * c.psi + _n * c.psi_neve;
                    carico_vert = _x + _y + _t * c.psi + _n * c.psi_neve;
                    _x = carico_vert + c.Fv * FT;
                    c.Pai = 0;
                    c.Pnai = _x;
                    if (c.diretto == true)
                    {
                        c.Pai = _x;
                        c.Pnai = 0;
                    }
                    c.Fh = c.Fo * FT;

                    c.inclinazione = Math.Atan(_x / (c.Fo * FT)) * 180 / Math.PI;
                }
            }



















            parete.Rvi = 0;
            parete.eccRvi = 0;
            parete.Pai = 0;
            parete.Pnai = 0;
            parete.Fh = 0;
            parete.HFh = 0;



            // Rvi and Pai add every entry's Pai. eccRvi is the Pai-weighted mean eccentricity, and
            // while Rvi is still 0 its division gives NaN. Fh adds every Fh, and HFh is the
            // Fh-weighted mean height, guarded against a zero total.
            foreach (clCarico C in parete.carichi)
            {
                _y = parete.eccRvi;
                _x = parete.Rvi;
                _t = C.Pai;

                
                
                parete.Rvi = parete.Rvi + C.Pai;

                parete.eccRvi = ((_y * _x) + (_t * C.eccV)) / parete.Rvi;

                parete.Pnai = parete.Pnai + C.Pnai;

                parete.Pai = parete.Pai + C.Pai;

                _y = parete.Fh;
                parete.Fh = parete.Fh + C.Fh;
                if (parete.Fh != 0)
                {
                    parete.HFh = ((C.Fh * C.Hc) + (_y * parete.HFh)) / parete.Fh;
                }
            }


        }

        /// <summary>
        /// Peso is replaced by sovr_pp times the area only when sovr_pp is positive. ArrValPsi is
        /// indexed by sovr_NCatCar, so a category out of range throws. Example: Peso 20, area 10,
        /// perm 2, var 1, psi 0.3, no extras or snow give (20+20+3)/2 = 21.5 for Fv; perc 1 makes
        /// massa_sismica 21.5.
        /// </summary>
        public void calcola_massa_sismica_copertura(clCoperturaLegno copertura)
        {
            double dm = 0;
            double dArea= 0;
            dArea = copertura.Area_tot / 10000.0;

            if(copertura.sovr_pp > 0)
            {
                copertura.Peso = copertura.sovr_pp * dArea;
            }

         



            copertura.sovr_var_psi = ArrValPsi[copertura.sovr_NCatCar];





            if (Progetto.neve_copertura_automatico == 1)
            {
                // With automatic snow, the roof's slope is written into the shared
                // Progetto.neve_alfa, and sovr_neve takes the current Progetto.neve_qs. alfadx is
                // used unless tipo is 0.
                double alfacopertura = copertura.alfadx;
                if (copertura.tipo == 0)
                {
                    alfacopertura = copertura.alfa_falda_diretta;
                }



                Progetto.neve_alfa = alfacopertura;
                copertura.sovr_neve = Progetto.neve_qs;



                



            }




            dm = copertura.Peso;

            dm = dm + copertura.sovr_add_conc;
            dm = dm + dArea * copertura.sovr_neve * Progetto.neve_psi;
            dm = dm + dArea * copertura.sovr_pemanente;
            dm = dm + dArea * copertura.sovr_var * copertura.sovr_var_psi;



            dm = dm / 2;
            copertura.Fv = dm;



            dm = dm * copertura.perc_msismica;
            copertura.massa_sismica = dm;




        }

        /// <summary>
        /// Starts from the wall's own Rvi and eccentricity. It then adds every wall on the same
        /// filoIn/filoFin pair with a higher z, shifting that wall's eccentricity by the dyi
        /// difference. SRoi is only copied from Roi. Example: own Rvi 100 at ecc 0, and a wall
        /// above with Rvi 50, ecc 2 and dyi difference 4, give (50·6)/150 = 2.
        /// </summary>
        public void calcola_scarico_pareti(clParete parete)
        {
            parete.SRoi = parete.Roi;

            parete.eccSRvi = parete.eccRvi;
            parete.SRvi = parete.Rvi;

            double tot, ecc;

            foreach (clParete P in pareti)
            {
                if ((P.filoFin == parete.filoFin) && (P.filoIn == parete.filoIn) && ((P.z > parete.z)))
                {
                    ecc = P.dyi - parete.dyi;
                    tot = parete.SRvi + P.Rvi;
                    if (tot != 0)
                    {
                        parete.eccSRvi = ((P.Rvi * (P.eccRvi + ecc)) + (parete.SRvi * parete.eccSRvi)) / tot;

                    }

                    parete.SRvi = tot;
                }
            }


        }

        /// <summary>
        /// Example: a floor with exactly one side supported (one wall number 0, the other
        /// positive), l 400 and w 500 gets Area 20.
        /// </summary>
        public void calcola_Area_solaio(clSolaio solaio)
        {
            if((solaio.pareteFin == 0 && solaio.pareteIn >0) || (solaio.pareteFin > 0 && solaio.pareteIn == 0))
            {
                solaio.Area = solaio.l * solaio.w / 10000;
            }
        }

        /// <summary>
        /// Creates a block named "temp" in VD1's active document and adds a polyline to it. The
        /// same zero-filled three-element array is passed to both calls. The block is erased before
        /// the polyline is returned.
        /// </summary>
        public VDProLib5.vdPolyline calcola_intersezioni_linea_fori (clLineaDistacco linea, double dx0)
        {
            //restituisce un vdPolyline

            VDProLib5.vdPolyline polyline;
            VDProLib5.vdBlock blocco;

            
            double[] xline;


            xline = new double[3];
            blocco = VD1.ActiveDocument.Blocks.Add("temp", xline);

            polyline = blocco.AddPolyLine(xline);

            blocco.Erase();

            return (polyline);
                
        }
        
        #endregion
    }
}
