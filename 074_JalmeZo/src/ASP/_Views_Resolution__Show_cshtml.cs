#pragma warning disable 1591

namespace ASP {
    #line hidden
    using System;
    using System.IO;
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
    using JalmeZo.Web.SimpleControls.Helpers;
    
    #line 1 "Views/Resolution/_Show.cshtml"
using JalmeZo.Web.Routes.Models.Resolution;

#line default
#line hidden
    
    #line 2 "Views/Resolution/_Show.cshtml"
using JalmeZo.Web.Routes.Models.RoutePoint;

#line default
#line hidden
    
    #line 3 "Views/Resolution/_Show.cshtml"
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;

#line default
#line hidden
    
    #line 4 "Views/Resolution/_Show.cshtml"
using JalmeZo.Web.Routes.Models.Route;

#line default
#line hidden
    
    #line 5 "Views/Resolution/_Show.cshtml"
using JalmeZo.Web.Routes.Views.Resolution;

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_Show.cshtml")]
    public class _Views_Resolution__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Views_Resolution__Show_cshtml() {
        }
        public override void Execute() {
            
            #line 7 "Views/Resolution/_Show.cshtml"
  
	var resolutionRoutePoint = new ResolutionRoutePoint() { Model = this.Model };
	if (resolutionRoutePoint.NeedReloadRoutesGrid || !resolutionRoutePoint.CanAccessToPoint)
	{
		Html.RenderPartial("~/Views/RoutePoint/_RoutePointAlternative.cshtml", resolutionRoutePoint);
		return;
	}

#line default
#line hidden
            WriteLiteral("\r\n<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 11 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.StartRouteHiddenControlID);

#line default
#line hidden
            WriteLiteral("\" name=\"");

            
            #line 11 "Views/Resolution/_Show.cshtml"
Write(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.StartRoutePropertyName));

#line default
#line hidden
            WriteLiteral("\" />\r\n");

            
            #line 12 "Views/Resolution/_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint.FormUniqueName, "SendToAuthor"), resolutionRoutePoint.SendToAuthor.ToJSBoolean(), new { id = resolutionRoutePoint.SendToAuthorHiddenControlID }));

#line default
#line hidden
            WriteLiteral("\n\r\n<div>\n\t<div");

WriteLiteral(" class=\"RoutePointCard-table\"");

WriteLiteral(">\n\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 19 "Views/Resolution/_Show.cshtml"
Write(Resource.Author);

#line default
#line hidden
            WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 21 "Views/Resolution/_Show.cshtml"
Html.SimpleControl(resolutionRoutePoint.ExecutorFieldSettings);

#line default
#line hidden
            WriteLiteral("\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 26 "Views/Resolution/_Show.cshtml"
Write(Resource.Date);

#line default
#line hidden
            WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 28 "Views/Resolution/_Show.cshtml"
Html.SimpleControl(resolutionRoutePoint.CreationDateFieldSettings);

#line default
#line hidden
            WriteLiteral("\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\r\n\t</div>\r\n");

            
            #line 33 "Views/Resolution/_Show.cshtml"
 if (resolutionRoutePoint.SendToAuthorVisible)
 {

#line default
#line hidden
            WriteLiteral("\t\t<div");

WriteLiteral(" class=\"labelLessWeight\"");

WriteLiteral(">\r\n\t\t\t<input");

WriteAttribute("id", Tuple.Create(" id=\"", 1934), Tuple.Create("\"", 1983)
            
            #line 35 "Views/Resolution/_Show.cshtml"
, Tuple.Create(Tuple.Create("", 1939), Tuple.Create<System.Object, System.Int32>(resolutionRoutePoint.SendToAuthorCheckBoxID
            
            #line default
            #line hidden
, 1939), false)
);

WriteLiteral(" class=\"SendToAuthor\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" ");

            
            #line 35 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.SendToAuthor ? "checked=checked" : string.Empty);

#line default
#line hidden
WriteLiteral(" ");

            
            #line 35 "Views/Resolution/_Show.cshtml"
                                                                                                                                                         Write(resolutionRoutePoint.SendToAuthorEnabled ? string.Empty : "disabled='disabled'");

#line default
#line hidden
            WriteLiteral(" />&nbsp;<label");

WriteAttribute("for", Tuple.Create(" for=\"", 2190), Tuple.Create("\"", 2240)
            
            #line 35 "Views/Resolution/_Show.cshtml"
                  , Tuple.Create(Tuple.Create("", 2196), Tuple.Create<System.Object, System.Int32>(resolutionRoutePoint.SendToAuthorCheckBoxID
            
            #line default
            #line hidden
, 2196), false)
);

WriteLiteral(" class=\"control-label\"");

WriteLiteral(">");

            
            #line 35 "Views/Resolution/_Show.cshtml"
                                                                                              Write(Resource.SendToAuthor);

#line default
#line hidden
            WriteLiteral("</label>\r\n\t\t</div>\r\n");

            
            #line 37 "Views/Resolution/_Show.cshtml"
 }

#line default
#line hidden
            WriteLiteral("\t");

            
            #line 38 "Views/Resolution/_Show.cshtml"
 if (!resolutionRoutePoint.IsNew)
 {

#line default
#line hidden
            WriteLiteral("\t\t<div>\r\n");

            WriteLiteral("\t\t\t");

            
            #line 40 "Views/Resolution/_Show.cshtml"
			Write(Resource.Executors);

#line default
#line hidden
            WriteLiteral("\r\n");

            
            #line 41 "Views/Resolution/_Show.cshtml"
			Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", resolutionRoutePoint.NextPointsObjectContainerSettings);

#line default
#line hidden
            WriteLiteral("\r\n\t\t</div>\r\n");

            
            #line 43 "Views/Resolution/_Show.cshtml"
	}

#line default
#line hidden
            WriteLiteral("\t<div>\r\n");

            WriteLiteral("\t\t");

            
            #line 45 "Views/Resolution/_Show.cshtml"
   Write(Resource.Content);

#line default
#line hidden
            WriteLiteral("\r\n");

            
            #line 46 "Views/Resolution/_Show.cshtml"
Html.SimpleControl(resolutionRoutePoint.ContentFieldSettings);

#line default
#line hidden
            WriteLiteral("\n\t</div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            
            #line 52 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.SendToAuthorCheckBoxID);

#line default
#line hidden
            WriteLiteral("\").click(function () {\r\n\t\t\t$(\"#");

            
            #line 53 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.SendToAuthorHiddenControlID);

#line default
#line hidden
            WriteLiteral("\").val($(this).is(\":checked\"));\r\n\t\t});\r\n\r\n\t\t$.objectFormValueRequiredManager({\r\n\t\t" +
"\tControlsIDs: [\r\n\t\t\t\t\"");

            
            #line 57 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.ExecutorFieldSettings.EditorControlID);

#line default
#line hidden
            WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 58 "Views/Resolution/_Show.cshtml"
Write(resolutionRoutePoint.CreationDateFieldSettings.EditorControlID);

#line default
#line hidden
            WriteLiteral("\"\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
