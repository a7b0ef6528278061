namespace Dravodor.JalmeZo.ApplicationServer.Events {
    using FUIS.Localization;
    using System;
    using System.Collections.Generic;
    using Conv = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using TL = Dravodor.TemplateLibrary;

    /// <summary>
    /// Менеджер сообщений.
    /// </summary>
    internal class Manager : TL.DisposableMarshalByRefObject, IManager, IEventManagerInternal, IEventManagerMarks {
        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        DS.OID _UserID;

        /// <summary>
        /// Контроллер, через который осуществляется доступ к
        /// остальным компонентам подсистемы управления событиями.
        /// </summary>
        IEventsController _Controller;

        /// <summary>
        /// Признак необходимости генерации событий.
        /// </summary>
        bool _GenerateEvents = true;

        /// <summary>
        /// Список контекстов, активной отметки.
        /// </summary>
        Dictionary<string, object> _ContextMarker = new Dictionary<string, object>();

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="userID">Идентификатор пользователя.</param>
        /// <param name="controller">Контроллер подсистемы управления событиями.</param>
        public Manager(DS.OID userID, IEventsController controller) {
            // The user ID is stored without a null check. The GenerateEvents setter compares it
            // against the administrator OID, so a user ID that does not match only causes that
            // setter to deny access.
            _UserID = userID;
            // A null controller is rejected here. Every other member forwards to _Controller
            // without checking it again.
            _Controller = controller ?? throw new ArgumentNullException("controller");
        }

        /// <summary>
        /// Проверим необходимость генерации событий.
        /// </summary>
        /// <param name="manager">Менеджер сообщений.</param>
        /// <returns>Признак того, нужна ли генерировать сообшения.</returns>
        public static bool NeedGenerateEvents(IManager manager) {
            // A null manager counts as "do not generate". Callers holding no manager therefore
            // skip event generation instead of throwing.
            return manager != null && manager.GenerateEvents;
        }

        /// <summary>
        /// Признак необходимости генерации событий.
        /// </summary>
        public bool GenerateEvents {
            get {
                return _GenerateEvents;
            }
            set {
                // Only the administrator user may switch event generation on or off. Reading the
                // flag is open to everyone, and it starts as true.
                if(!Conv.OID.Equals(AC.Schema.Objects.AdministratorUserOID, _UserID)) {
                    throw new DS.AccessDenied();
                }
                _GenerateEvents = value;
            }
        }

        /// <summary>
        /// Проверка существования подписчика с заданным уникальным именем.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписчика.</param>
        /// <returns>Если true - подписчик с заданным таким именем существует,
        /// если false - такого подписчика нет в системе.</returns>
        public bool IsSubscriptionExist(string subscriptionUniqueName) {
            return _Controller.IsSubscriptionExist(subscriptionUniqueName);
        }

        /// <summary>
        /// Начало транзакции по получению сообщений по заданной подпиской.
        /// Транзакция заканчивается либо путем вызова метода ITransaction.Commit() для подтверждения транзакции,
        /// либо вызовом ITransaction.Rollback() для возврата прочитанных сообщений в очередь.
        /// К одному моменту времени может быть открыта только одна транзакция для работы с одной подпиской.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <returns>Транзакция для работы с сообщениями.</returns>
        public Dravodor.JalmeZo.ApplicationServer.ITransaction BeginTransaction(string subscriptionUniqueName) {
            // The Transaction constructor registers itself with the controller and throws
            // InvalidOperationException if a transaction is already open for this subscription. A
            // second BeginTransaction on the same name fails until the first one commits, rolls
            // back or is disposed.
            return new Transaction(_Controller, subscriptionUniqueName);
        }

        /// <summary>
        /// Создание подписки на события.
        /// IEventManager.SubscribeOnEvents(subscriptionUniqueName, true, eventsToSubscribe).
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="eventLifeTime">Время жизни сообщения в очереди подписки.
        /// По истечении этого времени сообщений автоматически удаляется из очереди подписки.</param>
        /// <param name="subscriptionLifeTime">Время жизни подписки. Если в течение этого
        /// времени не производилась никакая операция над подпиской, то подписка считается
        /// брошенной я автоматически уничтожаться.</param>
        /// <param name="lifetimePolicy">lifetimePolicy</param>
        /// <param name="eventsToSubscribe">Список типов сообщений на которые подписывается.</param>
        public void SubscribeOnEvents(string subscriptionUniqueName, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.Events.EventTypeEnum[] eventsToSubscribe) {
            // This overload always creates a public subscription by passing publicSubscribe as
            // true.
            SubscribeOnEvents(subscriptionUniqueName, true, eventLifeTime, subscriptionLifeTime, lifetimePolicy, eventsToSubscribe);
        }

        /// <summary>
        /// Создание подписки на события.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="publicSubscribe">publicSubscribe</param>
        /// <param name="eventLifeTime">Время жизни сообщения в очереди подписки.
        /// По истечении этого времени сообщений автоматически удаляется из очереди подписки.</param>
        /// <param name="subscriptionLifeTime">Время жизни подписки. Если в течение этого
        /// времени не производилась никакая операция над подпиской, то подписка считается
        /// брошенной я автоматически уничтожаться.</param>
        /// <param name="lifetimePolicy">lifetimePolicy</param>
        /// <param name="eventsToSubscribe">Список типов сообщений на которые подписывается.</param>
        public void SubscribeOnEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.Events.EventTypeEnum[] eventsToSubscribe) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            // An event must not be able to outlive its subscription. Equal lifetimes are allowed,
            // for example 10 minutes and 10 minutes, but 11 minutes against 10 is rejected.
            if(eventLifeTime > subscriptionLifeTime) {
                throw new ArgumentException("eventLifeTime > subscriptionLifeTime", "eventLifeTime");
            }

            // Only the name and the two lifetimes are checked here. A null or empty
            // eventsToSubscribe array, and a name that already exists, are passed on to the
            // controller as they are.
            _Controller.SubscribeOnEvents(subscriptionUniqueName, publicSubscribe, eventLifeTime, subscriptionLifeTime, lifetimePolicy, eventsToSubscribe);
        }

        /// <summary>
        /// Создание подписки на события объектов.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписчика на сообщения.</param>
        /// <param name="eventLifeTime">Время жизни события в очереди.</param>
        /// <param name="subscriptionLifeTime">Время жизни подписки.</param>
        /// <param name="lifetimePolicy">Политика времени жизни подписки.</param>
        /// <param name="objectEventsToSubscribe">События объектов, на которые подписывается подписчик.</param>
        public void SubscribeOnObjectEvents(string subscriptionUniqueName, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe) {
            // This overload always creates a public object-event subscription by passing
            // publicSubscribe as true.
            SubscribeOnObjectEvents(subscriptionUniqueName, true, eventLifeTime, subscriptionLifeTime, lifetimePolicy, objectEventsToSubscribe);
        }

        /// <summary>
        /// Создание подписки на события объектов.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписчика на сообщения.</param>
        /// <param name="publicSubscribe">publicSubscribe</param>
        /// <param name="eventLifeTime">Время жизни события в очереди.</param>
        /// <param name="subscriptionLifeTime">Время жизни подписки.</param>
        /// <param name="lifetimePolicy">Политика времени жизни подписки.</param>
        /// <param name="objectEventsToSubscribe">События объектов, на которые подписывается подписчик.</param>
        public void SubscribeOnObjectEvents(string subscriptionUniqueName, bool publicSubscribe, TimeSpan eventLifeTime, TimeSpan subscriptionLifeTime, SubscriptionLifetimePolicy lifetimePolicy, params DS.IAdviseManager_package.AdviseInfo[] objectEventsToSubscribe) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            // The same lifetime rule as for system events applies here. This throw names no
            // parameter, unlike the overload for event types.
            if(eventLifeTime > subscriptionLifeTime) {
                throw new ArgumentException("eventLifeTime > subscriptionLifeTime");
            }

            // A null or empty objectEventsToSubscribe array is passed on to the controller
            // unchecked.
            _Controller.SubscribeOnObjectEvents(subscriptionUniqueName, publicSubscribe, eventLifeTime, subscriptionLifeTime, lifetimePolicy, objectEventsToSubscribe);

        }

        /// <summary>
        /// Разрушение подписки.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписчика на сообщения.</param>
        public void UnsubscribeFromEvents(string subscriptionUniqueName) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            _Controller.Unsubscribe(subscriptionUniqueName);
        }

        /// <summary>
        /// Получение Server Push уведомлений на новые сообщения.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="eventNotifier">Клиентский объект оповещения о событиях.</param>
        public void NotifyOnNewEvents(string subscriptionUniqueName, INotificatable eventNotifier) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            // Only the subscription name is checked. eventNotifier may be null by the time it
            // reaches the controller.
            _Controller.Notify(subscriptionUniqueName, eventNotifier);
        }

        /// <summary>
        /// Прекращение Server Push уведомлений на новые сообщения.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="eventNotifier">Клиентский объект оповещения о событиях.</param>
        public void RemoveNotificationOnNewEvents(string subscriptionUniqueName, INotificatable eventNotifier) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            _Controller.RemoveNotification(subscriptionUniqueName, eventNotifier);
        }

        /// <summary>
        /// Уведомление сервера о том, что клиент еще работает.
        /// </summary>
        /// <param name="eventNotifier">eventNotifier</param>
        public void NotifyClientAlive(INotificatable eventNotifier) {
            // The notifier is forwarded without any checks and without a subscription name.
            // Liveness is tracked per notifier object, not per subscription.
            _Controller.NotifyClientAlive(eventNotifier);
        }

        /// <summary>
        /// Получение числа сообщений из очереди подписчика без удаления этих сообщений из очереди.
        /// Не поддерживается.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="maxEvents">Максимальное число событий, которые необходимо получить из очереди.</param>
        /// <returns>Список событий.</returns>
        [Obsolete]
        public DS.Events._Event[] PeekEvents(string subscriptionUniqueName, int maxEvents) {
            // This overload always throws. Callers must use the overload that takes a start date
            // instead.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Получение числа сообщений из очереди подписчика, начиная с определенной даты,
        /// без удаления этих сообщений из очереди.
        /// Все события сообщений возвращаются в порядке их размещения в очереди подписки.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="maxEvents">Максимальное число событий, которые необходимо получить из очереди.</param>
        /// <param name="fromDate">Дата с которой получаются события.</param>
        /// <returns>Список событий.</returns>
        public DS.Events._Event[] PeekEvents(string subscriptionUniqueName, int maxEvents, ref DateTime fromDate) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            // Zero is accepted and passed on to the controller, so only negative counts are
            // rejected.
            if(maxEvents < 0) {
                // The single string argument is the parameter-name slot of
                // ArgumentOutOfRangeException, so the text "maxEvents < 0" ends up as ParamName.
                throw new ArgumentOutOfRangeException("maxEvents < 0");
            }

            // fromDate is passed by reference, so the controller can move it forward. A caller can
            // feed the returned value into the next call to continue paging from where the last
            // peek stopped.
            return _Controller.PeekEvents(subscriptionUniqueName, maxEvents, ref fromDate);

        }

        /// <summary>
        /// Получение числа сообщений и их удаление из очереди подписчика.
        /// Все события сообщений возвращаются в порядке их размещения в очереди подписки.
        /// </summary>
        /// <param name="subscriptionUniqueName">Уникальное имя подписки.</param>
        /// <param name="maxEvents">Максимальное число событий, которые необходимо получить из очереди.</param>
        /// <returns>Список событий.</returns>
        public DS.Events._Event[] ReceiveEvents(string subscriptionUniqueName, int maxEvents) {
            // Проверка входных параметров.
            if(subscriptionUniqueName == null) {
                throw new ArgumentNullException("subscriptionUniqueName");
            }

            // A negative count is reported as a plain ArgumentException here, not as
            // ArgumentOutOfRangeException as in PeekEvents.
            if(maxEvents < 0) {
                throw new ArgumentException("maxEvents < 0");
            }

            // Received events are meant to be removed from the subscription queue. If a
            // transaction is open, they can be returned to the queue through its Rollback.
            return _Controller.ReceiveEvents(subscriptionUniqueName, maxEvents);
        }

        /// <summary>
        /// Маркировка некоторых событий, для последующей выборки.
        /// </summary>
        /// <param name="contexts">Уникальный идентификатор текущей бизнес-операции.</param>
        public void MarkEvents(params string[] contexts) {
            // Проверка входных параметров.
            if(contexts == null) {
                throw new ArgumentNullException("contexts");
            }

            // Marking, unmarking and reading the markers all lock the same dictionary. The set can
            // therefore be changed from several remoting calls at once.
            lock(_ContextMarker) {
                // The contexts are stored as dictionary keys, so marking the same context twice
                // leaves a single entry. An empty array changes nothing.
                TL.Sets.FillDictionary(_ContextMarker, contexts);
            }
        }

        /// <summary>
        /// Снять отметки с маркированных событий
        /// </summary>
        /// <param name="contexts">Контексты, с которых надо снять отметку.</param>
        public void UnMarkEvents(params string[] contexts) {
            // Проверка входных параметров.
            if(contexts == null) {
                throw new ArgumentNullException("contexts");
            }
            lock(_ContextMarker) {
                for(int i = 0; i < contexts.Length; i++) {
                    // Removing a context that was never marked is silently ignored, because
                    // Dictionary.Remove simply returns false.
                    _ContextMarker.Remove(contexts[i]);
                }
            }
        }

        /// <summary>
        /// Создать маркор событий.
        /// </summary>
        /// <returns>Маркор.</returns>
        public IEventsMarker CreateEventsMarker(params string[] contexts) {
            // The marker receives this manager and the contexts. Its marking and unmarking go
            // through the members of this manager.
            return new EventsMarker(this, contexts);
        }

        /// <summary>
        /// Получить список маркируемых контекстов.
        /// </summary>
        public string[] ContextMarker {
            get {
                lock(_ContextMarker) {
                    // A key array is built while the lock is held, so callers get a snapshot that
                    // later marks or unmarks do not change.
                    return TL.Sets.GetKeyArray(_ContextMarker);
                }
            }
        }

        /// <summary>
        /// Освобождает все управляемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
    }
}
