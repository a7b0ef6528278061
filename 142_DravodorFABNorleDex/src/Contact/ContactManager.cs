/*
 * Writes FAB records to the server as contact objects inside an address book and reads back a
 * compact summary of them. AddContacts and UpdateContacts turn each record into a list of
 * properties to set and a list of tags to clear through _PrepareObjectProperties, then send all
 * contacts in one batched call. AddContacts also returns, for each record, the new OID, first
 * address, record hash and department location string. The record hash is stored on the contact as
 * an invariant-culture string, so LoadAllContactSimpleData can read it back for comparison with a
 * fresh record's hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.FAB.NorleDex.Schema.Contact.Attributes;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts;
using System.Globalization;

namespace Dravodor.FAB.NorleDex.Contact
{
   internal class ContactManager : IContactManager
   {
      /// <summary>
      /// Named-property helper handed to MailAddressesHelper when address properties are built.
      /// </summary>
      readonly EmailAddressNamedPropertiesHelper _AddressNamedPropertiesHelper;
      /// <summary>
      /// Supplies the named tags of the work address fields; indexes 0 to 3, 5 and 6 are used
      /// below.
      /// </summary>
      readonly WorkAddressTagsHelper _WorkAddressTagsHelper;
      /// <summary>
      /// Менеджер по работе с объектами.
      /// </summary>
      readonly Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
      /// <summary>
      /// Category OID written on every new contact.
      /// </summary>
      DS.OID _ContactCategoryID;

      /// <summary>
      /// The session supplies the object manager and both helpers and must be non-null; the
      /// category must not be empty or unspecified.
      /// </summary>
      public ContactManager(Dravodor.JalmeZo.ApplicationServer.ISession session, DS.OID contactCategoryID)
      {
         if (session == null)
         {
            throw new ArgumentNullException("session");
         }
         _Obj = session.ObjectDataManager;
         _AddressNamedPropertiesHelper = new EmailAddressNamedPropertiesHelper(session);
         _WorkAddressTagsHelper = new WorkAddressTagsHelper(session);
         if (DS.OIDExtensions.IsEmptyOrUnspecified(contactCategoryID))
         {
            throw new ArgumentException("contactCategoryID.IsEmptyOrUnspecified", "contactCategoryID");
         }
         _ContactCategoryID = contactCategoryID;
      }

      /// <summary>
      /// Добавить контакты в выбранную адрессную книгу.
      /// </summary>
      public ContactSimpleData[] AddContacts(DS.OID addressBookOID,
         params Dravodor.FAB.Management.Record[] records)
      {
         // An empty batch is rejected, so the server call below always gets at least one object.
         if (records == null || records.Length == 0)
         {
            throw new ArgumentNullException("records");
         }

         List<DS.OID> contactOIDList = new List<DS.OID>();
         List<DS.ObjectProperty[]> contactDataList = new List<DS.ObjectProperty[]>();
         List<DS.OID> destinationFolderOIDList = new List<DS.OID>();
         List<DS.TPropertyTag> foldersAttributesList = new List<DS.TPropertyTag>();
         // The four lists are filled in step, so index i describes record i: the destination book,
         // the contacts attribute, a fresh OID and its properties.
         for (int i = 0; i < records.Length; i++)
         {
            List<DS.ObjectProperty> objProperties = new List<DS.ObjectProperty>();
            objProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_ContactCategoryID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            DS.ObjectProperty[] properties;
            DS.TPropertyTag[] removeSrc;
            // The tags to clear are not used here; only the set list goes into the new object.
            _PrepareObjectProperties(records[i], out properties, out removeSrc);
            if (properties.Length != 0)
            {
               objProperties.AddRange(properties);
            }


            destinationFolderOIDList.Add(addressBookOID);
            foldersAttributesList.Add(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Contacts.Tag);
            // The OID is generated here from the book's _base value before creation, so it can be
            // returned without another query.
            contactOIDList.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(addressBookOID._base));
            contactDataList.Add(objProperties.ToArray());
         }
         // One call creates every contact, and the OIDs in the result below come from the list
         // passed here.
         _Obj.CreateObjectsWithOID(destinationFolderOIDList.ToArray(), foldersAttributesList.ToArray(), contactOIDList.ToArray(), contactDataList.ToArray());
         
         List<ContactSimpleData> result = new List<ContactSimpleData>();
         for (int i = 0; i < records.Length; i++)
         {
            // HashData is the same record hash that _PrepareObjectProperties stored as a string,
            // so it matches what LoadContactsSimpleData parses back.
            result.Add(new ContactSimpleData(){ContactOID = contactOIDList[i], 
               EmailAddress = records[i].Addresses == null ? String.Empty : records[i].Addresses[0], 
               HashData = records[i].GetHashCode(),
               DepartmentLocationString = records[i].DepartmentLocationString});
         }
         return result.ToArray();
      }

      /// <summary>
      /// Removes the given contacts from the book's contacts attribute in one call; an empty list
      /// is rejected.
      /// </summary>
      public void RemoveContacts(DS.OID addressBookOID,
         params DS.OID[] contactsOIDs)
      {
         if (contactsOIDs == null || contactsOIDs.Length == 0)
         {
            throw new ArgumentNullException("contactsOIDs");
         }

         _Obj.RemoveChildren2(new DS.OID[] { addressBookOID }, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Contacts.Tag, new DS.OID[][] { contactsOIDs });
      }

      public void UpdateContacts(ContactSimpleData[] contacts, Dravodor.FAB.Management.Record[] records)
      {
         if (contacts == null || contacts.Length == 0)
         {
            throw new ArgumentNullException("contacts");
         }
         if (records == null || records.Length == 0)
         {
            throw new ArgumentNullException("records");
         }
         // contacts[i] is the existing contact for records[i], so both arrays must be the same
         // length and in the same order.
         if (contacts.Length != records.Length)
         {
            throw new ArgumentException("contacts.Length != recordsSource.Length");
         }

         List<DS.OID> oids = new List<DS.OID>();
         List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();
         List<DS.OID> oidsPropertiesToRemove = new List<DS.OID>();
         List<DS.TPropertyTag[]> tagsPropertiesToRemove = new List<DS.TPropertyTag[]>();
         for (int i = 0; i < contacts.Length; i++)
         {
            Dravodor.FAB.Management.Record origRecord = records[i];
            ContactSimpleData contact = contacts[i];

            DS.ObjectProperty[] contactProperties;
            DS.TPropertyTag[] propertyTagsToRemove;
            _PrepareObjectProperties(origRecord, out contactProperties, out propertyTagsToRemove);
            // The hash property is always present, so every contact ends up in the set batch; only
            // contacts with tags to clear enter the delete batch.
            if (contactProperties.Length != 0)
            {
               oids.Add(contact.ContactOID);
               properties.Add(contactProperties);
            }
            if (propertyTagsToRemove.Length != 0)
            {
               oidsPropertiesToRemove.Add(contact.ContactOID);
               tagsPropertiesToRemove.Add(propertyTagsToRemove);
            }
         }
         // Values are set before stale tags are deleted, and each call is skipped when its batch
         // is empty.
         if (oids.Count != 0)
         {
            _Obj.SetProperties(oids.ToArray(), properties.ToArray());
         }
         if (oidsPropertiesToRemove.Count != 0)
         {
            _Obj.DeleteProperties(oidsPropertiesToRemove.ToArray(), tagsPropertiesToRemove.ToArray());
         }
      }

      /// <summary>
      /// Подготовить свойства контакта.
      /// Вычисляются те поля, которые не нужно записывать и нужно удалить в объекте.
      /// </summary>
      private void _PrepareObjectProperties(Dravodor.FAB.Management.Record record,
         out DS.ObjectProperty[] properties, out DS.TPropertyTag[] tagsToRemove)
      {
         if (record == null)
         {
            throw new ArgumentNullException("record");
         }
         // Each field goes to the properties list when it has a value, or to the tags-to-clear
         // list when it is null or empty, so an update also erases fields the record no longer
         // has.
         List<DS.ObjectProperty> objProperties = new List<DS.ObjectProperty>();
         List<DS.TPropertyTag> tagsToRemoveList = new List<DS.TPropertyTag>();
         // Hascode
         objProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(record.GetHashCode().ToString(CultureInfo.InvariantCulture), Schema.Contact.Attributes.Hashcode.Tag));
         // FullName
         _CreateObjectProperty(record.DisplayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
            objProperties, tagsToRemoveList);
         // The display name is written to three tags: display name, normalized subject and
         // subject.
         _CreateObjectProperty(record.DisplayName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_NORMALIZED_SUBJECT,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.DisplayName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT,
            objProperties, tagsToRemoveList);
         // Comments
         _CreateObjectProperty(record.Comment, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_COMMENT.Tag,
            objProperties, tagsToRemoveList);
         // Email and type
         if (record.Addresses != null && record.AddressTypes != null)
         {
            // The helper is set up for one contact at index 0, named after the record's display
            // name or an empty string.
            MailAddressesHelper helper = new MailAddressesHelper(_AddressNamedPropertiesHelper);
            helper.Initialize(1);
            helper.DisplayName[0] = record.DisplayName != null ? record.DisplayName : String.Empty;
            helper.AppendAddress(0, record.Addresses[0], record.AddressTypes[0]);
            // Extra addresses are added only when both arrays are equally long; otherwise only the
            // first is used. For example, 3 addresses with 2 types give one address.
            if (record.Addresses.Length > 1 && record.Addresses.Length == record.AddressTypes.Length)
            {
               for (int i = 1; i < record.Addresses.Length; i++)
               {
                  helper.AppendAddress(0, record.Addresses[i], record.AddressTypes[i]);
               }
            }
            DS.TPropertyTag[][] removeSrc;
            // PrepareProperties returns arrays per contact, so [0] holds this record's properties;
            // its tags to clear are merged below.
            objProperties.AddRange(helper.PrepareProperties(out removeSrc)[0]);
            // The first address type and address are also written directly to the address type and
            // email address tags.
            _CreateObjectProperty(record.AddressTypes[0], Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE,
            objProperties, tagsToRemoveList);
            _CreateObjectProperty(record.Addresses[0], Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS,
            objProperties, tagsToRemoveList);
            if (removeSrc[0].Length != 0)
            {
               tagsToRemoveList.AddRange(removeSrc[0]);
            }
         }
         // Telephone
         _CreateObjectProperty(record.Telephone, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_OFFICE_TELEPHONE_NUMBER.Tag,
            objProperties, tagsToRemoveList);
         // Company
         _CreateObjectProperty(record.Company, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_COMPANY_NAME.Tag,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.DepartmentLocationString, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.DepartmentLocationString.Tag,
            objProperties, tagsToRemoveList);
         // Department
         _CreateObjectProperty(record.Department, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_DEPARTMENT_NAME.Tag,
            objProperties, tagsToRemoveList);
         // Title
         _CreateObjectProperty(record.Title, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_TITLE.Tag,
            objProperties, tagsToRemoveList);
         // Room
         _CreateObjectProperty(record.Room, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_OFFICE_LOCATION.Tag,
            objProperties, tagsToRemoveList);
         // SurName
         _CreateObjectProperty(record.SurName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_SURNAME.Tag,
            objProperties, tagsToRemoveList);
         // GivenName
         _CreateObjectProperty(record.GivenName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_GIVEN_NAME.Tag,
            objProperties, tagsToRemoveList);
         // City
         _CreateObjectProperty(record.City, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_LOCALITY.Tag,
            objProperties, tagsToRemoveList);
         // Each work address field is written twice: once to the standard user address tag and
         // once to the matching named tag from the helper.
         _CreateObjectProperty(record.City, _WorkAddressTagsHelper.NamedTags[0],
            objProperties, tagsToRemoveList);
         // State
         _CreateObjectProperty(record.StateOrProvince, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_STATE_OR_PROVINCE.Tag,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.StateOrProvince, _WorkAddressTagsHelper.NamedTags[1],
            objProperties, tagsToRemoveList);
         // Country
         _CreateObjectProperty(record.Country, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_COUNTRY.Tag,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.Country, _WorkAddressTagsHelper.NamedTags[2],
            objProperties, tagsToRemoveList);
         // Postal Code
         _CreateObjectProperty(record.PostalCode, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_POSTAL_CODE.Tag,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.PostalCode, _WorkAddressTagsHelper.NamedTags[3],
            objProperties, tagsToRemoveList);
         // Street
         _CreateObjectProperty(record.PostalAddress, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress.Attributes.PR_POSTAL_ADDRESS.Tag,
            objProperties, tagsToRemoveList);
         _CreateObjectProperty(record.PostalAddress, _WorkAddressTagsHelper.NamedTags[5],
            objProperties, tagsToRemoveList);
         // Address Type
         if (!String.IsNullOrEmpty(record.PostalAddress))
         {
            // A fixed value of 2 goes to named tag 6 whenever a postal address exists; with no
            // postal address that tag is cleared instead.
            objProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(2, _WorkAddressTagsHelper.NamedTags[6]));
         }
         else
         {
            tagsToRemoveList.Add(_WorkAddressTagsHelper.NamedTags[6]);
         }
         // Assistant
         _CreateObjectProperty(record.Assistant, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.PR_ASSISTANT.Tag,
            objProperties, tagsToRemoveList);
         // EncryptProviderIDs
         _CreateObjectProperty(record.EncryptProviderIDs, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.EncryptionProviders.Tag,
            objProperties, tagsToRemoveList);
         // EncryptCertificatesIDs
         _CreateObjectProperty(record.EncryptCertificatesIDs, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.EncryptionCertificatesIDs.Tag,
            objProperties, tagsToRemoveList);
         // DelegatedAddresses
         _CreateObjectProperty(record.DelegatedAddresses, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Attributes.DelegateAddreses.Tag,
            objProperties, tagsToRemoveList);
         // Both outputs are always non-null arrays, and properties is never empty because the hash
         // is always added.
         properties = objProperties.ToArray();
         tagsToRemove = tagsToRemoveList.ToArray();
      }

      /// <summary>
      /// Создание свойства объекта, при условии что значение не пустое.
      /// </summary>
      /// <param name="value">Значение</param>
      /// <param name="tag">Атрибут.</param>
      /// <param name="properties">Список свойств объектов</param>
      private void _CreateObjectProperty(string[] value, DS.TPropertyTag tag, List<DS.ObjectProperty> properties,
         List<DS.TPropertyTag> tagsToRemoveList)
      {
         // Array overload: a null or empty array clears the tag instead of writing it.
         if (value != null && value.Length != 0)
         {
            properties.Add(ObjectPropertyBuilder.Create(value, tag));
         }
         else
         {
            tagsToRemoveList.Add(tag);
         }
      }
      /// <summary>
      /// Создание свойства объекта, при условии что значение не пустое.
      /// </summary>
      /// <param name="value">Значение</param>
      /// <param name="tag">Атрибут.</param>
      /// <param name="properties">Список свойств объектов</param>
      private void _CreateObjectProperty(string value, DS.TPropertyTag tag, List<DS.ObjectProperty> properties,
         List<DS.TPropertyTag> tagsToRemoveList)
      {
         // String overload: null and empty strings both clear the tag.
         if (!String.IsNullOrEmpty(value))
         {
            properties.Add(ObjectPropertyBuilder.Create(value, tag));
         }
         else
         {
            tagsToRemoveList.Add(tag);
         }
      }

      /// <summary>
      /// Загрузить все упрощённые данные по контакту из папки.
      /// </summary>
      public ContactSimpleData[] LoadAllContactSimpleData(DS.OID addressBookOID)
      {
         if (DS.OIDExtensions.IsEmptyOrUnspecified(addressBookOID))
         {
            // An empty or unspecified book OID yields an empty array without a server call.
            return new ContactSimpleData[0];
         }
         DS.OID[] foldersToLoad = _Obj.GetChildren(addressBookOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Contacts.Tag);
         // Returning here also keeps LoadContactsSimpleData from being called with no OIDs, which
         // it rejects.
         if (foldersToLoad.Length == 0)
         {
            return new ContactSimpleData[0];
         }
         return ContactSimpleData.LoadContactsSimpleData(_Obj, foldersToLoad);
      }
   }
}
