using System;
using System.IO;
using System.Runtime.Remoting;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Tests
{
    public class ConfigurationTests
    {
        public class Echo : MarshalByRefObject
        {
            public string Say(string text) => text;
        }

        /// <summary>
        /// The host's configuration file, loaded as the server loads it, opens the TCP and IIOP channels
        /// through the server's channel sink provider, and both carry calls.
        /// </summary>
        [Fact]
        public void ShippedConfigurationOpensTcpAndIiopChannels()
        {
            RemotingConfiguration.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "host.config"), false);
            RemotingServices.Marshal(new Echo(), "AccessRoot");

            var overTcp = (Echo)RemotingServices.Connect(typeof(Echo), "tcp://localhost:11302/AccessRoot");
            var overIiop = (Echo)RemotingServices.Connect(typeof(Echo), "corbaloc::1.2@localhost:11301/AccessRoot");

            Assert.Equal("tcp", overTcp.Say("tcp"));
            Assert.Equal("iiop", overIiop.Say("iiop"));
        }
    }
}
