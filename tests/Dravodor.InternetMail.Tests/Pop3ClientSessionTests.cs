using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.Protocols.TCP;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class Pop3ClientSessionTests
    {
        // Signs in as "user" with "secret" by APOP; nothing after the sign-in is asked for.
        sealed class Callback : IPop3ClientCallback
        {
            public TimeSpan SessionTimeout => TimeSpan.FromSeconds(10);
            public void OnCreateSession(IPop3ClientSession session, out string hostname) => hostname = "127.0.0.1";
            public string GetUserLogin(IPop3ClientSession session) => "user";
            public string GetUserPassword(IPop3ClientSession session) => "secret";
            public AuthenticationType GetUserAuthenticationType(IPop3ClientSession session) => AuthenticationType.Apop;
            public void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request) => request = null;
            public void OnStat(IPop3ClientSession session, int messageTotalCount, int messageTotalSize) { }
            public void OnList(IPop3ClientSession session, IDictionary<int, int> messageSizes) { }
            public void OnUidl(IPop3ClientSession session, IDictionary<int, string> messageUIDs) { }
            public void OnRetrive(IPop3ClientSession session, byte[] segment, bool isLastSegment) { }
            public void OnTop(IPop3ClientSession session, byte[] segment) { }
            public void OnError(IPop3ClientSession session, Pop3ClientState state, string text) { }
            public void OnOpenSession(IPop3ClientSession session) { }
            public void OnCloseSession(IPop3ClientSession session) { }
            public void OnSslAuthenticate(IPop3ClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols,
                out bool mutualAuthenticationRequired, out bool checkCertificateRevocation) => throw new NotSupportedException();
            public bool OnSslValidateCertificate(IPop3ClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) => false;
            public X509Certificate OnSslSelectCertificate(IPop3ClientSession session, string targetHost, X509CertificateCollection localCertificates,
                X509Certificate remoteCertificate, string[] acceptableIssuers) => null;
        }

        [Fact]
        public void ApopSignInSendsTheApopDigest()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new Pop3Client(new Callback()))
            {
                client.OpenSession("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, TcpConnectionWrapper.NONE);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    server.ReceiveTimeout = 10000;
                    var reader = new StreamReader(server.GetStream());
                    var writer = new StreamWriter(server.GetStream()) { AutoFlush = true };
                    writer.Write("+OK ready <1.2@host>\r\n");
                    Assert.Equal("CAPA", reader.ReadLine());
                    writer.Write("+OK\r\n.\r\n");
                    Assert.Equal("APOP user " + CodingHelper.GetMD5HashHex("<1.2@host>secret"), reader.ReadLine());
                }
            }
            listener.Stop();
        }
    }
}
