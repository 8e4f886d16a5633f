/*
 * Drives the small menu above the element tree. compila_msTV shows and labels the items for the
 * selected element and stores an "azione-n" tag in each. msTV_esegui splits that tag to add a
 * floor or fixed point, forward to menuStrip2, or open the grid page for the action and element
 * number. The click handlers only route items into msTV_esegui or the context menu handler.
 * Helpers on the element lists give an element's position by number, wall geometry from fixed
 * points, and new fixed points.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace elraTro
{
    // albero TV1: menu dell'elemento selezionato (msTV), ricerca degli elementi, fili fissi
    public partial class frmMain : Form
    {
        /// <summary>parete evidenziata (selezione o inserimento in corso), null se nessuna</summary>
        public clParete PareteX;

        /// <summary>
        /// compila il menu msTV sopra l'albero per l'elemento selezionato (tag "mode-n"):
        /// voci con Tag "azione-n" (aggiunte dell'elemento, pagine della griglia)
        /// </summary>
        public void compila_msTV(string mode, int n = 0)
        {
            // Every item is hidden and its tag cleared first, so nothing from the previous element
            // survives; a mode not listed below leaves the menu empty.
            foreach (ToolStripMenuItem it in msTV.Items)
            {
                it.Visible = false;
                it.Tag = null;
                foreach (ToolStripItem d in it.DropDownItems) d.Visible = false;
            }
            // Suffix appended to each tag, e.g. n = 4 gives "addforo-4".
            string s = "-" + n.ToString();
            switch (mode)
            {
                case "parete":
                case "cantonale":
                    // msTV1 becomes the "aggiungi" parent with a null tag, so clicking it runs
                    // nothing; its dropdown items carry the actions.
                    msTV_voce(msTV1, "aggiungi", null);
                    msTV_voce(msTV11, "foro", "addforo" + s);
                    msTV_voce(msTV12, "solaio", "addsolaio" + s);
                    msTV_voce(msTV13, "tirante", "addtirante" + s);
                    msTV_voce(msTV14, "carico", "addcarico" + s);
                    msTV_voce(msTV15, "volta", "addvolta" + s);
                    msTV_voce(msTV16, "copertura in legno", "addcoperturalegno" + s);
                    msTV_voce(msTV17, "cantonale", "addcantonale" + s);
                    msTV_voce(msTV2, "carichi", "carichiparete" + s);
                    msTV_voce(msTV3, "fori", "foriparete" + s);
                    msTV_voce(msTV4, "ammorsamenti", "ammorstrasv" + s);
                    msTV_voce(msTV5, "dati parete", "parete" + s);
                    clParete pc = clFunctionsGen.find_parete(n, ref pareti);
                    // For a cantonale, msTV12 is reused: its "solaio" text and tag are overwritten
                    // with the fracture line action.
                    if (pc != null && pc.tipo == "cantonale") msTV_voce(msTV12, "linea di frattura", "addlineadistacco" + s); // crea_linee_frattura
                    break;
                case "piani":
                case "piano":
                    msTV_voce(msTV1, "nuovo piano", "addnewpiano" + s);
                    break;
                case "pareti":
                    msTV_voce(msTV1, "nuova parete", "pareti_addnew" + s);
                    break;
                case "fili":
                case "filifissi":
                case "filofisso":
                    msTV_voce(msTV1, "nuovo filo fisso", "addfilofisso" + s);
                    break;
                case "progetto":
                    msTV_voce(msTV1, "dati generali", "progetto_datigen-0");
                    msTV_voce(msTV2, "parametri di calcolo", "progetto_parcalcolo-0");
                    msTV_voce(msTV3, "parametri sismici", "progetto_parsismici-0");
                    // The tag "spettro--1" splits at the first '-', giving action "spettro" and
                    // the text "-1" for the number.
                    msTV_voce(msTV4, "spettri", "spettro--1");
                    break;
            }
        }

        private static void msTV_voce(ToolStripItem it, string testo, string tag)
        {
            it.Text = testo;
            it.ToolTipText = testo;
            it.Tag = tag;
            it.Visible = true;
        }

        /// <summary>esegue la voce del menu msTV: "addnewpiano", "addfilofisso", "pareti_addnew" (di menuStrip2) o la pagina "mode-n" della griglia</summary>
        private void msTV_esegui(ToolStripItem it)
        {
            // Items without a tag, such as the "aggiungi" parent, do nothing.
            if (it.Tag == null) return;
            string tag = it.Tag.ToString();
            int k = tag.IndexOf('-');
            string azione = k < 0 ? tag : tag.Substring(0, k);
            // A tag without '-' gives n = 0; e.g. "addcarico-4" gives action "addcarico" and n =
            // 4.
            int n = k < 0 ? 0 : clFunctionsGen.func_converti_string_to_int(tag.Substring(k + 1));
            switch (azione)
            {
                case "addnewpiano":
                    nuovo_piano();
                    break;
                case "addfilofisso":
                    // The grid opens on the fixed point just created, through the number
                    // nuovo_filofisso returns.
                    PG1_compila("filofisso", nuovo_filofisso(), 0);
                    break;
                case "pareti_addnew":
                    // Forwarded with the same item, so menuStrip2's handler receives the item
                    // carrying the "pareti_addnew-n" tag.
                    menuStrip2_ItemClicked(msTV, new ToolStripItemClickedEventArgs(it));
                    break;
                default:
                    // Every other action is a grid page named by the action, for element n; the
                    // spectra page also redraws all spectra.
                    PG1_compila(azione, n, 0);
                    if (azione == "spettro") disegna_spettri("tutti");
                    break;
            }
        }

        private void msTV1_Click(object sender, EventArgs e)
        {
            msTV_esegui(msTV1);
        }

        private void msTV2_Click_1(object sender, EventArgs e)
        {
            msTV_esegui(msTV2);
        }

        private void msTV3_Click(object sender, EventArgs e)
        {
            msTV_esegui(msTV3);
        }

        // msTV4 e msTV5 non hanno un proprio gestore del click
        private void menuStripTV_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // msTV1 to msTV3 already reach msTV_esegui through their own Click handlers, so only
            // the other two are routed here.
            if (e.ClickedItem == msTV4 || e.ClickedItem == msTV5) msTV_esegui(e.ClickedItem);
        }

        // voce del menu contestuale dell'albero: stesse azioni (Tag "deleteparete-n", ...) di contextMenuStripTV
        private void cmsTV1_Click(object sender, EventArgs e)
        {
            // The item is wrapped in click event args so the context menu handler receives it as
            // the clicked item.
            contextMenuStripTV_ClickedItem(sender, new ToolStripItemClickedEventArgs(cmsTV1));
        }

        /// <summary>indice nella lista dell'elemento tipo ("parete", "piano", "filo", ...) di numero dato; 100 se non trovato</summary>
        public int trova_elemento(string tipo, int numero)
        {
            // 100 is returned both for an unknown tipo and for a number not in the list; each
            // search compares numero and takes the first match.
            int i = -1;
            switch (tipo)
            {
                case "parete": i = pareti.FindIndex(x => x.numero == numero); break;
                case "piano": i = piani.FindIndex(x => x.numero == numero); break;
                case "filo": i = fili.FindIndex(x => x.numero == numero); break;
                case "tirante": i = tiranti.FindIndex(x => x.numero == numero); break;
                case "solaio": i = solai.FindIndex(x => x.numero == numero); break;
                case "volta": i = volte.FindIndex(x => x.numero == numero); break;
                case "coperturalegno": i = coperture.FindIndex(x => x.numero == numero); break;
            }
            return i < 0 ? 100 : i;
        }

        /// <summary>geometria della parete (Pin, Pfin, b, Rz, x, y) dai suoi fili e scostamenti</summary>
        public void calcola_geom_parete_da_fili(clParete parete)
        {
            // The wall is passed by ref together with VD1 and the fixed points list to the shared
            // geometry function.
            clFunctionsGen.parete_geometria_da_fili(ref VD1, ref fili, ref parete);
        }

        /// <summary>nuovo filo fisso (numero libero, nell'origine); ritorna il suo numero</summary>
        public int nuovo_filofisso()
        {
            clFilo f = new clFilo();
            // The number comes from get_numero_filo_new on the current list; e.g. 7 gives
            // num_descr "7" and descrizione "filo 7", then the point is appended to fili.
            f.numero = clFunctionsGen.get_numero_filo_new(ref fili);
            f.num_descr = f.numero.ToString();
            f.descrizione = "filo " + f.num_descr;
            fili.Add(f);
            return f.numero;
        }
    }
}
