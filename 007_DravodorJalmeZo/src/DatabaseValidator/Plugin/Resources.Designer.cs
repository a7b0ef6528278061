namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.DatabaseValidator.Plugin.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Отсутствует привязка к подразделению (обязательное поле).
        /// </summary>
        internal static string AbsentsLinkToDepartmentErrorText {
            get {
                return ResourceManager.GetString("AbsentsLinkToDepartmentErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует привязка к организации (обязательное поле).
        /// </summary>
        internal static string AbsentsLinkToOrganizationErrorText {
            get {
                return ResourceManager.GetString("AbsentsLinkToOrganizationErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опции.
        /// </summary>
        internal static string ACTION_TEXT {
            get {
                return ResourceManager.GetString("ACTION_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В подразделениях не указана привязка к данному подразделению.
        /// </summary>
        internal static string AllDepartmentsNotContainLinkToDepartmentErrorText {
            get {
                return ResourceManager.GetString("AllDepartmentsNotContainLinkToDepartmentErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap attrs {
            get {
                object obj = ResourceManager.GetObject("attrs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap attrs2 {
            get {
                object obj = ResourceManager.GetObject("attrs2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ссылается на несущестующий атрибут {1} в свойсте {2}.
        /// </summary>
        internal static string ATTRSATTRHASINVBASE {
            get {
                return ResourceManager.GetString("ATTRSATTRHASINVBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ссылается на несущестующий атрибут {1} в свойсте {2}.
        /// </summary>
        internal static string ATTRSATTRHASINVPARENT {
            get {
                return ResourceManager.GetString("ATTRSATTRHASINVPARENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В спике атрибутов есть два атрибута с одинаковыми идентификаторами: ID1={1}, ID2={0}.
        /// </summary>
        internal static string ATTRSATTRSHAVESAMEID {
            get {
                return ResourceManager.GetString("ATTRSATTRSHAVESAMEID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категории {0} и {1} имеют одинаковые униальные имена.
        /// </summary>
        internal static string ATTRSCATEGORIESHAVEEQUALUNIQUENAMES {
            get {
                return ResourceManager.GetString("ATTRSCATEGORIESHAVEEQUALUNIQUENAMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ссылается на несущестующий атрибут {1} в свойсте {2}.
        /// </summary>
        internal static string ATTRSCATHASINVATTR {
            get {
                return ResourceManager.GetString("ATTRSCATHASINVATTR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ссылается на несущестующую категорию {1} в свойсте {2}.
        /// </summary>
        internal static string ATTRSCATHASINVPARENT {
            get {
                return ResourceManager.GetString("ATTRSCATHASINVPARENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} ссылается на несущестующую базовую категорию {1}.
        /// </summary>
        internal static string ATTRSCATINVBASE {
            get {
                return ResourceManager.GetString("ATTRSCATINVBASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка шаблонов атрибутов, категорий и представлений.
        /// </summary>
        internal static string ATTRSDESC {
            get {
                return ResourceManager.GetString("ATTRSDESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент {0}, не является ни категорией ни атрибутом.
        /// </summary>
        internal static string ATTRSINVALIDATTR {
            get {
                return ResourceManager.GetString("ATTRSINVALIDATTR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анализ шаблонов атрибутов, категорий и представлений.
        /// </summary>
        internal static string ATTRSNAME {
            get {
                return ResourceManager.GetString("ATTRSNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У элемента {0} отсутствует свойство DN.
        /// </summary>
        internal static string ATTRSNONAME {
            get {
                return ResourceManager.GetString("ATTRSNONAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Восстановление категории: {0}.
        /// </summary>
        internal static string ATTRSREPAIRING {
            get {
                return ResourceManager.GetString("ATTRSREPAIRING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для категории: {0} невозможно восстановить униальное имя.
        /// </summary>
        internal static string ATTRSREPCANNOTREPAIRCATEGORY {
            get {
                return ResourceManager.GetString("ATTRSREPCANNOTREPAIRCATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Униальное имя атрибута или категории {0} пустое.
        /// </summary>
        internal static string ATTRSUNIQNAMEISEMPTY {
            get {
                return ResourceManager.GetString("ATTRSUNIQNAMEISEMPTY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У элемента {0} не установлен атрибут PR_CONTAINER_CLASS.
        /// </summary>
        internal static string ATTRSWARNING1 {
            get {
                return ResourceManager.GetString("ATTRSWARNING1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В списке атрибутов присутствуют атрибуты с одинаковыми TAG ID: Tag={1}, ID1={0}, ID2={2}.
        /// </summary>
        internal static string ATTTRSHAVESAMETAGSIDS {
            get {
                return ResourceManager.GetString("ATTTRSHAVESAMETAGSIDS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap avatar {
            get {
                object obj = ResourceManager.GetObject("avatar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: {0} Описание ошибки: {1}.
        /// </summary>
        internal static string CHECK_BAD {
            get {
                return ResourceManager.GetString("CHECK_BAD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приоритет: {0} Проверки: {1}.
        /// </summary>
        internal static string CHECK_OK {
            get {
                return ResourceManager.GetString("CHECK_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap CheckDepartmentsIcon {
            get {
                object obj = ResourceManager.GetObject("CheckDepartmentsIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка целостности структуры подразделений.
        /// </summary>
        internal static string CheckIntegrityDepartments {
            get {
                return ResourceManager.GetString("CheckIntegrityDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap checks {
            get {
                object obj = ResourceManager.GetObject("checks", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка структуры подразделений на наличие ошибок.
        /// </summary>
        internal static string ChecksDepartmentsForErrors {
            get {
                return ResourceManager.GetString("ChecksDepartmentsForErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверяет корректность работы БД.
        /// </summary>
        internal static string COMMAND_EXTENSION_DESCRIPTION {
            get {
                return ResourceManager.GetString("COMMAND_EXTENSION_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание графа.
        /// </summary>
        internal static string DeadObjectsGraphValidatorDescription {
            get {
                return ResourceManager.GetString("DeadObjectsGraphValidatorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дефекты графа объектов.
        /// </summary>
        internal static string DeadObjectsGraphValidatorName {
            get {
                return ResourceManager.GetString("DeadObjectsGraphValidatorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение не является частью структуры подразделений.
        /// </summary>
        internal static string DepartmentNotPartDepartmentStructureWarningText {
            get {
                return ResourceManager.GetString("DepartmentNotPartDepartmentStructureWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap doctype {
            get {
                object obj = ResourceManager.GetObject("doctype", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Cвязь с подразделениями.
        /// </summary>
        internal static string FIELDS_LINK_DEPARTMENT {
            get {
                return ResourceManager.GetString("FIELDS_LINK_DEPARTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связь с сотрудниками.
        /// </summary>
        internal static string FIELDS_LINK_EMPLOYEE {
            get {
                return ResourceManager.GetString("FIELDS_LINK_EMPLOYEE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка целостности связей между объектами READONLY полей работников, заданий и документов.
        /// </summary>
        internal static string FIELDS_LINKS_DESC {
            get {
                return ResourceManager.GetString("FIELDS_LINKS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент с OID ({0}) ссылается на несуществующий объект в поле ({1}) вида ({2}).
        /// </summary>
        internal static string FIELDS_LINKS_ERROR {
            get {
                return ResourceManager.GetString("FIELDS_LINKS_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент с OID ({0}) ссылается на несуществующий объект в поле ({1}) вида ({2}), сотрудники {3} не являются единственным работником указанного подразделения.
        /// </summary>
        internal static string FIELDS_LINKS_ERROR2 {
            get {
                return ResourceManager.GetString("FIELDS_LINKS_ERROR2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связи между READONLY полями работников, заданий и документов.
        /// </summary>
        internal static string FIELDS_LINKS_NAME {
            get {
                return ResourceManager.GetString("FIELDS_LINKS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элемент с OID ({0}) ссылается на несуществующий объект в поле ({1}) вида ({2}), для READONLY поля необходимо включить ссылки на отсутсвующий объект.
        /// </summary>
        internal static string FILEDS_LINKS_WARNING {
            get {
                return ResourceManager.GetString("FILEDS_LINKS_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невыявлен объект {0}, в графе объектов, будет удален.
        /// </summary>
        internal static string GRAFBADOBJECT {
            get {
                return ResourceManager.GetString("GRAFBADOBJECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление строк в графе объектов.
        /// </summary>
        internal static string GRAFDELETEINPROGRESS {
            get {
                return ResourceManager.GetString("GRAFDELETEINPROGRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap InfoImage {
            get {
                object obj = ResourceManager.GetObject("InfoImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязка к подразделению указана некорректно.
        /// </summary>
        internal static string NotSpecifiedCorrectlyLinkToDepartmentErrorText {
            get {
                return ResourceManager.GetString("NotSpecifiedCorrectlyLinkToDepartmentErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Привязка к организации указана некорректно.
        /// </summary>
        internal static string NotSpecifiedCorrectlyLinkToOrganizationErrorText {
            get {
                return ResourceManager.GetString("NotSpecifiedCorrectlyLinkToOrganizationErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки при работе с системой.
        /// </summary>
        internal static string REPORT_CAPTION {
            get {
                return ResourceManager.GetString("REPORT_CAPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки.
        /// </summary>
        internal static string REPORT_ERRORS {
            get {
                return ResourceManager.GetString("REPORT_ERRORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждения.
        /// </summary>
        internal static string REPORT_WARNINGS {
            get {
                return ResourceManager.GetString("REPORT_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap schema {
            get {
                object obj = ResourceManager.GetObject("schema", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут {0} не найден на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_ATTRIBUTENOTFOUND {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_ATTRIBUTENOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут {0} не найден в XML файле.
        /// </summary>
        internal static string SCHEMAVALIDATOR_ATTRINXMLNOTFOUND {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_ATTRINXMLNOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория {0} не найдена на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_CATEGORYNOTFOUND {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_CATEGORYNOTFOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У категории {0} не совпадают OID в схеме и на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_CATEGORYOIDNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_CATEGORYOIDNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У {0} не совпадают поля ContainedObjectOIDs в схеме и на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_CONTAINEDOIDSNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_CONTAINEDOIDSNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка совпадения схемы объектов sxx файла и схемы, запрашиваемой с сервера.
        /// </summary>
        internal static string SCHEMAVALIDATOR_DESC {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У категории {2} не совпадают DN c {0} в схеме и {1} на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_DNNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_DNNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на XML файл имеет неверный формат и не проходит валидацию по схеме - {0}.
        /// </summary>
        internal static string SCHEMAVALIDATOR_FILEINVALID {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_FILEINVALID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить XML файл по указанному пути {0}.
        /// </summary>
        internal static string SCHEMAVALIDATOR_FILEOPENERROR {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_FILEOPENERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка схемы объектов.
        /// </summary>
        internal static string SCHEMAVALIDATOR_NAME {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У {0} не совпадают поля OIDs в схеме и на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_OIDSNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_OIDSNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поисковый тэг у {0} является Null.
        /// </summary>
        internal static string SCHEMAVALIDATOR_TAGISNULL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_TAGISNULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У атрибута {2} не совпадают TAG c {0} в схеме и {1} на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_TASGNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_TASGNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка невозможна. Сервер не поддерживает данное действие.
        /// </summary>
        internal static string SCHEMAVALIDATOR_VERIFYNOTSUPPORTED {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_VERIFYNOTSUPPORTED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У {0} не совпадают поля ViewOIDs в схеме и на сервере.
        /// </summary>
        internal static string SCHEMAVALIDATOR_VIEWOIDSNOTEQUAL {
            get {
                return ResourceManager.GetString("SCHEMAVALIDATOR_VIEWOIDSNOTEQUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите файл схемы базы данных, загружаемой на сервер.
        /// </summary>
        internal static string SelectSchemaDialogLabel {
            get {
                return ResourceManager.GetString("SelectSchemaDialogLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор схемы...
        /// </summary>
        internal static string SelectSchemaDialogTitle {
            get {
                return ResourceManager.GetString("SelectSchemaDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка таблицы поисковых тэгов.
        /// </summary>
        internal static string SOLUTIONTAGS_DESC {
            get {
                return ResourceManager.GetString("SOLUTIONTAGS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поисковые тэги.
        /// </summary>
        internal static string SOLUTIONTAGS_NAME {
            get {
                return ResourceManager.GetString("SOLUTIONTAGS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текстовые файлы (*.txt).
        /// </summary>
        internal static string TextFilesMask {
            get {
                return ResourceManager.GetString("TextFilesMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap users {
            get {
                object obj = ResourceManager.GetObject("users", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка корректности сотрудников, их привязки (к организации, подразделению) и принадлежности к подразделению.
        /// </summary>
        internal static string USERS_DESC {
            get {
                return ResourceManager.GetString("USERS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} отсутствует привязка к подразделению.
        /// </summary>
        internal static string USERS_ERROR1 {
            get {
                return ResourceManager.GetString("USERS_ERROR1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} находится в подразделении не входящем в структуру подразделений.
        /// </summary>
        internal static string USERS_ERROR2 {
            get {
                return ResourceManager.GetString("USERS_ERROR2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователи и их привязки.
        /// </summary>
        internal static string USERS_NAME {
            get {
                return ResourceManager.GetString("USERS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} отсутствует привязка к организации, сотрудник будет удален при исправлении ошибок.
        /// </summary>
        internal static string USERS_WARNING1 {
            get {
                return ResourceManager.GetString("USERS_WARNING1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь {0} является клиентом с отсутствующей привязкой к клиенту.
        /// </summary>
        internal static string USERS_WARNING2 {
            get {
                return ResourceManager.GetString("USERS_WARNING2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исправить найденные ошибки?.
        /// </summary>
        internal static string WIZARD_ASKREPAIR {
            get {
                return ResourceManager.GetString("WIZARD_ASKREPAIR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполняются проверки....
        /// </summary>
        internal static string WIZARD_CHECKING {
            get {
                return ResourceManager.GetString("WIZARD_CHECKING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результаты проверки целостности схемы объектов, сервера и индексирующего клиента.
        /// </summary>
        internal static string WIZARD_CHECKING_DESC {
            get {
                return ResourceManager.GetString("WIZARD_CHECKING_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки не выявлены, но с предупреждениями.
        /// </summary>
        internal static string WIZARD_COMPLETED_WITH_WARNINGS {
            get {
                return ResourceManager.GetString("WIZARD_COMPLETED_WITH_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация.
        /// </summary>
        internal static string Wizard_converting {
            get {
                return ResourceManager.GetString("Wizard_converting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестирование объектов сервера и целостности схемы объектов.
        /// </summary>
        internal static string WIZARD_DESC {
            get {
                return ResourceManager.GetString("WIZARD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружены ошибки!.
        /// </summary>
        internal static string WIZARD_ERROR {
            get {
                return ResourceManager.GetString("WIZARD_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверки и предупреждения.
        /// </summary>
        internal static string WIZARD_WARNINGS {
            get {
                return ResourceManager.GetString("WIZARD_WARNINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите вариант конвертации.
        /// </summary>
        internal static string WizardConvertingDescription {
            get {
                return ResourceManager.GetString("WizardConvertingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на (Значок).
        /// </summary>
        internal static System.Drawing.Bitmap WizardConvertingImage {
            get {
                object obj = ResourceManager.GetObject("WizardConvertingImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
