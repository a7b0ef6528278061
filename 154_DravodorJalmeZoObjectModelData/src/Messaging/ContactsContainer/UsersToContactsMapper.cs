/*
 * Turns user objects into contact items. Load gathers display and employee properties and then
 * email address properties for each user OID, rewrites employee links and phone numbers into
 * mail-user properties, adds standard address copies, and keeps the result in a dictionary keyed
 * by OID. Save then adds the fixed contact properties and creates one contact per collected OID in
 * the given folder with a single CreateObjects call. The display name captured during Load becomes
 * each contact's subject and, when it can be resolved, its file-under value. Load must run before
 * Save, and Save does nothing if no properties were collected.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.ContactsContainer
{
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using Dravodor.JalmeZo.ApplicationServer.Messaging;
	using Dravodor.JalmeZo.ApplicationServer.Utilities;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;

	using MS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using OS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using UAS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using AddressNamedPropertiesHelper = Dravodor.JalmeZo.ApplicationServer.Messaging.AddressNamedPropertiesHelper;

    public class UsersToContactsMapper
    {
        #region fields

        private IJalmeZoSession _Session; // Current jalmezo session to perform all work over the DS

        private AddressNamedPropertiesHelper _AddressNamedPropertiesHelper; // Helper class for reading all address properties from the object

        /// <summary>
        /// Keys are matched with the OID comparer, so a user OID seen in both the other-properties
        /// pass and the mail pass maps to one list.
        /// </summary>
        private Dictionary<DS.OID, ObjectPropertyList> _PropsList = new Dictionary<DS.OID, ObjectPropertyList>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); // List of all properties should be created

        /// <summary>
        /// Filled only by _ReadOtherPropeties; a user missing here gets a contact without subject
        /// or file-under.
        /// </summary>
        private Dictionary<DS.OID, string> _DisplayNames = new Dictionary<DS.OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); // <objectOID, displayName>

        #endregion ///////////////////////////////

        #region constructor / destructor

        /// <summary>
        /// Constructor, initialize members with default values
        /// </summary>
        public UsersToContactsMapper(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Constructor witch initialize and read all needed properties for every user in the list
        /// </summary>
        /// <param name="session"></param>
        /// <param name="usersOIDs"></param>
        public UsersToContactsMapper(IJalmeZoSession session, DS.OID[] usersOIDs)
            : this(session)
        {
            // Properties are read at once, so the instance is ready for Save right after
            // construction.
            Load(usersOIDs);
        }

        #endregion /////////////////////////////////

        #region methods

        /// <summary>
        /// Collects all needed properties from every user OID
        /// </summary>
        /// <param name="usersOIDs"></param>
        public void Load(DS.OID[] usersOIDs)
        {
            // Both passes add to the same per-OID lists, the other properties before the mail
            // ones. Only _ReadOtherPropeties records display names.
            _ReadAddressProperties(usersOIDs);
            _ReadOtherPropeties(usersOIDs);
            _ReadMailProps(usersOIDs);
        }

        /// <summary>
        /// Fox every user from the list read email addresses
        /// </summary>
        /// <param name="usersOIDs"></param>
        private void _ReadMailProps(DS.OID[] usersOIDs)
        {
            // The outer array is read in step with usersOIDs, so entry nUserIdx belongs to
            // usersOIDs[nUserIdx]. A null result skips the whole mail pass, and a null entry skips
            // that user.
            AddressDescription[][] usersAddrProps = _Session.MessagingManager.GetUsersAddressDescriptions(usersOIDs);
            if (null == usersAddrProps)
                return;

            for (Int32 nUserIdx = 0; nUserIdx < usersAddrProps.Length; nUserIdx++)
            {
                AddressDescription[] addresses = usersAddrProps[nUserIdx];
                if (null != addresses)
                {
                    #region for every email address we append it to the helper and prepare the address properties

                    // A new helper for each user keeps one user's addresses apart from another's.
                    // Every address goes into slot 0, and only entries that are
                    // AddressDescription2 are appended.
                    MailAddressesHelper mailAddresses = new MailAddressesHelper(_Session.Session);
                    List<DS.ObjectProperty> adrProps;
                    for (Int32 nAddrIdx = 0; nAddrIdx < addresses.Length; nAddrIdx++)
                    {
                        AddressDescription2 desc = addresses[nAddrIdx] as AddressDescription2;
                        if (desc != default(AddressDescription2)) // Not null
                            mailAddresses.AppendAddress(0, desc);
                    }
                    // PrepareProperties()[0] takes the properties prepared for slot 0, the slot
                    // every address was appended to. They are copied into a list so the primary
                    // address properties can be added after them.
                    adrProps = new List<DS.ObjectProperty>(mailAddresses.PrepareProperties()[0]);

                    #endregion //////////////////////////////////////////////////////////////////////////////////

                    // The first address in slot 0 is treated as primary. Its address and type are
                    // copied to PR_EMAIL_ADDRESS and PR_ADDR_TYPE only when both are non-empty, so
                    // a half-filled entry sets neither.
                    AddressDescription primaryEmailAddress = mailAddresses.Address0[0];
                    if (primaryEmailAddress != null
                        && String.IsNullOrEmpty(primaryEmailAddress.Address) == false
                        && String.IsNullOrEmpty(primaryEmailAddress.Type) == false)
                    {
                        adrProps.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(primaryEmailAddress.Address, MS.Address.PR_EMAIL_ADDRESS));
                        adrProps.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(primaryEmailAddress.Type, MS.Address.PR_ADDR_TYPE));
                    }

                    // A user whose display-name row was rejected still gets an entry here, so Save
                    // creates a contact for that user, only without a subject.
                    _AppendProperty(usersOIDs[nUserIdx], adrProps.ToArray());
                }
            }
        }

        private void _ReadAddressProperties(DS.OID[] usersOIDs)
        {

        }

        public AddressNamedPropertiesHelper AddressNamedPropertiesHelper
        {
            get
            {
                // Created on first use and then reused for the life of the instance;
                // _ReadOtherPropeties reaches it while building its tag list.
                if (null == _AddressNamedPropertiesHelper)
                    _AddressNamedPropertiesHelper = new AddressNamedPropertiesHelper(_Session.Session);

                return _AddressNamedPropertiesHelper;
            }
        }

        /// <summary>
        /// Read other than email properties from DS and append them to the list
        /// </summary>
        /// <param name="usersOIDs"></param>
        private void _ReadOtherPropeties(DS.OID[] usersOIDs)
        {
            // Eighteen tags are requested. Each result row is read with userProps[0] as the
            // display name, so DisplayName has to stay first in this list.
            DS.ObjectProperty[][] usersProps = _Session.ObjectDataManager.GetProperties(usersOIDs, new DS.TPropertyTag[]{
				OS.PropertyTags.DisplayName,
				UAS.Employee.Attributes.Department.Tag,
				UAS.Human.Attributes.FisrtName.Tag,
				UAS.Human.Attributes.LastName.Tag,
				UAS.Human.Attributes.SecondName.Tag,
				UAS.Employee.Attributes.Organization.Tag,
				UAS.Employee.Attributes.Position.Tag,
                UAS.Contacts.Attributes.BusinessPhone.Tag, // Part of the adress description, but now a simple property
				AddressNamedPropertiesHelper.NamedTags[1], // City
				AddressNamedPropertiesHelper.NamedTags[2], // IndexNumber
				AddressNamedPropertiesHelper.NamedTags[3], // Province
				AddressNamedPropertiesHelper.NamedTags[4], // Street
				AddressNamedPropertiesHelper.NamedTags[6], // PostalCode
				AddressNamedPropertiesHelper.NamedTags[7],	// PostalOffice
				AddressNamedPropertiesHelper.NamedTags[8], // Country
                AddressNamedPropertiesHelper.NamedTags[9],	// PostalAdress1
				AddressNamedPropertiesHelper.NamedTags[10],	// PostalAdress2
				AddressNamedPropertiesHelper.NamedTags[11] // PostalAdress3
			});

            for (Int32 nUserIdx = 0; nUserIdx < usersProps.Length; nUserIdx++)
            {
                DS.ObjectProperty[] userProps = usersProps[nUserIdx];
                // A user's row is accepted only when its first property has the display-name type;
                // only the type is compared, not the tag id. A row that fails is dropped whole, so
                // that user gets no employee or postal properties.
                if (null != userProps && userProps[0].PropertyTag.Type == OS.PropertyTags.DisplayName.Type)
                {
                    _AppendProperty(usersOIDs[nUserIdx], userProps);
                    // The indexer makes a repeated OID overwrite its display name, while its
                    // properties are appended to the same list again.
                    _DisplayNames[usersOIDs[nUserIdx]] = userProps[0].Value.GetstrVal();
                }
            }
        }

        /// <summary>
        /// Rewrites tags and values on the entries of the passed array before storing them, so the
        /// stored list holds the mail-user form of each property.
        /// </summary>
        private void _AppendProperty(DS.OID oid, params DS.ObjectProperty[] objectProperty)
        {
            for (int i = 0; i < objectProperty.Length; i++)
            {
                // Category link OIDs (the source object's category) are never copied onto the contact.
                if (objectProperty[i].PropertyTag.Id == DS.ptiObjectCategory.ConstVal)
                    continue;

                // The list is created only when a non-category property arrives, so an OID whose
                // properties are all skipped gets no entry and no contact.
                ObjectPropertyList list = null;
                if (_PropsList.TryGetValue(oid, out list) == false)
                    _PropsList[oid] = list = new ObjectPropertyList();

                // Department holds the OID of another object. That object's display name replaces
                // the value and the tag becomes PR_DEPARTMENT_NAME, so the contact carries
                // readable text instead of a link.
                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, UAS.Employee.Attributes.Department.Tag))
                {
                    DS.OID departmentOID = objectProperty[i].Value.GetoidVal();
                    string text = _Session.ObjectDataManager.GetObjectDisplayName(departmentOID);

                    objectProperty[i].Value.SetstrVal(text);
                    objectProperty[i].PropertyTag = MS.MailUser.Attributes.PR_DEPARTMENT_NAME.Tag;
                }
                // Organization is resolved the same way into PR_COMPANY_NAME, and the position
                // block below does the same into PR_TITLE.
                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, UAS.Employee.Attributes.Organization.Tag))
                {
                    DS.OID companyOID = objectProperty[i].Value.GetoidVal();
                    string text = _Session.ObjectDataManager.GetObjectDisplayName(companyOID);
                    objectProperty[i].PropertyTag = MS.MailUser.Attributes.PR_COMPANY_NAME.Tag;
                    objectProperty[i].Value.SetstrVal(text);
                }
                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, UAS.Employee.Attributes.Position.Tag))
                {
                    DS.OID companyOID = objectProperty[i].Value.GetoidVal();
                    string text = _Session.ObjectDataManager.GetObjectDisplayName(companyOID);
                    objectProperty[i].PropertyTag = MS.MailUser.Attributes.PR_TITLE.Tag;
                    objectProperty[i].Value.SetstrVal(text);
                }
                // A multi-valued phone collapses to its first number. With a null or empty array
                // the value is left as it is, but the tag still changes to
                // PR_OFFICE_TELEPHONE_NUMBER.
                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, UAS.Contacts.Attributes.BusinessPhone.Tag))
                {
                    string[] phones = objectProperty[i].Value.GetMVstrVal();
                    if (phones != null && phones.Length > 0)
                        objectProperty[i].Value.SetstrVal(phones[0]);
                    objectProperty[i].PropertyTag = MS.MailUser.Attributes.PR_OFFICE_TELEPHONE_NUMBER.Tag;
                }

                // The property is stored first, under its possibly rewritten tag. The else-if
                // chain below then adds a second property with the same string under a standard
                // UserAddress tag for six of the named address tags, so a city value is kept both
                // as the named property and as PR_LOCALITY. The other requested named tags are
                // stored only under their own tag.
                list.Add(objectProperty[i]);

                #region address properties setup

                // Setup some of the address properties. The other (email related) we must get from separate call
                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[1])) // City
                    list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_LOCALITY.Tag));
                else
                    if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[2])) // IndexNumber
                        list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_POSTAL_CODE.Tag));
                    else
                        if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[3])) // Province
                            list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag));
                        else
                            if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[4])) // Street
                                list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_STREET_ADDRESS.Tag));
                            else
                                if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[8])) // Country
                                    list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_COUNTRY.Tag));
                                else
                                    if (DS.TPropertyTagExtensions.IsEquals(objectProperty[i].PropertyTag, AddressNamedPropertiesHelper.NamedTags[10])) // PostalAdress2
                                        list.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(objectProperty[i].Value.GetstrVal(), MS.UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag));

                #endregion /////////////////////////////
            }
        }

        #endregion ////////////////////////////

        #region Create Mapped Contacts

        /// <summary>
        /// Save the users properties as contacts in the specified folder
        /// </summary>
        /// <param name="destinationFolder"></param>
        public void Save(DS.OID destinationFolder)
        {
            // This returns at once when Load was never called or when every property was skipped.
            if (_PropsList.Count == 0)
                return;

            // MAPI_CREATE asks for an ID for the file-under named property, so one is created if
            // it does not exist yet. Only the first returned tag is used, and its type is taken
            // from the named property definition.
            DS.TPropertyTag[] property = _Session.MessagingManager.MAPIMessaging.GetIDsFromNames(Dravodor.JalmeZo.ApplicationServer.Messaging.GetIDsFromNamesFlags.MAPI_CREATE, new MAPINameID[]{
				MS.MailUser.NamedProperties.PidLidFileUnder.MAPIName});

            // The tag stays at its default when resolution returns null, and the IsEmpty check
            // below then leaves file-under off every contact.
            DS.TPropertyTag pidLidFileUnder = new DS.TPropertyTag();
            if (property != null)
            {
                pidLidFileUnder = property[0];
                pidLidFileUnder.Type = MS.MailUser.NamedProperties.PidLidFileUnder.Type;
            }

            // Three parallel lists hold one entry per collected OID at the same index: the
            // destination folder, the container property to create in, and the contact's
            // properties.
            List<DS.OID> parentOIDList = new List<DS.OID>();
            List<DS.TPropertyTag> contentPropList = new List<DS.TPropertyTag>();
            List<DS.ObjectProperty[]> propsList = new List<DS.ObjectProperty[]>();
            foreach (KeyValuePair<DS.OID, ObjectPropertyList> pair in _PropsList)
            {
                // Every contact goes into PR_CONTAINER_CONTENTS of the same folder.
                parentOIDList.Add(destinationFolder);
                contentPropList.Add(MS.MessagesFolder.PR_CONTAINER_CONTENTS);

                // Setup additional properties
                pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(MS.MailUser.CategoryOID, OS.PropertyTags.ObjectCategoryOID));
                // Together with the category OID added above and the object type added below, this
                // marks the created item as a contact of mail-user type.
                pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create("IPM.Contact", MS.Message.PR_MESSAGE_CLASS));
                pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create((Int32)Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectType.MailUser, MS.Object.Attributes.PR_OBJECT_TYPE.Tag));

                string displayName;
                // Normalized subject, subject and file-under all receive the same display name, so
                // the contact shows one identical text in each place.
                if (_DisplayNames.TryGetValue(pair.Key, out displayName))
                {
                    pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayName, MS.Message.PR_NORMALIZED_SUBJECT));
                    pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayName, MS.Message.PR_SUBJECT));
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(pidLidFileUnder) == false)
                        pair.Value.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(displayName, pidLidFileUnder));
                }

                // The fixed properties were added to the stored list itself before it is copied to
                // an array here.
                propsList.Add(pair.Value.ToArray());
            }

            // Create contacts in the destination folder
            _Session.ObjectDataManager.CreateObjects(parentOIDList.ToArray(), contentPropList.ToArray(), propsList.ToArray());
        }

        #endregion ////////////////////////

        /// <summary>
        /// Holds the email address and email address type pair
        /// </summary>
        private class MailAddressHolder
        {
            /// <summary>
            /// Constructor. Prepare the object
            /// </summary>
            /// <param name="props"></param>
            public MailAddressHolder(DS.ObjectProperty[] props)
            {
                // Scans every property. When a tag occurs more than once the last value wins, and
                // a missing tag leaves its property null.
                for (int i = 0; i < props.Length; i++)
                {
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(props[i].PropertyTag, MS.Address.PR_EMAIL_ADDRESS))
                        this.Address = props[i].Value.GetstrVal();
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(props[i].PropertyTag, MS.Address.PR_ADDR_TYPE))
                        this.AddressType = props[i].Value.GetstrVal();
                }
            }

            /// <summary>
            /// Email address
            /// </summary>
            public string Address { get; set; }

            /// <summary>
            /// Email address' type
            /// </summary>
            public string AddressType { get; set; }
        }

        /// <summary>
        /// Holds the info about the object's business card type user addresses
        /// </summary>
        private class UserAddressesDescriptor
        {
            public UserAddressesDescriptor()
            {
                // Unspecified is the value that IsDefaultAddressEmpty compares against to mean no
                // default address.
                DefaultAddress = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }

            public Boolean IsDefaultAddressEmpty { get { return (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(DefaultAddress, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified)); } }
            /// <summary>
            /// Only null counts as empty here; an empty array does not.
            /// </summary>
            public Boolean IsAddressesEmpty { get { return (Addresses == null); } }

            /// <summary>
            /// True only when both the default address and the address list are empty.
            /// </summary>
            public Boolean IsEmpty { get { return (IsDefaultAddressEmpty && IsAddressesEmpty); } }

            public DS.OID DefaultAddress { get; set; }
            public DS.OID[] Addresses { get; set; }
        }
    }


}
