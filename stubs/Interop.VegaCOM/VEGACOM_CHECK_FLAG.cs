// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Certificate checks.
namespace VegaCOM
{
	public enum VEGACOM_CHECK_FLAG
	{
		VEGACOM_CHECK_FLAG_VALIDITY_PERIOD = 1,
		VEGACOM_CHECK_FLAG_VALIDATE_CHAIN = 2
	}
}
