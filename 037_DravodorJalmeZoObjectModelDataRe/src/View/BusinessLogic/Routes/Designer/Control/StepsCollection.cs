/*
 * An ordered step list mirrored as grid columns. Add and Insert ask DesignerControl.AddColumn for
 * a step column and its arrow, shift the column index and Index of every later step, then install
 * the new step's items. Remove deletes the columns and shifts later steps back. The grid work runs
 * before the list itself changes, so Count and indexes inside it describe the steps already
 * present.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  public  class StepsCollection : IList<Step>
  {
    private List<Step> _List = new List<Step>();

    public StepsCollection(DesignerControl parentControl)
    {
      DesignerControl = parentControl;
    }

    public DesignerControl DesignerControl { get; private set; }

    #region IList<Step> Members

    public int IndexOf(Step item)
    {
      return _List.IndexOf(item);
    }

    public void Insert(int index, Step item)
    {
      item.DesignerControl = DesignerControl;
      item.Index = index;
      _InsertToControl(index, item);
      _List.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
      _List[index].DesignerControl = null;
      _List.RemoveAt(index);
    }

    public Step this[int index]
    {
      get
      {
        return _List[index];
      }
      set
      {
        value.DesignerControl = DesignerControl;
        _List[index] = value;
      }
    }

    #endregion

    #region ICollection<Step> Members

    public void Add(Step item)
    {
      item.DesignerControl = DesignerControl;
      item.Index = Count;
      _AppendToControl(item);
      _List.Add(item);
    }

    private void _AppendToControl(Step item)
    {
      _InsertToControl(-1, item);
    }

    /// <summary>
    /// Works out where the new step column goes. Appending (index -1) lands two columns right of
    /// the last step, or at 2 on an empty route. Inserting at a position uses that step's column,
    /// so the existing step moves right, and inserting at Count uses the End column. For example,
    /// with steps at 2 and 4, append gives 6, Insert(0) gives 2, and Insert(2) gives the End column
    /// index 6.
    /// </summary>
    private void _InsertToControl(int index, Step item)
    {
      Step beforeStep = null;
      int beforeColumnIndex = index;
      int insertColoumnAt = 0;

      if (index == -1)
        beforeColumnIndex = Count - 1;

      if (Count > beforeColumnIndex && Count != 0)
      {
        beforeStep = this[beforeColumnIndex];
      }
      if (Count != 0 && beforeColumnIndex == Count)
      {
        beforeStep = null;
        insertColoumnAt = DesignerControl.Grid.ColumnsCount - 1;
      }
      if (beforeStep != null)
        insertColoumnAt = beforeStep.ColumnIndex;

      if (index == -1)
        insertColoumnAt += 2;

      _InternaLInsertToControl(insertColoumnAt, item);
    }

    private int _InternaLInsertToControl(int columnIndex, Step item)
    {
      int columnsInserted;
      columnIndex = DesignerControl.AddColumn(columnIndex, out columnsInserted);

      // Every step from the new position on moves right by the inserted column count, which is 2,
      // and one place along in the list.
      for (int i = item.Index; i < Count; i++)
      {
        Step st = this[i];
        st.ColumnIndex += columnsInserted;
        st.Index = st.Index+1;
      }

      item.ColumnIndex = columnIndex;

      item.InstallAllItems();

      return columnIndex;
    }

    public void Clear()
    {
      _List.Clear();
    }

    public bool Contains(Step item)
    {
      return _List.Contains(item);
    }

    public void CopyTo(Step[] array, int arrayIndex)
    {
      _List.CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return _List.Count; }
    }

    public bool IsReadOnly
    {
      get { return ((IList<Step>)_List).IsReadOnly; }
    }

    public bool Remove(Step item)
    {
      // Nothing changes in the grid when the step is not in the list.
      bool result = _List.Remove(item);
      if (result)
      {
        _RemoveFromControl(item);
        item.Index = -1;
        item.ColumnIndex = -1;
        item.DesignerControl = null;
      }
      return result;
    }

    private void _RemoveFromControl(Step item)
    {
      int columnsDeleted;
      DesignerControl.RemoveColumn(item.ColumnIndex, out columnsDeleted);

      // Steps after the removed one move back one place and left by the number of deleted columns.
      for (int i = item.Index; i < Count; i++)
      {
        this[i].Index--;
        this[i].ColumnIndex-=columnsDeleted;
      }
    }

    #endregion

    #region IEnumerable<Step> Members

    public IEnumerator<Step> GetEnumerator()
    {
      return _List.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return _List.GetEnumerator();
    }

    #endregion
  }}
