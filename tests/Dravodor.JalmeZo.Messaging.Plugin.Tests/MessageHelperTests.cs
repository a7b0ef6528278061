using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.Plugin.Tests
{
    public class MessageHelperTests
    {
        static MessageHelperTests()
        {
            MessagingJobTests.LoadPlugins();
        }

        [Fact]
        public void RecipientsAreListedByNameOrElseByAddress()
        {
            var recipients = new[]
            {
                new AddressDescription("ann@example.org", "SMTP", "Ann"),
                new AddressDescription("bob@example.org", "SMTP", " "),
                null,
                new AddressDescription(null, "SMTP", null),
            };
            Assert.Equal("Ann;bob@example.org", BaseMailMessageHelper.RecipientsToString(recipients));
        }

        [Fact]
        public void TypedAddressesSplitOnSemicolonsAndCommas()
        {
            Assert.Equal(new[] { "a@x.org", "b@x.org", "c@x.org" }, BaseMailMessageHelper.ParsAddress(" a@x.org; ,b@x.org,c@x.org ;"));
            Assert.Empty(BaseMailMessageHelper.ParsAddress("  "));
        }

        [Fact]
        public void RelatedMessagesAreFoundByTheSubjectWithoutReplyPrefixes()
        {
            DS.TableRestriction restriction = RelatedMessagesHelper.GetTableRestrictionBySubject("RE: Plan");
            Assert.Equal(DS.resAND.ConstVal, restriction.RestrictionType);
            DS.ContentRestriction content = Assert.IsType<DS.ContentRestriction>(restriction.Restriction[1]);
            Assert.Equal(DS.flPrefix.ConstVal | DS.flIgnoreCase.ConstVal, content.FuzzyLevel);
            Assert.Equal(" Plan", Dravodor.JalmeZo.ApplicationServer.Converters.Properties.GetPropertyStringValue(content.PropertyValue.Value));
        }
    }
}
