#pragma warning disable 1591

namespace ASP
{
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
    using System.Web.Optimization;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_PortalSendDigitalSignatureDocumentButton.cshtml")]
    public class _Views__PortalSendDigitalSignatureDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views__PortalSendDigitalSignatureDocumentButton_cshtml()
        {
        }
        public override void Execute()
        {
#line 2 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
  
	// These button ids need to be same as the buttons in Portal.js
	var portalSendDigitalSignatureButtonId = "Portal-SendDigitalSignatureDocument";
	var portalRejectButtonId = "Portal-RejectDocument";

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 458), Tuple.Create("\"", 513)
, Tuple.Create(Tuple.Create("", 463), Tuple.Create<System.Object, System.Int32>(portalSendDigitalSignatureButtonId + "-group"
, 463), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 525), Tuple.Create("\"", 567)
, Tuple.Create(Tuple.Create("", 530), Tuple.Create<System.Object, System.Int32>(portalSendDigitalSignatureButtonId
, 530), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 592), Tuple.Create("\"", 661)
, Tuple.Create(Tuple.Create("", 600), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.SendDigitalSignaturesDescr
, 600), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 671), Tuple.Create("\"", 758)
, Tuple.Create(Tuple.Create("", 677), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Portal.Content.images.lock_up.png")
, 677), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 759), Tuple.Create("\"", 821)
, Tuple.Create(Tuple.Create("", 765), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.SendDigitalSignatures
, 765), false)
);

WriteLiteral(" /><span>");

#line 31 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
   Write(JalmeZo.Web.Portal.Views.Resource.SendDigitalSignatures);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

#line 37 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
  Write(portalSendDigitalSignatureButtonId);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 37 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                                                                                    Write(portalSendDigitalSignatureButtonId + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t$(\"#");

#line 38 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
  Write(portalSendDigitalSignatureButtonId);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POS" +
"T\",\r\n\t\t\turl: getBaseURL() + \'Portal/SendDigitalSignatures\',\r\n\t\t\tdata: $.postify({ \"documentId\": \'");

#line 42 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                                                        Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\' }),\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (!data.result) {\r\n\t\t\t\t\tShowError(\"" +
"");

#line 45 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                   Write(JalmeZo.Web.Portal.Views.Resource.SendDigitalSignatures);

#line default
#line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\treturn;\r\n\t\t\t\t}\r\n\r\n\t\t\t\tshowAlertSuccessM" +
"essage($(\"#");

#line 48 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                                      Write(portalSendDigitalSignatureButtonId);

#line default
#line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

#line 48 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                                                                                                                               Write(JalmeZo.Web.Portal.Views.Resource.DigitalSignatureSentDone);

#line default
#line hidden
WriteLiteral("\", true);\t\t\t\t\r\n\r\n\t\t\t\t$(\'#");

#line 50 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                      Write(portalSendDigitalSignatureButtonId + "-group");

#line default
#line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t$(\'#");

#line 51 "..\..\Views\_PortalSendDigitalSignatureDocumentButton.cshtml"
                      Write(portalRejectButtonId + "-group");

#line default
#line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t}\r\n\t\t})\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
