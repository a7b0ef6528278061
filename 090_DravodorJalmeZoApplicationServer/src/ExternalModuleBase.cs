namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.Remoting;

    using Ch.Elca.Iiop.Idl;
    using Dravodor.TemplateLibrary;
    using Dravodor.JalmeZo.ApplicationServer.Implementation;

    /// <summary>
    /// <para>Представляет модуль расширения интерфейса JalmeZo.</para>
    /// </summary>
    [SupportedInterface(typeof(EXT.IExternalModule))]
    public abstract class ExternalModuleBase : Pingable, EXT.IExternalModule, IDisposable {
        #region Методы
        /// <summary>
        /// <para>Создает новый экземпляр внутренней сессии расширения.</para>
        /// </summary>
        /// <param name="internalSession">Внутренняя сессия.</param>
        /// <param name="locationString">Строка окружения системы.</param>
        /// <returns>Внутренняя сессия расширения.</returns>
        protected abstract ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString);
        #endregion // Методы

        #region Атрибуты
        /// <summary>
        /// Assigned once per instance in the constructor and never changed, so two module
        /// instances, even in one process, report different identifiers.
        /// </summary>
        private string _UniqueInstanceIdentifier;
        /// <summary>
        /// <para>Словарь серверных сессий для всех активных сессий клиентов.</para>
        /// </summary>
        private Dictionary<String, ServerSessionBase> _ServerSessions;
        #endregion // Атрибуты

        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="traceSource">Ведущий журнал</param>
        /// <param name="uri">URI конечной точки объекта</param>
        protected ExternalModuleBase(TraceSource traceSource, string uri)
            : base(traceSource) {
            _UniqueInstanceIdentifier = Guid.NewGuid().ToString();
            _ServerSessions = new Dictionary<String, ServerSessionBase>();
            // With a null uri the object is not published under a well-known name here, but
            // Dispose(true) still calls RemotingServices.Disconnect on it.
            if (uri != null) {
                RemotingServices.Marshal(this, uri);
            }
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~ExternalModuleBase() {
            // Позаботимся о нетипизированных ресурсах
            Dispose(false);
        }

        /// <summary>
        /// <para>Данный метод следует переопределить для использования отличной от вечной 
        /// (время жизни которой равно времени жизни запланированного процесса) стратегии
        /// продления и окончания.</para>
        /// </summary>
        /// <returns>
        /// Объект System.Runtime.Remoting.Lifetime.ILease, управляющий временем жизни
        /// данной службы. Если текущее значение null, для данного экземпляра службы
        /// устанавливается бесконечный срок действия.
        /// </returns>
        public override Object InitializeLifetimeService() {
            // Вечная стратегия окончания
            return null;
        }
        #endregion // Конструкторы

        #region Свойства
        /// <summary>
        /// <para>Уникальный идентификатор данного экземпляра.</para>
        /// </summary>
        public string UniqueInstanceIdentifier {
            get {
                using (new ExecutionTimeTrace("ExternalModule.UniqueInstanceIdentifier")) {
                    return _UniqueInstanceIdentifier;
                }
            }
        }
        #endregion // Свойства

        #region Методы

        /// <summary>
        /// <para>Удаленный вызов - получение произвольного интерфейса сервера</para>
        /// </summary>
        /// <param name="userSession">Сессия внешнего интерфейса JalmeZo</param>
        /// <param name="interfaceName">Имя интерфейса</param>
        /// <param name="externalModuleLocationString">Строка окружения внешнего модуля JalmeZo.</param>
        /// <returns>Интерфейс сервера</returns>
        public MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName, string externalModuleLocationString) {
            using (new ExecutionTimeTrace("ExternalModule.GetInterface")) {
                // Выясняем серверную сессию для данной пользовательской
                ServerSessionBase serverSession;
                // Sessions are found by location string, not by user session; only a string passed
                // to Start and not yet stopped is accepted, otherwise ArgumentException.
                lock (this) {
                    if (!_ServerSessions.TryGetValue(externalModuleLocationString, out serverSession))
                        throw new ArgumentException("ExternalModuleLocationString");
                }

                return serverSession.GetInterface(userSession, interfaceName);
            }
        }

        /// <summary>
        /// <para>Односторонний удаленный вызов - Деактивация модуля расширения.</para>
        /// </summary>
        /// <param name="InternalSession">Сессия.</param>
        /// <param name="LocationString">Строка окружения модуля расширения.</param>
        public void OnewayStop(FD.IUserSession InternalSession, String LocationString) {
            using (new ExecutionTimeTrace("ExternalModule.OnewayStop")) {
                // Same rules as _Stop: an unknown location string throws
                // InvalidOperationException.
                _Stop(InternalSession, LocationString);
            }
        }

        /// <summary>
        /// <para>Удаленный вызов - Запуск сессии</para>
        /// </summary>
        /// <param name="internalSession">Внутреняя сессия</param>
        /// <param name="locationString">Строка окружения сессии</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Start(FD.IUserSession internalSession, String locationString) {
            using (new ExecutionTimeTrace("ExternalModule.Start")) {
                // A second Start with the same location string replaces the entry; the replaced
                // session is not disposed here.
                _ServerSessions[locationString] = CreateServerSession(internalSession, locationString);
            }
        }

        /// <summary>
        /// Удаленный вызов - Окончание сессии
        /// </summary>
        /// <param name="internalSession">Внутреняя сессия</param>
        /// <param name="locationString">Строка окружения сессии</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void _Stop(FD.IUserSession internalSession, String locationString) {
            using (new ExecutionTimeTrace("ExternalModule._Stop")) {
                ServerSessionBase serverSession;
                // An unknown location string and a null entry both throw
                // InvalidOperationException, so a second stop for the same string fails.
                if (!_ServerSessions.TryGetValue(locationString, out serverSession))
                    throw new System.InvalidOperationException();
                if (serverSession == null)
                    throw new System.InvalidOperationException();

                // Removed before Dispose, so if the session's Dispose throws, the entry is already
                // gone.
                _ServerSessions.Remove(locationString);
                ((IDisposable)serverSession).Dispose();
            }
        }

        // Зачищает активные подключения к серверу (используется при остановке модуля)
        private void _DisconnectFromServers(Boolean throwObjectDisposedExceptions) {
            // The trace source may already be disposed when this runs; ObjectDisposedException is
            // swallowed unless the flag is set, and Dispose(true) passes true.
            try {
                if (DiagnosticsTraceSource != null)
                    DiagnosticsTraceSource.TraceEvent(TraceEventType.Verbose, 0,
                        Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Resource.ServerDisconnection);
            } catch (ObjectDisposedException) {
                if (throwObjectDisposedExceptions)
                    throw;
            }

            List<ServerSessionBase> serversessions;
            // lock(this) takes the same monitor as the Synchronized Start and _Stop. Copying the
            // values lets _Stop remove entries while DisconnectFromServer runs without the monitor
            // held.
            lock (this) {
                serversessions = new List<ServerSessionBase>(_ServerSessions.Count);

                foreach (KeyValuePair<String, ServerSessionBase> pair in _ServerSessions) {
                    serversessions.Add(pair.Value);
                }
            }


            // Разрываем связи со всеми известными серверными сессиями
            foreach (ServerSessionBase serversession in serversessions) {
                // A failure in one session is ignored so the remaining sessions are still asked to
                // disconnect.
                try {
                    serversession.DisconnectFromServer();
                } catch {
                }
            }


            // Number of one-second waits, so _ServerSessions gets up to about 5 seconds to empty.
            // Entries leave only through _Stop.
            const Int32 Timeout = 5; // пять секунд

            for (Int32 c = 0; c < Timeout; ++c) {
                lock (this) {
                    // The monitor is released before sleeping so _Stop can take it and remove
                    // entries.
                    if (_ServerSessions.Count == 0) { // если активных сессий не осталось
                        try {
                            if (DiagnosticsTraceSource != null)
                                DiagnosticsTraceSource.TraceEvent(TraceEventType.Verbose, 0,
                                    "ОК");
                        } catch (ObjectDisposedException) {
                            if (throwObjectDisposedExceptions)
                                throw;
                        }
                        return; // выходим из метода сразу
                    }
                }

                // В противном случае ждем
                System.Threading.Thread.Sleep(1000); // 1 секунда
            }

            // Timeout reached: remaining sessions stay in the dictionary and are neither disposed
            // nor removed here.
            try {
                if (DiagnosticsTraceSource != null)
                    DiagnosticsTraceSource.TraceEvent(TraceEventType.Verbose, 0,
                        Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Resource.WaitingTimeEndsConnestionsBreakOff);
            } catch (ObjectDisposedException) {
                if (throwObjectDisposedExceptions)
                    throw;
            }
        }

        /// <summary>
        /// The finalizer path (disposing false) does nothing. Sessions are waited on before
        /// RemotingServices.Disconnect, so remote stop calls can still reach this object during the
        /// wait.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                _DisconnectFromServers(disposing);

                RemotingServices.Disconnect(this);
            }
        }
        #endregion // Методы

        #region IDisposable Members

        /// <summary>
        /// <para>Освобождает все ресурсы, используемые данным объектом. Чтобы определить собственную 
        /// логику, освобождающую ресурсы, переопределите метод Dispose (bool). Не переопределяйте этот метод.
        /// </para>
        /// </summary>
        public void Dispose() {
            // Позаботимся о типизированных и нетипизированных ресурсах
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
