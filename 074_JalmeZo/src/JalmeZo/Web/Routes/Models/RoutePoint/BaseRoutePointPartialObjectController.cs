/*
 * Drives the load and save cycle of a route point partial form. On load it asks a
 * WebRoutePointHelper for the point's state and copies each value into the partial property bag
 * under BaseRoutePoint.FormUniqueName, where BaseRoutePoint reads it for display. On save it reads
 * the posted values back from the same bag: notification choices, the do-not-close option,
 * forbidden attributes and the term in days. It then writes them onto the route point object
 * before the base save runs. After saving it fills the executor, reloads the model and flags the
 * routes grid for reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DS;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.ProtectionAgainstModificationFieldsRoute.Attributes;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.Route;
using EDMS_Routes_BasePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint;

namespace JalmeZo.Web.Routes.Models.RoutePoint
{
    /// <summary>
    /// Partial-view controller for route points; derived controllers can extend _InitializeForm to
    /// store more keys.
    /// </summary>
    public class BaseRoutePointPartialObjectController : BasePartialViewObjectController
    {
        protected bool _IsExecution;

        public BaseRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) :
            base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// The base load runs first, then the form is forced into view-and-edit mode. The helper's
        /// control state is updated before its values are copied, and the helper is disposed once
        /// _InitializeForm returns.
        /// </summary>
        public override void BeforeLoad()
        {
            base.BeforeLoad();

            _PartialFormModel.EditMode = JalmeZo.Web.Models.EditMode.ViewAndEdit;
            using (var routeHelper = new WebRoutePointHelper(_PartialFormModel.ObjectHolder))
            {
                routeHelper.UpdateControlsState();
                _InitializeForm(routeHelper);
            }
        }

        /// <summary>
        /// Runs after the base save; the executor step can trigger a second save of the same object
        /// holder.
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();

            if (_PartialFormModel.ObjectHolder == null)
            {
                // Without an object holder nothing is reloaded and the grid reload flag is not
                // set.
                return;
            }

            if (_PartialFormModel.ObjectHolder[Executor.Tag].Exists)
            {
                // The executor's OID is passed to FillRoutePointExecutor, and the resulting
                // changes are saved at once.
                var exec = _PartialFormModel.ObjectHolder[Executor.Tag].OID;
                WebRouteManager.FillRoutePointExecutor(_PartialFormModel.ObjectHolder, exec);
                _PartialFormModel.ObjectHolder.SaveChanges();
            }

            // The model is reloaded first, and the grid reload flag is set afterwards, so the
            // reloaded model carries the flag.
            _PartialFormModel.Load(_ApplicationController);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.NEED_RELOAD_ROUTES_GRID, true);
        }

        /// <summary>
        /// Copies each computed state value from the helper into the bag. Every key here must be
        /// one BaseRoutePoint reads, or the view shows that flag as false.
        /// </summary>
        protected virtual void _InitializeForm(WebRoutePointHelper routeHelper)
        {
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.NeedBeforeLoadName, routeHelper.CanAccessToPoint);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.NEED_RELOAD_ROUTES_GRID, routeHelper.IsNeedReloadRoutesGrid);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_AUTHOR_DISABLED, routeHelper.IsAuthorDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_ESTIMATED_TIME_DISABLED, routeHelper.IsEstimatedTimeDisabled);
          
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EXAMINATION_DATE_DISABLED, routeHelper.IsExaminationDateDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EXECUTION_AUTHOR_CONTENT_DISABLED, routeHelper.IsExecutionAuthorContentDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EXECUTION_EXECUTOR_CONTENT_DISABLED, routeHelper.IsExecutionExecutorContentDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EXECUTION_EXECUTOR_CONTENT_VISIBLE, routeHelper.IsExecutionExecutorContentVisible);

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EXECUTOR_DISABLED, routeHelper.IsExecutorDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_REPORT_DISABLED, routeHelper.IsReportDisabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_TASK_TYPE_DISABLED, routeHelper.IsTaskTypeDisabled);
            // Stored negated: the helper reports "enabled" while the view expects a "disabled"
            // flag.
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.DATE_TIME_PICKER_REPORT_DATE_DISABLED, !routeHelper.DateTimePickerReportDateEnabled);

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_AGREE_BUTTON_VISIBLE, routeHelper.IsAgreeButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_NOT_AGREE_BUTTON_VISIBLE, routeHelper.IsNotAgreeButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_ACCEPT_TO_EXECUTION_BUTTON_VISIBLE, routeHelper.IsAcceptToExecutionButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_CLOSE_BUTTON_VISIBLE, routeHelper.IsCloseButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_REVISION_BUTTON_VISIBLE, routeHelper.IsRevisionButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EDIT_CONTROL_ENABLED, routeHelper.IsEditControlEnabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_EMPTY_REPORT_DATE, routeHelper.IsEmptyReportDate);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_FORM_ENABLED, routeHelper.IsFormEnabled);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_ROUTE_ACTIVE, routeHelper.IsRouteActive);

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.IS_DESIGN_MODE, routeHelper.IsDesignMode);
            // Notification and security keys come from RouteControlPartialFormInfo, because the
            // route control form shares them.
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.DisableNotificationsFeature, routeHelper.DisableNotificationsFeature);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByAgreeName, routeHelper.NotifyByAgree);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByNotAgreeName, routeHelper.NotifyByNotAgree);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.IsNotificationsEnabledName, routeHelper.IsNotificationsEnabled);

            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.DoNotCloseRouteByResultApprovalName, routeHelper.DoNotCloseRouteByResultApproval);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.IsDoNotCloseRouteByResultButtonVisibleName, routeHelper.IsDoNotCloseRouteByResultButtonVisible);
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName, routeHelper.AttributesForbiddenForModification);
            // The term is stored under the key that TermInDaysFieldSettings reads and that
            // _SaveRoutineEstimatedDate parses on save.
            _PartialFormModel.SetPartialPropertyValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.TERM_IN_DAYS_PROPERTY, routeHelper.TermInDays);
        }

        /// <summary>
        /// All posted values are applied to the object holder before base.BeforeSave, so they are
        /// included in that save.
        /// </summary>
        public override void BeforeSave()
        {
            var needNotifyOnCloseByAgree = _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByAgreeName);
            var needNotifyOnCloseByNotAgree = _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByNotAgreeName);
            var needNotifyStateSaveName = _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyStateSaveName).GetValueOrDefault();

            // Builds a flag combination in which a missing value counts as false. For example,
            // agree = true and not-agree = null gives Agree only; both true gives Agree |
            // NotAgree.
            var notifyByResult = NotifyPointClosedType.None;

            if (needNotifyOnCloseByAgree.HasValue &&  needNotifyOnCloseByAgree.Value)
            {
                notifyByResult |= NotifyPointClosedType.Agree;
            }

            if (needNotifyOnCloseByNotAgree.HasValue && needNotifyOnCloseByNotAgree.Value)
            {
                notifyByResult |= NotifyPointClosedType.NotAgree;
            }

            var routePointNotificationHelper = new PointNotifactionHelper(_PartialFormModel.ObjectHolder) { NotifactionState = notifyByResult };
            // Whether the notification settings count as changed comes from the posted state-save
            // flag, which defaults to false when absent.
            routePointNotificationHelper.SetSettingsDirty(needNotifyStateSaveName);

            routePointNotificationHelper.SaveSettings();

            var doNotCloseRouteByResultApproval = _PartialFormModel.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.DoNotCloseRouteByResultApprovalName);
            // The stored attribute is overwritten only when a value was posted; if the key is
            // absent, the current value stays.
            if (doNotCloseRouteByResultApproval.HasValue)
            {
                _PartialFormModel.ObjectHolder[DoNotCloseRouteByResultApproval.Tag].BoolValue = doNotCloseRouteByResultApproval.Value;
            }

            // Only users allowed to change security route settings update the forbidden list. For
            // anyone else the stored list is left unchanged, whatever was posted.
            if (RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(_PartialFormModel.ObjectHolder.Session))
            {
                var attributesForbiddenForModification = _PartialFormModel.GetPartialPropertyStringValue(BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName);

                // An empty or whitespace list removes the attribute. Otherwise the value is split
                // on ',' with no trimming, so "A,B" becomes ["A","B"] and "A, B" becomes ["A","
                // B"].
                if (string.IsNullOrWhiteSpace(attributesForbiddenForModification))
                {
                    _PartialFormModel.ObjectHolder[AttributesForbiddenForModification.Tag].DeleteValue();
                }
                else
                {
                    _PartialFormModel.ObjectHolder[AttributesForbiddenForModification.Tag].StringValues = attributesForbiddenForModification.Split(',');
                }
            }

            _SaveRoutineEstimatedDate();

            base.BeforeSave();
        }

        /// <summary>
        /// Rebuilds the point's date corrections. Existing corrections are kept, except any whose
        /// target is EstimatedFinishDate, and one new deadline correction may be added from the
        /// posted term. The rebuilt list then replaces the stored one.
        /// </summary>
        private void _SaveRoutineEstimatedDate()
        {
            var currentDateOffsetHolder = new DateTimeCorrectionInfoHolder();
            var newDateOffsetHolder = new DateTimeCorrectionInfoHolder();

            var dateCorrections = _PartialFormModel.ObjectHolder[EDMS_Routes_BasePoint.DateCorrections];
            if (dateCorrections.Exists)
            {
                var dateOffsetStrings = dateCorrections.StringValues;
                currentDateOffsetHolder.Deserialize(dateOffsetStrings);

                foreach (var item in currentDateOffsetHolder)
                {
                    // Any old deadline correction is dropped on every save, even when no new term
                    // is posted.
                    if (item.DstTag.IsEquals(EstimatedFinishDate.Tag))
                    {
                        continue;
                    }

                    newDateOffsetHolder.AddValue(item);
                }
            }

            string rez = _PartialFormModel.GetPartialPropertyStringValue(BaseRoutePoint.FormUniqueName, BaseRoutePoint.TERM_IN_DAYS_PROPERTY);

            // An empty term adds no deadline correction, and the stored finish date is left as it
            // is.
            if(!string.IsNullOrEmpty(rez))
            {
                try
                {
                    //set offset by term    
                    int days;
                    // A value that does not parse as an integer is ignored: the finish date stays
                    // as it was, but old deadline corrections were still dropped above.
                    if (int.TryParse(rez, out days))
                    {
                        // A parsed term replaces any explicit deadline: the stored finish date is
                        // deleted, and so is the model's "Estimated finish date" property, so the
                        // old value cannot be saved again.
                        _PartialFormModel.ObjectHolder[EstimatedFinishDate.Tag].DeleteValue();

                        if (_PartialFormModel.Properties != null && _PartialFormModel.Properties.ContainsKey("Estimated finish date"))
                        {
                            _PartialFormModel.Properties.Remove("Estimated finish date");
                        }

                        // Only a positive term adds a correction. For example, "5" sets the
                        // deadline to StartDate plus 5 days once the points start. A term of 0 or
                        // less leaves the point with no finish date.
                        if (days > 0)
                        {
                            var termDescriptor = new DateTimeCorrectionDescriptor();
                            termDescriptor.Context = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.RouteManagerEventType.OnAfterPointsStarted;
                            termDescriptor.SrcTag = StartDate.Tag;
                            termDescriptor.DstTag = EstimatedFinishDate.Tag;
                            termDescriptor.TimeSpan = new TimeSpan(days, 0, 0, 0);

                            newDateOffsetHolder.AddValue(termDescriptor);
                        }
                    }
                }
                catch
                {
                    throw;
                }
                
            }

            var newDateStrings = newDateOffsetHolder.Serialize();

            // An empty serialized list deletes the attribute instead of storing an empty value.
            if (newDateStrings.Length > 0)
            {
                dateCorrections.StringValues = newDateStrings;
            }
            else
            {
                dateCorrections.DeleteValue();
            }
        }
    }
}
