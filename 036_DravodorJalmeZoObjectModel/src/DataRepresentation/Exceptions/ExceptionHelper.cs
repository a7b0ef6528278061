/*
 * Maps an exception to a message the user can read, using the resource table. The type checks run
 * in a fixed order, and anything unmatched gets a generic text. For a locked object,
 * JalmeZoObjectLockedExceptionHolder builds the message from the locking user's display name,
 * which it fetches through the session. Without a session, only the fixed lock text is used.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions {
    public class ExceptionHelper {
        public static string GetExceptionMessage(System.Exception exception, IJalmeZoSession session) {
            // This is the default for any exception that matches no branch below, including a
            // plain System.Exception.
            string message = Resource.GenericException;
            if (exception is omg.org.CORBA.COMM_FAILURE) {
                message = Resource.CommFailure;
            }
            else if (exception is ObjectNotExists) {
                message = Resource.ObjectNotExists;
            }
            else if (exception is AccessDenied) {
                message = Resource.AccessDeniedException;
            }
            else if(exception is JalmeZoObjectLockedException) {
                JalmeZoObjectLockedException le = exception as JalmeZoObjectLockedException;
                if(session != null) {
                    message = new JalmeZoObjectLockedExceptionHolder(session, le).ToString();
                }
                else {
                    message = Resource.ObjectLocked;
                }
            }
            else if(exception is JalmeZoException) {
                // Reached only when no earlier branch matched, so this exception's own Message is
                // passed through unchanged.
                message = exception.Message;
            }
            
            return message;
        }
    }

    /// <summary>
    /// Prepare error message to use DataRepresentation specific resources
    /// </summary>
    public class JalmeZoObjectLockedExceptionHolder {
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly JalmeZoObjectLockedException _JalmeZoObjectLockedException;

        public JalmeZoObjectLockedExceptionHolder(IJalmeZoSession jalmeZoSession, JalmeZoObjectLockedException jalmeZoObjectLockedException) {
            _JalmeZoSession = jalmeZoSession;
            _JalmeZoObjectLockedException = jalmeZoObjectLockedException;
        }

        public override string ToString() {
            // Asks the server for only the DisplayName property of the locking user's OID. This
            // remote call is repeated each time ToString runs.
            DS.ObjectProperty[] properties = _JalmeZoSession.ObjectDataManager.GetProperties(_JalmeZoObjectLockedException.UserOID, new[] { PropertyTags.DisplayName });

            string userName = string.Empty;

            // The name is used only when exactly one property comes back and it holds an 8-bit
            // string. Otherwise the OID's text form is shown, so the message always names someone.
            if (properties != null && properties.Length == 1 && properties[0].Value.Discriminator == DS.ptString8.ConstVal) {
                userName = properties[0].Value.GetstrVal();
            }
            else {
                userName = ApplicationServer.Converters.OID.ToString(_JalmeZoObjectLockedException.UserOID);
            }

            return string.Format(Resource.DocumentLocketdByUser, userName); ;
        }
    }
}
