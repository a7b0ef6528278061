/*
 * Names the category for external account information and its single attribute, the external mail
 * account disable switch, as a Name string and a property tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class ExternalAccount
    {
        public static class Category
        {
            /// <summary>
            /// Наименование категории объектов
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.InternetMail.ExternalAccountInformation";

            /// <summary>
            /// Идентификатор категории объектов
            /// </summary>
            public readonly static OID ID = ApplicationServer.Converters.OID.FromString("000000047BE4A889B4484924BA8CCFCEE5CF495D");
        }

        public static class Attributes
        {
            public static class DisableExternalMailAccount
            {
                public const string Name = "Disable external mail account";

                /// <summary>
                /// Built from a number with FromUInt32, not parsed from a string as most tags in
                /// these schema classes are.
                /// </summary>
                public readonly static TPropertyTag Tag = PropertyTag.FromUInt32(0x2D75000B);
            }
        }
    }
}
