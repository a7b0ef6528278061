namespace Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурса .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.Messaging.Plugin.MessagesContainer.MailingContainer.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, подобную Добавление существующего сообщения в папку..
        /// </summary>
        internal static string AddExistingMailDescription {
            get {
                return ResourceManager.GetString("AddExistingMailDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Добавить....
        /// </summary>
        internal static string AddExistingMailText {
            get {
                return ResourceManager.GetString("AddExistingMailText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную all.
        /// </summary>
        internal static string AllSortKey {
            get {
                return ResourceManager.GetString("AllSortKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную создать_сообщение.
        /// </summary>
        internal static string CreateMessageWithXML {
            get {
                return ResourceManager.GetString("CreateMessageWithXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Папка для просмотра сообщений на основе новостей..
        /// </summary>
        internal static string FormDescription {
            get {
                return ResourceManager.GetString("FormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Почта.
        /// </summary>
        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный значок, подобный (Икона).
        /// </summary>
        internal static System.Drawing.Icon icon_Mail {
            get {
                object obj = ResourceManager.GetObject("icon_Mail", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageMail {
            get {
                object obj = ResourceManager.GetObject("ImageMail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ImageMailWithAttach {
            get {
                object obj = ResourceManager.GetObject("ImageMailWithAttach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap InboxImage {
            get {
                object obj = ResourceManager.GetObject("InboxImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную inbox.
        /// </summary>
        internal static string InboxSortKey {
            get {
                return ResourceManager.GetString("InboxSortKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Все.
        /// </summary>
        internal static string MailAllText {
            get {
                return ResourceManager.GetString("MailAllText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailboxImage {
            get {
                object obj = ResourceManager.GetObject("MailboxImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Входящие.
        /// </summary>
        internal static string MailInboxText {
            get {
                return ResourceManager.GetString("MailInboxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Создать сообщение.
        /// </summary>
        internal static string MailNewDesc {
            get {
                return ResourceManager.GetString("MailNewDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailNewImage {
            get {
                object obj = ResourceManager.GetObject("MailNewImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Новое сообщение.
        /// </summary>
        internal static string MailNewText {
            get {
                return ResourceManager.GetString("MailNewText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную С вложением.
        /// </summary>
        internal static string MailNewTextWithAttach {
            get {
                return ResourceManager.GetString("MailNewTextWithAttach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Без вложения.
        /// </summary>
        internal static string MailNewTextWithoutAttach {
            get {
                return ResourceManager.GetString("MailNewTextWithoutAttach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную Написать сообщение.
        /// </summary>
        internal static string MailOutboxText {
            get {
                return ResourceManager.GetString("MailOutboxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailPreviewImage {
            get {
                object obj = ResourceManager.GetObject("MailPreviewImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutboxImage {
            get {
                object obj = ResourceManager.GetObject("OutboxImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, подобную outbox.
        /// </summary>
        internal static string OutboxSortKey {
            get {
                return ResourceManager.GetString("OutboxSortKey", resourceCulture);
            }
        }
    }
}
