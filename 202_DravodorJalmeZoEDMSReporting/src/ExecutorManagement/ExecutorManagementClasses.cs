/*
 * Collects a report's task rows and groups them by executor. ReportInfo keeps one ExecutorInfo for
 * each ExecutorDescription in a SortedDictionary that uses a Comparer instance. AddExecutorTasks
 * puts each TaskInfo into one of three lists according to its Status, and the total properties
 * recount those lists on every read. RenumberIndices must run after all executors are added so
 * that each Index matches its final position. Counts and indices are exposed as strings, and the
 * Overdue, OnPerfomance and Executed properties return caption texts from Resource.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorManagement
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using Dravodor.TemplateLibrary;
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public class TaskInfo
    {
        /// <summary>
        /// Decides which of the three ExecutorInfo lists AddExecutorTasks puts this task into; it
        /// is a public field, not a property.
        /// </summary>
        public TaskStatus Status;
        public TaskInfo() { }
        /// <summary>
        /// Рег. индекс входящего документа.
        /// </summary>
        public string IndexIncoming { get; set; }
        /// <summary>
        /// Дата поступления.
        /// </summary>
        public string DateIncoming { get; set; }
        /// <summary>
        /// Срок исполнения.
        /// </summary>
        public string PlannedDate { get; set; }
        /// <summary>
        /// Содержание поручения.
        /// </summary>
        public string ResolutionContent { get; set; }
        /// <summary>
        /// Содержание документа.
        /// </summary>
        public string DocumentContent { get; set; }

        public DS.OID PointId { get; set; }
        public DS.OID DocumentId { get; set; }
        /// <summary>
        /// Корреспондент документа.
        /// </summary>
        public string Korrespondent { get; set; }
    }

    /// <summary>
    /// Carries the document fields of TaskInfo without its status and identifiers.
    /// </summary>
    public class DocumentInfo
    {
        /// <summary>
        /// Содержание документа.
        /// </summary>
        public string DocumentContent { get; set; }
        /// <summary>
        /// Дата поступления.
        /// </summary>
        public string DateIncoming { get; set; }
        /// <summary>
        /// Рег. индекс входящего документа.
        /// </summary>
        public string IndexIncoming { get; set; }
        /// <summary>
        /// Корреспондент документа.
        /// </summary>
        public string Korrespondent { get; set; }

    }

    public class ExecutorInfo
    {
        /// <summary>
        /// The three lists start empty, so a new executor counts zero tasks; the setters below can
        /// replace them, and a null list would make DocumentsCount and the ReportInfo totals throw.
        /// </summary>
        private List<TaskInfo> _OnPerfomanceTasks = new List<TaskInfo>();
        private List<TaskInfo> _ExecutedTasks = new List<TaskInfo>();
        private List<TaskInfo> _OverdueTasks = new List<TaskInfo>();

        /// <summary>
        /// Index stays empty until ReportInfo.RenumberIndices assigns a 1-based position; Name and
        /// OID are filled from the ExecutorDescription when the executor is added to a ReportInfo.
        /// </summary>
        public string Index { get; set; }
        public string Name { get; set; }
        public string OID { get; set; }

        public string DocumentsCount
        {
            // Sum of the three list sizes; for example, 2 in performance, 3 executed and 1 overdue
            // give "6".
            get { return (_OnPerfomanceTasks.Count + _ExecutedTasks.Count + _OverdueTasks.Count).ToString(); }
        }

        public List<TaskInfo> OnPerfomanceTasks
        {
            get { return _OnPerfomanceTasks; }
            set { _OnPerfomanceTasks = value; }
        }
        public List<TaskInfo> ExecutedTasks
        {
            get { return _ExecutedTasks; }
            set { _ExecutedTasks = value; }
        }
        public List<TaskInfo> OverdueTasks
        {
            get { return _OverdueTasks; }
            set { _OverdueTasks = value; }
        }
    }

    public class ExecutionStatus
    {
        public ExecutionStatus(string status)
        {
            Status = status;
        }

        public string Status
        {
            get;
            set;
        }
    }

    public class ReportInfo
    {
        /// <summary>
        /// Keyed by executor; the Comparer instance passed here decides which descriptions count as
        /// the same key and in what order the dictionary holds them.
        /// </summary>
        private SortedDictionary<ExecutorDescription, ExecutorInfo> _ExecutorsDict = new SortedDictionary<ExecutorDescription, ExecutorInfo>(new Comparer());




        #region Properties

        public string ReportTitle { get; set; }
        public string BeginPeriod { get; set; }
        public string EndPeriod { get; set; }

        /// <summary>
        /// Each total walks a freshly built Executors array on every read, so it includes tasks
        /// added after earlier reads.
        /// </summary>
        public string OnPerformanceTotal
        {
            get
            {
                int total = 0;
                foreach (var o in Executors)
                {
                    total += o.OnPerfomanceTasks.Count;
                }
                return total.ToString();
            }
        }

        public string ExecutedTotal
        {
            get
            {
                int total = 0;
                foreach (var o in Executors)
                {
                    total += o.ExecutedTasks.Count;
                }
                return total.ToString();
            }
        }

        public string OverdueTotal
        {
            get
            {
                int total = 0;
                foreach (var o in Executors)
                {
                    total += o.OverdueTasks.Count;
                }
                return total.ToString();
            }
        }

        public string DocumentsTotal
        {
            get
            {
                int total = 0;
                foreach (var o in Executors)
                {
                    // Equals the sum of the three other totals; for example, executors with 6 and
                    // 4 tasks give "10".
                    total += o.ExecutedTasks.Count + o.OverdueTasks.Count + o.OnPerfomanceTasks.Count;
                }
                return total.ToString();
            }
        }


        public SortedDictionary<ExecutorDescription, ExecutorInfo> ExecutorsDict
        {
            get { return _ExecutorsDict; }
            set { _ExecutorsDict = value; }
        }

        public ExecutorInfo[] Executors
        {
            // Builds a new array from the dictionary values on each access; the elements are
            // references to the stored ExecutorInfo objects, so setting their properties changes
            // the stored entries, which RenumberIndices relies on.
            get { return Sets.GetValueArray<ExecutorDescription, ExecutorInfo>(ExecutorsDict); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the given info, or a new empty one when it is null, after overwriting its Name
        /// and OID from the description. An existing entry with an equal key is replaced, so any
        /// tasks it held are lost.
        /// </summary>
        public void AddExecutorInfo(ExecutorDescription executor, ExecutorInfo executorInfo)
        {
            ExecutorInfo exInfo = executorInfo == null ? new ExecutorInfo() : executorInfo;

            exInfo.Name = executor.DisplayName;
            exInfo.OID = OID.ToString(executor.ID);
            ExecutorsDict[executor] = exInfo;
        }


        /// <summary>
        /// Finds or creates the executor's entry, then appends each task to the list that matches
        /// its Status; tasks with any other status are not stored. With no tasks, the call still
        /// registers the executor with empty lists.
        /// </summary>
        public void AddExecutorTasks(ExecutorDescription executor, params TaskInfo[] tasks)
        {
            ExecutorInfo exInfo = null;
            if (!ExecutorsDict.TryGetValue(executor, out exInfo))
            {
                exInfo = new ExecutorInfo();
                exInfo.Name = executor.DisplayName;
                exInfo.OID = OID.ToString(executor.ID);
            }

            for (int i = 0; i < tasks.Length; i++)
            {
                switch (tasks[i].Status)
                {
                    case TaskStatus.Executed:
                        exInfo.ExecutedTasks.Add(tasks[i]);
                        break;

                    case TaskStatus.OnPerfomance:
                        exInfo.OnPerfomanceTasks.Add(tasks[i]);
                        break;

                    case TaskStatus.Overdue:
                        exInfo.OverdueTasks.Add(tasks[i]);
                        break;


                }
            }
            // Needed for a newly created entry; for an existing entry it stores the same object
            // again.
            ExecutorsDict[executor] = exInfo;

        }

        /// <summary>
        /// Numbering follows the order of Executors, so three executors get "1", "2" and "3". Call
        /// it after the last addition, because executors added later get no index.
        /// </summary>
        public void RenumberIndices()
        {
            ExecutorInfo[] arrExecutors = Executors;
            for (int i = 0; i < arrExecutors.Length; i++)
            {
                arrExecutors[i].Index = (i + 1).ToString();
            }
        }

        #endregion

        /// <summary>
        /// Captions for the three task groups, read from Resource on each access.
        /// </summary>
        public string Overdue
        {
            get
            {
                return Resource.OverdueTasks_Text;
            }
        }
        public string OnPerfomance
        {
            get
            {
                return Resource.OnPerfomanceTasks_Text;
            }
        }

        public string Executed
        {
            get
            {
                return Resource.ExecutedTasks_Text;
            }
        }
    }
}
