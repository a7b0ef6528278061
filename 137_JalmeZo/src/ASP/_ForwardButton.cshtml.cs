#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Resource = JalmeZo.Web.Mail.Views.MessagingFolder.Resource;
    
    #line 1 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    using JalmeZo.Web.DocumentCard.Controllers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    using JalmeZo.Web.Mail.Controllers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    using JalmeZo.Web.Mail.Models.MessagingFolder;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line 12 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ForwardButton.cshtml")]
    public class _Views_MessagingFolder_Buttons__ForwardButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_MessagingFolder_Buttons__ForwardButton_cshtml()
        {
        }
        #pragma warning disable 1998
        public override void Execute()
        {
            
            #line 14 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
  
    var webCleintSettings = this.ViewBag.WebClientSettings as WebClientSettings;

    var webButtonId = (String.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID) + "-buttonForward";

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 522), Tuple.Create("\"", 556)
, Tuple.Create(Tuple.Create("", 527), Tuple.Create<System.Object, System.Int32>(webButtonId + "-group"
, 527), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 569), Tuple.Create("\"", 590)
, Tuple.Create(Tuple.Create("", 574), Tuple.Create<System.Object, System.Int32>(webButtonId
, 574), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 615), Tuple.Create("\"", 640)
, Tuple.Create(Tuple.Create("", 623), Tuple.Create<System.Object, System.Int32>(Resource.Forward
, 623), false)
);

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 651), Tuple.Create("\"", 740)
, Tuple.Create(Tuple.Create("", 657), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailForward.png")
, 657), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 741), Tuple.Create("\"", 764)
, Tuple.Create(Tuple.Create("", 747), Tuple.Create<System.Object, System.Int32>(Resource.Forward
, 747), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t");

            
            #line 26 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
Write(Resource.Forward);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</button>\n\t</div>\n");

            
            #line 29 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            
            #line 33 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
      Write(webButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 33 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
                                                                     Write(webButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t$(\"#");

            
            #line 34 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
      Write(webButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif((");

            
            #line 37 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
            Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length != 1)\r\n\t\t\t{\r\n\t\t\t\tShowWarring(\"");

            
            #line 39 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
                         Write(Resource.Forward);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 39 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
                                          Write(Resource.OnlyOneAllowedToForward);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tmailForward(");

            
            #line 41 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
           Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral("[0], ");

            
            #line 41 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
                                                 Write(webCleintSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\r\n\t});\r\n\r\n\t</script>\n");

            
            #line 46 "..\..\Views\MessagingFolder\Buttons\_ForwardButton.cshtml"
WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
