using System;

namespace Dravodor.InternetMail.SMTP.Server
{
    /// <summary>
    /// What the server's host gives a signed-in SMTP session; released when the session ends.
    /// </summary>
    public interface ISMTPSessionSite : IDisposable
    {
    }
}
