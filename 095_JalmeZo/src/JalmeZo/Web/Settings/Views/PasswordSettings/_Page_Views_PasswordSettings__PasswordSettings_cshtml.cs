namespace JalmeZo.Web.Settings.Views.PasswordSettings
{
	#line 2 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
	using System;
	
	#line default
	#line hidden
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	
	#line 1 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
	using JalmeZo.Web.Models;
	
	#line default
	#line hidden
	using JalmeZo.Web.Extenders;
	using Dravodor.JalmeZo.ObjectModel.Resource;
	using JalmeZo.Web.Helpers;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/PasswordSettings/_PasswordSettings.cshtml")]
	public class _Page_Views_PasswordSettings__PasswordSettings_cshtml : System.Web.Mvc.WebViewPage<SettingsFormModel>
	{
		public _Page_Views_PasswordSettings__PasswordSettings_cshtml()
		{
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
			}
		}
		public override void Execute()
		{
WriteLiteral("\r\n<legend>");


Write(Model.SettingsFormInfo.Name);

WriteLiteral("</legend>\r\n\r\n<div class=\"form-horizontal\">\r\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"" +
"password1\" class=\"col-sm-3 control-label\">");


                                       
            
            #line 14 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                                                 Write(Resource.InputNewPassword);

#line default
#line hidden
WriteLiteral("</label>\n\t\t<div class=\"col-sm-9\">\n\t\t\t");


       Write(Html.Password(
         string.Format("Properties[{0}]", "NewPassword"), "", new { @class = "form-control", id = "password1" }
         ));

WriteLiteral("\n\t\t</div>\n\t</div>\n\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\""+
"password2\" class=\"col-sm-3 control-label\">");


                                       
            
            #line 22 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                                                 Write(Resource.ReInputNewPassword);

#line default
#line hidden
WriteLiteral("</label>\n\t\t<div class=\"col-sm-9\">\n\t\t\t");


       Write(Html.Password(
         "password2", "", new { @class = "form-control", id = "password2" }
         ));

WriteLiteral("\n\t\t</div>\n\t</div>\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\tfunction v" +
"alidateSettingsForm() {\r\n\t\tvar pass1val = $(\"#password1\").val();\r\n\t\tvar pas" +
"s2val = $(\"#password2\").val();\r\n\r\n\t\tif (pass1val != pass2val) {\r\n\t\t\tShowErr" +
"or(\"");


                 
            
            #line 48 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                Write(Model.SettingsFormInfo.Name);

#line default
#line hidden
WriteLiteral("\", \"");


                                                
            
            #line 48 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
                                                          Write(Resource.PasswordsNotEqual);

#line default
#line hidden
WriteLiteral("\");\r\n\t\t\treturn false;\r\n\t\t}\r\n\r\n\t\tvar rememberMe = GetCookie(\'fd_web_remem" +
"ber_me\');\r\n\t\tif (rememberMe != null && rememberMe == \'1\') {\r\n\t\t\t$.ajax({\r\n\t" +
"\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");


      
            
            #line 54 "..\..\Views\PasswordSettings\_PasswordSettings.cshtml"
Write(Url.Action("SetPasswordToCookie", "Authentication"));

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: $.postify({\r\n\t\t\t\t\tnewPassword: pass1val,\r\n\t\t\t\t\tconfirmPasswo" +
"rd: pass2val,\r\n\t\t\t\t\tisCookieEnabled: IsCookieEnabled()\r\n\t\t\t\t}),\r\n\t\t\t\ts" +
"uccess: function (data, textStatus) {\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\treturn t" +
"rue;\r\n\t}\r\n\r\n</script>");


		}
	}
}
#pragma warning restore 1591
