#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using static Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.IconManager;
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Routes.Models.Route;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutePreviewControl.cshtml")]
    public class _Page_Views_Route__RoutePreviewControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_Route__RoutePreviewControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("\n");

            
            #line 7 "..\..\Views\Route\_RoutePreviewControl.cshtml"
  
	IJalmeZoSession fdSession = ViewBag.JalmeZoSession as IJalmeZoSession;
	WebClientSettings clientSettings = ViewBag.WebClientSettings as WebClientSettings;

	if (fdSession == null || clientSettings == null || !clientSettings.LiteMode || Model.OpeningOID.ToOID().IsEquals(Model.ObjectOID.ToOID()))
	{
		return;
	}

            
            #line default
            #line hidden
            
            #line 19 "..\..\Views\Route\_RoutePreviewControl.cshtml"
    using (var cObject = fdSession.OpenObject(Model.OpeningOID.ToOID()))
    {

        var routeOID = WebRouteHelper.GetRouteOID(fdSession, Model.OpeningOID.ToOID());

        if (routeOID.IsEmptyOrUnspecified())
        {
            return;
        }

        var controlId = Model.ObjectOID + "-routePreview";

            
            #line default
            #line hidden
WriteLiteral("\t\t<div id=\"");

            
            #line 37 "..\..\Views\Route\_RoutePreviewControl.cshtml"
Write(controlId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"RoutePreview\">\r\n\t\r\n\t\t\t<div class=\"form-part-title\">\r\n\t\t\t\t<img src=\"");

            
            #line 40 "..\..\Views\Route\_RoutePreviewControl.cshtml"
Write(Url.Content(ImageManagerHelper.GetCategoryImageURL16(fdSession, cObject.CategoryId)));

            
            #line default
            #line hidden
WriteLiteral("\" width=\"16px\" height=\"16px\">\r\n\t\t\t\t");

            
            #line 41 "..\..\Views\Route\_RoutePreviewControl.cshtml"
           Write(cObject.Category.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\r\n\t\t\t<iframe style=\"border: 0px;\" class=\"RouteControlFrame\" src=\"about:blank\"></iframe>\r\n\t\t\t\r\n\t\t\t<div id=\'dialogPageReloader\' style=\'height:145px;width:100%;\'>\r\n\t\t\t\t<div style=\'text-align:center;position:absolute;left:50%;margin-top:50px;margin-left:-33px;\'>\r\n\t\t\t\t\t<img src=\'/Content/images/waitCursor.gif\' />\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\r\n\t\t</div>\n");

            
            #line 53 "..\..\Views\Route\_RoutePreviewControl.cshtml"
   var cModel = Model;

            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\r\n\t\t\t$(function () {\r\n\r\n\t\t\t\tvar $iframe = $(\'#");

            
            #line 58 "..\..\Views\Route\_RoutePreviewControl.cshtml"
							Write(controlId);

            
            #line default
            #line hidden
WriteLiteral(" iframe\');\r\n\r\n\t\t\t\t$iframe.load(function () {\r\n\t\t\t\t\tvar $toolBar = $iframe.contents().find(\".toolbar-top\");\r\n\t\t\t\t\tvar toolbarHeight = $toolBar.is(\":visible\") ? $toolBar.height() : 0;\r\n\t\t\t\t\tvar bodyHeight = $iframe.contents().find(\".form-part-content:first\").height();\r\n\t\t\t\t\t$iframe.siblings(\'#dialogPageReloader\').hide();\r\n\t\t\t\t\t$iframe.height(toolbarHeight + bodyHeight + 10);\r\n\t\t\t\t});\r\n\r\n\t\t\t\tloadPointInFrame($iframe, \'");

            
            #line 67 "..\..\Views\Route\_RoutePreviewControl.cshtml"
                                  Write(cModel.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t$iframe.height(0);\r\n\t\t\t});\r\n\r\n\t\t</script>\r\n");

            
            #line 71 "..\..\Views\Route\_RoutePreviewControl.cshtml"
    }

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Route\_RoutePreviewControl.cshtml"
     
    
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
