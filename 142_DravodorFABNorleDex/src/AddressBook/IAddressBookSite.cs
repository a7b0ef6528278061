using System.Diagnostics;

using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    // This interface describes the hosting environment (the Session and the Storages) 
    // of the addresses handled by the address book
    public interface IAddressBookSite
    {
        // Gets ISession object
        ISession Session { get; }

        /// <summary>
        /// Gets the ID of the storage object that holds the address books
        /// </summary>
        DS.OID AddressBooksStorageOID { get; }

        // Gets the ID of category of address book
        DS.OID AddressBookCategoryOID { get; }
        // Gets the ID of category of addresses contained in specific address book
        DS.OID ContactCategoryOID { get; }
        // Gets the ID of category of addresses contained in specific department
        DS.OID DepartmentCategoryOID { get; }
    
        /// <summary>
        /// Tells whether the given address belongs to this server rather than to another one
        /// </summary>
        bool IsContentAddressInCurrentServer(string address);

        /// <summary>
        /// Gets the channel used to trace address book work
        /// </summary>
        TraceSource TraceSource { get; }
    }
}
