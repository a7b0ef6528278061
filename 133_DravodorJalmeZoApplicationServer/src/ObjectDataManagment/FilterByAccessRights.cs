/*
 * Reduces an array of object OIDs to those the current user can read, using one batch
 * CanIReadObjects call and keeping the input order.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  internal class FilterByAccessRights : IFilterByAccessRights {
    private IManager _AccessManager;
    public FilterByAccessRights(IManager accessManager) {
      if (accessManager == null)
        throw new ArgumentNullException("accessManager");
      _AccessManager = accessManager;
    }
    public DS.OID[] FilterObjectsByReadAccess(DS.OID[] directResult) {
      bool[] accessCheck = _AccessManager.CanIReadObjects(directResult);
      List<DS.OID> newResult = new List<DS.OID>(directResult.Length);
      // The loop runs over the access results and keeps directResult[i] for each true entry. For
      // input [A, B, C] with results [true, false, true], it returns [A, C].
      for (int i = 0; i < accessCheck.Length; i++) {
        if (accessCheck[i] == true)
          newResult.Add(directResult[i]);
      }
      directResult = newResult.ToArray();
      return directResult;
    }
  }
}
