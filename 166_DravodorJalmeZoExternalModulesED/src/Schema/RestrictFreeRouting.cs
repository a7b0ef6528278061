/*
 * Collects the license key, category name and OID for restricting free routing. It also holds the
 * OIDs of the two groups that give access to execution routing and to approval routing.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
    public static class RestrictFreeRouting 
	{
        public const string RESTRICT_FREE_ROUTING_LICENSE_KEY = "EDMS_Workflows_RestrictFreeRoutingByGroups";
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Routing documents.Restrict free routing";
			public static DS.OID ID = Converters.OID.FromString("000000046D1510F9DC8A4137B0BCE3C2099EA6CD");
		}

        /// <summary>
        /// These group OIDs are kept apart from the category's own ID, in a separate class whose
        /// static fields are converted only when first read.
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Группа ДОСТУП К МАРШРУТИЗАЦИИ ИСПОЛНЕНИЯ
            /// </summary>
            public static DS.OID AccessToRoutingExecutionGroupOID = Converters.OID.FromString("00000004B39B06422D7649FC96B43010FA4FB521");

            /// <summary>
            /// Группа ДОСТУП К МАРШРУТИЗАЦИИ СОГЛАСОВАНИЯ
            /// </summary>
            public static DS.OID AccessToRoutingApprovalGroupOID = Converters.OID.FromString("0000000415DF6B17FF51420188D492D501374B3C");
        }
    }
}
