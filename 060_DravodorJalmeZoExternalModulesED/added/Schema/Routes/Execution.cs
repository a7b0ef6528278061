namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route category for executing a document (RouteTypes.ExecutionRoute).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class Execution
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000474FC31169D284B97886CBC5A3BB1FB6C");
        }
    }
}
