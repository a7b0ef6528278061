using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using JalmeZo.Web.MailControls.Helpers;
using Xunit;

namespace JalmeZo.Web.MailControls.Tests
{
    public class AddressDescriptionHelperTests
    {
        [Fact]
        public void FromMenu_PutsDividerBeforeEachOtherUsersAddresses()
        {
            var ann = OID.FromString("00000001064BA3950A144D728F4DC1D3C6CBC031");
            var bob = OID.FromString("00000004985E881EA13E414A89F163B99E9DEE9C");
            var menu = AddressDescriptionHelper.AddressDescriptionMenuListToDictionary(new[]
            {
                new AddressDescription3("ann@a.org", "SMTP", "Ann", ann, ann),
                new AddressDescription3("ann@b.org", "SMTP", "Ann B", ann, ann),
                new AddressDescription3("bob@a.org", "SMTP", "Bob", bob, bob),
            });

            Assert.Equal(new[] { "Ann  (ann@a.org)", "Ann B  (ann@b.org)", "divider2", "Bob  (bob@a.org)" }, menu.Keys.ToArray());
            Assert.Contains("\"address\":\"bob@a.org\"", menu["Bob  (bob@a.org)"]);
        }
    }
}
