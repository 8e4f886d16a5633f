/*
 * Removes structural elements from the model lists held by the form, highlights a drawing entity
 * by its label, and adds small helpers for lookups, starting a new wall, reading the processor ID
 * and converting numeric strings. elimina_elemento chooses a branch from the element type string
 * and finds the element by number. Some branches use trova_elemento, where 100 means not found;
 * others use clFunctionsGen finders, where null means not found. It then asks for confirmation,
 * removes the element and dependent items from the shared lists (pareti, piani, tiranti, solai,
 * volte and others), and most branches finish by redrawing with disegna_struttura and rebuilding
 * the tree with compila_TV. evidenzia_elemento works on the entities of VD1's active document and
 * redraws it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using VDProLib5;
using System.Management;

namespace elraTro
{
    public partial class frmMain : Form
    {
        // ***** ELIMINA ELEMENTO ******
        public void elimina_elemento(string tipoelemento, int num)
        {
            int icerca = 0;
            clParete p;
            DialogResult dr;
            // A type string that matches no case does nothing. Matching is exact and
            // case-sensitive.
            switch (tipoelemento)
            {
                case "parete":
                    // Aggregate projects take their own path. The wall is found by number,
                    // removed, and the aggregate is redrawn with disegna_aggregato. Floor removal
                    // and the tree refresh are skipped.
                    if (tipo_progetto == "aggregati")
                    {
                        dr = MessageBox.Show("sei sicuro di eliminare la parete " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                        if (dr == DialogResult.Yes)
                        {
                            clParete wallToDelete = clFunctionsGen.find_parete(num, ref pareti);
                            if (wallToDelete == null)
                            {
                                MessageBox.Show("Impossibile eliminare la parete " + num + "\n Elemento non trovato");
                                return;
                            }
                            pareti.Remove(wallToDelete);
                            disegna_aggregato();
                        }
                        return;
                    }
                    // 100 is the not-found value returned by trova_elemento, the same value
                    // cerca_str_inArray uses.
                    icerca = trova_elemento("parete", num);
                    if (icerca == 100) { MessageBox.Show("parete " + num.ToString() + " non trovata"); return; }
                    p = pareti[icerca];
                    // When input is 3 and there is one collapse per floor, only an OK box is
                    // shown. dr can then never be Yes, so the wall stays, and the message tells
                    // the user to delete the floor instead.
                    if (Progetto.input == 3 && Progetto.num_collasso == 1) dr = MessageBox.Show("Eliminare il piano!", "message", MessageBoxButtons.OK);
                    else dr = MessageBox.Show("sei sicuro di eliminare la parete " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) pareti.Remove(p);
                    //se il numero di collassi è 1 e ogni piano è una macroelemento , allora devo eliminare anche il piano
                    if (dr == DialogResult.Yes && Progetto.num_collasso == 1)
                    {
                        // p still refers to the removed wall, so its number can be used to find
                        // the floor with the same number, which is removed together with it.
                        clPiano pianoDaEliminare = clFunctionsGen.find_piano(p.numero, ref piani);
                        if (pianoDaEliminare != null)
                            piani.Remove(pianoDaEliminare);
                    }
                    // The redraw and tree refresh run even when the user answers No or Cancel.
                    disegna_struttura();
                    compila_TV();
                    break;
                case "piano":
                    icerca = trova_elemento("piano", num);
                    if (icerca == 100) { MessageBox.Show("piano " + num.ToString() + " non trovato"); return;  }
                    clPiano piano = piani[icerca];
                    dr = MessageBox.Show("Attenzione! verranno eliminate tutte le pareti al piano. \n confermi? " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                    {
                        // For each wall on the floor, tie rods attached at either end and slabs
                        // starting or ending on that wall are removed first. The walls themselves
                        // are removed afterwards with RemoveAll, outside this loop, so pareti is
                        // not changed while it is being enumerated.
                        foreach (clParete pr in pareti)
                        {
                            if (pr.piano == piano.numero)
                            {
                                tiranti.RemoveAll(t => t.numero_parete_in == pr.numero || t.numero_parete_fin == pr.numero);
                                solai.RemoveAll(s => s.pareteIn == pr.numero);
                                solai.RemoveAll(s => s.pareteFin == pr.numero);
                            }
                        }
                        pareti.RemoveAll(pa => pa.piano == piano.numero);
                        piani.Remove(piano);
                        disegna_struttura();
                        compila_TV();
                    }
                    break;
                case "tirante":
                    icerca = trova_elemento("tirante", num);
                    if (icerca == 100) { MessageBox.Show("tirante " + num.ToString() + " inesistente"); return; }
                    clTirante ti = tiranti[icerca];
                    dr = MessageBox.Show("sei sicuro di eliminare il tirante " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) tiranti.Remove(ti);
                    disegna_struttura();
                    compila_TV();
                    break;
                case "solaio":
                    icerca = trova_elemento("solaio", num);
                    if (icerca == 100) { MessageBox.Show("solaio " + num.ToString() + " inesistente"); return; }
                    clSolaio sa = solai[icerca];
                    dr = MessageBox.Show("sei sicuro di eliminare il solaio " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) solai.Remove(sa);
                    disegna_struttura();
                    compila_TV();
                    break;
                case "solaioAagg":
                    // Deletes a slab type from the ArchivioSolai archive, not a slab placed in the
                    // structure. Nothing happens if the number is not found.
                    clSolaioTipo solaioDaEliminare = clFunctionsGen.find_solaiotipo("", num, ref ArchivioSolai);
                    if (solaioDaEliminare != null)
                    {
                        // Set when at least one placed slab points to this archive entry through
                        // num_archivio_solai. Those slabs are kept either way; only the warning
                        // depends on this flag.
                        bool solaioUtilizzato = false;
                        //cerco se il solaio è già stato messo a qualche piano
                        foreach (clSolaio solaioTest in solai)
                        {
                            if (solaioTest.num_archivio_solai == solaioDaEliminare.numero)
                            {
                                solaioUtilizzato = true;
                                break;
                            }
                        }
                        if (solaioUtilizzato)
                        {
                            DialogResult result = MessageBox.Show("Attenzione! Alcuni solai della struttura fanno riferimento a questo solaio tipo.\n Eliminando questo solaio in archivio verrà eliminato anche l'aggiornamento automatico dei solai a cui fanno riferimento.\n\nVuoi procedere?", "WARING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (result != DialogResult.OK)
                                return;
                        }
                        // Only the tree is refreshed, because archive entries are not drawn.
                        ArchivioSolai.Remove(solaioDaEliminare);
                        compila_TV();

                    }
                    break;
                case "lineadistacco":
                    // Fracture lines are looked up by number with the list finder, where null
                    // means absent, rather than with trova_elemento.
                    clLineaDistacco rf = clFunctionsGen.find_Lineadistacco("", num, ref LineeDistacco);
                    if (rf == null) { MessageBox.Show("linea di frattura " + num.ToString() + " inesistente"); return; }
                    dr = MessageBox.Show("sei sicuro di eliminare la linea di frattura " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) LineeDistacco.Remove(rf);
                    disegna_struttura();
                    compila_TV();
                    break;
                case "coperturalegno":
                    clCoperturaLegno cop = clFunctionsGen.find_copertura(num, ref coperture);
                    if (cop == null) { MessageBox.Show("solaio " + num.ToString() + " inesistente"); return; }
                    dr = MessageBox.Show("sei sicuro di eliminare la copertura in legno " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes) coperture.Remove(cop);
                    disegna_struttura();
                    compila_TV();
                    break;
                case "volta":
                    clVolta vol = clFunctionsGen.find_volta(num, ref volte);
                    if (vol == null) { MessageBox.Show("volta " + num.ToString() + " inesistente"); return; }
                    dr = MessageBox.Show("sei sicuro di eliminare la volta " + num.ToString(), "message", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                    {
                        // After the vault is removed, the vault counter of its start wall and its
                        // end wall is lowered by one. For example, a wall with volte 2 drops to 1.
                        // The check for a count above 0 keeps the counter from going below zero,
                        // and a missing wall is skipped.
                        volte.Remove(vol);
                        //razzollo le pareti per vedere se sono volte; in caso diminuisco il numero di volte
                        clParete par = clFunctionsGen.find_parete(vol.pareteIn, ref pareti);
                        if (par != null && par.volte > 0)
                            par.volte--;
                        par = clFunctionsGen.find_parete(vol.pareteFin, ref pareti);
                        if (par != null && par.volte > 0)
                            par.volte--;
                    }
                    disegna_struttura();
                    compila_TV();
                    break;
            }
        }



        // ***** EVIDENZIA ELEMENTO ******
        public void evidenzia_elemento(string NomeBlk)
        {
            //trucco: la linea di distacco NON e' un blocco, quindi quando vado a cercare i suoi
            //grips nello stato attivo "lineadistacco-NUMERO", il VD1 lo cerca e mi da errore.
            //Quindi lo escludo, pero' quando la selezione diventa "lineadistacco" mi disegna lo schema di inserimento, cosi'
            //l'utente lo puo' modificare
            if (NomeBlk.Contains("lineadistacco"))
            {
                string[] sp = NomeBlk.Split(new char[] { '-' });
                if (sp.Length > 1)
                {
                    int iNum = clFunctionsGen.func_converti_string_to_int(sp[1]);
                    clLineaDistacco rigid = LineeDistacco.Find(l => l.numero == iNum);
                    if (rigid != null)
                    disegna_schema(false, rigid.allineamento);                            
                }
            }

            // Every figure is set, not just the match, so a previous highlight is cleared. Only
            // figures whose Label equals NomeBlk exactly end up highlighted with grips shown.
            foreach (vdFigure vdf in VD1.ActiveDocument.Entities)
            {
                if (vdf.Label == NomeBlk)
                {
                    vdf.HighLight = VdConstHighLight.VD_HL_ON;
                    vdf.ShowGrips = true;
                }
                else
                {
                    vdf.HighLight = VdConstHighLight.VD_HL_OFF;
                    vdf.ShowGrips = false;
                }
            }
            VD1.Redraw();
        }
        private int cerca_str_inArray(string[] strArr, string str)
        {
            // Returns the index of the first exact match, or 100 if there is none. For example,
            // {"a","b"} searched for "b" gives 1.
            int i = 0;
            for (i = 0; i < strArr.GetLength(0); i++)
            {
                if (strArr[i] == str) return i;
            }
            return 100;
        }
        private void func_pareti_add_new()
        {
            // A new wall needs at least two floors and at least two fixed lines (fili) before it
            // can be placed.
            if (piani.Count < 2)
            {
                MessageBox.Show("Non è stato definito nessun piano");
                return;
            }
            if (fili.Count < 2)
            {
                MessageBox.Show("Occorre definire almeno due fili fissi");
                return;
            }
            // If no floor is active, the last floor in the list becomes active. For example,
            // floors numbered 0, 1 and 2 give piano_attivo 2.
            if (piano_attivo == 0) piano_attivo = piani[piani.Count - 1].numero;
            // Both end lines start at 0, and the masonry material is taken from the aggregate
            // project's DXF material type. The wall is not added to pareti here; it is handed to
            // PG1_compila under its placeholder number.
            PareteX = new clParete();
            PareteX.piano = piano_attivo;
            PareteX.filoIn = 0;
            PareteX.filoFin = 0;
            PareteX.materiale = clFunctionsGen.find_muratura("", ProgettoAggregati.dxf_materiale_tipo, ref Archivio_materiali_muratura); // come l'import da dxf
            PareteX.numero = 123456789; // numero fittizzio per il medodo di inserimento deve essere UNIVOCO da 1 
            PG1_compila("parete", PareteX.numero);
        }
        private clParete func_find_parete(int nparete)
        {
            // Returns the first wall with the given number, or null if there is none.
            return pareti.Find(p => p.numero == nparete);
        }

        private string func_get_CPU_number() // Provide CPUID
        {
            // Stays empty if WMI returns no processor instance.
            string cpuInfo = string.Empty;
            ManagementClass mc = new ManagementClass(
            "win32_processor");
            ManagementObjectCollection moc = mc.GetInstances();

            // Only the ProcessorID of the first processor instance is taken; the loop stops after
            // it.
            foreach (ManagementObject mo in moc)
            {
                if (cpuInfo == "") {
                    cpuInfo = mo.Properties[
                    "ProcessorID"].Value.ToString();
                    break;
                }
            }


            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
            foreach (ManagementObject wmi_HD in searcher.Get())
            {
                wmi_HD["SerialNumber"].ToString();
            }
            return cpuInfo;
        }

        //trasforma una stringa per un db con separatore decimale solo
        public static double func_converti_string_to_db(string str)
        {
            return clFunctionsGen.func_converti_stringE_to_db(str);
        }

        public int kf_string_to_int(string str, int idefault)
        {
            // The default is kept only when the conversion throws. Any value the conversion
            // returns replaces it.
            int iret = 0;
            try
            {
                iret = idefault;
            }
            catch { }
            try
            {
                iret = clFunctionsGen.func_converti_string_to_int(str);
            }
            catch { }
            return iret;
        }

        //metodo che formatta una stringa di input
        public static string kf_format_str_number(string instr)
        {
            // Both '.' and ',' are turned into the decimal separator, and then the thousands
            // separator is stripped if it differs from it. For example, with decimal "," and
            // thousands ".", "1.5" becomes "1,5", and no dots are left to strip.
            string sret = instr;
            sret = sret.Replace(".", Virgoladecimale);
            sret = sret.Replace(",", Virgoladecimale);
            if (Virgolamigliaia != Virgoladecimale)
                sret = sret.Replace(Virgolamigliaia, "");
            return sret;
        }

    }
}
