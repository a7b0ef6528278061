// Stand-in for the outside DSOFramer ActiveX interop (Interop.DSOFramer): the control's activation policy
// flags, with the values of its type library.
namespace Interop.DSOFramer
{
	public enum dsoActivationPolicy
	{
		dsoKeepUIActiveOnAppDeactive = 1
	}
}
