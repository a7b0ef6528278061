/*
 * Holds the eight preformatted text cells of one report row; they are filled once through the
 * constructor and read when the form writes columns B to I.
 */
using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    /// <summary>
    /// Visible only inside the plug-in assembly. All properties have private setters, so outside
    /// code cannot change an item after construction.
    /// </summary>
    class PerformingDisciplineItem
    {
        /// <summary>
        /// Dates and overdue time arrive already formatted as text. An empty string means no value
        /// for that cell.
        /// </summary>
        public PerformingDisciplineItem(String documentType, //Тип документа задачи
            String content,             // Содержание задачи
            String taskType,            // Тип задачи
            String executorFullName,    // Исполнитель ФИО
            String executorPosition,    // Исполнитель должность
            String taskDueDate,         // Срок завершения
            String taskReportDate,      // Дата исполнения
            String overdueTime)         // Просрочка (ч.)
        {
            DocumentType = documentType;
            Content = content;
            TaskType = taskType;
            ExecutorFullName = executorFullName;
            ExecutorPosition = executorPosition;
            TaskDueDate = taskDueDate;
            TaskReportDate = taskReportDate;
            OverdueTime = overdueTime;
        }

        public String DocumentType { get; private set; }
        public String Content { get; private set; }
        public String TaskType { get; private set; }
        public String ExecutorFullName { get; private set; }
        public String ExecutorPosition { get; private set; }
        public String TaskDueDate { get; private set; }
        public String TaskReportDate { get; private set; }
        public String OverdueTime { get; private set; }
    }
}
