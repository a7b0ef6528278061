/*
 * Reads, adds and removes address entries in the user's Contacts and Suggested Contacts special
 * folders through the session. Both read properties resolve the folder OID and pass it to
 * _GetContactsInFolder, which lists the folder's children sorted by modification time, keeps at
 * most the first 200 and converts them to address descriptions. AddContacts creates a mail user
 * object in the suggested folder for each description that has no OID, writes the new OID back
 * into that description, saves the addresses through a helper, and then tries to mark the new
 * objects as read. DeleteContact removes children from the suggested folder by OID, and
 * GetAddressDescription2 turns base descriptions into AddressDescription2 entries.
 */
using System;
using System.Collections.Generic;
using DescriptionHelper = Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using String = System.String;


namespace Dravodor.JalmeZo.ObjectModel.Data.Messaging.SuggestedContacts
{
	/// <summary>
	/// Содержит методы для работы с предполагаемыми контактами.
	/// </summary>
	public class SuggestedContactsHelper
	{
        private IJalmeZoSession _Session;

		/// <summary>
		/// Инициализирует новый экземпляр помошника для работы с предполагаемыми адресами.
		/// </summary>
		/// <param name="session">Текущая сессия.</param>
		public SuggestedContactsHelper(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Returns null, not an empty array, when the folder has no children.
        /// </summary>
        private DescriptionHelper[] _GetContactsInFolder(DS.OID folderOID)
        {
            DS.SortOrderSet sortSet = new DS.SortOrderSet();
            sortSet.SortOrders = new DS.SortOrder[1];
            // Only the first 200 children in this sort order are kept, so the sort decides which
            // contacts are returned.
            sortSet.SortOrders[0].Order = 1;
            sortSet.SortOrders[0].SortProperty.SetPropertyTag(global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime);
            DS.OID[] contacts = _Session.ObjectDataManager.GetChildren(new DS.OID[] { folderOID }, new DS.TPropertyTag[] { SuggestedContactsFolder.Attributes.Contacts.Tag }, new DS.TableRestriction(), sortSet);
            if (contacts == null || contacts.Length == 0)
                return null;

            DS.OID[] contactOIDs = null;
            // e.g. 350 children give the first 200 OIDs; 150 children are used as they are.
            if (contacts.Length > 200)
            {
                List<DS.OID> lst = new List<DS.OID>();
                for (int i = 0; i < 200; i++)
                    lst.Add(contacts[i]);

                contactOIDs = lst.ToArray();
            }
            else
                contactOIDs = contacts;

            AddressDescription[] contactDescriptions = _Session.MessagingManager.GetAddressDescriptions(contactOIDs);
            List<DescriptionHelper> result = new List<DescriptionHelper>();
            // Descriptions that are not AddressDescription2 are dropped, so the result can be
            // shorter than contactOIDs.
            foreach (AddressDescription description in contactDescriptions)
            {
                DescriptionHelper helper = description as DescriptionHelper;
                if (helper == null)
                    continue;

                result.Add(helper);
            }

            return result.ToArray();
        }

		/// <summary>
        /// Возвращает предполагаемые контакты для текущего пользователя.
		/// </summary>
		public DescriptionHelper[] SuggestedContacts
		{
            get
            {
                DS.OID suggestedContactsFolderOID = _Session.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts);
                // A missing folder returns null, the same as an empty folder.
                if (suggestedContactsFolderOID.IsEmptyOrUnspecified())
                    return null;

                return _GetContactsInFolder(suggestedContactsFolderOID);
            }
		}

      	/// <summary>
        /// Возвращает все контакты пользователя.
        /// </summary>
        public DescriptionHelper[] Contacts
        {
            get
            {
                DS.OID contactsFolderOID = _Session.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);
                if (contactsFolderOID.IsEmptyOrUnspecified())
                    return null;

                return _GetContactsInFolder(contactsFolderOID);
            }
        }

        /// <summary>
        /// Добавляет указанные адреса в список предполагаемых контактов для текущего пользователя.
        /// </summary>
        /// <param name="contactsInfo">Описывает добавляемые адреса.</param>
        /// <returns>
        /// Список адресов которые действительно были добавлены.
        /// Добавляются только адреса, у которых не задан OID объекта.
        /// </returns>
        public DescriptionHelper[] AddContacts(params DescriptionHelper[] contactsInfo)
        {
            // Null or empty input returns null rather than an empty array.
            if (contactsInfo == null || contactsInfo.Length == 0)
                return null;

            DS.OID suggestedContactsFolderOID = _Session.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts);
            if (suggestedContactsFolderOID.IsEmptyOrUnspecified())
                return null;

