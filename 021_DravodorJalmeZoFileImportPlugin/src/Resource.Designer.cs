namespace Dravodor.JalmeZo.FileImport.Plugin {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ".ResX" и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.FileImport.Plugin.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap about {
            get {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортировать....
        /// </summary>
        internal static string ActionExportCaption {
            get {
                return ResourceManager.GetString("ActionExportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать из файла....
        /// </summary>
        internal static string ActionImportCaption {
            get {
                return ResourceManager.GetString("ActionImportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать из EML....
        /// </summary>
        internal static string ActionImportEMLCaption {
            get {
                return ResourceManager.GetString("ActionImportEMLCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать папку с файлами с диска....
        /// </summary>
        internal static string ActionImportFilesCaption {
            get {
                return ResourceManager.GetString("ActionImportFilesCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документы (Documents).
        /// </summary>
        internal static string AttributeDocumentsNotFound {
            get {
                return ResourceManager.GetString("AttributeDocumentsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка &apos;Документы&apos; не обнаружена.
        /// </summary>
        internal static string CategoryDocumentsLibraryNotFound {
            get {
                return ResourceManager.GetString("CategoryDocumentsLibraryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каталог (папка: {0}) обнаружен как абстрактный..
        /// </summary>
        internal static string CategoryIsAbstract {
            get {
                return ResourceManager.GetString("CategoryIsAbstract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку на диске с файлами для импорта.
        /// </summary>
        internal static string ChooseFolderOnDisk {
            get {
                return ResourceManager.GetString("ChooseFolderOnDisk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создано пользователей: {0}.
        /// </summary>
        internal static string CreatedUsersCount {
            get {
                return ResourceManager.GetString("CreatedUsersCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Руководитель.
        /// </summary>
        internal static string EmployeeBoss {
            get {
                return ResourceManager.GetString("EmployeeBoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отдел.
        /// </summary>
        internal static string EmployeeDepartment {
            get {
                return ResourceManager.GetString("EmployeeDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        internal static string EmployeeLogin {
            get {
                return ResourceManager.GetString("EmployeeLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ФИО.
        /// </summary>
        internal static string EmployeeName {
            get {
                return ResourceManager.GetString("EmployeeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должность.
        /// </summary>
        internal static string EmployeePosition {
            get {
                return ResourceManager.GetString("EmployeePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Во время выполнения операции произошла ошибка: {0}..
        /// </summary>
        internal static string ErrorOccured {
            get {
                return ResourceManager.GetString("ErrorOccured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортируемые вложения: {0}.
        /// </summary>
        internal static string ExportAttachments {
            get {
                return ResourceManager.GetString("ExportAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортировать в EML....
        /// </summary>
        internal static string ExportToEML {
            get {
                return ResourceManager.GetString("ExportToEML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в MS Excel.
        /// </summary>
        internal static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ExportToExcel {
            get {
                object obj = ResourceManager.GetObject("image_ExportToExcel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Import {
            get {
                object obj = ResourceManager.GetObject("image_Import", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ImportEML {
            get {
                object obj = ResourceManager.GetObject("image_ImportEML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ImportFileIcon {
            get {
                object obj = ResourceManager.GetObject("image_ImportFileIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_OpenFolder {
            get {
                object obj = ResourceManager.GetObject("image_OpenFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageFileOpen {
            get {
                object obj = ResourceManager.GetObject("ImageFileOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать файл....
        /// </summary>
        internal static string ImportFile {
            get {
                return ResourceManager.GetString("ImportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EML-файл для импорта.
        /// </summary>
        internal static string ImportFileName {
            get {
                return ResourceManager.GetString("ImportFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать из MS Excel.
        /// </summary>
        internal static string ImportFromExcel {
            get {
                return ResourceManager.GetString("ImportFromExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно сохранить файл с таким именем. Присвойте файлу другое имя..
        /// </summary>
        internal static string InvalidFileName {
            get {
                return ResourceManager.GetString("InvalidFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap lightbulb_on {
            get {
                object obj = ResourceManager.GetObject("lightbulb_on", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EML-файл (*.eml)|*.eml.
        /// </summary>
        internal static string LogFilesFilter {
            get {
                return ResourceManager.GetString("LogFilesFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap message_information {
            get {
                object obj = ResourceManager.GetObject("message_information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных для импорта в файле.
        /// </summary>
        internal static string NoDataForImportInThisFile {
            get {
                return ResourceManager.GetString("NoDataForImportInThisFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;&quot;.
        /// </summary>
        internal static string NoDepartmentDisplayName {
            get {
                return ResourceManager.GetString("NoDepartmentDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на null.
        /// </summary>
        internal static string NoDepartmentProperty {
            get {
                return ResourceManager.GetString("NoDepartmentProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создано/обновлено (по причине ошибок не создано/не обновлено) пользователей: {0}/{1} ({2}/{3}).
        /// </summary>
        internal static string NotCreatedAndNotUpdatedUsers {
            get {
                return ResourceManager.GetString("NotCreatedAndNotUpdatedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл, из которого производится импорт пользователей, должен содержать как минимум столбец Логин..
        /// </summary>
        internal static string NoUserLoginColumn {
            get {
                return ResourceManager.GetString("NoUserLoginColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл, из которого производится импорт пользователей, должен содержать как минимум столбец ФИО.
        /// </summary>
        internal static string NoUserNameColumn {
            get {
                return ResourceManager.GetString("NoUserNameColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл, из которого производится импорт пользователей, должен содержать как минимум столбец Шаблон пользователей.
        /// </summary>
        internal static string NoUserTemplateColumn {
            get {
                return ResourceManager.GetString("NoUserTemplateColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортируемые файлы: {0}..
        /// </summary>
        internal static string ProgressDescription {
            get {
                return ResourceManager.GetString("ProgressDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неудачно загружен файл csv.
        /// </summary>
        internal static string sCsvLoadErr {
            get {
                return ResourceManager.GetString("sCsvLoadErr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите каталог, в который должен быть произведен экспорт. Каталог должен содержать как минимум один тип объектов (Каталог, Объект документа или Объект организации)..
        /// </summary>
        internal static string SelectDestinationFolder {
            get {
                return ResourceManager.GetString("SelectDestinationFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите каталог, из которого должен быть произведен импорт..
        /// </summary>
        internal static string SelectSourceFolder {
            get {
                return ResourceManager.GetString("SelectSourceFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка файлов с диска....
        /// </summary>
        internal static string sFileLoading {
            get {
                return ResourceManager.GetString("sFileLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка файла с диска....
        /// </summary>
        internal static string sFileLoading2Srv {
            get {
                return ResourceManager.GetString("sFileLoading2Srv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файлы Excel|*.csv|Все файлы|*.*.
        /// </summary>
        internal static string sFileMasks {
            get {
                return ResourceManager.GetString("sFileMasks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Side_banner {
            get {
                object obj = ResourceManager.GetObject("Side_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт файла из системы JalmeZo....
        /// </summary>
        internal static string sProgressTitle {
            get {
                return ResourceManager.GetString("sProgressTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активен.
        /// </summary>
        internal static string StateActive {
            get {
                return ResourceManager.GetString("StateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт файлов.
        /// </summary>
        internal static string sWizardTitle {
            get {
                return ResourceManager.GetString("sWizardTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон импорта пользователей.xls.
        /// </summary>
        internal static string TemplateFileName {
            get {
                return ResourceManager.GetString("TemplateFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время подключения к серверу истекло. Перезапустите программу..
        /// </summary>
        internal static string TimeOutError {
            get {
                return ResourceManager.GetString("TimeOutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновлено пользователей: {0}.
        /// </summary>
        internal static string UpdatedUsersCount {
            get {
                return ResourceManager.GetString("UpdatedUsersCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт и экспорт стоит осуществлять при помоще команд в &quot;Связанные процессы&quot;. Это стоит сделать через &quot;Удалить связь с процессом&quot;, далее &quot;Добавить связь с процессом&quot; или &quot;Добавить связь с процессом уч. записи&quot;..
        /// </summary>
        internal static string UseCommandsExportImportCaption {
            get {
                return ResourceManager.GetString("UseCommandsExportImportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт и импорт офисных заявок нужно делать как в указанной инструкции.
        /// </summary>
        internal static string UseCommandsExportImportText {
            get {
                return ResourceManager.GetString("UseCommandsExportImportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователей без руководителя: {0}.
        /// </summary>
        internal static string UserCountWithOutManager {
            get {
                return ResourceManager.GetString("UserCountWithOutManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователей с неопознанным отделом: {0}.
        /// </summary>
        internal static string UserCountWithWrongDepartment {
            get {
                return ResourceManager.GetString("UserCountWithWrongDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователей с неопознанным шаблоном пользователя: {0}.
        /// </summary>
        internal static string UserCountWithWrongTemplate {
            get {
                return ResourceManager.GetString("UserCountWithWrongTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создан.
        /// </summary>
        internal static string UserCreated {
            get {
                return ResourceManager.GetString("UserCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон пользователя.
        /// </summary>
        internal static string UserTemplate {
            get {
                return ResourceManager.GetString("UserTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновлен.
        /// </summary>
        internal static string UserUpdated {
            get {
                return ResourceManager.GetString("UserUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без имени.
        /// </summary>
        internal static string WithoutName {
            get {
                return ResourceManager.GetString("WithoutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует или указано неверное поле в файле для пользователя: {0}(дубликат поля {1}).
        /// </summary>
        internal static string WrongCertificateField {
            get {
                return ResourceManager.GetString("WrongCertificateField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующий отдел не найден {0} (скорее всего указаны отделы с таким именем и они расположены на разных уровнях).
        /// </summary>
        internal static string WrongDepartment {
            get {
                return ResourceManager.GetString("WrongDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующие отделы не найдены: {0} (скорее всего указаны отделы с таким именем и они расположены на разных уровнях).
        /// </summary>
        internal static string WrongFewDepartments {
            get {
                return ResourceManager.GetString("WrongFewDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующий шаблон {0} пользователя не найден..
        /// </summary>
        internal static string WrongUserTemplate {
            get {
                return ResourceManager.GetString("WrongUserTemplate", resourceCulture);
            }
        }
    }
}
