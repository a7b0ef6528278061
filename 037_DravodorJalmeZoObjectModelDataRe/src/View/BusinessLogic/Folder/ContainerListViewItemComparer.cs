/*
 * Orders ListView items by the text of one sub-item column. The result is negated unless the
 * owning ListView's Sorting is Ascending.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    class ContainerListViewItemComparer : IComparer
    {
        ListView ListView { get; set;}

        private ContainerListViewItemComparer()
        { }

        public ContainerListViewItemComparer(ListView listView)
        {
            ListView = listView;
            // Sorting starts on the first column until ColumnIndex is changed.
            ColumnIndex = 0;
        }

        public int ColumnIndex { get; set; }

        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            // The index must exist in both items' SubItems, otherwise indexing throws.
            int compareResult = string.Compare(
                ((ListViewItem)x).SubItems[ColumnIndex].Text,
                ((ListViewItem)y).SubItems[ColumnIndex].Text);

            // Descending and None both reverse the order: "a" against "b" gives a negative result
            // when ascending and a positive one otherwise.
            compareResult = (ListView.Sorting == SortOrder.Ascending) ? compareResult : -compareResult;

            return compareResult;
        }

        #endregion
    }
}
