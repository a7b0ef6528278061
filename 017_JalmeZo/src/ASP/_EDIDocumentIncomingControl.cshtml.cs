namespace ASP
{
    #line hidden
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
    
    #line 1 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_EDIDocumentIncomingControl.cshtml")]
    public class _Views__EDIDocumentIncomingControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views__EDIDocumentIncomingControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
  
    JalmeZo.Web.EDI.Models.DocumentIncomingHelper helper = new JalmeZo.Web.EDI.Models.DocumentIncomingHelper(Model);

    string buttonApproveEditorControlId = "EDI-ApproveDocument";
    string buttonRejectEditorControlId = "EDI-RejectDocument";

    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"DocumentIncomingFormContainer\"");

WriteLiteral(">\r\n");

            
            #line 13 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
	 if (!helper.DocumentNotDeliveredEDI && string.IsNullOrEmpty(helper.FileNameReceipt))
	  {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 712), Tuple.Create("\"", 754)
, Tuple.Create(Tuple.Create("", 717), Tuple.Create<System.Object, System.Int32>(buttonApproveEditorControlId+"-group"
, 717), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 769), Tuple.Create("\"", 798)
, Tuple.Create(Tuple.Create("", 774), Tuple.Create<System.Object, System.Int32>(buttonApproveEditorControlId
, 774), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 823), Tuple.Create("\"", 878)
, Tuple.Create(Tuple.Create("", 831), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.ApproveDocument
, 831), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 891), Tuple.Create("\"", 982)
, Tuple.Create(Tuple.Create("", 897), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDI.Content.images.document_check.png")
, 897), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 983), Tuple.Create("\"", 1036)
, Tuple.Create(Tuple.Create("", 989), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.ApproveDocument
, 989), false)
);

WriteLiteral(" /><span>");

            
            #line 21 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                      Write(JalmeZo.Web.EDI.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1159), Tuple.Create("\"", 1200)
, Tuple.Create(Tuple.Create("", 1164), Tuple.Create<System.Object, System.Int32>(buttonRejectEditorControlId+"-group"
, 1164), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1215), Tuple.Create("\"", 1243)
, Tuple.Create(Tuple.Create("", 1220), Tuple.Create<System.Object, System.Int32>(buttonRejectEditorControlId
, 1220), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1268), Tuple.Create("\"", 1322)
, Tuple.Create(Tuple.Create("", 1276), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.RejectDocument
, 1276), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1335), Tuple.Create("\"", 1425)
, Tuple.Create(Tuple.Create("", 1341), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDI.Content.images.document_stop.png")
, 1341), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1426), Tuple.Create("\"", 1478)
, Tuple.Create(Tuple.Create("", 1432), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDI.Views.Resource.RejectDocument
, 1432), false)
);

WriteLiteral(" /><span>");

            
            #line 36 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                     Write(JalmeZo.Web.EDI.Views.Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

            
            #line 39 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
	    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t<table>\r\n\t\t\t<tr>\r\n\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 1640), Tuple.Create("\"", 1725)
, Tuple.Create(Tuple.Create("", 1646), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDI.Content.Images.ptah-document.png")
, 1646), false)
);

WriteLiteral(" width=\"48px\"");

