/*
 * Serves the messaging transport as its site: it holds the session, a reporting context, lazily
 * created user identities and a transport status bitmask. The status is guarded by one lock, and
 * every real change wakes threads blocked in WaitForTransportStatusChange. Contexts applied
 * through ContextApplier are kept in a dictionary and selected per logical call chain through
 * CallContext, so inbound-message notifications reach the context active on the calling flow. It
 * also writes delivery reports for recipients, creates inbound messages in the Inbox and
 * post-processes them inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Time;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting;
using System.Runtime.Remoting.Messaging;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
	class TransportSite: Implementation.XInterface, ISite
	{
		readonly Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting.Context _ReportingContext;
		readonly Dravodor.JalmeZo.ApplicationServer.ISessionFactory _SessionFactory;
		/// <summary>
		/// Key under which the current context id is stored in the logical call context, so the id
		/// flows with the logical call chain rather than with one thread.
		/// </summary>
		const string _ContextKey = "FD-MSGING-TSCTX";

		public TransportSite(Dravodor.JalmeZo.ApplicationServer.ISession session, Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory)
		{
			_SessionFactory = sessionFactory;
			Session = session;
			// Computed once at construction, so a later change of either role OID does not affect
			// UserActsAsAnotherUser.
			_UserActsAsAnotherUser = !Converters.OID.Equals(session.AccessControlManager.RoleManager.ActAsUserOID, session.AccessControlManager.RoleManager.ActingUserOID);
			_ReportingContext = new Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting.Context(Session);
		}
		public Dravodor.JalmeZo.ApplicationServer.ISession Session	{	get;	private set;	}
		
		/// <summary>
		/// Both dictionaries are shared across threads and are read and written only while holding
		/// the _Contexts lock.
		/// </summary>
		internal Dictionary<string, TransportSiteContext> _Contexts = new Dictionary<string, TransportSiteContext>();
		/// <summary>
		/// Maps each applied context id to the id that was current before it, which lets contexts
		/// nest like a stack on one call chain.
		/// </summary>
		readonly Dictionary<string, string> _PreviousContextIds = new Dictionary<string, string>();

		/// <summary>
		/// Logical context variables.
		/// </summary>
		internal string ApplyContext(TransportSiteContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			// A fresh Guid per call keeps the dictionary Add calls from hitting a duplicate key.
			string key = Guid.NewGuid().ToString();
			// Null when no context is active; that null is stored and later restored by
			// RevertContext.
			string previousKey = CallContext.LogicalGetData(_ContextKey) as string;
			lock (_Contexts)
			{
				_Contexts.Add(key, context);
				_PreviousContextIds.Add(key, previousKey);
			}
			CallContext.LogicalSetData(_ContextKey, key);
			return key;
		}
		internal void RevertContext(string contextId)
		{
			string previousKey;
			lock (_Contexts)
			{
				_Contexts.Remove(contextId);
				// For an unknown contextId, previousKey stays null, so the logical slot below is
				// cleared.
				if (_PreviousContextIds.TryGetValue(contextId, out previousKey))
					_PreviousContextIds.Remove(contextId);
			}
			// Restores the key that was current when this context was applied, so an outer
			// context becomes visible again.
			CallContext.LogicalSetData(_ContextKey, previousKey);
		}
		/// <summary>
		/// Returns null when the call chain carries no id or when that id has already been reverted
		/// and removed from _Contexts.
		/// </summary>
		TransportSiteContext _CurrentContext
		{
			get
			{
				var asString = CallContext.LogicalGetData(_ContextKey) as string;
				if (asString == null)
					return null;
				TransportSiteContext context;
				lock (_Contexts)
					if (!_Contexts.TryGetValue(asString, out context))
						return null;
				return context;
			}
		}

		#region ISite Members

		public Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting.IContext ReportingContext { get { return _ReportingContext; } }
		/// <summary>
		/// Creates the identity only on first use; a null session makes TransportUserIdentity open
		/// its own session for userOID through the factory.
		/// </summary>
		IUserIdentity _PrepareUserIdentity(Dravodor.JalmeZo.ApplicationServer.ISession session, ref IUserIdentity userIdentity, DS.OID userOID)
		{
			// Check whether identity must be loaded
			if (userIdentity == null)
				userIdentity = new TransportUserIdentity(session, _SessionFactory, userOID);
			return userIdentity;
		}

		IUserIdentity _ActAsUserIdentity;
		public IUserIdentity ActAsUserIdentity
		{
			// Synchronized locks on this, the same monitor used by ActingUserIdentity and Dispose,
			// so the identity is created at most once.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return _PrepareUserIdentity(Session, ref _ActAsUserIdentity, Session.AccessControlManager.RoleManager.ActAsUserOID);}
		}

		IUserIdentity _ActingUserIdentity;
		public IUserIdentity ActingUserIdentity
		{
			get
			{
				// User-identities does not differ, so we returns first one.
				if (!UserActsAsAnotherUser)
					return ActAsUserIdentity;
				// Passes a null session so the acting user's identity opens a session for that
				// user instead of reusing this site's session.
				lock (this)
					return _PrepareUserIdentity(null, ref _ActingUserIdentity, Session.AccessControlManager.RoleManager.ActingUserOID);
			}
		}

		Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status _TransportStatus;
		readonly object _TransportStatusLock = new object();
		public Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status TransportStatus
		{   
			get
			{
				lock (_TransportStatusLock)
					return _TransportStatus;
			}
			set
			{
				lock (_TransportStatusLock)
				{
					// Assigning an equal value returns without pulsing, so waiters wake only on a
					// real change.
					if (_TransportStatus == value)
						return;
					_TransportStatus = value;
					Monitor.PulseAll(_TransportStatusLock);
				}
			}
		}
		string _TransportStatusDescription;
		public string TransportStatusDescription
		{	get { lock (_TransportStatusLock) return _TransportStatusDescription; }
			set { lock (_TransportStatusLock) _TransportStatusDescription = value; }
		}
		public void SetTransportStatusAndDescription(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status status, string description)
		{
			// Monitor locks are reentrant, so the setters' nested locks succeed, and readers
			// holding the same lock see status and description change together.
			lock (_TransportStatusLock)
			{
				TransportStatus = status;
				TransportStatusDescription = description;
			}
		}
		public void AddTransportStatusBits(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status status)
		{
			// Read-modify-write under the lock so concurrent bit changes are not lost; e.g.
			// InboundEnabled plus OutboundFlush leaves both bits set.
			lock (_TransportStatusLock)
				TransportStatus |= status;
		}
		public void EnsureNotSetAndAddTransportStatusBits(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status status)
		{
			lock (_TransportStatusLock)
			{
				// Acts as a test-and-set: if any requested bit is already present, nothing changes
				// and InvalidOperationException is thrown.
				if ((TransportStatus & status) != 0)
					throw new InvalidOperationException();
				TransportStatus |= status;
			}
		}
		public void RemoveTransportStatusBits(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status status)
		{
			// Example: InboundEnabled|InboundFlush with InboundFlush removed leaves
			// InboundEnabled.
			lock (_TransportStatusLock)
				TransportStatus &= ~status;
		}
		internal Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status WaitForTransportStatusChange()
		{
			lock (_TransportStatusLock)
			{
				// Blocks with no timeout until the next PulseAll from a status change; a change
				// made before the wait began is not seen, and the status read right after waking
				// is returned.
				Monitor.Wait(_TransportStatusLock);
				return _TransportStatus;
			}
		}
		public void SpoolerNotifySendDefferedMessage(DS.OID messageId)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Set by the latest inbound post-processing and read by
		/// SpoolerNotifyInboundMessageReceived(session, id), so post-processing must run before
		/// that notification.
		/// </summary>
		DS.OID _InboundMessageDestinationFolderOID;

		public void SpoolerNotifyInboundMessageReceived(Dravodor.JalmeZo.ApplicationServer.ISession recipientSession, DS.OID messageId)
		{
			_SendNotificationAboutNewInboundMessageReceived(_InboundMessageDestinationFolderOID, messageId, recipientSession);
		}

		public void SpoolerNotifyCriticalError(object error)
		{
		}

		public void SpoolerNotify(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.SpoolerNotificationFlags flags)
		{
		}

		readonly bool _UserActsAsAnotherUser;
		public bool UserActsAsAnotherUser { get { return _UserActsAsAnotherUser; } }

		public void WriteDeliveryReportsAndResponsibility(DS.OID[] recipentOIDs, string[] ndr)
		{
			// Prevents deadlock (share violation).
			if ((TransportStatus & (Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status.InboundFlush | Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.Status.OutboundFlush)) != 0)
				throw new InvalidOperationException(Resource.WriteDeliveryReportsAndResponsibility_INV_OP);
			WriteDeliveryReportsAndResponsibilityInternal(Session, recipentOIDs, ndr);
		}
		/// <summary>
		/// A null ndr means every recipient was delivered; otherwise ndr must match recipentOIDs in
		/// length, and an empty array returns without touching the store. Example: OIDs [a, b] with
		/// ndr [null, "Mailbox full"] gives a its deliver time and PR_RESPONSIBILITY true, while b
		/// gets a report time and the text written to PR_REPORT_TEXT.
		/// </summary>
		internal static void WriteDeliveryReportsAndResponsibilityInternal(Dravodor.JalmeZo.ApplicationServer.ISession session, DS.OID[] recipentOIDs, string[] ndr)
		{
			if (recipentOIDs == null)
				throw new ArgumentNullException("recipentOIDs");
			int count = recipentOIDs.Length;
			if (ndr != null && ndr.Length != count)
				throw new ArgumentException("recipentOIDs.Length != ndr.Length");
			if (count == 0)
				return;
			// Both times are taken once and shared by every recipient in the batch.
			DS.ObjectProperty deliverTimeProperty = ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(), Recipient.PR_DELIVER_TIME);
			DS.ObjectProperty reportTimeProperty = ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(), Recipient.PR_REPORT_TIME);
			DS.ObjectProperty[][] props = new DS.ObjectProperty[count][];
			for (int i = 0; i != count; i++)
			{
				string currentNDR = ndr != null ? ndr[i] : null;
				if (string.IsNullOrEmpty(currentNDR))
					props[i] = new DS.ObjectProperty[] { deliverTimeProperty, ObjectPropertyBuilder.Create(true, Recipient.PR_RESPONSIBILITY) };
				else
				{
					props[i] = new DS.ObjectProperty[] { reportTimeProperty };
					// Report text is written as UTF-8 through the stream right away, before the
					// batched property update below.
					using (Stream strm = session.ObjectDataManager.UpdateBinaryStream(recipentOIDs[i], Recipient.PR_REPORT_TEXT,
						BinaryStreamAccessMode.CreateAndReadWrite))
					{
						using (StreamWriter writer = new StreamWriter(strm, Encoding.UTF8))
						{
							writer.Write(currentNDR);
						}
					}
				}
			}
			// All recipients' properties go to the store in one SetProperties call, and its result
			// is passed to ValidateSuccess.
			ObjectDataManagment.ObjectModificationResult.ValidateSuccess(session.ObjectDataManager.SetProperties(recipentOIDs, props));
		}

		public void GetInboundMessageDefaultContainer(out DS.OID messageParentOID, out DS.TPropertyTag messageTag)
		{
			messageParentOID = Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
			messageTag = MessagesFolder.PR_CONTAINER_CONTENTS;
		}

		public void PostProcessInboundMessage(DS.OID inboundMessageOID)
		{
			PostProcessInboundMessage(null, inboundMessageOID);
		}
		public void PostProcessInboundMessage(Dravodor.JalmeZo.ApplicationServer.ISession recipientSession, DS.OID inboundMessageOID)
		{
			// Uses recipientSession when given, otherwise this site's session; the object
			// reference is released in finally even if post-processing throws.
			DS.IObject messageObject = ((DS.IDataStoragesManager)(FD.IUserSession)(recipientSession ?? Session)).OpenLoneObject(inboundMessageOID);
			try
			{
				_PostProcessInboundMessage(recipientSession, messageObject);
			}
			finally
			{
				((FD.XInterface)messageObject).RemoveRef();
			}
		}
		void _PostProcessInboundMessage(Dravodor.JalmeZo.ApplicationServer.ISession recipientSession, DS.IObject messageObject)
		{
			// A transaction is begun only when none exists; t is null otherwise, and only a
			// transaction opened here is committed.
			using (ApplicationServer.ITransaction t = Session.TransactionManager.BeginTransactionIfNotExist())
			{
				if (recipientSession == null)
					recipientSession = Session;
				// Order matters: modification begins, the post-processor runs, its folder is
				// remembered, changes are committed, then the saved-message processor runs. An
				// exception skips t.Commit, and the using block disposes the uncommitted
				// transaction.
				messageObject.BeginModification();
				InboundMessagePostProcessor postProcessor = new InboundMessagePostProcessor(recipientSession, messageObject);
				postProcessor.Run();
				_InboundMessageDestinationFolderOID = postProcessor.MessageFolderOID;
				messageObject.CommitChanges();
				_PostProcessSavedMessage(messageObject, recipientSession, _SessionFactory);
				if (t != null)
					t.Commit();
			}
		}
		void _PostProcessInboundMessage(DS.IObject messageObject)
		{
			_PostProcessInboundMessage(null, messageObject);
		}
		public DS.IObject CreateInboundMessageObject()
		{
			DS.OID messageParentOID;
			DS.TPropertyTag messageTag;
			GetInboundMessageDefaultContainer(out messageParentOID, out messageTag);
			// Creates the message as a child of the Inbox under the contents tag, then sets its
			// category, zero flags and the current submit time.
			DS.IObject messageObject = ((DS.IDataStoragesManager)(FD.IUserSession)Session).OpenObject(PropertyTag.Empty, messageParentOID)
				.CreateObject(messageTag);
			messageObject.CategoryId = InboundMessage.CategoryOID;
			messageObject.SetProperty(
				Converters.Properties.ObjectPropertyBuilder.Create(0, Message.PR_MESSAGE_FLAGS));
			messageObject.SetProperty(ObjectPropertyBuilder.Create(ContinualTimeSource.GetTime(),
				Message.PR_CLIENT_SUBMIT_TIME));
			return messageObject;
		}
		public void SpoolerNotifyInboundMessageReceived(DS.IObject inboundMessageObject)
		{
			_PostProcessInboundMessage(inboundMessageObject);
			// Runs post-processing with the site's own session, then notifies using the object's
			// parent and id.
			_SendNotificationAboutNewInboundMessageReceived(inboundMessageObject.ParentObjectOID, inboundMessageObject.Id, null);
		}
		void _PostProcessSavedMessage(DS.IObject messageObject, Dravodor.JalmeZo.ApplicationServer.ISession session, Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory)
		{
			var postProcessor = new InboundSavedMessagePostProcessor(session, sessionFactory, messageObject);
			postProcessor.Run();
		}

		void _SendNotificationAboutNewInboundMessageReceived(DS.OID parentOID, DS.OID messageOID, Dravodor.JalmeZo.ApplicationServer.ISession recipientSession)
		{
			// Without a context applied on the current call chain, the notification is dropped.
			var currentContext = _CurrentContext;
			if (currentContext != null)
				currentContext.NotifyNewInboundMessageReceived(messageOID, parentOID, recipientSession);
		}

		public void DefaultFlushQueuesImplementation(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.QueueFlushOptions options)
		{
			// Only sets the flush bits; they are cleared by the EndOutboundFlush and
			// EndInboundFlush notifications.
			if ((options & QueueFlushOptions.DownloadInboundMessages) != 0)
				AddTransportStatusBits(Status.InboundFlush);
			if ((options & QueueFlushOptions.UploadOutboundMessages) != 0)
				AddTransportStatusBits(Status.OutboundFlush);
		}
		public void DefaultTransportNotifyImplementation(Dravodor.JalmeZo.ApplicationServer.Messaging.Transport.TransportNotificationFlags flags)
		{
			// If both BeginInbound and EndInbound are set, BeginInbound wins; likewise BeginOutbound
			// wins over EndOutbound.
			if ((flags & TransportNotificationFlags.BeginInbound) != 0)
				AddTransportStatusBits(Status.InboundEnabled);
			else if ((flags & TransportNotificationFlags.EndInbound) != 0)
				RemoveTransportStatusBits(Status.InboundEnabled);
			// EndInboundFlush clears only the inbound flush bit; the outbound one waits for
			// EndOutboundFlush.
			if ((flags & TransportNotificationFlags.EndInboundFlush) != 0)
				RemoveTransportStatusBits(Status.InboundFlush);
			// Outbound bits follow the same rules as the inbound ones above.
			if ((flags & TransportNotificationFlags.BeginOutbound) != 0)
				AddTransportStatusBits(Status.OutboundEnabled);
			else if ((flags & TransportNotificationFlags.EndOutbound) != 0)
				RemoveTransportStatusBits(Status.OutboundEnabled);
			if ((flags & TransportNotificationFlags.EndOutboundFlush) != 0)
				RemoveTransportStatusBits(Status.OutboundFlush);
		}

		#endregion
	
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Uses the same lock as the identity getters; _ActingUserIdentity stays null when
				// no other user is acted as, so only created identities are disposed.
				lock (this)
				{
					IDisposable temp = _ActAsUserIdentity as IDisposable;
					IDisposable temp1 = _ActingUserIdentity as IDisposable;
					TemplateLibrary.Disposable.TryDisposeAndClear(ref temp);
					TemplateLibrary.Disposable.TryDisposeAndClear(ref temp1);
					_ActAsUserIdentity = null;
					_ActingUserIdentity = null;
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Applies a context on construction and reverts it on Dispose, for use in a using block;
		/// nested appliers must be disposed in reverse order because each revert restores the id
		/// that was current before it.
		/// </summary>
		internal class ContextApplier: IDisposable
		{
			readonly TransportSite _TransportSite;
			readonly string _ContextId;
			public ContextApplier(TransportSite transportSite, TransportSiteContext context)
			{
				_TransportSite = transportSite;
				_ContextId = _TransportSite.ApplyContext(context);
			}
			#region IDisposable Members

			public void Dispose()
			{
				_TransportSite.RevertContext(_ContextId);
			}

			#endregion
		}
	}
}
