/*
 * Walks a tree of contact folders from given root IDs and returns every reachable folder as a
 * ContactFolderInternal keyed by ID. For each batch of IDs it fetches name, category and subfolder
 * list in one GetProperties call. It records the folders that have a category and recurses into
 * their PR_FOLDER_CONTENTS children, passing the folder as the parent.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
	internal class ContactFolderLoader : IContactFolderLoader
	{
		private static readonly DS.TPropertyTag[] _CONTACT_FOLDER_TAGS = new DS.TPropertyTag[3]
		{
			PropertyTags.DisplayName,
			PropertyTags.ObjectCategoryOID,
			MessagesFolder.PR_FOLDER_CONTENTS
		};

		private IObjectDataManager _Obj;

		public ContactFolderLoader(IObjectDataManager obj)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
		}

		public Dictionary<DS.OID, ContactFolderInternal> GetFolders(DS.OID[] folderIDs)
		{
			// Keys are compared with OID.EqualityComparer.Instance rather than the default
			// comparer.
			Dictionary<DS.OID, ContactFolderInternal> dictionary = new Dictionary<DS.OID, ContactFolderInternal>((IEqualityComparer<DS.OID>)Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// Root folders get OID.Unspecified as their parent ID.
			_GetFolders(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, folderIDs, dictionary);
			return dictionary;
		}

		private void _GetFolders(DS.OID parentFolderID, DS.OID[] folderIDs, Dictionary<DS.OID, ContactFolderInternal> result)
		{
			// A subfolder list that is empty or absent ends the recursion for that folder.
			if (folderIDs == null || folderIDs.Length == 0)
			{
				return;
			}
			// Rows are read by position: 0 is the name, 1 the category and 2 the subfolder list.
			DS.ObjectProperty[][] properties = _Obj.GetProperties(folderIDs, _CONTACT_FOLDER_TAGS);
			for (int i = 0; i < folderIDs.Length; i++)
			{
				DS.OID oID = folderIDs[i];
				// A folder already recorded is skipped. This stops cycles and keeps the parent
				// under which the folder was first reached.
				if (result.ContainsKey(oID))
				{
					continue;
				}
				DS.ObjectProperty[] array = properties[i];
				if (array == null)
				{
					continue;
				}
				// Without a matching DisplayName slot, the folder is named by its ID's string
				// form.
				string text = DS.OIDExtensions.ToStringRepresentation(oID);
				if (DS.TPropertyTagExtensions.IsEquals(array[0].PropertyTag, PropertyTags.DisplayName))
				{
					text = array[0].Value.GetstrVal();
				}
				// A folder without a category slot is neither stored nor descended into.
				if (DS.TPropertyTagExtensions.IsEquals(array[1].PropertyTag, PropertyTags.ObjectCategoryOID))
				{
					DS.OID oID2 = array[1].Value.GetoidVal();
					ContactFolderInternal value = new ContactFolderInternal(oID, parentFolderID, text, oID2);
					// The folder is stored before its subfolders are visited, so a subfolder that
					// lists it again is stopped at the ContainsKey check.
					result[oID] = value;
					// A folder without a subfolder list becomes a leaf.
					if (DS.TPropertyTagExtensions.IsEquals(array[2].PropertyTag, MessagesFolder.PR_FOLDER_CONTENTS))
					{
						DS.OID[] mVoidVal = array[2].Value.GetMVoidVal();
						_GetFolders(oID, mVoidVal, result);
					}
				}
			}
		}
	}
}
