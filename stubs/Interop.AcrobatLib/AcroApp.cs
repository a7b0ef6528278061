// Stand-in for the outside Adobe Acrobat automation interop (AcrobatLib, from Acrobat's type library),
// written from the calls of part 145 (Dravodor.ImageScanning). The application.
namespace AcrobatLib
{
	public interface AcroApp
	{
		bool Show();

		bool Hide();

		bool MenuItemExecute(string menuItemName);

		object GetActiveDoc();

		bool CloseAllDocs();

		bool Exit();
	}
}
