using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.IncomingLetterEx
{
    /// <summary>
    /// Класс, представляющий собой строку с данными о резолюции
    /// </summary>
    class ResolutionRow
    {

        /// <summary>
        /// Дата
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Дата в строковом представлении
        /// </summary>
        public string DateStringValue
        {
            get
            {
                return String.Format("{0:dd.MM.yyyy}", this.Date);
            }
        }

        /// <summary>
        /// Создатель
        /// </summary>
        public string Author { get; set; }
        
        /// <summary>
        /// Текст
        /// </summary>
        public string Content { get; set; }
    }
}
