// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). The items chosen in the select dialog, counted from 1.
namespace WIA
{
	public interface Items
	{
		int Count { get; }

		Item this[int index] { get; }
	}
}
