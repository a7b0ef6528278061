#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line 1 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Resources\Resource.Designer.cs"
    using JalmeZo.Web.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Models;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ObjectContainer_Buttons__DeleteButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__DeleteButton_cshtml()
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

 if (Model.EditMode == EditMode.NotEdited) { 

WriteLiteral("\n<div class=\"btn-container\" id=\"");


                                Write(Model.ButtonDeleteID + "-group");

WriteLiteral("\">\r\n\t<button id=\"");


                Write(Model.ButtonDeleteID);

WriteLiteral("\" class=\"btn btn-default\" title=\"");


                                                      Write(Resource.Delete);

WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));

WriteLiteral("\" alt=\"");


                                                                                                      Write(Resource.Delete);

WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


       Write(Model.ButtonDeleteID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                       Write(Model.ButtonDeleteID + "-group");

WriteLiteral(@"'});
	$(""#");


   Write(Model.ButtonDeleteID);

WriteLiteral(@""").click(function(event) {
		event.preventDefault();

		if((");


       Write(Model.SelectesOIDs);

WriteLiteral(").length == 0)\r\n\t\t\treturn;\r\n\r\n\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContainer: $(\"#");


                                                Write(Model.MainDivID);

WriteLiteral("\") });\r\n\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\r\n\r\n\t\tdeleteObjectDialog2(\'");


                      Write(Model.ObjectOID);

WriteLiteral("\', \'");


             Write(Model.Tag);

WriteLiteral("\', modelInJS.SearchInSubObjects, ");


                                              Write(Model.SelectesOIDs);

WriteLiteral(@", function (data) {
			if(data && data.result) {
				(");


      Write(Model.SelectesOIDs);

WriteLiteral(").length = 0; // обнуляем массив\r\n\r\n\t\t\t\tUncheckMainCheckBox(\'");


                              Write(Model.ObjectOID);

WriteLiteral("\', \'");


                                                 Write(Model.Tag);

WriteLiteral("\');\r\n\t\t\t} else {\r\n\t\t\t\tShowException(\'");


                          Write(Resource.DeleteFailed);

WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t}\r\n\r\n\t\t\tReloadGrid2(\'");


                      Write(Model.CurrentPageIndexID);

WriteLiteral("\', ");


                                                 Write(Model.ModelInJSID);

WriteLiteral(", \'");


                                                                                  Write(Model.ObjectListID);

WriteLiteral("\', \'");


                                                                                                              Write(Model.NavigationID);

WriteLiteral(@"');
		},
		function (){
			ShowGridReloader($('#");


      Write(Model.ObjectListID);

WriteLiteral("\'));\r\n\t\t});\r\n\t});\r\n</script>\r\n");

 } 

        }
    }
}
#pragma warning restore 1591
