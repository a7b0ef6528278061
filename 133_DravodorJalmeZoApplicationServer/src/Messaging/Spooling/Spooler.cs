/*
 * Runs two timer-driven background loops for messaging: one pulls inbound mail through transport
 * providers that need polling, and one submits queued outbound messages from users' outboxes. Each
 * timer callback stops its own timer while it works and rearms it in a finally block with the
 * configured interval, so a run never overlaps a later tick of the same loop. Callers can shorten
 * the wait by queuing user OIDs (FlushInboundQueues, NotifyOutboundExists), which arms the timer
 * for one second; the callback then takes a snapshot of the queue and clears it. Start must be
 * called before the interval setters reschedule anything, and Dispose stops both loops.
 */
using DS;
using Dravodor;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Schema_Object_Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
    internal class Spooler : IDisposable
    {
		private Controller _Controller;
		private readonly ISession _Session;
		private readonly ISessionFactory _SessionFactory;
		private readonly Timer _InboundThreadTimer;
		private readonly Timer _OutboundThreadTimer;
		private volatile bool _Disposed;
		private bool _Started;
		private bool _DefferedSenderOutboundMessagesThreadExecuted;
		private volatile bool _InThreadProcedureInbound;
		/// <summary>
		/// Both intervals are in seconds; the callbacks multiply them by 1000 to get the timer's
		/// milliseconds.
		/// </summary>
		private int _InboundMessageReciveIntervalSeconds = 60;
		private int _OutboundMessageReciveIntervalSeconds = 60;
		/// <summary>
		/// User OIDs waiting for an explicit inbound flush; the set collapses duplicates, and
		/// access is guarded by locking the set itself.
		/// </summary>
		private readonly HashSet<OID> _InboundUsersQueue = new HashSet<OID>(Converters.OID.EqualityComparer.Instance);
		/// <summary>
		/// User OIDs whose outbox should be checked on the next outbound run; guarded by locking
		/// the set itself.
		/// </summary>
		private readonly HashSet<OID> _OutboundUsersQueue = new HashSet<OID>(Converters.OID.EqualityComparer.Instance);

		public Spooler(Controller controller, ISession session, ISessionFactory sessionFactory)
		{
			_Controller = controller;
			_Session = session;
			_SessionFactory = sessionFactory;

			// Both timers are created unarmed and do nothing until Start or one of the notify
			// methods calls Change.
			_InboundThreadTimer = new Timer(_ThreadProcedureInbound);
			_OutboundThreadTimer = new Timer(_DefferedSenderOutboundMessagesThread);
        }

		/// <summary>
		/// Values at or below zero become -1, and positive values under 30 are raised to 30, so 10
		/// gives 30 and 90 stays 90.
		/// </summary>
		private static int _NormalizeTimeout(int value)
		{
			Debug.Assert(value != 0);

			if (value <= 0)
				return -1;

			if (value < 30)
				value = 30;

			return value;
		}

		public int InboundMessageReciveIntervalSeconds
		{
			get
			{
				lock (_InboundThreadTimer)
					return _InboundMessageReciveIntervalSeconds;
			}
			set
			{
				lock (_InboundThreadTimer)
				{
					_InboundMessageReciveIntervalSeconds = _NormalizeTimeout(value);

					// Before Start the value is only stored; after Start the timer fires at once
					// and then repeats at the new interval.
					if (_Started)
						_InboundThreadTimer.Change(0, _InboundMessageReciveIntervalSeconds * 1000);
				}
			}
		}

		public int OutboundMessageReciveIntervalSeconds
		{
			get
			{
				lock (_OutboundThreadTimer)
					return _OutboundMessageReciveIntervalSeconds;
			}
			set
			{
				lock (_OutboundThreadTimer)
				{
					_OutboundMessageReciveIntervalSeconds = _NormalizeTimeout(value);

					if (_Started)
						_OutboundThreadTimer.Change(0, _OutboundMessageReciveIntervalSeconds * 1000);
				}
			}
		}

		internal Controller Controller
		{
			get { return _Controller; }
			set { _Controller = value; }
		}

		internal ISessionFactory SessionFactory
		{
			get { return _SessionFactory; }
		}

		#region IThread Members

		public void Start()
		{
			// _Started is set first, so a setter running during Start reschedules its timer.
			_Started = true;

			// The first runs of both loops are fixed at 30 seconds after Start, whatever intervals
			// were configured; each callback then rearms with the configured interval when it
			// finishes.
			int outbound = 30;

			int inbound = 30;

			lock (_OutboundThreadTimer)
				_OutboundThreadTimer.Change(outbound * 1000, outbound * 1000);

			lock (_InboundThreadTimer)
				_InboundThreadTimer.Change(inbound * 1000, inbound * 1000);
		}

        /// <summary>
        /// Flushes one user's inbound transports: only address types that both belong to the acting
        /// user and were requested are used, and one reception is run per matching provider.
        /// </summary>
        private void _FlushInboundQueue(ISession session, string[] addressTypes, bool flushInboundQueuesByUserRequest)
		{
			OID actingUserOID = session.AccessControlManager.RoleManager.ActingUserOID;

			string[] actingUserAddressTypes = DAL.GetObjectAddressTypes(this._Session.ObjectDataManager, actingUserOID);

			List<string> intersect = Sets.Intersect<string>(actingUserAddressTypes, addressTypes);

			if (intersect.Count == 0)
				return;

			// Providers come back in the same order as the intersected address types, which is why
			// a null at index i is reported with intersect[i].
			IProvider[] transportProviders = _Controller.GetTransportProvidersForAddressTypes(intersect.ToArray());
			for (int i = 0; i < transportProviders.Length; i++)
			{
                IProvider transportProvider = transportProviders[i];

				if (transportProvider == null)
					throw new JalmeZoMessagingException(Resource.CanNotFindTransportationForDeliveryOfTheMessage, intersect[i]);
                
				_StartInboundMessageReception(session, transportProvider, flushInboundQueuesByUserRequest, context: null);
			}
		}

		private void _FlushAllInboundQueues(string[] addressTypes)
        {
			OID[] userOIDs;

			// The queue is copied and cleared under its lock so users queued while this run is
			// going are kept for the next run.
			lock (_InboundUsersQueue)
			{
				userOIDs = _InboundUsersQueue.ToArray();
				_InboundUsersQueue.Clear();
			}

            bool flushInboundQueuesByUserRequest = false;

            // An empty queue means a scheduled poll over every user that has one of these address
            // types; a non-empty queue means only those users, treated as a flush by user request.
            if (userOIDs.Length == 0)
            {
                userOIDs = DAL.GetUsers(this._Session.ObjectDataManager, addressTypes);
            }
            else
            {
                flushInboundQueuesByUserRequest = true;
            }

            if (userOIDs.Length == 0)
				return;

            // PrepareInboundReception is given the full user list once per provider, and only on
            // scheduled polls; user-requested flushes skip it.
            if (!flushInboundQueuesByUserRequest)
            {
                IProvider[] transportProviders = _Controller.GetTransportProvidersForAddressTypes(addressTypes);

                for (int i = 0; i < addressTypes.Length; i++)
                {
                    IProvider transportProvider = transportProviders[i];

                    if (transportProvider != null)
                    {
                        transportProvider.PrepareInboundReception(_Session, userOIDs);
                    }
                }
            }

			// Each user gets their own administrative internal session, disposed after the flush,
			// and each failure is caught per user so the loop goes on.
			foreach (OID userOID in userOIDs)
			{
				try
				{
					using (ISession userSession = _SessionFactory.CreateSession(userOID, administrative: true, _internal: true))
                        _FlushInboundQueue(userSession, addressTypes, flushInboundQueuesByUserRequest);
				}
                catch (QuotaLimitExceededException e)
				{
                    TraceSource.Instance.TraceError(e.ToString());
				}
				catch (ThreadInterruptedException)
				{
				}
				catch (ThreadAbortException)
				{
					throw;
				}
				catch (Exception e)
				{
                    TraceSource.Instance.TraceError(e);
				}
			}
		}

		/// <summary>
		/// Brings the next inbound run forward to one second from now; the callback then rearms
		/// with the configured interval.
		/// </summary>
		internal void PollAndFlushAllInboundQueues()
		{
			lock (_InboundThreadTimer)
				_InboundThreadTimer.Change(1 * 1000, 1 * 1000);
		}

		/// <summary>
		/// Queues users for an explicit inbound flush; a null array does nothing, and the poll is
		/// triggered whenever the queue is non-empty, including users queued by earlier calls.
		/// </summary>
		internal void FlushInboundQueues(params OID[] userOIDs)
		{
			if (userOIDs == null)
				return;

			bool flushInboundQueue;

			lock (_InboundUsersQueue)
			{
				foreach (OID userOID in userOIDs)
					_InboundUsersQueue.Add(userOID);

				flushInboundQueue = _InboundUsersQueue.Count != 0;
			}

			if (flushInboundQueue)
				PollAndFlushAllInboundQueues();
		}

		/// <summary>
		/// Limits the inbound run to address types whose providers require polling; if there are
		/// none, the run does nothing.
		/// </summary>
		internal void _PollAndFlushAllInboundQueues()
        {
			string[] addressTypes = _Controller.GetSupportedAddressTypes(
				(IProvider transportProvider) =>
				{
					return 0 != (transportProvider.Requirements & ProviderRequirements.PollInbound);
				});

            if (addressTypes.Length == 0)
                return;

			_FlushAllInboundQueues(addressTypes);
		}

		/// <summary>
		/// Submits the given messages one by one in a non-administrative internal session of the
		/// owning user.
		/// </summary>
		private void _ThreadOutboundSendMessages(OID userOID, OID[] messageOIDs)
        {
			TraceSource.Instance.TraceVerbose("Start flushing outbound queue for user {0}", userOID.ToStringRepresentation());

			try
			{
				using (ISession userSession = _SessionFactory.CreateSession(userOID, administrative: false, _internal: true))
				{
					for (int i = 0; i < messageOIDs.Length; i++)
					{
						TraceSource.Instance.TraceVerbose("Submitting message {0}...", messageOIDs[i].ToStringRepresentation());

						try
						{
							((Manager)userSession.MessagingManager).SpoolerSiteForUserSession.SubmitMessageInternal(messageOIDs[i], inChainedTransportContext: false);

							TraceSource.Instance.TraceVerbose("Submitting message {0} completed.", messageOIDs[i].ToStringRepresentation());
						}
						catch (Exception e)
						{
                            TraceSource.Instance.TraceVerbose(string.Format("Failed to submit message '{0}'. Error: {1}", messageOIDs[i], e));
						}

                        // Sleeps 100 ms after each message, so ten messages add at least one
                        // second to the run.
                        Thread.Sleep(100);
					}
				}
			}
			finally
			{
                TraceSource.Instance.TraceVerbose("Flushing outbound queue for user {0} completed.", userOID.ToStringRepresentation());
			}
		}

		/// <summary>
		/// The outbound timer callback: it finds every active message in the chosen users'
		/// outboxes, drops messages not marked for async submit, and submits the rest under their
		/// owning user.
		/// </summary>
		private void _DefferedSenderOutboundMessagesThread(object state)
		{
			// Marks whether this call set the running flag, so the finally block clears the flag
			// only for the run that set it.
			bool executed = false;
            
			try
            {
                OID[] userOIDs;

                lock (_OutboundThreadTimer)
                {
                    // Another run is already in progress; the finally block still rearms the timer
                    // but leaves the flag set.
                    if (_DefferedSenderOutboundMessagesThreadExecuted)
                        return;

                    _DefferedSenderOutboundMessagesThreadExecuted = true;

                    executed = true;
                    // The timer is stopped while this run works; every return below passes through
                    // the finally block, which rearms it.
                    _OutboundThreadTimer.Change(-1, -1);
                }

                Thread.CurrentThread.CurrentCulture = _Session.LocalizationManager.SolutionCultureInfo;
                Thread.CurrentThread.CurrentUICulture = _Session.LocalizationManager.SolutionCultureInfo;
                lock (_OutboundUsersQueue)
				{
					userOIDs = _OutboundUsersQueue.ToArray();
					_OutboundUsersQueue.Clear();
				}

				// With no queued users, every user's outbox is checked.
				if (userOIDs.Length == 0)
			        userOIDs = _Session.AccessControlManager.UserManagment.Users;

				// specialFolderOIDs is indexed like userOIDs, one entry per user, holding that
				// user's outbox in slot 0.
				OID[][] specialFolderOIDs = _Session.MessagingManager.GetSpecialMessagingFolders(
					userOIDs, new SpecialMessagingFolder[]{ SpecialMessagingFolder.Outbox });

				// Maps each outbox OID to its owning user; users with no outbox, or an empty or
				// unspecified one, are left out.
				OIDSet<OID> userOIDExtOID = new OIDSet<OID>();
				for (int i = 0; i < specialFolderOIDs.Length; i++)
				{
					if ((specialFolderOIDs[i] != null) && (specialFolderOIDs[i].Length > 0) && !specialFolderOIDs[i][0].IsEmptyOrUnspecified())
						userOIDExtOID[specialFolderOIDs[i][0]] = userOIDs[i];
				}

				if (userOIDExtOID.Count == 0)
					return;

				OID[] specialFolderExtOIDs = userOIDExtOID.GetKeyArray();
				ObjectProperty[][] activeMessagesHierarchy = _Session.ObjectDataManager.GetProperties(specialFolderExtOIDs, 
							new TPropertyTag[] { OutboundMessagesFolder.ActiveMessagesHierarchy });

				// Maps each active message to the outbox that lists it; if two outboxes list the
				// same message, the later one wins.
				Dictionary<OID, OID> messageOIDSpecialFolderOID = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);

				for (int i = 0; i < activeMessagesHierarchy.Length; i++)
					if ((activeMessagesHierarchy[i] != null) && 
						(activeMessagesHierarchy[i][0].PropertyTag.Type == OutboundMessagesFolder.ActiveMessagesHierarchy.Type))
                    {
                        foreach (OID messageOID in activeMessagesHierarchy[i][0].Value.GetMVoidVal())
							messageOIDSpecialFolderOID[messageOID] = specialFolderExtOIDs[i];
				    }

                if (messageOIDSpecialFolderOID.Count == 0)
                    return;

			    OID[] messageOIDs = messageOIDSpecialFolderOID.GetKeyArray();

			    ObjectProperty[][] asyncSubmit =
				    _Session.ObjectDataManager.GetProperties(messageOIDs, new TPropertyTag[] { Schema_Object_Attributes.JalmeZoSpoolerAsyncSubmit.Tag });

                // Collects messages whose async-submit property is present and true.
                OIDSet asyncSubmitTrue = new OIDSet();
				for (int i = 0; i < asyncSubmit.Length; i++)
				{
					if (asyncSubmit[i] != null)
					{
						if ((asyncSubmit[i][0].PropertyTag.Type == Schema_Object_Attributes.JalmeZoSpoolerAsyncSubmit.Tag.Type) &&
                            asyncSubmit[i][0].Value.GetbVal())
							asyncSubmitTrue.Add(messageOIDs[i]);
						else
						{
                            OID specialFolderOID = Converters.OID.Unspecified;
							try
							{
								specialFolderOID = messageOIDSpecialFolderOID[messageOIDs[i]];

								_Session.ObjectDataManager.RemoveChild(specialFolderOID, OutboundMessagesFolder.ActiveMessagesHierarchy, messageOIDs[i]);
							}
							catch (Exception ex)
							{
                                TraceSource.Instance.TraceVerbose(string.Format("_DefferedSenderOutboundMessagesThread: Failed to remove message '{0}' from '{1}' queue. {2}",
                                    messageOIDs[i].ToStringRepresentation(), specialFolderOID.ToStringRepresentation(), ex));
							}
						}
					}
				}

			    if (asyncSubmitTrue.Count == 0)
				    return;

			    for (int i = 0; i < activeMessagesHierarchy.Length; i++)
			    {
				    if ((activeMessagesHierarchy[i] != null) && 
					    (activeMessagesHierarchy[i][0].PropertyTag.Type == OutboundMessagesFolder.ActiveMessagesHierarchy.Type))
				    {
					    // Keeps each outbox's order of active messages, filtered to the ones
					    // marked for async submit, and sends them under the user who owns that
					    // outbox.
					    OID[] specialFolderActiveMessages = (from oid in activeMessagesHierarchy[i][0].Value.GetMVoidVal()
														     where asyncSubmitTrue.ContainsKey(oid)
														     select oid).ToArray<OID>();
					    if (specialFolderActiveMessages.Length > 0)
					    {
						    OID userOID = userOIDExtOID[specialFolderExtOIDs[i]];

						    _ThreadOutboundSendMessages(userOID, specialFolderActiveMessages);
					    }
				    }
			    }
		    }
		    catch (Exception e)
		    {
                TraceSource.Instance.TraceVerbose(string.Format("_DefferedSenderOutboundMessagesThread: {0}", e));
		    }
        	finally
			{
				lock (_OutboundThreadTimer)
				{
					try
					{
						// The interval is read through the property, which takes the same lock
						// again; this is allowed because Monitor locks are re-entrant.
						_OutboundThreadTimer.Change(OutboundMessageReciveIntervalSeconds * 1000, OutboundMessageReciveIntervalSeconds * 1000);

						if (executed)
							_DefferedSenderOutboundMessagesThreadExecuted = false;
					}
					catch (ObjectDisposedException)
					{
					}
            	}
			}
		}

        /// <summary>
        /// The inbound timer callback; the volatile flag drops ticks that arrive while a run is in
        /// progress, and a disposed spooler does nothing.
        /// </summary>
        private void _ThreadProcedureInbound(object state)
		{
			if (_InThreadProcedureInbound)
				return;

			if (_Disposed)
				return;

			_InThreadProcedureInbound = true;

			try
			{
				lock (_InboundThreadTimer)
				{
					try
					{
						_InboundThreadTimer.Change(-1, -1);
					}
					catch (ObjectDisposedException)
					{
						return;
					}
				}

				// The worker thread takes the solution culture so text produced during the flush
				// uses it.
				Thread.CurrentThread.CurrentCulture = _Session.LocalizationManager.SolutionCultureInfo;
				Thread.CurrentThread.CurrentUICulture = _Session.LocalizationManager.SolutionCultureInfo;
                _PollAndFlushAllInboundQueues();
			}
			catch (Exception ex)
			{
                TraceSource.Instance.TraceError(ex);
			}
			finally
			{
				lock (_InboundThreadTimer)
				{
					try
					{
                        // Rearms the timer with the configured interval whether the run succeeded
                        // or failed; ObjectDisposedException after Dispose is ignored.
                        _InboundThreadTimer.Change(this.InboundMessageReciveIntervalSeconds * 1000,
                            this.InboundMessageReciveIntervalSeconds * 1000);
                    }
					catch (ObjectDisposedException)
					{
					}
				}

                _InThreadProcedureInbound = false;
			}
        }

		#endregion

		#region IDisposable Members

		/// <summary>
		/// _Disposed is set before the timers are disposed, so inbound callbacks that start
		/// afterwards return at once; the locks wait for any Change call in progress.
		/// </summary>
		public void Dispose()
		{
			_Disposed = true;

            lock (_InboundThreadTimer)
                _InboundThreadTimer.Dispose();
            lock (_OutboundThreadTimer)
                _OutboundThreadTimer.Dispose();
        }

		#endregion

		/// <summary>
		/// Queues a user for the next outbound run; only a user not already queued arms the timer
		/// for one second, so repeated calls for a queued user do not keep pushing the run back.
		/// </summary>
		internal void NotifyOutboundExists(OID userOID)
		{
			lock (_OutboundUsersQueue)
			{
				// The timer lock is taken inside the queue lock here; the callback takes these two
				// locks one after the other, never nested.
				if (_OutboundUsersQueue.Add(userOID))
				{
					lock (_OutboundThreadTimer)
                        _OutboundThreadTimer.Change(1 * 1000, 1 * 1000);
                }
			}
		}

		/// <summary>
		/// Runs inbound reception for one provider as a scheduled (not user-requested) flush,
		/// passing an optional context to providers that implement IContext2.
		/// </summary>
		internal void StartInboundMessageReception(ISession session, IProvider transportProvider, object context)
		{
			_StartInboundMessageReception(session, transportProvider, false, context);
		}

		private void _StartInboundMessageReception(ISession session, IProvider transportProvider,
            bool flushInboundQueuesByUserRequest, object context)
		{
			// The act-as user is used only in the trace message after the reception loop.
			OID userOID = session.AccessControlManager.RoleManager.ActAsUserOID;
			SpoolerSiteForUserSession siteForUserSession = ((Manager)session.MessagingManager).SpoolerSiteForUserSession;

			using (TransportSite transportSite = new TransportSite(session, _SessionFactory))
			{
				using (IContext transportContext = transportProvider.Logon(transportSite))
				{
					IContext _transportContext = transportContext;
					TransportSite _transportSite = transportSite;

					if ((context != null) && (_transportContext is IContext2))
						((IContext2)_transportContext).SetContext(context);

					// Applies the user session's transport site context to the site for as long as
					// the transport context is locked.
					using (new TransportSite.ContextApplier(_transportSite, siteForUserSession.TransportSiteContext))

					lock (_transportContext)
					{
						if (0 == (_transportSite.TransportStatus & Transport.Status.Available))
							return;

						lock (_transportContext)
						{
							if (0 != (_transportSite.TransportStatus & Transport.Status.Offline))
								return;
						}

						// BeginInbound is sent only when the transport is available and not offline.
						// Availability is checked again afterwards because BeginInbound can change the status.
						_transportContext.TransportNotify(TransportNotificationFlags.BeginInbound);

						if (0 == (_transportSite.TransportStatus & Transport.Status.Available))
							return;

						try
						{
							if (0 != (transportProvider.Requirements & ProviderRequirements.PollInbound))
							{
								int _tickCount1 = Environment.TickCount;

								bool pollInboundResult = _transportContext.PollInbound();

								_tickCount1 = Environment.TickCount - _tickCount1;

								// On a scheduled poll, a false poll result means no flush is done;
								// a user-requested flush goes on whatever the poll returned.
								if (!flushInboundQueuesByUserRequest)
								if (!pollInboundResult)
									return;
							}

                            QueueFlushOptions queueFlushOptions = QueueFlushOptions.DownloadInboundMessages;

                            if (flushInboundQueuesByUserRequest)
                                queueFlushOptions |= QueueFlushOptions.FlushByUserRequest;

							_transportContext.FlushQueues(queueFlushOptions);

							// FlushQueues sets the InboundFlush status when there is something to
							// receive; without it the method returns before the reception loop.
							if (0 == (_transportSite.TransportStatus & Transport.Status.InboundFlush))
								return;

							_transportContext.TransportNotify(TransportNotificationFlags.BeginInboundFlush);

							int timeout = Environment.TickCount;

							// Calls StartInboundMessageReception repeatedly, yielding the thread
							// between calls, until the transport clears InboundFlush; the elapsed
							// milliseconds are traced afterwards.
							do
							{
								Thread.Sleep(0);

								_transportContext.StartInboundMessageReception();

							} while (0 != (_transportSite.TransportStatus & Transport.Status.InboundFlush));

							timeout = Environment.TickCount - timeout;

                            TraceSource.Instance.TraceInformation(string.Format("user:{0} transportContext.StartInboundMessageReception {1} ms",
                                userOID.ToStringRepresentation(), timeout));
						}
						finally
						{
							// EndInbound is sent on every path after BeginInbound, including early returns and
							// exceptions.
							_transportContext.TransportNotify(TransportNotificationFlags.EndInbound);
						}

					    // The early returns inside the try block leave before this wait, so only a
					    // run that reaches the end of the reception loop waits here.
					    Transport.Status transportSiteStatus = _transportSite.TransportStatus;

						// Waits on the site until the inbound-active bit clears before the
						// context is logged off and disposed.
						while ((transportSiteStatus & Transport.Status.InboundActive) != 0)
							transportSiteStatus = _transportSite.WaitForTransportStatusChange();
					}
				}
			}
		}
	}
}
