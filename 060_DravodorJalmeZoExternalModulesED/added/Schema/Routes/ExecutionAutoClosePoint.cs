namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route point category for execution that closes itself (TaskTypes.ExecutionAutoClose).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class ExecutionAutoClosePoint
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004496ED7A18FE449919D4815AA48E9C333");
        }
    }
}
