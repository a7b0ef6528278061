using System.Collections.Generic;
using System.Linq;
using System.Net;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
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
	}
}
