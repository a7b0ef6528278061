using Dravodor.InternetMail.Mail;
using DS;

using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Saver used before encrypting or signing. It keeps recipients out of the stored object and
    /// drops the source message's crypto data.
    /// </summary>
    class MailMessageSaverExtended : MailMessageSaver
    {
        #region Construction

        /// <summary>
        /// The source message is changed in place: its CryptoInformation is null once construction
        /// ends, which also affects the caller's object.
        /// </summary>
        public MailMessageSaverExtended(MailMessage sourceMailMessage, IObject destinationMessageObject,
            Dravodor.JalmeZo.ApplicationServer.Messaging.IManager messagingManager, Dravodor.JalmeZo.ApplicationServer.ISession serverSession)
            : base(sourceMailMessage, destinationMessageObject, messagingManager, serverSession)
        {
            /// <summary>
            /// We nullify the cryptodata in original mail message
            /// </summary>
            sourceMailMessage.CryptoInformation = null;
        }

        #endregion

        protected override void _SaveRecipients()
        {
            /// <summary>
            /// Recipients must not be stored now before encrypting/signing,
            /// The recipients must always be addressed by the execution of the appropriated
            /// operation.
            /// </summary>
            return;
        }
    }
}
