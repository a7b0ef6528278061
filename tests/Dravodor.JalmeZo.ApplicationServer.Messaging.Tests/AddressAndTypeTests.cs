using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using System.Collections.Generic;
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

    [Fact]
    public void RecipientsWithoutAddressTypeAreDeduplicated()
    {
        var set = new HashSet<AddressAndType>
        {
            new AddressAndType { Address = "ann@example.org", RecipientType = RecipientType.To },
            new AddressAndType { Address = "ANN@example.org", RecipientType = RecipientType.To }
        };

        Assert.Single(set);
    }
}
