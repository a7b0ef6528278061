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
using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using CoordinationResult = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// Resolutions (152's resolutions container, 074's resolution point) in the browser, with 040's resolution categories
		/// (<see cref="SchemaModules"/>).
		/// </summary>
		[Collection("Site")]
		public sealed class Resolutions : IClassFixture<SchemaModules>, IDisposable
		{
			readonly ModuleBrowserTests _Page;

			public Resolutions(SiteWithServer site)
			{
				_Page = new ModuleBrowserTests(site);
			}

			/// <summary>
			/// An employee who may set resolutions opens a document with resolutions (040's categories) and its resolutions part, and
			/// clicks Send: the new resolution point's form is shown in the send dialog; its OK starts the resolution's route. With his
			/// lite mode on, the point opened shows the document with the resolution preview, whose Agree agrees the point.
			/// </summary>
			[Fact]
			public void TheResolutionsContainersSendStartsANewResolution()
			{
				string name = "Resolved " + Guid.NewGuid().ToString("N").Substring(0, 8), login;
				DS.OID type, document, author;
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				{
					var data = administrator.ObjectDataManager;
					type = data.CategoriesManager.CreateCategory(new CategoryDescription
					{
						Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
						ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, RoutesSchema.Document.Category.OID, EDMSSchema.ResolutionDocument.Category.OID },
						Attributes = new[]
						{
							new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal }, (int)Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String,
								OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID)
						}
					}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
					document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
						ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
					author = SchemaModulePagesTests._Executor(document, out login);
					administrator.AccessControlManager.GroupManagment.AddUsers(EDMSSchema.Groups.CanSetResolution, author);
				}

				// The card's resolutions part (not loaded with the card): its Send.
				_Page._Open("ObjectForm/Show/" + document.Text(), login);
				_Page._Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'Resolution_16x16')]]")).Click();
				_Page._Wait(By.XPath("//button[img[contains(@src,'CreateResolution_16x16')]]")).Click();
				// The new resolution point's form in the dialog (Routes/CreateResolutionRoute), he its executor (he may set resolutions); its OK
				// (Routes/LinkResolutionRouteAndStart) starts the route: the point is among the document's resolutions.
				_Page._Wait(By.XPath("//div[contains(@class,'SendToResolutionDialog')]//form"));
				_Page._Wait(By.CssSelector(".SendToResolutionButton")).Click();
				DS.OID[] points = null;
				using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
					_Page._WaitFor(() => (points = session.ObjectDataManager.GetChildren(document, EDMSSchema.PropertyTags.CA_IncomingLetter.EDMS_RESOLUTION))?.Length == 1);
				_Page._AssertNoScriptErrors();

				// With his lite mode on (Settings, after the card) the point opens its document (040's resolution is an object with linked
				// document), with 074's resolution preview; its Agree (subscribeControlEvent's handler lets it on) agrees the point.
				_Page._Open("ObjectBrowser", login);
				_Page._OpenSettings();
				_Page._Wait(By.CssSelector("#liteModePositionSelect option[value='AfterCard']")).Click();
				_Page._Browser.FindElement(By.Id("settingsSubmitButton")).Click();
				_Page._Wait(By.CssSelector(".saveresult"));
				_Page._Open("ObjectForm/Show/" + points[0].Text(), login);
				_Page._Wait(By.CssSelector("button[id$='-resolution-agreeButton']")).Click();
				using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				{
					DS.TPropertyTag result = EDMSSchema.PropertyTags.EDMS_Routes_VisePoint.CoordinationResult;
					_Page._WaitFor(() => session.ObjectDataManager.GetProperties(points[0], new[] { result })[0] is DS.ObjectProperty property
						&& property.PropertyTag.Type == result.Type && OIDs.Equals(property.Value.GetoidVal(), CoordinationResult.AgreeOID));
				}
				_Page._AssertNoScriptErrors();
			}

			public void Dispose()
			{
				_Page.Dispose();
			}
		}
	}
}
