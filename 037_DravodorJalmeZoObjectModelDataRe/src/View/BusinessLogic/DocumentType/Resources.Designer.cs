namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью such tool as ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources" +
                            "", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Создать новый вьювер для этого типа документа?.
        /// </summary>
        internal static string ActionCreateFolderThisTypeText {
            get {
                return ResourceManager.GetString("ActionCreateFolderThisTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый вьювер для типа док-та.
        /// </summary>
        internal static string ActionCreateNewAdminViewText {
            get {
                return ResourceManager.GetString("ActionCreateNewAdminViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать шаблон на веб-портале.
        /// </summary>
        internal static string ActionCreateTemplateOnWebPortalText {
            get {
                return ResourceManager.GetString("ActionCreateTemplateOnWebPortalText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить для данных папок и документов создавать расширенные свойства.
        /// </summary>
        internal static string ActionEnableFolderExtendedProperties {
            get {
                return ResourceManager.GetString("ActionEnableFolderExtendedProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка вьюверов.
        /// </summary>
        internal static string ActionSettingViewsCardText {
            get {
                return ResourceManager.GetString("ActionSettingViewsCardText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        internal static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавьте поля.
        /// </summary>
        internal static string AddFields {
            get {
                return ResourceManager.GetString("AddFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на AdvancedMode.
        /// </summary>
        internal static string AdvancedMode {
            get {
                return ResourceManager.GetString("AdvancedMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все.
        /// </summary>
        internal static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все категории.
        /// </summary>
        internal static string AllCategories {
            get {
                return ResourceManager.GetString("AllCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить выбранные поля?.
        /// </summary>
        internal static string AreYouSureWantToDeleteSelectedFields {
            get {
                return ResourceManager.GetString("AreYouSureWantToDeleteSelectedFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отсутствует атрибут &quot;документы&quot;.
        /// </summary>
        internal static string AttributeDocumentsIsMissingText {
            get {
                return ResourceManager.GetString("AttributeDocumentsIsMissingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Базовые типы док-тов.
        /// </summary>
        internal static string BaseDocumentTypes {
            get {
                return ResourceManager.GetString("BaseDocumentTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект с именем {0} не найден среди категорий.
        /// </summary>
        internal static string CategoryWithNameNotFound {
            get {
                return ResourceManager.GetString("CategoryWithNameNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать.
        /// </summary>
        internal static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новое поле.
        /// </summary>
        internal static string CreateField {
            get {
                return ResourceManager.GetString("CreateField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить выбранные поля.
        /// </summary>
        internal static string DeleteFields {
            get {
                return ResourceManager.GetString("DeleteFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Словари.
        /// </summary>
        internal static string Dictionaries {
            get {
                return ResourceManager.GetString("Dictionaries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Видим.
        /// </summary>
        internal static string Displayed {
            get {
                return ResourceManager.GetString("Displayed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ.
        /// </summary>
        internal static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документы.
        /// </summary>
        internal static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DocumentType_edit_16 {
            get {
                object obj = ResourceManager.GetObject("DocumentType_edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данный тип документа уже существует.
        /// </summary>
        internal static string DocumentTypeAlreadyExists {
            get {
                return ResourceManager.GetString("DocumentTypeAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указано грифа док-та.
        /// </summary>
        internal static string DocumentTypeSelectionFormDescription {
            get {
                return ResourceManager.GetString("DocumentTypeSelectionFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор типа документа.
        /// </summary>
        internal static string DocumentTypeSelectionFormName {
            get {
                return ResourceManager.GetString("DocumentTypeSelectionFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вниз.
        /// </summary>
        internal static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить поле вниз.
        /// </summary>
        internal static string DownFields {
            get {
                return ResourceManager.GetString("DownFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать поле.
        /// </summary>
        internal static string EditField {
            get {
                return ResourceManager.GetString("EditField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Field_add_16 {
            get {
                object obj = ResourceManager.GetObject("Field_add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Field_create_16 {
            get {
                object obj = ResourceManager.GetObject("Field_create_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Field_delete_16 {
            get {
                object obj = ResourceManager.GetObject("Field_delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Field_edit_16 {
            get {
                object obj = ResourceManager.GetObject("Field_edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка.
        /// </summary>
        internal static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap folder_new_image {
            get {
                object obj = ResourceManager.GetObject("folder_new_image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Функции.
        /// </summary>
        internal static string Functions {
            get {
                return ResourceManager.GetString("Functions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Иконка документа.
        /// </summary>
        internal static string IconDocumentInfo {
            get {
                return ResourceManager.GetString("IconDocumentInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Иконка папки.
        /// </summary>
        internal static string IconFolderInfo {
            get {
                return ResourceManager.GetString("IconFolderInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_folder_extended_props {
            get {
                object obj = ResourceManager.GetObject("image_folder_extended_props", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageDocument {
            get {
                object obj = ResourceManager.GetObject("imageDocument", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageDocument_16 {
            get {
                object obj = ResourceManager.GetObject("imageDocument_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageEarthSchema {
            get {
                object obj = ResourceManager.GetObject("imageEarthSchema", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изображения (*.jpg;*.jpeg;*.gif;*.png)|*.jpg;*.jpeg;*.gif;*.png.
        /// </summary>
        internal static string ImageFilter {
            get {
                return ResourceManager.GetString("ImageFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap imageFolder {
            get {
                object obj = ResourceManager.GetObject("imageFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя не соответствует выбранному типу..
        /// </summary>
        internal static string IncorectName {
            get {
                return ResourceManager.GetString("IncorectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку, внутри которой должен быть создан новый тип документа..
        /// </summary>
        internal static string MustSelectGroupPublishedDocumentsText {
            get {
                return ResourceManager.GetString("MustSelectGroupPublishedDocumentsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap navigate_down {
            get {
                object obj = ResourceManager.GetObject("navigate_down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap navigate_up {
            get {
                object obj = ResourceManager.GetObject("navigate_up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет доступных полей для добавления.
        /// </summary>
        internal static string NoFields {
            get {
                return ResourceManager.GetString("NoFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показ ссылки для данного типа папки не предусмотрен.
        /// </summary>
        internal static string NotAvailableLinkFolderTypeText {
            get {
                return ResourceManager.GetString("NotAvailableLinkFolderTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для создания шаблона или вьювера, возможно, понадобится перезагрузка документооборота.Если необходимо создать шаблон или вьювер, то нужно перезагрузить сервер приложений, с панели Сервер приложений => вкладка Регистратор => сформировать шаблоны и вьюверы, после перезагрузки сервера приложений нажать OK. Если перезагрузка сервера не требуется, и необходимо изменить параметры документооборота, то нажать кнопку Отмена.
        /// </summary>
        internal static string QuestionRecreatedText {
            get {
                return ResourceManager.GetString("QuestionRecreatedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны документов и вьюверы не будут созданы.Чтобы оба шаблоны и вьюверы были перезапуске оболочки из панели сервера приложений => вкладка Регистратор => сформировать шаблоны и вьюверы. . Вы действительно хотите продолжить?
        ///Да = Продолжение и перезапуск сервера.
        ///Отмена = Отмена.
        ///Нет = Продолжение без перезапуска сервера.
        /// </summary>
        internal static string QuestionScriptRemovedText {
            get {
                return ResourceManager.GetString("QuestionScriptRemovedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кавычка &quot;&quot;&quot;&quot;.
        /// </summary>
        internal static string QuoteReplaceText {
            get {
                return ResourceManager.GetString("QuoteReplaceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;&quot;&quot;&quot;.
        /// </summary>
        internal static string QuoteText {
            get {
                return ResourceManager.GetString("QuoteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Функция РЕГ не может быть использована..
        /// </summary>
        internal static string RegFunctionCannotBeUsed {
            get {
                return ResourceManager.GetString("RegFunctionCannotBeUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Требуется указать данные.
        /// </summary>
        internal static string RequiredField {
            get {
                return ResourceManager.GetString("RequiredField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать поля для копирования.
        /// </summary>
        internal static string SetupFieldsForCopyText {
            get {
                return ResourceManager.GetString("SetupFieldsForCopyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать скрытые поля.
        /// </summary>
        internal static string ShowHiddenFields {
            get {
                return ResourceManager.GetString("ShowHiddenFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Упрощенный.
        /// </summary>
        internal static string SimpleMode {
            get {
                return ResourceManager.GetString("SimpleMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Слеш /.
        /// </summary>
        internal static string SlashReplaceText {
            get {
                return ResourceManager.GetString("SlashReplaceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на /.
        /// </summary>
        internal static string SlashText {
            get {
                return ResourceManager.GetString("SlashText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap spy {
            get {
                object obj = ResourceManager.GetObject("spy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данное поле определено в системе и не подлежит изменению.
        /// </summary>
        internal static string SystemFieldCantBeEdited {
            get {
                return ResourceManager.GetString("SystemFieldCantBeEdited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон успешно создан.
        /// </summary>
        internal static string TemplateCreatedSuccessfullyText {
            get {
                return ResourceManager.GetString("TemplateCreatedSuccessfullyText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap text_rich_marked {
            get {
                object obj = ResourceManager.GetObject("text_rich_marked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден уникальный путь для сохранения файла. Убедитесь, что не устанавливаетесь по сетевому пути и повторите попытку. Попробуйте переместить документы на диск, а затем их установить..
        /// </summary>
        internal static string UniqueNameNotFound {
            get {
                return ResourceManager.GetString("UniqueNameNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вверх.
        /// </summary>
        internal static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить поле вверх.
        /// </summary>
        internal static string UpFields {
            get {
                return ResourceManager.GetString("UpFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на AndMode.
        /// </summary>
        internal static string VisibleHidden {
            get {
                return ResourceManager.GetString("VisibleHidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для добавления функций необходимо сохранить тип докумена..
        /// </summary>
        internal static string YouMustSaveDocumentTypeText {
            get {
                return ResourceManager.GetString("YouMustSaveDocumentTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выбор изображения.
        /// </summary>
        internal static string SelectImageFormText {
            get {
                return ResourceManager.GetString("SelectImageFormText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Обзор....
        /// </summary>
        internal static string SelectImageBrowseText {
            get {
                return ResourceManager.GetString("SelectImageBrowseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Текущее.
        /// </summary>
        internal static string SelectImageCurrentText {
            get {
                return ResourceManager.GetString("SelectImageCurrentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ОК.
        /// </summary>
        internal static string SelectImageOKText {
            get {
                return ResourceManager.GetString("SelectImageOKText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отмена.
        /// </summary>
        internal static string SelectImageCancelText {
            get {
                return ResourceManager.GetString("SelectImageCancelText", resourceCulture);
            }
        }
    }
}
