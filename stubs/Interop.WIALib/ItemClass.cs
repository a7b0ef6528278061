// Stand-in for the outside WIA scripting library interop (Interop.WIALib, from the Windows component wiascr.dll),
// written from the calls of part 145 (Dravodor.ImageScanning). A device or an acquired item.
namespace WIALib
{
	public interface ItemClass
	{
		object GetItemsFromUI(WiaFlag flags, WiaIntent intent);

		void Transfer(string fileName, bool asyncTransfer);
	}
}
