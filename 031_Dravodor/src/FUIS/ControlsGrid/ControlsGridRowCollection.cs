using System;
using System.Collections;
using System.Collections.Generic;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    /// <summary>
    /// Rows of a ControlsGrid. Rows are created through Add, which asks the grid's data site first;
    /// their controls are put into the grid at the next layout (AddTemporaryRowsToGrid).
    /// </summary>
    internal class ControlsGridRowCollection : IControlsGridRowCollection
    {
        private readonly ControlsGrid _ControlsGrid;
        private readonly List<ControlsGridRow> _Rows = new List<ControlsGridRow>();

        public ControlsGridRowCollection(ControlsGrid controlsGrid)
        {
            _ControlsGrid = controlsGrid;
        }

        public ControlsGrid ControlsGrid
        {
            get { return _ControlsGrid; }
        }

        public IControlsGridViewSite ControlsGridViewSite
        {
            get { return _ControlsGrid.ControlsGridViewSite; }
        }

        public IControlsGridDataSite ControlsGridDataSite
        {
            get { return _ControlsGrid.ControlsGridDataSite; }
        }

        public event EventHandler CollectionChanged;

        /// <summary>
        /// Adds a row at the end of the display order. Returns null when the data site refuses the
        /// row. A visible row gets its controls at once.
        /// </summary>
        public ControlsGridRow Add(IControlsGridCellLabel label, IControlsGridCellEdit editor)
        {
            ControlsGridRow row = new ControlsGridRow(this, label, editor, _NextDisplayIndex());
            row.GridReadOnly = _ControlsGrid.ReadOnly;
            IControlsGridDataSite dataSite = ControlsGridDataSite;
            if (dataSite != null)
            {
                bool cancel;
                dataSite.BeforeRowAdd(row, out cancel);
                if (cancel)
                    return null;
            }
            _Rows.Add(row);
            if (row.Visible)
                row.CreateControl();
            if (dataSite != null)
                dataSite.AfterRowAdd(row);
            _OnCollectionChanged();
            _ControlsGrid.RepositionRows();
            return row;
        }

        private int _NextDisplayIndex()
        {
            int next = 0;
            foreach (ControlsGridRow row in _Rows)
            {
                if (row.DisplayIndex >= next)
                    next = row.DisplayIndex + 1;
            }
            return next;
        }

        public ControlsGridRow this[int index]
        {
            get { return _Rows[index]; }
        }

        public int IndexOf(ControlsGridRow item)
        {
            return _Rows.IndexOf(item);
        }

        public int Count
        {
            get { return _Rows.Count; }
        }

        public bool Contains(ControlsGridRow item)
        {
            return _Rows.Contains(item);
        }

        public void RemoveAt(int index)
        {
            ControlsGridRow row = _Rows[index];
            _Rows.RemoveAt(index);
            row.RemoveControlsFromGrid();
            _OnCollectionChanged();
            _ControlsGrid.RepositionRows();
        }

        public bool Remove(ControlsGridRow item)
        {
            int index = _Rows.IndexOf(item);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            foreach (ControlsGridRow row in _Rows)
                row.RemoveControlsFromGrid();
            _Rows.Clear();
            _OnCollectionChanged();
            _ControlsGrid.RepositionRows();
        }

        /// <summary>
        /// Moves the row to the given place among the rows that are laid out (the place counted as
        /// InternalDisplayIndex is) and renumbers the display indices of all rows to that order;
        /// rows left out of the layout go last.
        /// </summary>
        public void ChangeDisplayIndex(ControlsGridRow row, int index)
        {
            List<ControlsGridRow> ordered = _GetDisplayOrder();
            List<ControlsGridRow> left = ordered.FindAll(delegate(ControlsGridRow r) { return r.HiddenEx; });
            ordered.RemoveAll(delegate(ControlsGridRow r) { return r.HiddenEx || r == row; });
            if (index < 0)
                index = 0;
            if (index > ordered.Count)
                index = ordered.Count;
            ordered.Insert(index, row);
            left.Remove(row);
            ordered.AddRange(left);
            for (int i = 0; i < ordered.Count; i++)
            {
                if (ordered[i].DisplayIndex == i)
                    continue;
                ordered[i].SetDisplayIndexSilently(i);
                ControlsGridViewSite.AfterRowDisplayIndexChanged(ordered[i], i);
            }
            _ControlsGrid.RepositionRows();
        }

        /// <summary>
        /// Rows by ascending DisplayIndex, equal indices in collection order.
        /// </summary>
        private List<ControlsGridRow> _GetDisplayOrder()
        {
            List<ControlsGridRow> ordered = new List<ControlsGridRow>(_Rows);
            Dictionary<ControlsGridRow, int> position = new Dictionary<ControlsGridRow, int>();
            for (int i = 0; i < _Rows.Count; i++)
                position[_Rows[i]] = i;
            ordered.Sort(delegate(ControlsGridRow a, ControlsGridRow b)
            {
                int result = a.DisplayIndex.CompareTo(b.DisplayIndex);
                return result != 0 ? result : position[a].CompareTo(position[b]);
            });
            return ordered;
        }

        /// <summary>
        /// The laid-out row at the given position of the last layout, or null.
        /// </summary>
        public ControlsGridRow GetRowByDisplayIndex(int index)
        {
            foreach (ControlsGridRow row in _Rows)
            {
                if (!row.HiddenEx && row.InternalDisplayIndex == index)
                    return row;
            }
            return null;
        }

        public void ChangeVisible(ControlsGridRow controlsGridRow)
        {
            ControlsGridViewSite.AfterRowVisibleChanged(controlsGridRow);
            _ControlsGrid.RepositionRows();
        }

        /// <summary>
        /// Puts the controls of rows created since the last layout into the grid's panels.
        /// </summary>
        public void AddTemporaryRowsToGrid()
        {
            foreach (ControlsGridRow row in _Rows)
                row.AddControlsToGrid();
        }

        /// <summary>
        /// Re-applies every row's visibility for the grid's mode and lays the rows out again.
        /// </summary>
        public void Reload()
        {
            foreach (ControlsGridRow row in _Rows)
            {
                if (_ControlsGrid.GridDesignMode && !row.ControlCreated)
                    row.CreateControl();
                row.ApplyVisibility();
            }
            _ControlsGrid.RepositionRows();
        }

        private void _OnCollectionChanged()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }

        public IEnumerator<ControlsGridRow> GetEnumerator()
        {
            return _Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
