/*
 * Pairs a list of OIDs with one category description in public fields.
 */
using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
  class _OIDsListAndCategoryDescription
  {
    public List<OID> OIDs;
    public CategoryDescription CategoryDescription;
  }
}
