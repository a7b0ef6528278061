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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_PortalSendDocumentButton.cshtml")]
    public class _Views__PortalSendDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views__PortalSendDocumentButton_cshtml()
        {
        }
        public override void Execute()
        {
#line 2 "..\..\Views\_PortalSendDocumentButton.cshtml"
  
	// This button id needs to be the same as the button in Portal.js
	var portalSendDocumentButtonId = "Portal-SendDocument";

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 365), Tuple.Create("\"", 404)
, Tuple.Create(Tuple.Create("", 370), Tuple.Create<System.Object, System.Int32>(portalSendDocumentButtonId + "-group"
, 370), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 416), Tuple.Create("\"", 442)
, Tuple.Create(Tuple.Create("", 421), Tuple.Create<System.Object, System.Int32>(portalSendDocumentButtonId
, 421), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 467), Tuple.Create("\"", 527)
, Tuple.Create(Tuple.Create("", 475), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.SendDocumentDescr
, 475), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 537), Tuple.Create("\"", 629)
, Tuple.Create(Tuple.Create("", 543), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Portal.Content.images.document_out.png")
, 543), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 630), Tuple.Create("\"", 689)
, Tuple.Create(Tuple.Create("", 636), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.ActionSendDocument
, 636), false)
);

WriteLiteral(" /><span>");

#line 23 "..\..\Views\_PortalSendDocumentButton.cshtml"
   Write(JalmeZo.Web.Portal.Views.Resource.ActionSendDocument);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

#line 29 "..\..\Views\_PortalSendDocumentButton.cshtml"
  Write(portalSendDocumentButtonId);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 29 "..\..\Views\_PortalSendDocumentButton.cshtml"
                                                                       Write(portalSendDocumentButtonId + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t$(\"#");

#line 30 "..\..\Views\_PortalSendDocumentButton.cshtml"
  Write(portalSendDocumentButtonId);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POS" +
"T\",\r\n\t\t\turl: getBaseURL() + \'Portal/SendDocument\',\r\n\t\t\tdata: $.postify({ \"documentId\": " +
"\'");

#line 34 "..\..\Views\_PortalSendDocumentButton.cshtml"
                                                        Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\' }),\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (!data.result) {\r\n\t\t\t\t\tShowError(\"" +
"");

#line 37 "..\..\Views\_PortalSendDocumentButton.cshtml"
                   Write(JalmeZo.Web.Portal.Views.Resource.ActionSendDocument);

#line default
#line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\treturn;\r\n\t\t\t\t}\r\n\r\n\t\t\t\tshowAlertSuccessM" +
"essage($(\"#");

#line 40 "..\..\Views\_PortalSendDocumentButton.cshtml"
                                      Write(portalSendDocumentButtonId);

#line default
#line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

#line 40 "..\..\Views\_PortalSendDocumentButton.cshtml"
                                                                                                                           Write(JalmeZo.Web.Portal.Views.Resource.SendDocumentSuccessText);

#line default
#line hidden
WriteLiteral("\", true);\r\n\t\t\t}\r\n\t\t})\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
