using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ObjectDatas;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.ExecutorsLabel
{
  interface INamesCache
  {
    /// <summary>
    /// Количество ссылок в кеше
    /// </summary>
    int Count { get; }
    void Add(DS.OID[] ids, IJalmeZoSession session);
    void Add(ObjectData data);
    string GetName(DS.OID id);
  }

  internal class NamesCache : INamesCache
  {
    public NamesCache()
    {

    }

    public int Count
    {
      get { return _Names.Count; }
    }

    /// <summary>
    /// Expects GetObjectsDisplayNames to return names in the same order as ids and at least as
    /// many. Like the other members, it writes under _LockRoot.
    /// </summary>
    public void Add(DS.OID[] ids, IJalmeZoSession session)
    {
      if (ids == null || ids.Length == 0)
        return;

      string[] names = session.GetObjectsDisplayNames(ids);

      lock (_LockRoot)
      {
        for (int i = 0; i < ids.Length; i++)
          _Names[ids[i]] = names[i];
      }
    }

    /// <summary>
    /// Objects without a "Display name" property are ignored, not cached as null.
    /// </summary>
    public void Add(ObjectData data)
    {
      if (data == null)
        throw new System.ArgumentNullException("data");

      CellProperty cp;
      if (data.Properties.TryGetValue("Display name", out cp))
      {
        string name = cp.Value;

        lock (_LockRoot)
        {
          _Names[data.ID] = name;
        }
      }
    }

    /// <summary>
    /// Returns null for ids not in the cache; callers tell "unknown" from an empty name by this.
    /// </summary>
    public string GetName(DS.OID id)
    {
      lock (_LockRoot)
      {
        string name;
        if (_Names.TryGetValue(id, out name))
          return name;
      }

      return null;
    }

    private object _LockRoot = new object();
    private Dictionary<DS.OID, string> _Names = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);  //Словарь соответствий идентификатора объекта и его имени
  }
}
