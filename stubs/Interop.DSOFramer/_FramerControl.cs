// Stand-in for the outside DSOFramer ActiveX interop (Interop.DSOFramer, from DSOFramer.ocx): the control's
// automation interface, with the members part 177 (Dravodor.JalmeZo.Preview) calls. Declared as a dispatch
// interface, so the real control is driven through IDispatch by member name.
using System.Runtime.InteropServices;

namespace Interop.DSOFramer
{
	[ComImport]
	[Guid("00460181-9E5E-11D5-B7C8-B8269041DD57")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _FramerControl
	{
		void Open(object Document, object ReadOnly, object ProgId, object WebUsername, object WebPassword);

		void Close();

		bool Titlebar { set; }

		bool Toolbars { set; }

		bool ModalState { set; }

		dsoBorderStyle BorderStyle { set; }

		uint BackColor { set; }

		bool Menubar { set; }

		dsoActivationPolicy ActivationPolicy { set; }

		dsoFrameHookPolicy FrameHookPolicy { set; }

		bool MenuAccelerators { set; }

		bool EventsEnabled { set; }
	}
}
