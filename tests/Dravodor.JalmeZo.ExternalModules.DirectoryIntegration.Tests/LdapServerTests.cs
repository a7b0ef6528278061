using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server;
using Xunit;

// The module's LDAP server, with the module making its connections, answers an LDAP client's
// requests as they come over the wire (RFC 4511 BER bytes).
public class LdapServerTests : IDisposable
{
	static readonly ExternalModule Module = new ExternalModule();

	readonly Server _Server = new Server();
	readonly TcpClient _Client = new TcpClient();
	readonly Stream _Stream;

	public LdapServerTests()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		_Server.EndPoint = new IPEndPoint(IPAddress.Loopback, port);
		_Server.ConnectionFactory = Module;
		_Server.Start();
		_Client.Connect(IPAddress.Loopback, port);
		_Stream = _Client.GetStream();
		_Stream.ReadTimeout = 10000;
	}

	public void Dispose()
	{
		_Client.Close();
		_Server.Dispose();
	}

	string Exchange(string request)
	{
		byte[] bytes = Hex(request);
		_Stream.Write(bytes, 0, bytes.Length);
		return Read();
	}

	string Read()
	{
		var header = new byte[2];
		_Fill(header);
		int length = header[1];
		if (length > 0x80)
		{
			var octets = new byte[length & 0x7F];
			_Fill(octets);
			length = 0;
			foreach (byte octet in octets)
				length = length << 8 | octet;
		}
		var body = new byte[length];
		_Fill(body);
		return BitConverter.ToString(body);
	}

	void _Fill(byte[] buffer)
	{
		for (int read = 0; read < buffer.Length; )
		{
			int n = _Stream.Read(buffer, read, buffer.Length - read);
			Assert.True(n > 0, "connection closed");
			read += n;
		}
	}

	static byte[] Hex(string hex)
	{
		hex = hex.Replace(" ", string.Empty);
		var bytes = new byte[hex.Length / 2];
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
		return bytes;
	}

	[Fact]
	public void AnonymousClientBindsAndReadsTheRootEntry()
	{
		// bindRequest: version 3, name "", simple password ""
		Assert.Equal("02-01-01-61-07-0A-01-00-04-00-04-00", Exchange("300c 020101 6007 020103 0400 8000"));

		// searchRequest: base "", scope baseObject, (objectClass=*)
		string entry = Exchange("3025 020102 6320 0400 0a0100 0a0100 020100 020100 010100 870b6f626a656374436c617373 3000");
		// searchResEntry: "", objectClass: top
		Assert.Equal("02-01-02-64-1A-04-00-30-16-30-14-04-0B-6F-62-6A-65-63-74-43-6C-61-73-73-31-05-04-03-74-6F-70", entry);
		// searchResDone: success
		Assert.Equal("02-01-02-65-07-0A-01-00-04-00-04-00", Read());

		// unbindRequest: the server closes the connection without an answer
		_Stream.Write(Hex("30050201034200"), 0, 7);
		Assert.Equal(0, _Stream.Read(new byte[1], 0, 1));
	}

	[Fact]
	public void UnknownOperationGetsNoticeOfDisconnection()
	{
		// protocolOp [APPLICATION 30] is no LDAP operation
		string notice = Exchange("3005 020101 7e00");
		// extendedResp: protocolError, responseName 1.3.6.1.4.1.1466.20036
		Assert.StartsWith("02-01-00-78-", notice);
		Assert.Contains("-0A-01-02-", notice);
		Assert.EndsWith("-8A-16-" + BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes("1.3.6.1.4.1.1466.20036")), notice);
		Assert.Equal(0, _Stream.Read(new byte[1], 0, 1));
	}
}
