// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The store object. The library is not registered on this machine: creating its objects fails as an unregistered COM class does.
namespace VegaCOM
{
	public class StoreClass : IStore
	{
		public StoreClass()
		{
			throw NotRegistered.Create("VegaCOM.Store");
		}

		public Certificates Certificates
		{
			get { throw NotRegistered.Create("VegaCOM.Store"); }
		}

		public void Open(VEGACOM_STORE_LOCATION location, string name, VEGACOM_STORE_OPEN_MODE mode)
		{
			throw NotRegistered.Create("VegaCOM.Store");
		}

		public void Close()
		{
			throw NotRegistered.Create("VegaCOM.Store");
		}
	}
}
