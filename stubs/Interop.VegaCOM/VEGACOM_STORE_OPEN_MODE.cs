// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. Store open modes. Both names of the read-only mode stand in 016's calls; they name one mode.
namespace VegaCOM
{
	public enum VEGACOM_STORE_OPEN_MODE
	{
		VEGACOM_STORE_OPEN_READ_ONLY = 0,
		VEGACOM_STORE_OPEN_MODE_READ_ONLY = VEGACOM_STORE_OPEN_READ_ONLY
	}
}
