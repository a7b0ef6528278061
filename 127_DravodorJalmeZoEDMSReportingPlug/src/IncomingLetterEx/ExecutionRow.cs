using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.IncomingLetterEx
{
    /// <summary>
    /// класс представляющий собою строку с данными об Исполнении
    /// </summary>
    class ExecutionRow
    {
        /// <summary>
        ///  Создатель
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Текст
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Дата плановая
        /// </summary>
        public DateTime DatePlanned { get; set; }

        /// <summary>
        /// Дата плановая в строковом представлении
        /// </summary>
        public string DatePlannedStringValue
        {
            get
            {
                return string.Format("{0:dd.MM.yyyy}", this.DatePlanned);
            }
        }

        /// <summary>
        /// Отчет по исполнению
        /// </summary>
        public string Report { get; set; }

        /// <summary>
        /// Соисполнители
        /// </summary>
        public string Executor { get; set; }
    }
}
