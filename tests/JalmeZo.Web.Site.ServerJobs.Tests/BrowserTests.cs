using System;
using System.Linq;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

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

		[Fact]
		public void AFileChosenOnAMessagesCardIsUploadedAndListedInItsAttachments()
		{
			_OpenFromInbox("Attachment report");
			string file = System.IO.Path.GetFullPath(System.IO.Path.Combine(_Results(), "contract.txt"));
			System.IO.File.WriteAllText(file, "The contract, signed on both sides.");
			// The card's attach button opens its file input: the file chosen there is uploaded and listed in the card's attachments.
			_Wait(By.CssSelector("#objectContainer button.originalAttachmentButton")).Click();
			_Browser.FindElement(By.XPath("//div[@id='objectContainer']//input[@type='file'][starts-with(@id,'Files-')]")).SendKeys(file);
			_Wait(By.XPath("//div[@id='objectContainer']//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid][contains(.,'contract.txt')]"));
			_AssertNoScriptErrors();
		}

		[Fact]
		public void AFoldersSearchByAWordListsOnlyTheMessagesWithIt()
		{
			string word = "alpha" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Site.UserSession())
				UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), "Search report");
			_OpenFromInbox("Search report " + word, openRow: false);
			_Wait(By.XPath("//div[@id='objectContainer']//button[contains(@id,'-findButtonID')]")).Click();
			// The search panel: the field (the subject) chosen in its menu, the word entered.
			_Wait(By.CssSelector("#objectContainer .searchToolBar button.dropdown-toggle")).Click();
			_Wait(By.XPath("//ul[contains(@class,'simpleSearch')]//a[normalize-space()='Subject']")).Click();
			_Wait(By.CssSelector("#objectContainer input.searchTextEditControl")).SendKeys(word + Keys.Enter);
			// The list is loaded again with the messages that hold the word: the other one is gone.
			_WaitFor(() =>
			{
				var rows = _Browser.FindElements(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid]")).Select(row => row.Text).ToList();
				return rows.Count == 1 && rows[0].Contains("Search report " + word);
			});
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// In the Inbox (140's container on 137's folder): a message's row checked and marked read (Mark, Read) is read on the server
		/// and the tree's unread count of the Inbox follows; a folder in the Inbox is deleted through the tree's menu (030: right click,
		/// Delete, OK).
		/// </summary>
		[Fact]
		public void AMessageIsMarkedReadAndAFolderIsDeletedFromTheTreesMenu()
		{
			string subject = "Mark report " + Guid.NewGuid().ToString("N").Substring(0, 8), folderName = "Browser folder " + subject.Substring(12);
			DS.OID message, folder, inbox;
			using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Site.UserSession())
			{
				inbox = UserFolders.Folder(session, "Inbox");
				message = UserFolders.PutMessage(session, inbox, subject);
				folder = session.ObjectDataManager.CreateObject(inbox, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, new[]
				{
					Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.CategoryOID, ObjectTags.ObjectCategoryOID),
					Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(folderName, ObjectTags.DisplayName),
				});
			}
			_OpenFromInbox(subject, putAndSignIn: false, openRow: false, signIn: true);
			By row = By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + message.Text() + "']");
			using (Dravodor.JalmeZo.ApplicationServer.ISession session = _Site.UserSession())
			{
				By inboxNode = By.XPath("//div[@id='mainTree_TreeView']//li[a[normalize-space()='Inbox']]");
				string unread = _Wait(inboxNode).GetAttribute("nrc");
				_Wait(row).FindElement(By.CssSelector("input.SelectedRowCheckBox")).Click();
				_Browser.FindElement(By.CssSelector("#objectContainer button[id$='-ButtonMark']")).Click();
				_Wait(By.CssSelector("#objectContainer a[id$='-ButtonMarkread']")).Click();
				_WaitFor(() => _Property(session, message, ObjectTags.ObjectReaded) is DS.PropertyValue read && read.GetbVal());
				_WaitFor(() => _Browser.FindElement(inboxNode).GetAttribute("nrc") != unread);

				// The tree's menu: the Inbox opened, a right click on the folder, Delete, OK.
				_Browser.FindElement(inboxNode).FindElement(By.CssSelector("ins.jstree-ocl")).Click();
				IWebElement node = _Wait(By.XPath("//div[@id='mainTree_TreeView']//li[@id='" + folder.Text() + "']/a"));
				new OpenQA.Selenium.Interactions.Actions(_Browser).ContextClick(node).Perform();
				_Wait(By.XPath("//ul[@id='vakata-contextmenu']//a[@rel='remove']")).Click();
				_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
				_WaitFor(() => !session.ObjectDataManager.GetChildren(new[] { inbox }, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Any(child => Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(child, folder)));
				_WaitFor(() => _Browser.FindElements(By.XPath("//div[@id='mainTree_TreeView']//li[@id='" + folder.Text() + "']")).Count == 0);
			}
			_Browser.GetScreenshot().SaveAsFile(System.IO.Path.Combine(_Results(), "MarkedAndDeleted.png"));
			_AssertNoScriptErrors();
		}

		/// <summary>The object's value of the property as the user reads it, or null where it has none.</summary>
		static DS.PropertyValue? _Property(Dravodor.JalmeZo.ApplicationServer.ISession session, DS.OID oid, DS.TPropertyTag tag)
		{
			DS.ObjectProperty property = session.ObjectDataManager.GetProperties(oid, new[] { tag })[0];
			return property.PropertyTag.Type == tag.Type ? property.Value : (DS.PropertyValue?)null;
		}

		/// <summary>Puts a message of that subject in the user's Inbox (unless told not to), signs in (once), opens the Inbox from the tree and
		/// clicks the message's row (unless told not to).</summary>
		void _OpenFromInbox(string subject, bool putAndSignIn = true, bool openRow = true, bool signIn = false)
		{
			if (putAndSignIn || signIn)
			{
				if (putAndSignIn)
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
			return Until(_Browser, driver => driver.FindElements(by).FirstOrDefault(element => element.Displayed), by.ToString());
		}

		void _WaitFor(Func<bool> condition)
		{
			Until(_Browser, driver => condition(), "a condition");
		}

		/// <summary>Waits up to three minutes (a loaded machine compiles a page's views on its first request); a page part loaded
		/// again while it is read (a list, a saved form) is read again. On a timeout the message tells what was awaited, on which
		/// page, and the browser's errors.</summary>
		internal static T Until<T>(ChromeDriver browser, Func<IWebDriver, T> ready, string what)
		{
			var wait = new WebDriverWait(browser, TimeSpan.FromSeconds(180));
			wait.IgnoreExceptionTypes(typeof(StaleElementReferenceException), typeof(NoSuchElementException));
			try
			{
				return wait.Until(ready);
			}
			catch (WebDriverTimeoutException e)
			{
				var errors = browser.Manage().Logs.GetLog(LogType.Browser).Where(entry => entry.Level == LogLevel.Severe).Select(entry => entry.Message);
				throw new WebDriverTimeoutException(e.Message + " waiting for " + what + " on " + browser.Url + "; browser errors: " + string.Join(" | ", errors), e);
			}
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
