using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    /// <summary>
    /// Точка с согласованием заявки, через которую проходит заявка.
    /// </summary>
    public static class RoutePointApproval
	{
        /// <summary>
        /// Category of approval points, the kind returned as approval route points by
        /// PrepareRequestRoutes.
        /// </summary>
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Approval";
            public readonly static DS.OID OID = fdaci::OID.FromString("000000046D441669C1824AD0B1C6FBD7557F96E4");
        }
    }
}
