/*
 * An item list for one step that keeps each item's Index equal to its list position. Add also
 * installs the item in the step's grid column at the last row. Remove uninstalls it, which shifts
 * the cells and RowIndex of later items up, then renumbers and detaches it; RemoveAt goes through
 * Remove.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control
{
  public class StepItemsCollection : IList<StepItem>
  {
    private List<StepItem> _List = new List<StepItem>();

    public StepItemsCollection(Step step)
    {
      Step = step;
    }

    public StepItem[] ToArray()
    {
      return _List.ToArray();
    }

    public Step Step { get; private set; }

    #region IList<StepItem> Members

    public int IndexOf(StepItem item)
    {
      return _List.IndexOf(item);
    }

    /// <summary>
    /// Later items are renumbered because each of them moved down one position.
    /// </summary>
    public void Insert(int index, StepItem item)
    {
      item.Index = index;
      _List.Insert(index, item);
      for (int i = index + 1; i < _List.Count; i++)
        _List[i].Index = i;
    }

    public void RemoveAt(int index)
    {
      StepItem item = _List[index];
      Remove(item);
    }

    public StepItem this[int index]
    {
      get
      {
        return _List[index];
      }
      set
      {
        _List[index] = value;
      }
    }

    #endregion

    #region ICollection<StepItem> Members

    public void Add(StepItem item)
    {
      // Index is taken before adding, so it equals the new item's position, which is also its row.
      item.Index = Count;
      _List.Add(item);
      Step.InstallItem(_List.Count - 1, item);
    }

    public void Clear()
    {
      _List.Clear();
    }

    public bool Contains(StepItem item)
    {
      return _List.Contains(item);
    }

    public void CopyTo(StepItem[] array, int arrayIndex)
    {
      _List.CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return _List.Count;  }
    }

    public bool IsReadOnly
    {
      get { return ((IList<StepItem>)_List).IsReadOnly; }
    }

    public bool Remove(StepItem item)
    {
      bool result = _List.Remove( item );
      // Order matters here: UninstallItem relies on the item already being out of the list and
      // still holding its Step, so detaching comes last.
      item.Step.UninstallItem(item);

      if (result)
      {
        for (int i = 0; i < _List.Count; i++)
          _List[i].Index = i;
        item.RowIndex = -1;
        item.Step = null;
      }

      return result;
    }

    #endregion

    #region IEnumerable<StepItem> Members

    public IEnumerator<StepItem> GetEnumerator()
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
  }
}
