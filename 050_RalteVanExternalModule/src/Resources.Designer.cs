namespace RalteVan.ExternalModule {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalteVan.ExternalModule.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Создание внешнего модуля.
        /// </summary>
        internal static string CreatingExternalModule {
            get {
                return ResourceManager.GetString("CreatingExternalModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку FeedbackPage.
        /// </summary>
        internal static string FeedbackPage {
            get {
                return ResourceManager.GetString("FeedbackPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку Forum.
        /// </summary>
        internal static string Forum {
            get {
                return ResourceManager.GetString("Forum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку LicenseViolation.
        /// </summary>
        internal static string LicenseViolation {
            get {
                return ResourceManager.GetString("LicenseViolation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку Site.
        /// </summary>
        internal static string Site {
            get {
                return ResourceManager.GetString("Site", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку SupportEmail.
        /// </summary>
        internal static string SupportEmail {
            get {
                return ResourceManager.GetString("SupportEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку UnableToStartModule.
        /// </summary>
        internal static string UnableToStartModule {
            get {
                return ResourceManager.GetString("UnableToStartModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновление до версии {0}.
        /// </summary>
        internal static string UpdatingToVersionFinished {
            get {
                return ResourceManager.GetString("UpdatingToVersionFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало обновления до версии {0}.
        /// </summary>
        internal static string UpdatingToVersionStarted {
            get {
                return ResourceManager.GetString("UpdatingToVersionStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка информации о внешнем модуле....
        /// </summary>
        internal static string ValidatingExternalModulesInformation {
            get {
                return ResourceManager.GetString("ValidatingExternalModulesInformation", resourceCulture);
            }
        }
    }
}
