namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан программой StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   поисков ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на A.
        /// </summary>
        internal static string A {
            get {
                return ResourceManager.GetString("A", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Access denied..
        /// </summary>
        internal static string AccessDeniedMessage {
            get {
                return ResourceManager.GetString("AccessDeniedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Setting the settings of the fields.
        /// </summary>
        internal static string ActionFieldSettingsCaption {
            get {
                return ResourceManager.GetString("ActionFieldSettingsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Locking.
        /// </summary>
        internal static string ActionLockCaption {
            get {
                return ResourceManager.GetString("ActionLockCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unlocking.
        /// </summary>
        internal static string ActionUnlockCaption {
            get {
                return ResourceManager.GetString("ActionUnlockCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Adding link to parent.
        /// </summary>
        internal static string AddingLinkToParentCaption {
            get {
                return ResourceManager.GetString("AddingLinkToParentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Routes.
        /// </summary>
        internal static string AllParentsRouteCaption {
            get {
                return ResourceManager.GetString("AllParentsRouteCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на and.
        /// </summary>
        internal static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Impossible to break connection between the parent folder and the hyperlink..
        /// </summary>
        internal static string CannotRemoveLinkToParentText {
            get {
                return ResourceManager.GetString("CannotRemoveLinkToParentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to copy document ID value to clipboard.
        /// </summary>
        internal static string CopyIDToolTipText {
            get {
                return ResourceManager.GetString("CopyIDToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Copy document hyperlink to Windows Clipboard.
        /// </summary>
        internal static string CopyLinkDescription {
            get {
                return ResourceManager.GetString("CopyLinkDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Hyperlink copy.
        /// </summary>
        internal static string CopyLinkText {
            get {
                return ResourceManager.GetString("CopyLinkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to copy document OID value to clipboard.
        /// </summary>
        internal static string CopyOIDToolTipText {
            get {
                return ResourceManager.GetString("CopyOIDToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Create document copy.
        /// </summary>
        internal static string CreateCopyDocumentText {
            get {
                return ResourceManager.GetString("CreateCopyDocumentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Deleting document.
        /// </summary>
        internal static string DeletingDocumentsText {
            get {
                return ResourceManager.GetString("DeletingDocumentsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string DefaultImageKey {
            get {
                return ResourceManager.GetString("DefaultImageKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document card view panel..
        /// </summary>
        internal static string DocumentCardInplaceFormDesc {
            get {
                return ResourceManager.GetString("DocumentCardInplaceFormDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Card view of objects of the type &quot;Document&quot;.
        /// </summary>
        internal static string DocumentCardInplaceFormName {
            get {
                return ResourceManager.GetString("DocumentCardInplaceFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The document is blocked by another user..
        /// </summary>
        internal static string DocumentIsLocked {
            get {
                return ResourceManager.GetString("DocumentIsLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Field {0} is required..
        /// </summary>
        internal static string FieldRequired {
            get {
                return ResourceManager.GetString("FieldRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Card view of objects of the type &quot;Folder&quot;.
        /// </summary>
        internal static string FolderCardFormName {
            get {
                return ResourceManager.GetString("FolderCardFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon icon_document {
            get {
                object obj = ResourceManager.GetObject("icon_document", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap icon_FielldsSettings {
            get {
                object obj = ResourceManager.GetObject("icon_FielldsSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon icon_find {
            get {
                object obj = ResourceManager.GetObject("icon_find", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon icon_folder_props {
            get {
                object obj = ResourceManager.GetObject("icon_folder_props", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_document_16 {
            get {
                object obj = ResourceManager.GetObject("image_document_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_find {
            get {
                object obj = ResourceManager.GetObject("image_find", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_lock_16 {
            get {
                object obj = ResourceManager.GetObject("image_lock_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_open {
            get {
                object obj = ResourceManager.GetObject("image_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_properties {
            get {
                object obj = ResourceManager.GetObject("image_properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_unlock_16 {
            get {
                object obj = ResourceManager.GetObject("image_unlock_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You must specify ....
        /// </summary>
        internal static string NeedToInput {
            get {
                return ResourceManager.GetString("NeedToInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на value of the field &quot;{0}&quot; must not exceed {1}.
        /// </summary>
        internal static string NotGreaterThan {
            get {
                return ResourceManager.GetString("NotGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на value field &quot;{0}&quot; must not exceed the {1}.
        /// </summary>
        internal static string NotLessThan {
            get {
                return ResourceManager.GetString("NotLessThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на You must select...
        /// </summary>
        internal static string NotSelectValue {
            get {
                return ResourceManager.GetString("NotSelectValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open.
        /// </summary>
        internal static string OpenText {
            get {
                return ResourceManager.GetString("OpenText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на or leave this field blank.
        /// </summary>
        internal static string OrLeaveThisFieldEmpty {
            get {
                return ResourceManager.GetString("OrLeaveThisFieldEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на About.
        /// </summary>
        internal static string Ov {
            get {
                return ResourceManager.GetString("Ov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Object card.
        /// </summary>
        internal static string PropertiesText {
            get {
                return ResourceManager.GetString("PropertiesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Removing link in the parent object.
        /// </summary>
        internal static string RemovingLinkOnParentCaption {
            get {
                return ResourceManager.GetString("RemovingLinkOnParentCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Save changes in the parent folder?.
        /// </summary>
        internal static string SaveChanges {
            get {
                return ResourceManager.GetString("SaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Server doesn&apos;t support method {0}..
        /// </summary>
        internal static string ServerNotSupportMethodText {
            get {
                return ResourceManager.GetString("ServerNotSupportMethodText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Window parent folders.
        /// </summary>
        internal static string ShowParentsText {
            get {
                return ResourceManager.GetString("ShowParentsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The value of the field &quot;{0}&quot; should be: .
        /// </summary>
        internal static string TheValueMustBe {
            get {
                return ResourceManager.GetString("TheValueMustBe", resourceCulture);
            }
        }
    }
}
