/*
 * Supplies the address book's hosting context. The session, trace source and server address book
 * manager are passed in once at construction. The four OID properties return fixed schema IDs that
 * do not depend on the session. The server address check is passed on to the manager.
 */
using System.Diagnostics;

using Dravodor.FAB.NorleDex.ServerAddressBook;

using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.FAB.NorleDex.AddressBook
{
    // This is default implementation of IAddressBookSite.
    class DefaultAddressBookSite : IAddressBookSite
    {

        /// <summary>
        /// Set only in the constructor and used only by IsContentAddressInCurrentServer.
        /// </summary>
        readonly private ServerAddressBookManager _ServerAddressBookManager;

        public DefaultAddressBookSite(ISession session, ServerAddressBookManager serverAddressBookManager, TraceSource traceSource)
            : base()
        {
            Session = session;
            _ServerAddressBookManager = serverAddressBookManager;
            TraceSource = traceSource;
        }

        #region IAddressBookSite Members

        public ISession Session 
        { 
            get; 
            private set; 
        }

        public DS.OID AddressBooksStorageOID
        {
            get { return Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID; }
        }

        public DS.OID AddressBookCategoryOID
        {
            get { return Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Category.OID; }
        }

        /// <summary>
        /// Contacts are identified by the MailUser schema category.
        /// </summary>
        public DS.OID ContactCategoryOID
        {
            get { return Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser.Category.OID; }
        }

        /// <summary>
        /// Departments are identified by the address book folder category.
        /// </summary>
        public DS.OID DepartmentCategoryOID
        {
            get { return Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder.Category.OID; }
        }
    
        /// <summary>
        /// Returns the manager's IsAddressExist result unchanged; a null or empty address is passed
        /// straight through without checks.
        /// </summary>
        public bool IsContentAddressInCurrentServer(string address)
        {
            return _ServerAddressBookManager.IsAddressExist(address);
        }

        public TraceSource TraceSource { get; private set; }

        #endregion
    }
}
