// Stand-in for the outside Adobe Acrobat automation interop (AcrobatLib, from Acrobat's type library),
// written from the calls of part 145 (Dravodor.ImageScanning). A document open in a window.
namespace AcrobatLib
{
	public interface AcroAVDoc
	{
		object GetPDDoc();

		bool Close(int noSave);
	}
}
