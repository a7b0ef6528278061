namespace Dravodor.JalmeZo.ObjectModel.Data {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.Data.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        ///   Looks up a localized string similar to You do not have access permission..
        /// </summary>
        internal static string AccessDenied {
            get {
                return ResourceManager.GetString("AccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Атрибут &apos;{0}&apos; не является контейнером..
        /// </summary>
        internal static string AttributeNotContainer {
            get {
                return ResourceManager.GetString("AttributeNotContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удалось получить содержащуюся категорию из атрибута-контейнера &apos;{0}&apos;..
        /// </summary>
        internal static string CantObtainContainedCategoryFromContainerAttribute {
            get {
                return ResourceManager.GetString("CantObtainContainedCategoryFromContainerAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Категория &apos;{0}&apos; содержит атрибут(ы) без идентификатора..
        /// </summary>
        internal static string CategoryHasInvalidAttribute {
            get {
                return ResourceManager.GetString("CategoryHasInvalidAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Категория &apos;{0}&apos; не найдена..
        /// </summary>
        internal static string CategoryNotFound {
            get {
                return ResourceManager.GetString("CategoryNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Не удалось открыть контейнер для несуществующего или &lt;новый&gt; объекта..
        /// </summary>
        internal static string ForNotExistantObjectCantOpenContainer {
            get {
                return ResourceManager.GetString("ForNotExistantObjectCantOpenContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Объект с идентификатором &apos;{0}&apos; не открыт на сервере..
        /// </summary>
        internal static string ObjectNotCreatedInServer {
            get {
                return ResourceManager.GetString("ObjectNotCreatedInServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Объект с идентификатором &apos;{0}&apos; заблокирован пользователем &apos;{1}&apos;..
        /// </summary>
        internal static string ObjectWithIDLockedByUser {
            get {
                return ResourceManager.GetString("ObjectWithIDLockedByUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large.
        /// </summary>
        internal static string QRSizeLarge {
            get {
                return ResourceManager.GetString("QRSizeLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        internal static string QRSizeMedium {
            get {
                return ResourceManager.GetString("QRSizeMedium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        internal static string QRSizeNormal {
            get {
                return ResourceManager.GetString("QRSizeNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Добавление объектов....
        /// </summary>
        internal static string SaveChangesStatusMsg_AddObjects {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_AddObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Создание объекта....
        /// </summary>
        internal static string SaveChangesStatusMsg_CreateObject {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_CreateObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаление свойств объекта....
        /// </summary>
        internal static string SaveChangesStatusMsg_DeleteProperties {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_DeleteProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сохранение объектов, изменяемых в потоках....
        /// </summary>
        internal static string SaveChangesStatusMsg_ModifyStreams {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_ModifyStreams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Открытие существующего объекта....
        /// </summary>
        internal static string SaveChangesStatusMsg_OpenObject {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_OpenObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Удаление объектов....
        /// </summary>
        internal static string SaveChangesStatusMsg_RemoveObjects {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_RemoveObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Установка свойств объекта....
        /// </summary>
        internal static string SaveChangesStatusMsg_SetProperties {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_SetProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Транзакция начинается....
        /// </summary>
        internal static string SaveChangesStatusMsg_TransactionBegins {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_TransactionBegins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Выполнение транзакции....
        /// </summary>
        internal static string SaveChangesStatusMsg_TransactionEnded {
            get {
                return ResourceManager.GetString("SaveChangesStatusMsg_TransactionEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Сервер не поддерживает работу с профилем пользователя..
        /// </summary>
        internal static string ServerDoesnotSupportUserProfiles {
            get {
                return ResourceManager.GetString("ServerDoesnotSupportUserProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to У родительского объекта &apos;{0}&apos; отсутствует вложенный объект с идентификатором &apos;{1}&apos;..
        /// </summary>
        internal static string SubObjectNotExists {
            get {
                return ResourceManager.GetString("SubObjectNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Невозможно определить расположение объекта &apos;{0}&apos;. Возможные причины - оно уже было обработано, удалено, или не имеет родительского объекта. За подробностями обратитесь к администратору системы..
        /// </summary>
        internal static string UnableDefineObjectPlace {
            get {
                return ResourceManager.GetString("UnableDefineObjectPlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Неизвестный атрибут-контейнер &apos;{0}&apos;..
        /// </summary>
        internal static string UnknownContainerAttribute {
            get {
                return ResourceManager.GetString("UnknownContainerAttribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Без названия.
        /// </summary>
        internal static string WithoutName {
            get {
                return ResourceManager.GetString("WithoutName", resourceCulture);
            }
        }
    }
}
