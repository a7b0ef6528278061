/*
 * Static helpers that inspect objects and attributes to decide how a container should behave.
 * `IsVirtualContainer` reads the object's filter-container entries and takes the first whose
 * stored tag matches the requested container tag. `GetAvailableCategoriesForCreate` gathers
 * candidate categories, either from the document-types list or from the attribute's contained
 * category and its children, then keeps the non-abstract ones. `LoadLinksContainer` merges objects
 * found through the attribute's link restriction with the references stored on the object, and
 * opens a detached container over them. The helpers share no state.
 */
using System.Linq;
using System.Threading;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType.Field;
using ObjectTags = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using VirtualContainersSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    public class ObjectContainerHelper
    {
        public static bool IsVirtualContainer(IObjectHolder objectHolder, DS.TPropertyTag containerTag, out bool objectCreationAllowed, out bool searchInAllBase, out DS.OID[] sourcesIDs)
        {
            // The out values are set before any early return, so a false result still leaves
            // creation allowed, no whole-base search and no sources.
            objectCreationAllowed = true;
            searchInAllBase = false;
            sourcesIDs = null;

            if (objectHolder == null)
                return false;
            // Всстречаются такие объекты, как "Тип реквизита", производный от СУБЪЕКТА. Для них недоступно это свойство, хотя подтипом они не являются.
            IObjectPropertyHolder filter = objectHolder[VirtualContainersSchema.FilterContainer];
            if (filter == null || filter.Exists == false)
                return false;

            DS.OID[] objectsIds = filter.OIDs;

            // grab all values
            DS.TPropertyTag[] tags = new DS.TPropertyTag[] { VirtualContainersSchema.FilterEnableCreation, VirtualContainersSchema.FilterContainerTag, VirtualContainersSchema.FilterSourcesToNotProcessChildren };
            // Each inner array follows the order of `tags`: index 0 is the enable-creation flag, 1
            // the container tag and 2 the sources list.
            IPropertyValueHolder[][] propertyValuesArray = objectHolder.Session.GetObjectsProperties(objectsIds, tags);
            if (propertyValuesArray == null)
                return false;

            foreach (IPropertyValueHolder[] propertyValues in propertyValuesArray)
            {
                IPropertyValueHolder tagPropertyValue = propertyValues[1];
                if (tagPropertyValue.Exists == true)
                {
                    // The container tag is stored as an int32 and is turned back into a property
                    // tag for comparison.
                    DS.TPropertyTag currentContainerTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(tagPropertyValue.Property.GetlVal());

                    // Only the first filter entry with a matching tag is used; if none match, the
                    // method returns false with the defaults.
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                        containerTag,
                        currentContainerTag))
                    {
                        IPropertyValueHolder enableCreationPropertyValue = propertyValues[0];
                        // Creation is disallowed when the flag is absent as well as when it is
                        // false.
                        if ((enableCreationPropertyValue.Exists == false) || (enableCreationPropertyValue.Property.GetbVal() == false))
                            objectCreationAllowed = false;

                        IPropertyValueHolder sourcesPropertyValue = propertyValues[2];
                        if(sourcesPropertyValue.Exists == true)
                        {
                            sourcesIDs = sourcesPropertyValue.Property.GetMVoidVal();
                        }

                        // With no sources property, the search covers the whole base and
                        // `sourcesIDs` stays null; with sources, the search is limited to them.
                        searchInAllBase = !sourcesPropertyValue.Exists;
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsContainerByObjectReferences(IAttributeDescriptionHolder containerAttribute)
        {
            if(containerAttribute == null)
                return false;

            // Only these four attribute formats count as reference-based containers; a null
            // attribute is never one.
            return (containerAttribute.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference || containerAttribute.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferences
                || containerAttribute.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferencesSingleLine || containerAttribute.Format == ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.LinkedDocumentsSingleLine);
        }

        public static DS.OID[] GetAvailableCategoriesForCreate(IObjectHolder objectHolder, IObjectHolder dictionaryHolder, IAttributeDescriptionHolder containerAttribute)
        {
            // Reference-based attributes need the dictionary holder, and other attributes need the
            // object holder. Either way a null attribute returns null.
            if (IsContainerByObjectReferences(containerAttribute))
            {
                if ((dictionaryHolder == null) || (containerAttribute == null))
                    return null;
            }
            else
            {
                if ((objectHolder == null) || (containerAttribute == null))
                    return null;
            }

            DS.OID[] resultCategories = null;

            // get categories id
            System.Collections.Generic.List<DS.OID> containerCategories = new System.Collections.Generic.List<DS.OID>();
            IObjectPropertyHolder documentTypes = null;

            // When a dictionary holder is given, its document-types list takes precedence over the
            // object's own.
            if (dictionaryHolder == null)
                documentTypes = objectHolder[ObjectTags.DocumentTypesAvailableToCreate.Tag];
            else
                documentTypes = dictionaryHolder[ObjectTags.DocumentTypesAvailableToCreate.Tag];
            // The document-types list is used only for the Documents attribute and only when the
            // property exists; otherwise the contained category is used.
            if ((documentTypes != null) &&
                (documentTypes.Exists == true) &&
                (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(ObjectTags.Documents.Tag, containerAttribute.Tag)))
            {
                //объект есть, и он из специального таблично атрибута.
                containerCategories.AddRange(documentTypes.OIDs);
            }
            else if (containerAttribute.ContainedCategory != null)
            {
                DS.OID categoryId = containerAttribute.ContainedCategory.Id;
                // The dictionary's session is used when no object holder was given.
                DS.OID[] childCategories = (objectHolder ?? dictionaryHolder).Session.ObjectDataCategoriesManager.GetChildCategories(categoryId, false);
                if ((childCategories != null) && (childCategories.Length > 0))
                    containerCategories.AddRange(childCategories);
                // The contained category itself is added after its children, so the list looks
                // like [child1, child2, category].
                containerCategories.Add(categoryId);
            }

            // check availability
            if (containerCategories.Count > 0)
            {
                System.Collections.Generic.List<DS.OID> availableCategories = new System.Collections.Generic.List<DS.OID>();
                // Category ids are passed in list order, so `propertyValues[i]` describes
                // `containerCategories[i]`.
                IPropertyValueHolder[][] propertyValues = (objectHolder ?? dictionaryHolder).Session.GetObjectsProperties(containerCategories.ToArray(),
                    new DS.TPropertyTag[] { CategoriesSchema.Abstract });

                for (int i = 0; i < propertyValues.Length; i++)
                {
                    // A category without an Abstract value is treated as non-abstract. For
                    // example, [C1, C2, P] with only C2 abstract gives [C1, P].
                    if ((propertyValues[i][0].Exists == false) ||
                        (propertyValues[i][0].Property.GetbVal() == false))
                        availableCategories.Add(containerCategories[i]);
                }

                // When nothing is available, the result stays null rather than an empty array.
                if (availableCategories.Count != 0)
                {
                    resultCategories = availableCategories.ToArray();
                }
            }
            return resultCategories;
        }

        public static IObjectContainer LoadLinksContainer(IObjectHolder objectHolder, IAttributeDescriptionHolder ContainerAttribute)
        {
            // создаем контейнер связей
            System.Collections.Generic.HashSet<DS.OID> _OidList = new System.Collections.Generic.HashSet<DS.OID>();
            // The attribute object is opened only to read its link information and is disposed at
            // the end of this block.
            using (IObjectHolder attrHolder = ContainerAttribute.OpenObject())
            {
                // сначала "ищем" родителей, массы им присутствующие. так как система не успевает их обновить
                LinkInformations linkInfo = LinkInformations.LoadFromObject(attrHolder);
                if (linkInfo != null)
                {
                    // к обычному объекту ничего не добавится
                    DS.TableRestriction? columnRestriction = linkInfo.GetTableRestriction(objectHolder);
                    if (columnRestriction.HasValue == true)
                    {
                        // No containers are given, so only the column restriction built from the
                        // link information selects the objects.
                        DS.OID[] linkedParents = objectHolder.Session.ObjectDataManager.GetObjectsInContainers(null, columnRestriction.Value, default(DS.SortOrderSet));

                        // The dictionary compares OIDs with the converter's equality comparer, so
                        // the removal below matches the object's own id by that comparer.
                        var linkedParentsHash = new System.Collections.Generic.Dictionary<DS.OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        Sets.FillDictionary(linkedParentsHash, linkedParents);
                        // The current object is removed so it does not appear among its own linked
                        // parents.
                        Sets.SubtractInto(linkedParentsHash, new DS.OID[] { objectHolder.Id });
                        if (linkedParentsHash.Count > 0)
                        {
                            foreach (System.Collections.Generic.KeyValuePair<DS.OID, object> pair in linkedParentsHash)
                            {
                                _OidList.Add(pair.Key);
                            }
                        }

                    }
                }
            }
            // даем время на операцию
            Thread.Sleep(10);

            // получем связи, расположенные в контейнере. если они там есть, то нужно их добавить в контейнер.
            IObjectPropertyHolder resultOids = objectHolder[ContainerAttribute.Tag];
            // References stored on the object under the container attribute are added to the
            // parents found above.
            if (resultOids.Exists == true)
            {
                DS.OID[] containerLinkedObjectIds = resultOids.OIDs;
                if (containerLinkedObjectIds.Length > 0)
                {
                    for (int i = 0; i < containerLinkedObjectIds.Length; i++)
                    {
                        _OidList.Add(containerLinkedObjectIds[i]);
                    }
                }
            }

            // When neither source yields an OID, null is returned and no container is opened.
            if (_OidList.Count == 0)
                return null;

            // The merged set is opened as a detached container through the session.
            return objectHolder.Session.OpenDetachedObjectsContainer(_OidList.ToArray<DS.OID>());
        }
    }
}
