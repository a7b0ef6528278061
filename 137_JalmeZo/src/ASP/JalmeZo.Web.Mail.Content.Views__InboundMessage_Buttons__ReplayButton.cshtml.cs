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
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ReplayButton.cshtml")]
    public class _Views_InboundMessage_Buttons__ReplayButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_InboundMessage_Buttons__ReplayButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 8 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
  
    if (Model.EditMode != EditMode.ViewOnly)
    {
        return;
    }

    var buttonId = "replay-button";
    var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 347), Tuple.Create("\"", 379)
, Tuple.Create(Tuple.Create("", 352), Tuple.Create<System.Object, System.Int32>(buttonId+"-group"
, 352), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 391), Tuple.Create("\"", 410)
, Tuple.Create(Tuple.Create("", 396), Tuple.Create<System.Object, System.Int32>(buttonId
, 396), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 449), Tuple.Create("\"", 511)
, Tuple.Create(Tuple.Create("", 457), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.MessagingFolder.Resource.Reply
, 457), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 521), Tuple.Create("\"", 608)
, Tuple.Create(Tuple.Create("", 527), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReply.png")
, 527), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 609), Tuple.Create("\"", 669)
, Tuple.Create(Tuple.Create("", 615), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.MessagingFolder.Resource.Reply
, 615), false)
);

WriteLiteral(" /> &nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 26 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
   Write(JalmeZo.Web.Mail.Views.MessagingFolder.Resource.Reply);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
      Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                                                     Write(buttonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 33 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
      Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailReplay(\'");

            
            #line 35 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                   Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 35 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                      Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");
        }
    }
}
#pragma warning restore 1591
