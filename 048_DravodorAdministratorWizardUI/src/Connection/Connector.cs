/*
 * Opens a JalmeZo session for the wizard: Connect first tries the given connection string without
 * any UI and, when that yields no session, falls back to a login dialog. Both paths finish the
 * session the same way, attaching a ViewSite that carries the server culture and a new
 * InfoManagerProvider. A null result from Connect means the dialog was not confirmed.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;

namespace Dravodor.AdministratorWizard.UI.Connection
{
    /// <summary>
    /// Connector
    /// </summary>
    public static class Connector
    {
        /// <summary>
        /// Подключиться
        /// </summary>
        /// <returns></returns>
        public static JalmeZoSession Connect(string connectionString, string sessionDisplayName)
        {
            JalmeZoSession session = _SilentConnect(connectionString, sessionDisplayName);
            return session ?? _CreateJalmeZoSessionDialog(connectionString);
        }

        /// <summary>
        /// Тихое подключение по строке подключения
        /// </summary>
        /// <param name="sessionDisplayName"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        private static JalmeZoSession _SilentConnect(string connectionString, string sessionDisplayName)
        {
            // Returns null for an empty connection string and for any exception during connection
            // or setup, so Connect treats every failure as a cue to show the dialog.
            JalmeZoSession session = null;
            try
            {
                if (!string.IsNullOrEmpty(connectionString))
                {
                    string serverName = ConnectionString.GetKeyValue(connectionString, "ServerDisplayName");
                    string login = ConnectionString.GetKeyValue(connectionString, "Login");
                    if (!string.IsNullOrEmpty(serverName) && !string.IsNullOrEmpty(login))
                    {
                        // With both keys present the caller's name is replaced:
                        // ServerDisplayName=Main and Login=Admin give "Main (Admin)"; if either is
                        // missing the passed name is kept.
                        sessionDisplayName = string.Format("{0} ({1})", serverName, login);
                    }

                    session = new JalmeZoSession(sessionDisplayName, connectionString);

                    ViewSite site = new ViewSite();
                    site.ServerCultureInfo = session.ServerCultureInfo;
                    session.ViewSite = site;
                    session.InfoManagerProvider = new InfoManagerProvider();
                }
            }
            catch
            {
                session = null;
            }
            return session;
        }

        /// <summary>
        /// Диалог создание JalmeZoSession 
        /// </summary>
        /// <returns></returns>
        private static JalmeZoSession _CreateJalmeZoSessionDialog(string connectionString)
        {
            Dialog dialog = new Dialog();

            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(dialog);
            dialog.ApplyFontToControl();
            dialog.TopMost = true;
            dialog.ShowInTaskbar = true;
            dialog.StartPosition = FormStartPosition.CenterScreen;

            // The login field is pre-filled with Administrator, and the connection string is
            // passed in only when it has non-whitespace text.
            dialog.Control.Login = "Administrator";
            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                dialog.Control.ConnectionString = connectionString;
            }
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                dialog.Dispose();
                return null;
            }

            // Session, display name and connection string are read before Dispose, because the
            // session is built from them after the dialog is gone.
            var UserSession = (JalmeZo.ApplicationServer.ISession)dialog.UserSession;
            var sessionDisplayName = string.Format("{0} ({1})", dialog.Control.ServerDisplayNameNormalized, dialog.Control.Login);
            var connString = dialog.Control.ConnectionString;
            dialog.Dispose();
            JalmeZoSession session = new JalmeZoSession(UserSession, sessionDisplayName, connString, DefaultProfileResolver.Instance);

            ViewSite site = new ViewSite();
            site.ServerCultureInfo = session.ServerCultureInfo;
            session.ViewSite = site;
            session.InfoManagerProvider = new InfoManagerProvider();
            return session;
        }
    }
}
