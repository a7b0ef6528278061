/*
 * Opens application-server sessions over an IIOP URL built from a host and port read from app
 * settings in the constructor. Token logins send a JWT-algorithm connection string. Login/password
 * logins go through _ConnectToServer, which hashes the password unless the algorithm is Windows or
 * the value is already hashed. Every path compiles a StringDictionary into a connection string and
 * casts the result of Connector.Connect to ISession.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using System;
using System.Collections.Specialized;
using System.Configuration;
using JalmeZoAuthenticationAlgorithm = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo;

namespace JalmeZo.Web.Sessions
{
  public class ConnectionManager : IConnectionManager
  {
    private const string _JALMEZO_SERVER_MACHINE_NAME = "JalmeZoServerMachineName";
    private const string _JALMEZO_SERVER_PORT = "JalmeZoServerPort";

    private string _ServerName;
    private int _ServerPort;

    private const string _JWT_AUTH = "JWT";
    private const string _TOKEN_PARAM = "Token";


    /// <summary>
    /// Both settings are required: a missing or empty value throws ApplicationException, and a
    /// non-numeric port makes int.Parse throw FormatException, so construction fails rather than
    /// leaving a half-configured object.
    /// </summary>
    public ConnectionManager()
    {
      _ServerName = ConfigurationManager.AppSettings[_JALMEZO_SERVER_MACHINE_NAME];
      if (string.IsNullOrEmpty(_ServerName))
      {
        throw new ApplicationException($"{_JALMEZO_SERVER_MACHINE_NAME} not specified in Web.config");
      }
      string serverPort = ConfigurationManager.AppSettings[_JALMEZO_SERVER_PORT];
      if (string.IsNullOrEmpty(serverPort))
      {
        throw new ApplicationException($"{_JALMEZO_SERVER_PORT} not specified in Web.config");
      }

      _ServerPort = int.Parse(serverPort);
    }


    public ISession Login(string token)
    {
        return (ISession)Connector.Connect(ConnectionString.Compile(new StringDictionary
        {
            {"URL", $"iiop://{_ServerName}:{_ServerPort}/AccessRoot"}
            , {"AuthenticationAlgorithm", _JWT_AUTH}
            , {_TOKEN_PARAM, token}
        }));
    }

    /// <summary>
    /// Login
    /// </summary>
    public ISession Login(string login, string password, string authType)
    {
      // A null or empty algorithm falls back to the same default that the two-argument overload
      // passes.
      if (string.IsNullOrEmpty(authType))
      {
        authType = "JalmeZo";
      }

      return _ConnectToServer(_ServerName, _ServerPort, login, password, authType);
    }

    /// <summary>
    /// Login
    /// </summary>
    public ISession Login(string login, string password)
    {
      return Login(login, password, "JalmeZo");
    }

    private ISession _ConnectToServer(string hostName, int port, string login, string password, string authenticationAlgorithm)
    {
      StringDictionary strDictionary = new StringDictionary();
      string passwordHash = string.Empty;

      // The comparison goes through ToLower, so "Windows" and "WINDOWS" both send the password
      // unhashed.
      if (authenticationAlgorithm.ToLower() == "windows")
      {
        passwordHash = password;
      }
      else
      {
        // Checking for an existing hash first keeps an already hashed value from being hashed a
        // second time.
        if (!JalmeZoAuthenticationAlgorithm.IsPasswordHashed(password))
        {
          passwordHash = JalmeZoAuthenticationAlgorithm.HashPasswordWithPrefix(password);
        }
        else
        {
          passwordHash = password;
        }
      }

      strDictionary["URL"] = string.Format("iiop://{0}:{1}/AccessRoot", hostName, port);
      strDictionary["AuthenticationAlgorithm"] = authenticationAlgorithm;
      strDictionary["Login"] = login;
      strDictionary["Password"] = passwordHash;
      return (ISession)Connector.Connect(ConnectionString.Compile(strDictionary));
    }
  }
}
