#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line 1 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Resources\Resource.Designer.cs"
    using JalmeZo.Web.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Models;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_FindButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ObjectContainer_Buttons__FindButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__FindButton_cshtml()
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

    string buttonFind = Model.MainDivID + "-findButtonID";

WriteLiteral("\n<div class=\"btn-container\" id=\"");


                                                       Write(buttonFind + "-group");

WriteLiteral("\">\r\n\t<button id=\"");


                Write(buttonFind);

WriteLiteral("\" data-toggle=\"button\" class=\"btn btn-default\" title=\"");


                                                                       Write(Resource.Find);

WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.find.png"));

WriteLiteral("\" alt=\"");


                                                                                                      Write(Resource.Find);

WriteLiteral("\" />&nbsp;\r\n\t\t");


   Write(Resource.Find);

WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


       Write(buttonFind);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                   Write(buttonFind + "-group");

WriteLiteral("\'});\r\n\t$(\'#");


       Write(buttonFind);

WriteLiteral(@"').click(function (event) {
		event.preventDefault();

		var $searchPanel = $('#");


                         Write(Model.MainDivID);

WriteLiteral(@"-search-panel');

		if ($searchPanel.children().length == 0) {
			$.ajax({
				url: '");


   Write(Url.Action("SearchPanel", "ObjectContainer"));

WriteLiteral(@"',
				data: {
					// Assuming your model has a property called MyComment
					ObjectOID: """);


         Write(Model.ObjectOID);

WriteLiteral(@""",
					Tag: """);


	Write(Model.Tag);

WriteLiteral(@""",
					PrefixID: """);


       Write(Model.PrefixID);

WriteLiteral("\"\r\n\t\t\t\t},\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\r\n\t\t\t\t\tvar fullData = \"<div id=\'");


                        Write(Model.MainDivID);

WriteLiteral(@"-search-panel'>"" + data + ""<div style='clear: both;'></div></div>"";

					$searchPanel.replaceWith(fullData);
				}
			});
		} else {
			if ($searchPanel.is("":visible"")) {
				if(");


      Write(Model.ModelInJSID);

WriteLiteral(".SimpleSearchValue != \"\" && ");


                                                    Write(Model.ModelInJSID);

WriteLiteral(".SimpleSearchValue != null)\r\n\t\t\t\t{\r\n\t\t\t\t\t");


          Write(Model.ModelInJSID);

WriteLiteral(".SimpleAttributeInformation = \"\";\r\n\t\t\t\t\t");


          Write(Model.ModelInJSID);

WriteLiteral(".SimpleSearchValue = \"\";\r\n\r\n\t\t\t\t\tReloadGrid2(\'1\', ");


                 Write(Model.ModelInJSID);

WriteLiteral(", \'");


                                 Write(Model.ObjectListID);

WriteLiteral("\', \'");


                                              Write(Model.NavigationID);

WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t\t$searchPanel.hide();\r\n\t\t\t} else {\r\n\t\t\t\t$searchPanel.show();\r\n\t\t\t}\r\n\t\t}\r\n\t\tevent.preventDefault();\r\n\t});\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
