// Stand-in for the type library interop of the VegaCOM cryptographic COM library (Interop.VegaCOM, namespace VegaCOM),
// which no package registry serves; written from the calls of part 016 (Dravodor.JalmeZo.Cryptography.VegaCom), with only
// the types and members it calls. The error its object creation gives.
using System.Runtime.InteropServices;

namespace VegaCOM
{
	internal static class NotRegistered
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public static COMException Create(string className)
		{
			return new COMException("Retrieving the COM class factory for component " + className + " failed: Class not registered (Exception from HRESULT: 0x80040154 (REGDB_E_CLASSNOTREG)).", REGDB_E_CLASSNOTREG);
		}
	}
}
