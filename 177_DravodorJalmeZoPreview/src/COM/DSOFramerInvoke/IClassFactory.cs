using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Preview.COM.DSOFramerInvoke
{
	/// <summary>
	/// The COM class factory (unknwn.h) that DllGetClassObject hands out. Only CreateInstance,
	/// the first method of its vtable, is declared.
	/// </summary>
	[ComImport]
	[Guid("00000001-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IClassFactory
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		object CreateInstance([MarshalAs(UnmanagedType.IUnknown)] object outer, ref System.Guid riid);
	}
}
