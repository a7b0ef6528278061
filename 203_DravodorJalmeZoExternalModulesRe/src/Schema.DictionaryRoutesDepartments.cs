/*
 * Identifiers for the dictionary that holds route-department entries: category name and OID, the
 * RoutesDepartments attribute with its tag and OID, and the dictionary object's OID. The static
 * readonly fields are filled through the Converters alias on first use of each nested class.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class DictionaryRoutesDepartments
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Dictionary routes departments";
            public readonly static DS.OID OID = fdaci::OID.FromString("000000044CCDCCBEB85844098491D7EC0E3621F7");
        }

        public static class Attributes
        {
            public static class RoutesDepartments
            {
                public const string Name = "Routes departments";
                /// <summary>
                /// Reuses the tag value shared by the other dictionary attributes and
                /// ForderRequests.Documents.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x360F1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("00000004DB783E82F7854943BE7D35A3974FB546");
            }
        }

        public static class Objects
        {
            public readonly static DS.OID OID = fdaci::OID.FromString("000000010E8D0C10EB5D44769E3D6B445E439076"); // Dictionary of routes departments
        }
    }
}
