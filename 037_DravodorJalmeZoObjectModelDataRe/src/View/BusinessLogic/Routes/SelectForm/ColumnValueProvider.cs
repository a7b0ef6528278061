namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Column value provider of the route templates list: shows what the grid's default provider shows,
    /// but the cells are not edited in place; a template is changed only through its own form
    /// (the list's edit action), which checks the user's right to change that list.
    /// </summary>
    internal class ColumnValueProvider : BaseColumnValueProvider
    {
        public ColumnValueProvider(IColumnValueProvider defaultColumnValueProvider)
            : base(null, defaultColumnValueProvider)
        {
        }

        public override void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
