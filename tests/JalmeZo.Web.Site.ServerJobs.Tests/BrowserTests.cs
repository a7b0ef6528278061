using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>The site's pages in a real browser (Debian's chromium through chromedriver), as a user clicks; each test fails on a script error in the browser's log.</summary>
	[Collection("Site")]
	public sealed class BrowserTests : IDisposable
	{
		readonly SiteWithServer _Site;
		readonly ChromeDriver _Browser;

		public BrowserTests(SiteWithServer site)
		{
			_Site = site;
			var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
			options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--window-size=1280,900");
			options.SetLoggingPreference(LogType.Browser, LogLevel.All);
			ChromeDriverService service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
			service.HideCommandPromptWindow = true;
			_Browser = new ChromeDriver(service, options, TimeSpan.FromSeconds(120));
		}

		[Fact]
		public void SignInShowsTheWrongPasswordsErrorAndTheGoodOneOpensTheObjectBrowserWhereAFolderListsItsObjects()
		{
			_SignIn("wrong");
			Assert.Contains("Access denied", _Wait(By.CssSelector(".alert-danger")).Text);
			_AssertNoScriptErrors();

			using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Site.UserSession())
				UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), "Browser report");
			_SignIn(SiteWithServer.Password);
			_WaitFor(() => new Uri(_Browser.Url).AbsolutePath.StartsWith("/ObjectBrowser/Show/"));
			// The tree (030) lists the user's entry points and opens them; a click on the Inbox opens its form (097, 137), whose
			// container (140) lists its messages.
			_Wait(By.XPath("//div[@id='mainTree_TreeView']//li[contains(@class,'jstree-open')]//a[normalize-space()='Inbox']")).Click();
			_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid][contains(.,'Browser report')]"));
			_Browser.GetScreenshot().SaveAsFile(System.IO.Path.Combine(_Results(), "ObjectBrowser.png"));
			_AssertNoScriptErrors();
		}

		[Fact]
		public void AMessageOpenedFromTheListShowsItsCardWhereAChangedFieldIsSavedAndShownWhenItIsOpenedAgain()
		{
			_OpenFromInbox("Card report");
			// The card (097's form, 178's fields) shows the message's subject; a message is edited at once (its form has Save).
			IWebElement subject = _Wait(By.XPath("//div[@id='objectContainer']//input[@name='Properties[PR_SUBJECT]']"));
			Assert.Equal("Card report", subject.GetAttribute("value"));
			_WaitFor(() => subject.GetAttribute("readonly") == null);
			_Browser.GetScreenshot().SaveAsFile(System.IO.Path.Combine(_Results(), "DocumentCard.png"));
			subject.Clear();
			subject.SendKeys("Card report, signed");
			_Browser.FindElement(By.CssSelector("#objectContainer button.saveButton")).Click();
			_Wait(By.XPath("//div[@id='objectContainer']//*[contains(@class,'alert-success')]"));

			_OpenFromInbox("Card report", false);
			_WaitFor(() => _Browser.FindElement(By.XPath("//div[@id='objectContainer']//input[@name='Properties[PR_SUBJECT]']")).GetAttribute("value") == "Card report, signed");
			_AssertNoScriptErrors();
		}

		/// <summary>Puts a message of that subject in the user's Inbox (unless told not to), signs in (once), opens the Inbox from the tree and
		/// clicks the message's row (unless told not to).</summary>
		void _OpenFromInbox(string subject, bool putAndSignIn = true, bool openRow = true)
		{
			if (putAndSignIn)
			{
				using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Site.UserSession())
					UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), subject);
				_SignIn(SiteWithServer.Password);
				_WaitFor(() => new Uri(_Browser.Url).AbsolutePath.StartsWith("/ObjectBrowser/Show/"));
			}
			_Wait(By.XPath("//div[@id='mainTree_TreeView']//li[contains(@class,'jstree-open')]//a[normalize-space()='Inbox']")).Click();
			IWebElement row = _Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid][contains(.,'" + subject + "')]"));
			if (openRow)
				row.Click();
		}

		static string _Results()
		{
			string results = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "test-results");
			System.IO.Directory.CreateDirectory(results);
			return results;
		}

		void _SignIn(string password)
		{
			_Browser.Navigate().GoToUrl(_Site.Url + "ObjectBrowser");
			_Wait(By.Id("Login")).SendKeys(_Site.Login);
			_Browser.FindElement(By.Id("Password")).SendKeys(password);
			_Browser.FindElement(By.Id("connectButton")).Click();
		}

		IWebElement _Wait(By by)
		{
			return _Waiter().Until(driver => driver.FindElements(by).FirstOrDefault(element => element.Displayed));
		}

		void _WaitFor(Func<bool> condition)
		{
			_Waiter().Until(driver => condition());
		}

		// A page part loaded again while it is read (a list, a saved form) is read again.
		WebDriverWait _Waiter()
		{
			var wait = new WebDriverWait(_Browser, TimeSpan.FromSeconds(60));
			wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException));
			return wait;
		}

		void _AssertNoScriptErrors()
		{
			var errors = _Browser.Manage().Logs.GetLog(LogType.Browser).Where(entry => entry.Level == LogLevel.Severe).Select(entry => entry.Message).ToList();
			Assert.True(errors.Count == 0, string.Join("\n", errors));
		}

		public void Dispose()
		{
			_Browser.Quit();
		}
	}
}
