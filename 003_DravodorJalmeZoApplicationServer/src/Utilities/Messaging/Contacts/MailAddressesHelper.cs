/*
 * Keeps up to four e-mail addresses for each object in a set, in four parallel slot arrays plus a
 * display-name array, all indexed by the object's position. Load sizes the arrays to the given
 * OIDs and fills them from the properties listed by EmailAddressNamedPropertiesHelper.NamedTags.
 * If those are missing, it falls back to the standard address properties or to the object's
 * category. Callers can then read, enumerate or append addresses, and PrepareProperties or Save
 * turns the first three slots back into properties to write and tags to delete. Save expects the
 * same OIDs, in the same order, as the positions the slots were filled for.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts
{
    public class MailAddressesHelper
    {
        /// <summary>
        /// Callback for EnumerateNotEmptyAddresses; returning false stops the enumeration.
        /// </summary>
        public delegate bool AddressEnumerator(AddressDescription ad);

        /// <summary>
        /// The arrays start at length zero, so they are not null after construction.
        /// </summary>
        public MailAddressesHelper(ISession session)
        {
            Initialize(0);

            Session = session;

            _AddressNamedPropertiesHelper = new EmailAddressNamedPropertiesHelper(Session);
        }

        /// <summary>
        /// Shares the given helper and takes its session instead of creating a new helper.
        /// </summary>
        public MailAddressesHelper(EmailAddressNamedPropertiesHelper addressNamedPropertiesHelper)
        {
            Initialize(0);

            Session = addressNamedPropertiesHelper.Session;

            _AddressNamedPropertiesHelper = addressNamedPropertiesHelper;
        }

        public ISession Session { get; private set; }

        /// <summary>
        /// Load, _AppendAddress, PrepareProperties and _AppendOther all address these tags by fixed
        /// index, so their order must not change.
        /// </summary>
        public DS.TPropertyTag[] NamedTags
        {
            get { return _AddressNamedPropertiesHelper.NamedTags; }
        }

        /// <summary>
        ///     Поэлементно перебрать адреса не равные null, с непустыми адресом и типом
        /// </summary>
        /// <param name="addressIndex">Номер перебираемого массива</param>
        /// <param name="addressEnumerator">Перечислитель адресов</param>
        public void EnumerateNotEmptyAddresses(int addressIndex, AddressEnumerator addressEnumerator)
        {
            // Slots are visited in order 0 to 3, skipping null entries and entries with an empty
            // address or type; addressIndex must lie within the arrays' length.
            if (addressEnumerator == null)
                throw new ArgumentNullException("addressEnumerator");
            if ((Address0[addressIndex] != null) && (!string.IsNullOrEmpty(Address0[addressIndex].Address)) && (!string.IsNullOrEmpty(Address0[addressIndex].Type)))
                if (!addressEnumerator(Address0[addressIndex]))
                    return;
            if ((Address1[addressIndex] != null) && (!string.IsNullOrEmpty(Address1[addressIndex].Address)) && (!string.IsNullOrEmpty(Address1[addressIndex].Type)))
                if (!addressEnumerator(Address1[addressIndex]))
                    return;
            if ((Address2[addressIndex] != null) && (!string.IsNullOrEmpty(Address2[addressIndex].Address)) && (!string.IsNullOrEmpty(Address2[addressIndex].Type)))
                if (!addressEnumerator(Address2[addressIndex]))
                    return;
            if ((Address3[addressIndex] != null) && (!string.IsNullOrEmpty(Address3[addressIndex].Address)) && (!string.IsNullOrEmpty(Address3[addressIndex].Type)))
            {
                // This is the last slot, so the callback's result has no effect here.
                addressEnumerator(Address3[addressIndex]);
                return;
            }
        }

        public void Load(params DS.OID[] objectOIDs)
        {
            // Null or no OIDs clears everything to zero-length arrays.
            if ((objectOIDs == null) || (objectOIDs.Length == 0))
            {
                Initialize(0);
                return;
            }
            // Discards any earlier content and creates one empty position per OID.
            Initialize(objectOIDs.Length);

            var namedTags = NamedTags;
            // One batch read, where entry i of the result belongs to objectOIDs[i]; a null entry
            // leaves that object's slots empty.
            var propsArr = Session.ObjectDataManager.GetProperties(objectOIDs, namedTags);
            for (int objectIndex = 0; objectIndex < propsArr.Length; objectIndex++)
                if (propsArr[objectIndex] != null)
                    _AppendAddress(objectIndex, propsArr[objectIndex], objectOIDs[objectIndex]);
        }

        /// <summary>
        ///     Заполнить адреса именованными свойствами объекта
        /// </summary>
        /// <param name="addressIndex">Номер массива для записи</param>
        /// <param name="props">Свойства объекта</param>
        /// <param name="objectOID">OID объекта</param>
        private void _AppendAddress(int addressIndex, DS.ObjectProperty[] props, DS.OID objectOID)
        {
            // The last property is the object's display name. It is stored first so the address
            // branches below can fall back to it.
            int j = props.Length - 1;
            if (props[j].PropertyTag.Type == PropertyTags.DisplayName.Type)
                DisplayName[addressIndex] = props[j].Value.GetstrVal();
            bool namedPropsFundedAddress = false;
            // Indices follow NamedTags: 0 and 1 are the first address and type, 2 and 3 the
            // second, and 4 and 5 the third, while 6, 8 and 10 are read as names and 17 and 18 are
            // the standard address and type. Each pair is used only when both returned tags carry
            // the expected types.
            if ((props[0].PropertyTag.Type == MailUser.NamedProperties.EmailEmailAddress.Type) && (props[1].PropertyTag.Type == MailUser.NamedProperties.EmailAddrType.Type))
            {
                string dn = props[6].PropertyTag.Type == MailUser.NamedProperties.Email1EmailAddressDisplayName.Type ? props[6].Value.GetstrVal() : DisplayName[addressIndex];

                string addrType = props[1].Value.GetstrVal();
                // An empty type is looked up through the address book by address; if the name does
                // not resolve, the type stays empty.
                if (string.IsNullOrEmpty(addrType))
                {
                    AddressDescription ad = null;
                    if (Session.MessagingManager.AddressBook.ResolveName(props[0].Value.GetstrVal(), out ad))
                        addrType = ad.Type;
                }

                // Each found address takes the next free slot, so up to three named addresses land
                // in slots 0, 1 and 2 in order.
                AppendAddress(addressIndex, new AddressDescription2(props[0].Value.GetstrVal(), addrType, dn, objectOID));
                namedPropsFundedAddress = true;
            }
            // The second and third pairs keep their type as stored, without an address-book
            // lookup.
            if ((props[2].PropertyTag.Type == MailUser.NamedProperties.Email2EmailAddress.Type) && (props[3].PropertyTag.Type == MailUser.NamedProperties.Email2AddrType.Type))
            {
                string dn = props[8].PropertyTag.Type == MailUser.NamedProperties.Email1EmailAddressDisplayName.Type ? props[8].Value.GetstrVal() : DisplayName[addressIndex];
                AppendAddress(addressIndex, new AddressDescription2(props[2].Value.GetstrVal(), props[3].Value.GetstrVal(), dn, objectOID));
                namedPropsFundedAddress = true;
            }
            if ((props[4].PropertyTag.Type == MailUser.NamedProperties.Email3EmailAddress.Type) && (props[5].PropertyTag.Type == MailUser.NamedProperties.Email3AddrType.Type))
            {
                string dn = props[10].PropertyTag.Type == MailUser.NamedProperties.Email1EmailAddressDisplayName.Type ? props[10].Value.GetstrVal() : DisplayName[addressIndex];
                AppendAddress(addressIndex, new AddressDescription2(props[4].Value.GetstrVal(), props[5].Value.GetstrVal(), dn, objectOID));
                namedPropsFundedAddress = true;
            }
            // The standard address properties are consulted only when no named pair was found.
            if (namedPropsFundedAddress == false)
            {
                if ((props[17].PropertyTag.Type == Address.PR_EMAIL_ADDRESS.Type) && (props[18].PropertyTag.Type == Address.PR_ADDR_TYPE.Type))
                {
                    // Without a display name, the address itself serves as the name.
                    string dn = string.IsNullOrEmpty(DisplayName[addressIndex]) ? props[17].Value.GetstrVal() : DisplayName[addressIndex];
                    AppendAddress(addressIndex, new AddressDescription2(props[17].Value.GetstrVal(), props[18].Value.GetstrVal(), dn, objectOID));
                }
                else
                {
                    // With no usable address property, the object's category decides the entry.
                    var tmpProps = Session.ObjectDataManager.GetProperties(objectOID, PropertyTags.ObjectCategoryOID, PropertyTags.DisplayName);
                    if (tmpProps[0].Value.Discriminator == DS.ptError.ConstVal)
                        // Если это не объект, то категория не определена
                        return;
                    var categoryOID = tmpProps[0].Value.GetoidVal();
                    var name = tmpProps[1].Value.Discriminator != DS.ptError.ConstVal ? tmpProps[1].Value.GetstrVal() : string.Empty;
                    AddressDescription2 ad = null;
                    // Distribution lists get a placeholder address with type MAPIPDL. Users get
                    // their login with type JALMEZO. For any other category ad stays null, and
                    // AppendAddress stores null into slot 0, which reads as empty.
                    if (Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOID, DistributionList.CategoryOID))
                        ad = new AddressDescription2("Unknown", "MAPIPDL", name, objectOID);
                    else if (Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOID, AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        // An unreadable login gives an empty address string.
                        var tmpUserLogin = Session.ObjectDataManager.GetProperties(objectOID, AccessControl.Schema.PropertyTags.UserLogin);
                        string userLogin = string.Empty;
                        if (tmpUserLogin[0].Value.Discriminator != DS.ptError.ConstVal)
                            userLogin = tmpUserLogin[0].Value.GetstrVal();
                        ad = new AddressDescription2(userLogin, "JALMEZO", name, objectOID);
                    }
                    AppendAddress(addressIndex, ad);
                }
            }
        }

        /// <summary>
        /// Empties all arrays to length zero; the session and tag helper stay in place.
        /// </summary>
        public void Clear()
        {
            Initialize(0);
        }

        /// <summary>
        /// Replaces all five arrays with new ones of the given length, discarding any earlier
        /// addresses and names.
        /// </summary>
        public void Initialize(int count)
        {
            Address0 = new AddressDescription2[count];
            Address1 = new AddressDescription2[count];
            Address2 = new AddressDescription2[count];
            Address3 = new AddressDescription2[count];
            DisplayName = new string[count];
        }

        /// <summary>
        ///     Собирает массив пар тегов и значений для сохранения
        /// </summary>
        /// <returns> Массив свойство-значение</returns>
        public DS.ObjectProperty[][] PrepareProperties()
        {
            DS.TPropertyTag[][] emptyTags;
            return PrepareProperties(out emptyTags);
        }

        /// <summary>
        ///     Собирает массив пар тегов и значений для сохранения
        /// </summary>
        /// <returns> Массив свойство-значение</returns>
        public DS.ObjectProperty[][] PrepareProperties(out DS.TPropertyTag[][] propsToDelete)
        {
            // Produces one property set and one deletion list per object position, sized by
            // DisplayName, which grows together with the slot arrays.
            DS.ObjectProperty[][] result = new DS.ObjectProperty[DisplayName.Length][];
            propsToDelete = new DS.TPropertyTag[DisplayName.Length][];
            for (int addressIndex = 0; addressIndex < result.Length; addressIndex++)
            {
                List<DS.ObjectProperty> namedPropsToSave = new List<DS.ObjectProperty>();
                List<DS.TPropertyTag> namedPropsToDelete = new List<DS.TPropertyTag>();

                var namedTags = NamedTags;
                // Each slot uses five tags as address, type, display name, original display name
                // and entry ID: slot 0 uses 0, 1, 6, 7 and 12, slot 1 uses 2, 3, 8, 9 and 13, and
                // slot 2 uses 4, 5, 10, 11 and 14. Only these three slots are written.
                _AppendProp(addressIndex, namedPropsToSave, namedPropsToDelete, Address0[addressIndex], namedTags[0], namedTags[1], namedTags[6], namedTags[7], namedTags[12]);
                _AppendProp(addressIndex, namedPropsToSave, namedPropsToDelete, Address1[addressIndex], namedTags[2], namedTags[3], namedTags[8], namedTags[9], namedTags[13]);
                _AppendProp(addressIndex, namedPropsToSave, namedPropsToDelete, Address2[addressIndex], namedTags[4], namedTags[5], namedTags[10], namedTags[11], namedTags[14]);

                _AppendOther(addressIndex, namedPropsToSave, namedPropsToDelete);

                propsToDelete[addressIndex] = namedPropsToDelete.ToArray();
                result[addressIndex] = namedPropsToSave.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Records which slots hold a usable address, as a bit set in tag 15 and a list of slot
        /// numbers in tag 16. With usable addresses in slots 0 and 2, it writes Email1 | Email3 and
        /// the array {0, 2}. With none, it queues both tags for deletion.
        /// </summary>
        private void _AppendOther(int addressIndex, List<DS.ObjectProperty> props, List<DS.TPropertyTag> propsToDeleteList)
        {
            List<int> arraySource = new List<int>();
            PidLidAddressBookProviderArrayTypeEnum providerArrayType = PidLidAddressBookProviderArrayTypeEnum.None;
            if ((Address0[addressIndex] != null) && (!string.IsNullOrEmpty(Address0[addressIndex].Address)) && (!string.IsNullOrEmpty(Address0[addressIndex].Type)))
            {
                arraySource.Add(0);
                providerArrayType |= PidLidAddressBookProviderArrayTypeEnum.Email1;
            }
            if ((Address1[addressIndex] != null) && (!string.IsNullOrEmpty(Address1[addressIndex].Address)) && (!string.IsNullOrEmpty(Address1[addressIndex].Type)))
            {
                arraySource.Add(1);
                providerArrayType |= PidLidAddressBookProviderArrayTypeEnum.Email2;
            }
            if ((Address2[addressIndex] != null) && (!string.IsNullOrEmpty(Address2[addressIndex].Address)) && (!string.IsNullOrEmpty(Address2[addressIndex].Type)))
            {
                arraySource.Add(2);
                providerArrayType |= PidLidAddressBookProviderArrayTypeEnum.Email3;
            }
            if (arraySource.Count > 0)
            {
                props.Add(ObjectPropertyBuilder.Create((int)providerArrayType, NamedTags[15]));
                props.Add(ObjectPropertyBuilder.Create(arraySource.ToArray(), NamedTags[16]));
            }
            else
            {
                propsToDeleteList.Add(NamedTags[15]);
                propsToDeleteList.Add(NamedTags[16]);
            }
        }

        /// <summary>
        ///     Сохранить адреса в свойствах соответствующих объектов
        /// </summary>
        /// <param name="objectOIDs">OID объектов</param>
        public void Save(params DS.OID[] objectOIDs)
        {
            // Writes the prepared sets for objectOIDs and then deletes the tags gathered for empty
            // slots, so objectOIDs[i] must be the object whose addresses sit at position i.
            DS.TPropertyTag[][] propsToDelete;
            var props = PrepareProperties(out propsToDelete);
            // With zero positions, nothing is written.
            if (props.Length > 0)
                Session.ObjectDataManager.SetProperties(objectOIDs, props);
            // Deletion runs when any object has something to delete.
            if (Array.Exists(propsToDelete, p => (p != null) && (p.Length > 0)))
                Session.ObjectDataManager.DeleteProperties(objectOIDs, propsToDelete);
        }

        /// <summary>
        /// Заполнить список для сохранения в именованные свойства
        /// </summary>
        /// <param name="props">Список свойств для сохранения</param>
        /// <param name="propsToDeleteList">Список свойств для удаления</param>
        /// <param name="ad">Дескриптор адреса</param>
        /// <param name="tAddr">Тег для хранения адреса</param>
        /// <param name="tType">Тег для хранения типа</param>
        /// <param name="tEntryID">Тег для хранения entryid</param>
        /// <param name="addressIndex">Индекс массива для записи</param>
        private void _AppendProp(int addressIndex, List<DS.ObjectProperty> props, List<DS.TPropertyTag> propsToDeleteList, AddressDescription ad, DS.TPropertyTag tAddr, DS.TPropertyTag tType, DS.TPropertyTag tDn, DS.TPropertyTag tOrigDn, DS.TPropertyTag tEntryID)
        {
            // A slot with an address yields five properties, while a null or empty slot queues the
            // same five tags for deletion, so clearing a slot removes what an earlier save wrote.
            if ((ad != null) && (!string.IsNullOrEmpty(ad.Address)))
            {
                // This changes the caller's description so that the one-off entry ID gets a
                // non-null type.
                if (ad.Type == null)
                    ad.Type = string.Empty;
                props.Add(ObjectPropertyBuilder.Create(ad.Address, tAddr));
                props.Add(ObjectPropertyBuilder.Create(ad.Type, tType));
                // The original display name property receives the address, not a name.
                props.Add(ObjectPropertyBuilder.Create(ad.Address, tOrigDn));
                // An empty name falls back to the object's entry in DisplayName.
                var dispName = string.IsNullOrEmpty(ad.Name) ? DisplayName[addressIndex] : ad.Name;
                props.Add(ObjectPropertyBuilder.Create(dispName, tDn));
                props.Add(ObjectPropertyBuilder.Create(EntryIDOneOff.CreateOneOff(dispName, ad.Address, ad.Type), tEntryID));
            }
            else
            {
                propsToDeleteList.Add(tAddr);
                propsToDeleteList.Add(tType);
                propsToDeleteList.Add(tEntryID);
                propsToDeleteList.Add(tDn);
                propsToDeleteList.Add(tOrigDn);
            }
        }

        /// <summary>
        /// Добавить адрес определённого типа
        /// </summary>
        /// <param name="addr">email адрес</param>
        /// <param name="type">Тип адреса</param>
        public void AppendAddress(int addressIndex, string addr, string type)
        {
            // Creates a description from address and type only, then places it the same way as the
            // other overload.
            AppendAddress(addressIndex, new AddressDescription2(addr, type));
        }

        /// <summary>
        /// Добавить адресное описание
        /// </summary>
        /// <param name="ad">Адресное описание</param>
        public void AppendAddress(int objectIndex, AddressDescription2 ad)
        {
            // Grows the arrays so objectIndex fits, keeping existing contents. The description
            // goes into the first null slot from 0 to 3; if all four are taken, it is dropped
            // without error. A null ad leaves the slots as they were.
            Resize(objectIndex + 1);
            if (Address0[objectIndex] == null)
                Address0[objectIndex] = ad;
            else if (Address1[objectIndex] == null)
                Address1[objectIndex] = ad;
            else if (Address2[objectIndex] == null)
                Address2[objectIndex] = ad;
            else if (Address3[objectIndex] == null)
                Address3[objectIndex] = ad;
            return;
        }

        /// <summary>
        /// If any slot array is null, everything is reinitialized to the requested size and earlier
        /// content is lost. Otherwise all five arrays only grow, keeping their elements: arrays of
        /// length 2 resized to 5 hold null at positions 2 to 4.
        /// </summary>
        private void Resize(int size)
        {
            if ((Address0 == null) || (Address1 == null) || (Address2 == null) || (Address3 == null))
                Initialize(size);
            else if ((Address0.Length < size) || (Address1.Length < size) || (Address2.Length < size) || (Address3.Length < size))
            {
                Array.Resize(ref _Address0, size);
                Array.Resize(ref _Address1, size);
                Array.Resize(ref _Address2, size);
                Array.Resize(ref _Address3, size);
                Array.Resize(ref _DisplayName, size);
            }
        }

        /// <summary>
        /// Вернуть первый адрес массива
        /// </summary>
        /// <returns></returns>
        public AddressDescription2 GetFirstAddress(int index)
        {
            // Returns null beyond the arrays' length; otherwise it returns the first non-null slot
            // from 0 to 3, which is null when all four are empty. Unlike
            // EnumerateNotEmptyAddresses, it does not skip slots with an empty address or type.
            if (Address0.Length <= index)
                return null;
            if (Address0[index] != null)
                return Address0[index];
            if (Address1[index] != null)
                return Address1[index];
            if (Address2[index] != null)
                return Address2[index];
            return Address3[index];
        }

        /// <summary>
        /// Supplies the session and the tag order that this class reads and writes.
        /// </summary>
        private EmailAddressNamedPropertiesHelper _AddressNamedPropertiesHelper;

        /// <summary>
        /// Slot arrays hold one element per object position. The setter is private, but the getter
        /// hands out the array itself, so callers can change its elements.
        /// </summary>
        private AddressDescription2[] _Address0;
        public AddressDescription2[] Address0
        {
            get { return _Address0; }
            private set { _Address0 = value; }
        }

        private AddressDescription2[] _Address1;
        public AddressDescription2[] Address1
        {
            get { return _Address1; }
            private set { _Address1 = value; }
        }

        private AddressDescription2[] _Address2;
        public AddressDescription2[] Address2
        {
            get { return _Address2; }
            private set { _Address2 = value; }
        }

        private AddressDescription2[] _Address3;
        public AddressDescription2[] Address3
        {
            get { return _Address3; }
            private set { _Address3 = value; }
        }

        /// <summary>
        /// Display names per object position, filled by _AppendAddress and used as fallback names
        /// when saving.
        /// </summary>
        private string[] _DisplayName;
        public string[] DisplayName
        {
            get { return _DisplayName; }
            private set { _DisplayName = value; }
        }
    }
}
