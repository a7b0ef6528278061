using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Script.Serialization;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>The site's Web API (078's controllers): signing in for a token, then the folders and home roots with it.</summary>
	[Collection("Site")]
	public class WebApiTests
	{
		readonly SiteWithServer _Site;
		readonly JavaScriptSerializer _Json = new JavaScriptSerializer();

		public WebApiTests(SiteWithServer site)
		{
			_Site = site;
		}

		SiteResponse _Login(string password)
		{
			return new SiteClient(_Site.Url).PostJson("api/Authorization/Login", _Json.Serialize(new { Login = _Site.Login, Password = password }));
		}

		string _Token()
		{
			SiteResponse login = _Login(SiteWithServer.Password);
			Assert.Equal(HttpStatusCode.OK, login.Status);
			return (string)_Json.Deserialize<Dictionary<string, object>>(login.Body)["Token"];
		}

		static Dictionary<string, string> _Bearer(string token)
		{
			return new Dictionary<string, string> { { "Authorization", "Bearer " + token } };
		}

		[Fact]
		public void AuthorizationGivesATokenForAGoodLoginAndRefusesABadOne()
		{
			SiteResponse good = _Login(SiteWithServer.Password);
			Assert.Equal(HttpStatusCode.OK, good.Status);
			var descriptor = _Json.Deserialize<Dictionary<string, object>>(good.Body);
			Assert.Equal("Web user " + _Site.Login, descriptor["UserName"]);
			// A signed JWT: header, claims and signature.
			Assert.Equal(3, ((string)descriptor["Token"]).Split('.').Length);

			SiteResponse bad = _Login("wrong");
			Assert.Equal(HttpStatusCode.Unauthorized, bad.Status);
			Assert.Contains("Access denied: invalid user login or password.", bad.Body);
		}

		[Fact]
		public void WithTheTokenGetRootListsTheRootFoldersChildren()
		{
			SiteResponse root = new SiteClient(_Site.Url).Get("api/Folders/GetRoot", _Bearer(_Token()));

			Assert.Equal(HttpStatusCode.OK, root.Status);
			var mailRoot = (Dictionary<string, object>)_Json.Deserialize<Dictionary<string, object>>(root.Body)["MailRoot"];
			Assert.Equal("User Private Folders(Web user " + _Site.Login + ")", mailRoot["DisplayName"]);
			string[] folders = ((ArrayList)mailRoot["SubFolders"]).Cast<Dictionary<string, object>>().Select(f => (string)f["DisplayName"]).ToArray();
			Assert.Contains("Inbox", folders);
			Assert.Contains("Drafts", folders);
			Assert.Contains("Sent Items", folders);

			// A forged token is refused.
			Assert.Equal(HttpStatusCode.Unauthorized, new SiteClient(_Site.Url).Get("api/Folders/GetRoot", _Bearer(_Token() + "x")).Status);
		}

		[Fact]
		public void WithTheTokenHomeGetRootsGivesTheMailRootAndItsFolders()
		{
			SiteResponse roots = new SiteClient(_Site.Url).Get("api/Home/GetRoots", _Bearer(_Token()));

			Assert.Equal(HttpStatusCode.OK, roots.Status);
			var mailRoot = (Dictionary<string, object>)_Json.Deserialize<Dictionary<string, object>>(roots.Body)["MailRoot"];
			Assert.Equal("User Private Folders(Web user " + _Site.Login + ")", mailRoot["Name"]);
			Assert.Equal("User folders storage", mailRoot["CategoryName"]);
			Assert.True((bool)mailRoot["HasSubfolders"]);
			var inbox = ((ArrayList)mailRoot["Folders"]).Cast<Dictionary<string, object>>().Single(f => (string)f["Name"] == "Inbox");
			Assert.Equal("Inbound messages folder", inbox["CategoryName"]);
		}
	}
}
