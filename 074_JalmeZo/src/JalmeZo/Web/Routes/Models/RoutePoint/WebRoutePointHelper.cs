/*
 * Wraps one route point object for a web form: from its object holder it builds a business-logic
 * holder and an EDMS holder, and reads point, route and user state through them.
 * UpdateControlsState is the main entry. It fills the public enabled and visible flags from the
 * user's access and the point's state, then reloads the notification, wait-all, delete,
 * approval-closing and protected-attribute values. Agree, NotAgree and AcceptRoutePointToExecution
 * write results back to the point and save them. The flags are plain settable properties, valid
 * only as of the last UpdateControlsState or Reload call. Dispose releases both holders, and
 * releases the object holder only when this helper opened it.
 */
using System;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using Dravodor.TemplateLibrary;

using Schema_EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
namespace JalmeZo.Web.Routes.Models.RoutePoint
{
    using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;

    public class WebRoutePointHelper : IDisposable
    {
        /// <summary>
        /// Хелпер для работы с объектом точка (вид "бизнесс-логики").
        /// Обязательно надо вызвать вручную RoutePointObjectHolder.Dispose() при завершении использования объекта (дестуктор объекта не будет вызван автоматически).
        /// </summary>
        protected RoutePointHolder _RoutePointHolder;

        /// <summary>
        /// Хелпер для работы с объектом точка (вид "EDMS").
        /// </summary>
        protected EDMSRoutePointHolder _EDMSRoutePointHolder;

        /// <summary>
        /// True only when the session constructor opened the object itself. In that case Dispose
        /// also releases the object holder; with a holder passed in by the caller, the caller keeps
        /// ownership.
        /// </summary>
        private readonly bool _NeedDisposeObjectHolder;
        private IObjectHolder _RoutePointObjectHolder;
        /// <summary>
        /// Backing value for DateTimePickerReportDateEnabled. UpdateControlsState resets it to
        /// false and sets it to true only for an execution operator member outside design mode.
        /// </summary>
        private bool _DateTimePickerReportDateEnabled;
        /// <summary>
        /// Конструктор, получает объект холдер открытый вручную. Если объект новый то надо сразу создавать данный объект холдер с IsNew в true (чтобы не открывать объект еще раз отдельно после создания)
        /// </summary>
        /// <param name="objectHolder"></param>
        public WebRoutePointHelper(IObjectHolder objectHolder)
        {
            _RoutePointObjectHolder = objectHolder;
            // IsNew is copied from the given holder, so a new object must arrive with IsNew
            // already true, as the summary above requires.
            _RoutePointHolder = new RoutePointHolder(objectHolder) { IsNew = objectHolder.IsNew };
            // The EDMS holder is built over the business-logic holder, so it has to be created
            // second.
            _EDMSRoutePointHolder = new EDMSRoutePointHolder(_RoutePointHolder);
        }
        public WebRoutePointHelper(IJalmeZoSession jalmeZoSession, OID routePointOID)
        {
            // The helper opens the object here and therefore owns it; see
            // _NeedDisposeObjectHolder.
            _RoutePointObjectHolder = jalmeZoSession.OpenObject(routePointOID);
            _NeedDisposeObjectHolder = true;
            // IsNew reads the holder assigned two lines up, so the open has to happen before this
            // line.
            _RoutePointHolder = new RoutePointHolder(_RoutePointObjectHolder) { IsNew = IsNew };
            _EDMSRoutePointHolder = new EDMSRoutePointHolder(_RoutePointHolder);
        }
        public IObjectHolder RoutePointObjectHolder
        {
            get
            {
                return _RoutePointObjectHolder;
            }
        }
        public bool IsNew
        {
            get
            {
                return RoutePointObjectHolder.IsNew;
            }
        }

