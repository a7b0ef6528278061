/*
 * Connects a named, persistent event subscription on the session's event manager to a set of local
 * subscribers. Construction creates the subscription and registers this object for new-event
 * notifications. Each notification queues a job on the notifications processor. The job drains
 * events in batches of up to 200, each inside a transaction that is committed only after the batch
 * is translated. Translation calls back the row and non-container handlers, which pass events to a
 * snapshot of subscribers chosen by the notifier interface each one implements. Dispose
 * unregisters the notification and nulls the subscriber dictionary, and that null dictionary
 * serves as the disposed flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Events
{
	public class Manager: MarshalByRefObject, IPersistentEventsManager, ApplicationServer.Events.INotificatable, IObjectContainerNotifierEx2
	{
		/// <summary>
		/// Leaves EventManager unset, so OnNewEvent returns early and Dispose has nothing to do.
		/// </summary>
		public Manager()
		{
		}

		protected readonly string SubscriptionName;
        protected IManager EventManager
        {
            get;
            private set;
        }

		/// <summary>
		/// The trace source is assigned only after the chained constructor has already subscribed
		/// and registered.
		/// </summary>
		protected Manager(SessionHolder serverSessionHolder, string subscriptionName, TraceSource traceSource)
			: this(serverSessionHolder, subscriptionName)
		{
			this._TraceSource = traceSource;
		}

		protected Manager(SessionHolder serverSessionHolder, string subscriptionName)
		{
			this.SubscriptionName = subscriptionName;
			this.EventManager = serverSessionHolder.EventManager;
			// Captured here so each notification can apply the solution culture to its calling
			// thread.
			_SolutionCultureInfo = serverSessionHolder.SolutionCultureInfo;

			this.EventManager.SubscribeOnEvents(
						this.SubscriptionName,
						TimeSpan.MaxValue,
						TimeSpan.MaxValue,
                        SubscriptionLifetimePolicy.Persistent,
						new DS.Events.EventTypeEnum[0]);
			
			// Registration follows the subscription it refers to, with this object as the
			// notification target.
			this.EventManager.NotifyOnNewEvents(
						this.SubscriptionName,
						this
					);
		}

		private delegate void NotifyBasicSubscriberDelegate(IObjectContainerNotifier subscriber);
		private delegate void NotifyExtendedSubscriberDelegate(IObjectContainerNotifierEx subscriber);

		/// <summary>
		/// The largest number of events fetched and translated within one transaction.
		/// </summary>
		private const int _FetchEventCount = 200;

		/// <summary>
		/// Holds subscribers. [Monitor]-synchronized - each access to the field or its properties
		/// must be under [lock(this)].
		/// </summary>
		private Dictionary<IObjectContainerNotifierBase, object> _Subscribers = new Dictionary<IObjectContainerNotifierBase, object>();

		public void AddSubscriber(IObjectContainerNotifierBase eventSubscriber)
		{
			this._ValidateNotDisposed();

			// The dictionary serves as a set, so adding the same subscriber twice keeps a single
			// entry.
			lock (this)
				this._Subscribers[eventSubscriber] = null;
		}

		public void RemoveSubscriber(IObjectContainerNotifierBase eventSubscriber)
		{
			this._ValidateNotDisposed();

			lock (this)
			{
				// Removing a subscriber that is not present does nothing.
				this._Subscribers.Remove(eventSubscriber);
			}
		}

		public void OnNewEvent()
		{
			// The culture is set on the calling thread before the disposed check, so it changes
			// even when the method then returns.
			Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
			Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;

			if (this._Disposed || EventManager == null)
				return;

			// The drain runs as a queued job on the notifications processor rather than on the
			// notifying thread.
			this._NotificationsProcessor.EnqueueAction(new ThreadPoolQueueWorker.VoidInvoker(
				delegate
				{
					try
					{
						// Keeps pulling batches until the manager returns none, so one
						// notification can drain many batches.
						while (true)
						{
							try
							{
								if (this._Disposed || EventManager == null)
									return;
								// Commit is reached only after TranslateEvents returns, so a batch
								// whose translation throws is not committed.
								using (ITransaction transaction = EventManager.BeginTransaction(SubscriptionName))
								{
									DS.Events._Event[] events = EventManager.ReceiveEvents(this.SubscriptionName, _FetchEventCount);
									if (events == null || events.Length == 0)
										break;
									this.TranslateEvents(events);
									transaction.Commit();
								}
							}
							catch (InvalidOperationException)
							{
								// if this happens, events manager is disposed
								return;
							}
							catch (Exception exception)
							{
								// Any other failure is logged and draining stops until the next notification.
								if (this._TraceSource != null)
									this._TraceSource.TraceInformation(exception.ToString());
								else
									Console.WriteLine(exception.ToString());
								break;
							}
						}
					}
					catch (Exception exception)
					{
						// Errors raised after disposal are dropped without tracing.
						if (this._Disposed)
							return;
						if (this._TraceSource != null)
							this._TraceSource.TraceEvent(TraceEventType.Error, 0, exception.ToString());
					}
				}), "Events.Manager.OnNewEvent");
		}

		/// <summary>
		/// Called back by the translator; basic subscribers receive a reduced set of arguments.
		/// </summary>
		public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			this._IterateSubscribers(
				delegate(IObjectContainerNotifier subscriber)
				{
					subscriber.OnRowsAdded(parentOIDs, containerTags, newObjectOIDs);
				},
				delegate(IObjectContainerNotifierEx subscriber)
				{
					subscriber.OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
				});
		}

		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			this._IterateSubscribers(
				delegate(IObjectContainerNotifier subscriber)
				{
					subscriber.OnRowsDeleted(parentOIDs, containerTags, objectOIDs);
				},
				delegate(IObjectContainerNotifierEx subscriber)
				{
					subscriber.OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
				});
		}

		public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
            this._IterateSubscribers(
				delegate(IObjectContainerNotifier subscriber)
				{
					subscriber.OnRowsModified(objectOIDs, modifiedTags);
				},
				delegate(IObjectContainerNotifierEx subscriber)
				{
					subscriber.OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
				});
		}

		/// <summary>
		/// Throws when disposed. A subscriber that implements the basic interface gets only the
		/// basic call, even if it also implements the extended one. A subscriber that implements
		/// neither is skipped.
		/// </summary>
		private void _IterateSubscribers(NotifyBasicSubscriberDelegate basicSubscriberNotification, NotifyExtendedSubscriberDelegate exndedSubscriberNotification)
		{
			this._ValidateNotDisposed();

			foreach (IObjectContainerNotifierBase subscriberItem in this._SubscribersArray)
			{
				IObjectContainerNotifier basicSubscriber = subscriberItem as IObjectContainerNotifier;
				if (basicSubscriber != null)
					basicSubscriberNotification(basicSubscriber);
				else
				{
					IObjectContainerNotifierEx extendedSubscriber = subscriberItem as IObjectContainerNotifierEx;
					if (extendedSubscriber != null)
						exndedSubscriberNotification(extendedSubscriber);
				}
			}
		}

		/// <summary>
		/// Notifies subscribers about events not in category container
		/// </summary>
		/// <param name="events"></param>
		public void OnNonContainerEvents(DS.Events._Event[] events)
		{
			// Only subscribers that implement both the extended interface and its second version
			// receive these events.
			foreach (IObjectContainerNotifierBase subscriberItem in this._SubscribersArray)
			{
				IObjectContainerNotifierEx extendedSubscriber = subscriberItem as IObjectContainerNotifierEx;
				if (extendedSubscriber != null)
				{
					IObjectContainerNotifierEx2 extendedSubscriberEx2 = extendedSubscriber as IObjectContainerNotifierEx2;
					if (extendedSubscriberEx2 != null)
						extendedSubscriberEx2.OnNonContainerEvents(events);
				}
			}
		}

		public void TranslateEvents(DS.Events._Event[] events)
		{
			// Passes itself, so the translator's callbacks go through the subscriber fan-out
			// above.
			EventTranslator.Translate(events, this);
		}

		public override object InitializeLifetimeService()
		{
			return null; // live for eternity
		}

		public void Dispose()
		{
            // Acts only while EventManager is set, so a second call does nothing.
            if (EventManager != null)
            {
                try
                {
                    EventManager.RemoveNotificationOnNewEvents(this.SubscriptionName, this);
                }
                catch
                {
                    // ignore exceptions
                }
                finally
                {
                    // Runs in finally, so the subscribers are cleared and the object is marked
                    // disposed even when unregistering fails.
                    lock (this)
                    {
                        this._Subscribers.Clear();
                        this._Subscribers = null;
                        EventManager = null;
                    }
                }
            }
		}

		private void _ValidateNotDisposed()
		{
			if (this._Disposed)
				throw new ObjectDisposedException(this.GetType().FullName);
		}

		/// <summary>
		/// Returns a value indicating if instance is disposed. This property is thread-safe.
		/// </summary>
		private bool _Disposed
		{
			get
			{
				// Disposed exactly when the subscriber dictionary has been nulled.
				lock (this)
					return this._Subscribers == null;
			}
		}

		/// <summary>
		/// Returns keys of _Subscribers in array to prevent collection-changed exception while notifying.
		/// This property is thread-safe.
		/// </summary>
		private IObjectContainerNotifierBase[] _SubscribersArray
		{
			get
			{
				lock (this)
					return Sets.GetKeyArray(this._Subscribers);
			}
		}

		private CultureInfo _SolutionCultureInfo;

		/// <summary>
		/// To prevent possible concurrent enumeration and modification of [Events._Subscribers]
		/// when notifying this object events
		/// </summary>
		private ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);

		/// <summary>
		/// When null, drain failures are written to the console and failures outside the drain loop
		/// are not reported.
		/// </summary>
		private TraceSource _TraceSource;
	}
}
