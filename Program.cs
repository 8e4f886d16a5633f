/*
 * Starts the Windows Forms application: it enables visual styles, then runs the main form built
 * from the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace elraTro
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An exception thrown by the frmMain constructor or passed out of Application.Run is
            // shown in a message box, and then Main returns.
            try
            {
                Application.Run(new frmMain(args));
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore in fase di inizializzazione dell'applicazione:\n" + exc.Message);
            }
        }
    }
}
