using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>The modules' pages reached by their own address in a real browser (chromium through chromedriver), as a user clicks; each
	/// test fails on a script error in the browser's log.</summary>
	[Collection("Site")]
	public sealed partial class ModuleBrowserTests : IDisposable
	{
		readonly SiteWithServer _Site;
		readonly ChromeDriver _Browser;

		public ModuleBrowserTests(SiteWithServer site)
		{
			_Site = site;
			var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
			options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--window-size=1280,900");
			options.SetLoggingPreference(LogType.Browser, LogLevel.All);
			ChromeDriverService service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
			service.HideCommandPromptWindow = true;
			_Browser = new ChromeDriver(service, options, TimeSpan.FromSeconds(120));
		}

		/// <summary>
		/// From the object browser the header's menu (the modules' menu entries) opens Settings, where a setting saved is shown again;
		/// the header shows the signed-in user and signs him out.
		/// </summary>
		[Fact]
		public void AChangedSettingIsKept()
		{
			_Open("ObjectBrowser");
			_OpenSettings();
			string before = _Wait(By.Name("Properties[GridRowCount]")).GetAttribute("value");
			_SaveGridRowCount("35");
			_Wait(By.XPath("//div[@id='headerBar']/a[contains(@href,'/ObjectBrowser/')]")).Click();
			_OpenSettings();
			Assert.Equal("35", _Wait(By.Name("Properties[GridRowCount]")).GetAttribute("value"));
			// The site's user keeps its settings for the other tests of the running server.
			_SaveGridRowCount(before);
			// 157's notify hub is not hosted: every page goes on without its connection.
			Assert.Null(_Browser.ExecuteScript("return signalRConnection.getConnectionId();"));
			Assert.Contains(_Site.Login, _Browser.FindElement(By.Id("CurrentUserIdentityInHeaderBar")).Text);
			_Browser.FindElement(By.Id("logoffButton")).Click();
			_Wait(By.Id("connectButton"));
			_AssertNoScriptErrors();
		}

		/// <summary>The shown folder's Create: the category chosen in its dialog, the new object's card opens.</summary>
		void _CreateIn(DS.OID category)
		{
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			// The dialog lists every category the folder's objects may be of, 20 a page by name: the user turns its pages to the one.
			By rows = By.XPath("//div[contains(@class,'choiceCategory')]//tbody/tr[@data-oid]");
			By choice = By.XPath("//div[contains(@class,'choiceCategory')]//tr[@data-oid='" + category.Text() + "']//input");
			while (_Wait(rows) != null && _Browser.FindElements(choice).Count == 0)
			{
				string first = _Browser.FindElement(rows).GetAttribute("data-oid");
				_Wait(By.XPath("//div[contains(@class,'choiceCategory')]//a[contains(@id,'-Navigation-Right')]")).Click();
				_WaitFor(() => _Browser.FindElement(rows).GetAttribute("data-oid") != first);
			}
			_Browser.FindElement(choice).Click();
			_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
		}

		/// <summary>Opens Settings through the header's menu from a page of the signed-in user.</summary>
		void _OpenSettings()
		{
			_Wait(By.XPath("//div[@id='headerBar']/a[contains(@href,'/Settings/')]")).Click();
		}

		/// <summary>
		/// The site's user writes a mail to another user (137's Create in the Inbox's toolbar, 011's address editor resolves the
		/// typed login) and sends it; the other user opens it from the Inbox and replies; the reply reaches the first user.
		/// </summary>
		[Fact]
		public void AMailWrittenToAnotherUserIsReadThereAndAnswered()
		{
			string other = "mailto" + Guid.NewGuid().ToString("N").Substring(0, 8), subject = "Browser mail " + other;
			using (var administrator = SiteWithServer.Session(JalmeZo.ServerHarness.ServerProcess.AdministratorLogin, JalmeZo.ServerHarness.ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, other);
			_Open("ObjectBrowser");
			_OpenInbox();
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			_Wait(By.CssSelector("input[id$='ToAddresses-editor']")).SendKeys(other);
			_Wait(By.CssSelector("input[name='Properties[PR_SUBJECT]']")).SendKeys(subject);
			_Browser.FindElement(By.Id("send-button")).Click();
			_WaitForMessage(other, subject);

			_Browser.Manage().Cookies.DeleteAllCookies();
			_Open("ObjectBrowser", other);
			_OpenInbox();
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid][contains(.,'" + subject + "')]")).Click();
			// Reply all: the received message's card opens editable, where 137 draws Reply all, not Reply (README).
			_Wait(By.Id("replayAll-button")).Click();
			// The reply is addressed to the sender.
			_Wait(By.XPath("//span[@class='email-span'][contains(.,'Web user " + _Site.Login + "')]"));
			_Browser.FindElement(By.Id("send-button")).Click();
			_WaitForMessage(_Site.Login, subject);
			_AssertNoScriptErrors();
		}

		void _OpenInbox()
		{
			_Wait(By.XPath("//div[@id='mainTree_TreeView']//li[contains(@class,'jstree-open')]//a[normalize-space()='Inbox']")).Click();
		}

		static readonly DS.TPropertyTag Subject = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT;

		/// <summary>Waits for a message whose subject holds the text in the user's Inbox (a received message has no display name).</summary>
		void _WaitForMessage(string login, string subject)
		{
			using (var session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				DS.OID inbox = UserFolders.Folder(session, "Inbox");
				_WaitFor(() => session.ObjectDataManager.GetChildren(new[] { inbox }, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_CONTAINER_CONTENTS },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Select(oid => session.ObjectDataManager.GetProperties(oid, new[] { Subject })[0])
					.Any(property => property.PropertyTag.Type == Subject.Type && property.Value.GetstrVal().Contains(subject)));
			}
		}

		void _SaveGridRowCount(string count)
		{
			IWebElement rows = _Wait(By.Name("Properties[GridRowCount]"));
			rows.Clear();
			rows.SendKeys(count);
			_Browser.FindElement(By.Id("settingsSubmitButton")).Click();
			_Wait(By.CssSelector(".saveresult"));
		}

		/// <summary>Opens a page of the site, signing in on the way (the sign-in page returns to it).</summary>
		internal void _Open(string path, string login = null)
		{
			_Browser.Navigate().GoToUrl(_Site.Url + path);
			if (_Browser.FindElements(By.Id("connectButton")).Count == 0)
				return;
			_Browser.FindElement(By.Id("Login")).SendKeys(login ?? _Site.Login);
			_Browser.FindElement(By.Id("Password")).SendKeys(SiteWithServer.Password);
			_Browser.FindElement(By.Id("connectButton")).Click();
			_WaitFor(() => _Browser.FindElements(By.Id("connectButton")).Count == 0);
		}

		internal IWebElement _Wait(By by)
		{
			return BrowserTests.Until(_Browser, driver => driver.FindElements(by).FirstOrDefault(element => element.Displayed), by.ToString());
		}

		internal void _WaitFor(Func<bool> condition)
		{
			BrowserTests.Until(_Browser, driver => condition(), "a condition");
		}

		internal void _AssertNoScriptErrors()
		{
			// The modules' registered images (Content.Images.*.png) stand in no file yet: their 404s are no script error.
			var errors = _Browser.Manage().Logs.GetLog(LogType.Browser).Where(entry => entry.Level == LogLevel.Severe)
				.Select(entry => entry.Message).Where(message => !(message.Contains("/Content/Temp/") && message.Contains(".png - Failed to load resource"))).ToList();
			Assert.True(errors.Count == 0, string.Join("\n", errors));
		}

		public void Dispose()
		{
			_Browser.Quit();
		}
	}
}
