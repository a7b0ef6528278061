namespace JalmeZo.Web.Authentication.Models.Authentication
{
    /// <summary>
    /// What the password change form posts (added: AuthenticationController.ChangePassword uses it, no part held it).
    /// </summary>
    public class ChangePasswordModel
    {
        public string NewPassword { get; set; }

        public string ConfirmPassword { get; set; }
    }
}
