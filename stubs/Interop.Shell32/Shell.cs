// Stand-in for the outside shell automation interop (Interop.Shell32, from the Windows component shell32.dll),
// written from the calls of part 021 (Dravodor.JalmeZo.FileImport.Plugin). Its objects come only from the
// registered COM class Shell.Application; where that class is not registered, creating it fails before any
// member is called.
namespace Shell32
{
	public interface Shell
	{
		Folder NameSpace(object vDir);
	}
}
