// Stand-in for the outside shell automation interop (Interop.Shell32, from the Windows component shell32.dll),
// written from the calls of part 021 (Dravodor.JalmeZo.FileImport.Plugin): one item of a shell folder.
namespace Shell32
{
	public interface FolderItem
	{
	}
}
