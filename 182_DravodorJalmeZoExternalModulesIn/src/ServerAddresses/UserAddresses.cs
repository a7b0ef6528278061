/*
 * Holds one user's login, encrypted password and a set of address descriptions keyed by object
 * OID, and sorts those descriptions into external, external IMAP and internal groups. Descriptions
 * enter through AddAddressDescription and leave through RemoveAddressDescription. Each grouping
 * property scans the same dictionary and checks each value's runtime type. ExternalMailAccounts
 * builds on ExternalAccounts and collects each account's lazily created settings while holding a
 * lock on this instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
{
    internal class UserAddresses
    {
        internal DS.OID UserOID { get; set; }

        internal string Login { get; set; }

        internal byte[] PasswordBinary { get; set; }
        /// <summary>
        /// Returns null when no encrypted password is stored; otherwise the stored bytes and the
        /// given session are passed to ExternalAccountPasswordChanger.Decrypt, and its result is
        /// returned unchanged.
        /// </summary>
        internal string GetPassword(ServerSession serverSession)
        {
            // NOTE: DO NOT LOG
            if (PasswordBinary == null)
            {
                return null;
            }
            return ExternalAccountPasswordChanger.Decrypt(serverSession, PasswordBinary);
        }

        internal void AddAddressDescription(Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 addressDescription2)
        {
            _Addresses[addressDescription2.ObjectOID] = addressDescription2; // Override existing object
        }

        /// <summary>
        /// Keys are matched with the OID EqualityComparer instance, so lookups, removals and the
        /// overwrite in AddAddressDescription depend on that comparer's idea of equal OIDs.
        /// </summary>
        private Dictionary<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> _Addresses = new Dictionary<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Removes an address description from this object. Silently failes if it is not present.
        /// </summary>
        /// <param name="addressOid"></param>
        /// <returns>The address of the addressDescription object that was removed, or an empty string if the addressOid is not
        /// associated with an addressDescription object.</returns>
        internal string RemoveAddressDescription(DS.OID addressOid)
        {
            // The description is looked up before removal so its address can still be returned
            // afterwards; Dictionary.Remove on an absent key does nothing.
            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 removedAddressDescription = GetAddressDescriptionByOid(addressOid);

            _Addresses.Remove(addressOid);
            if (removedAddressDescription == null)
            {
                return string.Empty;
            }
            return removedAddressDescription.Address;
        }

        internal Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 GetAddressDescriptionByOid(DS.OID addressOid)
        {
            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 addressDescription;

            if (!_Addresses.TryGetValue(addressOid, out addressDescription))
            {
                return null;
            }

            return addressDescription;
        }

        /// <summary>
        /// Yields the dictionary's values through the template library helper, in the dictionary's
        /// enumeration order, which Dictionary does not guarantee to be insertion order.
        /// </summary>
        internal Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] Addresses
        {
            get
            {
                return Dravodor.TemplateLibrary.Sets.GetValueArray<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2>(_Addresses);
            }
        }

        /// <summary>
        /// Picks only values whose runtime type is ExternalAccountUserAddress or derives from it.
        /// The shown IMAP class derives from AddressDescription3 rather than from this class, so
        /// IMAP accounts are not included here.
        /// </summary>
        internal ExternalAccountUserAddress[] ExternalAccounts
        {
            get
            {
                List<ExternalAccountUserAddress> accounts = new List<ExternalAccountUserAddress>();

                foreach (KeyValuePair<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> keyValue in _Addresses)
                {
                    ExternalAccountUserAddress account = keyValue.Value as ExternalAccountUserAddress;
                    if (account != null)
                    {
                        accounts.Add(account);
                    }
                }

                return accounts.ToArray();
            }
        }

                /// <summary>
                /// Same scan as ExternalAccounts but keeps only IMAP account descriptions. For
                /// example, a map holding one plain description, one external account and one IMAP
                /// account gives one entry here, one in ExternalAccounts and one in
                /// InternalAccounts.
                /// </summary>
                internal ExternalAccountUserAddressIMAP[] ExternalIMAPAccounts
        {
            get
            {
                List<ExternalAccountUserAddressIMAP> accounts = new List<ExternalAccountUserAddressIMAP>();

                foreach (KeyValuePair<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> keyValue in _Addresses)
                {
                    ExternalAccountUserAddressIMAP account = keyValue.Value as ExternalAccountUserAddressIMAP;
                    if (account != null)
                    {
                        accounts.Add(account);
                    }
                }

                return accounts.ToArray();
            }
        }

        /// <summary>
        /// Anything that is neither an external account nor an IMAP account counts as internal,
        /// including any other AddressDescription2 subtype.
        /// </summary>
        internal Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2[] InternalAccounts
        {
            get
            {
                List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> internalAccounts = new List<Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2>();

                foreach (KeyValuePair<DS.OID, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2> keyValue in _Addresses)
                {
                    Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 addressDescription = keyValue.Value;
                    if (!(addressDescription is ExternalAccountUserAddress) && !(addressDescription is ExternalAccountUserAddressIMAP))
                    {
                        internalAccounts.Add(addressDescription);
                    }
                }

                return internalAccounts.ToArray();
            }
        }

        /// <summary>
        /// Produces the login, or a placeholder when it is null or empty, on the first line,
        /// followed by one line per address description.
        /// </summary>
        public override string ToString()
        {
            StringBuilder value = new StringBuilder();

            if (!string.IsNullOrEmpty(Login))
            {
                value.AppendLine(Login);
            }
            else
            {
                value.AppendLine("<Login is empty>");
            }

            foreach (Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2 addressDescription2 in Addresses)
            {
                value.AppendLine(addressDescription2.ToString());
            }

            return value.ToString();
        }

        internal Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings[] ExternalMailAccounts
        {
            get
            {
                List<Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings> accountSettings = new List<Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings>();
                // The lock is held while each account's settings are read because AccountSettings
                // creates its value lazily without its own synchronization. Only this property
                // takes that lock.
                lock (this)
                {
                    foreach (ExternalAccountUserAddress account in this.ExternalAccounts)
                    {
                        accountSettings.Add(account.AccountSettings);
                    }
                }
                return accountSettings.ToArray();
            }
        }
    }

    internal class ExternalAccountUserAddress : Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3
    {
        // Settings
        private Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings _AccountSettings;

        /// <summary>
        /// Returns a new empty settings object on first access and the same object on every later
        /// access.
        /// </summary>
        public Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings AccountSettings // NOTE: Not thread safe.
        {
            get
            {
                if (_AccountSettings == null)
                {
                    _AccountSettings = new Dravodor.InternetMail.Settings.ExternalMailServerAccountSettings();
                }
                return _AccountSettings;
            }
        }
    }
}
