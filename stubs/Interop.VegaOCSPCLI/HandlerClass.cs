// Stand-in for the interop of the VegaOCSP certificate status (OCSP) COM library (namespace VegaOCSPCLI), which no package
// registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only the types and
// members it calls. The OCSP request object. The library is not registered on this machine: creating it fails as an unregistered COM class does.
using System.Runtime.InteropServices;

namespace VegaOCSPCLI
{
	public class HandlerClass
	{
		public HandlerClass()
		{
			throw new COMException("Retrieving the COM class factory for component VegaOCSPCLI.Handler failed: Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", unchecked((int)0x80040154));
		}

		public VEGAOCSP_CERT_STATUS ProcessWith(object certificate, object issuerCertificate)
		{
			throw new COMException("Class not registered: VegaOCSPCLI.Handler", unchecked((int)0x80040154));
		}
	}
}
