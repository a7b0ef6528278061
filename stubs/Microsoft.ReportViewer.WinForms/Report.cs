// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System.IO;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>A report definition (RDLC) with its subreports.</summary>
    public abstract class Report
    {
        public string ReportDefinition { get; protected set; }

        public void LoadReportDefinition(Stream report)
        {
            LoadReportDefinition(new StreamReader(report));
        }

        public void LoadReportDefinition(TextReader report)
        {
            ReportDefinition = report.ReadToEnd();
        }
    }
}
