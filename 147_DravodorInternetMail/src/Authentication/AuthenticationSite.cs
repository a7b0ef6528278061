using System;
using System.Net.Security;

namespace Dravodor.InternetMail.Authentication
{
    /// <summary>
    /// The sign-in data of one server session.
    /// </summary>
    public class AuthenticationSite : IAuthenticationSite
    {
        private readonly string _Salt;
        private readonly IAuthenticationNTLMSite _NTLMSite;

        public AuthenticationSite(string login, string password, string salt, AuthenticationType authenticationType, IAuthenticationNTLMSite ntlmSite)
        {
            Login = login;
            Password = password;
            AuthenticationType = authenticationType;
            _Salt = salt;
            _NTLMSite = ntlmSite;
        }

        public string Login { get; private set; }

        public string Password { get; private set; }

        public AuthenticationType AuthenticationType { get; private set; }

        /// <summary>
        /// CRAM-MD5: the client's digest must be the HMAC-MD5 of the challenge keyed by the stored
        /// password; otherwise the passwords must be equal.
        /// </summary>
        public bool IsPasswordsEquals(string storedPassword)
        {
            if (storedPassword == null)
            {
                return false;
            }
            if (AuthenticationType == AuthenticationType.CRAM_MD5)
            {
                return string.Equals(CodingHelper.CreateMD5String(storedPassword, _Salt ?? string.Empty), Password, StringComparison.OrdinalIgnoreCase);
            }
            return string.Equals(storedPassword, Password, StringComparison.Ordinal);
        }

        public NegotiateStream CreateNegotiateStream()
        {
            return new NegotiateStream(new NtlmNegotiateStream(_NTLMSite), false);
        }
    }
}
