namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класс генерирован с помощью такого средства как ResGen или Visual Studio.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Add executor.
        /// </summary>
        internal static string _ActionAdd_Text {
            get {
                return ResourceManager.GetString("_ActionAdd_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove executor.
        /// </summary>
        internal static string _ActionDelete_Text {
            get {
                return ResourceManager.GetString("_ActionDelete_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Edit.
        /// </summary>
        internal static string _ActionEdit_Text {
            get {
                return ResourceManager.GetString("_ActionEdit_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Show.
        /// </summary>
        internal static string _ActionShow_Text {
            get {
                return ResourceManager.GetString("_ActionShow_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Add executor.
        /// </summary>
        internal static string ActionAddDescription {
            get {
                return ResourceManager.GetString("ActionAddDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Add executor....
        /// </summary>
        internal static string ActionAddText {
            get {
                return ResourceManager.GetString("ActionAddText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Close resolution.
        /// </summary>
        internal static string ActionCloseDesc {
            get {
                return ResourceManager.GetString("ActionCloseDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Close resolution....
        /// </summary>
        internal static string ActionCloseText {
            get {
                return ResourceManager.GetString("ActionCloseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove executor.
        /// </summary>
        internal static string ActionDeleteDescription {
            get {
                return ResourceManager.GetString("ActionDeleteDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove executor....
        /// </summary>
        internal static string ActionDeleteText {
            get {
                return ResourceManager.GetString("ActionDeleteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Edit.
        /// </summary>
        internal static string ActionEditDescription {
            get {
                return ResourceManager.GetString("ActionEditDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Edit....
        /// </summary>
        internal static string ActionEditText {
            get {
                return ResourceManager.GetString("ActionEditText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Closed resolution &quot;{2}&quot; (resolution number &quot;{0}&quot; on &quot;{1}&quot;) under document &quot;{3}&quot;.
        /// </summary>
        internal static string ActionNotifyPointClosedTextForResolution {
            get {
                return ResourceManager.GetString("ActionNotifyPointClosedTextForResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Closed resolution &quot;{2}&quot; (resolution number &quot;{0}&quot; on &quot;{1}&quot;).
        /// </summary>
        internal static string ActionNotifyStepClosedTextForResolution {
            get {
                return ResourceManager.GetString("ActionNotifyStepClosedTextForResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Action starts the route while object saving.
        /// </summary>
        internal static string ActionStartRouteOnSaveDescription {
            get {
                return ResourceManager.GetString("ActionStartRouteOnSaveDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Start the route.
        /// </summary>
        internal static string ActionStartRouteOnSaveName {
            get {
                return ResourceManager.GetString("ActionStartRouteOnSaveName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на author.
        /// </summary>
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Choose resolution executors.
        /// </summary>
        internal static string ChooseExecutorsWizardCaption {
            get {
                return ResourceManager.GetString("ChooseExecutorsWizardCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Do you want to close current resolution &quot;{0}&quot; (resolution number &quot;{1}&quot; on &quot;{2}&quot;) under document &quot;{3}&quot;?.
        /// </summary>
        internal static string CloseResolutionQuestion {
            get {
                return ResourceManager.GetString("CloseResolutionQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You cannot delete active route executors.
        /// </summary>
        internal static string DeleteActiveRoute {
            get {
                return ResourceManager.GetString("DeleteActiveRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You cannot edit a closed resolution..
        /// </summary>
        internal static string DeleteErrorText {
            get {
                return ResourceManager.GetString("DeleteErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на resolution.
        /// </summary>
        internal static string DeleteResolution {
            get {
                return ResourceManager.GetString("DeleteResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на resolutions.
        /// </summary>
        internal static string DeleteResolutions {
            get {
                return ResourceManager.GetString("DeleteResolutions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Do you want to delete entries?.
        /// </summary>
        internal static string DeletingEntries {
            get {
                return ResourceManager.GetString("DeletingEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You don`t have permissions to create resolutions.
        /// </summary>
        internal static string DeniedToCreateResolutions {
            get {
                return ResourceManager.GetString("DeniedToCreateResolutions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на executor.
        /// </summary>
        internal static string Executor {
            get {
                return ResourceManager.GetString("Executor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Executors:.
        /// </summary>
        internal static string ExecutorsLabel {
            get {
                return ResourceManager.GetString("ExecutorsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageCategoryIcon {
            get {
                object obj = ResourceManager.GetObject("ImageCategoryIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageContent {
            get {
                object obj = ResourceManager.GetObject("ImageContent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDocumentAdd {
            get {
                object obj = ResourceManager.GetObject("ImageDocumentAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDocumentDelete {
            get {
                object obj = ResourceManager.GetObject("ImageDocumentDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageDocumentEdit {
            get {
                object obj = ResourceManager.GetObject("ImageDocumentEdit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageEmail {
            get {
                object obj = ResourceManager.GetObject("ImageEmail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageResolution {
            get {
                object obj = ResourceManager.GetObject("ImageResolution", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageUserAdd {
            get {
                object obj = ResourceManager.GetObject("ImageUserAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageUserRemove {
            get {
                object obj = ResourceManager.GetObject("ImageUserRemove", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You need to append at least one %2.
        /// </summary>
        internal static string NeedToAppendResolutionExecutor {
            get {
                return ResourceManager.GetString("NeedToAppendResolutionExecutor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResolutionDelete {
            get {
                object obj = ResourceManager.GetObject("ResolutionDelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на resolution.
        /// </summary>
        internal static string ResolutionDisplayName {
            get {
                return ResourceManager.GetString("ResolutionDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Resolution.
        /// </summary>
        internal static string ResolutionFormDescription {
            get {
                return ResourceManager.GetString("ResolutionFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Resolutions.
        /// </summary>
        internal static string ResolutionFormName {
            get {
                return ResourceManager.GetString("ResolutionFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResolutionOpen {
            get {
                object obj = ResourceManager.GetObject("ResolutionOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResolutionPreview {
            get {
                object obj = ResourceManager.GetObject("ResolutionPreview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Resolutions of document point routes.
        /// </summary>
        internal static string ResolutionsInplaceContainerForm_Description {
            get {
                return ResourceManager.GetString("ResolutionsInplaceContainerForm_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Resolutions.
        /// </summary>
        internal static string ResolutionsInplaceContainerForm_Name {
            get {
                return ResourceManager.GetString("ResolutionsInplaceContainerForm_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Show resolution content.
        /// </summary>
        internal static string ShowContentText {
            get {
                return ResourceManager.GetString("ShowContentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Наложение_резолюции {
            get {
                object obj = ResourceManager.GetObject("Наложение_резолюции", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
