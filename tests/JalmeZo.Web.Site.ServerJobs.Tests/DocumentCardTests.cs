using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>An object's card (097's object form with 085/178's document card): its properties, and saving a changed field.</summary>
	[Collection("Site")]
	public class DocumentCardTests
	{
		const string DoNotNotify = "Properties[Do not notify a new messages]";
		readonly SiteWithServer _Site;

		public DocumentCardTests(SiteWithServer site)
		{
			_Site = site;
		}

		[Fact]
		public void TheCardShowsTheObjectsPropertiesAndSavingAChangedFieldStoresIt()
		{
			DS.OID inbox;
			using (ISession session = _Site.UserSession())
				inbox = UserFolders.Folder(session, "Inbox");

			SiteClient browser = _Site.SignIn();
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + inbox.Text());
			Assert.Equal(HttpStatusCode.OK, card.Status);
			// The card's fields with the folder's values: its name, its category, the flag not yet set.
			List<KeyValuePair<string, string>> fields = card.FormFields("/ObjectForm/Show");
			Assert.Contains(new KeyValuePair<string, string>("Properties[Display name]", "Inbox"), fields);
			Assert.Contains(new KeyValuePair<string, string>("Properties[Category]", InboundMessagesFolder.CategoryOID.Text()), fields);
			Assert.Contains("Inbound messages folder", card.Text);
			Assert.Equal(new[] { "false" }, fields.Where(f => f.Key == DoNotNotify).Select(f => f.Value));

			// Edit: the card locks the object, the user ticks the flag (the checkbox sends "true" before its hidden "false") and saves.
			Assert.Equal("{\"result\":true}", browser.Post("ObjectForm/TryLockObject", SiteClient.Form("id", inbox.Text())).Body);
			fields.Insert(fields.FindIndex(f => f.Key == DoNotNotify), new KeyValuePair<string, string>(DoNotNotify, "true"));
			SiteResponse saved = browser.Post("ObjectForm/Show", fields);
			Assert.Equal(HttpStatusCode.OK, saved.Status);
			Assert.DoesNotContain("alert-danger", saved.Body);

			using (ISession session = _Site.UserSession())
			{
				DS.ObjectProperty[] stored = session.ObjectDataManager.GetProperties(inbox, InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag);
				Assert.True(stored[0].Value.GetbVal());
				Assert.Equal("Inbox", session.ObjectDataManager.GetObjectDisplayName(inbox));
			}
		}

		/// <summary>
		/// The site's session caches the values it has read (154's CacheManager) and drops them on the server's events, which its event manager
		/// (003) is told of through the site's IIOP channel and then peeks: a name changed through another session shows in the next card read.
		/// </summary>
		[Fact]
		public void ANameChangedThroughAnotherSessionShowsInTheSameBrowsersNextCardRead()
		{
			// A user of this test's own, whose Inbox it may rename.
			string login = "webevents" + Guid.NewGuid().ToString("N").Substring(0, 8), renamed = "Inbox " + Guid.NewGuid().ToString("N");
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
				SiteWithServer.CreateUser(administrator, login);
			DS.OID inbox;
			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				inbox = UserFolders.Folder(session, "Inbox");

			SiteClient browser = _Site.SignIn(login);
			Func<string> shownName = () => browser.Get("ObjectForm/ShowPartial/" + inbox.Text()).FormFields("/ObjectForm/Show")
				.Single(f => f.Key == "Properties[Display name]").Value;
			Assert.Equal("Inbox", shownName());

			using (ISession session = SiteWithServer.Session(login, SiteWithServer.Password))
				session.ObjectDataManager.SetProperties(inbox, new[] { Properties.ObjectPropertyBuilder.Create(renamed, ObjectTags.DisplayName) });
			// The event reaches the site at once (well before its event manager's 30-second polling); the card is read until it shows.
			var waited = Stopwatch.StartNew();
			string shown;
			while ((shown = shownName()) != renamed && waited.Elapsed < TimeSpan.FromSeconds(20))
				Thread.Sleep(500);
			Assert.Equal(renamed, shown);
		}
	}
}
