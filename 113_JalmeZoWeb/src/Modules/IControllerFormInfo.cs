using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Modules
{
    /// <summary>
    /// The controller action based infomation about the form or partial form
    /// </summary>
    public interface IControllerFormInfo : IFormInfo
    {
        /// <summary>
        /// Gets the controller name which will be additionaly provided in the querystring
        /// </summary>
        string ControllerName { get; }
        /// <summary>
        /// Gets the action name which will be additionaly provided in the querystring
        /// </summary>
        string ActionName { get; }

        /// <summary>
        /// True, pokud se má formulář pro subform pokusit načíst již při načítání formuláře rodiče
        /// </summary>
        bool ShowInLoad { get; }
    }
}
