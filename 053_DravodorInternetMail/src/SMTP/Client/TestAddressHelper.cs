/*
 * Recognises and rewrites test addresses whose domain has the form "port:N.host", so mail goes to
 * host on port N. SMTPSender uses ParseTestAddress to pick the destination and rewrite recipients,
 * and AsyncResult uses FixTestAddress so that original and rewritten addresses map to the same
 * result.
 */
using Dravodor.TemplateLibrary;
using System;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Класс реализует отправку на тестовый сервер почты указываемого порта
    /// Адрес снабжается префиксом "@port:23." (номер порта и точка после него обязательны),
    /// адрес хоста получается после номера порта.
    /// </summary>
    internal class TestAddressHelper
    {
        /// <summary>
        /// префикс для единичного адреса
        /// </summary>
        const string _PortPrefix = "port:";
        /// <summary>
        /// префикс для добавки к email-адресу
        /// </summary>
        const string _EmailPrefix = "@port:";

        /// <summary>
        /// Takes a bare domain, such as one produced by the address splitter, and checks only its
        /// "port:" prefix.
        /// </summary>
        public static bool IsTestHost( string host )
        {
            return host.StartsWith(_PortPrefix);
        }

        public static string FixTestAddress( string emailAddress )
        {
            if (!IsTestAddress(emailAddress))
                return emailAddress;
            int port;
            string[] fixedAddregresses;
            ParseTestAddress(GetTestHost(emailAddress), new string[] { emailAddress }, out port, out fixedAddregresses);
            return fixedAddregresses[0];
        }

        /// <summary>
        /// Strips "port:", reads the digits up to the first '.', and treats the rest as the host.
        /// For example, "port:2525.example.test" gives port 2525 and host "example.test". A '.'
        /// must follow the port; non-numeric digits give port 0.
        /// </summary>
        public static string ParseTestAddress( string host, string[] to, out int port, out string[] fixedTo )
        {
            string tmp = host.Remove(0, _PortPrefix.Length);
            int idx = tmp.IndexOf('.');
            int.TryParse(tmp.Substring(0, idx), out port);
            int index = idx + 1;
            string validHost = tmp.Substring(index, tmp.Length - index);

            fixedTo = _FixAddresses(validHost, to);
            return validHost;
        }

        /// <summary>
        /// Keeps each address up to and including '@' and appends the host; addresses that become
        /// identical appear only once.
        /// </summary>
        private static string[] _FixAddresses( string validHost, string[] to )
        {
            System.Collections.Generic.Dictionary<string, object> addresses = new System.Collections.Generic.Dictionary<string, object>();
            foreach (string address in to)
            {
                int i = address.IndexOf('@');
                addresses[address.Remove(i + 1) + validHost] = null;
            }

            return addresses.GetKeyArray();
        }

        public static bool IsTestAddress( string emailAddress )
        {
            return emailAddress.IndexOf(_EmailPrefix, StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// Returns the text after '@', for example "port:2525.example.test".
        /// </summary>
        public static string GetTestHost( string emailAddress )
        {
            int index = emailAddress.IndexOf(_EmailPrefix, StringComparison.Ordinal);
            if (index != -1)
                return emailAddress.Substring(index + 1);
            return emailAddress;
        }
    }
}
