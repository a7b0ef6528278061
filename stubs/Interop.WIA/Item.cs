// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). An item of a device (a page to transfer).
namespace WIA
{
	public interface Item
	{
	}
}
