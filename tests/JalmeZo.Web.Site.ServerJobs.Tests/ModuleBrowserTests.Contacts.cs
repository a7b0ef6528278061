using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using ContactsFolder = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ContactsFolder;
using DistributionListHelper = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.DistributionLists.DistributionListHelper;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A contact created in the user's Contacts, named and saved on its card, stands in the Contacts list; checked there, its
		/// "E-mail to user" (137's mailOnContact) opens a new message addressed to it.
		/// </summary>
		[Fact]
		public void AContactIsSavedInContactsAndWrittenTo()
		{
			string login = "contact" + Guid.NewGuid().ToString("N").Substring(0, 8), name = "Anna " + login, address = login + "@example.org";
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			_Open("ObjectBrowser", login);
			string contact = _SaveNewContact(login, name, address);
			_OpenFolder("Contacts");
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + contact + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
			_Wait(By.CssSelector("button[id$='-buttonSendOnContact']")).Click();
			_Wait(By.XPath("//span[@class='email-span'][contains(.,'" + name + "')]"));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A distribution group created in the user's Contacts, named, given a contact of the Contacts folder as its member (its Add's
		/// select dialog) and saved on its card, stands in Contacts with the contact's address among its members.
		/// </summary>
		[Fact]
		public void ADistributionGroupIsSavedWithItsMembers()
		{
			string login = "group" + Guid.NewGuid().ToString("N").Substring(0, 8), name = "Group " + login, address = login + "@example.org";
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			_Open("ObjectBrowser", login);
			string contact = _SaveNewContact(login, "Boris " + login, address);
			_OpenFolder("Contacts");
			_Wait(By.XPath("//button[img[contains(@src,'CreateContact')]]/following-sibling::button[contains(@class,'dropdown-toggle')]")).Click();
			_Wait(By.CssSelector("a[id$='createDistributionGroup']")).Click();
			_Wait(By.XPath("//div[contains(@class,'distributionList-field-row-cell-editor')]//input")).SendKeys(name);
			_Wait(By.CssSelector("button[id$='-importContactsButtonID']")).Click();
			_Wait(By.XPath("//div[contains(@class,'selectDialog-tree')]//a[normalize-space()='Contacts']")).Click();
			_Wait(By.XPath("//div[contains(@class,'selectDialog-list')]//tr[@data-oid='" + contact + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
			_Wait(By.XPath("//table[@id='DistriburionList']//tr[contains(.,'" + address + "')]"));
			_Wait(By.CssSelector("button[id$='button-save']")).Click();
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				DS.OID contacts = UserFolders.Folder(session, "Contacts");
				_WaitFor(() => session.ObjectDataManager.GetChildren(new[] { contacts }, new[] { ContactsFolder.Attributes.Contacts.Tag },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Where(oid => session.ObjectDataManager.GetObjectDisplayName(oid) == name).Any(group =>
					{
						var members = new DistributionListHelper(session);
						members.Load(group);
						return members.Members.Any(member => member.Address == address);
					}));
			}
			_AssertNoScriptErrors();
		}

		/// <summary>Creates a contact in the user's Contacts on its card (Create, its full name and e-mail address, Save) and answers its
		/// OID once the server holds it there.</summary>
		string _SaveNewContact(string login, string name, string address)
		{
			_OpenFolder("Contacts");
			_Wait(By.XPath("//button[img[contains(@src,'CreateContact')]][not(contains(@class,'dropdown-toggle'))]")).Click();
			_Wait(By.CssSelector("input[id$='-contact-FullNameEditorControl']")).SendKeys(name + Keys.Tab);
			_Wait(By.CssSelector("input[id$='-contact-emailAddress']")).SendKeys(address + Keys.Tab);
			_Wait(By.CssSelector("button[id$='button-save']")).Click();
			string contact = null;
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				DS.OID contacts = UserFolders.Folder(session, "Contacts");
				_WaitFor(() => (contact = session.ObjectDataManager.GetChildren(new[] { contacts }, new[] { ContactsFolder.Attributes.Contacts.Tag },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Where(oid => session.ObjectDataManager.GetObjectDisplayName(oid) == name).Select(oid => oid.Text()).FirstOrDefault()) != null);
			}
			return contact;
		}
	}
}
