using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ApplicationServer;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>
	/// The modules' pages as the user reaches them: the settings menu's pages (095 and the modules' own settings forms), the panels an
	/// object's card loads (mail, attachments, ...), the dictionaries page, the category icons the lists show. Each opens on the server's
	/// data (status 200, the user's own objects or values in it), not on an error page.
	/// </summary>
	[Collection("Site")]
	public class ModulePagesTests
	{
		readonly SiteWithServer _Site;

		public ModulePagesTests(SiteWithServer site)
		{
			_Site = site;
		}

		public static IEnumerable<object[]> Pages()
		{
			return new[]
			{
				"web client settings (095)", "localization settings (095)", "delegation (095)", "categories disabled for creation (095)",
				"mail accounts (137)", "mail settings (137)", "signature settings (137)", "routes settings (074)",
				"messages folder (137)", "message (137, 011)", "choose image (011)", "attachments (101)", "dictionaries (196)", "category icon (049)", "notifications (157)", "employee (111)",
			}.Select(page => new object[] { page });
		}

		[Theory]
		[MemberData(nameof(Pages))]
		public void APageOpensOnTheServersData(string page)
		{
			DS.OID inbox, message, user, privateFolders;
			using (ISession session = _Site.UserSession())
			{
				inbox = UserFolders.Folder(session, "Inbox");
				message = UserFolders.PutMessage(session, inbox, "Delivery schedule " + page);
				user = session.AccessControlManager.RoleManager.ActAsUserOID;
				privateFolders = UserFolders.PrivateFolders(session);
			}
			SiteClient browser = _Site.SignIn();

			// The page, and what of the server's data it shows (in its text or its markup: the page's language is the server's).
			SiteResponse response;
			string[] text = new string[0], markup = new string[0];
			switch (page)
			{
				case "web client settings (095)":
					// The settings menu (the site's menu entry /Settings/) opens on the user's stored web client settings.
					response = browser.Get("Settings/");
					markup = new[] { "value=\"websettings\"", "name=\"Properties[GridRowCount]\" type=\"number\" value=\"20\"", "/Settings/Show/routessettings", "/Settings/Show/MailAccounts" };
					break;
				case "localization settings (095)":
					response = browser.Get("Settings/Show/localizationsettings");
					markup = new[] { "value=\"localizationsettings\"", "name=\"Properties[FromServer]\"" };
					break;
				case "delegation (095)":
					// The users the user's work is delegated to: the container of the user's own object.
					response = browser.Get("Settings/Show/delegation");
					markup = new[] { "\"ObjectOID\":\"" + user.Text() + "\"" };
					break;
				case "categories disabled for creation (095)":
					response = browser.Get("Settings/Show/DisabledForCreationCategories");
					markup = new[] { "value=\"DisabledForCreationCategories\"" };
					break;
				case "mail accounts (137)":
					response = browser.Get("Settings/Show/MailAccounts");
					markup = new[] { "modelInJSAccount_" + user.Text() };
					break;
				case "mail settings (137)":
					response = browser.Get("Settings/Show/mailsettings");
					markup = new[] { "name='Properties[Importance]'", "name='Properties[Label]'" };
					break;
				case "signature settings (137)":
					// The user's signatures, kept in the user's private folders.
					response = browser.Get("Settings/Show/SignatureSettings");
					markup = new[] { privateFolders.Text() + "_0x10031F00" };
					break;
				case "routes settings (074)":
					response = browser.Get("Settings/Show/routessettings");
					markup = new[] { "value=\"routessettings\"" };
					break;
				case "messages folder (137)":
					response = Rows(browser, Panel(browser, inbox, "Mail/MailContainerControl"));
					text = new[] { "Delivery schedule " + page };
					markup = new[] { "data-oid=\"" + message.Text() + "\"" };
					break;
				case "message (137, 011)":
					// The message's card: its subject in the card's field, its body and addresses in 011's mail controls.
					response = browser.Get("ObjectForm/ShowPartial/" + message.Text());
					markup = new[] { "value=\"Delivery schedule " + page + "\"", "JalmeZo.Web.MailControls" };
					break;
				case "choose image (011)":
					// The HTML body's "choose image" dialog: the message's hidden (inline) attachments in 140's container.
					response = browser.Get("MailControls/ChooseImageForHTMLBody?objectOIDText=" + message.Text());
					markup = new[] { "\"ObjectOID\":\"" + message.Text() + "\"", "RowClickFunction" };
					break;
				case "attachments (101)":
					// The attachment list's columns are the attached file category's attributes (the server's names).
					response = Panel(browser, message, "Attachment/AttachmentContainerControl");
					text = new[] { "File name", "Object size" };
					break;
				case "dictionaries (196)":
					// The dictionaries' tree, its nodes the server's objects.
					response = browser.Get("Dictionaries/Index");
					markup = new[] { "\"data\" : [{\"attr\":{\"oid\":\"" };
					break;
				case "category icon (049)":
					// The icon an object list shows for a category (049's GetObjectCatigoryImg view asks for it).
					response = browser.Get("ImageManager/GetObjectCatigoryIcon16?categoryOID=" + Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessagesFolder.CategoryOID.Text());
					Assert.Equal(HttpStatusCode.OK, response.Status);
					Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, response.Bytes.Take(4));
					return;
				case "notifications (157)":
					// The pages' subscription to an object's events answers, though the SignalR hub that would push them stays unhosted
					// (no OWIN host: /signalr is no route of the site).
					response = browser.PostJson("Notify/SubscribeEvents", "{\"notifyObjectInfo\":[{\"Type\":\"Object\",\"OID\":\"" + inbox.Text()
						+ "\",\"Tag\":\"\",\"ConnectionId\":\"" + Guid.NewGuid() + "\",\"UniqueName\":\"" + inbox.Text() + "\"}]}");
					Assert.Equal(HttpStatusCode.OK, response.Status);
					Assert.Equal("{\"result\":true}", response.Body);
					Assert.Equal(HttpStatusCode.NotFound, browser.Get("signalr/hubs").Status);
					return;
				case "employee (111)":
					// The user's own card (a user object: the employee card replaces the generic properties), its full name from the server.
					response = browser.Get("ObjectForm/ShowPartial/" + user.Text());
					markup = new[] { "userHiddenControl", "value=\"Web user " + _Site.Login + "\"" };
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(page));
			}

			Assert.True(response.Status == HttpStatusCode.OK, response.Status + "\n" + response.Text);
			Assert.DoesNotContain("Application Exception", response.Body);
			Assert.DoesNotContain("id=\"ErrorForm\"", response.Body);
			foreach (string shown in text)
				Assert.True(response.Text.Contains(shown), shown + " not in:\n" + response.Text);
			foreach (string shown in markup)
				Assert.True(response.Body.Contains(shown), shown + " not in:\n" + response.Body);
		}

		/// <summary>A list's 16-pixel category icon (049) is PNG data, and its response says it is PNG.</summary>
		[Fact]
		public void ACategoryIconIsServedAsPng()
		{
			SiteResponse response = _Site.SignIn().Get("ImageManager/GetObjectCatigoryIcon16?categoryOID=" + Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessagesFolder.CategoryOID.Text());
			Assert.Equal(HttpStatusCode.OK, response.Status);
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, response.Bytes.Take(4));
			Assert.Equal("image/png", response.ContentType);
		}

		/// <summary>The Create dialog's category choice (140) lists a category that has no Abstract flag, as the server's own Group has none.</summary>
		[Fact]
		public void TheCategoryChoiceListsACategoryWithoutTheAbstractFlag()
		{
			SiteClient browser = _Site.SignIn();
			DS.OID group = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID;
			SiteResponse rows = Rows(browser, browser.Get("ObjectContainer/ChoiceCategoryContainer?categoriesOIDs=" + group.Text()));
			Assert.Contains("data-oid=\"" + group.Text() + "\"", rows.Body);
		}

		/// <summary>A panel of the object's card, loaded as the card's script does.</summary>
		internal static SiteResponse Panel(SiteClient browser, DS.OID oid, string url)
		{
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + oid.Text());
			Assert.True(card.Status == HttpStatusCode.OK, card.Text);
			var panel = card.Panels.FirstOrDefault(p => p.Key == url);
			Assert.True(panel.Key != null, url + " not in the card:\n" + string.Join("\n", card.Panels.Select(p => p.Key)));
			return browser.PostJson(panel.Key, panel.Value);
		}

		/// <summary>The rows of the container a panel shows (140's object list, as the container's script asks for them).</summary>
		internal static SiteResponse Rows(SiteClient browser, SiteResponse panel)
		{
			Match model = Regex.Match(panel.Body, "var modelInJS\\w* = (\\{.*?\\});\\r?\\n");
			Assert.True(model.Success, panel.Text);
			return browser.PostJson("ObjectContainer/ObjectList", model.Groups[1].Value);
		}
	}
}
