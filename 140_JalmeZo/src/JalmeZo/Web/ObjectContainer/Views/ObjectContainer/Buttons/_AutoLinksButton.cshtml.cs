#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_AutoLinksButton.cshtml")]
    public class _Page_Views_ObjectContainer_Buttons__AutoLinksButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        public _Page_Views_ObjectContainer_Buttons__AutoLinksButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\n");

            
            #line 4 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
  
	string buttonID = Model.MainDivID + "-ButtonAutoLinks";

            
            #line default
            #line hidden
WriteLiteral("<div class=\"btn-container\" id=\"");

Write(buttonID+"-group");

WriteLiteral("\">\r\n\t<button id=\"");

Write(buttonID);

WriteLiteral("\" class=\"btn btn-default active\"  data-toggle=\"button\" title=\"");

Write(Resource.AutoLinksTitle);

WriteLiteral("\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.link.png"));

WriteLiteral("\" alt=\"");

Write(Resource.AutoLinks);

WriteLiteral("\" />&nbsp;\r\n\t\t");

            
            #line 9 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
   Write(Resource.AutoLinks);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");

            
            #line 13 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
 Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 13 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                                                           Write(buttonID+"-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 14 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
 Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar objectContainerAcce" +
"ssor = $.objectContainerAccessor({ objectContainer: $(\"#");

            
            #line 17 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                                                                 Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\r\n\r\n\t\tmodelInJS." +
"DontShowAutoLinks = $(this).hasClass(\'active\');\r\n\t\tshowAutoLinksStateChanged(\'");

            
            #line 20 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                          Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', !modelInJS.DontShowAutoLinks);\r\n\r\n\t\tReloadGrid3(objectContainerAccessor);\r\n\t" +
"});\r\n\r\n\t$(function () {\r\n\t\tshowAutoLinksStateChanged(\'");

            
            #line 25 "..\..\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                            Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', true);\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
