namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route point category for examination (TaskTypes.Examination).
    /// Written here because no part defines it. Its category OID was found nowhere in the parts,
    /// so the value below was newly assigned and must match the category as deployed.
    /// </summary>
    public static class ExaminationPoint
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004555CE7F03AD2489FB16CD74D914A9779");
        }

        public static class Attributes
        {
            /// <summary>
            /// Bool: the examination point stays open until the executor reports (read by the route
            /// server and the client's point forms). Its tag was found nowhere in the parts, so the
            /// value below was newly assigned (it collides with no other tag in the repository) and
            /// must match the attribute as deployed.
            /// </summary>
            public static class WaitingForExecutorReport
            {
                public const string Name = "Waiting for executor report";
                public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x843D000B);
            }
        }
    }
}
