// No part held this interface; written from the forms that declare it (ApprovalAutorForm). No caller uses a member
// of it, so it only marks the kind of card.
namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Marks a route point card of an approval (coordination) task.
    /// </summary>
    public interface IApprovalForm
    {
    }
}
