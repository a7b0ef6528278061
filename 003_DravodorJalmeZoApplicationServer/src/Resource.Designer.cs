namespace Dravodor.JalmeZo.ApplicationServer {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и
    ///   тому подобного.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   подстановки ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Атрибуты не определены:. 
        /// </summary>
        internal static string AttributesNotDefined {
            get {
                return ResourceManager.GetString("AttributesNotDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на False.
        /// </summary>
        internal static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СВОЙСТВО ВНЕ ОБЛАСТИ ЗНАЧЕНИЙ&gt;.
        /// </summary>
        internal static string FormatBinary {
            get {
                return ResourceManager.GetString("FormatBinary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatBoolean {
            get {
                return ResourceManager.GetString("FormatBoolean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:C}.
        /// </summary>
        internal static string FormatCurrency {
            get {
                return ResourceManager.GetString("FormatCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:d}.
        /// </summary>
        internal static string FormatDate {
            get {
                return ResourceManager.GetString("FormatDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:U}.
        /// </summary>
        internal static string FormatDateTime {
            get {
                return ResourceManager.GetString("FormatDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatDouble {
            get {
                return ResourceManager.GetString("FormatDouble", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatInformationSize {
            get {
                return ResourceManager.GetString("FormatInformationSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:d}.
        /// </summary>
        internal static string FormatInt16 {
            get {
                return ResourceManager.GetString("FormatInt16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 0x{0:X4}|{0}.
        /// </summary>
        internal static string FormatInt16Hex {
            get {
                return ResourceManager.GetString("FormatInt16Hex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:d}.
        /// </summary>
        internal static string FormatInt32 {
            get {
                return ResourceManager.GetString("FormatInt32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 0x{0:X4}|{0}.
        /// </summary>
        internal static string FormatInt32Hex {
            get {
                return ResourceManager.GetString("FormatInt32Hex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:d}.
        /// </summary>
        internal static string FormatInt64 {
            get {
                return ResourceManager.GetString("FormatInt64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 0x{0:X4}|{0}.
        /// </summary>
        internal static string FormatInt64Hex {
            get {
                return ResourceManager.GetString("FormatInt64Hex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatLinkedDocumentsSingleLine {
            get {
                return ResourceManager.GetString("FormatLinkedDocumentsSingleLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatObjectContainer {
            get {
                return ResourceManager.GetString("FormatObjectContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatObjectParent {
            get {
                return ResourceManager.GetString("FormatObjectParent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatObjectReference {
            get {
                return ResourceManager.GetString("FormatObjectReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatObjectReferencesSingleLine {
            get {
                return ResourceManager.GetString("FormatObjectReferencesSingleLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatString {
            get {
                return ResourceManager.GetString("FormatString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatStringMultiLine {
            get {
                return ResourceManager.GetString("FormatStringMultiLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatText {
            get {
                return ResourceManager.GetString("FormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:t}.
        /// </summary>
        internal static string FormatTime {
            get {
                return ResourceManager.GetString("FormatTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}.
        /// </summary>
        internal static string FormatTimeSpan {
            get {
                return ResourceManager.GetString("FormatTimeSpan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно преобразовать булевый тег в значение свойства.
        /// </summary>
        internal static string ImpossibleConvertBoolToPropertyValue {
            get {
                return ResourceManager.GetString("ImpossibleConvertBoolToPropertyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объектный идентификатор содержит неправильный формат.
        /// </summary>
        internal static string IncorrectFormatObjectID {
            get {
                return ResourceManager.GetString("IncorrectFormatObjectID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объектный идентификатор должен содержать {0} символов, а содержит только {1} символов.
        /// </summary>
        internal static string IncorrectLengthObjectID {
            get {
                return ResourceManager.GetString("IncorrectLengthObjectID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:D}.
        /// </summary>
        internal static string InformationSizeBytesFormat {
            get {
                return ResourceManager.GetString("InformationSizeBytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:F2} Гб.
        /// </summary>
        internal static string InformationSizeGigabytesFormat {
            get {
                return ResourceManager.GetString("InformationSizeGigabytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:D} Кб.
        /// </summary>
        internal static string InformationSizeKilobytesFormat {
            get {
                return ResourceManager.GetString("InformationSizeKilobytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:F2} Мб.
        /// </summary>
        internal static string InformationSizeMegabytesFormat {
            get {
                return ResourceManager.GetString("InformationSizeMegabytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:F2} Пб.
        /// </summary>
        internal static string InformationSizePetabytesFormat {
            get {
                return ResourceManager.GetString("InformationSizePetabytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:F2} Тб.
        /// </summary>
        internal static string InformationSizeTerabytesFormat {
            get {
                return ResourceManager.GetString("InformationSizeTerabytesFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимый аргумент.
        /// </summary>
        internal static string InvalidArgument {
            get {
                return ResourceManager.GetString("InvalidArgument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка в формате файла «{0}»:{1}.
        /// </summary>
        internal static string InvalidFilterFileFormat {
            get {
                return ResourceManager.GetString("InvalidFilterFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недопустимая длина строки.
        /// </summary>
        internal static string InvalidStringLength {
            get {
                return ResourceManager.GetString("InvalidStringLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модификация виртуальной папки невозможна..
        /// </summary>
        internal static string ModificationInVirtualFoldersIsNotAllowedText {
            get {
                return ResourceManager.GetString("ModificationInVirtualFoldersIsNotAllowedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в изменении данных объекта..
        /// </summary>
        internal static string ObjectModificationDenied {
            get {
                return ResourceManager.GetString("ObjectModificationDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка: не существует объект, данные которого нужно модифицировать..
        /// </summary>
        internal static string ObjectModificationIndexError {
            get {
                return ResourceManager.GetString("ObjectModificationIndexError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отказано в модификации свойства типа {0} для объекта типа {1}..
        /// </summary>
        internal static string PropertyModificationDenied {
            get {
                return ResourceManager.GetString("PropertyModificationDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка изменения свойства: не существует объект, которому принадлежит свойство..
        /// </summary>
        internal static string PropertyModificationIndexError {
            get {
                return ResourceManager.GetString("PropertyModificationIndexError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка модификации свойства: не существует объект или свойство, которыми принадлежит свойство..
        /// </summary>
        internal static string PropertyModificationIndicesError {
            get {
                return ResourceManager.GetString("PropertyModificationIndicesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер свойства превышает допустимый максимум..
        /// </summary>
        internal static string PropertyTooBig {
            get {
                return ResourceManager.GetString("PropertyTooBig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден тип, необходимый для декодирования XML-содержимого.
        /// </summary>
        internal static string RecurrentTypeNotFound {
            get {
                return ResourceManager.GetString("RecurrentTypeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На данный объект возникли ссылки со стороны других существующих объектов..
        /// </summary>
        internal static string ReferencedObjectNotExists {
            get {
                return ResourceManager.GetString("ReferencedObjectNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This is for test/fake DLLs only!.
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тег содержит флаг ptfMultiUser, но идентификатор пользователя по умолчанию не задан..
        /// </summary>
        internal static string TagContainptfMultiUserButDefaultUserOID {
            get {
                return ResourceManager.GetString("TagContainptfMultiUserButDefaultUserOID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип тега не соответствует типу значения свойства..
        /// </summary>
        internal static string TagTypeNotCorrespondToValueType {
            get {
                return ResourceManager.GetString("TagTypeNotCorrespondToValueType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на True.
        /// </summary>
        internal static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Этот тип не поддерживает множество ограничений. Допускается указывать не более одного ограничения.
        /// </summary>
        internal static string TypeNotSupportSeveralRestrictions {
            get {
                return ResourceManager.GetString("TypeNotSupportSeveralRestrictions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неопределенный тип в формате записи..
        /// </summary>
        internal static string UndefineFormatType {
            get {
                return ResourceManager.GetString("UndefineFormatType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комбинация типов не поддерживается: объединение.
        /// </summary>
        internal static string UnionUnsupported {
            get {
                return ResourceManager.GetString("UnionUnsupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный атрибут.
        /// </summary>
        internal static string UnknownAttribute {
            get {
                return ResourceManager.GetString("UnknownAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный элемент.
        /// </summary>
        internal static string UnknownElement {
            get {
                return ResourceManager.GetString("UnknownElement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный удаленный хост.
        /// </summary>
        internal static string UnknownHost {
            get {
                return ResourceManager.GetString("UnknownHost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный тип свойства.
        /// </summary>
        internal static string UnknownPropertyType {
            get {
                return ResourceManager.GetString("UnknownPropertyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестное ограничение.
        /// </summary>
        internal static string UnknownRestriction {
            get {
                return ResourceManager.GetString("UnknownRestriction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указано.
        /// </summary>
        internal static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неподдерживаемый формат.
        /// </summary>
        internal static string UnsupportedFormat {
            get {
                return ResourceManager.GetString("UnsupportedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неподдерживаемый тип свойства.
        /// </summary>
        internal static string UnsupportedPropertyType {
            get {
                return ResourceManager.GetString("UnsupportedPropertyType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неподдерживаемый тип тега.
        /// </summary>
        internal static string UnsupportedTagType {
            get {
                return ResourceManager.GetString("UnsupportedTagType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неподдерживаемый расширенный тип тега.
        /// </summary>
        internal static string UnsupportedTagTypeExtended {
            get {
                return ResourceManager.GetString("UnsupportedTagTypeExtended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение атрибута userDefine равно однозначному, но тип тега не соответствует типу объектов Users..
        /// </summary>
        internal static string UserDefineButTypeIsNotUsers {
            get {
                return ResourceManager.GetString("UserDefineButTypeIsNotUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут userDefine не указан, но тип тега соответствует типу объектов Users..
        /// </summary>
        internal static string UserNotDefineButTypeIsUsers {
            get {
                return ResourceManager.GetString("UserNotDefineButTypeIsUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка устанавки OID пользователя по умолчанию: для этого тега флаг ptfMultiUser не установлен..
        /// </summary>
        internal static string UserOIDSetsButNotFlagptfMultiUser {
            get {
                return ResourceManager.GetString("UserOIDSetsButNotFlagptfMultiUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оказавшийся в области действия стиля тег версии будет перезаписан.
        /// </summary>
        internal static string VersionTagWillBeChanged {
            get {
                return ResourceManager.GetString("VersionTagWillBeChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на АРХИВ.
        /// </summary>
        internal static string VirtualContainer {
            get {
                return ResourceManager.GetString("VirtualContainer", resourceCulture);
            }
        }
    }
}
