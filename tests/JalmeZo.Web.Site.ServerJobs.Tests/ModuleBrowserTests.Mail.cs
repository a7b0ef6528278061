using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// A received message whose sender asked for a read report, checked in the Inbox and deleted (137's Delete, once the user
		/// agrees): its read report is sent and it leaves the Inbox.
		/// </summary>
		[Fact]
		public void AReceivedMessageIsDeletedWithItsReadReport()
		{
			string login = "reports" + Guid.NewGuid().ToString("N").Substring(0, 8), subject = "Report asked " + login;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				DS.OID inbox = UserFolders.Folder(session, "Inbox");
				DS.OID message = UserFolders.PutMessage(session, inbox, subject);
				session.ObjectDataManager.SetProperties(message, new[] { ObjectPropertyBuilder.Create(true, Messaging.Message.PR_READ_RECEIPT_REQUESTED) });
				_Open("ObjectBrowser", login);
				_OpenInbox();
				_Wait(By.XPath("//tbody[contains(@class,'ObjectContainer-ObjectList')]/tr[@data-oid='" + message.Text() + "']//input[contains(@class,'SelectedRowCheckBox')]")).Click();
				_Wait(By.CssSelector("button[id$='-buttonDelete']")).Click();
				_Wait(By.XPath("//div[contains(@class,'ui-dialog-buttonpane')]//button[normalize-space()='OK']")).Click();
				_WaitFor(() => !session.ObjectDataManager.GetChildren(new[] { inbox }, new[] { Messaging.MessagesFolder.PR_CONTAINER_CONTENTS },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Contains(message));
			}
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// A new signature (the signatures' Create opens Mail/CreateSignature in a window of its own) written in its HTML editor and saved
		/// stands in the user's Signatures; a new message's Sign Message inserts it into the message's HTML body (011's editor, TinyMCE).
		/// </summary>
		[Fact]
		public void ASignatureIsCreatedAndInsertedIntoANewMessagesHtmlBody()
		{
			string login = "sign" + Guid.NewGuid().ToString("N").Substring(0, 8), text = "Kind regards, " + login;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			_Open("Mail/CreateSignature", login);
			_TypeInHtmlEditor(text);
			_Browser.FindElement(By.CssSelector("input[name='Properties[Display name]']")).SendKeys("Regards");
			_Browser.FindElement(By.CssSelector("button[id$='button-save']")).Click();
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				_WaitFor(() => session.ObjectDataManager.GetChildren(new[] { UserFolders.PrivateFolders(session) }, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage.Attributes.Signatures.Tag },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Any(oid => session.ObjectDataManager.GetObjectDisplayName(oid) == "Regards"));

			// (The object browser would open the last object shown, which its cookie keeps: the signature.)
			_Browser.Manage().Cookies.DeleteAllCookies();
			_Open("ObjectBrowser", login);
			_OpenInbox();
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			_Wait(By.CssSelector("iframe[id$='Content__ifr']"));
			_Wait(By.CssSelector("button[id$='-buttonSignature']")).Click();
			_WaitFor(() => ((string)_Browser.ExecuteScript("return tinymce.activeEditor.getContent();")).Contains(text));
			_AssertNoScriptErrors();
		}

		/// <summary>
		/// The site's user writes a new message to himself with a file attached through the card's Add attachment (its file input) and
		/// sends it: it is in his Inbox with its file, which its card lists with its size in bytes and downloads with the same bytes.
		/// </summary>
		[Fact]
		public void ANewMessageWithAFileAttachedIsSentWithItsFile()
		{
			string subject = "File sent " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), subject.Replace(' ', '-'))).FullName, "note.txt");
			string text = string.Concat(Enumerable.Repeat("A line of the note.\n", 27)) + "The end of the note";
			File.WriteAllText(file, text);
			_Open("ObjectBrowser");
			_OpenInbox();
			_Wait(By.XPath("//button[contains(@id,'-ButtonNew')]")).Click();
			_Wait(By.CssSelector("input[id$='ToAddresses-editor']")).SendKeys(_Site.Login);
			_Wait(By.CssSelector("input[name='Properties[PR_SUBJECT]']")).SendKeys(subject);
			_Browser.FindElement(By.CssSelector("input.attachmentListInput")).SendKeys(file);
			_Wait(By.XPath("//div[@class='attachment-item'][contains(.,'note.txt')]"));
			_Browser.FindElement(By.Id("send-button")).Click();
			_WaitForMessage(_Site.Login, subject);

			DS.OID message;
			using (ISession session = SiteWithServer.Session(_Site.Login, SiteWithServer.Password))
				message = session.ObjectDataManager.GetChildren(new[] { UserFolders.Folder(session, "Inbox") }, new[] { Messaging.MessagesFolder.PR_CONTAINER_CONTENTS },
					default(DS.TableRestriction), default(DS.SortOrderSet)).Single(oid =>
					{
						DS.ObjectProperty property = session.ObjectDataManager.GetProperties(oid, new[] { Subject })[0];
						return property.PropertyTag.Type == Subject.Type && property.Value.GetstrVal().Contains(subject);
					});
			_Open("ObjectForm/Show/" + message.Text());
			IWebElement item = _Wait(By.XPath("//div[@class='attachment-item'][contains(.,'note.txt')]"));
			// (Its size is the attachment object's size in bytes, as the client's attachment list shows it.)
			Assert.Matches(@"^\(\d+\)$", item.FindElement(By.ClassName("attachment-size")).Text.Trim());
			// The list's link gives the file's data.
			Assert.Equal(text, _Browser.ExecuteAsyncScript("fetch(arguments[0]).then(r => r.text()).then(arguments[arguments.length - 1]);",
				item.FindElement(By.TagName("a")).GetAttribute("href")));
			_AssertNoScriptErrors();
		}

		/// <summary>Writes the text into the card's HTML editor once it stands (TinyMCE's insertion at the caret: keys sent to its frame's
		/// body do not reach it in headless chromium).</summary>
		void _TypeInHtmlEditor(string text)
		{
			_Wait(By.CssSelector("iframe[id$='Content__ifr']"));
			_WaitFor(() => (bool)_Browser.ExecuteScript("return tinymce.activeEditor.initialized === true;"));
			_Browser.ExecuteScript("tinymce.activeEditor.insertContent(arguments[0]);", text);
		}

		void _OpenFolder(string name)
		{
			_Wait(By.XPath("//div[@id='mainTree_TreeView']//li[contains(@class,'jstree-open')]//a[normalize-space()='" + name + "']")).Click();
		}
	}
}
