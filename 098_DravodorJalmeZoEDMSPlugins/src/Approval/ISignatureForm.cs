// No part held this interface; written from the forms that declare it (SignatureAutorForm, SignatureAuthorExecutorForm). No caller uses a member
// of it, so it only marks the kind of card.
namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Marks a route point card of a signature task.
    /// </summary>
    public interface ISignatureForm
    {
    }
}
