using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Xunit;
using AccessSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// 035: the directory integration module program and its LDAP server, which shows the server's objects to LDAP clients
// once a user has bound with the server's login and password.
[Collection("Modules")]
public class DirectoryIntegrationTests
{
	const string Project = "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration";
	const string Name = "Active Directory";
	readonly ModulesServer _Server;

	public DirectoryIntegrationTests(ModulesServer server)
	{
		_Server = server;
	}

	static Dictionary<string, string> LdapEndPoint(int port)
	{
		return new Dictionary<string, string> { { "Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server.IPEndPoint", "127.0.0.1:" + port } };
	}

	[Fact]
	public void LdapServerAnswersABindAndASearchWithTheServersUsers()
	{
		ISession admin = ModulesServer.Administrator();
		string login = "ldap" + Guid.NewGuid().ToString("N").Substring(0, 8);
		DS.OID user = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "LDAP user " + login });
		using (var changer = admin.AccessControlManager.UserManagment.ChangePassword(user))
		using (var rsa = new RSACryptoServiceProvider())
		{
			rsa.FromXmlString(changer.ScramblingKeyXmlString);
			changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-2"), false);
		}
		string serverName = ((FD.IUserSession)admin).AccessRoot.ServerName;
		int port = ModuleProcess.FreePort();
		using (_Server.Start(Project, "JalmeZo/DirectoryIntegration", Name, LdapEndPoint(port)))
		using (var ldap = new Ldap(port))
		{
			Assert.Equal(49, ldap.Bind("CN=" + login + ",ServerName=" + serverName, "wrong")); // invalidCredentials
			Assert.Equal(0, ldap.Bind("CN=" + login + ",ServerName=" + serverName, "Secret-2"));

			// The users and groups dictionary's children, one level below it.
			string[] dns = ldap.Search("oid=" + OIDs.ToString(AccessSchema.Objects.ActorsDictionaryOID) + ",ServerName=" + serverName, 1);
			Assert.Contains(dns, dn => dn.StartsWith("cn=LDAP user " + login + ",") && dn.Contains("oid=" + OIDs.ToString(user)));
			Assert.Contains(dns, dn => dn.Contains("oid=" + OIDs.ToString(AccessSchema.Objects.AdministratorUserOID)));
		}
	}

	// An LDAP v3 client of the few requests the test makes (RFC 4511, BER over TCP).
	sealed class Ldap : IDisposable
	{
		readonly TcpClient _Client;
		readonly Stream _Stream;
		int _MessageID;

		public Ldap(int port)
		{
			_Client = new TcpClient("127.0.0.1", port);
			_Stream = _Client.GetStream();
			_Stream.ReadTimeout = 60000;
		}

		public void Dispose()
		{
			_Client.Close();
		}

		public int Bind(string dn, string password)
		{
			_Send(0x60, Tlv(0x02, new byte[] { 3 }), Tlv(0x04, Encoding.UTF8.GetBytes(dn)), Tlv(0x80, Encoding.UTF8.GetBytes(password)));
			byte[] response = _Read(out int operation);
			Assert.Equal(0x61, operation);
			return _Result(response);
		}

		public string[] Search(string baseDN, int scope)
		{
			_Send(0x63, Tlv(0x04, Encoding.UTF8.GetBytes(baseDN)), Tlv(0x0A, new[] { (byte)scope }), Tlv(0x0A, new byte[] { 0 }),
				Tlv(0x02, new byte[] { 0 }), Tlv(0x02, new byte[] { 0 }), Tlv(0x01, new byte[] { 0 }),
				Tlv(0x87, Encoding.ASCII.GetBytes("objectClass")), Tlv(0x30));
			var dns = new List<string>();
			while (true)
			{
				byte[] response = _Read(out int operation);
				if (operation == 0x65)
				{
					Assert.Equal(0, _Result(response));
					return dns.ToArray();
				}
				Assert.Equal(0x64, operation);
				int offset = 0;
				dns.Add(Encoding.UTF8.GetString(_Element(response, ref offset, out _)));
			}
		}

		static byte[] Tlv(int tag, params byte[][] contents)
		{
			byte[] value = contents.SelectMany(c => c).ToArray();
			var bytes = new List<byte> { (byte)tag };
			if (value.Length < 0x80)
				bytes.Add((byte)value.Length);
			else
			{
				byte[] length = Enumerable.Reverse(BitConverter.GetBytes(value.Length)).SkipWhile(b => b == 0).ToArray();
				bytes.Add((byte)(0x80 | length.Length));
				bytes.AddRange(length);
			}
			bytes.AddRange(value);
			return bytes.ToArray();
		}

		void _Send(int operation, params byte[][] contents)
		{
			byte[] message = Tlv(0x30, Tlv(0x02, new[] { (byte)++_MessageID }), Tlv(operation, contents));
			_Stream.Write(message, 0, message.Length);
		}

		// One LDAPMessage: its protocol operation's tag and contents.
		byte[] _Read(out int operation)
		{
			int tag = _Stream.ReadByte();
			Assert.Equal(0x30, tag);
			byte[] message = _Fill(_ReadLength());
			int offset = 0;
			_Element(message, ref offset, out _); // messageID
			return _Element(message, ref offset, out operation);
		}

		int _ReadLength()
		{
			int length = _Stream.ReadByte();
			if (length < 0x80)
				return length;
			int value = 0;
			foreach (byte b in _Fill(length & 0x7F))
				value = value << 8 | b;
			return value;
		}

		byte[] _Fill(int count)
		{
			var buffer = new byte[count];
			for (int read = 0; read < count; )
			{
				int n = _Stream.Read(buffer, read, count - read);
				Assert.True(n > 0, "connection closed");
				read += n;
			}
			return buffer;
		}

		static byte[] _Element(byte[] data, ref int offset, out int tag)
		{
			tag = data[offset++];
			int length = data[offset++];
			if (length >= 0x80)
			{
				int count = length & 0x7F;
				length = 0;
				for (int i = 0; i < count; i++)
					length = length << 8 | data[offset++];
			}
			var value = new byte[length];
			Array.Copy(data, offset, value, 0, length);
			offset += length;
			return value;
		}

		static int _Result(byte[] response)
		{
			int offset = 0;
			return _Element(response, ref offset, out _)[0];
		}
	}
}
