#pragma warning disable 1591

#region Related components
using System;

using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

#endregion

namespace ASP
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoSendDocumentButton.cshtml")]
    public class _Views__VchasnoSendDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views__VchasnoSendDocumentButton_cshtml()
        {
        }
        public override void Execute()
        {
            string buttonName = "Vchasno-SendDocument";
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create<System.String, System.Int32>(" id=\"", 366), Tuple.Create<System.String, System.Int32>("\"", 405)

, Tuple.Create(Tuple.Create<System.String, System.Int32>("", 371), Tuple.Create<System.Object, System.Int32>(buttonName + "-group", 371), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create<System.String, System.Int32>(" id=\"", 417), Tuple.Create<System.String, System.Int32>("\"", 443)
, Tuple.Create(Tuple.Create<System.String, System.Int32>("", 422), Tuple.Create<System.Object, System.Int32>(buttonName, 422), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create<System.String, System.Int32>(" title=\"", 468), Tuple.Create<System.String, System.Int32>("\"", 530)
, Tuple.Create(Tuple.Create<System.String, System.Int32>("", 476), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument, 476), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create<System.String, System.Int32>(" src=\"", 540), Tuple.Create<System.String, System.Int32>("\"", 633)

, Tuple.Create(Tuple.Create<System.String, System.Int32>("", 546), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.document_out.png"), 546), false)
);

WriteAttribute("alt", Tuple.Create<System.String, System.Int32>(" alt=\"", 634), Tuple.Create<System.String, System.Int32>("\"", 694)
, Tuple.Create(Tuple.Create<System.String, System.Int32>("", 640), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument, 640), false)
);

WriteLiteral(" /><span>");

#line 13 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(\"#");

#line 19 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
Write(buttonName);

#line default
#line hidden

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 19 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
                                                                       Write(buttonName + "-group");

#line default
#line hidden

WriteLiteral("\' });\r\n\t$(\"#");

#line 20 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
Write(buttonName);

#line default
#line hidden

WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseURL() + \'Vchasno/GetDocumentSendPrerequisites\',\r\n\t\t\tdata: { \"documentId\": \'");

#line 24 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
                                    Write(Model.ObjectOID);

#line default
#line hidden

WriteLiteral(@"' },
			success: function (data) {
				if (data.result) {
					var isMultiside = data.result.isMultiside;
					var documentCategoryID = data.result.documentCategoryID;
					var attachmentsIDs = data.result.attachmentsIDs;
					var attachmentsNames = data.result.attachmentsNames;

					if (isMultiside) {
						$.simpleAcceptDialog({
							Title: """);

#line 34 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
							   Write(JalmeZo.Web.Vchasno.Views.Resource.SendDocumentFormTitle);

#line default
#line hidden

WriteLiteral(@""",
							ShowPage: function ($wizzardDialog, compliteCallBack) {

								$.ajax({
									type: ""post"",
									url: getBaseURL() + 'Vchasno/CreateDialogMultisideSendDocument',
									data: $.postify({ attachmentsIDs: attachmentsIDs, attachmentsNames: attachmentsNames, documentCategoryID: documentCategoryID }),
									success: function (data) {
										$wizzardDialog.setPageData(data);
										compliteCallBack();
									}
								});

								var $checkBox = $wizzardDialog.ApplayToAll.find('input');
								$checkBox.hide();
								$wizzardDialog.showApplayToAll(true);
							},
							SavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {
								var fileID = $(""#selFileID"").val();
								var categoryID = $(""#selCategoryID"").val();

								if (fileID == null) {
									alert('");
#line 60 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
									 Write(JalmeZo.Web.Vchasno.Views.Resource.YouMustSelectFileText);

#line default
#line hidden

WriteLiteral(@"');
									cancelCallBack();
									return;
								}

								$wizzardDialog.hideCloseButton(true);

								$.ajax({
									type: ""POST"",
									url: getBaseURL() + 'Vchasno/SendMultilateralDocument',
									data: $.postify({
										""documentId"": '");
#line 70 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
												   Write(Model.ObjectOID);

#line default
#line hidden

WriteLiteral(@"',
										""fileID"": fileID,
										""categoryID"": categoryID
									}),
									success: function (data) {
										if (!data.result) {
											$wizzardDialog.hideCloseButton(false);
											ShowError(""");
#line 78 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
												  Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\t\t\t\treturn;\r\n" +
"\t\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");
#line 83 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																Write(buttonName);

#line default
#line hidden

WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");
#line 83 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																								Write(JalmeZo.Web.Vchasno.Views.Resource.SendDoneText);

#line default
#line hidden

WriteLiteral(@""", true);
										compliteCallBack();
									}
								});
							}
						});
					}
					else {
						$.simpleAcceptDialog({
							Title: """);
#line 90 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
							   Write(JalmeZo.Web.Vchasno.Views.Resource.SendDocumentFormTitle);

#line default
#line hidden

WriteLiteral(@""",
							ShowPage: function ($wizzardDialog, compliteCallBack) {

								$.ajax({
									type: ""post"",
									url: getBaseURL() + 'Vchasno/CreateDialogSendDocument',
									data: $.postify({ attachmentsIDs: attachmentsIDs, attachmentsNames: attachmentsNames, documentCategoryID: documentCategoryID }),
									success: function (data) {
										$wizzardDialog.setPageData(data);
										compliteCallBack();
									}
								});

								var $checkBox = $wizzardDialog.ApplayToAll.find('input');
								$checkBox.hide();
								$wizzardDialog.showApplayToAll(true);
							},
							SavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {
								var fileID = $(""#selFileID"").val();
								var categoryID = $(""#selCategoryID"").val();
								var firstSign = false;
								if ($(""#FirstSign"").is(':checked')) {
									firstSign = true;
								}

								var signatureOfOneParty = false;
								if ($(""#SignatureOfOneParty"").is(':checked')) {
									signatureOfOneParty = true;
								}

								if (fileID == null) {
									ShowError('");
#line 126 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
										 Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("\', \'");
#line 126 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																				 Write(JalmeZo.Web.Vchasno.Views.Resource.YouMustSelectFileText);

#line default
#line hidden

WriteLiteral(@"', """");
									cancelCallBack();
									return;
								}

								var signaturesAndStamps = [];

								if (!firstSign) {
									$('#SignaturesAndStampID tr').each(function () {
										var oids = $(this).find(""td:last"").html();
										if (oids == null || oids.length == 0) {
											return;
										}

										signaturesAndStamps.push(oids);
									});

									if (signaturesAndStamps.length == 0) {
										ShowError('");
#line 148 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
											 Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("\', \'");
#line 148 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																					 Write(JalmeZo.Web.Vchasno.Views.Resource.NeedAddSignatureText);

#line default
#line hidden

WriteLiteral(@"', """");
										cancelCallBack();
										return;
									}
								}

								$wizzardDialog.hideCloseButton(true);

								$.ajax({
									type: ""POST"",
									url: getBaseURL() + 'Vchasno/SendDocument',
									data: $.postify({
										""documentId"": '");
#line 162 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
												   Write(Model.ObjectOID);

#line default
#line hidden

WriteLiteral(@"',
										""fileID"": fileID,
										""categoryID"": categoryID,
										""firstSign"": firstSign,
										""signatureOfOneParty"": signatureOfOneParty,
										""signaturesAndStamps"": signaturesAndStamps
									}),
									success: function (data) {
										if (!data.result) {
											$wizzardDialog.hideCloseButton(false);
											ShowError(""");
#line 172 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
												  Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\t\t\t\treturn;\r\n" +
"\t\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");
#line 177 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																Write(buttonName);

#line default
#line hidden

WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");
#line 177 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
																								Write(JalmeZo.Web.Vchasno.Views.Resource.SendDoneText);

#line default
#line hidden

WriteLiteral(@""", true);
										compliteCallBack();
									}
								});
							}
						});
					}
				}
				else {
					ShowException('");
#line 186 "..\..\Views\_VchasnoSendDocumentButton.cshtml"
							  Write(JalmeZo.Web.Vchasno.Views.Resource.ActionSendDocument);

#line default
#line hidden

WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n</script>");
        }
    }
}
#pragma warning restore 1591
