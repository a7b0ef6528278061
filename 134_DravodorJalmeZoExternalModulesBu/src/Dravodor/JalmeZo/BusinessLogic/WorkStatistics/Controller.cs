namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;

	using DS.Events;
	using Dravodor.TemplateLibrary;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Utilities;
	using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics;
	using OID = DS.OID;
	using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

	/// <summary>
	/// The work statistics controller that every session's Manager (IWorkStatistics) shares; no part
	/// held it, so it is written from its callers (Manager, ServerSession, ModuleLicensing, Deployer).
	/// The Manager queues each call with AddWork, and the calls run one by one on the controller's
	/// own thread. A work is kept per client session and document (WorkInformation); when it ends,
	/// the review time, the change of the document's size and the review dates of the user are added
	/// to the document's statistics body (WorkStatisticsEntries, read by the client's statistics
	/// view) for documents of the statistics document category. A client renews an opened work by
	/// calling Activate within LeaseTime; a work not renewed within the check-activity timeout of the
	/// settings object is deactivated, so its review time stops growing.
	/// </summary>
	internal class Controller : DisposableMarshalByRefObject, IObjectContainerNotifierEx, IWorkStatisticsController
	{
		/// <summary>
		/// The check-activity timeout the settings object is created with (chosen here: no part gives
		/// the value).
		/// </summary>
		public static readonly TimeSpan DefaultCheckUserActivityTimeout = TimeSpan.FromMinutes(10);

		/// <summary>
		/// How often the works are checked for missed renewals.
		/// </summary>
		private static readonly TimeSpan _ActivityCheckPeriod = TimeSpan.FromSeconds(30);

		private ISession _Session;
		private TimeSpan _CheckUserActivityTimeout;
		private volatile bool _Licensed;

		private readonly Queue<Action> _Works = new Queue<Action>();
		private readonly Thread _WorkThread;
		private bool _Stopping;
		private Timer _ActivityTimer;

		// Client session (USID) -> document -> work; only the work thread touches it.
		private readonly Dictionary<OID, Dictionary<OID, WorkInformation>> _SessionWorks =
			new Dictionary<OID, Dictionary<OID, WorkInformation>>(OIDConverter.EqualityComparer.Instance);
		private readonly Dictionary<OID, UserIdentity> _SessionUsers = new Dictionary<OID, UserIdentity>(OIDConverter.EqualityComparer.Instance);

		private readonly Dictionary<IWorkCallback, object> _Callbacks = new Dictionary<IWorkCallback, object>(WorkCallbackEqualityComparer.Instance);

		public Controller(ISession session)
		{
			_Session = session ?? throw new ArgumentNullException(nameof(session));
			_CheckUserActivityTimeout = _ReadCheckUserActivityTimeout();
			_Licensed = new Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing.WorkStatistics.Licensing(session).Allowed;

			_WorkThread = new Thread(_ProcessWorks) { IsBackground = true, Name = "Work statistics" };
			_WorkThread.Start();
			_ActivityTimer = new Timer(state => AddWork(_DeactivateNotRenewed), null, _ActivityCheckPeriod, _ActivityCheckPeriod);
		}

		#region IWorkStatisticsController
		public bool Licensed
		{
			get { return _Licensed; }
			set { _Licensed = value; }
		}
		#endregion

		/// <summary>
		/// The time within which a client must renew an opened work (the check-activity timeout).
		/// </summary>
		public TimeSpan LeaseTime
		{
			get { lock (_Works) return _CheckUserActivityTimeout; }
		}

		public void Subscribe(IWorkCallback workCallback)
		{
			if (workCallback == null)
				throw new ArgumentNullException(nameof(workCallback));
			lock (_Callbacks)
				_Callbacks[workCallback] = null;
		}

		public void Unsubscribe(IWorkCallback workCallback)
		{
			if (workCallback == null)
				throw new ArgumentNullException(nameof(workCallback));
			lock (_Callbacks)
				_Callbacks.Remove(workCallback);
		}

		/// <summary>
		/// Queues the work; the works run in the order they were added, on the controller's thread.
		/// </summary>
		public void AddWork(Action work)
		{
			if (work == null)
				throw new ArgumentNullException(nameof(work));
			lock (_Works)
			{
				if (_Stopping)
					return;
				_Works.Enqueue(work);
				Monitor.Pulse(_Works);
			}
		}

		#region Works (run on the work thread)
		public void BeginWork(SessionHolder sessionHolder, OID parentOID, OID documentOID, OID categoryOID)
		{
			UserIdentity user = _GetUser(sessionHolder);
			Dictionary<OID, WorkInformation> works = _GetWorks(user.USID);

			WorkInformation work;
			if (works.TryGetValue(documentOID, out work))
			{
				// The document is opened again in the same session: the work goes on.
				work.Activate(_CheckUserActivityTimeout);
			}
			else
			{
				work = new WorkInformation(_CheckUserActivityTimeout, documentOID, parentOID, OIDConverter.IsEmptyOrUnspecified(parentOID));
				work.AuthorOID = user.UserOID;
				work.ActingAuthorOID = user.ActingUserOID;
				work.StartObjectSize = _GetObjectSize(documentOID);
				works[documentOID] = work;
			}
			_DeactivateOthers(works, documentOID);

			foreach (IWorkCallback callback in _GetCallbacks())
				callback.OnBeginWork(user, parentOID, documentOID, categoryOID);
		}

		public void Activate(SessionHolder sessionHolder, OID documentOID)
		{
			Dictionary<OID, WorkInformation> works = _GetWorks(_GetUser(sessionHolder).USID);
			WorkInformation work;
			if (!works.TryGetValue(documentOID, out work))
				return;
			work.Activate(_CheckUserActivityTimeout);
			_DeactivateOthers(works, documentOID);
		}

		public void Deactivate(SessionHolder sessionHolder)
		{
			foreach (WorkInformation work in _GetWorks(_GetUser(sessionHolder).USID).Values)
				work.Deactivate(_CheckUserActivityTimeout);
		}

		public void EndWork(SessionHolder sessionHolder, OID documentOID)
		{
			UserIdentity user = _GetUser(sessionHolder);
			Dictionary<OID, WorkInformation> works = _GetWorks(user.USID);
			WorkInformation work;
			if (!works.TryGetValue(documentOID, out work))
				return;
			works.Remove(documentOID);
			if (works.Count == 0)
			{
				_SessionWorks.Remove(user.USID);
				_SessionUsers.Remove(user.USID);
			}

			work.Deactivate(TimeSpan.MaxValue);
			_WriteStatistics(work, DateTime.UtcNow);

			foreach (IWorkCallback callback in _GetCallbacks())
				callback.OnEndWork(user, documentOID);
		}
		#endregion

		#region IObjectContainerNotifierEx
		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
		}

		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
		}

		/// <summary>
		/// A change of the settings object's check-activity timeout takes effect for the next
		/// activations.
		/// </summary>
		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, _Event[] events)
		{
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				if (!OIDConverter.Equals(objectOIDs[i], Schema.Settings.Object.OID))
					continue;
				TimeSpan timeout = _ReadCheckUserActivityTimeout();
				lock (_Works)
					_CheckUserActivityTimeout = timeout;
				return;
			}
		}
		#endregion

		#region Private methods
		private void _ProcessWorks()
		{
			while (true)
			{
				Action work;
				lock (_Works)
				{
					while (_Works.Count == 0 && !_Stopping)
						Monitor.Wait(_Works);
					if (_Stopping)
						return;
					work = _Works.Dequeue();
				}
				try
				{
					work();
				}
				catch (Exception ex)
				{
					ExternalModules.BusinessLogic.TraceSources.WorkStatistics.Instance.TraceError(ex.ToString());
				}
			}
		}

		/// <summary>
		/// A work whose client did not renew it in time stops counting review time.
		/// </summary>
		private void _DeactivateNotRenewed()
		{
			DateTime now = DateTime.UtcNow;
			foreach (Dictionary<OID, WorkInformation> works in _SessionWorks.Values)
				foreach (WorkInformation work in works.Values)
					if (work.Active && work.NextCheckActivityTime <= now)
						work.Deactivate(TimeSpan.MaxValue);
		}

		private static void _DeactivateOthers(Dictionary<OID, WorkInformation> works, OID activeDocumentOID)
		{
			foreach (WorkInformation other in works.Values)
				if (!OIDConverter.Equals(other.DocumentOID, activeDocumentOID))
					other.Deactivate(TimeSpan.MaxValue);
		}

		private UserIdentity _GetUser(SessionHolder sessionHolder)
		{
			OID usid = sessionHolder.USID;
			UserIdentity user;
			if (!_SessionUsers.TryGetValue(usid, out user))
			{
				var roleManager = sessionHolder.Session.AccessControlManager.RoleManager;
				_SessionUsers[usid] = user = new UserIdentity(roleManager.ActAsUserOID, roleManager.ActingUserOID, usid, sessionHolder.Session.Origin);
			}
			return user;
		}

		private Dictionary<OID, WorkInformation> _GetWorks(OID usid)
		{
			Dictionary<OID, WorkInformation> works;
			if (!_SessionWorks.TryGetValue(usid, out works))
				_SessionWorks[usid] = works = new Dictionary<OID, WorkInformation>(OIDConverter.EqualityComparer.Instance);
			return works;
		}

		private IWorkCallback[] _GetCallbacks()
		{
			lock (_Callbacks)
				return _Callbacks.GetKeyArray();
		}

		private long _GetObjectSize(OID documentOID)
		{
			long[] sizes = _Session.ObjectDataManager.GetObjectSizes(documentOID);
			return (sizes != null && sizes.Length != 0) ? sizes[0] : 0;
		}

		private TimeSpan _ReadCheckUserActivityTimeout()
		{
			DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(Schema.Settings.Object.OID,
				new DS.TPropertyTag[] { Schema.Settings.Attributes.CheckUserActivityTimeout.Tag });
			if (properties != null && properties.Length != 0
				&& DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, Schema.Settings.Attributes.CheckUserActivityTimeout.Tag))
			{
				TimeSpan timeout = TimeSpan.FromTicks(properties[0].Value.GetliVal());
				if (timeout > TimeSpan.Zero)
					return timeout;
			}
			return DefaultCheckUserActivityTimeout;
		}

		/// <summary>
		/// Adds the work to the entry of its user and acting user in the document's statistics body.
		/// Only documents of the statistics document category keep statistics.
		/// </summary>
		private void _WriteStatistics(WorkInformation work, DateTime now)
		{
			StatisticsBody obj = new StatisticsBody(_Session);
			if (!obj.KeepsStatistics(work.DocumentOID))
				return;

			WorkStatisticsEntries entries = obj.ReadEntries(work.DocumentOID) ?? new WorkStatisticsEntries();
			var list = new List<WorkStatisticsEntry>(entries.Entries ?? new WorkStatisticsEntry[0]);
			string userOID = DS.OIDExtensions.ToStringRepresentation(work.AuthorOID);
			string actingUserOID = DS.OIDExtensions.ToStringRepresentation(work.ActingAuthorOID);

			WorkStatisticsEntry entry = list.Find(e => e.UserOID == userOID && e.ActingUserOID == actingUserOID);
			if (entry == null)
			{
				entry = new WorkStatisticsEntry(_Session.ObjectDataManager.GetObjectDisplayName(work.AuthorOID),
					userOID, actingUserOID, 0, 0, 0, work.StartTime.ToFileTimeUtc(), 0);
				list.Add(entry);
			}
			entry.ReviewCount++;
			entry.ReviewTime += work.ReviewTime.Ticks;
			entry.AmountOfChanges += Math.Abs(_GetObjectSize(work.DocumentOID) - work.StartObjectSize);
			entry.LastReviewTime = now.ToFileTimeUtc();
			entries.Entries = list.ToArray();

			obj.WriteEntries(work.DocumentOID, entries, now);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Disposable.TryDisposeAndClear(ref _ActivityTimer);
				lock (_Works)
				{
					_Stopping = true;
					Monitor.PulseAll(_Works);
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Reads and writes the statistics body of a document.
		/// </summary>
		private struct StatisticsBody
		{
			private const int _E_TOO_BIG = unchecked((int)0x80040305);
			private readonly ISession _Session;

			public StatisticsBody(ISession session)
			{
				_Session = session;
			}

			public bool KeepsStatistics(OID documentOID)
			{
				OID categoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(documentOID);
				return _Session.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(categoryOID, Schema.Document.Category.OID, true);
			}

			public WorkStatisticsEntries ReadEntries(OID documentOID)
			{
				DS.TPropertyTag bodyTag = Schema.Document.Attributes.StatisticsBody.Tag;
				DS.ObjectProperty[] body = _Session.ObjectDataManager.GetProperties(documentOID, new DS.TPropertyTag[] { bodyTag });
				if (body == null || body.Length == 0)
					return null;
				if (DS.TPropertyTagExtensions.IsEquals(body[0].PropertyTag, bodyTag))
					return WorkStatisticsEntries.Deserialize(body[0].Value.GetbinVal());
				if (body[0].Value.Discriminator != DS.ptError.ConstVal || body[0].Value.GetlErr() != _E_TOO_BIG)
					return null;

				using (Stream stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(_Session.ObjectDataManager.UpdateBinaryStream(documentOID, bodyTag,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
				using (var buffer = new MemoryStream())
				{
					stream.CopyTo(buffer);
					return WorkStatisticsEntries.Deserialize(buffer.ToArray());
				}
			}

			public void WriteEntries(OID documentOID, WorkStatisticsEntries entries, DateTime now)
			{
				byte[] data = entries.Serialize();
				using (Stream stream = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(_Session.ObjectDataManager.UpdateBinaryStream(documentOID,
					Schema.Document.Attributes.StatisticsBody.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.CreateAndReadWrite)))
				{
					stream.Write(data, 0, data.Length);
					stream.SetLength(data.Length);
				}
				_Session.ObjectDataManager.SetProperties(documentOID, new DS.ObjectProperty[] {
					ObjectPropertyBuilder.Create(now, Schema.Document.Attributes.LastReviewTime.Tag) });
			}
		}
	}
}
