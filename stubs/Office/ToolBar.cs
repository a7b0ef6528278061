// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects come
// from Word's stand-in (its CommandBars): the toolbars and buttons a caller adds are kept (they show nothing), and a
// button's Execute raises its Click as Word does when the user presses it.
namespace Microsoft.Office.Core
{
	/// <summary>A toolbar added to an Office application; it shows nothing here.</summary>
	public class ToolBar : CommandBar
	{
		private readonly ToolBars _Owner;
		private readonly ToolBarControls _Controls = new ToolBarControls();

		internal ToolBar(ToolBars owner, string name)
		{
			_Owner = owner;
			Name = name;
		}

		public string Name { get; private set; }

		public bool Visible { get; set; }

		public CommandBarControls Controls { get { return _Controls; } }

		public void Delete()
		{
			_Owner.Deleted(this);
		}
	}
}
