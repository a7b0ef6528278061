// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The certificates of a store (counted from 1).
namespace VegaCOM
{
	public interface Certificates : System.Collections.IEnumerable
	{
		int Count { get; }

		object this[int index] { get; }

		Certificates Select(object title, object displayString, bool multiSelect);
	}
}
