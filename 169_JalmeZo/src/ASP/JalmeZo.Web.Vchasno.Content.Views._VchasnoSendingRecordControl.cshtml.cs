#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using JalmeZo.Web.Vchasno.Views;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoSendingRecordControl.cshtml")]
    public class _Views__VchasnoSendingRecordControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views__VchasnoSendingRecordControl_cshtml()
        {
        }
        public override void Execute()
        {
JalmeZo.Web.Vchasno.Models.SendingRecordControlHelper sendingRecordControlHelper = new JalmeZo.Web.Vchasno.Models.SendingRecordControlHelper(this.Model);

string addSignOid = "Vchasno-AddSignatureInRecord";
string rejectOid = "Vchasno-RejectDocument";


WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 505), Tuple.Create("\"", 552)
, Tuple.Create(Tuple.Create("", 510), Tuple.Create<System.Object, System.Int32>(addSignOid+"-group"
, 510), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 565), Tuple.Create("\"", 599)
, Tuple.Create(Tuple.Create("", 570), Tuple.Create<System.Object, System.Int32>(addSignOid
, 570), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");

            
            #line 10 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                       Write(sendingRecordControlHelper.ActionAddSignatureEnabled ? string.Empty : "disabled");

            
            #line default
            #line hidden
WriteLiteral(" title=\"");

            
            #line 10 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                                                             Write(Resource.AddSignatureText);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 779), Tuple.Create("\"", 868)
            
            #line 11 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
, Tuple.Create(Tuple.Create("", 785), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.lock_add.png")
, 785), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 869), Tuple.Create("\"", 927)
            
            #line 11 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
              , Tuple.Create(Tuple.Create("", 875), Tuple.Create<System.Object, System.Int32>(Resource.AddSignatureText
, 875), false)
);

WriteLiteral(" /><span>");

            
            #line 11 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                                                                          Write(Resource.AddSignatureText);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t</button>\r\n\t</div>\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1049), Tuple.Create("\"", 1090)
, Tuple.Create(Tuple.Create("", 1054), Tuple.Create<System.Object, System.Int32>(rejectOid+"-group"
, 1054), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1103), Tuple.Create("\"", 1131)
, Tuple.Create(Tuple.Create("", 1108), Tuple.Create<System.Object, System.Int32>(rejectOid
, 1108), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");

            
            #line 15 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                      Write(sendingRecordControlHelper.ActionRejectEnabled ? string.Empty : "disabled");

            
            #line default
            #line hidden
WriteLiteral(" title=\"");

            
            #line 15 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                                                    Write(Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1303), Tuple.Create("\"", 1397)
            
            #line 16 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
, Tuple.Create(Tuple.Create("", 1309), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.document_stop.png")
, 1309), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1398), Tuple.Create("\"", 1454)
            
            #line 16 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                ,       Tuple.Create(Tuple.Create("", 1404), Tuple.Create<System.Object, System.Int32>(Resource.RejectDocument
, 1404), false)
);

WriteLiteral(" /><span>");

            
            #line 16 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                                                                            Write(Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t</button>\r\n\t</div>\r\n");

            
            #line 20 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.IsMultilateralSettings, Resource.IsMultilateralText);

            
            #line default
            #line hidden
            
            #line 21 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.EDRPOUSettings, Resource.EDRPOUText);

            
            #line default
            #line hidden
            
            #line 22 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.MailSettings, Resource.MailText);

            
            #line default
            #line hidden
            
            #line 23 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.IDDocSettings, Resource.IDDocText);

            
            #line default
            #line hidden
            
            #line 24 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.SendedSettings, Resource.SendedText);

            
            #line default
            #line hidden
            
            #line 25 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.DeliveredSettings, Resource.DeliveredText);

            
            #line default
            #line hidden
            
            #line 26 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.ApprovedSettings, Resource.ApprovedText);

            
            #line default
            #line hidden
            
            #line 27 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.RejectedSettings, Resource.RejectedText);

            
            #line default
            #line hidden
            
            #line 28 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.StatusSettings, Resource.StatusText);

            
            #line default
            #line hidden
            
            #line 29 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, sendingRecordControlHelper.ErrorSettings, Resource.ErrorText);

            
            #line default
            #line hidden

