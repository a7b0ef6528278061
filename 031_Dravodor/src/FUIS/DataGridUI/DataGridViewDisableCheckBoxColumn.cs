using System.Windows.Forms;

namespace Dravodor.FUIS.DataGridUI
{
    /// <summary>
    /// Check box column whose cells can be disabled one by one.
    /// </summary>
    public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewDisableCheckBoxColumn()
        {
            CellTemplate = new DataGridViewDisableCheckBoxCell();
        }
    }
}
