/*
 * Holds one row of a control report as text, one string per column, and produces the cell values
 * for a Word report row.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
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
        /// Returns the values in column order. A GroupingReport omits ExecutorInfo and gives six
        /// values; any other report type gives all seven, with ExecutorInfo between
        /// KorrespondentInfo and DateExecutionInfo.
        /// </summary>
        internal string[] ToMSWordStringArray(MSWordReportDocumentCreator.ReportTypeFields reportType)
        {
            if (reportType == MSWordReportDocumentCreator.ReportTypeFields.GroupingReport)
            {
                return new string[]
                {
                NumberInfo,
                DateIncomingInfo,                
                ContentInfo,
                KorrespondentInfo,
                DateExecutionInfo,
                ResolutionInfo
                };
            }
            else
            {
                return new string[]
                {
                NumberInfo,
                DateIncomingInfo,                
                ContentInfo,
                KorrespondentInfo,
                ExecutorInfo,
                DateExecutionInfo,
                ResolutionInfo
                };
            }
        }
    }
}
