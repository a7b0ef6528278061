namespace JalmeZo.Web.Routes.Views.CopyReference {
    /// <summary>
    ///   Класс ресурса со строкой типобезопасного поиска и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder.
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, затем перезапустите ResGen
    // с параметром /str или перестройте приложение VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.Routes.Views.CopyReference.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Исполнитель.
        /// </summary>
        internal static string ExecutorText {
            get {
                return ResourceManager.GetString("ExecutorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка.
        /// </summary>
        internal static string FolderNameText {
            get {
                return ResourceManager.GetString("FolderNameText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Копия-ссылка.
        /// </summary>
        internal static string FolderText {
            get {
                return ResourceManager.GetString("FolderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В подразделении.
        /// </summary>
        internal static string InDepartmentExecutorText {
            get {
                return ResourceManager.GetString("InDepartmentExecutorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В папке.
        /// </summary>
        internal static string InFolderExecutorText {
            get {
                return ResourceManager.GetString("InFolderExecutorText", resourceCulture);
            }
        }
    }
}
