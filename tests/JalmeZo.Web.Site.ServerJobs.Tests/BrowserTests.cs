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
			string results = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "test-results");
			System.IO.Directory.CreateDirectory(results);
			_Browser.GetScreenshot().SaveAsFile(System.IO.Path.Combine(results, "ObjectBrowser.png"));
			_AssertNoScriptErrors();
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
			return new WebDriverWait(_Browser, TimeSpan.FromSeconds(60)).Until(driver => driver.FindElements(by).FirstOrDefault(element => element.Displayed));
		}

		void _WaitFor(Func<bool> condition)
		{
			new WebDriverWait(_Browser, TimeSpan.FromSeconds(60)).Until(driver => condition());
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
