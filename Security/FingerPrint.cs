using System;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// impronta della macchina per la licenza (NorvaVio.clCripta.leggi_licenza): SHA-256 del codice processore e della scheda madre
    /// </summary>
    public class FingerPrint
    {
        public string Value()
        {
            NorvaVio.clCripta cr = new NorvaVio.clCripta();
            string codice = cr.func_get_CPU_number() + "-" + cr.func_get_SerialNumber();
            // Mirrors the "-" test in leggi_licenza.
            if (codice == "-") throw new InvalidOperationException("impronta della macchina non disponibile");
            // BitConverter gives "AB-CD-..."; dropping the dashes leaves 64 upper-case hex digits.
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(codice))).Replace("-", "");
        }
    }
}
