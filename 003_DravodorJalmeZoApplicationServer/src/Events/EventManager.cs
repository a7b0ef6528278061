/*
 * Pulls event batches for one session from a remote server event manager and passes them on to
 * local IEventSubscriber objects in the order they were registered, then to container-event
 * listeners through a Manager translator. Setup runs on a pooled thread: it subscribes on the
 * server, asks to be notified of new events, and starts a 30-second re-poll timer and a 10-minute
 * keep-alive timer. Notifications from the server (OnNewEvent, OnEvent) are queued on a
 * DefferedInvoker, so delivery happens off the calling thread. A reader-writer lock guards the
 * subscriber map and its ordered snapshot array. EventsContextFilter wraps a container notifier
 * and drops events tagged with its own context name, trimming the parallel argument arrays to
 * match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using System.Threading;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;
using CORBA = omg.org.CORBA;


namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	/// <summary>
	/// Represents event-subscriber base class.
	/// </summary>
	public class EventManager : DisposableMarshalByRefObject, IEventManager, INotificatable
	{
		/// <summary>
		/// Key used for the server subscription, the new-event notification, PeekEvents and
		/// RemoveNotificationOnNewEvents alike; all of them must use the same name.
		/// </summary>
		private const string _SubscriptionName = "Client subscription";
		/// <summary>
		/// Batch size for PeekEvents: a batch of exactly 200 makes _OnNewEventWorker fetch again, a
		/// shorter one ends the loop. OnEventInternal also uses it as a 200 ms sleep.
		/// </summary>
		private const int _FetchEventCount = 200;
		/// <summary>
		/// Period of the re-poll timer, which calls OnNewEvent even when no server notification
		/// arrived.
		/// </summary>
		private const int _NotificatableValidationTimeout = 30 * 1000; //30sec
		/// <summary>
		/// Period of the keep-alive timer, which reports to the server that this client still
		/// exists.
		/// </summary>
		private const int _NotificatableAliveTimeout = 600 * 1000; //10min


		/// <summary>
		/// The last event time (remote).
		/// </summary>
		private DateTime _LastEventTime;

		/// <summary>
		/// Counter of sequence subscribers for order implementation of event controller.
		/// </summary>
		private int _SubscribersCount;

		/// <summary>
		/// List of subscribers on events occured in database.
		/// </summary>
		private IEventSubscriber[] _EventSubscribersForProcessing;
		/// <summary>
		/// Receives each batch after every IEventSubscriber has seen it; AdviseOnContainerEvents
		/// and UnadviseFromContainerEvents manage its listeners.
		/// </summary>
		private Manager _ContainerEventsTranslator = new Manager();

		/// <summary>
		/// The event manager (remote) with which it is necessary to work.
		/// </summary>
		private IManager _ServerEventManager;

		/// <summary>
		/// Session interface on the which object is connected.
		/// </summary>
		private ISession _Session;

		/// <summary>
		/// Sign of session owning.
		/// </summary>
		private bool _SessionOwning;

		/// <summary>
		/// Taken for writing to change _Subscribers and rebuild the snapshot array. Taken for
		/// reading only long enough to copy the snapshot reference, so delivery runs outside the
		/// lock and a failing subscriber can be removed without a deadlock.
		/// </summary>
		private ReaderWriterLockSlim _LockSlimForSubscribers = new ReaderWriterLockSlim();

		/// <summary>
		/// Maps each subscriber to the sequence number it got when added; the supplied comparer
		/// decides what counts as the same subscriber. Adding one that is already present
		/// overwrites its number and moves it to the end of the delivery order.
		/// </summary>
		private Dictionary<IEventSubscriber, int> _Subscribers = new Dictionary<IEventSubscriber, int>(EventSubscriberComparer.Instance);
		
		/// <summary>
		/// Validation timer.
		/// </summary>
		private Timer _NotificatableValidationTimer;
		/// <summary>
		/// Alive timer.
		/// </summary>
		private Timer _NotificatableAliveTimer;

		/// <summary>
		/// Indicator of blocking all events of sessions, registered in specific Event Subscriber
		/// </summary>
		private static volatile bool _SessionsInTransaction;

        /// <summary>
        /// Static, so it serialises access to _LastEventTime across every EventManager instance,
        /// not only this one.
        /// </summary>
        private static object _LastEventTimeLock = new Object();
		
		/// <summary>
		/// Defers and controls processing methods.
		/// </summary>
		private DefferedInvoker _DefferedInvoker;
		

		/// <summary>
		/// Initializes a new instance of the EventManager class.
		/// </summary>
		/// <param name="session">Session interface for objects modification.</param>
		/// <param name="sessionOwning">Session management. It is true if EventManager owns session.</param>
		public EventManager(ISession session, bool sessionOwning)
			: this(session, sessionOwning, true)
		{
		}

		/// <summary>
		/// Shared by all instances: while true, _OnNewEventWorker returns without fetching and
		/// OnEventInternal waits.
		/// </summary>
		public static bool SessionsInTransaction
		{
			get { return _SessionsInTransaction; }
			set { _SessionsInTransaction = value; }
		}

		/// <summary>
		/// A derived class returns false here to skip the re-poll timer; the keep-alive timer is
		/// created either way.
		/// </summary>
		protected virtual bool _EnableLoadEventsByTimer
		{
			get { return true; }
		}

		/// <summary>
		/// Initializes a new instance of the EventManager class.
		/// </summary>
		/// <param name="session">Session interface for objects modification.</param>
		/// <param name="sessionOwning">Session management. It is true if EventManager owns session.</param>
		/// <param name="subscriptionOnNotifyNewEvents">Automatically subscribe to notifications and events registration at EventManager.
		/// If set - while object is alive, events are received and OnNewEvent() is called.
		/// With these settings client should create more performed object EventManager call events subscription.</param>
		public EventManager(ISession session, bool sessionOwning, bool subscriptionOnNotifyNewEvents)
		{
			_SessionOwning = sessionOwning;
			_Session = session;

			// The constructor returns before this work runs, so _ServerEventManager and
			// _DefferedInvoker stay null for a while; OnNewEvent and OnEvent drop any call made
			// before they are set.
			MonitoredThreadPoolLocalized.QueueUserWorkItem(a =>
			{
				try
				{
					// When false, no server subscription or timers are set up and
					// _ServerEventManager stays null, so OnNewEvent never fetches; pushed OnEvent
					// calls are still delivered.
					if (subscriptionOnNotifyNewEvents)
					{
						_ServerEventManager = session.EventsManager;
						_SubscribeOnEvents();
						// Notify me on new events
						_ServerEventManager.NotifyOnNewEvents(_SubscriptionName, this);
						
						if (_EnableLoadEventsByTimer)
						{
							_NotificatableValidationTimer = new Timer(_ValidateNotificatable, null, _NotificatableValidationTimeout, _NotificatableValidationTimeout);
						}

						_NotificatableAliveTimer = new Timer(_NotificatableAlive, null, _NotificatableAliveTimeout, _NotificatableAliveTimeout);
					}
					// Initialize local date of last event check
					_LastEventTime = session.UTCTime;

					// Created last: if any earlier step throws, the invoker stays null and every
					// later notification is ignored.
					_DefferedInvoker = new DefferedInvoker(GetType().FullName);
				}
				catch (Exception ex)
				{
					// Timers already started are disposed so they stop firing against a half-built
					// object; the error is traced, not rethrown.
					Disposable.TryDisposeAndClear(ref _NotificatableValidationTimer);
					Disposable.TryDisposeAndClear(ref _NotificatableAliveTimer);
					Trace.TraceError(String.Format("EventManager setup failed: {0}", ex));
				}
			}, "EventManager -> main");
		}

		// Subscribe on events with given filters
		private void _SubscribeOnEvents()
		{
			// Subscribe this client on all events
			_ServerEventManager.SubscribeOnEvents(_SubscriptionName, 
				TimeSpan.FromMinutes(3), TimeSpan.FromHours(8), SubscriptionLifetimePolicy.Transient,
				new DS.Events.EventTypeEnum[]{});
		}
		
		/// <summary>
		/// Validates notificatable subscription on the server.
		/// </summary>
		/// <param name="timerCallbackData">Doesn't used.</param>
		private void _ValidateNotificatable(Object timerCallbackData)
		{
			// The timer reuses the notification path, so pending events are fetched even if a
			// server notification was lost.
			OnNewEvent();
		}
		
		/// <summary>
		/// Notifies server that client still alive.
		/// </summary>
		/// <param name="state"></param>
		private void _NotificatableAlive(object state)
		{
			try
			{
				// A KeyNotFoundException is taken to mean the server no longer knows this client,
				// so the notification registration is renewed.
				_ServerEventManager.NotifyClientAlive(this);
			}
			catch (KeyNotFoundException)
			{
				try
				{
					// A failure here is ignored; the next keep-alive tick tries again.
					_ServerEventManager.NotifyOnNewEvents(_SubscriptionName, this);
				}
				catch(Exception)
				{ }
			}
			catch (Exception ex)
			{
				Trace.WriteLine(String.Format("EventManager._NotificatableAlive: {0}", ex));
			}
		}


		/// <summary>
		/// Connects the given object-subscriber on events.
		/// </summary>
		/// <param name="eventSubscriber">Object-subscriber.</param>
		public void AddSubscriber(IEventSubscriber eventSubscriber)
		{
			if (eventSubscriber == null)
				throw new ArgumentNullException("eventSubscriber");

			_LockSlimForSubscribers.EnterWriteLock();
			try
			{
				// The counter only grows, so a later registration always sorts after earlier ones.
				_Subscribers[eventSubscriber] = _SubscribersCount++;

				// Rebuilt under the write lock; readers keep whichever array they already copied.
				_PrepareSubscribersForWork();
				Trace.TraceInformation(string.Format("EventManager_{0}.AddSubscriber {1}", GetHashCode(), eventSubscriber));
			}
			finally
			{
				_LockSlimForSubscribers.ExitWriteLock();
			}
		}

		/// <summary>
		/// Removes the given object-subscriber on events.
		/// </summary>
		/// <param name="eventSubscriber">Object-subscriber.</param>
		public void RemoveSubscriber(IEventSubscriber eventSubscriber)
		{
			if (eventSubscriber == null)
				throw new ArgumentNullException("eventSubscriber");

			_LockSlimForSubscribers.EnterWriteLock();
			try
			{
				_Subscribers.Remove(eventSubscriber);

				_PrepareSubscribersForWork();
				Trace.TraceInformation(String.Format("EventManager_{0}.RemoveSubscriber {1}", GetHashCode(), eventSubscriber));
			}
			finally
			{
				_LockSlimForSubscribers.ExitWriteLock();
			}
		}

		/// <summary>
		/// Sorts subscribers by sequence number through a SortedDictionary and publishes a new
		/// array instead of changing the old one, so a loop already running over the previous
		/// snapshot is unaffected. Example: A added as 0, B as 1, then A re-added as 2 gives the
		/// order B, A.
		/// </summary>
		private void _PrepareSubscribersForWork()
		{
			SortedDictionary<int, IEventSubscriber> subsBySortOrder = new SortedDictionary<int, IEventSubscriber>();

			foreach (var sub in _Subscribers)
			{
				subsBySortOrder[sub.Value] = sub.Key;
			}

			this._EventSubscribersForProcessing = new IEventSubscriber[subsBySortOrder.Values.Count];
			subsBySortOrder.Values.CopyTo(this._EventSubscribersForProcessing, 0);
		}

        public void OnNewEventSynchronized()
        {
            OnNewEvent();
            // OnNewEvent only queues work; Sleep(0) then gives up the rest of this thread's time
            // slice.
            Thread.Sleep(0);
        }

		internal DefferedInvoker DefferedInvoker
		{
			get { return _DefferedInvoker;}
		}
		/// <summary>
		/// See the interface IEventSubscriber.
		/// </summary>
		public void OnNewEvent()
		{
			// Both must be set. Before setup completes, or after Dispose, the call does nothing.
			if (null != _ServerEventManager && null != DefferedInvoker)
				DefferedInvoker.AddWork(() =>
					{
						try
						{
							_OnNewEventWorker(true);
						}
						catch (CORBA.OBJECT_NOT_EXIST)
						{
							// A CORBA OBJECT_NOT_EXIST from the server ends this manager, and it
							// disposes itself.
							Trace.TraceError("call Dispose - catched CORBA.OBJECT_NOT_EXIST");
							Dispose();
						}
					});
		}

		/// <summary>
		/// Fetches up to 200 events at a time, hands each batch to every subscriber in order and
		/// then to the container translator, and repeats while a batch comes back full. Example:
		/// 450 pending events arrive as 200, 200 and 50, and the loop stops after the third.
		/// isInternalCall is not read here.
		/// </summary>
		internal void _OnNewEventWorker(bool isInternalCall)
		{
			if (SessionsInTransaction)
				return;

            try
            {
                DS.Events._Event[] events;
                do
                {
                    var skipPeek = false;
                    IEventSubscriber[] eventSubscribers = null;
                    _LockSlimForSubscribers.EnterReadLock();
                    try
                    {
                        eventSubscribers = _EventSubscribersForProcessing;
                        if (eventSubscribers == null || eventSubscribers.Length == 0)
                        {
                            skipPeek = true;
                        }
                    }
                    finally
                    {
                        _LockSlimForSubscribers.ExitReadLock();
                    }

                    // With no subscribers nothing is fetched. The last-event time jumps to the
                    // session's current time, so events raised in the meantime are skipped, not
                    // delivered later.
                    if (skipPeek)
                    {
                        lock (_LastEventTimeLock)
                            _LastEventTime = _Session.UTCTime;
                        break;
                    }

                    // PeekEvents moves _LastEventTime forward through the ref argument, so the
                    // next call continues after this batch.
                    lock (_LastEventTimeLock)
                        events = _ServerEventManager.PeekEvents(_SubscriptionName, _FetchEventCount, ref _LastEventTime);

                    if (events.Length == 0 || eventSubscribers == null)
                        break;

                    for (int index = 0; index < eventSubscribers.Length; index++)
                    {
                        // A subscriber that throws is removed and the rest still get the batch;
                        // the removal replaces the shared snapshot, not this local array.
                        try
                        {
                            // Notify subscriber
                            eventSubscribers[index].OnEvent(events);
                        }
                        catch (Exception ex)
                        {
                            // Try to delete failed event subscriber
                            RemoveSubscriber(eventSubscribers[index]);
                            Trace.TraceError(string.Format("call RemoveSubscriber {0} due error: {1}", eventSubscribers[index], ex));

                        }
                    }
                    
                    _ContainerEventsTranslator.TranslateEvents(events);
                }
                while (events.Length == _FetchEventCount);
            }
			catch(CORBA.OBJECT_NOT_EXIST)
			{
				// Rethrown so OnNewEvent can dispose; any other error ends this round without a
				// trace.
				throw;
			}
            catch (Exception)
            {
                //for ingnoring all other exception
            }
		}
		
		public override object InitializeLifetimeService()
		{
			// Returning null gives this remoted object no lease, so remoting lifetime management
			// never expires it.
			return null;
		}
		
		/// <summary>
		/// See the overrided method DisposableMarshalByRefObject.Dispose(Boolean).
		/// </summary>
		/// <param name="disposing">Indicates disposing at this moment.</param>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				// Timers and the invoker go first so no new work starts. Then the server
				// notification is removed, with errors swallowed, and the finally block clears
				// subscribers and releases the session under the write lock.
				Disposable.TryDisposeAndClear(ref _NotificatableValidationTimer);
				Disposable.TryDisposeAndClear(ref _NotificatableAliveTimer);

				Disposable.TryDisposeAndClear(ref _DefferedInvoker);

				try
				{
					// Stop observing for notifications
					if (_ServerEventManager != null)
						_ServerEventManager.RemoveNotificationOnNewEvents(_SubscriptionName, this);
				}
				catch { }
				finally
				{
					_LockSlimForSubscribers.EnterWriteLock();
					try
					{
						_Subscribers.Clear();
						_EventSubscribersForProcessing = null;
						
						_ServerEventManager = null;
						// The session is disposed only when this manager owns it; otherwise the
						// reference is just dropped.
						if (_SessionOwning)
						{
							Disposable.TryDisposeAndClear(ref _Session); 
						}
						else
						{
							_Session = null;
						}
					}
					finally
					{
						_LockSlimForSubscribers.ExitWriteLock();
					}
				}
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Implementation of CORBA interface callback method.
		/// </summary>
		/// <param name="events">Events.</param>
		public void OnEvent(DS.Events._Event[] events)
		{
			// Server-pushed events are queued and delivered on the invoker, not on the calling
			// thread.
			if (null == DefferedInvoker) return;

			DefferedInvoker.AddWork(() => OnEventInternal(events));
		}
		
		internal void OnEventInternal(DS.Events._Event[] events)
		{
			if (events.Length == 0)
				return;

			// Blocks the invoker's thread, checking every 200 ms, until SessionsInTransaction is
			// cleared. Pushed events are held back here, while _OnNewEventWorker skips its round
			// instead.
			while (true)
			{
				if (!SessionsInTransaction)
					break;
				else
					Thread.Sleep(_FetchEventCount);
			}

			// Copy subscribers list
			IEventSubscriber[] eventSubscribers = null;
			_LockSlimForSubscribers.EnterReadLock();
			try
			{
				eventSubscribers = _EventSubscribersForProcessing;

			}
			finally
			{
				_LockSlimForSubscribers.ExitReadLock();
			}
			// The snapshot is null after Dispose, so late work delivers nothing.
			if(eventSubscribers == null)
				return;
				
			for (int index = 0; index < eventSubscribers.Length; index++)
			{
				try
				{
					// Notify subcriber
					eventSubscribers[index].OnEvent(events);
				}
				catch (Exception ex)
				{
					RemoveSubscriber(eventSubscribers[index]);
					Trace.TraceError(string.Format("call RemoveSubscriber {0} due error: {1}", eventSubscribers[index], ex));
				}
			}
			
			_ContainerEventsTranslator.TranslateEvents(events);
		}


		public void AdviseOnContainerEvents(IObjectContainerNotifierBase subscriber)
		{
			_ContainerEventsTranslator.AddSubscriber(subscriber);
		}


		public void UnadviseFromContainerEvents(IObjectContainerNotifierBase subscriber)
		{
			_ContainerEventsTranslator.RemoveSubscriber(subscriber);
		}
	}


	/// <summary>
	/// Forwards container events to a wrapped IObjectContainerNotifierEx after dropping each event
	/// whose Contexts contain ContextName, together with the entries at the same index in the
	/// parallel arrays.
	/// </summary>
	public abstract class EventsContextFilter : DisposableMarshalByRefObject, IObjectContainerNotifierEx
	{
		public abstract string ContextName { get; }
		private IObjectContainerNotifierEx _Notificatable;
		internal IObjectContainerNotifierEx Notificatable
		{
			get
			{
				// Locked so a read does not overlap Dispose clearing the field.
				lock (this)
				{
					return _Notificatable;
				}
			}
		}

		public EventsContextFilter(IObjectContainerNotifierEx notificatable)
		{
			_Notificatable = notificatable;
		}

		/// <summary>
		/// Records the index of each event that lists ContextName. The inner break stops an event
		/// that lists it twice from being added twice, which Dictionary.Add would reject.
		/// </summary>
		private void _FillSkippedIndexes(DS.Events._Event[] events, Dictionary<int, Object> indexesToSkip)
		{
			for (int i = 0; i < events.Length; i++)
			{
				var curContexts = events[i].Contexts;
				if (curContexts != null && curContexts.Length > 0)
				{
					for (int j = 0; j < curContexts.Length; j++)
					{
						if (String.Equals(curContexts[j], ContextName))
						{
							indexesToSkip.Add(i, null);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// All arrays are parallel to events. Returns true with the arrays untouched when nothing
		/// matches, and false when every event matches, so the caller forwards nothing. Otherwise
		/// it replaces each array with a copy that holds only the kept entries. Example: of 4
		/// events, if indexes 1 and 3 match, every array becomes length 2, built from indexes 0 and
		/// 2.
		/// </summary>
		private bool _FilterEvents(ref DS.OID[] parentOIDs, ref DS.OID[] parentCategoryOIDs, ref DS.TPropertyTag[] containerTags, 
			ref DS.OID[] newObjectOIDs, ref DS.OID[] newObjectCategoryOIDs, ref DS.Events._Event[] events)
		{
			var indexesToSkip = new Dictionary<int, Object>(events.Length - 1);
			_FillSkippedIndexes(events, indexesToSkip);
			int argslen = events.Length;
			if (indexesToSkip.Count == 0)
			{
				return true;
			}
			else if (indexesToSkip.Count == argslen)
			{
				return false;
			}

			int newArgsLen = argslen - indexesToSkip.Count;
			var newParentOIDs = new DS.OID[newArgsLen];
			var newParentCategoryOIDs = new DS.OID[newArgsLen];
			var newNewObjectOIDs = new DS.OID[newArgsLen];
			var newNewObjectCategoryOIDs = new DS.OID[newArgsLen];
			var newTags = new DS.TPropertyTag[newArgsLen];
			var newEvents = new DS.Events._Event[newArgsLen];
			for (int i = 0, j = 0; i < argslen; i++)
			{
				if (!indexesToSkip.ContainsKey(i))
				{
					newParentOIDs[j] = parentOIDs[i];
					newParentCategoryOIDs[j] = parentCategoryOIDs[i];
					newNewObjectOIDs[j] = newObjectOIDs[i];
					newNewObjectCategoryOIDs[j] = newObjectCategoryOIDs[i];
					newTags[j] = containerTags[i];
					newEvents[j] = events[i];
					j++;
				}
			}
			parentOIDs = newParentOIDs;
			parentCategoryOIDs = newParentCategoryOIDs;
			newObjectOIDs = newNewObjectOIDs;
			newObjectCategoryOIDs = newNewObjectCategoryOIDs;
			containerTags = newTags;
			events = newEvents;

			return true;
		}

		/// <summary>
		/// Same trimming as _FilterEvents, for the modified-rows argument set.
		/// </summary>
		private bool _FilterEventsModified(ref DS.OID[] objectOIDs, ref DS.OID[] objectCategoryOIDs, ref DS.TPropertyTag[][] modifiedTags, ref DS.Events._Event[] events)
		{
			var indexesToSkip = new Dictionary<int, Object>(events.Length - 1);
			_FillSkippedIndexes(events, indexesToSkip);
			int argslen = events.Length;
			if (indexesToSkip.Count == 0)
			{
				return true;
			}
			else if (indexesToSkip.Count == argslen)
			{
				return false;
			}

			int newArgsLen = argslen - indexesToSkip.Count;
			var newObjectOIDs = new DS.OID[newArgsLen];
			var newObjectCategoryOIDs = new DS.OID[newArgsLen];
			var newModifiedTags = new DS.TPropertyTag[newArgsLen][];
			var newEvents = new DS.Events._Event[newArgsLen];
			for (int i = 0, j = 0; i < argslen; i++)
			{
				if (!indexesToSkip.ContainsKey(i))
				{
					newObjectOIDs[j] = objectOIDs[i];
					newObjectCategoryOIDs[j] = objectCategoryOIDs[i];
					newModifiedTags[j] = modifiedTags[i];
					newEvents[j] = events[i];
					j++;
				}
			}
			objectOIDs = newObjectOIDs;
			objectCategoryOIDs = newObjectCategoryOIDs;
			modifiedTags = newModifiedTags;
			events = newEvents;

			return true;
		}

		#region IObjectContainerNotifierEx Members

		public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			if (!_FilterEvents(ref parentOIDs, ref parentCategoryOIDs, ref containerTags, ref newObjectOIDs, ref newObjectCategoryOIDs, ref events))
			{
				return;
			}
			// Forwards the arrays, which may now be shorter, through the locked property.
			Notificatable.OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
		}

		public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			if (!_FilterEvents(ref parentOIDs, ref parentCategoryOIDs, ref containerTags, ref objectOIDs, ref objectCategoryOIDs, ref events))
			{
				return;
			}
			Notificatable.OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
		}

		public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			if (!_FilterEventsModified(ref objectOIDs, ref objectCategoryOIDs, ref modifiedTags, ref events))
			{
				return;
			}
			Notificatable.OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (this)
				{
					// Cleared under the same lock the Notificatable getter uses.
					_Notificatable = null;
				}
			}

			base.Dispose(disposing);
		}
	}

}
