// Stand-in for the outside Adobe Acrobat automation interop (AcrobatLib, from Acrobat's type library),
// written from the calls of part 145 (Dravodor.ImageScanning). The PDF document behind a window.
namespace AcrobatLib
{
	public interface AcroPDDoc
	{
		string GetFileName();

		bool Save(short saveType, string fullPath);

		bool Close();
	}
}
