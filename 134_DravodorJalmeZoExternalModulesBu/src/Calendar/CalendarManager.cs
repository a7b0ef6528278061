using System;
using System.Collections.Generic;
using DS.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;
using DDay.iCal;
using DDay.iCal.DataTypes;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar
{
    /// <summary>
    /// Предоставляет методы для рассчета времени жизни задачи с учетом выходных дней
    /// </summary>
    public class CalendarManager : DisposableMarshalByRefObject, ICalendarManager
    {
        private ISession _UserSession;
        private Controller _Controller;

        /// <summary>
        /// Инициализирует экземпляр класса CalendarManager.
        /// </summary>
        /// <param name="userSession">Пользовательская сессия</param>
        /// <param name="controller">Экземпляр класса Controller</param>
        public CalendarManager(FD.IUserSession userSession, Controller controller)
        {
            ISession session = userSession as ISession;
            if (session == null)
            {
                throw new ArgumentException("userSession");
            }
            _UserSession = session;
            _Controller = controller;
        }

        private DateTime _EvaluateNoCalendar(DateTime startDate, TimeSpan timeSpan)
        {
            return startDate + timeSpan; //если календаря нет -> время ничего не делает за этот интервал -> неприкосновенно
        }

        /// <summary>
        /// Рассчитывает дату, когда истекает время исполнения задачи (с учетом выходных дней подразделения)
        /// </summary>
        /// <param name="startDate">Дата начала отсчета</param>
        /// <param name="timeSpan">Временной интервал</param>
        /// <returns>Дата истечения времени исполнения задачи</returns>
        public DateTime EvaluateDeadLine(DateTime startDate, TimeSpan timeSpan)
        {
            DS.ObjectProperty[] departmentProperty = _UserSession.ObjectDataManager.GetProperties(
                _UserSession.AccessControlManager.CurrentUserOID,
                new DS.TPropertyTag[] { Schema.Department.Attributes.Department.Tag }
            );
            if (departmentProperty == null) throw new DS.ObjectNotExist();
            if (!PropertyTag.Equals(departmentProperty[0].PropertyTag, Schema.Department.Attributes.Department.Tag))
            {
                return _EvaluateNoCalendar(startDate, timeSpan);
            }
            DS.OID departmentOID = departmentProperty[0].Value.GetoidVal();
            return EvaluateDeadLine(departmentOID, startDate, timeSpan);
        }

        /// <summary>
        /// Рассчитывает дату, когда истекает время исполнения задачи (с учетом выходных дней подразделения)
        /// </summary>
        /// <param name="startDate">Дата начала отсчета</param>
        /// <param name="timeSpan">Временной интервал</param>
        /// <returns>Дата истечения времени исполнения задачи</returns>
        public DateTime EvaluateDeadLine(DS.OID department, DateTime startDate, TimeSpan timeSpan)
        {
            iCalendar calendar = _Controller.GetCalendar(department);
            if (calendar == null)
            {
                //календарь временно не создан для этого подразделения -> описанный в rtf алогоритм не возможен -> рассчитываем предварительное время выполнения задачи корректно
                return _EvaluateNoCalendar(startDate, timeSpan);
            }
            DateTime approxDate = startDate + timeSpan; //рассчитываем приближенное время исполнения задачи (это дата-ориентир, последующие вычисления всегда дают дату превышающую approxDate + (выходные дни))
            iCalDateTime iCalStartDate = new iCalDateTime(startDate);
            iCalDateTime iCalApproxDate = new iCalDateTime(approxDate);
            List<DDay.iCal.Components.Occurrence> occurrences = calendar.GetOccurrences(iCalStartDate, iCalApproxDate);
            while (occurrences.Count > 0)
            {
                TimeSpan sumTimeSpan = new TimeSpan();
                for (Int32 i = 0; i < occurrences.Count; i++)
                {
                    sumTimeSpan = sumTimeSpan.Add(occurrences[i].Period.Duration.Value);
                }
                iCalStartDate = new iCalDateTime(iCalApproxDate);
                iCalApproxDate = iCalApproxDate.AddDays(sumTimeSpan.Days);
                iCalApproxDate = iCalApproxDate.AddHours(sumTimeSpan.Hours);
                iCalApproxDate = iCalApproxDate.AddMinutes(sumTimeSpan.Minutes);
                iCalApproxDate = iCalApproxDate.AddSeconds(sumTimeSpan.Seconds);
                iCalApproxDate = new iCalDateTime(iCalApproxDate);
                occurrences = calendar.GetOccurrences(iCalStartDate, iCalApproxDate);
            }
            DateTime evalDate = iCalApproxDate.Value;
            evalDate = new DateTime(evalDate.Ticks, DateTimeKind.Local);
            return evalDate;
        }
    }
}
