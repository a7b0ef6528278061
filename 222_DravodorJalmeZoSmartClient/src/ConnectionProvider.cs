/*
 * Opens an application-server session from a connection string and, when the server demands a
 * password change, lets the user reconnect through the connection dialog.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
namespace Dravodor.JalmeZo.SmartClient {
  internal class ConnectionProvider : IJalmeZoSessionConnectionProvider {
    #region IJalmeZoSessionConnectionProvider Members

    /// <summary>
    /// On the password-change path, the dialog's session and connection string replace the
    /// originals, and the new string reaches the caller through the ref parameter. Cancelling
    /// throws AccessDenied instead of returning null, and other connect errors propagate.
    /// </summary>
    public ISession GetServerSession(ref string connectionString) {
      ISession session = null;
      try {
        session = (ISession)Connector.Connect(connectionString);
      }
      catch (PasswordChangeRequestedException) {
        using (Dialog dialog = new Dialog()) {
          dialog.StartPosition = FormStartPosition.CenterScreen;
          if (dialog.ShowDialog() != DialogResult.OK) {
            throw new AccessDenied(Resource.AccessDenied);
          }
          session = (ISession)dialog.UserSession;
          connectionString = dialog.Control.ConnectionString;
        }
      }
      return session;
    }

    #endregion
  }
}
