using System;
using System.Linq;
using Xunit;

namespace Dravodor.ServiceAdvertising.Tests
{
    public class LocatorTests
    {
        [Fact]
        public void LocatorFindsPublishedService()
        {
            using (new Publisher(new Publisher.Service("TestService", "tcp://host:1234")))
            using (var locator = new Locator())
            {
                var responses = locator.LocateService("TestService", TimeSpan.FromSeconds(2));

                Assert.Contains(responses, response => Equals(response.Properties, "tcp://host:1234"));
                Assert.Empty(locator.LocateService("OtherService", TimeSpan.FromMilliseconds(500)));
            }
        }
    }
}
