/*
 * Declares schema identifiers for messages, FAB objects and certificate objects. Message is
 * partial, so this file adds one tag to that class. The other tags and category OIDs sit in nested
 * static classes, built either from two numeric parts or from a hex string through
 * PropertyTag.FromString.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public static partial class Message
    {
        public static readonly DS.TPropertyTag PR_FMAIL_MESSAGE_ID = new DS.TPropertyTag(0x001E, 0x7499);
    }

    public static class FAB
    {
        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C195C256BBE54868AC5B6AC67CC34029");
        }

        public static class Attributes
        {
            public static class Records
            {
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x1F00, 0x360F);
            }

            public static class SynchronizationTime
            {
                /// <summary>
                /// As with the FABs tag, unchecked lets 0x81F6 (33270), which is above
                /// short.MaxValue, wrap to -32266 instead of being rejected at compile time.
                /// </summary>
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x0040, unchecked((short)0x81F6)); 
            }

            public static class Size
            {
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x0014, 0x5022); 
            }

            public static class FabName
            {
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x001E, 0x501E); 
            }

            public static class ServerLocation
            {
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x001E, 0x5027); 
            }
        }
    }

    public static class OBTELIXCertificate
    {
        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411");
        }

        public static class Attributes
        {
            public static class ID
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x83D8001E");
            }
        }
    }
}
