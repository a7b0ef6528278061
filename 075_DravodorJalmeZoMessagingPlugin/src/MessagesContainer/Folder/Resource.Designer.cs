namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.Folder.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, подобную Новый контакт.
        /// </summary>
        internal static string ContactDescription {
            get {
                return ResourceManager.GetString("ContactDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать контакт.
        /// </summary>
        internal static string ContactText {
            get {
                return ResourceManager.GetString("ContactText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать новый объект в папке сообщений.
        /// </summary>
        internal static string CreateDesc {
            get {
                return ResourceManager.GetString("CreateDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать..
        /// </summary>
        internal static string CreateText {
            get {
                return ResourceManager.GetString("CreateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать папку.
        /// </summary>
        internal static string FolderDescription {
            get {
                return ResourceManager.GetString("FolderDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Папка для просмотра сообщений..
        /// </summary>
        internal static string FolderFormDescription {
            get {
                return ResourceManager.GetString("FolderFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Почта.
        /// </summary>
        internal static string FolderFormName {
            get {
                return ResourceManager.GetString("FolderFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать папку.
        /// </summary>
        internal static string FolderText {
            get {
                return ResourceManager.GetString("FolderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Новое сообщение.
        /// </summary>
        internal static string MessageDescription {
            get {
                return ResourceManager.GetString("MessageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать сообщение.
        /// </summary>
        internal static string MessageText {
            get {
                return ResourceManager.GetString("MessageText", resourceCulture);
            }
        }
    }
}
