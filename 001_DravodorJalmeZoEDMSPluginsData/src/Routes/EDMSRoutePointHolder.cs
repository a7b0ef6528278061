/*
 * Wraps a route point holder and adds the EDMS checks that decide which route-point controls the
 * current user may see or use. Group membership comes from one server query, and every group
 * property calls _DetectGroups before it returns its field. Authorship and executorship start from
 * the inner holder's answers. They are widened to assistants of the author or executor, whose
 * results are cached per user OID, and an executor may also be matched by the email of a ticket
 * session. The visibility and enablement properties combine these answers with route and point
 * state such as active, closed, started and report date. Dispose releases the route point
 * management interface, which is created on first use.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using FTL = Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication;

using EGS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using BR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;

namespace Dravodor.JalmeZo.EDMS.Plugins.Data.Routes
{
	/// <summary>
	/// Оболочка для точки маршрута
	/// </summary>
	public class EDMSRoutePointHolder : IDisposable
	{
		#region Поля

		private readonly RoutePointHolder _RoutePointHolder;

		/// <summary>
		/// Интерфейс для работы с ВМ Согласования документов
		/// </summary>
		private ObjRefControl<InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>>
			_RoutePointManagement;

		/// <summary>
		/// Признак того, что членство пользователя в группах определено
		/// </summary>
		private bool _GroupsDetected;

		/// <summary>
		/// Пользователь состоит в группе 'Подписание точек маршрута документов ЭП'
		/// </summary>
		private bool _SignRoutePointsWithDigitalSignatureMember;

		/// <summary>
		/// Пользователь состоит в группе 'Регистраторы'
		/// </summary>
		private bool _RegistersMember;

		/// <summary>
		/// Пользователь состоит в группе 'Группа пользователей для отправки карточки в работу от имени другого пользователя'
		/// </summary>
		private bool _SendTaskBehalfAnotherPersonMember;

		private bool _ResolutionMember;

		/// <summary>
		/// Пользователь состоит в группе 'Корректировка периода исполнения карточек'
		/// </summary>
		private bool _TaskDeadlineCorrectionMember;

		/// <summary>
		/// Пользователь состоит в группе 'Операторы-исполнители'
		/// </summary>
		private bool _ExecutionOperatorMember;

		/// <summary>
		/// Keyed with the OID equality comparer, so separate OID instances of the same user share
		/// one cached entry.
		/// </summary>
		private Dictionary<OID, bool> _IsAssistantForUser = new Dictionary<OID, bool>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		#endregion

		public EDMSRoutePointHolder(RoutePointHolder routePointHolder)
		{
			_RoutePointHolder = routePointHolder;
		}

		#region Свойства

		public IObjectHolder RoutePoint { get { return _RoutePointHolder.RoutePoint; } }

		public IObjectHolder Route { get { return _RoutePointHolder.RouteObject; } }

		#endregion

		/// <summary>
		/// After the server accepts the point, the point's cached properties are reset so that
		/// later reads from RoutePoint don't return values from before the acceptance.
		/// </summary>
		public void AcceptRoutePointToExecution()
		{
			RoutePointManagement.Obj.Interface.AcceptRoutePointToExecution2(RoutePoint.Id);
			// BUG 417: Обновить кэш после этого действия
			RoutePoint.Session.CacheManager.ResetProperties(RoutePoint.Id, new TPropertyTag[0]);
		}

		/// <summary>
		/// Accepts the point only if the acting user is listed in Executors, and returns true in
		/// that case. A single Executor whose category is or inherits Recipient stops it at once
		/// with false, even if the user is also listed in Executors.
		/// </summary>
		public bool ExecutorAcceptRoutePointToExecution()
		{
			IObjectPropertyHolder executorPropHolder = RoutePoint[BR.Schema.RoutePoint.Attributes.Executor.Tag];
			if (executorPropHolder.Exists)
			{
				using (IObjectHolder executor = executorPropHolder.OpenObject())
				{
					if (executor.Category != null && executor.Category.IsOrInheritedFrom(Recipient.CategoryOID))
						return false;
				}

			}

			if (RoutePoint[BR.Schema.RoutePoint.Attributes.Executors.Tag].Exists)
			{
				OID[] executors = null;
				executors = RoutePoint[BR.Schema.RoutePoint.Attributes.Executors.Tag].OIDs;

				if (executors != null)
				{
					for (int i = 0; i < executors.Length; i++)
					{
						if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(executors[i], RoutePoint.Session.ActAsUserOID))
						{
							AcceptRoutePointToExecution();
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Интерфейс работы с ВМ Согласования документов
		/// </summary>
		public ObjRefControl<InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>> RoutePointManagement
		{
			// Tries the "EDMS.RoutingDocuments" module first and falls back to "EDMS" if creating
			// the holder throws anything. AddRef runs once, on the creation path only, and Dispose
			// releases that reference.
			get
			{
				if (_RoutePointManagement == null)
				{
					try
					{
						_RoutePointManagement =
							new ObjRefControl<InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>>(
								new InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>(RoutePoint.Session,
								"EDMS.RoutingDocuments",
								typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement).FullName));
					}
					catch
					{
						_RoutePointManagement =
							new ObjRefControl<InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>>(
								new InterfaceHolder<Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement>(RoutePoint.Session, "EDMS",
								typeof(Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.IRoutePointManagement).FullName));
					}

					_RoutePointManagement.AddRef();
				}

				return _RoutePointManagement;
			}
		}

		/// <summary>
		/// Сбрасывает кэш на клиенте
		/// </summary>
		public void ResetCache()
		{
			// Without a point or session there is nothing to reset. The route is reset only when
			// one is attached.
			if (RoutePoint == null || RoutePoint.Session == null)
				return;

			if (Route != null)
				RoutePoint.Session.CacheManager.ResetProperties(Route.Id, new TPropertyTag[0]);

			RoutePoint.Session.CacheManager.ResetProperties(RoutePoint.Id, new TPropertyTag[0]);
		}

		/// <summary>
		/// Определяет состояние членства текущего пользователя в группе
		/// </summary>
		void _DetectGroups()
		{
			if (_GroupsDetected)
				return;

			// The results come back in the order of this array, so the assignments below depend on
			// it: 0 execution operators, 1 deadline correction, 2 resolution, 3 send on behalf, 4
			// registers, 5 digital signature.
			bool[] res = RoutePoint.Session.IsUserInGroups(new OID[]{
				EGS.Groups.ExecutionOperators,
				EGS.Groups.UserGroupCorrectionPeriodInTasks,
				EGS.Groups.CanSetResolution,
                EGS.Groups.UserGroupSendTaskBehalfAnotherPerson,
				EGS.Groups.Registers,
				BR.Schema.Groups.Objects.GroupSignRoutePointsWithDigitalSignature,});

			_ExecutionOperatorMember = res[0];
			_TaskDeadlineCorrectionMember = res[1];
			_ResolutionMember = res[2];
            _SendTaskBehalfAnotherPersonMember = res[3];
			_RegistersMember = res[4];
			_SignRoutePointsWithDigitalSignatureMember = res[5];

		}

        /// <summary>
        /// Пользователь состоит в группе 'Подписание точек маршрута документов ЭП'
        /// </summary>
		public bool SignRoutePointsWithDigitalSignatureMember
        {
			get
			{
				_DetectGroups();
				return _SignRoutePointsWithDigitalSignatureMember;
			}
		}

        /// <summary>
        /// Получает - имеет ли пользователь группу 'Регистраторы'
        /// </summary>
        public bool RegistersMember
        {
            get
            {
                _DetectGroups();
                return _RegistersMember;
            }
        }

        /// <summary>
        /// Пользователь состоит в группе 'Группа пользователей для отправки карточки в работу от имени другого пользователя'
        /// </summary>
        public bool SendTaskBehalfAnotherPersonMember
        {
            get
            {
                _DetectGroups();
                return _SendTaskBehalfAnotherPersonMember;
            }
        }

        /// <summary>
        /// Пользователь состоит в группе Наложение резолюций"
        /// </summary>
        public bool ResolutionMember
        {
            get
            {
                _DetectGroups();
                return _ResolutionMember;
            }
        }

        /// <summary>
        /// Пользователь состоит в группе 'Корректировка периода исполнения карточек'
        /// </summary>
        public bool TaskDeadlineCorrectionMember
        {
            get
            {
                _DetectGroups();
                return _TaskDeadlineCorrectionMember;
            }
        }

        /// <summary>
        /// Получает - имеет ли пользователь группу 'Операторы-исполнители'
        /// </summary>
        public bool ExecutionOperatorMember
        {
            get
            {
                _DetectGroups();
                return _ExecutionOperatorMember;
            }
        }

        /// <summary>
        /// True when the inner holder reports the user as author, or the user is an execution
        /// operator. Failing both, it is true when the user is an assistant of the point's author.
        /// </summary>
        public bool IsCurrentUserAuthor
		{
			get
            {
                bool returningValue = _RoutePointHolder.IsCurrentUserAuthor || this.ExecutionOperatorMember;
                if (!returningValue && RoutePoint != null && RoutePoint.Session != null)
                {
                    var author = this._RoutePointHolder.Author;                    
                    if (author != null && author.HasValue)
                    {
                        OID routePointAuthorOID = author.Value;
                        IJalmeZoSession session = RoutePoint.Session;
                        if (_IsAssistantOf(session, routePointAuthorOID))
                            return true;
                    }
                }
                
                return returningValue;
            }
		}

		public void Dispose()
		{
			FTL.Disposable.TryDisposeAndClear(ref _RoutePointManagement);
			_GroupsDetected = false;
		}

		public bool IsCurrentUserAssistantForExecutor { get; protected set; }

		/// <summary>
		/// Caches each answer, false included, per user. The check runs only when the
		/// "EDMS_Assistants" license value parses as true. If the EDMS module is not found, the
		/// answer stays false, the default that TryGetValue left in isAssistant.
		/// </summary>
		private bool _IsAssistantOf(IJalmeZoSession session, OID userID)
		{
			bool isAssistant;
			if (_IsAssistantForUser.TryGetValue(userID, out isAssistant))
				return isAssistant;

			bool checkActivated = false;

			string licValue = session.GetLicenseValue("EDMS_Assistants");
			if (!string.IsNullOrEmpty(licValue) && bool.TryParse(licValue, out checkActivated) && checkActivated)
			{
				try
				{
					using (var assMgr = (Dravodor.JalmeZo.ExternalModules.EDMS.IAssistManager)session.ExternalModuleManager.
						GetExternalModuleInterface("EDMS", typeof(Dravodor.JalmeZo.ExternalModules.EDMS.IAssistManager).FullName))
					{
						isAssistant = assMgr.IsCurrentUserAssistantOf(userID);
					}
				}
				catch(Dravodor.JalmeZo.ApplicationServer.ExternalModules.NotFound)
				{ //ignore
				}
			}


			_IsAssistantForUser[userID] = isAssistant;
			return isAssistant;
		}

		/// <summary>
		/// Исполнитель документа
		/// </summary>
		public bool IsCurrentUserExcutor
		{
			// Checked in order: the inner holder's executor or department-execution flag, then an
			// assistant of the executor, then a case-insensitive match between the executor's
			// email and the ticket session's email. A CORBA BAD_OPERATION while the ticket data is
			// read ends in false.
			get
            {
                if (_RoutePointHolder.IsCurrentUserExecutor || _RoutePointHolder.IsExecutionToDepartment)
                    return true;
                if (RoutePoint == null || RoutePoint.Session == null)
					return false;

				var executor = this._RoutePointHolder.Executor;
				if (executor == null || !executor.HasValue)
					return false;

                OID executorOID = executor.Value;
                
                IJalmeZoSession session = RoutePoint.Session;
                if (_IsAssistantOf(session, executorOID))
                {
                    // Set only on this path. It is never set back to false here.
                    IsCurrentUserAssistantForExecutor = true;
                    return true;
                }


				var ret = session.GetObjectsProperties(new OID[] { executorOID },
					new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS});

				if (ret == null || ret[0] == null || ret[0][0] == null || !ret[0][0].Exists)
					return false;

				string userEmail = ret[0][0].Property.GetstrVal();
				if (string.IsNullOrWhiteSpace(userEmail))
					return false;

				try
				{

					var ticketSession = (ExternalModules.TicketAuthentication.ITicketSession)session.Session;
					var curTicketEmail = ticketSession.TicketEmail;
					var curTicket = ticketSession.Ticket;
					if (string.IsNullOrWhiteSpace(curTicketEmail))
						return false;

					// регистронезависимое сравнение
					if (0 == string.Compare(curTicketEmail, userEmail, true))
						return true;

				}
				catch (omg.org.CORBA.BAD_OPERATION)
				{

				}

				return false;
			}
		}

		/// <summary>
		/// Доступность формы
		/// </summary>
		public bool IsFormEnabled
		{
			// Design mode always enables the form. On an active route the user must be author or
			// executor and the point must be open. On a closed route the form is read-only. In any
			// other route state only the author may edit.
			get
            {			
				bool retVal = false;

				if (_RoutePointHolder.IsDesignMode)
				{
					retVal = true;
                    return retVal;
				}

                if (_RoutePointHolder.IsRouteActive)
				{

					retVal = !_RoutePointHolder.IsPointClosed
					&& (this.IsCurrentUserAuthor || this.IsCurrentUserExcutor);
				}
                else if (_RoutePointHolder.IsRouteClosed)
                {
					// регистраторы только читать могут а не вносить правки
                    retVal = false;
                }
                else
				{
                    retVal = this.IsCurrentUserAuthor;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Доступны ли элементы управления для автора пункта маршрута
		/// </summary>
		public bool IsAuthorControlsEnabled
		{
			// Execution operators always get the controls, and a closed point or route removes
			// them from everyone else. A point without a Route attribute treats the user as its
			// author. The main rule needs the executor not yet examined. Example: if the executor
			// is examined but the user is both author and executor, and the point is neither
			// started nor closed, the fallback below still enables the controls.
			get
            {
				if (ExecutionOperatorMember)
					return true;

				if (_RoutePointHolder.IsPointClosed || _RoutePointHolder.IsRouteClosed)
					return false;

				bool isAuthor = _RoutePointHolder.IsCurrentUserRouteAuthor;
				if (!isAuthor && !RoutePoint[BR.Schema.RoutePoint.Attributes.Route.Tag].Exists)
					isAuthor = true;

				bool isCurrentUserAuthorOrExecutesThePointOneself = !_RoutePointHolder.IsExecutorExamined
																	&& (isAuthor || IsCurrentUserAuthor);

				if (!isCurrentUserAuthorOrExecutesThePointOneself && IsCurrentUserAuthor && IsCurrentUserExcutor
					&& !this.IsPointWasStarted && !this.IsPointClosed)
				{
					isCurrentUserAuthorOrExecutesThePointOneself = true;
				}

				return isCurrentUserAuthorOrExecutesThePointOneself;
			}
		}

		/// <summary>
		/// Доступность для Исполнителя
		/// </summary>
		public bool IsEnabledForExecutor
        {
			// Open to executors and execution operators. For an Examination task the controls stay
			// open only while the executor has not examined it, and they close once the point has
			// started and closed with no report date.
			get
            {
				if (RoutePoint == null)
					return false;

				bool isEnable = IsCurrentUserExcutor || ExecutionOperatorMember;

				if (isEnable)
				{
					var propertyHolderDocType = RoutePoint[
						EGS.PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];

					if (propertyHolderDocType != null && propertyHolderDocType.Exists &&
						Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(propertyHolderDocType.OID, 
                        EGS.Documents.Task.TaskType.Examination)
                        )
						isEnable = !_RoutePointHolder.IsExecutorExamined;
				}

				// доступность кнопок на 1 странице темплэйта
				if (isEnable && IsEmptyReportDate && IsPointWasStarted && IsPointClosed)
					isEnable = false;

				return isEnable;
			}
		}

		public bool IsPointClosed
		{
			get
			{
				if (RoutePoint == null)
					return false;

				return RoutePoint[BR.Schema.RoutePoint.Attributes.FinishDate.Tag].Exists;
			}
		}

		public bool IsPointWasStarted
		{
			get
			{
				if (RoutePoint == null)
					return false;

				return RoutePoint[BR.Schema.RoutePoint.Attributes.StartDate.Tag].Exists;
			}
		}

		public bool IsEmptyReportDate
		{
			get
			{
				if (RoutePoint == null)
					return false;

				return !RoutePoint[EGS.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE].Exists;
			}
		}

		/// <summary>
		/// Проверяет, что маршрут и его точка для ознакомления
		/// или задача на согласование
		/// </summary>
		/// <returns>Возвращает true, если маршрут и его точка для ознакомления или задача на согласование, в остальных случаях false</returns>
		public bool IsExaminationTask
        {
			// A missing point counts as an examination task, as do points of the examination-point
			// category and points whose document type is Examination.
			get
            {
                if (RoutePoint == null)
					return true;

                if (OIDExtensions.IsEquals(RoutePoint.CategoryId, 
                    EGS.Routes.ExaminationPoint.Category.OID))
					return true;


				var propertyHolderDocType = RoutePoint[
					EGS.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE];

                if (propertyHolderDocType != null && propertyHolderDocType.Exists &&
					OIDExtensions.IsEquals(propertyHolderDocType.OID, EGS.Documents.Task.TaskType.Examination))
					return true;

				return false;
			}
		}


		public bool IsVisibleAgreeButtonsForExaminationTask
		{
			get
			{
				// Visible only when WaitingForExecutorReport is set to true and no report date is
				// filled in yet.
				if (RoutePoint[EGS.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag].Exists)
				{
					if (!RoutePoint[EGS.Routes.ExaminationPoint.Attributes.WaitingForExecutorReport.Tag].BoolValue)
						return false;

					return this.IsEmptyReportDate;
				}

				return false;
			}
		}

		public bool IsEmptyExecutorExaminationDate
		{
			get
			{
				if (RoutePoint == null)
					return false;

				return !RoutePoint[EGS.PropertyTags.EDMS_Routes_ExecutionPoint.ExaminationDate].Exists;
			}
		}

		/// <summary>
		/// Видимость кнопок на странице согласования 
		/// </summary>
		public bool IsVisibleAgreeButtons
		{
			// Examination tasks use their own rule. Other points need an active point, an active
			// route and no report date, together with either an executor who can edit the form or
			// execution to a department. Any exception hides the buttons.
			get
			{
				try
				{
					if (IsExaminationTask)
					{
						return IsVisibleAgreeButtonsForExaminationTask;
					}
					else
					{
						return _RoutePointHolder.IsPointActive && _RoutePointHolder.IsRouteActive & this.IsEmptyReportDate
						&& ((this.IsCurrentUserExcutor && IsFormEnabled) || _RoutePointHolder.IsExecutionToDepartment);
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Видимость кнопки закрытия на первой странице темплэйта
		/// </summary>
		public bool IsVisibleCloseButton
		{
			// Shown only on an open point with both the route and the point active, to the point's
			// author or the route's author.
			get
            {
                var resultSuccessfullyRouteHasStarted = _RoutePointHolder.IsRouteActive;
                var resultSuccessfullyPointHasStarted = _RoutePointHolder.IsPointActive;
                var resultSuccessfullyPointOfCourseIsNotYetClosed = this._RoutePointHolder.IsPointClosed;
                var resultSuccessfullyUserIsOwner = IsCurrentUserAuthor;
                var resultSuccessfullyUserIsRouteOwner = _RoutePointHolder.IsCurrentUserRouteAuthor;


				return !resultSuccessfullyPointOfCourseIsNotYetClosed &&
					   (resultSuccessfullyUserIsOwner || resultSuccessfullyUserIsRouteOwner) && resultSuccessfullyRouteHasStarted
					   && resultSuccessfullyPointHasStarted;
			}
		}

		/// <summary>
		/// Видимость кнопки редактирования
		/// </summary>
		public bool IsVisibleRevisionButton
        {
			get
            {
				// Needs a point that is not new and has started, viewed by the author as widened
				// by IsCurrentUserAuthor.
				return !_RoutePointHolder.IsNew && IsCurrentUserAuthor && _RoutePointHolder.IsPointWasStarted;
			}
		}

	}
}
