namespace JalmeZo.Web.Authentication.Models.Authentication
{
    /// <summary>
    /// What the login form posts (added: AuthenticationController and the login view use it, no part held it). With the
    /// "MobileID" algorithm the phone number and the operator code ("0" = found from the number, "1".."3") stand for the login.
    /// </summary>
    public class UserModel
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string AuthenticationAlgorithm { get; set; }

        public string PhoneNumber { get; set; }

        public string Operator { get; set; }
    }
}
