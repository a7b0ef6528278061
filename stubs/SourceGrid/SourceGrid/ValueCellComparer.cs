// Stand-in for SourceGrid.ValueCellComparer of the SourceGrid library, written from its callers (part 037):
// orders cells by value (an empty cell first; comparable values of one type by CompareTo, others by display text).
using System;
using System.Collections;
using SourceGrid.Cells;

namespace SourceGrid
{
    public class ValueCellComparer : IComparer
    {
        public virtual int Compare(object x, object y)
        {
            ICell cellX = x as ICell;
            ICell cellY = y as ICell;
            object valueX = cellX == null ? null : cellX.Value;
            object valueY = cellY == null ? null : cellY.Value;
            if (valueX == null || valueY == null)
                return (valueX == null ? 0 : 1) - (valueY == null ? 0 : 1);
            if (valueX.GetType() == valueY.GetType() && valueX is IComparable)
                return ((IComparable)valueX).CompareTo(valueY);
            return string.Compare(cellX.DisplayText, cellY.DisplayText, StringComparison.CurrentCulture);
        }
    }
}
