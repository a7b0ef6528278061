/*
 * Identifiers for the routes-departments category and its two attributes, the routes and the
 * department. Each attribute has a const name, a property tag and an OID. The tags and OIDs are
 * converted when their nested class is first touched.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class RoutesDepartments
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Routes departments";
            public readonly static DS.OID OID = fdaci::OID.FromString("0000000457C836A5E58547F99605FB24ADBC99B8");
        }

        public static class Attributes
        {
            public static class Routes
            {
                public const string Name = "Routes";
                /// <summary>
                /// This tag does not match Request.Attributes.Routes, although both attributes are
                /// called "Routes". Which one applies follows from the containing class.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x670E1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000043B75FEBE44664153833BEBD9DF065090");
            }

            public static class Department
            {
                public const string Name = "Department";
                /// <summary>
                /// Department has its own tag, distinct from Routes in this class.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x670C0F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000042762C962B987431FAB829373D6E7CC00");
            }
        }
    }
}
