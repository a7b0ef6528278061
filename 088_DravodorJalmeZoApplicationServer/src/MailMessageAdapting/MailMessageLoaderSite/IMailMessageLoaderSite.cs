

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite
{
    /// <summary>
    /// Interface defines basic functionality for site object of mail message loader object
    /// </summary>
    public interface IMailMessageLoaderSite
    {
        /// <summary>
        /// Underling mail object
        /// </summary>
        DS.IObject MailObject { get; }

        /// <summary>
        /// Application server session
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.ISession Session { get; }


        /// <summary>
        /// Subroutine that gives a chance to pre-proccess e-mail address before it will be set to a mail object from its Exchange representation
        /// </summary>
        /// <param name="address">Mail address being loaded</param>
        /// <returns>Pre-proccessed mail address</returns>
        string PreProccessMailAddress(string address);
    }
}
