/*
 * Defines an outgoing-letter extension category in the SEV namespace and six attributes, each
 * pairing a property tag with a const display name. Every tag comes from PropertyTag.FromUInt32
 * and is held in a plain static field. Each is set once when its nested class initializes but can
 * still be reassigned. Callers find the category by Category.ID and each attribute by its Tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    public static class OutgoingLetterExt
    {
        public static class Category
        {
            public const string Name = "JalmeZo.SEV.Outgoing letter";
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000467192F43ACD148198402626307B57672");
        }

        public static class Attributes
        {
            public static class DocumentPurpose
            {
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4E300F00);
                public const string Name = "SEV document purpose";
            }
            public static class DueDate
            {
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4E310040);
                public const string Name = "SEV Due date";
            }
            
            public static class ApprovalResult
            {
                /// <summary>
                /// ApprovalResult is declared before ApprovalComment but takes the higher literal,
                /// 0x4E33001E against 0x4E32001E; declaration order has no effect on the values.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4E33001E);
                public const string Name = "SEV Approval result";
            }
            
            public static class ApprovalComment
            {
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4E32001E);
                public const string Name = "SEV Approval comment";
            }
            
            public static class TransferToOtherOrganization
            {
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x4E35000B);
                public const string Name = "SEV NPA Transfer";
            }
            
            /// <summary>
            /// Acknowledgements uses a literal outside the 0x4E3 prefix shared by the other five
            /// attributes.
            /// </summary>
            public static class Acknowledgements
            {
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x803E1F00);
                public const string Name = "Acknowledgements";
            }

        }
    }
}
