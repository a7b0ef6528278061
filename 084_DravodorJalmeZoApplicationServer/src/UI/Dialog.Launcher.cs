using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
    /// <summary>
    /// What the updater (the launcher that shows this dialog before it starts the client) hands to
    /// the dialog and reads back from it.
    /// </summary>
    public partial class Dialog
    {
        /// <summary>
        /// The logins the launcher knows, each with the password it keeps for it.
        /// </summary>
        public Dictionary<string, string> UsersAndPasswords { get; set; }

        /// <summary>
        /// Whether the server's SSL certificate is validated; the launcher keeps the choice in its
        /// settings between runs.
        /// </summary>
        public bool ValidateSSLCert { get; set; } = true;

        /// <summary>
        /// The connection string of a token sign-in, for the client to start with; this dialog
        /// offers no token sign-in, so it stays null and the launcher passes on the entered
        /// connection string.
        /// </summary>
        public string TokenConnectionString { get; private set; }
    }
}
