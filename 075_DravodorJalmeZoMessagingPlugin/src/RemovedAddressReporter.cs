/*
 * Collects, per list name, the addresses reported as removed from that list. The dictionary is
 * created on the first report, so ListAndAddress returns null until then; an address reported
 * twice is stored twice.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public class RemovedAddressReporter : IRemovedAddressReporter
    {
        private Dictionary<string, List<string>> _ListAndAddress;

        public RemovedAddressReporter()
        { }

        #region IRemovedAdressReporter

        /// <summary>
        /// A null listName makes the Dictionary throw ArgumentNullException.
        /// </summary>
        public void ReportAboutRemovedAddressed(string listName, string removedAddress)
        {
            if (_ListAndAddress == null)
                _ListAndAddress = new Dictionary<string, List<string>>();

            if (!_ListAndAddress.ContainsKey(listName))
                _ListAndAddress[listName] = new List<string>();

            _ListAndAddress[listName].Add(removedAddress);
        }

        public Dictionary<string, List<string>> ListAndAddress
        {
            get { return _ListAndAddress; }
        }

        #endregion
    }
}
