using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Xunit;

public class AddressAndTypeTests
{
    [Fact]
    public void RecipientsMatchIgnoringCaseButNotAcrossRecipientTypes()
    {
        var to = new AddressAndType { Address = "Ann@Example.org", AddressType = "SMTP", RecipientType = RecipientType.To };
        var sameTo = new AddressAndType { Address = "ann@example.ORG", AddressType = "smtp", RecipientType = RecipientType.To };
        var cc = new AddressAndType { Address = "ann@example.org", AddressType = "SMTP", RecipientType = RecipientType.CC };

        Assert.True(to == sameTo);
        Assert.Equal(to.GetHashCode(), sameTo.GetHashCode());
        Assert.False(to == cc);
    }
}
