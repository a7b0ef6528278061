namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на and.
        /// </summary>
        internal static string AndLowCase {
            get {
                return ResourceManager.GetString("AndLowCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  и.
        /// </summary>
        internal static string BetweenSeparator {
            get {
                return ResourceManager.GetString("BetweenSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        internal static string FalseValue {
            get {
                return ResourceManager.GetString("FalseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить бинарную операцию в заданных условиях поиска..
        /// </summary>
        internal static string ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions {
            get {
                return ResourceManager.GetString("ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить унарную операцию в заданных условиях поиска..
        /// </summary>
        internal static string ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions {
            get {
                return ResourceManager.GetString("ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не была установлена..
        /// </summary>
        internal static string OperationWasNotSet {
            get {
                return ResourceManager.GetString("OperationWasNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на or.
        /// </summary>
        internal static string OrLowCase {
            get {
                return ResourceManager.GetString("OrLowCase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на отсутствует.
        /// </summary>
        internal static string PropertyAbsent {
            get {
                return ResourceManager.GetString("PropertyAbsent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на все время.
        /// </summary>
        internal static string PropertyAnyTime {
            get {
                return ResourceManager.GetString("PropertyAnyTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на между.
        /// </summary>
        internal static string PropertyBetween {
            get {
                return ResourceManager.GetString("PropertyBetween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на содержит.
        /// </summary>
        internal static string PropertyContains {
            get {
                return ResourceManager.GetString("PropertyContains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в текущем месяце.
        /// </summary>
        internal static string PropertyCurrentMonth {
            get {
                return ResourceManager.GetString("PropertyCurrentMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на на этой неделе.
        /// </summary>
        internal static string PropertyCurrentWeek {
            get {
                return ResourceManager.GetString("PropertyCurrentWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не содержит.
        /// </summary>
        internal static string PropertyDoesNotContain {
            get {
                return ResourceManager.GetString("PropertyDoesNotContain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на совпадает.
        /// </summary>
        internal static string PropertyEquals {
            get {
                return ResourceManager.GetString("PropertyEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на строго совпадает.
        /// </summary>
        internal static string PropertyEqualsExact {
            get {
                return ResourceManager.GetString("PropertyEqualsExact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на существует.
        /// </summary>
        internal static string PropertyExists {
            get {
                return ResourceManager.GetString("PropertyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &gt;.
        /// </summary>
        internal static string PropertyGreater {
            get {
                return ResourceManager.GetString("PropertyGreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в последние 7 дней.
        /// </summary>
        internal static string PropertyLast7Days {
            get {
                return ResourceManager.GetString("PropertyLast7Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;.
        /// </summary>
        internal static string PropertyLess {
            get {
                return ResourceManager.GetString("PropertyLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в следующие 7 дней.
        /// </summary>
        internal static string PropertyNext7Days {
            get {
                return ResourceManager.GetString("PropertyNext7Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в следующем месяце.
        /// </summary>
        internal static string PropertyNextMonth {
            get {
                return ResourceManager.GetString("PropertyNextMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на на следующей неделе.
        /// </summary>
        internal static string PropertyNextWeek {
            get {
                return ResourceManager.GetString("PropertyNextWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;=.
        /// </summary>
        internal static string PropertyNotAfter {
            get {
                return ResourceManager.GetString("PropertyNotAfter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &gt;=.
        /// </summary>
        internal static string PropertyNotBefore {
            get {
                return ResourceManager.GetString("PropertyNotBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на не совпадает.
        /// </summary>
        internal static string PropertyNotEquals {
            get {
                return ResourceManager.GetString("PropertyNotEquals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;=.
        /// </summary>
        internal static string PropertyNotGreater {
            get {
                return ResourceManager.GetString("PropertyNotGreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &gt;=.
        /// </summary>
        internal static string PropertyNotLess {
            get {
                return ResourceManager.GetString("PropertyNotLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в предыдущем месяце.
        /// </summary>
        internal static string PropertyPreviousMonth {
            get {
                return ResourceManager.GetString("PropertyPreviousMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на на предыдущей неделе.
        /// </summary>
        internal static string PropertyPreviousWeek {
            get {
                return ResourceManager.GetString("PropertyPreviousWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на сегодня.
        /// </summary>
        internal static string PropertyToday {
            get {
                return ResourceManager.GetString("PropertyToday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на завтра.
        /// </summary>
        internal static string PropertyTomorrow {
            get {
                return ResourceManager.GetString("PropertyTomorrow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на вчера.
        /// </summary>
        internal static string PropertyYesterday {
            get {
                return ResourceManager.GetString("PropertyYesterday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Правое выражение нулевое и аргумент не был задан..
        /// </summary>
        internal static string RightExpressionWasNotGiven {
            get {
                return ResourceManager.GetString("RightExpressionWasNotGiven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        internal static string TrueValue {
            get {
                return ResourceManager.GetString("TrueValue", resourceCulture);
            }
        }
    }
}
