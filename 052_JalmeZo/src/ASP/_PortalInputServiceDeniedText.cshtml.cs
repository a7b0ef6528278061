namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_PortalInputServiceDeniedText.cshtml")]
    public class _Views_Dialog__PortalInputServiceDeniedText_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_Dialog__PortalInputServiceDeniedText_cshtml()
        {
        }
        public override void Execute()
        {
            

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"PortalInputRejectTextFormsContainer\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"portal-info-controls\"");

WriteLiteral(">\r\n\t\t<table>\r\n\t\t\t<tr>\r\n\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 423), Tuple.Create("\"", 521)
            
            #line 11 "..\..\Dialog\_PortalInputServiceDeniedText.cshtml"
, Tuple.Create(Tuple.Create("", 429), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.forbidden.png")
            
            #line default
            #line hidden
, 429), false)
);

WriteLiteral(" width=\"48px\"");

WriteLiteral(" height=\"48px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;font-size: 15pt;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 13 "..\..\Dialog\_PortalInputServiceDeniedText.cshtml"
                                                                           Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t<br />\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 15 "..\..\Dialog\_PortalInputServiceDeniedText.cshtml"
                                                              Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedInfoText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n\t</div>\r\n\t<br />\r\n\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 20 "..\..\Dialog\_PortalInputServiceDeniedText.cshtml"
                                                              Write(JalmeZo.Web.Oblero.Views.Resource.RejectionCommentText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t<div");

WriteLiteral(" class=\"portal-rejection-comment\"");

WriteLiteral(">\r\n\t\t<textarea");

WriteLiteral(" name=\"portalrejectioncommenttext\"");

WriteLiteral(" rows=\"10\"");

WriteLiteral(" style=\"width: 100%\"");

WriteLiteral("></textarea>\r\n\t</div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
