// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects come
// from Word's stand-in (its CommandBars): the toolbars and buttons a caller adds are kept (they show nothing), and a
// button's Execute raises its Click as Word does when the user presses it.
namespace Microsoft.Office.Core
{
	public interface CommandBars
	{
		CommandBar this[object Index] { get; }

		CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
	}
}
