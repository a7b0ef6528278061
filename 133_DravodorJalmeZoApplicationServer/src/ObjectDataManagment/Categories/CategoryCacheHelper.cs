/*
 * Fetches category descriptions in one batch for the positions a caller has registered. The caller
 * passes an OID array to the constructor and registers positions in it with
 * AddCategoryIndexToLoad. Load then reads just those categories through an internal administrative
 * session under a read lock. It writes each one into the caller's result array at the same
 * position, trimmed to the given field masks. It also hands the full description and each of its
 * attributes to the categories controller for caching. The list of positions is never cleared, so
 * a second Load call fetches every registered position again.
 */
using System;
using System.Collections.Generic;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using P = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
  class CategoryCacheHelper
  {
    /// <summary>
    /// Positions into _CategoryOIDs, and equally into the result array given to Load; duplicates
    /// are not filtered out.
    /// </summary>
    readonly List<int> _CategoryIndecesToLoad;
    readonly OID[] _CategoryOIDs;
    readonly ICategoriesController _CategoriesController;
    readonly Dravodor.JalmeZo.ApplicationServer.ISessionFactory _SessionFactory;

    public CategoryCacheHelper(OID[] categoryOIDs, ICategoriesController categoriesController, Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory)
    {
      if (sessionFactory == null)
        throw new ArgumentNullException("sessionFactory");
      _SessionFactory = sessionFactory;
      if (categoriesController == null)
        throw new ArgumentNullException("categoriesController");
      _CategoriesController = categoriesController;
      _CategoryOIDs = categoryOIDs;
      // categoryOIDs is dereferenced here, so it must not be null; its length only sets the
      // starting capacity of the position list.
      _CategoryIndecesToLoad = new List<int>(_CategoryOIDs.Length);
    }
    /// <summary>
    /// The index must be valid both for the constructor's OID array and for the result array later
    /// passed to Load, or Load throws an index exception.
    /// </summary>
    public void AddCategoryIndexToLoad(int i)
    {
      _CategoryIndecesToLoad.Add(i);
    }

    internal void Load(bool includeParentCategories, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, CategoryDescription[] result)
    {
      // With nothing registered, no session is opened and result is left untouched.
      if (_CategoryIndecesToLoad.Count != 0)
      {
        OID[] oids = new OID[_CategoryIndecesToLoad.Count];
        CategoryDescription[] descriptions;
        for (int i = 0; i < _CategoryIndecesToLoad.Count; i++)
        {
          oids[i] = _CategoryOIDs[_CategoryIndecesToLoad[i]];
        }
        using (ISession s = _SessionFactory.CreateInternalAdministrativeSession())
        {
          ICategoriesManagerInternal catMgr = (ICategoriesManagerInternal)s.ObjectDataManager.CategoriesManager;
          using (TransactionLocker tl = new TransactionLocker(catMgr.CategoriesManagerInternalConnection, LockType.Read))
          {
            // Every field is fetched regardless of the masks, so the description handed to the
            // cache is complete; the masks only shape what is written into result.
            descriptions = catMgr.ReallyGetCategoryDescriptions(oids, CategoryDescription.Fields.All, AttributeDescription.Fields.All, includeParentCategories);
          }
        }
        for (int i = 0; i < _CategoryIndecesToLoad.Count; i++)
        {
          // descriptions[i] is read as belonging to oids[i], which came from position
          // _CategoryIndecesToLoad[i], so the same index maps it back into result.
          CategoryDescription description = descriptions[i];
          int resultIndex = _CategoryIndecesToLoad[i];
          // A category that came back null gets an empty description in its slot, and nothing is
          // cached for it.
          if (description == null)
            result[resultIndex] = new CategoryDescription();
          else
          {
            result[resultIndex] = description.ApplyFieldMask(fieldsMask, attributeFieldsMask);
            _CategoriesController.StoreCategoryDescriptionInCache(includeParentCategories, description);
            if (description.Attributes != null)
              foreach (AttributeDescription ad in description.Attributes)
                _CategoriesController.StoreAttributeDescriptionInCache(ad);
          }
        }
      }
    }
  }
}
