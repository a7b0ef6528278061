/*
 * Resolves address display names and user addresses by sending each request to the address-book
 * providers that the controller's AddressBookHost reaches. It logs on to each provider with a Site
 * built over the caller's session and disposes each context afterwards. ResolveNames keeps the
 * first provider's answer for each name and asks later providers only about names still open.
 * ResolveNames2 asks every provider and merges all matches, and the three-output overload runs
 * both and combines them. GetAddressDescriptionForEntryId instead reads address properties
 * directly from the object an entry ID points to.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook
{
    using System;
    using System.Collections.Generic;

    using Dravodor.JalmeZo.ApplicationServer.Implementation;
    using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;

    internal class AddressBook : MarshalByRefObject, IAddressBook
    {
        #region Fields

        /// <summary>
        /// Used for every Site and for direct property reads; the constructor rejects null for this
        /// field and for the controller.
        /// </summary>
        private ISession _Session;

        private IMessagingController _Controller;

        #endregion

        #region .ctors

        public AddressBook(ISession session, IMessagingController controller)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _Controller = controller ?? throw new ArgumentNullException("controller");
        }

        #endregion

        #region IAddressBook members

        /// <summary>
        /// Each index of the returned array and of oneOffAddresses matches the same index of
        /// addressDisplayNames; a name that no provider resolves stays false with a null address.
        /// An empty input returns empty arrays without contacting any provider.
        /// </summary>
        public bool[] ResolveNames(string[] addressDisplayNames, out AddressDescription[] oneOffAddresses)
        {
            if (addressDisplayNames == null)
            {
                throw new ArgumentNullException("addressDisplayNames");
            }

            int count = addressDisplayNames.Length;
            if (count == 0)
            {
                oneOffAddresses = new AddressDescription[0];
                return new bool[0];
            }

            bool[] resolutionResult = new bool[count];
            AddressDescription[] resolvedOneOffAddresses = new AddressDescription[count];

            // One Site serves all provider logons of this call and is disconnected when the using
            // block ends.
            using (Site site = new Site(_Session))
            {
                _Controller.AddressBookHost.ForEachProvider(
                    (provider) =>
                    {
                        using (IContext context = provider.Logon(site))
                        {
                            List<int> indexnList = new List<int>();
                            List<string> addrList = new List<string>();

                            // Collects only the names still unresolved, with indexnList mapping
                            // each position of the sub-request back to its original index.
                            // Example: with three names where the first provider resolved the
                            // second one, the next provider is asked about names 0 and 2, and its
                            // result at position 1 lands at index 2.
                            for (int i = 0; i < count; i++)
                            {
                                if (resolutionResult[i] == false)
                                {
                                    indexnList.Add(i);
                                    addrList.Add(addressDisplayNames[i]);
                                }
                            }

                            int indexCount = indexnList.Count;

                            // Once every name is resolved, returning false tells the host to stop
                            // iterating providers.
                            if (indexCount == 0)
                            {
                                return false;
                            }

                            AddressDescription[] localOneOffAddresses;
                            bool[] localResolutionResult = context.ResolveNames(addrList.ToArray(), out localOneOffAddresses);

                            for (int i = 0; i < indexCount; i++)
                            {
                                if (localResolutionResult[i])
                                {
                                    int indexnIndex = indexnList[i];
                                    resolutionResult[indexnIndex] = true;
                                    resolvedOneOffAddresses[indexnIndex] = localOneOffAddresses[i];
                                }
                            }

                            // Returning true lets the host move on to the next provider for the
                            // names still open.
                            return true;
                        }
                    });
            }

            oneOffAddresses = resolvedOneOffAddresses;
            return resolutionResult;
        }

        /// <summary>
        /// A name resolves to the objects its address-book matches belong to (the ObjectOIDs that
        /// ResolveNames2 gives) and to the one-off address that ResolveNames gives; it counts as
        /// resolved when either is found.
        /// </summary>
        public bool[] ResolveNames(string[] addressDisplayNames, out OID[][] resolvedAddressOIDs, out AddressDescription[] oneOffAddresses)
        {
            AddressDescription2[][] matches;
            // Each call iterates the providers on its own, so one provider can be logged on to
            // twice for a single request.
            bool[] result = ResolveNames2(addressDisplayNames, out matches);
            bool[] oneOffResult = ResolveNames(addressDisplayNames, out oneOffAddresses);

            resolvedAddressOIDs = new OID[matches.Length][];
            for (int i = 0; i < matches.Length; i++)
            {
                List<OID> oids = new List<OID>();
                foreach (AddressDescription2 match in matches[i])
                {
                    // A match whose ObjectOID is unspecified adds nothing to the OID list.
                    if (!Converters.OID.IsUnspecified(match.ObjectOID))
                        oids.Add(match.ObjectOID);
                }
                resolvedAddressOIDs[i] = oids.ToArray();
                result[i] = oids.Count != 0 || oneOffResult[i];
            }

            return result;
        }

        public bool ResolveName(string addressDisplayName, out AddressDescription oneOffAddress)
        {
            // The lock covers only this single-name path; the other methods of this instance take
            // no lock.
            lock (this)
            {
                AddressDescription[] oneOffAddresses;

                // With one-element arrays, index 0 holds the only result.
                bool result = ResolveNames(new string[] { addressDisplayName }, out oneOffAddresses)[0];

                oneOffAddress = oneOffAddresses[0];

                return result;
            }
        }

        /// <summary>
        /// Only providers whose transport lists addrType (compared ignoring case by the host) are
        /// asked. The first non-null result ends the search, and null is returned when no provider
        /// gives one.
        /// </summary>
        public AddressDescription[] GetAddressDescriptionForUser(OID userOID, string addrType)
        {
            AddressDescription[] result = null;

            _Controller.AddressBookHost.ForEachProvider(addrType, (provider) =>
                                                             {
                                                                 // Unlike ResolveNames, this method creates and
                                                                 // disposes a new Site for each provider.
                                                                 using (Site site = new Site(_Session))
                                                                 {
                                                                     using (IContext context = provider.Logon(site))
                                                                     {
                                                                         result = context.GetAddressDescriptionForUser(userOID, addrType);

                                                                         return result == null;
                                                                     }
                                                                 }
                                                             });

            return result;
        }

        /// <summary>
        /// Every provider receives the full list, and its matches are appended in provider order,
        /// so one name can collect matches from several providers. A name counts as resolved only
        /// if at least one match was gathered, and an unresolved name gets an empty array rather
        /// than null.
        /// </summary>
        public bool[] ResolveNames2(string[] addressDisplayNames, out AddressDescription2[][] oneOffAddresses)
        {
            if (addressDisplayNames == null)
            {
                throw new ArgumentNullException("addressDisplayNames");
            }

            int len = addressDisplayNames.Length;
            if (len == 0)
            {
                oneOffAddresses = new AddressDescription2[0][];

                return new bool[0];
            }

            List<AddressDescription2>[] result = new List<AddressDescription2>[len];

            using (Site site = new Site(_Session))
            {
                _Controller.AddressBookHost.ForEachProvider(
                    (provider) =>
                    {
                        bool[] suc = new bool[len];
                        AddressDescription2[][] locale = new AddressDescription2[len][];

                        using (IContext context = provider.Logon(site))
                        {
                            suc = context.ResolveNames2(addressDisplayNames, out locale);

                            for (int i = 0; i < addressDisplayNames.Length; i++)
                            {
                                // A provider's matches for a name are taken only when it reports
                                // success and returns a non-empty array for that name.
                                if (suc[i] && locale[i] != null && locale[i].Length != 0)
                                {
                                    if (result[i] == null)
                                    {
                                        result[i] = new List<AddressDescription2>();
                                    }

                                    result[i].AddRange(locale[i]);
                                }
                            }

                            // Always returns true, so every provider contributes.
                            return true;
                        }
                    });
            }

            bool[] success = new bool[len];
            AddressDescription2[][] addresses = new AddressDescription2[len][];
            for (int i = 0; i < result.Length; i++)
            {
                success[i] = (result[i] != null && result[i].Count != 0);
                if (!success[i])
                {
                    addresses[i] = new AddressDescription2[0];
                    continue;
                }

                addresses[i] = result[i].ToArray();
            }

            oneOffAddresses = addresses;

            return success;
        }

        /// <summary>
        /// Accepts either an entry ID of exactly EntryIDPrivateEntryID.Size bytes or a longer
        /// EntryIDContab wrapper whose embedded entry ID has that size; the wrapper also tells
        /// which of a contact's e-mail slots was chosen. Returns null when the parsed object OID is
        /// empty or unspecified. Otherwise it returns a description holding the object's address,
        /// address type and display name.
        /// </summary>
        public AddressDescription2 GetAddressDescriptionForEntryId(byte[] entryId)
        {
            // Применем логику извелечения EntryIDPrivateEntryID из EntryIDContab.

            AddressDescription2 adr = null;
            // UInt32.MaxValue matches no case of the switch below, so the plain address properties
            // are read when no wrapper supplies an index.
            uint selectedAddressIndex = UInt32.MaxValue;
            EntryIDPrivateEntryID entryIdPrivateEntryId = new EntryIDPrivateEntryID();

            if (entryId.Length != EntryIDPrivateEntryID.Size && entryId.Length > EntryIDContab.Size)
            {
                EntryIDContab eic = EntryIDContab.FromByteArray(entryId);

                // The wrapper is used only when its declared embedded length equals the private
                // entry ID size; otherwise the default-constructed value is kept.
                if (eic.Cbeid == EntryIDPrivateEntryID.Size)
                {
                    selectedAddressIndex = eic.SelectedAddressIndex;
                    entryIdPrivateEntryId = EntryIDPrivateEntryID.FromByteArray(eic.Abeid);                    
                }
            }

            if (entryId.Length == EntryIDPrivateEntryID.Size)
            {
                entryIdPrivateEntryId = EntryIDPrivateEntryID.FromByteArray(entryId);
            }

            if (entryIdPrivateEntryId.ObjectInfo.ObjectOID.IsEmptyOrUnspecified())
            {
                return null;
            }

            // These are the default tags; when an e-mail slot is chosen, only their ids are
            // replaced and their types are kept.
            var props = new DS.TPropertyTag[] { Schema.Address.PR_EMAIL_ADDRESS, Schema.Address.PR_ADDR_TYPE, ObjectDataManagment.Schema.PropertyTags.DisplayName };

            bool needCheckRequest = false;
            Messaging.MAPINameID[] namedID = new Messaging.MAPINameID[3];

            // Indexes 0, 1 and 2 select the named properties of the first, second and third e-mail
            // slots.
            switch(selectedAddressIndex)
            {
                case 0:
                    needCheckRequest = true;
                    namedID[0] = Schema.MailUser.NamedProperties.EmailEmailAddress.MAPIName;
                    namedID[1] = Schema.MailUser.NamedProperties.EmailAddrType.MAPIName;
                    namedID[2] = Schema.MailUser.NamedProperties.Email1EmailAddressDisplayName.MAPIName;
                    break;

                case 1:
                    needCheckRequest = true;
                    namedID[0] = Schema.MailUser.NamedProperties.Email2EmailAddress.MAPIName;
                    namedID[1] = Schema.MailUser.NamedProperties.Email2AddrType.MAPIName;
                    namedID[2] = Schema.MailUser.NamedProperties.Email2EmailAddressDisplayName.MAPIName;
                    break;

                case 2:
                    needCheckRequest = true;
                    namedID[0] = Schema.MailUser.NamedProperties.Email3EmailAddress.MAPIName;
                    namedID[1] = Schema.MailUser.NamedProperties.Email3AddrType.MAPIName;
                    namedID[2] = Schema.MailUser.NamedProperties.Email3EmailAddressDisplayName.MAPIName;
                    break;
            }

            if (needCheckRequest)
            {
                var ids = _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(0, namedID);
                // The slot's ids replace the defaults only when all three named properties resolve
                // to non-zero ids; otherwise the plain address properties are read.
                if (ids != null && ids.Length != 0 && ids[0].Id != 0 && ids[1].Id != 0 && ids[2].Id != 0)
                {
                    props[0].Id = ids[0].Id;
                    props[1].Id = ids[1].Id;
                    props[2].Id = ids[2].Id;
                }
            }

            var ObjProps = _Session.ObjectDataManager.GetProperties(entryIdPrivateEntryId.ObjectInfo.ObjectOID, props);

            if (ObjProps != null && ObjProps.Length != 0)
            {
                adr = new AddressDescription2();
                adr.ObjectOID = entryIdPrivateEntryId.ObjectInfo.ObjectOID;

                // A value is copied only when the returned tag type equals the requested one;
                // otherwise that field of the description is left unset.
                if (ObjProps[0].PropertyTag.Type == props[0].Type)
                {
                    adr.Address = ObjProps[0].Value.GetstrVal();
                }

                if (ObjProps[1].PropertyTag.Type == props[1].Type)
                {
                    adr.Type = ObjProps[1].Value.GetstrVal();
                }

                if (ObjProps[2].PropertyTag.Type == props[2].Type)
                {
                    adr.Name = ObjProps[2].Value.GetstrVal();
                }
            }

            return adr;
        }

        public void SynchronizeAllAddressBook()
        {
            _Controller.SynchronizeAllAddressBook();
        }

        #endregion
    }
}
