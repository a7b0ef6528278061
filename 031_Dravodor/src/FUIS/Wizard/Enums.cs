/*
 * Defines the wizard page layout choices and the close permission modes.
 */
namespace Dravodor.FUIS.Wizard
{
	public enum PageLayout : int
	{
		Interior,
		Exterior,
		None
	}

	public enum AllowClose : int
	{
		Ask,
		AlwaysAllow
	}		
}
