namespace ASP
{
    using System;
    using System.IO;
    using System.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__DeleteButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__DeleteButton_cshtml()
        {
        }
        public override void Execute()
        {

#line 1 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
  
	if (Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly) {
		return;
	}

#line default
#line hidden
WriteLiteral("\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 287), Tuple.Create("\"", 326)
, Tuple.Create(Tuple.Create("", 292), Tuple.Create<System.Object, System.Int32>((Model.ButtonDeleteID + "-group")
, 292), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 338), Tuple.Create("\"", 364)
, Tuple.Create(Tuple.Create("", 343), Tuple.Create<System.Object, System.Int32>(Model.ButtonDeleteID, 343), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 389), Tuple.Create("\"", 413)
, Tuple.Create(Tuple.Create("", 397), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete, 397), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 423), Tuple.Create("\"", 518)
, Tuple.Create(Tuple.Create("", 429), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png")
, 429), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 519), Tuple.Create("\"", 541)
, Tuple.Create(Tuple.Create("", 525), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete, 525), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 21 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    Write(Model.ButtonDeleteID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 21 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                                               Write(Model.ButtonDeleteID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 22 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
    Write(Model.ButtonDeleteID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar objectContainerAccess" +
"or = $.objectContainerAccessor({ objectContainer: $(\"#");

            
            #line 25 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                                                          Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\t\tvar selectedItemsArray = objectContainerAccessor.getSelectedOIDs();\r\n\t" +
"\tif (selectedItemsArray.length == 0) {\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar modelInJS =" +
" objectContainerAccessor.getModelInJS();\r\n\r\n\t\tdeleteObjectDialog2(\'");

            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                        Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                        Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\', modelInJS.SearchInSubObjects, selectedItemsArray, function (data) {\r\n\t\t\tif(dat" +
"a && data.result) {\r\n\t\t\t\t(");

            
            #line 35 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
              Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length = 0; // обнуляем массив\r\n\r\n\t\t\t\tUncheckMainCheckBox(\'");

            
            #line 38 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                               Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 38 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                           Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t} else {\r\n\t\t\t\tShowException(\'");

            
            #line 40 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
            Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.DeleteFailed);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t}\r\n\r\n\t\t\tReloadGrid2(\'");

            
            #line 43 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
           Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 43 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                        Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 43 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                                                        Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 43 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                                                                                                  Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t},\r\n\t\tfunction (){\r\n\t\t\tShowGridReloader($(\'#");

            
            #line 45 "..\..\Views\ObjectContainer\Buttons\_DeleteButton.cshtml"
                               Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t});\r\n\t});\r\n</script>\r\n");

        }
    }
}
