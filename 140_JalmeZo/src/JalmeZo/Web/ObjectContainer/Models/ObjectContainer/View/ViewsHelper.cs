/*
 * Loads a stored view object and its ViewInformation, then works out which categories and
 * attributes the view editor should offer. Category OIDs and attributes are kept in dictionaries
 * where true means a view column uses them and false means they are only available.
 * ViewPartialFormSettings turns that state into a web form model. One SaveChanges overload writes
 * widths and sort settings from a column list into the existing view columns. The other rebuilds
 * the columns from the form model, saves them into the view object and registers the default view.
 * CreateDefaultView builds a fresh ViewInformation for a container attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DS;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.TemplateLibrary;

using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using ViewSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using SortOrder = System.Windows.Forms.SortOrder;
using FieldSettingsEx = Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View
{
  public class ViewsHelper : IDisposable
  {
		private readonly IJalmeZoSession _JalmeZoSession;
    private IObjectHolder _ViewObject;
    private ViewInformation _ViewInformation;
    /// <summary>
    /// Cache for ViewContainerAttibute; it is filled on first read and never cleared.
    /// </summary>
    private IAttributeDescriptionHolder _ViewContainerAttibute;

    private ViewPartialFormSettings _ViewPartialFormSettings;
    /// <summary>
    /// Category OID to "has a column in the view"; only true entries reach the form's
    /// CategoriesOIDs.
    /// </summary>
    public readonly Dictionary<OID, bool> CategoriesOIDsToShow = new Dictionary<OID, bool>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    /// <summary>
    /// Attribute to "used by a view column"; false entries are attributes of shown categories that
    /// no column uses yet.
    /// </summary>
    public readonly Dictionary<IAttributeDescriptionHolder, bool> LoadedAttributes2 = new Dictionary<IAttributeDescriptionHolder, bool>(AttributeDescriptionHolderEqualityComparer.Instance);
    public readonly Dictionary<IAttributeDescriptionHolder, IFieldSettings> LoadedAttributesToField = new Dictionary<IAttributeDescriptionHolder, IFieldSettings>(AttributeDescriptionHolderEqualityComparer.Instance);
    /// <summary>
    /// View columns' attributes in column order, each added once even if several columns share an
    /// attribute.
    /// </summary>
    public readonly List<IAttributeDescriptionHolder> AttributesListFromView = new List<IAttributeDescriptionHolder>();

    /// <summary>
    /// Lazily filled category lists, one per CategoryesViewListContent choice. Each one loads on
    /// first use and is reused after that.
    /// </summary>
    private readonly Dictionary<OID, object> _AllCategories = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    private readonly Dictionary<OID, object> _DocumentsAndDictionaryes = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    private readonly Dictionary<OID, object> _Dictionaryes = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
    private readonly Dictionary<OID, object> _Documents = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

    /// <summary>
    /// The content type must be set before _ReloadData, because the reload reads it to decide which
    /// extra category list to merge in.
    /// </summary>
    public ViewsHelper(IJalmeZoSession jalmeZoSession, OID viewOID, CategoryesViewListContent categoryesViewContentType = CategoryesViewListContent.Current)
    {
      _JalmeZoSession = jalmeZoSession;
      _ViewObject = _JalmeZoSession.OpenObject(viewOID);
      CategoryesViewContentType = categoryesViewContentType;
      _ReloadData();
    }

    private IAttributeDescriptionHolder ViewContainerAttibute
    {
			get
			{
				// The parent folder's Documents attribute is tried first. When it is missing, the
				// parent must itself be an attribute object, and its attribute is looked up by
				// unique name in the grandparent category.
				if (_ViewContainerAttibute != null)
					return _ViewContainerAttibute;

				_ViewContainerAttibute = _ViewObject.Parent.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
				if (_ViewContainerAttibute != null)
					return _ViewContainerAttibute;

				if(!_ViewObject.Parent.Category.IsOrInheritedFrom(Categories.CategoryAttributeOID))
					throw new Exception("Attribute view object is not in attribute");

				// If the parent has no UniqueName value, the getter returns null and leaves the
				// cache empty, so the lookup runs again on the next read.
				var holder = _ViewObject.Parent[PropertyTags.UniqueName];
				if (holder != null && holder.Exists)
				{
					if (!_ViewObject.Parent.Parent.Category.IsOrInheritedFrom(Categories.CategoryCategoryOID))
						throw new Exception("Attribete is not in category");
					// The grandparent's Id names the category. The first category returned is
					// searched for an attribute with the parent's unique name.
					ICategoryDescriptionHolder[] categoryHolder = _ViewObject.Session.CategoriesManager.GetCategories(_ViewObject.Parent.Parent.Id);
					if (categoryHolder != null && categoryHolder.Length > 0 && categoryHolder[0] != null && categoryHolder[0][holder.StringValue] != null)
						_ViewContainerAttibute = categoryHolder[0][holder.StringValue];
				}
				return _ViewContainerAttibute;
			}
    }

    private void _ReloadData()
    {

      // Only the category map and the form cache are reset; the attribute dictionaries and
      // AttributesListFromView keep their earlier entries.
      CategoriesOIDsToShow.Clear();
      _ViewPartialFormSettings = null;

      OID[] documentTypes;
      // The document types that the parent folder allows to be created are the primary source of
      // categories to show.
      using (IObjectContainer container = _ViewObject.Parent[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentTypesAvailableToCreate.Tag].OpenChildrenObjectsContainer())
      {
        documentTypes = container.GetObjectOIDs(0, false);
      }

      // With no creatable types, the container attribute's view and contained categories are
      // offered, marked false because no column uses them yet.
      if (documentTypes.Length == 0)
      {
        if (ViewContainerAttibute != null)
        {
          if (ViewContainerAttibute.ViewCategory != null)
            CategoriesOIDsToShow[ViewContainerAttibute.ViewCategory.Id] = false;
          if (ViewContainerAttibute.ContainedCategory != null)
            CategoriesOIDsToShow[ViewContainerAttibute.ContainedCategory.Id] = false;
        }
      }
      else
      {
        CategoriesOIDsToShow.FillDictionary(documentTypes);
      }


      // Each content type merges one lazily loaded category list; Current adds nothing beyond the
      // categories above.
      if(CategoryesViewContentType == CategoryesViewListContent.Dictionaryes)
        CategoriesOIDsToShow.FillDictionary(Dictionaryes.GetKeyArray());

      if (CategoryesViewContentType == CategoryesViewListContent.Documents)
        CategoriesOIDsToShow.FillDictionary(Documents.GetKeyArray());

      if (CategoryesViewContentType == CategoryesViewListContent.DocumentsAndDictionaryes)
        CategoriesOIDsToShow.FillDictionary(DocumentsAndDictionaryes.GetKeyArray());

      if (CategoryesViewContentType == CategoryesViewListContent.All)
        CategoriesOIDsToShow.FillDictionary(AllCategories.GetKeyArray());


      _ViewInformation = _JalmeZoSession.ViewManager.LoadView(_ViewObject);
      
      // For each column, the attribute is recorded and mapped to its field, and its category is
      // marked as shown. _AddAttributes then makes the category's other attributes available as
      // unused.
      foreach (IFieldSettings fld in _ViewInformation.Columns)
      {
        try
        {
          // If resolving the category throws NotImplementedException, the column is skipped and no
          // attribute or category is recorded for it.
          ICategoryDescriptionHolder category = CustomizeViewFormHelper.GetCategoryFromFieldSetting(_JalmeZoSession, fld);
          bool flag;
          // The attribute is appended only if it is not yet known or is marked false. This stops a
          // second column on the same attribute from adding it twice.
          if (!LoadedAttributes2.TryGetValue(fld.Attribute, out flag) || !flag)
          {
            AttributesListFromView.Add(fld.Attribute);
          }

          LoadedAttributes2[fld.Attribute] = true;
          LoadedAttributesToField[fld.Attribute] = fld;

          CategoriesOIDsToShow[category.Id] = true;
          _AddAttributes(category);
        }
        catch (NotImplementedException)
        {
        } 
      }
    }

    public ViewPartialFormSettings ViewPartialFormSettings
    {
			get
			{
				// The cached model is returned until it is replaced through the setter. The setter
				// is also how SaveChanges() receives the edited form.
				if (_ViewPartialFormSettings != null)
					return _ViewPartialFormSettings;

				string[] cats = null;

				// Only categories marked true become CategoriesOIDs; with none, the array stays
				// null.
				OID[] catoids = CategoriesOIDsToShow.Where(delegate (KeyValuePair<OID, bool> item) { return item.Value; }).Select(delegate (KeyValuePair<OID, bool> item) { return item.Key; }).ToArray();
				if (catoids.Length > 0)
					cats = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(catoids);

				WebFieldSettings[] fields = null;
				if (AttributesListFromView.Count > 0)
				{
					var fieldsList = new List<WebFieldSettings>();
					foreach (IAttributeDescriptionHolder item in AttributesListFromView)
					{
						IFieldSettings fieldHolder;
						// Attributes without a mapped field get a new FieldSettings built from the
						// attribute, and its width and sort values are used instead.
						if (!LoadedAttributesToField.TryGetValue(item, out fieldHolder))
							fieldHolder = new FieldSettings(item);
						fieldsList.Add(new WebFieldSettings
						{
							Title = item.DisplayName,
							Tag = item.Tag.ToStringRepresentation(),
							CategoryName = item.ParentCategory.Name,
							AttributeFormat = (int)item.Format,
							Width = fieldHolder.Width.ToString(CultureInfo.InvariantCulture),
							SortOrder   = (int)fieldHolder.SortOrder,
							SortIndex = fieldHolder.SortIndex,
						});
					}
					fields = fieldsList.ToArray();
				}
				bool defaultView = false;

				// DefaultView stays false unless the view object holds a DefaultView value.
				var viewDefaultViewHolder = _ViewObject[ViewSchema.View.Attributes.DefaultView.Tag];

				if (viewDefaultViewHolder.Exists)
				{
					defaultView = viewDefaultViewHolder.BoolValue;
				}

				// CategoriesType is always reported as Current here, whatever content type the
				// helper was built with.
				_ViewPartialFormSettings = new ViewPartialFormSettings
				{
					Name = _ViewObject.DisplayName,
					ObjectOID = _ViewObject.Id.ToStringRepresentation(),
					CategoriesOIDs = cats,
					CategoriesType = (int)CategoryesViewListContent.Current,
					Fields = fields,
					ShowHiddenAttribute = false,
					DefaultView = defaultView,
					AutoSize = _ViewInformation.ColumnSizeMode == ColumnSizeMode.Fill
				};
				return _ViewPartialFormSettings;
			}
			set
			{
				_ViewPartialFormSettings = value;
			}
    }
    

    /// <summary>
    /// Adds only attributes not yet present, so attributes that columns marked true are not reset
    /// to false.
    /// </summary>
    private void _AddAttributes(ICategoryDescriptionHolder category)
    {
      foreach (IAttributeDescriptionHolder attHolder in category.Attributes)
      {
        if (!LoadedAttributes2.ContainsKey(attHolder))
        {
          LoadedAttributes2[attHolder] = false;
        }
      }
    }

    public string DisplayName
    {
      get
      {
        return _ViewObject.DisplayName;
      }
    }

    public void Dispose()
    {
      Disposable.TryDisposeAndClear(ref _ViewObject);
    }

    /// <summary>
    /// Only existing view columns are updated. Incoming columns with no matching tag are ignored,
    /// and view columns with no incoming entry keep their settings.
    /// </summary>
    public void SaveChanges(ObjectContainerColumnSettings objectContainerColumnSettings)
    {
      if (_ViewInformation == null)
        return;

      // Columns are keyed by tag string; empty tags are skipped, and a repeated tag keeps the last
      // entry.
      Dictionary<string, ColumnSettings> columns = new Dictionary<string, ColumnSettings>(StringComparer.InvariantCulture);
      foreach (ColumnSettings item in objectContainerColumnSettings.Columns)
      {
        if (!string.IsNullOrEmpty(item.Tag))
        {
          columns[item.Tag] = item;
        }
      }

      foreach (IFieldSettings fld in _ViewInformation.Columns)
      {
        ColumnSettings setting;
        if (columns.TryGetValue(fld.Attribute.Tag.ToStringRepresentation(), out setting))
        {
          int width = 0;
          // A width that does not parse leaves width at 0 (TryParse sets it), so "abc" saves a
          // column width of 0.
          int.TryParse(setting.Width, out width);
          fld.Width = width;
          fld.SortOrder = (SortOrder)setting.SortOrder;
          fld.SortIndex = setting.SortIndex;
        }
      }

      _JalmeZoSession.ViewManager.SaveView(_ViewInformation);
    }


    /// <summary>
    /// Replaces all view columns with the form's Fields, in their order. It does nothing unless the
    /// form model and ViewInformation are loaded and Fields is set.
    /// </summary>
    public void SaveChanges()
    {
      if (_ViewPartialFormSettings == null || _ViewInformation == null || _ViewPartialFormSettings.Fields == null)
        return;

      var categories = _GetCategoriesInformation();

      if (categories == null)
        return;

      var fields = new List<IFieldSettings>();
      foreach (var field in _ViewPartialFormSettings.Fields)
      {
        ICategoryDescriptionHolder category;
        // Fields whose category name or tag cannot be resolved are dropped from the saved view.
        if (categories.TryGetValue(field.CategoryName, out category))
        {
          IAttributeDescriptionHolder att = category[field.Tag.ToPropertyTag()];
          if (att != null)
          {
            FieldSettingsEx.FieldAttributes fieldAtt = new FieldSettingsEx.FieldAttributes(att, att.ParentCategory.Name);
            fieldAtt.Width = field.RealWidth;
            fieldAtt.SortOrder = (SortOrder)field.SortOrder;
            fieldAtt.SortIndex = field.SortIndex;
            fieldAtt.Visible = true;
            fields.Add(fieldAtt);
          }
        }
      }

      // The rebuilt columns, the default flag and the size mode go into ViewInformation before it
      // is written to the view object. Name, message class and container tag are then set on the
      // object itself.
      _ViewInformation.Columns = fields.ToArray();
      _ViewInformation.ViewDescriptor.DefaultView = _ViewPartialFormSettings.DefaultView;
      _ViewInformation.ColumnSizeMode = _ViewPartialFormSettings.AutoSize
        ? ColumnSizeMode.Fill
        : ColumnSizeMode.None;
      _JalmeZoSession.ViewManager.SaveViewToObject(_ViewInformation, _ViewObject);

      _ViewObject[ObjectPropertyTags.DisplayName].StringValue = _ViewPartialFormSettings.Name;
      _ViewObject[Message.PR_MESSAGE_CLASS].StringValue = "IPM.Dravodor.FolderDesign";
      // Stores the container attribute's tag as an int, the form that is read back below with
      // PropertyTag.FromInt32.
      _ViewObject[StoredView.Attributes.ContainerTag.Tag].IntValue = PropertyTag.ToInt32(ViewContainerAttibute.Tag);

      // For holders that support it, saving to the server is switched on before SaveChanges.
      if (_ViewObject is IObjectHolderExtender)
        ((IObjectHolderExtender)_ViewObject).AllowSavingToServer = true;

      _ViewObject.SaveChanges();
      
      // Registers this view for the parent object under the stored container tag. This runs
      // whenever the tag exists, whatever the DefaultView value.
      if(_ViewObject[StoredView.Attributes.ContainerTag.Tag].Exists)
      {
        var containerTag = PropertyTag.FromInt32(_ViewObject[StoredView.Attributes.ContainerTag.Tag].IntValue);
        _ViewObject.Session.ObjectDataManager.ViewsManager.SetDefaultView(_ViewObject.Id, _ViewObject.Parent.Id,
          containerTag);
      }

    }

    private Dictionary<string, ICategoryDescriptionHolder> _GetCategoriesInformation()
    {
      Dictionary<string, ICategoryDescriptionHolder> categories =
        new Dictionary<string, ICategoryDescriptionHolder>();
      // Collects distinct category names: fields named "A", "B", "A" give two keys and so two
      // lookups.
      foreach (var field in _ViewPartialFormSettings.Fields)
        categories[field.CategoryName] = null;
      // Returns null when Fields is empty, and SaveChanges() then returns without saving.
      if (categories.Count == 0)
        return null;

      var categoryNames = categories.GetKeyArray();
      var cats = _JalmeZoSession.CategoriesManager.FindCategories(categoryNames);
      // Each name is paired with the FindCategories result at the same index; a name with no match
      // maps to null and its fields are later dropped.
      for (int index = 0; index < categoryNames.Length; index++)
        categories[categoryNames[index]] = cats[index];

      return categories;
    }

    private Dictionary<OID, object> AllCategories
    {
			get
			{
				// An empty dictionary counts as not loaded, so a query that returns nothing runs
				// again on every access.
				if (_AllCategories.Count == 0)
					_LoadCategoriesLists(_AllCategories, default(TableRestriction));

				return _AllCategories;
			}
    }

    private Dictionary<OID, object> DocumentsAndDictionaryes
    {
			get
			{
				// Restricts the category query to categories where the SearchPriority attribute
				// exists.
				if (_DocumentsAndDictionaryes.Count == 0)
				{
					ExistRestrictionHelper eHelper = new ExistRestrictionHelper(DocumentType.Attributes.SearchPriority.Tag);
					_LoadCategoriesLists(_DocumentsAndDictionaryes, new TableRestriction(0, new object[] { eHelper.GetRestriction() }));
				}
				return _DocumentsAndDictionaryes;
			}
    }

    private Dictionary<OID, object> Dictionaryes
    {
			get
			{
				if (_Dictionaryes.Count == 0)
				{
					// Dictionaryes and Documents use the same SearchPriority property restriction,
					// differing only in the value passed (500 versus 1000).
					PropertyRestrictionHelper helper = new PropertyRestrictionHelper(DocumentType.Attributes.SearchPriority.Tag, 500, 4);
					_LoadCategoriesLists(_Dictionaryes, new TableRestriction(0, new object[] { helper.GetRestriction() }));
				}
				return _Dictionaryes;
			}
    }

    private Dictionary<OID, object> Documents
    {
			get
			{
				if (_Documents.Count == 0)
				{
					PropertyRestrictionHelper helper = new PropertyRestrictionHelper(DocumentType.Attributes.SearchPriority.Tag, 1000, 4);
					_LoadCategoriesLists(_Documents, new TableRestriction(0, new object[] { helper.GetRestriction() }));
				}
				return _Documents;
			}
    }

    private void _LoadCategoriesLists(Dictionary<OID, object> collection, TableRestriction restriction)
    {
      // Asks for children of the categories storage through the CategoriesContainer tag under the
      // given restriction. The result is passed through Subtract against the keys already in the
      // collection.
      OID[] cats = _JalmeZoSession.ObjectDataManager.GetChildren(new OID[] { Objects.CategoriesStorageOID },
        new TPropertyTag[] { PropertyTags.CategoriesContainer }, restriction, true, true)
        .Subtract(collection.GetKeyArray(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      if (cats.Length == 0)
        return;

      for (int index = 0; index < cats.Length; index++)
      {

        // Only keys matter; values are left null and callers read the keys with GetKeyArray.
        collection[cats[index]] = null;
      }
    }

    public CategoryesViewListContent CategoryesViewContentType { get; set; }

    /// <summary>
    /// Without the container attribute, the base object category is used under the WithoutName
    /// resource name. Otherwise the attribute's contained category and display name are used.
    /// </summary>
    public static ViewInformation CreateDefaultView(IObjectHolder objectHolder, TPropertyTag containerTag)
    {
      ViewInformation viewInformation = new ViewInformation() { ViewDescriptor = new ViewDescriptor() };
      ICategoryDescriptionHolder category;
      IAttributeDescriptionHolder containerAttribute = objectHolder.Category[containerTag];
      if (containerAttribute == null)
      {
        category = objectHolder.Session.CategoriesManager.GetCategories(Categories.CategoryObjectOID)[0];
        viewInformation.ViewDescriptor.Name = Resources.WithoutName;
      }
      else
      {
        category = containerAttribute.ContainedCategory;
        viewInformation.ViewDescriptor.Name = containerAttribute.DisplayName;
      }

      List<FieldSettings> flds = new List<FieldSettings>();
      for (int index = 0; index < category.CloseAttributes.Length; index++)
      {
        TPropertyTag tag = category.CloseAttributes[index].Tag;
        // Attributes whose tag type is one of these three values get no column.
        switch (tag.Type)
        {
          case 258: continue;
          case 4354: continue;
          case 7936: continue;
        }

        // These seven standard tags are left out of the general pass. Parent and object OID get no
        // column, and the others are inserted at fixed front positions below.
        if (
          !(PropertyTag.Equals(AccessControlPropertyTags.ParentObjectOID, tag) ||
            PropertyTag.Equals(ObjectPropertyTags.ObjectCategoryOID, tag) ||
            PropertyTag.Equals(ObjectPropertyTags.ObjectOID, tag) ||
            PropertyTag.Equals(ObjectPropertyTags.ObjectModificationTime, tag) ||
            PropertyTag.Equals(ObjectPropertyTags.DisplayName, tag) ||
            PropertyTag.Equals(StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag, tag) ||
            PropertyTag.Equals(StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag, tag))
          )
          flds.Add(new FieldSettings(category.CloseAttributes[index]));
      }

      // Each insert goes at index 0, so the final order is category OID, flag icon, attachment
      // flag, display name and modification time, then the remaining attributes. The icon and
      // attachment columns appear only if present.
      flds.Insert(0, new FieldSettings(category[ObjectPropertyTags.ObjectModificationTime]));
      // Display name is the only column given a sort, ascending with sort index 1.
      flds.Insert(0,
        new FieldSettings(category[ObjectPropertyTags.DisplayName])
        { SortIndex = 1, SortOrder = SortOrder.Ascending });

      IAttributeDescriptionHolder privateBitsAtt = category[StandartFieldSettings.Attributes.PR_FLAG_ICON.Tag];
      IAttributeDescriptionHolder hasAttach = category[StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag];
      if (hasAttach != null)
        flds.Insert(0, new FieldSettings(hasAttach) { Width = 24 });
      if (privateBitsAtt != null)
        flds.Insert(0, new FieldSettings(privateBitsAtt) { Width = 24 });

      flds.Insert(0,
        new FieldSettings(category[ObjectPropertyTags.ObjectCategoryOID]) { Width = 24 });

      viewInformation.Columns = flds.ToArray();

      return viewInformation;
    }
  }

  /// <summary>
  /// ColumnSettings plus the attribute format as an int and the owning category name. SaveChanges()
  /// uses the category name together with Tag to find the attribute again.
  /// </summary>
  public class WebFieldSettings : ColumnSettings
  {
    public int AttributeFormat { get; set; }
    public string CategoryName { get; set; }
  }
}
