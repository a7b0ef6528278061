#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Framework.Controllers;
    using JalmeZo.Web.Authentication.Models.Authentication;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Authentication/Delegation.cshtml")]
    public class _Views_Authentication_Delegation_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Authentication.Models.Authentication.DelegationModel>
    {
        public _Views_Authentication_Delegation_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\Authentication\Delegation.cshtml"
  
    ViewBag.Title = JalmeZo.Web.Authentication.Views.Authentication.Resource.DelegationCaption;
    Layout = "~/Views/Shared/_Layout.cshtml";


            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n<style>\r\n\t\r\ninput[type=\"text\"], \r\nselect {\r\n    border: 1px solid #ccc;\r\n    padding: 2px;\r\n    font-size: 1.2em;\r\n    color: #444;\r\n    width: 320px;\r\n}\r\n\t\r\n</style>\r\n\r\n<div");
            this.WriteLiteral(" style=\"width:100%; height:100%;\"");
            this.WriteLiteral(">\r\n\r\n");
            
            #line 27 "..\..\Views\Authentication\Delegation.cshtml"
   using (Html.BeginForm()) {

            
            #line default
            #line hidden
            this.WriteLiteral("\t\t<fieldset");
            this.WriteLiteral(" style=\"width: 330px;position: fixed; top: 50%; left: 50%; margin-top: -135px; " +
"margin-left: -195px;\"");
            this.WriteLiteral(">\r\n\t\t\t<legend>");
            
            #line 29 "..\..\Views\Authentication\Delegation.cshtml"
            Write(JalmeZo.Web.Authentication.Views.Authentication.Resource.DelegationCaption);
            
            #line default
            #line hidden
            this.WriteLiteral("</legend>\r\n\r\n\t\t\t<div");
            this.WriteLiteral(" class=\"editor-label\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("\t\t\t\t");
            
            #line 32 "..\..\Views\Authentication\Delegation.cshtml"
Write(Html.LabelFor(m => m.Users));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t<div");
            this.WriteLiteral(" class=\"editor-field\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("\t\t\t\t");
            
            #line 36 "..\..\Views\Authentication\Delegation.cshtml"
Write(Html.DropDownListFor(m => m.Users, Model.Users ));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t\r\n");
            this.WriteLiteral("\t\t\t");
            
            #line 40 "..\..\Views\Authentication\Delegation.cshtml"
       Write(Html.HiddenFor(m => m.UserOIDText));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n\r\n\t\t\t<p>\r\n\t\t\t\t<input");
            this.WriteLiteral(" type=\"submit\"");
            this.WriteAttribute("value", Tuple.Create(" value=\"", 956), Tuple.Create("\"", 1029)
            
            #line 43 "..\..\Views\Authentication\Delegation.cshtml"
, Tuple.Create(Tuple.Create("", 964), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Authentication.Views.Authentication.Resource.Connect
            
            #line default
            #line hidden
, 964), false)
);
            this.WriteLiteral(" style=\"float: right;\"");
            this.WriteLiteral("/>\r\n\t\t\t\t<text>");
            
            #line 44 "..\..\Views\Authentication\Delegation.cshtml"
 	Write(ViewBag.ErrorMassage);

            
            #line default
            #line hidden
            this.WriteLiteral("</text>\r\n\t\t\t</p>\r\n\t\t</fieldset>\r\n");
            
            #line 46 "..\..\Views\Authentication\Delegation.cshtml"
    }

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n\r\n\t$(function () {\r\n\t\t$(\'#Users\').change(function () {\r\n\t\t\tvar $this" +
" = $(this);\r\n\r\n\t\t\t$(\'#UserOIDText\').val($this.val());\r\n\t\t});\r\n\t});\r\n\t\r\n</script>");
        }
    }
}
#pragma warning restore 1591
