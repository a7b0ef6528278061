using System;
using System.Security.Cryptography;
using System.Text;

namespace Dravodor.InternetMail
{
    /// <summary>
    /// Text helpers of the mail protocols.
    /// </summary>
    public static class CodingHelper
    {
        public static bool IsAscii(string value)
        {
            foreach (char c in value)
            {
                if (c > Mime.MailBnfHelper.Ascii7BitMaxValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The CRAM-MD5 digest (RFC 2195): HMAC-MD5 of the challenge keyed by the password, as lower
        /// case hex.
        /// </summary>
        public static string CreateMD5String(string password, string challenge)
        {
            using (var hmac = new HMACMD5(Encoding.Default.GetBytes(password)))
            {
                return _Hex(hmac.ComputeHash(Encoding.Default.GetBytes(challenge)));
            }
        }

        /// <summary>
        /// MD5 of the text as lower case hex, as APOP (RFC 1939) sends it.
        /// </summary>
        public static string GetMD5HashHex(string text)
        {
            using (var md5 = MD5.Create())
            {
                return _Hex(md5.ComputeHash(Encoding.Default.GetBytes(text)));
            }
        }

        /// <summary>
        /// The arguments of a command line: the text after the command word, trimmed.
        /// </summary>
        public static string GetArgsText(string commandText, string command)
        {
            string text = commandText.TrimStart();
            return text.Length > command.Length ? text.Substring(command.Length).Trim() : string.Empty;
        }

        private static string _Hex(byte[] bytes)
        {
            var result = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                result.Append(b.ToString("x2"));
            }
            return result.ToString();
        }
    }
}
