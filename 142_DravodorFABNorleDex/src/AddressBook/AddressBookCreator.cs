/*
 * Creates a new address book object on the server for one FAB file and then fills it through the
 * injected updater. The book is created as a child of the storage folder under the address books
 * attribute. It is tagged with the FAB category and given the server location, display name and
 * unique name taken from the file. The returned AddressBook wraps the new OID.
 */
using Dravodor.FAB.Management;
using System;
using DS;
using Props = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.FAB.NorleDex.AddressBook
{
   /// <summary>
   /// Отвечает за создание адресной книги FAB.
   /// </summary>
   internal class AddressBookCreator : IAddressBookCreator
   {
      readonly IAddressBookUpdater _AddressBookUpdater;
      readonly Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
      // Папка для всех адресных книг.
      readonly DS.OID _AddressBooksStorageOID;
      // Категория для адресных книг FAB.
      readonly DS.OID _AddressBookCategoryOID;

      /// <summary>
      /// Only the updater and the object manager are rejected when null; both OIDs are stored as
      /// given without any check.
      /// </summary>
      public AddressBookCreator(IAddressBookUpdater addressBookUpdater, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj, 
         DS.OID addressBooksStorageOID, DS.OID addressBookCategoryOID)
      {
         if (addressBookUpdater == null)
         {
            throw new ArgumentNullException("addressBookUpdater");
         }
         _AddressBookUpdater = addressBookUpdater;
         if (obj == null)
         {
            throw new ArgumentNullException("obj");
         }
         _Obj = obj;

         _AddressBooksStorageOID = addressBooksStorageOID;
         _AddressBookCategoryOID = addressBookCategoryOID;
      }

      /// <summary>
      /// Создать адресную книгу на базе FAB.
      /// </summary>
      public AddressBook Create(FABFile fabFile)
      {
         // Создаём адресную книгу
         DS.OID newAddressBookOid = _Obj.CreateObject(this._AddressBooksStorageOID,
           GlobalAddressBook.Attributes.AddressBooks.Tag,
           Props.ObjectPropertyBuilder.Create(_AddressBookCategoryOID, PropertyTags.ObjectCategoryOID),
           Props.ObjectPropertyBuilder.Create(fabFile.GetHeaderValue("HSA"), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.ServerLocation.Tag),
           Props.ObjectPropertyBuilder.Create(fabFile.GetHeaderValue("DSC"), PropertyTags.DisplayName),
           Props.ObjectPropertyBuilder.Create(FabUniqueName.GetFabUniqueName(fabFile.FilePath), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Name.Tag));
         // The new book starts with an empty hash and zero size. The same instance is passed to
         // the updater and then returned, so any values the updater sets through the public
         // setters are what the caller sees.
         AddressBook result = new AddressBook(newAddressBookOid, String.Empty, 0);
         _AddressBookUpdater.Update(result, fabFile);
         return result;
      }
   }
}
