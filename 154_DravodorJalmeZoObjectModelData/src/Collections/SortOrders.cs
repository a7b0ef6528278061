/*
 * Keeps sort orders in a change-notifying list and, on each read of SortOrderSet, builds a new
 * DS.SortOrderSet whose SortOrders array is copied from the list in index order.
 */
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    public class SortOrders : ListWithChangeEvent<DS.SortOrder>, ISortOrders
    {
        #region [==== ISortOrders - Properties ====]

        public DS.SortOrderSet SortOrderSet
        {
            get
            {
                DS.SortOrderSet rs = new DS.SortOrderSet();
                rs.SortOrders = new DS.SortOrder[this.Count];
                for (int i =0; i < rs.SortOrders.Length;i++)
                {
                    rs.SortOrders[i] = base[i];
                }
                return rs;
            }
        }

        #endregion
    }
}
