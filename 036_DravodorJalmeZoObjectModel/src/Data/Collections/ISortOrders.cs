/*
 * A list of sort orders that also presents them together as a single SortOrderSet.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Collections
{
  public interface ISortOrders : IList<SortOrder>
  {
    SortOrderSet SortOrderSet { get; }
  }
}
