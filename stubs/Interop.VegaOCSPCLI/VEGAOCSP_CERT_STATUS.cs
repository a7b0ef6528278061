// Stand-in for the interop of the VegaOCSP certificate status (OCSP) COM library (namespace VegaOCSPCLI), which no package
// registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only the types and
// members it calls. Certificate statuses an OCSP answer gives.
namespace VegaOCSPCLI
{
	public enum VEGAOCSP_CERT_STATUS
	{
		VEGAOCSP_CERT_STATUS_VALID = 0,
		VEGAOCSP_CERT_STATUS_INVALID = 2
	}
}
