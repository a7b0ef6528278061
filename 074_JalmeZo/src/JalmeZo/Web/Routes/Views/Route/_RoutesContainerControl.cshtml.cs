#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    using System.Data.SqlTypes;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Diagnostics.CodeAnalysis;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.TemplateLibrary;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using JalmeZo.Web.Routes;
    using JalmeZo.Web.Routes.Models.Route;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesContainerControl.cshtml")]
    public class _Page_Views_Route__RoutesContainerControl_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_Route__RoutesContainerControl_cshtml()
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
            

  
    IJalmeZoSession session = ViewBag.JalmeZoSession as IJalmeZoSession;
  
    var settings = ViewBag.WebClientSettings as WebClientSettings;
  
    bool showAllPoints = ViewBag.IsCurrentUserGuest as bool? == true || ViewBag.IsCurrentUserGuest as bool? == true;
  
    RoutesContainerControlViewHelper viewHelper = new RoutesContainerControlViewHelper(session, Model);
    
    var easyContainerSetting = viewHelper.EasyContainerSettings;

WriteLiteral("\n<div id=\"");

            
            #line 33 "..\..\Views\Route\_RoutesContainerControl.cshtml"
  Write(viewHelper.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\">\n\n");

            
            #line 35 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", easyContainerSetting);

            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\n\n");

            
            #line 38 "..\..\Views\Route\_RoutesContainerControl.cshtml"
        foreach (var route in viewHelper.Routes)
        {
            if (route.State == RouteState.Activated || settings.LiteMode)
            {
                
            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Write(Html.Raw("changeRouteVisibleStateByOID('" + route.Route.OID.ToStringRepresentation() + "', false);"));

            
            #line default
            #line hidden
            
            #line 42 "..\..\Views\Route\_RoutesContainerControl.cshtml"
            }
            else
            {
                
            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Write(Html.Raw("changeRouteVisibleStateByOID('" + route.Route.OID.ToStringRepresentation() + "', true);"));

            
            #line default
            #line hidden
            
            #line 46 "..\..\Views\Route\_RoutesContainerControl.cshtml"
            }
        }
        
WriteLiteral("\n\t\t$('.Route .ShowPointsImage').on('click', function () {\n\t\t\tvar $button = $(this);\n\t\t\tvar $routeRow = $button.parent().parent();\n\t\t\tvar pointsShow = $routeRow.attr('data-pointsshow');\n\n\t\t\tchangeRouteVisibleState($routeRow, pointsShow === \"false\");\n\n\t\t\tif(pointsShow === \"true\")\n\t\t\t{\n\t\t\t\tvar $iframe = $('#");

            
            #line 56 "..\..\Views\Route\_RoutesContainerControl.cshtml"
 Write(viewHelper.RoutesID);

            
            #line default
            #line hidden
WriteLiteral(" iframe');\n\t\t\t\tvar routeOID = $routeRow.data('routeoid');\n\t\t\t\tvar pointOID  = $iframe.data('oid');\n\n\t\t\t\tvar $point = $('.RoutePoint[data-routeoid=\"' + routeOID + '\"][data-tag=\"' + pointOID + '\"]');\n\n\t\t\t\tif($point.length == 1) {\n\t\t\t\t\tif ( !$point.is(\":visible\") ) {\n\t\t\t\t\t\tloadPointInFrame($iframe, null);\n\t\t\t\t\t}\n\t\t\t\t}\n\t\t\t}\n\t\t});\n");
WriteLiteral("\n\t\t$('.RouteCellTitle').uitooltip({\r\n\t\t\ttrack: true,\r\n\t\t\tcontent: createRouteToolTip\r\n\t\t});\r\n");
WriteLiteral("\n\t\t");

            
            #line 73 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Write(Html.Raw("if(" + (!showAllPoints).ToJSBoolean() + ")"));

            
            #line default
            #line hidden
