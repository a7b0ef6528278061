namespace Dravodor.JalmeZo.EDMS.Plugins.Mailing {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Mailing.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Системне повідомлення при накладанні/видаленні (анулюванні) цифрового підпису на електронний документ: {DocInformation}.
        /// </summary>
        internal static string AutomaticGenerationMailSubject {
            get {
                return ResourceManager.GetString("AutomaticGenerationMailSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У повідомленні автоматично прикріплено XML файл відповідно структури СЕВ.
        /// </summary>
        internal static string AutomaticGenerationWhenXmlIsAttached {
            get {
                return ResourceManager.GetString("AutomaticGenerationWhenXmlIsAttached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение в "СЕВ"....
        /// </summary>
        internal static string CreateMessageToSEV {
            get {
                return ResourceManager.GetString("CreateMessageToSEV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение с подписанными файлами....
        /// </summary>
        internal static string CreateMessageWithSignedFiles {
            get {
                return ResourceManager.GetString("CreateMessageWithSignedFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение в формате XML....
        /// </summary>
        internal static string CreateMessageWithXML {
            get {
                return ResourceManager.GetString("CreateMessageWithXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не вдалося знайти форму "Робота з цифровим підписом".
        /// </summary>
        internal static string DigitalSignatureFormNotFound {
            get {
                return ResourceManager.GetString("DigitalSignatureFormNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SEP-Notification-JalmeZo-Id_{0}.xml.
        /// </summary>
        internal static string GeneratedFileName {
            get {
                return ResourceManager.GetString("GeneratedFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailToSEV {
            get {
                object obj = ResourceManager.GetObject("MailToSEV", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MailWithXML {
            get {
                object obj = ResourceManager.GetObject("MailWithXML", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Форма создания исходящих сообщений.
        /// </summary>
        internal static string MessagesContainerFormDescription {
            get {
                return ResourceManager.GetString("MessagesContainerFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание исходящих сообщений из СЭД.
        /// </summary>
        internal static string MessagesContainerFormName {
            get {
                return ResourceManager.GetString("MessagesContainerFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Service {0} done.
        /// </summary>
        internal static string SendToSEVServiceDone {
            get {
                return ResourceManager.GetString("SendToSEVServiceDone", resourceCulture);
            }
        }
    }
}
