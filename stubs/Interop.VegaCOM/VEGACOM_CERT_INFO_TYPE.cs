// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Certificate information kinds.
namespace VegaCOM
{
	public enum VEGACOM_CERT_INFO_TYPE
	{
		VEGACOM_CERT_INFO_TYPE_SUBJECT = 0
	}
}
