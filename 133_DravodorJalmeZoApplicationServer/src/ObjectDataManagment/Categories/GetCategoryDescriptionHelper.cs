/*
 * Builds category descriptions in bulk from raw object properties. The constructor removes
 * duplicate OIDs and reads the requested categories. When parent categories are included, it also
 * reads every ancestor reachable through their parent lists, recursively. It collects the OIDs of
 * all attributes those categories list and then reads the attributes in one batch, storing
 * everything in in-memory maps keyed by OID. GetDescriptions only reads those maps: it copies each
 * category and attaches its own named attributes. If parents are included, it also adds the
 * inheritable attributes of its ancestors that are not already shadowed by name or ID.
 */
using System;
using System.Collections.Generic;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.TemplateLibrary;
using P = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
  class GetCategoryDescriptionHelper
  {
    readonly IObjectDataManager _ObjectsProvider;
    readonly IUserConnection _UserConnection;
    readonly OID[] _CategoryOIDs;
    readonly CategoryDescription.Fields _CategoryFieldsMask;
    readonly AttributeDescription.Fields _AttributeFieldsMask;
    readonly bool _IncludeParentCategories;

    /// <summary>
    /// Set of every category OID loaded or queued so far, with unused values. It is built lazily
    /// from _CategoryOIDs on first access, so it must first be read while _CategoryOIDs still holds
    /// the caller's raw array. Later it also receives ancestor OIDs, which stops the recursive
    /// loading from revisiting them.
    /// </summary>
    private Dictionary<OID, object> _CategoryOIDsSet;
    private Dictionary<OID, object> CategoryOIDsSet
    {
      get
      {
        if (_CategoryOIDsSet == null)
        {
          _CategoryOIDsSet = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
          foreach (OID cid in _CategoryOIDs)
            _CategoryOIDsSet[cid] = null;
        }
        return _CategoryOIDsSet;
      }
    }

    /// <summary>
    /// Descriptions of every loaded category, ancestors included, keyed by category OID.
    /// </summary>
    readonly Dictionary<OID, CategoryDescription> _CategoryDescriptions =
      new Dictionary<OID, CategoryDescription>(Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Attribute descriptions created while reading categories and completed by
    /// _LoadAttributeDescriptions. If two categories list the same attribute OID, the entry made
    /// last replaces the earlier one, so its ParentCategoryOID names the later category.
    /// </summary>
    readonly Dictionary<OID, AttributeDescription> _AttributeDescriptions =
      new Dictionary<OID, AttributeDescription>(Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Direct parents of each category that returned a ParentCategories value; the inner
    /// dictionaries serve as sets.
    /// </summary>
    readonly Dictionary<OID, Dictionary<OID, object>> _CategoryToParentCategories =
      new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Direct attribute OIDs of each category that returned an AttributesContainer value, also kept
    /// as sets.
    /// </summary>
    readonly Dictionary<OID, Dictionary<OID, object>> _CategoryToAttributes =
      new Dictionary<OID, Dictionary<OID, object>>(Converters.OID.EqualityComparer.Instance);

    public GetCategoryDescriptionHelper(IUserConnection userConnection, IObjectDataManager obj,
      OID[] categoryOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories)
    {
      if (userConnection == null)
        throw new ArgumentNullException("userConnection");
      _UserConnection = userConnection;
      if (obj == null)
        throw new ArgumentNullException("obj");
      _ObjectsProvider = obj;
      // The raw array is stored first because the CategoryOIDsSet getter builds the set from it.
      // The field is then replaced by the set's keys, which drops duplicates. The getter iterates
      // the array, so categoryOIDs must not be null.
      _CategoryOIDs = categoryOIDs;
      _CategoryOIDs = Sets.GetKeyArray(CategoryOIDsSet);
      _CategoryFieldsMask = fieldsMask;
      _AttributeFieldsMask = attributeFieldsMask;
      _IncludeParentCategories = includeParentCategories;
      // _LoadCategoryDescriptions fills this with the attribute OIDs of every category it reads,
      // so attributes are loaded only after all categories, ancestors included, have been read.
      Dictionary<OID, object> attributeOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

        _LoadCategoryDescriptions(_CategoryOIDs, _CategoryFieldsMask, attributeOIDs);
        _LoadAttributeDescriptions(Sets.GetKeyArray(attributeOIDs));
    }

    /// <summary>
    /// Result is parallel to categoryOIDs, which may hold duplicates or OIDs never loaded. An OID
    /// that was not loaded, or a category without a UniqueName, yields a placeholder whose
    /// CategoryOID is UserPropertyTag.DefaultUserOID.
    /// </summary>
    public CategoryDescription[] GetDescriptions(OID[] categoryOIDs)
    {
      CategoryDescription[] result = new CategoryDescription[categoryOIDs.Length];
      for (int i = 0; i < categoryOIDs.Length; i++)
      {
        CategoryDescription coreDescription;
        if (!_CategoryDescriptions.TryGetValue(categoryOIDs[i], out coreDescription))
          result[i] = new CategoryDescription() { CategoryOID = UserPropertyTag.DefaultUserOID };
        else
          if (String.IsNullOrEmpty(coreDescription.Name))
            result[i] = new CategoryDescription() { CategoryOID = UserPropertyTag.DefaultUserOID };
          else
          {
            // A new description is built from the stored one. Attributes is always assigned below,
            // and ParentCategoryOIDs too when parents are included.
            result[i] = new CategoryDescription(coreDescription);
            List<AttributeDescription> coreCategoryAttributes = new List<AttributeDescription>();
            Dictionary<OID, object> catToAtt;
            // Names and tag IDs of attributes already attached, which let a closer category's
            // attribute shadow an ancestor's with the same name or ID; they are filled only when
            // parents are included.
            Dictionary<string, object> closeAttributesUniqueNames = new Dictionary<string, object>();
            Dictionary<short, object> closeAttributesIds = new Dictionary<short, object>();
            if (_CategoryToAttributes.TryGetValue(categoryOIDs[i], out catToAtt))
            {
              foreach (KeyValuePair<OID, object> att in catToAtt)
              {
                AttributeDescription coreAttDesc;
                if (_AttributeDescriptions.TryGetValue(att.Key, out coreAttDesc))
                {
                  // Attributes whose UniqueName was not read keep a null Name and are left out.
                  if (coreAttDesc.Name != null)
                  {
                    coreCategoryAttributes.Add(coreAttDesc);
                    if (_IncludeParentCategories)
                    {
                      closeAttributesUniqueNames[coreAttDesc.Name] = null;
                      closeAttributesIds[coreAttDesc.Tag.Id] = null;
                    }
                  }
                }
              }
            }
            if (_IncludeParentCategories)
            {
              // Shared across the whole ancestor walk for this category, so a parent reached by
              // several paths, or through a cycle, is visited once.
              Dictionary<OID, object> processedOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
              // Example: C lists its own attribute x with ID 5, its parent B has inheritable x
              // with ID 7, and B's parent A has inheritable y with ID 5. B's attribute is skipped
              // by name and A's by ID, so C gets only its own x. ParentCategoryOIDs becomes {B,
              // A}: every ancestor visited, not only the direct parents.
              _LoadInheritedAttributes(coreDescription.ParentCategoryOIDs, closeAttributesUniqueNames, closeAttributesIds, coreCategoryAttributes, processedOIDs);
              result[i].ParentCategoryOIDs = Sets.GetKeyArray(processedOIDs);
            }
            result[i].Attributes = coreCategoryAttributes.ToArray();
          }
      }
      return result;
    }

    /// <summary>
    /// Depth-first walk over ancestors. For each parent not yet in processedOIDs, it marks the
    /// parent and adds its inheritable attributes unless the name or ID is already taken, then
    /// recurses into that parent's own parents. The whole ancestry of the first listed parent is
    /// handled before the next parent, so on a clash that ancestry wins.
    /// </summary>
    private void _LoadInheritedAttributes(IEnumerable<OID> parentCategoryOIDs, Dictionary<string, object> closeAttributesUniqueNames,
      Dictionary<short, object> closeAttributesIds, List<AttributeDescription> attributeDescriptions, Dictionary<OID, object> processedOIDs)
    {
      // Categories without a ParentCategories value end the walk here.
      if (parentCategoryOIDs == null)
        return;
      foreach (OID parentCategoryOID in parentCategoryOIDs)
      {
        if (!processedOIDs.ContainsKey(parentCategoryOID))
        {
          processedOIDs[parentCategoryOID] = null;
          Dictionary<OID, object> inheritedAttributes;
          if (_CategoryToAttributes.TryGetValue(parentCategoryOID, out inheritedAttributes))
          {
            foreach (KeyValuePair<OID, object> att in inheritedAttributes)
            {
              AttributeDescription iad;
              if (_AttributeDescriptions.TryGetValue(att.Key, out iad))
              {
                // Attributes not marked Inherited stay with the category that declares them.
                if (iad.Inheritable == InheritanceInfo.Inherited)
                {
                  if (!closeAttributesUniqueNames.ContainsKey(iad.Name) && !closeAttributesIds.ContainsKey(iad.Tag.Id))
                  {
                    attributeDescriptions.Add(iad);
                    closeAttributesUniqueNames[iad.Name] = null;
                    closeAttributesIds[iad.Tag.Id] = null;
                  }
                }
              }
            }
          }
          Dictionary<OID, object> inheritedParentCategories;
          // Parents whose own parents were never read end the recursion on this path.
          if (_CategoryToParentCategories.TryGetValue(parentCategoryOID, out inheritedParentCategories))
            _LoadInheritedAttributes(Sets.GetKeyArray(inheritedParentCategories), closeAttributesUniqueNames, closeAttributesIds, attributeDescriptions, processedOIDs); 
        }
      }
    }

    /// <summary>
    /// Reads attribute properties for every collected attribute in one GetProperties call.
    /// positions maps each of eleven fields to its column in the requested tag list, or to -1 when
    /// that field is not requested. UniqueName, Inheritable, PropertyId and PropertyType are always
    /// requested. Example: a mask with only DisplayName and Format gives the tags DisplayName,
    /// UniqueName, Inheritable, PropertyId, PropertyType, Format. So positions[0] is 0,
    /// positions[1] to positions[4] are 1 to 4, positions[9] is 5, and the others stay -1.
    /// </summary>
    private void _LoadAttributeDescriptions(OID[] attributeOIDs)
    {
      List<TPropertyTag> pts = new List<TPropertyTag>();
      int[] positions = new int[11];
      for (int i = 0; i < positions.Length; i++)
        positions[i] = -1;
      if ((_AttributeFieldsMask & AttributeDescription.Fields.DisplayName) != 0)
      {
        positions[0] = pts.Count;
        pts.Add(PropertyTags.DisplayName);
      }
      positions[1] = pts.Count;
      pts.Add(Categories.Schema.PropertyTags.UniqueName);
      positions[2] = pts.Count;
      pts.Add(Categories.Schema.PropertyTags.Inheritable);
      positions[3] = pts.Count;
      pts.Add(Categories.Schema.PropertyTags.PropertyId);
      positions[4] = pts.Count;
      pts.Add(Categories.Schema.PropertyTags.PropertyType);

      if ((_AttributeFieldsMask & AttributeDescription.Fields.ContainedCategoryOID) != 0)
      {
        positions[5] = pts.Count;
        pts.Add(Categories.Schema.PropertyTags.ContainedCategory);
      }
      if ((_AttributeFieldsMask & AttributeDescription.Fields.ViewCategoryOID) != 0)
      {
        positions[6] = pts.Count;
        pts.Add(Categories.Schema.PropertyTags.ViewCategory);
      }
      if ((_AttributeFieldsMask & AttributeDescription.Fields.DictionaryOID) != 0)
      {
        positions[7] = pts.Count;
        pts.Add(Categories.Schema.PropertyTags.Dictionary);
      }
      if ((_AttributeFieldsMask & AttributeDescription.Fields.Description) != 0)
      {
        positions[8] = pts.Count;
        pts.Add(PropertyTags.Description);
      }
      if ((_AttributeFieldsMask & AttributeDescription.Fields.Format) != 0)
      {
        positions[9] = pts.Count;
        pts.Add(Categories.Schema.PropertyTags.Format);
      }
      if ((_AttributeFieldsMask & AttributeDescription.Fields.AttributeCategoryOID) != 0)
      {
        positions[10] = pts.Count;
        pts.Add(PropertyTags.ObjectCategoryOID);
      }

      // Rows are read as parallel to attributeOIDs, and columns as parallel to pts.
      ObjectProperty[][] attsInfo = _ObjectsProvider.GetProperties(attributeOIDs, pts.ToArray());
      for (int i = 0; i < attsInfo.Length; i++)
      {
        AttributeDescription ad;
        if (_AttributeDescriptions.TryGetValue(attributeOIDs[i], out ad))
        {
          // In each row, a value whose tag type is ptError is skipped, leaving that field as it
          // was.
          if (positions[0] != -1)
          {
            if (attsInfo[i][positions[0]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.DisplayName = attsInfo[i][positions[0]].Value.GetstrVal();
          }
          if (positions[1] != -1)
          {
            if (attsInfo[i][positions[1]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Name = attsInfo[i][positions[1]].Value.GetwstrVal();
          }
          if (positions[2] != -1)
          {
            if (attsInfo[i][positions[2]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Inheritable = attsInfo[i][positions[2]].Value.GetbVal() ? InheritanceInfo.Inherited : InheritanceInfo.NotInherited;
          }
          if (positions[3] != -1)
          {
            // PropertyId and PropertyType go into the attribute's Tag, whose Id later drives the
            // name-or-ID shadowing in GetDescriptions.
            if (attsInfo[i][positions[3]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Tag.Id = attsInfo[i][positions[3]].Value.GetiVal();
          }
          if (positions[4] != -1)
          {
            if (attsInfo[i][positions[4]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Tag.Type = attsInfo[i][positions[4]].Value.GetiVal();
          }
          // The four OID fields are always assigned: when not requested or returned as an error,
          // they get UnspecifiedObjectOID.
          if (positions[10] != -1 && attsInfo[i][positions[10]].PropertyTag.Type != DS.ptError.ConstVal)
            ad.AttributeCategoryOID = attsInfo[i][positions[10]].Value.GetoidVal();
          else
            ad.AttributeCategoryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
          if (positions[5] != -1 && attsInfo[i][positions[5]].PropertyTag.Type != DS.ptError.ConstVal)
            ad.ContainedCategoryOID = attsInfo[i][positions[5]].Value.GetoidVal();
          else
            ad.ContainedCategoryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
          if (positions[6] != -1 && attsInfo[i][positions[6]].PropertyTag.Type != DS.ptError.ConstVal)
            ad.ViewCategoryOID = attsInfo[i][positions[6]].Value.GetoidVal();
          else
            ad.ViewCategoryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
          if (positions[7] != -1 && attsInfo[i][positions[7]].PropertyTag.Type != DS.ptError.ConstVal)
            ad.DictionaryOID = attsInfo[i][positions[7]].Value.GetoidVal();
          else
            ad.DictionaryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
          if (positions[8] != -1)
          {
            if (attsInfo[i][positions[8]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Description = attsInfo[i][positions[8]].Value.GetstrVal();
          }
          if (positions[9] != -1)
          {
            if (attsInfo[i][positions[9]].PropertyTag.Type != DS.ptError.ConstVal)
              ad.Format = attsInfo[i][positions[9]].Value.GetlVal();
          }
        }
      }
    }

    /// <summary>
    /// Reads the given categories in one GetProperties call and stores a fresh description for each
    /// in _CategoryDescriptions. It records direct parents and attributes and adds attribute OIDs
    /// to attributesToLoad. UniqueName and ParentObjectOID are always requested, and
    /// ParentCategories is requested when parents are included or asked for. Parents not yet known
    /// are then loaded by a recursive call.
    /// </summary>
    private void _LoadCategoryDescriptions(OID[] categoryOIDs, CategoryDescription.Fields categoryFieldsMask,
      Dictionary<OID, object> attributesToLoad)
    {
      List<TPropertyTag> pts = new List<TPropertyTag>();
      if ((categoryFieldsMask & CategoryDescription.Fields.Abstract) != 0)
        pts.Add(Categories.Schema.PropertyTags.Abstract);
      if ((categoryFieldsMask & CategoryDescription.Fields.CategoryCategoryOID) != 0)
        pts.Add(PropertyTags.ObjectCategoryOID);
      if ((categoryFieldsMask & CategoryDescription.Fields.DefaultCategoryContainer) != 0)
        pts.Add(Categories.Schema.PropertyTags.DefaultCategoryContainerTag);
      if ((categoryFieldsMask & CategoryDescription.Fields.Description) != 0)
        pts.Add(PropertyTags.Description);
      if ((categoryFieldsMask & CategoryDescription.Fields.DisplayAttributeOID) != 0)
        pts.Add(Categories.Schema.PropertyTags.DisplayAttribute);
      if ((categoryFieldsMask & CategoryDescription.Fields.DisplayName) != 0)
        pts.Add(PropertyTags.DisplayName);
      pts.Add(Categories.Schema.PropertyTags.UniqueName);
      if (_IncludeParentCategories || (categoryFieldsMask & CategoryDescription.Fields.ParentCategoryOIDs) != 0)
        pts.Add(Categories.Schema.PropertyTags.ParentCategories);
      // This depends on the constructor's attribute mask, not on categoryFieldsMask, so ancestors
      // read recursively still bring their attribute lists.
      if (_AttributeFieldsMask != AttributeDescription.Fields.None)
        pts.Add(Categories.Schema.PropertyTags.AttributesContainer);

      pts.Add(AccessControl.Schema.PropertyTags.ParentObjectOID);

      bool loadIcon = false;
      if ((categoryFieldsMask & CategoryDescription.Fields.Icon) != 0)
        loadIcon = true;
      Dictionary<OID, object> inheritedOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
      // Rows are read as parallel to categoryOIDs.
      ObjectProperty[][] catsInfo = _ObjectsProvider.GetProperties(categoryOIDs, pts.ToArray());
      CategoryDescription[] coreCategoryDescriptions = new CategoryDescription[catsInfo.Length];

      for (int i = 0; i < catsInfo.Length; i++)
      {
        CategoryDescription coreCategoryDescription = coreCategoryDescriptions[i] = new CategoryDescription();
        // Each OID is registered before its row is read, so it stays in the map with only
        // CategoryOID set even when its row is null.
        _CategoryDescriptions[categoryOIDs[i]] = coreCategoryDescription;
        coreCategoryDescription.CategoryOID = categoryOIDs[i];
        if (catsInfo[i] != null)
        {
          for (int k = 0; k < catsInfo[i].Length; k++)
          {
            if (catsInfo[i][k].PropertyTag.Id == AccessControl.Schema.PropertyTags.ParentObjectOID.Id) 
            {
              // If the ParentObjectOID value fails this check, either on the discriminator 3840 or
              // on being CategoriesStorageOID, CategoryOID is replaced by
              // UserPropertyTag.DefaultUserOID. The break then stops reading the rest of that row.
              if (catsInfo[i][k].Value.Discriminator != 3840 ||
                !Converters.OID.Equals(catsInfo[i][k].Value.GetoidVal(), Schema.Objects.CategoriesStorageOID))
              {
                coreCategoryDescription.CategoryOID = UserPropertyTag.DefaultUserOID;
                break;
              }
            }
            // Properties are matched by tag rather than by column, so the order in which they come
            // back does not matter here.
            if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.Abstract))
            {
              coreCategoryDescription.Abstract = catsInfo[i][k].Value.GetbVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.DisplayAttribute))
            {
              coreCategoryDescription.DisplayAttributeOID = catsInfo[i][k].Value.GetoidVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.ParentCategories))
            {
              // ParentCategoryOIDs keeps the value as returned, while olar becomes the set of
              // direct parents. Parents outside CategoryOIDsSet are queued for loading only when
              // parents are included.
              coreCategoryDescription.ParentCategoryOIDs = catsInfo[i][k].Value.GetMVoidVal();
              Dictionary<OID, object>olar = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
              foreach (OID cl in catsInfo[i][k].Value.GetMVoidVal())
              {
                if (_IncludeParentCategories && !CategoryOIDsSet.ContainsKey(cl))
                  inheritedOIDs[cl] = null;
                olar[cl] = null;
              }
              _CategoryToParentCategories[categoryOIDs[i]] = olar;
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.UniqueName))
            {
              coreCategoryDescription.Name = catsInfo[i][k].Value.GetwstrVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, PropertyTags.DisplayName))
            {
              coreCategoryDescription.DisplayName = catsInfo[i][k].Value.GetstrVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, PropertyTags.Description))
            {
              coreCategoryDescription.Description = catsInfo[i][k].Value.GetstrVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, PropertyTags.ObjectCategoryOID))
            {
              coreCategoryDescription.CategoryCategoryOID = catsInfo[i][k].Value.GetoidVal();
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.DefaultCategoryContainerTag))
            {
              coreCategoryDescription.DefaultCategoryContainer = Converters.PropertyTag.FromInt32(catsInfo[i][k].Value.GetlVal());
            }
            else if (Converters.PropertyTag.Equals(catsInfo[i][k].PropertyTag, Categories.Schema.PropertyTags.AttributesContainer))
            {
              Dictionary<OID, object> attlar = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
              foreach (OID attOID in catsInfo[i][k].Value.GetMVoidVal())
              {
                // Each attribute OID is queued and given a bare description that names this
                // category as its parent; _LoadAttributeDescriptions fills in the rest.
                attributesToLoad[attOID] = null;
                attlar[attOID] = null;
                AttributeDescription atd = new AttributeDescription() { AttributeOID = attOID, ParentCategoryOID = categoryOIDs[i] };
                _AttributeDescriptions[attOID] = atd;
              }
              _CategoryToAttributes[categoryOIDs[i]] = attlar;
            }
          }
        }
      }
      // Icons are read through the user connection under a read lock, not through
      // _ObjectsProvider, and only binary values are taken. Rows are read as parallel to
      // categoryOIDs.
      if (loadIcon)
      {
        using (TransactionLocker tl = new TransactionLocker(_UserConnection, LockType.Read))
        {
          ObjectProperty[][] icons = tl.Connection.GetObjectProperties(categoryOIDs, new UserPropertyTag[] { new UserPropertyTag(Categories.Schema.PropertyTags.Icon) });
          for (int i = 0; i < icons.Length; i++)
          {
            if (icons[i] != null && icons[i][0].Value.Discriminator == DS.ptBinary.ConstVal)
              coreCategoryDescriptions[i].Icon = icons[i][0].Value.GetbinVal();
          }
        }
      }
      // The queued ancestors join CategoryOIDsSet before the recursive call, so each level reads
      // only categories never seen before and the recursion ends even with cycles. Ancestors use
      // the ParentCategoryOIDs mask, so they carry only unique name, parents and attributes, and
      // no icon.
      if (inheritedOIDs.Count != 0)
      {
        OID[] inheritedCategoryOIDs = Sets.GetKeyArray(inheritedOIDs);
        Sets.FillDictionary<OID, object>(CategoryOIDsSet, inheritedCategoryOIDs);
        _LoadCategoryDescriptions(inheritedCategoryOIDs, CategoryDescription.Fields.ParentCategoryOIDs, attributesToLoad);
      }
    }
  }
}
