/*
 * Serves the category grid and attribute tree of a view (column layout) editor for object
 * containers, plus JSON endpoints that pick, load, create, save and delete views bound to an
 * object's attribute. Every action goes through SessionJalmeZo, and each object it opens as an
 * IObjectHolder lives inside a using block so it is disposed after use. The two partial-view
 * actions build their models from the posted form's selected categories and fields. Every JSON
 * action wraps its work in try/catch and turns exceptions into JsonError. New views get a parent
 * from the views manager, one of four view categories, and a layout from a template view or the
 * default view; shared views picked as default are first copied into a user view.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View;
using JalmeZo.Web.Tree.Models.SimpleCheckedTree;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Dravodor.TemplateLibrary;

using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;

namespace JalmeZo.Web.ObjectContainer.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user because all of them go through the user's JalmeZo
    /// session.
    /// </summary>
    [Authorize]
    public class ViewsManagerController : ApplicationController
    {
        #region Actions

        /// <summary>
        /// Builds the checkbox grid of categories that a view can draw attributes from, with the
        /// categories already chosen for the view pre-checked.
        /// </summary>
        public ActionResult ViewAvalibleCategoriesList(ViewPartialFormSettings viewPartialFormSettings, string categoryesViewContentType)
        {
            _InitializeViewBag();

            CategoryesViewListContent categoryesViewType;
            // A null or unrecognised content type makes TryParse return false, so the helper gets
            // the enum's zero value instead of failing.
            if (!Enum.TryParse(categoryesViewContentType, out categoryesViewType))
            {
                categoryesViewType = default(CategoryesViewListContent);
            }

            // The helper is built for the posted object and content type and supplies
            // CategoriesOIDsToShow; it is disposed once the partial view result has been created.
            using (ViewsHelper viewsHelper = new ViewsHelper(SessionJalmeZo, viewPartialFormSettings.ObjectOID.ToOID(), categoryesViewType))
            {
                #region Columns

                List<ColumnSettings> columns = new List<ColumnSettings>();
                // Two columns: the category OID column, 24 wide and untitled, then the display
                // name column, 240 wide and titled from resources.
                columns.AddRange(new ColumnSettings[]
			    {
				    new ColumnSettings() {Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
				    new ColumnSettings() {Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "240", Title = Resources.Name}
				}
                );

                #endregion

                string checkedOIDs = string.Empty;
                OID[] viewCategoriesOIDs = viewPartialFormSettings.CategoriesOIDs.ToOIDs();

                if (viewCategoriesOIDs.Length > 0)
                {
                    // The selected categories become the grid's CheckedOIDs as one split string.
                    checkedOIDs = viewCategoriesOIDs.ToSplitString();
                    Dictionary<OID, bool> categoriesOIDsToShow = viewsHelper.CategoriesOIDsToShow;
                    foreach (string viewCategoryOID in viewPartialFormSettings.CategoriesOIDs)
                    {
                        // The indexer adds a key when it is missing, so a selected category the
                        // helper did not list is added with false rather than throwing.
                        categoriesOIDsToShow[viewCategoryOID.ToOID()] = false;
                    }
                }

                // ObjectOID and Tag are left at their default values; the categories to show are
                // passed as DetachedOIDs, with multi-select checkboxes, no opening of objects, one
                // page and no automatic grid refresh.
                ObjectContainerSettings settings = new ObjectContainerSettings()
                {
                    ObjectOID = default(OID).ToStringRepresentation(),
                    Tag = default(TPropertyTag).ToStringRepresentation(),
                    PrefixID = "test",

                    DetachedOIDs = viewsHelper.CategoriesOIDsToShow.GetKeyArray().ToSplitString(),
                    CheckedOIDs = checkedOIDs,
                    ShowCheckbox = true,
                    SingleSelect = false,
                    DontOpenObjects = true,
                    ShowAllObjectsOnOnePage = true,
                    DisableAutoUpdateGrid = true,
                    ColumnSettings = new ObjectContainerColumnSettings[] 
				    {
					    new ObjectContainerColumnSettings(){ Columns = columns.ToArray(), ShowCheckbox = true} 
				    },
                };

                return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", settings);
            }
        }

        /// <summary>
        /// Builds a checked tree of the attributes offered by the selected categories, plus one
        /// checked node for each field already in the view.
        /// </summary>
        public ActionResult ViewAvalibleAttributesList(ViewPartialFormSettings viewPartialFormSettings)
        {
            // Keys use the PropertyTag comparer so equal tags match by value; if two posted fields
            // share a tag, the later one wins.
            Dictionary<TPropertyTag, WebFieldSettings> selectedAttributesDictionary = new Dictionary<TPropertyTag, WebFieldSettings>(PropertyTag.EqualityComparer.Instance);

            if (viewPartialFormSettings.Fields != null)
            {
                foreach (WebFieldSettings fieldSettings in viewPartialFormSettings.Fields)
                {
                    selectedAttributesDictionary[fieldSettings.Tag.ToPropertyTag()] = fieldSettings;
                }
            }

            _InitializeViewBag();

            List<SimpleCheckedTreeNode> viewSimpleCheckedTreeNodes = new List<SimpleCheckedTreeNode>();
            // Collects the tags that the category loop below turns into candidate nodes, so the
            // Fields loop can tell which posted fields still need a node.
            HashSet<TPropertyTag> allAttributeTagsDescription = new HashSet<TPropertyTag>(PropertyTag.EqualityComparer.Instance);

            OID[] viewCategoriesOIDs = viewPartialFormSettings.CategoriesOIDs.ToOIDs();

            if (viewCategoriesOIDs.Length > 0)
            {
                // Categories are fetched only when at least one is selected; with none, the tree
                // holds only the posted fields.
                ICategoryDescriptionHolder[] viewCategoriesDescription = SessionJalmeZo.CategoriesManager.GetCategories(viewCategoriesOIDs);

                // Attributes gathered from several categories are de-duplicated with
                // AttributeDescriptionHolderEqualityComparer before their descriptions are
                // fetched.
                var attributes2 = new HashSet<IAttributeDescriptionHolder>(AttributeDescriptionHolderEqualityComparer.Instance);
                foreach (var item in viewCategoriesDescription)
                {
                    foreach (var item2 in item.Attributes)
                    {
                        // Attributes already selected as fields are kept out of both sets here, so
                        // they reach the tree only through the Fields loop below, built from the
                        // posted field data.
                        if (selectedAttributesDictionary.ContainsKey(item2.Tag))
                        {
                            continue;
                        }
                        attributes2.Add(item2);
                        allAttributeTagsDescription.Add(item2.Tag);
                    }
                }

                // The loop pairs attributes[i] with attributeDescriptions[i], so it needs one
                // description per attribute in the same order as this array.
                IAttributeDescriptionHolder[] attributes = attributes2.ToArray();
                AttributeDescription2[] attributeDescriptions = SessionJalmeZo.CategoriesManager.GetAttributesDescription2(attributes);

                for (int i = 0; i < attributes2.Count; i++)
                {
                    IAttributeDescriptionHolder attribute = attributes[i];

                    // Selected tags were skipped above, so this is false for every attribute here
                    // and a node is shown only when ShowHiddenAttribute is set or the description
                    // is not Hidden.
                    bool isAttributeChecked = selectedAttributesDictionary.ContainsKey(attribute.Tag);
                    if (isAttributeChecked || viewPartialFormSettings.ShowHiddenAttribute || !attributeDescriptions[i].Hidden)
                    {
                        // Each node's Id is the attribute's OID and its Tag the property tag
                        // string; the icon comes from the attribute's format.
                        viewSimpleCheckedTreeNodes.Add(new SimpleCheckedTreeNode()
                        {
                            Title = attribute.DisplayName,
                            Id = attribute.AttributeDescription.AttributeOID.ToStringRepresentation(),
                            Tag = attribute.Tag.ToStringRepresentation(),
                            CategoryName = attribute.ParentCategory.Name,
                            AttributeFormat = (int)attribute.Format,
                            ImageUrl = _GetImageUrl(attribute.Format),
                            Checked = isAttributeChecked
                        });
                    }
                }
            }

            if (viewPartialFormSettings.Fields != null)
            {
                // Each posted field becomes a checked node from its own stored title, format and
                // category name, so selected fields show even when no selected category offers
                // them.
                foreach (WebFieldSettings fieldSetting in viewPartialFormSettings.Fields)
                {
                    if (!allAttributeTagsDescription.Contains(fieldSetting.Tag.ToPropertyTag()))
                    {
                        viewSimpleCheckedTreeNodes.Add(
                            new SimpleCheckedTreeNode()
                            {
                                Title = fieldSetting.Title,
                                Id = fieldSetting.Tag,
                                Tag = fieldSetting.Tag,
                                ImageUrl = _GetImageUrl((AttributeFormat)fieldSetting.AttributeFormat),
                                AttributeFormat = fieldSetting.AttributeFormat,
                                CategoryName = fieldSetting.CategoryName,
                                Checked = true
                            }
                        );
                    }
                }
            }

            // The tree ID embeds the posted ObjectOID string as given.
            return PartialView("~/Views/SimpleCheckedTree/_SimpleCheckedTreeControl.cshtml",
                new SimpleCheckedTreeData()
                {
                    ID = "attributeTree_" + viewPartialFormSettings.ObjectOID,
                    Roots = viewSimpleCheckedTreeNodes.ToArray()
                }
            );
        }

        /// <summary>
        /// Hands the whole posted form to a ViewsHelper for the object and saves it, answering true
        /// on success or a JSON error.
        /// </summary>
        public ActionResult SaveViewSettings(ViewPartialFormSettings viewPartialFormSettings)
        {
            try
            {
                // The content type is irrelevant when only saving, so the enum's default value is
                // passed.
                using (ViewsHelper viewsHelper = new ViewsHelper(SessionJalmeZo, viewPartialFormSettings.ObjectOID.ToOID(), default))
                {
                    viewsHelper.ViewPartialFormSettings = viewPartialFormSettings;
                    viewsHelper.SaveChanges();

                    return JsonResult(true);
                }
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Maps an attribute format to the URL of its 16x16 tree icon, resolved through
        /// Url.Content; multi-valued formats share the icon of their single-valued form.
        /// </summary>
        private string _GetImageUrl(AttributeFormat attributeFormat)
        {
            switch (attributeFormat)
            {
                // The formats of this build's AttributeFormat, grouped under the same icons as the
                // other version's database formats were.
                //VARCHAR(..)
                case AttributeFormat.MultiString:
                case AttributeFormat.String:
                case AttributeFormat.StringMultiLine:
                case AttributeFormat.Text:
                case AttributeFormat.MultiText:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.textNode_16x16.png");

                // Binary and MultiBinary share the date and time icon along with all date, time
                // and time span formats.
                case AttributeFormat.DateTime:
                case AttributeFormat.Date:
                case AttributeFormat.DateUTC:
                case AttributeFormat.DateTimeUTC:
                case AttributeFormat.Binary:
                case AttributeFormat.Time:
                case AttributeFormat.TimeUTC:
                case AttributeFormat.TimeSpan:
                case AttributeFormat.MultiDate:
                case AttributeFormat.MultiTime:
                case AttributeFormat.MultiDateTime:
                case AttributeFormat.MultiDateUTC:
                case AttributeFormat.MultiTimeUTC:
                case AttributeFormat.MultiDateTimeUTC:
                case AttributeFormat.MultiBinary:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.dataTimeNode_16x16.png");
                case AttributeFormat.Boolean:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.booleanNode_16x16.png");
                case AttributeFormat.Int32:
                case AttributeFormat.Int32Hex:
                case AttributeFormat.Int16:
                case AttributeFormat.Int16Hex:
                case AttributeFormat.Int64:
                case AttributeFormat.Int64Hex:
                case AttributeFormat.Double:
                case AttributeFormat.InformationSize:
                case AttributeFormat.MultiInt16:
                case AttributeFormat.MultiInt16Hex:
                case AttributeFormat.MultiInt32:
                case AttributeFormat.MultiInt32Hex:
                case AttributeFormat.MultiInt64:
                case AttributeFormat.MultiInt64Hex:
                case AttributeFormat.MultiDouble:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.numberNode_16x16.png");
                // Currency formats get their own icon rather than the number icon.
                case AttributeFormat.Currency:
                case AttributeFormat.MultiCurrency:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.moneyNode_16x16.png");

                // A single object reference gets the dictionary icon, while reference lists share
                // the multi-dictionary icon below.
                case AttributeFormat.ObjectReference:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.dictionaryNode_16x16.png");
                
                case AttributeFormat.MultiDitionary:
                case AttributeFormat.ObjectReferences:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.multiDictionary_16x16.png");
                // Any format not listed above falls back to the common icon.
                default:
                    return Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.Common.png");
            }
        }

        /// <summary>
        /// Makes a view the default for an object's attribute and returns the OID of the view
        /// actually set, which is a new user view when the chosen one is shared.
        /// </summary>
        public ActionResult SetDefaultView(string viewOID, string objectOID, string tag)
        {
            try
            {
                // Where is deferred, so Any and FirstOrDefault each run the filter again over the
                // list fetched once here.
                var allViews = SessionJalmeZo.ObjectDataManager.ViewsManager.GetAvailableViewsForUserChoose(objectOID.ToOID(), tag.ToPropertyTag()).Where(item => item.ID.IsEquals(viewOID.ToOID()));
                if (!allViews.Any())
                {
                    // When the view is not among those the user may choose, the action returns
                    // null and MVC sends an empty response instead of JSON.
                    return null;
                }

                var viewForSet = allViews.FirstOrDefault();

                OID objectViewOID = viewForSet.ID;
                if (!viewForSet.UserView)
                {
                    //При необходимости создаем представление пользователя на основе обобщенного представления
                    OID parentUserViewOID = SessionJalmeZo.ObjectDataManager.ViewsManager.GetParentForNewUserView(objectOID.ToOID(),  tag.ToPropertyTag());
                    // The copy belongs to the acting user, keeps the shared view's name, records
                    // it as TemplateViewID and is created already marked as default.
                    ViewDescriptor userView = new ViewDescriptor()
                    {
                        ContainerTag = tag.ToPropertyTag(),
                        DefaultView = true,
                        Name = viewForSet.Name,
                        ParentOID = parentUserViewOID,
                        TemplateViewID = viewForSet.ID,
                        UserID = SessionJalmeZo.ActAsUserOID,
                        UserView = true
                    };

                    objectViewOID = SessionJalmeZo.ObjectDataManager.ViewsManager.CreateView(userView).ID;
                }

                // Sets the default on the user view: either the chosen one or the copy just
                // created.
                SessionJalmeZo.ObjectDataManager.ViewsManager.SetDefaultView(objectViewOID, objectOID.ToOID(), tag.ToPropertyTag());

                return JsonResult(objectViewOID.ToStringRepresentation());
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Returns column settings for the view stored on the object's attribute, or for a freshly
        /// built default view when LoadView returns null.
        /// </summary>
        public ActionResult GetDefaultViewData(string objectOID, string tag)
        {
            try
            {
                using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    IAttributeDescriptionHolder attribute = objectHolder.Category[tag.ToPropertyTag()];
                    var viewInfo = SessionJalmeZo.ViewManager.LoadView(objectHolder, attribute);
                    if (viewInfo != null)
                    {
                        // Returning here disposes the first holder; the object is opened a second
                        // time only when no stored view was found.
                        return JsonResult(ObjectContainerColumnSettings.FromViewInformation(SessionJalmeZo, viewInfo));
                    }
                }
                //если представление указанного атрибута не существует, то показываем стандартное представление.

                using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    // The default view is built from the object and tag and is returned without
                    // being saved.
                    ViewInformation viewInformation = ViewsHelper.CreateDefaultView(objectHolder, tag.ToPropertyTag());
                    return JsonResult(ObjectContainerColumnSettings.FromViewInformation(SessionJalmeZo, viewInformation));
                }
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }
        
        /// <summary>
        /// Loads a view whose OID is itself an object and returns its column settings.
        /// </summary>
        public ActionResult GetViewData(string viewOID)
        {
            try
            {
                using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(viewOID.ToOID()))
                {
                    ViewInformation viewInfo = SessionJalmeZo.ViewManager.LoadView(objectHolder);
                    // The returned name is the view object's display name, not the name stored in
                    // the descriptor; if LoadView returned null this line throws and the catch
                    // answers with JsonError.
                    viewInfo.ViewDescriptor.Name = objectHolder.DisplayName;
                    return JsonResult(ObjectContainerColumnSettings.FromViewInformation(SessionJalmeZo, viewInfo));
                }
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Returns the OID of a view the caller may edit: the attribute's current view when
        /// allowed, otherwise a newly created user view.
        /// </summary>
        public ActionResult GetViewOIDForEdit(string objectOID, string tag, string templateViewOID)
        {
            try
            {
                using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    IAttributeDescriptionHolder attribute = objectHolder.Category[tag.ToPropertyTag()];
                    var viewInfo = SessionJalmeZo.ViewManager.LoadView(objectHolder, attribute);
                    if (viewInfo != null)
                    {
                        // IsUserInGroups returns one flag per group passed, so [0] is the
                        // Administrators flag; administrators may edit any view directly, others
                        // only their own user views.
                        if (SessionJalmeZo.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0] || viewInfo.ViewDescriptor.UserView)
                        {
                            return JsonResult(viewInfo.ViewDescriptor.ID.ToStringRepresentation());
                        }
                    }

                    
                    // A blank template passes Unspecified so the new view starts from the default
                    // layout; the result is Unspecified when no parent for a user view exists.
                    return JsonResult(_CreateNewViewOID(objectHolder.Id, attribute.Tag, string.IsNullOrWhiteSpace(templateViewOID) ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified : templateViewOID.ToOID(), true).ToStringRepresentation()); 
                }
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Creates a new user view for the object's attribute without checking for an existing one,
        /// returning its OID string.
        /// </summary>
        public ActionResult CreateNewViewOID(string objectOID, string tag, string templateViewOID)
        {
            try
            {
                return JsonResult(_CreateNewViewOID(objectOID.ToOID(), tag.ToPropertyTag(), string.IsNullOrWhiteSpace(templateViewOID) ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified : templateViewOID.ToOID(), true).ToStringRepresentation());
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Creates a view object under the parent the views manager names, seeded from a template
        /// view or the default view, and returns its OID or Unspecified when no parent or views
        /// attribute exists.
        /// </summary>
        private OID _CreateNewViewOID(OID objectOID, TPropertyTag tag, OID templateViewOID, bool userView)
        {
            OID parentOID = SessionJalmeZo.ObjectDataManager.ViewsManager.GetParentForNewUserView(objectOID, tag);
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(parentOID))
            {
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
            using (IObjectHolder parentObjectHolder = SessionJalmeZo.OpenObject(parentOID))
            {
                IAttributeDescriptionHolder parentViewAttribute = null;
                // The flag chooses the parent's UserViews or Views attribute; both callers here
                // pass true.
                if (userView)
                {
                    parentViewAttribute = parentObjectHolder.Category[ObjectWithViews.Attributes.UserViews.Tag];
                }
                else
                {
                    parentViewAttribute = parentObjectHolder.Category[ObjectWithViews.Attributes.Views.Tag];
                }

                if (parentViewAttribute == null)
                {
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                }

                //Определяем категорию разработываемого объекта-представления
                ICategoryDescriptionHolder viewCategory;
                // The view category depends on two things: whether the parent belongs to the
                // category-attribute category (attributive vs stored views) and whether the view
                // is per-user, giving four cases.
                if (SessionJalmeZo.ObjectDataManager.CategoriesManager.IsObjectBelongsToCategory(parentOID, Categories.CategoryAttributeOID, true))
                {
                    if (userView)
                    {
                        // GetCategories is given one OID, so [0] is that category's description.
                        viewCategory = SessionJalmeZo.CategoriesManager.GetCategories(AttributiveUserView.Category.OID)[0];
                    }
                    else
                    {
                        viewCategory = SessionJalmeZo.CategoriesManager.GetCategories(AttributiveView.Category.OID)[0];
                    }
                }
                else
                {
                    if (userView)
                    {
                        viewCategory = SessionJalmeZo.CategoriesManager.GetCategories(StoredUserView.Category.OID)[0];
                    }
                    else
                    {
                        viewCategory = SessionJalmeZo.CategoriesManager.GetCategories(StoredView.Category.OID)[0];
                    }
                }

                // This placeholder is always replaced, since both branches below assign
                // viewInformation.
                ViewInformation viewInformation = new ViewInformation()
                {
                    ViewDescriptor = new ViewDescriptor() { Name = parentViewAttribute.DisplayName },
                    Columns = new IFieldSettings[0]
                };

                // With a template the new view copies the template's stored layout; otherwise it
                // gets the default layout built from the target object and tag.
                if (!templateViewOID.IsEmptyOrUnspecified())
                {
                    using (IObjectHolder templateViewObject = SessionJalmeZo.OpenObject(templateViewOID))
                    {
                        viewInformation = SessionJalmeZo.ViewManager.LoadView(templateViewObject);
                    }
                }
                else
                {
                    using (IObjectHolder parentObject = SessionJalmeZo.OpenObject(objectOID))
                    {
                        viewInformation = ViewsHelper.CreateDefaultView(parentObject, tag);
                    }
                }

                // The new object is created under the parent's chosen views attribute with the
                // category picked above.
                using (IObjectHolder viewObjectHolder = parentObjectHolder.CreateObject(parentViewAttribute, viewCategory))
                {
                    // Each new view is flagged as default, and a user view is bound to the acting
                    // user.
                    viewObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag].BoolValue = true;
                    if (userView)
                    {
                        viewObjectHolder[UserView.Attributes.User.Tag].OID = SessionJalmeZo.ActAsUserOID;
                    }

                    // The view's display name is taken from the target attribute as described in
                    // the object's first category.
                    ICategoryDescriptionHolder parentCategoryDescription = SessionJalmeZo.CategoriesManager.GetObjectsCategories(objectOID)[0];
                    if (parentCategoryDescription != null)
                    {
                        IAttributeDescriptionHolder parentAttribute = parentCategoryDescription[tag];
                        viewObjectHolder[PropertyTags.DisplayName].StringValue = parentAttribute.DisplayName;
                    }
                    // Holders that do not implement IObjectHolderExtender skip this and are saved
                    // with their own setting.
                    IObjectHolderExtender objectHolderExtender = viewObjectHolder as IObjectHolderExtender;
                    if (objectHolderExtender != null)
                    {
                        objectHolderExtender.AllowSavingToServer = false;
                    }
                    viewObjectHolder.SaveChanges();

                    // The layout is written after the object has its default flag, user and
                    // display name.
                    SessionJalmeZo.ViewManager.SaveViewToObject(viewInformation, viewObjectHolder);

                    return viewObjectHolder.Id;
                }
            }
        }
        /// <summary>
        /// Deletes one of the user's views for an object's attribute and returns the view to switch
        /// to along with the remaining views.
        /// </summary>
        public ActionResult DeleteUserView(string objectOID, string tag, string viewOID)
        {
            try
            {
                OID theViewOID = viewOID.ToOID();
                var avaliableViews = SessionJalmeZo.ObjectDataManager.ViewsManager.GetAvailableViewsForUserChoose(objectOID.ToOID(), tag.ToPropertyTag());
                // A null list or a view that is not a user view among the available ones deletes
                // nothing and returns Unspecified with no views list.
                if (avaliableViews == null)
                {
                    return JsonResult(new { viewOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation() });
                }
                if (!avaliableViews.Any(item => item != null && item.UserView && item.ID.IsEquals(theViewOID)))
                {
                    return JsonResult(new { viewOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation() });
                }
                SessionJalmeZo.ObjectDataManager.DeleteObjects(new[] { theViewOID });

                string viewToSetOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation();
                // The list is fetched again after deletion so the deleted view is no longer in it.
                avaliableViews = SessionJalmeZo.ObjectDataManager.ViewsManager.GetAvailableViewsForUserChoose(objectOID.ToOID(), tag.ToPropertyTag());
                if (avaliableViews.Length > 0)
                {
                    ViewDescriptor[] sortedViews = avaliableViews.ToArray();
                    string[] sortKeys = new string[sortedViews.Length];
                    for (int i = 0; i < sortedViews.Length; i++)
                    {
                        sortKeys[i] = sortedViews[i].Name;
                    }
                    // Array.Sort reorders sortedViews by the matching names; for names "B" and "A"
                    // the view named "A" comes first.
                    Array.Sort(sortKeys, sortedViews);
                    // The first view by name becomes the one to switch to; when no view remains,
                    // viewOID stays Unspecified and views is empty.
                    viewToSetOID = sortedViews[0].ID.ToStringRepresentation();
                    avaliableViews = sortedViews;
                }

                return JsonResult(new
                {
                    viewOID = viewToSetOID,
                    views = avaliableViews.Select(item => new { viewOID = item.ID.ToStringRepresentation(), viewName = item.Name, viewIsUser = item.UserView }).ToArray()
                });
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Saves posted column settings into the view object named by ViewObjectOID, answering true
        /// or a JSON error.
        /// </summary>
        public ActionResult SaveObjectContainerColumnSettings(ObjectContainerColumnSettings objectContainerColumnSettings)
        {
            try
            {
                using (ViewsHelper viewsHelper = new ViewsHelper(SessionJalmeZo, objectContainerColumnSettings.ViewObjectOID.ToOID(), default))
                {
                    viewsHelper.SaveChanges(objectContainerColumnSettings);
                    return JsonResult(true);
                }
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        /// <summary>
        /// Creates or updates the view stored on an object's attribute from a saved view or the
        /// default layout and returns its OID, or Unspecified when input is invalid, no view could
        /// be loaded, or access is denied.
        /// </summary>
        public ActionResult CreateUserView(string objectOID, string tag, string viewOID)
        {
            try
            {
                //проверки на входные данные
                if (string.IsNullOrWhiteSpace(objectOID) || string.IsNullOrWhiteSpace(tag))
                {
                    return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
                }
                if (objectOID.ToOID().IsEmptyOrUnspecified())
                {
                    return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
                }
                TPropertyTag attributeTag = tag.ToPropertyTag();
                if (PropertyTag.IsEmpty(attributeTag))
                {
                    return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
                }

                //открытие объекта сохранение представления для объекта
                using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    ViewInformation viewInfo;
                    // A blank value, "-1" or an unspecified OID all mean no source view, so the
                    // default layout is used.
                    if (string.IsNullOrWhiteSpace(viewOID) || viewOID == "-1" || viewOID.ToOID().IsEmptyOrUnspecified())
                    {
                        viewInfo = ViewsHelper.CreateDefaultView(objectHolder, attributeTag);
                    }
                    else
                    {
                        using (IObjectHolder savedViewObject = SessionJalmeZo.OpenObject(viewOID.ToOID()))
                        {
                            viewInfo = SessionJalmeZo.ViewManager.LoadView(savedViewObject);
                        }
                    }

                    if (viewInfo == null)
                    {
                        return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
                    }

                    // The view is written to the attribute first and the object saved afterwards.
                    SessionJalmeZo.ViewManager.SaveOrCreateView(viewInfo, objectHolder, objectHolder.Category[attributeTag]);
                    objectHolder.SaveChanges();

                    return JsonResult(viewInfo.ViewDescriptor.ID.ToStringRepresentation());
                }
            }
            catch (AccessDeniedCreation)
            {
                return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
            }
            catch (AccessDenied)
            {
                return JsonResult(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation());
            }
            catch (Exception ex)
            {
                return JsonError(ex);
            }
        }

        #endregion
    }
}
