#pragma warning disable 1591

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder {
    
    
    /// <summary>
    ///   Класс ресурса со строгим введением для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.R" +
                            "esources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим введением.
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
        ///   Ищет локализованную строку, похожую на Всем, у кого есть доступ, будет разрешен доступ к папке.
        /// </summary>
        internal static string AccessFormDescription {
            get {
                return ResourceManager.GetString("AccessFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие.
        /// </summary>
        internal static string AccessFormName {
            get {
                return ResourceManager.GetString("AccessFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим доступа установлен только для выделенной папки. Не будет наследоваться дочерними папками.
        /// </summary>
        internal static string AssignFolderForAccessAction {
            get {
                return ResourceManager.GetString("AssignFolderForAccessAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на щелкните здесь .
        /// </summary>
        internal static string ClickHere {
            get {
                return ResourceManager.GetString("ClickHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если используется этот вариант то последующими папками будёт использоватся режим доступа заданный для текущей папки.
        /// </summary>
        internal static string DontInheritParentAccessRights {
            get {
                return ResourceManager.GetString("DontInheritParentAccessRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если используется этот вариант то последующими папками будёт использоватся режим доступа заданный для текущей папки.
        /// </summary>
        internal static string DontInheritParentAccessRights2 {
            get {
                return ResourceManager.GetString("DontInheritParentAccessRights2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap folder_into {
            get {
                object obj = ResourceManager.GetObject("folder_into", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon folder_lock {
            get {
                object obj = ResourceManager.GetObject("folder_lock", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на К сожалению, у вас недостаточно прав для внесения изменений. Действие будет отменено..
        /// </summary>
        internal static string NotAllowedAhangePermissions {
            get {
                return ResourceManager.GetString("NotAllowedAhangePermissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать режим доступа заданный для родительской папки (текущий пользователь {0} относится к {1}). Если изменится режим доступа для родительской папки, то изменится режим доступа и для текущей папки.
        /// </summary>
        internal static string UseParentAccessRights {
            get {
                return ResourceManager.GetString("UseParentAccessRights", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим доступа наследует режим доступа родительской папки.
        /// </summary>
        internal static string UseParentAccessRights2 {
            get {
                return ResourceManager.GetString("UseParentAccessRights2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Добавить....
        /// </summary>
        internal static string AddActors {
            get {
                return ResourceManager.GetString("AddActors", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Удалить.
        /// </summary>
        internal static string RemoveActors {
            get {
                return ResourceManager.GetString("RemoveActors", resourceCulture);
            }
        }
    }
}
