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
    }
}
