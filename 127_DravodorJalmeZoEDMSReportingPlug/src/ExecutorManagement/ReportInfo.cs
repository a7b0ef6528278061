/*
 * Collects report rows per executor and exposes the counts and status labels a report template
 * reads. Executors are kept in a SortedDictionary keyed by ExecutorDescription and ordered by the
 * Comparer given at construction. AddExecutorInfo creates or replaces an entry, and
 * AddExecutorTasks adds tasks to the list for their status. Each total is summed over the current
 * executors on every read, and RenumberIndices assigns indices from 1 in dictionary order.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    using System;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Данные для отчета по задачам исполнителей.
    /// </summary>        
    public class ReportInfo
    {        
        /// <summary>
        /// The Comparer decides both the order of executors and which ExecutorDescription values
        /// count as the same executor.
        /// </summary>
        SortedDictionary<ExecutorDescription, ExecutorInfo> _ExecutorsDict = new SortedDictionary<ExecutorDescription, ExecutorInfo>(new Comparer());

        /// <summary>
        /// Заголовок.
        /// </summary>
        public string ReportTitle { get; set; }

        /// <summary>
        /// Дата начала периода.
        /// </summary>
        public string BeginPeriod { get; set; }

        /// <summary>
        /// Дата конца периода.
        /// </summary>
        public string EndPeriod { get; set; }           

        /// <summary>
        /// Количество исполняемых документов.
        /// </summary>
        public string OnPerformanceTotal 
        {
            // Summed over all executors on each read, so it reflects the tasks added up to that
            // moment.
            get
            {
                int sum = 0;
                ExecutorInfo[] executors = Executors;
                for (int i = 0; i < executors.Length; i++)
                {
                    sum += executors[i].OnPerfomanceTasks.Count;
                }

                return sum.ToString();
            }
        }

        /// <summary>
        /// Количество исполненных документов.
        /// </summary>
        public string ExecutedTotal
        {
            get
            {
                int sum = 0;
                ExecutorInfo[] executors = Executors;
                for (int i = 0; i < executors.Length; i++)
                {
                    sum += executors[i].ExecutedTasks.Count;
                }

                return sum.ToString();
            }
        }

        /// <summary>
        /// Количество просроченных документов.
        /// </summary>
        public string OverdueTotal
        {
            get
            {
                int sum = 0;
                ExecutorInfo[] executors = Executors;
                for (int i = 0; i < executors.Length; i++)
                {
                    sum += executors[i].OverdueTasks.Count;
                }

                return sum.ToString();
            }
        }

        /// <summary>
        /// Общее количество документов.
        /// </summary>
        public string DocumentsTotal
        {
            get
            {
                int sum = 0;
                ExecutorInfo[] executors = Executors;
                for (int i = 0; i < executors.Length; i++)
                {
                    // Equals the sum of the three totals above; for example, an executor with 2
                    // executed, 1 overdue and 3 in-progress tasks adds 6.
                    sum += executors[i].ExecutedTasks.Count + executors[i].OverdueTasks.Count + executors[i].OnPerfomanceTasks.Count;
                }

                return sum.ToString();
            }
        }

        /// <summary>
        /// Исполнители.
        /// </summary>        
        public SortedDictionary<ExecutorDescription, ExecutorInfo> ExecutorsDict
        {
            get { return _ExecutorsDict; }
            set { _ExecutorsDict = value; }
        }

        /// <summary>
        /// Исполнители.
        /// </summary>        
        public ExecutorInfo[] Executors
        {
            // Values in the dictionary's key order, which is also the order used for numbering.
            get { return Sets.GetValueArray(ExecutorsDict); }
        }

        /// <summary>
        /// Добавляет данные по исполнителю.
        /// </summary>
        /// <param name="executor">Идентификатор исполнителя.</param>        
        /// <param name="executorInfo">Список заданий.</param>
        public void AddExecutorInfo(ExecutorDescription executor, ExecutorInfo executorInfo)
        {
            // A null executorInfo creates an empty entry, and the name and OID are always
            // overwritten from the description. Assigning by key replaces any existing entry, so
            // calling this after AddExecutorTasks for the same executor drops the tasks already
            // added.
            ExecutorInfo execInfo = executorInfo == null ? new ExecutorInfo() : executorInfo;
            execInfo.Name = executor.DisplayName;
            execInfo.OID = OID.ToString(executor.ID);
            ExecutorsDict[executor] = execInfo;
        }        

        /// <summary>
        /// Добавляет данные по заданиям исполнителя.
        /// </summary>
        /// <param name="executor">Идентификатор исполнителя.</param>        
        /// <param name="tasks">Список заданий.</param>
        public void AddExecutorTasks(ExecutorDescription executor, params TaskInfo[] tasks)
        {
            ExecutorInfo executorInfo = null;
            // Reuses the existing entry if there is one; otherwise a new entry takes its name and
            // OID from the description.
            if (!ExecutorsDict.TryGetValue(executor, out executorInfo))
            {
                executorInfo = new ExecutorInfo();
                executorInfo.Name = executor.DisplayName;
                executorInfo.OID = OID.ToString(executor.ID);
            }

            for (int index = 0; index < tasks.Length; index++)
            {
                // A task whose status is not one of the three handled is not stored anywhere.
                switch (tasks[index].Status)
                {
                    case TaskStatus.Executed: executorInfo.ExecutedTasks.Add(tasks[index]); break;
                    case TaskStatus.OnPerfomance: executorInfo.OnPerfomanceTasks.Add(tasks[index]); break;
                    case TaskStatus.Overdue: executorInfo.OverdueTasks.Add(tasks[index]); break;
                    default: break;
                }               
            }
            
            // Writes the entry back so that a newly created one is stored; for an existing entry
            // this reassigns the same object.
            ExecutorsDict[executor] = executorInfo;
        }

        /// <summary>
        /// Перенумерует все данные о заданиях.
        /// </summary>        
        public void RenumberIndices()
        {
            // Numbers executors 1, 2, 3 and so on in dictionary order, the same numbering
            // GetTasksInfo applies at its end.
            ExecutorInfo[] execInfos = Executors;
            for (int index = 0; index < execInfos.Length; index++)
            {
                execInfos[index].Index = (index + 1).ToString();
            }
        }

        /// <summary>
        /// Текст для ячейки со статусом.
        /// </summary>
        public string Overdue { get { return Resource.OverdueTasks_Text; } }

        /// <summary>
        /// Текст для ячейки со статусом.
        /// </summary>
        public string OnPerfomance { get { return Resource.OnPerfomanceTasks_Text; } }

        /// <summary>
        /// Текст для ячейки со статусом.
        /// </summary>
        public string Executed { get { return Resource.ExecutedTasks_Text; } }
    }
}
