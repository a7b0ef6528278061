/*
 * Remotable singleton whose Logon gives each site a fresh AddressBookContext.
 */
namespace Dravodor.JalmeZo.VelveLin {
	using System;
	using Types=Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;

	internal class AddressBookProvider : MarshalByRefObject, Types.IProvider {

		private AddressBookProvider(){
		}

		public static readonly AddressBookProvider Instance=new AddressBookProvider();

		public override object InitializeLifetimeService() {
			// Never expires, like the supplier that keeps returning this singleton.
			return null;
		}

		/// <summary>
		/// A new context on every call, so sites share no state.
		/// </summary>
		public Types.IContext Logon(Types.ISite site){
			return new AddressBookContext(site);
		}
	}
}
