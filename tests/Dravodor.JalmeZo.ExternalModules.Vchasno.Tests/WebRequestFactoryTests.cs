using System;
using System.Linq;
using Xunit;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Tests
{
    public class WebRequestFactoryTests
    {
        [Fact]
        public void CreateHttpClient_SendsTokenAndCachesPerToken()
        {
            var factory = new WebRequestFactory();
            var client = factory.CreateHttpClient("Token-A", false, TimeSpan.Zero);
            Assert.Equal("Token-A", client.DefaultRequestHeaders.GetValues(WebRequestFactory.AUTHORIZATION).Single());
            Assert.Equal(WebRequestFactory.SPAN_TIMEOUT_HTTP_CLIENT, client.Timeout);
            Assert.Same(client, factory.CreateHttpClient("token-a", false, TimeSpan.FromMinutes(1)));
            var multi = factory.CreateHttpClient("Token-A", true, TimeSpan.Zero);
            Assert.NotSame(client, multi);
            Assert.Equal("multipart/form-data", multi.DefaultRequestHeaders.Accept.Single().MediaType);
        }

        [Fact]
        public void MasterTimeout_OverridesCallTimeout_AndZeroIsRefused()
        {
            var factory = new WebRequestFactory(TimeSpan.FromMinutes(5));
            Assert.Equal(TimeSpan.FromMinutes(5), factory.CreateHttpClient("t", false, TimeSpan.FromMinutes(1)).Timeout);
            Assert.Throws<ArgumentException>(() => new WebRequestFactory(TimeSpan.Zero));
        }
    }
}
