/*
 * Reads and writes licence data encrypted with Rijndael, using a key and IV taken from the UTF-8
 * bytes of two string fields, and checks a licence file against the current machine. leggi_licenza
 * ties the parts together. It finds the file, builds a machine code from func_get_CPU_number and
 * func_get_SerialNumber, and decrypts the first line through DecryptTextFromFile. It then reads a
 * product name, an expiry date and machine identifiers from fixed character offsets, and returns
 * 0, 1 or 2. EncryptTextToFile and EncryptFile produce encrypted files with the same key and IV.
 */
using System;

using System.IO;

using System.Management;

using System.Text;

using System.Windows.Forms;

using System.Security.Cryptography;

namespace NorvaVio

{

    class clCripta

    {

        public string filename = System.Windows.Forms.Application.StartupPath + "/test.lic";

        /// <summary>
        /// Its UTF-8 bytes become the Rijndael key, so the string must encode to 16, 24 or 32 bytes
        /// or CreateDecryptor/CreateEncryptor throw.
        /// </summary>
        public string keystr = "REPLACE_WITH_32_CHARACTER_KEY!!!";

        /// <summary>
        /// Its UTF-8 bytes become the IV, which must be 16 bytes to match Rijndael's default
        /// 128-bit block.
        /// </summary>
        public string IVstr = "REPLACE_IV_16CHR";

        /// <summary>
        /// Character offset in the decrypted licence line where the 8-character yyyyMMdd expiry
        /// date starts; the CPU identifier follows right after it.
        /// </summary>
        public int CharIni = 200;

        /// <summary>
        /// Extra characters the line must hold beyond the date before the CPU and serial
        /// identifiers are read from it.
        /// </summary>
        public int CharFin = 100;

        /// <summary>
        /// Opens the file with OpenOrCreate, so a missing file is created empty rather than raising
        /// an error. Decrypts with zero padding and returns only the first line. Returns null when
        /// reading or decryption fails, after showing a message box.
        /// </summary>
        public string DecryptTextFromFile(string FileName)

        {

            UTF8Encoding enc = new UTF8Encoding();

            byte[] key = enc.GetBytes(keystr);

            byte[] IV = enc.GetBytes(IVstr);

            FileStream fsInput = null;

            Rijndael rijn = null;

            CryptoStream cs = null;

            StreamReader sReader = null;

            string Retvalue = null;

            try

            {

                fsInput = File.Open(FileName, FileMode.OpenOrCreate);

                rijn = Rijndael.Create();

                rijn.Padding = PaddingMode.Zeros;

                cs = new CryptoStream(fsInput, rijn.CreateDecryptor(key, IV), CryptoStreamMode.Read);

                sReader = new StreamReader(cs);

                // Errors raised while reading, including decryption errors surfacing from the
                // CryptoStream, are caught here rather than by the outer catches. Retvalue then
                // stays null.
                try

                {

                    Retvalue = sReader.ReadLine();

                }

                catch (Exception e)

                {

                    MessageBox.Show("Errore nella lettura della licenza (1) \n " + e.Message);

                }

                finally

                {

                    sReader.Close();

                    cs.Close();

                    fsInput.Close();

                }

                return Retvalue;

            }

            catch (CryptographicException ecrypt)

            {

                MessageBox.Show("Impossibile eseguire la lettura della licenza.\n Contattare la Example engineering per assistenza tecnica. \n" + ecrypt.Message);

            }

            catch (UnauthorizedAccessException eunauth)

            {

                string mserr = "Errore nella lettura della licenza. (3) \n" + eunauth.Message;

                mserr += "\n\nVerifica che il file non sia in sola lettura. \n Procedura:\n";

                mserr += "- selezionare il file della licenza \n";

                mserr += "- tasto destro -> Proprietà\n";

                mserr += "- assicurarsi che l'oipzione 'sola lettura' non sia selezionata'";

                MessageBox.Show(mserr);

            }

            return null;

        }

        /// <summary>
        /// Encrypts Data plus a line terminator into FileName with the default padding of
        /// Rijndael.Create(). Every exception is swallowed, so callers get no signal of failure.
        /// </summary>
        public void EncryptTextToFile(string Data, string FileName)

        {

            UTF8Encoding enc = new UTF8Encoding();

            byte[] key = enc.GetBytes(keystr);

            byte[] IV = enc.GetBytes(IVstr);

            try

            {

                FileStream fsOutput = File.Open(FileName, FileMode.OpenOrCreate);

                Rijndael rijn = Rijndael.Create();

                CryptoStream cs = new CryptoStream(fsOutput, rijn.CreateEncryptor(key, IV), CryptoStreamMode.Write);

                StreamWriter sWriter = new StreamWriter(cs);

                try

                {

                    sWriter.WriteLine(Data);

                }

                catch (Exception) { }

                finally

                {

                    sWriter.Close();

                    cs.Close();

                    fsOutput.Close();

                }

            }

            catch (CryptographicException) { }

            catch (UnauthorizedAccessException) { }

        }

