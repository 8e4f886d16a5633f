/*
 * Small login and registration dialog. The send button passes mode, email and password to
 * SignIn.ServizioAccesso.Richiesta and shows the returned text in the result label. form_login and
 * form_registra only switch the title and the button caption. The request depends on the public
 * mode field, which callers set separately.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// login e registrazione: la richiesta va al servizio di accesso (SignIn), che la rifiuta; frmMain.Auth resta invariato
    /// </summary>
    public class frmLogin : Form
    {
        /// <summary>
        /// Sent as the first argument of every request; switching the layout with form_login or
        /// form_registra does not change it.
        /// </summary>
        public string mode = "login";

        private TextBox txtUtente, txtPassword;
        private Button butInvia;
        private Label lblEsito;

        public frmLogin()
        {
            ClientSize = new Size(360, 150);
            Controls.Add(new Label { Text = "email", Location = new Point(10, 14), AutoSize = true });
            Controls.Add(new Label { Text = "password", Location = new Point(10, 42), AutoSize = true });
            txtUtente = new TextBox { Name = "txtUtente", Location = new Point(90, 10), Width = 250 };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(90, 38), Width = 250, UseSystemPasswordChar = true };
            butInvia = new Button { Name = "butInvia", Location = new Point(265, 68) };
            lblEsito = new Label { Name = "lblEsito", Location = new Point(10, 100), Size = new Size(340, 40) };
            // The call runs on the UI thread at each click, and its reply replaces any earlier
            // message in the label.
            butInvia.Click += (s, e) => lblEsito.Text = new SignIn.ServizioAccesso().Richiesta(mode, txtUtente.Text, txtPassword.Text);
            Controls.AddRange(new Control[] { txtUtente, txtPassword, butInvia, lblEsito });
            form_login();
        }

        public void form_login()
        {
            Text = "login";
            butInvia.Text = "login";
        }

        public void form_registra()
        {
            Text = "registrazione";
            butInvia.Text = "registrati";
        }
    }
}
