/*
 * Plain pair of a login and password with no behaviour.
 */
namespace JalmeZo.Web.Oblero.Models
{
    public class ConnectUserInfo
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
