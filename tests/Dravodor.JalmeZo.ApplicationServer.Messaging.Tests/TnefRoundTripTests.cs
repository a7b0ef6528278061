using System.IO;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ToTnef = Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef;
using FromTnef = Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.TnefToDataObject;

public class TnefRoundTripTests
{
	[Fact]
	public void StoredMessageComesBackFromItsTnef()
	{
		var source = new StoredObjectProxy();
		source.Properties[Message.PR_SUBJECT.Id] = ObjectPropertyBuilder.Create("Quarterly figures", Message.PR_SUBJECT);
		source.Properties[Message.PR_MESSAGE_CLASS.Id] = ObjectPropertyBuilder.Create("IPM.Note", Message.PR_MESSAGE_CLASS);
		source.Properties[Message.PR_BODY.Id] = ObjectPropertyBuilder.Create(Encoding.UTF8.GetBytes("See the attached table."), Message.PR_BODY);
		source.Add(Message.PR_MESSAGE_RECIPIENTS,
			ObjectPropertyBuilder.Create("ann@example.org", Address.PR_EMAIL_ADDRESS),
			ObjectPropertyBuilder.Create("SMTP", Address.PR_ADDR_TYPE),
			ObjectPropertyBuilder.Create((int)RecipientType.CC, Recipient.PR_RECIPIENT_TYPE));
		byte[] data = Encoding.ASCII.GetBytes("quarter;total\r\nQ1;42\r\n");
		source.Add(Message.PR_MESSAGE_ATTACHMENTS,
			ObjectPropertyBuilder.Create((int)AttachMethod.ByValue, Attachment.PR_ATTACH_METHOD),
			ObjectPropertyBuilder.Create("figures.csv", Attachment.PR_ATTACH_FILENAME),
			ObjectPropertyBuilder.Create(data, Attachment.PR_ATTACH_DATA_BIN));

		var tnef = new MemoryStream();
		new ToTnef.MessageConverter(null, source.Object, true).SaveTo(tnef);
		tnef.Position = 0;
		var target = new StoredObjectProxy();
		var reader = new FromTnef.MessageConverter(null, tnef);
		reader.SaveTo(target.Object);

		Assert.Equal("Quarterly figures", target.Properties[Message.PR_SUBJECT.Id].Value.GetstrVal());
		Assert.Equal("IPM.Note", target.Properties[Message.PR_MESSAGE_CLASS.Id].Value.GetstrVal());
		// Body text arrives as UTF-8 bytes in a binary property.
		Assert.Equal("See the attached table.", Encoding.UTF8.GetString(target.StreamData(Message.PR_BODY)));
		AddressAndType recipient = reader.CreatedRecipients.Single();
		Assert.True(recipient == new AddressAndType { Address = "ann@example.org", AddressType = "SMTP", RecipientType = RecipientType.CC });
		StoredObjectProxy attachment = target.Children[Message.PR_MESSAGE_ATTACHMENTS.Id].Single();
		Assert.Equal("figures.csv", attachment.Properties[Attachment.PR_ATTACH_FILENAME.Id].Value.GetstrVal());
		Assert.Equal((int)AttachMethod.ByValue, attachment.Properties[Attachment.PR_ATTACH_METHOD.Id].Value.GetlVal());
		Assert.Equal(data, attachment.StreamData(Attachment.PR_ATTACH_DATA_BIN));
	}
}
