// Stand-in for the Microsoft Office shared type library interop (office.dll, namespace Microsoft.Office.Core), which no
// package here serves; written from the callers in part 081 (Word toolbars of the template plug-in). Its objects only
// come from a running Office application (Word's CommandBars); Office is a COM server that is not installed here, so
// creating the Word application fails first and none of these is ever obtained.
namespace Microsoft.Office.Core
{
	public enum MsoBarPosition
	{
		msoBarTop = 1
	}
}
