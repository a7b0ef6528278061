/*
 * Orders ListView items for a column sort: items are first ranked by the category of their
 * ListViewItemData tag (departments, then employees, then anything else), and ties are broken by
 * the text of the chosen column's subitem. The final result is negated unless ascending order is
 * set.
 */
using System.Windows.Forms;
using System.Collections;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    class ContainerListViewItemComparer : IComparer
    {
        private int _col;

        public SortOrder _SortOrder;

        private ContainerListViewItemComparer() { }

        public ContainerListViewItemComparer(int column, SortOrder SortOrder)
        {
            _col = column;
            _SortOrder = SortOrder;
        }

        public int Compare(object x, object y)
        {
            var xlvi = x as ListViewItem;
            var ylvi = y as ListViewItem;

            // An untagged item compares equal to every item, so where it lands depends on the sort
            // algorithm.
            if ((xlvi.Tag == null) || (ylvi.Tag == null))
            {
                return 0;
            }

            int valueX = _GetSortValue((xlvi.Tag as ListViewItemData).CategoryOID);
            int valueY = _GetSortValue((ylvi.Tag as ListViewItemData).CategoryOID);

            // Ranks are 1 to 3, so this cannot overflow; department (1) versus employee (2) gives
            // -1, putting the department first.
            int cmpVal = valueX - valueY;

            if (cmpVal == 0)
            {
                cmpVal = string.Compare(xlvi.SubItems[_col].Text, ylvi.SubItems[_col].Text);
            }

            // Any order other than Ascending, None included, reverses both the category ranking
            // and the text order.
            cmpVal = (_SortOrder == SortOrder.Ascending) ? cmpVal : -cmpVal;

            return cmpVal;
        }

        private int _GetSortValue(DS.OID categoryOID)
        {
            if (OID.Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, categoryOID))
            {
                return 1;
            }
            else if (OID.Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, categoryOID))
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }
}
