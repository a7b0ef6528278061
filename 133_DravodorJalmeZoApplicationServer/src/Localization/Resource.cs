namespace Dravodor.JalmeZo.ApplicationServer.Localization {
    /// <summary>
    ///    Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        /// <summary>
        /// Created lazily on first access; there is no lock, so concurrent first calls may each
        /// build their own instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// When null, lookups use the calling thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        /// <summary>
        ///    Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded .resources name, or GetString returns
                    // null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.Localization.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///    Перезаписывает текущее свойство CurrentCulture текущего
        ///    потока для всех обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Setting this affects every lookup through this class, on all threads.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки локализации.
        /// </summary>
        internal static string LocalizationSettings {
            get {
                // Passing resourceCulture lets the Culture override apply; when it is null, the
                // thread's UI culture is used.
                return ResourceManager.GetString("LocalizationSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка применения локализации: {0}.
        /// </summary>
        internal static string SolutionCultureApplyingFailure {
            get {
                // Format string with one placeholder, which gets the exception message.
                return ResourceManager.GetString("SolutionCultureApplyingFailure", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Локализация решения изменена на {0}.
        /// </summary>
        internal static string SolutionLocalizationHasBeenChangedTo {
            get {
                // Format string with one placeholder, which gets the culture name.
                return ResourceManager.GetString("SolutionLocalizationHasBeenChangedTo", resourceCulture);
            }
        }
    }
}
