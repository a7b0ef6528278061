/*
 * An ASP.NET MVC controller renders the object-container partial views and serves the AJAX actions
 * behind them. Display actions build or receive ObjectContainerSettings, fill the ViewBag through
 * _InitializeViewBag and return a partial view. SelectContainer also picks up hidden OIDs and
 * column settings that a previous request left in TempData. The POST actions parse string OIDs and
 * property tags, open objects through SessionJalmeZo, change an attribute's contents, save, and
 * answer with JSON true or the caught error. Guest users are refused with AccessDenied before any
 * change is attempted.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Notify.Controllers;
using JalmeZo.Web.Notify.Models.NotifyObject;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer.Notification;
using System;
using System.Linq;
using System.Web.Mvc;
using ObjectContainerSettings = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings;
using OID = DS.OID;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace JalmeZo.Web.ObjectContainer.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user. The mutating actions also reject guest sessions
    /// through IsCurrentUserGuest.
    /// </summary>
    [Authorize]
    public class ObjectContainerController : BaseNotifyController
    {
        /// <summary>
        /// Editable variant. It shares all construction with ShowReadOnly and differs only in the
        /// read-only flag passed down.
        /// </summary>
        public ActionResult Show(PartialContainerModel partialContainerModel)
        {
            return _ShowObjectContainerControl(partialContainerModel, readOnlyContainer: false);
        }

        public ActionResult ShowReadOnly(PartialContainerModel partialContainerModel)
        {
            return _ShowObjectContainerControl(partialContainerModel, readOnlyContainer: true);
        }

        /// <summary>
        /// Settings are built from the posted model and then filled with column settings from the
        /// session. ReadOnlyContainer is assigned after LoadColumnSettings, so the value chosen by
        /// the calling action is the one the view receives.
        /// </summary>
        private ActionResult _ShowObjectContainerControl(PartialContainerModel partialContainerModel, bool readOnlyContainer)
        {
            _InitializeViewBag();

            var objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(this.SessionJalmeZo, partialContainerModel);
            objectContainerSettings.LoadColumnSettings(this.SessionJalmeZo);
            objectContainerSettings.ReadOnlyContainer = readOnlyContainer;
            return PartialView("ObjectContainerControl", objectContainerSettings);
        }

        /// <summary>
        /// Builds a selection-mode container over one attribute of an object. Header and checkboxes
        /// are forced on, browser history is not pushed, and the remaining switches are copied from
        /// the request.
        /// </summary>
        public ActionResult SelectContainer(SelectContainerSettings selectContainerSettings)
        {
            _InitializeViewBag();

            // A one-element OID array is passed, so element 0 of the result is the category of
            // that single object.
            var categoryOID = this.SessionJalmeZo.CategoriesManager.GetObjectsCategoryOIDs(new OID[] { selectContainerSettings.ObjectOID.ToOID() })[0];
            var attrTag = selectContainerSettings.Tag.ToPropertyTag();
            // A missing or empty tag falls back to the folder Documents attribute, so a request
            // without a tag lists the folder's documents.
            if (attrTag.IsEmpty())
            {
                attrTag = Schema.Folder.Attributes.Documents.Tag;
            }
            // TempData carries values set by an earlier request. The `as` cast yields null when
            // the key is absent or holds another type. Null or an empty array leaves the
            // HiddenOIDs sent with the request unchanged.
            var hiddenOIDs = TempData["HiddenOIDs"] as OID[];

            if (hiddenOIDs != null && hiddenOIDs.Length > 0)
            {
                selectContainerSettings.HiddenOIDs = hiddenOIDs;
            }

            // Tag and CategoryOID are passed to the view as string representations. ShowHeader,
            // ShowCheckbox and DontPushState are fixed for selection mode, and the other flags
            // come from selectContainerSettings.
            var result = new ObjectContainerSettings()
            {
                ObjectOID = selectContainerSettings.ObjectOID,
                Tag = attrTag.ToStringRepresentation(),
                CategoryOID = categoryOID.ToStringRepresentation(),
                ShowHeader = true,
                ShowButtons = selectContainerSettings.ShowButtons,
                ShowCheckbox = true,
                SingleSelect = selectContainerSettings.SingleSelect,
                DontPushState = true,
                DontUseReaded = selectContainerSettings.DontUseReaded,
                ShowSearchPanel = selectContainerSettings.ShowSearchPanel,
                Restriction = selectContainerSettings.Restriction,
                HiddenOIDsText = selectContainerSettings.HiddenOIDsText,
                DontOpenObjects = selectContainerSettings.DontOpenObjects
            };

            // Column settings from TempData take priority over saved ones. If they are null or
            // empty, the settings stored in the session are loaded instead.
            var columnSettings = TempData["ColumnSettings"] as ObjectContainerColumnSettings[];

            if (columnSettings != null && columnSettings.Count() > 0)
            {
                result.ColumnSettings = columnSettings;
            }
            else
            {
                result.LoadColumnSettings(this.SessionJalmeZo);
            }
            
            return PartialView("ObjectContainerControl", result);
        }

        /// <summary>
        /// Column settings are reloaded from the session before rendering. SearchPanel and
        /// PagedList render the posted settings as they arrive.
        /// </summary>
        public ActionResult ObjectContainerControl(ObjectContainerSettings objectContainerSettings)
        {
            objectContainerSettings.LoadColumnSettings(this.SessionJalmeZo);
            _InitializeViewBag();

            return PartialView(objectContainerSettings);
        }

        public ActionResult SearchPanel(ObjectContainerSettings objectContainerSettings)
        {
            _InitializeViewBag();

            return PartialView(objectContainerSettings);
        }

        /// <summary>
        /// The list view can use a container helper cached in the notify-object manager.
        /// </summary>
        public ActionResult ObjectList(ObjectContainerSettings objectContainerSettings)
        {
            _InitializeViewBag();

            // The lookup key is the container OID plus PriorityTag. The pattern match fails on
            // null or on another object type, and in that case ViewBag.ObjectContainerHelper is
            // left unset.
            if (NotifyObjectManager.GetNotifyObject(new NotifyObjectInfo
            {
                Type = ContainerInfoNotifyObject.Name,
                OID = objectContainerSettings.ObjectOID,
                Tag = objectContainerSettings.PriorityTag
            }) is ContainerInfoNotifyObject containerInfo)
            {
                ViewBag.ObjectContainerHelper = containerInfo.ObjectContainerHelper;
            }

            return PartialView(objectContainerSettings);
        }

        public ActionResult PagedList(ObjectContainerSettings objectContainerSettings)
        {
            _InitializeViewBag();

            return PartialView(objectContainerSettings);
        }

        /// <summary>
        /// Removes the selected objects from a container attribute. When a wastebasket applies, the
        /// objects are first linked into it.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteObjects(string containerOID, string containerTag, string[] objectsOIDs)
        {
            // The guest check sits outside the try block, so AccessDenied propagates to the MVC
            // pipeline instead of becoming a JSON error.
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();

            try
            {
                // An empty selection is raised as an exception so that it reaches the client
                // through the same JsonError path as any other failure.
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsToRemove);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var childOIDs = objectsOIDs.ToOIDs();
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);
    
                using (var object_holder = this.SessionJalmeZo.OpenObject(oid))
                {
                    var wasteBasketOID = new FolderFinder(object_holder).WasteBasketOID;
                    // Objects are added to the wastebasket only when a wastebasket exists and the
                    // container is not that wastebasket. For example, deleting from inside the
                    // wastebasket, or where none is found, only removes the links from the
                    // container.
                    if (!wasteBasketOID.IsEquals(object_holder.Id) && !wasteBasketOID.IsEmptyOrUnspecified())
                    {
                        using (var wasteBasketFolder = this.SessionJalmeZo.OpenObject(wasteBasketOID))
                        {
                            var attributeDescriptionHolder = wasteBasketFolder.Category[Schema.Folder.Attributes.Documents.Tag];
                            // Objects are added to the wastebasket's Documents attribute and saved
                            // before they are removed from the source. The source attribute itself
                            // can be any attribute named by the posted tag.
                            wasteBasketFolder.AddObjects(attributeDescriptionHolder, childOIDs);
                            wasteBasketFolder.SaveChanges();
                        }
                    }

                    // The source attribute is resolved from the posted tag through the container's
                    // category.
                    var attribute_description_h = object_holder.Category[propertyTag];
                    object_holder.RemoveObjects(
                        attribute_description_h,
                        childOIDs);
                    object_holder.SaveChanges();
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Applies the same wastebasket rule as DeleteObjects. The work is delegated to a
        /// SearchInSubObjectsHelper built over the container and its attribute, rather than editing
        /// the attribute directly.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteInSubObjects(string containerOID, string containerTag, string[] objectsOIDs)
        {
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();
            try
            {
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsToRemove);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var childOIDs = objectsOIDs.ToOIDs();
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);
                
                using (var object_holder = this.SessionJalmeZo.OpenObject(oid))
                {
                    var wasteBasketOID = new FolderFinder(object_holder).WasteBasketOID;
                    var searchInSubObjectsHelper = new SearchInSubObjectsHelper(object_holder, propertyTag);

                    // This is the inverse of the DeleteObjects condition. If the container is the
                    // wastebasket, or no wastebasket exists, the objects are deleted; otherwise
                    // they are moved into the wastebasket's Documents attribute.
                    if (wasteBasketOID.IsEquals(object_holder.Id) || wasteBasketOID.IsEmptyOrUnspecified())
                    {
                        searchInSubObjectsHelper.DeleteObjects(childOIDs);
                    }
                    else
                    {
                        searchInSubObjectsHelper.MoveObjects(wasteBasketOID, Schema.Folder.Attributes.Documents.Tag, childOIDs);
                    }

                    // Returning inside the using block still disposes the holder after the result
                    // is created.
                    return JsonResult(true, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Copies the selected objects into the container attribute by delegating to the session.
        /// </summary>
        [HttpPost]
        public ActionResult CopyObjects(string containerOID, string containerTag, string[] objectsOIDs)
        {
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();

            try
            {
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsForCopy);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var childOIDs = objectsOIDs.ToOIDs();
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);

                using (var objectHolder = this.SessionJalmeZo.OpenObject(oid))
                {
                    var attribute = objectHolder.Category[propertyTag];
                    // No SaveChanges is called on the holder here; the copy is performed by the
                    // session's CopyObjects.
                    this.SessionJalmeZo.CopyObjects(objectHolder, attribute, childOIDs);
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Adds the selected existing objects to the attribute. Nothing is copied, and the
        /// container is saved once.
        /// </summary>
        [HttpPost]
        public ActionResult AddLinkToObjects(string containerOID, string containerTag, string[] objectsOIDs)
        {
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();

            try
            {
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsForAddReferences);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var childOIDs = objectsOIDs.ToOIDs();
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);

                using (var objectHolder = this.SessionJalmeZo.OpenObject(oid))
                {
                    var attribute = objectHolder.Category[propertyTag];
                    objectHolder.AddObjects(attribute, childOIDs);
                    objectHolder.SaveChanges();
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Moves objects from the parent container's attribute into the target container's
        /// attribute.
        /// </summary>
        [HttpPost]
        public ActionResult MoveObjects(string parentContainerOID, string parentContainerTag, string containerOID, string containerTag, string[] objectsOIDs)
        {
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();
            try
            {
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsForMove);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);
                var childOIDs = objectsOIDs.ToOIDs();

                var parentContainerTOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(parentContainerOID);
                var parentContainerPropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(parentContainerTag);


                // Both the OID and the tag must match for the no-op shortcut. For example, the
                // same container with a different attribute still goes through the full move.
                if (parentContainerTOID.IsEquals(oid) && parentContainerPropertyTag.IsEquals(propertyTag))
                {
                    return JsonResult(true, JsonRequestBehavior.AllowGet);
                }

                // The add and the remove run in one transaction that is committed only after both
                // saves. Any exception skips Commit and goes to JsonError. Objects are linked to
                // the target before they are unlinked from the source.
                using (var transaction = SessionJalmeZo.TransactionManager.BeginTransaction())
                {
                    using (var object_holder1 = SessionJalmeZo.OpenObject(oid))
                    {
                        IAttributeDescriptionHolder attribute_h = object_holder1.Category[propertyTag];
                        object_holder1.AddObjects(attribute_h, childOIDs);
                        object_holder1.SaveChanges();
                    }
                    // The name object_holder1 is reused in a separate scope; this is the source
                    // container, opened after the target has been saved and disposed.
                    using (var object_holder1 = SessionJalmeZo.OpenObject(parentContainerTOID))
                    {
                        IAttributeDescriptionHolder attribute_h = object_holder1.Category[parentContainerPropertyTag];
                        object_holder1.RemoveObjects(attribute_h, childOIDs);
                        object_holder1.SaveChanges();
                    }
                    transaction.Commit();
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Moves objects through a SearchInSubObjectsHelper built over the source (parent)
        /// container and its tag, inside a transaction. Unlike MoveObjects, there is no shortcut
        /// for identical source and target.
        /// </summary>
        [HttpPost]
        public ActionResult MoveObjectsFromSubFolders(string parentContainerOID, string parentContainerTag, string containerOID, string containerTag, string[] objectsOIDs)
        {
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();
            try
            {
                if (objectsOIDs == null || objectsOIDs.Length == 0)
                {
                    throw new Exception(Resources.NoSelectedObjectsForMove);
                }

                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(containerOID);
                var propertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(containerTag);
                var childOIDs = objectsOIDs.ToOIDs();

                var parentContainerTOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(parentContainerOID);
                var parentContainerPropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(parentContainerTag);

                // The source holder is opened before the transaction begins and stays open until
                // after Commit.
                using (var holder = SessionJalmeZo.OpenObject(parentContainerTOID))
                {
                    using (var transaction = SessionJalmeZo.TransactionManager.BeginTransaction())
                    {
                        new SearchInSubObjectsHelper(holder, parentContainerPropertyTag).MoveObjects(oid, propertyTag, childOIDs);
                    
                        transaction.Commit();
                    }
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Swaps the priority values of two objects under priorityTag. Invalid input returns JSON
        /// false before the guest check runs. This action carries no HttpPost attribute.
        /// </summary>
        public ActionResult SwapPriority(string firstObjectOID, int firstObjectIndex, string secondObjectOID, int secondObjectIndex, string priorityTag)
        {
            if (string.IsNullOrWhiteSpace(firstObjectOID) ||
                firstObjectIndex < 0 ||
                string.IsNullOrWhiteSpace(secondObjectOID) ||
                secondObjectIndex < 0 ||
                string.IsNullOrWhiteSpace(priorityTag))
            {
                return JsonResult(false, JsonRequestBehavior.AllowGet);
            }
            
            if (this.IsCurrentUserGuest)
            {
                throw new AccessDenied(Resources.AccessDenied);
            }

            _InitializeViewBag();
            
            try
            {
                var currentPriorityPropTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(priorityTag);

                using (var firstObjectHolder = this.SessionJalmeZo.OpenObject(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(firstObjectOID)))
                using (var secondObjectHolder = this.SessionJalmeZo.OpenObject(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(secondObjectOID)))
                {
                    var firstObjectProp = firstObjectHolder[currentPriorityPropTag];
                    var secondObjectProp = secondObjectHolder[currentPriorityPropTag];

                    // A stored priority wins. The list position sent by the client is used only
                    // when the object has no value for the tag.
                    var firstObjectPriorityIndex = firstObjectProp.Exists
                        ? firstObjectProp.IntValue
                        : firstObjectIndex;
                    var secondObjectPriorityIndex = secondObjectProp.Exists
                        ? secondObjectProp.IntValue
                        : secondObjectIndex;

                    // Equal priorities would make the swap change nothing, so both fall back to
                    // the list positions. For example, if both are stored as 5 with indices 2 and
                    // 3, the first becomes 3 and the second becomes 2.
                    if (secondObjectPriorityIndex == firstObjectPriorityIndex)
                    {
                        firstObjectPriorityIndex = firstObjectIndex;
                        secondObjectPriorityIndex = secondObjectIndex;
                    }

                    // Cross assignment performs the swap. For example, if first is stored as 7 and
                    // second has no value at index 4, first becomes 4 and second becomes 7.
                    firstObjectProp.IntValue = secondObjectPriorityIndex;
                    secondObjectProp.IntValue = firstObjectPriorityIndex;
                    // Each holder saves its own change separately; the second object is saved
                    // before the first.
                    secondObjectHolder.SaveChanges();
                    firstObjectHolder.SaveChanges();
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds a fixed single-select container for choosing a category from the given list.
        /// Objects do not open on click and buttons are hidden.
        /// </summary>
        public ActionResult ChoiceCategoryContainer(string[] categoriesOIDs)
        {
            _InitializeViewBag();

            // Column widths come from the user's settings;
            // ChangeChoiceCategoryContainerColumnSettings writes them back.
            var choiceCategoryContainerSettings = UserSettingsManager.Settings.ObjectContainer.ChoiceCategoryContainer;

            string containerPrefix = "choiceCategoryContainer";

            string detachedOIDs = string.Empty;
            // The category OIDs are joined with ";" into DetachedOIDs. A null or empty array
            // leaves an empty string.
            if (categoriesOIDs != null && categoriesOIDs.Length > 0)
            {
                detachedOIDs = string.Join(";", categoriesOIDs);
            }

            // The restriction is built as helper objects and serialized to a JavaScript string for
            // the view.
            var partialContainerModelForObjectContainer = new ObjectContainerSettings
            {
                PrefixID = containerPrefix,
                DetachedOIDs = detachedOIDs,
                Tag = Schema.Folder.Attributes.Documents.Tag.ToStringRepresentation(),
                DontOpenObjects = true,
                ShowCheckbox = true,
                SingleSelect = true,
                Restriction = new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                    new IRestrictionHelper[]
                    {
                        // Not abstract: the Abstract flag is false, or the category has no Abstract flag at all.
                        new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract, false, DS.relopEQ.ConstVal),
                        new TableRestrictionHelper(DS.resNOT.ConstVal,
                            new IRestrictionHelper[]
                            {
                                new ExistRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract)
                            })
                    }).GetTableRestriction().ToJSString(),
                ColumnSettings = new[]
                {
                    new ObjectContainerColumnSettings
                    {
                        // The three columns are in a fixed order: category OID at width 24, name
                        // and description. ChangeChoiceCategoryContainerColumnSettings reads
                        // widths from positions 1 and 2, so reordering these columns breaks that
                        // save.
                        Columns = new ColumnSettings[]
                        {
                            new ColumnSettings()
                            {
                                // The SortData string below names the DisplayName tag with "&" and
                                // 1, which matches the sort set on the name column.
                                Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                                Width = "24"
                            },
                            new ColumnSettings()
                            {
                                Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(),
                                Width = choiceCategoryContainerSettings.ColumnNameWidth.ToString(),
                                Title = Resources.Name,
                                SortIndex = 1,
                                SortOrder = 1
                            },
                            new ColumnSettings()
                            {
                                Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Description.ToStringRepresentation(),
                                Width = choiceCategoryContainerSettings.ColumnDescriptionWidth.ToString(),
                                Title = Resources.Description
                            }
                        },
                        ShowCheckbox = true
                    }
                },
                SortData = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation() + "&" + 1,
                CustomRowPartialUrl = "~/Views/ChoiceCategory/_ChoiceCategoryContainerRow.cshtml",
                ShowButtons = false
            };
            
            // The view is rendered from an explicit path under ChoiceCategory rather than this
            // controller's view folder.
            return PartialView("~/Views/ChoiceCategory/_ChoiceCategoryContainer.cshtml", partialContainerModelForObjectContainer);
        }

        /// <summary>
        /// Saves the name and description widths only when exactly three columns are posted,
        /// matching the layout built above. Any other count returns success without saving
        /// anything.
        /// </summary>
        public ActionResult ChangeChoiceCategoryContainerColumnSettings(ObjectContainerColumnSettings objectContainerColumnSettings)
        {
            try
            {
                var columnSettingsArray = objectContainerColumnSettings.Columns.ToArray();
                if (columnSettingsArray.Length == 3)
                {
                    var columnNameSetting = columnSettingsArray[1];
                    var descriptionSetting = columnSettingsArray[2];
                    var settingsManager = UserSettingsManager;
                    // An unparsable or zero width falls back to 500 for the name column and 300
                    // for the description column.
                    var colNameWidth = _TryParseWidth(columnNameSetting.Width, 500);
                    settingsManager.Settings.ObjectContainer.ChoiceCategoryContainer.ColumnNameWidth = colNameWidth;
                    var colDescriptionWidth = _TryParseWidth(descriptionSetting.Width, 300);
                    settingsManager.Settings.ObjectContainer.ChoiceCategoryContainer.ColumnDescriptionWidth = colDescriptionWidth;
                    settingsManager.SaveSettings();
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Reads a width that may arrive as an integer or as a decimal with '.' or ','. Only the
        /// integer part is kept, and zero counts as a failure. For example, "312.5" and "312,5"
        /// give 312, "-10" gives -10, and "0", "abc" or "1.2.3" give baseReturnedValue. A null
        /// width throws at Split, and the caller's catch turns that into JsonError.
        /// </summary>
        private int _TryParseWidth(string width, int baseReturnedValue)
        {
            var splittedWidthByPoints = width.Split('.');
            if (splittedWidthByPoints != null && splittedWidthByPoints.Length == 2 && int.TryParse(splittedWidthByPoints[0], out var numFromSplitWidthByPoints) && numFromSplitWidthByPoints != 0)
            {
                return numFromSplitWidthByPoints;
            }

            // The comma form is tried only after the dot form has failed, for example "312,5"
            // splits into "312" and "5".
            var splittedWidthByCommas = width.Split(',');
            if (splittedWidthByCommas != null && splittedWidthByCommas.Length == 2 && int.TryParse(splittedWidthByCommas[0], out var numFromSplitWidthByCommas) && numFromSplitWidthByCommas != 0)
            {
                return numFromSplitWidthByCommas;
            }
            
            // A plain integer is accepted last; the split checks above need exactly two parts, so
            // "312" reaches this step.
            if (int.TryParse(width, out var parsedWidth) && parsedWidth != 0)
            {
                return parsedWidth;
            }

            return baseReturnedValue;
        }

        /// <summary>
        /// Switches change notification for a folder on or off. There is no guest check here, and
        /// the helper is disposed before the JSON result is returned.
        /// </summary>
        public ActionResult ChangesFolderNotification(string folderOID, bool active)
        {
            try
            {
                using (var notificator = new FolderNotificationHelper(SessionJalmeZo, folderOID))
                {
                    notificator.ChangesNotification(active);
                }

                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
