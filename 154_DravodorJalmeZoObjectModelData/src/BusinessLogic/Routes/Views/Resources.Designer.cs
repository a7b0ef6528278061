namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на Срок исполнения пункта контрольной карточки, которая будет добавлена в конец последовательности.
        /// </summary>
        internal static string ColumnExecutorExaminationDate {
            get {
                return ResourceManager.GetString("ColumnExecutorExaminationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Автор пункта контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointAuthor {
            get {
                return ResourceManager.GetString("ColumnPointAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата создания пункта контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointCreationTime {
            get {
                return ResourceManager.GetString("ColumnPointCreationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  Исполнитель пункта контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointExecutor {
            get {
                return ResourceManager.GetString("ColumnPointExecutor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действительный исполнитель пункта контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointExecutorActing {
            get {
                return ResourceManager.GetString("ColumnPointExecutorActing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата выполнения пункта задачи контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointFinishDate {
            get {
                return ResourceManager.GetString("ColumnPointFinishDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата начала выполнения задачи пункта контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointStartDate {
            get {
                return ResourceManager.GetString("ColumnPointStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Состояние пункта задачи контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnPointState {
            get {
                return ResourceManager.GetString("ColumnPointState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название контрольной карточки, которая будет добавлена в последовательность.
        /// </summary>
        internal static string ColumnRouteName {
            get {
                return ResourceManager.GetString("ColumnRouteName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контроль, слово из управляющего списка.
        /// </summary>
        internal static string ControlColumnHeaderText {
            get {
                return ResourceManager.GetString("ControlColumnHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет.
        /// </summary>
        internal static string ReportColumnHeader {
            get {
                return ResourceManager.GetString("ReportColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата отчета.
        /// </summary>
        internal static string ReportDateColumnHeader {
            get {
                return ResourceManager.GetString("ReportDateColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг контрольной карточки.
        /// </summary>
        internal static string StepColumnHeaderText {
            get {
                return ResourceManager.GetString("StepColumnHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст поставленной задачи.
        /// </summary>
        internal static string TaskTextColumnHeader {
            get {
                return ResourceManager.GetString("TaskTextColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Срок.
        /// </summary>
        internal static string TermColumnHeader {
            get {
                return ResourceManager.GetString("TermColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        internal static string TypeColumnHeader {
            get {
                return ResourceManager.GetString("TypeColumnHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контрольная карточка.
        /// </summary>
        internal static string ViewName {
            get {
                return ResourceManager.GetString("ViewName", resourceCulture);
            }
        }
    }
}
