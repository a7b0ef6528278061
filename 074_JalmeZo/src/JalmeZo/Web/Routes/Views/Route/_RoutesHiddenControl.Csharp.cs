#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    #line 1 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    
    #line 2 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line default
    #line hidden
    using System.CodeDom.Compiler;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesHiddenControl.cshtml")]
    public class _Page_Views_Route__RoutesHiddenControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Route__RoutesHiddenControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
 var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    string containerName = Model.Prefix + "Routes";
    string routesContainer = Model.Prefix + "RoutesContainer";
    

WriteLiteral("\n<script type=\"text/javascript\">\n\n\tautoUpdateRouteContainer();\n\n\tfunction setCur" +
"rentPoint() {\n");

            
            #line 13 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
   if (string.Compare(Model.OpeningOID, ((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID) != 0)
   {
        
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
   Write(Html.Raw("showPoint($('#" + containerName + " iframe'), '" + HttpUtility.JavaScriptStringEncode(Model.OpeningOID) + "');"));

            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                                                                                              

    
            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
   }

            
            #line default
            #line hidden
WriteLiteral("\t};\n\n\tfunction reloadRouteGrid() {\n\n\t\tvar $routesContainer = $(\'#");

            
            #line 20 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                          Write(routesContainer);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\tif($routesContainer.length == 0)\n\t\t\treturn;\n\n\t\t$.ajax({\n\t\t\ttype: \"GET" +
"\",\n\t\t\turl: getBaseURL() + \'Routes/ShowRoutesControl\',\n\t\t\tdata: { id : \'");

            
            #line 24 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
               Write(((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\'},\n\t\t\t//dataType: \"json\",\n\t\t\tsuccess: function (data, textStatus) {\n\n\t\t\t\tvar" +
" selectedOID = \"\";\n\t\t\t\tvar routesShow = new Array();\n\t\t\t\tvar routesHide = new" +
" Array();\n\n\t\t\t\tvar $selectedRoutePoint = $routesContainer.find(\'.SelectedRout" +
"ePoint\');\n\t\t\t\tif($selectedRoutePoint.length != 0)\n\t\t\t\t{\n\t\t\t\t\tselectedOID = " +
"$selectedRoutePoint.data(\'tag\');\n\t\t\t\t}\n\n\t\t\t\tif(selectedOID.length == 0)\n\t\t" +
"\t\t{\n\t\t\t\t\tvar $selectedRoute = $routesContainer.find(\'.SelectedRoute\');\n\t\t\t\t\tif(" +
"$selectedRoute.length != 0)\n\t\t\t\t\t{\n\t\t\t\t\t\tselectedOID = $selectedRoute.data(\'ta" +
"g\');\n\t\t\t\t\t}\n\t\t\t\t}\n\n\t\t\t\t$routesContainer.find(\'.Route\').each(function() {\n" +
"\t\t\t\t\tvar $row = $(this);\n\t\t\t\t\tvar routeOID = $row.data(\'routeoid\');\n\t\t\t\t\tvar po" +
"intsShow = $row.attr(\'data-pointsshow\');\n\n\t\t\t\t\tif(pointsShow === \'true\')\n\t\t\t\t\t\trou" +
"tesShow.push(routeOID);\n\t\t\t\t\telse\n\t\t\t\t\t\troutesHide.push(routeOID);\n\t\t\t\t});\n\n\t" +
"\t\t\t$routesContainer.replaceWith(\"<div id=\'");

            
            #line 49 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                                                Write(routesContainer);

            
            #line default
            #line hidden
WriteLiteral("\'>\" + data + \"</div>\");\n\n\t\t\t\tvar $iframe = $(\'#");

            
            #line 51 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                 Write(containerName);

            
            #line default
            #line hidden
WriteLiteral(" iframe\');\n\t\t\t\tloadObjectInFrame($iframe, selectedOID);\n\n\t\t\t\t$.each(routesShow" +
", function( index, value ) { changeRouteVisibleStateByOID(value, true); });\n\n\t\t" +
"\t\t$.each(routesHide, function( index, value ) { changeRouteVisibleStateByOID" +
"(value, false); });\n\t\t\t}\n\t\t});\n\t}\n\n\tfunction autoUpdateRouteContainer() {\n\t" +
"\tvar $routesContainer = $(\'#");

            
            #line 61 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                          Write(routesContainer);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\tif($routesContainer.length == 0)\n\t\t\treturn;\n\n\t\treloadRouteGrid();\n\n\t\t" +
"if(");

            
            #line 65 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
  Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral(" > 0)\n\t\t{\n\t\t\tvar timer = setTimeout(function () {\n\t\t\t\tautoUpdateRouteContainer" +
"();\n\t\t\t}\n\t\t\t, 1000 * ");

            
            #line 68 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
                    Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral("/*milliseconds*/);\n\n\t\t\ttimers[\'");

            
            #line 70 "..\..\Views\Route\_RoutesHiddenControl.cshtml"
               Write(containerName);

            
            #line default
            #line hidden
WriteLiteral("\'] = timer;\n\t\t}\n\t}\n\n</script>\n");

        }
    }
}
#pragma warning restore 1591
