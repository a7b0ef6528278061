/*
 * Maps category OIDs to icon indexes for tree nodes, each one computed through IconManager as a
 * category-container icon. The constructor fetches a fixed list of categories in one GetCategories
 * call and caches an index for every entry that has a category with a set CategoryCategoryOID. It
 * also stores the department dictionary's container icon in its own property. GetIconIndex then
 * answers from that cache under a lock and, on a miss, fetches and caches the single category.
 */
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.Favorites;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.NodeIcons
{
  internal class NodeIconsManager : INodeIconsManager
  {
    static readonly OID _CategoryFavoriteItemOID = Converters.OID.FromString("000000048869864147AF47E18EEB4A0B96315151");

    /// <summary>
    /// Categories preloaded by the constructor, which reads the GetCategories result by the same
    /// index, so the result is expected in this order.
    /// </summary>
    private static readonly OID[] _CATEGORIES_IDS = new OID[]{ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, DepartmentDictionary.Category.OID, 
      Favorites.Schema.FAVORITES_ITEM_CATEGORY_ID, SpecialExecutors.Category.ID, DepartmentHeadsDictionary.Category.ID, 
      DistributionGroup.DISTRIBUTION_GROUPS_DICTIONARY_CATEGORY_ID, GlobalAddressBook.Category.OID,
      AddrBooks.Schema.ContactPersonsDictionaryCategoryID };

    public NodeIconsManager(IJalmeZoSession session)
    {
      if (session == null)
        throw new ArgumentNullException("session");

      _Session = session;

      ICategoryDescriptionHolder[] cats = session.CategoriesManager.GetCategories(_CATEGORIES_IDS);
      // A null or empty result aborts construction with ApplicationException, while a null entry
      // inside the result only skips that category.
      if (cats == null || cats.Length == 0)
        throw new ApplicationException("GetCategories returns empty result");

      for(int i = 0; i < _CATEGORIES_IDS.Length; i++)
      {
        ICategoryDescriptionHolder catHolder = cats[i];
        
        // Entries without a holder, a category or a set CategoryCategoryOID get no cache entry
        // here and are resolved later by GetIconIndex.
        if(catHolder != null && catHolder.Category != null && catHolder.Category.CategoryCategoryOID.IsEmptyOrUnspecified() == false)
        {
          _GetIconIndex(catHolder);

          if (catHolder.Category.CategoryOID.IsEquals(DepartmentDictionary.Category.OID))
            IconIndexDepartmentsDictionaryCategoryContainer = IconManager.GetIconIndex(session, catHolder, IconManager.IconTypes.CategoryContainer);
        }
      }
    }

    private int _GetIconIndex(ICategoryDescriptionHolder cat)
    {
      int index = IconManager.GetIconIndex(_Session, cat, IconManager.IconTypes.CategoryContainer);
      
      // Overwrites any earlier index for the same category OID. The constructor calls this without
      // the lock, and GetIconIndex calls it under the lock.
      _CategoryToIndex[cat.Category.CategoryOID] = index;

      return index;
    }

    public int GetIconIndex(OID categoryID)
    {
      // The lock covers both the cache lookup and the server fetch, so concurrent misses are
      // handled one at a time.
      lock (_LockRoot)
      {
        int index;
        if (_CategoryToIndex.TryGetValue(categoryID, out index))
          return index;

        // -1 marks a category the server did not return. It is not cached, so a later call for the
        // same OID queries the server again.
        index = -1;

        ICategoryDescriptionHolder[] cats = _Session.CategoriesManager.GetCategories(new OID[] { categoryID });
        if (cats != null && cats.Length > 0 && cats[0] != null)
          index = _GetIconIndex(cats[0]);

        return index;
      }
    }

    public int IconIndexDepartmentsDictionaryCategoryContainer { get; private set; }
    private IJalmeZoSession _Session;
    private object _LockRoot = new object();
    private Dictionary<OID, int> _CategoryToIndex = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
  }
}
