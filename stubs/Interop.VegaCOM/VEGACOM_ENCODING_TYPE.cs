// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Encodings of signed data and certificates.
namespace VegaCOM
{
	public enum VEGACOM_ENCODING_TYPE
	{
		VEGACOM_ENCODING_TYPE_BASE64 = 0,
		VEGACOM_ENCODING_TYPE_BINARY = 1
	}
}
