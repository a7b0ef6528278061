/*
 * Finds a dictionary record by display name inside a dictionary folder and creates it when it is
 * absent. The child names of each folder are loaded from the server once and kept in a static
 * cache shared by all calls. Newly created records are added to that cache, so later lookups for
 * the same folder use only the cache.
 */
using System.Collections.Generic;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
/// <summary>
///   Вспомогательный класс для работы со справочниками
/// </summary>
internal class Dictionary
{
    /// <summary>
    /// Keyed by folder OID; inner keys are display names compared case-sensitively by the default
    /// string comparer.
    /// </summary>
    private static Dictionary<OID, Dictionary<string, OID>> _DictionariesCache =
        new Dictionary<OID, Dictionary<string, OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Получает объект внутри заданного объекта по имени. Если объекта не существует - создает новый с указанным именем.
    /// </summary>
    /// <param name="session">Ссылка на сессию</param>
    /// <param name="dictionaryFolder">Объект справочника, в котором осуществляется поиск</param>
    /// <param name="displayName">Отображаемое имя запрашиваемого объекта</param>
    /// <returns>OID запрашиваемого объекта</returns>
    public static OID GetRecordByName
        (ISession session, OID dictionaryFolder,string displayName, OID containedCategoryOID)
    {
        OID recordOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        Dictionary<string, OID> dict;
        // The first request for a folder loads the display names of all its documents; when two
        // children share a name, the later one stays.
        if (!_DictionariesCache.TryGetValue(dictionaryFolder, out dict))
        {
            dict = new Dictionary<string, OID>();
            var objects = session.ObjectDataManager.GetChildren(dictionaryFolder, Folder.Attributes.Documents.Tag);
            if (objects != null && objects.Length > 0)
            {
                var names = session.ObjectDataManager.GetObjectDisplayNames(objects);
                for (var i = 0; i < objects.Length; i++)
                {
                    dict[names[i]] = objects[i];
                }
            }
            _DictionariesCache[dictionaryFolder] = dict;
        }

        // An empty cache and a missing name both end in creating the record and caching it, so a
        // second call with the same name returns the same OID without a server call.
        if (dict.Count > 0)
        {
            OID foundOid;
            if (dict.TryGetValue(displayName, out foundOid))
            {
                recordOID = foundOid;
            }
            else
            {
                recordOID = CreateRecord(session, dictionaryFolder, containedCategoryOID, displayName);
                dict.Add(displayName, recordOID);
            }
        }
        else
        {
            recordOID = CreateRecord(session, dictionaryFolder, containedCategoryOID, displayName);
            dict.Add(displayName, recordOID);
        }

        return recordOID;
    }

    /// <summary>
    /// Creates a child under the folder's documents with the given category and display name and
    /// returns the OID from the server.
    /// </summary>
    private static OID CreateRecord(ISession session, OID parentOID, OID containedCategoryOID, string displayName)
    {
        OID recordOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        recordOID = session.ObjectDataManager.CreateObject(parentOID, Folder.Attributes.Documents.Tag,
             Properties.ObjectPropertyBuilder.Create(containedCategoryOID, PropertyTags.ObjectCategoryOID),
             Properties.ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));
        return recordOID;
    }
}
}
