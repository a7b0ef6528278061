#pragma warning disable 1591

namespace ASP
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__ViewSettingsButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__ViewSettingsButton_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 5 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
  
    var Session = ViewBag.JalmeZoSession;
    var WebClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    var showDocumentInNewWindow = WebClientSettings.ShowDocumentInNewWindow;

    string defaultDivId = Model.MainDivID + "viewSettingsButton";
    string divId = defaultDivId + "viewSettingsButton";    
    string createViewButtonID = defaultDivId + "-Create";
    string deleteViewButtonID = defaultDivId + "-Delete";

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 755), Tuple.Create("\"", 798)
            
            #line 21 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 760), Tuple.Create<System.Object, System.Int32>(divId + "-group"
            
            #line default
            #line hidden
, 760), false)
);

WriteLiteral("  class=\"btn-group\"");

WriteAttribute("title", Tuple.Create(" title=\"", 818), Tuple.Create("\"", 912)
            
            #line 21 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 826), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.ViewSettingsButton
            
            #line default
            #line hidden
, 826), false)
);

WriteLiteral(">\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 923), Tuple.Create("\"", 953)
            
            #line 22 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 928), Tuple.Create<System.Object, System.Int32>(divId
            
            #line default
            #line hidden
, 928), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 987), Tuple.Create("\"", 1090)
            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 993), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit_16x16.png")
            
            #line default
            #line hidden
, 993), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1091), Tuple.Create("\"", 1183)
            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1097), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.ViewSettingsButton
            
            #line default
            #line hidden
, 1097), false)
);

WriteLiteral(" />&nbsp;\r\n\t</button>\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(">\r\n\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t</button>\r\n\t<ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n\t\t<li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1424), Tuple.Create("\"", 1450)
            
            #line 28 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1429), Tuple.Create<System.Object, System.Int32>(defaultDivId
            
            #line default
            #line hidden
, 1429), false)
);

WriteLiteral(">\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1462), Tuple.Create("\"", 1565)
            
            #line 29 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1468), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit_16x16.png")
            
            #line default
            #line hidden
, 1468), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1566), Tuple.Create("\"", 1658)
            
            #line 29 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1572), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.ViewSettingsButton
            
            #line default
            #line hidden
, 1572), false)
);

WriteLiteral(" />&nbsp;\r\n"
);

WriteLiteral("\t\t\t\t"
);

            
            #line 31 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
           Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.ViewSettingsButton);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1793), Tuple.Create("\"", 1817)
            
            #line 32 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1798), Tuple.Create<System.Object, System.Int32>(createViewButtonID
            
            #line default
            #line hidden
, 1798), false)
);

WriteLiteral(" >\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1830), Tuple.Create("\"", 1935)
            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1836), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.createView_16x16.png")
            
            #line default
            #line hidden
, 1836), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1936), Tuple.Create("\"", 2027)
            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1942), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.CreateNewViewText
            
            #line default
            #line hidden
, 1942), false)
);

WriteLiteral(" />&nbsp;\r\n"
);

WriteLiteral("\t\t\t\t"
);

            
            #line 35 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
           Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.CreateNewViewText);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2161), Tuple.Create("\"", 2185)
            
            #line 36 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 2166), Tuple.Create<System.Object, System.Int32>(deleteViewButtonID
            
            #line default
            #line hidden
, 2166), false)
);

WriteLiteral(" >\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2198), Tuple.Create("\"", 2293)
            
            #line 37 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 2204), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png")
            
            #line default
            #line hidden
, 2204), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2294), Tuple.Create("\"", 2388)
            
            #line 37 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 2300), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.DeleteActiveViewText
            
            #line default
            #line hidden
, 2300), false)
);

WriteLiteral(" />&nbsp;\r\n"
);

WriteLiteral("\t\t\t\t"
);

            
            #line 39 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
           Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.DeleteActiveViewText);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t</ul>\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$.viewButtonManager({\r\n\t\t\t" +
"showDocumentInNewWindow: ");

            
            #line 46 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(showDocumentInNewWindow.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tmainViewSettingsButtonID: \'");

            
            #line 47 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(divId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tviewSettingsButtonID: \'");

            
            #line 48 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(defaultDivId);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tcreateViewButtonID: \'");

            
            #line 49 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(createViewButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tdeleteViewButtonID:\'");

            
            #line 50 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(deleteViewButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tviewsData: ");

            
            #line 51 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                     Write(Html.Raw(Model.ViewsData));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tnotSelectedImageUrl: \'");

            
            #line 52 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                    Write(@Url.Content("~/Content/images/empty.png"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tselectedImageUrl: \'");

            
            #line 53 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.button_ok.png"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tobjectContainerID : \'");

            
            #line 54 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                              Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
