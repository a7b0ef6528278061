namespace JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion {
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
    internal class Resource {
        
        /// <summary>
        /// Created lazily on first access and then cached for the whole process. The first access
        /// has no lock, so concurrent callers may each build one.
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
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not atomic. Duplicate managers are harmless
                // because they read the same embedded resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // This base name differs from the view resource class, because this class
                    // reads a separate .resx embedded under the Models namespace.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion.Resource", typeof(Resource).Assembly);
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
                // Setting this changes the culture for every caller in the process, because the
                // field is static.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обсуждение документа.
        /// </summary>
        internal static string DocumentDiscussionName {
            get {
                // Supplies both Name and Description of the card info. A missing key makes both
                // null.
                return ResourceManager.GetString("DocumentDiscussionName", resourceCulture);
            }
        }
    }
}
