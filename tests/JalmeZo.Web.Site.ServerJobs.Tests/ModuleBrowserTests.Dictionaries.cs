using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using TypicalTextSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// The user adds a record to a dictionary of typical texts from its card: 196's texts panel draws 140's Create button, whose
		/// category dialog gives the text record's category to 097's form of the new record; saved with its text and shortcut, the
		/// record is in the dictionary on the server and listed in the panel.
		/// </summary>
		[Fact]
		public void ARecordAddedToADictionaryIsListed()
		{
			string text = "Browser text " + Guid.NewGuid().ToString("N"), shortcut = "bt" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID dictionary;
			using (ISession session = _Site.UserSession())
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				dictionary = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(TypicalTextSchema.TextDictionary.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Typical texts " + shortcut, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(dictionary, session.AccessControlManager.RoleManager.ActAsUserOID, ACL.AllAllowed, ACL.Fields.All);
			}
			_Open("ObjectBrowser/Show/" + dictionary.Text());
			_CreateIn(TypicalTextSchema.Text.Category.OID);
			_Wait(By.Name("Properties[" + TypicalTextSchema.Text.Attributes.Text.Name + "]")).SendKeys(text);
			_Wait(By.Name("Properties[" + TypicalTextSchema.Text.Attributes.ReplaceShortcut.Name + "]")).SendKeys(shortcut);
			_Wait(By.CssSelector("#objectContainer button[id$='button-save']")).Click();
			using (ISession session = _Site.UserSession())
				_WaitFor(() => session.ObjectDataManager.GetChildren(dictionary, TypicalTextSchema.TextDictionary.Attributes.TextRecordsHierarchy.Tag)
					.Select(record => session.ObjectDataManager.GetProperties(record, new[] { TypicalTextSchema.Text.Attributes.Text.Tag })[0])
					.Any(property => property.PropertyTag.Type == TypicalTextSchema.Text.Attributes.Text.Tag.Type && property.Value.GetstrVal() == text));
			_Open("ObjectBrowser/Show/" + dictionary.Text());
			_Wait(By.XPath("//tr[@data-oid][contains(.,'" + text + "')][contains(.,'" + shortcut + "')]"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// The user adds another user to his delegation on the settings page (095): Add opens 196's users picker, whose list is
		/// searched for the other user's name; his row checked and OK, the delegation's list shows him.
		/// </summary>
		[Fact]
		public void AUserChosenInThePickerIsAddedToTheDelegation()
		{
			string other = "deleg" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				user = SiteWithServer.CreateUser(administrator, other);
			_Open("Settings/Show/delegation");
			_Wait(By.CssSelector("button[id$='-buttonAddID']")).Click();
			// The picker's list is loaded into it after its tree: its search box is the one beside the rows.
			_Wait(By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//tbody/tr[@data-oid]"));
			_WaitFor(() =>
			{
				_Browser.FindElement(By.CssSelector(".dictionariesSelectDialog input.searchTextEditControl")).SendKeys(other + Keys.Enter);
				return true;
			});
			// The list searched holds the other user alone: his row's box is checked.
			By rows = By.XPath("//div[contains(@class,'dictionariesSelectDialog')]//tbody/tr[@data-oid]");
			_WaitFor(() => _Browser.FindElements(rows).Count == 1 && _Browser.FindElement(rows).GetAttribute("data-oid") == user.Text());
			_WaitFor(() =>
			{
				_Browser.FindElement(rows).FindElement(By.CssSelector("input.SelectedRowCheckBox")).Click();
				return true;
			});
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + user.Text() + "']"));
			_AssertNoScriptErrors();
		}
	}
}
