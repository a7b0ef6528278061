/*
 * Drives the web object form: it shows objects in full, control, partial and dialog views, creates
 * child objects inside a container property, saves posted forms, and answers JSON calls about
 * categories, locks and property values. The display actions share _InitializeShowData, which
 * fills the view bag, reads and clears a one-shot "resultSaveForm" flag in the session, and loads
 * a PartialFormModel. The POST Create sets that flag, so the next display reports the save result.
 * Creation goes through _CreateObject, which picks the object that really receives the new child.
 * Category lists come from _GetAvailableCategoriesOIDs and are then narrowed by route rules, user
 * settings and, optionally, abstractness.
 */
namespace JalmeZo.Web.ObjectForm.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Routing;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LinkedDocuments;
    using Dravodor.TemplateLibrary;
    using DS;
    using global::JalmeZo.Web.Controllers;
    using global::JalmeZo.Web.Extenders;
    using global::JalmeZo.Web.Helpers;
    using global::JalmeZo.Web.Models;
    using System.Runtime.CompilerServices;
    using OID = DS.OID;
    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


    /// <summary>
    /// The [Authorize] attribute on the class makes every action below require an authenticated
    /// request.
    /// </summary>
    [Authorize]
    public class ObjectFormController : ApplicationController
    {
        /// <summary>
        /// These three OIDs are matched only in _GetAvailableCategoriesOIDs: the first against the
        /// route's linked document category, the other two against the current user's groups, and
        /// only when the license value below reads as true.
        /// </summary>
        public static OID RestrictFreeRoutingCategoryOID = OIDConverter.FromString("000000046D1510F9DC8A4137B0BCE3C2099EA6CD");
        public static OID AccessToRoutingExecutionGroupOID = OIDConverter.FromString("00000004B39B06422D7649FC96B43010FA4FB521");
        public static OID AccessToRoutingApprovalGroupOID = OIDConverter.FromString("0000000415DF6B17FF51420188D492D501374B3C");

        /// <summary>
        /// The license value read under this key must parse as the bool true to turn on the group
        /// checks; a missing, empty or unparsable value leaves them off.
        /// </summary>
        private const string _RESTRICT_FREE_ROUTING_LICENSE_KEY = "EDMS_Workflows_RestrictFreeRoutingByGroups";

        /// <summary>
        /// Shows the document linked to id when there is exactly one, otherwise id itself, while
        /// OpeningOID keeps the id that was asked for.
        /// </summary>
        [NoCache]
        public ActionResult Show(string id)
        {
            try
            {
                var partialModel = _InitializeShowData(_GetLinkedDocument(id), id);
                partialModel.ViewMode = ViewMode.View;
                return View("Show", partialModel);
            }
            catch (Exception e)
            {
                // Communication failures are rethrown to the caller; any other exception is put in
                // the view bag and rendered by _ShowError.
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
                return View("_ShowError");
            }
        }

        /// <summary>
        /// Unlike Show, there is no linked-document lookup: the loaded object and the opening OID
        /// are both id.
        /// </summary>
        [NoCache]
        public ActionResult ShowControl(string id)
        {
            try
            {
                var partialModel = _InitializeShowData(id, id);
                partialModel.ViewMode = ViewMode.ControlView;
                return View("ShowControl", partialModel);
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
                return View("_ShowError");
            }
        }

        /// <summary>
        /// With showLinkedDocument true (the default), the linked-document lookup applies as in
        /// Show; false loads id as given.
        /// </summary>
        [NoCache]
        public ActionResult ShowPartial(string id, string prefix, bool? is_mobile, bool showLinkedDocument = true)
        {
            try
            {
                // Clearing ModelState makes the view render from the freshly loaded model rather
                // than from posted values, which matters when the POST Create calls this action
                // after a save.
                ModelState.Clear();
                var partialModel = _InitializeShowData(showLinkedDocument ? _GetLinkedDocument(id) : id, id);
                partialModel.ViewMode = ViewMode.PartialView;
                partialModel.AdditionalPrefix = prefix;
                // A missing is_mobile value counts as false.
                partialModel.IsMobile = is_mobile.GetValueOrDefault();
                return PartialView("_Show", partialModel);
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
                return View("_ShowError");
            }
        }

        /// <summary>
        /// Opens id as given, with field names under the fixed prefix "dialogPref" and the form set
        /// to edit only.
        /// </summary>
        [NoCache]
        public ActionResult ShowDialogPartial(string id)
        {
            try
            {
                var partialModel = _InitializeShowData(id, id);
                partialModel.AdditionalPrefix = "dialogPref";
                partialModel.ViewMode = ViewMode.PartialView;
                partialModel.EditMode = EditMode.EditOnly;
                return PartialView("_Show", partialModel);
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
                return View("_ShowError");
            }
        }

        /// <summary>
        /// Returns the OID string of the one document linked to id. A null result, an empty one or
        /// several linked documents all fall back to id; for example, two linked documents give
        /// back id unchanged.
        /// </summary>
        private string _GetLinkedDocument(string id)
        {
            var parentDocumentOID = id.ToOID();
            OID[] linkedDocumentOIDs = LinkedDocumentsHelper.GetLinkedDocumentsOIDs(this.SessionJalmeZo, new OID[] { parentDocumentOID }, parentDocumentOID);
            if (linkedDocumentOIDs != null && linkedDocumentOIDs.Length == 1)
                return linkedDocumentOIDs[0].ToStringRepresentation();
            return id;
        }

        /// <summary>
        /// Loads the form model for id, with openingOID kept as the OID the user opened. The
        /// session flag is read once and cleared here, so a successful save shows only on the first
        /// display after it; the cast expects a bool to be stored there.
        /// </summary>
        private PartialFormModel _InitializeShowData(string id, string openingOID)
        {
            _InitializeViewBag();
            if (Session["resultSaveForm"] != null && (bool)Session["resultSaveForm"])
            {
                ViewBag.ResultSaveForm = true;
                Session["resultSaveForm"] = null;
            }

            var partialModel = new PartialFormModel();
            partialModel.ObjectOID = id;
            partialModel.OpeningOID = openingOID;
            partialModel.Load(this);
            return partialModel;
        }

        /// <summary>
        /// The object is created as soon as the form is requested; this action then shows the new
        /// object's form in full view.
        /// </summary>
        [NoCache]
        public ActionResult Create(string parentObjectOID, string tag, string categoryOID)
        {
            _InitializeViewBag();
            PartialFormModel model = _CreateInternal(parentObjectOID, tag, categoryOID);
            model.ViewMode = ViewMode.View;
            return View("_Show", model);
        }

        /// <summary>
        /// Same as the GET Create, rendered as a partial view.
        /// </summary>
        [NoCache]
        public ActionResult CreatePartial(string parentObjectOID, string tag, string categoryOID)
        {
            _InitializeViewBag();
            PartialFormModel model = _CreateInternal(parentObjectOID, tag, categoryOID);
            model.ViewMode = ViewMode.PartialView;
            return PartialView("_Show", model);
        }

        /// <summary>
        /// Creates the object, then loads a form model for it; ViewMode is left for the caller to
        /// set.
        /// </summary>
        private PartialFormModel _CreateInternal(string parentObjectOID, string tag, string categoryOID)
        {
            _InitializeViewBag();
            OID newDocOID = _CreateObject(parentObjectOID, tag, categoryOID);
            var partialModel = new PartialFormModel();
            partialModel.ObjectOID = newDocOID.ToStringRepresentation();
            partialModel.Load(this);
            return partialModel;
        }

        /// <summary>
        /// Creates a new object in the container property tag of parentObjectOID and returns its
        /// OID. The object that receives it (creator) is the real source of a virtual container,
        /// the dictionary object of a reference container, or the container itself.
        /// </summary>
        private OID _CreateObject(string parentObjectOID, string tag, string categoryOID)
        {
            using (IObjectHolder container = this.SessionJalmeZo.OpenObject(parentObjectOID.ToOID()))
            {
                IObjectHolder creator = null;
                IObjectHolder openedObject = null;

                bool isLinkedOrObserved;
                bool isRecursive;
                OID[] cascadedContainers;
                // Besides the result, this call reports whether the virtual container is linked or
                // observed; a virtual container that is neither cannot take new objects, so
                // creation stops here before anything else is opened.
                bool isVirtualContainer = ObjectContainerHelper.IsVirtualContainer(container, tag.ToPropertyTag(), out isLinkedOrObserved, out isRecursive, out cascadedContainers);

                if (isVirtualContainer && !isLinkedOrObserved)
                {
                    throw new JalmeZoException(Resource.ImpossibleCreateInVirtualFolder);
                }

                try
                {
                    IAttributeDescriptionHolder containerAttribute;
                    ICategoryDescriptionHolder categoryDescriptionHolder;

                    if (isVirtualContainer)
                    {
                        try
                        {
                            // Any failure while resolving or opening the real source object is
                            // swallowed; the null check below turns it into the same "impossible
                            // to create" error.
                            OID objectSourceOID = ((ISessionHolder)container).Session.ObjectDataManager.VirtualContainersManager.GetRealObjectSourceOID(container.Id, tag.ToPropertyTag());
                            openedObject = ((ISessionHolder)container).Session.OpenObject(objectSourceOID);
                            creator = openedObject;
                        }
                        catch
                        {
                        }

                        if (openedObject == null)
                        {
                            throw new JalmeZoException(Resource.ImpossibleCreateInVirtualFolder);
                        }
                    }

                    // The attribute is first read from the container; the branches below may swap
                    // it for the dictionary's Documents attribute or the source object's
                    // attribute.
                    containerAttribute = container[tag.ToPropertyTag()].Attribute;
                    if (creator == null)
                    {
                        creator = container;
                        // For a container that holds object references and names a dictionary, the
                        // new object is created in the dictionary's Documents property; the
                        // container gets a reference to it later through the deferred link below.
                        if (container != null && containerAttribute != null
                            && ObjectContainerHelper.IsContainerByObjectReferences(containerAttribute)
                            && !containerAttribute.AttributeDescription.DictionaryOID.IsEmptyOrUnspecified())
                        {
                            openedObject = ((ISessionHolder)container).Session.OpenObject(containerAttribute.AttributeDescription.DictionaryOID);
                            creator = openedObject;
                            containerAttribute = creator.Category[Folder.Attributes.Documents.Tag];
                        }
                    }
                    else
                    {
                        // For a virtual container, the attribute is taken from the real source
                        // object under the same tag.
                        containerAttribute = creator[tag.ToPropertyTag()].Attribute;
                    }

                    // The category defaults to the one the container attribute holds; a non-blank
                    // categoryOID replaces it with the first category the manager returns for that
                    // OID.
                    categoryDescriptionHolder = containerAttribute.ContainedCategory;

                    if (!string.IsNullOrWhiteSpace(categoryOID))
                    {
                        categoryDescriptionHolder = this.SessionJalmeZo.CategoriesManager.GetCategories(new OID[] { categoryOID.ToOID() })[0];
                    }

                    using (IObjectHolder newObject = creator.CreateObject(containerAttribute, categoryDescriptionHolder))
                    {
                        // The new object is marked as read before its first save.
                        newObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded].BoolValue = true;

                        // Holders that implement IObjectHolderExtender get AllowSavingToServer
                        // cleared before SaveChanges; others are saved without it. The POST
                        // actions, where saving the form can change ObjectOID, follow from this.
                        IObjectHolderExtender extender = newObject as IObjectHolderExtender;
                        if (extender != null)
                        {
                            extender.AllowSavingToServer = false;
                        }
                        newObject.SaveChanges();

                        // This tests the original container's attribute, not the swapped one, so a
                        // reference container has the new object queued for linking under tag in
                        // container.Id through the "Business logic" external module.
                        if (ObjectContainerHelper.IsContainerByObjectReferences(container[tag.ToPropertyTag()].Attribute))
                        {
                            ((IDeferredAddLinksManager)this.SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
                                "Business logic",
                                typeof(IDeferredAddLinksManager).FullName))
                            .Add(newObject.Id, tag.ToPropertyTag(), container.Id);
                        }

                        return newObject.Id;
                    }
                }
                finally
                {
                    // openedObject, the source or dictionary object, is disposed even when
                    // creation throws; the container is disposed by its using block, and creator
                    // only points at one of the two.
                    Disposable.TryDisposeAndClear(ref openedObject);
                }
            }
        }

        /// <summary>
        /// Returns the available categories as a JSON array of OID strings, after also removing
        /// those the user's settings disable for creation. Any failure comes back as a JSON error.
        /// </summary>
        public ActionResult AvailableCategoriesOIDs(string parentObjectOID, string tag, bool includeAbstractCategories)
        {
            try
            {
                var excludedCategories = new OIDSet();
                var categoriesOIDs = _GetAvailableCategoriesOIDs(parentObjectOID, tag, includeAbstractCategories);

                var disabledForCreationCategories = this.SessionJalmeZo.UserSettingsManager.Settings.DisabledForCreationCategories;
                if (disabledForCreationCategories != null && disabledForCreationCategories.Length > 0)
                {
                    excludedCategories.Add(OIDConverter.FromStrings(disabledForCreationCategories));
                }

                var result = new List<OID>();
                foreach (OID oid in categoriesOIDs)
                {
                    if (!excludedCategories.ContainsKey(oid))
                    {
                        result.Add(oid);
                    }
                }
                return JsonResult(OIDConverter.ToStrings(result.ToArray()), JsonRequestBehavior.AllowGet);
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds the candidate category list, then removes route-driven exclusions and, unless
        /// asked not to, abstract categories. The parent object is opened twice: once for
        /// candidates, once for the route check.
        /// </summary>
        private DS.OID[] _GetAvailableCategoriesOIDs(string parentObjectOID, string tag, bool includeAbstractCategories)
        {
            var categoriesOIDs = new List<DS.OID>();
            using (IObjectHolder parentObject = this.SessionJalmeZo.OpenObject(parentObjectOID.ToOID()))
            {
                IObjectPropertyHolder p = parentObject[Folder.Attributes.DocumentTypesAvailableToCreate.Tag];
                bool needParentAttribute = false;
                if (p != null)
                {
                    // needParentAttribute is true only for the Documents tag, so other tags use
                    // the category subtree even when the folder lists allowed types.
                    needParentAttribute = PropertyTag.Equals(Folder.Attributes.Documents.Tag, tag.ToPropertyTag());
                }
                if (p != null && needParentAttribute && p.Exists)
                {
                    // The folder's own list of document types: the OIDs of the child objects of
                    // that property are used as category OIDs.
                    using (IObjectContainer container = p.OpenChildrenObjectsContainer())
                    {
                        categoriesOIDs.AddRange(container.GetObjectOIDs(0, false));
                    }
                }
                else
                {
                    IAttributeDescriptionHolder containerAttribute = parentObject.Category[tag.ToPropertyTag()];
                    if (containerAttribute.ContainedCategory == null)
                    {
                        // Without a contained category there is no subtree to offer, so the
                        // request fails with ArgumentException.
                        throw new ArgumentException("containerAttribute.ContainedCategory is null", "containerAttribute");
                    }
                    OID rootCategoryOID = containerAttribute.ContainedCategory.Id;
                    // The root category and its child categories are offered; the root is added
                    // last.
                    categoriesOIDs.AddRange(this.SessionJalmeZo.ObjectDataManager.CategoriesManager.GetChildCategories(rootCategoryOID, false));
                    categoriesOIDs.Add(rootCategoryOID);
                }
            }
            var excludedCategories = new OIDSet();
            using (IObjectHolder parentObject = this.SessionJalmeZo.OpenObject(parentObjectOID.ToOID()))
            {
                // When the parent has an existing LinkedDocument property, the linked document's
                // category drives exclusions: forbidden point categories always, and the group
                // checks only when the license allows.
                IObjectPropertyHolder p = parentObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag];
                if (p != null && p.Exists)
                {
                    var linkedDocumentOID = p.OID;
                    using (IObjectHolder linkedDocument = this.SessionJalmeZo.OpenObject(linkedDocumentOID))
                    {
                        var linkedDocumentCategory = linkedDocument.Category;
                        if (linkedDocumentCategory != null)
                        {
                            OIDSet cateroriesWithPoints = null;
                            cateroriesWithPoints = new AllowedPointCategories().GetForbiddenPointsCategories(linkedDocumentCategory);
                            if (cateroriesWithPoints != null && cateroriesWithPoints.Count > 0)
                            {
                                excludedCategories.AddRange(cateroriesWithPoints.ToArray());
                            }

                            var licenseValue = this.SessionJalmeZo.GetLicenseValue(_RESTRICT_FREE_ROUTING_LICENSE_KEY);
                            bool restrictFreeRouting = false;
                            if (!string.IsNullOrEmpty(licenseValue))
                            {
                                // A value that fails to parse leaves restrictFreeRouting false.
                                bool.TryParse(licenseValue, out restrictFreeRouting);
                            }

                            // The group checks apply only when the license is on and the linked
                            // document's category is RestrictFreeRoutingCategoryOID or inherits
                            // from it.
                            if (restrictFreeRouting && linkedDocumentCategory.IsOrInheritedFrom(RestrictFreeRoutingCategoryOID))
                            {
                                // The two group checks are independent: a user outside the
                                // execution group loses three fixed categories, one outside the
                                // approval group loses two, and one outside both loses all five.
                                if (!this.SessionJalmeZo.IsUserInGroups(new DS.OID[] { AccessToRoutingExecutionGroupOID })[0])
                                {
                                    excludedCategories.Add(new OID[] { OIDConverter.FromString("00000004A4CF4A93228A47D29D23C465DBF3F023") });
                                    excludedCategories.Add(new OID[] { OIDConverter.FromString("00000004D854F9E627424BACB08AA434B17F7885") });
                                    excludedCategories.Add(new OID[] { OIDConverter.FromString("00000004A072E60AE1D147A084A3FF55AD5EF599") });
                                }
                                if (!this.SessionJalmeZo.IsUserInGroups(new DS.OID[] { AccessToRoutingApprovalGroupOID })[0])
                                {
                                    excludedCategories.Add(new OID[] { OIDConverter.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61") });
                                    excludedCategories.Add(new OID[] { OIDConverter.FromString("0000000426B2FECE05B249B99E6709CAEFA5F88D") });
                                }
                            }
                        }
                    }
                }
            }

            var availableCategories = new List<DS.OID>();
            foreach (OID oid in categoriesOIDs)
            {
                if (!excludedCategories.ContainsKey(oid))
                {
                    availableCategories.Add(oid);
                }
            }

            // Abstract filtering is skipped when the caller wants abstract categories or when
            // nothing is left to filter.
            if (includeAbstractCategories || availableCategories.Count == 0)
            {
                return availableCategories.ToArray();
            }

            return this._ExcludeAbstractCategory(availableCategories.ToArray());
        }

        /// <summary>
        /// Looks up descriptions for the given OIDs and keeps those not flagged Abstract, in the
        /// order the descriptions are returned.
        /// </summary>
        private OID[] _ExcludeAbstractCategory(OID[] categoriesOIDs)
        {
            CategoryDescription[] descriptions = SessionJalmeZo.CategoriesManager.GetCategoriesDescription(categoriesOIDs);
            List<OID> result = new List<OID>();
            foreach (CategoryDescription descr in descriptions)
            {
                if (descr.Abstract) continue;
                result.Add(descr.CategoryOID);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Always leaves out abstract categories and passes the rest as indexed route values; for
        /// two categories A and B the keys are "categoriesOIDs[0]"=A and "categoriesOIDs[1]"=B,
        /// which the model binder reads back as an array.
        /// </summary>
        public ActionResult AvailableCategoriesControl(string parentObjectOID, string tag)
        {
            var categoriesOIDs = _GetAvailableCategoriesOIDs(parentObjectOID, tag, false);
            var dictionary = new RouteValueDictionary();
            for (int i = 0; i < categoriesOIDs.Length; i++)
            {
                dictionary["categoriesOIDs[" + i.ToString() + "]"] = categoriesOIDs[i].ToStringRepresentation();
            }
            return RedirectToAction("ChoiceCategoryContainer", "ObjectContainer", dictionary);
        }

        /// <summary>
        /// Creates the object without loading a form and returns its OID as JSON, or the failure as
        /// a JSON error.
        /// </summary>
        public ActionResult CreateObjectOID(string parentObjectOID, string tag, string categoryOID)
        {
            try
            {
                OID newDocOID = _CreateObject(parentObjectOID, tag, categoryOID);
                return JsonResult(newDocOID.ToStringRepresentation(), JsonRequestBehavior.AllowGet);
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Saves a posted form for a newly created object. The OID is captured before Save because
        /// saving can change partialFormModel.ObjectOID.
        /// </summary>
        [NoCache]
        [ValidateInput(false), HttpPost]
        public ActionResult Create(PartialFormModel partialFormModel)
        {
            try
            {
                _InitializeViewBag();
                string newObjectOID = partialFormModel.ObjectOID;
                // A failed save re-renders the form with the posted model.
                if (!partialFormModel.Save(this))
                {
                    return PartialView("_Show", (object)partialFormModel);
                }

                // Picked up and cleared by the next _InitializeShowData, so the following display
                // reports a successful save.
                Session["resultSaveForm"] = true;

                // The CloseWindow value of the system commands form ends the request with the
                // close script instead of a view.
                if (partialFormModel.GetPartialPropertyBoolValue(SystemCommandsNames.FormUniqueName, "CloseWindow").GetValueOrDefault())
                    return CloseCurrentForm();

                // Full and control views get a redirect partial that reopens the saved object by
                // its current OID.
                if (partialFormModel.ViewMode == ViewMode.View)
                {
                    return PartialView("_RedirectOpenForm", partialFormModel.ObjectOID);
                }
                if (partialFormModel.ViewMode == ViewMode.ControlView)
                {
                    return PartialView("_RedirectOpenFormControl", partialFormModel.ObjectOID);
                }
                ViewBag.NeedPushState = true;
                ViewBag.FunctionJSOnLoadPage = partialFormModel.FunctionJSOnLoadPage;
                // The function's arguments name the object by the OID it had before the server gave it its own.
                ViewBag.FunctionJSArguments = partialFormModel.FunctionJSArguments?.Replace(newObjectOID, partialFormModel.ObjectOID);

                // Other view modes reopen the saved object in place as a partial view, with the
                // linked-document lookup on.
                return ShowPartial(partialFormModel.ObjectOID, string.Empty, partialFormModel.IsMobile, true);
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
            }
            // Reached only after a non-communication exception: the form is shown again with the
            // error in the view bag.
            return PartialView("_Show", (object)partialFormModel);
        }

        /// <summary>
        /// Clears the save flag and returns a script. In new-window mode the script closes the
        /// window; otherwise it shows a reloader, pushes the last opened folder's URL and reloads
        /// the container with that folder.
        /// </summary>
        public ActionResult CloseCurrentForm()
        {
            Session["resultSaveForm"] = null;
            if (this.WebClientSettings.ShowDocumentInNewWindow)
            {
                return Content("<script type='text/javascript'>window.close();</script>");
            }

            var webClientUserSettingsHelper = new UserFoldersHelper(this.SessionJalmeZo, this.WebClientSettings, this.Request.Cookies);
            string lastOpenFolderOID = webClientUserSettingsHelper.LastOpenFolderOID;
            string url = "/ObjectBrowser/Show/" + lastOpenFolderOID;
            bool showDocumentInNewWindow = this.WebClientSettings.ShowDocumentInNewWindow;
            // The URL and folder OID are JavaScript-string encoded before being placed inside the
            // quoted script arguments.
            return Content("<script type='text/javascript'>var itemID = 'objectContaner'; showReloader(itemID, " + (showDocumentInNewWindow ? "true" : "false") + "); webClientPushStateInternal('', '" + HttpUtility.JavaScriptStringEncode(url) + "', ''); reloadContainer(itemID, '" + HttpUtility.JavaScriptStringEncode(lastOpenFolderOID) + "', '');</script>");
        }

        /// <summary>
        /// Saves a form posted for an existing object and shows it again as a partial view.
        /// </summary>
        [NoCache]
        [ValidateInput(false), HttpPost]
        public ActionResult Show(PartialFormModel partialFormModel)
        {
            try
            {
                _InitializeViewBag();
                bool result = partialFormModel.Save(this);
                // A ResultSaveForm already set during Save is kept; only when none was set does
                // the bool result fill it.
                if (ViewBag.ResultSaveForm == null)
                {
                    ViewBag.ResultSaveForm = result;
                }
                // The session flag is cleared so that a later GET display does not report this
                // save again.
                if (Session["resultSaveForm"] != null)
                {
                    Session["resultSaveForm"] = null;
                }

                if (partialFormModel.GetPartialPropertyBoolValue(SystemCommandsNames.FormUniqueName, "CloseWindow").GetValueOrDefault())
                    return CloseCurrentForm();

            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                ViewBag.ErrorResultSaveForm = e;
            }
            return PartialView("_Show", partialFormModel);
        }

        /// <summary>
        /// Saves the form and answers with JSON, with no view rendered.
        /// </summary>
        [NoCache]
        [ValidateInput(false), HttpPost]
        public ActionResult Save(PartialFormModel partialFormModel)
        {
            try
            {
                _InitializeViewBag();
                partialFormModel.Save(this);

                // The saved object's OID: a new object's differs from the one its form had.
                return JsonResult(partialFormModel.ObjectOID, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCominicationException(e))
                    throw e;
                return JsonError(e, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Tries to lock id for two minutes and answers true when the lock is taken.
        /// </summary>
        [HttpPost]
        public ActionResult TryLockObject(string id)
        {
            OID lockedUserOID;
            if (!this.SessionJalmeZo.ObjectDataManager.TryLockObject2(id.ToOID(), out lockedUserOID, new TimeSpan(0, 2, 0)))
            {
                // A lock refused because the acting user already holds it still counts as success.
                if (this.SessionJalmeZo.ActAsUserOID.IsEquals(lockedUserOID))
                {
                    return JsonResult(true, JsonRequestBehavior.AllowGet);
                }

                // For a lock held by someone else, the holder's name and OID are returned in an
                // ObjectLockedException as a JSON error. Exceptions from the lock call itself are
                // not caught here.
                UserInfo lockedUserInfo = this.SessionJalmeZo.AccessControlManager.UserManagment.GetUserInfos(new OID[] { lockedUserOID })[0];
                return JsonError(new ObjectLockedException(lockedUserInfo.FullName, lockedUserInfo.UserOID, string.Format(Resource.ObjectWithIDLockedByUser, lockedUserInfo.FullName)), JsonRequestBehavior.AllowGet);
            }

            return JsonResult(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlocks id if it is locked; an empty or unspecified OID returns true without opening
        /// anything.
        /// </summary>
        [HttpPost]
        public ActionResult UnlockObject(string id)
        {
            OID objectOID = id.ToOID();
            try
            {
                if (!objectOID.IsEmptyOrUnspecified())
                {
                    using (IObjectHolder holder = this.SessionJalmeZo.OpenObject(objectOID))
                    {
                        // Changes are saved only when the object was locked, so unlocking an
                        // unlocked object writes nothing.
                        if (holder.Locked)
                        {
                            holder.Locked = false;
                            holder.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.AllowGet);
            }
            return JsonResult(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns one JSON value per tag, in the order of tags. An empty or unspecified OID gives
        /// an empty result.
        /// </summary>
        [HttpPost]
        public ActionResult GetObjectProperties(string objectOID, string[] tags)
        {
            OID oid = objectOID.ToOID();
            if (oid.IsEmptyOrUnspecified())
            {
                return JsonResult(new {result = new object[0]}, JsonRequestBehavior.AllowGet);
            }

            try
            {
                using (IObjectHolder objectHolder = this.SessionJalmeZo.OpenObject(oid))
                {
                    List<object> propertiesValues = new List<object>();
                    // A missing property yields null in its slot; for tags [a, b] where only a
                    // exists, the result is [value of a, null]. A null tags array fails inside the
                    // try and comes back as a JSON error.
                    foreach (string tag in tags)
                    {
                        TPropertyTag propertyTag = tag.ToPropertyTag();
                        var property = objectHolder[propertyTag];
                        if (!property.Exists)
                        {
                            propertiesValues.Add(null);
                            continue;
                        }
                        propertiesValues.Add(PartialFormModel.GetJSONValue(objectHolder, property.Attribute));
                    }

                    return JsonResult(new { result = propertiesValues.ToArray() }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
