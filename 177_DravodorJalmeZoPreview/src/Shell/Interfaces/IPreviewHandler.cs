using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Preview.Shell.Interfaces
{
	/// <summary>
	/// Windows shell preview handler (shobjidl.h). Only the leading methods are declared; the vtable
	/// order must stay as in the SDK.
	/// </summary>
	[ComImport]
	[Guid("8895b1c6-b41f-4c1c-a562-0d564250836f")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPreviewHandler
	{
		void SetWindow(IntPtr hwnd, ref RECT rect);

		void SetRect(ref RECT rect);

		void DoPreview();

		void Unload();
	}
}
