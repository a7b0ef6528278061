/*
 * Row of one report entry held entirely as text, which can be flattened into an ordered array of
 * cell values for a Word report.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.TratmentLegalPersons
{
    public class ControlInformation
    {
        public string NumberInfo { get; set; }
        public string DateIncomingInfo { get; set; }
        public string ContentInfo { get; set; }
        public string KorrespondentInfo { get; set; }
        public string ExecutorInfo { get; set; }
        public string DateExecutionInfo { get; set; }
        public string ResolutionInfo { get; set; }

        /// <summary>
        /// GroupingReport drops ExecutorInfo and yields six values. Any other report type yields
        /// all seven in declaration order, with ExecutorInfo fifth.
        /// </summary>
        internal string[] ToMSWordStringArray(MSWordReportDocumentCreator.ReportTypeFields reportType)
        {
            if (reportType == MSWordReportDocumentCreator.ReportTypeFields.GroupingReport)
            {
                return new string[] { NumberInfo, DateIncomingInfo, ContentInfo, KorrespondentInfo,
                DateExecutionInfo,ResolutionInfo };
            }

            return new string[] { NumberInfo, DateIncomingInfo, ContentInfo, KorrespondentInfo,
              ExecutorInfo, DateExecutionInfo,ResolutionInfo };

        }
    }
}
