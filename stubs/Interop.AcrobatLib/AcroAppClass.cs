// Stand-in for the outside Adobe Acrobat automation interop (AcrobatLib, from Acrobat's type library),
// written from the calls of part 145 (Dravodor.ImageScanning). Acrobat is not installed on
// this machine, so its application object is not registered: creating it fails as COM creation does, and
// no instance exists to call.
using System.Runtime.InteropServices;

namespace AcrobatLib
{
	public class AcroAppClass : AcroApp
	{
		private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public AcroAppClass()
		{
			throw _NotRegistered();
		}

		public bool Show() { throw _NotRegistered(); }

		public bool Hide() { throw _NotRegistered(); }

		public bool MenuItemExecute(string menuItemName) { throw _NotRegistered(); }

		public object GetActiveDoc() { throw _NotRegistered(); }

		public bool CloseAllDocs() { throw _NotRegistered(); }

		public bool Exit() { throw _NotRegistered(); }

		private static COMException _NotRegistered()
		{
			return new COMException("Class not registered: AcroExch.App", REGDB_E_CLASSNOTREG);
		}
	}
}
