/*
 * Declares the privilege category's name and OID and three attribute Name and Tag pairs, with no
 * summaries in the code.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Like the other schema holders, it is an instantiable class whose members are all static.
    /// </summary>
    public class Privilege
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.Privilege";

            public static DS.OID ID = OID.FromString("0000000437564F9414324D5A8C7AE3875299FB9A");
        }

        /// <summary>
        /// The three tags have consecutive leading digits 6005 to 6007 and share the 001E ending,
        /// outside the 61xx range used by the request categories.
        /// </summary>
        public static class Attributes
        {
            public static class BenefitRecipientFullName
            {
                public const string Name = @"benefit_recipient_full_name";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6005001E);
            }

            public static class PrivilegeAmount
            {
                public const string Name = @"privilege_amount";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6006001E);
            }

            public static class PrivilegeDocument
            {
                public const string Name = @"privilege_document";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6007001E);
            }
        }
    }
}
