// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A collection of Property.
namespace WIA
{
	public interface Properties : System.Collections.IEnumerable
	{
	}
}
