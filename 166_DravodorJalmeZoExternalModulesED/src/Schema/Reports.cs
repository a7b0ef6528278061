/*
 * Holds the OID of the performing-discipline report object and the name and OID of its category,
 * split into Objects and Categories groups. Each group sets its OID separately on first access.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema
{
	public static class Reports
	{
		public static class Objects
		{
			public static DS.OID PerformingDisciplineReportOID = Converters.OID.FromString("00000000E0638101E2C64745A2021989E2030872");
		}

		public static class Categories
		{
			public static class PerformingDiscipline
			{
				public const string Name = "JalmeZo.EDMS.Performing discipline";
				public static DS.OID ID = Converters.OID.FromString("00000004AC0B2295BD714DFF8F4875738132F33E");
			}
		}

	}
}
