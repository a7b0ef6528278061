namespace JalmeZo.Web.EDMS.Views.Version {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeZo.Web.EDMS.Views.Version.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новая версия.
        /// </summary>
        public static string ActionCreateNewVersion {
            get {
                return ResourceManager.GetString("ActionCreateNewVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Новая версия.
        /// </summary>
        public static string DescriptionText {
            get {
                return ResourceManager.GetString("DescriptionText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Произошла ошибка при создании передачи документа, обратитесь в техподдержку..
        /// </summary>
        public static string ErrorTransferDocument {
            get {
                return ResourceManager.GetString("ErrorTransferDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы создаете новую версию указанного проекта или документа;
        ///Будет создана новая версия указанного проекта или документа, в которой будут сохранены все файлы и другие свойства
        ///существующего проекта или документа;
        ///Кроме того, во вновь созданной версии проекта или документа будут связаны все существующие и новые версии всех связанных проектов и документов..
        /// </summary>
        public static string NewVersionBottomLabel {
            get {
                return ResourceManager.GetString("NewVersionBottomLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предварительный просмотр.
        /// </summary>
        public static string NewVersionPreviewGroupBox {
            get {
                return ResourceManager.GetString("NewVersionPreviewGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия проекта или документа.
        /// </summary>
        public static string NewVersionProjectGroupBox {
            get {
                return ResourceManager.GetString("NewVersionProjectGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сотрудники, которым будет доступна новая версия.
        /// </summary>
        public static string NewVersionUsersGroupBox {
            get {
                return ResourceManager.GetString("NewVersionUsersGroupBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Должен быть выбран хотя бы один сотрудник, которому будет доступна новая версия.
        /// </summary>
        public static string NotSelectUserMassege {
            get {
                return ResourceManager.GetString("NotSelectUserMassege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор сотрудников.
        /// </summary>
        public static string SelectDialogTitle {
            get {
                return ResourceManager.GetString("SelectDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Необходимо выбрать файл для предварительного просмотра.
        /// </summary>
        public static string SelectFileToPreview {
            get {
                return ResourceManager.GetString("SelectFileToPreview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Передать существующую связь документа со всеми документами, которыми был сформирован документ.
        /// </summary>
        public static string TransferDocumentText {
            get {
                return ResourceManager.GetString("TransferDocumentText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия проекта или документа.
        /// </summary>
        public static string VersionNumberText {
            get {
                return ResourceManager.GetString("VersionNumberText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия.
        /// </summary>
        public static string VersionText {
            get {
                return ResourceManager.GetString("VersionText", resourceCulture);
            }
        }
    }
}
