// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). Image intents, with the library's values.
namespace WIA
{
	public enum WiaImageIntent
	{
		UnspecifiedIntent = 0
	}
}
