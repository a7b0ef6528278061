/*
 * Identifiers for the request category and its attributes: the sender employee and department,
 * attached files, date, routes, note, state, type, and a route used for attaching the next route.
 * Each attribute class bundles a const display name with a property tag and, in all but one case,
 * an OID. Tags and OIDs are converted through the Converters alias when each nested class is first
 * used, so a conversion failure shows up there as a TypeInitializationException rather than at
 * startup.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    /// <summary>
    /// Inside the Schema namespace, the simple name Request resolves to this class before the
    /// enclosing Request namespace. Code there must qualify the namespace to reach it.
    /// </summary>
    public static class Request
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Request";
            public readonly static DS.OID OID = fdaci::OID.FromString("0000000497F2CBF3696741E69295F5F147C222CB");
        }

        public static class Attributes
        {
            /// <summary>
            /// Every attribute class below follows the pattern Name, Tag, OID, except
            /// RouteForAttachingNextRoute, which has no OID.
            /// </summary>
            public static class FromEmployee
            {
                public const string Name = "From employee";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x67060F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("00000004D006F66B4AC64EF0B3E4767B3DEF6162");
            }

            public static class FromDepartment
            {
                public const string Name = "From department";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x67070F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000042232D4B58DD44F078647CEB35E31D827");
            }

            public static class AttachedFiles
            {
                public const string Name = "Attached files";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x0E131F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("0000000424527B54244B4B05ACE7FF07DAEF705A");
            }

            public static class Date
            {
                public const string Name = "Date";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x50A30040);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000047E6A86E3AD0A4426A933F4E8FD177E18");
            }

            /// <summary>
            /// Its tag differs from RoutesDepartments.Attributes.Routes even though both share the
            /// name "Routes". Pick the pair through its containing class.
            /// </summary>
            public static class Routes
            {
                public const string Name = "Routes";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x85421F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("00000004B407319B855B4897BBBD17B05D2C3661");
            }

            public static class Note
            {
                public const string Name = "Note";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x8065001E);
                public readonly static DS.OID OID = fdaci::OID.FromString("00000004352F37732E3742CA873B9D127F4B8F05");
            }

            public static class State
            {
                public const string Name = "State";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x670A0F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("0000000403946B5DDF7947FD8D43E0D9614183D7");
            }

            /// <summary>
            /// Within Request and its nested classes, the simple name Type now means this class.
            /// Code there needs System.Type written out to reach the framework type.
            /// </summary>
            public static class Type
            {
                public const string Name = "Type";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x67090F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("0000000431F22B9DA9C8452E8FC462AEB9A5862D");
            }

            /// <summary>
            /// Only a name and a tag are defined here, so callers can refer to this attribute by
            /// tag alone.
            /// </summary>
            public static class RouteForAttachingNextRoute
            {
                public const string Name = "Route for attaching next route";
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x84250F00);
            }
        }
    }
}
