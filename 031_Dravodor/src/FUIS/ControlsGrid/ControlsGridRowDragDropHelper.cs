using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Lets the user reorder the rows in grid design mode by dragging a row's label to another
    /// place. The row places of the last layout are kept to find the drop position.
    /// </summary>
    internal class ControlsGridRowDragDropHelper
    {
        private readonly ControlsGrid _ControlsGrid;
        private readonly List<ControlsGridRow> _Rows = new List<ControlsGridRow>();
        private readonly List<int> _RowTops = new List<int>();

        public ControlsGridRowDragDropHelper(ControlsGrid controlsGrid)
        {
            _ControlsGrid = controlsGrid;
            SplitContainer container = controlsGrid._SplitContainer;
            foreach (Control panel in new Control[] { container.Panel1, container.Panel2 })
            {
                panel.AllowDrop = true;
                panel.DragOver += new DragEventHandler(_Panel_DragOver);
                panel.DragDrop += new DragEventHandler(_Panel_DragDrop);
            }
        }

        /// <summary>
        /// Takes the row places from the layout just made, in display order.
        /// </summary>
        public void RecalculatePosition()
        {
            _Rows.Clear();
            _RowTops.Clear();
            for (int index = 0; ; index++)
            {
                ControlsGridRow row = _ControlsGrid.Rows.GetRowByDisplayIndex(index);
                if (row == null)
                    break;
                if (!row.ControlCreated || !row.Label.Control.Visible)
                    continue;
                _Rows.Add(row);
                _RowTops.Add(row.Label.Control.Top - row.Label.DefaultLocation.Y);
                // Detached first, so a row laid out again is not hooked twice.
                row.Label.Control.MouseDown -= new MouseEventHandler(_Label_MouseDown);
                row.Label.Control.MouseDown += new MouseEventHandler(_Label_MouseDown);
            }
        }

        private ControlsGridRow _FindRow(Control label)
        {
            foreach (ControlsGridRow row in _Rows)
            {
                if (row.Label.Control == label)
                    return row;
            }
            return null;
        }

        private void _Label_MouseDown(object sender, MouseEventArgs e)
        {
            if (!_ControlsGrid.GridDesignMode || e.Button != MouseButtons.Left)
                return;
            ControlsGridRow row = _FindRow((Control)sender);
            if (row != null)
                ((Control)sender).DoDragDrop(row, DragDropEffects.Move);
        }

        private void _Panel_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = _ControlsGrid.GridDesignMode && e.Data.GetDataPresent(typeof(ControlsGridRow))
                ? DragDropEffects.Move
                : DragDropEffects.None;
        }

        private void _Panel_DragDrop(object sender, DragEventArgs e)
        {
            ControlsGridRow row = e.Data.GetData(typeof(ControlsGridRow)) as ControlsGridRow;
            if (row == null || !_ControlsGrid.GridDesignMode)
                return;
            Point point = ((Control)sender).PointToClient(new Point(e.X, e.Y));
            int target = _GetDropIndex(point.Y);
            int current = _Rows.IndexOf(row);
            // Dropping below itself counts the row's own place once.
            if (current >= 0 && target > current)
                target--;
            if (target == current)
                return;
            _ControlsGrid.Rows.ChangeDisplayIndex(row, target);
            _ControlsGrid.FieldsSettingsDirty = true;
        }

        /// <summary>
        /// Place before the first row whose middle lies below y; after all rows when there is none.
        /// </summary>
        private int _GetDropIndex(int y)
        {
            for (int i = 0; i < _Rows.Count; i++)
            {
                if (y < _RowTops[i] + _Rows[i].Height / 2)
                    return i;
            }
            return _Rows.Count;
        }
    }
}
