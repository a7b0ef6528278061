namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route category for approving a document (RouteTypes.ApprovalRoute).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class Approval
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041CD50BDC1CE64C0C87520B501D33DE10");
        }
    }
}
