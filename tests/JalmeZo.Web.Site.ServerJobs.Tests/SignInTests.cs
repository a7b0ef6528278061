using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ApplicationServer;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>Signing in to the site with a user of the server, its home page and object browser (105, 185, 030, 146, 140).</summary>
	[Collection("Site")]
	public class SignInTests
	{
		readonly SiteWithServer _Site;

		public SignInTests(SiteWithServer site)
		{
			_Site = site;
		}

		[Fact]
		public void SignedInUserSeesTheRootFoldersChildrenAndAFolderListsItsObjects()
		{
			// A user of its own: the site's user's Inbox fills with the other tests' mail, past the list's first page.
			string login = "signin" + System.Guid.NewGuid().ToString("N").Substring(0, 8), inbox;
			using (var administrator = SiteWithServer.Session(JalmeZo.ServerHarness.ServerProcess.AdministratorLogin, JalmeZo.ServerHarness.ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
			{
				inbox = UserFolders.Folder(session, "Inbox").Text();
				UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), "Quarterly report");
			}

			SiteClient browser = _Site.SignIn(login);
			// The home page opens the object browser at the user's last folder; the tree's root is the user's own folders.
			SiteResponse home = browser.Get("");
			Assert.StartsWith("/ObjectBrowser/Show/", home.Address.AbsolutePath);
			Match root = Regex.Match(home.Body, "\"data\" : \\[\\{\"attr\":\\{\"oid\":\"([0-9A-F]{40})\".*?\"title\":\"([^\"]*)\"");
			Assert.True(root.Success, home.Body);
			Assert.Equal("User Private Folders(Web user " + login + ")", root.Groups[2].Value);

			// The tree asks for the root's children as the page's script does (030).
			SiteResponse children = browser.Get("Tree/GetChildren?objectOID=" + root.Groups[1].Value + "&hierarchyTag=0x360E1F00");
			Assert.Equal(System.Net.HttpStatusCode.OK, children.Status);
			foreach (string name in new[] { "Inbox", "Drafts", "Sent Items", "Outbox", "Contacts" })
				Assert.Contains("\"title\":\"" + name + "\"", children.Body);
			Assert.Contains("\"oid\":\"" + inbox + "\"", children.Body);

			// Opening the Inbox shows its card with the messages' container (137); the container lists them (140).
			SiteResponse folder = browser.Get("ObjectForm/ShowPartial/" + inbox);
			Match model = Regex.Match(folder.Body, "var modelInJS" + inbox + "_0x360F1F00 = (\\{.*?\\});\\r?\\n");
			Assert.True(model.Success, folder.Body);
			SiteResponse list = browser.PostJson("ObjectContainer/ObjectList", model.Groups[1].Value);
			Assert.Equal(System.Net.HttpStatusCode.OK, list.Status);
			Assert.Contains("Quarterly report", list.Text);
			Assert.Contains("data-oid=", list.Body);
		}

		[Fact]
		public void WrongPasswordShowsTheSignInPagesOwnError()
		{
			var browser = new SiteClient(_Site.Url);
			SiteResponse page = browser.Post("Authentication/Login?ReturnUrl=%2fObjectBrowser", SiteClient.Form("Login", _Site.Login, "password", "wrong"));

			Assert.Equal("/Authentication/Login", page.Address.AbsolutePath);
			Assert.Contains("alert-danger", page.Body);
			Assert.Contains("Access denied: invalid user login or password.", page.Text);
			// Still not signed in: the object browser sends the visitor back to the sign-in page.
			Assert.Equal("/Authentication/Login", browser.Get("ObjectBrowser").Address.AbsolutePath);
		}
	}
}
