namespace ASP
{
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
    using System.Web.WebPages;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line 2 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    using System.Windows.Forms;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_DeleteButton.cshtml")]
    public class _Views_MessagingFolder_Buttons__DeleteButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_MessagingFolder_Buttons__DeleteButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
  
	string deleteGroupID = (string.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID)+ "-buttonDelete";

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 517), Tuple.Create("\"", 547)
            
            #line 5 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
               , Tuple.Create(Tuple.Create("", 522), Tuple.Create<System.Object, System.Int32>(deleteGroupID + "-group"
            
            #line default
            #line hidden
, 522), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 560), Tuple.Create("\"", 577)
            
            #line 6 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
, Tuple.Create(Tuple.Create("", 565), Tuple.Create<System.Object, System.Int32>(deleteGroupID
            
            #line default
            #line hidden
, 565), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 602), Tuple.Create("\"", 626)
            
            #line 6 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                            , Tuple.Create(Tuple.Create("", 610), Tuple.Create<System.Object, System.Int32>(@Resource.Delete
            
            #line default
            #line hidden
, 610), false)
);

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 637), Tuple.Create("\"", 732)
            
            #line 7 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
             , Tuple.Create(Tuple.Create("", 643), Tuple.Create<System.Object, System.Int32>(@Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png")
            
            #line default
            #line hidden
, 643), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 733), Tuple.Create("\"", 755)
            
            #line 7 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                                                                                        , Tuple.Create(Tuple.Create("", 739), Tuple.Create<System.Object, System.Int32>(@Resource.Delete
            
            #line default
            #line hidden
, 739), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t");

            
            #line 8 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
       Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</button>\r\n\t</div>\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\t$(function () {\n\n\t\t\t$(\"#");

            
            #line 11 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
         Write(deleteGroupID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 11 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                                           Write(deleteGroupID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t\t$(\"#");

            
            #line 12 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
         Write(deleteGroupID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\t\tevent.preventDefault();\n\r\n\t\t\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContainer: $(\"#");

            
            #line 15 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                                                 Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\t\t\t\tvar selectedItemsArray = objectContainerAccessor.getSelectedOIDs();\n\t\t\t" +
"\tif (selectedItemsArray.length == 0) {\n\t\t\t\t\treturn;\n\t\t\t\t}\n\n\t\t\t\tvar modelInJS" +
" = objectContainerAccessor.getModelInJS();\n\n\t\t\t\tdeleteObjectDialogAndSendReports(\'");

            
            #line 21 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                          Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 21 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                          Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\', modelInJS.SearchInSubObjects, selectedItemsArray, function (data) {\n\t\t\t\t\tif(d" +
"ata && data.result) {\n\t\t\t\t\t\t(");

            
            #line 23 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
             Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length = 0; // обнуляем массив\n\n\t\t\t\t\t\tUncheckMainCheckBox(\'");

            
            #line 25 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 25 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                            Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\');\n\n\t\t\t\t\t\tReloadGrid2(\'");

            
            #line 27 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                   Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 27 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                      Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 27 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                                               Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 27 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                                                                                                           Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t\t\t\t} else {\n\t\t\t\t\t\tShowException(\'delete failed\', data.errorMessage, data.e" +
"xception);\n\t\t\t\t\t}\n\t\t\t\t},\n\t\t\t\tfunction (){\n\t\t\t\t\tShowGridReloader($(\'#");

            
            #line 32 "..\..\Views\MessagingFolder\Buttons\_DeleteButton.cshtml"
                           Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\'));\n\t\t\t\t});\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
