using System.Collections.Generic;

namespace elraTro
{
    // report di una verifica (testi per la finestra frmReport e per le stampe)
    public class clReport
    {
        public int numero;
        public int ver_num; //numero della verifica
        public string tipo = "";
        public string titolo = "";
        /// <summary>
        /// Lists start empty rather than null, so callers can add report lines without checks.
        /// </summary>
        public List<string> datiInput = new List<string>();
        public List<string> datiVerifica = new List<string>();
        public List<string> dati_calcolo = new List<string>();
        public List<double> dati_db = new List<double>();
    }
}
