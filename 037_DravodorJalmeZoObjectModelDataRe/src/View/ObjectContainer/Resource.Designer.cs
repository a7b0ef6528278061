namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена отредактируйте ваш .ResX-файл, а затем перезапустите ResGen
    // с параметром /str или перестройте свой VS-проект.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Доступ к объектам контейнера запрещен.
        /// </summary>
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас нет прав на просмотр объектов контейнера..
        /// </summary>
        internal static string AccessDeniedText {
            get {
                return ResourceManager.GetString("AccessDeniedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить текущий вид....
        /// </summary>
        internal static string ActionAdjustViewName {
            get {
                return ResourceManager.GetString("ActionAdjustViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтвердить выбор и закрыть окно.
        /// </summary>
        internal static string ActionChooseSelectedText {
            get {
                return ResourceManager.GetString("ActionChooseSelectedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть окно.
        /// </summary>
        internal static string ActionCloseFormText {
            get {
                return ResourceManager.GetString("ActionCloseFormText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый вид....
        /// </summary>
        internal static string ActionCreateNewViewName {
            get {
                return ResourceManager.GetString("ActionCreateNewViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить настройку текущего вида....
        /// </summary>
        internal static string ActionSetupCurrentViewName {
            get {
                return ResourceManager.GetString("ActionSetupCurrentViewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать превью.
        /// </summary>
        internal static string ActionShowPreviewName {
            get {
                return ResourceManager.GetString("ActionShowPreviewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открепить объекты.
        /// </summary>
        internal static string AppendObjects {
            get {
                return ResourceManager.GetString("AppendObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Снять связь с объектами.
        /// </summary>
        internal static string AppendReferences {
            get {
                return ResourceManager.GetString("AppendReferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить связи.
        /// </summary>
        internal static string AppendRefs {
            get {
                return ResourceManager.GetString("AppendRefs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ArrowDown {
            get {
                object obj = ResourceManager.GetObject("ArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылки....
        /// </summary>
        internal static string AutoLinksButtonDescription {
            get {
                return ResourceManager.GetString("AutoLinksButtonDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылки.
        /// </summary>
        internal static string AutoLinksButtonText {
            get {
                return ResourceManager.GetString("AutoLinksButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Голубой.
        /// </summary>
        internal static string BlueLableText {
            get {
                return ResourceManager.GetString("BlueLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В виртуальный контейнер перемещать документы нельзя..
        /// </summary>
        internal static string CannotMoveDocumentsToVirtualContainerText {
            get {
                return ResourceManager.GetString("CannotMoveDocumentsToVirtualContainerText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объекты не могут быть найдены по причине.
        /// </summary>
        internal static string CannotSearchBecauseOf {
            get {
                return ResourceManager.GetString("CannotSearchBecauseOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор папки.
        /// </summary>
        internal static string ChoiceFolderCaptionText {
            get {
                return ResourceManager.GetString("ChoiceFolderCaptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть выбранные объекты в рабочем пространстве.
        /// </summary>
        internal static string ChooseObjects {
            get {
                return ResourceManager.GetString("ChooseObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите.
        /// </summary>
        internal static string ColumnProperties {
            get {
                return ResourceManager.GetString("ColumnProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать выбранные объекты.
        /// </summary>
        internal static string CopyObjects {
            get {
                return ResourceManager.GetString("CopyObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый общий вид.
        /// </summary>
        internal static string CreateNewGeneralViewText {
            get {
                return ResourceManager.GetString("CreateNewGeneralViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый вид.
        /// </summary>
        internal static string CreateNewViewText {
            get {
                return ResourceManager.GetString("CreateNewViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать объект.
        /// </summary>
        internal static string CreateObject {
            get {
                return ResourceManager.GetString("CreateObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на По умолчанию.
        /// </summary>
        internal static string DefaultSettings {
            get {
                return ResourceManager.GetString("DefaultSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить текущий вид.
        /// </summary>
        internal static string DeleteActiveViewText {
            get {
                return ResourceManager.GetString("DeleteActiveViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить колонку.
        /// </summary>
        internal static string DeleteColumn {
            get {
                return ResourceManager.GetString("DeleteColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить связи с объектами.
        /// </summary>
        internal static string DeleteObjectsReferences {
            get {
                return ResourceManager.GetString("DeleteObjectsReferences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление пользовательских видов.
        /// </summary>
        internal static string DeleteUserViewsCaption {
            get {
                return ResourceManager.GetString("DeleteUserViewsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить настройки текущей вкладки.
        /// </summary>
        internal static string DeleteUserViewsText {
            get {
                return ResourceManager.GetString("DeleteUserViewsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при удалении объекта в контейнере.
        /// </summary>
        internal static string DeletingExceptionCaption {
            get {
                return ResourceManager.GetString("DeletingExceptionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление последнего значения колонки запрещено!.
        /// </summary>
        internal static string DeletingLastValue {
            get {
                return ResourceManager.GetString("DeletingLastValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите открепить объекты {0}?.
        /// </summary>
        internal static string DoYouWhantToRemoveObjects {
            get {
                return ResourceManager.GetString("DoYouWhantToRemoveObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспортировать....
        /// </summary>
        internal static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт вложений.
        /// </summary>
        internal static string ExportAttachments {
            get {
                return ResourceManager.GetString("ExportAttachments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в электронные письма.
        /// </summary>
        internal static string ExportToEML {
            get {
                return ResourceManager.GetString("ExportToEML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в Excel.
        /// </summary>
        internal static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка признака.
        /// </summary>
        internal static string FlagsOperation {
            get {
                return ResourceManager.GetString("FlagsOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зелёный.
        /// </summary>
        internal static string GreenLableTetx {
            get {
                return ResourceManager.GetString("GreenLableTetx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть превью.
        /// </summary>
        internal static string HidePreviewName {
            get {
                return ResourceManager.GetString("HidePreviewName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить отображение панели превью..
        /// </summary>
        internal static string HidePreviewText {
            get {
                return ResourceManager.GetString("HidePreviewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть информацию.
        /// </summary>
        internal static string HideViewsInformationText {
            get {
                return ResourceManager.GetString("HideViewsInformationText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap IconEmptyTransparent {
            get {
                object obj = ResourceManager.GetObject("IconEmptyTransparent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ExportAttachments {
            get {
                object obj = ResourceManager.GetObject("image_ExportAttachments", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ExportToExcel {
            get {
                object obj = ResourceManager.GetObject("image_ExportToExcel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ImportFromEML {
            get {
                object obj = ResourceManager.GetObject("image_ImportFromEML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_ImportFromExcel {
            get {
                object obj = ResourceManager.GetObject("image_ImportFromExcel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_SetRead {
            get {
                object obj = ResourceManager.GetObject("image_SetRead", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_SetUnread {
            get {
                object obj = ResourceManager.GetObject("image_SetUnread", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageAttach {
            get {
                object obj = ResourceManager.GetObject("ImageAttach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageBlueLable {
            get {
                object obj = ResourceManager.GetObject("ImageBlueLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCategory {
            get {
                object obj = ResourceManager.GetObject("ImageCategory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageChooseSelected {
            get {
                object obj = ResourceManager.GetObject("ImageChooseSelected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCloseForm {
            get {
                object obj = ResourceManager.GetObject("ImageCloseForm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCreateNewView {
            get {
                object obj = ResourceManager.GetObject("ImageCreateNewView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDelete {
            get {
                object obj = ResourceManager.GetObject("ImageDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDeleteUserViews {
            get {
                object obj = ResourceManager.GetObject("ImageDeleteUserViews", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageEditColumn {
            get {
                object obj = ResourceManager.GetObject("ImageEditColumn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageFlag {
            get {
                object obj = ResourceManager.GetObject("ImageFlag", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageGreenLable {
            get {
                object obj = ResourceManager.GetObject("ImageGreenLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageHidePreview {
            get {
                object obj = ResourceManager.GetObject("ImageHidePreview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageImportaceArrowDown {
            get {
                object obj = ResourceManager.GetObject("ImageImportaceArrowDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageImportaceRed {
            get {
                object obj = ResourceManager.GetObject("ImageImportaceRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageImportance {
            get {
                object obj = ResourceManager.GetObject("ImageImportance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageLink {
            get {
                object obj = ResourceManager.GetObject("ImageLink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageOK {
            get {
                object obj = ResourceManager.GetObject("ImageOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageOrangeLable {
            get {
                object obj = ResourceManager.GetObject("ImageOrangeLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImagePurpleLable {
            get {
                object obj = ResourceManager.GetObject("ImagePurpleLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageQuestionMarkLable {
            get {
                object obj = ResourceManager.GetObject("ImageQuestionMarkLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageRedLable {
            get {
                object obj = ResourceManager.GetObject("ImageRedLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageSearch {
            get {
                object obj = ResourceManager.GetObject("ImageSearch", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageSetupCurrentView {
            get {
                object obj = ResourceManager.GetObject("ImageSetupCurrentView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageShowPreviewBottom {
            get {
                object obj = ResourceManager.GetObject("ImageShowPreviewBottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageShowPreviewRight {
            get {
                object obj = ResourceManager.GetObject("ImageShowPreviewRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageWarningMarkLable {
            get {
                object obj = ResourceManager.GetObject("ImageWarningMarkLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageYellowLable {
            get {
                object obj = ResourceManager.GetObject("ImageYellowLable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать....
        /// </summary>
        internal static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт из электронных писем.
        /// </summary>
        internal static string ImportFromEML {
            get {
                return ResourceManager.GetString("ImportFromEML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт из Excel.
        /// </summary>
        internal static string ImportFromExcel {
            get {
                return ResourceManager.GetString("ImportFromExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Панель предварительного просмотра отображена. Для продолжения необходимо отменить отображение панели..
        /// </summary>
        internal static string InformationPreviewIsVisibleDoHideIt {
            get {
                return ResourceManager.GetString("InformationPreviewIsVisibleDoHideIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указано некорректное направление сортировки. Сортировка не будет установлена..
        /// </summary>
        internal static string InvalidSortOrederDirection {
            get {
                return ResourceManager.GetString("InvalidSortOrederDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие {0} {1}.
        /// </summary>
        internal static string ItemsOpening {
            get {
                return ResourceManager.GetString("ItemsOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сбросить.
        /// </summary>
        internal static string LableDeleteText {
            get {
                return ResourceManager.GetString("LableDeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на OK.
        /// </summary>
        internal static string LableOkText {
            get {
                return ResourceManager.GetString("LableOkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailForvard {
            get {
                object obj = ResourceManager.GetObject("MailForvard", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailReply {
            get {
                object obj = ResourceManager.GetObject("MailReply", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вирутальность.
        /// </summary>
        internal static string ManageVirtuality {
            get {
                return ResourceManager.GetString("ManageVirtuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Управление виртуальностью папок и управление самой базой данных JalmeZo..
        /// </summary>
        internal static string ManageVirtualityDescription {
            get {
                return ResourceManager.GetString("ManageVirtualityDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Помеченные как прочитанные.
        /// </summary>
        internal static string MarkAsRead {
            get {
                return ResourceManager.GetString("MarkAsRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Помеченные как непрочитанные.
        /// </summary>
        internal static string MarkAsUnread {
            get {
                return ResourceManager.GetString("MarkAsUnread", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переместить документы в папку.
        /// </summary>
        internal static string MoveDocumentsToFolder {
            get {
                return ResourceManager.GetString("MoveDocumentsToFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить объекты.
        /// </summary>
        internal static string MoveToWasteBasket {
            get {
                return ResourceManager.GetString("MoveToWasteBasket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение объектов.
        /// </summary>
        internal static string MovingObjectsText {
            get {
                return ResourceManager.GetString("MovingObjectsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма предварительного просмотра.
        /// </summary>
        internal static string MSG_BOX_CAPTION_OBJECT_CONTAINER_INPLACE_FORM {
            get {
                return ResourceManager.GetString("MSG_BOX_CAPTION_OBJECT_CONTAINER_INPLACE_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} объектов. Для просмотра потребуется много времени.
        ///Продолжить?.
        /// </summary>
        internal static string NeedLotTimeForOpenSoManyItems {
            get {
                return ResourceManager.GetString("NeedLotTimeForOpenSoManyItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В контейнере отсутствует атрибут документа, несущий информацию о наличии вложений в документах. Атрибут будет добавлен..
        /// </summary>
        internal static string NoDocAttrFound {
            get {
                return ResourceManager.GetString("NoDocAttrFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль выбора объекта рабочей области.
        /// </summary>
        internal static string ObjectContainerSelectionFormDescription {
            get {
                return ResourceManager.GetString("ObjectContainerSelectionFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор объекта.
        /// </summary>
        internal static string ObjectContainerSelectionFormName {
            get {
                return ResourceManager.GetString("ObjectContainerSelectionFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы не можете двойным щелчком открыть объект, так как его больше не существует..
        /// </summary>
        internal static string ObjectNotExist {
            get {
                return ResourceManager.GetString("ObjectNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть объекты в рабочем пространстве.
        /// </summary>
        internal static string OpenObjects {
            get {
                return ResourceManager.GetString("OpenObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оранжевый.
        /// </summary>
        internal static string OrangeLableText {
            get {
                return ResourceManager.GetString("OrangeLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображать.
        /// </summary>
        internal static string PreveiwButtonText {
            get {
                return ResourceManager.GetString("PreveiwButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фиолетовый.
        /// </summary>
        internal static string PurpleLableText {
            get {
                return ResourceManager.GetString("PurpleLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Синий.
        /// </summary>
        internal static string QuestionMarkBlueLableText {
            get {
                return ResourceManager.GetString("QuestionMarkBlueLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReadedMessageImage {
            get {
                object obj = ResourceManager.GetObject("ReadedMessageImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Красный.
        /// </summary>
        internal static string RedLableText {
            get {
                return ResourceManager.GetString("RedLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объектов.
        /// </summary>
        internal static string RemovingObjects {
            get {
                return ResourceManager.GetString("RemovingObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление объектов .
        /// </summary>
        internal static string RemovingObjectsText {
            get {
                return ResourceManager.GetString("RemovingObjectsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите сбросить настройки пользовательских видов?.
        /// </summary>
        internal static string ResetSettingViews {
            get {
                return ResourceManager.GetString("ResetSettingViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при сохранении изменений!.
        /// </summary>
        internal static string SavingExceptionCaption {
            get {
                return ResourceManager.GetString("SavingExceptionCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск....
        /// </summary>
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск закончен но его результаты не найдены. Проверьте настройки поиска на текущей вкладке..
        /// </summary>
        internal static string SearchCompletedAndNoResultsText {
            get {
                return ResourceManager.GetString("SearchCompletedAndNoResultsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск объектов в текущем контейнере и вложенных.
        /// </summary>
        internal static string SearchDesc {
            get {
                return ResourceManager.GetString("SearchDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите папку в которую нужно переместить объекты.
        /// </summary>
        internal static string SelectFolderForMoveText {
            get {
                return ResourceManager.GetString("SelectFolderForMoveText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки текущего вида....
        /// </summary>
        internal static string SetupCurrentViewText {
            get {
                return ResourceManager.GetString("SetupCurrentViewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать панель предварительного просмотра справа.
        /// </summary>
        internal static string ShowPreviewBottomName {
            get {
                return ResourceManager.GetString("ShowPreviewBottomName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отобразить панель предварительного просмотра справа..
        /// </summary>
        internal static string ShowPreviewBottomText {
            get {
                return ResourceManager.GetString("ShowPreviewBottomText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать панель предварительного просмотра справа.
        /// </summary>
        internal static string ShowPreviewRightName {
            get {
                return ResourceManager.GetString("ShowPreviewRightName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отобразить панель предварительного просмотра справа..
        /// </summary>
        internal static string ShowPreviewRightText {
            get {
                return ResourceManager.GetString("ShowPreviewRightText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вкладка пуста..
        /// </summary>
        internal static string TabIsEmpty {
            get {
                return ResourceManager.GetString("TabIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего объектов: {0}, выбрано: {1}.
        /// </summary>
        internal static string TotalAndSelectedItemsCount {
            get {
                return ResourceManager.GetString("TotalAndSelectedItemsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего объектов: {0}.
        /// </summary>
        internal static string TotalItemsCount {
            get {
                return ResourceManager.GetString("TotalItemsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка, о которой система сообщит на электронную почту администратора сервера! Приносим свои извинения.
        ///
        ///{0}.
        /// </summary>
        internal static string UnexpectedException {
            get {
                return ResourceManager.GetString("UnexpectedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разблокировка объектов.
        /// </summary>
        internal static string UnlockingObjects {
            get {
                return ResourceManager.GetString("UnlockingObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Используйте команды.
        /// </summary>
        internal static string UseCommandsExportImportCaption {
            get {
                return ResourceManager.GetString("UseCommandsExportImportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для импорта и экспорта используйте выделенные кнопки: Import и Export..
        /// </summary>
        internal static string UseCommandsExportImportText {
            get {
                return ResourceManager.GetString("UseCommandsExportImportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вид.
        /// </summary>
        internal static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для текущего вида существуют ограничения. Поиск может занять некоторое время, т.к. к результатам применяется настройка вида..
        /// </summary>
        internal static string ViewHasRestrictText {
            get {
                return ResourceManager.GetString("ViewHasRestrictText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вид без имени.
        /// </summary>
        internal static string ViewWithoutNameText {
            get {
                return ResourceManager.GetString("ViewWithoutNameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виртульные папки.
        /// </summary>
        internal static string VirtualFolder {
            get {
                return ResourceManager.GetString("VirtualFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В системных папках хранение метафайлов документов не производиться и сами папки используются исключительно для хранения объектов структуры. В связи с этим на системных папках нельзя задавать режим виртуальности..
        /// </summary>
        internal static string VirtualityNotUsedOnSystemFoldersMessageText {
            get {
                return ResourceManager.GetString("VirtualityNotUsedOnSystemFoldersMessageText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение красный.
        /// </summary>
        internal static string WarningMarkRedLableText {
            get {
                return ResourceManager.GetString("WarningMarkRedLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Жёлтый.
        /// </summary>
        internal static string YellowLableText {
            get {
                return ResourceManager.GetString("YellowLableText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы можете перемещать только документы, привязанные к ним вложения переместятся автомагически..
        /// </summary>
        internal static string YouCanOnlyMoveDocumentsToFolderErrorText {
            get {
                return ResourceManager.GetString("YouCanOnlyMoveDocumentsToFolderErrorText", resourceCulture);
            }
        }
    }
}
