namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.Resource", typeof(Resource).Assembly);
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
        ///   Ищет локализованную строку, похожую на Программа-отчет.
        /// </summary>
        internal static string AboutOfExecuting {
            get {
                return ResourceManager.GetString("AboutOfExecuting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Програм-отчет.
        /// </summary>
        internal static string BuilderControlInformation_AboutOfExecuting {
            get {
                return ResourceManager.GetString("BuilderControlInformation_AboutOfExecuting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дней просрочено.
        /// </summary>
        internal static string BuilderControlInformation_DayOfExpried {
            get {
                return ResourceManager.GetString("BuilderControlInformation_DayOfExpried", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрационные данные документа.
        /// </summary>
        internal static string BuilderControlInformation_IndexDataOfDocument {
            get {
                return ResourceManager.GetString("BuilderControlInformation_IndexDataOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сводка о документе.
        /// </summary>
        internal static string BuilderControlInformation_InformationAboutDoucment {
            get {
                return ResourceManager.GetString("BuilderControlInformation_InformationAboutDoucment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap column_chart {
            get {
                object obj = ResourceManager.GetObject("column_chart", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на   Составляется два отчета:
        ///&lt;br&gt;
        ///&lt;br&gt;a) О контроле за исполнением документов, содержащий обобщенные данные с указанием количества контрольных карточек и остатка на контроле по подразделениям;
        ///
        ///&lt;br&gt;
        ///&lt;br&gt;б) О контроле за исполнением документов, содержащий обобщенные данные с указанием количества контрольных карточек и остатка на контроле в целом по подразделениям. 
        ///
        ///&lt;br&gt;
        ///{0}.
        /// </summary>
        internal static string ConstructionOfReport {
            get {
                return ResourceManager.GetString("ConstructionOfReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формируется два отчета:
        ///&lt;br&gt;&lt;br&gt; &lt;li&gt;1. &quot;Об исполнении документов&quot;, содержащий данные поступивших исходящих документов и соответсвующих им документов этих исходящих документов, с указанием количества контрольных карточек по подразделениям;&lt;/li&gt;
        ///&lt;br&gt;&lt;br&gt; &lt;li&gt;2. &quot;Об исполнении документов в целом по подразделениям&quot;, содержащий обобщенные данные с указанием количества контрольных карточек (всего) в целом по подразделениям. &lt;/li&gt;.
        /// </summary>
        internal static string ConstructionOfReports {
            get {
                return ResourceManager.GetString("ConstructionOfReports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество дней просрочено.
        /// </summary>
        internal static string DayOfExpried {
            get {
                return ResourceManager.GetString("DayOfExpried", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для того чтобы выполнить составление отчета, необходимо выбрать по крайней мере одно подразделение..
        /// </summary>
        internal static string DepartmentsForReportText {
            get {
                return ResourceManager.GetString("DepartmentsForReportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Диапозон дат для выборки установлен неверно..
        /// </summary>
        internal static string DiapozonOfDatesIsSetNotRight {
            get {
                return ResourceManager.GetString("DiapozonOfDatesIsSetNotRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap document_gear {
            get {
                object obj = ResourceManager.GetObject("document_gear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для того чтобы выполнить составление отчета, необходимо выбрать по крайней мере один вид документа..
        /// </summary>
        internal static string DocumentTypesForReportText {
            get {
                return ResourceManager.GetString("DocumentTypesForReportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для составления отчета необходимо выбрать хотя бы одного работника.
        /// </summary>
        internal static string EmployeesForReportText {
            get {
                return ResourceManager.GetString("EmployeesForReportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчеты об исполнении документов.
        /// </summary>
        internal static string FormName {
            get {
                return ResourceManager.GetString("FormName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формирование отчета.
        /// </summary>
        internal static string Generation {
            get {
                return ResourceManager.GetString("Generation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обоснование переноса сроков исполнения.
        /// </summary>
        internal static string GroundsAboutTransferOfTerms {
            get {
                return ResourceManager.GetString("GroundsAboutTransferOfTerms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Исполнение документов.
        /// </summary>
        internal static string HeaderBegin {
            get {
                return ResourceManager.GetString("HeaderBegin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные отчета.
        /// </summary>
        internal static string HeaderBody {
            get {
                return ResourceManager.GetString("HeaderBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершение.
        /// </summary>
        internal static string HeaderEnd {
            get {
                return ResourceManager.GetString("HeaderEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_DocumentOK {
            get {
                object obj = ResourceManager.GetObject("image_DocumentOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_SelectDepartment {
            get {
                object obj = ResourceManager.GetObject("image_SelectDepartment", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap image_SelectEmployees {
            get {
                object obj = ResourceManager.GetObject("image_SelectEmployees", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрационные данные документа.
        /// </summary>
        internal static string IndexDataOfDocument {
            get {
                return ResourceManager.GetString("IndexDataOfDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сводка о документе.
        /// </summary>
        internal static string InformationAboutDoucment {
            get {
                return ResourceManager.GetString("InformationAboutDoucment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Корреспонденты.
        /// </summary>
        internal static string Korrespondent {
            get {
                return ResourceManager.GetString("Korrespondent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет ни одного выбранного подразделения.
        /// </summary>
        internal static string NotSelectedDepartmentsErrorText {
            get {
                return ResourceManager.GetString("NotSelectedDepartmentsErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер.
        /// </summary>
        internal static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Плановый срок.
        /// </summary>
        internal static string PlanedData {
            get {
                return ResourceManager.GetString("PlanedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Icon, аналогичный (Значок).
        /// </summary>
        internal static System.Drawing.Icon ReportControl1 {
            get {
                object obj = ResourceManager.GetObject("ReportControl1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap save_report {
            get {
                object obj = ResourceManager.GetObject("save_report", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Контролирующее лицо.
        /// </summary>
        internal static string SupervisoryPerson {
            get {
                return ResourceManager.GetString("SupervisoryPerson", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не создано ни одной подкомиссии.
        /// </summary>
        internal static string ThereAreNotCommissions {
            get {
                return ResourceManager.GetString("ThereAreNotCommissions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В выбранных папкахподразделений не найдены папки контроля.
        /// </summary>
        internal static string ThereAreNotControlFoldersInTheChosenDepartments {
            get {
                return ResourceManager.GetString("ThereAreNotControlFoldersInTheChosenDepartments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата пообработки.
        /// </summary>
        internal static string TransefData {
            get {
                return ResourceManager.GetString("TransefData", resourceCulture);
            }
        }
    }
}
