
/*
 * Holds the identifiers of the dictionary object that lists tickets: its object OID, its category
 * name and OID, and the name and tag of its list attribute.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class TicketDictionary
    {
        public static DS.OID ObjectID = OID.FromString("00000000B4F9C744ED7D46CA8B5E0F35D3FDA90F");

        public static class Category
        {
            public const string Name = "JalmeZo.Ticket Authentication.Ticket.Dictionary";
            public readonly static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000049D61016A5DBA4BDF918B9533D921F828");
        }

        public static class Attributes
        {
            // Документы
            public static class Tickets
            {
                public const string Name = "Documents";
                /// <summary>
                /// Uses the same raw value as Ticket.Attributes.AccessRecords, so the two
                /// attributes give an equal tag.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
            }
        }
    }
}
