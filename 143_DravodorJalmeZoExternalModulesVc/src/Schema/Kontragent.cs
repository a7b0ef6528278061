using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Counterparty settings for the signing service.
    /// </summary>
    public static class Kontragent
    {
        /// <summary>
        /// Category whose objects hold per-counterparty settings, such as the recipient mailbox.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории.
            /// </summary>
            public const string Name = "JalmeZo.Vchasno.Kontragent.Settings";

            /// <summary>
            /// Идентификатор категории.
            /// </summary>
            public static DS.OID ID = OID.FromString("0000000430DF949C22D24F9C85C5B1E87BEE4274");
        }

        /// <summary>
        /// The mailbox attribute gives a recipient e-mail that can be used when a document is sent
        /// according to its recipient's settings.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Адрес электронной почты для Вчасно.
            /// </summary>
            public static class MailboxForVchasno
            {
                /// <summary>
                /// Имя атрибута.
                /// </summary>
                public const string Name = "Mailbox for Vchasno";

                /// <summary>
                /// Код атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(3330277406);
            }
        }
    }
}
