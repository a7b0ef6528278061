using DS;

namespace Dravodor.FAB.NorleDex.AddressBook
{
   /// <summary>
   /// A server address book together with the hash and size of the file data it was last
   /// synchronized with.
   /// </summary>
   internal class AddressBook
   {
      public AddressBook(DS.OID addressBookOID, string hashcode, long size)
      {
         ID = addressBookOID;
         // The updater compares this hash and the size below with the file's, to decide whether
         // contacts need to be resynchronized.
         Hashcode = hashcode;
         Size = size;
      }
      /// <summary>
      /// OID адрессной книги на сервере.
      /// </summary>
      public DS.OID ID { get; private set; }
      /// <summary>
      /// Хэш с последней синхронизацией.
      /// </summary>
      public string Hashcode { get; set; }

      /// <summary>
      /// Размер данных с последней синхронизации.
      /// </summary>
      public long Size { get; set; }
   }
}
