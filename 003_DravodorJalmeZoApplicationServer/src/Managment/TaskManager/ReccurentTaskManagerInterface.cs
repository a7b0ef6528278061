using System;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    /// <summary>
    /// Перечисление возможных вариантов повторения задачи
    /// </summary>
    public enum RecurrentTypes
    {
        /// <summary>
        /// Задача выполняется каждый день. Если задано несколько дней в течении которых 
        /// повторяется задача - задача выполняется каждый из указанных дней.
        /// </summary>
        Daily = 0,
        /// <summary>
        /// Задача выполняется в определенный день определенных недель месяца.
        /// </summary>
        Weekly = 1,
        /// <summary>
        /// Задача выполняется в определенный день определенных месяцев.
        /// </summary>
        Monthly = 2,
        /// <summary>
        /// Задача выполняется каждый квартал. Если задано несколько дней в течении которых 
        /// повторяется задача - задача выполняется каждый из указанных дней квартала.
        /// </summary>
        Quarter = 3,
        /// <summary>
        /// Задача выполняется каждый год. Если задано несколько дней в течении которых 
        /// повторяется задача - задача выполняется каждый из указанных дней года.
        /// </summary>
        Yearly = 4,
        /// <summary>
        /// Задача выполняется только один раз. Для этого типа повторения 
        /// указывется день, и месяц повторения.
        /// </summary>
        Once = 5,
        /// <summary>
        /// Задача выполняется через указанное количество дней.
        /// </summary>
        PeriodInDays = 6
    }

	
    /// <summary>
    /// Интерфейс менеджер регулярных задач
    /// </summary>
    public interface IReccurentTaskManager
    {
        /// <summary>
        /// Возвращает время следующего выполнения для задачи
        /// </summary>
        /// <param name="excutionDate">Дата назначения выполнения задачи</param>
        /// <param name="day">День выполнения задачи</param>
        /// <param name="month">Месяц выполнения задачи</param>
        /// <param name="reccurentType">Тип повторения задачи</param>
        /// <param name="currentDateTime">Текущая дата</param>
        /// <returns>Возвращается вычисленная дата следующего запуска задачи</returns>
        DateTime GetNextReccurentDate(DateTime excutionDate, int day, int month, RecurrentTypes reccurentType, DateTime currentDateTime);

        /// <summary>
        /// Возвращает время следующего выполнения для задачи, начиная с текущей даты
        /// </summary>
        /// <param name="excutionDate">Дата назначения выполнения задачи</param>
        /// <param name="day">День выполнения задачи</param>
        /// <param name="month">Месяц выполнения задачи</param>
        /// <param name="reccurentType">Тип повторения задачи</param>
        /// <returns>Возвращается вычисленная дата следующего запуска задачи</returns>
        DateTime GetNextReccurentDateFromCurrentDate(DateTime excutionDate, int day, int month, RecurrentTypes reccurentType);
    }
}
