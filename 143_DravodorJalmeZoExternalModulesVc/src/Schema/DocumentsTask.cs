using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Задачи по документам.
    /// </summary>
    public static class DocumentsTask
    {
        /// <summary>
        /// ID задачи "Актуализация статусов".
        /// </summary>
        public static DS.OID RefreshStatusesTaskID = OID.FromString("000000009594280F9BB44C86AC9B032FEB0995DA");

        /// <summary>
        /// ID задачи "Прием документов".
        /// </summary>
        public static DS.OID ReceivingDocumentsTaskID = OID.FromString("00000000BF70187BE65C4BC1808893D82F9E56CA");
    }
}
