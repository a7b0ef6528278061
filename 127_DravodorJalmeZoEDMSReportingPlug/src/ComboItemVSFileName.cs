/*
 * Pairs a file name with the text shown for it in a combo box and a report type. ToString returns
 * only the display text, so a list control that shows items through ToString displays that text
 * while the file name and type stay readable from the selected item.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    public class ComboItemVSFileName
    {
        private string _FileName = string.Empty;
        private string _ComboBoxItem = string.Empty;
        /// <summary>
        /// Starts as ReportType.Unspecified, but the constructor always overwrites it with the
        /// value passed in.
        /// </summary>
        private ReportType _ReportType = ReportType.Unspecified;

        public ComboItemVSFileName(string fileName, string comboBoxItem, ReportType reportType)
        {
            _FileName = fileName;
            _ComboBoxItem = comboBoxItem;
            _ReportType = reportType;
        }

        public ReportType ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string ComboBoxItem
        {
            get { return _ComboBoxItem; }
            set { _ComboBoxItem = value; }
        }

        public override string ToString()
        {
            return _ComboBoxItem;
        }
    }
}
