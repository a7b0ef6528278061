/*
 * Keeps an in-memory list of allowed address strings, loaded once from a text file with one entry
 * per line. Lookups go against the list only. Each addition is stored both in the list and, as a
 * new line, in the file, so the entries come back on the next load.
 */
using System;
using System.Security.Permissions;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.WhiteList
{
    public class WhiteListFilter
    {
        private string _FilePath;
        private readonly List<string> _AllowedAddresses;

        #region constructors

        public WhiteListFilter(string filePath)
        {
            _AllowedAddresses = new List<string>();

            this._FilePath = filePath;
            this._Initialization();
        }

        #endregion

        #region methods

        private void _Initialization()
        {
            // With no path or no existing file, the list simply starts empty.
            if (String.IsNullOrEmpty(this._FilePath) || !File.Exists(this._FilePath))
                return;

            lock (_FilePath)
            {
                // Lines are stored verbatim, untrimmed, so surrounding whitespace in the file
                // makes an entry fail to match.
                this._AllowedAddresses.AddRange(File.ReadAllLines(this._FilePath));
            }
        }

        public bool ValidateAddress(string ipAddress)
        {
            // The match is an exact, case-sensitive comparison against every stored entry.
            return this._AllowedAddresses.Contains(ipAddress);
        }

        public void AddAddressToWhiteList(string address)
        {
            this._AllowedAddresses.Add(address);

            lock (this._FilePath)
            {
                File.AppendAllText(this._FilePath, address + Environment.NewLine);
            }
        }

        public void AddAddressesToWhiteList(string[] addresses)
        {
            this._AllowedAddresses.AddRange(addresses);

            lock (this._FilePath)
            {
                foreach(var str in addresses)
                    File.AppendAllText(this._FilePath, str + Environment.NewLine);
            }
        }

        #endregion
    }
}
