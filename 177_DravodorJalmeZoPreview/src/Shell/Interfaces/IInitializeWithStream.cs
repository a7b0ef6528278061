using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Dravodor.JalmeZo.Preview.Shell.Interfaces
{
	/// <summary>
	/// Windows shell handler initialization by stream (propsys.h). grfMode is an STGM value.
	/// </summary>
	[ComImport]
	[Guid("b824b49d-22ac-4161-ac8a-9916e8fa3f7f")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInitializeWithStream
	{
		void Initialize(IStream stream, uint grfMode);
	}
}
