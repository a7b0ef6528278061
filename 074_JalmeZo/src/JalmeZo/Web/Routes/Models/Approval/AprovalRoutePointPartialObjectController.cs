/*
 * Controller for the approval route point partial form, created by the CreateObjectController
 * methods of the approval and result-of-approval form infos; all loading and saving work is handed
 * to the base route point controller.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Routes.Models.RoutePoint;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace JalmeZo.Web.Routes.Models.Approval
{

    /// <summary>
    /// Класс для инициализации формы "Точка маршрута - Согласовалавние"
    /// </summary>
    public class AprovalRoutePointPartialObjectController : BaseRoutePointPartialObjectController
    {
        /// <summary>
        /// Создать объект PartialFormController 
        /// </summary>
        /// <param name="formInfo"></param>
        /// <param name="ApplicationController"></param>
        /// <param name="partialFormModel"></param>
        public AprovalRoutePointPartialObjectController(Modules.Forms.IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// Only calls the base method; removing that call would skip the shared route point loading
        /// for approval forms.
        /// </summary>
        public override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        /// <summary>
        /// Only calls the base method; removing that call would skip the shared route point saving
        /// for approval forms.
        /// </summary>
        public override void BeforeSave()
        {
            base.BeforeSave();
        }
    }
}
