namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.AllPoints {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и тому подобного.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.AllPoints.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Рассмотрение документа {0}.
        /// </summary>
        internal static string ExamineRouteNamePattern {
            get {
                return ResourceManager.GetString("ExamineRouteNamePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Рассмотрение документа {0} №{1} с подготовкой.
        /// </summary>
        internal static string ExamineRouteNamePatternWithPrepare {
            get {
                return ResourceManager.GetString("ExamineRouteNamePatternWithPrepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исполнение документа {0}.
        /// </summary>
        internal static string ExecutionRouteNamePattern {
            get {
                return ResourceManager.GetString("ExecutionRouteNamePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исполнение документа {0} №{1} с подготовкой.
        /// </summary>
        internal static string ExecutionRouteNamePatternWithPrepare {
            get {
                return ResourceManager.GetString("ExecutionRouteNamePatternWithPrepare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Согласование документа {0}.
        /// </summary>
        internal static string ResolutionRouteNamePattern {
            get {
                return ResourceManager.GetString("ResolutionRouteNamePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Согласование документа {0} №{1} с подготовкой.
        /// </summary>
        internal static string ResolutionRouteNamePatternWithPrepare {
            get {
                return ResourceManager.GetString("ResolutionRouteNamePatternWithPrepare", resourceCulture);
            }
        }
    }
}
