/*
 * Schema constants for the mail library: two object identifiers, the category, and four
 * attributes. The first two attributes carry a name, an identifier and a tag, while the last two
 * carry only a name and a tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary
{
    public class MailLibrary
    {
        public class Objects
        {
            public static DS.OID LibraryOID = OID.FromString("000000040042932FF6534177A344642755A116CC");

            public static DS.OID DeletingOldEmailsWithSavingTaskOID =
                OID.FromString("000000007777C8853D4640C290C66A6EA6ED3FE9");
        }

        public class Category
        {
            /// <summary>
            /// The category's name is exposed as UniqueName, not Name as in the other schema
            /// classes, so code written against Category.Name will not compile here.
            /// </summary>
            public const string UniqueName = @"JalmeZo.Business logic.Library mail";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004E9353C2327264432BACDB76F516F50BC");
        }

        public class Attributes
        {
            public class DoNotSendReadReport
            {
                public const string Name = @"Do not send a read report";

                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000048710B5E7832B4CCAA4DAD48675DF12B1");
                /// <summary>
                /// Tags here are parsed from hex text, while the last two attributes pass the
                /// number straight to FromUInt32.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x9002000B");
            }
            public class DenySendToTheInternalAddressesJalmeZo
            {
                public const string Name = @"Deny send messages to the internal addresses JalmeZo";

                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004A35B819F7BC74B91BDD01CCEF9D9B7F2");
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x9003000B");
            }

            public static class DontPreserveActingUserInformationDuringDelegatedMail
            {
                /// <summary>
                /// The display name reads differently from the class name; code matching on Name
                /// must use this exact text.
                /// </summary>
                public const string Name = "Sending mail with duty transfer user's address";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x9004000B);
            }

            public static class NumberOfEmailsThatCanBeStoredInUsersFolders
            {
                public const string Name = "Number of emails that can be stored in users folders";
                /// <summary>
                /// No identifier is declared for this attribute, so it can be addressed only by its
                /// tag.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x900A0003);
            }
        }
    }
}
