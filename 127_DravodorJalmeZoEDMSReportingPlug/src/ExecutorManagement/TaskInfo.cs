namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    using DS;

    /// <summary>
    /// Информация о поручении
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// Вхоядщий номер.
        /// </summary>
        public string IndexIncoming { get; set; }

        /// <summary>
        /// Дата регистрации документа.
        /// </summary>
        public string DateIncoming { get; set; }

        /// <summary>
        /// На исполнение сроком.
        /// </summary>
        public string PlannedDate { get; set; }

        /// <summary>
        /// Резолюция.
        /// </summary>
        public string ResolutionContent { get; set; }

        /// <summary>
        /// Краткое содержание.
        /// </summary>
        public string DocumentContent { get; set; }

        /// <summary>
        /// Статус задачи.
        /// </summary>
        public TaskStatus Status;

        /// <summary>
        /// OID поручения.
        /// </summary>
        public OID PointId { get; set; }

        /// <summary>
        /// OID документа.
        /// </summary>
        public OID DocumentId { get; set; }

        /// <summary>
        /// Корреспондент
        /// </summary>
        public string Korrespondent { get; set; }
    }
}
