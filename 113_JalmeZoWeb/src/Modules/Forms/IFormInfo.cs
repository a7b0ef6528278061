using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Modules.Forms
{
    /// <summary>
    /// Definuje formulář v modulu, tento interface je zásadní pro definici formulářů je
    /// skládán spolu s implementací <see cref="IPartialViewObjectController"/>.
    /// </summary>
    public interface IFormInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the assoicated category names
        /// </summary>
        string[] CategoryNames { get; }

        /// <summary>
        /// Creates an object controller
        /// </summary>
        /// <param name="applicationController">application controller</param>
        /// <param name="objectModel">the view model</param>
        IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel);
    }
}
