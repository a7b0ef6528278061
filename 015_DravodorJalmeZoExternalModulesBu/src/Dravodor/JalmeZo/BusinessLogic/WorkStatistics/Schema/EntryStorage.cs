/*
 * Gathers fixed schema identifiers for an entry-storage category: the category's OID and name, one
 * object OID, and the OID, name and property tag of its Entries attribute. The OIDs are parsed
 * from constant strings, and the tag is built from a constant number, each once when its nested
 * class is first used.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.BusinessLogic.WorkStatistics;
using OID = DS.OID;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema
{
    public class EntryStorage
    {
        public class Category
        {
            /// <summary>
            /// Static readonly rather than const because the value comes from a parse call; any
            /// exception from that call surfaces as a TypeInitializationException on first use of
            /// Category.
            /// </summary>
            public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F42894263AFE4AA0B6167258BC585A5D");
            public const string Name = "JalmeZo.Business logic.Statistics.Entry storage";
        }

        public class Object
        {
            public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000001809EAB61E924E69B5FD535576A46892");
        }

        public class Attributes
        {
            public class Entries
            {
                public static readonly OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046FB59D7E054A43899B64277E1545023C");
                public const string Name = "Entries";
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x84B01F00);
            }
        }
    }
}
