// Stand-in for Microsoft Report Viewer (Microsoft.Reporting.WinForms), which no package here serves; written from the callers in part 127.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Shows a local report: RefreshReport processes the report (subreports included) and lists the rows
    /// of its first data source in a grid.
    /// </summary>
    public class ReportViewer : UserControl
    {
        readonly DataGridView _Grid;

        public ReportViewer()
        {
            _Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            Controls.Add(_Grid);
            LocalReport = new LocalReport();
            ProcessingMode = ProcessingMode.Local;
        }

        [Browsable(false)]
        public LocalReport LocalReport { get; private set; }

        public ProcessingMode ProcessingMode { get; set; }

        public int DocumentMapWidth { get; set; }

        public void RefreshReport()
        {
            LocalReport.Refresh();
            object rows = LocalReport.DataSources.Count > 0 ? LocalReport.DataSources[0].Value : null;
            _Grid.DataSource = rows is IList || rows is IListSource ? rows : null;
        }

        public void Clear()
        {
            _Grid.DataSource = null;
        }

        public void Reset()
        {
            Clear();
            LocalReport = new LocalReport();
        }
    }
}
