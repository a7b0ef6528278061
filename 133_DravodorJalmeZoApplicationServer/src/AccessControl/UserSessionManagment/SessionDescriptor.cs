/*
 * Mirrors one live user session as a data object in the user sessions dictionary, written through
 * an administrative session. The constructor records the session's identity, origin, times and
 * display name, queues a deferred write of the last login time, and marks the object as pending
 * creation. Update is meant to run repeatedly: it renews the leases of the session and its
 * aggregated remoting objects, derives last access and expiration times, and kicks the session
 * when a lease has expired, setting Dirty on any change. WriteDataObject creates the object once
 * and later writes a chosen subset of properties; Dispose deletes it and drops references.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using Time = Dravodor.JalmeZo.ApplicationServer.Time;

using PropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{
	internal class SessionDescriptor : IKickable, IDisposable
	{
		/// <summary>
		/// Every write to the data object goes through this session; after Dispose it is null,
		/// which turns WriteDataObject and the deferred login update into no-ops.
		/// </summary>
		private ISession _AdministrativeSession;
		/// <summary>
		/// Stays true until WriteDataObject has created the object; IsNew reads it without taking
		/// the lock.
		/// </summary>
		private volatile bool _ObjectCreationPending;
        private Controller _Controller;
		/// <summary>
		/// Set when the origin is known at construction or arrives later through OriginSupplied, so
		/// the next Dynamic fetch writes the origin once; GetDataObjectPropertiesToSet clears it.
		/// </summary>
		private bool _OriginSupplied;
		/// <summary>
		/// A weak reference, so the descriptor does not keep the session alive; _Session throws
		/// once the session has been collected.
		/// </summary>
		private WeakReference _SessionWeakReference;
        /// <summary>
        /// State of the session that is published as the data object's properties.
        /// </summary>
        public UserSessionInfo UserSessionInfo;
        /// <summary>
        /// Generated here for the data object and distinct from the session's USID.
        /// </summary>
        public readonly OID ObjectOID;

		public SessionDescriptor(Controller controller, ISession session, ISession administrativeSession)
		{
			_Controller = controller;
			_AdministrativeSession = administrativeSession;
            ObjectOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();

			_SessionWeakReference = new WeakReference(session);
            
            // Both role identities are captured now because _UpdateLastLoginTime uses them later
            // on a deferred callback.
            _ActAsUserOID = session.AccessControlManager.RoleManager.ActAsUserOID;
            _ActingUserOID = session.AccessControlManager.RoleManager.ActingUserOID;

            // Подготовка данных сессии
            UserSessionInfo.UserOID = ((FD.IUserSession)session).UserId;

            UserSessionInfo.USID = session.USID;
            UserSessionInfo.Origin = session.Origin;

            UserSessionInfo.CreationTime = session.CreationTime;
            UserSessionInfo.LastAccessTime = UserSessionInfo.CreationTime;
            // Starts as a full default remoting lease from now; Update replaces it with the time
            // derived from the real lease.
            UserSessionInfo.ExpirationTime = Time.ContinualTimeSource.GetTime() + LifetimeServices.LeaseTime;
            UserSessionInfo.Active = true;

            ObjectProperty[][] props = session.ObjectDataManager.GetProperties(
                new OID[] { UserSessionInfo.UserOID },
                new TPropertyTag[] { PropertyTags.DisplayName });

			// The name is the user's display name when the first returned property carries that
			// tag, followed by " - origin" if an origin is known; for example display name
			// Operator and origin host1 give "Operator - host1".
			_Name = string.Empty;
			if (Converters.PropertyTag.Equals(props[0][0].PropertyTag, PropertyTags.DisplayName))
				_Name += props[0][0].Value.GetstrVal();
			if (!string.IsNullOrEmpty(UserSessionInfo.Origin))
				_Name += " - " + UserSessionInfo.Origin;

			// The object does not exist yet, so the first WriteDataObject creates it with all
			// properties, and Dirty shows that a write is due.
			_ObjectCreationPending = true;
			_Dirty = true;
			try
			{
				ControllerState ctrlState = new ControllerState()
												{
                                                Controller = _Controller,
													Date = DateTime.Now
												};
				// The state carries the controller, so completion can still be reported after
				// _ResetReferences clears _Controller; a failure to queue is ignored. Without an
				// origin, the descriptor then subscribes to OriginSupplied; otherwise it flags the
				// known origin for writing.
				_Controller._AddDefferedAction(new WaitCallback(_UpdateLastLoginTime), ctrlState);
			}
			catch (Exception) { }

            // Подписываемся на сообщение о получении источника сессии
            if (string.IsNullOrEmpty(UserSessionInfo.Origin))
				((IOriginSupplier)session).OriginSupplied += SessionDescriptor_OriginSupplied;
			else
				_OriginSupplied = true;
		}

		public bool IsNew
		{
			get { return _ObjectCreationPending; }
		}


        public OID ActAsUserOID
        {
            get { return _ActAsUserOID; }
        }
        /// <summary>
        /// Unspecified until the constructor copies the role manager's value; the same holds for
        /// _ActingUserOID.
        /// </summary>
        private OID _ActAsUserOID = Converters.OID.Unspecified;


        public OID ActingUserOID
        {
            get { return _ActingUserOID; }
        }
        private OID _ActingUserOID = Converters.OID.Unspecified;
		

		/// <summary>
		/// Under the lock, a changed origin is stored, flagged for the next Dynamic fetch and marks
		/// the descriptor dirty; a repeated value changes nothing.
		/// </summary>
		private void SessionDescriptor_OriginSupplied(string origin)
		{
			lock (this)
			{
				if (UserSessionInfo.Origin != origin)
				{
					UserSessionInfo.Origin = origin;
					_OriginSupplied = true;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Throws InvalidOperationException once the session has been garbage collected.
		/// </summary>
		private ISession _Session
		{
			get
			{
				object session = _SessionWeakReference.Target;
				if (session == null)
					throw new InvalidOperationException(Resource.SessionRemoved);
				return (ISession)session;
			}
		}

		public void Update()
		{
			ISession session;
			try
			{
				// A collected session ends Update here with InvalidOperationException propagated
				// to the caller.
				session = _Session;
			}
			catch (InvalidOperationException)
			{ throw; }

			// Реакция на изменение источника сессии
			string origin = session.Origin;
			// An origin read from the session is applied here as well, but this path does not set
			// _OriginSupplied, so only All and Origin fetches write it.
			if (UserSessionInfo.Origin != origin)
			{
				UserSessionInfo.Origin = origin;
				Invalidate();
			}

			bool marked = false;

			// Проверка на завершение удаленных объектов сессии
			List<MarshalByRefObject> aggregatedRemotingServerObjects = new List<MarshalByRefObject>();
			// The list holds the session itself first, followed by the remoting objects the
			// controller finds aggregated under it.
			aggregatedRemotingServerObjects.Add((MarshalByRefObject)session);
			Controller._CollectAggregatedRemotingServerObjects((MarshalByRefObject)session, aggregatedRemotingServerObjects);
			// Обновление времени жизни удаленных объектов сессии (включая сам объект сессии)
			TimeSpan maxCurrentLeaseTime = TimeSpan.MinValue;
			ILease maxCurrentLeaseOwner = null; // пропуск будет обновлен в последней итерации
			// Finds the lease with the most time left; the first expired lease stops the scan and
			// marks the session to be kicked.
			for (int i = 0; i < aggregatedRemotingServerObjects.Count; i++)
			{
				ILease lease;
				if (Controller.TryGetLease(aggregatedRemotingServerObjects[i], out lease))
				{
					if (lease.CurrentState == LeaseState.Expired)
					{
						TraceSource.Instance.TraceWarning(string.Format("SessionController.aggregatedRemotingServerObjects[i] of type {0} expired!", aggregatedRemotingServerObjects[i].GetType().FullName));
						marked = true;
						break;
					}
					TimeSpan currentLeaseTime = lease.CurrentLeaseTime;
					if (currentLeaseTime > maxCurrentLeaseTime)
					{
						maxCurrentLeaseTime = currentLeaseTime;
						maxCurrentLeaseOwner = lease;
					}
				}
			}

			// The target is three quarters of the longest remaining lease; for example 20 minutes
			// left gives a target of 15 minutes.
			maxCurrentLeaseTime = TimeSpan.FromMinutes(maxCurrentLeaseTime.TotalMinutes * 0.75);

			if (!marked)
			{
				// Обновление времени жизни все удаленных объектов сессии и объекта сессии (включая данные сессии).
				for (int i = 0; i < aggregatedRemotingServerObjects.Count; i++)
				{
					ILease lease;
					// Every other lease below the target is renewed up to it, while the longest
					// lease is left alone; a failed renewal, or a lease still expired after it,
					// marks the session and stops the loop.
					if (Controller.TryGetLease(aggregatedRemotingServerObjects[i], out lease) && lease != maxCurrentLeaseOwner)
					{
						if (lease.CurrentLeaseTime < maxCurrentLeaseTime)
						{
                            try
                            {
                                lease.Renew(maxCurrentLeaseTime);
                            }
                            catch (Exception e)
                            {
                                TraceSource.Instance.TraceWarning(string.Format("SessionController.aggregatedRemotingServerObjects[i] of type {0} expired!", e.ToString()));
                                marked = true;
                                break;
                            }
						}
						if (lease.CurrentState == LeaseState.Expired)
						{
							TraceSource.Instance.TraceWarning(string.Format("SessionController.aggregatedRemotingServerObjects[i] (2) of type {0} expired!", aggregatedRemotingServerObjects[i].GetType().FullName));
							marked = true;
							break;
						}
					}
				}
			}

			if (!marked)
			{
				// The root session's own lease then supplies the last access and expiration times.
				ILease lease = ((MarshalByRefObject)session).GetLifetimeService() as ILease;
				if (lease != null)
				{
					switch (lease.CurrentState)
					{
					case LeaseState.Active:
						// A lease that is Active but has no time left is handled as expired.
						TimeSpan currentLeaseTime = lease.CurrentLeaseTime;
						if (currentLeaseTime <= TimeSpan.Zero)
							goto case LeaseState.Expired;
						TimeSpan renewOnCallTime = lease.RenewOnCallTime;
						DateTime now = Time.ContinualTimeSource.GetTime();
						DateTime lastAccessTime = now;
						TimeSpan inactiveTime;
						// A remote call raises a lease to at least RenewOnCallTime, so the
						// shortfall below it estimates the time since the last call; for example
						// RenewOnCallTime of 2 minutes with 1.5 minutes left gives 30 seconds
						// inactive and a last access 30 seconds ago. With more time left, the
						// session counts as just used.
						if (currentLeaseTime <= renewOnCallTime)
						{
							inactiveTime = renewOnCallTime - currentLeaseTime;
							lastAccessTime -= inactiveTime;
						}
						else
						{
							inactiveTime = TimeSpan.Zero;
						}
						if (UserSessionInfo.LastAccessTime != lastAccessTime)
						{
							UserSessionInfo.LastAccessTime = lastAccessTime;
							Invalidate();
						}
						// Expiration is now plus the remaining lease.
						DateTime expirationTime = now + currentLeaseTime;
						if (UserSessionInfo.ExpirationTime != expirationTime)
						{
							UserSessionInfo.ExpirationTime = expirationTime;
							Invalidate();
						}
						// A zero InactivityMarkTime turns the mark off; Update only clears Active
						// and never sets it back to true.
						if (Controller.InactivityMarkTime != TimeSpan.Zero && inactiveTime > Controller.InactivityMarkTime)
						{
							// Метка активности устанавливается если время с момента последнего обращения за данными превышает заданный интервал Controller.InactivityMarkTime
							if (UserSessionInfo.Active)
							{
								UserSessionInfo.Active = false;
								Invalidate();
							}
						}
						break;

					case LeaseState.Expired:
						TraceSource.Instance.TraceWarning("SessionController.root session is expired!");
						marked = true;
						break;
					}
				}
			}

			// A mark from any step kicks the session as expired; a session collected meanwhile
			// surfaces as InvalidOperationException.
			if (marked)
			{
				try
				{
					((IKickable)_Session).KickByServer(UserKickByServerReason.UserSessionExpired);
				}
				catch (InvalidOperationException)
				{ throw; }
			}
		}


		private void Invalidate()
		{
			Dirty = true;
		}

		private volatile bool _Dirty;
		/// <summary>
		/// This class only ever sets the flag to true; clearing it is left to code outside through
		/// the public setter.
		/// </summary>
		public bool Dirty
		{
			get { return _Dirty; }
            set
            {
                _Dirty = value;
            }
        }

		private string _Name;
        
		/// <summary>
		/// All adds the fixed identity properties; Origin adds only the origin; Dynamic adds the
		/// origin only when _OriginSupplied is set; every fetch except Origin adds last access,
		/// expiration and activity. Any fetch that reaches the origin step clears _OriginSupplied,
		/// even when the origin is empty and nothing is added.
		/// </summary>
		public ObjectProperty[] GetDataObjectPropertiesToSet(DataObjectPropertiesFetch fetch)
		{
			List<ObjectProperty> properties = new List<ObjectProperty>();
			if (fetch == DataObjectPropertiesFetch.All)
			{
				properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.UserSessionOID, PropertyTags.ObjectCategoryOID));
				properties.Add(PropertyBuilder.Create(_Name, PropertyTags.DisplayName));
				properties.Add(PropertyBuilder.Create(Converters.OID.ToString(UserSessionInfo.USID), AccessControl.Schema.PropertyTags.UserSession.USID));
				properties.Add(PropertyBuilder.Create(UserSessionInfo.UserOID, AccessControl.Schema.PropertyTags.UserSession.UserOID));
				properties.Add(PropertyBuilder.Create(UserSessionInfo.CreationTime, AccessControl.Schema.PropertyTags.UserSession.CreationTime));
			}

			if ((fetch == DataObjectPropertiesFetch.All) ||
				(fetch == DataObjectPropertiesFetch.Origin) ||
				(fetch == DataObjectPropertiesFetch.Dynamic && _OriginSupplied))
			{
				if (!string.IsNullOrEmpty(UserSessionInfo.Origin))
					properties.Add(PropertyBuilder.Create(UserSessionInfo.Origin, AccessControl.Schema.PropertyTags.UserSession.Origin));
				_OriginSupplied = false;
			}

			if (fetch != DataObjectPropertiesFetch.Origin)
			{
				properties.Add(PropertyBuilder.Create(UserSessionInfo.LastAccessTime, AccessControl.Schema.PropertyTags.UserSession.LastAccessTime));
				properties.Add(PropertyBuilder.Create(UserSessionInfo.ExpirationTime, AccessControl.Schema.PropertyTags.UserSession.ExpirationTime));
				properties.Add(PropertyBuilder.Create(UserSessionInfo.Active, AccessControl.Schema.PropertyTags.UserSession.Active));
			}

			return properties.ToArray();
		}

		/// <summary>
		/// Both kick methods forward to the live session and throw InvalidOperationException once
		/// it has been collected.
		/// </summary>
		public void KickByUser(OID userOID)
		{
			((IKickable)_Session).KickByUser(userOID);
		}

		public void KickByServer(UserKickByServerReason reason)
		{
			((IKickable)_Session).KickByServer(reason);
		}

		/// <summary>
		/// The object is deleted first, while _AdministrativeSession is still set; the unsubscribe
		/// ignores a collected session and traces other errors, and references are cleared last.
		/// </summary>
		public void Dispose()
		{
			_DeleteSessionObject();
			try
			{
				(_Session as IOriginSupplier).OriginSupplied -= SessionDescriptor_OriginSupplied;
			}
			catch (InvalidOperationException)
			{ }
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
			_ResetReferences();
		}

		/// <summary>
		/// Deletes the data object only if it exists; errors are traced, not thrown.
		/// </summary>
		private void _DeleteSessionObject()
		{
			try
			{
				ISession administrativeSession;
				lock (this)
				{ administrativeSession = _AdministrativeSession; }
				if (administrativeSession != null && administrativeSession.ObjectDataManager.GetExistance(ObjectOID))
					administrativeSession.ObjectDataManager.DeleteObjects(new OID[] { ObjectOID });
			}
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
		}
		private void _ResetReferences() // Избавляемся от циклических ссылок в памяти.
		{
			lock (this)
			{
				_AdministrativeSession = null;
				_SessionWeakReference = null;
                _Controller = null;
			}
		}

		/// <summary>
		/// Writes the queued date as the last login time of the act-as user and, when it differs,
		/// of the acting user, skipping unspecified identities. The finally block always reports
		/// completion to the controller carried in the state; thread aborts propagate, interrupts
		/// are swallowed and other errors are traced.
		/// </summary>
		private void _UpdateLastLoginTime(object state)
		{
			ControllerState ctrlState = state as ControllerState;

			try
			{
				ISession administrativeSession;
				lock (this)
				{ administrativeSession = _AdministrativeSession; }
				if (administrativeSession != null)
				{
					ctrlState = (ControllerState)state;
					DateTime date = ctrlState.Date;
					ObjectProperty[] loginTimeProps =
					new ObjectProperty[]
				{
					PropertyBuilder.Create(date, AccessControl.Schema.PropertyTags.LastLoginTime)
				};
					List<OID> usersOIDs = new List<OID>();
					List<ObjectProperty[]> propertySetForMainUser = new List<ObjectProperty[]>();

					if (!Converters.OID.IsEmptyOrUnspecified(_ActAsUserOID))
					{
						usersOIDs.Add(_ActAsUserOID);
						propertySetForMainUser.Add(loginTimeProps);
					}

					// Both entries share the same property array; when the two identities are
					// equal, only one user is written.
					if (!Converters.OID.IsEmptyOrUnspecified(_ActingUserOID) && !Converters.OID.Equals(_ActAsUserOID, _ActingUserOID))
					{
						usersOIDs.Add(_ActingUserOID);
						propertySetForMainUser.Add(loginTimeProps);
					}

					if (usersOIDs.Count > 0)
							administrativeSession.ObjectDataManager.SetProperties(usersOIDs.ToArray(), propertySetForMainUser.ToArray());
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (ThreadInterruptedException)
			{ }
			catch (Exception e)
			{
				TraceSource.Instance.TraceError(e);
			}
			finally
			{
				try
				{
					if (ctrlState != null)
						ctrlState.Controller._DefferedActionCompleted();
				}
				catch (Exception)
				{ }
			}
		}

		public enum DataObjectPropertiesFetch
		{
			All,
			Dynamic, //only new properties
			Origin
		}

		/// <summary>
		/// The first call creates the object under the user sessions dictionary with all
		/// properties, committing when a transaction object is returned; later calls set only the
		/// properties of the given fetch. Holding the lock keeps creation, updates and origin
		/// changes from interleaving.
		/// </summary>
		public void WriteDataObject(DataObjectPropertiesFetch fetch)
		{
			ISession administrativeSession;
			lock (this)
			{ administrativeSession = _AdministrativeSession; }
			if (administrativeSession == null)
				return;
			lock (this)
			{
				if (_ObjectCreationPending)
				{
					using (ITransaction tr = administrativeSession.TransactionManager.BeginTransactionIfNotExist())
					{
						administrativeSession.ObjectDataManager.CreateObjectWithOID(
							AccessControl.Schema.Objects.UserSessionsDictionary,
							PropertyTags.ObjectHierarchy,
							ObjectOID,
							GetDataObjectPropertiesToSet(DataObjectPropertiesFetch.All));
						if (tr != null)
							tr.Commit();
					}
					// Cleared only after a successful create, so a failed create is tried again on
					// the next write.
					_ObjectCreationPending = false;
				}
				else
				{
					ObjectProperty[] sessionProps = GetDataObjectPropertiesToSet(fetch);
					administrativeSession.ObjectDataManager.SetProperties(ObjectOID, sessionProps);
				}
			}
		}
	}
}
