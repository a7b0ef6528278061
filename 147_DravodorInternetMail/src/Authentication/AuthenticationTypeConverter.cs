using System.Collections.Generic;

namespace Dravodor.InternetMail.Authentication
{
    /// <summary>
    /// The SASL mechanism names of authentication types, as servers announce them.
    /// </summary>
    public static class AuthenticationTypeConverter
    {
        private static readonly KeyValuePair<AuthenticationType, string>[] _Names =
        {
            new KeyValuePair<AuthenticationType, string>(AuthenticationType.PLAIN, "PLAIN"),
            new KeyValuePair<AuthenticationType, string>(AuthenticationType.LOGIN, "LOGIN"),
            new KeyValuePair<AuthenticationType, string>(AuthenticationType.CRAM_MD5, "CRAM-MD5"),
            new KeyValuePair<AuthenticationType, string>(AuthenticationType.NTLM, "NTLM"),
            new KeyValuePair<AuthenticationType, string>(AuthenticationType.GSSAPI, "GSSAPI")
        };

        /// <summary>
        /// The names of the mechanisms in the set, joined by the separator, e.g. "PLAIN LOGIN".
        /// </summary>
        public static string Join(AuthenticationType types, string separator)
        {
            var names = new List<string>();
            foreach (var name in _Names)
            {
                if ((types & name.Key) != 0)
                {
                    names.Add(name.Value);
                }
            }
            return string.Join(separator, names);
        }
    }
}
