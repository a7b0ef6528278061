using System.Security.Principal;
using System.Web;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using DS;

namespace JalmeZo.Web.User
{
    /// <summary>
    /// Definuje základní typ uživatele.
    /// </summary>
    public interface IUserClaim
    {
        /// <summary>
        /// Uživtel, který je autentifikován.
        /// </summary>
        OID UserID { get; }

        /// <summary>
        /// Uživtel, který je delegován.
        /// </summary>
        OID DelegateUserID { get; }

        /// <summary>
        /// Session id
        /// </summary>
        string Token { get; }
    }
}
