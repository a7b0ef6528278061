using System.Net.Security;

namespace Dravodor.InternetMail.Authentication
{
    /// <summary>
    /// What a client sent to sign in to a server, for the server's host to check.
    /// </summary>
    public interface IAuthenticationSite
    {
        string Login { get; }

        /// <summary>The password, or the client's digest for challenge methods.</summary>
        string Password { get; }

        AuthenticationType AuthenticationType { get; }

        /// <summary>Whether the client proved knowing the stored password.</summary>
        bool IsPasswordsEquals(string storedPassword);

        /// <summary>A stream for the server side of an NTLM handshake with the client.</summary>
        NegotiateStream CreateNegotiateStream();
    }
}
