using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using CoordinationResult = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// Route points' cards and the routes buttons of a new document (074), with the document routing module (040) beside the business
		/// logic (<see cref="SchemaModules"/>); the route template is made as in <see cref="Routes"/>.
		/// </summary>
		[Collection("Site")]
		public sealed class RoutePoints : IClassFixture<SchemaModules>, IDisposable
		{
			readonly ModuleBrowserTests _Page;
			string _Login;
			DS.OID _Type, _Template, _TemplatePoint, _Performer, _Document;

			public RoutePoints(SiteWithServer site)
			{
				_Page = new ModuleBrowserTests(site);
			}

			/// <summary>
			/// An employee creates a document in a folder and, before saving it, sends it on the route template of its type from the
			/// card's routes buttons: the document is saved and the send dialog opens on the saved card (subitCurrentPageAndExecuteCommand),
			/// where the template sends it; the saved document's route has started its point.
			/// </summary>
			[Fact]
			public void ANewDocumentIsSavedAndSentOnARouteInOneStep()
			{
				DS.OID folder;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
					folder = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(BusinessLogicSchema.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("New routed documents", ObjectsSchema.PropertyTags.DisplayName));
				_RouteTemplate(EDMSSchema.Approval.EDMS_Approval.Category.OID, folder);

				// The folder's Documents part, its Create, the type chosen (140's choiceCategory ends in 097's createNewObjectForm): the new document's card.
				_Page._Open("ObjectBrowser/Show/" + folder.Text(), _Login);
				_Page._Wait(By.XPath("//div[@data-containername='Documents']//div[contains(@class,'form-part-title')]")).Click();
				_Page._CreateIn(_Type);
				_Page._Wait(By.XPath("//ul[contains(@class,'OnRouteSendButton')]/preceding-sibling::button")).Click();
				_Page._Wait(By.Id("routeTemplate-button")).Click();
				_Page._Wait(By.XPath("//div[contains(@class,'SendToRouteDialog')]//tr[@data-oid='" + _Template.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				_Page._Wait(By.CssSelector(".SendToRouteButton")).Click();

				using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
					_Page._WaitFor(() => session.ObjectDataManager.GetChildren(folder, BusinessLogicSchema.Folder.Attributes.Documents.Tag)
						.Any(document => !OIDs.IsUnspecified(_Point(session, document))));
				_Page._AssertNoScriptErrors();
			}

			/// <summary>
			/// The point's performer, who sent the document on a route of an execution point (the point's author), returns the point's
			/// document for revision from the point's card: the revision route's point in the dialog (ShowDialogSendDocumentToRevisionRoute),
			/// sent: the document's second route, the revision's, has started its point.
			/// </summary>
			[Fact]
			public void APointsDocumentIsReturnedForRevision()
			{
				_RouteTemplate(EDMSSchema.EDMS_Routes_ExecutionPoint.CategoryId);
				DS.OID point = _SendOnTheCard();
				_Page._Open("ObjectForm/Show/" + point.Text(), _Login);
				_Page._Wait(By.CssSelector("button[id$='-updateExecutionButton']")).Click();
				_Page._Wait(By.CssSelector(".SendToRevisionButton")).Click();
				using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
					_Page._WaitFor(() => session.ObjectDataManager.GetChildren(_Document, RoutesSchema.Document.Attributes.Routes.Tag).Length == 2);
				_Page._AssertNoScriptErrors();
			}

			/// <summary>
			/// A registrar, the performer of a registration point on his registrable document's route, agrees the point on its card: the
			/// new registration record's form in a dialog (showCreateDocumentRegistrationDialog), the number entered and saved; the document
			/// is registered under it and the point agreed.
			/// </summary>
			[Fact]
			public void ARegistrationPointsDocumentIsRegisteredFromThePoint()
			{
				_RouteTemplate(EDMSSchema.Approval.Registration.Category.OID, parent: Registration.Document.Category.OID);
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					administrator.AccessControlManager.GroupManagment.AddUsers(Registration.Groups.Registrators, _Performer);
				}
				DS.OID point = _SendOnTheCard();
				_Page._Open("ObjectForm/Show/" + point.Text(), _Login);
				_Page._Wait(By.CssSelector("button[id$='-agreeButton']")).Click();
				IWebElement editor = _Page._Wait(By.CssSelector(".DocumentRegistrationDialog input[name$='[NewNumber]']"));
				editor.Clear();
				editor.SendKeys("R-" + _Login);
				_Page._Browser.FindElement(By.CssSelector(".DocumentRegistrationDialog button.saveButton")).Click();
				using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
				{
					DS.TPropertyTag result = EDMSSchema.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult;
					_Page._WaitFor(() =>
					{
						DS.ObjectProperty property = session.ObjectDataManager.GetProperties(point, new[] { result })[0];
						return property.PropertyTag.Type == result.Type && OIDs.Equals(property.Value.GetoidVal(), CoordinationResult.AgreeOID);
					});
					Assert.Equal("R-" + _Login, session.ObjectDataManager.GetProperties(_Document, new[] { Registration.Document.Attributes.RegNumber.Tag })[0].Value.GetstrVal());
				}
				_Page._AssertNoScriptErrors();
			}

			/// <summary>
			/// The cards of a route template's copy-reference point and publication point (the views their form infos render).
			/// </summary>
			[Fact]
			public void ACopyReferenceAndAPublicationPointsCardOpen()
			{
				_RouteTemplate(EDMSSchema.EDMS_Routes_CopyReferencePoint.CategoryID);
				DS.OID publication;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
					publication = administrator.ObjectDataManager.CreateObject(_Template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
						ObjectPropertyBuilder.Create(administrator.ObjectDataManager.CategoriesManager.FindCategories("JalmeZo.EDMS.Route.Publication of document in folder")[0], ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Publication point", ObjectsSchema.PropertyTags.DisplayName));
				_Page._Open("ObjectForm/Show/" + _TemplatePoint.Text());
				_Page._Wait(By.CssSelector("div.CopyReferenceRoutePoint"));
				_Page._Open("ObjectForm/Show/" + publication.Text());
				_Page._Wait(By.XPath("//div[@class='PublicationRoutePoint'][contains(.,'Publication point')]"));
				_Page._AssertNoScriptErrors();
			}

			/// <summary>
			/// The test's user sends the document on the route template from its card (as in <see cref="Routes"/>): the started point.
			/// </summary>
			DS.OID _SendOnTheCard()
			{
				_Page._Open("ObjectForm/Show/" + _Document.Text(), _Login);
				_Page._Wait(By.XPath("//ul[contains(@class,'OnRouteSendButton')]/preceding-sibling::button")).Click();
				_Page._Wait(By.Id("routeTemplate-button")).Click();
				_Page._Wait(By.XPath("//div[contains(@class,'SendToRouteDialog')]//tr[@data-oid='" + _Template.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				_Page._Wait(By.CssSelector(".SendToRouteButton")).Click();
				DS.OID point = OIDs.Unspecified;
				using (ISession session = SiteWithServer.Session(_Login, SiteWithServer.Password))
					_Page._WaitFor(() => !OIDs.IsUnspecified(point = _Point(session, _Document)));
				return point;
			}

			/// <summary>
			/// A type of document that goes on routes, a route template of it with one point of the category whose executor is a new
			/// employee (the test's user, who may change the object given, or else a new document of the type).
			/// </summary>
			void _RouteTemplate(DS.OID pointCategory, DS.OID? granted = null, DS.OID? parent = null)
			{
				string name = "Route points " + Guid.NewGuid().ToString("N").Substring(0, 8);
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					_Type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, RoutesSchema.Document.Category.OID }.Concat(parent == null ? new DS.OID[0] : new[] { parent.Value }).ToArray(),
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					if (granted == null)
						granted = _Document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
							ObjectPropertyBuilder.Create(_Type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
					_Performer = SchemaModulePagesTests._Executor(granted.Value, out _Login);
					_Template = data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
						ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Route of " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(new[] { _Type }, RoutesSchema.Route.Attributes.LinkedDocumentTypes.Tag));
					_TemplatePoint = data.CreateObject(_Template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
						ObjectPropertyBuilder.Create(pointCategory, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Point of " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(_Performer, RoutesSchema.RoutePoint.Attributes.Executor.Tag));
				}
			}

			/// <summary>The point of the document's route, or none.</summary>
			static DS.OID _Point(ISession session, DS.OID document)
			{
				foreach (DS.OID route in session.ObjectDataManager.GetChildren(document, RoutesSchema.Document.Attributes.Routes.Tag) ?? new DS.OID[0])
					foreach (DS.OID point in session.ObjectDataManager.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag) ?? new DS.OID[0])
						return point;
				return OIDs.Unspecified;
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
