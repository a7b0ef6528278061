using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis {
    using System.Globalization;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class Resource {
        
        private static ResourceManager resourceMan;
        
        private static CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.History.EventAnalysis.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу, использующих этот класс со строгой типизацией.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 'Последнее изменение: '.
        /// </summary>
        internal static string LastReviewTime {
            get {
                return ResourceManager.GetString("LastReviewTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 'Поле &quot;{0}&quot; было изменено со значения &quot;{1}&quot; на значение &quot;{2}&quot;.'.
        /// </summary>
        internal static string NewPreviousFieldValueFormat {
            get {
                return ResourceManager.GetString("NewPreviousFieldValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 'Поле &quot;{0}&quot; было изменено со значения &quot;{1}&quot;.'.
        /// </summary>
        internal static string PreviousFieldValueFormat {
            get {
                return ResourceManager.GetString("PreviousFieldValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ?.
        /// </summary>
        internal static string PreviousFieldValueNotFound {
            get {
                return ResourceManager.GetString("PreviousFieldValueNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;{0}&quot; было равно &quot;{1}&quot;.
        /// </summary>
        internal static string SingleFieldValueFormat {
            get {
                return ResourceManager.GetString("SingleFieldValueFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Категория неизвестна&gt;.
        /// </summary>
        internal static string UnknownCategory {
            get {
                return ResourceManager.GetString("UnknownCategory", resourceCulture);
            }
        }
    }
}
