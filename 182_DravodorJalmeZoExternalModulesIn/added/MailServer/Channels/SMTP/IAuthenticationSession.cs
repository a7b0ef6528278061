// Gap: SMTPSessionSite (the site of an authenticated SMTP session) implements this interface; no part
// holds it. SMTPInboundChannel reads the signed-in user's session and login through it.
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP
{
    internal interface IAuthenticationSession
    {
        /// <summary>The server session opened for the user who signed in.</summary>
        Dravodor.JalmeZo.ApplicationServer.ISession UserSession { get; }

        /// <summary>The login the user signed in under.</summary>
        string Login { get; }
    }
}
