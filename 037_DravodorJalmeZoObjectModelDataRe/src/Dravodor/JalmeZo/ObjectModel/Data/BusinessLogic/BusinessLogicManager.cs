using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SerialRoutes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign;
using Dravodor.JalmeZo.Cryptography.Inter;


namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic {
    /// <summary>
    /// Определяет менеджера бизнес логики.
    /// </summary>
    internal class BusinessLogicManager : TemplateLibrary.DisposableMarshalByRefObject, IBusinessLogicManager {
        #region Fields.

        /// <summary>
        /// Определяет сессию.
        /// </summary>
        private JalmeZoSession _Session;

        /// <summary>
        /// Определяет менеджер настроек типов документов.
        /// </summary>
        private FieldSettingsManager _FieldSettingsManager;

        /// <summary>
        /// Определяет менеджер настроек контейнера журнала документов.
        /// </summary>
        private FieldSettingsManagerEx _FieldSettingsManagerEx;

        /// <summary>
        /// Определяет, инициализирована ли сборщик статистики работы пользователя.
        /// </summary>
        private bool _IsWorkStatisticsInitialized;

        /// <summary>
        /// Определяет сборщик статистики работы пользователя.
        /// </summary>
        private IWorkStatisticsCollector _WorkStatisticsCollector;
        #endregion


        #region Constructors.
        /// <summary>
        /// Определяет конструктор.
        /// </summary>
        /// <param name="session"></param>
        public BusinessLogicManager(JalmeZoSession session) {
            // The session is kept so that it can be passed later to the container settings
            // manager, the statistics collector and each signature manager.
            _Session = session;
        }
        #endregion


        #region IBusinessLogicManager Members.

        /// <summary>
        /// Получает менеджер настроек типа документов.
        /// </summary>
        public DocumentType.FieldSettings.IManager DocumentTypeFieldSettingsManager {
            get {
                // The manager is created on first access and then reused for the life of this
                // object. There is no locking, so two threads arriving first together may each
                // create one.
                if (_FieldSettingsManager == null) {
                    _FieldSettingsManager = new FieldSettingsManager();
                }
                return _FieldSettingsManager;
            }
        }


        /// <summary>
        /// Получает менеджер настроек контейнера.
        /// </summary>
        public DocumentType.FieldSettings.IManager ContainerViewFieldSettingsManager {
            get {
                // The manager is created lazily on first access and bound to the session given to
                // the constructor.
                if (_FieldSettingsManagerEx == null) {
                    _FieldSettingsManagerEx = new FieldSettingsManagerEx(_Session);
                }
                return _FieldSettingsManagerEx;
            }
        }


        /// <summary>
        /// Получает сборщик статистики работы пользователя.
        /// </summary>
        public WorkStatistics.IWorkStatisticsCollector WorkStatisticsCollector {
            get {
                // The flag is set before the try block, so loading is attempted only once. If
                // loading fails or no type matches, this getter keeps returning null and never
                // retries.
                if (!_IsWorkStatisticsInitialized) {
                    _IsWorkStatisticsInitialized = true;
                    try {
                        // The collector assembly is looked for next to the executable of the
                        // current process, not next to this assembly.
                        string path = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                        path = Path.Combine(path, "Dravodor.JalmeZo.IdleTracker.dll");
                        Assembly assembly = Assembly.LoadFrom(path);
                        Type[] types = assembly.GetExportedTypes();
                        for (int i = 0; i < types.Length; i++) {
                            // Types are matched by interface name only, not by the full type name.
                            // The first exported type that matches wins, and the rest are ignored.
                            if (types[i].GetInterface("IWorkStatisticsCollector") == null) {
                                continue;
                            }
                            // The type must have a constructor that takes the session as its only
                            // argument. Otherwise the exception is swallowed and the collector
                            // stays null.
                            _WorkStatisticsCollector = (IWorkStatisticsCollector)assembly.CreateInstance(types[i].FullName, true, BindingFlags.Default, null, new object[] { _Session }, null, null);
                            break;
                        }
                    }
                    catch { }
                }
                // This can be null. Callers must check it before use.
                return _WorkStatisticsCollector;
            }
        }


        /// <summary>
        /// Создает помощник для создания нового серийного маршрута.
        /// </summary>
        /// <param name="documentObject">Объект документа.</param>
        /// <param name="routeManager">Менеджер маршрутов.</param>
        /// <returns>Помощник создания серийных маршрутов.</returns>
        public Routes.ISerialRoutesCreationHelper CreateSerialRoutesCreationHelper(Data.IObjectHolder documentObject, ObjectModel.Data.ExternalModules.InterfaceHolder<IRouteManager> routeManager) {
            // A new helper is created on every call, and nothing is cached here.
            return new SerialRoutesCreationHelper(documentObject, routeManager);
        }


        /// <summary>
        /// Получает менеджер цифровой подписи.
        /// </summary>
        public DigitalSignature.IManager DigitalSignatureManager {
            get {
                // Each read returns a new manager. Callers that want one shared instance must hold
                // on to it themselves.
                Manager manager = new Manager(_Session);
                return manager;
            }
        }
        #endregion


        #region Methods.
        /// <summary>
        /// Не позволяет реализации управлять временем своего жизненного цикла.
        /// Устанавливает для жизненного цикла ограничений нет.
        /// Возвращает значение null.
        /// </summary>
        /// <returns>Всегда возвращается значение null.</returns>
        public override object InitializeLifetimeService() {
            // Returning null gives an infinite .NET remoting lease, so the proxy never expires
            // while clients hold it.
            return null;
        }
        #endregion
    }
}
