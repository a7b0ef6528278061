namespace Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;

using System.Collections.Specialized;
using FD;

/// <summary>
/// Defines the type of credential usage.
/// </summary>
public enum CredentialUsage
{
    /// <summary>
    /// The credential in question is not used.
    /// </summary>
    NotUsed = 0,

    /// <summary>
    /// The credential in question can be used, but not necessarily is.
    /// </summary>
    CanBeUsed = 1,

    /// <summary>
    /// The credential in question is always used.
    /// </summary>
    AlwaysUsed = 2
}

/// <summary>
/// Defines the interface of an authentication algorithm.
/// </summary>
public interface IAlgorithm
{
    /// <summary>
    /// Gets the name of the authentication algorithm.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login name to be specified.
    /// </summary>
    CredentialUsage LoginUsage { get; }

    /// <summary>
    /// Gets a value that determines whether this algorithm accepts a login password to be specified.
    /// </summary>
    CredentialUsage PasswordUsage { get; }

    /// <summary>
    /// Connects this algorithm to an access point.
    /// </summary>
    /// <param name="accessRoot">An access point to connect to.</param>
    /// <param name="parsedConnectionString">Connection string parameters and values.</param>
    IUserSession Connect(IAccessRoot accessRoot, StringDictionary parsedConnectionString);

    /// <summary>
    /// Removes from the string dictionary the credentials passed to it.
    /// </summary>
    /// <param name="parsedConnectionString">
    /// A string dictionary returned by <see cref="TPL.ConnectionStringParser.Parse"/>
    /// containing the credentials to be removed.
    /// </param>
    void HideCredentials(StringDictionary parsedConnectionString);

    /// <summary>
    /// Gets a value that determines whether this algorithm supports UI specifications.
    /// </summary>
    bool UIAvailable { get; }
}
