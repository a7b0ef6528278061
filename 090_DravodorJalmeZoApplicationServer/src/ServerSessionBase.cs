namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
    using System;

    using Dravodor.TemplateLibrary.IO;

    /// <summary>
    /// <para>Представляет серверную сессию, создаваемую при подключении
    /// к серверу JalmeZo внешней пользовательской сессии.</para>
    /// </summary>
    public abstract class ServerSessionBase : IDisposable {
        #region Атрибуты
        private FD.IUserSession _InternalUserSession;
        private string _ExternalModuleLocationString;
        #endregion // Атрибуты

        /// <summary>
        /// A client folder with this name, case-insensitive, is copied for both "Admin" and
        /// "Client".
        /// </summary>
        private const string _AnyClientDir = "Any";
        /// <summary>
        /// A platform folder with this name, case-insensitive, is copied for both "x86" and "x64".
        /// </summary>
        private const string _AnyCPUDir = "AnyCPU";

        #region Свойства
        /// <summary>
        /// <para>Внутренняя сессия.</para>
        /// </summary>
        public FD.IUserSession InternalUserSession {
            get {
                return _InternalUserSession; }
        }

        /// <summary>
        /// <para>Строка окружения модуля внешней программы.</para>
        /// </summary>
        public string ExternalModuleLocationString {
            get {
                return _ExternalModuleLocationString; }
        }
        #endregion // Свойства

        #region Конструкторы
        /// <summary>
        /// <para>Создает и инициализирует новый экземпляр класса.</para>
        /// </summary>
        /// <param name="internalUserSession">Внутренняя сессия.</param>
        /// <param name="externalModuleLocationString">Строка окружения модуля внешней программы.</param>
        protected ServerSessionBase(FD.IUserSession internalUserSession, string externalModuleLocationString) {
            _InternalUserSession = internalUserSession;
            _ExternalModuleLocationString = externalModuleLocationString;
        }
        #endregion // Конструкторы

        #region Методы

        /// <summary>
        /// Копирует плагины на сторону сервера.
        /// </summary>
        protected virtual void _CopyPlugins(Type typeOfServerSession)
        {
            // Вычисляем пути назначения и источника
            ISession session = (ISession)_InternalUserSession;
            // Source is <assembly folder of the given type>\Plugins\<platform>\<client>\<action>.
            // Target is <InstanceFolderPathInAllUsers>\Plugins\<platform>\<client>\<action>.
            // AnyCPU\Any yields four copies: x86 and x64, each with Admin and Client.
            string moduleDirectory = System.IO.Path.GetDirectoryName(typeOfServerSession.Assembly.Location);
            // _InternalUserSession must also implement ISession; otherwise the cast above throws
            // InvalidCastException.
            string InstanceFolderPathInAllUsers = session.ServerSettings.InstanceFolderPathInAllUsers;
            string pluginsDestDirectory = System.IO.Path.Combine(InstanceFolderPathInAllUsers, "Plugins");
            string platformSourceDirectory = System.IO.Path.Combine(moduleDirectory, "Plugins");

            // Перечисляем платформы
            if (!System.IO.Directory.Exists(platformSourceDirectory))
                return;
            string[] platforms = System.IO.Directory.GetDirectories(platformSourceDirectory);
            if (platforms == null || platforms.Length == 0)
                return;

            // Для каждой платформы выполняем копирование поддиректорий клиентов
            string currentModuleDirName = new System.IO.DirectoryInfo(moduleDirectory).Name;

            System.Diagnostics.Trace.TraceInformation("Copying plugins from module dir \"{0}\"", currentModuleDirName);
            foreach(string platformSourcePath in platforms)
            {
                string platformName = System.IO.Path.GetFileName(platformSourcePath);
                if (String.Compare(platformName, _AnyCPUDir, true) == 0)
                {
                    this._CopyPlatform(platformSourcePath, pluginsDestDirectory, "x86");
                    this._CopyPlatform(platformSourcePath, pluginsDestDirectory, "x64");
                }
                else
                    this._CopyPlatform(platformSourcePath, pluginsDestDirectory, platformName);
            }
        }

        /// <summary>
        /// Копирует плагины для одной платформы из директории модуля в директорию, используемую сервером.
        /// </summary>
        /// <param name="sourcePath">Исходная директория платформы.</param>
        /// <param name="destinationPath">Директория плагинов сервера.</param>
        /// <param name="platformName">Имя платформы.</param>
        protected void _CopyPlatform(string sourcePath, string destinationPath, string platformName)
        {
            // Создаём директорию назначения, если её нет
            string clientDestDirectory = System.IO.Path.Combine(destinationPath, platformName);
            // The platform folder is created even when the source has no client folders.
            if (!System.IO.Directory.Exists(clientDestDirectory))
                System.IO.Directory.CreateDirectory(clientDestDirectory);

            // Перечисляем клиентов
            string[] clients = System.IO.Directory.GetDirectories(sourcePath);
            if (clients == null || clients.Length == 0)
                return;

            // Копируем файлы для каждого клиента
            foreach (string clientName in clients)
            {
                if (String.Compare(System.IO.Path.GetFileName(clientName), _AnyClientDir, true) == 0)
                {
                    this._CopyPlugin(clientName, clientDestDirectory, "Admin");
                    this._CopyPlugin(clientName, clientDestDirectory, "Client");
                }
                else
                    this._CopyPlugin(clientName, clientDestDirectory, System.IO.Path.GetFileName(clientName));
            }
        }

        /// <summary>
        /// Копирует плагины одного клиента.
        /// </summary>
        /// <param name="sourcePath">Исходная директория клиента.</param>
        /// <param name="destinationPath">Директория платформы на сервере.</param>
        /// <param name="clientName">Имя клиента.</param>
        protected virtual void _CopyPlugin(string sourcePath, string destinationPath, string clientName)
        {
            string clientDestinationPath = System.IO.Path.Combine(destinationPath, clientName);
            // A new client folder gets the whole source tree. An existing one gets only the action
            // subfolders, so files directly inside the client source folder are not copied then.
            if (!System.IO.Directory.Exists(clientDestinationPath))
            {
                DirectoryHelper.CopyDirectory(sourcePath, clientDestinationPath, true);
                return;
            }
            string[] actionSourcePaths = System.IO.Directory.GetDirectories(sourcePath);
            if (actionSourcePaths == null || actionSourcePaths.Length == 0)
                return;

            foreach (string actionSourcePath in actionSourcePaths)
            {
                string actionName = System.IO.Path.GetFileName(actionSourcePath);

                string actionDestinationPath = System.IO.Path.Combine(clientDestinationPath, actionName);
                DirectoryHelper.CopyDirectory(actionSourcePath, actionDestinationPath, true);
            }
        }

        #endregion // Методы

        #region Методы, переопределяемые пользователем
        /// <summary>
        /// <para>Удаленный вызов - получение произвольного интерфейса сервера.</para>
        /// </summary>
        /// <param name="userSession">Сессия пользователя.</param>
        /// <param name="interfaceName">Имя интерфейса.</param>
        /// <returns>Интерфейс сервера.</returns>
        public virtual MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName) {
            // The default hands out nothing; ExternalModuleBase.GetInterface forwards here, so a
            // subclass must override this to serve any interface.
            throw new NotSupportedException();
        }

        /// <summary>
        /// <para>Удаленный вызов - Разрывается связь с сервером JalmeZo.</para>
        /// </summary>
        public virtual void DisconnectFromServer() {
            ((EXT.IManager)_InternalUserSession).StopExternalModule(_ExternalModuleLocationString);
        }

        /// <summary>
        /// Calls Dispose(false), which does nothing in this class; subclasses free only unmanaged
        /// resources on that path.
        /// </summary>
        ~ServerSessionBase() {
            Dispose(false);
        }

        /// <summary>
        /// <para>Вызывает освобождение выделенных ресурсов.</para>
        /// </summary>
        /// <param name="disposing">Надо ли явно высвободить управляемые ресурсы.</param>
        protected virtual void Dispose(bool disposing) {
        }
        #endregion // Методы, переопределяемые пользователем

        #region IDisposable Members

        /// <summary>
        /// Runs Dispose(true) once and suppresses the finalizer, so Dispose(false) does not follow.
        /// </summary>
        public void Dispose() {
            // Позаботимся о типизированных и нетипизированных ресурсах
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
