/*
 * A SourceGrid grid used as a checkable list. AppendItem adds a row of three cells (check image,
 * item image and text) and stores a ListBoxGridItem in the row's Tag to hold that row's state. One
 * nested controller is attached to every cell and toggles the item when the check column is
 * clicked or Space is pressed. It raises ItemChecking, which can cancel the toggle before any
 * state changes, and then ItemChecked after the base handling. The item's Checked and Text setters
 * write back into the cells of the row it holds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;

using SourceGrid;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using DevAge.Drawing;



namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm.ListBoxGrid
{
    class ListBoxGrid : Grid
    {
        private CheckCellController _CheckCellController;
        /// <summary>
        /// This one view instance is shared by every cell of every row, so changing it affects all
        /// items at once.
        /// </summary>
        private Cell _DefaultCellView = new Cell();
        
        
        

        public ListBoxGrid()
        {
            _CheckCellController = new CheckCellController(this);

            // The three columns are the check image (0), the item image (1) and the text (2);
            // AppendItem and ListBoxGridItem address cells by these indexes.
            ColumnsCount = 3;
        }

            


        public Cell DefaultCellView
        {
            get
            {
                return _DefaultCellView;
            }
        }


        /// <summary>
        /// Read only inside AppendItem, as the width of columns 0 and 1 and the height of each new
        /// row, so changing it later leaves existing rows unchanged.
        /// </summary>
        private int _ItemWidth = 32;
        public int ItemWidth
        {
            get
            {
                return _ItemWidth;
            }
            set
            {
                _ItemWidth = value;
            }
        }

        public ListBoxGridItem AppendItem(string text, Image image)
        {
            int rowIndex = RowsCount;
            Rows.Insert(rowIndex);

            SourceGrid.Cells.Cell cellCheck = new SourceGrid.Cells.Cell();        
            // These settings are reapplied to the shared view on every append, so any other
            // ImageAlignment or Border set through DefaultCellView is overwritten.
            _DefaultCellView.ImageAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            _DefaultCellView.Border = RectangleBorder.NoBorder;
            cellCheck.View = _DefaultCellView;
            cellCheck.Editor = null;
            cellCheck.Image = Resource.Uncheck;
            this[rowIndex, 0] = cellCheck;
            // With AutoSizeMode None, StretchToFit below leaves this column at ItemWidth. The text
            // column keeps its default mode and takes the spare width.
            cellCheck.Column.AutoSizeMode = SourceGrid.AutoSizeMode.None;
            cellCheck.Column.Width = ItemWidth;
            cellCheck.Row.Height = ItemWidth;
  
            // The same controller instance is added to all three cells of every row.
            cellCheck.AddController(_CheckCellController);

            SourceGrid.Cells.Cell cellImage = new SourceGrid.Cells.Cell();
            cellImage.View = _DefaultCellView;
            cellImage.Editor = null;
            cellImage.Image = image;
            this[rowIndex, 1] = cellImage;
            cellImage.Column.Width = ItemWidth;
            cellImage.Column.AutoSizeMode = SourceGrid.AutoSizeMode.None;

            cellImage.AddController(_CheckCellController);

            SourceGrid.Cells.Cell cellText = new SourceGrid.Cells.Cell((object)text);

            cellText.View = _DefaultCellView;
            cellText.Editor = null;
            this[rowIndex, 2] = cellText;
            
            
            cellText.Column.Width = 120;

            // The row's Tag is the link back to the item: Items and the controller both read it,
            // and the item keeps the row so its setters can update the cells.
            cellText.Row.Tag = new ListBoxGridItem(cellText.Row, image, text);

            cellText.AddController(_CheckCellController);

            Columns.StretchToFit();

            return (ListBoxGridItem)cellText.Row.Tag;
        }

        public void ClearAll()
        {
            // Removing index 0 until none remain deletes rows from the top, one at a time.
            while (this.RowsCount != 0)
            {
                this.Rows.Remove(0);
            }
        }

        public ListBoxGridItem[] Items
        {
            get
            {
                // The array has one slot per row. A row whose Tag is not a ListBoxGridItem, such
                // as one not added through AppendItem, yields null in its slot.
                ListBoxGridItem[] items = new ListBoxGridItem[this.RowsCount];
                for (int i = 0; i < this.RowsCount; i++)
                {
                    ListBoxGridItem item = Rows[i].Tag as ListBoxGridItem;
                    items[i] = item;
                }
                return items;
            }
        }

        #region Event Items Checking

        public event CellContextCancelEventHandler ItemChecking;
        /// <summary>
        /// The return value is Cancel after every handler has run, so any handler that sets it to
        /// true blocks the toggle.
        /// </summary>
        protected virtual bool OnItemChecking(CellContextCancelEventArgs e)
        {
            if (ItemChecking != null)
            {
                ItemChecking(this, e);
            }
            return e.Cancel;
        }

        #endregion

        #region Event Items Checked

        public event CellContextEventHandler ItemChecked;
        protected virtual void OnItemChecked(CellContextEventArgs e)
        {
            if (ItemChecked != null)
            {
                ItemChecked(this, e);
            }
        }
        #endregion

        private class CheckCellController : SourceGrid.Cells.Controllers.ControllerBase
        {
            private ListBoxGrid _ListBoxGrid;
            public CheckCellController(ListBoxGrid listBoxGrid)
            {
                _ListBoxGrid = listBoxGrid;
            }

            public override void OnClick(SourceGrid.CellContext sender, EventArgs e)
            {
                SourceGrid.Cells.ICell cell = sender.Cell as SourceGrid.Cells.ICell;
                // Clicks on the image or text cells are ignored here, even though the controller
                // is attached to them. The Space key works from any column.
                if (cell == null || cell.Column.Index != 0)
                    return;

                if (!_BeforeItemCheked(sender))
                {
                    return;
                }
                // The base click handling and ItemChecked run only after the toggle has gone
                // through.
                base.OnClick(sender, e);
                _AfterItemChecked(sender);
            }

            private void _AfterItemChecked(SourceGrid.CellContext sender)
            {
                _ListBoxGrid.OnItemChecked(new CellContextEventArgs(sender));
            }

            private bool _BeforeItemCheked(SourceGrid.CellContext sender)
            {
                // The cancel check comes first, so a cancelled toggle leaves both the item and its
                // check image untouched.
                if (_ListBoxGrid.OnItemChecking(new CellContextCancelEventArgs(sender)))
                {
                    return false;
                }
                SourceGrid.Cells.ICell cell = sender.Cell as SourceGrid.Cells.ICell;
                
                ListBoxGridItem item = cell.Row.Tag as ListBoxGridItem;
                // The Checked setter swaps the check image in column 0 but does not repaint, hence
                // the invalidation below.
                item.Checked = !item.Checked;

                // On a click the sender is already the check cell. On Space from column 1 or 2,
                // column 0 of the same row must be invalidated by position.
                if (cell.Column.Index == 0)
                {
                    sender.Invalidate();
                }
                else
                {
                    cell.Row.Grid.InvalidateCell(new SourceGrid.Position(cell.Row.Index, 0));
                }

                return true;
            }

            public override void OnKeyDown(SourceGrid.CellContext sender, System.Windows.Forms.KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Space)
                {
                    // Handled is set before the cancel check, so Space is consumed even when the
                    // toggle is cancelled, and the return then skips base.OnKeyDown.
                    e.Handled = true;
                    if (!_BeforeItemCheked(sender))
                    {
                        return;
                    }
                }

                base.OnKeyDown(sender, e);

                // Other keys go straight to the base handling without raising either event.
                if (e.KeyCode == Keys.Space)
                {
                    _AfterItemChecked(sender);
                }
            }
        }
    }


    public class CellContextCancelEventArgs : CellContextEventArgs
    {
        /// <summary>
        /// False unless a handler sets it, so with no subscribers the toggle proceeds.
        /// </summary>
        private bool _Cancel;
        public CellContextCancelEventArgs(CellContext pCellContext)
            : base(pCellContext)
        {

        }
        public bool Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
            }

        }
    }
    /// <summary>
    /// Its state mirrors one grid row, and its setters reach the cells through that row's current
    /// Index.
    /// </summary>
    class ListBoxGridItem
    {
        private SourceGrid.Grid.GridRow _GridRow;
        private Image _Image;
        private string _Text;
        private bool _Checked;
        /// <summary>
        /// Caller data only; the grid never reads it.
        /// </summary>
        private object _Tag;

        public ListBoxGridItem(SourceGrid.Grid.GridRow gridRow, Image image, string text)
        {
            _GridRow = gridRow;
            _Image = image;
            _Text = text;
        }

        public SourceGrid.Grid.GridRow GridRow
        {
            get
            {
                return _GridRow;
            }
        }

        public Image Image
        {
            get
            {
                return _Image;
            }
        }
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                
                // Writes into column 2 of the row and repaints the whole grid.
                SourceGrid.Grid grid = (SourceGrid.Grid)GridRow.Grid;
                grid[GridRow.Index, 2].Value = _Text;
                grid.Invalidate();
            }
        }

        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                _Checked = value;
                
                SourceGrid.Grid grid = (SourceGrid.Grid)GridRow.Grid;
                // No repaint is triggered here; when toggled through the controller, the check
                // cell is invalidated afterwards.
                grid[GridRow.Index, 0].Image = (_Checked ? Resource.Check : Resource.Uncheck);
            }
        }

        public object Tag
        {
            get
            {
                return _Tag;
            }
            set
            {
                _Tag = value;
            }
        }

    }
}
