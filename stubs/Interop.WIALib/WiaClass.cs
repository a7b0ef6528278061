// Stand-in for the outside WIA scripting library interop (Interop.WIALib, from the Windows component wiascr.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). The library is a Windows
// component that is not registered on this machine: creating its root object fails as COM creation does,
// so no instance exists to call.
using System.Runtime.InteropServices;

namespace WIALib
{
	public class WiaClass
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public WiaClass()
		{
			throw _NotRegistered();
		}

		public object Devices
		{
			get { throw _NotRegistered(); }
		}

		public object Create(ref object device)
		{
			throw _NotRegistered();
		}

		private static COMException _NotRegistered()
		{
			return new COMException("Class not registered: Wia.Script", REGDB_E_CLASSNOTREG);
		}
	}
}
