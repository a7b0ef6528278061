#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line 1 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Resources\Resource.Designer.cs"
    using JalmeZo.Web.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\ObjectContainer\Buttons\_MarkButton.cshtml"
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Models;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_MarkButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ObjectContainer_Buttons__MarkButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__MarkButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {

WriteLiteral("\n");

    string buttonMarkAsReadRead = Model.ButtonMarkID + "read";
    string buttonMarkAsReadNotRead = Model.ButtonMarkID + "notRead";

WriteLiteral("\n<div class=\"btn-group\" title=\"");


                  Write(Resource.Mark);

WriteLiteral("\" id=\"");


                                  Write(Model.ButtonMarkID + "-group");

WriteLiteral("\">\r\n\t<button id=\"");


                Write(Model.ButtonMarkID);

WriteLiteral("\" class=\"btn btn-default dropdown-toggle\" type=\"button\" data-toggle=\"dropdown\">\r\n\t\t");


   Write(Resource.Mark);

WriteLiteral("\r\n\t\t<span class=\"caret\"></span>\r\n\t</button>\r\n\t<ul class=\"dropdown-menu\">\r\n\t\t<li><a id=\"");


                Write(buttonMarkAsReadRead);

WriteLiteral("\" href=\"#\">");


                                               Write(Resource.Read);

WriteLiteral("</a></li>\r\n\t\t<li><a id=\"");


                Write(buttonMarkAsReadNotRead);

WriteLiteral("\" href=\"#\">");


                                                     Write(Resource.NotRead);

WriteLiteral("</a></li>\r\n\t</ul>\r\n</div>\n\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


       Write(Model.ButtonMarkID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                  Write(Model.ButtonMarkID + "-group");

WriteLiteral("\' });\r\n\r\n\t$(\"#");


       Write(buttonMarkAsReadRead);

WriteLiteral(@""").click(function (event) {
		event.preventDefault();

		setReadingFlags(");


                Write(Model.SelectesOIDs);

WriteLiteral(", true, function (){\r\n\t\t\tsetTimeout(function() {UncheckMainCheckBox(\'");


                                     Write(Model.ObjectOID);

WriteLiteral("\', \'");


                                                        Write(Model.Tag);

WriteLiteral("\'); ReloadGrid2(\'");


                                                                        Write(Model.CurrentPageIndexID);

WriteLiteral("\', ");


                                                                                                   Write(Model.ModelInJSID);

WriteLiteral(", \'");


                                                                                                                    Write(Model.ObjectListID);

WriteLiteral("\', \'");


                                                                                                                                                Write(Model.NavigationID);

WriteLiteral("\');}, 1000);\r\n\r\n\t\t\trefreshReadChildrenState(\'");


                                 Write(Model.ObjectOID);

WriteLiteral("\');\r\n\t\t});\r\n\r\n\t\t(");


       Write(Model.SelectesOIDs);

WriteLiteral(").length = 0;\r\n\t});\r\n\r\n\t$(\"#");


   Write(buttonMarkAsReadNotRead);

WriteLiteral(@""").click(function (event) {
		event.preventDefault();

		setReadingFlags(");


                Write(Model.SelectesOIDs);

WriteLiteral(", false, function (){\r\n\t\t\tsetTimeout(function() {UncheckMainCheckBox(\'");


                                     Write(Model.ObjectOID);

WriteLiteral("\', \'");


                                                        Write(Model.Tag);

WriteLiteral("\'); ReloadGrid2(\'");


                                                                        Write(Model.CurrentPageIndexID);

WriteLiteral("\', ");


                                                                                                   Write(Model.ModelInJSID);

WriteLiteral(", \'");


                                                                                                                    Write(Model.ObjectListID);

WriteLiteral("\', \'");


                                                                                                                                                Write(Model.NavigationID);

WriteLiteral("\');}, 1000);\r\n\r\n\t\t\trefreshReadChildrenState(\'");


                                 Write(Model.ObjectOID);

WriteLiteral("\');\r\n\t\t});\r\n\r\n\t\t(");


       Write(Model.SelectesOIDs);

WriteLiteral(").length = 0;\r\n\t});\r\n\r\n\r\n</script>");


        }
    }
}
#pragma warning restore 1591
