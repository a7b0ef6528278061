/*
 * Finds a record in a dictionary folder by display name, or creates one. On the first request for
 * a folder, it reads every document in it with its display name into a static cache keyed by
 * folder OID. Later requests for that folder read only the cache, so records added elsewhere
 * afterwards are not seen. When a name is missing, a new document of the given category is created
 * in the folder and added to the cache.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import
{
	using System.Collections.Generic;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;


    internal class Dictionary
    {
		/// <summary>
		/// Static, so the cache lives for the whole process and is shared by every session passed
		/// in. Nothing here clears it.
		/// </summary>
		private static Dictionary<DS.OID, Dictionary<string, DS.OID>> _DictionariesCache = new Dictionary<DS.OID, Dictionary<string, DS.OID>>(OID.EqualityComparer.Instance);


		public static DS.OID GetRecordByName(ISession session, DS.OID dictionaryFolder, string displayName, DS.OID containedCategoryOID)
		{
			DS.OID result = OID.Unspecified;

			Dictionary<string, DS.OID> currentDictionary;
			if (!_DictionariesCache.TryGetValue(dictionaryFolder, out currentDictionary))
			{
				currentDictionary = new Dictionary<string, DS.OID>();

				DS.OID[] documentsOIDs = session.ObjectDataManager.GetChildren(dictionaryFolder, Folder.Attributes.Documents.Tag);
				if ((documentsOIDs != null) && (documentsOIDs.Length > 0))
				{
					string[] displayNames = session.ObjectDataManager.GetObjectDisplayNames(documentsOIDs);
					for (int i = 0; i < documentsOIDs.Length; i++)
					{
						// Display names are matched by case-sensitive string equality. If two
						// documents share a name, the later one in the children order wins.
						currentDictionary[displayNames[i]] = documentsOIDs[i];
					}
				}

				// An empty folder is cached as an empty dictionary, so it is not queried again.
				_DictionariesCache[dictionaryFolder] = currentDictionary;
			}

			// An empty cache goes straight to creation; otherwise a lookup decides.
			if (currentDictionary.Count > 0)
			{
				DS.OID dictionaryDocumentOID;
				if (currentDictionary.TryGetValue(displayName, out dictionaryDocumentOID))
				{
					result = dictionaryDocumentOID;
				}
				else
				{
					result = CreateRecord(session, dictionaryFolder, containedCategoryOID, displayName);
					currentDictionary.Add(displayName, result);
				}
			}
			else
			{
				result = CreateRecord(session, dictionaryFolder, containedCategoryOID, displayName);
				currentDictionary.Add(displayName, result);
			}

			return result;
		}

		/// <summary>
		/// Creates a child under the folder's Documents attribute with the category and display
		/// name set, and returns the new object's OID.
		/// </summary>
		private static DS.OID CreateRecord(ISession session, DS.OID parentOID, DS.OID containedCategoryOID, string displayName)
		{
			DS.OID result = OID.Unspecified;

			result = session.ObjectDataManager.CreateObject(parentOID, Folder.Attributes.Documents.Tag,
				ObjectPropertyBuilder.Create(containedCategoryOID, PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));

			return result;
        }
	}
}
