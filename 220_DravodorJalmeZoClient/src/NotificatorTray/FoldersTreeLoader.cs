/*
 * Builds a map from folder OID to FolderInfo for the given root folders and every folder nested
 * under them through the Folders attribute. LoadFolders names the roots, then _Load walks each
 * level. It asks for children one parent at a time, drops those already seen, fetches their
 * category and display name, keeps only folder categories and recurses into them. The category
 * test uses the caller's dictionary, which is filled here and reused on later loads.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
    /// <summary>
    /// Loads the folders tree (ineffectively)
    /// </summary>
    class FoldersTreeLoader
    {
        // Fields
        //
        private readonly IObjectDataManager _Obj;
        private readonly IManager _Cat;
        /// <devdoc>
        /// Cache for categories, whether they are folders or not, to avoid huge number DB requests
        /// </devdoc>
        private Dictionary<OID, bool> _CategoryIsFolder;


        // Constructors
        //

        public FoldersTreeLoader(IObjectDataManager obj, IManager cat, Dictionary<OID, bool> categoryIsFolder)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _Cat = cat ?? throw new ArgumentNullException(nameof(cat));
            _CategoryIsFolder = categoryIsFolder ?? throw new ArgumentNullException(nameof(categoryIsFolder));
        }

        // Methods
        //

        /// <summary>
        /// Loads the start folders and all children folders
        /// </summary>
        /// <param name="startFolderIDs">IDs of folders to scan from; if the folder is not in DB, it is ignored (rearrangements, other users, etc)</param>
        /// <returns>Id to FolderInfo</returns>
        public Dictionary<OID, FolderInfo> LoadFolders(OID[] startFolderIDs)
        {
            // An empty array is rejected with the same ArgumentNullException as null.
            if (startFolderIDs == null || startFolderIDs.Length == 0) throw new ArgumentNullException(nameof(startFolderIDs));

            var result = new Dictionary<OID, FolderInfo>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            // This set is shared by every root, so a folder reachable from two roots, or through a
            // cycle, is loaded under the first one reached.
            var recursionProtector = new OIDSet();

            // Получить имена корневых папок
            var names = _Obj.GetObjectDisplayNames(startFolderIDs);
            // Names are taken by index, so GetObjectDisplayNames must return them in the order of
            // startFolderIDs. Roots get an Unspecified parent, which marks them as roots.
            for (var i = 0; i < startFolderIDs.Length; i++)
            {
                var root = new FolderInfo(names[i], startFolderIDs[i], ApplicationServer.Converters.OID.Unspecified);
                result[root.ID] = root;
            }

            // Загрузить
            foreach (var folder in startFolderIDs)
            {
                _Load(result, folder, recursionProtector);
            }
            return result;
        }
        /// <param name="result"></param>
        /// <param name="rootFolderID">Start from this folder</param>
        /// <param name="recursionProtector">To exclude only one child if something wrong in DB</param>
        void _Load(Dictionary<OID, FolderInfo> result, OID rootFolderID, OIDSet recursionProtector)
        {
            // There is one request per parent folder, so a tree of N folders costs about N child
            // queries, plus one property query per parent that has new children.
            var children = _Obj.GetChildren(new[] { rootFolderID }, new[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction));
            if (children == null || children.Length == 0) return;

            var notProcessedChildren = new List<OID>();
            foreach (var folder in children)
            {
                if (!recursionProtector.ContainsKey(folder))
                {
                    notProcessedChildren.Add(folder);
                    recursionProtector.Add(folder);
                }
            }
            if (notProcessedChildren.Count == 0) return;

            children = notProcessedChildren.ToArray();

            // Each props[i] is expected to hold the category at [0] and the display name at [1].
            // The tag checks below skip entries that do not match.
            var props = _Obj.GetProperties(children, PropertyTags.ObjectCategoryOID, PropertyTags.DisplayName);

            var recursMe = new OIDSet();

            for (var i = 0; i < children.Length; i++)
            {
                var folder = children[i];
                // Roots are not entered in recursionProtector, so they can come back as children.
                // This check stops them from being re-parented.
                if (result.ContainsKey(folder)) continue;

                var curprops = props[i];
                if (curprops == null || !curprops[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID)) continue;

                var categoryOID = curprops[0].Value.GetoidVal();

                // Filter-out non-folders.

                if (!_CategoryIsFolder.TryGetValue(categoryOID, out var isfolder))
                {
                    // 1) Load catagory by OID
                    // 2) Check - is categoty Folder.Category.OID or MessagesFolder.CategoryOID or its descendant
                    var are1 = _Cat.IsOrInheritedFrom(categoryOID, Folder.Category.OID);
                    var are2 = false;
                    if (!are1)
                        are2 = _Cat.IsOrInheritedFrom(categoryOID, MessagesFolder.CategoryOID);
                    isfolder = are1 || are2;
                    _CategoryIsFolder[categoryOID] = isfolder;
                }

                if (isfolder)
                {
                    // A folder is recursed into even when its display name is missing. In that
                    // case it is left out of result, while its children still name it as their
                    // parent.
                    recursMe.Add(folder);

                    if (curprops[1].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        // The parent recorded is the folder whose children are being read, not the
                        // top root: for R -> A -> B, B's parent is A.
                        var folderInfo = new FolderInfo(curprops[1].Value.GetstrVal(), folder, rootFolderID);
                        result[folder] = folderInfo;
                    }

                }
            }
            if (recursMe.Count > 0)
            {
                var recursThisOnes = recursMe.ToArray();
                // Children are descended into only after the whole level is recorded, and each
                // nesting level adds a call frame.
                foreach (var folder in recursThisOnes)
                {
                    _Load(result, folder, recursionProtector);
                }
            }
        }
    }
}
