// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>A report parameter with its current values.</summary>
    public sealed class ReportParameterInfo
    {
        public ReportParameterInfo(string name, IList<string> values)
        {
            Name = name;
            Values = values;
        }

        public string Name { get; private set; }

        public IList<string> Values { get; private set; }
    }
}
