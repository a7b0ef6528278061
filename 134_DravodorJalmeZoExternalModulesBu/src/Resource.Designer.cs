namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic {
    /// <summary>
    ///   Класс ресурса с привязкой для поиска строк, привязанных к определенной культуре и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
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
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Все документы.
        /// </summary>
        internal static string AnyDocumentTypeName {
            get {
                return ResourceManager.GetString("AnyDocumentTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон документа назначен подразделению: {0}. При его использовании необходимо учесть, что данный вид документов предназначается именно для вышеуказанного подразделения..
        /// </summary>
        internal static string AssistDocumentType {
            get {
                return ResourceManager.GetString("AssistDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива, применяемая при обработке шаблонов документов, поддерживает следующие параметры:
        ///name - имя поля исходного объекта JalmeZo;
        ///modify - определяет использование обновленных значений полей объекта, возможные значения: true и false, по умолчанию false. В случае modify=&quot;true&quot; используются обновленные значения полей объекта. Например, если значение поля «Входящий номер» у выбранного документа обновляется при обработке шаблона, то на момент обработки шаблона для директивы с параметрам [rest of string was truncat [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string AssistField_Params1 {
            get {
                return ResourceManager.GetString("AssistField_Params1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В поле path указывается путь к полю, подлежащий обработке. Поддерживаются следующие форматы, например,&quot;{UUID=&lt;UUID поля&gt;}/{UUID=&lt;UUID поля&gt;}&quot;, а также {path.execute=&quot;true|false&quot;}.
        /// </summary>
        internal static string AssistField_ReferenceParams {
            get {
                return ResourceManager.GetString("AssistField_ReferenceParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива, предназначенная для работы со связями, поддерживает следующие параметры:
        ///id - указывается одно из значений: user, involved, subject или  document;
        ///modify - определяет использование обновленных значений полей объекта, возможные значения: true и false, по умолчанию false. В случае modify=&quot;true&quot; используются обновленные значения полей объекта. Например, если значение поля «Входящий номер» у выбранного документа обновляется при обработке шаблона, то на момент обработки шаблона для директивы с параметрами &lt;fld path=&quot;{UUID=51EC1A11-11C1-4C2B-[rest of string was truncated]&quot;;.
        /// </summary>
        internal static string AssistFieldReference_Params {
            get {
                return ResourceManager.GetString("AssistFieldReference_Params", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные документа, относящегося к связи.
        /// </summary>
        internal static string AssistFieldReferences_InnerDictionary {
            get {
                return ResourceManager.GetString("AssistFieldReferences_InnerDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива, предназначенная для группировки полей одного объекта.
        /// </summary>
        internal static string AssistFiledInnerDictionary {
            get {
                return ResourceManager.GetString("AssistFiledInnerDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматическая подстановка полей из вложения не производится для полей документа JalmeZo, чьи значения могут меняться при обработке шаблона. Подстановка производится только для полей общего словаря и полей документа, значения которых устанавливаются только пользователем – например, для темы документа при подстановке из папки.
        /// </summary>
        internal static string AssistFolder {
            get {
                return ResourceManager.GetString("AssistFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива, предназначенная для группировки полей одного объекта.
        /// </summary>
        internal static string AssistInnerDictionary {
            get {
                return ResourceManager.GetString("AssistInnerDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива, предназначенная для группировки полей одного объекта, на вход принимает следующие параметры:
        ///name - название группирующего тега, может отличаться от имени объекта;
        ///id - указывается одно из значений: user, originator, subject, document, owner или user_category;
        ///modify - определяет использование обновленных значений полей объекта, возможные значения: true и false, по умолчанию false. В случае modify=&quot;true&quot; используются обновленные значения полей объекта. Например, если значение поля «Входящий номер» у выбранного документа обновляется при обработке  [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string AssistInnerDictionary_Params {
            get {
                return ResourceManager.GetString("AssistInnerDictionary_Params", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доступные к использованию директивы, вынесенные в справку (F1):.
        /// </summary>
        internal static string AssistObject {
            get {
                return ResourceManager.GetString("AssistObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полезный синтаксический элемент, позволяющий избежать написания громоздких path-ссылок на поле с фиксированным идентификатором UUID. Для этого используется специальная конструкция.  В подавляющем большинстве случаев данный синтаксический элемент необходимо использовать в директивах &lt;field&gt; и &lt;inode&gt;.
        ///
        ///Любой путь &lt;field&gt;, может быть записан следующим образом&lt;br&gt;,  &lt;span&gt;&lt;field  srv:path=&apos;{UUID=1259F0C0-FFD7-4E85-B07A-137B9D20CB8F}&apos;  srv:modify=&apos;false&apos;/
        ///&gt;&lt;/span&gt;&lt;br&gt;,  можно записать альтернативным способом с помощью специальной директивы&lt;br&gt;,  &lt;span
        ///&gt;&amp;lt;s&lt;isttag&gt;srv:path:{id}/&apos;{UUID=1259F0C0-FFD7-4E85-B07A-137B9D20CB8F}&apos;&lt;/span&gt;&lt;br&gt;.
        ///&gt;&lt;p&gt;
        ///
        ///&lt;span class=&quot;alert&quot;&gt;Внимание!&lt;/span&gt; Рекомендуется для записи директив srv:path использовать именно вышеописанный сокращенный метод. Таким образом, будет получено с [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string AssistWithId {
            get {
                return ResourceManager.GetString("AssistWithId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полезный синтаксический элемент, позволяющий избежать написания громоздких path-ссылок на поле с фиксированным идентификатором UUID. Для этого используется специальная конструкция с подстановкой id в путь вида:&lt;br&gt;путь до объекта/{id}/{UUID=&lt;UUID поля&gt;}/путь до  поля.
        ///&lt;p&gt;
        ///В подавляющем большинстве случаев данный синтаксический элемент необходимо использовать в директивах &lt;foreach&gt;.
        /// Любой путь &lt;foreach&gt; может быть записан следующим образом &lt;br&gt; &lt;span&gt;&lt;forea [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string AssistWithId1 {
            get {
                return ResourceManager.GetString("AssistWithId1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приложения.
        /// </summary>
        internal static string AttachedObjects {
            get {
                return ResourceManager.GetString("AttachedObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:yyyy.MM.dd-HH.mm}-{1}.
        /// </summary>
        internal static string AuxilaryFolderFormat {
            get {
                return ResourceManager.GetString("AuxilaryFolderFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Служебные папки сотрудников.
        /// </summary>
        internal static string AuxilaryFolderRootName {
            get {
                return ResourceManager.GetString("AuxilaryFolderRootName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Началась установка ACL списков..
        /// </summary>
        internal static string BeginSetACLs {
            get {
                return ResourceManager.GetString("BeginSetACLs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль бизнес-логики запускается....
        /// </summary>
        internal static string BusinessLogicRunning {
            get {
                return ResourceManager.GetString("BusinessLogicRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Модуль бизнес-логики остановлен до {0}.
        /// </summary>
        internal static string BusinessLogicStopped {
            get {
                return ResourceManager.GetString("BusinessLogicStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет конвертация бизнес-объектов....
        /// </summary>
        internal static string BusinessObjectsConvertation {
            get {
                return ResourceManager.GetString("BusinessObjectsConvertation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден атрибут категорий, функциональность работы с общими словарями будет отключена..
        /// </summary>
        internal static string CategoryAttributeNotFound {
            get {
                return ResourceManager.GetString("CategoryAttributeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден атрибут категорий, функциональность работы с категориями будет отключена..
        /// </summary>
        internal static string CategoryAttributesNotFound {
            get {
                return ResourceManager.GetString("CategoryAttributesNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена категория, функциональность работы с категориями будет отключена..
        /// </summary>
        internal static string CategoryNotFound {
            get {
                return ResourceManager.GetString("CategoryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка сделать ревизией последней категории, либо не самую новую.
        /// </summary>
        internal static string CategoryVersionIsInvalidOrNotFound {
            get {
                return ResourceManager.GetString("CategoryVersionIsInvalidOrNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало очистки пользовательских полей ссылок…
        /// </summary>
        internal static string ClearingUserReferenceProperties {
            get {
                return ResourceManager.GetString("ClearingUserReferenceProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистка пользовательских полей ссылок успешно завершена.
        /// </summary>
        internal static string ClearingUserReferencePropertiesDone {
            get {
                return ResourceManager.GetString("ClearingUserReferencePropertiesDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Системные справочники JalmeZo.
        /// </summary>
        internal static string CommonObjectsDisplayName {
            get {
                return ResourceManager.GetString("CommonObjectsDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект содержит неконвертируемые в новые типы документов объекты..
        /// </summary>
        internal static string ContainInconveribleObject {
            get {
                return ResourceManager.GetString("ContainInconveribleObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} документ содержит неконвертируемые в новые типы документов объекты..
        /// </summary>
        internal static string ContainInconvertibleObject_SetDocumentType {
            get {
                return ResourceManager.GetString("ContainInconvertibleObject_SetDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект {0} содержит неправильный формат даты..
        /// </summary>
        internal static string ContainInvalidFormat {
            get {
                return ResourceManager.GetString("ContainInvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип документа {0} содержит некорректное значение поля «Класс документа (MAPI)».
        /// </summary>
        internal static string ContainInvalidMAPIMessageClass {
            get {
                return ResourceManager.GetString("ContainInvalidMAPIMessageClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уже существует конвертер для объекта {0}..
        /// </summary>
        internal static string ConverterAlreadyHasBeenRegistered {
            get {
                return ResourceManager.GetString("ConverterAlreadyHasBeenRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка вызова конвертера {0}..
        /// </summary>
        internal static string ConverterInvokingError {
            get {
                return ResourceManager.GetString("ConverterInvokingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертер {0} зарегистрирован успешно..
        /// </summary>
        internal static string ConverterRegistered {
            get {
                return ResourceManager.GetString("ConverterRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В объекте {0} не удалось найти свойство {1}..
        /// </summary>
        internal static string CouldntFoundProperty {
            get {
                return ResourceManager.GetString("CouldntFoundProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Созданный field вместо отсутствующего reference.
        /// </summary>
        internal static string CreatedFieldInsteadOfReference {
            get {
                return ResourceManager.GetString("CreatedFieldInsteadOfReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертер: {0} используется по умолчанию..
        /// </summary>
        internal static string DefaultConverter {
            get {
                return ResourceManager.GetString("DefaultConverter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертер {0} зарегистрирован для использования по умолчанию..
        /// </summary>
        internal static string DefaultConverterRegistered {
            get {
                return ResourceManager.GetString("DefaultConverterRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление неиспользуемых схем….
        /// </summary>
        internal static string DeletingUnusedSchema {
            get {
                return ResourceManager.GetString("DeletingUnusedSchema", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление неиспользуемых схем завершено..
        /// </summary>
        internal static string DeletingUnusedSchemaOver {
            get {
                return ResourceManager.GetString("DeletingUnusedSchemaOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь подразделений.
        /// </summary>
        internal static string DepartmentDictionaryName {
            get {
                return ResourceManager.GetString("DepartmentDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имеется потомок в шаблоне  с таким же именем, как папка подразделения, но не установлен режим работы с шаблоном «На месте».
        /// </summary>
        internal static string DepartmentManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName {
            get {
                return ResourceManager.GetString("DepartmentManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корневая папка подразделений не найдена..
        /// </summary>
        internal static string DepartmentManagementDepartmentFoldersRootNotFound {
            get {
                return ResourceManager.GetString("DepartmentManagementDepartmentFoldersRootNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория {0} не является потомком категории «Подразделение».
        /// </summary>
        internal static string DepartmentManagementDepartmentHasBadCategory {
            get {
                return ResourceManager.GetString("DepartmentManagementDepartmentHasBadCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение {0} не отнесено ни к одной категории..
        /// </summary>
        internal static string DepartmentManagementDepartmentHasNotAnyCategory {
            get {
                return ResourceManager.GetString("DepartmentManagementDepartmentHasNotAnyCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделения в подразделении всё ещё имеются..
        /// </summary>
        internal static string DepartmentManagementDepartmentStillInDepartment {
            get {
                return ResourceManager.GetString("DepartmentManagementDepartmentStillInDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подразделение «{0}» с идентификатором {1}.
        /// </summary>
        internal static string DepartmentManagementDepartmentWithOID {
            get {
                return ResourceManager.GetString("DepartmentManagementDepartmentWithOID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудники в подразделении всё ещё имеются..
        /// </summary>
        internal static string DepartmentManagementEmployeesStillInDepartment {
            get {
                return ResourceManager.GetString("DepartmentManagementEmployeesStillInDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудники в подразделении и его подразделениях всё ещё имеются..
        /// </summary>
        internal static string DepartmentManagementEmployeesStillInDepartments {
            get {
                return ResourceManager.GetString("DepartmentManagementEmployeesStillInDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудник «{0}» с идентификатором {1}.
        /// </summary>
        internal static string DepartmentManagementEmployeeWithOID {
            get {
                return ResourceManager.GetString("DepartmentManagementEmployeeWithOID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаляемый объект не является подразделением..
        /// </summary>
        internal static string DepartmentManagementRemovingObjectIsNotDepartment {
            get {
                return ResourceManager.GetString("DepartmentManagementRemovingObjectIsNotDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Родительский объект удаляемого подразделения не является подразделением..
        /// </summary>
        internal static string DepartmentManagementRemovingParentIsNotDepartment {
            get {
                return ResourceManager.GetString("DepartmentManagementRemovingParentIsNotDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь шаблонов заголовков подразделений.
        /// </summary>
        internal static string DepartmentTemplateDictionaryName {
            get {
                return ResourceManager.GetString("DepartmentTemplateDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ &quot;{0}&quot; был помещен в папку &quot;{1}&quot;..
        /// </summary>
        internal static string DocumentSentToContainer {
            get {
                return ResourceManager.GetString("DocumentSentToContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип документа.
        /// </summary>
        internal static string DocumentType {
            get {
                return ResourceManager.GetString("DocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация объекта Тип документа завершена..
        /// </summary>
        internal static string DocumentTypeConvertationFinished {
            get {
                return ResourceManager.GetString("DocumentTypeConvertationFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект содержит значение класса электронного письма, не совместимое ни с одним из типов документов: {0}. Это значение не будет добавлено..
        /// </summary>
        internal static string DocumentTypeCouldntbeConverted_UnknownMAPIClass {
            get {
                return ResourceManager.GetString("DocumentTypeCouldntbeConverted_UnknownMAPIClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо присвоить значения полю {0} или соответствующему свойству объекта. В противном случае будут сохранены значения поля, которые являются значениями поля {0} по умолчанию..
        /// </summary>
        internal static string DocumentTypeMissed_Instructions {
            get {
                return ResourceManager.GetString("DocumentTypeMissed_Instructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория документа, к которому привязывается шаблон.
        /// </summary>
        internal static string DocumentTypeNotSet {
            get {
                return ResourceManager.GetString("DocumentTypeNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип документа.
        /// </summary>
        internal static string DocumentTypes {
            get {
                return ResourceManager.GetString("DocumentTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет конвертация объектов Тип документа....
        /// </summary>
        internal static string DocumentTypesConvertation {
            get {
                return ResourceManager.GetString("DocumentTypesConvertation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружены объекты, содержащие значение класса электронного письма, которые не совместимы ни с одним из типов документов, они неконвертируемы и не будут добавлены в типы документов: {0}. Присвойте эти объекты вручную подразделению с типом документов «Все документы»..
        /// </summary>
        internal static string DocumentTypesCouldntbeConverted_UnknownMAPIClass {
            get {
                return ResourceManager.GetString("DocumentTypesCouldntbeConverted_UnknownMAPIClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Типы документов.
        /// </summary>
        internal static string DocumentTypesFilterName {
            get {
                return ResourceManager.GetString("DocumentTypesFilterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При обработке шаблона данного типа документа для пояснениям к использованию шаблонов обрабатываться не будут. При вводе нового сопроводительного письма представленный в шаблоне код, необходимо использовать для обеспечения функционирования. В случае, если такой код использовался только для реализации пояснений. Препятствие должно быть изменено на &quot;Сопроводительное письмо {0}&quot;..
        /// </summary>
        internal static string DocumentWillBeRenamed {
            get {
                return ResourceManager.GetString("DocumentWillBeRenamed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка шаблона назначена сотруднику: {0}. При его использовании необходимо учесть, что данный вид документов предназначается именно для вышеуказанного сотрудника..
        /// </summary>
        internal static string EmployeeManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName {
            get {
                return ResourceManager.GetString("EmployeeManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория {0} не является потомком категории «Сотрудник».
        /// </summary>
        internal static string EmployeeManagementEmployeeHasBadCategory {
            get {
                return ResourceManager.GetString("EmployeeManagementEmployeeHasBadCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудник {0} не отнесен ни к одной категории..
        /// </summary>
        internal static string EmployeeManagementEmployeeHasNotAnyCategory {
            get {
                return ResourceManager.GetString("EmployeeManagementEmployeeHasNotAnyCategory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корневая папка служебных папок сотрудников не найдена..
        /// </summary>
        internal static string EmployeeManagementEmployeesAuxilaryFoldersRootNotFound {
            get {
                return ResourceManager.GetString("EmployeeManagementEmployeesAuxilaryFoldersRootNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корневая папка папок сотрудников не найдена..
        /// </summary>
        internal static string EmployeeManagementEmployeesFoldersRootNotFound {
            get {
                return ResourceManager.GetString("EmployeeManagementEmployeesFoldersRootNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь должностей.
        /// </summary>
        internal static string EmployeePositionDictionaryName {
            get {
                return ResourceManager.GetString("EmployeePositionDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствующий.
        /// </summary>
        internal static string EmployeeStateAbsent {
            get {
                return ResourceManager.GetString("EmployeeStateAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активный.
        /// </summary>
        internal static string EmployeeStateActive {
            get {
                return ResourceManager.GetString("EmployeeStateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь состояния сотрудника.
        /// </summary>
        internal static string EmployeeStateDictionaryName {
            get {
                return ResourceManager.GetString("EmployeeStateDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уволен.
        /// </summary>
        internal static string EmployeeStateFired {
            get {
                return ResourceManager.GetString("EmployeeStateFired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переведен.
        /// </summary>
        internal static string EmployeeStateMoved {
            get {
                return ResourceManager.GetString("EmployeeStateMoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В командировке.
        /// </summary>
        internal static string EmployeeStateOnBusinessTrip {
            get {
                return ResourceManager.GetString("EmployeeStateOnBusinessTrip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В отпуске.
        /// </summary>
        internal static string EmployeeStateOnLeave {
            get {
                return ResourceManager.GetString("EmployeeStateOnLeave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На больничном.
        /// </summary>
        internal static string EmployeeStateSick {
            get {
                return ResourceManager.GetString("EmployeeStateSick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь шаблонов заголовков сотрудников.
        /// </summary>
        internal static string EmployeeTemplateDictionaryName {
            get {
                return ResourceManager.GetString("EmployeeTemplateDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершена установка ACL списков..
        /// </summary>
        internal static string EndSetACLs {
            get {
                return ResourceManager.GetString("EndSetACLs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь перечислений.
        /// </summary>
        internal static string EnumeratorsDictionaryDisplayName {
            get {
                return ResourceManager.GetString("EnumeratorsDictionaryDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать вложение {0}..
        /// </summary>
        internal static string ErrorCreatingAttachment {
            get {
                return ResourceManager.GetString("ErrorCreatingAttachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки схемы, функциональность работы с общими словарями будет отключена..
        /// </summary>
        internal static string ErrorShemaLoading {
            get {
                return ResourceManager.GetString("ErrorShemaLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден атрибут категорий, функциональность будет отключена..
        /// </summary>
        internal static string ExecutionTaskContorolWillBeDisabledBecauseOfAttributeNotFound {
            get {
                return ResourceManager.GetString("ExecutionTaskContorolWillBeDisabledBecauseOfAttributeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден атрибут категорий, функциональность будет отключена..
        /// </summary>
        internal static string ExecutionTaskContorolWillBeDisabledBecauseOfAttributesNotFound {
            get {
                return ResourceManager.GetString("ExecutionTaskContorolWillBeDisabledBecauseOfAttributesNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена категория, функциональность  будет отключена..
        /// </summary>
        internal static string ExecutionTaskContorolWillBeDisabledBecauseOfCategoryNotFound {
            get {
                return ResourceManager.GetString("ExecutionTaskContorolWillBeDisabledBecauseOfCategoryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка получения менеджера событий..
        /// </summary>
        internal static string FailedToGetPersistentEventManager {
            get {
                return ResourceManager.GetString("FailedToGetPersistentEventManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Женский.
        /// </summary>
        internal static string Female {
            get {
                return ResourceManager.GetString("Female", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива для определения полей, вставляемых в документ. Имеет на входе следующие параметры: 
        ///   &quot;path&quot; – путь к полю из объекта, относительно корневого объекта. 
        ///    &quot;modify&quot; – определяет использование обновленных значений полей объекта, возможные значения: true и false, по умолчанию false. В случае modify=«true» используются обновленные значения полей объекта. Например, если значение поля «Входящий номер» у выбранного документа обновляется при обработке шаблона, то на момент обработки шаблона для директивы с пара [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string Field_Params {
            get {
                return ResourceManager.GetString("Field_Params", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Присоединенные документы.
        /// </summary>
        internal static string FieldAttachedDocuments {
            get {
                return ResourceManager.GetString("FieldAttachedDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось найти у объекта {0} поле {1}..
        /// </summary>
        internal static string FieldNotFound {
            get {
                return ResourceManager.GetString("FieldNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поле не имеет имени..
        /// </summary>
        internal static string FieldWithoutName {
            get {
                return ResourceManager.GetString("FieldWithoutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя файла.
        /// </summary>
        internal static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь правил.
        /// </summary>
        internal static string FiltersDictionaryDisplayName {
            get {
                return ResourceManager.GetString("FiltersDictionaryDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация связанных с пользователями объектов завершена..
        /// </summary>
        internal static string FinishConvertingAsociatedUsers {
            get {
                return ResourceManager.GetString("FinishConvertingAsociatedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закончена установка ACL списков..
        /// </summary>
        internal static string FinishedACLOptimization {
            get {
                return ResourceManager.GetString("FinishedACLOptimization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление папки завершено..
        /// </summary>
        internal static string FolderDeletionDone {
            get {
                return ResourceManager.GetString("FolderDeletionDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь полов.
        /// </summary>
        internal static string GenderDictionaryName {
            get {
                return ResourceManager.GetString("GenderDictionaryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не определена основная папка..
        /// </summary>
        internal static string GeneralFolderNotSet {
            get {
                return ResourceManager.GetString("GeneralFolderNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа пользователей {0}..
        /// </summary>
        internal static string GroupName {
            get {
                return ResourceManager.GetString("GroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разграничение доступа к папкам подразделений и папкам сотрудников средствами списков управления доступом.
        /// </summary>
        internal static string HumanResourceACLPluggableOptionDescription {
            get {
                return ResourceManager.GetString("HumanResourceACLPluggableOptionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разграничение доступа к папкам подразделений и папкам сотрудников.
        /// </summary>
        internal static string HumanResourceACLPluggableOptionName {
            get {
                return ResourceManager.GetString("HumanResourceACLPluggableOptionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начинается применение прав роли подразделения {0} на папку сотрудника …
        /// </summary>
        internal static string HumanResourcesRoleAccessBeginAplay {
            get {
                return ResourceManager.GetString("HumanResourcesRoleAccessBeginAplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закончено применение прав роли подразделения {0} на папку сотрудника …
        /// </summary>
        internal static string HumanResourcesRoleAccessEndAplay {
            get {
                return ResourceManager.GetString("HumanResourcesRoleAccessEndAplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подсловарь не имеет имени..
        /// </summary>
        internal static string InnerDictionaryWithoutName {
            get {
                return ResourceManager.GetString("InnerDictionaryWithoutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в поле {0} объекта {1} содержится недопустимое значение {2}..
        /// </summary>
        internal static string InvalidProperty {
            get {
                return ResourceManager.GetString("InvalidProperty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный контрольный код для документа {0}, отсылка временной метки не будет произведена..
        /// </summary>
        internal static string InvalidTad_Sending {
            get {
                return ResourceManager.GetString("InvalidTad_Sending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LibreOffice отказал в выполнении операции. Код ошибки:{0}.
        /// </summary>
        internal static string LibreOfficeProgrammError {
            get {
                return ResourceManager.GetString("LibreOfficeProgrammError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Началась загрузка серверных заданий....
        /// </summary>
        internal static string LoadServerTasksObjects {
            get {
                return ResourceManager.GetString("LoadServerTasksObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить серверные задания. За подробностями обратитесь к журналу..
        /// </summary>
        internal static string LoadServerTasksObjectsError {
            get {
                return ResourceManager.GetString("LoadServerTasksObjectsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мужской.
        /// </summary>
        internal static string Male {
            get {
                return ResourceManager.GetString("Male", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует значение поля «Класс документа (MAPI)». Cоответствующий тип документа не имеет привязки к классу  MAPI..
        /// </summary>
        internal static string MAPIMessageClassMissed {
            get {
                return ResourceManager.GetString("MAPIMessageClassMissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Директива для определения полей, вставляемых в документ в случае, когда указанный идентификатор UUID используется для многозначного поля. Имеет на входе следующие параметры:
        ///path – путь к полю из объекта, относительно корневого объекта. 
        ///modify – определяет использование обновленных значений полей объекта, возможные значения: true и false, по умолчанию false. В случае modify=«true» используются обновленные значения полей объекта. Например, если значение поля «Входящий номер» у выбранного документа обновляется при о [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string MVField {
            get {
                return ResourceManager.GetString("MVField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ответственные за данный шаблон папки будут удалены..
        /// </summary>
        internal static string NextFoldersWillBeDeleted {
            get {
                return ResourceManager.GetString("NextFoldersWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объекта «{0}» из категории не выполнено..
        /// </summary>
        internal static string NotContain_SampleGenerationFormat {
            get {
                return ResourceManager.GetString("NotContain_SampleGenerationFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ содержит ссылку на несуществующую запись в словаре.
        /// </summary>
        internal static string NotContainUsingDictionary {
            get {
                return ResourceManager.GetString("NotContainUsingDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связь и таким же именем, как в папке «Входящие» не обработана..
        /// </summary>
        internal static string NotContainUsingDictionary_Document {
            get {
                return ResourceManager.GetString("NotContainUsingDictionary_Document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словарь, отсылка временной метки не будет произведена..
        /// </summary>
        internal static string NotContainUsingDictionarySmall {
            get {
                return ResourceManager.GetString("NotContainUsingDictionarySmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект не содержит ссылки на папку «Входящие».
        /// </summary>
        internal static string NotContainUsingFolder {
            get {
                return ResourceManager.GetString("NotContainUsingFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект {0} не имеет подписей и контрольной суммы, временная метка не будет отправлена..
        /// </summary>
        internal static string NotHaveTagWillBeSent {
            get {
                return ResourceManager.GetString("NotHaveTagWillBeSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к LibreOffice не задан.
        /// </summary>
        internal static string NotSpecifiedLibreOfficeProgramm {
            get {
                return ResourceManager.GetString("NotSpecifiedLibreOfficeProgramm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Бизнес-логика находится на профилактике, конвертация объектов невозможна… 
        ///Обратитесь к системному администратору..
        /// </summary>
        internal static string ObjectsNotconvertingByBusinesslogic {
            get {
                return ResourceManager.GetString("ObjectsNotconvertingByBusinesslogic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Официальные словари.
        /// </summary>
        internal static string OfficialDictionaries {
            get {
                return ResourceManager.GetString("OfficialDictionaries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Родительский.
        /// </summary>
        internal static string ParentObject {
            get {
                return ResourceManager.GetString("ParentObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на См приложения..
        /// </summary>
        internal static string PleaseSeeAttachment {
            get {
                return ResourceManager.GetString("PleaseSeeAttachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Personal Folders.
        /// </summary>
        internal static string PrivateFolderRootUniqueName {
            get {
                return ResourceManager.GetString("PrivateFolderRootUniqueName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойство {0} объекта {1} содержит некорректное значение..
        /// </summary>
        internal static string PropertyUserWithIncorrectValue {
            get {
                return ResourceManager.GetString("PropertyUserWithIncorrectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление кэша подразделений....
        /// </summary>
        internal static string RefreshingDepartmentCache {
            get {
                return ResourceManager.GetString("RefreshingDepartmentCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кэш подразделений обновлен....
        /// </summary>
        internal static string RefreshingDepartmentCacheCompleted {
            get {
                return ResourceManager.GetString("RefreshingDepartmentCacheCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка групп категорий....
        /// </summary>
        internal static string SchemaCategoriesLoading {
            get {
                return ResourceManager.GetString("SchemaCategoriesLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка групп категорий завершена..
        /// </summary>
        internal static string SchemaCategoriesLoadingFinished {
            get {
                return ResourceManager.GetString("SchemaCategoriesLoadingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка данных схем....
        /// </summary>
        internal static string SchemaDataLoading {
            get {
                return ResourceManager.GetString("SchemaDataLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка данных схем завершена..
        /// </summary>
        internal static string SchemaDataLoadingOver {
            get {
                return ResourceManager.GetString("SchemaDataLoadingOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка схем....
        /// </summary>
        internal static string SchemaLoading {
            get {
                return ResourceManager.GetString("SchemaLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка схем завершена..
        /// </summary>
        internal static string SchemaLoadingFinished {
            get {
                return ResourceManager.GetString("SchemaLoadingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сессия {0} создана..
        /// </summary>
        internal static string ServerSessionCreated {
            get {
                return ResourceManager.GetString("ServerSessionCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сессия {0} успешно завершена..
        /// </summary>
        internal static string ServerSessionKilled {
            get {
                return ResourceManager.GetString("ServerSessionKilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало конвертации связанных с пользователями объектов…
        ///Конв. объектов типов: Документ, Согласование, Обработка обращения, Руководство, Резолюция, Протокол участника ВЗ, Подразделение и Сотрудник: {0}..
        /// </summary>
        internal static string StartConvertingAsociatedUsers {
            get {
                return ResourceManager.GetString("StartConvertingAsociatedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Началась установка ACL списков..
        /// </summary>
        internal static string StartedACLOptimization {
            get {
                return ResourceManager.GetString("StartedACLOptimization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не указан шаблон заголовка подразделения {0}..
        /// </summary>
        internal static string TemplateNotSetDepartment {
            get {
                return ResourceManager.GetString("TemplateNotSetDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет конвертация шаблонов и документов….
        /// </summary>
        internal static string TemplatesAndDocumentsConvertation {
            get {
                return ResourceManager.GetString("TemplatesAndDocumentsConvertation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конвертация шаблонов и документов завершена..
        /// </summary>
        internal static string TemplatesAndDocumentsConvertationFinished {
            get {
                return ResourceManager.GetString("TemplatesAndDocumentsConvertationFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Найдено слишком много xml файлов..
        /// </summary>
        internal static string TooManyXmlFilesFound {
            get {
                return ResourceManager.GetString("TooManyXmlFilesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект содержит значение класса электронного письма, не совместимое ни с одним из типов документов: {0}. Это значение будет проигнорировано..
        /// </summary>
        internal static string UnknownMAPIClassInconvertable {
            get {
                return ResourceManager.GetString("UnknownMAPIClassInconvertable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь {0} не имеет папку, по причине не указана категория, либо указана категория, не являющаяся потомком категории «Сотрудник»..
        /// </summary>
        internal static string UserHadNotFolders {
            get {
                return ResourceManager.GetString("UserHadNotFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект с OID={0} («{1}») был удален, ссылки на него не будут созданы..
        /// </summary>
        internal static string UserObjectHasBeenDeleted {
            get {
                return ResourceManager.GetString("UserObjectHasBeenDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект &quot;{0}&quot; (OID={1}) удален из пользовательского справочника, поэтому привязки не будут созданы..
        /// </summary>
        internal static string UserObjectHasBeenDeletedFromUD {
            get {
                return ResourceManager.GetString("UserObjectHasBeenDeletedFromUD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект с OID={0} не существует, ссылка на него не будет создана..
        /// </summary>
        internal static string UserObjectNotExists {
            get {
                return ResourceManager.GetString("UserObjectNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Связь &quot;{0}&quot; не может быть обработана, поскольку соответствующий участник (пользователь или группа) был удален из локального справочника..
        /// </summary>
        internal static string UserReferenceHasBeenRemovedFromUD {
            get {
                return ResourceManager.GetString("UserReferenceHasBeenRemovedFromUD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Атрибут Category

        ///Атрибут в WSDL, описывает следующие категории, использование которых ограничено только отображением элементов управления или дополнительными функциями результирующего приложения. Код сервисов (например, где практикуется отслеживание значений по ряду причин) не должен вычислять или полагаться на любые мнения, высказанные в категории. Тем не менее приветствуется фиксация категория или обязательного атрибута в порядке упрощения создания управляемого/адаптированн [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string ViewCategoryInstructions {
            get {
                return ResourceManager.GetString("ViewCategoryInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При обработке шаблона данного типа документа файлы подписей и контрольных сумм при сохранении документов в папке рабочего стола Personal Folders будут иметь новые имена в соответствии с шаблоном «{0}». Если в каталоге содержатся файлы с данным именем, то вид файла будет добавлен после данного шаблона. Если просмотр приводит к отображению идентичных имен открепленных подписей и контрольных сумм, то предоставляется следующий шаблон: {0} (1). Для меньшего спектра использов [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string WillBeRenamed_Category {
            get {
                return ResourceManager.GetString("WillBeRenamed_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объекту {0} не задано имя, ему будет присвоено имя объекта {1}..
        /// </summary>
        internal static string WithoutName_WillBeCalled {
            get {
                return ResourceManager.GetString("WithoutName_WillBeCalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У объекта нет имени. Будет использовано имя {0}..
        /// </summary>
        internal static string WithoutNameWillBeCalled {
            get {
                return ResourceManager.GetString("WithoutNameWillBeCalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на установлено 0 дней, то интервал ожидающей резолюции будет по умолчанию..
        /// </summary>
        internal static string WrongDayCountSet {
            get {
                return ResourceManager.GetString("WrongDayCountSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание! Xml-десериализация {0} объекта завершилась с ошибкой..
        /// </summary>
        internal static string XmlDeserializationError {
            get {
                return ResourceManager.GetString("XmlDeserializationError", resourceCulture);
            }
        }
    }
}