        /// <summary>
        /// Recomputes every form flag from scratch. In order: visibility by newness, then access,
        /// executor, author and button states outside design mode, then the notification, wait-all,
        /// delete, approval-closing and protected-attribute reloads, and finally the protector
        /// restrictions in _DisabledFields.
        /// </summary>
        public virtual void UpdateControlsState()
        {

            // Executor content is hidden for a new point and shown for an existing one; the
            // execution-operator branch below repeats this with the same result.
            if (IsNew)
            {
                IsExecutionExecutorContentVisible = false;
            }
            else
            {
                IsExecutionExecutorContentVisible = true;
            }
            // In design mode the access, executor, author and button flags are left as they were
            // (false on a fresh helper), and only the reload steps at the end run.
            if (!IsDesignMode)
            {
                // ShowRouteForAllUsers counts only when the route attribute exists and is true; a
                // missing attribute reads as false.
                bool showRouteForAllUsers = _RoutePointHolder.RouteObject[Route.Attributes.ShowRouteForAllUsers.Tag].Exists && _RoutePointHolder.RouteObject[Route.Attributes.ShowRouteForAllUsers.Tag].BoolValue;
                // Access is granted if any one of these holds: route shown to all, user is
                // executor, user is author, execution goes to a department, or user may view all
                // routes.
                CanAccessToPoint = showRouteForAllUsers || _RoutePointHolder.IsCurrentUserExecutor || _RoutePointHolder.IsCurrentUserAuthor || _RoutePointHolder.IsExecutionToDepartment || _RoutePointHolder.CanViewAllRoutes;
                //если у текущего пользователя нет прав на точку - выходим, контролы заблокированы
                if (!CanAccessToPoint)
                {
                    // This return also skips the notification, wait-all, delete and protection
                    // reloads and _DisabledFields, so those properties keep their earlier values
                    // for a user without access.
                    return;
                }
                //Выполнения. Поля блокируются когда:
                //1. отметка "можно взаимодействовать с точкой" выключена;
                //2. точка завершена;
                //3. точка отменена
                bool enabledForExecutor = _EDMSRoutePointHolder.IsEnabledForExecutor;
                IsExecutionExecutorContentDisabled = !enabledForExecutor;

                // Examination and report dates start locked, and only the execution-operator
                // branch below unlocks them.
                IsExaminationDateDisabled = true;
                IsReportDisabled = true;
                //Корректировка дат если выставлен определенный флаг
                _DateTimePickerReportDateEnabled = false;
                // Execution operators get the report date picker, report and examination date
                // unlocked. On an existing point they also get executor content shown and enabled,
                // which overrides IsEnabledForExecutor.
                if (ExecutionOperatorMember)
                {
                    _DateTimePickerReportDateEnabled = true;
                    IsReportDisabled = false;
                    IsExaminationDateDisabled = false;
                    if (IsNew)
                    {
                        IsExecutionExecutorContentVisible = false;
                    }
                    else
                    {
                        IsExecutionExecutorContentVisible = true;
                        IsExecutionExecutorContentDisabled = false;
                    }
                }
                //"Таблица" параметров маршрута (автор, исполнитель, содержание, тип задания).
                //Она блокируется, если
                //1. Контролы недоступны
                //2. точка завершена
                //3. точка отменена
                //4. маршрут запущен/завершен/отменен
                bool bIsAuthorControlsEnabled = IsAuthorControlsEnabled;
                // Example: controls enabled but the user may not send on behalf of another person,
                // so IsAuthorDisabled is true and IsExecutorDisabled is false.
                IsAuthorDisabled = !(SendTaskBehalfAnotherPersonMember && bIsAuthorControlsEnabled);
                IsExecutorDisabled = !bIsAuthorControlsEnabled;
                // Task type is also locked when the point's category is not the task category
                // (TaskTypeReadonly).
                IsTaskTypeDisabled = !bIsAuthorControlsEnabled || TaskTypeReadonly;
                //Отдельный случай, корректировка срока
                if (TaskDeadlineCorrectionMember)
                {
                    IsEstimatedTimeDisabled = false;
                }
                else
                {
                    IsEstimatedTimeDisabled = !bIsAuthorControlsEnabled;
                }
                IsExecutionAuthorContentDisabled = !bIsAuthorControlsEnabled;
                if (bIsAuthorControlsEnabled)
                {
                    // An active or closed point keeps author and executor locked even when the
                    // author controls are enabled.
                    if (IsPointActive || IsPointClosed) //Вот это написано только для того, чтобы убрать то, что разблокировалось до этого. Если написано false,не работает.
                    {
                        IsAuthorDisabled = true;
                        IsExecutorDisabled = true;
                    }
                }
                //"строка кнопок" с кнопками "согласен"/"не согласен" (их может не быть), "отправить на выполнение"(может не быть), и "закрыть задание", "вернуть на доработку" (только для точки выполнения)
                IsAgreeButtonVisible = IsNotAgreeButtonVisible = _EDMSRoutePointHolder.IsVisibleAgreeButtons;
                IsAcceptToExecutionButtonVisible = _RoutePointHolder.IsExecutionToDepartment;//можно отдать для исполнения
                IsCloseButtonVisible = _EDMSRoutePointHolder.IsVisibleCloseButton;
                // Revision is offered only on execution-category points that are not also
                // approval, signature or registration points, and only when the EDMS holder allows
                // it.
                IsRevisionButtonVisible = IsExecutionPoint && !IsApprovalPoint && !IsSignaturePoint && !IsRegistratonPoint && _EDMSRoutePointHolder.IsVisibleRevisionButton;
                IsNeedReloadRoutesGrid = false;
            }
            _SetPointCloseNotification();
            ReloadWaitAllPointsState();
            ReloadCanDeletePointState();
            _ReloadDoNotCloseRouteByResultApproval();
            _ReloadAttributesForbiddenForModification();
            // Runs last so that the route protector's restrictions override anything enabled
            // above.
            _DisabledFields();
        }
        /// <summary>
        /// Перезагружает состояние WaitAllPoints из объекта
        /// </summary>
        public void ReloadWaitAllPointsState()
        {
            // WaitAllPoints is the opposite of ORStepInRoutePoints: a missing or false attribute
            // gives true, and an existing true attribute gives false.
            WaitAllPoints = !RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag].Exists || !RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.ORStepInRoutePoints.Tag].BoolValue;
        }

        /// <summary>
        /// Флаг "Подождать все точки маршрута"
        /// </summary>
        public bool WaitAllPoints { get; set; }
        public bool CanAccessToPoint { get; set; }
        public bool IsNeedReloadRoutesGrid { get; set; }
        public bool IsDesignMode { get { return _RoutePointHolder.IsDesignMode; } }
        public bool IsFormEnabled
        {
            get
            {
                return _EDMSRoutePointHolder.IsFormEnabled;
            }
        }

        /// <summary>
        /// Маршрут в данный момент выполняется
        /// </summary>
        public bool IsRouteActive { get { return _RoutePointHolder.IsRouteActive; } }
        /// <summary>
        /// Можно ли изменить контрол автора
        /// </summary>
        public bool CanChangeAuthorValue { get { return !IsRouteActive; } }


        /// <summary>
        /// Read-only unless the point's category equals the task category exactly; this is an
        /// equality check, not an inheritance check.
        /// </summary>
        private bool TaskTypeReadonly
        {
            get
            {
                //Если задание мы можем редактировать, если Не задание, то выводим readonly
                if (!RoutePointObjectHolder.CategoryId.IsEquals(CA_Task.CategoryId))
                    return true;
                return false;
            }
        }
        public bool IsTaskTypeDisabled { get; set; }

        public bool IsAuthorDisabled { get; set; }

        public bool IsExecutorDisabled { get; set; }

        public bool IsExecutionAuthorContentDisabled { get; set; }

        public bool IsEstimatedTimeDisabled { get; set; }
        public bool IsAuthorControlsEnabled
        {
            get { return _EDMSRoutePointHolder.IsAuthorControlsEnabled; }
        }
        public bool IsEmptyReportDate
        {
            get { return _EDMSRoutePointHolder.IsEmptyReportDate; }
        }
        public bool IsEditControlEnabled
        {
            get
            {
                // && binds tighter than ||, so IsEnabledForExecutor alone makes this true.
                // Otherwise both point and route must be open and the user must not be the
                // executor or must have an empty report date.
                return !_RoutePointHolder.IsPointClosed && !_RoutePointHolder.IsRouteClosed 
                    && (!IsCurrentUserExcutor || IsEmptyReportDate) || _EDMSRoutePointHolder.IsEnabledForExecutor;
            }
        }
        public bool IsCurrentUserExcutor
        {
            get
            {
                return _EDMSRoutePointHolder.IsCurrentUserExcutor;
            }
        }
        public bool IsPointWasStarted
        {
            get { return _RoutePointHolder.IsPointWasStarted; }
        }
        private bool ExecutionOperatorMember
        {
            get { return _EDMSRoutePointHolder.ExecutionOperatorMember; }
        }

        private bool TaskDeadlineCorrectionMember
        {
            get { return _EDMSRoutePointHolder.TaskDeadlineCorrectionMember; }
        }
        public bool SendTaskBehalfAnotherPersonMember
        {
            get { return _EDMSRoutePointHolder.SendTaskBehalfAnotherPersonMember; }
        }
        /// <summary>
        /// Точка активна в данный момент
        /// </summary>
        public bool IsPointActive
        { get { return _RoutePointHolder.IsPointActive; } }
        public bool IsPointClosed
        { get { return _RoutePointHolder.IsPointClosed; } }
        public bool DateTimePickerReportDateEnabled
        {
            get { return _DateTimePickerReportDateEnabled; }
        }
        /// <summary>
        /// Корректирует "Берет на исполнение" = Исполнитель (исполнение)
        /// </summary>
        public bool IsExecutionExecutorContentDisabled { get; set; }
        /// <summary>
        /// Корректирует "Отчет по выполнению(выполнение?исполнитель"
        /// </summary>
        public bool IsReportDisabled { get; set; }
        public bool IsExecutionExecutorContentVisible { get; set; }
        /// <summary>
        /// Корректирует "Рассмотри"
        /// </summary>
        public bool IsExaminationDateDisabled { get; set; }
        /// <summary>
        /// Строка кнопок "взять на исполнение"
        /// </summary>
        public bool IsAgreeButtonVisible { get; set; }
        /// <summary>
        /// Строка кнопок "отправить на доработку"
        /// </summary>
        public bool IsNotAgreeButtonVisible { get; set; }
        /// <summary>
        /// Строка кнопок "отправить на исполнение"
        /// </summary>
        public bool IsAcceptToExecutionButtonVisible { get; set; }
        /// <summary>
        /// Строка кнопок "закрыть"
        /// </summary>
        public bool IsCloseButtonVisible { get; set; }
        /// <summary>
        /// Строка кнопок "вернуть на доработку"
        /// </summary>
        public bool IsRevisionButtonVisible { get; set; }
        /// <summary>
        /// Отчитаться данной точкой, не участвует в автоматическом закрытии
        /// </summary>
        [Obsolete]
        public bool MustBeClosedManual
        {
            get
            {
                // True only when the document type property exists and equals the execution task
                // type.
                var docTypeProperty = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_DOC_TYPE];
                if (docTypeProperty.Exists && docTypeProperty.OID.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Execution))
                {
                    return true;
                }
                return false;
            }
        }
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _RoutePointHolder);
            Disposable.TryDisposeAndClear(ref _EDMSRoutePointHolder);
            // The object holder is released only when this helper opened it in the session
            // constructor.
            if (_NeedDisposeObjectHolder)
            {
                Disposable.TryDisposeAndClear(ref _RoutePointObjectHolder);
            }
        }

        public void ClosePoint()
        {
            _RoutePointHolder.ClosePoint();
        }

        public void Agree(string statusText)
        {
            _AgreeNotAgree(Result.AgreeOID, statusText);
        }

        public void NotAgree(string statusText)
        {
            _AgreeNotAgree(Result.NotAgreeOID, statusText);
        }

        public bool IsSignaturePoint
        {
            get
            {
                return RoutePointObjectHolder.Category.IsOrInheritedFrom(Schema_EDMS.Approval.Signature.Category.OID);
            }
        }
        public bool IsApprovalPoint
        {
            get
            {
                return RoutePointObjectHolder.Category.IsOrInheritedFrom(Schema_EDMS.Approval.EDMS_Approval.Category.OID);
            }
        }
        public bool IsExecutionPoint
        {
            get
            {
                return RoutePointObjectHolder.Category.IsOrInheritedFrom(Schema_EDMS.EDMS_Routes_ExecutionPoint.CategoryId);
            }
        }
        public bool IsRegistratonPoint
        {
            get
            {
                return RoutePointObjectHolder.Category.IsOrInheritedFrom(Schema_EDMS.Approval.Registration.Category.OID);
            }
        }
        public bool IsResolutionPoint
        {
            get
            {
                return RoutePointObjectHolder.Category.IsOrInheritedFrom(Schema_EDMS.Resolution.Category.OID);
            }
        }
        private void _AgreeNotAgree(OID coordinationResultOID, string statusText)
        {

            // Acceptance, result saving and the optional close share one transaction; a commit
            // happens here only when a transaction object was returned.
            using (var transaction = RoutePointObjectHolder.Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // The point is taken into execution before the result is written.
                _EDMSRoutePointHolder.ExecutorAcceptRoutePointToExecution();
                _SaveCoordinationData(coordinationResultOID, statusText);
                //Если задание согласования, подписи или регистрации немедленно завершаем его, т.к. функциональность будет проводиться нативно, а не как в расширениях.
                if (IsApprovalPoint || IsSignaturePoint || IsRegistratonPoint || IsResolutionPoint)
                {
                    ClosePoint();
                }
                if (transaction != null)
                    transaction.Commit();

            }
        }

        /// <summary>
        /// Принимает точку к исполнению текущим пользователем
        /// </summary>
        public void AcceptRoutePointToExecution()
        {
            _EDMSRoutePointHolder.AcceptRoutePointToExecution();
            // The executor becomes the user the session acts as, and the change is saved at once.
            RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].Value = RoutePointObjectHolder.Session.ActAsUserOID;
            RoutePointObjectHolder.SaveChanges();
        }

        /// <summary>
        /// Сохраняет результат согласования в точку
        /// </summary>
        /// <param name="oidResult"></param>
        /// <param name="statusText"></param>
        private void _SaveCoordinationData(OID oidResult, string statusText)
        {
            // For approval-type points an empty text is replaced by a resource text matching the
            // result, and the result OID is stored.
            if ((IsApprovalPoint || IsSignaturePoint || IsRegistratonPoint || IsResolutionPoint))
            {
                if (string.IsNullOrEmpty(statusText))
                {
                    statusText = _GetApprovalResultText(oidResult);
                }
                RoutePointObjectHolder[Schema_EDMS.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult].Value = oidResult;//Свойство отсуствует для других видов точек
            }

            // For other point kinds an empty or whitespace text leaves the executor report
            // unchanged, while the report date is still set.
            if (!string.IsNullOrWhiteSpace(statusText))
            {
                RoutePointObjectHolder[Schema_EDMS.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT].Value = statusText;
            }
            // The report date is the session's UTC time converted to the server's local time zone.
            RoutePointObjectHolder[Schema_EDMS.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE].Value = RoutePointObjectHolder.Session.Session.UTCTime.ToLocalTime();

            RoutePointObjectHolder.SaveChanges();
        }
        /// <summary>
        /// Возвращает текст из ресурсов в зависимости от вида точки
        /// </summary>
        /// <param name="oidResult"></param>
        /// <returns></returns>
        private string _GetApprovalResultText(OID oidResult)
        {
            // Example: Agree on a signature point returns Sign, on a registration point Registred,
            // and otherwise Agree. Any other result OID returns NotAgree, whatever the point kind.
            if (oidResult.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID))
            {
                if (IsSignaturePoint)
                    return Resources.Sign;
                if (IsRegistratonPoint)
                    return Resources.Registred;
                return Views.RoutePoint.Resource.Agree;
            }
            return Views.RoutePoint.Resource.NotAgree;
        }

        /// <summary>
        /// Отключить функциональность уведомлений
        /// </summary>
        public bool DisableNotificationsFeature { get; set; }
        /// <summary>
        /// True если нужно уведомлять о согласованиии
        /// </summary>
        public bool NotifyByAgree { get; set; }
        /// <summary>
        /// True если нужно уведомлять о несогласовании
        /// </summary>
        public bool NotifyByNotAgree { get; set; }
        public bool IsNotificationsEnabled
        {
            // Notification settings can be edited on a new point, in design mode, or on a point
            // that is neither active nor closed when the current user is its author.
            get { return _RoutePointHolder.IsNew || _RoutePointHolder.IsDesignMode || (!_RoutePointHolder.IsPointActive && !_RoutePointHolder.IsPointClosed && _EDMSRoutePointHolder.IsCurrentUserAuthor); }
        }

        private void _SetPointCloseNotification()
        {
            PointNotifactionHelper notificationHelper = new PointNotifactionHelper(RoutePointObjectHolder);
            NotifyPointClosedType notifyPointClosedType = notificationHelper.NotifactionState;
            // Defaults apply only to a new point whose stored state is None; an existing point
            // keeps its stored value even when that is None.
            if (IsNew && notifyPointClosedType == NotifyPointClosedType.None)
            {
                //Если точка только создалась, и она еще не имеет настроек оповещений, проверим настройки по умолчанию
                var disableFeature = notificationHelper.DefaultEnableNotificationsByRoutePoints;
                NotifyPointClosedType defaultSetting = notificationHelper.LoadSettings();//да. LoadSettings - загружает настройки по умолчанию. То что какой то IT-шник затупил и назвал это иначе, то его за это нада было расстрелять в детстве, а не давать ему писать код.
                // When DefaultEnableNotificationsByRoutePoints is true, both Agree and NotAgree
                // are set; otherwise the loaded default settings are used.
                notifyPointClosedType = disableFeature ? NotifyPointClosedType.Agree | NotifyPointClosedType.NotAgree : defaultSetting;
            }

            DisableNotificationsFeature = notificationHelper.DisableNotificationsFeature;
            // Bit tests on the flags enum; for example Agree | NotAgree makes both properties
            // true.
            NotifyByAgree = (notifyPointClosedType & NotifyPointClosedType.Agree) == NotifyPointClosedType.Agree;
            NotifyByNotAgree = (notifyPointClosedType & NotifyPointClosedType.NotAgree) == NotifyPointClosedType.NotAgree;
        }

        private void _ReloadDoNotCloseRouteByResultApproval()
        {
            DoNotCloseRouteByResultApproval = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag].Exists && RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.DoNotCloseRouteByResultApproval.Tag].BoolValue;
            // The button is shown for approval and signature points only, whatever the stored
            // attribute value.
            IsDoNotCloseRouteByResultButtonVisible = IsApprovalPoint || IsSignaturePoint; //кнопка показывается только для согласования и подписания
        }

        /// <summary>
        /// Не закрывать маршрут, если результат точки - "Не согласовано"
        /// </summary>
        public bool DoNotCloseRouteByResultApproval { get; set; }

        /// <summary>
        /// Показывать кнопку DoNotCloseRouteByResultApproval
        /// </summary>
        public bool IsDoNotCloseRouteByResultButtonVisible { get; private set; }

        private void _DisabledFields()
        {
            // Each check can only disable a field or hide a button; none re-enables anything set
            // earlier.
            var routeProtectorPointHelper = new RoutePointProtectorHelper(RoutePointObjectHolder);
            if (!routeProtectorPointHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeExecutor))
                IsExecutionExecutorContentDisabled = true;
            if (!routeProtectorPointHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeContent))
                IsExecutionAuthorContentDisabled = true;

            if (!routeProtectorPointHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.ChangeTerm))
                IsEstimatedTimeDisabled = true;

            if (!routeProtectorPointHelper.CanIModifyAttributeRoutePoint(RouteProtectorVariables.CancelingTask))
                IsCloseButtonVisible = false;
        }

        /// <summary>
        /// Атрибут запрещен к изменению
        /// </summary>
        public String AttributesForbiddenForModification { get; set; }

        private void _ReloadAttributesForbiddenForModification()
        {
            // Protected attribute names are joined with commas; a missing attribute gives an empty
            // string.
            AttributesForbiddenForModification = RoutePointObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag].Exists
                ? string.Join(",", RoutePointObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag].StringValues)
                : String.Empty;
        }

        public void ReloadCanDeletePointState()
        {
            CanDeletePoint = _CanIDeleteRoutePoint;
        }

        //для точек запрет на запрет хранится в атрибуте AttributesForbiddenForModification
        private bool _CanIDeleteRoutePoint
        {
            get
            {
                // Members of the administrators group may always delete; index 0 is the result for
                // the single group passed.
                if (RoutePointObjectHolder.Session.IsUserInGroups(new OID[] { Objects.AdministratorsGroupOID })[0]) return true;
                IObjectPropertyHolder attributesForbiddenForModificationPropertyHolder = RoutePointObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag];
                // With no protection attribute, deleting is allowed.
                if (!attributesForbiddenForModificationPropertyHolder.Exists) return true;

                String[] attributesForbiddenForModification = attributesForbiddenForModificationPropertyHolder.StringValues;
                // Deleting is refused only when the protected list contains the
                // deleting-route-point entry.
                return !attributesForbiddenForModification.Contains(RouteProtectorVariables.DeletingRoutePoint);
            }
        }

        public bool CanDeletePoint { get; set; }


        /// <summary>
        /// Можно ли показать кнопку старта маршрута
        /// </summary>
        public bool IsStartRouteButtonVisible
        {
            get
            {
                // Shown only to the route author on an existing point whose route has neither
                // started nor closed.
                return !IsNew && _RoutePointHolder.IsCurrentUserRouteAuthor && !IsRouteActive && !_RoutePointHolder.IsRouteClosed;
            }
        }

        /// <summary>
        /// Returns an empty string when an estimated finish date exists. Otherwise it returns the
        /// whole days of the first non-zero date correction aimed at EstimatedFinishDate, and "0"
        /// if there is none. Example: a 2-day 6-hour correction gives "2", while a 12-hour
        /// correction is non-zero but gives "0".
        /// </summary>
        public string TermInDays
        {
            get
            {
                IObjectPropertyHolder endDatePropertyHolder = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag];

                if (endDatePropertyHolder != null && endDatePropertyHolder.Exists)
                    return string.Empty;

                IObjectPropertyHolder routeCorrectionsPropertyHolder = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.DateCorrections];

                if (routeCorrectionsPropertyHolder != null && routeCorrectionsPropertyHolder.Exists)
                {
                    String[] correctionsInfo = routeCorrectionsPropertyHolder.StringValues;
                    DateTimeCorrectionInfoHolder dateTimeCorrectionDescriptors = new DateTimeCorrectionInfoHolder();
                    dateTimeCorrectionDescriptors.Deserialize(correctionsInfo);

                    foreach (var dateTimeCorrectionDescriptor in dateTimeCorrectionDescriptors)
                    {
                        if (dateTimeCorrectionDescriptor.DstTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag) && dateTimeCorrectionDescriptor.TimeSpan.Ticks != 0)
                            return dateTimeCorrectionDescriptor.TimeSpan.Days.ToString();
                    }
                }
                return "0";
            }
        }
    }


}
