/*
 * Schema constants for route templates: the templates object identifier, its category, and a
 * Routes attribute given as name, tag and identifier. Unlike RoutesStorage, the outer class is not
 * static.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    public class RoutesTemplates
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000009B3F51B3098F42F5A880B95CCA631255");

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Routes templates";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004849100F6609B41BB9A9F4FAF3CBE2712");
        }

        public static class Attributes
        {
            public static class Routes
            {
                public const string Name = "Routes";
                /// <summary>
                /// The same tag text as the Routes attribute of RoutesStorage, so the identifier on
                /// the next line tells them apart.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x852F1F00");
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004D9E662CDCAE3481B9B5BAF47C961A271");
            }
        }
    }
}
