// Stand-in for the sign-in service (login and registration server), written for this project.
// No server is reached: it ALWAYS refuses, so no login or registration ever succeeds.
namespace SignIn
{
    public class ServizioAccesso
    {
        /// <returns>the service's answer: always a refusal</returns>
        public string Richiesta(string modo, string utente, string password)
        {
            return "Richiesta di " + modo + " rifiutata: servizio di accesso non disponibile.";
        }
    }
}
