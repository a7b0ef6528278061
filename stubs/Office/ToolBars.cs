// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects come
// from Word's stand-in (its CommandBars): the toolbars and buttons a caller adds are kept (they show nothing), and a
// button's Execute raises its Click as Word does when the user presses it.
namespace Microsoft.Office.Core
{
	using System;
	using System.Collections.Generic;

	/// <summary>The command bars of an Office application: the toolbars added to it, by name.</summary>
	public class ToolBars : CommandBars
	{
		private readonly List<ToolBar> _Bars = new List<ToolBar>();

		/// <summary>The toolbar of the name (or the index, 1-based); a name no toolbar has is an invalid argument, as in Office.</summary>
		public CommandBar this[object Index]
		{
			get
			{
				if (Index is int)
					return _Bars[(int)Index - 1];
				ToolBar bar = _Bars.Find(b => string.Equals(b.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
				if (bar == null)
					throw new ArgumentException("The value is out of range: no command bar " + Index + ".");
				return bar;
			}
		}

		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			var bar = new ToolBar(this, (string)Name);
			_Bars.Add(bar);
			return bar;
		}

		internal void Deleted(ToolBar bar)
		{
			_Bars.Remove(bar);
		}
	}
}
