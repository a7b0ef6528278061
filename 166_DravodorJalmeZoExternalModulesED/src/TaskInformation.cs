using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
    /// <summary>
    /// Данные для доставки задачи
    /// </summary>
    [Serializable]
    public class TaskInformation
    {
        /// <summary>
        /// Идентификатор задачи
        /// </summary>
        public DS.OID TaskID { get; set; }

        /// <summary>
        /// Идентификатор автора задачи
        /// </summary>
        public DS.OID AuthorID { get; set; }

        /// <summary>
        /// Идентификатор исполнителя задачи
        /// </summary>
        public DS.OID ExecutorID { get; set; }

        /// <summary>
        /// Идентификатор категории исполнителя
        /// </summary>
        public DS.OID ExecutorCategoryID { get; set; }

        /// <summary>
        /// Идентификаторы соисполнителей задачи
        /// </summary>
        public DS.OID[] CoExecutors { get; set; }

        /// <summary>
        /// Идентификатор категории
        /// </summary>
        public DS.OID CategoryID { get; set; }
    }
}
