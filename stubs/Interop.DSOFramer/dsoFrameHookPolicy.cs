// Stand-in for the outside DSOFramer ActiveX interop (Interop.DSOFramer): when the control hooks its
// top-level frame window, with the values of its type library.
namespace Interop.DSOFramer
{
	public enum dsoFrameHookPolicy
	{
		dsoSetOnFirstOpen = 1
	}
}
