/*
 * Controller for the registration route point form; it adds nothing to
 * BaseRoutePointPartialObjectController and only passes the form info, application controller and
 * form model to its constructor.
 */
namespace JalmeZo.Web.Routes.Models.Registration
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Forms;
    using JalmeZo.Web.Routes.Models.RoutePoint;

    public class RegistrationRoutePointPartialObjectController : BaseRoutePointPartialObjectController
    {
        public RegistrationRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
    }
}
