namespace ASP
{
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Routes.Models.Route;
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutePreviewControl.cshtml")]
    public class _Views_Route__RoutePreviewControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Route__RoutePreviewControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


 
	var session = ViewBag.JalmeZoSession as IJalmeZoSession;
	var settings = ViewBag.WebClientSettings as WebClientSettings;

	System.Diagnostics.Debug.Assert(session != null);
	System.Diagnostics.Debug.Assert(settings != null);

	if ((settings == null) || (session == null) || !settings.LiteMode || Model.OpeningOID.ToOID().IsEquals(Model.ObjectOID.ToOID())) return; // Did not find the neccessities. Refrain from doing anything and return.


using (var openingHolder = session.OpenObject(Model.OpeningOID.ToOID()))
{
	if (WebRouteHelper.GetRouteOID(session, Model.OpeningOID.ToOID()).IsEmptyOrUnspecified())
	{
		// Not a route.
		return;
	}

	var controlID = Model.ObjectOID + "-routePreview";


WriteLiteral("\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 931), Tuple.Create("\"", 951)
, Tuple.Create(Tuple.Create("", 936), Tuple.Create<System.Object, System.Int32>(controlID
, 936), false)
);

WriteLiteral(" class=\"RoutePreview\"");

WriteLiteral(">\r\n\t\r\n\t\t\t<div");

WriteLiteral(" class=\"form-part-title\"");

WriteLiteral(">\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1021), Tuple.Create("\"", 1126)
, Tuple.Create(Tuple.Create("", 1027), Tuple.Create<System.Object, System.Int32>(Url.Content(ImageManagerHelper.GetCategoryImageURL16(session ,openingHolder.CategoryId, IconManager.IconTypes.CategoryObject))
, 1027), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t");

      Write(openingHolder.Category.DisplayName);

WriteLiteral("\r\n\t\t\t</div>\r\n\r\n\t\t\t<iframe");

WriteLiteral(" style=\"border: 0px;\"");

WriteLiteral(" class=\"RouteControlFrame\"");

WriteLiteral(" src=\"about:blank\"");

WriteLiteral("></iframe>\r\n\t\t\t\r\n\t\t\t<div");

WriteLiteral(" id=\'dialogPageReloader\'");

WriteLiteral(" style=\'height:145px;width:100%;\'");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" style=\'text-align:center;position:absolute;left:50%;margin-top:50px;margin-left:-33px;" +
"\'");

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteLiteral(" src=\'/Content/images/waitCursor.gif\'");

WriteLiteral(" />\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\r\n\t\t</div>\r\n");


WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\t$(function () {\r\n\r\n\t\t\t\tvar $iframe = $(\'#");

      Write(controlID);

WriteLiteral(" iframe\');\r\n\r\n\t\t\t\t$iframe.load(function () {\r\n\t\t\t\t\tvar $toolBar = $iframe.cont" +
"ents().find(\".toolbar-top\");\r\n\t\t\t\t\tvar toolbarHeight = $toolBar.is(\":visible\")" +
" ? $toolBar.height() : 0;\r\n\t\t\t\t\tvar bodyHeight = $iframe.contents().find(\".form-" +
"part-content:first\").height();\r\n\t\t\t\t\t$iframe.siblings(\'#dialogPageReloader\').hide();\r\n\t\t\t\t" +
"\t$iframe.height(toolbarHeight + bodyHeight + 10);\r\n\t\t\t\t});\r\n\r\n\t\t\t\tloadPoi" +
"ntInFrame($iframe, \'");

      Write(Model.OpeningOID);

WriteLiteral("\', false);\r\n\t\t\t\t$iframe.height(0);\r\n\t\t\t});\r\n\r\n\t\t</script>\r\n");

}



}
    }
}
