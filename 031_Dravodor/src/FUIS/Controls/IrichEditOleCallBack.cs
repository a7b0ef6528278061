/*
 * Declares the managed COM import of the rich edit OLE callback interface, plus an OLE render enum
 * and a storage medium struct. The runtime passes these signatures through to native code, so the
 * methods must stay in the native order and keep their parameter types.
 */
namespace Dravodor.FUIS.Controls
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using Dravodor.FUIS;

	/// <summary>
	/// As an IUnknown-based import, calls go by vtable slot, so reordering or inserting methods
	/// would send calls to the wrong native slot.
	/// </summary>
	[ComImport]
	[Guid("00020D03-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IRichEditOleCallback
	{
		/// <summary>
		/// PreserveSig hands back the raw HRESULT as an int rather than turning failure codes into
		/// exceptions.
		/// </summary>
		[PreserveSig]
		int GetNewStorage(out IStorage ret);
		[PreserveSig]
		int GetInPlaceContext(IntPtr lplpFrame, IntPtr lplpDoc, IntPtr lpFrameInfo);
		[PreserveSig]
		int ShowContainerUI(int fShow);
		[PreserveSig]
		int QueryInsertObject(ref Guid lpclsid, IntPtr lpstg, int cp);
		[PreserveSig]
		int DeleteObject(IntPtr lpoleobj);
		[PreserveSig]
		int QueryAcceptData(IDataObject lpdataobj,
							IntPtr lpcfFormat, int reco, int fReally, IntPtr hMetaPict);
		[PreserveSig]
		int ContextSensitiveHelp(int fEnterMode);
		[PreserveSig]
		int GetClipboardData(CHARRANGE lpchrg, int reco, IntPtr lplpdataobj);
		[PreserveSig]
		int GetDragDropEffect(bool fDrag, int grfKeyState, ref int pdwEffect);
		[PreserveSig]
		int GetContextMenu(short seltype, IntPtr lpoleobj, CHARRANGE lpchrg, out IntPtr hmenu);
	}

	[ComVisible(false)]
	public enum OLERENDER
	{
		OLERENDER_NONE = 0,
		OLERENDER_DRAW = 1,
		OLERENDER_FORMAT = 2,
		OLERENDER_ASIS = 3
	}

	[ComVisible(false)]
	public struct STGMEDIUM
	{
		public int tymed;
		public IntPtr unionmember;
		public IntPtr pUnkForRelease;
	}
}
