namespace ASP
{
    using System;

    #line 2 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line default
    #line hidden
    using System.IO;
    using System.Security;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_CreateButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__CreateButton_cshtml()
        {
        }
        public override void Execute()
        {

#line 1 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
  
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;	

#line default
#line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 458), Tuple.Create("\"", 494)
, Tuple.Create(Tuple.Create("", 463), Tuple.Create<System.Object, System.Int32>((Model.ButtonNewID + "-group")
, 463), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 506), Tuple.Create("\"", 529)
, Tuple.Create(Tuple.Create("", 511), Tuple.Create<System.Object, System.Int32>(Model.ButtonNewID, 511), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 554), Tuple.Create("\"", 578)
, Tuple.Create(Tuple.Create("", 562), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Create, 562), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 588), Tuple.Create("\"", 688)
, Tuple.Create(Tuple.Create("", 594), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.newDocument.png")
, 594), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 689), Tuple.Create("\"", 711)
, Tuple.Create(Tuple.Create("", 695), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Create, 695), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t$(\"#");

            
            #line 24 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
            Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 24 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                                                                     Write(Model.ButtonNewID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t$(\"#");

            
            #line 25 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
            Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar $self = $(this);" +
"\r\n\r\n\t\t\tvar onlyNewTab = ");

            
            #line 29 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                   Write(Model.OpenOnlyInNewTab.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\t\tvar showDocumentInNewWindow = ");

            
            #line 31 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                                      Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\t\tvar parentObjectOID = \'");

            
            #line 33 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                              Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\t\tvar tag = \'");

            
            #line 34 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                   Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n\t\t\tsendSimplePostRequest(\r\n\t\t\t\t\'/ObjectForm/AvailableCategoriesOIDs\'" +
",\r\n\t\t\t\t{ parentObjectOID : parentObjectOID, tag:tag, includeAbstractCategories: fal" +
"se },\r\n\t\t\t\t\"");

            
            #line 38 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
              Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Create);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                function (data) {\r\n                    if (data.result.leng" +
"th == 0) {\r\n                        ShowError(\"JalmeZo Web\", \"");

            
            #line 41 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
                                                Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.NoCategoriesAvalibleToCreate);

            
            #line default
            #line hidden
WriteLiteral("\");\r\n                        return;\r\n                    }\r\n                   " +
" else if (data.result.length == 1) {\r\n                        createNewObjectFo" +
"rm(onlyNewTab === true || showDocumentInNewWindow, parentObjectOID, tag, data.re" +
"sult[0], $self);\r\n                    }\r\n                    else {\r\n          " +
"          choiceCategory(data.result, function (categoryOID) {\r\n\t\t\t\t\t\tcreateNewO" +
"bjectForm(onlyNewTab === true || showDocumentInNewWindow, parentObjectOID, tag," +
" categoryOID, $self);\r\n\t\t\t\t\t});\r\n                    }\r\n\t\t\t\t}\r\n\t\t\t);\r\n\t\t}" +
");\r\n\r\n</script>\r\n");

        }
    }
}
