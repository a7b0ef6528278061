#pragma warning disable 1591

namespace ASP
{
    using JalmeZo.Web.Helpers;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web;
    using JalmeZo.Web.Dictionaries;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesHiddenControl.cshtml")]
    public class _Views_Route__RoutesHiddenControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Route__RoutesHiddenControl_cshtml()
        {
        }
        public override void Execute()
        {





            WebClientSettings webClientSettings = ViewBag.WebClientSettings as WebClientSettings;




            string iframeWrapperId = Model.Prefix + "Routes";
            string divContainerId = Model.Prefix + "RoutesContainer";


            WriteLiteral("\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t//autoUpdateRouteContainer();\r\n\r\n\tfunction setCurrentPoint() {\r\n");


            
            #line 17 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
         if (string.Compare(Model.OpeningOID, Model.ObjectOID) != 0)
        {

            
            #line default
            #line hidden
            
            #line 19 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
       Write(Html.Raw("showPoint($('#" + HttpUtility.JavaScriptStringEncode(iframeWrapperId) + " iframe'), '" + HttpUtility.JavaScriptStringEncode(Model.OpeningOID) + "');"));

            
            #line default
            #line hidden
            
            #line 19 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                                                                                                    ;
        }

            
            #line default
            #line hidden
WriteLiteral("\t};\r\n\r\n\tfunction reloadRouteGrid()\r\n\t{\r\n\t\t//reloadRouteGridInternal(\'");


            
            #line 25 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                 Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");


            
            #line 25 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                                   Write(divContainerId);

            
            #line default
            #line hidden
WriteLiteral("\', \'");


            
            #line 25 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                                                       Write(iframeWrapperId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t}\r\n\r\n\tfunction autoUpdateRouteContainer() {\r\n\t\tvar $routesContainer = $(\'#" +
"");


            
            #line 29 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                          Write(divContainerId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tif($routesContainer.length == 0)\r\n\t\t\treturn;\r\n\r\n\t\treloadRouteGrid();\r\n\r" +
"\n\t\tif(");


            
            #line 34 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
      Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral(" > 0)\r\n\t\t{\r\n\t\t\tvar timer = setTimeout(function () {\r\n\t\t\t\tautoUpdateRouteContainer" +
"();\r\n\t\t\t}\r\n\t\t\t, 1000 * ");


            
            #line 39 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                       Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral("/*milliseconds*/);\r\n\r\n\t\t\ttimers[\'");


            
            #line 41 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
               Write(iframeWrapperId);

            
            #line default
            #line hidden
WriteLiteral("\'] = timer;\r\n\t\t}\r\n\t}\r\n\r\n</script>\n");

        }
    }
}
#pragma warning restore 1591
