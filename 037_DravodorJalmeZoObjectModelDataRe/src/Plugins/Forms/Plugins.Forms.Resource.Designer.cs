namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to Доступ запрещен.
        /// </summary>
        internal static string AccessDeniedCaption {
            get {
                return ResourceManager.GetString("AccessDeniedCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пользователю &apos;{0}&apos; запрещен доступ к данной функции: {1}..
        /// </summary>
        internal static string AccessDeniedMessage {
            get {
                return ResourceManager.GetString("AccessDeniedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * Внести общие изменения (доступно только для администраторов).
        /// </summary>
        internal static string ActionGlobalDesignModeText {
            get {
                return ResourceManager.GetString("ActionGlobalDesignModeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * Персональные изменения.
        /// </summary>
        internal static string ActionPersonalDesignModeItemText {
            get {
                return ResourceManager.GetString("ActionPersonalDesignModeItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Режим настройки...
        /// </summary>
        internal static string ActionPersonalDesignModeText {
            get {
                return ResourceManager.GetString("ActionPersonalDesignModeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Общие адресные книги системы.
        /// </summary>
        internal static string AddressBookContainerDesc {
            get {
                return ResourceManager.GetString("AddressBookContainerDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вложения.
        /// </summary>
        internal static string Attachment {
            get {
                return ResourceManager.GetString("Attachment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корневой объект вкладок наличия документа.
        /// </summary>
        internal static string AttachmentDescr {
            get {
                return ResourceManager.GetString("AttachmentDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отмена.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Представ.
        /// </summary>
        internal static string Card {
            get {
                return ResourceManager.GetString("Card", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Категории.
        /// </summary>
        internal static string CategoryAttribute {
            get {
                return ResourceManager.GetString("CategoryAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка для отображения списков категорий документа.
        /// </summary>
        internal static string CategoryAttributeDesc {
            get {
                return ResourceManager.GetString("CategoryAttributeDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удалить все настройки.
        /// </summary>
        internal static string ClearAllSettings {
            get {
                return ResourceManager.GetString("ClearAllSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вы действительно хотите удалить все настройки?.
        /// </summary>
        internal static string ClearAllSettingsQuestion {
            get {
                return ResourceManager.GetString("ClearAllSettingsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Щелкните мышью для просмотра справки.
        /// </summary>
        internal static string ClickForHelp {
            get {
                return ResourceManager.GetString("ClickForHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Адресная книга по сотрудникам.
        /// </summary>
        internal static string Contacts {
            get {
                return ResourceManager.GetString("Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корневой объект вкладок адресной книги по сотрудникам.
        /// </summary>
        internal static string ContactsDesc {
            get {
                return ResourceManager.GetString("ContactsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Подразделения.
        /// </summary>
        internal static string Department {
            get {
                return ResourceManager.GetString("Department", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка с данными о вхождении сотрудника в подразделения.
        /// </summary>
        internal static string DepartmentDesc {
            get {
                return ResourceManager.GetString("DepartmentDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Подразделения.
        /// </summary>
        internal static string DepartmentFolders {
            get {
                return ResourceManager.GetString("DepartmentFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра по подразделениям.
        /// </summary>
        internal static string DepartmentFoldersDesc {
            get {
                return ResourceManager.GetString("DepartmentFoldersDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Почтовый список контактов.
        /// </summary>
        internal static string DistributionListDesc {
            get {
                return ResourceManager.GetString("DistributionListDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Документы.
        /// </summary>
        internal static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корневой объект вкладок списков документов.
        /// </summary>
        internal static string DocumentsDesc {
            get {
                return ResourceManager.GetString("DocumentsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Общие библиотеки системы.
        /// </summary>
        internal static string DocumentsLibrariesContainerDesc {
            get {
                return ResourceManager.GetString("DocumentsLibrariesContainerDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вид документа.
        /// </summary>
        internal static string DocumentType {
            get {
                return ResourceManager.GetString("DocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра по видам документов.
        /// </summary>
        internal static string DocumentTypeDesc {
            get {
                return ResourceManager.GetString("DocumentTypeDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле для редактирования.
        /// </summary>
        internal static string DocumentTypeField {
            get {
                return ResourceManager.GetString("DocumentTypeField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка данный, содержащая одно наличие документа для редактирования.
        /// </summary>
        internal static string DocumentTypeFieldDesc {
            get {
                return ResourceManager.GetString("DocumentTypeFieldDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Параметры вида документа.
        /// </summary>
        internal static string DocumentTypeFieldSettings {
            get {
                return ResourceManager.GetString("DocumentTypeFieldSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле с настройками данных для создания документов.
        /// </summary>
        internal static string DocumentTypeFieldSettingsDesc {
            get {
                return ResourceManager.GetString("DocumentTypeFieldSettingsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сотрудник.
        /// </summary>
        internal static string Employee {
            get {
                return ResourceManager.GetString("Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Синхронизируемый внешней системой сотрудник.
        /// </summary>
        internal static string EmployeeDesc {
            get {
                return ResourceManager.GetString("EmployeeDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Шифрование и подпись.
        /// </summary>
        internal static string EncryptionAndSignatureMenu {
            get {
                return ResourceManager.GetString("EncryptionAndSignatureMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ошибка загрузки формы..
        /// </summary>
        internal static string ErrorLoadingForm {
            get {
                return ResourceManager.GetString("ErrorLoadingForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выход.
        /// </summary>
        internal static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Внешние системы.
        /// </summary>
        internal static string ExternalModules {
            get {
                return ResourceManager.GetString("ExternalModules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Корневой объект вкладок внешних модулей системы.
        /// </summary>
        internal static string ExternalModulesDesc {
            get {
                return ResourceManager.GetString("ExternalModulesDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Происходит диалог с менеджером форм.
        /// </summary>
        internal static string FormManagerFormOpening {
            get {
                return ResourceManager.GetString("FormManagerFormOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Данные о поле сотрудников.
        /// </summary>
        internal static string GenderDesc {
            get {
                return ResourceManager.GetString("GenderDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Внешний контейнер GroupedViews.
        /// </summary>
        internal static string GroupedViewsContainerFormDescription {
            get {
                return ResourceManager.GetString("GroupedViewsContainerFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GroupedViews контейнер.
        /// </summary>
        internal static string GroupedViewsContainerFormName {
            get {
                return ResourceManager.GetString("GroupedViewsContainerFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Использовать участников группы.
        /// </summary>
        internal static string GroupParticipants {
            get {
                return ResourceManager.GetString("GroupParticipants", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра по участникам группы. В этом случае, в качестве фильтра будут учитываться корневые объекты пользователей каждого из участников выбранной группы.
        /// </summary>
        internal static string GroupParticipantsDesc {
            get {
                return ResourceManager.GetString("GroupParticipantsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Справочная информация не доступна.
        /// </summary>
        internal static string HelpRecordHasNoURL {
            get {
                return ResourceManager.GetString("HelpRecordHasNoURL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Нет такой записи о справке.
        /// </summary>
        internal static string HelpRecordNotExists {
            get {
                return ResourceManager.GetString("HelpRecordNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пользователь.
        /// </summary>
        internal static string Human {
            get {
                return ResourceManager.GetString("Human", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пользователь системы, не синхронизируемый.
        /// </summary>
        internal static string HumanDesc {
            get {
                return ResourceManager.GetString("HumanDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageAgree {
            get {
                object obj = ResourceManager.GetObject("imageAgree", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageCancel {
            get {
                object obj = ResourceManager.GetObject("imageCancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageDeleteDocument {
            get {
                object obj = ResourceManager.GetObject("imageDeleteDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageEye {
            get {
                object obj = ResourceManager.GetObject("imageEye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageEyeGray {
            get {
                object obj = ResourceManager.GetObject("imageEyeGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageEyeOff {
            get {
                object obj = ResourceManager.GetObject("imageEyeOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageEyeOffGray {
            get {
                object obj = ResourceManager.GetObject("imageEyeOffGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageFormSettings {
            get {
                object obj = ResourceManager.GetObject("imageFormSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageGarbage {
            get {
                object obj = ResourceManager.GetObject("imageGarbage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageReload {
            get {
                object obj = ResourceManager.GetObject("imageReload", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Загрузка файла....
        /// </summary>
        internal static string LoadingFile {
            get {
                return ResourceManager.GetString("LoadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Почтовый адрес.
        /// </summary>
        internal static string MailUserDesc {
            get {
                return ResourceManager.GetString("MailUserDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Действия.
        /// </summary>
        internal static string MenuItemActions {
            get {
                return ResourceManager.GetString("MenuItemActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Правка.
        /// </summary>
        internal static string MenuItemEdit {
            get {
                return ResourceManager.GetString("MenuItemEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Файл.
        /// </summary>
        internal static string MenuItemFile {
            get {
                return ResourceManager.GetString("MenuItemFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Помощь.
        /// </summary>
        internal static string MenuItemHelp {
            get {
                return ResourceManager.GetString("MenuItemHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Показать &amp;справку.
        /// </summary>
        internal static string MenuItemHelpShow {
            get {
                return ResourceManager.GetString("MenuItemHelpShow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Сервис.
        /// </summary>
        internal static string MenuItemTools {
            get {
                return ResourceManager.GetString("MenuItemTools", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to М&amp;ожно &amp;Подумать.
        /// </summary>
        internal static string MenuItemView {
            get {
                return ResourceManager.GetString("MenuItemView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Предпросмотр снизу.
        /// </summary>
        internal static string MenuItemViewPreviewBottom {
            get {
                return ResourceManager.GetString("MenuItemViewPreviewBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Предпросмотр во весь экран.
        /// </summary>
        internal static string MenuItemViewPreviewFullScreen {
            get {
                return ResourceManager.GetString("MenuItemViewPreviewFullScreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Предпросмотр справа.
        /// </summary>
        internal static string MenuItemViewPreviewRight {
            get {
                return ResourceManager.GetString("MenuItemViewPreviewRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MODULE.
        /// </summary>
        internal static string MODULE {
            get {
                return ResourceManager.GetString("MODULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тестовый модуль, заменяющий собой другие модули системы. Возникает при разработке функциональности связи с новыми, недоступными еще внешними системами.
        /// </summary>
        internal static string MODULE_DESC {
            get {
                return ResourceManager.GetString("MODULE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо сохранить изменения?.
        /// </summary>
        internal static string Msg_SaveObject {
            get {
                return ResourceManager.GetString("Msg_SaveObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Записи.
        /// </summary>
        internal static string NumDocumentType {
            get {
                return ResourceManager.GetString("NumDocumentType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Объект.
        /// </summary>
        internal static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Стандартный объект.
        /// </summary>
        internal static string ObjectDesc {
            get {
                return ResourceManager.GetString("ObjectDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Должность.
        /// </summary>
        internal static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра по должностям.
        /// </summary>
        internal static string PositionDesc {
            get {
                return ResourceManager.GetString("PositionDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PreviewBottom {
            get {
                object obj = ResourceManager.GetObject("PreviewBottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PreviewFullScreen {
            get {
                object obj = ResourceManager.GetObject("PreviewFullScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В нижней части окна.
        /// </summary>
        internal static string PreviewModeBottomText {
            get {
                return ResourceManager.GetString("PreviewModeBottomText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Режимы просмотра документов.
        /// </summary>
        internal static string PreviewModeDescription {
            get {
                return ResourceManager.GetString("PreviewModeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to В правой части окна.
        /// </summary>
        internal static string PreviewModeRightText {
            get {
                return ResourceManager.GetString("PreviewModeRightText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap PreviewRight {
            get {
                object obj = ResourceManager.GetObject("PreviewRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Комментарий.
        /// </summary>
        internal static string PropertyFieldFordCaption {
            get {
                return ResourceManager.GetString("PropertyFieldFordCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле, комментарий...
        /// </summary>
        internal static string PropertyFieldFordCaptionDesc {
            get {
                return ResourceManager.GetString("PropertyFieldFordCaptionDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаленный обьект ообщил, что выдача ревизионного номера невозможна..
        /// </summary>
        internal static string RemoteTicketDenied {
            get {
                return ResourceManager.GetString("RemoteTicketDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Невозможно получить номер ревизии, так как аккаунт либо не подключен, либо разорвал соединение..
        /// </summary>
        internal static string RemoteTicketNotConnected {
            get {
                return ResourceManager.GetString("RemoteTicketNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удалить.
        /// </summary>
        internal static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удалить документ из системы.
        /// </summary>
        internal static string RemoveDocumentFromSystem {
            get {
                return ResourceManager.GetString("RemoveDocumentFromSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удалить данные об изменениях...
        /// </summary>
        internal static string RemoveUsersSettings {
            get {
                return ResourceManager.GetString("RemoveUsersSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Восстановить предопределенные.
        /// </summary>
        internal static string ResetGlobalSettings {
            get {
                return ResourceManager.GetString("ResetGlobalSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Включить отображение системных форм.
        /// </summary>
        internal static string ResetHiddenForms {
            get {
                return ResourceManager.GetString("ResetHiddenForms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вы действительно хотите отобразить скрытые системные формы? Для этого потребуется перезапустить программу.
        /// </summary>
        internal static string ResetHiddenFormsAskText {
            get {
                return ResourceManager.GetString("ResetHiddenFormsAskText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сброс состояния меню...
        /// </summary>
        internal static string ResetHiddenFormsCaption {
            get {
                return ResourceManager.GetString("ResetHiddenFormsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Восстановить рабочие настройки окна.
        /// </summary>
        internal static string ResetPersonalSettings {
            get {
                return ResourceManager.GetString("ResetPersonalSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Оригинальные настройки формы.
        /// </summary>
        internal static string ResetToDefault {
            get {
                return ResourceManager.GetString("ResetToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Роль.
        /// </summary>
        internal static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра пользовательских ролей документооборота.
        /// </summary>
        internal static string RoleDesc {
            get {
                return ResourceManager.GetString("RoleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранить.
        /// </summary>
        internal static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cохранить и закрыть.
        /// </summary>
        internal static string SaveChangesAndCloseForm {
            get {
                return ResourceManager.GetString("SaveChangesAndCloseForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо сохранить текущие настройки?.
        /// </summary>
        internal static string SaveDesignSettingsQuestion {
            get {
                return ResourceManager.GetString("SaveDesignSettingsQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Версия клиента и сервера должна совпадать.
        ///
        ///Требуется обновле [остаток строки не показан].
        /// </summary>
        internal static string ServerIsOld {
            get {
                return ResourceManager.GetString("ServerIsOld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка различной информации в разрезе подразделений, документов, пользователей.
        /// </summary>
        internal static string StatisticDesc {
            get {
                return ResourceManager.GetString("StatisticDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Эта вкладка всегда отображается.
        /// </summary>
        internal static string ThisTabCannotBeHidden {
            get {
                return ResourceManager.GetString("ThisTabCannotBeHidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обновить.
        /// </summary>
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо также обновить представления сведений о подразделениях и папках с открытыми документами..
        /// </summary>
        internal static string UpdateViewsDepartnments {
            get {
                return ResourceManager.GetString("UpdateViewsDepartnments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Пользователь.
        /// </summary>
        internal static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра пользователей системы документооборота.
        /// </summary>
        internal static string UserDesc {
            get {
                return ResourceManager.GetString("UserDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вход в систему.
        /// </summary>
        internal static string UserEntryPoint {
            get {
                return ResourceManager.GetString("UserEntryPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка данных входа пользователя в систему документооборота.
        /// </summary>
        internal static string UserEntryPointDesc {
            get {
                return ResourceManager.GetString("UserEntryPointDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Группа пользователей.
        /// </summary>
        internal static string UserGroup {
            get {
                return ResourceManager.GetString("UserGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вкладка настройки фильтра групп пользователей системы документооборота.
        /// </summary>
        internal static string UserGroupDesc {
            get {
                return ResourceManager.GetString("UserGroupDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving error.
        /// </summary>
        internal static string SavingExceptionCaption {
            get {
                return ResourceManager.GetString("SavingExceptionCaption", resourceCulture);
            }
        }
    }
}
