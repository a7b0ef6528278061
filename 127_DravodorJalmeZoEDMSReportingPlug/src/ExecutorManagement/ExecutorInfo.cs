/*
 * Holds one executor's name, OID and report index together with the tasks assigned to them, split
 * into three lists by status: in progress, executed and overdue. Each list starts empty and can be
 * filled with Add or replaced whole through its setter. DocumentsCount is recomputed from the
 * three list sizes on each read, so it reflects whatever has been added up to that moment.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    using System;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer.Converters;       

    /// <summary>
    /// Данные по исполнителю.
    /// </summary>
    public class ExecutorInfo
    {               
        /// <summary>
        /// The lists are created up front so callers can Add to them without a null check;
        /// replacing a list with null through its setter makes DocumentsCount throw on its next
        /// read.
        /// </summary>
        List<TaskInfo> _OnPerfomanceTasks = new List<TaskInfo>();
        List<TaskInfo> _ExecutedTasks = new List<TaskInfo>();
        List<TaskInfo> _OverdueTasks = new List<TaskInfo>();

        /// <summary>
        /// Индекс исполнителя.
        /// </summary>
        public string Index { get; set; }

        /// <summary>
        /// Имя исполнителя.
        /// </summary>
        public string Name { get; set; }          

        /// <summary>
        /// OID исполнителя.
        /// </summary>
        public string OID { get; set; }

        /// <summary>
        /// Количество документов.
        /// </summary>
        public string DocumentsCount 
        {
            get { return (_OnPerfomanceTasks.Count + _ExecutedTasks.Count + _OverdueTasks.Count).ToString(); } 
        }        

        /// <summary>
        /// Исполняемые документы.
        /// </summary>
        public List<TaskInfo> OnPerfomanceTasks
        {
            get { return _OnPerfomanceTasks; }
            set { _OnPerfomanceTasks = value; }
        }

        /// <summary>
        /// Исполненные документы.
        /// </summary>
        public List<TaskInfo> ExecutedTasks
        {
            get { return _ExecutedTasks; }
            set { _ExecutedTasks = value; }
        }

        /// <summary>
        /// Просроченные документы.
        /// </summary>
        public List<TaskInfo> OverdueTasks
        {
            get { return _OverdueTasks; }
            set { _OverdueTasks = value; }
        }       
    }
}
