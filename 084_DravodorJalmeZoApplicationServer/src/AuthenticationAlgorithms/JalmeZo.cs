namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;

using System;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

using FD;
using DSA;

/// <summary>
/// The implementation of the JalmeZo authentication algorithm.
/// </summary>
public class JalmeZo : IAlgorithm
{
    /// <summary>
    /// Defines the constant keys used in the connection string.
    /// </summary>
    public static class ConnectionStringKeys
    {
        /// <summary>
        /// Do not hash the login password.
        /// </summary>
        public const string HashedPassword = "HashedPassword";
    }

    /// <summary>
    /// Defines the jalmezo password hash prefix
    /// </summary>
    public const string PasswordHashPrefix = "{fd}";

    /// <summary>
    /// Determines whether a password is hashed.
    /// </summary>
    /// <param name="password">The password.</param>
    /// <returns>true if the password is hashed.</returns>
    public static bool IsPasswordHashed(string password)
    {
        if (password.StartsWith(PasswordHashPrefix))
        {
            return true;
        }

        if (password.Length != 32)
        {
            return false;
        }

        password = password.ToUpper();

        for (int i = 0; i < password.Length; ++i)
        {
            var ch = password[i];
            if (ch < '0' || ch > '9')
            {
                if (ch < 'A' || ch > 'F')
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Calculates the MD5 of a string and concats it with the password hash prefix.
    /// </summary>
    /// <param name="x">A password</param>
    /// <returns>The hashed string with the prefix.</returns>
    public static string HashPasswordWithPrefix(string x)
    {
        return PasswordHashPrefix + Hash(x);
    }

    /// <summary>
    /// Removes from the string dictionary the credentials passed to it.
    /// </summary>
    /// <param name="parsedConnectionString">A string dictionary returned by
    /// <see cref="TPL.ConnectionStringParser.Parse"/> containing the credentials to
    /// be removed.</param>
    public void HideCredentials(StringDictionary parsedConnectionString)
    {
        string password = parsedConnectionString["Password"];
        if (password is null)
        {
            throw new ApplicationException(
                Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.UserPasswordNotSpecified);
        }

        if (!IsPasswordHashed(password))
        {
            parsedConnectionString["Password"] = HashPasswordWithPrefix(password);
        }
    }

    /// <summary>
    /// Calculates the MD5 of a string.
    /// </summary>
    /// <param name="x">A string</param>
    /// <returns>The hex representation of the calculated MD5.</returns>
    public static string Hash(string x)
    {
        x = "--user--pwd--hash--{0CE88039-AC55-427c-BDDA-EBCD523A8227}--" + x + "--";

        using (var md5 = MD5.Create())
        {
            byte[] b = md5.ComputeHash(Encoding.Default.GetBytes(x));

            var result = new StringBuilder(b.Length * 2);

            foreach (byte c in b)
            {
                result.AppendFormat("{0:x2}", c);
            }

            return result.ToString().ToUpper();
        }
    }

    /// <summary>
    /// Gets the name of the authentication algorithm JalmeZo.
    /// </summary>
    public string Name => "JalmeZo";

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login name to be specified.
    /// </summary>
    public CredentialUsage LoginUsage => CredentialUsage.AlwaysUsed;

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login password to be specified.
    /// </summary>
    public CredentialUsage PasswordUsage => CredentialUsage.AlwaysUsed;

    /// <summary>
    /// Gets a value that determines whether this algorithm supports UI specifications.
    /// </summary>
    public bool UIAvailable => true;

    /// <summary>
    /// Connects to an access point using this algorithm.
    /// </summary>
    /// <param name="accessRoot">An access point to connect to.</param>
    /// <param name="parsedConnectionString">Connection string parameters and values.</param>
    public IUserSession Connect(IAccessRoot accessRoot, StringDictionary parsedConnectionString)
    {
        string login = parsedConnectionString["Login"];
        if (string.IsNullOrEmpty(login))
        {
            throw new System.ApplicationException(
                Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.UserLoginNotSpecified);
        }

        var password = parsedConnectionString["Password"];
        if (password is null)
        {
            throw new System.ApplicationException(
                Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.UserPasswordNotSpecified);
        }

        var forceToHashPassword = false;
        var hashedPassword = parsedConnectionString[ConnectionStringKeys.HashedPassword];

        if (hashedPassword is not null)
        {
            if (hashedPassword != "0" && hashedPassword != "1")
            {
                throw new System.ApplicationException(
                    Dravodor.JalmeZo.ApplicationServer.Connection.Properties.LocalizableResources.
                        HashedPasswordValueOutOfRange);
            }

            forceToHashPassword = hashedPassword == "1";
        }

        if (IsPasswordHashed(password))
        {
            if (password.Length is 36)
            {
                password = password.Remove(0, 4);
            }

            forceToHashPassword = true;
        }

        var authentication = ((IAuthentication) accessRoot).GetAuthenticationContext(this.Name);
        try
        {
            var input = (object) login;
            var state = authentication._Step(ref input);

            input = Hash((string) input + (forceToHashPassword ? password : Hash(password)));
            state = authentication._Step(ref input);

            switch (state)
            {
                case global::DSA.IContext_package.Status.asAccountDisabled:
                    throw new AccountDisabled();
                case global::DSA.IContext_package.Status.asChangePassword:
                    throw new
                        PasswordChangeRequestedException(
                            Dravodor.JalmeZo.ApplicationServer.Connection.Resource.PasswordChangeRequested,
                            (IPasswordChanger) authentication.GetWorkingInterface());
                case global::DSA.IContext_package.Status.asSuccess:
                    return (IUserSession) authentication.GetWorkingInterface();
                default:
                    throw new Failure();
            }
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
}
