using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Запись отправки «Документ отклонен получателем».
    /// </summary>
    public static class SendRecordRejected
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Send record.Rejected";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("000000047122DC5CC478407B8D6D459A1C9C3ABE");
        }
    } // SendRecordRejected
}