            List<DS.OID> parentContainers = new List<DS.OID>();
            List<DS.TPropertyTag> propTags = new List<DS.TPropertyTag>();
            List<DS.ObjectProperty[]> props = new List<DS.ObjectProperty[]>();
            List<DescriptionHelper> suggested = new List<DescriptionHelper>();
            for (int dsInfoIndex = 0; dsInfoIndex < contactsInfo.Length; dsInfoIndex++)
            {
                // Entries that already have an OID are skipped and do not appear in the returned
                // array; the four lists filled here stay aligned index for index with suggested.
                if (contactsInfo[dsInfoIndex].ObjectOID.IsEmptyOrUnspecified())
                {
                    suggested.Add(contactsInfo[dsInfoIndex]);
                    parentContainers.Add(suggestedContactsFolderOID);
                    propTags.Add(SuggestedContactsFolder.Attributes.Contacts.Tag);
                    // Each new object gets the mail-user category plus display name, email address
                    // and address type.
                    props.Add(new DS.ObjectProperty[] {
                        ObjectPropertyBuilder.Create(MailUser.Category.OID, global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                        ObjectPropertyBuilder.Create(contactsInfo[dsInfoIndex].Name, Address.PR_DISPLAY_NAME),
                        ObjectPropertyBuilder.Create(contactsInfo[dsInfoIndex].Address, Address.PR_EMAIL_ADDRESS),
                        ObjectPropertyBuilder.Create(contactsInfo[dsInfoIndex].Type, Address.PR_ADDR_TYPE)
                    });
                }
            }

            if (suggested.Count > 0)
            {

                Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper helper = new Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts.MailAddressesHelper(_Session.Session);
                // Sized to the number of new contacts before Address0 is filled by index.
                helper.Initialize(suggested.Count);
                List<DS.OID> newObjects = new List<DS.OID>();
                for (Int32 i = 0; i < suggested.Count; i++)
                {
                    helper.Address0[i] = suggested[i];
                    // The caller's description is changed: its ObjectOID becomes the new object's
                    // OID, so passing the same instance to AddContacts again skips it.
                    suggested[i].ObjectOID = _Session.ObjectDataManager.CreateObject(parentContainers[i], propTags[i], props[i]);

                    newObjects.Add(suggested[i].ObjectOID);
                }

                // Saved in one call, only after every object has been created.
                helper.Save(newObjects.ToArray());

                // Any failure while marking the objects read is swallowed; the contacts stay
                // created and are still returned.
                try
                {
                    System.Collections.Generic.List<DS.OID> objectsToSet = new List<DS.OID>(newObjects.Count);
                    System.Collections.Generic.List<DS.ObjectProperty[]> objectsProps = new List<DS.ObjectProperty[]>(newObjects.Count);
                    // A single property instance is shared by every object's property array.
                    DS.ObjectProperty prop = new DS.ObjectProperty();
                    prop.PropertyTag = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
                    prop.Value.SetbVal(true);

                    //Попробуем определить этот объёкт как прочитанный.
                    for (Int32 i = 0; i < newObjects.Count; i++)
                    {
                        objectsProps.Add(new DS.ObjectProperty[] { prop });
                        objectsToSet.Add(newObjects[i]);
                    }

                    if (objectsToSet.Count > 0)
                        _Session.ObjectDataManager.SetProperties(objectsToSet.ToArray(), objectsProps.ToArray());
                }
                catch
                {
                }
            }

            return suggested.ToArray();
        }

        /// <summary>
        /// Treats a contact as new unless some existing entry has an equal OID or the same address
        /// ignoring case, e.g. "A@x" matches "a@x"; a null or empty list means every contact is
        /// new.
        /// </summary>
        private static Boolean _IsNewContact(DescriptionHelper contactInfo, DescriptionHelper[] suggestedContacts)
        {
            if (suggestedContacts == null || suggestedContacts.Length == 0)
                return true;

            foreach (DescriptionHelper suggested in suggestedContacts)
            {
                if (DS.OIDExtensions.IsEquals(suggested.ObjectOID, contactInfo.ObjectOID))
                    return false;

                if (String.Compare(contactInfo.Address, suggested.Address, true) == 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Удаляет указанные адреса из списка предполагаемых контактов для текущего пользователя.
        /// </summary>
        /// <param name="contactsInfo">Описывает удаляемые адреса.</param>
        public void DeleteContact(params DescriptionHelper[] contactsInfo)
        {
            if (contactsInfo == null || contactsInfo.Length == 0)
                return;

            DS.OID suggestedContactsFolderOID = _Session.GetSpecialMessagingFolder(SpecialMessagingFolder.SuggestedContacts);
            if (suggestedContactsFolderOID.IsEmptyOrUnspecified())
                return;

            List<DS.OID> contactOIDs = new List<DS.OID>();
            foreach (DescriptionHelper item in contactsInfo)
            {
                // Entries without an OID are ignored; removal only affects the suggested folder's
                // contacts property.
                if (!item.ObjectOID.IsEmptyOrUnspecified())
                    contactOIDs.Add(item.ObjectOID);
            }

            if (contactOIDs.Count > 0)
                _Session.ObjectDataManager.RemoveChildren(suggestedContactsFolderOID, SuggestedContactsFolder.Attributes.Contacts.Tag, contactOIDs.ToArray());		
        }

		/// <summary>
		/// Возвращает список AddressDescription2 для указанного массива AddressDescription.
		/// </summary>
		/// <param name="addressesToAdd">Сюда будут добавлены необходимые AddressDescription2.</param>
		/// <param name="addressDescription">Массив AddressDescription.</param>
		public void GetAddressDescription2(List<DescriptionHelper> addressesToAdd, params AddressDescription[] addressDescription)
		{
			if (addressDescription == null || addressDescription.Length == 0)
				return;

			for (Int32 i = 0; i < addressDescription.Length; i++)
			{
				// Null entries are skipped without adding anything.
				if (addressDescription[i] != null)
				{
					AddressDescription2 description = addressDescription[i] as AddressDescription2;
					// An existing AddressDescription2 is added as the same instance; any other
					// type is copied with an empty OID, so a later AddContacts call would create
					// an object for it.
					if(description == null)
					{
						description = new AddressDescription2() { Address = addressDescription[i].Address, 
																  Name = addressDescription[i].Name,
																  Type = addressDescription[i].Type,
																  ObjectOID = OIDConverter.Empty
						};
					}
					addressesToAdd.Add(description);
				}
			}
		}
			}
}
