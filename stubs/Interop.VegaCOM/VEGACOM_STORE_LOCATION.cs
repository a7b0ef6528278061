// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Store locations. The two names of the current user's store both stand in 016's calls (its options and its configuration control); they name one location.
namespace VegaCOM
{
	public enum VEGACOM_STORE_LOCATION
	{
		VEGACOM_STORE_CURRENT_USER = 2,
		VEGACOM_STORE_LOCATION_CURRENT_USER = VEGACOM_STORE_CURRENT_USER
	}
}
