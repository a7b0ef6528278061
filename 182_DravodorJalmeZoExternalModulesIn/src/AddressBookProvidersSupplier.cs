using System;
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Supplier for context of access to account address book.
	/// </summary>
	internal class AddressBookProvidersSupplier : System.MarshalByRefObject, Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvidersSupplier
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serverSession">Container of current session.</param>
		public AddressBookProvidersSupplier(ServerSession serverSession) : base()
		{
			this._ServerSession = serverSession;
		}

		/// <summary>
		/// Method reimplement.
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps this remoted supplier alive for the life of the process.
			return null;
		}

		/// <summary>
		/// Container of current session.
		/// </summary>
		private ServerSession _ServerSession;

		/// <summary>
		/// Context of access to account address book for all users.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvider[] _Providers;

		#region IProvidersSupplier Members

		/// <summary>
		/// Context of access to account address book for all users.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvider[] Providers
		{
			get 
			{
				// The provider array is created once on first access and the same array is
				// returned afterwards; there is no locking around this.
				if(this._Providers == null)
				{
					this._Providers = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.IProvider[] {
						new AddressBookProvider(this._ServerSession)
																										   };
				}

				return this._Providers;
			}
		}

		#endregion
	}
}
