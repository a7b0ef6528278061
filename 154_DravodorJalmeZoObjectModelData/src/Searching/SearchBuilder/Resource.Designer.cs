namespace Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и др.
    /// </summary>
    // Этот класс создан автоматически классом StronlyTypedResourceBuilder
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
        ///   Ищет локализованную строку, похожую на ...
        /// </summary>
        internal static string BetweenSeparator {
            get {
                return ResourceManager.GetString("BetweenSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на нет.
        /// </summary>
        internal static string FalseValue {
            get {
                return ResourceManager.GetString("FalseValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} позже чем ${Кол-воДней} дней назад.
        /// </summary>
        internal static string GreaterNDays {
            get {
                return ResourceManager.GetString("GreaterNDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} позже сейчас.
        /// </summary>
        internal static string GreaterThanNow {
            get {
                return ResourceManager.GetString("GreaterThanNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} позже сегодня.
        /// </summary>
        internal static string GreaterThanToday {
            get {
                return ResourceManager.GetString("GreaterThanToday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить бинарную операцию, удовлетворяющую заданным условиям поиска..
        /// </summary>
        internal static string ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions {
            get {
                return ResourceManager.GetString("ImpossibleToDetermineBinaryOperationInTheGivenSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно определить унарную операцию, удовлетворяющую заданным условиям поиска..
        /// </summary>
        internal static string ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions {
            get {
                return ResourceManager.GetString("ImpossibleToDetermineUnaryOperationInTheGivenSearchConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} раньше чем ${Кол-воДней} дней назад.
        /// </summary>
        internal static string LessNDays {
            get {
                return ResourceManager.GetString("LessNDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} раньше сейчас.
        /// </summary>
        internal static string LessThanNow {
            get {
                return ResourceManager.GetString("LessThanNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ${ИмяСвойства} раньше сегодня.
        /// </summary>
        internal static string LessThanToday {
            get {
                return ResourceManager.GetString("LessThanToday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операция не была задана для выражения: {0}..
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
        
        internal static string PropertyAbsent {
            get {
                return ResourceManager.GetString("PropertyAbsent", resourceCulture);
            }
        }
        
        internal static string PropertyAnyTime {
            get {
                return ResourceManager.GetString("PropertyAnyTime", resourceCulture);
            }
        }
        
        internal static string PropertyBetween {
            get {
                return ResourceManager.GetString("PropertyBetween", resourceCulture);
            }
        }
        
        internal static string PropertyContains {
            get {
                return ResourceManager.GetString("PropertyContains", resourceCulture);
            }
        }
        
        internal static string PropertyCurrentMonth {
            get {
                return ResourceManager.GetString("PropertyCurrentMonth", resourceCulture);
            }
        }
        
        internal static string PropertyCurrentWeek {
            get {
                return ResourceManager.GetString("PropertyCurrentWeek", resourceCulture);
            }
        }
        
        internal static string PropertyDoesNotContain {
            get {
                return ResourceManager.GetString("PropertyDoesNotContain", resourceCulture);
            }
        }
        
        internal static string PropertyEquals {
            get {
                return ResourceManager.GetString("PropertyEquals", resourceCulture);
            }
        }
        
        internal static string PropertyEqualsExact {
            get {
                return ResourceManager.GetString("PropertyEqualsExact", resourceCulture);
            }
        }
        
        internal static string PropertyEqualsI {
            get {
                return ResourceManager.GetString("PropertyEqualsI", resourceCulture);
            }
        }
        
        internal static string PropertyExists {
            get {
                return ResourceManager.GetString("PropertyExists", resourceCulture);
            }
        }
        
        internal static string PropertyGreater {
            get {
                return ResourceManager.GetString("PropertyGreater", resourceCulture);
            }
        }
        
        internal static string PropertyLast7Days {
            get {
                return ResourceManager.GetString("PropertyLast7Days", resourceCulture);
            }
        }
        
        internal static string PropertyLess {
            get {
                return ResourceManager.GetString("PropertyLess", resourceCulture);
            }
        }
        
        internal static string PropertyNext7Days {
            get {
                return ResourceManager.GetString("PropertyNext7Days", resourceCulture);
            }
        }
        
        internal static string PropertyNextMonth {
            get {
                return ResourceManager.GetString("PropertyNextMonth", resourceCulture);
            }
        }
        
        internal static string PropertyNextWeek {
            get {
                return ResourceManager.GetString("PropertyNextWeek", resourceCulture);
            }
        }
        
        internal static string PropertyNotAfter {
            get {
                return ResourceManager.GetString("PropertyNotAfter", resourceCulture);
            }
        }
        
        internal static string PropertyNotBefore {
            get {
                return ResourceManager.GetString("PropertyNotBefore", resourceCulture);
            }
        }
        
        internal static string PropertyNotEquals {
            get {
                return ResourceManager.GetString("PropertyNotEquals", resourceCulture);
            }
        }
        
        internal static string PropertyNotGreater {
            get {
                return ResourceManager.GetString("PropertyNotGreater", resourceCulture);
            }
        }
        
        internal static string PropertyNotLess {
            get {
                return ResourceManager.GetString("PropertyNotLess", resourceCulture);
            }
        }
        
        internal static string PropertyPreviousMonth {
            get {
                return ResourceManager.GetString("PropertyPreviousMonth", resourceCulture);
            }
        }
        
        internal static string PropertyPreviousWeek {
            get {
                return ResourceManager.GetString("PropertyPreviousWeek", resourceCulture);
            }
        }
        
        internal static string PropertyToday {
            get {
                return ResourceManager.GetString("PropertyToday", resourceCulture);
            }
        }
        
        internal static string PropertyTomorrow {
            get {
                return ResourceManager.GetString("PropertyTomorrow", resourceCulture);
            }
        }
        
        internal static string PropertyYesterday {
            get {
                return ResourceManager.GetString("PropertyYesterday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не задано правое выражение для выражения: {0}..
        /// </summary>
        internal static string RightExpressionWasNotGiven {
            get {
                return ResourceManager.GetString("RightExpressionWasNotGiven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на да.
        /// </summary>
        internal static string TrueValue {
            get {
                return ResourceManager.GetString("TrueValue", resourceCulture);
            }
        }
    }
}
