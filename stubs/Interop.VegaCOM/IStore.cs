// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. A certificate store.
namespace VegaCOM
{
	public interface IStore
	{
		void Open(VEGACOM_STORE_LOCATION location, string name, VEGACOM_STORE_OPEN_MODE mode);

		Certificates Certificates { get; }

		void Close();
	}
}
