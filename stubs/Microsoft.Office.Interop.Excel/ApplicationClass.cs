// Stand-in for the Microsoft Excel primary interop assembly (Microsoft.Office.Interop.Excel), which no package here serves;
// written from the callers in parts 127, 125 and 081. The object model is declared as interfaces, as in the interop assembly. Excel
// itself (a COM server and a host program) is not installed here: this plain stand-in opens a workbook's cells through the
// ExcelDataReader package, keeps what the callers write into them, and shows them in a window of its own when made visible;
// it renders nothing (no PDF export) and saves nothing.
namespace Microsoft.Office.Interop.Excel
{
    using System.Collections.Generic;

    public class ApplicationClass : _Application
    {
        private readonly WorkbookFiles _Workbooks = new WorkbookFiles();
        private bool _Visible;

        /// <summary>Excel made visible shows the user every workbook it has open.</summary>
        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                foreach (WorkbookFile workbook in _Workbooks.OpenWorkbooks())
                    workbook.Show(value);
            }
        }

        public Workbooks Workbooks { get { return _Workbooks; } }

        /// <summary>Ends Excel: its workbooks close unsaved.</summary>
        public void Quit()
        {
            foreach (WorkbookFile workbook in new List<WorkbookFile>(_Workbooks.OpenWorkbooks()))
                workbook.Close(false);
        }
    }
}
