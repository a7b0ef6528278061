/*
 * Supplies an integer priority for ordering action execution.
 */
namespace Dravodor.FUIS.Wizard.Blocks
{
	public interface IActionExecutionPrioritySupplier
	{
		int ActionExecutionPriority { get; }
	}
}
