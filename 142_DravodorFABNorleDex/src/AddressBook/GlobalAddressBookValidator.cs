/*
 * Makes sure the global address book object exists, creating it on demand, so repeated calls are
 * harmless.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    class GlobalAddressBookValidator : IGlobalAddressBookValidator
    {
        private ObjectDataManagment.IObjectDataManager _Obj;

        public GlobalAddressBookValidator(ObjectDataManagment.IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }
        public void ValidateGlobalAddressBook()
        {
            // An existing object is left as it is; none of its properties are checked or changed.
            if (_Obj.GetExistance(GlobalAddressBook.Objects.GlobalAddressBookOID))
            {
                                return;
            }
            // Creates the object with its fixed OID as a child of the address book container under
            // the AddressBooks attribute, with the global address book category, a display name
            // from resources and container class IPF.Contact.
            _Obj.CreateObjectWithOID(AddressBookContainer.OID, AddressBookContainer.Attributes.AddressBooks.Tag,
                GlobalAddressBook.Objects.GlobalAddressBookOID,
                ObjectPropertyBuilder.Create(GlobalAddressBook.Category.OID, PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Resource.GlobalAddressBookName, PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("IPF.Contact", MessagesFolder.PR_CONTAINER_CLASS)
                );
        }
    }
}
