// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects come
// from Word's stand-in (its CommandBars): the toolbars and buttons a caller adds are kept (they show nothing), and a
// button's Execute raises its Click as Word does when the user presses it.
namespace Microsoft.Office.Core
{
	using System;

	/// <summary>A button of a toolbar: pressed (Execute), it raises its Click.</summary>
	public class ToolBarButton : CommandBarButton
	{
		public string Caption { get; set; }

		public string Tag { get; set; }

		public MsoButtonStyle Style { get; set; }

		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public void Execute()
		{
			bool cancelDefault = false;
			_CommandBarButtonEvents_ClickEventHandler click = Click;
			if (click != null)
				click(this, ref cancelDefault);
		}

		/// <summary>The clipboard's picture as the button's face: not done (no button is drawn here).</summary>
		public void PasteFace()
		{
			throw new NotSupportedException();
		}
	}
}
