/*
 * Keeps the server's FAB address books in line with a set of FAB files, keyed by the unique name
 * derived from each file path. Every public method first runs the global address book validator.
 * Synchronize lists all books under the storage folder and matches them by name against the
 * initialized files. It then removes unmatched books, creates books for new files and updates
 * matched ones through the injected remover, creator and updater. SynchronizeFab and RemoveFab
 * handle a single file, finding its book by an exact name search.
 */
using Dravodor.FAB.Management;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using System.Collections.Generic;
using DS;

namespace Dravodor.FAB.NorleDex.AddressBook
{
   /// <summary>
   /// Отвечает за работу с адресными книгами FAB
   /// </summary>
   internal class AddressBookManager : IAddressBookManager
   {
      readonly IAddressBookFactory _AddressBookFactory;
      readonly DS.OID _AddressBooksStorageOID;
      readonly Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
      readonly IGlobalAddressBookValidator _GlobalAddressBookValidator;

      readonly IAddressBookCreator _AddressBookCreator;
      readonly IAddressBookRemover _AddressBookRemover;
      readonly IAddressBookUpdater _AddressBookUpdater;

      /// <summary>
      /// Used by SynchronizeFab to log which branch was taken.
      /// </summary>
      readonly System.Diagnostics.TraceSource _Trace;

      /// <summary>
      /// Создаётся менеджер для работы с адресными книгами.
      /// </summary>
      public AddressBookManager(IAddressBookFactory addressBookFactory, IAddressBookCreator addressBookCreator, 
         Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj, IGlobalAddressBookValidator globalAddressBookValidator,
         DS.OID addressBooksStorageOID, IAddressBookRemover addressBookRemover, IAddressBookUpdater addressBookUpdater,
         System.Diagnostics.TraceSource trace)
      {
         if (addressBookFactory == null)
         {
            throw new ArgumentNullException("addressBookFactory");
         }
         _AddressBookFactory = addressBookFactory;
         if (addressBookCreator == null)
         {
            throw new ArgumentNullException("addressBookCreator");
         }
         _AddressBookCreator = addressBookCreator;

         if (obj == null)
         {
            throw new ArgumentNullException("obj");
         }
         _Obj = obj;

         if (globalAddressBookValidator == null)
         {
            throw new ArgumentNullException("globalAddressBookValidator");
         }
         _GlobalAddressBookValidator = globalAddressBookValidator;

         // The storage folder is checked for an empty or unspecified OID, while the services are
         // checked only for null.
         if (DS.OIDExtensions.IsEmptyOrUnspecified(addressBooksStorageOID))
         {
            throw new ArgumentException("addressBooksStorageOID.IsEmptyOrUnspecified", "addressBooksStorageOID");
         }
         _AddressBooksStorageOID = addressBooksStorageOID;
         if (addressBookRemover == null)
         {
            throw new ArgumentNullException("addressBookRemover");
         }
         _AddressBookRemover = addressBookRemover;
         if (addressBookUpdater == null)
         {
            throw new ArgumentNullException("addressBookUpdater");
         }
         _AddressBookUpdater = addressBookUpdater;

         if (trace == null)
         {
            throw new ArgumentNullException("trace");
         }
         _Trace = trace;
      }

