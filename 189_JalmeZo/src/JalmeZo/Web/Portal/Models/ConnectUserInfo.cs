/*
 * Holds a login and a password as plain settable string properties.
 */
namespace JalmeZo.Web.Portal.Models
{
    public class ConnectUserInfo
    {
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