WriteLiteral(" height=\"48px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;font-size: 15pt;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 47 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                    Write(JalmeZo.Web.EDI.Views.Resource.EDIDocumentInformationText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t<br />\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 49 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                        Write(JalmeZo.Web.EDI.Views.Resource.DocimentIncomingEDIPropertiesText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n\t</div>\r\n\t<br />\r\n");

            
            #line 54 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
	  if (!helper.DocumentNotDeliveredEDI)
	  {
		 JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.TemplateCodeFieldSettings, JalmeZo.Web.EDI.Views.Resource.TemplateCodeText);
		 JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.EDRPOUTemplateOwnerFieldSettings, JalmeZo.Web.EDI.Views.Resource.EDRPOUTemplateOwnerText);
		 JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.FileNameFieldSettings, JalmeZo.Web.EDI.Views.Resource.FileNameText);
		 JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, helper.FileNameReceiptFieldSettings, JalmeZo.Web.EDI.Views.Resource.FileNameReceiptText);
	  }
	  else
	  {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<br />\r\n");

WriteLiteral("\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;text-align: center;display: block;\"");

WriteLiteral(">");

            
            #line 65 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                            Write(JalmeZo.Web.EDI.Views.Resource.DocumentNotDeliveredEDIText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

            
            #line 66 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
	  }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

            
            #line 71 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
   Write(buttonApproveEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

            
            #line 71 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                                Write(buttonApproveEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("' });\r\n\t$(\"#");

            
            #line 72 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
   Write(buttonApproveEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'EDI/GetDocumentXMLAndKVTBody\',\r\n\t\t\tdata: { \"documentId\": \'");

            
            #line 77 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"accept\": true, \"rejectText\": null },\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (data.result) {\r\n\t\t\t\t\tvar xmlBody = data.result.xmlBody;\r\n\t\t\t\t\tvar kvtBody = data.result.kvtBody;\r\n\r\n\t\t\t\t\tediSignDialogManager.createDialog(null);\r\n\t\t\t\t\tediSignDialogManager.signFiles(xmlBody, kvtBody);\r\n\r\n\t\t\t\t\tvar signButton = ediSignDialogManager.ediSignDialog.getElementsByClassName(\'SignCloseButton\')[0];\r\n\t\t\t\t\tsignButton.addEventListener(\'click\', (event) => {\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\tvar signedXML = ediSignDialogManager.signedXML;\r\n\t\t\t\t\t\tvar signedKVT = ediSignDialogManager.signedPDF;\r\n\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\tevent.stopPropagation();\r\n\t\t\t\t\t\tevent.stopImmediatePropagation()\r\n\t\t\t\t\t\tediSignDialog.dialog(\"close\");\r\n\r\n\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\turl: getBaseURL() + \'EDI/ApproveDocument\',\r\n\t\t\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\t\t\"documentId\": \'");

            
            #line 105 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                          Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"',
								""kvtBody"": kvtBody,
								""signedXML"": signedXML,
								""signedKVT"": signedKVT
							}),
							success: function (data) {
								if (data.result) {
									$(""#");

            
            #line 112 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                  Write(helper.FileNameReceiptFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\").val(data.result);\r\n\t\t\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            
            #line 113 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                             Write(buttonApproveEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 113 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                                                    Write(JalmeZo.Web.EDI.Views.Resource.DocumentSuccessfullyApprovedText);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t\t\t$(\'#");

            
            #line 114 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                       Write(buttonApproveEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\")\r\n\t\t\t\t\t\t\t\t\t$(\'#");

            
            #line 115 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                       Write(buttonRejectEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\")\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

            
            #line 118 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                              Write(JalmeZo.Web.EDI.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t}, false);\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tShowException(\'");

            
            #line 124 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                          Write(JalmeZo.Web.EDI.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$(\"#");

            
            #line 129 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
   Write(buttonRejectEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

            
            #line 129 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                                 Write(buttonRejectEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("' });\r\n\t$(\"#");

            
            #line 130 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
   Write(buttonRejectEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDialog({\r\n\t\t\tTitle: \"");

            
            #line 133 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                 Write(JalmeZo.Web.EDI.Views.Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\turl: getBaseURL() + \'EDI/CreateDialogReject\',\r\n\t\t\t\t\tdata: $.postify({ documentOID: \'");

            
            #line 137 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                   Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\t$wizzardDialog.hideCloseButton(true);\r\n\r\n\t\t\t\tvar $textareaCtrl = $wizzardDialog.dialog.find(\'.rejection-comment textarea\');\r\n\t\t\t\tvar rejectionCommentText = $textareaCtrl.val();\r\n\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'EDI/GetDocumentXMLAndKVTBody\',\r\n\t\t\t\t\tdata: { \"documentId\": \'");

            
            #line 155 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
									Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"accept\": false, \"rejectText\": rejectionCommentText },\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\t\t\tvar xmlBody = data.result.xmlBody;\r\n\t\t\t\t\t\t\tvar kvtBody = data.result.kvtBody;\r\n\r\n\t\t\t\t\t\t\tediSignDialogManager.createDialog(cancelCallBack);\r\n\t\t\t\t\t\t\tediSignDialogManager.signFiles(xmlBody, kvtBody);\r\n\r\n\t\t\t\t\t\t\tvar signButton = ediSignDialogManager.ediSignDialog.getElementsByClassName(\'SignCloseButton\')[0];\r\n\t\t\t\t\t\t\tsignButton.addEventListener(\'click\', (event) => {\r\n\r\n\t\t\t\t\t\t\t\tvar signedXML = ediSignDialogManager.signedXML;\r\n\t\t\t\t\t\t\t\tvar signedKVT = ediSignDialogManager.signedPDF;\r\n\r\n\t\t\t\t\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tevent.stopPropagation();\r\n\t\t\t\t\t\t\t\tevent.stopImmediatePropagation()\r\n\t\t\t\t\t\t\t\tediSignDialog.dialog(\"close\");\r\n\r\n\t\t\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\t\t\turl: getBaseURL() + \'EDI/RejectDocument\',\r\n\t\t\t\t\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\t\t\t\t\"documentId\": \'");

            
            #line 185 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
												  Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"',
										""rejectionCommentText"": rejectionCommentText,
										""kvtBody"": kvtBody,
										""signedXML"": signedXML,
										""signedKVT"": signedKVT
									}),
									success: function (data) {
										if (data.result) {
											$(""#");

            
            #line 193 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                          Write(helper.FileNameReceiptFieldSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\").val(data.result);\r\n\t\t\t\t\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            
            #line 194 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                     Write(buttonRejectEditorControlId);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 194 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                                                                                                                            Write(JalmeZo.Web.EDI.Views.Resource.DocumentSuccessfullyRejectedText);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t\t\t\t\t$(\'#");

            
            #line 195 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                           Write(buttonApproveEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\")\r\n\t\t\t\t\t\t\t\t\t\t\t$(\'#");

            
            #line 196 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                           Write(buttonRejectEditorControlId+"-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\")\r\n\r\n\t\t\t\t\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\t\t\t\t\tShowError(\"");

            
            #line 201 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                                          Write(JalmeZo.Web.EDI.Views.Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\tShowException(\'");

            
            #line 208 "C:\GIT\JalmeZo\JalmeZo.Web.EDI\Views\_EDIDocumentIncomingControl.cshtml"
                              Write(JalmeZo.Web.EDI.Views.Resource.RejectDocument);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n</script>\r\n");
        }
    }
}
