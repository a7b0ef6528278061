using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.Mvc;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ExternalModules.Vchasno;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using System.Web.Mvc.Html;
using JalmeZo.Web;
using JalmeZo.Web.Models;
using JalmeZo.Web.Vchasno;
using JalmeZo.Web.Vchasno.Models;

namespace ASP {
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoDocumentIncomingControl.cshtml")]
public class _Views__VchasnoDocumentIncomingControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
    public _Views__VchasnoDocumentIncomingControl_cshtml() {
    }
    public override void Execute() {



WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"DocumentIncomingFormContainer\"");

WriteLiteral(">\r\n");



JalmeZo.Web.Vchasno.Models.DocumentIncomingHelper script = new JalmeZo.Web.Vchasno.Models.DocumentIncomingHelper(Model);
string fileID = script.FileID;

string approveButtonID = "Vchasno-ApproveDocument";
string rejectButtonID = "Vchasno-RejectDocument";
string refreshButtonID = "Vchasno-RefreshDocumentStatus";
string addSignButtonID = "Vchasno-AddSignatureInDocument";
bool showApproveButton = false;
bool showRejectButton = false;
bool showRefreshButton = true;
bool showAddButton = false;

string statusText = string.Empty;
if (script.DocumentNotDeliveredVchasno)
	statusText = JalmeZo.Web.Vchasno.Views.Resource.DocumentNotDeliveredVchasnoText;
else
{
	switch (script.StatusVchasno)
	{
		case "7002":
		case "7004":
		case "7007":
			if (script.TimeSendingDigitalSignature != DateTime.MinValue)
			{
				showAddButton = true;
				statusText = String.Format(JalmeZo.Web.Vchasno.Views.Resource.DigitalSignaturesSendedText, script.TimeSendingDigitalSignature, script.EmployeeWhoSentDigitalSignature);
			}
			else
			{
				showApproveButton = true;
				showRejectButton = true;
				statusText = JalmeZo.Web.Vchasno.Views.Resource.AwaitingYourSignatureText;
			}
			break;

		case "7006":
			if (script.TimeSendingDigitalSignature == DateTime.MinValue)
				showApproveButton = true;
			else
				showAddButton = true;

			if (script.TimeDocumentRejection != DateTime.MinValue)
				statusText = String.Format(JalmeZo.Web.Vchasno.Views.Resource.DocumentRejectedUserText, script.TimeDocumentRejection, script.EmployeeWhoRejectedDocument, script.RejectionText);
			else
				statusText = JalmeZo.Web.Vchasno.Views.Resource.DocumentRejectedInVchasno;
			break;

		case "7008":
			showAddButton = true;
			statusText = JalmeZo.Web.Vchasno.Views.Resource.AllSignaturesArePresent;
			break;

		case "7010":
			if (script.TimeSendingDigitalSignature != DateTime.MinValue)
			{
				showAddButton = true;
				statusText = String.Format(JalmeZo.Web.Vchasno.Views.Resource.WaitingForSignaturesOfOtherContragents, script.TimeSendingDigitalSignature, script.EmployeeWhoSentDigitalSignature);
			}
			else
			{
				showApproveButton = true;
				showRejectButton = true;
				statusText = JalmeZo.Web.Vchasno.Views.Resource.AwaitingYourSignatureText;
			}
			break;

		case "7003":
			if (script.TimeSendingDigitalSignature != DateTime.MinValue)
			{
				showAddButton = true;
				statusText = String.Format(JalmeZo.Web.Vchasno.Views.Resource.DocumentNotSignedOwnerAndExistYourSignText, script.TimeSendingDigitalSignature, script.EmployeeWhoSentDigitalSignature);
			}
			else
				statusText = JalmeZo.Web.Vchasno.Views.Resource.DocumentNotSignedOwnerText;
			break;

		default:
			statusText = String.Format(JalmeZo.Web.Vchasno.Views.Resource.ContactAdminForInfoText, script.StatusVchasno);
			break;
	}
}


WriteLiteral("\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteLiteral(" id=\"");


