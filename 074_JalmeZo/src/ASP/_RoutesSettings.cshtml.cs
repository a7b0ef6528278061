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
    using JalmeZo.Web;
    using JalmeZo.Web.Dictionaries;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Routes.Views.Route;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesSettings.cshtml")]
    public class _Views_Route__RoutesSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Views_Route__RoutesSettings_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 3 "..\..\Views\Route\_RoutesSettings.cshtml"
  
	int numberOfRoutes = Model.GetPropertyIntValue("NumberOfRoutes") ?? 0;
	int numberOfHiddenRoutes = Model.GetPropertyIntValue("NumberOfHiddenRoutes") ?? 0;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<legend>");


            
            #line 9 "..\..\Views\Route\_RoutesSettings.cshtml"
    Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n<div");

WriteLiteral(" class=\"form-horizontal routesSettings\"");

WriteLiteral(">\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"numberOfRoutes\"");

WriteLiteral(" class=\"control-label\"");

WriteLiteral(">");


            
            #line 13 "..\..\Views\Route\_RoutesSettings.cshtml"
                                                                    Write(Resources.NumberOfRoutesText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t<input");

WriteLiteral(" class=\"form-control text-align-left\"");

WriteLiteral(" id=\"numberOfRoutes\"");

WriteLiteral(" max=\"100\"");

WriteLiteral(" min=\"5\"");

WriteAttribute("name", Tuple.Create(" name=\"", 851), Tuple.Create("\"", 934)
            
            #line 14 "..\..\Views\Route\_RoutesSettings.cshtml"
, Tuple.Create(Tuple.Create("", 858), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "NumberOfRoutes")
, 858), false)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" style=\"text-align: left\"");

WriteLiteral("/>\r\n\t</div>\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<label");

WriteLiteral(" for=\"numberOfHiddenRoutes\"");

WriteLiteral(" class=\"control-label\"");

WriteLiteral(">");


            
            #line 17 "..\..\Views\Route\_RoutesSettings.cshtml"
                                                                                Write(Resources.NumberOfHiddenRoutesText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t<input");

WriteLiteral(" class=\"form-control text-align-left\"");

WriteLiteral(" id=\"numberOfHiddenRoutes\"");

WriteLiteral(" max=\"100\"");

WriteLiteral(" min=\"5\"");

WriteAttribute("name", Tuple.Create(" name=\"", 1224), Tuple.Create("\"", 1313)
            
            #line 18 "..\..\Views\Route\_RoutesSettings.cshtml"
, Tuple.Create(Tuple.Create("", 1231), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "NumberOfHiddenRoutes")
, 1231), false)
);

WriteLiteral(" type=\"number\"");

WriteLiteral(" style=\"text-align: left\"");

WriteLiteral("/>\r\n\t</div>\r\n\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\tfunction validateSettingsForm() {\r\n\t\treturn true;\r\n\t}\r\n\r\n    $(document).read" +
"y(function () {\r\n\t\t$(\'#numberOfRoutes\').val(\'");


            
            #line 27 "..\..\Views\Route\_RoutesSettings.cshtml"
                         Write(numberOfRoutes);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t$(\'#numberOfHiddenRoutes\').val(\'");


            
            #line 28 "..\..\Views\Route\_RoutesSettings.cshtml"
                               Write(numberOfHiddenRoutes);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
