using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Preview.Shell.Interfaces
{
	/// <summary>
	/// Windows shell handler initialization by file path (propsys.h). grfMode is an STGM value.
	/// </summary>
	[ComImport]
	[Guid("b7d14566-0509-4cce-a71f-0a554233bd9b")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInitializeWithFile
	{
		void Initialize([MarshalAs(UnmanagedType.LPWStr)] string filePath, uint grfMode);
	}
}
