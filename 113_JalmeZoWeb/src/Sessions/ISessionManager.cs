using Dravodor.JalmeZo.ApplicationServer;
using JalmeZo.Web.User;
using System;

namespace JalmeZo.Web.Sessions
{
    /// <summary>
    /// Udrzuje session       
    /// </summary>
    public interface ISessionManager : IDisposable
    {
        /// <summary>
        /// Vrací <see cref="UserSession"/> pro daného uživatele
        /// </summary>
        /// <returns>session uživatele</returns>
        UserSession GetSession(IUserClaim userClaim);
    }
}
