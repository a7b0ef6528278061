/*
 * Plain data holder for the four header strings that the quarterly report form fills from
 * resources and binds into the report viewer.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
	class QuarterlyDocument
	{
		public string HeaderAddition { get; set; }
		public string HeaderСontinuationAddition { get; set; }
		public string HeaderMayor { get; set; }
		public string HeaderAggregatedDataOfAppealsReceivedByTheExecutiveCommitteeAlravanCityCouncilIn { get; set; }
	}
 
}
