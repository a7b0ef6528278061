using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion.Tests
{
    public class TextFormatConversionTests
    {
        private static string Convert(string text, string from, string to)
        {
            var service = new TextFormatConversionService();
            using (ITextFormatConverter converter = service.CreateTextFormatConverter(from, to))
            {
                var destination = new MemoryStream();
                converter.Convert(new MemoryStream(Encoding.UTF8.GetBytes(text)), destination);
                return Encoding.UTF8.GetString(destination.ToArray()).TrimStart('\uFEFF');
            }
        }

        [Fact]
        public void HtmlBecomesPlainText()
        {
            string plain = Convert("<html><head><title>T</title></head><body><p>Hello <b>world</b></p><p>Ціна &amp; термін</p></body></html>",
                WellknownTextFormats.HTML, WellknownTextFormats.Plain);

            Assert.Equal(new[] { "Hello world", "Ціна & термін" }, plain.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void LooseHtmlBecomesWellFormedXhtml()
        {
            XDocument xhtml = XDocument.Parse(Convert("<p>one<br>two<p>three", WellknownTextFormats.HTML, WellknownTextFormats.XHTML));

            Assert.Equal("html", xhtml.Root.Name.LocalName);
            Assert.Equal("onetwothree", xhtml.Root.Value);
        }

        [Fact]
        public void HtmlBecomesRtfKeepingBoldAndEscapingBraces()
        {
            string rtf = Convert("<p>a <b>{b}</b></p>", WellknownTextFormats.HTML, WellknownTextFormats.Rtf);

            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.Contains(@"a {\b \{b\}}\par", rtf);
        }

        [Fact]
        public void UnsupportedPairsAndShortChainsAreRefused()
        {
            Assert.Throws<NotSupportedException>(() => Convert("x", WellknownTextFormats.Plain, WellknownTextFormats.HTML));

            var service = new TextFormatConversionService();
            using (ITextFormatConverter converter = service.CreateTextFormatConverter(WellknownTextFormats.HTML, WellknownTextFormats.Plain))
                Assert.Throws<ArgumentException>(() => converter.TextFormatChain = new[] { WellknownTextFormats.HTML });
        }
    }
}
