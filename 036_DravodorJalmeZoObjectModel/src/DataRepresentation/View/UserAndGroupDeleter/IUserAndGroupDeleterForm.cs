/*
 * Declares a form that raises a DeleteingUser event, using the delegate declared just above it.
 */
using DS;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter
{
	public delegate void DeleteingACLEntityEventHandler(object sender, DeleteingACLEntityEventArgs e);
	public interface IUserAndGroupDeleterForm
	{
		event DeleteingACLEntityEventHandler DeleteingUser;
	}
}
