using System;
using DS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod
{
    /// <summary>
    /// Краткие данные по задаче.
    /// </summary>
    class TaskInfo
    {
        /// <summary>
        /// Идентификатор задачи.
        /// </summary>
        public OID ID { get; set; }

        /// <summary>
        /// Идентификатор исполнителя.
        /// </summary>
        public OID ExecutorID { get; set; }

        /// <summary>
        /// Срок выполнения.
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Дата отчета. Из календаря задачи.
        /// </summary>
        public DateTime ReportDate { get; set; }
    }
}
