/*
 * Builds AddressBook instances from an OID, either reading the last synchronization hash and size
 * through the injected loader or taking them from the caller.
 */
using System;
using DS;


namespace Dravodor.FAB.NorleDex.AddressBook
{
   internal class AddressBookFactory : IAddressBookFactory
   {
      readonly ISynchronizedDataLoader _SyncDataLoader;

      public AddressBookFactory(ISynchronizedDataLoader syncDataLoader)
      {
         if (syncDataLoader == null)
            throw new ArgumentNullException("syncDataLoader");
         _SyncDataLoader = syncDataLoader;
      }

      public AddressBook Load(DS.OID addressBookID)
      {
         string hashcode; long size;
         _SyncDataLoader.LoadSynchronizedData(addressBookID, out hashcode, out size);

         return new AddressBook(addressBookID, hashcode, size);
      }


      /// <summary>
      /// Makes no loader call; used when hash and size were already read in bulk, as the manager
      /// does when listing all books.
      /// </summary>
      public AddressBook Load(DS.OID addressBookID, string hashCode, long size)
      {
         return new AddressBook(addressBookID, hashCode, size);
      }
   }
}
