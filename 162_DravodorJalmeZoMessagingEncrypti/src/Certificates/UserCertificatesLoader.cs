/*
 * Builds, for one message at a time, the UserCertificate entries an encryption step can use, each
 * pairing an address with the certificate identifiers found for it. The three public entry points
 * gather addresses from different places, sort them into a login group and an address-book group,
 * and pass both groups to the same two lookup routines. Results build up in the shared
 * _Certificates, _RecipientsCollection and _RealUserAddresses fields. A later load replaces an
 * earlier one, so the read-only properties describe only the most recent load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using String = System.String;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates
{
    /// <summary>
    /// Gathers certificate identifiers for the sender and recipients of a message, split by address
    /// type: JALMEZO logins are resolved through the actors dictionary, everything else through
    /// the global address book. Each load call starts by clearing the results of the previous one.
    /// </summary>
    public class UserCertificatesLoader : ICertificatesLoader
    {
        #region Property Tags
        /// <summary>
        /// Read from each child of a user's certificates container in
        /// _AddCertificateFromUserAddress; each string value found becomes one certificate
        /// identifier.
        /// </summary>
        static readonly DS.TPropertyTag TagCertificateID = PropertyTag.FromString("0x83D8001E");
        /// <summary>
        /// Multi-valued list of provider names on an address-book entry, matched to
        /// EncryptionCertificatesIDsTag by index: the provider at position i owns the identifier at
        /// position i.
        /// </summary>
        static readonly DS.TPropertyTag EncryptionProvidersTag = PropertyTag.FromString("0x6001101E");
        static readonly DS.TPropertyTag EncryptionCertificatesIDsTag = PropertyTag.FromString("0x6002101E");
        /// <summary>
        /// Multi-valued list of further addresses on an address-book entry; their matching
        /// certificate identifiers are merged into the owning entry's certificate.
        /// </summary>
        static readonly DS.TPropertyTag DeleagteAddresesTag = PropertyTag.FromString("0x6003101E");

        #endregion

        /// <summary>
        /// Filled by the lookup routines; an entry can end up with an empty Certificates list when
        /// nothing matched the provider.
        /// </summary>
        private List<UserCertificate> _Certificates = new List<UserCertificate>();
        private List<UserCertificate> _ProblemCertificates = new List<UserCertificate>();

        private Dictionary<string, string> _RecipientsAdressesErrorsDescriptions;

        #region ICertificatesLoader Members

        /// <summary>
        /// Compared case-insensitively with each provider name on address-book entries; set it
        /// before calling a load method, because it is read during the load.
        /// </summary>
        private string _ProviderName = "OBTELIX";
        /// <summary>
        /// Certificate containers count only if their category is this OID or inherits from it, as
        /// checked through the session's CategoriesManager.
        /// </summary>
        private DS.OID _ProviderCategoryOID = OID.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411");
        public LoaderTypes LoaderType
        {
            get { return LoaderTypes.Default; }
        }
        public IEnumerable<UserCertificate> Certificates
        {
            get { return _Certificates; }
        }
        /// <summary>
        /// Exposes the live set rather than a copy, so its contents change on the next load.
        /// </summary>
        public IEnumerable<string> RecipientsAddresses
        {
            get
            {
                return _RecipientsCollection;
            }
        }

        public Dictionary<string, string> RecipientsAdressesErrorsDescriptions
        {
            get
            {
                // Created lazily on first read, so this getter never returns null and always
                // returns the same instance; _ClearCertificates does not reset it.
                if (_RecipientsAdressesErrorsDescriptions == null)
                    _RecipientsAdressesErrorsDescriptions = new Dictionary<string, string>();
                return _RecipientsAdressesErrorsDescriptions;
            }
        }

        public IList<UserCertificate> ProblemCertificates
        {
            get { return _ProblemCertificates; }
        }

        public string ProviderName
        {
            get
            {
                return _ProviderName;
            }
            set
            {
                _ProviderName = value;
            }
        }

        public DS.OID ProviderCategoryOID
        {
            get
            {
                return _ProviderCategoryOID;
            }
            set
            {
                _ProviderCategoryOID = value;
            }
        }

        private readonly List<String> _RealUserAddresses = new List<string>();
        /// <summary>
        /// The default string comparer is case-sensitive, so addresses that differ only in case are
        /// kept as separate items.
        /// </summary>
        private HashSet<string> _RecipientsCollection = new HashSet<string>();
        /// <summary>
        /// The sender goes into the same two groups as the recipients, so its address also ends up
        /// in RecipientsAddresses and gets a certificate entry like any recipient.
        /// </summary>
        public void Load(IObjectHolder messageObject, AddressDescription from, AddressDescription[] to)
        {
            _ClearCertificates();

            var jalmeZoRecepientAddressesDescriptions = new List<AddressDescription>();
            var emailRecepientsAddressesDescriptions = new List<AddressDescription>();

            foreach (var toAddresDesc in to)
            {
                // A case-sensitive substring test, unlike the case-insensitive equality used by
                // the other loaders; a type such as "XJALMEZO" also goes to the login group here.
                if (toAddresDesc.Type.Contains("JALMEZO"))
                    jalmeZoRecepientAddressesDescriptions.Add(toAddresDesc);
                else
                    emailRecepientsAddressesDescriptions.Add(toAddresDesc);
            }

            if (from.Type.Contains("JALMEZO"))
                jalmeZoRecepientAddressesDescriptions.Add(from);
            else
                emailRecepientsAddressesDescriptions.Add(from);

            // Login entries are added to _Certificates before address-book entries, so the list
            // holds the login group first.
            _AddCertificateFromJalmeZoAddresses(messageObject, jalmeZoRecepientAddressesDescriptions);
            _AddCertificateFromAddresses(messageObject, emailRecepientsAddressesDescriptions);

            // The acting user of the session, not the message sender, supplies the real addresses.
            var addresses = _GetRealUserAddresses(messageObject.Session.ActingUserOID, messageObject.Session);
            _RealUserAddresses.AddRange(addresses.ToArray());
        }

        /// <summary>
        /// Also uses the single-row sent-representing address, which needs both the address and its
        /// type property to be present.
        /// </summary>
        public void Load(IObjectHolder messageObject)
        {
            _ClearCertificates();

            // Recipients
            IObjectPropertyHolder recipientsProp = messageObject[Message.PR_MESSAGE_RECIPIENTS];
            // Without a recipients property nothing else is loaded: the sender certificate and the
            // real user addresses stay empty.
            if (!recipientsProp.Exists)
                return;
            _AddCertificateFromRecipients(messageObject, recipientsProp.OIDs);

            // User
            IObjectPropertyHolder semAdProp = messageObject[Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS];
            IObjectPropertyHolder semAtProp = messageObject[Message.PR_SENT_REPRESENTING_ADDRTYPE];

            _AddRealUserAddresses(messageObject.Session.ActingUserOID, messageObject.Session);

            if (semAdProp.Exists && semAtProp.Exists)
                _AddCertificateFromUserAddress(
                    messageObject, new AddressDescription(semAdProp.StringValue, semAtProp.StringValue));
        }

        /// <summary>
        /// Does not load real user addresses, so after this call RealUserAddresses is empty because
        /// of the clear.
        /// </summary>
        public void LoadCertificatesFromTransportedRecipients(IObjectHolder messageObject)
        {
            _ClearCertificates();

            IObjectPropertyHolder strProp = messageObject[PropertyTag.FromString("0x4005101E")];
            IObjectPropertyHolder strTypeProp = messageObject[PropertyTag.FromString("0x4006101E")];
            // Returns only when both properties are absent.
            if (!strProp.Exists && !strTypeProp.Exists)
                return;

            // The two arrays are treated as parallel by index, so the types array must be at least
            // as long as the addresses array.
            _AddCertificateFromTransportedRecipients(messageObject, strProp.StringValues, strTypeProp.StringValues);
        }

        private void _AddCertificateFromTransportedRecipients(
            IObjectHolder messageObject, string[] transportedAddresses, string[] transportedAddressesTypes)
        {
            //split addresses
            var jalmeZoRecepientAddressesDescriptions = new List<AddressDescription>();
            var emailRecepientsAddressesDescriptions = new List<AddressDescription>();

            for (int i = 0; i < transportedAddresses.Length; i++)
            {
                AddressDescription addressDescription = null;
                addressDescription = new AddressDescription(transportedAddresses[i], transportedAddressesTypes[i]);
                if (addressDescription == null) continue;

                // The address type must equal "JALMEZO" ignoring case. For example, "jalmezo" goes
                // to the login group, while "SMTP" goes to the address-book group.
                if (String.Compare(addressDescription.Type, "JALMEZO", true) == 0)
                    jalmeZoRecepientAddressesDescriptions.Add(addressDescription);
                else
                    emailRecepientsAddressesDescriptions.Add(addressDescription);
            }

            _AddCertificateFromJalmeZoAddresses(messageObject, jalmeZoRecepientAddressesDescriptions);
            _AddCertificateFromAddresses(messageObject, emailRecepientsAddressesDescriptions);
        }


        /// <summary>
        /// Follows the owner's address-hierarchy property to the address objects and collects their
        /// email strings, skipping addresses whose value is null.
        /// </summary>
        private string[] _GetRealUserAddresses(DS.OID ownerOID, IJalmeZoSession session)
        {
            List<string> addresses = new List<string>();
            try
            {
                var properties = session.ObjectDataManager.GetProperties(
                    ownerOID, new DS.TPropertyTag[] { ObjectWithAddresses.AddressHierarchyTag });
                if (properties == null || properties.Length == 0)
                    return new string[0];

                // A null-typed value means the owner has no address list; this gives an empty
                // result, not an exception.
                if (properties[0].Value.Discriminator == DS.ptNull.ConstVal)
                    return new string[0];

                // The multi-valued OID list is passed as a whole to a second property read, one
                // row per address object.
                var addressIDs = properties[0].Value.GetMVoidVal();
                var addressProps = session.ObjectDataManager.GetProperties(
                    addressIDs, new DS.TPropertyTag[] { Address.PR_EMAIL_ADDRESS });

                if (addressProps == null || addressProps.Length == 0)
                    return new string[0];
                for (int i = 0; i < addressProps.Length; i++)
                {
                    // Each row holds only the single requested tag, so index 0 is the email
                    // address.
                    if (addressProps[i][0].Value.Discriminator != DS.ptNull.ConstVal)
                        addresses.Add(addressProps[i][0].Value.GetstrVal());
                }
            }
            catch
            {
            }
            return addresses.ToArray();
        }

        private void _AddRealUserAddresses(DS.OID ownerOID, IJalmeZoSession session)
        {
            _RealUserAddresses.AddRange(_GetRealUserAddresses(ownerOID, session));
        }


        public string[] RealUserAddresses
        {
            // Returns a new array each call, so callers cannot change the stored list through it.
            get { return _RealUserAddresses.ToArray(); }
        }

        /// <summary>
        /// Resolves each recipient object to an address, either from its stored address properties
        /// or from a one-off entry ID. Recipients that give no usable address are skipped.
        /// </summary>
        private void _AddCertificateFromRecipients(IObjectHolder messageObject, DS.OID[] recipientOIDs)
        {
            // The order of this array sets the row indexes used below: 0 display name, 1 email
            // address, 2 address type, 3 entry ID.
            DS.TPropertyTag[] recipientProperties = new DS.TPropertyTag[] {
				Address.PR_DISPLAY_NAME,
				Address.PR_EMAIL_ADDRESS,
				Address.PR_ADDR_TYPE,
				Recipient.PR_RECIPIENT_ENTRYID
			};
            IPropertyValueHolder[][] results = messageObject.Session.GetObjectsProperties(recipientOIDs, recipientProperties);

            //split addresses
            var jalmeZoRecepientAddressesDescriptions = new List<AddressDescription>();
            var emailRecepientsAddressesDescriptions = new List<AddressDescription>();

            foreach (IPropertyValueHolder[] propertyHolders in results)
            {
                AddressDescription addressDescription = null;

                // The stored address and type take precedence; the entry ID is used only when
                // either of them is missing, and the display name is optional.
                if (propertyHolders[1].Exists && propertyHolders[2].Exists)
                    addressDescription = propertyHolders[0].Exists ?
                        new AddressDescription(
                            propertyHolders[1].Property.GetstrVal(),
                            propertyHolders[2].Property.GetstrVal(),
                            propertyHolders[0].Property.GetstrVal())
                        :
                        new AddressDescription(
                            propertyHolders[1].Property.GetstrVal(), propertyHolders[2].Property.GetstrVal());
                else if (propertyHolders[3].Exists)
                {
                    byte[] entryID = propertyHolders[3].Property.GetbinVal();

                    // An entry ID shorter than a one-off entry cannot be parsed, so that recipient
                    // is skipped.
                    if (entryID.Length < EntryIDOneOff.Size)
                        continue;

                    EntryIDOneOff oneOffEntry = EntryIDOneOff.FromByteArray(entryID);

                    // Parsing can still yield an entry marked invalid, and such a recipient is
                    // skipped too.
                    if (!oneOffEntry.IsValid)
                        continue;

                    addressDescription = new AddressDescription(
                        oneOffEntry.Address, oneOffEntry.AddressType, oneOffEntry.DisplayName);
                }

                if (addressDescription == null) continue;

                if (String.Compare(addressDescription.Type, "JALMEZO", true) == 0)
                    jalmeZoRecepientAddressesDescriptions.Add(addressDescription);
                else
                    emailRecepientsAddressesDescriptions.Add(addressDescription);
            }

            _AddCertificateFromJalmeZoAddresses(messageObject, jalmeZoRecepientAddressesDescriptions);
            _AddCertificateFromAddresses(messageObject, emailRecepientsAddressesDescriptions);
        }

        /// <summary>
        /// Finds global address book entries whose email matches any given address and builds one
        /// certificate per entry found. It then records every requested address as a recipient,
        /// even those with no match.
        /// </summary>
        private void _AddCertificateFromAddresses(IObjectHolder messageObject, List<AddressDescription> addressDescriptions)
        {

            if (addressDescriptions.Count == 0) return;

            // The returned objects are not matched back to addressDescriptions; each certificate's
            // address is read from the stored entry itself.
            DS.OID[] oids = _GetAddressesOIDs(messageObject, addressDescriptions);

            // The row indexes follow this argument order: 0 email, 1 type, 2 display name, 3
            // providers, 4 certificate IDs, 5 delegate addresses.
            IPropertyValueHolder[][] properties = messageObject.Session.GetObjectsProperties(
                oids, Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE, Address.PR_DISPLAY_NAME,
                EncryptionProvidersTag, EncryptionCertificatesIDsTag, DeleagteAddresesTag);

            foreach (IPropertyValueHolder[] holders in properties)
            {
                // Entries missing an email or type are skipped and get no certificate at all.
                if (holders[0].Exists && holders[1].Exists)
                {
                    var certificate = new UserCertificate
                    {
                        Address = new AddressDescription(
                            holders[0].Property.GetstrVal(),
                            holders[1].Property.GetstrVal(),
                            holders[2].Exists ? holders[2].Property.GetstrVal() : string.Empty)
                    };
                    try
                    {
                        // Provider and ID lists are used only when both exist and have equal
                        // length, since they are paired by position.
                        if (holders[3].Exists && holders[4].Exists)
                            if (holders[3].Property.GetMVstrVal() != null &&
                                holders[4].Property.GetMVstrVal() != null)
                                if (holders[3].Property.GetMVstrVal().Length ==
                                    holders[4].Property.GetMVstrVal().Length)
                                {
                                    var prvs = holders[3].Property.GetMVstrVal();
                                    for (int i = 0; i < prvs.Length; i++)
                                    {
                                        // Example: with providers ["OBTELIX", "Other"], IDs
                                        // ["id1", "id2"] and the default ProviderName, only "id1"
                                        // is added.
                                        if (string.Compare(prvs[i], ProviderName, true) == 0)
                                        {
                                            certificate.Certificates.Add(holders[4].Property.GetMVstrVal()[i]);
                                        }
                                    }
                                }

                        // Проверим наличие делегатов у получателя, для добавления их в упаковку.
                        if (holders[5].Exists && holders[5].Property.GetMVstrVal() != null)
                        {
                            var addressesDescriptions = new List<AddressDescription>();
                            // Only the address is used for the lookup in _GetAddressesOIDs, so the
                            // type value here has no effect on matching.
                            foreach (var adminAddr in holders[5].Property.GetMVstrVal())
                                addressesDescriptions.Add(new AddressDescription(adminAddr, "dummy"));

                            DS.OID[] oids2 = _GetAddressesOIDs(messageObject, addressesDescriptions);
                            // The continue is inside the try, so the finally block still runs and
                            // the certificate is added without delegate identifiers.
                            if (oids2.Length == 0) continue;

                            // Delegate identifiers are added to the recipient's own certificate,
                            // under the same provider and parallel-length rules as above.
                            var properties2 = messageObject.Session.GetObjectsProperties(oids2, EncryptionProvidersTag,
                                                                                         EncryptionCertificatesIDsTag);

                            foreach (var holders2 in properties2)
                                if (holders2[0].Exists && holders2[1].Exists)
                                    if (holders2[0].Property.GetMVstrVal() != null &&
                                        holders2[1].Property.GetMVstrVal() != null)
                                        if (holders2[0].Property.GetMVstrVal().Length ==
                                            holders2[1].Property.GetMVstrVal().Length)
                                        {
                                            var prvs = holders2[0].Property.GetMVstrVal();
                                            for (int i = 0; i < prvs.Length; i++)
                                            {
                                                if (string.Compare(prvs[i], ProviderName, true) == 0)
                                                {
                                                    certificate.Certificates.Add(
                                                        holders2[1].Property.GetMVstrVal()[i]);
                                                }
                                            }
                                        }
                        }
                    }
                    finally
                    {
                        // Running in finally means the entry is recorded even if reading the
                        // provider or delegate data throws; the exception then still propagates.
                        _Certificates.Add(certificate);
                    }
                }
            }

            foreach (AddressDescription currentAddress in addressDescriptions)
                _RecipientsCollection.Add(currentAddress.Address);
        }

        private DS.OID[] _GetAddressesOIDs(IObjectHolder messageObject, List<AddressDescription> addressDescriptions)
        {
            if (addressDescriptions.Count == 0) return new DS.OID[0];

            // Each address adds one case-insensitive match on the email property to the
            // restriction.
            var restrictionHelper = new TableRestrictionHelper(1);

            foreach (AddressDescription desc in addressDescriptions)
                restrictionHelper.Add(
                    new ContentRestrictionHelper(
                        Address.PR_EMAIL_ADDRESS,
                        ObjectPropertyBuilder.Create(desc.Address, Address.PR_EMAIL_ADDRESS),
                        DS.flIgnoreCase.ConstVal));

            // Searches only under the global address book object, so addresses held elsewhere
            // yield no OID.
            return messageObject.Session.ObjectDataManager.GetChildren(
                new DS.OID[] { GlobalAddressBook.Objects.GlobalAddressBookOID },
                new DS.TPropertyTag[] {
					Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer,
					Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer
				}, restrictionHelper.GetTableRestriction(), true, true);
        }

        /// <summary>
        /// Resolves logins to actors and also takes in the actors each one acts for, giving every
        /// actor with a login its own certificate entry. Identifiers come from certificate
        /// containers of the provider category.
        /// </summary>
        private void _AddCertificateFromJalmeZoAddresses(IObjectHolder messageObject, List<AddressDescription> addressDescriptions)
        {
            if (addressDescriptions.Count == 0) return;

            TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(1);

            foreach (AddressDescription desc in addressDescriptions)
            {
                restrictionHelper.Add(
                    new ContentRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                        ObjectPropertyBuilder.Create(
                            desc.Address,
                            Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin),
                        DS.flIgnoreCase.ConstVal));
                // Logins are recorded as recipients before the lookup, so they appear in
                // RecipientsAddresses even when no actor matches.
                _RecipientsCollection.Add(desc.Address);
            }

            DS.OID[] oids = messageObject.Session.ObjectDataManager.GetChildren(
                new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                restrictionHelper.GetTableRestriction(), true, true);

            // When no actor matches, no entries are added for this group.
            if (oids == null || oids.Length == 0)
                return;

            IPropertyValueHolder[][] properties = messageObject.Session.GetObjectsProperties(
                oids, Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors);

            // Uses the OID equality comparer so that an actor reached both directly and as an
            // acting actor gets only one key.
            Dictionary<DS.OID, UserCertificate> certificates =
                new Dictionary<DS.OID, UserCertificate>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // The code assumes that rows come back in the same order as the OIDs passed in, so
            // properties[i] belongs to oids[i]. The same assumption holds for the later reads.
            for (int i = 0; i < properties.Length; i++)
            {
                certificates[oids[i]] = null;
                if (properties[i][0].Exists)
                    foreach (DS.OID oid in properties[i][0].Property.GetMVoidVal())
                        certificates[oid] = null;
            }

            // Example: login "a" matches actor A, who acts for B; the keys are then A and B, and
            // both are read in one call.
            DS.OID[] originalUserOIDs = Sets.GetKeyArray(certificates);
            IPropertyValueHolder[][] properties2 = messageObject.Session.GetObjectsProperties(
                originalUserOIDs,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin);


            Dictionary<DS.OID, DS.OID> containerOIDs =
                new Dictionary<DS.OID, DS.OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < originalUserOIDs.Length; i++)
            {
                if (properties2[i][1].Exists)
                {
                    // Users without a login keep a null value and are left out of the
                    // certificates list at the end.
                    certificates[originalUserOIDs[i]] = new UserCertificate()
                    {
                        Address = new AddressDescription(
                            properties2[i][1].Property.GetstrVal(), "JALMEZO")
                    };
                    // Each container OID maps back to its owner. If two owners list the same
                    // container, the later one in the loop wins.
                    if (properties2[i][0].Exists)
                        foreach (DS.OID oid in properties2[i][0].Property.GetMVoidVal())
                            containerOIDs[oid] = originalUserOIDs[i];
                }

            }

            DS.OID[] providerOIDs = Sets.GetKeyArray(containerOIDs);
            IPropertyValueHolder[][] properties3 = messageObject.Session.GetObjectsProperties(
                providerOIDs,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);

            // A container adds its display name as an identifier only if it has a name and a
            // category, the category is the provider category or inherits from it, and its owner
            // has a certificate entry.
            for (int i = 0; i < properties3.Length; i++)
            {
                DS.OID category;
                UserCertificate certificate;
                if (properties3[i][0].Exists && properties3[i][1].Exists &&
                    messageObject.Session.CategoriesManager.IsOrInheritedFrom(properties3[i][1].Property.GetoidVal(), ProviderCategoryOID) &&
                    containerOIDs.TryGetValue(providerOIDs[i], out category) && certificates.TryGetValue(category, out certificate))
                    certificate.Certificates.Add(properties3[i][0].Property.GetstrVal());
            }

            // Entries are added in the dictionary's own order, which is not tied to the order of
            // the input logins.
            foreach (var item in certificates)
                if (item.Value != null)
                    _Certificates.Add(item.Value);
        }

        /// <summary>
        /// Resets the three per-load collections; the problem certificates and the error
        /// descriptions are left as they are.
        /// </summary>
        private void _ClearCertificates()
        {
            _Certificates.Clear();
            _RecipientsCollection.Clear();
            _RealUserAddresses.Clear();
        }

        /// <summary>
        /// Resolves the sender through the messaging manager, then reads the certificate ID of
        /// every child in those users' certificates containers.
        /// </summary>
        private void _AddCertificateFromUserAddress(
            IObjectHolder messageObject, AddressDescription addressDescription)
        {
            DS.OID[] oids = messageObject.Session.MessagingManager.FindUsersByAddress(addressDescription);
            // If no user matches the address, no entry is added.
            if (oids == null || oids.Length == 0)
                return;

            DS.OID[] oids1 = messageObject.Session.ObjectDataManager.GetChildren(
                oids, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer },
                default(DS.TableRestriction), true, true);

            if (oids1 == null || oids1.Length == 0)
                return;

            IPropertyValueHolder[][] properties = messageObject.Session.GetObjectsProperties(
                oids1, TagCertificateID);
            // One entry collects the identifiers of all matched users under the given address; if
            // some children exist but none has an ID, the entry is still added with an empty list.
            UserCertificate certificate = new UserCertificate() { Address = addressDescription };

            foreach (var values in properties)
            {
                if (values != null && values[0].Exists)
                {
                    certificate.Certificates.Add(values[0].Property.GetstrVal());
                }
            }
            _Certificates.Add(certificate);
        }
        #endregion
    }
}
