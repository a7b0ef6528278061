// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects come
// from Word's stand-in (its CommandBars): the toolbars and buttons a caller adds are kept (they show nothing), and a
// button's Execute raises its Click as Word does when the user presses it.
namespace Microsoft.Office.Core
{
	using System;
	using System.Collections.Generic;

	/// <summary>The controls of a toolbar, in the order they were added.</summary>
	public class ToolBarControls : CommandBarControls
	{
		private readonly List<CommandBarControl> _Controls = new List<CommandBarControl>();

		public int Count { get { return _Controls.Count; } }

		/// <summary>The control at the index (1-based) or of the caption.</summary>
		public CommandBarControl this[object Index]
		{
			get
			{
				if (Index is int)
					return _Controls[(int)Index - 1];
				CommandBarControl control = _Controls.Find(c => c.Caption == (string)Index);
				if (control == null)
					throw new ArgumentException("The value is out of range: no control " + Index + ".");
				return control;
			}
		}

		/// <summary>Adds a button (the one type of control the callers add) at the toolbar's end.</summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			if (!(Type is MsoControlType) || (MsoControlType)Type != MsoControlType.msoControlButton)
				throw new NotSupportedException();
			var button = new ToolBarButton();
			_Controls.Add(button);
			return button;
		}
	}
}
