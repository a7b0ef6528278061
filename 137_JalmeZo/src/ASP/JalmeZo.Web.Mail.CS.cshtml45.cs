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

    #line 1 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ForwardButton.cshtml")]
    public class _Views_InboundMessage_Buttons__ForwardButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_InboundMessage_Buttons__ForwardButton_cshtml()
        {
        }
        public override void Execute()
        {

    
    #line 8 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
    
    
    // do not draw button if object is not in edit mode
    if(Model.EditMode != EditMode.EditOnly)
    {
        return;
    }

    var forwardButtonId = "forward-button";
    var settings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

    

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 349), Tuple.Create("\"", 383)
            
            #line 21 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
, Tuple.Create(Tuple.Create("", 354), Tuple.Create<System.Object, System.Int32>(forwardButtonId + "-group"
            
            #line default
            #line hidden
, 354), false)
);
WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 395), Tuple.Create("\"", 416)
            
            #line 22 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
, Tuple.Create(Tuple.Create("", 400), Tuple.Create<System.Object, System.Int32>(forwardButtonId
            
            #line default
            #line hidden
, 400), false)
);
WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 455), Tuple.Create("\"", 519)
            
            #line 22 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                              , Tuple.Create(Tuple.Create("", 463), Tuple.Create<System.Object, System.Int32>(Resource.Forward
            
            #line default
            #line hidden
, 463), false)
);
WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 529), Tuple.Create("\"", 618)
            
            #line 23 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
, Tuple.Create(Tuple.Create("", 535), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailForward.png")
            
            #line default
            #line hidden
, 535), false)
);
WriteAttribute("alt", Tuple.Create(" alt=\"", 619), Tuple.Create("\"", 681)
            
            #line 23 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                                                                                                                       , Tuple.Create(Tuple.Create("", 625), Tuple.Create<System.Object, System.Int32>(Resource.Forward
            
            #line default
            #line hidden
, 625), false)
);
WriteLiteral(" /> &nbsp;\r\n");

WriteLiteral("\t\t");


            
            #line 24 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
   Write(Resource.Forward);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\t\t$(\"#");


            
            #line 29 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
     Write(forwardButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


            
            #line 29 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                                                                  Write(forwardButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");


            
            #line 30 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
     Write(forwardButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailForward(\'");


            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                    Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', ");


            
            #line 32 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                           Write(settings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");


        }
    }
}
#pragma warning restore 1591
