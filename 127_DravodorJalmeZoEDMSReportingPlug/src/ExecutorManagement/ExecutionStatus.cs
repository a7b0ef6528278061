namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement
{
    /// <summary>
    /// Класс для визуализации данный от класса ExecutorInfo
    /// </summary>
    public class ExecutionStatus
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="status">Статус исполнения</param> 
        /// <param name="name">Имя исполнителя</param> 
        /// <param name="oid">OID исполнителя</param>
        public ExecutionStatus(string status, string name, string oid)
        {
            // Values are stored as given; no check is made on the strings.
            Status = status;
            Name = name;
            OID = oid;
        }

        /// <summary>
        /// Статус исполнения
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Имя исполнителя
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// OID исполнителя
        /// </summary>
        public string OID { get; set; }
    }
}
