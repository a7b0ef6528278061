/*
 * Pairs a report file name and a report type with the caption shown for a combo box item. ToString
 * returns only that caption, so a list control that displays the object shows the caption while
 * FileName and ReportType stay available on the selected item.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting
{
    public class ComboItemVSFileName
    {
        public ComboItemVSFileName(string fileName, string comboBoxItem, ReportType reportType)
        {
            _FileName = fileName;
            _ComboBoxItem = comboBoxItem;
            _ReportType = reportType;
        }

        private string _FileName;

        private string _ComboBoxItem;

        private ReportType _ReportType = ReportType.Unspecified;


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

        /// <summary>
        /// Returns only the caption, so the file name never appears in the displayed item text.
        /// </summary>
        public override string ToString()
        {
            return _ComboBoxItem;
        }
    }
}