var fileID = sendingRecordControlHelper.FileToSend;

WriteLiteral("\r\n\r\n");

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

            
            #line 33 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
       Write(addSignOid);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 33 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                          Write(addSignOid);

            
            #line default
            #line hidden
WriteLiteral("-group\' });\r\n\t$(\"#");

            
            #line 34 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
       Write(addSignOid);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar usedSignatureIDs = \'\';\r" +
"\n\r\n\t\t$.simpleAcceptDialog({\r\n\t\t\tTitle: \"");

            
            #line 39 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
          Write(Resource.ChoiceDigitalSignaturesText);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax" +
"({\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/CreateD" +
"ialogSelectionDigitalSignatureAndStampForSend\',\r\n\t\t\t\t\tdata: $.postify({\"" +
"fileID\": \'");

            
            #line 43 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                    Write(fileID);

            
            #line default
            #line hidden
WriteLiteral("\', \"usedSignatureIDs\": usedSignatureIDs}),\r\n\t\t\t\t\tsuccess: function (data" +
") {\r\n\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\tcompliteCallBack()" +
";\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToA" +
"ll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizzardDialog.showApplayT" +
"oAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, " +
"compliteCallBack) {\r\n\t\t\t\tvar $selectSign = $wizzardDialog.dialog.find(\'.sign" +
"s-controls select\');\r\n\t\t\t\tvar $selectStamp = $wizzardDialog.dialog.find(\'.s" +
"tamp-controls select\');\r\n\r\n\t\t\t\tvar signOID = $selectSign.children(\"option:s" +
"elected\").val();\r\n\t\t\t\tvar stampOID = $selectStamp.children(\"option:selected" +
"\").val();\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL(" +
") + \'Vchasno/AddSignaturesFromRecord\',\r\n\t\t\t\t\tdata: $.postify({ \"recordId\": \'");

            
            #line 64 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                              Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"signID\": signOID, \"stampID\": stampOID}),\r\n\t\t\t\t\tsuccess: function (data" +
") {\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            
            #line 67 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                  Write(addSignOid);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 67 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                              Write(Resource.AddSignatureSuccessText);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {" +
"\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError(" +
"\"");

            
            #line 72 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                              Write(Resource.AddSignatureText);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r" +
"\n\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t" +
"});\r\n\t});\r\n\r\n\t$(\"#");

            
            #line 82 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
       Write(rejectOid);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 82 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                        Write(rejectOid);

            
            #line default
            #line hidden
WriteLiteral("-group\' });\r\n\t$(\"#");

            
            #line 83 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
       Write(rejectOid);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptD" +
"ialog({\r\n\t\t\tTitle: \"");

            
            #line 86 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
          Write(Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax" +
"({\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/CreateD" +
"ialogReject\',\r\n\t\t\t\t\tdata: $.postify({ documentOID: \'");

            
            #line 89 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                          Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPage" +
"Data(data);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tva" +
"r $checkBox = $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide" +
"();\r\n\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: fu" +
"nction ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\t$wizzardDia" +
"log.hideCloseButton(true);\r\n\r\n\t\t\t\tvar $textareaCtrl = $wizzardDialog.dialog.f" +
"ind(\'.rejection-comment textarea\');\r\n\t\t\t\tvar rejectionCommentText = $textare" +
"aCtrl.val();\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBase" +
"URL() + \'Vchasno/RejectFromRecord\',\r\n\t\t\t\t\tdata: $.postify({\"recordId\": \'");

            
            #line 111 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                           Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"rejectionCommentText\": rejectionCommentText}),\r\n\t\t\t\t\tsuccess: functi" +
"on (data) {\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\r" +
"\n\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            
            #line 115 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                  Write(rejectOid);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 115 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                                                                         Write(Resource.RejectDocumentDone);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {" +
"\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError(" +
"\"");

            
            #line 120 "..\..\Modules\Fact\JalmeZo.Web.Vchasno\Views\_VchasnoSendingRecordControl.cshtml"
                              Write(Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r" +
"\n\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t" +
"});\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
