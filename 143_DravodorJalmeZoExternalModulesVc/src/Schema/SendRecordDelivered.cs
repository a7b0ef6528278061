using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Запись отправки «Документ доставлен».
    /// </summary>
    public static class SendRecordDelivered
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Send record.Delivered";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("0000000463635B005C5A4F5DA2702A6288C56F85");
        }
    } // SendRecordDelivered
}