      /// <summary>
      /// Синхронизировать переданные FAB и все FAB на сервере.
      /// </summary>
      public bool Synchronize(params FABFile[] fabs)
      {
         // Validation runs before anything else, including the clear-all branch, so it happens
         // even when no files are passed.
         _GlobalAddressBookValidator.ValidateGlobalAddressBook();
         // Если FAB не переданы, то будут удалены адресные книги на сервере.
         if (fabs == null || fabs.Length == 0)
         {
            // With no files, every sub-folder, record and address book under the storage folder is
            // removed, and the method returns false.
            _ClearAll();
            return false;
         }

         // Собираем все адресные книги с сервера.
         Dictionary<string, AddressBook> dbFoldersExists = _GetAllAddressBook();
         // Список всех переданных FAB, которые приинициалищированные.
         Dictionary<string, FABFile> fabsToSync = _ValidateFABs(fabs);
         // Список всех FAB для создания.
         List<FABFile> toAddList = new List<FABFile>();
         // Keyed by the AddressBook instance; each instance comes once from the server dictionary,
         // so no key repeats.
         Dictionary<AddressBook, FABFile> toUpdateList = new Dictionary<AddressBook, FABFile>();
         List<AddressBook> toRemoveList = new List<AddressBook>();

         // A server book with no initialized file of the same name goes to removal; otherwise it
         // is paired with its file for update. For example, server books A and B with files B and
         // C give remove A, update B and create C.
         foreach (var adbook in dbFoldersExists)
         {
            FABFile currentFileFromList;
            if (!fabsToSync.TryGetValue(adbook.Key, out currentFileFromList))
            {
               toRemoveList.Add(adbook.Value);
            }
            else
            {
               toUpdateList[adbook.Value] = currentFileFromList;
            }
         }

         // Files whose name has no server book become new books.
         foreach (var fileSource in fabsToSync)
         {
            if (!dbFoldersExists.ContainsKey(fileSource.Key))
            {
               toAddList.Add(fileSource.Value);
            }
         }

         // Удаление лишних адресных книг
         if (toRemoveList.Count != 0)
         {
            // Steps run in the order remove, create, update, and each book or file appears in only
            // one of the three lists.
            foreach (var adbook in toRemoveList)
            {
               this._AddressBookRemover.Remove(adbook.ID);
            }
         }

         //Создание адресных книг
         if (toAddList.Count != 0)
         {
            foreach (var fab in toAddList)
            {
               this._AddressBookCreator.Create(fab);
            }
         }

         //Обновление адресных книг
         if (toUpdateList.Count != 0)
         {
            foreach (var adbook in toUpdateList)
            {
               this._AddressBookUpdater.Update(adbook.Key, adbook.Value);
            }
         }


         return toRemoveList.Count != 0 && toUpdateList.Count != 0 && toAddList.Count != 0;
      }

      /// <summary>
      /// Получить все FAB, которые проиницализированы.
      /// </summary>
      private Dictionary<string, FABFile> _ValidateFABs(FABFile[] fabs)
      {
         if (fabs == null || fabs.Length == 0)
         {
            throw new ArgumentNullException("fabs");
         }
         Dictionary<string, FABFile> result = new Dictionary<string, FABFile>();
         // Files that are not initialized are skipped, and of two files with the same unique name
         // the later one is kept. If none is initialized, the result is empty and Synchronize then
         // removes every server book.
         foreach (var file in fabs)
         {
            if (file.IsInitialized)
            {
               result[FabUniqueName.GetFabUniqueName(file.FilePath)] = file;
            }
         }
         return result;
      }


      /// <summary>
      /// Получить все адресные книги с сервера.
      /// </summary>
      private Dictionary<string, AddressBook> _GetAllAddressBook()
      {
         // Получаем все адресные книги
         DS.OID[] dbAdressBooks = _Obj.GetChildren(this._AddressBooksStorageOID, 
            GlobalAddressBook.Attributes.AddressBooks.Tag);
         // An empty storage folder gives an empty dictionary, so Synchronize will only create
         // books.
         Dictionary<string, AddressBook> result = new Dictionary<string, AddressBook>();
         if (dbAdressBooks == null || dbAdressBooks.Length == 0)
         {
            return result;
         }

         // Properties come back per book in the order requested: index 0 is size, 1 is hash code
         // and 2 is name. Row i belongs to dbAdressBooks[i].
         DS.ObjectProperty[][] propertiesAddressBook = _Obj.GetProperties(dbAdressBooks, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Size.Tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Hashcode.Tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Name.Tag);
         if (propertiesAddressBook == null || propertiesAddressBook.Length == 0)
         {
            return result;
         }

         for (int i = 0; i < propertiesAddressBook.Length; i++)
         {
            // Books with no property row are left out of the result, so Synchronize neither
            // updates nor removes them.
            if (propertiesAddressBook[i] != null)
            {
               long size = 0;
               string synchronizedHCode = string.Empty;
               string abName = string.Empty;
               // Each value is used only when its discriminator matches the attribute's type;
               // otherwise size stays 0 and the strings stay empty.
               if (propertiesAddressBook[i][0].Value.Discriminator == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Size.Tag.Type)
               {
                  size = propertiesAddressBook[i][0].Value.GetliVal();
               }
               if (propertiesAddressBook[i][1].Value.Discriminator == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Hashcode.Tag.Type)
               {
                  synchronizedHCode = propertiesAddressBook[i][1].Value.GetstrVal();
               }
               if (propertiesAddressBook[i][2].Value.Discriminator == Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Name.Tag.Type)
               {
                  abName = propertiesAddressBook[i][2].Value.GetstrVal();
               }
               // The three-argument Load reuses the values from this one bulk request instead of
               // asking the loader for each book.
               AddressBook addressBook = _AddressBookFactory.Load(dbAdressBooks[i], synchronizedHCode, size);
               // Books that share a name overwrite each other here. Only the last one read is
               // kept; the others are neither updated nor removed.
               result[abName] = addressBook;
            }
         }
         return result;
      }

