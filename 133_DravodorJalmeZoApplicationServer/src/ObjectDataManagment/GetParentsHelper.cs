using System.Collections.Generic;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  /// <summary>
  /// Locates one child as parent index, container index within it, and position within that
  /// container.
  /// </summary>
  internal struct ObjectToRemoveIndices {
    internal int ParentIndex;
    internal int ContainerIndex;
    internal int ObjectIndex;
    public ObjectToRemoveIndices(int parentIndex, int containerIndex, int objectIndex) {
      ParentIndex = parentIndex;
      ContainerIndex = containerIndex;
      ObjectIndex = objectIndex;
    }
  }

  internal class ParentAndChildren2Collector {
    /// <summary>
    /// Builds one entry per key of rowResult in dictionary enumeration order; no order is
    /// guaranteed.
    /// </summary>
    public static ParentAndChildren[] CollectParentAndChildren2(Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> rowResult) {
      // коллекция результат.
      ParentAndChildren[] getParentsResult = new ParentAndChildren[rowResult.Count];
      // пробегом по найденным OID'ам формируем массив результата для GetParents
      int j = 0;
      foreach (KeyValuePair<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> objOid in rowResult) {
        getParentsResult[j].ParentOID = objOid.Key;
        getParentsResult[j].Children = new ParentAndChildren.ContainerTagsAndChildren[objOid.Value.Count];
        int i = 0;
        foreach (KeyValuePair<DS.TPropertyTag, List<DS.OID>> containerProperty in objOid.Value) {
          getParentsResult[j].Children[i].ContainerTag = containerProperty.Key;
          getParentsResult[j].Children[i].OIDs = containerProperty.Value.ToArray();
          i++;
        }
        j++;
      }
      return getParentsResult;
    }
    /// <summary>
    /// Creates and fills an array with the children of the requested objects, grouped by container.
    /// </summary>
    /// <param name="objectOIDs"></param>
    /// <param name="rowResult"></param>
    public static ParentAndChildren[] CollectParentAndChildren(DS.OID[] objectOIDs, 
      Dictionary<DS.OID, Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>>> rowResult) {
      // коллекция результат.
      var getParentsResult = new ParentAndChildren[objectOIDs.Length];
      // пробегом по запрашиваемым OID'ам формируем массив результата для GetParents. Если запрашиваемый OID не найден в результате запроса, дочерние объекты не заполняются
      for (var j=0;j<objectOIDs.Length;j++){
        // The result is aligned with objectOIDs. An OID missing from rowResult keeps a null
        // Children array, not an empty one.
        getParentsResult[j].ParentOID = objectOIDs[j];
        Dictionary<DS.TPropertyTag, Dictionary<DS.OID, object>> childObjects;
        if (rowResult.TryGetValue(objectOIDs[j], out childObjects)) {
          getParentsResult[j].Children = new ParentAndChildren.ContainerTagsAndChildren[childObjects.Count];
          int i = 0;
          foreach (KeyValuePair<DS.TPropertyTag, Dictionary<DS.OID, object>> childObject in childObjects) {
            getParentsResult[j].Children[i].ContainerTag = childObject.Key;
            getParentsResult[j].Children[i].OIDs = Sets.GetKeyArray(childObject.Value);
            i++;
          }
        }
      }
      return getParentsResult;
    }
    /// <summary>
    /// Creates and fills an array with the children of the requested objects, grouped by container.
    /// </summary>
    /// <param name="objectOIDs"></param>
    /// <param name="rowResult"></param>
    public static ParentAndChildren[] CollectParentAndChildren(DS.OID[] objectOIDs,
      Dictionary<DS.OID, Dictionary<DS.TPropertyTag, List<DS.OID>>> rowResult) {
      // коллекция результат.
      var getParentsResult = new ParentAndChildren[objectOIDs.Length];
      // пробегом по запрашиваемым OID'ам формируем массив результата для GetParents. Если запрашиваемый OID не найден в результате запроса, дочерние объекты не заполняются
      for (var j = 0; j < objectOIDs.Length; j++) {
        // The result is aligned with objectOIDs. An OID missing from rowResult keeps a null
        // Children array.
        getParentsResult[j].ParentOID = objectOIDs[j];
        Dictionary<DS.TPropertyTag, List<DS.OID>> childObjects;
        if (rowResult.TryGetValue(objectOIDs[j], out childObjects)) {
          getParentsResult[j].Children = new ParentAndChildren.ContainerTagsAndChildren[childObjects.Count];
          int i = 0;
          foreach (KeyValuePair<DS.TPropertyTag, List<DS.OID>> childObject in childObjects) {
            getParentsResult[j].Children[i].ContainerTag = childObject.Key;
            getParentsResult[j].Children[i].OIDs = childObject.Value.ToArray();
            i++;
          }
        }
      }
      return getParentsResult;
    }

  }
}
