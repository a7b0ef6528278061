/*
 * Holds the schema for FAB objects: a category identifier and six attribute tags, each in its own
 * nested holder class. The attributes carry tags but no names or identifiers. Every Tag field is a
 * non-readonly static, parsed from its hexadecimal string on first use of its holder, and can be
 * replaced at runtime.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public abstract class FAB
    {
        protected FAB()
        {
        }

        public static class Category
        {
            public static readonly DS.OID OID = Converters.OID.FromString("00000004C195C256BBE54868AC5B6AC67CC34029");            
        }     

        public static class Attributes
        {
            /// <summary>
            /// Here Name is a holder class for a tag, not a name constant as in the other schema
            /// classes.
            /// </summary>
            public static class Name
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x501E001E");
            }
            public static class Contacts
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x360F1F00");                
            }
            public static class Size
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x50220014");                
            }
            public static class Hashcode
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x5055001E");                
            }
            public static class ServerLocation
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x5027001E");                
            }
            public static class SynchronizationTime
            {
                public static TPropertyTag Tag = PropertyTag.FromString("0x81F60040"); 
            }
        }
    }
}
