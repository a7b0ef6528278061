/*
 * Lists recipient address sources and their contacts for the web layer, using the session given to
 * the constructor. GetMailAddressesFolders combines the suggested-contacts and contacts special
 * folders with the children of the address book container, and attaches display names and document
 * counts. GetMailAddresses filters, sorts and pages the contacts of one folder, or of every folder
 * from GetMailAddressesFolders when none is given, and turns each contact into a record with up to
 * three usable addresses. ResolveMailAddress resolves a single address through the address book,
 * and GetUserAvailableAddresses groups the current user's own addresses by owner and adds the
 * default address.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using JalmeZo.WebApi.Interfaces.Mails;
using System;
using System.Collections.Generic;
using System.Linq;
using AddressDescription = JalmeZo.WebApi.Interfaces.Mails.AddressDescription;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.WebApi.Data.Mails
{
    /// <summary>
    /// Keeps only the session and an OID read at construction; every method queries through that
    /// session and returns interface DTOs.
    /// </summary>
    public class MailAddressesFolders
    {
        #region Private member
        private ISession _Session = null;
        /// <summary>
        /// Read from the role manager once, when the object is built.
        /// </summary>
        private OID _UserID;
        #endregion // Private member

        #region Constructors
        public MailAddressesFolders(ISession session)
        {
            // A null session fails here rather than on the first query.
            this._Session = session ?? throw new System.ApplicationException(JalmeZo.WebApi.Data.Resourses.Resource.SessionIsNull);
            this._UserID = this._Session.AccessControlManager.RoleManager.ActAsUserOID;
        }
        #endregion

        #region public functions

        /// <summary>
        /// The name and count arrays are fetched for allObjects as a whole and read at the same
        /// index i, so they must stay in step with allObjects.
        /// </summary>
        public RecipientsAddressesFolders[] GetMailAddressesFolders()
        {
            List<RecipientsAddressesFolders> result = new List<RecipientsAddressesFolders>();
            // The special folders come first in the concatenation below, so they lead the returned
            // list ahead of the address book entries.
            var folders = this._Session.MessagingManager.GetSpecialMessagingFolders(new SpecialMessagingFolder[] { SpecialMessagingFolder.SuggestedContacts ,
                                                                                                                                  SpecialMessagingFolder.Contacts });
            // These are the entries under the address book container, fetched through the
            // folder-contents tag with the default restriction, so no filter is applied.
            var objectsWithGAL = this._Session.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.OID },
                                                                                                new TPropertyTag[] { MessagesFolder.PR_FOLDER_CONTENTS }, default(TableRestriction), true);
            var allObjects = folders.Concat(objectsWithGAL).ToArray();
            var names = this._Session.ObjectDataManager.GetObjectDisplayNames(allObjects);
            // Builds one Documents tag per object, so the tag array matches allObjects in length;
            // for example, 2 special folders and 3 address book entries give 5 tags and 5 counts.
            var childCount = this._Session.ObjectDataManager.GetChildrenCount(allObjects,
                                                                        Enumerable.Repeat<TPropertyTag>(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, allObjects.Length).ToArray(), true);
            for (int i = 0; i < allObjects.Length; i++)
            {
                // The actors dictionary is left out even though its name and count were fetched
                // above, so result can be shorter than allObjects.
                if (!allObjects[i].IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
                {
                    // The OID travels as a string; GetMailAddresses turns it back into an OID with
                    // FromString when it searches all folders.
                    result.Add(new RecipientsAddressesFolders()
                    {
                        DisplayName = names[i],
                        OID = allObjects[i].ToStringRepresentation(),
                        RecordsCount = childCount[i]
                    });
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Filtering and sorting happen in the GetChildren query, but paging happens in memory on
        /// the full sorted list. Contacts are dropped after paging when they have no usable
        /// address, so a page can hold fewer than count records.
        /// </summary>
        public ContactRecord[] GetMailAddresses(OID folderOID, int offset, int count, string searchText)
        {
            OID[] parents;
            // An empty or unspecified folder means a search across every folder
            // GetMailAddressesFolders returns, with the OIDs read back from their string form.
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(folderOID))
                parents = new OID[] { folderOID };
            else
                parents = GetMailAddressesFolders().Select(x => Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(x.OID)).ToArray();
            List<ContactRecord> result = new List<ContactRecord>();
            // A single ascending sort on display name; GetChildren applies it before the skip and
            // take below.
            SortOrderSet sortOrderSet = new SortOrderSet();
            sortOrderSet.SortOrders = new SortOrder[1];
            sortOrderSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
            sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.DisplayName);

            // With blank or null search text this default restriction is passed on unchanged, so
            // nothing is filtered.
            TableRestriction tableRestriction = default(TableRestriction);

            // The search text is matched against the display name and the three email addresses.
            // Each match is wrapped in its own single-item AND, and the four are joined with OR,
            // so a hit on any one field keeps the contact.
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                ContentRestrictionHelper contentRestrictionHelperDisplayName = new ContentRestrictionHelper(PropertyTags.DisplayName, searchText, 65537);
                TableRestrictionHelper trueTableRestrictionHelperDisplayName = new TableRestrictionHelper(DS.resAND.ConstVal, contentRestrictionHelperDisplayName);

                ContentRestrictionHelper contentRestrictionHelperEmail1 = new ContentRestrictionHelper(MailUser.Attributes.Email1EmailAddress.Tag, searchText, 65537);
                TableRestrictionHelper trueTableRestrictionHelperEmail1 = new TableRestrictionHelper(DS.resAND.ConstVal, contentRestrictionHelperEmail1);

                ContentRestrictionHelper contentRestrictionHelperEmail2 = new ContentRestrictionHelper(MailUser.Attributes.Email2EmailAddress.Tag, searchText, 65537);
                TableRestrictionHelper trueTableRestrictionHelperEmail2 = new TableRestrictionHelper(DS.resAND.ConstVal, contentRestrictionHelperEmail2);

                ContentRestrictionHelper contentRestrictionHelperEmail3 = new ContentRestrictionHelper(MailUser.Attributes.Email3EmailAddress.Tag, searchText, 65537);
                TableRestrictionHelper trueTableRestrictionHelperEmail3 = new TableRestrictionHelper(DS.resAND.ConstVal, contentRestrictionHelperEmail3);

                tableRestriction = new TableRestrictionHelper(DS.resOR.ConstVal, trueTableRestrictionHelperDisplayName, trueTableRestrictionHelperEmail1, trueTableRestrictionHelperEmail2, trueTableRestrictionHelperEmail3);
            }

            // Contacts are read from the Documents attribute of every parent in a single call.
            OID[] actors = this._Session.ObjectDataManager.GetChildren(parents, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag }, tableRestriction, sortOrderSet);

            // Standard LINQ paging: for example, 25 matches with offset 20 and count 10 leave 5
            // contacts, and an offset past the end leaves none.
            actors = actors.Skip(offset).Take(count).ToArray();

            // The order of these ten tags fixes the indexes 0 to 9 used below: index 0 is the
            // display name, then a display name, address and type for each of the three emails.
            ObjectProperty[][] propertiesSet = this._Session.ObjectDataManager.GetProperties(actors, new TPropertyTag[]
                                            {
                                                PropertyTags.DisplayName,
                                                MailUser.Attributes.Email1DisplayName.Tag,  MailUser.Attributes.Email1EmailAddress.Tag, MailUser.Attributes.Email1EmailAddressType.Tag,
                                                MailUser.Attributes.Email2DisplayName.Tag, MailUser.Attributes.Email2EmailAddress.Tag, MailUser.Attributes.Email2EmailAddressType.Tag,
                                                MailUser.Attributes.Email3DisplayName.Tag, MailUser.Attributes.Email3EmailAddress.Tag, MailUser.Attributes.Email3EmailAddressType.Tag
                                            }
                                        );
            // A null or empty property set gives an empty result rather than an error.
            if (propertiesSet != null && propertiesSet.Length > 0)
            {
                for (int i = 0; i < propertiesSet.Length; i++)
                {
                    ObjectProperty[] properties = propertiesSet[i];
                    ContactRecord cr = new ContactRecord();
                    List<AddressDescription> addressList = new List<AddressDescription>();
                    cr.OID = actors[i].ToStringRepresentation();
                    // Each value is used only when the returned tag matches the requested one; any
                    // other tag leaves that field unset.
                    if (properties[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        cr.Name = properties[0].Value.GetstrVal();
                    }
                    var address = new AddressDescription();
                    if (properties[1].PropertyTag.IsEquals(MailUser.Attributes.Email1DisplayName.Tag))
                    {
                        address.Name = properties[1].Value.GetstrVal();
                    }
                    if (properties[2].PropertyTag.IsEquals(MailUser.Attributes.Email1EmailAddress.Tag))
                    {
                        address.Address = properties[2].Value.GetstrVal();
                        // An address without its own display name is shown by the address itself.
                        if (string.IsNullOrWhiteSpace(address.Name))
                        {
                            address.Name = address.Address; 
                        }
                    }
                    if (properties[3].PropertyTag.IsEquals(MailUser.Attributes.Email1EmailAddressType.Tag))
                    {
                        address.Type = properties[3].Value.GetstrVal();
                    }
                    // An address is kept only when it has both an address and a type. Only the
                    // first address fills in an empty contact name: for example, no display name
                    // with Email1 "a@b" of type "SMTP" gives Name "a@b".
                    if (!String.IsNullOrWhiteSpace(address.Address) && !String.IsNullOrWhiteSpace(address.Type))
                    {
                        if (string.IsNullOrWhiteSpace(cr.Name))
                            cr.Name = address.Address;
                        addressList.Add(address);
                    }
                    // The second and third addresses follow the same rules as the first but never
                    // fill in the contact name.
                    var address2 = new AddressDescription();
                    if (properties[4].PropertyTag.IsEquals(MailUser.Attributes.Email2DisplayName.Tag))
                    {
                        address2.Name = properties[4].Value.GetstrVal();
                    }
                    if (properties[5].PropertyTag.IsEquals(MailUser.Attributes.Email2EmailAddress.Tag))
                    {
                        address2.Address = properties[5].Value.GetstrVal();
                        if (string.IsNullOrWhiteSpace(address2.Name))
                        {
                            address2.Name = address2.Address;
                        }
                    }
                    if (properties[6].PropertyTag.IsEquals(MailUser.Attributes.Email2EmailAddressType.Tag))
                    {
                        address2.Type = properties[6].Value.GetstrVal();
                    }
                    if (!String.IsNullOrWhiteSpace(address2.Address) && !String.IsNullOrWhiteSpace(address2.Type))
                    {
                        addressList.Add(address2);
                    }
                    var address3 = new AddressDescription();
                    if (properties[7].PropertyTag.IsEquals(MailUser.Attributes.Email3DisplayName.Tag))
                    {
                        address3.Name = properties[7].Value.GetstrVal();
                    }
                    if (properties[8].PropertyTag.IsEquals(MailUser.Attributes.Email3EmailAddress.Tag))
                    {
                        address3.Address = properties[8].Value.GetstrVal();
                        if (string.IsNullOrWhiteSpace(address3.Name))
                        {
                            address3.Name = address3.Address;
                        }
                    }
                    if (properties[9].PropertyTag.IsEquals(MailUser.Attributes.Email3EmailAddressType.Tag))
                    {
                        address3.Type = properties[9].Value.GetstrVal();
                    }
                    if (!String.IsNullOrWhiteSpace(address3.Address) && !String.IsNullOrWhiteSpace(address3.Type))
                    {
                        addressList.Add(address3);
                    }
                    cr.AddressDescriptions = addressList.ToArray();
                    // Contacts with no kept address are left out of the result.
                    if (cr.AddressDescriptions.Length != 0)
                    {
                        result.Add(cr);
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// When the address book cannot resolve the text, the result is an address with empty
        /// strings rather than null, so callers test the fields for emptiness.
        /// </summary>
        public AddressDescription ResolveMailAddress(string mailAddress)
        {
            Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription d;
            if (this._Session.MessagingManager.AddressBook.ResolveName(mailAddress, out d))
            {
                return new AddressDescription()
                {
                    Name = d.Name,
                    Address = d.Address,
                    Type = d.Type
                };
            }
            return new AddressDescription()
            {
                Name = string.Empty,
                Address = string.Empty,
                Type = string.Empty
            };
        }

        /// <summary>
        /// Groups the current user's addresses by owning user OID and builds one contact record per
        /// owner, named by that object's display name. The default address is returned alongside
        /// the groups.
        /// </summary>
        public UserAvailableAddresses GetUserAvailableAddresses()
        {
            // Uses the OID comparer so that addresses with equal owner OIDs fall into the same
            // group.
            Dictionary<OID, List<AddressDescription>> dict = new Dictionary<OID, List<AddressDescription>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            var addresses = this._Session.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.All);
            var defaultAddress = this._Session.MessagingManager.GetCurrentUserDefaultAddressDescription();


            foreach (var address in addresses)
            {
                List<AddressDescription> descriptionList;

                // The list stored in the dictionary is added to directly, so later addresses for
                // the same owner join its group.
                if (dict.TryGetValue(address.UserOID, out descriptionList))
                {
                    if (descriptionList == null)
                        descriptionList = new List<AddressDescription>();
                    descriptionList.Add(new AddressDescription()
                    {
                        Name = address.Name,
                        Address = address.Address,
                        Type = address.Type
                    });
                }
                else
                {
                    // The first address seen for an owner starts a new one-item group.
                    dict.Add(address.UserOID, new List<AddressDescription>(new AddressDescription[] { new AddressDescription() { Name = address.Name, Address = address.Address, Type = address.Type } }));
                }
            }

            List<ContactRecord> result = new List<ContactRecord>();

            foreach (var keyValue in dict)
            {
                ContactRecord cr = new ContactRecord();
                cr.OID = keyValue.Key.ToStringRepresentation();
                cr.Name = this._Session.ObjectDataManager.GetObjectDisplayName(keyValue.Key);

                List<AddressDescription> description;
                // The key comes from the dictionary being iterated, so this finds the same list as
                // keyValue.Value.
                if (dict.TryGetValue(keyValue.Key, out description))
                {
                    // Each address is copied into a new DTO before it is placed in the record.
                    List<AddressDescription> address2 = new List<AddressDescription>();
                    foreach (var child in description)
                    {
                        address2.Add(new AddressDescription()
                        {
                            Name = child.Name,
                            Address = child.Address,
                            Type = child.Type
                        });
                    }
                    cr.AddressDescriptions = address2.ToArray();
                }

                result.Add(cr);
            }

            // DefaultAddress keeps its default value when the current user has no default address.
            AddressDescription defaultAdd = default(AddressDescription);
            if (defaultAddress != default(AddressDescription3))
            {
                defaultAdd = new AddressDescription()
                {
                    Name = defaultAddress.Name,
                    Address = defaultAddress.Address,
                    Type = defaultAddress.Type
                };
            }

            return new UserAvailableAddresses()
            {
                DefaultAddress = defaultAdd,
                AddressDescriptionsGroups = result.ToArray()
            };
        }

        #endregion
    }
}
