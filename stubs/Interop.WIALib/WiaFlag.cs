// Stand-in for the outside WIA scripting library interop (Interop.WIALib, from the Windows component wiascr.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). Select-dialog flags, with the
// values of the WIA headers.
namespace WIALib
{
	public enum WiaFlag
	{
		SingleImage = 2
	}
}