        /// <summary>
        /// Returns the ProcessorID of the first processor WMI reports, or an empty string if the
        /// query or property access throws.
        /// </summary>
        public string func_get_CPU_number()

        {

            string cpuInfo = string.Empty;

            try

            {

                ManagementClass mc = new ManagementClass("win32_processor");

                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)

                {

                    if (cpuInfo == "")

                    {

                        cpuInfo = mo.Properties["ProcessorID"].Value.ToString();

                        break;

                    }

                }

                // Every baseboard's SerialNumber is read here, but the value is not stored or
                // returned.
                ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * From Win32_BaseBoard");

                foreach (ManagementObject mo in mos.Get())

                {

                    string rt = mo["SerialNumber"].ToString();

                }

            }

            catch

            {

            }

            return cpuInfo;

        }

        /// <summary>
        /// Loops over all baseboards and keeps the serial of the last one. It returns "" if none
        /// exist or if WMI throws.
        /// </summary>
        public string func_get_SerialNumber()

        {

            string rt = "";

            try

            {

                ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * From Win32_BaseBoard");

                foreach (ManagementObject mo in mos.Get())

                {

                    rt = mo["SerialNumber"].ToString();

                }

            }

            catch

            {

            }

            return rt;

        }

        // controlla esistenza e accuratezza del file di licenza

        // ritorna  0 : non valida

        //          1 : valida

        //          2 : valida, versione estesa

        public int leggi_licenza(string filelic,  string soft)

        {

            // Licence line layout: the product name somewhere in the first 50 characters, the date
            // at CharIni, and then CPU id, one separator character and board serial. For example,
            // with a 16-character CPU id these sit at 208–223, 224 and from 225.
            int Retvalue = 0;

            // controlla che il file esista nella directory di partenza dell'applicativo

            if (!File.Exists(filelic) || filelic == "")

            {

                filelic = System.IO.Path.Combine( System.Windows.Forms.Application.StartupPath, "licenzakip_" + soft + ".lic");

            }

            if (!File.Exists(filelic))

            {

                return 0;

            }

            UTF8Encoding enc = new UTF8Encoding();

            byte[] key = enc.GetBytes(keystr);

            byte[] IV = enc.GetBytes(IVstr);

            string cpunum = this.func_get_CPU_number();

            string snumber = this.func_get_SerialNumber();

            string macinfo = cpunum + "-" + snumber;

            // Only when both identifiers came back empty is macinfo exactly "-".
            if (macinfo == "-") return 0; // senza codice macchina nessuna licenza è valida

            // lettura da file criptato

            if (File.Exists(filelic))

            {

                string retval = DecryptTextFromFile(filelic);

                if (retval == null || retval.Length < 50) return 0;

                string softwarelicenza = "";

                // The checks run in this order so later matches override earlier ones.
                // "meccanismiAGGR" also contains "meccanismi", so it is tested afterwards to win;
                // "Venus" overrides everything.
                if (retval.Substring(0, 50).Contains("meccanismi")) softwarelicenza = "meccanismi";

                if (retval.Substring(0, 50).Contains("relazioni")) softwarelicenza = "relazioni";

                if (retval.Substring(0, 50).Contains("meccanismiAGGR")) softwarelicenza = "meccanismiAGGR";

                if (retval.Substring(0, 50).Contains("Venus")) softwarelicenza = "Venus";

                string DataLic = "";

                // The date is taken only when the line is longer than 208 characters; otherwise
                // DataLic stays "" and the conversion below receives an empty string.
                if (retval.Length > CharIni + 8)

                    DataLic = retval.Substring(CharIni, 8);

                string cpunumlic = "";

                string snumberlic = "";

                int idx = 0;

                if (retval.Length > (CharIni + 8 + CharFin))

                {

                    idx = CharIni + 8;

                    // The lengths of the identifiers read from this machine decide how many
                    // characters are compared. A licence written for an id of different length
                    // therefore fails the equality test below.
                    cpunumlic = retval.Substring(idx, cpunum.Length);

                    idx = idx + cpunum.Length + 1;

                    snumberlic = retval.Substring(idx, snumber.Length);

                }

                int datlic = 0; int dataoggi = 0;

                string datoggis = string.Format("{0:yyyyMMdd}", DateTime.Now);

                try

                {

                    // dataoggi receives the licence date and datlic receives today's date, both as
                    // yyyyMMdd integers so that later days compare larger.
                    dataoggi = elraTro.clFunctionsGen.func_converti_string_to_int(DataLic);

                    datlic = elraTro.clFunctionsGen.func_converti_string_to_int(datoggis);

                }

                catch

                {

                    MessageBox.Show("Errore nella lettura della licenza. \n Codice: d24");

                }

                // Licence date earlier than today means expired.
                if (dataoggi < datlic)

                {

                    MessageBox.Show("La licenza OFF-LINE è scaduta. \n contattare la Example engineering per il rinnovo. \n www.example-engineering.example  info@example-engineering.example \n tel 000 0000 0000");

                    return 0;

                }

                // Contains is used, so soft must be a substring of the detected product name; an
                // empty softwarelicenza rejects any non-empty soft.
                if (!softwarelicenza.Contains(soft))

                {

                    MessageBox.Show("La licenza non corrisponde al software. \n contattare la Example engineering per il rinnovo. \n www.example-engineering.example  info@example-engineering.example \n tel 000 0000 0000");

                    return 0;

                }

                string test1 = snumber.Trim(); string test2 = snumberlic.Trim(); int st17 = snumber.Trim().Length;

                bool xb = false;

                // controlla se il file licenza è quello con riferimento al CPU della directory

                if (cpunum == cpunumlic && snumber == snumberlic) xb = true;

                // prova l'impronta della macchina

                string ufprint = "NAA";

                try

                {

                    // If the fingerprint cannot be computed, ufprint keeps its initial value and
                    // that is what gets searched for in the licence line.
                    Security.FingerPrint fp = new Security.FingerPrint(); ufprint = fp.Value();

                }

                catch { }

                // A fingerprint found anywhere in the decrypted line validates the machine when
                // the CPU/serial comparison did not.
                if (retval.Contains(ufprint) && !xb) xb = true;

                // Valid only if today's date parsed to a positive value, the licence date is not
                // earlier, and one of the machine checks passed.
                if (datlic > 0 && datlic <= dataoggi)

                    if (xb == true)

                        Retvalue = 1;

                // Products "meccanismiAGGR" and "Venus" upgrade a valid licence to 2, the extended
                // version.
                if (Retvalue == 1 && softwarelicenza == "meccanismiAGGR")

                    Retvalue = 2;

                if (Retvalue == 1 && softwarelicenza == "Venus")

                    Retvalue = 2;

            }

            return Retvalue;

        }

