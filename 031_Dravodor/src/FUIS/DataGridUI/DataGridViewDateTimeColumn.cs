using System;
using System.Windows.Forms;

namespace Dravodor.FUIS.DataGridUI
{
    /// <summary>
    /// Column of date and time values: shown in the short date and time format and sorted by
    /// date, not by text.
    /// </summary>
    public class DataGridViewDateTimeColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewDateTimeColumn()
        {
            ValueType = typeof(DateTime);
            DefaultCellStyle.Format = "g";
        }
    }
}
