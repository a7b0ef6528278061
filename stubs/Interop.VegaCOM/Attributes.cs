// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The signed attributes of a signer.
namespace VegaCOM
{
	public interface Attributes
	{
		void Add(Attribute attribute);
	}
}
