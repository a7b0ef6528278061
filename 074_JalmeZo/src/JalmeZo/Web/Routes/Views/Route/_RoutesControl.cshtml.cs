#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    using System.Data.SqlTypes;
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
    using System.Diagnostics.CodeAnalysis;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Routes;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesControl.cshtml")]
    public class _Page_Views_Route__RoutesControl_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_Route__RoutesControl_cshtml()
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

 
    var contentHash = HashCodeHelper.GetStringHashCode(Model);
    var routesID = "x" + contentHash + "Routes";
  
    var settings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;

WriteLiteral("\n<div id=\"");

            
            #line 25 "..\..\Views\Route\_RoutesControl.cshtml"
  Write(routesID);

            
            #line default
            #line hidden
WriteLiteral("\">\n");

            
            #line 26 "..\..\Views\Route\_RoutesControl.cshtml"
Html.RenderPartial("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.Route._RoutesContainerControl.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\t<iframe class=\"RouteControlFrame\" src=\"about:blank\"></iframe>\n</div>\n\n<script type=\"text/javasc" +
"ript\">\n\n\t$(function () {\n\t\t$(\'#");

            
            #line 35 "..\..\Views\Route\_RoutesControl.cshtml"
             Write(routesID);

            
            #line default
            #line hidden
WriteLiteral("').on('click', '.EasyContainer tr', function (event) {\n\t\t\tvar tag = $(this).data('tag');\n\t\t\tif(tag == null)\n\t\t\t\treturn;\n\n\t\t\tshowPoint($('#");

            
            #line 40 "..\..\Views\Route\_RoutesControl.cshtml"
 Write(routesID);

            
            #line default
            #line hidden
WriteLiteral(" iframe\'), tag);\n\t\t});\n");
WriteLiteral("\n");

            
            #line 43 "..\..\Views\Route\_RoutesControl.cshtml"
 if (!settings.LiteMode)
  {
	
            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\Route\_RoutesControl.cshtml"
Write(Html.Raw("setCurrentPoint();"));

            
            #line default
            #line hidden
            
            #line 46 "..\..\Views\Route\_RoutesControl.cshtml"
  }
  
            
            #line default
            #line hidden
WriteLiteral("\t});\n\n</script>\n");

        }
    }
}
#pragma warning restore 1591
