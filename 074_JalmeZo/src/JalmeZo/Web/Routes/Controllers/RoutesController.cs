/*
 * Serves the web client's route screens: it renders the route, template, approval-result, executor
 * and collaborator containers as partial views, and answers AJAX calls that create, change, start,
 * stop and delete routes and route points. Most actions wrap one call to a web-side helper
 * (WebRoutePointHelper, WebRouteManager, WebWizzardRouteManager or a module interface reached
 * through InterfaceHolder) and translate the outcome into JSON: true or a small object on success,
 * JsonError on any exception. The wizard actions take a WebRouteInfo from the client and return
 * the identifiers the wizard filled in. Actions that render views call _InitializeViewBag before
 * building their settings model.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Approval;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using static Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SelectForm;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.Views;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using JalmeZo.Web.Dictionaries.Models.SelectObjectContianer;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.Routes.Models.Resolution;
using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.Routes.Models.RoutePoint;
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using static DS.OIDExtensions;
using static DS.TPropertyTagExtensions;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace JalmeZo.Web.Routes.Controllers
{
	/// <summary>
	/// Authorize with no arguments lets only authenticated users reach any action of this
	/// controller.
	/// </summary>
	[Authorize()]
	public class RoutesController : JalmeZo.Web.Controllers.ApplicationController
	{
		/// <summary>
		/// License setting read by ValidateRestrictFreeRouting; when it parses as true, free
		/// routing of some documents is limited to members of particular groups.
		/// </summary>
		private const string _RESTRICT_FREE_ROUTING_LICENSE_KEY = "EDMS_Workflows_RestrictFreeRoutingByGroups";
		
		[NoCache()]
		public ActionResult ShowRoutes(JalmeZo.Web.Models.PartialContainerModel partialContainerModel)
		{
			// The partial view gets the container object's OID string as its model, not the whole
			// PartialContainerModel.
			_InitializeViewBag();
			return PartialView("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.Route._RoutesControl.cshtml", (object)partialContainerModel.ObjectModel.ObjectOID);
		}
		
		[NoCache()]
		public ActionResult ShowRoutesControl(string id)
		{
			_InitializeViewBag();
			// The helper is built from the session, the client settings and the container id, and
			// its EasyContainerSettings becomes the model of the shared easy-container view.
			using (var helper = new RoutesContainerControlViewHelper(SessionJalmeZo, WebClientSettings, id))
				return PartialView("~/Views/EasyContainer/_EasyContainerControl.cshtml", helper.EasyContainerSettings);
		}
		
		public ActionResult AgreePoint(string pointOID, string statusText)
		{
			try
			{
				// The point OID string is converted inside the try, so a bad identifier is
				// reported through JsonError like any failure of Agree; the helper is disposed
				// before the JSON result is built.
				using (var pointHelper = new WebRoutePointHelper(SessionJalmeZo, pointOID.ToOID()))
					pointHelper.Agree(statusText);
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult NotAgreePoint(string pointOID, string statusText)
		{
			try
			{
				// Same pattern as AgreePoint, but records a refusal with the given status text
				// through NotAgree.
				using (var pointHelper = new WebRoutePointHelper(SessionJalmeZo, pointOID.ToOID()))
					pointHelper.NotAgree(statusText);
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult ClosePoint(string pointOID)
		{
			try
			{
				// Closes the point through the helper; no status text is passed here, unlike agree
				// and not-agree.
				using (var pointHelper = new WebRoutePointHelper(SessionJalmeZo, pointOID.ToOID()))
					pointHelper.ClosePoint();
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult AcceptRoutePointToExecution(string pointOID)
		{
			try
			{
				// Marks the point as accepted for execution; errors thrown by the helper come back
				// as JsonError.
				using (var pointHelper = new WebRoutePointHelper(SessionJalmeZo, pointOID.ToOID()))
					pointHelper.AcceptRoutePointToExecution();
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult CreateTemplateFromExistingRoute(string name, string routeOID, bool? departamentRouteTemplates)
		{
			try
			{
				_InitializeViewBag();
				// A missing flag is treated as false, so the template goes to the common templates
				// container unless department templates are asked for explicitly.
				var routesTemplatesContainerOID = _GetRoutesTemplatesContainerOID(departamentRouteTemplates ?? false);
				
				using (var routeManager = new WebRouteManager(SessionJalmeZo))
				{
					// Copies the existing route into the chosen container under the given name; if
					// the user has no department, the container OID passed here is OID.Empty.
					routeManager.CreateTemplateFromExistingRoute(routesTemplatesContainerOID, routeOID.ToOID(), name);
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		[NoCache()]
		public ActionResult ShowTemplateRoutesContainerControl(bool? departamentRouteTemplates, string documentCategoryOID)
		{
			_InitializeViewBag();
			
			var prefixID = "routeTemplateContainer";
			// The same container choice as CreateTemplateFromExistingRoute, so templates saved
			// there are the ones listed here.
			var routesTemplatesContainerOID = _GetRoutesTemplatesContainerOID(departamentRouteTemplates ?? false);
			// The container lists the Routes attribute of the templates container in single-select
			// mode with checkboxes; objects are not opened on click and the column view is not
			// saved.
			var settigns = new ObjectContainerSettings()
			{
				CategoryOID = RoutesTemplates.Category.OID.ToStringRepresentation(),
				ObjectOID = routesTemplatesContainerOID.ToStringRepresentation(),
				Tag = RoutesTemplates.Attributes.Routes.Tag.ToStringRepresentation(),
				PrefixID = prefixID,
				DontOpenObjects = true,
				ShowCheckbox = true,
				SingleSelect = true,
				ColumnSettings = new ObjectContainerColumnSettings[]{ new ObjectContainerColumnSettings()
				{
					Columns = new ColumnSettings[]
					{
						new ColumnSettings(){ Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24"},
						new ColumnSettings(){ Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "500", Title = JalmeZo.Web.Routes.Controllers.Resource.Name }
					},
					ShowCheckbox = true
				}},
				DontSaveView = true
			};
			
			// The helper may return null for a document category, in which case the list stays
			// unrestricted; otherwise the restriction is serialized to a JS string for the client
			// grid.
			var restriction = RouteTemplatesContainerHelper.GetRouteTemplatesContainerRestriction(documentCategoryOID.ToOID());
			if (restriction != null)
				settigns.Restriction = restriction.GetTableRestriction().ToJSString();
				
			settigns.HideMainConatianer = true;
			return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", settigns);
		}
		
		/// <summary>
		/// Picks where route templates live: the common RoutesTemplates object, or the department
		/// of the user the session acts as. Example: with the flag false the result is
		/// RoutesTemplates.OID at once, without reading any user data.
		/// </summary>
		DS.OID _GetRoutesTemplatesContainerOID(bool departamentRouteTemplates)
		{
			if (!departamentRouteTemplates)
				return RoutesTemplates.OID;
			
			// Only the Department property of the acting user is requested, so the first element
			// of the result is the one to check.
			var tableObjectProperties = SessionJalmeZo.ObjectDataManager.GetProperties(SessionJalmeZo.ActAsUserOID, new DS.TPropertyTag[]{Employee.Attributes.Department.Tag});
			// A null result or a first property whose type differs from the Department tag type
			// means no usable department, and OID.Empty is returned instead of a container.
			if (tableObjectProperties == null || tableObjectProperties[0].PropertyTag.Type != Employee.Attributes.Department.Tag.Type)
				return OID.Empty;
			
			// The department reference itself serves as the container that holds department
			// templates.
			return tableObjectProperties[0].Value.GetoidVal();
		}
		
		public ActionResult SendDocumentByRoute(string documentOID, string routeOID, bool startRoute)
		{
			// Both identifiers are checked before anything is sent, so an empty document or
			// template gives a specific message rather than an error from the route module.
			var docOID = documentOID.ToOID();
			var templateOID = routeOID.ToOID();
			if (docOID.IsEmptyOrUnspecified())
				return this.JsonError(false, JalmeZo.Web.Routes.Controllers.Resource.DocumentNotSelected);
			
			if (templateOID.IsEmptyOrUnspecified())
				return this.JsonError(false, JalmeZo.Web.Routes.Controllers.Resource.RouteNotSelected);
			
			try
			{
				// The route manager is resolved from the "Business logic" module by the
				// interface's full name; CreateRoutes takes parallel arrays, here with one
				// document, one template and one start flag.
				using (var actions = new InterfaceHolder<IRouteManager>(SessionJalmeZo, "Business logic", typeof(IRouteManager).FullName))
					actions.Interface.CreateRoutes(new DS.OID[]{docOID}, new DS.OID[]{templateOID}, new bool[]{startRoute});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
			// Reached only when CreateRoutes completes; a failure has already returned through the
			// catch.
			return this.JsonResult(true);
		}
		
		public ActionResult CreateTemporaryRoute(WebRouteInfo webRouteInfo)
		{
			try
			{
				// The wizard manager is not disposed here; all its results are read back from its
				// WebRouteInfo after the call.
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				wizzardManager.CreateSimpleRoute();
				// Returns the new route, its points and their executors so the caller holds the
				// identifiers the wizard created.
				return this.JsonResult(new {routeOID = wizzardManager.WebRouteInfo.RouteOID, pointsOIDs = wizzardManager.WebRouteInfo.PointsOIDs, executorsOIDs = wizzardManager.WebRouteInfo.ExecutorsOIDs});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult FixRoutePointsInRoute(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				// Same response shape as CreateTemporaryRoute, taken from the WebRouteInfo after
				// the points are fixed.
				wizzardManager.FixRoutePointsInRoute();
				return this.JsonResult(new {routeOID = wizzardManager.WebRouteInfo.RouteOID, pointsOIDs = wizzardManager.WebRouteInfo.PointsOIDs, executorsOIDs = wizzardManager.WebRouteInfo.ExecutorsOIDs });
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult LinkRouteAndStart(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				// Only success or failure is reported; no identifiers are returned.
				wizzardManager.LinkRouteAndStart();
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult LinkResolutionRouteAndStart(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				// The route is linked and started before the resolution link is written, so a
				// failure while saving the document still leaves the route started and reports an
				// error.
				wizzardManager.LinkRouteAndStart();
				
				// Only when the client names a current point is that point added to the document's
				// resolution property; otherwise the call behaves like LinkRouteAndStart.
				if (!string.IsNullOrWhiteSpace(webRouteInfo.CurentRoutePointOID))
				{
					using (var document = SessionJalmeZo.OpenObject(webRouteInfo.DocumentOID.ToOID()))
					{
						document.AddObjects(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_RESOLUTION, new DS.OID[]{webRouteInfo.CurentRoutePointOID.ToOID()});
						// Without this save the added resolution reference would stay on the open
						// holder and be lost when it is disposed.
						document.SaveChanges();
					}
				}
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult ExpandRoute(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				wizzardManager.ExpandRoutePoints();
				// Only the point identifiers are returned after expanding the route points.
				return this.JsonResult(new {pointsOIDs = wizzardManager.WebRouteInfo.PointsOIDs});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		[NoCache()]
		public ActionResult RouteEmployeeSelectContianerControl(RouteEmployeeSelectContianerControlInfo routeEmployeeSelectContianerControlInfo)
		{
			_InitializeViewBag();
			// The helper supplies the tree roots the employee picker starts from, sized by the
			// requested icon size.
			var helper = new RootInfoHelper(SessionJalmeZo, routeEmployeeSelectContianerControlInfo.IconSize);
			// An empty restriction lets the picker offer every employee; the two category checks
			// below narrow it for registration and signature points.
			var restriction = string.Empty;
			// Registration points may only be given to members of the Registers group; signature
			// points only to members of the document-signing authority group.
			if (routeEmployeeSelectContianerControlInfo.RoutePointCategoryOID.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Registration.Category.OID))
				restriction = UsersAndGroups.GetUserGroupRestriction(Groups.Registers, SessionJalmeZo).ToJSString();
			if (routeEmployeeSelectContianerControlInfo.RoutePointCategoryOID.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature.Category.OID))
				restriction = UsersAndGroups.GetUserGroupRestriction(AuthorityDocumentsSign.OID, SessionJalmeZo).ToJSString();
			return PartialView(
				"~/Views/EmployeeSelectContianer/_Show.cshtml",
				new SelectObjectContianerInfo()
				{
					ObjectSelectDisplayName = string.IsNullOrWhiteSpace(routeEmployeeSelectContianerControlInfo.FieldDisplayName) ? JalmeZo.Web.Routes.Controllers.Resource.Executors : routeEmployeeSelectContianerControlInfo.FieldDisplayName,
					Roots =	helper.EmployeeSelectRoots,
					MultiSelect = routeEmployeeSelectContianerControlInfo.MultiSelect,
					SelectedObjectsOIDsText = routeEmployeeSelectContianerControlInfo.SelectedObjectsOIDsText,
					Restriction = restriction,
					DisableTreeContextMenu = true
				}
			);
		}
		
		[NoCache()]
		public ActionResult CollaboratorsContainerControl(JalmeZo.Web.Models.PartialContainerModel partialContainerModel)
		{
			_InitializeViewBag();
			
			// Settings start from the partial container model, and the column list is replaced
			// with icon, name and department columns.
			var settings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
			settings.ColumnSettings = new ObjectContainerColumnSettings[]
			{
				new ObjectContainerColumnSettings()
				{
					Columns = new ColumnSettings[]
					{
						new ColumnSettings {Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24"},
						new ColumnSettings {Tag = PropertyTags.DisplayName.ToStringRepresentation(), Width = "500", Title = JalmeZo.Web.Routes.Controllers.Resource.Name },
						new ColumnSettings {Tag = Employee.Attributes.Department.Tag.ToStringRepresentation(),Width = "200", Title = JalmeZo.Web.Routes.Controllers.Resource.Departament }
					},
					ShowCheckbox = true
				}
			};
			var coolaboratorsObjectContainerSettings = new CollaboratorsObjectContainerSettings()
			{
				ObjectContainerSettings = settings
			};
			
			// The point is the object shown by the container, so its state decides whether
			// collaborators may be edited.
			using (var routePointHelper = new WebRoutePointHelper(SessionJalmeZo, partialContainerModel.ObjectModel.ObjectOID.ToOID()))
			{
				// Collaborators can be changed only on a point that has neither started nor
				// closed; for active or closed points the container stays read-only and
				// unrestricted.
				if (!routePointHelper.IsPointActive && !routePointHelper.IsPointClosed)
				{
					// The group restriction is set both as a grid restriction and as
					// GroupRestrict; if a point were both a signature and a registration point,
					// the registration group assigned later would win.
					if (routePointHelper.IsSignaturePoint)
					{
						settings.Restriction = UsersAndGroups.GetUserGroupRestriction(AuthorityDocumentsSign.OID, SessionJalmeZo).ToJSString();
						coolaboratorsObjectContainerSettings.GroupRestrict = AuthorityDocumentsSign.OID.ToStringRepresentation();
					}
					
					if (routePointHelper.IsRegistratonPoint)
					{
						settings.Restriction = UsersAndGroups.GetUserGroupRestriction(Groups.Registers, SessionJalmeZo).ToJSString();
						coolaboratorsObjectContainerSettings.GroupRestrict = Groups.Registers.ToStringRepresentation();
					}
					
					// Editing is enabled for any point not yet started, even when neither group
					// restriction applies.
					coolaboratorsObjectContainerSettings.EditCollaborators = true;
				}
			}
			return PartialView("~/Views/RoutePoint/Collaborators/_CollaboratorsContainerControl.cshtml", coolaboratorsObjectContainerSettings);
		}
		
		public ActionResult CanSendForRegistartion(string documentOID)
		{
			try
			{
				// The documents management interface is looked up in the "EDMS" module by the
				// type's name.
				using (var actions = new InterfaceHolder<IDocumentsManagement>(SessionJalmeZo, "EDMS", typeof(IDocumentsManagement).ToString()))
					if (!actions.Interface.CanSendForRegistartion(documentOID.ToOID()))
						return this.JsonMesage(JalmeZo.Web.Routes.Controllers.Resource.NotSendUnregistration);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
			return this.JsonResult(true);
		}
		
		/// <summary>
		/// Returns true when the user may send the document along a free route point of the given
		/// category, or a message naming the required group. Example: with the license value
		/// "True", a document whose category inherits from RestrictFreeRouting and an examination
		/// point category, a user outside the execution access group gets the SendForExamination
		/// text with that group's display name.
		/// </summary>
		public ActionResult ValidateRestrictFreeRouting(string documentOID, string routePointCategoryOID)
		{
			try
			{
				var accessFreeRoutingByGroupsStr = SessionJalmeZo.GetLicenseValue(_RESTRICT_FREE_ROUTING_LICENSE_KEY);
				var accessFreeRoutingByGroups = false;
				// bool.TryParse leaves false for any value it cannot parse, so a missing or
				// malformed license value switches the restriction off.
				if (!string.IsNullOrEmpty(accessFreeRoutingByGroupsStr))
					bool.TryParse(accessFreeRoutingByGroupsStr, out accessFreeRoutingByGroups);
				if (!accessFreeRoutingByGroups) //Если в лицензии ограничение отсутствует, то возвращаем true
					return this.JsonResult(true);
				
				// Only the first category returned for the single document is checked, including
				// inheritance.
				if (!SessionJalmeZo.CategoriesManager.GetObjectsCategories(new DS.OID[]{documentOID.ToOID()})[0].IsOrInheritedFrom(RestrictFreeRouting.Category.ID)) //Если не является документом с ограничением на самостоятельные маршруты, то ограничение по группам никакой роли не играет
					return this.JsonResult(true); //Если не тот документ, то просто выходим с true
				
				var routePointCategoryOIDObj = routePointCategoryOID.ToOID();
				
				// Execution, auto-closing execution and examination points all require the
				// execution access group; only approval points use the approval group.
				if (routePointCategoryOIDObj.IsEquals(ExecutionPoint.Category.OID))
				{
					// IsUserInGroups answers per group in request order, so index 0 is the answer
					// for the only group asked about.
					if (SessionJalmeZo.IsUserInGroups(new DS.OID[]{RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID})[0])
						return this.JsonResult(true);
					
					var errorMessage = string.Format(JalmeZo.Web.Routes.Controllers.Resource.GroupRestrictErrorText, JalmeZo.Web.Routes.Controllers.Resource.SendForExecution, SessionJalmeZo.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID));
					return this.JsonMesage(errorMessage);
				}
				
				if (routePointCategoryOIDObj.IsEquals(ExecutionAutoClosePoint.Category.OID))
				{
					if (SessionJalmeZo.IsUserInGroups(new DS.OID[]{RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID})[0])
						return this.JsonResult(true);

					var errorMessage = string.Format(JalmeZo.Web.Routes.Controllers.Resource.GroupRestrictErrorText, JalmeZo.Web.Routes.Controllers.Resource.SendForExecutionAutoClose, SessionJalmeZo.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID));
					return this.JsonMesage(errorMessage);
				}
				
				if (routePointCategoryOIDObj.IsEquals(ExaminationPoint.Category.OID))
				{
					if (SessionJalmeZo.IsUserInGroups(new DS.OID[]{RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID})[0])
						return this.JsonResult(true);

					var errorMessage = string.Format(JalmeZo.Web.Routes.Controllers.Resource.GroupRestrictErrorText, JalmeZo.Web.Routes.Controllers.Resource.SendForExamination, SessionJalmeZo.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingExecutionGroupOID));
					return this.JsonMesage(errorMessage);
				}
				
				// Approval points are checked against the separate approval access group.
				if (routePointCategoryOIDObj.IsEquals(EDMS_Approval.Category.OID))
				{
					if (SessionJalmeZo.IsUserInGroups(new DS.OID[]{RestrictFreeRouting.Objects.AccessToRoutingApprovalGroupOID})[0])
						return this.JsonResult(true);

					var errorMessage = string.Format(JalmeZo.Web.Routes.Controllers.Resource.GroupRestrictErrorText, JalmeZo.Web.Routes.Controllers.Resource.SendForApproval, SessionJalmeZo.GetObjectDisplayName(RestrictFreeRouting.Objects.AccessToRoutingApprovalGroupOID));
					return this.JsonMesage(errorMessage);
				}		
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
			// Point categories other than the four listed are not restricted and fall through to
			// true.
			return this.JsonResult(true);
		}
		
		public ActionResult GetRouteDeleteMessageQuestion(string routeOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// The question text to show before deletion comes from the manager and is
					// returned as the JSON payload.
					var message = manager.GetRouteDeleteMessageQuestion(routeOID.ToOID());
					return this.JsonResult(message);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult DeleteRoute(string routeOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// The route is deleted by the manager, and true is returned only if that call
					// does not throw.
					manager.DeleteRoute(routeOID.ToOID());
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult StopRoute(string routeOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// Stops the single route; StopAllRoutes repeats this for every route of a
					// document.
					manager.StopRoute(routeOID.ToOID());
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult StopAllRoutes(string documentOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				using (var loader = new RouteInfoLoader(SessionJalmeZo, documentOID.ToOID()))
				{
					// Initialize must run before Routes and OldRoutes are read; either list may be
					// null or empty and is then skipped.
					loader.Initialize();
					if (loader.Routes != null && loader.Routes.Length > 0)
						foreach (var routeLoadInfo in loader.Routes)
							manager.StopRoute(routeLoadInfo.Route.OID);
					
					if (loader.OldRoutes != null && loader.OldRoutes.Length > 0)
						foreach (var routeLoadInfo in loader.OldRoutes)
							manager.StopRoute(routeLoadInfo.OID);
				}
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult CreateCopyRoute(string documentOID, string routeOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// The manager copies the given route for the given document; only success or
					// failure is returned.
					manager.CreateCopyRoute(documentOID.ToOID(), routeOID.ToOID());
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult StartRoute(string documentOID, string routeOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// Starts the route for the document; errors from the manager return as
					// JsonError.
					manager.StartRoute(documentOID.ToOID(), routeOID.ToOID());
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult CreateRoutePoint(string routeOID, string routePointCategoryOID)
		{
			try
			{
				using (var manager = new WebRouteManager(SessionJalmeZo))
				{
					// The new point's OID is returned as a string so the client can open or fill
					// the point.
					var pointOID = manager.CreateRoutePoint(routeOID.ToOID(), routePointCategoryOID.ToOID());
					return this.JsonResult(new {pointOID = pointOID.ToStringRepresentation()});
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult GetRoutePointItemInfo(string routePointOID)
		{
			try
			{
				// The point is opened first, then its Route reference is followed to open the
				// route that owns it.
				using (var pointObjectHolder = SessionJalmeZo.OpenObject(routePointOID.ToOID()))
				using (var routeObjectHolder = pointObjectHolder[RoutePoint.Attributes.Route.Tag].OpenObject())
				using (var routeHoder = new RouteHolder(routeObjectHolder))
				{
					// Points are loaded into the route holder before state calculation, which
					// works from the holder.
					routeHoder.LoadPoints();
					
					// State is computed for this single point against the session's UTC time
					// converted to local time, so the first element of the result belongs to it.
					var pointsStates = PointsStateCalculator.GetPointsState(SessionJalmeZo, new DS.OID[]{routePointOID.ToOID()}, routeHoder, SessionJalmeZo.UTCTime.ToLocalTime());
					var info = WebRouteHelper.CreatePointItemInfo(pointObjectHolder, pointsStates[0]);
					return this.JsonResult(info.ToJson());
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult AgreeRequiredDocumentDigitalSign(string routePointOID)
		{
			try
			{
				var documentOID = string.Empty;
				using (var pointObjectHolder = SessionJalmeZo.OpenObject(routePointOID.ToOID()))
				{
					// A point without a linked document returns false instead of the object below.
					if (!pointObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag].Exists)
						return this.JsonResult(false);
					
					// The document OID is copied out so the point holder can be closed before the
					// library object is opened.
					documentOID = pointObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag].OID.ToStringRepresentation();
				}

				var requiresDigitalSignature = false;
				// Only the digital-signature setting is loaded from the library object; a missing
				// or absent property leaves the flag false.
				using (var library = SessionJalmeZo.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID, new DS.TPropertyTag[]{Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Attributes.DocumentSignRequiresDigitalSignature.Tag}))
				{
					var requiresDigitalSignatureProperty = library[Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema.Library.Attributes.DocumentSignRequiresDigitalSignature.Tag];
					if (requiresDigitalSignatureProperty != null && requiresDigitalSignatureProperty.Exists)
						requiresDigitalSignature = requiresDigitalSignatureProperty.BoolValue;
				}
				// The client receives the linked document and whether signing it needs a digital
				// signature.
				return this.JsonResult(new {linkedDocument = documentOID, requiresDigitalSignature = requiresDigitalSignature});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		/// <summary>
		/// Builds a revision route for the document linked to the given point, sending it to that
		/// point's executor, and fills the new point's content from the old one.
		/// </summary>
		public ActionResult GetRevisionWebRouteInfo(string routePointOID)
		{
			try
			{
				using (var resolutionObjectHolder = SessionJalmeZo.OpenObject(routePointOID.ToOID()))
				{
					// Both a linked document and an executor must exist; when either is missing
					// the result is plain false.
					if (!resolutionObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag].Exists)
						return this.JsonResult(false);
					
					var documentOID = resolutionObjectHolder[RoutePoint.Attributes.LinkedDocument.Tag].OID.ToStringRepresentation();
					
					if (!resolutionObjectHolder[RoutePoint.Attributes.Executor.Tag].Exists)
						return this.JsonResult(false);
					
					// The new route uses the same document and point category as the original,
					// with its executor as the only executor.
					var info = new WebRouteInfo()
					{
						DocumentOID = documentOID,
						RoutePointCategoryOID = resolutionObjectHolder.CategoryId.ToStringRepresentation(),
						SelectedExecutorsOIDs = new string[] {resolutionObjectHolder[RoutePoint.Attributes.Executor.Tag].OID.ToStringRepresentation()}
					};
					
					var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, info);
					wizzardManager.CreateSimpleRoute();
					
					// The first point of the newly created route receives the revision text, which
					// is saved at once.
					using (var routePointObjectHolder = SessionJalmeZo.OpenObject(wizzardManager.WebRouteInfo.PointsOIDs[0]))
					{
						// The revision text is built from the original point's id, not from the
						// new point.
						var content = new RouteRevisionHelper(SessionJalmeZo, resolutionObjectHolder.Id).RevisionContent;
						routePointObjectHolder[RoutePoint.Attributes.Content.Tag].StringValue = content;
						routePointObjectHolder.SaveChanges();
					}
					
					// Unlike the other wizard actions, these response fields are PascalCase.
					return this.JsonResult(new {DocumentOID = documentOID, RouteOID = wizzardManager.WebRouteInfo.RouteOID, PointsOIDs = wizzardManager.WebRouteInfo.PointsOIDs});
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		/// <summary>
		/// There is no try/catch here, so failures in opening the document or in the helper
		/// propagate instead of returning JsonError.
		/// </summary>
		public ActionResult ResultOfApprovalContainer(string documentOID)
		{
			using (var document = SessionJalmeZo.OpenObject(documentOID.ToOID()))
			using (var resultOfApproval = new ResultOfApprovalHelper(SessionJalmeZo))
			{
				// The document is assigned to the helper before RoutesOIDs and Restriction are
				// read from it.
				resultOfApproval.Document = document;
				var routesOIDs = resultOfApproval.RoutesOIDs;
				var restriction = resultOfApproval.Restriction;
				
				_InitializeViewBag();
				
				var prefixID = "routeTemplateContainer";
				ObjectContainerSettings settigns;
				// The container lists the given route objects through their RoutePoints attribute,
				// with executor, report and report date columns and a custom row view; objects may
				// be opened and no checkbox is shown.
				settigns = new ObjectContainerSettings()
				{
					CategoryOID = EDMS_Approval.Category.OID.ToStringRepresentation(),
					ObjectsOIDs = routesOIDs.ToSplitString(),
					Tag = Route.Attributes.RoutePoints.Tag.ToStringRepresentation(),
					PrefixID = prefixID,
					DontOpenObjects = false,
					SingleSelect = true,
					Restriction = restriction.ToJSString(),
					ColumnSettings = new ObjectContainerColumnSettings[]{ new ObjectContainerColumnSettings()
					{
						Columns = new ColumnSettings[]
						{
							new ColumnSettings(){ Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24"},
							new ColumnSettings(){ Tag = RoutePoint.Attributes.Executor.Tag.ToStringRepresentation(), Width = "300", Title = JalmeZo.Web.Routes.Controllers.Resource.Executor },
							new ColumnSettings(){ Tag = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT.ToStringRepresentation(), Width = "200", Title = JalmeZo.Web.Routes.Controllers.Resource.ExecutorReport },
							new ColumnSettings(){ Tag = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE.ToStringRepresentation(), Width = "200", Title = JalmeZo.Web.Routes.Controllers.Resource.DateOfReport }
						},
						ShowCheckbox = false
					}},
					CustomRowPartialUrl = "~/Views/Approval/_ResultOfApprovalContainerRow.cshtml",
				};
				settigns.HideMainConatianer = true;
				return PartialView("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", settigns);
			}
		}
		
		public ActionResult GetRouteTemplateThatCanBeStartedImmediately(string documentCategoryOID)
		{
			try
			{
				// Whatever template the selector returns is reported, and canStartImmediately is
				// always true in the response.
				var templateOID = new RouteForDocumentTypeSelector(SessionJalmeZo).GetRouteTemplateThatCanBeStartedImmediately(documentCategoryOID.ToOID());
				return this.JsonResult(new {templateOID = templateOID.ToStringRepresentation(), canStartImmediately = true});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		/// <summary>
		/// Stores a column width in the user's route grid view for the document. Example: with
		/// columns A visible, B hidden and C visible, columnIndex 1 refers to C, because the index
		/// counts visible columns only.
		/// </summary>
		public ActionResult ChangeRouteViewColumnWidth(string documentOID, int columnIndex, int width)
		{
			// Declared outside the try so the finally block can dispose it on every path.
			IObjectHolder routeViewObject = null;
			try
			{
				routeViewObject = RouteGridFieldSettingsManager.OpenRouteViewObject(SessionJalmeZo, documentOID.ToOID());
				// When no view object can be opened the call is treated as done and true is
				// returned.
				if (routeViewObject == null)
					return this.JsonResult(true);
				
				var settings = RouteGridFieldSettingsManager.LoadColumnsSettings(routeViewObject);
				var visibleSettings = settings.Where(item => item.Visible).ToArray();
				// An index at or past the number of visible columns changes nothing, yet the
				// settings are still saved; a negative index throws and comes back as JsonError.
				if (visibleSettings.Length > columnIndex)
					visibleSettings[columnIndex].Width = width;
				
				// The whole settings list, hidden columns included, is written back.
				RouteGridFieldSettingsManager.SaveColumnsSettings(routeViewObject, settings);
				// The view is marked as belonging to the user the session acts as.
				routeViewObject[UserView.Attributes.User.Tag].OID = SessionJalmeZo.ActAsUserOID;
				
				// IsNew is read before saving; after the save the parent is also saved so a newly
				// created view is kept with it.
				var isNew = routeViewObject.IsNew;
				routeViewObject.SaveChanges();
				if (isNew)
					routeViewObject.Parent.SaveChanges();
				
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
			finally
			{
				if (routeViewObject != null)
				{
					routeViewObject.Dispose();
					routeViewObject = null;
				}
			}
		}
		
		public ActionResult GetRouteStructure(string routeOID)
		{
			try
			{
				// The route's point structure is serialized to JSON and returned.
				using (var routeObjectHolder = SessionJalmeZo.OpenObject(routeOID.ToOID()))
					return this.JsonResult(WebRouteHelper.GetPointsStructure(routeObjectHolder).ToJson());
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult AddNextRoutePoint(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				wizzardManager.AddNextRoutePoint();
				// Returns the current point, executors and all points as filled in by the wizard
				// after adding the next point.
				return this.JsonResult(new {curentRoutePointOID = wizzardManager.WebRouteInfo.CurentRoutePointOID, executorsOIDs = wizzardManager.WebRouteInfo.ExecutorsOIDs, pointsOIDs = wizzardManager.WebRouteInfo.PointsOIDs});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult SaveRoutePoints(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				// When the flag is set, points are saved for real and their authors changed before
				// the common SaveRoutePoints step, which runs in every case.
				if (webRouteInfo.RealSaveRoutePoints)
				{
					wizzardManager.RealSaveRoutePoints();
					wizzardManager.ChangeAuthorsInPoints();
				}
				
				wizzardManager.SaveRoutePoints();
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult RemoveRoutePoints(string routeOID, string currentRoutePointOID, string[] pointsOIDToRemove)
		{
			try
			{
				// A null or empty list is a no-op that still returns true.
				if (pointsOIDToRemove == null || pointsOIDToRemove.Length == 0)
					return this.JsonResult(true);
				
				using(var routeObjectHolder = SessionJalmeZo.OpenObject(routeOID.ToOID()))
				{
					var pointsOIDs = pointsOIDToRemove.ToOIDs();
					// The OIDs are taken out of the route's RoutePoints list; if a current point
					// is named, they are also taken out of its NextRoutePoints.
					routeObjectHolder.RemoveObjects(Route.Attributes.RoutePoints.Tag, pointsOIDs);
					if (!string.IsNullOrWhiteSpace(currentRoutePointOID))
					{
						using (var pointObjectHolder = SessionJalmeZo.OpenObject(currentRoutePointOID.ToOID()))
						{
							pointObjectHolder.RemoveObjects(RoutePoint.Attributes.NextRoutePoints.Tag, pointsOIDs);
							// The current point is saved before the route, so a failure saving the
							// route leaves the point already changed.
							pointObjectHolder.SaveChanges();
						}
					}
					
					routeObjectHolder.SaveChanges();
					return this.JsonResult(true);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		public ActionResult CreateResolutionRoute(WebRouteInfo webRouteInfo)
		{
			try
			{
				var wizzardManager = new WebWizzardRouteManager(SessionJalmeZo, webRouteInfo);
				// The point category is forced to execution point, whatever the client sent,
				// before the resolution route is created.
				webRouteInfo.RoutePointCategoryOID = ExecutionPoint.Category.OID.ToStringRepresentation();
				wizzardManager.CreateResolutionRoute();
				// The client gets the route and the current point produced by the wizard.
				return this.JsonResult(new {routeOID = wizzardManager.WebRouteInfo.RouteOID, curentRoutePointOID = wizzardManager.WebRouteInfo.CurentRoutePointOID});
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		/// <summary>
		/// Brings the resolution's executors in line with the requested list. Example: current
		/// executors {A, B} and requested {B, C} give update {B}, create {C} and remove {A}.
		/// </summary>
		public ActionResult ChangeResolution(string resolutionOID, string[] executorsOIDs, DateTime? executionDate, string content)
		{
			try
			{
				// A point that is not a resolution, or a missing execution date, makes the call a
				// no-op that returns true.
				if (!WebRouteHelper.IsResolutionPoint(SessionJalmeZo, resolutionOID.ToOID()) || !executionDate.HasValue)
					return this.JsonResult(true);
					
				using (var resolutionHelper = new ResolutionWebRoutePointHelper(SessionJalmeZo, resolutionOID.ToOID()))
				{
					resolutionHelper.UpdateResolutionControlsState();
					// All sets compare OIDs with OID.EqualityComparer, so a repeated executor in
					// the request is handled once.
					var currentExecutorsOIDs = new HashSet<DS.OID>(resolutionHelper.ExecutorsOIDs, OID.EqualityComparer.Instance);
					var toUpdateExecutorsOIDs = new HashSet<DS.OID>(OID.EqualityComparer.Instance);
					var toCreateExecutorsOIDs = new HashSet<DS.OID>(OID.EqualityComparer.Instance);
					var toRemoveExecutorsOIDs = new HashSet<DS.OID>(OID.EqualityComparer.Instance);
					
					// A null executor list is treated as empty, so every current executor ends up
					// in the remove set.
					foreach (var executorOIDStr in executorsOIDs ?? new string[0])
					{
						if (currentExecutorsOIDs.Contains(executorOIDStr.ToOID()))
							toUpdateExecutorsOIDs.Add(executorOIDStr.ToOID());
						else
							toCreateExecutorsOIDs.Add(executorOIDStr.ToOID());
					}
					
					// Any current executor not kept by the request is scheduled for removal.
					foreach (var executorOID in resolutionHelper.ExecutorsOIDs)
					{
						if (!toUpdateExecutorsOIDs.Contains(executorOID))
							toRemoveExecutorsOIDs.Add(executorOID);
					}
					
					// Updates, creations and removals run in this order, all with the same content
					// and execution date.
					resolutionHelper.UpdatePoints(toUpdateExecutorsOIDs.ToArray(), content, executionDate.Value);
					resolutionHelper.CreatePoints(toCreateExecutorsOIDs.ToArray(), content, executionDate.Value);
					resolutionHelper.RemovePoints(toRemoveExecutorsOIDs.ToArray());
					
					// The resolution point's own content is written and saved only when it differs
					// ordinally from the helper's current content.
					if (string.CompareOrdinal(content, resolutionHelper.Content) != 0)
					{
						resolutionHelper.RoutePointObjectHolder[RoutePoint.Attributes.Content.Tag].StringValue = content;
						resolutionHelper.RoutePointObjectHolder.SaveChanges();
					}
				}
				
				return this.JsonResult(true);
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
		
		[NoCache()]
		public ActionResult ShowOldRoutes(string id, string showNumberHiddenRoutes)
		{
			try
			{
				// Convert.ToInt32 gives 0 for null and throws on non-numeric text, which is then
				// returned as JsonError instead of a view.
				var oldRoutesCount = Convert.ToInt32(showNumberHiddenRoutes);
				_InitializeViewBag();
				using (var helper = new RoutesContainerControlViewHelper(SessionJalmeZo, this.WebClientSettings, id))
				{
					// The helper is told how many hidden old routes to show before its container
					// settings are rendered.
					helper.ShowOldRoutes(oldRoutesCount);
					return PartialView("~/Views/EasyContainer/_EasyContainerControl.cshtml", helper.EasyContainerSettings);
				}
			}
			catch(Exception ex)
			{
				return this.JsonError(ex);
			}
		}
	}
}