        /// <summary>
        /// Encrypts the text content of file_orig into file_dest, or into tmpsa.dat inside tempdir
        /// when file_dest is empty. A usable temp directory is required even when a destination is
        /// given. Returns true only after all streams closed without error.
        /// </summary>
        public bool EncryptFile(string file_orig, string file_dest, string tempdir)

        {

            UTF8Encoding uni8 = new UTF8Encoding();

            byte[] key = uni8.GetBytes(keystr);

            byte[] IV = uni8.GetBytes(IVstr);

            bool Retvalue = false;

            if (!Directory.Exists(tempdir)) tempdir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "temp");

            if (!Directory.Exists(tempdir)) return false;

            if (!File.Exists(file_orig)) return false;

            string file_decrypt = file_dest;

            if (file_dest == "") file_decrypt = System.IO.Path.Combine(tempdir, "tmpsa.dat");

            // Deleting first makes OpenOrCreate start from an empty file, so no bytes of an older,
            // longer file remain after the new ciphertext.
            if (File.Exists(file_decrypt)) File.Delete(file_decrypt);

            try

            {

                // Opening and immediately closing a reader makes an unreadable source throw before
                // the destination is created.
                using (StreamReader sreadertest = new StreamReader(file_orig))

                {

                }

                FileStream fsOutput = File.Open(file_decrypt, FileMode.OpenOrCreate);

                Rijndael rijn = Rijndael.Create();

                CryptoStream cSteam = new CryptoStream(fsOutput, rijn.CreateEncryptor(key, IV), CryptoStreamMode.Write);

                StreamWriter sWriter = new StreamWriter(cSteam);

                try

                {

                    // The writer created just above is replaced here. Closing this one through
                    // using also closes cSteam, which flushes the final encrypted block.
                    using (sWriter = new StreamWriter(cSteam))

                    {

                        using (StreamReader sreader = new StreamReader(file_orig))

                        {

                            sWriter.Write(sreader.ReadToEnd());

                        }

                    }

                    sWriter.Close();

                    cSteam.Close();

                    fsOutput.Close();

                    Retvalue = true;

                }

                catch (Exception) { }

                finally

                {

                    sWriter.Close();

                    cSteam.Close();

                    fsOutput.Close();

                }

            }

            catch (CryptographicException e)

            {

                System.Windows.Forms.MessageBox.Show(e.Message);

            }

            catch (UnauthorizedAccessException e2)

            {

                System.Windows.Forms.MessageBox.Show(e2.Message);

            }

            return Retvalue;

        }

    }// fine class

} // fine namespace
