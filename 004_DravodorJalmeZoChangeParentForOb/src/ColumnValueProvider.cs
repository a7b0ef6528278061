using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin {
    /// <summary>
    /// Column provider of the list of objects to be moved: the list only shows them, so cell editing is refused;
    /// everything else goes to the list's default provider.
    /// </summary>
    internal class ColumnValueProvider : BaseColumnValueProvider {
        public ColumnValueProvider(IColumnValueProvider defaultColumnValueProvider)
            : base(null, defaultColumnValueProvider) {
        }

        public override void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e) {
            e.Cancel = true;
        }
    }
}
