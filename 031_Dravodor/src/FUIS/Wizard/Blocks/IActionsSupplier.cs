/*
 * Supplies the array of actions a wizard block contributes.
 */
namespace Dravodor.FUIS.Wizard.Blocks
{
	public interface IActionsSupplier
	{
		IAction[] Actions { get; }
	}
}
