// Stand-in for the outside WIA automation library interop (Interop.WIA, from the Windows component wiaaut.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A device property.
namespace WIA
{
	public interface Property
	{
		int PropertyID { get; }

		object Value { get; }
	}
}
