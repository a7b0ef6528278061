using System;
using System.Collections.Generic;
using System.Linq;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;

using OID = DS.OID;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.AttributeTreeView
{
  /// <summary>
  /// Загрузчик атрибутов
  /// </summary>
  internal class AttributesLoader
  {
    /// <summary>
    ///  Категории, для которых не выполняется загрузка унаследованных атрибутов
    /// </summary>
    private static Dictionary<OID, Object> _ForbiddenInherLoadCategories =
        new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance) 
        { 
          { Schema.Categories.CategoryObjectOID, null } 
        };

    private IJalmeZoSession _Session;
    private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;

    /// <summary>
    /// Создает загрузчик атрибутов.
    /// </summary>
    /// <param name="session">Сессия клиентского приложения</param>
    public AttributesLoader(IJalmeZoSession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");

      _Session = session;
      // The categories manager is read once here; child OIDs come from it while their descriptions
      // come from the session's own manager.
      _CategoriesManager = _Session.ObjectDataManager.CategoriesManager;
    }//AttributesLoader

    public void GetAttributes(
      ICategoryDescriptionHolder category,
      Boolean showHiddenAttributes,
      Boolean loadFromInheritedCategories,
      out IAttributeDescriptionHolder[] resultAttributes,
      out ICategoryDescriptionHolder[] resultAttributesParentCategories)
    {
      if (category == null)
        throw new ArgumentNullException("category");

      // Both outputs stay null, not empty, when no attribute survives filtering; callers must
      // check for null.
      resultAttributes = null;
      resultAttributesParentCategories = null;

      /* Если для категории не выполняется загрузка унаследованных атрибутов
       * - подменяем значение параметра loadFromInheritedCategories */
      if (_ForbiddenInherLoadCategories.ContainsKey(category.Id))
        loadFromInheritedCategories = false;


      // Stays null when inherited loading is off or no children are found; the single-category
      // array is built after this block.
      ICategoryDescriptionHolder[] resultAttributeCategories = null;

      //Загружаем дочерние категории
      if (loadFromInheritedCategories)
      {
        OID categoryId = category.Id;

        /* Сервер не содержит иерархию категорий, но дочерние категории можно получить 
        * с помощью категорийного менеджера сервера */
        OID[] childCategoryIds = _CategoriesManager.GetChildCategories(categoryId, false);

        ICategoryDescriptionHolder[] childcategories = null;

        if (childCategoryIds != null && childCategoryIds.Length != 0)
        {
          childcategories = _Session.CategoriesManager.GetCategories(childCategoryIds);
        }//if childCategoryIds


        if (childcategories != null && childcategories.Length != 0)
        {
          // Slot 0 holds the requested category itself, followed by its children in the order the
          // server returned them.
          resultAttributeCategories = new ICategoryDescriptionHolder[childcategories.Length + 1];

          resultAttributeCategories[0] = category;
        
          for (int i = 0; i < childcategories.Length; i++)
            resultAttributeCategories[i + 1] = childcategories[i];
        }//if childcategories
      }//if loadFromInheritedCategories

      // Если дочерние категории отсутствуют - используем только данную категорию
      if (resultAttributeCategories == null)
        resultAttributeCategories = new ICategoryDescriptionHolder[] { category };


      // Для избежания дублирования атрибутов, собираем атрибуты в хэш-таблицу
      // по ключу TPropertyTag, т.к. он присутствует в каждом атрибуте
      HashSet<TPropertyTag> usedSet = 
        new HashSet<TPropertyTag>(PropertyTag.EqualityComparer.Instance);

      // Временные хранилища отобранных атрибутов и категорий-владельцем атрибута соответственно
      List<ICategoryDescriptionHolder> tempCategoriesList = new List<ICategoryDescriptionHolder>();
      List<IAttributeDescriptionHolder> tempAttributesList = new List<IAttributeDescriptionHolder>();

      // Перебираем все категории, начиная с данной
      for (int i = 0; i < resultAttributeCategories.Length; i++)
      {
        ICategoryDescriptionHolder eachCategory = resultAttributeCategories[i];

        // Null entries can come back from the description lookup and are skipped rather than
        // failing the whole load.
        if (eachCategory == null)
          continue;

        IAttributeDescriptionHolder[] eachCategoryAttributes = eachCategory.Attributes;

        if (eachCategoryAttributes == null || eachCategoryAttributes.Length == 0)
          continue;

        // Если атрибуты не фильтруются по свойству AttributeHidden - 
        // просто добавляем все атрибуты в выходные параметры
        if (showHiddenAttributes)
        {
          for (int ia = 0; ia < eachCategoryAttributes.Length; ia++)
          {
            IAttributeDescriptionHolder eachCategoryAttribute = eachCategoryAttributes[ia];

            if (eachCategoryAttribute == null)
              continue;

            if (!usedSet.Contains(eachCategoryAttribute.Tag))
            {
              tempAttributesList.Add(eachCategoryAttribute);
              tempCategoriesList.Add(eachCategory);

              usedSet.Add(eachCategoryAttribute.Tag);
            }//if !usedSet.Contain
          }//for eachCategoryAttributes
        }//if showHiddenAttributes
        else
        {
          /* Если атрибуты фильтруются по свойству AttributeHidden
          * - для каждого атрибута категории загружаем значение свойства
          * и если оно установленно в true - не добавляем атрибут в результат */

          eachCategoryAttributes = eachCategoryAttributes.Where(a => a != null).ToArray();

          OID[] eachCategoryAttributeOids =
            eachCategoryAttributes.Select(a => a.AttributeDescription.AttributeOID)
            .ToArray();

          IPropertyValueHolder[][] allAttributesHiddenProperties =
            _Session.GetObjectsProperties(
            eachCategoryAttributeOids,
            new TPropertyTag[] { Schema.PropertyTags.Hidden });

          // The hidden lookup is skipped entirely when it returns nothing, so then this category
          // contributes no attributes at all, not even visible ones.
          if (allAttributesHiddenProperties != null &&
            allAttributesHiddenProperties.Length != 0)
          {
            for (int eachAttributeIndex = 0;
                eachAttributeIndex < eachCategoryAttributeOids.Length;
                eachAttributeIndex++)
            {
              // The outer result is indexed in step with the attribute OIDs, one row per requested
              // attribute; only the Hidden tag was requested, so element 0 is that property.
              IPropertyValueHolder[] attributeHiddenProperties =
                allAttributesHiddenProperties[eachAttributeIndex];

              // A null row drops the attribute, since the add below only runs inside this branch.
              if (attributeHiddenProperties != null)
              {
                // A missing Hidden property counts as visible; only an existing true value
                // excludes the attribute.
                if (attributeHiddenProperties[0].Exists)
                {
                  if (attributeHiddenProperties[0].Property.GetbVal())
                    continue;
                }

                IAttributeDescriptionHolder attributeDescriptionHolder = 
                  eachCategoryAttributes[eachAttributeIndex];

                // Categories are walked with the requested one first, so on a duplicate tag the
                // requested category's attribute wins over a child's copy.
                if (!usedSet.Contains(attributeDescriptionHolder.Tag))
                {
                  tempAttributesList.Add(attributeDescriptionHolder);
                  // Both lists grow together, so index i of the attribute array always pairs with
                  // its owning category at index i.
                  tempCategoriesList.Add(eachCategory);
                  
                  usedSet.Add(attributeDescriptionHolder.Tag);
                }//if !usedSet.Contains
              }
            }//for int eachAttribute
          }//if allAttributesHiddenProperties
        }//else if showHiddenAttributes
      }//for Each category

      // Only here are the outputs assigned, so they are either both null or two arrays of equal
      // length.
      if (tempAttributesList.Count > 0)
      {
        resultAttributes = tempAttributesList.ToArray();
        resultAttributesParentCategories = tempCategoriesList.ToArray();
      }
    }//GetAttributes
  }//class AttributesLoader
}//namespace
