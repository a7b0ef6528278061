/*
 * Derives the state flags and the permitted actions for the session's acting user from the loaded
 * task properties, and builds the response descriptor. The role checks compare
 * RoleManager.ActAsUserOID with Author and Executor and are cached in nullable fields until
 * UpdateProperties clears them. Flags based on dates treat DateTime.MinValue as "not set". When
 * the current user is the executor, GetTaskDescriptor marks the task as examined before it reads
 * the values.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task;
using JalmeZo.WebApi.Interfaces.Tasks;
using System;

namespace JalmeZo.WebApi.Data.Tasks
{
    public class TaskAnalyzer : PointProperties
    {
        /// <summary>
        /// Null means the flag has not been computed yet. It is computed on first access and reset
        /// on every reload.
        /// </summary>
        private bool? _IsAuthor = null;
        private bool? _IsExecutor = null;

        /// <summary>
        /// Признак возможности выполнения действий над задачей.
        /// </summary>
        public bool IsAllowActions
        {
            // Actions are possible only while the task is active and has no finish date. A false
            // value here makes AvailableActions return None.
            get
            {
                return this.IsActive && this.FinishDate == DateTime.MinValue;
            }
        }
        /// <summary>
        /// Признак факта просмотра задачи исполнителем.
        /// </summary>
        public bool IsExaminationByExecutor
        {
            get
            {
                return (this.ExaminationDate != DateTime.MinValue);
            }
        }
        /// <summary>
        /// Признак наличия отчета по задаче.
        /// </summary>
        public bool IsPresentDateReport
        {
            get
            {
                return (this.ReportDate != DateTime.MinValue);
            }
        }
        /// <summary>
        /// Признак завершения задачи.
        /// </summary>
        public bool IsPresentDateFinish
        {
            get
            {
                return (this.FinishDate != DateTime.MinValue);
            }
        }
        /// <summary>
        /// Признак наличия резолюции Подписать/Согласовать. 
        /// </summary>
        public bool IsPresentResult
        {
            get
            {
                // A result counts as present when it is anything other than Unspecified, which is
                // the default that InitProperties sets.
                return (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(this.Result));
            }
        }
        /// <summary>
        /// Результат в виде строки для ответа. 
        /// </summary>
        public string StringResult
        {
            get
            {
                // Each access makes a fresh display-name lookup for the current Result.
                return this.Session.ObjectDataManager.GetObjectDisplayName(this.Result);
            }
        }

        public bool IsAuthor
        {
            get
            {
                if (!_IsAuthor.HasValue)
                {
                    // The comparison is made once. A change of acting user after the first access
                    // is not picked up until UpdateProperties clears the cache.
                    _IsAuthor = DS.OIDExtensions.IsEquals(Session.AccessControlManager.RoleManager.ActAsUserOID, this.Author);
                }

                return _IsAuthor.Value;
            }
        }

        public bool IsExecutor
        {
            get
            {
                if (!_IsExecutor.HasValue)
                {
                    _IsExecutor = DS.OIDExtensions.IsEquals(Session.AccessControlManager.RoleManager.ActAsUserOID, this.Executor);
                }

                return _IsExecutor.Value;
            }
        }

        /// <summary>
        /// Флаги возможных действий с задачей.
        /// </summary>
        public TaskActions AvailableActions
        {
            get
            {

                if (!this.IsAllowActions)
                {
                    return TaskActions.None;
                }

                TaskActions result = TaskActions.None;

                // IsPresentDateFinish is already false once IsAllowActions has passed. The author
                // gets Close before a report exists and Cansel after one exists, never both.
                if (this.IsAuthor && !this.IsPresentDateFinish)
                {
                    if (this.ReportDate == DateTime.MinValue)
                    {
                        result |= TaskActions.Close;
                    }

                    if (this.ReportDate != DateTime.MinValue)
                    {
                        result |= TaskActions.Cansel;
                    }
                }

                // Executor actions are offered only while no coordination result and no report
                // date exist. For example, an executor on a Signing task gets Signing; once the
                // result and report date are written, the executor is offered nothing. SaveReport
                // and SaveContent are never added here, although ValidateAction accepts them.
                if (this.IsExecutor
                    && !this.IsPresentResult
                    && !this.IsPresentDateReport
                )
                {
                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Approval))
                    {
                        result |= TaskActions.Approval;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.ExecutionAutoClose))
                    {
                        result |= TaskActions.ForExecutionAutomaticClosing;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Execution))
                    {
                        result |= TaskActions.ForExecutionManualClosing;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Examination))
                    {
                        result |= TaskActions.Examination;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Registration))
                    {
                        result |= TaskActions.Registration;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Resolution))
                    {
                        result |= TaskActions.Resolution;
                    }

                    if (DS.OIDExtensions.IsEquals(this.Type, TaskType.Signing))
                    {
                        result |= TaskActions.Signing;
                    }
                }

                return result;
            }
        }

        public TaskAnalyzer(ISession session, DS.OID oID) : base(session, oID)
        {
        }


        /// <summary>
        /// The role cache is cleared before the reload so that both flags are recomputed against
        /// the new Author and Executor.
        /// </summary>
        public override void UpdateProperties()
        {
            _IsAuthor = null;
            _IsExecutor = null;
            base.UpdateProperties();
        }

        /// <summary>
        /// Получение дескриптора задачи. 
        /// </summary>
        /// <returns>Дескриптор задачи.</returns>
        public AdvancedTaskDescriptor GetTaskDescriptor()
        {
            // Building the descriptor as the executor has a side effect: the first time, it writes
            // the read flag and sets ExaminationDate.
            if (IsExecutor)
            {
                ExamineTaskByExecutor();
            }

            // AuthorName, ExecutorName, TypeName, StringResult and LinkedDocumentDisplayName each
            // cause a separate lookup on the server.
            return new AdvancedTaskDescriptor
            {
                OID = DS.OIDExtensions.ToStringRepresentation(this.OID),

                AuthorName = this.AuthorName,
                ExecutorName = this.ExecutorName,
                TypeName = this.TypeName,

                IsActive = this.IsActive,
                Content = this.Content,
                Report = this.Report,

                StartDate = this.StartDate,
                DeadlineDate = this.Deadline,
                ExaminationDate = this.ExaminationDate,
                ReportDate = this.ReportDate,
                FinishDate = this.FinishDate,

                StringResult = this.StringResult,
                LinkedDocumentOID = DS.OIDExtensions.ToStringRepresentation(this.LinkedDocument),
                LinkedDocumentDisplayName = this.Session.ObjectDataManager.GetObjectDisplayName(this.LinkedDocument),

                IsRead = this.IsRead,
                HasAttach = this.HasAttach,

                IsAllowActions = this.IsAllowActions,
                IsPresentDateReport = this.IsPresentDateReport,
                IsExaminationByExecutor = this.IsExaminationByExecutor,
                IsAuthor = this.IsAuthor,
                IsExecutor = this.IsExecutor,

                AvailableActions = this.AvailableActions
            };
        }
    }
}
