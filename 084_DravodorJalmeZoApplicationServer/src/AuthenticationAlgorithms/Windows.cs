namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;

using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Security;
using FD;
using DSA;
using Dravodor.JalmeZo.ApplicationServer.IO;

/// <summary>
/// The implementation of the Windows authentication algorithm.
/// </summary>
internal class Windows : IAlgorithm
{
    /// <summary>
    /// Gets the name of the authentication algorithm Windows.
    /// </summary>
    public string Name => "Windows";

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login name to be specified.
    /// </summary>
    public CredentialUsage LoginUsage => CredentialUsage.CanBeUsed;

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login password to be specified.
    /// </summary>
    public CredentialUsage PasswordUsage => CredentialUsage.CanBeUsed;

    /// <summary>
    /// Connects to an access point using this algorithm.
    /// </summary>
    /// <param name="accessRoot">An access point to connect to.</param>
    /// <param name="parsedConnectionString">Connection string parameters and values.</param>
    public IUserSession Connect(IAccessRoot accessRoot, StringDictionary parsedConnectionString)
    {
        var login = parsedConnectionString["Login"];
        if (login is not null)
        {
            parsedConnectionString.Remove("Login");
        }

        var password = parsedConnectionString["Password"];
        if (password is not null)
        {
            parsedConnectionString.Remove("Password");
        }

        var authentication = ((IAuthentication) accessRoot).GetAuthenticationContext(this.Name);
        try
        {
            var input = (object) login;
            authentication._Step(ref input);

            if (input is not System.IO.Stream duplexChannel)
            {
                throw new Failure();
            }

            var dataExchange = new StreamExWrapper(duplexChannel);
            var credentials =
                string.IsNullOrEmpty(login)
                    ? (NetworkCredential) CredentialCache.DefaultCredentials
                    : new NetworkCredential(login, password);
            using (var networkDuplexChannel = new NegotiateStream(dataExchange))
            {
                try
                {
                    networkDuplexChannel.AuthenticateAsClient(
                        credentials,
                        string.Empty,
                        ProtectionLevel.None,
                        System.Security.Principal.TokenImpersonationLevel.Identification);
                }
                catch (ObjectDisposedException)
                {
                    throw new Exception(Resource.ServerRejectedClientCredentialsError);
                }
            }

            input = null;
            authentication._Step(ref input);

            return (IUserSession) authentication.GetWorkingInterface();
        }
        finally
        {
            try
            {
                ((XInterface) authentication).Destroy();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Gets a value that determines whether this algorithm supports UI specifications.
    /// </summary>
    public bool UIAvailable => true;

    /// <summary>
    /// Does nothing; the credentials are removed from the string dictionary by <see cref="Connect"/>.
    /// </summary>
    /// <param name="parsedConnectionString">
    /// A string dictionary returned by <see cref="TPL.ConnectionStringParser.Parse"/>.
    /// </param>
    public void HideCredentials(StringDictionary parsedConnectionString)
    {
    }
}