            Write(approveButtonID + "-group");


WriteLiteral("\"");

WriteLiteral(">\r\n\t\t\t<button");

WriteLiteral(" id=\"");


                Write(approveButtonID);


WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");


                                                                   Write((showApproveButton) ? string.Empty : "disabled");


WriteLiteral(" title=\"");


                                                                                                                     Write(JalmeZo.Web.Vchasno.Views.Resource.ApproveDocument);


WriteLiteral("\">\r\n\t\t\t\t<img");

WriteLiteral(" src=\"");


              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.document_check.png"));


WriteLiteral("\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 4498), Tuple.Create("\"", 4555)
, Tuple.Create(Tuple.Create("", 4504), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.ApproveDocument
, 4504), false)
);

WriteLiteral(" /><span>");


                         Write(JalmeZo.Web.Vchasno.Views.Resource.ApproveDocument);


WriteLiteral("</span>\r\n\t\t\t</button>\r\n\t\t</div>\r\n");


WriteLiteral("\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteLiteral(" id=\"");


            Write(rejectButtonID + "-group");


WriteLiteral("\"");

WriteLiteral(">\r\n\t\t\t<button");

WriteLiteral(" id=\"");


                Write(rejectButtonID);


WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");


                                                                  Write((showRejectButton) ? string.Empty : "disabled");


WriteLiteral(" title=\"");


                                                                                                                    Write(JalmeZo.Web.Vchasno.Views.Resource.RejectDocument);


WriteLiteral("\">\r\n\t\t\t\t<img");

WriteLiteral(" src=\"");


              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.document_stop.png"));


WriteLiteral("\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 5002), Tuple.Create("\"", 5058)
, Tuple.Create(Tuple.Create("", 5008), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.RejectDocument
, 5008), false)
);

WriteLiteral(" /><span>");


                         Write(JalmeZo.Web.Vchasno.Views.Resource.RejectDocument);


WriteLiteral("</span>\r\n\t\t\t</button>\r\n\t\t</div>\r\n");


WriteLiteral("\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteLiteral(" id=\"");


            Write(refreshButtonID + "-group");


WriteLiteral("\"");

WriteLiteral(">\r\n\t\t\t<button");

WriteLiteral(" id=\"");


                Write(refreshButtonID);


WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");


                                                                     Write((showRefreshButton) ? string.Empty : "disabled");


WriteLiteral(" title=\"");


                                                                                                                          Write(JalmeZo.Web.Vchasno.Views.Resource.RefreshStatusDocument);


WriteLiteral("\">\r\n\t\t\t\t<img");

WriteLiteral(" src=\"");


              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.document_refresh.png"));


WriteLiteral("\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 5529), Tuple.Create("\"", 5592)
, Tuple.Create(Tuple.Create("", 5535), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.RefreshStatusDocument
, 5535), false)
);

WriteLiteral(" /><span>");


                         Write(JalmeZo.Web.Vchasno.Views.Resource.RefreshStatusDocument);


WriteLiteral("</span>\r\n\t\t\t</button>\r\n\t\t</div>\r\n");


WriteLiteral("\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteLiteral(" id=\"");


            Write(addSignButtonID + "-group");


WriteLiteral("\"");

WriteLiteral(">\r\n\t\t\t<button");

WriteLiteral(" id=\"");


                Write(addSignButtonID);


WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");


                                                                   Write((showAddButton) ? string.Empty : "disabled");


WriteLiteral(" title=\"");


                                                                                                                    Write(JalmeZo.Web.Vchasno.Views.Resource.AddSignatureText);


WriteLiteral("\">\r\n\t\t\t\t<img");

WriteLiteral(" src=\"");


              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.lock_add.png"));


WriteLiteral("\"");

WriteAttribute("alt", Tuple.Create(" alt=\"", 6057), Tuple.Create("\"", 6115)
, Tuple.Create(Tuple.Create("", 6063), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.AddSignatureText
, 6063), false)
);

WriteLiteral(" /><span>");


                         Write(JalmeZo.Web.Vchasno.Views.Resource.AddSignatureText);


WriteLiteral("</span>\r\n\t\t\t</button>\r\n\t\t</div>\r\n");


