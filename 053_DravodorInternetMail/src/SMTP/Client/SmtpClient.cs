#region Using


using Dravodor.InternetMail.Protocols;

#endregion

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// This class implements SMTP (RFC 5321).
    /// </summary>
    public sealed class SmtpClient : SmtpClientBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="callback">A SMTP client callback instance.</param>
        public SmtpClient(ISmtpClientCallback callback) : base(callback)
        {
        }

        #endregion
    }
}
