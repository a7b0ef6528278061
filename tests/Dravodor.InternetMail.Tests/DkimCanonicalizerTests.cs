using Dravodor.InternetMail.DKIM;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class DkimCanonicalizerTests
    {
        [Fact]
        public void BodyLinesEndWithCrLf()
        {
            Assert.Equal("Hello\r\n\r\nWorld\r\n", DkimCanonicalizer.CanonicalizeBody("Hello\r\n\r\nWorld\r\n\r\n", DkimCanonicalizationAlgorithm.Simple));
            Assert.Equal("Hello\r\n\r\nWorld\r\n", DkimCanonicalizer.CanonicalizeBody("Hello \r\n\r\nWorld\r\n \r\n", DkimCanonicalizationAlgorithm.Relaxed));
        }

        [Fact]
        public void MessageWithRepeatedHeaderIsParsed()
        {
            var email = Email.Parse("Received: from a\r\nReceived: from b\r\nFrom: ivan@example.com\r\n\r\nHello\r\n");
            Assert.Equal("from:ivan@example.com", DkimCanonicalizer.CanonicalizeHeaders(email.Headers, DkimCanonicalizationAlgorithm.Relaxed, false, "From"));
        }
    }
}
