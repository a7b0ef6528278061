using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    /// <summary>
    /// общедоступные объекты (за исключением группы ПРАВО ПЛАНИРОВАНИЯ), используемые в документообороте
    /// </summary>
    public static class Objects
    {
        /// <summary>
        /// Группа ПРАВО ПЕРЕДАЧИ ПОРУЧЕНИЙ ДРУГОМУ ОТДЕЛУ
        /// </summary>
        public static readonly DS.OID RightTransferTasksToAnotherEmployeeGroupOID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000441A4BEF1D563474F9CAF4B913E6607C7");

        /// <summary>
        /// Задача «Закрытие задач с режимом обработки «Вручную»»
        /// </summary>
        public static readonly DS.OID ClosingTasksWithManualProcessingOIDTaskOID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004378129B821544F86B5C6C4EFB06C8ED8");

        /// <summary>
        /// Задача «Обеспечение функционирования процедур и атрибутов документооборота»
        /// </summary>
        public static readonly DS.OID WorkflowsMaintenanceTaskID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000000D24645C49C2441E89286E7053C4455B4");

        /// <summary>
        /// Задача «Изменение цвета заливки задач»
        /// </summary>
        public static readonly DS.OID ColorHighlightingOfTasksTaskID = Converters.OID.FromString("000000001A920BED2D45425DB033884A5B225568");

        /// <summary>
        /// Задача «Отправка напоминаний о задачах»
        /// </summary>
        public static readonly DS.OID TaskReminderSendID = Converters.OID.FromString("000000046856A73BAF22467D931FEFA1CB1BA0EB");

        /// <summary>
        /// Задача «Обновление скрытой информации о документах для задач»
        /// </summary>
        public static readonly DS.OID TaskUpdatingHiddenInforAboutDocumentID = Converters.OID.FromString("0000000007F84D02BB8C4EBAA6149B50777EEF8E");

        /// <summary>
        /// Задача «Обработка просроченных задач»
        /// </summary>
        public static readonly DS.OID TaskProcessingOverdueTasksID = Converters.OID.FromString("00000000A32607A7FD6444C6BD5CBFA5FC8B1196");
    }
}
