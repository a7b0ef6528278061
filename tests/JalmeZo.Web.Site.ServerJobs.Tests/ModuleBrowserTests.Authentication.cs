using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using OpenQA.Selenium;
using Xunit;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A user whose password must change on his next sign-in signs in (059), is shown the change page, enters a new password twice
		/// and reaches the object browser; signed in with the new password, a folder's form opened alone (ObjectForm/ShowControl, in
		/// 097's simple layout) lists its message.
		/// </summary>
		[Fact]
		public void AUserWhosePasswordMustChangeChangesItAndReachesTheBrowser()
		{
			string login = "renew" + Guid.NewGuid().ToString("N").Substring(0, 8), newPassword = "Renewed-2";
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				administrator.AccessControlManager.UserManagment.ChangeInfo(new UserInfo
				{
					UserOID = SiteWithServer.CreateUser(administrator, login), AccountOptions = AccountOptions.ChangePasswordOnNextLogon
				}, ChangeUserInfo.AccountOptions);
			_Open("ObjectBrowser", login);
			_Wait(By.Id("NewPassword")).SendKeys(newPassword);
			_Browser.FindElement(By.Id("ConfirmPassword")).SendKeys(newPassword);
			_Browser.FindElement(By.Id("changePasswordButton")).Click();
			_Wait(By.XPath("//div[@id='mainTree_TreeView']//li[contains(@class,'jstree-open')]//a[normalize-space()='Inbox']"));

			DS.OID inbox;
			using (ISession session = SiteWithServer.Session(login, newPassword))
				UserFolders.PutMessage(session, inbox = UserFolders.Folder(session, "Inbox"), "Renewal report");
			_Browser.Navigate().GoToUrl(_Site.Url + "ObjectForm/ShowControl/" + inbox.Text());
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid][contains(.,'Renewal report')]"));
			_Browser.GetScreenshot().SaveAsFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "test-results", "ShowControl.png"));
			_AssertNoScriptErrors();
		}
	}
}
