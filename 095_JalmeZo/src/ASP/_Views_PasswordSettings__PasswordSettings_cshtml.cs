#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.Settings.Views.PasswordSettings;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Modules;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/PasswordSettings/_PasswordSettings.cshtml")]
    public class _Views_PasswordSettings__PasswordSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        #line hidden
        public _Views_PasswordSettings__PasswordSettings_cshtml()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\r\n<legend>");

            
            #line 3 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
Write(Model.SettingsFormInfo.Name);

#line default
#line hidden
WriteLiteral("</legend>\r\n\r\n");

            
            #line 5 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
 

    var changeException = SettingsFormModelExtender.GetPropertyStringValue(Model, "ChangeException");
    if (changeException != null && changeException.Length > 0)
    {

#line default
#line hidden
WriteLiteral("        <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t\t\tShowError(\"");

            
            #line 11 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
   Write(Model.SettingsFormInfo.Name);

#line default
#line hidden
WriteLiteral("\", \"");

            
            #line 11 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                                               Write(changeException);

#line default
#line hidden
WriteLiteral("\");\r\n        </script>\r\n");

            
            #line 13 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
 
    var isDelegateUser = SettingsFormModelExtender.GetPropertyBoolValue(Model, "IsDelegateUser");
    if (isDelegateUser != null && isDelegateUser.Value)
    {

#line default
#line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"form-horizontal\"");

WriteLiteral(" style=\"color:red;\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 18 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
       Write(Resource.ChangePasswordItselfText);

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 20 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
        return;
    }

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"form-horizontal password-form\"");

WriteLiteral(">\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"CurrentPasswordSetting\"");

WriteLiteral(" class=\"col-sm-3 control-label\"");

WriteLiteral(">");

            
            #line 27 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
Write(Resource.InputCurrentPassword);

#line default
#line hidden
WriteLiteral("</label>\r\n\t\t<div");

WriteLiteral(" class=\"col-sm-9\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 29 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
       Write(Html.PasswordFor(m => m.CurrentPasswordSetting, new { @class = "form-control" }));

#line default
#line hidden
WriteLiteral("\r\n\t\t</div>\r\n\t</div>\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"NewPasswordSetting\"");

WriteLiteral(" class=\"col-sm-3 control-label\"");

WriteLiteral(">");

            
            #line 33 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
Write(Resource.InputNewPassword);

#line default
#line hidden
WriteLiteral("</label>\r\n\t\t<div");

WriteLiteral(" class=\"col-sm-9\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 35 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
       Write(Html.PasswordFor(m => m.NewPasswordSetting, new { @class = "form-control" }));

#line default
#line hidden
WriteLiteral("\r\n\t\t</div>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"ConfirmPasswordSetting\"");

WriteLiteral(" class=\"col-sm-3 control-label\"");

WriteLiteral(">");

            
            #line 38 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
Write(Resource.ReInputNewPassword);

#line default
#line hidden
WriteLiteral("</label>\r\n\t\t<div");

WriteLiteral(" class=\"col-sm-9\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 40 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
       Write(Html.PasswordFor(m => m.ConfirmPasswordSetting, new { @class = "form-control" }));

#line default
#line hidden
WriteLiteral("\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\tfunction validateSettingsForm() {\r\n\t\tvar pass1val = $(\'#NewPasswordSetting" +
"\').val()\r\n\t\tvar pass2val = $(\'#ConfirmPasswordSetting\').val()\r\n\r\n\t\tif (pass1va" +
"l != pass2val) {\r\n\t\t\tShowError(\"");

            
            #line 54 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
   Write(Model.SettingsFormInfo.Name);

#line default
#line hidden
WriteLiteral("\", \"");

            
            #line 54 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                                               Write(Resource.PasswordsNotEqual);

#line default
#line hidden
WriteLiteral("\");\r\n\t\t\treturn false;\r\n\t\t}\r\n\r\n\t\tvar rememberMe = GetCookie(\'fd_web_r" +
"emember_me\');\r\n\t\tif (rememberMe != null && rememberMe == \'1\') {\r\n\t\t\t$.ajax({" +
"\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");

            
            #line 60 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                 Write(Url.Action("SetPasswordToCookie", "Authentication"));

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: $.postify({\r\n\t\t\t\t\tnewPassword: pass1val,\r\n\t\t\t\t\tconfirm" +
"Password: pass2val,\r\n\t\t\t\t\tisCookieEnabled: IsCookieEnabled()\r\n\t\t\t\t}),\r" +
"\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\tr" +
"eturn true;\r\n\t}\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
