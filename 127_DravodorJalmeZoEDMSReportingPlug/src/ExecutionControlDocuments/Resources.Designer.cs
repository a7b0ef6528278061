namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   поисков ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Контроль исполнения документов
        /// </summary>
        internal static string ExecutionControlDocumentsFormName {
            get {
                return ResourceManager.GetString("ExecutionControlDocumentsFormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдена папка контроля документов.
        /// </summary>
        internal static string IsMissingDocumentControlFolderErrorText {
            get {
                return ResourceManager.GetString("IsMissingDocumentControlFolderErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У отчёта нет вложенных файлов шаблона.
        /// </summary>
        internal static string NoAttachmentsFoundErrorText {
            get {
                return ResourceManager.GetString("NoAttachmentsFoundErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать типы документов
        /// </summary>
        internal static string SelectDocTypesText {
            get {
                return ResourceManager.GetString("SelectDocTypesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать сотрудников
        /// </summary>
        internal static string SelectEmployeesText {
            get {
                return ResourceManager.GetString("SelectEmployeesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл шаблона отчёта не найден.
        /// </summary>
        internal static string TemplateFileNotFoundErrorText {
            get {
                return ResourceManager.GetString("TemplateFileNotFoundErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь не входит ни в одно подразделение.
        /// </summary>
        internal static string UserNotHaveDepartmentErrorText {
            get {
                return ResourceManager.GetString("UserNotHaveDepartmentErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_DocumentOK {
            get {
                object obj = ResourceManager.GetObject("image_DocumentOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///  Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_UsersPreferences {
            get {
                object obj = ResourceManager.GetObject("image_UsersPreferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
