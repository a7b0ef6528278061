/*
 * Supplies the description strings shown on the actions confirmation page.
 */
namespace Dravodor.FUIS.Wizard.Blocks
{
	public interface IActionsConfirmationPageSupplier
	{
		string[] ActionConfirmationDescriptions { get; }
	}
}
