namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Objects related with custom extended capabilities
    /// </summary>
    public class ExtendedCapabilities
    {
        /// <summary>
        /// Categories
        /// </summary>
        public static class Categories
        {
            /// <summary>
            /// Договір
            /// </summary>
            public static DS.OID ContractCategoryOID = OID.FromString("00000004357FE0D0BE18466FA1FD8DFE2CE94DD3");

            /// <summary>
            /// Додаткова угода
            /// </summary>
            public static DS.OID AdditionalAgreementCategoryOID = OID.FromString("0000000499894EE569F74C269F8D4942BBDFCEAC");
        }

        /// <summary>
        /// Tags
        /// </summary>
        public static class Tags
        {
            /// <summary>
            /// Несколько номеров (чтобы рассылка распознала доп.соглашение)
            /// </summary>
            public static DS.TPropertyTag AdditionalAgreementTag = PropertyTag.FromString("0x80DF1F00");
        }
    }
}
