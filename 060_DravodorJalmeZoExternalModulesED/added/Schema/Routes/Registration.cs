namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route category for registering a document (RouteTypes.RegistrationRoute).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class Registration
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045985C1BE33904504804F31E04023E53D");
        }
    }
}
