// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Authority information access methods.
namespace VegaCOM
{
	public enum VEGACOM_ACCESS_METHOD
	{
		VEGACOM_ACCESS_METHOD_OCSP = 0
	}
}
