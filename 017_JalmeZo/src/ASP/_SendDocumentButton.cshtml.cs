#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "..\..\Views\_SendDocumentButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\_SendDocumentButton.cshtml"
    using JalmeZo.Web.EDI.Views;
    
    #line default
    #line hidden
    using System.Web.Security.AntiXss;
    using AntiXssEncoder = System.Web.Security.AntiXss.AntiXssEncoder;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_SendDocumentButton.cshtml")]
    public class _Views__SendDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views__SendDocumentButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\_SendDocumentButton.cshtml"
  
    string documentCode = "EDI-SendDocument";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 362), Tuple.Create("\"", 401)
            
            #line 8 "..\..\Views\_SendDocumentButton.cshtml"
, Tuple.Create(Tuple.Create("", 367), Tuple.Create<System.Object, System.Int32>(documentCode + "-group"
            
            #line default
            #line hidden
, 367), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 413), Tuple.Create("\"", 439)
            
            #line 9 "..\..\Views\_SendDocumentButton.cshtml"
 , Tuple.Create(Tuple.Create("", 418), Tuple.Create<System.Object, System.Int32>(documentCode
            
            #line default
            #line hidden
, 418), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 464), Tuple.Create("\"", 522)
            
            #line 9 "..\..\Views\_SendDocumentButton.cshtml"
                                                                              , Tuple.Create(Tuple.Create("", 472), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.ActionSendDocument
            
            #line default
            #line hidden
, 472), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 532), Tuple.Create("\"", 627)
            
            #line 10 "..\..\Views\_SendDocumentButton.cshtml"
, Tuple.Create(Tuple.Create("", 538), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDI.Content.images.Document_out_image.png")
            
            #line default
            #line hidden
, 538), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 628), Tuple.Create("\"", 684)
            
            #line 10 "..\..\Views\_SendDocumentButton.cshtml"
                                                                                                                                                                                 , Tuple.Create(Tuple.Create("", 634), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.ActionSendDocument
            
            #line default
            #line hidden
, 634), false)
);

WriteLiteral(" /><span>");

            
            #line 10 "..\..\Views\_SendDocumentButton.cshtml"
                                                                                                                                                                                                                  Write(JalmeZo.Web.EDI.Views.Resource.ActionSendDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(\"#");

            
            #line 15 "..\..\Views\_SendDocumentButton.cshtml"
   Write(documentCode);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 15 "..\..\Views\_SendDocumentButton.cshtml"
                                                              Write(documentCode + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 16 "..\..\Views\_SendDocumentButton.cshtml"
   Write(documentCode);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'EDI/GetDocumentSendPrerequisites\',\r\n\t\t\tdata: { \"documentId\": \'");

            
            #line 21 "..\..\Views\_SendDocumentButton.cshtml"
                            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\' },\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\tvar files = data.result.files;\r\n\t\t\t\t\tvar userIDs = data.result.userIDs;\r\n\t\t\t\t\tvar userNames = data.result.userNames;\r\n\t\t\t\t\tvar corrIDs = data.result.corrIDs;\r\n\t\t\t\t\tvar multiSideMode = data.result.multiSideMode;\r\n\t\t\t\t\tvar xmlBody = data.result.xmlBody;\r\n\t\t\t\t\tvar pdfBody = data.result.pdfBody;\r\n\t\t\t\t\tvar pdfName = data.result.pdfName;\r\n\r\n\t\t\t\t\t$.simpleAcceptDialog({\r\n\t\t\t\t\t\tTitle: \"");

            
            #line 33 "..\..\Views\_SendDocumentButton.cshtml"
                          Write(JalmeZo.Web.EDI.Views.Resource.SendDocumentFormTitle);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\t\t\t\turl: getBaseURL() + \'EDI/CreateDialogSendDocument\',\r\n\t\t\t\t\t\t\t\tdata: $.postify({ userIDs: userIDs, userNames: userNames }),\r\n\t\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t\t\t\t$checkBox.hide();\r\n\t\t\t\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\t\t\t\tvar selectedOIDs = [];\r\n\t\t\t\t\t\t\t$(\'#ul-checkboxes input:checkbox\').each(function () {\r\n\t\t\t\t\t\t\t\tif (this.checked)\r\n\t\t\t\t\t\t\t\t\tselectedOIDs.push($(this).val());\r\n\t\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\t\tif (selectedOIDs.length == 0) {\r\n\t\t\t\t\t\t\t\talert(\'");

            
            #line 61 "..\..\Views\_SendDocumentButton.cshtml"
                              Write(JalmeZo.Web.EDI.Views.Resource.SelectDigitalSignAuthor);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\tediSignDialogManager.createDialog(cancelCallBack);\r\n\t\t\t\t\t\t\tediSignDialogManager.signFiles(xmlBody, pdfBody);\r\n\r\n\t\t\t\t\t\t\tvar signButton = ediSignDialogManager.ediSignDialog.getElementsByClassName(\'SignCloseButton\')[0];\r\n\t\t\t\t\t\t\tsignButton.addEventListener(\'click\', (event) => {\r\n\t\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(true);\r\n\t\t\t\t\t\t\t\tvar signedXML = ediSignDialogManager.signedXML;\r\n\t\t\t\t\t\t\t\tvar signedPDF = ediSignDialogManager.signedPDF;\r\n\r\n\t\t\t\t\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tevent.stopPropagation();\r\n\t\t\t\t\t\t\t\tevent.stopImmediatePropagation()\r\n\t\t\t\t\t\t\t\tediSignDialog.dialog(\"close\");\r\n\r\n\t\t\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\t\t\turl: getBaseURL() + \'EDI/SendDocument\',\r\n\t\t\t\t\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\t\t\t\t\"documentId\": \'");

            
            #line 82 "..\..\Views\_SendDocumentButton.cshtml"
                                        Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\t\"files\": files,\r\n\t\t\t\t\t\t\t\t\t\t\"selectedOIDs\": selectedOIDs,\r\n\t\t\t\t\t\t\t\t\t\t\"corrIDs\": corrIDs,\r\n\t\t\t\t\t\t\t\t\t\t\"multiSideMode\": multiSideMode,\r\n\t\t\t\t\t\t\t\t\t\t\"xmlBody\": xmlBody,\r\n\t\t\t\t\t\t\t\t\t\t\"pdfBody\": pdfBody,\r\n\t\t\t\t\t\t\t\t\t\t\"pdfName\": pdfName,\r\n\t\t\t\t\t\t\t\t\t\t\"signedXML\": signedXML,\r\n\t\t\t\t\t\t\t\t\t\t\"signedPDF\": signedPDF\r\n\t\t\t\t\t\t\t\t\t}),\r\n\t\t\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\t\t\tif (!data.result) {\r\n\t\t\t\t\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\t\t\t\t\tShowError(\"");

            
            #line 100 "..\..\Views\_SendDocumentButton.cshtml"
                                  Write(JalmeZo.Web.EDI.Views.Resource.ActionSendDocument);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            
            #line 105 "..\..\Views\_SendDocumentButton.cshtml"
                                                Write(documentCode);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 105 "..\..\Views\_SendDocumentButton.cshtml"
                                                                                                                             Write(JalmeZo.Web.EDI.Views.Resource.SendDocumentSuccessText);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tShowException(\'");

            
            #line 113 "..\..\Views\_SendDocumentButton.cshtml"
               Write(JalmeZo.Web.EDI.Views.Resource.ActionSendDocument);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t");

WriteLiteral("\r\n\t});\r\n</script>");
        }
    }
}
#pragma warning restore 1591
