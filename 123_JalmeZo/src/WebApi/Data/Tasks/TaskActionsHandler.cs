/*
 * Checks and carries out one action by the session's acting user on a task, then returns a freshly
 * built descriptor. ApplyActions first runs ValidateAction, which throws ApplicationException when
 * the user has the wrong role (author or executor), when the task type does not fit the action, or
 * when a required result is missing. It then dispatches to private writers that set the report
 * text, content text, report date or coordination result, or that finish the route point through
 * the route manager module. After the writes, UpdateProperties reloads the properties and clears
 * the cached role flags, and GetTaskDescriptor builds the answer from the reloaded values.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;
using JalmeZo.WebApi.Interfaces.Tasks;

namespace JalmeZo.WebApi.Data.Tasks
{
    public class TaskActionsHandler : TaskAnalyzer
    {
        public TaskActionsHandler(ISession session, DS.OID oID) : base(session, oID)
        {
        }

        /// <summary>
        /// The method either returns true or throws. ApplyActions ignores the return value, so the
        /// exceptions are what actually take effect.
        /// </summary>
        private bool ValidateAction(TaskActionDescriptor taskActionDescriptor)
        {
            // A null descriptor is rejected here, which lets ApplyActions read its members
            // afterwards without another check.
            if (taskActionDescriptor == null)
            {
                throw new ApplicationException("TaskActionDescriptorIsNull");
            }

            // Actions is matched as a single value. A combination of flags, such as
            // AvailableActions builds, equals none of these members unless it happens to equal one
            // of them, and so ends in ActionNotFound.
            switch (taskActionDescriptor.Actions)
            {
                // Close is allowed only for the author and only before a report date exists;
                // Cansel requires the opposite date state. Together they cover both states, and
                // both lead only to ClosePoint.
                case TaskActions.Close:
                    {
                        if (!this.IsAuthor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotAuthor);
                        }

                        if (this.ReportDate != DateTime.MinValue)
                        {
                            throw new ApplicationException("TaskHaveReport");
                        }

                        return true;
                    }
                case TaskActions.Cansel:
                    {
                        if (!this.IsAuthor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotAuthor);
                        }

                        if (this.ReportDate == DateTime.MinValue)
                        {
                            throw new ApplicationException("TaskDoesn'tHaveReport");
                        }

                        return true;
                    }
                // Each executor action needs the matching task type. For example, sending
                // Examination for a task whose Type is Signing throws InvalidActionForThisTask.
                case TaskActions.ForExecutionAutomaticClosing:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.ExecutionAutoClose))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        return true;
                    }
                case TaskActions.ForExecutionManualClosing:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Execution))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        return true;
                    }
                case TaskActions.Examination:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Examination))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        return true;
                    }
                // Actions that record a coordination outcome also require a result other than
                // None, because ProcessCoordinationResultSet maps only True and False.
                case TaskActions.Signing:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Signing))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        if (taskActionDescriptor.Result == TaskActionsResult.None)
                        {
                            throw new ApplicationException("ActionResultIsNone");
                        }
                        return true;
                    }
                case TaskActions.Registration:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Registration))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        if (taskActionDescriptor.Result == TaskActionsResult.None)
                        {
                            throw new ApplicationException("ActionResultIsNone");
                        }
                        return true;
                    }
                case TaskActions.Resolution:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Resolution))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        if (taskActionDescriptor.Result == TaskActionsResult.None)
                        {
                            throw new ApplicationException("ActionResultIsNone");
                        }
                        return true;
                    }
                case TaskActions.Approval:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        if (!DS.OIDExtensions.IsEquals(this.Type, TaskType.Approval))
                        {
                            throw new ApplicationException("InvalidActionForThisTask");
                        }
                        if (taskActionDescriptor.Result == TaskActionsResult.None)
                        {
                            throw new ApplicationException("ActionResultIsNone");
                        }
                        return true;
                    }
                // The report text may be saved by the executor whatever the task type or report
                // state is.
                case TaskActions.SaveReport:
                    {
                        if (!this.IsExecutor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotExecutor);
                        }
                        return true;
                    }
                // The author may change the content only until the executor has examined the task,
                // that is, while ExaminationDate is still MinValue.
                case TaskActions.SaveContent:
                    {
                        if (!this.IsAuthor)
                        {
                            throw new ApplicationException(Resourses.Resource.UserIsNotAuthor);
                        }
                        if (this.IsExaminationByExecutor)
                        {
                            throw new ApplicationException("ExecutorExaminationThisTask");
                        }
                        return true;
                    }
                default:
                    {
                        throw new ApplicationException("ActionNotFound");
                    }
            }
        }

        /// <summary>
        /// Запускает действия совершенные над задачей.
        /// </summary>
        /// <param name="taskActionDescriptor">Дескриптор с действиями и параметрами для задачи.</param>
        /// <returns>Возвращает дескриптор задачи с новыми состоянием и свойствами.</returns>
        public AdvancedTaskDescriptor ApplyActions(TaskActionDescriptor taskActionDescriptor)
        {
            // Any rejection is thrown here, before anything is written to the server.
            ValidateAction(taskActionDescriptor);

            switch (taskActionDescriptor.Actions)
            {
                // Close and Cansel have identical effects; they differ only in the checks made
                // during validation.
                case TaskActions.Close:
                    {
                        this.ClosePoint();
                        break;
                    }
                case TaskActions.Cansel:
                    {
                        this.ClosePoint();
                        break;
                    }
                case TaskActions.ForExecutionAutomaticClosing:
                    {
                        // The text is written first and then the report date. If the text is blank
                        // it is skipped, but the report date is still stamped.
                        this.SetReportText(taskActionDescriptor.TextResult);
                        this.SetReportDate();
                        break;
                    }
                case TaskActions.ForExecutionManualClosing:
                    {
                        this.SetReportText(taskActionDescriptor.TextResult);
                        this.SetReportDate();
                        break;
                    }
                case TaskActions.Examination:
                    {
                        // This writes the read flag only if the task has not been examined
                        // already.
                        this.ExamineTaskByExecutor();
                        break;
                    }
                case TaskActions.Signing:
                    {
                        this.SetReportText(taskActionDescriptor.TextResult);
                        // The text is written before the result. ProcessCoordinationResultSet then
                        // stores the result, stamps the report date and finishes the point.
                        this.ProcessCoordinationResultSet(taskActionDescriptor.Result);
                        break;
                    }
                case TaskActions.Registration:
                    {
                        // The report text is written before the exception, so that change stays on
                        // the server even though the call fails and returns no descriptor.
                        this.SetReportText(taskActionDescriptor.TextResult);
                        throw new ApplicationException(Resourses.Resource.RegistrationActionNotImplemented);
                    }
                case TaskActions.Resolution:
                    {
                        this.SetReportText(taskActionDescriptor.TextResult);
                        this.ProcessCoordinationResultSet(taskActionDescriptor.Result);
                        break;
                    }
                case TaskActions.Approval:
                    {
                        this.SetReportText(taskActionDescriptor.TextResult);
                        this.ProcessCoordinationResultSet(taskActionDescriptor.Result);
                        break;
                    }
                case TaskActions.SaveReport:
                    {
                        this.SetReportText(taskActionDescriptor.TextResult);
                        break;
                    }
                case TaskActions.SaveContent:
                    {
                        this.SetContentText(taskActionDescriptor.TextResult);
                        break;
                    }
            }

            // The reload makes the descriptor show the values now on the server, and it resets the
            // cached IsAuthor and IsExecutor flags.
            this.UpdateProperties();

            // For an executor, GetTaskDescriptor also marks the task as examined if it has not
            // been yet, so any executor action leaves the read flag set.
            return this.GetTaskDescriptor();

        }

        /// <summary>
        /// True maps to Agree and False to NotAgree; any other value throws before anything is
        /// written. A successful call always stamps the report date and closes the point
        /// afterwards.
        /// </summary>
        private void ProcessCoordinationResultSet(TaskActionsResult result)
        {
            var coordinationResultOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            switch (result)
            {
                case TaskActionsResult.True:
                    {
                        coordinationResultOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID;
                        break;
                    }
                case TaskActionsResult.False:
                    {
                        coordinationResultOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.NotAgreeOID;
                        break;
                    }
                default:
                    {
                        throw new ApplicationException("ActionResultIsNone");
                    }
            }

            Session.ObjectDataManager.SetProperties(this.OID, new[]
            {
                ObjectPropertyBuilder.Create(coordinationResultOID, PropertyTags.EDMS_Routes_VisePoint.CoordinationResult)
            });

            this.SetReportDate();
            this.ClosePoint();
        }

        /// <summary>
        /// Null or whitespace text is ignored, so an existing report is kept rather than cleared;
        /// these actions offer no way to empty the report.
        /// </summary>
        private void SetReportText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                Session.ObjectDataManager.SetProperties(this.OID, new[]
                {
                    ObjectPropertyBuilder.Create(text, PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT)
                });
            }
        }
        
        /// <summary>
        /// Content follows the same rule: blank text leaves the stored content unchanged.
        /// </summary>
        private void SetContentText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                Session.ObjectDataManager.SetProperties(this.OID, new[]
                {
                    ObjectPropertyBuilder.Create(text, PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT)
                });
            }
        }

        /// <summary>
        /// The report date is the session's UTC time converted to local time. Each call overwrites
        /// the previous value.
        /// </summary>
        private void SetReportDate()
        {
            var currentTime = this.Session.UTCTime.ToLocalTime();

            Session.ObjectDataManager.SetProperties(this.OID, new[]
            {
                ObjectPropertyBuilder.Create(currentTime, PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE)
            });
        }

        /// <summary>
        /// The route manager is looked up by module name and by the interface's full type name, and
        /// the using block disposes it after the single call. RouteOID must already have been
        /// loaded by GetProperties.
        /// </summary>
        private void ClosePoint()
        {
            using (var cm = (IRouteManager)this.Session.ExternalModulesManager.GetExternalModuleInterface(
                    "Business logic",
                    typeof(IRouteManager).FullName))
            {
                cm.SetPointFinished(RouteOID, new[] {OID});
            }
        }
    }
}
