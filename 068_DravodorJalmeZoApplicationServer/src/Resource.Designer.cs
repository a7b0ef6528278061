namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить работу Мастера экспорта/импорта решения JalmeZo и перейти к основной работе программы. .
        /// </summary>
        internal static string ChooseModePage_label1_Text {
            get {
                return ResourceManager.GetString("ChooseModePage_label1_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать или обновить решение JalmeZo на сервере на основе существующего файла данных. .
        /// </summary>
        internal static string ChooseModePage_label2_Text {
            get {
                return ResourceManager.GetString("ChooseModePage_label2_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы решений JalmeZo (*.FD)|*.fd|Все файлы (*.*)|*.*.
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter {
            get {
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мастер сохранит выбранное решение серевера JalmeZo в заданном файле.
        ///Файл содержит все данные решения сервера JalmeZo  и может быть использован для создания новых решений.
        ///Файл доступен для редактирования. После редактирования файл можно вновь импортировать в решения, чтобы применить изменения. .
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_PageDescription {
            get {
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_PageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SolutionExport|SolutionImport.
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_PageTitle {
            get {
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на   перейти на страницу выбора серевера JalmeZo.
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_toolTip1_Tag {
            get {
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_toolTip1_Tag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ServerConnectionParameters.
        /// </summary>
        internal static string ChooseServerPage_PageTitle {
            get {
                return ResourceManager.GetString("ChooseServerPage_PageTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить хранилище в JalmeZo Application Server перед импортом.
        /// </summary>
        internal static string ClearStorageBeforeImport
        {
            get {
                return ResourceManager.GetString("ClearStorageBeforeImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры запуска:.
        /// </summary>
        internal static string CommanLineHelp {
            get {
                return ResourceManager.GetString("CommanLineHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [ConnectionString] - Строка подключения к JalmeZo Application Server.
        /// </summary>
        internal static string ConnectionStringParameter {
            get {
                return ResourceManager.GetString("ConnectionStringParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новый идентификатор будет сгенерирован автоматически..
        /// </summary>
        internal static string CreateNewGUID {
            get {
                return ResourceManager.GetString("CreateNewGUID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [ClearenceProtection] - Выбор очистки хранилища JalmeZo Application Server перед импортом. (передается без параметров):.
        ///   Пример: -c.
        /// </summary>
        internal static string DataStorageClearenceParameter {
            get {
                return ResourceManager.GetString("DataStorageClearenceParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В хранилище JalmeZo Application Server должны остаться только данные, указанные в дампе..
        /// </summary>
        internal static string DataStorageClearensParameterNote {
            get {
                return ResourceManager.GetString("DataStorageClearensParameterNote", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя решения (файла языковых данных) для создания / обновления из дампа:.
        /// </summary>
        internal static string DestinationSolutionFileName {
            get {
                return ResourceManager.GetString("DestinationSolutionFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [FilePath] - Путь и имя файла.
        ///   Пример: -f C:\Solution.fd.
        /// </summary>
        internal static string DumpFilePathParameter {
            get {
                return ResourceManager.GetString("DumpFilePathParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [?] - Получить подсказку по параметрам запуска (подсчитывается другие аргументы).
        ///   Пример: -?.
        /// </summary>
        internal static string HelpParameter {
            get {
                return ResourceManager.GetString("HelpParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверно задан режим запуска мастера: &apos;{0}&apos; нераспознанный параметр. Возможные параметры: &apos;import&apos; &apos;export&apos;.
        /// </summary>
        internal static string InvalidWizardMode {
            get {
                return ResourceManager.GetString("InvalidWizardMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} - Мастер обслуживания.
        /// </summary>
        internal static string MainForm_Text {
            get {
                return ResourceManager.GetString("MainForm_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для аргумента &apos;{0}&apos; не задано значения.
        /// </summary>
        internal static string ParameterAbsense {
            get {
                return ResourceManager.GetString("ParameterAbsense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможные параметры запуска:
        ///
        ///{0}
        ///{1}
        ///{2}
        ///{3}
        ///{4}
        ///{5}
        ///{6}
        ///
        ///Аргументы могут быть независимо или совместно использованы. Регистр букв в ключах не учитывается..
        /// </summary>
        internal static string PossibleCLArguments {
            get {
                return ResourceManager.GetString("PossibleCLArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Записывать из дампа данные с более высоким приоритетом.
        /// </summary>
        internal static string RewriteDataWithHighPriority {
            get {
                return ResourceManager.GetString("RewriteDataWithHighPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если включено, то при совпадающих записях дампа и хранилища приоритет будет иметь дамп в файле..
        /// </summary>
        internal static string RewriteDataWithHighPriorityNotice {
            get {
                return ResourceManager.GetString("RewriteDataWithHighPriorityNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный файл не существует..
        /// </summary>
        internal static string SelectedFileNotExists {
            get {
                return ResourceManager.GetString("SelectedFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры подключения к серверу.
        /// </summary>
        internal static string ServerConnectionParameters {
            get {
                return ResourceManager.GetString("ServerConnectionParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получение данных из решения сервера JalmeZo.
        /// </summary>
        internal static string SolutionExport {
            get {
                return ResourceManager.GetString("SolutionExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл для экспорта решения JalmeZo.
        /// </summary>
        internal static string SolutionExportToFile {
            get {
                return ResourceManager.GetString("SolutionExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл из которого будет выполняться импорт данных решения JalmeZo.
        /// </summary>
        internal static string SolutionFileOpening {
            get {
                return ResourceManager.GetString("SolutionFileOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл в который будут выгружены данные решения JalmeZo..
        /// </summary>
        internal static string SolutionFileSaving {
            get {
                return ResourceManager.GetString("SolutionFileSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внесение данных из дампа в решение сервера  JalmeZo.
        /// </summary>
        internal static string SolutionImport {
            get {
                return ResourceManager.GetString("SolutionImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл из которого будет выполняться импорт данных решения JalmeZo..
        /// </summary>
        internal static string SolutionImportFile {
            get {
                return ResourceManager.GetString("SolutionImportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя решения (файла языковых данных) для выгрузки данных в дамп:.
        /// </summary>
        internal static string SourceSolutionFileName {
            get {
                return ResourceManager.GetString("SourceSolutionFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные предыдущей версии решения будут утеряны. .
        /// </summary>
        internal static string StoredDataWillBeLost {
            get {
                return ResourceManager.GetString("StoredDataWillBeLost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл для сохранения данных уже существует.
        ///Перезаписать его?.
        /// </summary>
        internal static string ToOverriteExistingFile {
            get {
                return ResourceManager.GetString("ToOverriteExistingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный ключ &quot;{0}&quot;..
        /// </summary>
        internal static string UnknowCLKey {
            get {
                return ResourceManager.GetString("UnknowCLKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        /// <summary>
        /// Ищет локализованную строку, похожую на Этот мастер поможет создать или обновить решения JalmeZo на сервере на основе существующего файла данных или сохранить данные из выбранного решения в файл, который доступен для редактирования LSS библиотеки.
        ///Мастер доступен также и в режиме командной строки.
        ///Для продолжения работы в Мастере нажмите кнопку «Далее».
        /// </summary>
        internal static string WelcomePage_label1_Text {
            get {
                return ResourceManager.GetString("WelcomePage_label1_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} - режим запуска мастера.
        /// </summary>
        internal static string WizardMode {
            get {
                return ResourceManager.GetString("WizardMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [WizardMode] - использование мастера: экспорт или импорт (учитывается другие аргументы).
        ///   Пример: -m задается одним из значений или ссылкой на переменную: import - Импорт или export - Экспорт.
        /// </summary>
        internal static string WizardModeParameter {
            get {
                return ResourceManager.GetString("WizardModeParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняется запуск мастера, ожидайте....
        /// </summary>
        internal static string ФормаЗапускаМастера_МеткаТекста_Text {
            get {
                return ResourceManager.GetString("ФормаЗапускаМастера_МеткаТекста_Text", resourceCulture);
            }
        }
    }
}
