
/*
 * Holds the fixed identifiers of the module's settings dictionary: its object OID, its category
 * name and OID, and one name and property tag per setting.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class Dictionary
    {
        public static DS.OID ObjectID = OID.FromString("00000000394F32756B0F4FFEB787715ABDDC1EF7");

        public static class Category
        {
            public const string Name = "JalmeZo.Ticket Authentication.Dictionary";
            /// <summary>
            /// Inside Category the field named OID hides the converter class, so the initializer
            /// reaches that class through its full namespace.
            /// </summary>
            public readonly static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000432BDA954639D4E9DA1A85DF11635632C");
        }
        
        public static class Attributes
        {
            // Сервер машин имя и порт
            public static class ServerMachineNameAndPort
            {
                public const string Name = "Server machine name and port";
                /// <summary>
                /// Both setting tags come from raw 32-bit numbers through PropertyTag.FromUInt32,
                /// this one written in decimal and the next in hexadecimal.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(2463301662u);
                
            }
            // Время жизни тикета в сутках
            public static class TicketLifetimeInDays
            {
                public const string Name = "Ticket lifetime in days";

                public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x63E80003);
                
            }
        }
    }
}
