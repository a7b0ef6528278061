// For the plug-in tests: a client logged in to the server that ServerProcess starts, made as the client's Program does
// (_CreateJalmeZoSessionWithUniqueName: Connector.Connect, then the object model's session with the client's view site and
// info manager provider), and accounts made through the server's user management as the administrator does.
using System;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using JalmeZo.ServerHarness;

static class ClientLogin
{
	public static ISession Administrator()
	{
		return (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
	}

	/// <summary>
	/// Makes the account of the given name with the given password, or sets the password of the one an earlier run made (the
	/// server's licence counts active accounts, so a run on an existing database makes no new ones); returns its login.
	/// </summary>
	public static string CreateUser(string fullName, string password, out DS.OID user)
	{
		string login = "msg" + fullName.ToLowerInvariant();
		var users = Administrator().AccessControlManager.UserManagment;
		user = users.FindUser(login);
		if (OID.Equals(user, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID))
			user = users.Create(new UserInfo { Login = login, FullName = fullName + " " + login });
		using (var changer = users.ChangePassword(user))
		using (var rsa = new RSACryptoServiceProvider())
		{
			rsa.FromXmlString(changer.ScramblingKeyXmlString);
			changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);
		}
		return login;
	}

	public static JalmeZoSession Login(string login, string password)
	{
		return Connect(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, password));
	}

	public static JalmeZoSession Connect(string connectionString)
	{
		var serverSession = (ISession)Connector.Connect(connectionString);
		string login = ConnectionString.GetKeyValue(connectionString, "Login");
		return new JalmeZoSession(serverSession, string.Format("{0} ({1})", "localhost", login), connectionString, DefaultProfileResolver.Instance)
		{
			ViewSite = new ViewSite(),
			InfoManagerProvider = new InfoManagerProvider(),
		};
	}
}
