#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using System;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    #line 1 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ReplayAllButton.cshtml")]
    public class _Views_InboundMessage_Buttons__ReplayAllButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_InboundMessage_Buttons__ReplayAllButton_cshtml()
        {
        }
        public override void Execute()
        {

    
    #line 8 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
    
    
    // do not draw button if object is not in edit mode
    if(Model.EditMode != EditMode.EditOnly)
    {
        return;
    }

    var replayAllButtonId = "replayAll-button";
    var settings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

    

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 351), Tuple.Create("\"", 386)
            
            #line 21 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
, Tuple.Create(Tuple.Create("", 356), Tuple.Create<System.Object, System.Int32>(replayAllButtonId + "-group"
            
            #line default
            #line hidden
, 356), false)
);
WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 398), Tuple.Create("\"", 420)
            
            #line 22 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
, Tuple.Create(Tuple.Create("", 403), Tuple.Create<System.Object, System.Int32>(replayAllButtonId
            
            #line default
            #line hidden
, 403), false)
);
WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 459), Tuple.Create("\"", 524)
            
            #line 22 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                 , Tuple.Create(Tuple.Create("", 467), Tuple.Create<System.Object, System.Int32>(Resource.ReplyAll
            
            #line default
            #line hidden
, 467), false)
);
WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 534), Tuple.Create("\"", 626)
            
            #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
, Tuple.Create(Tuple.Create("", 540), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReplyToAll.png")
            
            #line default
            #line hidden
, 540), false)
);
WriteAttribute("alt", Tuple.Create(" alt=\"", 627), Tuple.Create("\"", 690)
            
            #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                                                                                                                        , Tuple.Create(Tuple.Create("", 633), Tuple.Create<System.Object, System.Int32>(Resource.ReplyAll
            
            #line default
            #line hidden
, 633), false)
);
WriteLiteral(" /> &nbsp;\r\n");

WriteLiteral("\t\t");


            
            #line 24 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
   Write(Resource.ReplyAll);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\t\t$(\"#");


            
            #line 29 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
     Write(replayAllButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


            
            #line 29 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                                                                       Write(replayAllButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");


            
            #line 30 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
     Write(replayAllButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailReplayAll(\'");


            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                    Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', ");


            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                           Write(settings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");


        }
    }
}
#pragma warning restore 1591