      /// <summary>
      /// Удаление всех адресных книг.
      /// </summary>
      private void _ClearAll()
      {
         // Удаляем подпапки
         DS.OID[] foldersToRemove1 = _Obj.GetChildren(this._AddressBooksStorageOID, 
            AddressBookFolder.Attributes.Folders.Tag);
         // Sub-folders, records and address books are each listed and removed separately, and only
         // when the listing is non-empty.
         if (foldersToRemove1 != null && foldersToRemove1.Length != 0)
         {
            _Obj.RemoveChildren(this._AddressBooksStorageOID, AddressBookFolder.Attributes.Folders.Tag,
               foldersToRemove1);
         }

         // Удаляем записи
         DS.OID[] foldersToRemove2 = _Obj.GetChildren(this._AddressBooksStorageOID, 
            GlobalAddressBook.Attributes.Records.Tag);
         if (foldersToRemove2 != null && foldersToRemove2.Length != 0)
         {
            _Obj.RemoveChildren(_AddressBooksStorageOID, GlobalAddressBook.Attributes.Records.Tag,
               foldersToRemove2);
         }
         // Удаляем адресные книги
         DS.OID[] foldersToRemove3 = _Obj.GetChildren(this._AddressBooksStorageOID,
            GlobalAddressBook.Attributes.AddressBooks.Tag);
         if (foldersToRemove3 != null && foldersToRemove3.Length != 0)
         {
            _Obj.RemoveChildren(_AddressBooksStorageOID, GlobalAddressBook.Attributes.AddressBooks.Tag,
               foldersToRemove3);
         }

      }

      /// <summary>
      /// Синхронизировать один FAB на сервере.
      /// </summary>
      public void SynchronizeFab(FABFile fabFile)
      {
         _GlobalAddressBookValidator.ValidateGlobalAddressBook();
         // Uses the same unique-name function as Synchronize, so a book created here is matched by
         // later calls.
         string fabUniqName = FabUniqueName.GetFabUniqueName(fabFile.FilePath);
         AddressBook abook = _FindAddressBooksByName(fabUniqName);
         // When no book has this name, a new one is created and filled; otherwise the existing one
         // is updated in place.
         if (abook == null)
         {
            _Trace.TraceInformation("SynchronizeFab file:" + fabFile.FilePath + 
               ", fabUniqName:" + fabUniqName + ", not found - call _AddressBookCreator.Create");
            
            _AddressBookCreator.Create(fabFile);
         }
         else
         {
            _Trace.TraceInformation("SynchronizeFab file:" + fabFile.FilePath + 
               ", fabUniqName:" + fabUniqName + ", found - call _AddressBookUpdater.Update");
            _AddressBookUpdater.Update(abook, fabFile);
         }
      }

      /// <summary>
      /// Поиск адресной книги по unique name.
      /// </summary>
      AddressBook _FindAddressBooksByName(string addressBookUniqueName)
      {
         // Searches only the address books attribute of the storage folder, with a full-string
         // content restriction on the Name attribute.
         DS.OID[] foldersToSync = this._Obj.GetChildren(new DS.OID[] { this._AddressBooksStorageOID },
            new DS.TPropertyTag[] { GlobalAddressBook.Attributes.AddressBooks.Tag }, 
            new TableRestrictionHelper(
               DS.resContent.ConstVal,
               new IRestrictionHelper[] { new ContentRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Attributes.Name.Tag,
                  addressBookUniqueName, DS.flFullString.ConstVal)
               }
         ));
         if (foldersToSync.Length == 0)
         {
            return null;
         }
         // If several books match, only the first one returned is used. The one-argument Load
         // reads its last hash and size through the sync loader.
         return this._AddressBookFactory.Load(foldersToSync[0]);
      }

      /// <summary>
      /// Удалить адресную книгу для FAB.
      /// </summary>
      public void RemoveFab(string filePath)
      {
         _GlobalAddressBookValidator.ValidateGlobalAddressBook();
         string fabUniqName = FabUniqueName.GetFabUniqueName(filePath);
         AddressBook abook = _FindAddressBooksByName(fabUniqName);
         // Nothing is done when no book has that name.
         if (abook != null)
         {
            _AddressBookRemover.Remove(abook.ID);
         }
      }
   }
}
