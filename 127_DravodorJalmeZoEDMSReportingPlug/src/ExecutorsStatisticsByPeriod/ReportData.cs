/*
 * Counts overdue tasks per department for the executors statistics report. AddTask keeps only
 * tasks that have an executor and a due date already past. It finds the executor's department
 * through the session and caches it in _UserToDepartment, then creates a DepartmentReportItem the
 * first time each department appears. Each accepted task raises either the reported or the
 * non-reported overdue count. GetReportItems returns one item per department, sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod
{
    /// <summary>
    /// Собранные данные для отчета.
    /// </summary>
    class ReportData
    {
        private IJalmeZoSession _Session;

        /// <summary>
        /// Информация по подразделениям.
        /// </summary>
        private Dictionary<OID, DepartmentReportItem> _DepartmentInfo =
                new Dictionary<OID, DepartmentReportItem>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Подразделения для указанных сотрудников.
        /// </summary>
        private Dictionary<OID, OID> _UserToDepartment =
                new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Создает экземпляр данных для отчета.
        /// </summary>
        /// <param name="session">Сессия, с использованием которой производится загрузка объектов из базы.</param>
        public ReportData(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Добавляет задачу.
        /// </summary>
        /// <param name="info">Краткие данные по задаче.</param>
        public void AddTask(TaskInfo info)
        {
            // An empty executor, a missing due date (MinValue) or a future due date skips the
            // task; a due date equal to now still counts as overdue.
            if (info.ExecutorID.IsEmptyOrUnspecified())
            {
                return;
            }
            if (info.DueDate == DateTime.MinValue)
            {
                return;
            }
            if (info.DueDate > DateTime.Now)
            {
                return; // не просрочена
            }

            OID departmentId;
            // Each executor's department is queried once; an executor without a department is
            // cached as Unspecified too, so it is never queried again.
            if (!_UserToDepartment.TryGetValue(info.ExecutorID, out departmentId))
            {
                var props = _Session.GetObjectProperties(info.ExecutorID,
                        ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag);
                if ((props != null) && (props.Length > 0) && props[0].Exists)
                {
                    departmentId = props[0].Property.GetoidVal();
                }
                else
                {
                    departmentId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }
                _UserToDepartment[info.ExecutorID] = departmentId;
            }
            // Tasks whose executor has no department are not counted anywhere.
            if (departmentId.IsEmptyOrUnspecified())
            {
                return;
            }

            DepartmentReportItem item;
            if (!_DepartmentInfo.TryGetValue(departmentId, out item))
            {
                // The display name is loaded once, when the department is first seen.
                string name = _Session.GetObjectDisplayName(departmentId);
                item = new DepartmentReportItem();
                item.Name = name;
                item.ID = departmentId;
                _DepartmentInfo[departmentId] = item;
            }
            // For example, two past-due tasks of executors in department D, one with a report date
            // and one without, give D OverdueTasks 1 and OverdueTasksNonReported 1.
            if (info.ReportDate != DateTime.MinValue)
            {
                item.OverdueTasks++;
            }
            else
            {
                item.OverdueTasksNonReported++;
            }
        }

        /// <summary>
        /// Возвращает сгенерированные для отчета элементы, по одному на каждое
        /// подразделение.
        /// </summary>
        public DepartmentReportItem[] GetReportItems()
        {
            // Names are ordered by the default string comparer, which follows the current culture.
            return _DepartmentInfo
                .GetValueArray()
                .OrderBy(si => si.Name).ToArray();
        }
    }
}
