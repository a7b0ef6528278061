/*
 * Orders ListView rows by the text of one sub-item column, using culture-sensitive string
 * comparison. Column 0 is the item's own text and is what the parameterless constructor uses.
 */
using System.Collections;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2
{
	class ListViewItemComparer : IComparer
	{
		int _Column;
		public ListViewItemComparer ()
			: this (0)
		{
		}

		public ListViewItemComparer (int column)
		{
			_Column = column;
		}

		public int Compare (object x, object y)
		{
			return string.Compare (((ListViewItem)x).SubItems[_Column].Text,
					       ((ListViewItem)y).SubItems[_Column].Text);
		}
	}
}
