// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). The library is a Windows
// component that is not registered on this machine: creating its objects fails as COM creation does.
using System.Runtime.InteropServices;

namespace WIA
{
	internal static class NotRegistered
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public static COMException Create(string progId)
		{
			return new COMException("Class not registered: " + progId, REGDB_E_CLASSNOTREG);
		}
	}
}
