/*
 * Wraps another column value provider and passes every grid call straight through to it, except
 * CellBeginEdit, which cancels the edit instead of forwarding it. Derived providers override
 * single methods to take over particular columns and call the base method to hand the rest to the
 * wrapped provider. The wrapped provider and the container view are fixed in the constructor and
 * shared with derived classes.
 */
using System.Timers;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Design;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Базовая обертка для провайдера колонок
    /// </summary>
    public class BaseColumnValueProvider : IColumnValueProvider
    {
        #region Инициализация

        /// <summary>
        /// Neither argument is checked, so a null columnValueProvider only fails later, with a
        /// NullReferenceException on the first forwarded call.
        /// </summary>
        public BaseColumnValueProvider(IObjectContainerView containerView, IColumnValueProvider columnValueProvider)
        {
            ColumnValueProvider = columnValueProvider;
            ContainerView = containerView;
        }

        #endregion

        #region Публичные свойства

        #region IColumnValueProvider Members

        /// <summary>
        /// Every forwarded call goes to this provider. It is set only in the constructor, so one
        /// wrapper always serves the same inner provider.
        /// </summary>
        public IColumnValueProvider ColumnValueProvider { get; private set; }

        /// <summary>
        /// The wrapper itself never reads this. Derived classes use it to reach the grid, the
        /// current selection and the object container.
        /// </summary>
        public IObjectContainerView ContainerView { get; private set; }

        public virtual void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            ColumnValueProvider.EditingControlShowing(e);
        }

        public virtual void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
            ColumnValueProvider.CacheData(firstRow, lastRow, cachedObjects);
        }

        public virtual void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            ColumnValueProvider.CellContentClick(rowObject, columnFieldSettings, e);
        }

        public virtual void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            ColumnValueProvider.CellContentDoubleClick(rowObject, columnFieldSettings, e);
        }

        public virtual void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            ColumnValueProvider.CellValueCommited(rowObject, columnFieldSettings, e);
        }

        public virtual void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
            ColumnValueProvider.CellParsing(rowObject, columnFieldSettings, e);
        }

        public virtual void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            ColumnValueProvider.CellEndEdit(rowObject, columnFieldSettings, e);
        }

        public virtual void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            // This is the one member that does not delegate. Cancelling here keeps cells read-only
            // for any column this wrapper serves, even if the inner provider would allow editing,
            // unless a derived class overrides the method.
            e.Cancel = true;
        }

        /// <summary>
        /// The inner provider's value is returned unchanged. Derived classes override this to put
        /// in their own value for chosen columns.
        /// </summary>
        public virtual object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            return ColumnValueProvider.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public virtual void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            ColumnValueProvider.CellClick(rowObject, columnFieldSettings, e);
        }

        public virtual void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
            ColumnValueProvider.CellMouseMove(rowObject, columnFieldSettings, e);
        }

        public virtual void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
            ColumnValueProvider.MouseMove(dataGridView, e);
        }
        #endregion

        #endregion

    }
}
