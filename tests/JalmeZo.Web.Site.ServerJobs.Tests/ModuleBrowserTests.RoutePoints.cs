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
			DS.OID _Type, _Template, _Performer;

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
				_RouteTemplate(folder, EDMSSchema.Approval.EDMS_Approval.Category.OID);

				// The folder's Create, the type chosen (140's choiceCategory ends in 097's createNewObjectForm): the new document's card.
				_Page._Open("ObjectBrowser/Show/" + folder.Text(), _Login);
				_Page._Wait(By.Id("objectContainer"));
				_Page._Browser.ExecuteScript("createNewObjectForm(false, arguments[0], arguments[1], arguments[2]);", folder.Text(),
					DS.TPropertyTagExtensions.ToStringRepresentation(BusinessLogicSchema.Folder.Attributes.Documents.Tag), _Type.Text());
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
			/// A type of document that goes on routes, a route template of it with one point of the category whose executor is a new
			/// employee (the test's user, who may change the object given).
			/// </summary>
			void _RouteTemplate(DS.OID granted, DS.OID pointCategory)
			{
				string name = "Route points " + Guid.NewGuid().ToString("N").Substring(0, 8);
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					_Type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, RoutesSchema.Document.Category.OID },
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					_Performer = SchemaModulePagesTests._Executor(granted, out _Login);
					_Template = data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
						ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Route of " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(new[] { _Type }, RoutesSchema.Route.Attributes.LinkedDocumentTypes.Tag));
					data.CreateObject(_Template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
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

			void _Dbg() //DBG
			{
				System.Threading.Thread.Sleep(8000);
				((ITakesScreenshot)_Page._Browser).GetScreenshot().SaveAsFile("/work/wt/h55/dbg.png");
				System.IO.File.WriteAllText("/work/wt/h55/dbg.html", _Page._Browser.PageSource);
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
