/*
 * Orders property tags by Id and then by Type, giving a fixed sort order used when serializing
 * signable data.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
  class PropertyTagComparer : IComparer<DS.TPropertyTag>
  {
    public static readonly PropertyTagComparer Instance = new PropertyTagComparer();

    #region IComparer<TPropertyTag> Members

    public int Compare(DS.TPropertyTag x, DS.TPropertyTag y)
    {
      var result = x.Id.CompareTo(y.Id);
      if (result == 0)
      {
        return x.Type.CompareTo(y.Type);
      }
      return result;
    }

    #endregion
  }
}