WriteLiteral("\n\t\t{\n\t\t\t$(document).contextmenu({\r\n\t\t\t\tdelegate: \".ContextMenuRoutes\",\r\n\t\t\t\tmenu: [\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 78 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                          Write(Resources.StartRoute);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"start\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-RouteStart\",\r\n\t\t\t\t\t\taction: function(event, ui){ \r\n\t\t\t\t\t\t\tvar routeOID = ui.target.parents('tr.ContextMenuRoutes').attr('data-routeoid');\r\n\t\t\t\t\t\t\tstartRoute(\"");

            
            #line 81 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\", routeOID, function () { reloadRouteGrid(); });\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 84 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                          Write(Resources.DeleteRoute);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"delete\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-RouteDelete\",\r\n\t\t\t\t\t\taction: function(event, ui){ \r\n\t\t\t\t\t\t\tvar routeOID = ui.target.parents('tr.ContextMenuRoutes').attr('data-routeoid');\r\n\t\t\t\t\t\t\tdeleteRoute(routeOID); \r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 91 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                          Write(Resources.CreateRouteTemplate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"create\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-RouteCopy\",\r\n\t\t\t\t\t\taction: function(event, ui){ \r\n\t\t\t\t\t\t\tvar routeOID = ui.target.parents('tr.ContextMenuRoutes').attr('data-routeoid');\r\n\t\t\t\t\t\t\tsaveTemplateRouteDialog({\r\n\t\t\t\t\t\t\t\t\tDocumentOID: \"");

            
            #line 96 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                           Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\t\t\t\tDocumentCategoryOID : \'");

            
            #line 97 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                     Write(viewHelper.Document.CategoryId.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\tRouteOID: routeOID\r\n\t\t\t\t\t\t\t\t}, function () {reloadRouteGrid();});\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 102 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                          Write(Resources.CreateRouteCopy);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"copy\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-RouteCopy\",\r\n\t\t\t\t\t\taction: function(event, ui){ \r\n\t\t\t\t\t\t\tvar routeOID = ui.target.parents('tr.ContextMenuRoutes').attr('data-routeoid');\r\n\t\t\t\t\t\t\tcreateCopyRoute(\"");

            
            #line 105 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\", routeOID);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}],\r\n\t\t\t\t beforeOpen: function(event, ui) {\r\n\t\t\t\t\t//var $menu = ui.menu;\r\n\t\t\t\t\t//var $target = ui.target;\r\n\t\t\t\t\t//var extraData = ui.extraData; // optionally passed when menu was opened by call to open()\r\n\r\n\t\t\t\t\tvar routeNotStated = ui.target.parents('tr.ContextMenuRoutes').attr('data-routenotstated');\r\n\t\t\t\t\t$(document).contextmenu(\"enableEntry\", \"start\", routeNotStated == \"true\");\r\n\r\n\t\t\t\t\tvar canRemove = ui.target.parents('tr.ContextMenuRoutes').attr('data-canremove');\r\n\t\t\t\t\t$(document).contextmenu(\"enableEntry\", \"delete\", canRemove == \"true\");\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\n\t\t\n");

            
            #line 119 "..\..\Views\Route\_RoutesContainerControl.cshtml"
  
            if (!viewHelper.UserCanCreateRouteTemplates && !showAllPoints)
            {
            
            #line default
            #line hidden
            
            #line 121 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Write(Html.Raw("$(document).contextmenu('enableEntry', 'create', false);"));

            
            #line default
            #line hidden
            
            #line 122 "..\..\Views\Route\_RoutesContainerControl.cshtml"
            }
        
WriteLiteral("\n\t\t$(\"#");

            
            #line 125 "..\..\Views\Route\_RoutesContainerControl.cshtml"
   Write(easyContainerSetting.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\").columnResizer({\n\t\t\tresizing: function (event, data) {\r\n\r\n\t\t\t\tvar easyContainer = $(\'#");

            
            #line 128 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(easyContainerSetting.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\t\t\tvar index = easyContainer.find(\"th\").index(data.column);\r\n\t\t\t\tvar th = easyContainer.find(\"th\")[index];\r\n\r\n");

            
            #line 133 "..\..\Views\Route\_RoutesContainerControl.cshtml"
            if (!showAllPoints)
            {
Write(Html.Raw("changeRouteViewColumnWidth('" + HttpUtility.JavaScriptStringEncode(Model) + "', index, $(th).width());"));

            
            #line default
            #line hidden
            
            #line 134 "..\..\Views\Route\_RoutesContainerControl.cshtml"
            }
        
WriteLiteral("\t\t\t}\n\t\t});\n\n\t</script>\n");

WriteLiteral("\n</div>\n");

    Disposable.TryDisposeAndClear(ref viewHelper);

        }
    }
}
#pragma warning restore 1591
