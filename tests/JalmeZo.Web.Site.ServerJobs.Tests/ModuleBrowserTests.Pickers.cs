using System;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using Statistics = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A card's references to an employee and to a department (158's helper: the employee picker for the users' dictionary, 196's
		/// showDepartmentSelectDialog for the departments'): the employee picker's search by name (its `search` handler, on the site's
		/// users) lists the user alone, who is chosen; in the department picker a unit is chosen in its department's list, opened in the tree; both are saved.
		/// </summary>
		[Fact]
		public void AnEmployeeFoundByNameAndADepartmentArePickedOnACard()
		{
			string name = "Picked " + Guid.NewGuid().ToString("N").Substring(0, 8), login = "found" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user, department, unit, document;
			DS.TPropertyTag[] tags;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				user = SiteWithServer.CreateUser(administrator, login);
				department = administrator.ObjectDataManager.CreateObject(BusinessLogicSchema.DepartmentDictionary.Folder.OID, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Department " + name, ObjectsSchema.PropertyTags.DisplayName));
				unit = administrator.ObjectDataManager.CreateObject(department, BusinessLogicSchema.DepartmentDictionary.Attributes.Departments.Tag,
					ObjectPropertyBuilder.Create(BusinessLogicSchema.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Unit " + name, ObjectsSchema.PropertyTags.DisplayName));
				DS.OID type = _PickersType(administrator, name, null, new[] { "Performer", "Unit" }, new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
					BusinessLogicSchema.DepartmentDictionary.Folder.OID }, out tags);
				document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
				using (ISession session = _Site.UserSession())
					administrator.ObjectDataManager.AccessControlManager.SetACL(document, session.AccessControlManager.RoleManager.ActAsUserOID, ACL.AllAllowed, ACL.Fields.All);
			}
			_Open("ObjectForm/Show/" + document.Text());
			_Wait(By.CssSelector("button[id$='button-beginEdit']")).Click();
			string dialog = "//div[contains(@class,'dictionariesSelectDialog')]", rows = dialog + "//tbody/tr[@data-oid]";
			_Wait(By.XPath("//div[contains(@class,'ObjectReferenceEditControl')][input[@name='Properties[Performer]']]//button[contains(@id,'-selectButtonID')]")).Click();
			// The search takes the list shown (the favourites') once it is loaded.
			_WaitFor(() => _Browser.FindElements(By.XPath(dialog + "//div[contains(@class,'ObjectContainerInternal')]")).Count != 0);
			_WaitFor(() =>
			{
				_Browser.FindElement(By.XPath(dialog + "//input[contains(@class,'searchTextEditControl')]")).SendKeys(login + Keys.Enter);
				return true;
			});
			_WaitFor(() => _Browser.FindElements(By.XPath(rows)).Count == 1 && _Browser.FindElement(By.XPath(rows)).GetAttribute("data-oid") == user.Text());
			_WaitFor(() =>
			{
				_Browser.FindElement(By.XPath(rows + "//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				return true;
			});
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			_WaitFor(() => _Browser.FindElements(By.XPath(dialog)).Count == 0);

			_Wait(By.XPath("//div[contains(@class,'ObjectReferenceEditControl')][input[@name='Properties[Unit]']]//button[contains(@id,'-selectButtonID')]")).Click();
			// The departments' tree opened, the department's list holds its unit.
			_Wait(By.XPath(dialog + "//li[@id='" + BusinessLogicSchema.DepartmentDictionary.Folder.OID.Text() + "']/ins")).Click();
			_Wait(By.XPath(dialog + "//a[normalize-space()='Department " + name + "']")).Click();
			_WaitFor(() =>
			{
				_Browser.FindElement(By.XPath(rows + "[@data-oid='" + unit.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				return true;
			});
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			_Wait(By.CssSelector("button[id$='button-endEdit']")).Click();
			using (ISession session = _Site.UserSession())
				_WaitFor(() =>
				{
					DS.ObjectProperty[] values = session.ObjectDataManager.GetProperties(document, tags);
					return values[0].PropertyTag.Type == tags[0].Type && OIDs.Equals(values[0].Value.GetoidVal(), user)
						&& values[1].PropertyTag.Type == tags[1].Type && OIDs.Equals(values[1].Value.GetoidVal(), unit);
				});
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A document with work statistics (the Statistics.Document category) on the card of a statistics operator: 196's statistics
		/// form (StatisticContianer/_Show) lists its entries, the user and his review count.
		/// </summary>
		[Fact]
		public void AStatisticsOperatorSeesADocumentsStatistics()
		{
			string login = "stat" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID document;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID user = SiteWithServer.CreateUser(administrator, login);
				administrator.AccessControlManager.GroupManagment.AddActors(Statistics.OperatorsGroup.OID, new[] { user });
				DS.OID type = _PickersType(administrator, "Statistics " + login, Statistics.Document.Category.OID, new[] { "Reviewer" },
					new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID }, out DS.TPropertyTag[] tags);
				document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create("Reviewed " + login, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.CreateObject(document, Statistics.Document.Attributes.StatisticsEntries.Tag,
					ObjectPropertyBuilder.Create(Statistics.Entry.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(user, Statistics.Entry.Attributes.User.Tag), ObjectPropertyBuilder.Create(user, Statistics.Entry.Attributes.ActingUser.Tag),
					ObjectPropertyBuilder.Create(7, Statistics.Entry.Attributes.ReviewCount.Tag),
					ObjectPropertyBuilder.Create(DateTime.UtcNow.AddHours(-1), Statistics.Entry.Attributes.FirstAccessTime.Tag),
					ObjectPropertyBuilder.Create(DateTime.UtcNow, Statistics.Entry.Attributes.LastAccessTime.Tag),
					ObjectPropertyBuilder.Create(TimeSpan.FromMinutes(5).Ticks, Statistics.Entry.Attributes.ReviewTime.Tag),
					ObjectPropertyBuilder.Create(2L, Statistics.Entry.Attributes.AmountOfChanges.Tag));
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);
			}
			_Open("ObjectForm/Show/" + document.Text(), login);
			By row = By.XPath("//table[contains(@class,'StatisticContainer')]//tr[td[1][normalize-space()='Web user " + login + "']][td[3][normalize-space()='7']]");
			By titles = By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'Statistic_16')]]");
			_Wait(titles);
			foreach (IWebElement title in _Browser.FindElements(titles))
				if (_Browser.FindElements(row).Count == 0 || !_Browser.FindElement(row).Displayed)
					title.Click();
			_Wait(row);
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A document with mailing (133's Object with Mailing) on its card: 152's mailing container, an IToolBarInfo, draws its toolbar.
		/// </summary>
		[Fact]
		public void ADocumentsMailingDrawsItsToolbar()
		{
			string name = "Mailed " + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID document;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID type = _PickersType(administrator, name, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMailing.Category.CategoryOID, new[] { "Reviewer" },
					new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID }, out DS.TPropertyTag[] tags);
				document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
				using (ISession session = _Site.UserSession())
					administrator.ObjectDataManager.AccessControlManager.SetACL(document, session.AccessControlManager.RoleManager.ActAsUserOID, ACL.AllAllowed, ACL.Fields.All);
			}
			_Open("ObjectForm/Show/" + document.Text());
			_Wait(By.XPath("//div[contains(@class,'form-part-title')][img[contains(@src,'Mailing_16x16')]]")).Click();
			_Wait(By.CssSelector("button[id$='-newMailWithoutAttach']"));
			_AssertNoScriptErrors();
		}

		/// <summary>A document type of the business logic (and of the other parent given), with single references to the dictionaries given.</summary>
		static DS.OID _PickersType(ISession administrator, string name, DS.OID? parent, string[] attributes, DS.OID[] dictionaries, out DS.TPropertyTag[] tags)
		{
			var descriptions = new AttributeDescription[attributes.Length];
			for (int i = 0; i < attributes.Length; i++)
				descriptions[i] = new AttributeDescription(attributes[i], attributes[i], "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptOID.ConstVal }, (int)AttributeFormat.ObjectReference,
					BusinessLogicSchema.Document.Category.OID, OIDs.Unspecified, dictionaries[i], OIDs.Unspecified, OIDs.Unspecified,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryAttributeOID);
			DS.OID type = administrator.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription
			{
				Name = name, DisplayName = name, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
				ParentCategoryOIDs = parent == null ? new[] { BusinessLogicSchema.Document.Category.OID } : new[] { BusinessLogicSchema.Document.Category.OID, parent.Value },
				Attributes = descriptions
			}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
			CategoryDescription made = administrator.ObjectDataManager.CategoriesManager.GetCategoryDescription(type, CategoryDescription.Fields.All, AttributeDescription.Fields.All, false);
			tags = Array.ConvertAll(attributes, attribute => Array.Find(made.Attributes, a => a.Name == attribute).Tag);
			return type;
		}
	}
}
