/*
 * Drives the route card's partial form: before loading, it copies the route's show-to-all-users
 * flag, its route-closed notification flag and a read-only flag into the partial form properties.
 * After a save, it writes those values back to the route object and then arranges, validates,
 * starts or attaches the route. The partial form model's ObjectHolder is the shared state:
 * _FormConfiguration reads from it, and _SaveRouteData writes to it and saves it before the route
 * helpers run. AfterSave runs the save, then rebuilds the form properties from the saved object,
 * then raises the grid reload property.
 */
using System;
using JalmeZo.Web.Modules.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using JalmeZo.Web.SimpleControls.Model;

using JalmeZo.Web.Extenders;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;

namespace JalmeZo.Web.Routes.Models.Route
{
	public class RouteControlPartialObjectController : BasePartialViewObjectController
	{
		#region конструтоктор
		public RouteControlPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{ }

		#endregion

		#region методы

		public override void BeforeLoad()
		{
			base.BeforeLoad();
			_FormConfiguration();
		}

		/// <summary>
		/// Fills the form properties from the route object; each missing attribute falls back to
		/// false, so the view gets a boolean for all three flags.
		/// </summary>
		private void _FormConfiguration()
		{
			// The form is always opened editable here; the read-only state of the show-to-all
			// checkbox is sent as its own property below.
			_PartialFormModel.EditMode = EditMode.ViewAndEdit;

			_HideLinkedDocumentTypesForm();

			// Default false covers a route whose attribute has no value.
			bool showRouteForAllUsers = false;
			if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.ShowRouteForAllUsers.Tag].Exists)
			{
				showRouteForAllUsers = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.ShowRouteForAllUsers.Tag].BoolValue;
			}
			_PartialFormModel.SetPartialPropertyValue(RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.ShowRouteForAllUsersPropertyName, showRouteForAllUsers);

			// With no Author attribute the author stays Unspecified, which matches the acting user
			// only if that user's OID is also Unspecified.
			var author = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			if (_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag].Exists)
			{
				author = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag].OID;
			}

			// True only when the user is in neither the view-all-routes group nor the
			// Administrators group and is not the route's author. IsUserInGroups returns an array,
			// and only its first element, for the single group passed, is read. Example: an author
			// who is no administrator gets false here.
			var isAbleToEdit = !_PartialFormModel.ObjectHolder.Session.IsUserInGroups(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Groups.Objects.GroupRouteViewAllRoutesOID)[0] &&
					!_PartialFormModel.ObjectHolder.Session.IsUserInGroups(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID)[0] &&
					!author.Equals(_PartialFormModel.ObjectHolder.Session.ActAsUserOID);

			// The value above is passed on unchanged, so the checkbox is read-only exactly for
			// users who are none of author, administrator or view-all member.
			bool isReadOnly = isAbleToEdit;
			_PartialFormModel.SetPartialPropertyValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.ShowRouteForAllUsersReadonlyPropertyName, isReadOnly);

			var notifyOnRouteFinish = _PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag];
			// A null holder and a holder without a value are both sent to the form as false.
			if (notifyOnRouteFinish == null || !notifyOnRouteFinish.Exists)
			{
				_PartialFormModel.SetPartialPropertyValue(RouteControlPartialFormInfo.FormUniqueName,
					RouteControlPartialFormInfo.NotifyOnRouteFinishName, false);
			}
			else
			{
				_PartialFormModel.SetPartialPropertyValue(RouteControlPartialFormInfo.FormUniqueName,
					RouteControlPartialFormInfo.NotifyOnRouteFinishName, notifyOnRouteFinish.BoolValue);
			}
		}

		/// <summary>
		/// Reads the values posted back into the partial properties, writes them to the route
		/// object and saves it, then hands the route data text to WebRouteHelper. Missing booleans
		/// default to false, so an absent StartRoute flag never starts the route.
		/// </summary>
		private void _SaveRouteData()
		{
			string routeData = _PartialFormModel.GetPartialPropertyStringValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.RouteDataPropertyName);

			bool startRoute = _PartialFormModel.GetPartialPropertyBoolValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.StartRoutePropertyName) ?? false;

			bool showRouteForAllUsers = _PartialFormModel.GetPartialPropertyBoolValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.ShowRouteForAllUsersPropertyName) ?? false;

			bool notifyOnRouteFinish = _PartialFormModel.GetPartialPropertyBoolValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.NotifyOnRouteFinishName) ?? false;

			_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.ShowRouteForAllUsers.Tag].BoolValue = showRouteForAllUsers;
			_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BaseRoute.Attributes.RouteClosedNotification.Tag].BoolValue = notifyOnRouteFinish;

			// The forbidden-attributes list is written only when the current user may change route
			// security settings; otherwise the stored value is left as it is.
			bool ableToModifySecurityRouteSettings = RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(_PartialFormModel.ObjectHolder.Session);

			if (ableToModifySecurityRouteSettings)
			{
				string attributesForbiddenForModification = _PartialFormModel.GetPartialPropertyStringValue(RouteControlPartialFormInfo.FormUniqueName,
					RouteControlPartialFormInfo.AttributesForbiddenForModificationName);

				// A blank list deletes the attribute value. Otherwise the comma-separated text
				// becomes one value per item: "A,B" gives two values. Items are not trimmed, so
				// "A, B" keeps the leading space.
				if (string.IsNullOrWhiteSpace(attributesForbiddenForModification))
				{
					_PartialFormModel.ObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag].DeleteValue();
				}
				else
				{
					_PartialFormModel.ObjectHolder[ProtectionAgainstModificationFieldsRoute.Attributes.AttributesForbiddenForModification.Tag].StringValues = attributesForbiddenForModification.Split(',');
				}
			}
			// Saved here, before either route helper below is created.
			_PartialFormModel.ObjectHolder.SaveChanges();

			// Both helpers are disposed when the block ends, also when an exception is thrown
			// inside it.
			using (WebRouteHelper routeHelper = new WebRouteHelper(_ApplicationController.SessionJalmeZo, _PartialFormModel))
			{
				using (WebRouteManager routeManager = new WebRouteManager(_ApplicationController.SessionJalmeZo))
				{
					// A positive count from ArrangeRoutePoints leads to a start or a validation;
					// zero or less leads to the branch that includes the route in the document
					// card.
					if (routeHelper.ArrangeRoutePoints(routeData) > 0)
					{
						if (startRoute)
						{
							// ResolutionRoutePointFix runs only on the start path, on the same
							// route data, before StartRoute.
							routeHelper.ResolutionRoutePointFix(routeData);
							routeManager.StartRoute(routeHelper.LinkedDocumentOID, routeHelper.RouteObjectHolder.Id);
						}
						else
						{
							routeManager.ValidateRoute(routeHelper.LinkedDocumentOID, routeHelper.RouteObjectHolder.Id);
						}
					}
					else
					//Маршрут не включен в карточку документа, включаем
					{
						// Opens the linked document, adds this route to its Routes attribute and
						// saves it. In lite mode the route is also started at once; otherwise it
						// is only attached.
						using (IObjectHolder linkedDocument = _ApplicationController.SessionJalmeZo.OpenObject(routeHelper.LinkedDocumentOID))
						{
							linkedDocument.AddObjects(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag, routeHelper.RouteObjectHolder.Id);
							linkedDocument.SaveChanges();

							// WebClientSettings is null-checked, so without settings the route is
							// attached but not started.
							if (_ApplicationController.WebClientSettings != null && _ApplicationController.WebClientSettings.LiteMode)
							{
								routeManager.StartRoute(routeHelper.LinkedDocumentOID, routeHelper.RouteObjectHolder.Id);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Order matters: the base save runs first, then the route data is written and processed,
		/// then the form properties are rebuilt from the updated object, and last the
		/// NeedReloadRoutesGrid property is set to true.
		/// </summary>
		public override void AfterSave()
		{
			base.AfterSave();
			_SaveRouteData();
			_FormConfiguration();
			_PartialFormModel.SetPartialPropertyValue(RouteControlPartialFormInfo.FormUniqueName,
				RouteControlPartialFormInfo.NeedReloadRoutesGridPropertyName, true);
		}

		/// <summary>
		/// Hides the first contained form whose container tag maps to the route's
		/// LinkedDocumentTypes attribute. Forms with a blank tag are skipped before conversion, and
		/// the loop stops after the first match.
		/// </summary>
		private void _HideLinkedDocumentTypesForm()
		{
			foreach (var formInfoHolder in _PartialFormModel.FormInfosHolders)
			{
				if (formInfoHolder.FormInfo is Modules.Containers.CustomPartialContainerInfo)
				{
					var formInfo = formInfoHolder.FormInfo as Modules.Containers.CustomPartialContainerInfo;
					if (!string.IsNullOrWhiteSpace(formInfo.ContainerTag) &&
						formInfo.ContainerTag.ToPropertyTag().IsEquals(
							Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocumentTypes.Tag))
					{
						formInfoHolder.Visible = false;
						break;
					}
				}
			}
		}
		#endregion
	}
}
