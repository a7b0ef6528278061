using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Administrators = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using Address = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;
using AttachedFiles = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;
using ObjectWithAddresses = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using MailServer = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;
using OutboundChannel = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.SMTPOutboundChannel;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// An administrator's account page (Settings, Accounts: 137's _Account, whose New internal address shows with the internet-mail
		/// transport module started) makes an internal address (Mail/CreateInternalAddressOID), opened on its card in a window of its own:
		/// the box named on a domain of the mail server's outbound channels is saved as the user's address.
		/// </summary>
		[Fact]
		public void AnAdministratorCreatesAnInternalAddress()
		{
			string login = "boxes" + Guid.NewGuid().ToString("N").Substring(0, 8), domain = login + ".example.test";
			DS.OID user;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				user = SiteWithServer.CreateUser(administrator, login);
				administrator.AccessControlManager.GroupManagment.AddUsers(Administrators.AdministratorsGroupOID, user);
				// The mail server's outbound channel, named after the domain it sends for (as the server's administration makes it).
				administrator.ObjectDataManager.CreateObject(MailServer.Objects.MailServerRootOID, MailServer.Attributes.SMTPOutboundChannels.Tag,
					ObjectPropertyBuilder.Create(OutboundChannel.Category.OID, ObjectTags.ObjectCategoryOID), ObjectPropertyBuilder.Create(domain, ObjectTags.DisplayName));
			}
			_Open("Settings/Show/MailAccounts", login);
			string page = _Browser.CurrentWindowHandle;
			_Wait(By.CssSelector("button[id$='-buttonNewIDInternal']")).Click();
			// (An error the site answers is shown in a message dialog.)
			By error = By.CssSelector(".ui-dialog");
			_WaitFor(() => _Browser.WindowHandles.Count > 1 || _Browser.FindElements(error).Any(dialog => dialog.Displayed));
			Assert.True(_Browser.WindowHandles.Count > 1, string.Join("\n", _Browser.FindElements(error).Where(dialog => dialog.Displayed).Select(dialog => dialog.GetAttribute("innerText"))));
			_Browser.SwitchTo().Window(_Browser.WindowHandles.First(handle => handle != page));
			// (The box's name is offered from the user's login.)
			IWebElement box = _Wait(By.CssSelector("input[id$='-boxName']"));
			box.Clear();
			box.SendKeys("box");
			IWebElement channel = _Wait(By.XPath("//select[contains(@id,'-channelsID')]/option[normalize-space()='" + domain + "']"));
			if (!channel.Selected)
				channel.Click();
			_Wait(By.CssSelector("button[id$='button-save']")).Click();
			// (The card shows a rejected name in its error box, the site's errors in a dialog.)
			By rejected = By.CssSelector(".ui-dialog, div[id$='-errorID']");
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				_WaitFor(() => _Browser.FindElements(rejected).Any(element => element.Displayed) || session.ObjectDataManager.GetChildren(new[] { user },
					new[] { ObjectWithAddresses.AddressHierarchyTag }, default(DS.TableRestriction), default(DS.SortOrderSet))
					.Select(address => session.ObjectDataManager.GetProperties(address, new[] { Address.PR_EMAIL_ADDRESS })[0].Value)
					.Any(value => value.Discriminator == DS.ptString8.ConstVal && value.GetstrVal() == "box@" + domain));
			Assert.Empty(_Browser.FindElements(rejected).Where(element => element.Displayed).Select(element => element.GetAttribute("innerText")));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A user's external POP3 account made through the site's wizard (Settings, Accounts: 137's ShowDialogExternalMailWizzard): his
		/// name, address and password given, Mail/AutoDetectPop3SmtpSettings finds the address's POP3 and SMTP servers (the mail servers
		/// on this machine, on their standard ports) and makes the account, whose card opens; its Test settings saves the account (its
		/// card's form to ObjectForm/Save, which answers the OID the server gave it) and has the transport module send a test message
		/// through the saved account's SMTP server and find it in its POP3 mailbox: the card shows that all tests passed.
		/// </summary>
		[Fact]
		public void AnExternalAccountsTestSettingsShowsItsResult()
		{
			string login = "account" + Guid.NewGuid().ToString("N").Substring(0, 8), address = login + "@localhost";
			using (var smtp = new LocalSmtpServer(25, "secret"))
			using (var mailbox = new LocalPop3Mailbox(110, "secret") { DeliveredBy = smtp })
			{
				using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
					SiteWithServer.CreateUser(administrator, login);
				_Open("ObjectBrowser", login);
				_OpenSettings();
				_Wait(By.XPath("//a[contains(@href,'/Settings/Show/MailAccounts')]")).Click();
				_Wait(By.CssSelector("button[id$='-buttonNewIDExternal']")).Click();
				_Wait(By.CssSelector(".ExternalMailWizzard-name")).SendKeys(login);
				_Browser.FindElement(By.CssSelector(".ExternalMailWizzard-email")).SendKeys(address);
				_Browser.FindElement(By.CssSelector(".ExternalMailWizzard-password")).SendKeys("secret");
				_Browser.FindElement(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[1]")).Click();
				// (The wizard shows what it did not find in its message, the site's errors in a message dialog.)
				By card = By.CssSelector("button[id$='-testSettingsButtonID']"), said = By.CssSelector(".ExternalMailWizzard-message, .message-dialog");
				_WaitFor(() => _Browser.FindElements(card).Any(button => button.Displayed) || _Browser.FindElements(said).Any(message => message.Text.Length > 0));
				Assert.Empty(_Browser.FindElements(said).Select(message => message.Text).Where(text => text.Length > 0));
				// Test settings on the new account's card saves it and tests the saved account.
				_Wait(card).Click();
				IWebElement result = _Wait(By.CssSelector("[id$='-testInformationDIVid'] .alert"));
				Assert.True(result.GetAttribute("class").Contains("alert-success"), result.Text);
				Assert.Contains(smtp.Received, message => message.Text.Contains("Test message #") && message.To.Contains(address));
			}
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A new message's Properties (137's mail settings dialog): its importance and sensitivity are bootstrap-select pickers; the
		/// sensitivity picked there is the message's.
		/// </summary>
		[Fact]
		public void ANewMessagesSensitivityIsPickedInItsProperties()
		{
			_Open("ObjectBrowser");
			_OpenInbox();
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			_Wait(By.CssSelector("button[id$='-mailSettings-button']")).Click();
			_Wait(By.CssSelector("button[data-id='importanceSelect']"));
			_Wait(By.CssSelector("button[data-id='sensitivitySelect']")).Click();
			// (Private: the third choice.)
			_Wait(By.XPath("//button[@data-id='sensitivitySelect']/following-sibling::div//li[@data-original-index='2']/a")).Click();
			_Wait(By.Id("selectButtonChoose")).Click();
			Assert.Equal("2", _Browser.FindElement(By.CssSelector("input[id$='-sensitivity-button']")).GetAttribute("value"));
			_AssertNoScriptErrors();
		}

		/// <summary>A received message with attachments: its card's Download all (101) downloads them as one zip file.</summary>
		[Fact]
		public void AReceivedMessagesAttachmentsAreAllDownloaded()
		{
			string login = "attached" + Guid.NewGuid().ToString("N").Substring(0, 8);
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			DS.OID message;
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				message = UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), "Files for " + login);
				_AttachFile(session.ObjectDataManager, message, AttachedFiles.Attributes.AttachedFiles.Tag, "report.txt", Encoding.UTF8.GetBytes("The report."));
			}
			string downloads = Path.Combine(Path.GetTempPath(), "downloads-" + login);
			Directory.CreateDirectory(downloads);
			_Browser.ExecuteCdpCommand("Browser.setDownloadBehavior", new System.Collections.Generic.Dictionary<string, object> { { "behavior", "allow" }, { "downloadPath", downloads } });
			_Open("ObjectForm/Show/" + message.Text(), login);
			_Wait(By.Id(message.Text() + "-button-download-all-attachments")).Click();
			string zip = Path.Combine(downloads, "attachments.zip");
			_WaitFor(() => File.Exists(zip));
			using (ZipArchive archive = ZipFile.OpenRead(zip))
				Assert.Equal("The report.", new StreamReader(archive.Entries.Single(entry => entry.Name == "report.txt").Open()).ReadToEnd());
			_AssertNoScriptErrors();
		}
	}
}
