using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Запись отправки «Отправлено».
    /// </summary>
    public static class SendRecordSent
    {
        /// <summary>
        /// Категория.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Send record.Document sent";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004751F5EFD9F5F49F99426B05BF8CE9000");
        }
    } // SendRecordSent
}
