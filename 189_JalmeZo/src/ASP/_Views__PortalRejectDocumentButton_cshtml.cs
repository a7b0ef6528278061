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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_PortalRejectDocumentButton.cshtml")]
    public class _Views__PortalRejectDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views__PortalRejectDocumentButton_cshtml()
        {
        }
        public override void Execute()
        {
#line 2 "..\..\Views\_PortalRejectDocumentButton.cshtml"
  
	var webClientSettings = ViewBag.WebClientSettings;
	// These button ids need to be same as the buttons in Portal.js
	var portalSendDigitalSignatureButtonId = "Portal-SendDigitalSignatureDocument";
	var portalRejectButtonId = "Portal-RejectDocument";

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 534), Tuple.Create("\"", 575)
, Tuple.Create(Tuple.Create("", 539), Tuple.Create<System.Object, System.Int32>(portalRejectButtonId + "-group"
, 539), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 587), Tuple.Create("\"", 615)
, Tuple.Create(Tuple.Create("", 592), Tuple.Create<System.Object, System.Int32>(portalRejectButtonId
, 592), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 640), Tuple.Create("\"", 702)
, Tuple.Create(Tuple.Create("", 648), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.RejectDocumentDescr
, 648), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 712), Tuple.Create("\"", 805)
, Tuple.Create(Tuple.Create("", 718), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Portal.Content.images.document_stop.png")
, 718), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 806), Tuple.Create("\"", 861)
, Tuple.Create(Tuple.Create("", 812), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Portal.Views.Resource.RejectDocument
, 812), false)
);

WriteLiteral(" /><span>");

#line 31 "..\..\Views\_PortalRejectDocumentButton.cshtml"
   Write(JalmeZo.Web.Portal.Views.Resource.RejectDocument);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

#line 37 "..\..\Views\_PortalRejectDocumentButton.cshtml"
  Write(portalRejectButtonId);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 37 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                                                                        Write(portalRejectButtonId + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t$(\"#");

#line 38 "..\..\Views\_PortalRejectDocumentButton.cshtml"
  Write(portalRejectButtonId);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDialog({\r\n" +
"\t\t\tTitle: \"");

#line 41 "..\..\Views\_PortalRejectDocumentButton.cshtml"
  Write(JalmeZo.Web.Portal.Views.Resource.RejectDocument);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t" +
"\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Portal/CreateDialogReject\',\r\n\t\t\t\t\tdata: $.postify({ documentOID: \'");

#line 45 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                              Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t" +
"\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $wizzardDialog.A" +
"pplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizzardDialog.showApplayToAll(true);" +
"\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\t$w" +
"izzardDialog.hideCloseButton(true);\r\n\r\n\t\t\t\tvar $textareaCtrl = $wizzardDialog.dialog.find(\'.porta" +
"l-rejection-comment textarea\');\r\n\t\t\t\tvar rejectionCommentText = $textareaCtrl.val();\r\n\r\n\t\t\t\t$.a" +
"jax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'Portal/RejectDocument\',\r\n\t\t\t\t\tdata: $." +
"postify({ \"documentId\": \'");

#line 58 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                               Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\', \"rejectText\": rejectionCommentText }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\tif" +
" (data.result) {\r\n\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

#line 60 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                                                                               Write(portalRejectButtonId);

#line default
#line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

#line 60 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                                                                                                                                      Write(JalmeZo.Web.Portal.Views.Resource.DocumentSuccessfullyRejectedText);

#line default
#line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t");

WriteLiteral("\r\n\t\t\t\t\t\t\t$(\'#");

#line 62 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                      Write(portalSendDigitalSignatureButtonId + "-group");

#line default
#line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t\t\t\t$(\'#");

#line 63 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                      Write(portalRejectButtonId + "-group");

#line default
#line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t" +
"\t\telse {\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError(\"");

#line 68 "..\..\Views\_PortalRejectDocumentButton.cshtml"
                                   Write(JalmeZo.Web.Portal.Views.Resource.RejectDocument);

#line default
#line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\treturn;\r\n" +
"\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
