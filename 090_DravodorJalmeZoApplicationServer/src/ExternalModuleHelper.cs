namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Utilities;
    using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

    /// <summary>
    /// <para>Предоставляет вспомогательные методы для работы с модулями расширения.</para>
    /// </summary>
    public static class ExternalModuleHelper {

        /// <summary>
        /// Создаёт и запускает внешние модули.
        /// </summary>
        /// <param name="session">Сессия.</param>
        /// <param name="traceSource">Ведущий журнал.</param>
        /// <param name="names">Имена модулей.</param>
        public static void CreateAndStartExternalModules(
            ISession session, TraceSource traceSource, params String[] names) {
            // Entries are registered first; StartModule silently skips any name that still has no
            // entry, for example one with no matching autoconfig.xml.
            CreateExternalModulesEntries(session, traceSource, names);
            foreach (var name in names) {
                StartModule(session, name);
            }
        }

        /// <summary>
        /// <para>Создает объекты системы типа "Внешний модуль", если соответствующие объекты не найдены.</para>
        /// </summary>
        /// <param name="session">Сессия.</param>
        /// <param name="names">Имена модулей.</param>
        public static void CreateExternalModulesEntries(ISession session, params String[] names) {
            CreateExternalModulesEntries(session, null, names);
        }

        /// <summary>
        /// <para>Создает объекты системы типа "Внешний модуль", если соответствующие объекты не найдены.</para>
        /// </summary>
        /// <param name="session">Сессия.</param>
        /// <param name="traceSource">Ведущий журнал.</param>
        /// <param name="names">Имена модулей.</param>
        public static void CreateExternalModulesEntries(
            ISession session, TraceSource traceSource, params String[] names) {
            if (traceSource != null)
                traceSource.TraceInformation(
                    Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Resource.ValidatingExternalModulesInformation);

            // Создаем упорядоченное множество необходимых имен модулей
            Set<String> desiredExternalModules = new Set<String>(StringComparer.InvariantCultureIgnoreCase);
            // Names compare case-insensitively in the invariant culture, so "ModA" and "moda"
            // count as one module.
            Dravodor.TemplateLibrary.Sets.FillDictionary<String, Object>(desiredExternalModules, names);

            // Создаем упорядоченное множество имен уже имеющихся модулей
            Set<String> existingExternalModules = new Set<String>(StringComparer.InvariantCultureIgnoreCase);

            // Получим информацию обо всех уже созданных системных объектах типа "Внешний модуль" из прямого каталога
            var oids = session.ExternalModulesManager.ExternalModuleOIDs;
            // A null or empty OID list means no existing modules, so every requested module found
            // on disk is registered.
            if (oids != null && oids.Length > 0) {
                var externalModulesInfos = session.ExternalModulesManager.GetExternalModules(oids);
                if (externalModulesInfos != null)
                    for (Int32 i = 0; i < externalModulesInfos.Length; ++i)
                        existingExternalModules.Add(externalModulesInfos[i].UniqueName);
            } // if

            // Directory of this library's assembly, the starting point for finding the modules
            // folder.
            String serverRootPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (traceSource != null)
                traceSource.TraceInformation("CreateExternalModulesEntries.serverRootPath=" + serverRootPath);

            String modulesRootPath;
            // Inside a module folder the parent is the modules root: C:\Srv\EM\ModA gives
            // C:\Srv\EM. Otherwise C:\Srv gives C:\Srv\EM. The match is case-sensitive and needs a
            // segment after EM.
            if (serverRootPath.Contains(Path.DirectorySeparatorChar + "EM" + Path.DirectorySeparatorChar))
                modulesRootPath = Path.GetDirectoryName(serverRootPath);
            else
                modulesRootPath = Path.Combine(serverRootPath, "EM");

            // Path.GetDirectoryName returns null for a root directory.
            if (String.IsNullOrEmpty(modulesRootPath)) {
                return;
            }

            if (traceSource != null)
                traceSource.TraceInformation("CreateExternalModulesEntries.modulesRootPath=" + modulesRootPath);
            // Searches every subfolder. Directory.GetFiles throws DirectoryNotFoundException if
            // the modules root does not exist.
            String[] moduleFiles = Directory.GetFiles(modulesRootPath, "autoconfig.xml", SearchOption.AllDirectories);
            for (Int32 i = 0; i < moduleFiles.Length; ++i) {
                var externalModule = Dravodor.JalmeZo.ApplicationServer.Utilities.ExternalModules.Helper.ReadAutoconfig(session, moduleFiles[i]);
                // Set on every module read, before the filter, so every module this method
                // registers has Automatic.
                externalModule.StartupType = ExternalModuleInformation.StartupTypeEnum.Automatic;
                // Only named, requested and not yet registered modules are registered; existing
                // entries are left unchanged.
                if (!String.IsNullOrEmpty(externalModule.UniqueName) && desiredExternalModules.ContainsKey(externalModule.UniqueName) && !existingExternalModules.ContainsKey(externalModule.UniqueName)) {
                    if (traceSource != null)
                        traceSource.TraceInformation(
                            Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.Resource.CreatingExternalModule, externalModule.DisplayName);
                    session.ExternalModulesManager.RegisterExternalModule(externalModule);
                }
            }
        }

        /// <summary>
        /// <para>Находит объект типа "Внешний модуль" по его имени и,
        /// если модуль ещё не запущен, активизирует его.</para>
        /// </summary>
        /// <param name="session">Сессия.</param>
        /// <param name="name">Имя модуля.</param>
        public static void StartModule(ISession session, String name) {
            // No trace source, so the empty message is not written anywhere.
            StartModule(session, null, name, String.Empty);
        }

        /// <summary>
        /// Looks up the module by name and starts it unless it is already started; the message is
        /// traced before the lookup.
        /// </summary>
        public static void StartModule(ISession session, TraceSource traceSource, String name, String message) {
            // Сообщаем о запуске модуля в журнал
            if (traceSource != null)
                traceSource.TraceInformation(message);

            // Получим из базы информацию о модуле
            // The server answers an unknown name with NotFound.
            ExternalModuleInformation externalModuleInformation;
            try { externalModuleInformation = session.ExternalModulesManager.GetExternalModuleByName(name); }
            catch (NotFound) { return; }
            // An unknown name is ignored without error.
            if (externalModuleInformation == null) {
                return;
            }

            // Если модуль уже запущен, ничего не делаем
            if (externalModuleInformation.Status == ExternalModuleInformation.StatusEnum.Started) {
                return;
            }

            // Если модуль не запущен, запускаем его
            try {
                // Another caller may start the module between the status check and this call;
                // AlreadyStarted from that race is not treated as a failure.
                session.ExternalModulesManager.StartExternalModule(externalModuleInformation.ObjectID);
            } catch (AlreadyStarted) {
                // Если уже кто-то запустил расширение, не считаем это неудачей
            }
        }
    }
}
