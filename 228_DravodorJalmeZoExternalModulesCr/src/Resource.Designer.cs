namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Parsing. Сертификат не содержит адрес получателя (первый запуск PublicApi достанет сертификат из ЦСК и он исправится).
        /// </summary>
        internal static string CertificateNotContainAddress {
            get {
                return ResourceManager.GetString("CertificateNotContainAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обслуживание сертификатов ЦСК.
        /// </summary>
        internal static string CreatingExternalModule {
            get {
                return ResourceManager.GetString("CreatingExternalModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнаружение объекта типа &quot;Тема&quot;. В связи с недоступностью объекта невозможно выполнить проверку наследования разрешений..
        /// </summary>
        internal static string DocumentAbsentDiscussionInheritance {
            get {
                return ResourceManager.GetString("DocumentAbsentDiscussionInheritance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} Выход за пределы, оговоренные лицензией. {1}.
        /// </summary>
        internal static string LicenseViolation {
            get {
                return ResourceManager.GetString("LicenseViolation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение доступа пользователя с синхронным изменением его паспорта.
        ///Объект с GUID &quot;{0}&quot; имеет тип миссии &quot;Пользователь&quot;, но его свойства отображения не содержат значения, требуемого для выкладки на LDAP-сервер..
        /// </summary>
        internal static string UserHasNoDisplayName {
            get {
                return ResourceManager.GetString("UserHasNoDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка внешних модулей, относящихся к внутренней информации..
        /// </summary>
        internal static string ValidatingExternalModulesInformation {
            get {
                return ResourceManager.GetString("ValidatingExternalModulesInformation", resourceCulture);
            }
        }
    }
}
