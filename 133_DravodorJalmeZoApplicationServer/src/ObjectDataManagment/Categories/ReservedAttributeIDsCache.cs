/*
 * Hands out unused short property IDs for attributes and records which IDs are taken. The
 * constructor reads the last handed-out position from the categories storage object, and each
 * reservation writes it back there. The set of taken IDs is built lazily from the PropertyId of
 * every attribute the categories manager lists, then extended through SetReservedPropertyId. All
 * access goes through lock(this), which the same thread can re-enter.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using OID = DS.OID;
using P = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
  class ReservedAttributeIDsCache
  {
    private short _LastReservedID;
    private Dictionary<short, object> _ReservedPropertyIDs;
    private IManager _CategoriesManager;
    private IObjectDataManager _ObjectDataManager;

    public ReservedAttributeIDsCache(IObjectDataManager objectDataManager)
    {
      // Without a stored value, scanning starts at short.MinValue; the stored value is used only
      // when its discriminator is 2.
      _LastReservedID = short.MinValue;
      _CategoriesManager = objectDataManager.CategoriesManager;
      _ObjectDataManager = objectDataManager;
      ObjectProperty[][] rets = _ObjectDataManager.GetProperties(new OID[] { Categories.Schema.Objects.CategoriesStorageOID },
        new TPropertyTag[] { Categories.Schema.PropertyTags.LastReservedTagId });
      if (rets[0] != null)
      {
        if (rets[0][0].Value.Discriminator == 2)
          _LastReservedID = rets[0][0].Value.GetiVal();
      }
    }

    private Dictionary<short, object> ReservedPropertyIDs
    {
      get
      {
        lock (this)
        {
          if (_ReservedPropertyIDs != null)
            return _ReservedPropertyIDs;
          // The field is assigned before the loop, so the nested SetReservedPropertyId calls,
          // which read this property again on the same thread, get the partly filled dictionary
          // instead of rebuilding it.
          _ReservedPropertyIDs = new Dictionary<short, object>();
          OID[] attributes = _CategoriesManager.Attributes;
          ObjectProperty[][] ops = _ObjectDataManager.GetProperties(attributes, new TPropertyTag[] { Categories.Schema.PropertyTags.PropertyId });
          for (int i = 0; i < ops.Length; i++)
          {
            if (ops[i] != null && Converters.PropertyTag.Equals(ops[i][0].PropertyTag, Categories.Schema.PropertyTags.PropertyId))
            {
              short tagid = ops[i][0].Value.GetiVal();
              SetReservedPropertyId(tagid);
            }
          }
          return _ReservedPropertyIDs;
        }
      }
    }

    public bool IsPropertyIdReserved(short tagid)
    {
      lock (this)
      {
        return ReservedPropertyIDs.ContainsKey(tagid);
      }
    }

    public void SetReservedPropertyId(params short[] ids)
    {
      lock (this)
      {
        foreach (short id in ids)
          ReservedPropertyIDs[id] = null;
      }
    }

    /// <summary>
    /// Scans upward from _LastReservedID, skipping reserved IDs, then stores the position after the
    /// last one issued. Example: with last 10, IDs 10 and 12 reserved and a count of 2, it returns
    /// 11 and 13 and stores 14. The returned IDs are not added to the reserved set here; only the
    /// advanced position keeps this method from returning them again.
    /// </summary>
    public short[] GetNextReservedPropertyId(int countToReserv)
    {
      short[] ids = new short[countToReserv];
      short i;
      lock (this)
      {
        i = _LastReservedID;
        for (int z = 0; z < ids.Length; )
        {
          while (IsPropertyIdReserved(i))
            i++;
          ids[z] = i;
          i++;
          z++;
        }
        _LastReservedID = i;
        _ObjectDataManager.SetProperties(Categories.Schema.Objects.CategoriesStorageOID, new ObjectProperty[] { 
          Converters.Properties.ObjectPropertyBuilder.Create(_LastReservedID, Categories.Schema.PropertyTags.LastReservedTagId) });
      }
      return ids;
    }
  }
}
