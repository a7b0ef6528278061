/*
 * A user control that exposes the start and end of a reporting period through two date pickers, as
 * From and To. Both properties read and write the pickers directly, and nothing checks that From
 * comes before To.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    /// <summary>
    /// Элемент выбора отчетного периода
    /// </summary>
    public partial class ReportPeriodControl : UserControl
    {
        public ReportPeriodControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Значение начала отчетного периода
        /// </summary>
        public DateTime From
        {
            get
            {
                return this._DateTimePickerFrom.Value;
            }
            set
            {
                // DateTimePicker rejects values outside its MinDate and MaxDate with
                // ArgumentOutOfRangeException, and the same applies to To.
                this._DateTimePickerFrom.Value = value;
            }
        }

        /// <summary>
        /// Значение окончания отчетного периода
        /// </summary>
        public DateTime To
        {
            get
            {
                return this._DateTimePickerTo.Value;
            }
            set
            {
                this._DateTimePickerTo.Value = value;
            }
        }
    }
}
