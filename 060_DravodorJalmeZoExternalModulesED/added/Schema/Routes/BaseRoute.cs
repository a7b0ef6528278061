namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route category for documents of any type (RouteTypes.RouteForDocuments).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class BaseRoute
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000425FCFE6CCD3E43B990049C2BC31A0888");
        }

        public static class Attributes
        {
            /// <summary>
            /// Bool: notify the author when the route is closed. Routes inherit it from the
            /// "JalmeZo.EDMS.Routes.Notification" category (the route server checks that routes inherit
            /// from it), whose attribute "Route closed notification" has this tag.
            /// </summary>
            public static class RouteClosedNotification
            {
                public const string Name = "Route closed notification";
                public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x8430000B);
            }
        }
    }
}
