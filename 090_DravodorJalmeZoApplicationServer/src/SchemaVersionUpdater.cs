namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
	using System;
	using System.Reflection;

	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.IO;
	using Dravodor.JalmeZo.ApplicationServer.Resources;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.VersionControl;
	using Dravodor.JalmeZo.ApplicationServer.VersionControl.Schema;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Version-update callback for one module's data schema. The version is kept on the module's
    /// system object, and a subclass supplies the schema through LoadSchema.
    /// </summary>
    public abstract class SchemaVersionUpdater : IVersionUpdaterCallback {
        #region Объявления и конструкторы
        private readonly Int32 FINAL_VERSION; /* Итоговая версия */
        private readonly DS.OID _ModuleOID;

        /// <summary>
        /// <para>Загружает схему данных в текущую версию сервера из описания для данной
        /// версии расширения.</para>
        /// </summary>
        /// <param name="session">Сессия.</param>
        public abstract void LoadSchema(ISession session);

        /// <summary>
        /// <para>Создает новый экземпляр самого себя для указанного модуля расширения.</para>
        /// </summary>
        /// <param name="session">Сессия.</param>
        /// <param name="externalModuleName">Имя модуля расширения.</param>
        /// <param name="finalVersion">Итоговая версия.</param>
        public SchemaVersionUpdater(ISession session, String externalModuleName, Int32 finalVersion) {
            // The module entry must already be registered, for example by
            // CreateExternalModulesEntries; otherwise construction throws
            // InvalidOperationException.
            ExternalModuleInformation externalModuleInformation = session.ExternalModulesManager.GetExternalModuleByName(externalModuleName);
            if (externalModuleInformation == null)
                throw new InvalidOperationException(String.Format("External module {0} not found!", externalModuleName));

            _ModuleOID = externalModuleInformation.ObjectID;
            FINAL_VERSION = finalVersion;
        }
        #endregion // Объявления и конструкторы

        /// <summary>
        /// Goes straight to the final version in one step: from 3 to 7 runs LoadSchema once, with
        /// no intermediate versions.
        /// </summary>
        public void Update(IVersionUpdaterContext versionUpdater) {
            this.PreviousVersion = versionUpdater.CurrentVersion;

            LoadSchema(versionUpdater.Session); // загружаем данные в систему

            // Set only after LoadSchema returns, so an exception from LoadSchema leaves
            // CurrentVersion unchanged.
            versionUpdater.CurrentVersion = this.FINAL_VERSION;
        }

        /// <summary>
        /// <para>Объект, у которого необходимо сравнить номер версии схемы данных.</para>
        /// </summary>
        public DS.OID ObjectOIDWithVersion {
            get { return _ModuleOID; }
        }

        /// <summary>
        /// <para>Текущая версия схемы данных.</para>
        /// </summary>
        public Int32 PreviousVersion { get; set; }

        /// <summary>
        /// <para>Требуемая версия схемы данных.</para>
        /// </summary>
        public Int32 FinalVersion {
            get { return FINAL_VERSION; }
        }

        /// <summary>
        /// <para>Свойство, где хранится текущая версия схемы данных.</para>
        /// </summary>
        public DS.TPropertyTag VersionTag {
            get { return PropertyTags.Version; }
        }

        /// <summary>
        /// <para>Старое свойство, где хранилась текущая версия схемы данных.</para>
        /// </summary>
        public DS.TPropertyTag VersionOldTag {
            // The default tag means there is no older version property.
            get { return default(DS.TPropertyTag); }
        }

        #region Вспомогательные действия

        /// <summary>
        /// <para>Загружает содержимое файла схемы данных в XML-формате для текущей версии структуры схемы.</para>
        /// </summary>
        /// <param name="obj">Интерфейс сервера, реализующий необходимое API.</param>
        /// <param name="assembly">Сборка, в которой содержится xml-файл схемы данных-</param>
        /// <param name="xmlFileName">Имя xml-файла схемы данных относительно текущей сборки.</param>
        /// <param name="resourcesFileName">Файл ресурсов для локализации.</param>
        /// <param name="isCategories">Признак, указывающий на то, что загружается дерево категорий и свойств.</param>
        public static void ImportXMLData(IObjectDataManager obj, Assembly assembly, String xmlFileName, String resourcesFileName, Boolean isCategories) {
            // xmlFileName must be the exact manifest resource name; GetManifestResourceStream
            // returns null when no resource matches.
            using (StreamEx stream = new StreamExWrapper(assembly.GetManifestResourceStream(xmlFileName))) {
                // A null resourcesFileName imports without localization.
                ResourceManager resources = (resourcesFileName == null) ? null : new ResourceManager(resourcesFileName, assembly);
                try {
                    if (isCategories)
                        obj.CategoriesManager.Deployer.Import(stream, resources, false);
                    else
                        obj.XmlObjectDeployer.LocalizableImport(stream, resources);
                } finally {
                    // Resources are disposed even if the import throws.
                    Disposable.TryDisposeAndClear(ref resources);
                } // try
            } // using
        }
        #endregion // Вспомогательные действия
    } // class SchemaVersionUpdater
}
