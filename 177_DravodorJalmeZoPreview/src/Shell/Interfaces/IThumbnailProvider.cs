using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Preview.Shell.Interfaces
{
	/// <summary>
	/// Windows shell thumbnail provider (thumbcache.h). cx is the largest edge of the requested
	/// thumbnail; the alpha type comes back as WTS_ALPHATYPE.
	/// </summary>
	[ComImport]
	[Guid("e357fccd-a995-4576-b01f-234630154e96")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IThumbnailProvider
	{
		void GetThumbnail(uint cx, out IntPtr hBitmap, out uint alphaType);
	}
}
