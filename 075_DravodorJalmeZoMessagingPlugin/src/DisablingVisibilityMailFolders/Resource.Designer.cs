namespace Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.DisablingVisibilityMailFolders.Resource", typeof(Resource).Assembly);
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
        ///   Выполняет поиск локализованной строки, похожей на Действие было успешно выполнено.
        ///Также вы можете проверить лог-файл системы (JalmeZoWorker.Messages.1041.log).
        /// </summary>
        internal static string ActionDisabled {
            get {
                return ResourceManager.GetString("ActionDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Функциональность  доступна только пользоваетлям из группы &quot;Администраторы&quot;.
        /// </summary>
        internal static string ActionDisabledVisibility {
            get {
                return ResourceManager.GetString("ActionDisabledVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Действие было успешно выполнено.
        ///Также вы можете проверить лог-файл системы (JalmeZoWorker.Messages.1041.log).
        /// </summary>
        internal static string ActionEnabled {
            get {
                return ResourceManager.GetString("ActionEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Функциональность  доступна только пользоваетлям из группы &quot;Администраторы&quot;.
        /// </summary>
        internal static string ActionEnabledVisibility {
            get {
                return ResourceManager.GetString("ActionEnabledVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Невозможно скрыть глобальную адресную книгу, т.к. она оказалась включенной
        ///локально при просмотре иерархии почтовых папок..
        /// </summary>
        internal static string ActionNotEnabledDisabled {
            get {
                return ResourceManager.GetString("ActionNotEnabledDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Видимость для пользователей элементов почтовой подсистемы.
        /// </summary>
        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Администраторы.
        /// </summary>
        internal static string GroupOfAdministrators {
            get {
                return ResourceManager.GetString("GroupOfAdministrators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_Delete_GlobalAddrBook {
            get {
                object obj = ResourceManager.GetObject("image_Delete_GlobalAddrBook", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_MessagesFolder {
            get {
                object obj = ResourceManager.GetObject("image_MessagesFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Мастер установки видимости для пользователей элементов почтовой подсистемы.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Вы отключили видимость корневой папки почтовой подсистемы (т.е. &quot;Локальные папки&quot;, у администраторов справочника почтовых папок системы).
        ///
        ///Соответственно, они не смогут просматривать справочник почтовых папок системы, однако они, 
        ///по-прежнему, смогут отправлять сообщения почтовой системе (т.е. доступ в правила).
        /// </summary>
        internal static string NotLinkRootPersonalFoldersText {
            get {
                return ResourceManager.GetString("NotLinkRootPersonalFoldersText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Внимание!
        ///
        ///Все пользователи будут &quot;привязаны&quot; к единственной глобальной адресной книге, которую они 
        ///смогут видеть, но не смогут  редактировать.
        ///
        ///Отменить данное действие через данный мастер конфигурирования видимости воможности не будет. 
        ///Для этого запустите утилиту Dravodor.JalmeZo.SchemaTool с ключом Active=true .
        /// </summary>
        internal static string RemoveGlobalAddressBookConfirm {
            get {
                return ResourceManager.GetString("RemoveGlobalAddressBookConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Выполняет поиск локализованной строки, похожей на Вся корпорация - отключает возможность просмотра
        ///системных адресов (в том числе и справочника почтовых папок системы), всех пользователей 
        ///(кроме администраторов).
        /// </summary>
        internal static string RemoveGlobalAddressBookText {
            get {
                return ResourceManager.GetString("RemoveGlobalAddressBookText", resourceCulture);
            }
        }
    }
}
