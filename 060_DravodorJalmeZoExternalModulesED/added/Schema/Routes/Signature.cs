namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route category for signing a document (RouteTypes.SignatureRoute).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class Signature
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042EC1033F9C0A4702A8457D5E215D976D");
        }
    }
}
