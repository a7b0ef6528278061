// Not in the first commit: AuthenticationController.ChangePassword shows this view (a user whose password must change, signed in
// through Login) and no file held it. The new password twice, posted as ChangePasswordModel; the controller's error above them.
namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Authentication.Models.Authentication;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Authentication/ChangePassword.cshtml")]
    public class _Views_Authentication_ChangePassword_cshtml : System.Web.Mvc.WebViewPage<ChangePasswordModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "Change password";
            Layout = "~/Views/Shared/_Layout.cshtml";
            WriteLiteral("\n<div class=\"container\" style=\"width: 350px;\">\n\t<div class=\"well\" style=\"position: fixed; top: 30%; width: 350px;\">\n\t\t<legend>Change password</legend>\n");
            if (!string.IsNullOrEmpty(ViewBag.ErrorMassage as string))
            {
                WriteLiteral("\t\t<div class=\"alert alert-danger\"><strong>");
                Write(ViewBag.ErrorMassage);
                WriteLiteral("</strong></div>\n");
            }
            WriteLiteral("\t\t<p>Your password must be changed.</p>\n\t\t<form method=\"POST\" action=\"\">\n\t\t\t<div class=\"form-group\">");
            Write(Html.Password("NewPassword", null, new { @class = "form-control", placeholder = "New password" }));
            WriteLiteral("</div>\n\t\t\t<div class=\"form-group\">");
            Write(Html.Password("ConfirmPassword", null, new { @class = "form-control", placeholder = "Confirm password" }));
            WriteLiteral("</div>\n\t\t\t<button id=\"changePasswordButton\" type=\"submit\" class=\"btn btn-block btn-success\">Change password</button>\n\t\t</form>\n\t</div>\n</div>\n");
        }
    }
}
