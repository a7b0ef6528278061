// Stand-in for the outside DSOFramer ActiveX interop (Interop.DSOFramer): the control's border styles,
// with the values of its type library.
namespace Interop.DSOFramer
{
	public enum dsoBorderStyle
	{
		dsoBorderNone = 0
	}
}
