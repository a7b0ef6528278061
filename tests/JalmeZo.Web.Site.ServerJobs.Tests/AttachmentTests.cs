using System.Linq;
using System.Net;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>The attachments of an object's card (101): uploading a file through the site, finding it in the card's list, opening its card, downloading it again.</summary>
	[Collection("Site")]
	public class AttachmentTests
	{
		readonly SiteWithServer _Site;

		public AttachmentTests(SiteWithServer site)
		{
			_Site = site;
		}

		[Fact]
		public void AFileUploadedToAMessageIsStoredListedAndDownloaded()
		{
			DS.OID message;
			using (ISession session = _Site.UserSession())
				message = UserFolders.PutMessage(session, UserFolders.Folder(session, "Inbox"), "Signed contract");
			byte[] content = Encoding.UTF8.GetBytes("The contract, signed on both sides.");

			SiteClient browser = _Site.SignIn();
			SiteResponse card = browser.Get("ObjectForm/ShowPartial/" + message.Text());
			Assert.Equal(HttpStatusCode.OK, card.Status);
			Assert.Contains(card.Panels, p => p.Key == "Attachment/AttachmentContainerControl");

			string tag = "0x" + Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToUInt32(ObjectWithAttachedFile.Attributes.AttachedFiles.Tag).ToString("X8");
			SiteResponse upload = browser.PostFile("Attachment/Upload",
				new System.Collections.Generic.Dictionary<string, string> { { "ObjectOIDText", message.Text() }, { "TagText", tag } }, "Files", "contract.txt", content);
			Assert.Equal(HttpStatusCode.OK, upload.Status);
			Assert.Equal("{\"result\":true}", upload.Body);

			// Stored on the server under the message, with the file's name.
			string attachment;
			using (ISession session = _Site.UserSession())
			{
				DS.OID[] attachments = session.ObjectDataManager.GetChildren(new[] { message }, new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag },
					default(DS.TableRestriction), default(DS.SortOrderSet));
				Assert.Single(attachments);
				Assert.Equal("contract.txt", session.ObjectDataManager.GetObjectDisplayName(attachments[0]));
				attachment = attachments[0].Text();
			}

			// Listed in the card's attachments (101's container, its rows as the container's script asks for them).
			SiteResponse rows = ModulePagesTests.Rows(browser, ModulePagesTests.Panel(browser, message, "Attachment/AttachmentContainerControl"));
			Assert.True(rows.Body.Contains("data-oid=\"" + attachment + "\""), rows.Body);
			Assert.Contains("contract.txt", rows.Text);

			// The file's own card opens (its size, which the server answers with the 64-bit object size, read as such).
			SiteResponse fileCard = browser.Get("ObjectForm/ShowPartial/" + attachment);
			Assert.True(fileCard.Status == HttpStatusCode.OK && fileCard.Body.Contains("contract.txt - Attached file"), fileCard.Text);

			// Downloaded (the list's link to the file) with the same bytes, under its name.
			SiteResponse download = browser.Get("Attachment/GetAttachmentData?attachmentOID=" + attachment);
			Assert.Equal(HttpStatusCode.OK, download.Status);
			Assert.Equal(content, download.Bytes);
			Assert.Contains("contract.txt", download.Disposition);
		}
	}
}
