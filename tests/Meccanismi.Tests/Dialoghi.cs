using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Meccanismi.Tests
{
    /// <summary>
    /// Base of the tests that run the window: a test has nobody to answer the program's message boxes and
    /// file dialogs, so a timer on the test's thread answers each with <see cref="Risposta"/> and keeps its text.
    /// </summary>
    public abstract class Dialoghi : IDisposable
    {
        /// <summary>
        /// These are static so the timer and the test's assertions share them; the constructor
        /// clears them so each test starts with no texts and the answer No.
        /// </summary>
        public static readonly List<string> Testi = new List<string>();
        public static DialogResult Risposta = DialogResult.No;
        readonly Timer timer = new Timer { Interval = 50 };

        protected Dialoghi()
        {
            Testi.Clear();
            Risposta = DialogResult.No;
            timer.Tick += delegate
            {
                // ToList copies the open modal forms first, because setting DialogResult closes
                // the form and changes Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Forms with a private msgbox_text field give that text; any other modal form
                    // gives its caption.
                    FieldInfo testo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Testi.Add(testo != null ? (string)testo.GetValue(f) : f.Text);
                    f.DialogResult = Risposta;
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }
}
