/*
 * Holds a list of sort orders that raises change events and exposes it as a SortOrderSet, whose
 * array is rebuilt from the current items, in list order, on every read of the property.
 */
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
    internal class SortOrders : ListWithChangeEvent<DS.SortOrder>, ISortOrders
    {
        #region ISortOrders Members

        public DS.SortOrderSet SortOrderSet
        {
            get
            {
                DS.SortOrderSet res = new DS.SortOrderSet();
                res.SortOrders = new DS.SortOrder[Count];
                for (int i = 0; i < res.SortOrders.Length; i++)
                    res.SortOrders[i] = this[i];
                return res;
            }
        }

        #endregion
    }
}
