namespace JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализированных строк.
    /// </summary>
    // Этот класс сгенерирован с помощью класса StronglyTypedResourceBuilder.
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        /// <summary>
        /// Created lazily on first access and then cached for the whole process. The first access
        /// has no lock, so two threads may each build one; whichever is assigned last is kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// When this is null, ResourceManager.GetString falls back to the current thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The null check and the assignment are not atomic. This is harmless because two
                // managers built for the same base name return the same strings.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resx manifest name exactly; otherwise
                    // every getter below throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.DocumentDiscussion.Views.DocumentDiscussion.Resource", typeof(Resource).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Setting this changes the culture for every caller in the process, because the
                // field is static and not per request.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на От.
        /// </summary>
        public static string Contents {
            get {
                // Returns null if the key is missing for every culture in the fallback chain. The
                // view then shows an empty column title.
                return ResourceManager.GetString("Contents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Orator.
        /// </summary>
        public static string From {
            get {
                // Used as the first chat column title. Column order must stay aligned with the
                // ChatDataItem fields.
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить.
        /// </summary>
        public static string Send {
            get {
                // Used as the caption of the send button.
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата отправки.
        /// </summary>
        public static string SendDate {
            get {
                // Used as the title of the third column, which shows the date text formatted on
                // the server.
                return ResourceManager.GetString("SendDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кому.
        /// </summary>
        public static string To {
            get {
                // Shared by the recipient column title and by the label built in TitleTo.
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
    }
}
