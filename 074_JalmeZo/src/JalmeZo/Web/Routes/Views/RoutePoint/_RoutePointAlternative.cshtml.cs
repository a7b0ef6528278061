#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.RoutePoint
{
    #line 1 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 2 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 3 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 4 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 5 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 6 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    #line 7 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    #line 8 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    #line 9 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    #line 10 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    #line 11 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    #line 12 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using System.Web.Routing;

    #line default
    #line hidden
    
    #line 1 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    using JalmeZo.Web.Routes.Models.RoutePoint;
    
    #line default
    #line hidden
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/_RoutePointAlternative.cshtml")]
    public class _Page_Views_RoutePoint__RoutePointAlternative_cshtml : System.Web.Mvc.WebViewPage<BaseRoutePoint>
    {
        public _Page_Views_RoutePoint__RoutePointAlternative_cshtml()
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
WriteLiteral("\n");

            
            #line 9 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
     if (Model.NeedReloadRoutesGrid)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div id=\'dialogPageReloader\' style=\'height:145px;width:100%;\'>\r\n\t\t\t<div style=\'t" +
"ext-align:center;position:absolute;left:50%;margin-top:50px;margin-left:-33px;\'" +
">\r\n\t\t\t\t<img src=\'/Content/images/waitCursor.gif\' />\r\n\t\t\t</div>\r\n\t\t</div" +
">\r\n");

WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\r\n\t\t\treloadPoint(\'");

            
            #line 17 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
                   Write(Model.Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', 0);\r\n\n\t\t</script>\n");

            
            #line 19 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
	}        else if (!Model.CanAccessToPoint)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\r\n\t\t\tvar $allPageControl = $(\'#all-pag" +
"e\');\r\n\t\t\t$allPageControl.hide();\r\n\r\n\t\t\tvar newData = \"<table style=\'width:560" +
"px;margin:10px;\'><tbody><tr><td>\"+\r\n\t\t\t\t\"<img src=\'");

            
            #line 30 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
                      Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.information.png"));

            
            #line default
            #line hidden
WriteLiteral("\'>\"+\r\n\t\t\t\t\t\"</td><td style=\'width:500px;\'>\"+\r\n\t\t\t\t\t\t\"<span>");

            
            #line 32 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
                       Write(Resource.NotAuthorNotExecutor);

            
            #line default
            #line hidden
WriteLiteral("</span>\"+\r\n\t\t\t\t\t\t\t\"</td></tr></tbody></table>\";\r\n\r\n\t\t\t$allPageControl" +
".parent().append(newData);\r\n\r\n\t\t\t$allPageControl.parents(\'body\').css(\'heigh" +
"t\', \'100px\');\r\n\r\n\t\t</script>\n");

            
            #line 41 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
	}

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
