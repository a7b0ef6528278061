/*
 * Approval route point view model that keeps the base route point behaviour but changes two
 * things: the executor caption comes from the coordination resource text, and the task type field
 * is not offered.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Models;
using JalmeZo.Web.Routes.Models.Execution;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.SimpleControls.Model;


namespace JalmeZo.Web.Routes.Models.Approval
{
    public class ApprovalRoutePoint : BaseRoutePoint
    {
        public override string ExecutorText
        {
            get { return Resources.CoOrdinate; }
        }
        /// <summary>
        /// Контрол с видом задания на исполнение. В данной точке маршрута мы его не выводим
        /// </summary>
        public override SimpleControlSettings TaskTypeFieldSettings
        {
            // Returns null instead of the base control settings, so this point supplies no task
            // type control at all.
            get { return null; }
        }
    }
}
