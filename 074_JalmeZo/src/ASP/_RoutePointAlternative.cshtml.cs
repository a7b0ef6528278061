#pragma warning disable 1591

namespace ASP
{
    #line 1 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/_RoutePointAlternative.cshtml")]
    public class _Views_RoutePoint__RoutePointAlternative_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint>
    {
        public _Views_RoutePoint__RoutePointAlternative_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
  
    if (Model.NeedReloadRoutesGrid)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" id=\'dialogPageReloader\'");

WriteLiteral(" style=\'height:145px;width:100%;\'");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" style=\'text-align:center;position:absolute;left:50%;margin-top:50px;margin-lef" +
"t:-33px;\'");

WriteLiteral(">\r\n\t\t\t\t<img");

WriteLiteral(" src=\'/Content/images/waitCursor.gif\'");

WriteLiteral(" />\r\n\t\t\t</div>\r\n\t\t</div>\r\n");

WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\treloadPoint(\'");

            
            #line 11 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
                            Write(Model.Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', 0);\r\n\n\t\t</script>\n");

            
            #line 15 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
    }
    else if (!Model.CanAccessToPoint)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\tvar $allPageControl = $(\'#all-page\');\r\n\t\t\t$allPageControl.hide();" +
"\r\n\r\n\t\t\tvar newData = \"<table style=\'width:560px;margin:10px;\'><tbody><tr><td>\"+\r" +
"\n\t\t\t\t\"<img src=\'");

            
            #line 22 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.information.png"));

            
            #line default
            #line hidden
WriteLiteral("\'>\"+\r\n\t\t\t\t\t\"</td><td style=\'width:500px;\'>\"+\r\n\t\t\t\t\t\t\"<span>");

            
            #line 24 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"
                              Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAuthorNotExecutor);

            
            #line default
            #line hidden
WriteLiteral("</span>\"+\r\n\t\t\t\t\t\t\t\"</td></tr></tbody></table>\";\r\n\r\n\t\t\t$allPageControl.p" +
"arent().append(newData);\r\n\r\n\t\t\t$allPageControl.parents(\'body\').css(\'height\', \'100" +
"px\');\r\n\r\n\t\t</script>\n");

            
            #line 33 "..\..\Views\RoutePoint\_RoutePointAlternative.cshtml"

    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
