// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        public ReportParameterInfoCollection(IList<ReportParameterInfo> parameters) : base(parameters)
        {
        }
    }
}
