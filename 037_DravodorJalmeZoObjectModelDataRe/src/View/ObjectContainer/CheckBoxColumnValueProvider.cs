/*
 * Shows a check-box column whose checked state comes from this provider's own set of selected
 * OIDs, not from the grid's row selection. A click in that column, or Space on the rows selected
 * in the grid, goes through SetSelection, which toggles each OID: it removes it if present and
 * adds it if absent, then raises SelectionChanged. The index-based ISelectionProvider3 reading
 * works on a key snapshot taken by GetFirstSelectedIndex. GetNextSelectedIndex and GetObjectOID
 * read that snapshot, so GetFirstSelectedIndex must be called first. SetSelection and SelectAll
 * discard the snapshot.
 */
using System;

using System.Collections.Generic;

using System.Timers;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Design;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Провайдер значения для колонки типа CheckBox
    /// </summary>
    public class CheckBoxColumnValueProvider
        : BaseColumnValueProvider, ISelectionProvider3
    {
        #region Создание

        public CheckBoxColumnValueProvider(IObjectContainerView containerView, IColumnValueProvider columnValueProvider) 
            : base(containerView, columnValueProvider)
        {
            // The handler is attached once, when the provider is built, so Space handling is
            // active for as long as the grid holds it.
            ContainerView.DataGridView.KeyDown+=DataGridView_KeyDown;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Compared with e.ColumnIndex and CurrentCell.ColumnIndex. Until it is set it is 0, which
        /// makes the first column the check-box column.
        /// </summary>
        public int CheckBoxColumnIndex { get; set; }

        #endregion

        #region Public Events

        public event ObjectSelectedEventHandler ObjectSelected;
        public event ObjectSelectedEventHandler ObjectDeselected;

        #endregion

        #region Protected Methods

        protected virtual void OnObjectSelected(ObjectSelectionEventArgs e)
        {
            if (ObjectSelected != null) ObjectSelected(this, e);
        }

        protected virtual void OnObjectDeselected(ObjectSelectionEventArgs e)
        {
            if (ObjectDeselected != null) ObjectDeselected(this, e);
        }

        #endregion

        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // The OIDs are gathered before any toggle. SetSelection sets _SelectedOIDs to
                // null, which would cut short GetNextSelectedIndex if sel were this same provider.
                List<DS.OID> list = new List<DS.OID>();
                // This walks the view's Selection provider, meaning the rows highlighted in the
                // grid, not the check-box set held here.
                ISelectionProvider sel = ContainerView.Selection;
                int i = sel.GetFirstSelectedIndex();
                DataGridViewCell clp = ContainerView.DataGridView.CurrentCell;
                // With no current cell, Space changes nothing.
                if (clp == null)
                    return;
                // The current row is left out of the toggle only when focus is in the check-box
                // column (CheckBoxColumnIndex), and -1 matches no index.
                int curInd = clp.ColumnIndex == CheckBoxColumnIndex ? clp.RowIndex : -1;
                
                while (i >= 0)
                {
                    if (i == curInd)
                    {
                        i = sel.GetNextSelectedIndex(i);
                    }
                    else
                    {
                        list.Add(sel.GetObjectOID(i));
                        i = sel.GetNextSelectedIndex(i);
                    }
                }

                if (list != null && list.Count > 0)
                {
                    for (int j = 0; j < list.Count; j++)
                        SelectItem(list[j]);
                    // A repaint is needed because QueryCellValue reads the check state from
                    // _SelectedItems.
                    ContainerView.DataGridView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Выбирает объект, заданный OID-ом
        /// </summary>
        /// <param name="selectionOID">OID выбираемого объекта</param>
        protected virtual void SelectItem(DS.OID selectionOID)
        {
            // This toggles, so passing an OID that is already checked unchecks it.
            SetSelection(new DS.OID[]{selectionOID});
        }

        /// <summary>
        /// Вызывается при изменении выбора объектов
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }



        #region Public methods

        public override void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            // A click in the check-box column only toggles the row and is not forwarded. Clicks in
            // other columns go to the wrapped provider.
            if (e.ColumnIndex == CheckBoxColumnIndex)
            {
                SelectItem(rowObject.Id);
                return;
            }
            base.CellContentClick(rowObject, columnFieldSettings, e);
        }

        public override object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, 
            DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == CheckBoxColumnIndex)
            {
                // A row is checked exactly when its OID is a key in the dictionary. The result is
                // a boxed bool.
                return _SelectedItems.ContainsKey(rowObject.Id);
            }
            return base.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        #endregion

        #region ISelectionProvider3 Members

        /// <summary>
        /// Used as a set: the values are always null and only the keys count. OIDs match through
        /// OID.EqualityComparer, not through the default equality.
        /// </summary>
        protected Dictionary<DS.OID,object> _SelectedItems = new Dictionary<DS.OID,object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Holds the key snapshot that the index methods read. It is null after any change to the
        /// selection until GetFirstSelectedIndex is called again.
        /// </summary>
        private DS.OID[] _SelectedOIDs;

        /// <summary>
        /// Все ли объекты выбраны.
        /// </summary>
        public bool AreAllSelected
        {
            get 
            {
                throw new NotSupportedException();
            }
        }

        public int GetFirstSelectedIndex()
        {
         
            // Each call takes a new snapshot, so indices are positions in that array, not grid row
            // numbers. With three OIDs checked, the walk gives 0, then 1, then 2, then -1.
            _SelectedOIDs = Sets.GetKeyArray<DS.OID, object>(_SelectedItems);
            if (_SelectedOIDs.Length == 0)
                return -1;
            return  0;
        }

        public int GetSelectedRowCount()
        {
            // Read live from the dictionary, so it can differ from the length of an old snapshot.
            return _SelectedItems.Count;
        }

        public int GetNextSelectedIndex(int startIndex)
        {
            // With a snapshot of length 3 and startIndex 2, 2 + 1 >= 3 gives -1 and the walk ends.
            // A missing snapshot also gives -1.
            if (_SelectedOIDs == null || _SelectedOIDs.Length == 0 ||  startIndex + 1 >= _SelectedOIDs.Length)
                return -1;
            return startIndex + 1;

        }

        public DS.OID GetObjectOID(int selectedIndex)
        {
            // This throws instead of returning a default when no snapshot exists or the index is
            // past its end.
            if (_SelectedOIDs == null || _SelectedOIDs.Length == 0 || selectedIndex >= _SelectedOIDs.Length)
                throw new ArgumentOutOfRangeException("selectedIndex");
            return _SelectedOIDs[selectedIndex];
        }

        public void SetSelection(DS.OID[] objectOIDs)
        {
            // A null array returns without raising SelectionChanged. An empty array still raises
            // it.
            if (objectOIDs == null)
                return;
            _SelectedOIDs = null;
            // An OID that appears twice cancels itself out. For [a, a] with a unchecked, a is
            // added and then removed, so nothing changes.
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // если присутствует в списке, то удаляем - этот элемент снят с выбора
                if (!_SelectedItems.Remove(objectOIDs[i]))
                    // иначе - устанавливаем - этот элемент выбран
                    _SelectedItems[objectOIDs[i]] = null;
            }
            
            // Raised once per call, however many OIDs were toggled.
            OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Сбрасывает выбор в начальное состояние
        /// </summary>
        public void ResetSelection()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Выбрать все
        /// </summary>
        public void SelectAll()
        {
            // сохранить текущую позицию
            int savedPos = ContainerView.ObjectContainer.Position;
            // The container's Position is moved to 0 to load the OIDs, and the finally block
            // restores it even if loading throws.
            try
            {
                // загрузить объекты
                ContainerView.ObjectContainer.Position = 0;
                DS.OID[] loadedOIDs = ContainerView.ObjectContainer.GetObjectOIDs(0, true);
                Sets.FillDictionary<DS.OID, object>(_SelectedItems, loadedOIDs);
                
                // The grid is repainted, the snapshot is dropped and listeners are notified, the
                // same steps SetSelection takes after changing the set.
                ContainerView.DataGridView.Invalidate();
                _SelectedOIDs = null;
                OnSelectionChanged(EventArgs.Empty);
            }
            finally
            {
                ContainerView.ObjectContainer.Position = savedPos;
            }
        }

        public event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;

        public event EventHandler SelectionChanged;

        public SelectionModeEnum SelectionMode
        {
            get 
            {
                // Always reports MultiSelect. Setting the mode throws NotSupportedException.
                return SelectionModeEnum.MultiSelect;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Both reading and writing this throw NotSupportedException.
        /// </summary>
        public DS.TableRestriction? ContentsRestriction
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

       #endregion
    }
}
