#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature;
    
    #line default
    #line hidden
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line 2 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_ExtractSignatureContainerButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__ExtractSignatureContainerButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_DigitalSignature_Buttons__ExtractSignatureContainerButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
  
    string id = Model.ObjectOID + "-button-extract-digital-signature";

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n<button");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
WriteAttribute("id", Tuple.Create(" id=\"", 302), Tuple.Create("\"", 332)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
, Tuple.Create(Tuple.Create("", 307), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 307), false)
);
            WriteLiteral(" class=\"btn btn-default\"");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                                           WriteAttribute("title", Tuple.Create(" title=\"", 357), Tuple.Create("\"", 443)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
, Tuple.Create(Tuple.Create("", 365), Tuple.Create<System.Object, System.Int32>(Resource.ExtractSignature
            
            #line default
            #line hidden
, 365), false)
);
            WriteLiteral(">\r\n\t<img");
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
WriteAttribute("src", Tuple.Create(" src=\"", 452), Tuple.Create("\"", 554)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
  , Tuple.Create(Tuple.Create("", 458), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.DigitalSignature.Content.Images.lock_extract.png")
            
            #line default
            #line hidden
, 458), false)
);
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                                                                                                                                                 WriteAttribute("alt", Tuple.Create(" alt=\"", 555), Tuple.Create("\"", 639)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                 , Tuple.Create(Tuple.Create("", 561), Tuple.Create<System.Object, System.Int32>(Resource.ExtractSignature
            
            #line default
            #line hidden
, 561), false)
);
            WriteLiteral(" />\r\n</button>\r\n\r\n<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");
            
            #line 17 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t\t$(\"#");
            
            #line 19 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar objectOIDs = ");
            
            #line 22 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                       Write(Model.SelectesOIDs);
            
            #line default
            #line hidden
            WriteLiteral(";\r\n\t\t\tif (objectOIDs == null || objectOIDs.length == 0)\r\n\t\t\t\treturn;\r\n\r\n\t" +
"\t\t$.simpleAcceptDialog({\r\n\t\t\t\tTitle: \"");
            
            #line 26 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                 Write(Resource.SaveDigitalSignedFileToDiskCaption);
            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\r\n\t\t\t\t\t$.ajax({" +
"\r\n\t\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\t\turl: getBaseURL() + \'DigitalSignature/CreateDialogE" +
"xtractSignature\',\r\n\t\t\t\t\t\tdata: $.postify({ }),\r\n\t\t\t\t\t\tsuccess: function (data)" +
" {\r\n\r\n\t\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t" +
"\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToAll.find(\'input" +
"\');\r\n\t\t\t\t\t$checkBox.hide();\r\n\t\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t\t},\r\n" +
"\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\r\n\t\t\t\t\t$wizza" +
"rdDialog.hideCloseButton(true);\r\n\r\n\t\t\t\t\tvar $inputCtrl = $wizzardDialog.dialog.find(\'.checkbox" +
"-controls input\');\r\n\t\t\t\t\tvar singlePack = $inputCtrl.is(\":checked\");\r\n\r\n\t\t\t\t\t$.ajax(" +
"{\r\n\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\turl: getBaseURL() + \'digitalSignature/prepareExtractSigna" +
"ture\',\r\n\t\t\t\t\t\tdataType: \"json\",\r\n\t\t\t\t\t\tdata: $.postify({ objectOIDs: ");
            
            #line 44 "..\..\Views\DigitalSignature\Buttons\_ExtractSignatureContainerButton.cshtml"
                                                    Write(Model.SelectesOIDs);
            
            #line default
            #line hidden
            WriteLiteral(", singlePack: singlePack }),\r\n\t\t\t\t\t\tsuccess: function (data, textStatus) {\r\n\r\n" +
"\t\t\t\t\t\t\twindow.open(getBaseURL() + \'digitalSignature/extractSignature/\' + data.result, \'_parent\');\r\n\r\n" +
"\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\t});\r\n\r\n" +
"</script>\r\n");
        }
    }
}
#pragma warning restore 1591
