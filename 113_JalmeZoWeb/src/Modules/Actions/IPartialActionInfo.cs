using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Modules.Actions
{
    /// <summary>
    /// A partial form shown as an action (button or bar) on the object page: ViewManager places it
    /// among the actions at its Position, rendered on the toolbar, instead of among the forms.
    /// </summary>
    public interface IPartialActionInfo : IPartialFormInfo
    {
    }
}