WriteLiteral("\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t<table>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td><img");

WriteLiteral(" src=\"");


                      Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.information.png"));


WriteLiteral("\"");

WriteLiteral(" width=\"48px\"");

WriteLiteral(" height=\"48px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 10pt;\"");

WriteLiteral(">");


                                                        Write(statusText);


WriteLiteral("</label>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t</table>\r\n\t\t</div>\r\n");


WriteLiteral("\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");


    Write(refreshButtonID);


WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                               Write(refreshButtonID + "-group");


WriteLiteral("\' });\r\n\t$(\"#");


    Write(refreshButtonID);


WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t" +
"\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'Vchasno/RefreshDocumentStatus\',\r\n\t\t\tdat" +
"a: $.postify({ \"documentId\": \'");


                                                                                Write(Model.ObjectOID);


WriteLiteral("\'}),\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (data.result) {\r\n\t\t\t\t\tif (data" +
".result === \"notChanged\")\r\n\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");


                                                                                   Write(refreshButtonID);


WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");


                                                                                                                                                                                                Write(JalmeZo.Web.Vchasno.Views.Resource.StatusNotChangedText);


WriteLiteral("\", true);\r\n\t\t\t\t\telse {\r\n\t\t\t\t\t\tvar stateUrl = \'ObjectBrowser/Show/\' + \'");


                                                                                                                                                                                                            Write(Model.ObjectOID);


WriteLiteral("\';\r\n\t\t\t\t\t\twindow.open(getBaseURL() + stateUrl, \'_parent\');\r\n\t\t\t\t\t}\r\n\t\t\t" +
"\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tShowException(\'");


                                                                  Write(JalmeZo.Web.Vchasno.Views.Resource.RefreshStatusDocument);


WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$" +
"(\"#");


      Write(rejectButtonID);


WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                             Write(rejectButtonID + "-group");


WriteLiteral("\' });\r\n\t$(\"#");


    Write(rejectButtonID);


WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDialog" +
"({\r\n\t\t\tTitle: \"");


         Write(JalmeZo.Web.Vchasno.Views.Resource.RejectDocument);


WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax" +
"({\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/CreateDialogR" +
"eject\',\r\n\t\t\t\t\tdata: $.postify({ documentOID: \'");


                                                                   Write(Model.ObjectOID);


WriteLiteral("\' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(d" +
"ata);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox " +
"= $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizzardDial" +
"og.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog, cancelCallBac" +
"k, compliteCallBack) {\r\n\t\t\t\t$wizzardDialog.hideCloseButton(true);\r\n\r\n\t\t\t\tvar $textar" +
"eaCtrl = $wizzardDialog.dialog.find(\'.rejection-comment textarea\');\r\n\t\t\t\tvar rejectionCom" +
"mentText = $textareaCtrl.val();\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl" +
": getBaseURL() + \'Vchasno/RejectDocument\',\r\n\t\t\t\t\tdata: $.postify({\"documentId\": \'");


                                                                                                                                                                                                                Write(Model.ObjectOID);


WriteLiteral("\', \"rejectionCommentText\": rejectionCommentText}),\r\n\t\t\t\t\tsuccess: function (da" +
"ta) {\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\r\n\t\t\t\t\t\t\tvar sta" +
"teUrl = \'ObjectBrowser/Show/\' + \'");


                                                                   Write(Model.ObjectOID);


WriteLiteral("\';\r\n\t\t\t\t\t\t\twindow.open(getBaseURL() + stateUrl, \'_parent\');\r\n\t\t\t\t\t\t}\r\n" +
"\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError" +
"(\"");


               Write(JalmeZo.Web.Vchasno.Views.Resource.RejectDocument);


WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t" +
"\t\t\treturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$(\"#");


      Write(approveButtonID);


WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                                Write(approveButtonID + "-group");


WriteLiteral("\' });\r\n\t$(\"#");


    Write(approveButtonID);


WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDialo" +
"g({\r\n\t\t\tTitle: \"");


         Write(JalmeZo.Web.Vchasno.Views.Resource.ApproveDocument);


WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax(" +
"{\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/CreateDialogSelectionDi" +
"gitalSignatureAndStamp\',\r\n\t\t\t\t\tdata: $.postify({\"documentID\": \'");


                                                                                     Write(Model.ObjectOID);


WriteLiteral("\'}),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(d" +
"ata);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox " +
"= $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizzardDial" +
"og.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog, cancelCallBac" +
"k, compliteCallBack) {\r\n\t\t\t\t$wizzardDialog.hideCloseButton(true);\r\n\r\n\t\t\t\tvar $selectS" +
"ign = $wizzardDialog.dialog.find(\'.signs-controls select\');\r\n\t\t\t\tvar $selectStamp = $wi" +
"zzardDialog.dialog.find(\'.stamp-controls select\');\r\n\r\n\t\t\t\tvar signOID = $selectSign.val" +
"();\r\n\t\t\t\tvar stampOID = $selectStamp.val();\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\"," +
"\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/ApproveDocument\',\r\n\t\t\t\t\tdata: $.postify({ \"do" +
"cumentId\": \'");


                                                                                                                                                                            Write(Model.ObjectOID);


WriteLiteral("\', \"signID\": signOID, \"stampID\": stampOID}),\r\n\t\t\t\t\tsuccess: function (data) {\r" +
"\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\r\n\t\t\t\t\t\t\tvar stateUrl = \'O" +
"bjectBrowser/Show/\' + \'");


                                                                   Write(Model.ObjectOID);


WriteLiteral("\';\r\n\t\t\t\t\t\t\twindow.open(getBaseURL() + stateUrl, \'_parent\');\r\n\t\t\t\t\t\t}\r\n" +
"\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError" +
"(\"");


               Write(JalmeZo.Web.Vchasno.Views.Resource.ApproveDocument);


WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t" +
"\t\t\treturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$(\"#");


      Write(addSignButtonID);


WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


                                              Write(addSignButtonID + "-group");


WriteLiteral("\' });\r\n\t$(\"#");


    Write(addSignButtonID);


WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar usedSignatureIDs " +
"= \'\';\r\n\r\n\t\t$.simpleAcceptDialog({\r\n\t\t\tTitle: \"");


         Write(JalmeZo.Web.Vchasno.Views.Resource.ChoiceDigitalSignaturesText);


WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax({" +
"\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/CreateDialogSelectionDi" +
"gitalSignatureAndStampForSend\',\r\n\t\t\t\t\tdata: $.postify({\"fileID\": \'");


                                                                               Write(fileID);


WriteLiteral("\', \"usedSignatureIDs\": usedSignatureIDs}),\r\n\t\t\t\t\tsuccess: function (data) {" +
"\r\n\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t" +
"}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t" +
"\t$checkBox.hide();\r\n\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage:" +
" function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\tvar $selectSign = $wiz" +
"zardDialog.dialog.find(\'.signs-controls select\');\r\n\t\t\t\tvar $selectStamp = $wizzardDialog" +
".dialog.find(\'.stamp-controls select\');\r\n\r\n\t\t\t\tvar signOID = $selectSign.children(\"opti" +
"on:selected\").val();\r\n\t\t\t\tvar stampOID = $selectStamp.children(\"option:selected\").val();" +
"\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'Vchasno/AddSignat" +
"uresFromDocument\',\r\n\t\t\t\t\tdata: $.postify({ \"documentId\": \'");


                                                                                                                                                                            Write(Model.ObjectOID);


WriteLiteral("\', \"signID\": signOID, \"stampID\": stampOID}),\r\n\t\t\t\t\tsuccess: function (data) {" +
"\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");


                                                                Write(addSignButtonID);


WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");


                                                                                                                                                                           Write(JalmeZo.Web.Vchasno.Views.Resource.AddSignatureSuccessText);


WriteLiteral("\", true);\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t$wizz" +
"ardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\tShowError(\"");


                   Write(JalmeZo.Web.Vchasno.Views.Resource.AddSignatureText);


WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\tr" +
"eturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n</script>\r\n");


}
}
}
