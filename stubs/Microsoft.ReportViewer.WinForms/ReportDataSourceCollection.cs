// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System.Collections.ObjectModel;

namespace Microsoft.Reporting.WinForms
{
    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource source in this)
                    if (source.Name == name)
                        return source;
                return null;
            }
        }
    }
}
