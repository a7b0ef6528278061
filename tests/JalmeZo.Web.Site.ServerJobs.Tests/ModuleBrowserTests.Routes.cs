using System;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using CoordinationResult = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result;
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// Routes (074) in the browser, with the document routing module (040: the approval point's category) beside the business logic
		/// in the server's embedded loader (<see cref="SchemaModules"/>).
		/// </summary>
		[Collection("Site")]
		public sealed class Routes : IClassFixture<SchemaModules>, IDisposable
		{
			readonly ModuleBrowserTests _Page;

			public Routes(SiteWithServer site)
			{
				_Page = new ModuleBrowserTests(site);
			}

			/// <summary>
			/// An employee opens a document's card, sends it through the send dialog on the route template of its type (an approval point
			/// of theirs, as the administrator made it), opens the started point's card and approves it (Agree): the point holds the result.
			/// </summary>
			[Fact]
			public void ADocumentSentOnARouteIsApprovedByThePointsPerformer()
			{
				string name = "Routed " + Guid.NewGuid().ToString("N").Substring(0, 8), login;
				DS.OID type, template, document, performer;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, RoutesSchema.Document.Category.OID },
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
					performer = SchemaModulePagesTests._Executor(document, out login);
					template = data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
						ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Approval of " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(new[] { type }, RoutesSchema.Route.Attributes.LinkedDocumentTypes.Tag));
					data.CreateObject(template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
						ObjectPropertyBuilder.Create(EDMSSchema.Approval.EDMS_Approval.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Approve " + name, ObjectsSchema.PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(performer, RoutesSchema.RoutePoint.Attributes.Executor.Tag));
				}

				// The card's Send on a route menu > the route template: the dialog lists the type's templates, the one checked is sent on.
				_Page._Open("ObjectForm/Show/" + document.Text(), login);
				_Page._Wait(By.XPath("//ul[contains(@class,'OnRouteSendButton')]/preceding-sibling::button")).Click();
				_Page._Wait(By.Id("routeTemplate-button")).Click();
				_Page._Wait(By.XPath("//div[contains(@class,'SendToRouteDialog')]//tr[@data-oid='" + template.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				_Page._Wait(By.CssSelector(".SendToRouteButton")).Click();

				DS.OID point = OIDs.Unspecified;
				using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				{
					_Page._WaitFor(() =>
					{
						foreach (DS.OID route in session.ObjectDataManager.GetChildren(document, RoutesSchema.Document.Attributes.Routes.Tag) ?? new DS.OID[0])
							foreach (DS.OID routePoint in session.ObjectDataManager.GetChildren(route, RoutesSchema.Route.Attributes.RoutePoints.Tag) ?? new DS.OID[0])
								point = routePoint;
						return !OIDs.IsUnspecified(point);
					});

					// The performer opens the point's card and approves it.
					_Page._Open("ObjectForm/Show/" + point.Text(), login);
					_Page._Wait(By.CssSelector("button[id$='-agreeButton']")).Click();
					DS.TPropertyTag result = EDMSSchema.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult;
					_Page._WaitFor(() =>
					{
						DS.ObjectProperty property = session.ObjectDataManager.GetProperties(point, new[] { result })[0];
						return property.PropertyTag.Type == result.Type && OIDs.Equals(property.Value.GetoidVal(), CoordinationResult.AgreeOID);
					});
					// The route's card: its constructor draws the point's cell, whose tooltip is $.fn.uitooltip's (jQuery UI 1.8.20 has none).
					_Page._Open("ObjectForm/Show/" + session.ObjectDataManager.GetChildren(document, RoutesSchema.Document.Attributes.Routes.Tag)[0].Text(), login);
					_Page._Wait(By.CssSelector("div.RouteCellTitle[data-id]"));
				}
				_Page._AssertNoScriptErrors();
			}

			/// <summary>
			/// A route whose point's name holds a backslash (a folder path): the route's card still draws the point's cell in its
			/// constructor (the route data reaches JSON.parse with its escapes kept).
			/// </summary>
			[Fact]
			public void ARoutesConstructorDrawsAPointWhoseNameHoldsABackslash()
			{
				DS.OID template;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					template = data.CreateObject(RoutesSchema.RoutesTemplates.OID, RoutesSchema.RoutesTemplates.Attributes.Routes.Tag,
						ObjectPropertyBuilder.Create(RoutesSchema.Route.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create("Route " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));
					data.CreateObject(template, RoutesSchema.Route.Attributes.RoutePoints.Tag,
						ObjectPropertyBuilder.Create(EDMSSchema.Approval.EDMS_Approval.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(@"Approve Archive\2024", ObjectsSchema.PropertyTags.DisplayName));
				}

				_Page._Open("ObjectForm/Show/" + template.Text());
				_Page._Wait(By.CssSelector("div.RouteCellTitle[data-id]"));
				_Page._AssertNoScriptErrors();
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
