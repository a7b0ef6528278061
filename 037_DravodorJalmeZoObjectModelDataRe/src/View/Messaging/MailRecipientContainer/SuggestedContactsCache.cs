using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data.Messaging.SuggestedContacts;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailRecipientContainer
{
    /// <summary>
    /// The auto-completion entries of one user, built once from the suggested contacts. Keys read
    /// "Name&lt;address&gt;", or just the name when it is the address.
    /// </summary>
    internal class SuggestedContactsCache
    {
        private readonly Dictionary<string, AddressDescription2> _AutoComplitonSource = new Dictionary<string, AddressDescription2>();

        public SuggestedContactsCache(SuggestedContactsHelper suggestedContactsHelper)
        {
            AddToCache(suggestedContactsHelper.SuggestedContacts);
        }

        public Dictionary<string, AddressDescription2> AutoComplitonSource
        {
            get { return _AutoComplitonSource; }
        }

        public void AddToCache(AddressDescription2[] addresses)
        {
            if (addresses == null)
                return;
            foreach (AddressDescription2 address in addresses)
            {
                if (address == null)
                    continue;
                string key = String.Compare(address.Name, address.Address, true) != 0 && !String.IsNullOrEmpty(address.Name)
                    ? String.Format("{0}<{1}>", address.Name, address.Address)
                    : address.Address;
                _AutoComplitonSource[key] = address;
            }
        }
    }
}
