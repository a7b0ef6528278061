using Dravodor.InternetMail.Protocols.TCP;
using Dravodor.InternetMail.Protocols.TCP.Node;
using System.IO;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.InternetMail.SMTP.Client.AutodetectionSupplier
{
    /// <summary>
    /// Sender context that owns the test-message stream and disposes it along with itself.
    /// </summary>
    internal class AutodetectSMTPSenderContext : SMTPSenderContext
    {
        #region Class Members

        private Stream _MessStream;

        #endregion

        #region Class Constructors

        public AutodetectSMTPSenderContext(ISMTPSenderSite smtpSenderSite, Stream messStream)
            : base(smtpSenderSite)
        {
            _MessStream = messStream;
        }

        #endregion

        #region Class Methods

        /// <summary>Releases the unmanaged resources used by the System.IO.Stream and optionally
        /// releases the managed resources.</summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false
        /// to release only unmanaged resources.</param>
        override protected void Dispose(bool disposing)
        {
            // The same stream can also be disposed by the submit completion callback.
            if (_MessStream != null)
            {
                _MessStream.Dispose();
            }
            _MessStream = null;

            base.Dispose(disposing);
        }

        #endregion
    }
}
