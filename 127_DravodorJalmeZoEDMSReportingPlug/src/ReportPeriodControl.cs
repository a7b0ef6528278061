/*
 * Period picker control exposing two date pickers as From and To. The values pass straight
 * through, with no check that From precedes To.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    internal partial class ReportPeriodControl : UserControl
    {
        public ReportPeriodControl()
        {
            InitializeComponent();
        }

        public DateTime From
        {
            // The DateTimePicker throws if the value lies outside its MinDate to MaxDate range.
            set { _DateTimePickerFrom.Value = value; }
            get { return _DateTimePickerFrom.Value; }
        }

        public DateTime To
        {
            set { _DateTimePickerTo.Value = value; }
            get { return _DateTimePickerTo.Value; }
        }
    }
}
