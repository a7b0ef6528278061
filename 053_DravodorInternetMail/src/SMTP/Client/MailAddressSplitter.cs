using System.Collections.Generic;
using Dravodor.InternetMail.Mail;

namespace Dravodor.InternetMail.SMTP.Client
{
    /// <summary>
    /// Реализует доступ к методам разбора адресов почты на их составляющие.
    /// </summary>
    internal class MailAddressSplitter
    {
        /// <summary>
        /// Метод предназначен для конвертации коллекции адресов в виду в словарь адресов, ключем которого является
        /// домен почтовой службы.
        /// </summary>
        /// <param name="addresses">Коллекция адресов почты.</param>
        /// <returns>Возвращает словарь адресов, сгруппированных по доменам.</returns>
        public static Dictionary<string, Dictionary<string, object>> PreparationAddressesToSent(params string[] addresses)
        {
            // Returns null, not an empty dictionary, when no addresses are given.
            if ( addresses == null || addresses.Length == 0 )
            { return null; }

            Dictionary<string, Dictionary<string, object>> _Splitted = new Dictionary<string, Dictionary<string, object>>();

            foreach (string address in addresses)
            {
                if ( string.IsNullOrEmpty(address) == true )
                { continue; }

                // Test addresses get their host from TestAddressHelper and skip MailAddress
                // parsing.
                string _Host;

                if ( TestAddressHelper.IsTestAddress(address) == true )
                { _Host = TestAddressHelper.GetTestHost(address); }
                else
                { _Host = new MailAddress(address).Host; }

                // Addresses without a resolvable host are dropped silently.
                if ( string.IsNullOrEmpty(_Host) == true )
                { continue; }

                Dictionary<string, object> _Recipients;
                if ( _Splitted.TryGetValue(_Host, out _Recipients) == false )
                {
                    _Recipients = new Dictionary<string, object>();
                    _Splitted[_Host] = _Recipients;
                }

                // The inner dictionary is used as a set of addresses. A repeated address is stored
                // only once under its host.
                _Recipients[address] = null;
            }

            return _Splitted;
        }
    }
}
