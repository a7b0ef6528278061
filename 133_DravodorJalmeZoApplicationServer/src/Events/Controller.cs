/*
 * Collects events sent on a thread, and when the user database connection's transaction commits
 * (or at once when none is open), publishes them to two stores and wakes the registered notifiers.
 * Each committed event gets a timestamp and goes into a shared timestamp-keyed list that clients
 * page through with PeekEvents, and into a per-subscription queue that ReceiveEvents drains. A
 * queue dequeue can join a transaction registered for that subscription through StartTransaction.
 * Wake-ups go through NotificationConcentrator, which merges overlapping bursts into one worker.
 * Its completion callback drops remote notifiers that fail and have been silent too long. Equality
 * of notifiers is by remoting object URI for proxies and by reference otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using DatabaseProviderGlue = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using System.Linq.Expressions;
using System.Runtime.Remoting;
using System.Threading;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.Time;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
    internal class Controller: IDisposable, ISender, IEventsController
    {
        /// <summary>
        /// Cap on the number of timestamp keys (not events) kept in the transient list in a 32-bit
        /// process, used when the app setting for 32-bit is absent or unparsable.
        /// </summary>
        private const int _MAXIMUMTRANSIENTEVENTSLISTSIZEIS86 = 10000;
        /// <summary>
        /// The same cap for a 64-bit process.
        /// </summary>
        private const int _MAXIMUMTRANSIENTEVENTSLISTSIZEIS64 = 50000;
        /// <summary>
        /// Default inactivity window in minutes (1440 minutes is 24 hours) before a failing remote
        /// notifier may be dropped; the constructor can replace it.
        /// </summary>
        private const int _MAX_MINUTES_INACTIVE_NOTIFICABLE = 1440;

        /// <summary>
        /// Only consulted by _RemoveNotification when a delivery failed: a notifier whose last
        /// activity is newer than this many minutes is kept.
        /// </summary>
        private int _MinutesBeforeRemoveInactiveNotificable;

        /// <summary>
        /// Per thread: the controller whose Send last ran on this thread, used by the static commit
        /// handler to know where to publish.
        /// </summary>
        [ThreadStatic]
        private static Controller _CurrentController;
        /// <summary>
        /// Per thread: events sent but not yet published. Cleared on rollback, and published then
        /// cleared on commit, by the static handlers.
        /// </summary>
        [ThreadStatic]
        private static List<EventHolder> _EventListInTransactionContext;

        /// <summary>
        /// Cached transient lifetime; null means it must be recomputed from the subscriptions on
        /// next read.
        /// </summary>
        private TimeSpan? _TransientEventLifeTime;
        /// <summary>
        /// Cached array of subscription names that receive queued copies; null means rebuild on
        /// next read.
        /// </summary>
        private string[] _PersistentSubscriptionNames;

        /// <summary>
        /// Static, so one transaction per subscription name is shared across every Controller
        /// instance; always locked on itself.
        /// </summary>
        private static Dictionary<string, Transaction> _Transactions;

        /// <summary>
        /// Keyed with NotificatableEqualityComparer, so a second proxy to the same remote object
        /// replaces the first entry rather than adding one.
        /// </summary>
        private readonly Dictionary<INotificatable, NotificatableData> _Notificables = new Dictionary<INotificatable, NotificatableData>(NotificatableEqualityComparer.Instance);
        /// <summary>
        /// Subscription holders by unique name; its lock also guards rebuilding both cached values.
        /// </summary>
        private readonly Dictionary<string, SubscriptionHolder> _Subscriptions = new Dictionary<string, SubscriptionHolder>();
        private NotificationConcentrator _NotificationСoncentrator = new NotificationConcentrator();
        /// <summary>
        /// One queue per subscription name, created lazily by CommitEvents; each queue is
        /// additionally locked on itself while used.
        /// </summary>
        private readonly Dictionary<string, PersistentQueue> _CommitedPersistentEventsList = new Dictionary<string, PersistentQueue>();
        /// <summary>
        /// Events grouped by their file-time timestamp; a key may hold several events when
        /// timestamps from different commits coincide.
        /// </summary>
        private readonly Dictionary<long, List<EventHolder>> _CommitedTransientEventsList = new Dictionary<long, List<EventHolder>>();

        /// <summary>
        /// Reads the inactivity window from app settings; blank, unparsable, zero or negative
        /// values leave the 1440-minute default in place.
        /// </summary>
        public Controller()
        {
            TraceSource.Instance.TraceInformation("Controller ctor");

            _MinutesBeforeRemoveInactiveNotificable = _MAX_MINUTES_INACTIVE_NOTIFICABLE;

            string val = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.Events.InactiveNotificablesBeforeRemoveMinutes"];
            int valInt;
            if (!String.IsNullOrWhiteSpace(val)
                && int.TryParse(val, out valInt)
                && valInt > 0)
            {
                _MinutesBeforeRemoveInactiveNotificable = valInt;
                TraceSource.Instance.TraceInformation("App.config has InactiveNotificablesBeforeRemoveMinutes parameter");
            }

            TraceSource.Instance.TraceInformation(String.Format("_MinutesBeforeRemoveInactiveNotificable: {0}", _MinutesBeforeRemoveInactiveNotificable));
        }

        /// <summary>
        /// Hooks the connection's transaction events once per AppDomain. The handlers are static
        /// and use the thread-static fields, so they act on the pending list of whichever thread
        /// raises the event.
        /// </summary>
        static Controller()
        {
            _Transactions = new Dictionary<string, Transaction>();

            DatabaseProviderGlue.UserConnection.TransactionBegan += UserConnection_TransactionBegan;
            DatabaseProviderGlue.UserConnection.TransactionComitted += UserConnection_TransactionComitted;
            DatabaseProviderGlue.UserConnection.TransactionRolledBack += UserConnection_TransactionRolledBack;
        }

        public IEffectiveSender CreateEffectiveSender(IEventManagerInternal eventManager)
        {
            return new EffectiveSender(this, eventManager);
        }

        internal void Start(DS.DCEUUID schemaUID)
        {
        }

        /// <summary>
        /// True while at least one subscription exists, letting callers skip building events nobody
        /// listens to.
        /// </summary>
        public bool NeedGenerateEvents
        {
            get
            {
                lock (_Subscriptions)
                    return _Subscriptions.Count != 0;
            }
        }

        #region Subscriptions

        public bool IsSubscriptionExist(string subscriptionUniqueName)
        {
            lock (_Subscriptions)
                return _Subscriptions.ContainsKey(subscriptionUniqueName);
        }

        #endregion //Subscriptions

        #region INotifier Members

        /// <summary>
        /// Для посылки события, подписавшиеся на них, вызовут метод "OnNewEvent". "Подписавшиеся" в данном случае означает, что была вызвана 
        /// функция подписки SubscribeOnEvents(...) на определение к которому относится данный экземпляр события.
        /// </summary>
        public void Notify(string subscriptionName, INotificatable notifierCallback)
        {
            // The notifier that registers takes the subscription over: a transaction an earlier one left open (its process ended
            // before it committed) is rolled back, or no transaction on the subscription could start again.
            Transaction left;
            lock (Transactions)
                Transactions.TryGetValue(subscriptionName, out left);
            if (left != null)
                left.Dispose();
            int curnotcount;
            lock (_Notificables)
            {
                _Notificables[notifierCallback] = new NotificatableData(subscriptionName);
                curnotcount = (_Notificables.Count);
            }
            TraceSource.Instance.TraceInformation(String.Format("Controller.Notify: added {0} notifierCallback:{1}   _Notificables.Count:{2}",
                subscriptionName, notifierCallback.GetHashCode(), curnotcount));
        }

        /// <summary>
        /// Обновляет информацию в NotificatableData.LastClientActivityTime. 
        /// Засчет этого вызова обновляет время последней активности клиента и это не дает автоматически удалить "NotificatableData". 
        /// Вызывайте этот метод когда нет событий для посылки, а клиент не отваливается, а потом долго ждет события.
        /// </summary>
        /// <param name="eventNotifier"></param>
        public void NotifyClientAlive(INotificatable eventNotifier)
        {
            if (eventNotifier == null)
                throw new ArgumentNullException("eventNotifier");
            lock (_Notificables)
            {
                NotificatableData data = _Notificables[eventNotifier];
                if (data == null)
                    throw new InvalidOperationException("data == null");
                data.LastClientActivityTime = DateTime.Now;
                TraceSource.Instance.TraceInformation(String.Format("Controller.NotifyClientAlive: notifierCallback:{0}",
                    eventNotifier.GetHashCode()));
            }
        }

        /// <summary>
        /// Explicit removal: passing no exception skips the inactivity check, so the notifier is
        /// always removed.
        /// </summary>
        public void RemoveNotification(string subscriptionName, INotificatable notifierCallback)
        {
            _RemoveNotification(subscriptionName, notifierCallback, null);
        }
        /// <summary>
        /// With an exception, removal is conditional. With the default 1440 minutes, a notifier
        /// last active 10 minutes ago is kept despite the failure, while one silent for 25 hours is
        /// removed. subscriptionName is used only in the trace and may be null.
        /// </summary>
        private void _RemoveNotification(string subscriptionName, INotificatable notifierCallback, Exception dueException)
        {
            if (dueException != null)
            {
                lock (_Notificables)
                {
                    NotificatableData data;
                    if (!_Notificables.TryGetValue(notifierCallback, out data))
                    {
                        TraceSource.Instance.TraceInformation(String.Format("Controller._RemoveNotification: NOT FOUND notifierCallback:{0}",
                            notifierCallback.GetHashCode()));
                        return;
                    }
                    DateTime removingTime = data.LastClientActivityTime;
                    if ((DateTime.Now - removingTime).TotalMinutes < _MinutesBeforeRemoveInactiveNotificable)
                        return;
                }
            }

            int curnotcount;
            lock (_Notificables)
            {
                _Notificables.Remove(notifierCallback);
                curnotcount = (_Notificables.Count);
            }
            string reason = null;
            if (dueException != null)
                reason = "due exception: " + dueException.Message;
            TraceSource.Instance.TraceInformation(String.Format("Controller._RemoveNotification: {0} notifierCallback:{1} _Notificables.Count:{2}  {3}",
                subscriptionName, notifierCallback.GetHashCode(), curnotcount, reason));
        }
        #endregion INotifier Members

        #region IEventsReceiver Members

        /// <summary>
        /// Returns events with timestamp at or after fromDate, oldest key first, up to roughly
        /// maxCount. It then moves fromDate to one tick past the newest timestamp returned so the
        /// next call continues from there. While scanning, it also collects keys at least
        /// TransientEventLifeTime old and deletes them once the scan ends.
        /// </summary>
        public DS.Events._Event[] PeekEvents(string subscriptionName, int maxCount, ref DateTime fromDate)
        {
            TimeSpan ev = TransientEventLifeTime;
            long evTicks = ev.Ticks;

            // Timestamps are FILETIME values (100-nanosecond ticks), so subtracting TimeSpan.Ticks
            // gives the expiry cutoff directly.
            long curTime = ContinualTimeSource.GetTime().ToFileTimeUtc();

            List<DS.Events._Event> events = new List<DS.Events._Event>();

            long fromDateFileTime = fromDate.ToFileTimeUtc();
            long tmpFromDateFileTime = fromDateFileTime;

            lock (_CommitedTransientEventsList)
            {
                // Expired keys are only gathered here; removing from the dictionary while it is
                // being enumerated would throw.
                Dictionary<long, object> removingKeys = new Dictionary<long, object>();
                // Oldest timestamp first, so stopping at maxCount skips no older event.
                foreach (var kvp in _CommitedTransientEventsList.OrderBy(p => p.Key))
                {
                    foreach (EventHolder eventHolder in kvp.Value)
                    {
                        long eventTimestamp = eventHolder.Event.Timestamp;
                        // Expired events are still returned in this call if they are past
                        // fromDate; only their keys are scheduled for removal.
                        if (eventTimestamp <= curTime - evTicks)
                            removingKeys[eventTimestamp] = null;
                        if (eventTimestamp >= fromDateFileTime)
                        {
                            events.Add(eventHolder.Event);
                            //////////работа с tmpFromDate///////// начало
                            bool haveAddSameTimestamp = !(tmpFromDateFileTime == eventTimestamp);
                            if (eventTimestamp > tmpFromDateFileTime)
                                tmpFromDateFileTime = eventTimestamp;
                            //////////работа с tmpFromDate///////// конец
                            if (events.Count >= maxCount)
                            {
                                //проверяем, что если добавили в последний раз событие с таймстемпом равное tmpFromDateFileTime
                                //	если было, то продолжаем цикл дальше,
                                //	если нет, то выходим из цикла досрочно
                                if (haveAddSameTimestamp)
                                    break;
                            }
                        }
                    }//foreach EventHolders
                    // Ends the outer scan once the limit is reached, after the inner loop has
                    // finished or broken.
                    if (events.Count >= maxCount)
                        break;
                }//foreach _CommitedTransientEventsList

                // Adding one tick means the next call with this fromDate excludes every timestamp
                // already returned. Example: newest returned timestamp 1000 gives a next fromDate
                // of 1001.
                fromDate = DateTime.FromFileTimeUtc(tmpFromDateFileTime + 1);

                //чистим события, которые устарели
                foreach (var kvp in removingKeys)
                {
                    _CommitedTransientEventsList.Remove(kvp.Key);
                }
            }

            return events.ToArray();
        }

        /// <summary>
        /// Drains up to maxCount events from the subscription's queue. Unknown subscriptions throw;
        /// a subscription with no queue yet (nothing committed since it subscribed) yields an empty
        /// array.
        /// </summary>
        public DS.Events._Event[] ReceiveEvents(string subscriptionName, int maxCount)
        {
            lock (_Subscriptions)
            {
                if (!_Subscriptions.ContainsKey(subscriptionName))
                    throw new ArgumentException("subscriptionUniqueName");
            }

            PersistentQueue persistentQueue;
            lock (_CommitedPersistentEventsList)
            {
                if (!_CommitedPersistentEventsList.TryGetValue(subscriptionName, out persistentQueue))
                    return new DS.Events._Event[] { };
            }

            PersistentQueue assignedPersistentQueue = persistentQueue;
            // Holding the queue's lock across dequeue and commit or attach keeps another reader
            // from dequeuing between the two steps. The Transactions lock is taken inside it, so
            // this lock order must be kept.
            lock (assignedPersistentQueue)
            {
                DS.Events._Event[] events = persistentQueue.Dequeue(maxCount);
                // если для подписки открыта транзакция,
                // извлечение из очереди подтверждается или откатывается
                // вместе с ней.
                Transaction medium;
                lock (Transactions)
                {
                    Transactions.TryGetValue(subscriptionName, out medium);
                }

                if (medium == null)
                {
                    // With no transaction, the dequeue is final at once and the events cannot be
                    // re-read.
                    persistentQueue.CommitDequeue();
                }
                else
                {
                    medium.Attach(persistentQueue);
                }

                return events;
            }
        }

        #endregion

        #region UserConnection Event'ы
        private static void UserConnection_TransactionBegan()
        {

        }

        /// <summary>
        /// Discards everything this thread sent since the last publish, so events of a rolled-back
        /// transaction are never published.
        /// </summary>
        private static void UserConnection_TransactionRolledBack()
        {
            if (_EventListInTransactionContext != null)
                _EventListInTransactionContext.Clear();
        }

        /// <summary>
        /// Publishes this thread's pending events through the controller that last sent on it. Send
        /// also calls it directly when no transaction is open. The list is cleared only after
        /// CommitEvents returns.
        /// </summary>
        private static void UserConnection_TransactionComitted()
        {
            if (_CurrentController == null || _EventListInTransactionContext == null)
                return;
            _CurrentController.CommitEvents(_EventListInTransactionContext);
            _EventListInTransactionContext.Clear();
        }

        #endregion UserConnection Event'ы

        /// <summary>
        /// Re-read from app settings on every access. Any parsable integer is accepted, so 0 or a
        /// negative value makes the clear in CommitEvents run before every event.
        /// </summary>
        private int _MaximumTransientEventsListSize
        {
            get
            {
                if (!Environment.Is64BitProcess)
                {
                    int result = -1;
                    string val = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.Events.MaximumTransientEventsListSize86"];
                    if (val != null
                        && int.TryParse(val, out result))
                    {
                        return result;
                    }
                    else
                        return _MAXIMUMTRANSIENTEVENTSLISTSIZEIS86;
                }
                else
                {
                    int result = -1;
                    string val = System.Configuration.ConfigurationManager.AppSettings["Dravodor.JalmeZo.ApplicationServer.Events.MaximumTransientEventsListSize64"];
                    if (val != null
                        && int.TryParse(val, out result))
                    {
                        return result;
                    }
                    else
                        return _MAXIMUMTRANSIENTEVENTSLISTSIZEIS64;
                }
            }
        }

        /// <summary>
        /// Publishes a batch: stamps each event, files it under its timestamp in the transient list
        /// and enqueues it in every subscription's queue, then wakes all notifiers on a snapshot of
        /// the dictionary. Lock order here is transient list, then subscriptions (while loading
        /// names), then queue dictionary, then each queue.
        /// </summary>
        private void CommitEvents(List<EventHolder> eventListInTransactionContext)
        {
            if (eventListInTransactionContext.Count == 0)
                return;
            // Empties queues that report they are no longer alive before new events are added to
            // them.
            _ClearDeadQueues();
            Dictionary<INotificatable, NotificatableData> notificables;
            lock (_CommitedTransientEventsList)
            {
                string[] persistSubsNames = PersistentSubscriptionNames;

                long curTimeFileTime = ContinualTimeSource.GetTime().ToFileTimeUtc();
                int tralala = 0;
                foreach (EventHolder eventHolder in eventListInTransactionContext)
                {
                    // On reaching the key cap, the whole transient list is dropped, not just the
                    // oldest keys, so readers lose every event still unread.
                    if (_CommitedTransientEventsList.Count >= _MaximumTransientEventsListSize) _CommitedTransientEventsList.Clear();

                    // Consecutive ticks give events of one batch distinct, ordered timestamps.
                    // Example: now = T with three events gives T, T+1, T+2. A later batch starting
                    // at T+1 would share keys with this one, which is why each key holds a list.
                    eventHolder.Event.Timestamp = curTimeFileTime + tralala;
                    tralala++;

                    long evtimestamp = eventHolder.Event.Timestamp;

                    // события группируются по таймстемпу
                    List<EventHolder> appendTransEvent;
                    if (!_CommitedTransientEventsList.TryGetValue(evtimestamp, out appendTransEvent))
                    {
                        appendTransEvent = new List<EventHolder>();
                        _CommitedTransientEventsList.Add(evtimestamp, appendTransEvent);
                    }
                    appendTransEvent.Add(eventHolder);

                    // событие добавляется в очередь каждой постоянной подписки
                    foreach (var posqnames in persistSubsNames)
                    {
                        PersistentQueue currentpersistsChain;
                        lock (_CommitedPersistentEventsList)
                        {
                            if (!_CommitedPersistentEventsList.TryGetValue(posqnames, out currentpersistsChain))
                            {
                                currentpersistsChain = new PersistentQueue();
                                _CommitedPersistentEventsList[posqnames] = currentpersistsChain;
                            }
                        }

                        PersistentQueue curpersistsChain = currentpersistsChain;
                        lock (curpersistsChain)
                        {
                            currentpersistsChain.Enqueue(eventHolder);
                        }
                    }
                }
            }//lock (_CommitedTransientEventsList)

            // Notification works on a copy so registrations and removals during delivery do not
            // disturb the enumeration.
            lock (_Notificables)
                notificables = new Dictionary<INotificatable, NotificatableData>(_Notificables);

            _NotificationСoncentrator.Notify(notificables, _NotificationCompleted);
        }//private void CommitEvents(List<EventHolder> eventListInTransactionContext)

        /// <summary>
        /// Takes each queue's own lock separately, so a queue found here can be emptied while
        /// others are being filled.
        /// </summary>
        private void _ClearDeadQueues()
        {
            foreach (var persistqname in PersistentSubscriptionNames)
            {
                PersistentQueue persistQueueObject;
                lock (_CommitedPersistentEventsList)
                {
                    if (!_CommitedPersistentEventsList.TryGetValue(persistqname, out persistQueueObject))
                        continue;
                }

                lock (persistQueueObject)
                {
                    if (!persistQueueObject.IsAlive) persistQueueObject.Clear();
                }
            }
        }

        /// <summary>
        /// Completion callback for each delivery, called on the notification worker thread. A
        /// failure only leads to removal for remoting proxies; a failing in-process notifier stays
        /// registered. Exceptions from the removal are swallowed so they cannot stop the remaining
        /// deliveries.
        /// </summary>
        private void _NotificationCompleted(object sender, NotificationConcentrator.NotificationCompletedEventArgs e)
        {
            NotificationConcentrator.NotificationCompletionStatus status = e.CompletionStatus;
            switch (status)
            {
                case NotificationConcentrator.NotificationCompletionStatus.NoError:
                    ;// Nothing to do
                    break;

                case NotificationConcentrator.NotificationCompletionStatus.Error:
                {
                    try
                    {
                        if (RemotingServices.IsTransparentProxy(e.Notificatable))
                        {
                            _RemoveNotification(null, e.Notificatable, e.Exception);
                        }
                    }
                    catch
                    { }
                }
                break;

                default:
                    // Any status other than the two listed throws here, inside the concentrator's
                    // delivery loop, where it is caught and traced.
                    throw new NotSupportedException(String.Format("e.CompletionStatus: {0}", e.CompletionStatus));
            }
        }

        /// <summary>
        /// Queues one event on this thread. Outside a transaction it is published at once; inside
        /// one it waits for the connection's commit or rollback event on this same thread.
        /// </summary>
        public void Send(DS.Events._Event e)
        {
            _CurrentController = this;

            if (_EventListInTransactionContext == null)
                _EventListInTransactionContext = new List<EventHolder>();

            _EventListInTransactionContext.Add(new EventHolder(e));

            if (!DatabaseProviderGlue.UserConnection.InTransaction)
            {
                UserConnection_TransactionComitted();
            }
        }

        /// <summary>
        /// Batch form of Send; a null or empty list does nothing and leaves the current controller
        /// unchanged.
        /// </summary>
        public void Send(IList<DS.Events._Event> events)
        {
            if (events == null || events.Count == 0)
                return;

            if (_EventListInTransactionContext == null)
                _EventListInTransactionContext = new List<EventHolder>();

            _CurrentController = this;
            foreach (var e in events)
                _EventListInTransactionContext.Add(new EventHolder(e));

            if (!DatabaseProviderGlue.UserConnection.InTransaction)
            {
                UserConnection_TransactionComitted();
            }
        }

        public void Dispose()
        {
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _NotificationСoncentrator);
        }

        /// <summary>
        /// Age after which PeekEvents deletes transient events, taken from the cache and recomputed
        /// when reset.
        /// </summary>
        private TimeSpan TransientEventLifeTime
        {
            get
            {
                _LoadTransientEventLifetime();
                if (!_TransientEventLifeTime.HasValue)
                    return TimeSpan.FromMinutes(5);
                return _TransientEventLifeTime.Value;
            }
        }

        private void _ResetTransientEventLifetime()
        {
            _TransientEventLifeTime = null;
        }

        /// <summary>
        /// Takes the longest EventLifeTime among transient subscriptions, starting from 30 seconds,
        /// then raises the result to at least 2 minutes. Example: transient lifetimes 45 s and 90 s
        /// give 90 s, raised to 2 min; a 10-minute one gives 10 min.
        /// </summary>
        private void _LoadTransientEventLifetime()
        {
            if (_TransientEventLifeTime.HasValue)
                return;

            lock (_Subscriptions)
            {
                TimeSpan maxEventLifeTime = TimeSpan.FromSeconds(30);
                foreach (var pair in _Subscriptions)
                {
                    if (pair.Value.LifetimePolicy == SubscriptionLifetimePolicy.Transient
                        && pair.Value.EventLifeTime > maxEventLifeTime)
                    {
                        maxEventLifeTime = pair.Value.EventLifeTime;
                    }
                }
                _TransientEventLifeTime = maxEventLifeTime;
            }

            // A lifted comparison with a null value is false, so the negation also covers the case
            // where no value was set.
            if (!(_TransientEventLifeTime > TimeSpan.FromMinutes(2)))
                _TransientEventLifeTime = TimeSpan.FromMinutes(2);
        }

        /// <summary>
        /// Names whose queues CommitEvents fills and _ClearDeadQueues checks, rebuilt from
        /// _Subscriptions when the cache was reset.
        /// </summary>
        private string[] PersistentSubscriptionNames
        {
            get
            {
                _LoadPersistentSubscriptionNames();
                return _PersistentSubscriptionNames;
            }
        }

        private void _ResetPersistentSubscriptionNames()
        {
            _PersistentSubscriptionNames = null;
        }

        private void _LoadPersistentSubscriptionNames()
        {
            if (_PersistentSubscriptionNames != null)
                return;

            lock (_Subscriptions)
            {
                List<string> names = new List<string>();
                // Every subscription gets its queue for ReceiveEvents: the transient ones that read it (Messaging.Controller's
                // transport host, the history module, the lockout settings monitor) received nothing while only persistent ones had one.
                foreach (var pair in _Subscriptions)
                {
                    names.Add(pair.Value.Name);
                }
                _PersistentSubscriptionNames = names.ToArray();
            }
        }

        /// <summary>
        /// Returns false when the name is unknown. Otherwise both caches are reset and the queue is
        /// discarded with any unread events, all under the subscriptions lock.
        /// </summary>
        public bool Unsubscribe(string subscriptionName)
        {
            lock (_Subscriptions)
            {
                if (!_Subscriptions.ContainsKey(subscriptionName))
                {
                    TraceSource.Instance.TraceInformation(String.Format("Controller.Unsubscribe: subscriptionUniqueName={0} NOT found, _Subscriptions.Count:{1} (false)",
                        subscriptionName, _Subscriptions.Count));
                    return false;
                }

                _ResetTransientEventLifetime();
                _ResetPersistentSubscriptionNames();
                _RemovePersistentSubscriptionQueues(subscriptionName);
                _Subscriptions.Remove(subscriptionName);
                TraceSource.Instance.TraceInformation(String.Format("Controller.Unsubscribe: subscriptionUniqueName={0}   _Subscriptions.Count:{1} done",
                    subscriptionName, _Subscriptions.Count));
                return true;
            }
        }

        private void _RemovePersistentSubscriptionQueues(string subscriptionName)
        {
            lock (_CommitedPersistentEventsList)
            {
                _CommitedPersistentEventsList.Remove(subscriptionName);
            }
        }

        /// <summary>
        /// Adds or replaces a subscription for the given event types. Replacing keeps the existing
        /// queue and its unread events, since only Unsubscribe removes queues. The caches are reset
        /// so lifetimes and queue names are recomputed.
        /// </summary>
        public void SubscribeOnEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime,
            SubscriptionLifetimePolicy lifetimePolicy, DS.Events.EventTypeEnum[] eventsToSubscribe)
        {
            lock (_Subscriptions)
            {
                _ResetTransientEventLifetime();
                _ResetPersistentSubscriptionNames();
                _Subscriptions[subscriptionUniqueName] = new SubscriptionHolder(subscriptionUniqueName, publicSubscribe, eventLifeTime, subscriptionLifeTime,
                    lifetimePolicy, eventsToSubscribe, null);
                TraceSource.Instance.TraceInformation(String.Format("Controller.SubscribeOnEvents: subscriptionUniqueName={0}   _Subscriptions.Count:{1}",
                    subscriptionUniqueName, _Subscriptions.Count));
            }
        }

        /// <summary>
        /// Same as SubscribeOnEvents, but the holder gets per-object advise entries instead of
        /// event types.
        /// </summary>
        public void SubscribeOnObjectEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime,
            SubscriptionLifetimePolicy lifetimePolicy, DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe)
        {
            lock (_Subscriptions)
            {
                _ResetTransientEventLifetime();
                _ResetPersistentSubscriptionNames();
                _Subscriptions[subscriptionUniqueName] = new SubscriptionHolder(subscriptionUniqueName, publicSubscribe, eventLifeTime, subscriptionLifeTime,
                    lifetimePolicy, null, objectEventsToSubscribe);
                TraceSource.Instance.TraceInformation(String.Format("Controller.SubscribeOnObjectEvents: subscriptionUniqueName={0}   _Subscriptions.Count:{1}",
                    subscriptionUniqueName, _Subscriptions.Count));
            }
        }

        private static Dictionary<string, Transaction> Transactions
        {
            get { return _Transactions; }
        }

        /// <summary>
        /// Returns false when a transaction is already registered for this subscription; the
        /// existing one is never replaced.
        /// </summary>
        public bool StartTransaction(string subscriptionUniqueName, Transaction transaction)
        {
            lock (Transactions)
            {
                if (Transactions.ContainsKey(subscriptionUniqueName))
                    return false;
                Transactions[subscriptionUniqueName] = transaction;
                return true;
            }
        }

        /// <summary>
        /// Removes the registration only; it does not dispose the transaction.
        /// </summary>
        public void EndTransaction(string subscriptionUniqueName)
        {
            lock (Transactions)
            {
                Transactions.Remove(subscriptionUniqueName);
            }
        }
    }

    /// <summary>
    /// Matches notifiers so that proxies to the same remote object count as one entry, and a proxy
    /// is never equal to an in-process object.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    internal class NotificatableEqualityComparer: IEqualityComparer<INotificatable>
    {
        public static readonly NotificatableEqualityComparer Instance = new NotificatableEqualityComparer();

        #region IEqualityComparer<INotificatable> Members

        public bool Equals(INotificatable x, INotificatable y)
        {
            bool isXTransparentProxy = System.Runtime.Remoting.RemotingServices.IsTransparentProxy(x);
            if (isXTransparentProxy != System.Runtime.Remoting.RemotingServices.IsTransparentProxy(y))
            {
                return false;
            }

            if (isXTransparentProxy)
            {
                // Two proxies are equal when their object URIs match as strings; two null URIs
                // also compare equal.
                string xTransparentProxyUri = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)x);
                string yTransparentProxyUri = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)y);
                return xTransparentProxyUri == yTransparentProxyUri;
            }
            else
            {
                // On interface-typed operands == compares references, so in-process notifiers
                // match only when they are the same instance.
                return x == y;
            }
        }

        /// <summary>
        /// Consistent with Equals: proxies hash by URI (0 when the URI is null), in-process objects
        /// use their own GetHashCode.
        /// </summary>
        public int GetHashCode(INotificatable obj)
        {
            if (System.Runtime.Remoting.RemotingServices.IsTransparentProxy(obj))
            {
                string objTransparentProxyUri = System.Runtime.Remoting.RemotingServices.GetObjectUri((MarshalByRefObject)obj);

                return (objTransparentProxyUri == null)
                    ? 0
                    : objTransparentProxyUri.GetHashCode();
            }
            else
            {
                return obj.GetHashCode();
            }
        }

        #endregion //IEqualityComparer<INotificatable> Members
    }

    /// <summary>
    /// Runs notifier wake-ups on pool threads and merges overlapping requests. While one run is
    /// active, new calls only set a repeat flag, and the worker loops once more when it is set.
    /// In-process notifiers are called on the worker itself; proxies are called on a second pool
    /// item so slow remote calls do not hold up local ones.
    /// </summary>
    internal class NotificationConcentrator: IDisposable
    {
        /// <summary>
        /// True while a remote batch is in flight; a pass that finds it set skips its own remote
        /// notifiers entirely.
        /// </summary>
        private bool _SendingRemoteNotifications;
        private bool _SendingNotifications;
        private bool _ShouldRepeatSendingNotifications;

        /// <summary>
        /// A call that arrives during an active run does not use its dictionary or callback. The
        /// repeat pass runs again over the dictionary and callback captured by the call that
        /// started the run.
        /// </summary>
        public void Notify(Dictionary<INotificatable, NotificatableData> notificatables
            , EventHandler<NotificationCompletedEventArgs> notificationCompletedCallback)
        {
            #region Устанавливаем флаги и выходим если уже идет процесс отправки уведомлений
            lock (this)
            {
                if (_SendingNotifications) // has been started, another method call
                {
                    _ShouldRepeatSendingNotifications = true;
                    return;
                }

                _SendingNotifications = true;
                _ShouldRepeatSendingNotifications = false;
            }
            #endregion

            WaitCallback executeMethodDelegate =
                delegate(object state)
                {
                    try
                    {
                        // Отсюда выходим когда нужно
                        while (true)
                        {
                            #region Сбрасываем флаги и выходим если нужно
                            lock (this)
                            {
                                // Cleared at the top of each pass so only requests arriving during
                                // this pass trigger another one.
                                _ShouldRepeatSendingNotifications = false;
                            }
                            #endregion //Сбрасываем флаги и выходим если нужно

                            try
                            {
                                #region Отделяем Notificatable к которым делаем удаленный доступ (remoting).
                                List<KeyValuePair<INotificatable, NotificatableData>> remoteNotificatables = new List<KeyValuePair<INotificatable, NotificatableData>>();
                                {
                                    foreach (var pair in notificatables)
                                    {
                                        INotificatable key = pair.Key;
                                        if (RemotingServices.IsTransparentProxy(key))
                                        {
                                            remoteNotificatables.Add(pair);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                _Notify(new NotificationInfo(pair.Key, notificationCompletedCallback, pair.Value), key);
                                            }
                                            catch (Exception ex)
                                            {
                                                TraceSource.Instance.TraceError(ex.ToString());
                                            }
                                        }
                                    }
                                }
                                #endregion //Отделяем Notificatable к которым делаем удаленный доступ (remoting).

                                #region Начинаем работать с Notificatable к которым делаем удаленный доступ (remoting)
                                bool needProceessRemoteNotificatables = false;
                                {
                                    lock (this)
                                    {
                                        if (!_SendingRemoteNotifications)
                                        {
                                            // The flag is set only when there are remote
                                            // notifiers, so an empty remote list never blocks a
                                            // later pass.
                                            needProceessRemoteNotificatables = _SendingRemoteNotifications = (remoteNotificatables.Count != 0);
                                        }
                                    }
                                }

                                if (needProceessRemoteNotificatables)
                                {
                                    MonitoredThreadPoolLocalized.QueueUserWorkItem(
                                        delegate(object state2)
                                        {
                                            try
                                            {
                                                foreach (var pair in remoteNotificatables)
                                                {
                                                    INotificatable notificatable = pair.Key;

                                                    try
                                                    {
                                                        _Notify(new NotificationInfo(pair.Key, notificationCompletedCallback, pair.Value), notificatable);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        TraceSource.Instance.TraceError(ex.ToString());
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                TraceSource.Instance.TraceError(ex.ToString());
                                            }
                                            finally
                                            {
                                                // Released in finally so a failing remote batch
                                                // still lets later passes send remote notifications.
                                                lock (this)
                                                {
                                                    _SendingRemoteNotifications = false;
                                                }
                                            }
                                        }
                                        , "Events.NotificationRemoteNotificables");
                                }
                                #endregion //Начинаем работать с Notificatable к которым делаем удаленный доступ (remoting)

                            }
                            catch (Exception ex)
                            {
                                TraceSource.Instance.TraceError(ex.ToString());
                            }

                            #region Сбрасываем флаги и выходим если нужно
                            // Checked and exited under the same lock that Notify uses, so a
                            // request either sets the flag before this check and gets a repeat, or
                            // starts a new worker after _SendingNotifications is cleared.
                            lock (this)
                            {
                                if (_ShouldRepeatSendingNotifications == false)
                                {
                                    return;
                                }
                            }
                            #endregion //Сбрасываем флаги и выходим если нужно
                        }
                    }
                    finally
                    {
                        #region Сбрасываем флаги
                        lock (this)
                        {
                            _SendingNotifications = false;
                        }
                        #endregion //Сбрасываем флаги
                    }
                };

            MonitoredThreadPoolLocalized.QueueUserWorkItem(executeMethodDelegate, "Events.NotificationConcentrator");
        }//public void Notify()
        /// <summary>
        /// Calls OnNewEvent and reports the outcome through the callback: Error with the exception
        /// when the call throws, NoError otherwise. An exception thrown by the NoError callback
        /// reaches the caller, which traces it.
        /// </summary>
        private void _Notify(NotificationInfo notificationInfo, INotificatable notificatable)
        {
            bool result;
            try
            {
                notificatable.OnNewEvent();
                result = true;
            }
            catch (Exception ex)
            {
                if (notificationInfo.NotificationCompletedEventHandler != null)
                    notificationInfo.NotificationCompletedEventHandler(this, new NotificationCompletedEventArgs(notificatable, notificationInfo.Data, NotificationCompletionStatus.Error, ex));
                result = false;
            }
            if (result && notificationInfo.NotificationCompletedEventHandler != null)
                notificationInfo.NotificationCompletedEventHandler(this, new NotificationCompletedEventArgs(notificatable, notificationInfo.Data, NotificationCompletionStatus.NoError, null));
        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// Outcome of one delivery, passed to the completion callback with the notifier, its
        /// registration data and any exception.
        /// </summary>
        public class NotificationCompletedEventArgs: EventArgs
        {
            public readonly INotificatable Notificatable;
            public readonly NotificatableData Data;
            public readonly NotificationCompletionStatus CompletionStatus;
            public readonly Exception Exception;

            public NotificationCompletedEventArgs(INotificatable notificatable,
                    NotificatableData notificatableData,
                    NotificationCompletionStatus completionStatus,
                    Exception exception)
            {
                this.Notificatable = notificatable;
                this.Data = notificatableData;
                this.CompletionStatus = completionStatus;
                this.Exception = exception;
            }
        }

        /// <summary>
        /// Bundles a notifier with its registration data and completion callback; the subscription
        /// name is copied from the data at construction.
        /// </summary>
        private class NotificationInfo
        {
            public readonly INotificatable Notificatable;
            public readonly NotificatableData Data;
            public readonly EventHandler<NotificationCompletedEventArgs> NotificationCompletedEventHandler;
            public readonly string SubscriptionName;

            public NotificationInfo(INotificatable notificatable,
                    EventHandler<NotificationCompletedEventArgs> notificationCompletedEventHandler,
                    NotificatableData notificatableData)
            {
                this.Notificatable = notificatable;
                this.NotificationCompletedEventHandler = notificationCompletedEventHandler;
                this.SubscriptionName = notificatableData.SubcriptionName;
                this.Data = notificatableData;
            }

            /// <summary>
            /// Returns the subscription name and the notifier's hash code in quotes.
            /// </summary>
            public override string ToString()
            {
                string notificatableUri = null;
                if (RemotingServices.IsTransparentProxy(Notificatable))
                {
                    MarshalByRefObject mbro = Notificatable as MarshalByRefObject;
                    if (mbro != null)
                    {
                        notificatableUri = RemotingServices.GetObjectUri(mbro);
                    }

                    if (String.IsNullOrEmpty(notificatableUri))
                    {
                        notificatableUri = "UNKNOWN";
                    }
                }
                else
                {
                    notificatableUri = "LOCAL_IN_PROCESS";
                }

                return String.Format("\"{0}\"; Notificatable=\"{1}\"", SubscriptionName, Notificatable.GetHashCode());
            }
        }

        public enum NotificationCompletionStatus
        {
            NoError = 0,
            Error = 1,
        }
    }
}
