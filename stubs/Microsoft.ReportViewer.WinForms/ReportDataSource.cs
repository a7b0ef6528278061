// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
namespace Microsoft.Reporting.WinForms
{
    /// <summary>A named data set of a local report: a list, an array or a BindingSource.</summary>
    public sealed class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }
}
