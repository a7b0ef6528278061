/*
 * Greylists senders. An address the filter has not seen is refused and given a count, and it is
 * refused again on each later attempt until its count reaches the retry limit. It is then moved to
 * the allowed list and appended to the file as accepted. The file holds "address value" lines: a
 * numeric value seeds a count, and anything else marks the address as allowed. Only acceptances
 * are written back, so counts live only in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Dravodor.InternetMail.SMTP.AntiSpamFilters.GrayListFilter
{
    public class GreyListingFilter
    {
        #region Fields

        private int _RetryCount;
        private readonly Dictionary<string, int> _AddressesInGreyListDictionary = new Dictionary<string, int>();
        private readonly List<string> _AllowedAddresses;
        private string _FilePath;

        #endregion

        #region Constructor
        /// <summary>
        /// whiteList is kept by reference, so addresses the filter accepts are added to the
        /// caller's list as well. The file is read before greyList is merged. As a result, counts
        /// from the file win, greyList addresses already allowed are skipped, and the remaining
        /// merged ones start at count 1.
        /// </summary>
        public GreyListingFilter(List<string> greyList, List<string> whiteList, int retryCount, string filePath)
        {
            _RetryCount = retryCount;
            _FilePath = filePath;
            _AllowedAddresses = whiteList;
            _ParseFile();
            if (greyList != null)
                foreach (string address in greyList)
                    if (!_AddressesInGreyListDictionary.ContainsKey(address) && !_AllowedAddresses.Contains(address))
                        _AddressesInGreyListDictionary.Add(address, 1);
        }
        #endregion

        #region Private Methods

        private void _ParseFile()
        {
            var text = File.ReadAllLines(_FilePath);
            foreach (string line in text)
            {
                var lineParts = line.Split(' ');
                int value = -1;
                if (Int32.TryParse(lineParts[1], out value))
                    _AddressesInGreyListDictionary.Add(lineParts[0], value);
                else
                    _AllowedAddresses.Add(lineParts[0]);
            }
        }


        #endregion
        #region Public Methods

        /// <summary>
        /// With a retry limit of 3, the first call adds count 1 and returns false. The second and
        /// third calls raise the count to 2 and 3 and return false. The fourth call sees 3 &gt;= 3,
        /// allows the address, appends it to the file and returns true.
        /// </summary>
        public bool ValidateAddress(string address)
        {
            bool isValidAddress = true;
            if (_AllowedAddresses.Contains(address)) return isValidAddress;
            if (_AddressesInGreyListDictionary.Keys.Contains(address))
            {
                int retryCount = _AddressesInGreyListDictionary[address];
                if (retryCount >= _RetryCount)
                {
                    _AllowedAddresses.Add(address);
                    _AddressesInGreyListDictionary.Remove(address);
                    _WriteAddresses(address, -1);
                }
                else
                {
                    retryCount++;
                    _AddressesInGreyListDictionary[address] = retryCount;
                    isValidAddress = false;
                }
            }
            else
            {
                _AddressesInGreyListDictionary.Add(address, 1);
                isValidAddress = false;
            }
            return isValidAddress;
        }
        /// <summary>
        /// A count of -1 is written as "OK", which _ParseFile reads back as allowed. The append is
        /// repeated with no delay until one attempt succeeds.
        /// </summary>
        private void _WriteAddresses(string emailAddress, int count)
        {
            bool isSuccessful = false;
            while (!isSuccessful)
            {
                try
                {
                    File.AppendAllText(_FilePath, String.Format("{0} {1}{2}", emailAddress, count == -1 ? "OK" : Convert.ToString(count), Environment.NewLine));
                    isSuccessful = true;
                }
                catch { }
            }
        }
        #endregion
    }
}
