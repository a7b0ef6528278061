using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskTypes;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Tasks
{
    /// <summary>
    /// Keeps the task types in memory; the cache is loaded once in the constructor and replaced as
    /// a whole by each LoadTaskTypes call.
    /// </summary>
    internal class TaskTypeManager :
        ITaskTypeManager,
        ITaskTypesCacheReload
    {
        /// <summary>Сессия</summary>
        private ISession _Session;

        /// <summary>  
        /// Закешированная информация типах задач
        /// </summary>
        private Dictionary<OID, TaskType> _TaskTypeRecords;

        /// <summary>
        /// Guards swapping the cache reference only; callers that read the returned dictionary do
        /// so outside this lock.
        /// </summary>
        private object _LockRoot = new object();
        
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="session"></param>
        public TaskTypeManager(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException("session");

            // The cache is filled at construction, so the indexer and TaskTypeIsNotification work
            // as soon as the object exists.
            LoadTaskTypes();
        }


        #region ITaskTypeManager Members

        public Dictionary<OID, TaskType> TaskTypeRecords
        {
            get
            {
                lock (_LockRoot)
                {
                    // Returns the live dictionary, not a copy; a later reload replaces the field
                    // but leaves references already handed out pointing at the old dictionary.
                    return _TaskTypeRecords;
                }
            }
        }

        /// <summary>
        /// Получить информацию о типе задачи по её идентификатору
        /// </summary>
        /// <param name="taskTypeID"></param>
        /// <returns></returns>
        public TaskType this[OID taskTypeID]
        {
            get
            {
                lock (_LockRoot)
                {
                    // An unknown identifier throws KeyNotFoundException here; use
                    // TaskTypeIsNotification or TryGetValue on TaskTypeRecords when the type may
                    // be missing.
                    return _TaskTypeRecords[taskTypeID];
                }
            }
        }

        /// <summary>
        /// Загружает информацию о типах задач из БД в кеш (внутреннее хранилище в памяти)
        /// </summary>
        public void LoadTaskTypes()
        {
            lock (_LockRoot)
            {
                // Builds a whole new dictionary and then assigns it, so readers see either the old
                // cache or the new one, never a partly filled one.
                _TaskTypeRecords = TaskType.LoadTaskTypes(_Session);
            }
        }

        /// <summary>
        /// Проверка, является тип задачи выдачей
        /// </summary>
        public bool TaskTypeIsNotification(OID taskTypeID)
        {
            var result = false;

            TaskType taskType;

            // An unknown task type counts as not a notification rather than throwing.
            if (TaskTypeRecords.TryGetValue(taskTypeID, out taskType))
                result = taskType.Notification;

            return result;
        }

        #endregion
    }
}
