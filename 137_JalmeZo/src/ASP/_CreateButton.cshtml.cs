#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/Buttons/_CreateButton.cshtml")]
    public class _Views_Signature_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_Signature_Buttons__CreateButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 6 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
                     
    bool showInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;


            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 459), Tuple.Create("\"", 495)
            
            #line 1 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
, Tuple.Create(Tuple.Create("", 464), Tuple.Create<System.Object, System.Int32>(Model.ButtonNewID + "-group"
            
            #line default
            #line hidden
, 464), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 508), Tuple.Create("\"", 531)
            
            #line 2 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
, Tuple.Create(Tuple.Create("", 513), Tuple.Create<System.Object, System.Int32>(Model.ButtonNewID
            
            #line default
            #line hidden
, 513), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 556), Tuple.Create("\"", 638)
            
            #line 2 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
              , Tuple.Create(Tuple.Create("", 564), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Create
            
            #line default
            #line hidden
, 564), false)
);

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 649), Tuple.Create("\"", 749)
            
            #line 3 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
      , Tuple.Create(Tuple.Create("", 655), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.newDocument.png")
            
            #line default
            #line hidden
, 655), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 750), Tuple.Create("\"", 830)
            
            #line 3 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
                                                               , Tuple.Create(Tuple.Create("", 756), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Create
            
            #line default
            #line hidden
, 756), false)
);

WriteLiteral(" />\r\n\t\t</button>\r\n\t</div>\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t$(function () {\r\n\r\n\t\t\t$(\"#");

            
            #line 14 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
         Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 14 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
                                                                                          Write(Model.ButtonNewID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t\t$(\"#");

            
            #line 15 "..\..\Views\Signature\Buttons\_CreateButton.cshtml"
         Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\tcreateNewObject(\r\n\t" +
"\t\t\t\ttrue,\r\n\t\t\t\t\tgetBaseURL() + \'Mail/CreateSignature\',\r\n\t\t\t\t\t\'\',\r\n\t\t\t\t\t$" +
"(this)\r\n\t\t\t\t);\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t</script>\n");

WriteLiteral("\n");

        }
    }
}

#pragma warning restore 1591
