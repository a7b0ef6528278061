/*
 * Declares a wizard action with transaction begin, perform with progress notification, commit and
 * rollback.
 */
namespace Dravodor.FUIS.Wizard.Blocks
{
	using Dravodor.FUIS.ActionProgress;
	public interface IAction
	{
		string Description { get; }
		void BeginTransaction();
		void Perform(INotificatable actionProgressNotificatable);
		void CommitTransaction();
		void RollbackTransaction();
	}
}
