

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite
{
    /// <summary>
    /// Default mail message loader's site object
    /// </summary>
    public class DefaultMailMessageLoaderSite : IMailMessageLoaderSite
    {
        /// <summary>
        /// Creates instance of the object
        /// </summary>
        /// <param name="mailObject">Mail object</param>
        /// <param name="session">Application server session</param>
        public DefaultMailMessageLoaderSite(DS.IObject mailObject, Dravodor.JalmeZo.ApplicationServer.ISession session)
        {
            this.MailObject = mailObject;
            this.Session = session;
        }


        #region IMailMessageLoaderSite implementation

        /// <summary>
        /// Underling mail object
        /// </summary>
        public DS.IObject MailObject { get; private set; }

        /// <summary>
        /// Application server session
        /// </summary>
        public Dravodor.JalmeZo.ApplicationServer.ISession Session { get; private set; }


        /// <summary>
        /// Subroutine that gives a chance to pre-proccess e-mail address before it will be set to a mail object from its Exchange representation
        /// </summary>
        /// <param name="address">Mail address being loaded</param>
        /// <returns>Pre-proccessed mail address</returns>
        public string PreProccessMailAddress(string address)
        {
            return address;
        }
        #endregion
    }
}
