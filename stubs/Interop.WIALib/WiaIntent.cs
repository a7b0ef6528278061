// Stand-in for the outside WIA scripting library interop (Interop.WIALib, from the Windows component wiascr.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). Image intents, with the
// values of the WIA headers.
namespace WIALib
{
	public enum WiaIntent
	{
		ImageTypeColor = 1
	}
}
