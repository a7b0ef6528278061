/*
 * Remotable singleton that exposes a fixed provider list holding only
 * AddressBookProvider.Instance; lease expiry is disabled.
 */
namespace Dravodor.JalmeZo.VelveLin {
	using System;
	using Types=Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;

	internal class AddressBookProvidersSupplier: MarshalByRefObject, Types.IProvidersSupplier {

		private AddressBookProvidersSupplier(){
		}

		public static readonly AddressBookProvidersSupplier Instance=new AddressBookProvidersSupplier();

		private static readonly Types.IProvider[] _Providers=new Types.IProvider[]{
			AddressBookProvider.Instance,
		};

		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region IProvidersSupplier Members

		/// <summary>
		/// Returns the shared static array itself rather than a copy.
		/// </summary>
		public Types.IProvider[] Providers {
			get { return _Providers; }
		}

		#endregion
	}
}
