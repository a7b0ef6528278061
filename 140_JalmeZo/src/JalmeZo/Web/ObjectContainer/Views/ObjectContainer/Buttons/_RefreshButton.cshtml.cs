#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml")]
    public class _Page_Views_ObjectContainer_Buttons__RefreshButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__RefreshButton_cshtml()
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
WriteLiteral("\n<div class=\"btn-container\" id=\"");

            
            #line 1 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
     Write(Model.ButtonRefreshID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button id=\"");

            
            #line 2 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
     Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");

            
            #line 2 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                     Write(Resource.Refresh);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");

            
            #line 3 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.Refresh.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 3 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                                                            Write(Resource.Refresh);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t");

            
            #line 4 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
           Write(Resource.Refresh);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");

            
            #line 9 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
  Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 9 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                                               Write(Model.ButtonRefreshID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 10 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
  Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral(@""").click(function(event) {
		event.preventDefault();

");

            
            #line 14 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
      string nameDiv = "z-" + Model.MainDivID + "-internalContainer";
			string funcName = "autoUpdateContainer" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(nameDiv) + "(true)";

            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
   Write(Html.Raw(funcName + ";"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t//ReloadGrid2(\'");

            
            #line 18 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                     Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 18 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                 Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 18 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                                 Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 18 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                                                           Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
