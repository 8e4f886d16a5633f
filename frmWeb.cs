/*
 * Shows the web address or mail link that belongs to the keyword in modo, without opening it or
 * reaching the network. The choice is made on Load, so modo must be set before the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elraTro
{
    /// <summary>
    /// pagina web indicata da modo: qui non si accede alla rete, la finestra mostra l'indirizzo che aprirebbe
    /// </summary>
    public class frmWeb : Form
    {
        public string modo = "";

        public frmWeb()
        {
            Text = "web";
            ClientSize = new Size(520, 110);
            TextBox txt = new TextBox { Name = "txtIndirizzo", Location = new Point(10, 40), Width = 500, ReadOnly = true };
            Controls.Add(new Label { Text = "Nessun accesso alla rete: indirizzo della pagina", Location = new Point(10, 14), AutoSize = true });
            Controls.Add(txt);
            Load += (s, e) =>
            {
                // Only the text before the first '|' picks the address. "sendbug|x" therefore
                // shows the same link as "sendbug", and an empty modo gives "" and falls to the
                // default.
                switch (modo.Split('|')[0])
                {
                    case "meltaniahome": txt.Text = "http://www.software.example"; break;
                    case "downloadapp": txt.Text = "https://downloads.example/sw/download"; break;
                    case "sendcomm": txt.Text = "mailto:assistenza@software.example?subject=comunicazione"; break;
                    case "sendreq": txt.Text = "mailto:assistenza@software.example?subject=richiesta"; break;
                    case "sendbug": txt.Text = "mailto:assistenza@software.example?subject=segnalazione%20errore"; break;
                    case "reqAttLicoffline": txt.Text = "http://www.software.example/licenza-offline"; break;
                    case "helponline": txt.Text = "http://www.software.example/help"; break;
                    case "filmatidemo": txt.Text = "http://www.software.example/filmati-demo"; break;
                    case "softwaresite": txt.Text = "http://www.software.example/meccanismi"; break;
                    // An unknown keyword shows the whole of modo, including anything after '|'.
                    default: txt.Text = "pagina non prevista: " + modo; break;
                }
            };
        }
    }
}
