/*
 * Helpers for building folder-tree queries. GetSortOrders builds up to two sort entries for a
 * folder's children: one from the folder's own SortTagFoldersInTree value and one from the display
 * attribute of the category the attribute contains. GetParentsWithFilterParents and
 * GetAllVirtualFolders follow parent links through the session's ObjectDataManager. They collect
 * results in a HashSet, so an OID reached along several paths appears only once and the order of
 * the output is not defined.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;


namespace Dravodor.JalmeZo.ObjectModel.Data.Tree
{
    public class TreeHelper
    {
        public static List<DS.SortOrder> GetSortOrders(IAttributeDescriptionHolder attributeInfo, IObjectHolder sourceObject)
        {
            List<DS.SortOrder> sortOrders = new List<DS.SortOrder>();

            // The indexer may return null or a property without a value; in both cases no
            // folder-level sort entry is added.
            IObjectPropertyHolder sortTagFoldersInTreeProperty =
                sourceObject[Folder.Attributes.SortTagFoldersInTree.Tag];

            if (sortTagFoldersInTreeProperty != null && sortTagFoldersInTreeProperty.Exists)
            {
                DS.SortOrder sortProperty = new DS.SortOrder();
                sortProperty.Order = 0;
                // The stored integer is turned back into a property tag to sort by.
                sortProperty.SortProperty.SetPropertyTag(PropertyTag.FromInt32(sortTagFoldersInTreeProperty.IntValue));

                sortOrders.Add(sortProperty);
            }

            ICategoryDescriptionHolder childCategoryDescription = attributeInfo.ContainedCategory;

            if (childCategoryDescription == null)
            {
                // Thrown after the folder-level entry has been built, so that entry is lost when
                // the attribute contains no category.
                throw new ApplicationException(Resource.CategoryNotSpecified);
            }

            IAttributeDescriptionHolder childDisplayAttribute = childCategoryDescription.DisplayAttribute;

            // When the child category has no display attribute, only the folder-level entry, if
            // any, is returned.
            if (childDisplayAttribute != null)
            {
                DS.TPropertyTag childDisplayTag = childDisplayAttribute.Tag;

                DS.SortOrder sortOrder = new DS.SortOrder();
                sortOrder.Order = 0;

                // When the display tag's type with flags removed is 3840, the sort uses an
                // ObjectSortTag that pairs it with the display tag of that attribute's own
                // contained category. If that inner type is also 3840, no entry is added, so the
                // sort never goes deeper than two levels.
                if (PropertyTag.TypeRemoveFlags(childDisplayTag.Type) == 3840)
                {
                    DS.TPropertyTag childChildDisplayTag = childDisplayAttribute.ContainedCategory.DisplayAttribute.Tag;

                    if (PropertyTag.TypeRemoveFlags(childChildDisplayTag.Type) != 3840)
                    {
                        sortOrder.SortProperty.SetObjectPropertyTag(new DS.ObjectSortTag(childDisplayTag, childChildDisplayTag));

                        sortOrders.Add(sortOrder);
                    }
                }
                else
                {
                    sortOrder.SortProperty.SetPropertyTag(childDisplayAttribute.Tag);

                    sortOrders.Add(sortOrder);
                }
            }

            return sortOrders;
        }

        /// <summary>
        /// Gets all parents with filter of this object
        /// </summary>
        public static DS.OID[] GetParentsWithFilterParents(IJalmeZoSession jalmeZoSession, DS.OID objectOID, DS.TPropertyTag containsTag)
        {
            // Direct parents linked to the object through containsTag.
            DS.OID[] result = jalmeZoSession.ObjectDataManager.GetParents(new DS.OID[] { objectOID }, new DS.TPropertyTag[] { containsTag }, new DS.TableRestriction(), new DS.SortOrderSet(), true);

            HashSet<DS.OID> resultHash = new HashSet<DS.OID>();

            foreach (DS.OID item in result)
            {
                resultHash.Add(item);

                // Each parent also contributes the document-filter sources of any virtual folders
                // above it.
                DS.OID[] sources = GetAllVirtualFolders(jalmeZoSession, item);

                if (sources != null)
                {
                    foreach (DS.OID source in sources)
                    {
                        resultHash.Add(source);
                    }
                }
            }

            return resultHash.ToArray();
        }

        public static DS.OID[] GetAllVirtualFolders(IJalmeZoSession jalmeZoSession, DS.OID objectOID)
        {
            HashSet<DS.OID> resultHash = new HashSet<DS.OID>();

            // First hop: virtual folders that list the object among their filter sources, whether
            // or not they process children.
            DS.OID[] virtualFolders = jalmeZoSession.ObjectDataManager.GetParents(new DS.OID[] { objectOID },
                   new DS.TPropertyTag[] { PropertyTags.FilterSourcesToNotProcessChildren, PropertyTags.FilterSourcesToProcessChildren }, new DS.TableRestriction(), new DS.SortOrderSet(), true);

            if (virtualFolders != null && virtualFolders.Length > 0)
            {
                for (int i = 0; i < virtualFolders.Length; i++)
                {
                    // Second hop: the objects that hold each virtual folder under their
                    // DocumentFilters attribute.
                    DS.OID[] sources = jalmeZoSession.ObjectDataManager.GetParents(new DS.OID[] { virtualFolders[i] },
                         new DS.TPropertyTag[] { Folder.Attributes.DocumentFilters.Tag }, new DS.TableRestriction(), new DS.SortOrderSet(), true);

                    if (sources != null && sources.Length > 0)
                    {
                        for (int j = 0; j < sources.Length; j++)
                        {
                            resultHash.Add(sources[j]);
                        }
                    }
                }
            }

            // Returns an empty array, not null, when nothing is found.
            return resultHash.ToArray();
        }
    }
}
