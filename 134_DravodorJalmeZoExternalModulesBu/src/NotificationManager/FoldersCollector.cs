/*
 * Searches the folder trees below given start folders for descendant folders whose unique name is
 * in a list. LoadFoldersWithUniqNames checks its arguments, builds the name lookup and calls
 * _Load. _Load walks the tree level by level: each level costs one GetChildren call and one
 * GetProperties call covering all folders of that level, and then it recurses with the folders it
 * found. A set of visited IDs is shared across all levels, so each object is examined once even
 * when several parents or a cycle lead to it.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System.Collections.Generic;
    using System;

    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    
    using Foundation = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Tl = Dravodor.TemplateLibrary;
    using DS;
    using Dravodor.TemplateLibrary;
    internal class FoldersCollector
    {
        /// <summary>
        /// Object data manager used for all children, property and category lookups.
        /// </summary>
        ObjectDataManagment.IObjectDataManager _Obj;
        /// <exception cref="ArgumentNullException"></exception>
        public FoldersCollector(ObjectDataManagment.IObjectDataManager obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            _Obj = obj;
        }
        /// <summary>
        /// loads all nested folders for startFolderIDs which have unique name in folderUniqNames
        /// </summary>
        /// <param name="startFolderIDs"></param>
        /// <param name="folderUniqNames"> [folder uniq name, display name]</param>
        /// <returns>folders [folderID, display name]</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="System.Runtime.InteropServices.COMException"></exception>
        public Dictionary<DS.OID, FolderInfo> LoadFoldersWithUniqNames(DS.OID[] startFolderIDs, string[] folderUniqNames)
        {
            // Empty arrays are rejected the same way as null ones, with ArgumentNullException.
            if (startFolderIDs == null || startFolderIDs.Length == 0)
            {
                throw new ArgumentNullException("startFolderIDs");
            }
            if (folderUniqNames == null || folderUniqNames.Length == 0)
            {
                throw new ArgumentNullException("folderUniqNames");
            }
            // Only the keys matter: _Load tests each folder's unique name with ContainsKey.
            Dictionary<string, object> uniqNamesToFilter = new Dictionary<string, object>();
            uniqNamesToFilter.FillDictionary(folderUniqNames);
            // The result is keyed by folder OID using the OID comparer from Converters, so each
            // folder appears at most once.
            Dictionary<DS.OID, FolderInfo> result = new Dictionary<DS.OID, FolderInfo>(Converters.OID.EqualityComparer.Instance);
            Utilities.TemplateLibrary.OIDSet recursionProtector = new Utilities.TemplateLibrary.OIDSet();

            _Load(result, uniqNamesToFilter, startFolderIDs, recursionProtector);
            return result;
        }
        /// <summary>
        /// Handles one level of the tree; the start folders themselves are never matched, only
        /// their descendants. Example: start folder A has a child folder B with unique name Reports
        /// and a child document C. With the filter [Reports], B is recorded, C is dropped, and the
        /// next call loads B's children.
        /// </summary>
        void _Load(Dictionary<DS.OID, FolderInfo> result,
            Dictionary<string, object> uniqNamesToFilter,
            DS.OID[] folderIDs,
            Utilities.TemplateLibrary.OIDSet recursionProtector)
        {
            // Only the Folders container of each folder is read, so objects kept in other
            // containers are not visited.
            DS.OID[] children = _Obj.GetChildren(folderIDs,
                new DS.TPropertyTag[] { Foundation.Schema.Folder.Attributes.Folders.Tag },
                default(DS.TableRestriction));
            if ((children == null) || (children.Length == 0))
            {
                return;
            }
            List<DS.OID> childList = new List<DS.OID>();
            foreach (DS.OID child in children)
            {
                // Drops IDs already seen at any level; without this check, a cycle in the folder
                // links would recurse without end.
                if (!recursionProtector.ContainsKey(child))
                {
                    childList.Add(child);
                    recursionProtector.Add(child);
                }
            }
            // Every child was already visited, which ends the descent for this branch.
            if (childList.Count == 0)
            {
                return;
            }
            children = childList.ToArray();

            var catMgr = _Obj.CategoriesManager;
            // Row i of folProps belongs to children[i], with the category, unique name and display
            // name at positions 0, 1 and 2.
            var folProps = _Obj.GetProperties(children,
                new[]
                {
                    ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                    ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                    ObjectDataManagment.Schema.PropertyTags.DisplayName
                });
            Utilities.TemplateLibrary.OIDSet nestedFolderIDs = new Utilities.TemplateLibrary.OIDSet();
            for (int i = 0; i < children.Length; i++)
            {
                DS.OID folderID = children[i];
                if (result.ContainsKey(folderID))
                {
                    // filter recursion                   
                    continue;
                }
                var folProp = folProps[i];
                // Objects whose category cannot be read are skipped and not descended into.
                if (folProp == null || !folProp[0].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
                {
                    continue;
                }
                DS.OID catID = folProp[0].Value.GetoidVal();
                // Only objects of the Folder category, or of a category inheriting from it, count
                // as folders.
                if (!catMgr.IsOrInheritedFrom(catID, Foundation.Schema.Folder.Category.OID))
                {
                    continue;
                }
                // Folders are descended into whether or not their name matches, so a match can sit
                // below non-matching folders.
                nestedFolderIDs.Add(folderID);
                // A match needs both the unique name and the display name to be present.
                if (folProp[1].PropertyTag.IsEquals(ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName) 
                    && folProp[2].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName))
                {
                    string folDisplayName = folProp[2].Value.GetstrVal();
                    string folUniqName = folProp[1].Value.GetwstrVal();
                    if (uniqNamesToFilter.ContainsKey(folUniqName))
                    {
                        FolderInfo fi = new FolderInfo(folDisplayName, folUniqName, folderID);
                        result[folderID] = fi;
                    }
                }
            }
            if (nestedFolderIDs.Count > 0)
            {
                _Load(result, uniqNamesToFilter, nestedFolderIDs.ToArray(), recursionProtector);
            }
        }
    }
}
