using System;
using System.Collections.Generic;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.SettingsManager
{
  /// <summary>
  /// Serialized as XML into the object's settings, so renaming fields breaks stored data.
  /// </summary>
  [Serializable]
  public class ItemDescriptor
  {
    public string Id;
    public string DisplayName;    
    public int Index;

    public override string ToString()
    {
      if (!string.IsNullOrWhiteSpace(DisplayName))
        return DisplayName;
      return base.ToString();
    }
  }  

  [Serializable]
  public class ItemsCollection
  {
    ItemDescriptor[] _Items;
    public ItemDescriptor[] Items { get {
      return _Items;
    } set {
      _Items = value;
      // Setting Items drops the lookup cache so it is rebuilt from the new array.
      _InnerDictionary = null;
    }}

    /// <summary>
    /// Returns -1 for an OID with no stored position.
    /// </summary>
    public int GetIndex(OID oid)
    {
      int result;
      if (!InnerDictionary.TryGetValue(oid, out result))
        return -1;
      return result;
    }

    Dictionary<OID, int> _InnerDictionary;

    Dictionary<OID, int> InnerDictionary
    {
      get
      {
        if (_InnerDictionary == null)
        {
          _InnerDictionary = new Dictionary<OID, int>(OIDConverter.EqualityComparer.Instance);
          if (Items != null)
            foreach (var item in Items)
              _InnerDictionary[OIDConverter.FromString(item.Id)] = item.Index;
        }
        return _InnerDictionary; 
      }
    }
  }
}
