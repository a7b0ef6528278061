using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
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

        [Serializable]
        private class NotARequest
        {
            public static bool Deserialized;

            [OnDeserialized]
            private void OnDeserialized(StreamingContext context) => Deserialized = true;
        }

        [Fact]
        public void PublisherReadsNoOtherTypeFromARequestDatagram()
        {
            using (new Publisher(new Publisher.Service("TestService", "tcp://host:1234")))
            using (var locator = new Locator())
            using (var client = new UdpClient())
            {
                var data = new MemoryStream();
                using (var deflate = new DeflateStream(data, CompressionMode.Compress, true))
                    new BinaryFormatter().Serialize(deflate, new NotARequest());
                client.Send(data.ToArray(), (int)data.Length, new IPEndPoint(IPAddress.Loopback, new Publisher.Configuration().PortA));

                Assert.NotEmpty(locator.LocateService("TestService", TimeSpan.FromSeconds(2)));
                Assert.False(NotARequest.Deserialized);
            }
        }
    }
}
