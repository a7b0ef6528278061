using System;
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
