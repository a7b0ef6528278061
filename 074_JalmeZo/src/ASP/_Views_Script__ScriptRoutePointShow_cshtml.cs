#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    #line 1 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Routes.Models.Script;
    
    #line 5 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
    using JalmeZo.Web.Routes.Views.Script;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Script/_ScriptRoutePointShow.cshtml")]
    public class _Views_Script__ScriptRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Script__ScriptRoutePointShow_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 6 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
            using (var controlModel = new ScriptHelper(ViewBag.JalmeZoSession as IJalmeZoSession, Model))
            {
                
            
            #line default
            #line hidden
            
            #line 8 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
           Html.DocumentCardRowControl(controlModel.StateExecutionScriptFieldSettings, Resource.ScriptStateText + ":");
            
            #line default
            #line hidden
            
            #line 9 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
           Html.DocumentCardRowControl(controlModel.ScriptReference, Resource.ScriptText + ":");
            
            #line default
            #line hidden
            
            #line 10 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
           Html.DocumentCardRowControl(controlModel.ResultTxt, Resource.ExecutionResultText + ":");
            
            #line default
            #line hidden
            WriteLiteral("\t\t<script");
            
            #line 11 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
WriteLiteral(" type=\"text/javascript\"");
            
            #line default
            #line hidden
            WriteLiteral(">\r\n\r\n\t\t\t$(function () {\r\n\r\n");
            WriteLiteral("\t\t\t\t");
            
            #line 14 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controlModel.ScriptReference.EditorControlID + "-openButtonID', " + "true);"));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n\r\n\t\t\t});\r\n\t\t</script>\r\n");
            
            #line 18 "d:\builds\JalmeZo\JalmeZo\JalmeZo.Web.Routes\Views\Script\_ScriptRoutePointShow.cshtml"
            }
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
