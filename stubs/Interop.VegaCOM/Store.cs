// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. In the interop assembly the store's coclass interface, created with new; here a class, so that creating it fails the same way.
namespace VegaCOM
{
	public class Store : StoreClass
	{
	}
}
