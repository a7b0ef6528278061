/*
 * Moves or deletes objects found beneath a root object, working through one relation tag. The
 * helper first gathers the search containers: the root's children under matching container
 * attributes, plus the root itself. It then asks the data manager for the parents of the given
 * objects and groups them under those containers. MoveObjects and DeleteObjects each turn that
 * grouping into one batched MoveChildren or RemoveChildren call, and they make no call when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using Dravodor.TemplateLibrary;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.ObjectModel.Data.Searching
{
    public class SearchInSubObjectsHelper
    {
        /// <summary>
        /// The root object supplies the session, the category and the Id that start every search.
        /// </summary>
        private readonly IObjectHolder _RootObjectHolder;
        /// <summary>
        /// This is the relation tag used both to look up parents and as the source container tag
        /// for moves and removals.
        /// </summary>
        private readonly TPropertyTag _Tag;

        public SearchInSubObjectsHelper(IObjectHolder rootObjectHolder, TPropertyTag tag)
        {
            _RootObjectHolder = rootObjectHolder;
            _Tag = tag;
        }

        /// <summary>
        /// Every container that has matches moves its grouped objects out of its _Tag relation into
        /// destinationFolderOID under containerTag.
        /// </summary>
        public void MoveObjects(OID destinationFolderOID, TPropertyTag containerTag, params OID[] objectOIDs)
        {
            Dictionary<OID, Dictionary<OID, object>> dict = _GetParentOnChildrensForDelete(objectOIDs);

            // If none of the objects sits in a searched container, the method returns without
            // calling the data manager.
            if (dict.Count < 1)
                return;

            // These lists are parallel: index i holds one container, its source tag, the
            // destination, the destination tag and the OIDs to move. They must stay the same
            // length.
            var containerOIDs = new List<OID>();
            var containerTags = new List<TPropertyTag>();
            var destinationOIDs = new List<OID>();
            var destinationTags = new List<TPropertyTag>();
            var childrenOIDsArrays = new List<OID[]>();

            foreach (OID objectId in Sets.GetKeyArray(dict))
            {
                Dictionary<OID, object> childrenOIDsDict = dict[objectId];
                if (childrenOIDsDict != null && childrenOIDsDict.Count >= 1)
                {
                    OID[] childrenOIDs = Sets.GetKeyArray(childrenOIDsDict);
                    if (childrenOIDs != null && childrenOIDs.Length >= 1)
                    {
                        containerOIDs.Add(objectId);
                        containerTags.Add(_Tag);
                        destinationOIDs.Add(destinationFolderOID);
                        destinationTags.Add(containerTag);
                        childrenOIDsArrays.Add(childrenOIDs);
                    }
                }
            }

            // All moves go out in a single MoveChildren call, rather than one call per container.
            _RootObjectHolder.Session.ObjectDataManager.MoveChildren(
                containerOIDs.ToArray(), containerTags.ToArray(),
                destinationOIDs.ToArray(), destinationTags.ToArray(), childrenOIDsArrays.ToArray());
        }

        /// <summary>
        /// Each container that has matches removes its grouped objects from its _Tag relation.
        /// </summary>
        public void DeleteObjects(params OID[] objectOIDs)
        {
            Dictionary<OID, Dictionary<OID, object>> dict = _GetParentOnChildrensForDelete(objectOIDs);

            if (dict.Count < 1)
                return;

            var containerOIDs = new List<OID>();
            // The jagged arrays give each container exactly one tag and one matching group of
            // child OIDs.
            var containerTags = new List<TPropertyTag[]>();
            var childrenOIDsArrays = new List<OID[][]>();

            foreach (OID objectId in Sets.GetKeyArray(dict))
            {
                Dictionary<OID, object> childrenOIDsDict = dict[objectId];
                if (childrenOIDsDict != null && childrenOIDsDict.Count >= 1)
                {
                    OID[] childrenOIDs = Sets.GetKeyArray(childrenOIDsDict);
                    if (childrenOIDs != null && childrenOIDs.Length >= 1)
                    {
                        containerOIDs.Add(objectId);
                        containerTags.Add(new[] { _Tag });
                        childrenOIDsArrays.Add(new[] { childrenOIDs });
                    }
                }
            }

            _RootObjectHolder.Session.ObjectDataManager.RemoveChildren(
                containerOIDs.ToArray(), containerTags.ToArray(), childrenOIDsArrays.ToArray());
        }

        /// <summary>
        /// Returns a map from each searched container OID to the set of ParentOIDs reported
        /// alongside it by GetParents. The OID equality comparer collapses duplicate OIDs.
        /// </summary>
        private Dictionary<OID, Dictionary<OID, object>> _GetParentOnChildrensForDelete(OID[] objectOIDs)
        {
            // Parents in which we search
            OID[] parentsToSearch = ParentsToSearchInSubObjects;
            // The container OIDs go into a dictionary used as a set, so each membership check is a
            // key lookup.
            var dictParentsToSearch = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
            foreach (OID tmp in parentsToSearch)
                dictParentsToSearch[tmp] = null;

            // Parents on its children, which is founded, as OID/dictionary of parent OID(s)
            ParentAndChildren[] parents = _RootObjectHolder.Session.ObjectDataManager.GetParents(objectOIDs, new[] { _Tag }, true);
            var dict = new Dictionary<OID, Dictionary<OID, object>>(OIDConverter.EqualityComparer.Instance);

            for (int parentIndex = 0; parentIndex < parents.Length; parentIndex++)
            {
                // An entry is used only when it has exactly one Children group with at least one
                // OID; any other entry is skipped entirely.
                if (parents[parentIndex].Children != null && parents[parentIndex].Children.Length == 1 && parents[parentIndex].Children[0].OIDs != null && parents[parentIndex].Children[0].OIDs.Length >= 1)
                {
                    foreach (OID childOID in parents[parentIndex].Children[0].OIDs)
                    {
                        // Check if OID is parent for search!
                        if (dictParentsToSearch.ContainsKey(childOID))
                        {
                            Dictionary<OID, object> OIDDictionary;
                            // The inner set is created the first time a container OID appears and
                            // reused after that, so ParentOIDs from several entries build up under
                            // one key.
                            if (!dict.TryGetValue(childOID, out OIDDictionary))
                                OIDDictionary = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
                            OIDDictionary[parents[parentIndex].ParentOID] = null;
                            dict[childOID] = OIDDictionary;
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// The property rebuilds its result on every read by querying the data manager again; it
        /// does not cache anything.
        /// </summary>
        public OID[] ParentsToSearchInSubObjects
        {
            get
            {
                var foundParentTags = new Dictionary<TPropertyTag, object>(PropertyTagConverter.EqualityComparer.Instance);
                ICategoryDescriptionHolder containingCategory = _RootObjectHolder.Category;
                foreach (IAttributeDescriptionHolder containerAttribute in containingCategory.ContainerAttributes)
                {
                    // A container attribute is kept only when its tag type is 7936 and its
                    // contained category is the same instance as the root's category. The object
                    // casts make this a reference comparison.
                    if (containerAttribute.Tag.Type == 7936 &&
                        (object)containerAttribute.ContainedCategory == (object)containingCategory)
                        foundParentTags[containerAttribute.Tag] = null;
                }
                // With no matching attribute, the search falls back to the Folders attribute tag.
                if (foundParentTags.Count == 0)
                    foundParentTags[Attributes.Folders.Tag] = null;

                OID[] objectOIDs = _RootObjectHolder.Session.ObjectDataManager.GetChildren(
                    new[] { _RootObjectHolder.Id }, Sets.GetKeyArray(foundParentTags), default(TableRestriction), 
                    false, true);
                // The root's own Id is always appended last, so the root is searched even when
                // GetChildren returns no OIDs.
                System.Array.Resize(ref objectOIDs, objectOIDs.Length + 1);
                objectOIDs[objectOIDs.Length - 1] = _RootObjectHolder.Id;
                return objectOIDs;
            }
        }
    }
}
