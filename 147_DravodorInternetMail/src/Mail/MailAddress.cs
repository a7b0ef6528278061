using System;
using System.Text;
using Dravodor.InternetMail.Mime;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// A mail address with an optional display name. A value that is not of the form user@domain
    /// is kept whole as the address.
    /// </summary>
    [Serializable]
    public class MailAddress
    {
        private readonly string _Address;
        private readonly string _DisplayName;

        public MailAddress(string address)
            : this(address, null)
        {
        }

        public MailAddress(string address, string displayName)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }
            MailAddressInternal parsed = MailAddressParser.ParseAddress(address, true);
            if (string.IsNullOrEmpty(parsed.UserName) && string.IsNullOrEmpty(parsed.Domain))
            {
                _Address = address.Trim();
                _DisplayName = _CleanDisplayName(displayName);
            }
            else
            {
                _Address = parsed.UserName + "@" + parsed.Domain;
                _DisplayName = _CleanDisplayName(displayName ?? parsed.DisplayName);
            }
        }

        public MailAddress(string displayName, string userName, string domain)
        {
            _Address = userName + "@" + domain;
            _DisplayName = _CleanDisplayName(displayName);
        }

        public string Address
        {
            get { return _Address; }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public string User
        {
            get
            {
                int at = _Address.LastIndexOf('@');
                return at < 0 ? _Address : _Address.Substring(0, at);
            }
        }

        public string Host
        {
            get
            {
                int at = _Address.LastIndexOf('@');
                return at < 0 ? string.Empty : _Address.Substring(at + 1);
            }
        }

        /// <summary>
        /// The header form: the address alone, or the display name (quoted, as the parser keeps
        /// spaces only within quotes, or encoded) followed by the address in angle brackets.
        /// </summary>
        internal string Encode(Encoding encoding)
        {
            if (_DisplayName.Length == 0)
            {
                return _Address;
            }
            string name = _DisplayName;
            if (!MimeBasePart.IsAscii(name, false, false))
            {
                name = MimeBasePart.EncodeHeaderValue(name, encoding);
            }
            else
            {
                name = "\"" + name.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            return name + " <" + _Address + ">";
        }

        public override string ToString()
        {
            return _DisplayName.Length == 0 ? _Address : "\"" + _DisplayName + "\" <" + _Address + ">";
        }

        /// <summary>
        /// Addresses are equal when their address parts match without regard to case.
        /// </summary>
        public override bool Equals(object value)
        {
            var other = value as MailAddress;
            return other != null && string.Equals(_Address, other._Address, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_Address);
        }

        private static string _CleanDisplayName(string displayName)
        {
            string name = (displayName ?? string.Empty).Trim();
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"')
            {
                name = name.Substring(1, name.Length - 2).Replace("\\\"", "\"").Replace("\\\\", "\\");
            }
            return name;
        }
    }
}
