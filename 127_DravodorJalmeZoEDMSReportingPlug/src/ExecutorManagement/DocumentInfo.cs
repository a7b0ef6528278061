namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Информация о входящем документе
    /// </summary>
    public class DocumentInfo
    {
        /// <summary>
        /// Краткое содержание.
        /// </summary>
        public string DocumentContent { get; set; }

        /// <summary>
        /// Дата регистрации.
        /// </summary>
        public string DateIncoming { get; set; }

        /// <summary>
        /// Номер регистрации.
        /// </summary>
        public string IndexIncoming { get; set; }

        /// <summary>
        /// Корреспондент
        /// </summary>
        public string Korrespondent { get; set; }
    }
}
