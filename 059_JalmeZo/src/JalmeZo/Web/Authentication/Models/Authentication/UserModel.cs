namespace JalmeZo.Web.Authentication.Models.Authentication
{
    /// <summary>
    /// What the login form posts (added: AuthenticationController and the login view use it, no part held it). With the
    /// "MobileID" algorithm the phone number and the operator code ("0" = found from the number, "1".."3") stand for the login.
    /// The login view posts no algorithm: then it is "JalmeZo", the one 113's ConnectionManager takes when none is given
    /// (without one the connector would open the access root itself as the session).
    /// </summary>
    public class UserModel
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string AuthenticationAlgorithm { get; set; } = "JalmeZo";

        public string PhoneNumber { get; set; }

        public string Operator { get; set; }
    }
}
