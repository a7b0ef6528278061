namespace JalmeZo.Web.Authentication.Views.Authentication
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    #line 1 "..\..\Views\Authentication\Login.cshtml"
    using JalmeZo.Web.Authentication.Models.Authentication;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Authentication\Login.cshtml"
    using JalmeZo.Web.Controllers;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Authentication/Login.cshtml")]
    public class _Page_Views_Authentication_Login_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Authentication.Models.Authentication.UserModel>
    {
        #line hidden
        
        public _Page_Views_Authentication_Login_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Authentication\Login.cshtml"
  
    ViewBag.Title = Resource.LoginCaption;
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
            this.WriteLiteral("\n<style type=\"text/css\">\r\n\t.normalLabel\n\t{\n\t\tfont-weight: 400;\n\t}\n</style>\r\n" +
                    "\n\n<div style=\"width:100%; height:100%;\">\n\n");

            
            #line 15 "..\..\Views\Authentication\Login.cshtml"
     using (Html.BeginForm()) {

            
            #line default
            #line hidden
            this.WriteLiteral("\t\t<div class=\"container\" style=\"width: 350px;\">\r\n\t\t\t<div class=\"row\">\r\n\t\t\t\t<div c" +
                    "lass=\"well\" style=\"position: fixed; top: 30%; width: 350px;\">\r\n\t\t\t\t\t<legend>");

            
            #line 19 "..\..\Views\Authentication\Login.cshtml"
                         Write(Resource.LoginCaption);

            
            #line default
            #line hidden
            this.WriteLiteral("</legend>\r\n");

            
            #line 24 "..\..\Views\Authentication\Login.cshtml"
                     if(!string.IsNullOrEmpty(ViewBag.ErrorMassage)) { 

            
            #line default
            #line hidden
            this.WriteLiteral("\t\t\t\t\t\t<div class=\"alert alert-danger\">\r\n\t\t\t\t\t\t\t<button type=\"button\" class=\"c" +
                    "lose\" data-dismiss=\"alert\" aria-hidden=\"true\">&times;</button>\r\n\t\t\t\t\t\t\t<stro" +
                    "ng>");

            
            #line 27 "..\..\Views\Authentication\Login.cshtml"
                          Write(ViewBag.ErrorMassage);

            
            #line default
            #line hidden
            this.WriteLiteral("</strong>\r\n\t\t\t\t\t\t</div>\r\n");

            
            #line 29 "..\..\Views\Authentication\Login.cshtml"
                    }

            
            #line default
            #line hidden
            this.WriteLiteral("\t\t\t\t\t<form method=\"POST\" action=\"\">\r\n\t\t\t\t\t\t<div class=\"form-group\">\r\n\t\t\t\t\t\t\t" +
                    "<div class=\"controls\">\r\n\t\t\t\t\t\t\t\t");

            
            #line 33 "..\..\Views\Authentication\Login.cshtml"
                           Write(Html.TextBoxFor(m => m.Login, new {
                              @class = "form-control", 
                              placeholder = Resource.LoginLabel, 
                              autofocus = "autofocus", 
                              title = JalmeZo.Web.Authentication.Models.Authentication.Resource.Required,
                              data_placement = "bottom"
                          }));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t<div class=\"form-group\">\r\n\t\t\t\t\t\t\t<inp" +
                    "ut type=\"password\" id=\"Password\" class=\"form-control\" placeholder=\"");

            
            #line 40 "..\..\Views\Authentication\Login.cshtml"
                                                                                                 Write(Resource.PasswordLabel);

            
            #line default
            #line hidden
            this.WriteLiteral("\" name=\"password\">\r\n\t\t\t\t\t\t</div>\r\n\r\n\t\t\t\t\t\t<input type=\"checkbox\" id=\"RememberM" +
                    "e\" />\r\n\t\t\t\t\t\t<label class=\"normalLabel\" for=\"RememberMe\">");

            
            #line 43 "..\..\Views\Authentication\Login.cshtml"
                                                        Write(Resource.RememberMe);

            
            #line default
            #line hidden
            this.WriteLiteral("</label>\r\n\r\n\t\t\t\t\t\t<button id=\"connectButton\" type=\"submit\" name=\"submit\" class" +
                    "=\"btn btn-block btn-success\">");

            
            #line 45 "..\..\Views\Authentication\Login.cshtml"
                                                                                               Write(Resource.Connect);

            
            #line default
            #line hidden
            this.WriteLiteral("</button>\r\n\t\t\t\t\t</form>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\n");

            
            #line 50 "..\..\Views\Authentication\Login.cshtml"
    }

            
            #line default
            #line hidden
            this.WriteLiteral("\n</div>\n\n<script type=\"text/javascript\">\r\n\t$(document).ready(function () {\r\n\t\t$" +
                    "(\'form\').validate();\r\n\t\tvar isCookieEnabledInBrowser = IsCookieEnabled();\r\n\r\n\t\tvar" +
                    " $rememberMeCheckbox = $(\'#RememberMe\');\r\n\r\n\t\tif (!isCookieEnabledInBrowser) {\r\n\t\t\t" +
                    "$rememberMeCheckbox.attr(\'disabled\', \'disabled\')\r\n\t\t}\r\n\r\n\t\tvar rememberMeFromCoo" +
                    "kie = GetCookie(\'fd_web_remember_me\');\r\n\t\tif (rememberMeFromCookie != null && rememb" +
                    "erMeFromCookie == \'1\') {\r\n\t\t\t$rememberMeCheckbox.attr(\'checked\', true)\r\n\t\t}\r\n\r\n" +
                    "\t\t$(\'#connectButton\').click(function (event) {\r\n\t\t\tvar needToRemember = $rememberM" +
                    "eCheckbox.is(\':checked\');\r\n\t\t\tif (!needToRemember) {\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\r\n\t" +
                    "\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");

            
            #line 72 "..\..\Views\Authentication\Login.cshtml"
             Write(Url.Action("RememberMe", "Authentication"));

            
            #line default
            #line hidden
            this.WriteLiteral("\',\r\n\t\t\t\tdata: $.postify({\r\n\t\t\t\t\tlogin: $(\'#Login\').val(),\r\n\t\t\t\t\tpassword: $(" +
                    "\'#Password\').val(),\r\n\t\t\t\t\tisCookieEnabled: isCookieEnabledInBrowser\r\n\t\t\t\t})," +
                    "\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\t});\r\n</s" +
                    "cript>");

        }
    }
}
#pragma warning restore 1591
