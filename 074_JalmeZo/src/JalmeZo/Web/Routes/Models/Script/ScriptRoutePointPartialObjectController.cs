/*
 * Prepares the read-only script route point form before it loads. It hides the executors container
 * and copies the point's script reference, result text and an execution status into the partial
 * properties that ScriptHelper later reads. The status comes from the finish date and the
 * coordination result: with no finish date the point is not executed. A finished point is
 * executed, executed with error or skipped, depending on that result.
 */
using JalmeZo.Web.Modules.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.ToolBar;

using JalmeZo.Web.Extenders;

using JalmeZo.Web.Routes.Models.Execution;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;
using JalmeZo.Web.Routes.Views.Script;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.SimpleControls.Helpers;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.EDMS.Plugins.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;

namespace JalmeZo.Web.Routes.Models.Script
{
    public class ScriptRoutePointPartialObjectController : BasePartialViewObjectController
    {
        #region конструкторы

		public ScriptRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
        #endregion

        #region методы

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            // This controller has no save override; the form is only viewed.
            _PartialFormModel.EditMode = EditMode.ViewOnly;

            _HideExecutorsForm();

            // Each value is copied only when its attribute exists, so a missing script or result
            // leaves that partial property unset.
            if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Script.Tag].Exists)
            {
                _SaveValue(ScriptRoutePointPartialFormInfo.SciptProperyName, _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Script.Tag].OID);
            }

            if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag].Exists)
            {
                _SaveValue(ScriptRoutePointPartialFormInfo.ResultProperyName, _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag].StringValue);
            }

            // A finish date marks the point as run, and the coordination result then refines the
            // status. Example: finished with NotAgree gives StatusExecutedWithError; finished with
            // no result gives StatusExecuted.
            if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate.Tag].Exists)
            {
                // Default status for a finished point when neither result check below matches.
                string executeState = Resource.StatusExecuted;

                if (_PartialFormModel.ObjectHolder[CoordinatePoint.Attributes.CoordinationResult.Tag].Exists)
                {
                    DS.OID result = _PartialFormModel.ObjectHolder[CoordinatePoint.Attributes.CoordinationResult.Tag].OID;

                    if (result.IsEquals(Result.NotAgreeOID))
                    {
                        executeState = Resource.StatusExecutedWithError;
                    }

                    // The two checks are not exclusive; if both matched, the skipped status
                    // written last would stand.
                    if (result.IsEquals(Result.TakenOffFromConcordanceOID))
                    {
                        executeState = Resource.StatusExecutionSkipped;
                    }
                }

                _SaveValue(ScriptRoutePointPartialFormInfo.StateExecutionScriptProperyName, executeState);
            }
            else
            {
                _SaveValue(ScriptRoutePointPartialFormInfo.StateExecutionScriptProperyName, Resource.StatusNotExecuted);
            }
        }

        /// <summary>
        /// Same hiding rule as the route controller's linked-document-types form, keyed on the
        /// RoutePoint Executors attribute: only the first matching container is hidden.
        /// </summary>
        private void _HideExecutorsForm()
        {
            foreach (var formInfoHolder in _PartialFormModel.FormInfosHolders)
            {
                if (formInfoHolder.FormInfo is CustomPartialContainerInfo)
                {
                    var formInfo = formInfoHolder.FormInfo as CustomPartialContainerInfo;
                    if (!string.IsNullOrWhiteSpace(formInfo.ContainerTag) &&
                        formInfo.ContainerTag.ToPropertyTag().IsEquals(
                            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag))
                    {
                        formInfoHolder.Visible = false;
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
