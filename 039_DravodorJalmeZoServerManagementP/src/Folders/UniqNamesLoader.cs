/*
 * Resolves folder OIDs to their unique-name strings using one batched GetProperties request for
 * the UniqueName property. Names are collected as dictionary keys, so duplicates collapse, and
 * null is returned when none resolve.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
  /// <summary>
  /// Загрузчик уникальных имен папок
  /// </summary>
  internal class UniqNamesLoader
  {
    /// <summary>Конструктор</summary>
    /// <param name="obj">Менеджер объектов</param>
    public UniqNamesLoader(IObjectDataManager obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      _Obj = obj;
    }

    /// <summary>Загружает уникальные имена папок</summary>
    /// <param name="folderIDs">Идентификаторы папок</param>
    public string[] LoadUniqueNames(OID[] folderIDs)
    {
      // Empty input throws, so callers check the selection before calling.
      if (folderIDs == null || folderIDs.Length == 0)
        throw new ArgumentException("folderIDs", "folderIDs");

      Dictionary<string, object> uniqueNames = new Dictionary<string, object>();

      ObjectProperty[][] properties =
        _Obj.GetProperties(folderIDs, new[] { PropertyTags.UniqueName });

      // Result rows are read in parallel with folderIDs, with row i taken as the properties of
      // folderIDs[i].
      if (properties != null && properties.Length > 0)
        for (int i = 0; i < folderIDs.Length; i++)
        {
          ObjectProperty[] props = properties[i];
          // A row is skipped when it is null or its first property is not UniqueName.
          if (props == null || !props[0].PropertyTag.IsEquals(PropertyTags.UniqueName))
            continue;

          string uniqueName = props[0].Value.GetwstrVal();
          // Two folders with the same name yield a single entry.
          uniqueNames[uniqueName] = null;
        }

      // Callers must handle null, not an empty array.
      if (uniqueNames.Count == 0)
        return null;
      
      string[] names = Sets.GetKeyArray(uniqueNames);
      return names;
    }

    #region private

    private IObjectDataManager _Obj;

    #endregion
  }
}
