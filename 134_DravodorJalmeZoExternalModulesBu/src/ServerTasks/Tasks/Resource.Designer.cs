namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Tasks {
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.Tasks.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Закончилась проверка MAPI-представлений согласно системным правилам проверки данных. Обнаружено {0}. Исправлено {1}. Потеряно {2}..
        /// </summary>
        internal static string FinishingTaskMAPIViewValidation {
            get {
                return ResourceManager.GetString("FinishingTaskMAPIViewValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}: Версия {1}. Нож применен. Нет автоматического обновления представлений..
        /// </summary>
        internal static string NotAutomaticUpdateting {
            get {
                return ResourceManager.GetString("NotAutomaticUpdateting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка изменения объекта №{0}. {1}.
        /// </summary>
        internal static string ObjectModificationError {
            get {
                return ResourceManager.GetString("ObjectModificationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Производится 1-й этап проверки MAPI-представлений - поиск MAPI-представлений DRAVODOR..
        /// </summary>
        internal static string SearchingDravodorViews {
            get {
                return ResourceManager.GetString("SearchingDravodorViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Производится 2-й этап проверки MAPI-представлений - поиск MAPI-представлений Microsoft Outlook..
        /// </summary>
        internal static string SearchingOutlookViews {
            get {
                return ResourceManager.GetString("SearchingOutlookViews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задача обновления MAPI-представлений закрепленных документов и файловых карточек, согласно системным правилам проверки данных..
        /// </summary>
        internal static string StartingTaskMAPIViewValidation {
            get {
                return ResourceManager.GetString("StartingTaskMAPIViewValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Задача обновление номераторов регистрации документов зарегистрированных с использованием не актуального номератора.
        /// </summary>
        internal static string StartingUpdateNumerators {
            get {
                return ResourceManager.GetString("StartingUpdateNumerators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Update numerators succesed.
        /// </summary>
        internal static string Update_numerators_succesed {
            get {
                return ResourceManager.GetString("Update numerators succesed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Производится доопределение R-представлений, значение которых указывает только тип MAPI-представления а не конкретное представления согласно системным правилам проверки данных..
        /// </summary>
        internal static string ValidatingMAPIViews {
            get {
                return ResourceManager.GetString("ValidatingMAPIViews", resourceCulture);
            }
        }
    }
}
