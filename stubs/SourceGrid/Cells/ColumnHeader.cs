// Stand-in for SourceGrid.Cells.ColumnHeader of the SourceGrid library, written from its callers (part 037):
// a header cell that takes no focus, can be dragged at its right edge to resize the column, and sorts the rows
// below it when clicked (built-in sorting, unless turned off for a SortableHeader controller of the caller's).
using System.Collections;
using System.Linq;
using SourceGrid.Cells.Controllers;

namespace SourceGrid.Cells
{
    public class ColumnHeader : Cell
    {
        private static readonly SortableHeader _AutomaticSort = new SortableHeader(null, null);

        public ColumnHeader() : this(null)
        {
        }

        public ColumnHeader(object value) : base(value)
        {
            View = new Views.ColumnHeader();
            ResizeEnabled = true;
            AutomaticSortEnabled = true;
        }

        public bool AutomaticSortEnabled
        {
            get { return Controllers.Contains(_AutomaticSort); }
            set
            {
                if (value)
                    AddController(_AutomaticSort);
                else
                    RemoveController(_AutomaticSort);
            }
        }

        public bool ResizeEnabled { get; set; }

        /// <summary>The comparer of the cells of this column when the header sorts; null compares values.</summary>
        public IComparer SortComparer { get; set; }

        /// <summary>The direction of the last sort by this column, shown by the header's view.</summary>
        internal SortStatus SortStatus { get; set; }

        internal override bool Focusable
        {
            get { return false; }
        }
    }

    internal enum SortStatus
    {
        None,
        Ascending,
        Descending
    }
}
