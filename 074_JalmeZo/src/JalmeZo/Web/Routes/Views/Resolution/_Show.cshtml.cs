#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Resolution
{
    #line 2 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\Resolution\_Show.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden
    
    #line 2 "..\..\Views\Resolution\_Show.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Resolution\_Show.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Resolution\_Show.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Resolution\_Show.cshtml"
    using JalmeZo.Web.Routes.Models.Resolution;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Resolution\_Show.cshtml"
    using JalmeZo.Web.Routes.Models.Route;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Resolution\_Show.cshtml"
    using JalmeZo.Web.Routes.Models.RoutePoint;
    
    #line default
    #line hidden
    using JalmeZo.Web.SimpleControls.Helpers;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_Show.cshtml")]
    public class _Page_Views_Resolution__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Resolution__Show_cshtml()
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
            
            #line 15 "..\..\Views\Resolution\_Show.cshtml"
  
	var model = new ResolutionRoutePoint{ Model = Model };

	if (model.NeedReloadRoutesGrid || !model.CanAccessToPoint)
	{
		Html.RenderPartial("~/Views/RoutePoint/_RoutePointAlternative.cshtml", model);
		return;
	}

            
            #line default
            #line hidden
WriteLiteral("<input type=\"hidden\" id =\"");

            
            #line 24 "..\..\Views\Resolution\_Show.cshtml"
                   Write(model.StartRouteHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 24 "..\..\Views\Resolution\_Show.cshtml"
                                                        Write(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.StartRoutePropertyName));

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n");

            
            #line 25 "..\..\Views\Resolution\_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, "SendToAuthor"), model.SendToAuthor.ToJSBoolean(), new { Id = model.SendToAuthorHiddenControlID }));

            
            #line default
            #line hidden
WriteLiteral("\n\r\n<div>\n\t<div class=\"RoutePointCard-table\">\n\t\t<div class=\"RoutePointCard-row\">\r" +
"\n\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t<div class=\"R" +
"outePointCard-cell-label\">\n\t\t\t\t\t<div class=\"RoutePointCard-cell-label2\">");

            
            #line 32 "..\..\Views\Resolution\_Show.cshtml"
                                                                     Write(Resource.Author);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

            
            #line 34 "..\..\Views\Resolution\_Show.cshtml"
			    Html.SimpleControl(model.ExecutorFieldSettings);
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInner" +
"Cell\">\n\t\t\t\t<div class=\"RoutePointCard-cell-label\">\n\t\t\t\t\t<div class=\"RoutePoin" +
"tCard-cell-label2\">");

            
            #line 38 "..\..\Views\Resolution\_Show.cshtml"
                                                                     Write(Resource.Date);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

            
            #line 40 "..\..\Views\Resolution\_Show.cshtml"
			    Html.SimpleControl(model.CreationDateFieldSettings);
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\r\n\t</div>\r\n");

            
            #line 44 "..\..\Views\Resolution\_Show.cshtml"
	if (model.SendToAuthorVisible)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"labelLessWeight\">\r\n\t\t\t<input id=\"");

            
            #line 46 "..\..\Views\Resolution\_Show.cshtml"
          Write(model.SendToAuthorCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"SendToAuthor\" type=\"checkbox\" ");

            
            #line 46 "..\..\Views\Resolution\_Show.cshtml"
                                                                                              Write(model.SendToAuthor ? "checked=checked" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 46 "..\..\Views\Resolution\_Show.cshtml"
                                                                                                                                     Write(model.SendToAuthorEnabled ? string.Empty : "disabled='disabled'");

            
            #line default
            #line hidden
WriteLiteral(" />&nbsp;<label for=\"");

            
            #line 46 "..\..\Views\Resolution\_Show.cshtml"
                                                                                                                                                                                                              Write(model.SendToAuthorCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 46 "..\..\Views\Resolution\_Show.cshtml"
                                                                                                                                                                                                                                                               Write(Resource.SendToAuthor);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t</div>\r\n");

            
            #line 48 "..\..\Views\Resolution\_Show.cshtml"
	}
	if (!model.IsNew)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div>\r\n\t\t\t");

            
            #line 51 "..\..\Views\Resolution\_Show.cshtml"
       Write(Resource.Executors);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 52 "..\..\Views\Resolution\_Show.cshtml"
	  Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", model.NextPointsObjectContainerSettings); 

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n");

            
            #line 54 "..\..\Views\Resolution\_Show.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("\t<div>\r\n\t\t");

            
            #line 56 "..\..\Views\Resolution\_Show.cshtml"
    Write(Resource.Content);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 57 "..\..\Views\Resolution\_Show.cshtml"
		Html.SimpleControl(model.ContentFieldSettings);
            
            #line default
            #line hidden
WriteLiteral("\t</div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$" +
"(\"#");

            
            #line 66 "..\..\Views\Resolution\_Show.cshtml"
       Write(model.SendToAuthorCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function () {\r\n\t\t\t$(\"#");

            
            #line 67 "..\..\Views\Resolution\_Show.cshtml"
           Write(model.SendToAuthorHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\").val($(this).is(\":checked\"));\r\n\t\t});\r\n\r\n\t\t$.objectFormValueRequiredManager({" +
"\r\n\t\t\tControlsIDs: [\r\n\t\t\t\t\"");

            
            #line 71 "..\..\Views\Resolution\_Show.cshtml"
          Write(model.ExecutorFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 72 "..\..\Views\Resolution\_Show.cshtml"
          Write(model.CreationDateFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t});\r\n\r\n</script>");

        }
    }
}

#pragma warning restore 1591
