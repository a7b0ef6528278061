#pragma warning disable 1591

namespace ASP
{
    using JalmeZo.Web.Helpers;
    using System;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesControl.cshtml")]
    public class _Views_Route__RoutesControl_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_Route__RoutesControl_cshtml()
        {
        }
        public override void Execute()
        {







            
            string divId = "x" + HashCodeHelper.GetStringHashCode(Model) + "Routes";
            
            
            WebClientSettings webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

            
            WriteLiteral("\n\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 320), Tuple.Create("\"", 337)
, Tuple.Create(Tuple.Create("", 325), Tuple.Create<System.Object, System.Int32>(divId
, 325), false)
);

WriteLiteral(" class=\"Routes notify-routes-container-item notify-item\"");

WriteLiteral(" data-notify-oid=\"");

            
            #line 21 "..\..\Views\Route\_RoutesControl.cshtml"
                                        Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\n");

            
            #line 22 "..\..\Views\Route\_RoutesControl.cshtml"
Html.RenderPartial("~/Views/Route/_RoutesContainerControl.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\n\t<iframe");

WriteLiteral(" class=\"RouteControlFrame\"");

WriteLiteral(" src=\"about:blank\"");

WriteLiteral("></iframe>\n</div>\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    $(function () {\r\n        $(\'#");


            
            #line 29 "..\..\Views\Route\_RoutesControl.cshtml"
         Write(divId);

            
            #line default
            #line hidden
WriteLiteral("\').on(\'click\', \'.EasyContainer tr\', function (event) {\r\n            var tag = $(this)" +
".data(\'tag\');\r\n            if (tag == null)\r\n                return;\r\n\r\n            showPoi" +
"nt($(\'#");


            
            #line 33 "..\..\Views\Route\_RoutesControl.cshtml"
                   Write(divId);

            
            #line default
            #line hidden
WriteLiteral(" iframe\'), tag);\r\n        });\r\n\r\n");


            
            #line 36 "..\..\Views\Route\_RoutesControl.cshtml"
          

            if (!webClientSettings.LiteMode)
            {
                
            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Route\_RoutesControl.cshtml"
       Write(Html.Raw("if(typeof(setCurrentPoint) == 'function')"));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Route\_RoutesControl.cshtml"
                                                                  Write(Html.Raw("setCurrentPoint();"));

            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\Route\_RoutesControl.cshtml"
                                                                                                        ;
            }
            

            
            #line default
            #line hidden
WriteLiteral("\r\n    \tvar notifyObejctSettings = {\r\n    \t\tOID: \"");


            
            #line 43 "..\..\Views\Route\_RoutesControl.cshtml"
     Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n    \t\tType: \"DocumentRoutesContainer\",\r\n    \t\tConnectionId: signalRConnection." +
"getConnectionId(),\r\n    \t};\r\n\r\n    \tnotifyItemManager.delaySubscribeNotifyEvents(notif" +
"yObejctSettings);\r\n    });\r\n\r\n</script>\n");

        }
    }
}
#pragma warning restore 1591
