namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.NewVersionDialog {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан c помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.NewVersionDialog.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Новая версия документа.
        /// </summary>
        internal static string MessageBoxCaption {
            get {
                return ResourceManager.GetString("MessageBoxCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нажмите кнопку "Далее" для создания новой версии документа, или "Готово" для более раннего завершения работы мастера..
        /// </summary>
        internal static string NewVersionBottomLabel {
            get {
                return ResourceManager.GetString("NewVersionBottomLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ не содержит представления текущего типа. Новая версия не будет содержать представление..
        /// </summary>
        internal static string NewVersionNoFormMessage {
            get {
                return ResourceManager.GetString("NewVersionNoFormMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры страницы.
        /// </summary>
        internal static string NewVersionPreviewGroupBox {
            get {
                return ResourceManager.GetString("NewVersionPreviewGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регламент планируемого проекта документа.
        /// </summary>
        internal static string NewVersionProjectGroupBox {
            get {
                return ResourceManager.GetString("NewVersionProjectGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Участники планируемого проекта документа.
        /// </summary>
        internal static string NewVersionUsersGroupBox {
            get {
                return ResourceManager.GetString("NewVersionUsersGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание новой версии документа..
        /// </summary>
        internal static string ProgressStage1 {
            get {
                return ResourceManager.GetString("ProgressStage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание новой версии документа (сервер - предварительная копия)..
        /// </summary>
        internal static string ProgressStage2 {
            get {
                return ResourceManager.GetString("ProgressStage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание новой версии документа (сервер - основная копия)..
        /// </summary>
        internal static string ProgressStage3 {
            get {
                return ResourceManager.GetString("ProgressStage3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание новой версии документа (сервер - закрытие старой версии)..
        /// </summary>
        internal static string ProgressStage4 {
            get {
                return ResourceManager.GetString("ProgressStage4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание новой версии документа (сервер - помещение новой версии в рабочую область)..
        /// </summary>
        internal static string ProgressStage5 {
            get {
                return ResourceManager.GetString("ProgressStage5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание регламента на основе выбранного (сервер)..
        /// </summary>
        internal static string ProgressStage6 {
            get {
                return ResourceManager.GetString("ProgressStage6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание регламента (сервер)..
        /// </summary>
        internal static string ProgressStage7 {
            get {
                return ResourceManager.GetString("ProgressStage7", resourceCulture);
            }
        }
    }
}
