/*
 * Supplies the list of server authentication algorithms: the built-in JalmeZo algorithm plus those
 * published by external modules. It learns about modules through a persistent event subscription
 * made when a session is assigned. Each new-event notification queues a drain of pending events
 * onto a worker, and the handler registers a module's provider on activation and unregisters it on
 * deactivation. It also unlocks objects whose child reference under a fixed dictionary object is
 * deleted. Providers whose link is down are reported to the external-modules manager and skipped
 * when the list is built.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.Algorithms
{
	using System;
	using System.Collections.Generic;
	using Dravodor.JalmeZo.ApplicationServer.Remoting;
	using Dravodor.JalmeZo.ThreadManagement;
	using Dravodor.TemplateLibrary;

	class Registry : IServerAlgorithmsProvider, Dravodor.JalmeZo.ApplicationServer.Events.INotificatable, System.IDisposable
	{
		static Registry()
		{
			// Fixed OID of the dictionary whose child-deletion events trigger unlocking of the
			// deleted child.
			_LockedObjectsDictionaryOID = Converters.OID.FromString("0000000000000000FFFFABCD00001234567890AB");

			_BuiltinAlgorithms = new IServerAlgorithm[]
				{
					new JalmeZo.Algorithm()
				};
		}
		private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);
		/// <summary>
		/// Keyed by external module OID and compared with the OID equality comparer, so each module
		/// maps to one entry.
		/// </summary>
		private ComponentLinkTracker<DS.OID, IServerAlgorithmsProvider> _ComponentLinkTracker;
		private ISession _Session;
		private static readonly DS.OID _LockedObjectsDictionaryOID;
		private static readonly IServerAlgorithm[] _BuiltinAlgorithms;

		public Registry()
		{
			this._ComponentLinkTracker = new ComponentLinkTracker<DS.OID, IServerAlgorithmsProvider>(Converters.OID.EqualityComparer.Instance);
		}
		public IServerAlgorithm[] ServerAlgorithms
		{
			get
			{
				// Rebuilt on every read, starting from a copy of the built-in algorithms.
				List<IServerAlgorithm> algorithms = new List<IServerAlgorithm>(_BuiltinAlgorithms);
				this._ComponentLinkTracker.ForEachComponent
					(
					(externalModuleOID, serverAlgorithmsProvider) =>
						{
							try
							{
								algorithms.AddRange(serverAlgorithmsProvider.ServerAlgorithms);
							}
							catch(Exception ex)
							{
								// A broken link to a module is reported and that module's
								// algorithms are left out; any other error propagates to the
								// caller.
								if(this._ComponentLinkTracker.IsLinkDownException(ex))
								{
									this._Session.ExternalModulesManager.ReportExternalModulePotentialConnectivityProblem(externalModuleOID);
								}
								else
								{
									throw;
								}
							}
							return true;
						}
					);

				return algorithms.ToArray( );
			}
		}
		internal ISession Session
		{
			get
			{
				return this._Session;
			}
			set
			{
				// Assigning the same instance does nothing; providers registered under the old
				// session are dropped before the new session subscribes.
				if(object.ReferenceEquals(this._Session, value))
				{
					return;
				}
				if(this._Session != null)
				{
					this._SessionTearDown( );
				}
				this._Session = value;
				if(this._Session != null)
				{
					this._SessionSetup( );
				}
			}
		}
		private void _SessionSetup()
		{
			// Creates a persistent subscription with unlimited times under a fixed name, passing
			// an empty event-type array.
			this._Session.EventsManager.SubscribeOnEvents("AccessControl.Authentication.Algorithms", TimeSpan.MaxValue, TimeSpan.MaxValue, Dravodor.JalmeZo.ApplicationServer.Events.SubscriptionLifetimePolicy.Persistent, new DS.Events.EventTypeEnum[0]);
			// Registers this object for new-event callbacks on that subscription, which arrive in
			// OnNewEvent.
			this._Session.EventsManager.NotifyOnNewEvents("AccessControl.Authentication.Algorithms", this);
		}
		private void _SessionTearDown()
		{
			this._ComponentLinkTracker.Clear( );
		}
		public void OnEvent(DS.Events._Event[] events)
		{
			if(events == null)
				return;


			// Each event is handled in its own try, so one failing event is traced and the rest of
			// the batch still runs.
			for(int jEvent = 0 ; jEvent < events.Length ; jEvent++)
			{
				DS.Events._Event _event = events[jEvent];
				try
				{
					DS.Events.EventTypeEnum eventType = _event.Info.Discriminator;
					switch(eventType)
					{
						case DS.Events.EventTypeEnum.eChildRefDeleted:
						{
							DS.OID objectOID = _event.Info.GetaChildRefDeleted( ).ParentObjectId;
							if(DS.OIDExtensions.IsEquals(_LockedObjectsDictionaryOID, objectOID))
							{
								// Failures to unlock are ignored.
								try	{ this._Session.ObjectDataManager.UnlockObject(_event.Info.GetaChildRefDeleted( ).ObjectId); }
								catch	{ }
							}
							break;
						}
						case DS.Events.EventTypeEnum.eExternalModuleActivated:
						{
							DS.OID externalModuleOID = _event.Info.GetaExternalModuleActivated( ).ExternalModuleObjectId;
							IServerAlgorithmsProvider serverAlgorithmsProvider;
							// A module that does not offer an interface under that name is
							// skipped.
							try { serverAlgorithmsProvider = (IServerAlgorithmsProvider)this._Session.ExternalModulesManager.GetExternalModuleInterfaceByOID(externalModuleOID, "Server Authentication Algorithms Provider"); }
							catch(Exception) { break; }
							this._ComponentLinkTracker.RegisterComponent(externalModuleOID, serverAlgorithmsProvider);
							break;
						}
						case DS.Events.EventTypeEnum.eExternalModuleDeactivated:
						{
							DS.OID externalModuleOID = _event.Info.GetaExternalModuleDeactivated( ).ExternalModuleObjectId;
							this._ComponentLinkTracker.UnregisterComponent(externalModuleOID);
							break;
						}
					}
				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex);
				}
			}
		}
		public void Dispose()
		{
			// Clears the session without running the teardown path, then disposes the tracker.
			this._Session = null;
			TemplateLibrary.Disposable.TryDisposeAndClear(ref this._ComponentLinkTracker);
		}

		public void OnNewEvent()
		{
			// Ignores notifications when no session is set, including after Dispose.
			if(this._Session == null)
				return;

			this._NotificationsProcessor.EnqueueAction
				(
				() =>
					{
						try
						{
							// Keeps receiving and handling batches until a null or empty batch
							// arrives; any exception ends the drain and is only traced.
							while(true)
							{
								DS.Events._Event[] events = this._Session.EventsManager.ReceiveEvents("AccessControl.Authentication.Algorithms", 200);
								if(events == null || events.Length == 0)
								{
									break;
								}
								this.OnEvent(events);
							}
						}
						catch(Exception ex)
						{
							TraceSource.Instance.TraceError(ex.ToString( ));
						}
						return;
					},
				"AccessControl.Authentication.OnNewEvents"
				);
		}
	}
}
