/*
 * Turns a set of user accounts into contact messages in a messaging folder. Load reads each user's
 * display name, then the login, default address and address hierarchy, and resolves the address
 * objects in one batched read. It collects the resulting properties per user OID in _PropsList and
 * keeps display names for use as subjects. Save adds the contact category, message class, object
 * type, subject and file-under properties to each collected list, then creates all contacts in one
 * CreateObjects call under the destination folder. Load must run before Save. A user with no
 * collected properties produces no contact.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    internal class UsersToContactsMapper
    {
        #region Private Fields...
        private IJalmeZoSession _Session;
        /// <summary>
        /// Holds the properties of each future contact, keyed by user OID and compared with the
        /// converters' OID comparer. An entry exists only once _AppendProperty has kept at least
        /// one property for that user.
        /// </summary>
        private Dictionary<OID, ObjectPropertyList> _PropsList = new Dictionary<OID, ObjectPropertyList>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Filled by _ReadOtherPropeties and read by Save to set the subject and file-under values.
        /// </summary>
        private Dictionary<OID, string> _DisplayNames = new Dictionary<OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
        #endregion Private Fields...
        #region Public Methods...
        public UsersToContactsMapper(IJalmeZoSession session)
        {
            _Session = session;
        }

        public UsersToContactsMapper(IJalmeZoSession session, OID[] usersOIDs)
            : this(session)
        {
            Load(usersOIDs);
        }

        /// <summary>
        /// Display names are read before mail properties, so each user's list starts with the
        /// display name. Calling Load again for the same users appends their properties a second
        /// time to the existing lists.
        /// </summary>
        public void Load(OID[] usersOIDs)
        {
            _ReadAddressProperties(usersOIDs);
            _ReadOtherPropeties(usersOIDs);
            _ReadMailProps(usersOIDs);
        }

        /// <summary>
        /// Save adds its fixed properties directly into the lists held in _PropsList, so a second
        /// call would append them again.
        /// </summary>
        public void Save(OID destinationFolder)
        {
            if (_PropsList.Count == 0)
            {
                return;
            }

            // With MAPI_CREATE, the named property is resolved and created if it is not yet
            // defined. If nothing comes back, the tag stays empty and no file-under value is
            // written.
            var messagingNames = _Session.Session.MessagingManager.MAPIMessaging.GetIDsFromNames(GetIDsFromNamesFlags.MAPI_CREATE, ApplicationServer.Messaging.Schema.MailUser.NamedProperties.PidLidFileUnder.MAPIName);
            var pidLidFileUnder = PropertyTag.Empty;
            if (messagingNames != null)
            {
                pidLidFileUnder = messagingNames[0];
                pidLidFileUnder.Type = ApplicationServer.Messaging.Schema.MailUser.NamedProperties.PidLidFileUnder.Type;
            }

            // These three arrays run in parallel. Index i in each describes the same new contact,
            // and every contact goes into the destination folder's contents container.
            var parentOids = new List<OID>();
            var containers = new List<TPropertyTag>();
            var propsList = new List<ObjectProperty[]>();
            foreach (var pair in _PropsList)
            {
                parentOids.Add(destinationFolder);
                containers.Add(ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS);
                
                pair.Value.Add(ObjectPropertyBuilder.Create(ApplicationServer.Messaging.Schema.MailUser.CategoryOID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                pair.Value.Add(ObjectPropertyBuilder.Create("IPM.Contact", Message.PR_MESSAGE_CLASS));
                pair.Value.Add(ObjectPropertyBuilder.Create((int)ObjectType.Message, ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));
                string displayName = null;
                // Users without a display name get a contact with no subject and no file-under
                // value.
                if (_DisplayNames.TryGetValue(pair.Key, out displayName))
                {
                    pair.Value.Add(ObjectPropertyBuilder.Create(displayName, Message.PR_NORMALIZED_SUBJECT));
                    pair.Value.Add(ObjectPropertyBuilder.Create(displayName, Message.PR_SUBJECT));
                    if (!PropertyTag.IsEmpty(pidLidFileUnder))
                    {
                        pair.Value.Add(ObjectPropertyBuilder.Create(displayName, pidLidFileUnder));
                    }
                }


                propsList.Add(pair.Value.ToArray());
            }

            _Session.ObjectDataManager.CreateObjects(parentOids.ToArray(), containers.ToArray(), propsList.ToArray());
        }

        #endregion Public Methods...

        #region Private Instance Methods...
        private void _ReadMailProps(OID[] usersOIDs)
        {
            // Each returned row matches usersOIDs by index, and its columns follow the requested
            // tag order: login, default address, address hierarchy.
            var usersAddresses = _Session.ObjectDataManager.GetProperties(usersOIDs,
                ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin,
                ObjectWithAddresses.DefaultAddressTag,
                ObjectWithAddresses.AddressHierarchyTag);

            Dictionary<OID, UserAddressesDescriptor> userAddressesDescriptors = new Dictionary<OID, UserAddressesDescriptor>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            Dictionary<OID, MailAddressHolder> addresses = new Dictionary<OID, MailAddressHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            Dictionary<OID, string> userLogins = new Dictionary<OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < usersAddresses.Length; i++)
            {
                if (usersAddresses[i] != null)
                {
                    // A descriptor is created for every user with a non-null row, even when none
                    // of the three values is present. Such a user is skipped when addresses are
                    // gathered but still goes through the final loop.
                    var desc = userAddressesDescriptors[usersOIDs[i]] = new UserAddressesDescriptor();
                    // A column is used only when its tag type equals the requested tag's type;
                    // otherwise that value is skipped.
                    if (usersAddresses[i][0].PropertyTag.Type == ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin.Type)
                    {
                        userLogins[usersOIDs[i]] = usersAddresses[i][0].Value.GetstrVal();
                    }
                    if (usersAddresses[i][1].PropertyTag.Type == ObjectWithAddresses.DefaultAddressTag.Type)
                    {
                        desc.DefaultAddress = usersAddresses[i][1].Value.GetoidVal();
                    }
                    if (usersAddresses[i][2].PropertyTag.Type == ObjectWithAddresses.AddressHierarchyTag.Type)
                    {
                        desc.Addresses = usersAddresses[i][2].Value.GetMVoidVal();
                    }
                }
            }

            // Used as a set: only the keys matter and the values are null. An address shared by
            // several users is therefore fetched just once.
            Dictionary<OID, object> addressesHelper = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            foreach (var pair in userAddressesDescriptors)
            {
                if (!pair.Value.IsEmpty)
                {
                    if (!pair.Value.IsDefaultAddressEmpty)
                    {
                        addressesHelper[pair.Value.DefaultAddress] = null;
                    }
                    if (!pair.Value.IsAddressesEmpty)
                    {
                        Sets.FillDictionary(addressesHelper, pair.Value.Addresses);
                    }
                }
            }

            if (addressesHelper.Count != 0)
            {
                // The rows in addressProps line up by index with this key array, which is why
                // oids[i] keys each holder.
                OID[] oids = Sets.GetKeyArray(addressesHelper);
                var addressProps = _Session.ObjectDataManager.GetProperties(oids,
                    ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS,
                    ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE);
                for (int i = 0; i < addressProps.Length; i++)
                {
                    if (addressProps[i] != null)
                    {
                        addresses[oids[i]] = new MailAddressHolder(addressProps[i]);
                    }
                }
            }

            // Address order per contact: default address first, then the login as a JALMEZO
            // address, then the rest of the hierarchy.
            foreach (var pair in userAddressesDescriptors)
            {
                // A fresh helper for each user keeps one contact's addresses from carrying over
                // into the next.
                MailAddressesHelper help = new MailAddressesHelper(_Session.Session);
                if (!pair.Value.IsDefaultAddressEmpty)
                {
                    MailAddressHolder holder = null;
                    if (addresses.TryGetValue(pair.Value.DefaultAddress, out holder))
                    {
                        help.AppendAddress(default(int), holder.Address, holder.AddressType);
                    }
                }

                string userLogin = null;
                if (userLogins.TryGetValue(pair.Key, out userLogin))
                {
                    // The login is appended with a fixed address type rather than one read from an
                    // address object.
                    help.AppendAddress(default(int), userLogin, "JALMEZO");
                }

                if (!pair.Value.IsAddressesEmpty)
                {
                    for (int i = 0; i < pair.Value.Addresses.Length; i++)
                    {
                        MailAddressHolder holder = null;
                        if (addresses.TryGetValue(pair.Value.Addresses[i], out holder))
                        {
                            help.AppendAddress(default(int), holder.Address, holder.AddressType);
                        }
                    }
                }

                // Starts from the first property set the helper prepares. If the helper's first
                // Address0 entry has both a non-empty address and a non-empty type, they are also
                // stored as the contact's own email address and address type.
                var props = new List<ObjectProperty>(help.PrepareProperties()[0]);
                if (((AddressDescription)(help.Address0[0])) != null
                    && !string.IsNullOrEmpty(((AddressDescription)(help.Address0[0])).Address)
                    && !string.IsNullOrEmpty(((AddressDescription)(help.Address0[0])).Type))
                {
                    props.Add(ObjectPropertyBuilder.Create(((AddressDescription)(help.Address0[0])).Address, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS));
                    props.Add(ObjectPropertyBuilder.Create(((AddressDescription)(help.Address0[0])).Type, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE));
                }
                // Properties whose type matches the object-OID tag type are filtered out here, so
                // they are never copied into the contact.
                _AppendProperty(pair.Key, props.ToArray());

            }
           
        }

        private void _ReadAddressProperties(OID[] usersOIDs)
        {

        }

        /// <summary>
        /// For each user with a display name, stores both the property for the new contact and the
        /// plain string used later for subjects.
        /// </summary>
        private void _ReadOtherPropeties(OID[] usersOIDs)
        {
            var props = _Session.ObjectDataManager.GetProperties(usersOIDs,
                ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

            for (int i = 0; i < props.Length; i++)
            {
                if (props[i] != null)
                {
                    if (props[i][0].PropertyTag.Type == ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.Type)
                    {
                        _AppendProperty(usersOIDs[i], props[i][0]);
                        _DisplayNames[usersOIDs[i]] = props[i][0].Value.GetstrVal();
                    }
                }
            }
        }

        /// <summary>
        /// Drops every property whose tag type equals the ObjectOID tag type and creates the user's
        /// list only when the first property is kept. For example, a call whose properties are all
        /// dropped leaves no entry, and Save then creates no contact for that user.
        /// </summary>
        private void _AppendProperty(OID oid, params ObjectProperty[] objectProperty)
        {
            for (int i = 0; i < objectProperty.Length; i++)
            {
                if (objectProperty[i].PropertyTag.Type != ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID.Type)
                {
                    ObjectPropertyList list = null;
                    if (!_PropsList.TryGetValue(oid, out list))
                    {
                        _PropsList[oid] = (list = new ObjectPropertyList());
                    }

                    list.Add(objectProperty[i]);
                }
            }
        }
        #endregion Private Instance Methods...

        #region Private Helper Classes...

        /// <summary>
        /// Pulls the email address and address type from one address row by exact tag match. A tag
        /// that is absent leaves its property null, and if a tag repeats, the last match wins.
        /// </summary>
        private class MailAddressHolder
        {
            #region Public Methods...

            public MailAddressHolder(ObjectProperty[] props)
            {
                for (int i = 0; i < props.Length; i++)
                {
                    if (PropertyTag.Equals(props[i].PropertyTag, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS))
                    {
                        Address = props[i].Value.GetstrVal();
                    }
                    if (PropertyTag.Equals(props[i].PropertyTag, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE))
                    {
                        AddressType = props[i].Value.GetstrVal();
                    }
                }
            }

            #endregion Public Methods...
            #region Public Properties...

            public string Address { get; set; }
            public string AddressType { get; set; }

            #endregion Public Properties...
        }

        /// <summary>
        /// Starts with DefaultAddress set to Unspecified, so IsDefaultAddressEmpty stays true until
        /// a default address is read. Addresses counts as empty only when null: an empty array is
        /// treated as present, and its loop then appends nothing.
        /// </summary>
        private class UserAddressesDescriptor
        {
            #region Public Methods...

            public UserAddressesDescriptor()
            {
                DefaultAddress = ApplicationServer.Converters.OID.Unspecified;
            }

            #endregion Public Methods...
            #region Public Properties...

            public bool IsDefaultAddressEmpty
            {
                get
                {
                    return ApplicationServer.Converters.OID.Equals(DefaultAddress, ApplicationServer.Converters.OID.Unspecified);
                }
            }

            public bool IsAddressesEmpty
            {
                get
                {
                    return Addresses == null;
                }
            }

            public bool IsEmpty
            {
                get
                {
                    return IsDefaultAddressEmpty && IsAddressesEmpty;
                }
            }

            public OID DefaultAddress { get; set; }
            public OID[] Addresses { get; set; }

            #endregion Public Properties...
        }
        #endregion Private Helper Classes...
    }
}
