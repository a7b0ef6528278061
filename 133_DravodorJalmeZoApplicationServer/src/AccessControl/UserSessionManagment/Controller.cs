/*
 * Tracks every client session the server creates, keeping one descriptor per session keyed by its
 * USID, and enforces the configured session limits by kicking the session with the oldest last
 * access time. On construction it clears leftover session objects and login times from storage,
 * rebuilds or removes the sessions dictionary object according to configuration, and subscribes to
 * object events. A one-shot timer that rearms itself then updates each descriptor and, at a flush
 * period, writes dirty descriptor data through the administrative session. Session creation and
 * destruction drive a per-user counter that sets and removes the user's LoginTime property. Events
 * that delete, move or modify session objects kick or rewrite the matching sessions. Dispose kicks
 * every session, waits for queued deferred work and deletes the stored sessions again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using DS;
using DS.Events;
using FD;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.TemplateLibrary;
using OID = DS.OID;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using OIDEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	/// <summary>
	/// Two locks are in use: the instance itself guards _Timer, _SessionDescriptors and reads of
	/// _AdministrativeSession, while _UserSessionCounts is its own lock. The per-user count methods
	/// call the administrative session while holding that second lock.
	/// </summary>
	internal class Controller : IUserSessionsInternal, IDisposable, IEventSubscriber, IUserSessionsCreationNotificator
	{
		/// <summary>
		/// Период неактивности пользователя после которого пользователь считается неактивным.
		/// </summary>
		internal static readonly TimeSpan InactivityMarkTime = TimeSpan.FromMinutes(30);

		/// <summary>
		/// Период опроса (проверки <see cref="System.Runtime.Remoting.Lifetime.ILease"/> всех сессий пользователей).
		/// Значение вычисляется автоматически как 1/6 от пероида обновления Лиценза
		/// определённаго через <see cref="System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime"/>.
		/// При этом минимально допустимое значение - 1 минута, а минимально допустимое значение
		/// для <see cref="System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime"/> это 6 минут.
		/// </summary>
		private static TimeSpan UpdatePeriod
		{
			// Computed once and cached in _UpdatePeriod. For example, a LeaseTime of 30 minutes
			// gives 30 / 6 = 5 minutes, and any LeaseTime under 6 minutes throws instead of
			// producing a period.
			get
			{
				if (!_UpdatePeriod.HasValue)
				{
					if (System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime.TotalMinutes < 6)
						throw new ArgumentException("LeaseTime is to small. Check LeaseTime in App.config it must be more than 6 minutes.");

					_UpdatePeriod = TimeSpan.FromMinutes((System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseTime.TotalMinutes / 6));
					if (_UpdatePeriod.Value.TotalMinutes < 1)
						_UpdatePeriod = TimeSpan.FromMinutes(1);
				}
				return _UpdatePeriod.Value;
			}
		}
		/// <summary>
		/// Null until UpdatePeriod is first read; the cache is never cleared, so later LeaseTime
		/// changes are not picked up.
		/// </summary>
		private static TimeSpan? _UpdatePeriod = null;

		/// <summary>
		/// True when the setting is absent or exactly "1". Any other text turns off writing session
		/// data and makes _PrepareUserSessionsDictionary delete the dictionary object.
		/// </summary>
		private static readonly bool _DataRepresentationEnabled;
		/// <summary>
		/// Stays TimeSpan.Zero when unset, which makes _EffectiveDataRepresentationFlushPeriod
		/// derive the period from the session count. A malformed value makes TimeSpan.Parse throw
		/// from the static constructor.
		/// </summary>
		private static readonly TimeSpan _DataRepresentationFlushPeriod;

		/// <summary>
		/// Zero, the default when unset, turns off the total session limit in SessionCreated. The
		/// constructor may raise a non-zero value above the licensed user count.
		/// </summary>
		private static readonly int _MaxConcurrentSessionsCount;
		/// <summary>
		/// Zero turns off the per-user limit checked in SessionCreated.
		/// </summary>
		private static readonly int _MaxConcurrentSessionsCountForOneUser;
		/// <summary>
		/// Off unless the setting is exactly "1"; when on, the derived flush period is five times
		/// longer.
		/// </summary>
		private static readonly bool _EventsGenerationEnabled;

		/// <summary>
		/// Reads every setting once per process. An int.Parse or TimeSpan.Parse failure here
		/// surfaces as a type initialization exception on first use of the class.
		/// </summary>
		static Controller()
		{
			String _DataRepresentationEnabledStrValue = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagement.DataRepresentation.Enabled"];
			_DataRepresentationEnabled = _DataRepresentationEnabledStrValue == null || _DataRepresentationEnabledStrValue == "1";

			String _DataRepresentationFlushPeriodStrValue = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagement.DataRepresentation.DataFlushPeriod"];
			if (_DataRepresentationFlushPeriodStrValue != null)
				_DataRepresentationFlushPeriod = TimeSpan.Parse(_DataRepresentationFlushPeriodStrValue);

			String _MaxConcurrentSessionsCountStrValue = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagement.MaxConcurrentSessionsCount"];
			if (_MaxConcurrentSessionsCountStrValue != null)
				_MaxConcurrentSessionsCount = int.Parse(_MaxConcurrentSessionsCountStrValue);

			String _MaxConcurrentSessionsCountForOneUserStrValue = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagement.MaxConcurrentSessionsCountForOneUser"];
			if (_MaxConcurrentSessionsCountForOneUserStrValue != null)
				_MaxConcurrentSessionsCountForOneUser = int.Parse(_MaxConcurrentSessionsCountForOneUserStrValue);

			String _EventsGenerationEnabledStrValue = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagement.EventsGeneration.Enabled"];
			_EventsGenerationEnabled = _EventsGenerationEnabledStrValue != null && _EventsGenerationEnabledStrValue == "1";
		}

		private const String SubscriptionName = "User session management";

		private LicenseTermsGuard _LicenseTermsGuard;
		/// <summary>
		/// Административная сессия, содержащая все необходимые для работы UserSessionManager привелегии.
		/// </summary>
		private ISession _AdministrativeSession;
		/// <summary>
		/// Live sessions keyed by USID. Dispose sets this to null, after which lookups in
		/// SessionDestroyed and _DestroySessionDescriptor return early.
		/// </summary>
		private Dictionary<OID, SessionDescriptor> _SessionDescriptors;
		/// <summary>
		/// One-shot timer: it starts with an infinite repeat and _TimerThreadProcedure rearms it,
		/// so at most one tick runs at a time.
		/// </summary>
		private System.Threading.Timer _Timer;
		/// <summary>
		/// Ссылки на все сессии, созданные сервером. Используется для отслеживания событий завершения процессов,
		/// для автоматичекского освобождения ресурсов (вызова <see cref="ISession.Dispose"/>).
		/// </summary>
		private List<WeakReference> _Sessions;

		/// <summary>
		/// The total session limit actually applied; zero means no limit.
		/// </summary>
		private readonly int _EffectiveMaxConcurrentSessionsCount;

		/// <summary>
		/// Количество сессий на пользователя (на одного пользователя может быть произведено несколько входов и у каждого из них свой USID).
		/// NOTE: Обращаться только с блокировкой _UserSessionCounts
		/// </summary>
		private Dictionary<OID, int> _UserSessionCounts = new Dictionary<OID, int>(OIDEqualityComparer.Instance);

		/// <summary>
		/// Время когда было сделано последнее обновление представления данных в отладочном разделе системы.
		/// </summary>
		private DateTime _LastDataRepresentationFlushTime;

		public Controller(ISessionFactory administrativeSessionFactory, License license)
		{
			_LicenseTermsGuard = new LicenseTermsGuard(license);

			_EffectiveMaxConcurrentSessionsCount = _MaxConcurrentSessionsCount;
			// For example, a configured limit of 10 with a license for 25 concurrent users becomes
			// 26, so the configured cap never kicks sessions below what the license allows. A
			// configured 50 stays 50, and 0 stays 0, meaning unlimited.
			if (_EffectiveMaxConcurrentSessionsCount != 0 && _EffectiveMaxConcurrentSessionsCount <= _LicenseTermsGuard.MaxConcurrentUsers)
				_EffectiveMaxConcurrentSessionsCount = _LicenseTermsGuard.MaxConcurrentUsers + 1;

			// The administrative session must exist before the three cleanup steps below, because
			// each of them reads it.
			_AdministrativeSession = administrativeSessionFactory.CreateInternalAdministrativeSession();

			// Order matters. Stale session objects are deleted first, then the dictionary object
			// is created or removed according to configuration, then leftover LoginTime values are
			// cleared, since no session can be live yet at startup.
			_DeleteUserSessionsDictionaryContent();
			_PrepareUserSessionsDictionary();
			_DeleteUserPropertyLoginTime();

			_SessionDescriptors = new Dictionary<OID, SessionDescriptor>(OIDEqualityComparer.Instance);
			_Sessions = new List<WeakReference>();

			// Subscribing before the timer starts means storage events about session objects are
			// handled from the first session on.
			_AdministrativeSession.EventsManagerSimple.AddSubscriber(this);

			_Timer = new System.Threading.Timer(_TimerThreadProcedure);
			// The first tick comes after one UpdatePeriod; Timeout.Infinite as the period keeps
			// the timer one-shot.
			_Timer.Change((int)UpdatePeriod.TotalMilliseconds, Timeout.Infinite);
		}

		/// <summary>
		/// Удаление свойства времени входа у всех пользователей, у которых оно задано.
		/// Метод вызывается при запуске сервера.
		/// </summary>
		private void _DeleteUserPropertyLoginTime()
		{
			ISession administrativeSession;
			lock (this)
				administrativeSession = _AdministrativeSession;

			if (administrativeSession == null)
				return;

			try
			{
				// Finds users under the actors dictionary, through the UserContainer relation,
				// that still have LoginTime set.
				OID[] parents = new OID[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID};
				TPropertyTag[] relations = new TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer};
				TableRestrictionHelper restriction = new TableRestrictionHelper(8, new IRestrictionHelper[]{new ExistRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime)});

				OID[] users = _AdministrativeSession.ObjectDataManager.GetChildren(parents, relations, restriction);
				if (users != null && users.Length > 0)
				{
					// DeleteProperties takes a parallel array of tag lists, one per user, and each
					// list holds only LoginTime.
					TPropertyTag[][] tags = new TPropertyTag[users.Length][];
					for (int i = 0; i < users.Length; i++)
						tags[i] = new TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime};

					_AdministrativeSession.ObjectDataManager.DeleteProperties(users, tags);
				}
			}
			catch (Exception e)
			{
				// Failures are only traced, so startup continues even when stale LoginTime values
				// remain.
				TraceSource.Instance.TraceError(e);
			}
		}

		/// <summary>
		/// Расчитывает периодичность сброса представления данных сессий на основании текущего количества сессий.
		/// </summary>
		private TimeSpan _EffectiveDataRepresentationFlushPeriod
		{
			get
			{
				// A configured non-zero period wins. Otherwise the base grows linearly with the
				// session count up to 600 seconds at 400 sessions, is then doubled, and is
				// multiplied by five when event generation is on. For example, 200 sessions give
				// 600 * 200 / 400 = 300, then 600 seconds, or 3000 seconds with events. Zero
				// sessions give zero, so every tick flushes.
				if (!_DataRepresentationFlushPeriod.Equals(TimeSpan.Zero))
					return _DataRepresentationFlushPeriod;

				long flushPeriodSeconds;
				if (UserSessionsCount > 400) // sessions count
					flushPeriodSeconds = 600; // seconds flush period
				else
					flushPeriodSeconds = 600L * UserSessionsCount / 400; // seconds flush period

				flushPeriodSeconds *= 2; // увеличиваем период в два раза

				if (_EventsGenerationEnabled)
					flushPeriodSeconds *= 5; // уменьшает количество генерируемых сервером событий.

				return TimeSpan.FromSeconds(flushPeriodSeconds);
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread once per UpdatePeriod. The timer is stopped first and
		/// rearmed in finally, so a slow tick delays the next one instead of overlapping it. Once
		/// Dispose has set _Timer to null, neither step happens.
		/// </summary>
		private void _TimerThreadProcedure(object state)
		{
			lock (this)
				if (_Timer != null)
					_Timer.Change(Timeout.Infinite, Timeout.Infinite);

			try
			{
				// A flush happens only when data representation is enabled and the effective flush
				// period has passed since the last flush. The flush time is moved forward before
				// the write is attempted.
				Boolean flushToDataBase = _DataRepresentationEnabled;

				if (flushToDataBase)
				{
					DateTime now = ContinualTimeSource.GetTime();
					if (now - _LastDataRepresentationFlushTime >= _EffectiveDataRepresentationFlushPeriod)
						_LastDataRepresentationFlushTime = now;
					else
						flushToDataBase = false;
				}

				List<DS.OID> flushObjectsList = null;
				List<DS.ObjectProperty[]> flushProperties = null;

				SessionDescriptor[] sessionDescriptors;
				// Takes a snapshot under the lock so descriptor updates, which may be slow or
				// throw, run without holding it while sessions are added or removed.
				lock (this)
					sessionDescriptors = _SessionDescriptors.GetValueArray();

				flushObjectsList = new List<DS.OID>();
				flushProperties = new List<DS.ObjectProperty[]>(sessionDescriptors.Length);

				for (int i = 0; i < sessionDescriptors.Length; i++)
				{
					SessionDescriptor sessionDescriptor = sessionDescriptors[i];
					// Descriptors still marked as new are skipped for both update and flush.
					if (sessionDescriptor.IsNew)
						continue;

					// A failing Update removes the descriptor, so only descriptors that survive
					// their update can be flushed. Dirty is cleared as soon as the properties are
					// taken, and only the dynamic subset of properties is written.
					if (_SessionDescriptorUpdate(sessionDescriptor))
						if (flushToDataBase && sessionDescriptor.Dirty)
						{
							flushObjectsList.Add(sessionDescriptor.ObjectOID);
							flushProperties.Add(sessionDescriptor.GetDataObjectPropertiesToSet(SessionDescriptor.DataObjectPropertiesFetch.Dynamic));
							sessionDescriptor.Dirty = false;
						}
				}

				ISession administrativeSession;
				lock (this)
					administrativeSession = _AdministrativeSession;

				// All dirty descriptors go to storage in a single SetProperties call with parallel
				// object and property arrays.
				if (administrativeSession != null)
					if (flushToDataBase)
						if (flushObjectsList != null && flushProperties != null && flushObjectsList.Count > 0)
							administrativeSession.ObjectDataManager.SetProperties(flushObjectsList.ToArray(), flushProperties.ToArray());
			}
			catch (System.Threading.ThreadAbortException)
			{
				// ThreadAbortException is rethrown rather than traced; other errors are traced and
				// the timer is still rearmed.
				throw;
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
			finally
			{
				lock (this)
					if (_Timer != null)
						_Timer.Change((int)UpdatePeriod.TotalMilliseconds, Timeout.Infinite);
			}
		}

		/// <summary>
		/// Returns false when Update throws, after tracing the error and destroying the descriptor.
		/// A null descriptor counts as updated.
		/// </summary>
		private bool _SessionDescriptorUpdate(SessionDescriptor sessionDescriptor)
		{
			try
			{
				if (sessionDescriptor != null)
					sessionDescriptor.Update();
			}
			catch (Exception e)
			{ // Во время обновления сессии было поймано исключение
				TraceSource.Instance.TraceWarning("Caught an exception while updating session descriptor: {0}", e.ToString());
				_DestroySessionDescriptor(sessionDescriptor);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Removal from _SessionDescriptors under the lock decides ownership. Only the caller that
		/// actually removes the USID goes on to decrement the user count and dispose the
		/// descriptor, so a descriptor reached from both the timer and SessionDestroyed is torn
		/// down once.
		/// </summary>
		private void _DestroySessionDescriptor(SessionDescriptor sessionDescriptor)
		{
			try
			{
				if (sessionDescriptor == null)
					return;

				lock (this)
				{
					if (_SessionDescriptors == null)
						return;

					if (!_SessionDescriptors.Remove(sessionDescriptor.UserSessionInfo.USID))
						return;
				}

				// Counted by ActingUserOID, the same key _AddUserSession used for this session.
				_RemoveUserSession(sessionDescriptor.ActingUserOID);

				if (sessionDescriptor != null)
					sessionDescriptor.Dispose();
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError("Caught an exception while destroying session descriptor: {0}", e.ToString());
			}
		}

		/// <summary>
		/// Removes every actor explicitly assigned to the sessions dictionary and turns inheritance
		/// on, so its access rights come only from its parent.
		/// </summary>
		private void _ValidateSessionsDictionaryAccessRights(ISession session)
		{
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager acm = session.ObjectDataManager.AccessControlManager;
			OID[] sessionsDictionaryActors = acm.GetActors(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary);
			if (sessionsDictionaryActors != null && sessionsDictionaryActors.Length > 0)
				// Удаляем всех акторов
				acm.RemoveActors(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary, sessionsDictionaryActors);

			// Наследование прав разрешаем.
			if (!acm.GetInheritance(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary))
				acm.ChangeInheritance(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.InheritanceModificationFlags.Set);
		}

		private void _PrepareUserSessionsDictionary()
		{
			ISession administrativeSession;
			lock (this)
				administrativeSession = _AdministrativeSession;

			// Runs inside the caller's transaction when one exists; Commit is called only when
			// this call returns a transaction object.
			using (ITransaction transaction = administrativeSession.TransactionManager.BeginTransactionIfNotExist())
			{
				if (_DataRepresentationEnabled)
				{
					try
					{
						// Describes the expected sessions dictionary object (parent system
						// dictionaries, ObjectHierarchy relation, its category and display name)
						// and validates it, accepting an equal or inherited category. Failures are
						// traced as warnings, and the transaction is still committed.
						using (IValidator validator = administrativeSession.ObjectDataManager.CreateDataValidator())
						{
							validator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
							validator.AddValidatableObjects(new ObjectData[]{new ObjectData(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.SystemDictionariesOID,
											Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectHierarchy,
											Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary,
											Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionsDictionaryOID,
											// DisplayName: UserSessions dictionary
											new ObjectProperty[]{ObjectPropertyBuilder.Create(Resource.UserSessions, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)})});

							validator.Validate();
							_ValidateSessionsDictionaryAccessRights(administrativeSession);
						}
					}
					catch (Exception e)
					{
						TraceSource.Instance.TraceWarning(e.ToString());
					}
				}
				else
				{
					try
					{
						// With data representation off, the dictionary object is deleted and any
						// error from the delete is ignored.
						administrativeSession.ObjectDataManager.DeleteObjects(new OID[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary});
					}
					catch
					{
					}
				}

				if (transaction != null)
					transaction.Commit();
			}
		}

		/// <summary>
		/// Поиск в объекте <see cref="Schema.Objects.UserSessionsDictionary"/> зависших сессий и их удаление.
		/// Метод вызывается при запуске сервера.
		/// </summary>
		private void _DeleteUserSessionsDictionaryContent()
		{
			ISession administrativeSession;
			lock (this)
				administrativeSession = _AdministrativeSession;

			if (administrativeSession == null)
				return;

			// Session objects are deleted in batches of 50, with a trace after each batch. For
			// example, 120 stale sessions are removed as 50, 50 and 20, tracing running totals of
			// 50, 100 and 120.
			using (ITransaction transaction = administrativeSession.TransactionManager.BeginTransactionIfNotExist())
			{
				IObjectDataManager manager = administrativeSession.ObjectDataManager;
				OID[] sessions = manager.GetChildren(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary,
												Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserSessions);
				if (sessions != null && sessions.Length > 0)
				{
					TraceSource.Instance.TraceInformation(String.Format("Removing {0} old client sessions...", sessions.Length));
					try
					{
						int deleted = 0;
						List<OID> subSet = new List<OID>();
						for (int i = 0; i < sessions.Length; i++)
						{
							subSet.Add(sessions[i]);
							if (subSet.Count >= 50)
							{
								manager.DeleteObjects(subSet.ToArray());
								deleted += subSet.Count;
								TraceSource.Instance.TraceInformation(String.Format("Removed {0} sessions", deleted));
								subSet.Clear();
							}
						}
						if (subSet.Count > 0)
						{
							manager.DeleteObjects(subSet.ToArray());
							deleted += subSet.Count;
							TraceSource.Instance.TraceInformation(String.Format("Removed {0} sessions", deleted));
						}

						TraceSource.Instance.TraceInformation("Removing old client sessions done");
					}
					catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied)
					{
						// "Administrator" wasn't defined as UserSessions container owner in the object type
						TraceSource.Instance.TraceError(Resource.BadUserSessionDictionaryRights);

						// On AccessDenied, each session object gets inheritance reset and a single
						// ACL giving the administrative user every right. All sessions are then
						// deleted in one call. If this repair fails, the method returns without
						// committing.
						try
						{
							// Defining rights root
							ACL rootAcl = new ACL();
							rootAcl.ChangeOwner = PermissionState.Allowed;
							rootAcl.CreateChildren = PermissionState.Allowed;
							rootAcl.Delegate = PermissionState.Allowed;
							rootAcl.Delete = PermissionState.Allowed;
							rootAcl.DeleteChildren = PermissionState.Allowed;
							rootAcl.Modify = PermissionState.Allowed;
							rootAcl.ModifyAccessRights = PermissionState.Allowed;
							rootAcl.Read = PermissionState.Allowed;

							Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager aclManager = administrativeSession.ObjectDataManager.AccessControlManager;
							OID administrativeOID = ((IUserSession)administrativeSession).UserId;
							foreach (OID oid in sessions)
							{
								aclManager.ChangeInheritance(oid, InheritanceModificationFlags.Reset);
								aclManager.ResetACLs(oid, new OID[]{administrativeOID}, new ACL[]{rootAcl});
							}
						}
						catch (Exception e)
						{
							TraceSource.Instance.TraceError(Resource.ErrorDuringUserSessionDictionaryRightsFixing, e);
							return;
						}

						// Deletes the whole array, not only the batches still left when access was
						// denied.
						administrativeSession.ObjectDataManager.DeleteObjects(sessions);
						TraceSource.Instance.TraceWarning(Resource.UserSessionDictionaryRightsWasFixed);
					}
					catch (Exception e)
					{
						TraceSource.Instance.TraceError(e);
						// Any other failure is traced, and the method returns before Commit.
						return;
					}
				}

				if (transaction != null)
					transaction.Commit();
			}
		}

		/// <summary>
		/// Выбор сессии пользователя которая последний раз работала.
		/// </summary>
		/// <param name="userSessionInfos">Сессии пользователя.</param>
		/// <param name="usid">Идентификатор сессии пользовательской сессии.</param>
		/// <returns>True если сессия была найдена и false если сессий не было.</returns>
		private static bool _FindMostLastUsedSession(UserSessionInfo[] userSessionInfos, out OID usid)
		{
			// Нужно найти Сессию запись которой была зделана гдавнева чтобы завершить ее.
			// Для этого берется сессия с минимальным временем LastAccessTime.
			UserSessionInfo? sessionInfo = null;
			// Picks the entry with the smallest LastAccessTime; on a tie, the earlier entry in the
			// array stays chosen. For example, access times 30, 10 and 20 select the session at
			// 10. An empty array returns false with a default OID.
			foreach (UserSessionInfo userSessionInfo in userSessionInfos)
				if (!sessionInfo.HasValue || userSessionInfo.LastAccessTime < sessionInfo.Value.LastAccessTime)
					sessionInfo = userSessionInfo;

			if (sessionInfo.HasValue)
			{
				usid = sessionInfo.Value.USID;
				return true;
			}
			else
			{
				usid = default(OID);
				return false;
			}
		}

		/// <summary>
		/// Отслеживание создания новой сессии. Вызывается при создании новой сессии.
		/// </summary>
		/// <param name="session">Сессия которая была создана.</param>
		public void SessionCreated(ISession session)
		{
			// Limits are checked before the new session is registered, so the count excludes it.
			// With a limit of 26 and 26 existing sessions, the least recently accessed session is
			// kicked to make room. Only one session is kicked per creation, even when the count is
			// further over the limit.
			if (_EffectiveMaxConcurrentSessionsCount != 0)
			{
				UserSessionInfo[] userSessions = this.UserSessions;
				if (userSessions.Length >= _EffectiveMaxConcurrentSessionsCount) // Разрешенное максимальное количество одновременных сеессий превышено.
				{
					OID oldestSessionUsid;

					if (_FindMostLastUsedSession(userSessions, out oldestSessionUsid))
						DisconnectUserSession(oldestSessionUsid, UserKickByServerReason.TotalUserSessionCountExceededTheLimit);
				}
			}

			if (_MaxConcurrentSessionsCountForOneUser != 0)
			{
				// The per-user limit groups sessions by the session's UserId, while the login
				// counter below keys by the acting user from the role manager.
				UserSessionInfo[] userSessions = this.GetUserSessions(((IUserSession)session).UserId);
				if (userSessions.Length >= _MaxConcurrentSessionsCountForOneUser) // Разрешенное максимальное количество одновременных сеессий превышено.
				{
					OID oldestSessionUsid;

					if (_FindMostLastUsedSession(userSessions, out oldestSessionUsid))
						DisconnectUserSession(oldestSessionUsid, UserKickByServerReason.UserSessionCountForOneUserExceededTheLimit);
				}
			}

			// The license guard is told about the session after any limit kicks and before its
			// descriptor exists.
			_LicenseTermsGuard.SessionCreated(session);

			ISession administrativeSession;
			lock (this)
				administrativeSession = _AdministrativeSession;

			SessionDescriptor sessionDescriptor = new SessionDescriptor(this, session, administrativeSession);
			// Dictionary.Add throws if the USID is already registered. The exception then leaves
			// the session unrecorded in the user count.
			lock (this)
				_SessionDescriptors.Add(sessionDescriptor.UserSessionInfo.USID, sessionDescriptor);

			// Writes every descriptor property outside the lock. An exception here reaches the
			// caller after the descriptor has already been added.
			sessionDescriptor.WriteDataObject(SessionDescriptor.DataObjectPropertiesFetch.All);

			try
			{
				// Counter failures are only traced, so session creation still succeeds.
				_AddUserSession(session);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
		}

		/// <summary>
		/// Увеличиение количества пользовательских сессии для заданного пользователя.
		/// Данная функция вызывается при создании пользовательской сессии.
		/// </summary>
		/// <param name="session">Сессия которая была создана.</param>
		private void _AddUserSession(ISession session)
		{
			// When a user's count goes from zero to one, LoginTime is stamped with the current
			// time; later sessions only raise the count.
			OID actingUserOID = session.AccessControlManager.RoleManager.ActingUserOID;
			lock (_UserSessionCounts)
			{
				int userSessionCount;
				_UserSessionCounts.TryGetValue(actingUserOID, out userSessionCount);

				if (userSessionCount == 0)
					_AdministrativeSession.ObjectDataManager.SetProperties(actingUserOID,
						new ObjectProperty[]{ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(), Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime)});

				++userSessionCount;

				_UserSessionCounts[actingUserOID] = userSessionCount;
			}
		}

		/// <summary>
		/// Сессия которая была прервана.
		/// </summary>
		/// <param name="session">Сессия которая была прервана.</param>
		public void SessionDestroyed(ISession session)
		{
			try
			{
				// A USID with no descriptor returns from inside the try, so the license guard
				// below is not told. After Dispose the dictionary is null, the descriptor stays
				// null, and only the license guard is notified.
				OID sessionUsid = session.USID;
				SessionDescriptor descriptor = null;
				lock (this)
					if (_SessionDescriptors != null)
						if (!_SessionDescriptors.TryGetValue(sessionUsid, out descriptor))
							return;

				_DestroySessionDescriptor(descriptor);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}

			_LicenseTermsGuard.SessionDestroyed(session);
		}

		/// <summary>
		/// Уменьшение количества пользовательских сессии для заданного пользователя.
		/// Данная функция вызывается при разрушении пользовательской сесии.
		/// </summary>
		/// <param name="actingUserOID">Пользователь чья сессия была разрушена.</param>
		private void _RemoveUserSession(OID actingUserOID)
		{
			// A user with no entry reads 0 and drops to -1, which still takes the removal branch.
			// Reaching zero or below deletes LoginTime and the entry; for example, a count of 2
			// becomes 1, and the next call removes it.
			lock (_UserSessionCounts)
			{
				int userSessionCount;
				_UserSessionCounts.TryGetValue(actingUserOID, out userSessionCount);

				--userSessionCount;

				if (userSessionCount <= 0)
				{
					// Последняя сессия пользователя завершилась
					_AdministrativeSession.ObjectDataManager.DeleteProperties(new OID[]{actingUserOID},
														new TPropertyTag[][]{new TPropertyTag[]{Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime}});

					_UserSessionCounts.Remove(actingUserOID);
				}
				else
					_UserSessionCounts[actingUserOID] = userSessionCount;
			}
		}

		/// <summary>
		/// Unless called during garbage collection, the session itself is disconnected first. Then
		/// every remoting object reachable through its fields that holds an active lease is
		/// disconnected too, and each failure is ignored.
		/// </summary>
		public static void Disconnect(MarshalByRefObject session, bool disposingByGC)
		{
			// Если мы вызваны не из сборщика мусора
			if (!disposingByGC)
				try
				{ // Предварительное уведомление сессии о завершении
					System.Runtime.Remoting.RemotingServices.Disconnect(session);
				}
				catch { }

			List<MarshalByRefObject> objects = new List<MarshalByRefObject>();
			_CollectAggregatedRemotingServerObjects(session, objects);

			foreach (MarshalByRefObject o in objects)
			{
				System.Runtime.Remoting.Lifetime.ILease tmpLease;
				// Objects whose lease is missing, Null or still Initial are skipped.
				if (TryGetLease(o, out tmpLease))
					try
					{
						System.Runtime.Remoting.RemotingServices.Disconnect(o);
					}
					catch { }
			}
		}

		/// <summary>
		/// Gathers instance fields from the runtime type and its ancestors, then follows fields
		/// typed as MarshalByRefObject or any interface. Values that are MarshalByRefObject
		/// instances not seen before are listed and searched depth-first, and processedObjects
		/// stops cycles and repeats.
		/// </summary>
		private static void _TraverseAggregatedRemotingServerObjects(MarshalByRefObject aggregator, List<MarshalByRefObject> list, HashSet<MarshalByRefObject> processedObjects)
		{
			List<FieldInfo> buffer = new List<FieldInfo>();
			Type type = aggregator.GetType();
			do
			{
				FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				buffer.AddRange(fields);
				type = type.BaseType;
			} while (type.BaseType != null && type.BaseType != typeof(object));

			foreach (FieldInfo field in buffer)
			{
				Type fieldType = field.FieldType;
				if (_MarshalByRefObjectType.IsAssignableFrom(fieldType) || fieldType.IsInterface)
				{
					object value = field.GetValue(aggregator);
					if (value != null)
					{
						MarshalByRefObject marshalByRefObject = value as MarshalByRefObject;
						if (marshalByRefObject != null && processedObjects.Add(marshalByRefObject))
						{
							list.Add(marshalByRefObject);
							_TraverseAggregatedRemotingServerObjects(marshalByRefObject, list, processedObjects);
						}
					}
				}
			}
		}

		private static readonly Type _MarshalByRefObjectType = typeof(MarshalByRefObject);

		/// <summary>
		/// The aggregator is marked as processed up front, so it is never added to the list, even
		/// when its own fields reach it.
		/// </summary>
		internal static void _CollectAggregatedRemotingServerObjects(MarshalByRefObject aggregator, List<MarshalByRefObject> list)
		{
			HashSet<MarshalByRefObject> processedObjects = new HashSet<MarshalByRefObject>();
			processedObjects.Add(aggregator);
			_TraverseAggregatedRemotingServerObjects(aggregator, list, processedObjects);
		}

		/// <summary>
		/// Получает ссылку на Лицензию для целевого удаленного объекта.
		/// Возвращает признак наличия ссылки на Лицензию.
		/// </summary>
		/// <param name="obj">Удаленный объект, которому выдана Лицензия.</param>
		/// <param name="lease">Ссылка на Лицензию.</param>
		/// <returns>Возвращает признак наличия ссылки на Лицензию.</returns>
		internal static bool TryGetLease(MarshalByRefObject obj, out System.Runtime.Remoting.Lifetime.ILease lease)
		{
			// A null object yields false with a null lease.
			if (obj == null)
			{
				lease = null;
				return false;
			}

			// Only a lease whose state is neither Null nor Initial counts as present.
			lease = obj.GetLifetimeService() as System.Runtime.Remoting.Lifetime.ILease;

			return lease != null && lease.CurrentState != System.Runtime.Remoting.Lifetime.LeaseState.Null && lease.CurrentState != System.Runtime.Remoting.Lifetime.LeaseState.Initial;
		}

		#region IUserSessionManager
		/// <summary>
		/// Each of these readers builds a fresh snapshot under the instance lock, so callers can
		/// iterate it without holding the lock.
		/// </summary>
		public UserSessionInfo[] UserSessions
		{
			get
			{
				lock (this)
				{
					UserSessionInfo[] ret = new UserSessionInfo[_SessionDescriptors.Count];
					int i = 0;
					foreach (KeyValuePair<OID, SessionDescriptor> pair in _SessionDescriptors)
						ret[i++] = pair.Value.UserSessionInfo;

					return ret;
				}
			}
		}

		public Dictionary<OID, List<UserSessionInfo>> UserSessionsGroupedByUsers
		{
			get
			{
				lock (this)
				{
					// Groups sessions by UserOID with the OID comparer; each user's list follows
					// the dictionary's enumeration order.
					Dictionary<OID, List<UserSessionInfo>> ret = new Dictionary<OID, List<UserSessionInfo>>(_SessionDescriptors.Count, OIDEqualityComparer.Instance);
					foreach (KeyValuePair<OID, SessionDescriptor> pair in _SessionDescriptors)
					{
						SessionDescriptor descriptor = pair.Value;
						List<UserSessionInfo> infos;
						OID UserOID = descriptor.UserSessionInfo.UserOID;
						if (!ret.TryGetValue(UserOID, out infos))
							ret.Add(UserOID, infos = new List<UserSessionInfo>());
						infos.Add(descriptor.UserSessionInfo);
					}
					return ret;
				}
			}
		}

		/// <summary>
		/// Scans all sessions comparing UserOID; an unknown user gives an empty array.
		/// </summary>
		public UserSessionInfo[] GetUserSessions(OID userOID)
		{
			lock (this)
			{
				List<UserSessionInfo> infos = new List<UserSessionInfo>();
				foreach (KeyValuePair<OID, SessionDescriptor> pair in _SessionDescriptors)
				{
					SessionDescriptor descriptor = pair.Value;
					if (OIDHelper.Equals(descriptor.UserSessionInfo.UserOID, userOID))
						infos.Add(descriptor.UserSessionInfo);
				}
				return infos.ToArray();
			}
		}

		/// <summary>
		/// Returns false for an unknown USID or when the kick throws. The lookup is locked, but the
		/// kick runs outside the lock.
		/// </summary>
		public Boolean DisconnectUserSession(OID USID, OID kicker)
		{
			SessionDescriptor descriptor;
			lock (this)
				if (!_SessionDescriptors.TryGetValue(USID, out descriptor))
					return false;

			try
			{
				descriptor.KickByUser(kicker);
				return true;
			}
			catch { return false; }
		}

		/// <summary>
		/// The server-initiated variant, used by the limit checks in SessionCreated.
		/// </summary>
		public Boolean DisconnectUserSession(OID USID, UserKickByServerReason reason)
		{
			SessionDescriptor descriptor;
			lock (this)
				if (!_SessionDescriptors.TryGetValue(USID, out descriptor))
					return false;

			try
			{
				descriptor.KickByServer(reason);
				return true;
			}
			catch { return false; }
		}
		#endregion
		/// <summary>
		/// Возвращает количество активных сессий.
		/// </summary>
		public int UserSessionsCount
		{
			get
			{
				lock (this)
					return _SessionDescriptors.Count;
			}
		}

		/// <summary>
		/// The counter is raised before queuing so _WaitForDefferedActionsCompletion cannot miss an
		/// action that has not started yet. Every queued action needs exactly one matching
		/// _DefferedActionCompleted call, or the wait in Dispose never ends.
		/// </summary>
		internal void _AddDefferedAction(System.Threading.WaitCallback action, object state)
		{
			lock (_DefferedActionsSyncObject)
				++_DefferedActionsCount;

			Dravodor.JalmeZo.ThreadManagement.MonitoredThreadPool.QueueUserWorkItem(action, state, "Controller._AddDefferedAction");
		}

		private object _DefferedActionsSyncObject = new object();
		private int _DefferedActionsCount = 0;

		internal void _DefferedActionCompleted()
		{
			lock (_DefferedActionsSyncObject)
			{
				--_DefferedActionsCount;
				// PulseAll wakes every waiter to recheck the count; waiting ends only at zero.
				System.Threading.Monitor.PulseAll(_DefferedActionsSyncObject);
			}
		}

		private void _WaitForDefferedActionsCompletion()
		{
			lock (_DefferedActionsSyncObject)
				while (_DefferedActionsCount > 0)
					System.Threading.Monitor.Wait(_DefferedActionsSyncObject);
		}

		#region IDisposable
		/// <summary>
		/// The timer is disposed and the descriptor dictionary detached under one lock, so no tick
		/// is rearmed and later SessionDestroyed calls find no descriptors.
		/// </summary>
		public void Dispose()
		{
			IEventManager eventsManager;
			SessionDescriptor[] objects = null;
			lock (this)
			{
				eventsManager = this._AdministrativeSession.EventsManagerSimple;
				if (_Timer != null)
				{
					_Timer.Dispose();
					_Timer = null;
				}
				if (_SessionDescriptors != null)
				{
					objects = _SessionDescriptors.GetValueArray();
					_SessionDescriptors = null;
				}
			}

			try
			{
				if (eventsManager != null)
					eventsManager.RemoveSubscriber(this);
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}

			// Во время работы объекта могли быть созданы клиентские сессиии, надо
			// отключить их перед уничтожением
			if (objects != null)
				for (int i = 0; i < objects.Length; i++)
					try
					{
						// Every live session is kicked with ServerShutdown.
						// InvalidOperationException is ignored and other errors are traced, so the
						// loop reaches all sessions.
						objects[i].KickByServer(UserKickByServerReason.ServerShutdown);
					}
					catch (InvalidOperationException)
					{ }
					catch (Exception e)
					{
						TraceSource.Instance.TraceError(e);
					}

			// Waits for deferred actions, then removes the stored session objects so the next
			// start finds nothing stale. The license guard and administrative session are disposed
			// last because that cleanup uses the administrative session.
			_WaitForDefferedActionsCompletion();

			// Перед закрытием надо убрать за собой
			try
			{
				_DeleteUserSessionsDictionaryContent();
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}

			Disposable.TryDisposeAndClear(ref _LicenseTermsGuard);
			Disposable.TryDisposeAndClear(ref _AdministrativeSession);
		}
		#endregion
		#region Events

		/// <summary>
		/// Используется для обработки событий coбытий удаления/перемещения объектов сессий
		/// </summary>
		/// <param name="events"></param>
		public void OnEvent(_Event[] events)
		{
			try
			{
				ISession administrativeSession;
				lock (this)
					administrativeSession = _AdministrativeSession;

				if (events == null || administrativeSession == null)
					return;

				for (int i = 0; i < events.Length; i++)
				{
					_Event eventInstance = events[i];
					// Events authored by the administrative session are skipped, so this
					// controller does not react to its own writes.
					if (OIDHelper.Equals(administrativeSession.USID, eventInstance.AuthorSessionID))
						continue;

					EventTypeEnum type = eventInstance.Info.Discriminator;
					OID objectOID;
					Boolean modificationEvent = false;
					// Only removal, reference-deletion and move-out events from the sessions
					// dictionary, plus modification events, select an object; every other event
					// type is skipped.
					switch (type)
					{
					case EventTypeEnum.eChildRefDeleted:
						{
							ChildRefDeleted info = eventInstance.Info.GetaChildRefDeleted();
							if (!info.ParentObjectId.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary))
								continue;
							objectOID = info.ObjectId;
						}
						break;
					case EventTypeEnum.eChildRemoved:
						{
							ChildRemoved info = eventInstance.Info.GetaChildRemoved();
							if (!info.ParentObjectId.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary))
								continue;
							objectOID = info.ObjectId;
						}
						break;
					case EventTypeEnum.eObjectModified:
						{
							ObjectModified info = eventInstance.Info.GetaObjectModified();
							TPropertyTag[] modifiedTags = info.ObjectPropertyTags;
							// A modification that touches only ObjectModificationTime is ignored.
							if (modifiedTags != null && modifiedTags.Length == 1 && modifiedTags[0].IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime))
								continue;
							objectOID = eventInstance.Info.GetaObjectModified().ObjectId;
							modificationEvent = true;
						}
						break;
					case EventTypeEnum.eChildMovedFrom:
						{
							if (!eventInstance.Info.GetaChildMovedFrom().SourceParentObjectId.IsEquals(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary))
								continue;
							objectOID = eventInstance.Info.GetaChildMovedFrom().ObjectId;
						}
						break;
					default:
						continue;
					}

					// For the dictionary itself, non-modification events rebuild it through
					// _PrepareUserSessionsDictionary, and modifications are ignored.
					if (OIDHelper.Equals(objectOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.UserSessionsDictionary))
					{
						if (!modificationEvent)
							_PrepareUserSessionsDictionary();
						continue;
					}

					// Sessions whose data object matches are collected under the lock. Removal or
					// move kicks them in the name of the event author's agent, and a modification
					// rewrites all their properties. Both loops run outside the lock and trace
					// every error except InvalidOperationException.
					List<SessionDescriptor> sessionsToKick = new List<SessionDescriptor>();
					List<SessionDescriptor> sessionsToRebuildDescriptorObject = new List<SessionDescriptor>();
					lock (this)
						foreach (KeyValuePair<OID, SessionDescriptor> pair in _SessionDescriptors)
						{
							SessionDescriptor descriptor = pair.Value;
							if (OIDHelper.Equals(descriptor.ObjectOID, objectOID))
								if (!modificationEvent)
									sessionsToKick.Add(descriptor);
								else
									sessionsToRebuildDescriptorObject.Add(descriptor);
						}

					for (int j = 0; j < sessionsToKick.Count; j++)
						try
						{
							sessionsToKick[j].KickByUser(eventInstance.AuthorInfo.AgentId);
						}
						catch (InvalidOperationException)
						{ }
						catch (Exception e)
						{
							TraceSource.Instance.TraceError(e);
						}

					for (int j = 0; j < sessionsToRebuildDescriptorObject.Count; j++)
						try
						{
							sessionsToRebuildDescriptorObject[j].WriteDataObject(SessionDescriptor.DataObjectPropertiesFetch.All);
						}
						catch (InvalidOperationException)
						{ }
						catch (Exception e)
						{
							TraceSource.Instance.TraceError(e);
						}
				}
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
		}

		#endregion
	}
}
