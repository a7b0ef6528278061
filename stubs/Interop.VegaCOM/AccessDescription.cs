// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. One authority information access entry.
namespace VegaCOM
{
	public interface AccessDescription
	{
		VEGACOM_ACCESS_METHOD Method { get; }
	}
}
