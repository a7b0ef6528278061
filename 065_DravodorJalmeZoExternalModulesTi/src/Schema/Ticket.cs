
/*
 * Defines schema constants for tickets and their access records, along with two string constants
 * that name a ticket URL and a ticket object. Ticket and TicketAccessRecord share one layout: a
 * Category class with a name and OID, and an Attributes class with one nested class per attribute.
 * Each of those nested classes holds the attribute's display name and property tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class Ticket
    {
        public const string TICKET_URL_HEADER = "X-JalmeZo-TicketURL";
        public const string TICKET_OBJECT_NAME = "X-JalmeZo-TicketObject";

        public static class Category
        {
            public const string Name = "JalmeZo.Ticket Authentication.Ticket";
            /// <summary>
            /// The converter class is named in full because, inside Category, the field called OID
            /// hides it.
            /// </summary>
            public readonly static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004F64BD13007D6436D9668271C5AC11CCB");
        }

        public static class Attributes
        {
            public static class TicketName
            {
                public const string Name = "Display name";
                /// <summary>
                /// Reuses the shared DisplayName tag from the object data management schema instead
                /// of building one from a raw number.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTags.DisplayName;
            }
            public static class AccessRecords
            {
                public const string Name = "Access records";
                /// <summary>
                /// Built from the same raw value as TicketDictionary.Attributes.Tickets, so both
                /// attributes give an equal tag.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
            }
            public static class UserForActing
            {
                public const string Name = "User for acting";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50870F00);
            }
        }
    }

    public static class TicketAccessRecord
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Ticket Authentication.Ticket access record";
            public readonly static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000040C034D49CF434C49B1AC26D6D85A26A7");
        }

        public static class Attributes
        {
            public static class AccessIdentifier
            {
                public const string Name = "Access identifier";
                /// <summary>
                /// Every access record tag is built from a raw 32-bit number by
                /// PropertyTag.FromUInt32.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x802C001E);
            }
            public static class ExpireDate
            {
                public const string Name = "Expire date";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x802E0040);
            }
            public static class AccessObjects
            {
                public const string Name = "Access objects";
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x802D1F00);
            }
        }
    }
}
