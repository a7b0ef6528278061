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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_FindButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__FindButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__FindButton_cshtml()
        {
        }
        public override void Execute()
        {

#line 1 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
   var findButtonID = Model.MainDivID + "-findButtonID"; 

#line default
#line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 266), Tuple.Create("\"", 297)
, Tuple.Create(Tuple.Create("", 271), Tuple.Create<System.Object, System.Int32>((findButtonID + "-group")
, 271), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 309), Tuple.Create("\"", 327)
, Tuple.Create(Tuple.Create("", 314), Tuple.Create<System.Object, System.Int32>(findButtonID, 314), false)
);

WriteLiteral(" data-toggle=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 373), Tuple.Create("\"", 395)
, Tuple.Create(Tuple.Create("", 381), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Find, 381), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 405), Tuple.Create("\"", 498)
, Tuple.Create(Tuple.Create("", 411), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.find.png")
, 411), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 499), Tuple.Create("\"", 519)
, Tuple.Create(Tuple.Create("", 505), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Find, 505), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 17 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
       Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Find);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 22 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
 Write(findButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 22 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                                                        Write(findButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\'#");

            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
  Write(findButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar $searchPanel = $(\'" +
"#");

            
            #line 26 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                  Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("-search-panel\');\r\n\r\n\t\tif ($searchPanel.children().length == 0) {\r\n\t\t\t$.ajax({\r\n\t" +
"\t\t\turl: \'");

            
            #line 30 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                 Write(Url.Action("SearchPanel", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: {\r\n\t\t\t\t\t// Assuming your model has a property called MyComment\r\n" +
"\t\t\t\t\tObjectOID: \"");

            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                          Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\tTag: \"");

            
            #line 34 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                      Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\tPrefixID: \"");

            
            #line 35 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                           Write(Model.PrefixID);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t\t},\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\r\n\t\t\t\t\tvar fullData =" +
" \"<div id=\'");

            
            #line 39 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                     Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("-search-panel\'>\" + data + \"<div style=\'clear: both;\'></div></div>\";\r\n\r\n\t\t\t\t\t$searchP" +
"anel.replaceWith(fullData);\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t} else {\r\n\t\t\tif ($searchPanel.is(" +
"\":visible\")) {\r\n\t\t\t\tif(");

            
            #line 45 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                    Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(".SimpleSearchValue != \"\" && ");

            
            #line 45 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                                                                      Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(".SimpleSearchValue != null)\r\n\t\t\t\t{\r\n\t\t\t\t\t");

            
            #line 47 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
               Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(".SimpleAttributeInformation = \"\";\r\n\t\t\t\t\t");

            
            #line 48 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
               Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(".SimpleSearchValue = \"\";\r\n\r\n\t\t\t\t\tReloadGrid2(\'1\', ");

            
            #line 50 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                         Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 50 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                                                   Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 50 "..\..\Views\ObjectContainer\Buttons\_FindButton.cshtml"
                                                                              Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t\t$searchPanel.hide();\r\n\t\t\t} else {\r\n\t\t\t\t$searchPa" +
"nel.show();\r\n\t\t\t}\r\n\t\t}\r\n\t\tevent.preventDefault();\r\n\t});\r\n</script>\r\n");

        }
    }
}
