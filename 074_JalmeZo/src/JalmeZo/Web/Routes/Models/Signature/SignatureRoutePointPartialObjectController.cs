/*
 * Signature route point controller with no members of its own: all behaviour is inherited from
 * BaseRoutePointPartialObjectController. The constructor only forwards the form info, the
 * application controller and the partial form model to it.
 */
using JalmeZo.Web.Modules.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using JalmeZo.Web.Routes.Models.RoutePoint;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;

namespace JalmeZo.Web.Routes.Models.Signature
{
    public class SignatureRoutePointPartialObjectController : BaseRoutePointPartialObjectController
    {
        #region конструкторы
		public SignatureRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
		#endregion
    }
}
