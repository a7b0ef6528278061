using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using DS;

namespace JalmeZo.Web.Sessions
{
    /// <summary>
    /// Manager keeps SESSIONs to <see cref="IApplicationServer"/>.
    /// </summary>
    public interface IConnectionManager
    {
        /// <summary>
        /// Login a user. If a session already exist for the user then return this session instead.
        /// </summary>
        /// <param name="login">user name</param>
        /// <param name="password">password</param>
        /// <returns>session of the user</returns>
        ISession Login(string login, string password); // login real username or one of the alias.

        /// <summary>
        /// Login a user. If a session already exist for the user then return this session instead.
        /// </summary>
        /// <param name="token">authentication token</param>
        /// <returns>session of the user</returns>
        ISession Login(string token);


        /// <summary>
        /// Login a user. If a session already exist for the user then return this session instead.
        /// </summary>
        /// <param name="login">user name</param>
        /// <param name="password">password</param>
        /// <param name="authType">authentication type</param>
        /// <returns>session of the user</returns>
        ISession Login(string login, string password, string authType);


    }
}
