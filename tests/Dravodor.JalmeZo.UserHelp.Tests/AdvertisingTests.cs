using System;
using System.Text;
using Xunit;

namespace Dravodor.JalmeZo.UserHelp.Tests
{
    public class AdvertisingTests
    {
        const string Xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Advertising>
  <ProductVersion>5.1</ProductVersion>
  <Events>
    <AdvertisingURL><Name>Offer</Name><URL>https://example.org/offer</URL></AdvertisingURL>
  </Events>
</Advertising>";

        [Fact]
        public void DownloadedAdvertisingGivesItsBannerToTheInstalledVersion()
        {
            var advertising = Advertising.Deserialize(Encoding.UTF8.GetBytes(Xml));

            var banner = advertising.GetRandomBanner("5.1");

            Assert.Equal("https://example.org/offer", banner.URL);
        }

        [Fact]
        public void AdvertisingWithADocumentTypeDefinitionIsRefused()
        {
            string xml = Xml.Replace("<Advertising>", "<!DOCTYPE Advertising [<!ENTITY x \"y\">]><Advertising>");

            Assert.Throws<InvalidOperationException>(() => Advertising.Deserialize(Encoding.UTF8.GetBytes(xml)));
        }
    }
}
