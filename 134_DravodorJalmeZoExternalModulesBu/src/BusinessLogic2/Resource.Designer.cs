namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2 {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Создавалось подразделение: .
        /// </summary>
        internal static string CreatedDepartmentFromLicense {
            get {
                return ResourceManager.GetString("CreatedDepartmentFromLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание нового подразделения через лицензию: .
        /// </summary>
        internal static string CreatingDepartmentFromLicense {
            get {
                return ResourceManager.GetString("CreatingDepartmentFromLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нарушение лицензионных ограничений системы: .
        /// </summary>
        internal static string LicenseViolation {
            get {
                return ResourceManager.GetString("LicenseViolation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У пользователя &quot;&quot; неверно задано подразделение согласно лицензии: .
        /// </summary>
        internal static string LicenseViolationDepartment {
            get {
                return ResourceManager.GetString("LicenseViolationDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задано неверное подразделение: .
        /// </summary>
        internal static string LicenseViolationInvalidDepartment {
            get {
                return ResourceManager.GetString("LicenseViolationInvalidDepartment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в подразделении нет свойства Department.
        /// </summary>
        internal static string NOT_EXIST_PROP_DEPARTMENT {
            get {
                return ResourceManager.GetString("NOT_EXIST_PROP_DEPARTMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Существует несколько пользователей с одинаковым уникальным именем (AD:,LoginName): .
        /// </summary>
        internal static string NoUniqName {
            get {
                return ResourceManager.GetString("NoUniqName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт остановлен. Обнаружены повторяющиеся ActiveDirectory Name.
        /// </summary>
        internal static string RepetitiveNemes {
            get {
                return ResourceManager.GetString("RepetitiveNemes", resourceCulture);
            }
        }
    }
}
