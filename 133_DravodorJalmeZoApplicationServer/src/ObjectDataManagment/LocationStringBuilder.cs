/*
 * Builds path-like location strings by walking up the parent containers of objects, one level per
 * recursive call. Each call looks up every object's parent and reads that parent's category
 * schema, cached across calls, to choose which container attributes count. It then asks the data
 * manager which of those containers hold the object and prepends "/tag/oid" to the caller's
 * StringBuilder, whose references are shared by every level. The parents become the objects of the
 * next call. All levels share processedOIDs, so no object is walked twice.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment {
  internal class LocationStringBuilder : IDisposable{
    /// <summary>
    /// Ссылка на объект управления данными.
    /// </summary>
    private IObjectDataManager _ObjectDataManager;
    /// <summary>
    /// Category descriptions keyed by category OID. The cache lives until Dispose, so repeated
    /// levels and calls reuse schemas that were already fetched.
    /// </summary>
    private Dictionary<DS.OID, CategoryDescription> _CategoriesCache = new Dictionary<DS.OID, CategoryDescription>(OID.EqualityComparer.Instance);
    public LocationStringBuilder(IObjectDataManager objectDataManager) {
      if (objectDataManager == null)
        throw new ArgumentNullException("objectDataManager");
      _ObjectDataManager = objectDataManager;
    }
    /// <summary>
    /// Метод, для заполнения кеша категорий на основе OID'ов входящих объектов.
    /// </summary>
    /// <param name="objectOIDs"></param>
    private CategoryDescription[] _GetObjectsCategoryDesc(DS.OID[] objectOIDs) {
      Categories.IManager categoriesManager = _ObjectDataManager.CategoriesManager;
      // Finds the category of each given object; the caller passes parent OIDs, so these are the
      // parents' categories.
      DS.OID[] objectCategories = categoriesManager.GetObjectsCategory(objectOIDs);
      List<DS.OID> notCachedCategory = new List<DS.OID>(objectCategories.Length);
      for (int i = 0; i < objectCategories.Length; i++) {
        // An object with no category is treated as having the base object category, so it still
        // gets a schema lookup.
        if (OID.IsEmptyOrUnspecified(objectCategories[i]))
          objectCategories[i] = Categories.Schema.Categories.CategoryObjectOID;
        if (!_CategoriesCache.ContainsKey(objectCategories[i]))
          notCachedCategory.Add(objectCategories[i]);
      }
      // All missing categories are fetched in one call and then stored. A category that is
      // requested twice in the same batch is stored once because the cache is written by key.
      if (notCachedCategory.Count != 0) {
        CategoryDescription[] notCachedCat = categoriesManager.GetCategoryDescriptions(notCachedCategory.ToArray(),
          CategoryDescription.Fields.None, AttributeDescription.Fields.Tag, true);
        for (int i = 0; i < notCachedCat.Length; i++) {
          _CategoriesCache[notCachedCat[i].CategoryOID] = notCachedCat[i];
        }
      }
      CategoryDescription[] cachedCategoryForObject = new CategoryDescription[objectCategories.Length];
      for (int i = 0; i < objectCategories.Length; i++) {
        // The result is aligned with the input. An entry whose category did not come back is left
        // at its default, and the caller skips it by its empty category OID.
        _CategoriesCache.TryGetValue(objectCategories[i], out cachedCategoryForObject[i]);
      }
      // Сформировать результат:
      return cachedCategoryForObject;
    }
    /// <summary>
    /// Метод строит строки расположения объектов по иерархии их родительских контейнеров.
    /// </summary>
    /// <param name="objectOIDs">OID объектов, для которых строится путь по иерархическим контейнерам.</param>
    /// <param name="locationStringDetection">Массив, описывающий, по каким атрибутам схемы категории родителя
    ///  (контейнерам множества объектов, контейнерам одного объекта или всем контейнерам) строится строка.</param>
    /// <param name="locationStringResult">Строки результата; если путь построить нельзя, элемент обнуляется.</param>
    /// <param name="processedOIDs">Уже обработанные объекты.</param>
    public void BuildObjectLocationStrings(DS.OID[] objectOIDs, 
      LocationStringDetection[] locationStringDetection, 
      System.Text.StringBuilder[] locationStringResult,
      Dictionary<DS.OID, object> processedOIDs) {

      // A null or empty input ends the recursion without touching any string.
      if (objectOIDs == null || objectOIDs.Length == 0 )
        return;

      List<LocationStringDetection> refineDetection = new List<LocationStringDetection>();
      List<DS.OID> objectOIDsList = new List<DS.OID>(objectOIDs.Length);
      List<StringBuilder> locationStringResultList = new List<StringBuilder>(objectOIDs.Length);

      for (int i = 0; i < objectOIDs.Length; i++) {
        // An object that was already walked is skipped, which stops cycles. If two objects share a
        // parent, that parent appears twice at the next level, and only the first occurrence is
        // walked further.
        if (processedOIDs.ContainsKey(objectOIDs[i])) continue;
        // An empty or unspecified OID ends the walk. Its text is prepended without a slash, and it
        // is not recorded as processed.
        if (OID.IsEmptyOrUnspecified(objectOIDs[i])) {
          if (locationStringResult[i] != null)
            locationStringResult[i].Insert(0, String.Format("{0}", OID.ToString(objectOIDs[i])));
          continue;
        }
        // processedOIDs is used as a set, so only its keys matter.
        processedOIDs[objectOIDs[i]] = null;
        refineDetection.Add(locationStringDetection[i]);
        objectOIDsList.Add(objectOIDs[i]);
        locationStringResultList.Add(locationStringResult[i]);
      }

      if (objectOIDsList.Count == 0)
        return;
      objectOIDs = objectOIDsList.ToArray();
      locationStringDetection = refineDetection.ToArray();
      locationStringResult = locationStringResultList.ToArray();

      // The parents, indexed like objectOIDs, become the objects of the next level.
      DS.OID[] destOIDs = _ObjectDataManager.AccessControlManager.GetParents(objectOIDs);

      // Получить схемы категории для каждого объекта:
      CategoryDescription[] objectsCategoryDesc = _GetObjectsCategoryDesc(destOIDs);

      // Holds the union of the qualifying container tags from every parent schema in this call. A
      // tag found in one parent's schema is therefore matched for all objects in the call.
      Dictionary<DS.TPropertyTag, object> destTypeOfPartOf = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
      for (int i = 0; i < objectsCategoryDesc.Length; i++) {
        if (OID.IsEmptyOrUnspecified(objectsCategoryDesc[i].CategoryOID)) continue;
        AttributeDescription[] attributeDescriptions = null;
        // The detection mode picks multi-object containers, single-object containers or all
        // containers from the parent's schema. Any other value leaves attributeDescriptions null,
        // and that object adds no tags.
        switch (locationStringDetection[i]) {
          case LocationStringDetection.DetectByMultiContainers:
            attributeDescriptions = objectsCategoryDesc[i].MultiContainerAttributes;
            break;
          case LocationStringDetection.DetectBySingleContainers:
            attributeDescriptions = objectsCategoryDesc[i].SingleContainerAttributes;
            break;
          case LocationStringDetection.DetectByAllContainers:
            attributeDescriptions = objectsCategoryDesc[i].ContainerAttributes;
            break;
        }
        if (attributeDescriptions == null) continue;
        for (int j = 0; j < attributeDescriptions.Length; j++) {
          destTypeOfPartOf[attributeDescriptions[j].Tag] = null;
        }
      }

      // If no schema supplied any container tag, no object can be placed, so the level ends
      // without recursing.
      if (destTypeOfPartOf.Count == 0) {
        for (var i = 0; i < locationStringResult.Length; i++) {
          locationStringResult[i] = null;
        }
        return;
      }

      // Asks, for each object, which of the collected container tags hold it. The loop below reads
      // parentSets[i] alongside objectOIDs[i] and destOIDs[i].
      var parentSets = _ObjectDataManager.GetParents(objectOIDs, Dravodor.TemplateLibrary.Sets.GetKeyArray(destTypeOfPartOf), true);
      // В цикле выполнить формирование строки, и определить необходимость рекурсивного вызова для детализации:
      refineDetection.Clear();
      objectOIDsList.Clear();
      locationStringResultList.Clear();

      for (int i = 0; i < parentSets.Length; i++) {
        // Если объект находится в одном из найденных контейнеров, то добавим этот контейнер в начало строки
        if (parentSets[i].Children == null || parentSets[i].Children.Length == 0) continue;
        // A string that was nulled at an earlier step is not extended.
        if (locationStringResult[i] == null) continue;
        bool isDone = false;
        for (int j = 0; j < parentSets[i].Children.Length; j++) {
          if (destTypeOfPartOf.ContainsKey(parentSets[i].Children[j].ContainerTag)) {
            // The first matching container is used. For object A held in container T of parent P,
            // which is itself held in container U of Q, this level gives "/T/A" and the next gives
            // "/U/P/T/A".
            locationStringResult[i].Insert(0, String.Format("/{0}/{1}",
              PropertyTag.ToString(parentSets[i].Children[j].ContainerTag), OID.ToString(objectOIDs[i])));
            isDone = true;
            // The same StringBuilder moves up to the parent, so the next level prepends to the
            // text built here.
            objectOIDsList.Add(destOIDs[i]);
            locationStringResultList.Add(locationStringResult[i]);
            refineDetection.Add(locationStringDetection[i]);
            break;
          }
        }
        // If no container matched, the result is set to null.
        if (!isDone) locationStringResult[i] = null;
      }
      // Recursion continues only for objects placed in a container at this level.
      if(objectOIDsList.Count != 0)
        BuildObjectLocationStrings(objectOIDsList.ToArray(), refineDetection.ToArray(), 
          locationStringResultList.ToArray(), processedOIDs);
    }


    /// <summary>
    /// Drops the category cache and the manager reference.
    /// </summary>
    public void Dispose() {
      _CategoriesCache.Clear();
      _CategoriesCache = null;
      _ObjectDataManager = null;
    }
  }
}
