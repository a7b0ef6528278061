/*
 * Holds the wastebasket folder category. The identifier sits directly on the outer class, while
 * the nested Category class holds just the name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class WastebasketMessagesFolder
    {
        public WastebasketMessagesFolder()
        {
        }

        public static readonly DS.OID CategoryOID = OID.FromString("000000044F6C4EF6C3ED4B05816D39E44FC5470D");
        
        public static class Category
        {
            public static readonly string Name = "JalmeZo.System.Messaging.Wastebasket Folder";
        }
    }
}
