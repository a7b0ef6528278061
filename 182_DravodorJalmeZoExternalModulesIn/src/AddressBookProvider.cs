using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Supplier for context of access to account address book.
	/// </summary>
	internal class AddressBookProvider : System.MarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvider
	{
		/// <summary>
		/// Container of current session.
		/// </summary>
		private ServerSession _ServerSession;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serverSession">Container of current session.</param>
		public AddressBookProvider(ServerSession serverSession) : base()
		{
			this._ServerSession = serverSession;
		}
		
		/// <summary>
		/// Method reimplement.
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			// Never expires, like the supplier and transport supplier.
			return null;
		}

		/// <summary>
		/// Creates and logons context of access to account address book.
		/// </summary>
		/// <param name="site">Access point to JalmeZo.</param>
		/// <returns>Context of access to account address book.</returns>
		public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IContext Logon(Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.ISite site)
		{
			// Each logon gets a new context bound to the given site and this provider's session.
			return new AddressBookContext(site, this._ServerSession);
		}
	}
}
