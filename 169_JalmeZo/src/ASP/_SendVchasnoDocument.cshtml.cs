#pragma warning disable 1591

namespace ASP
{
#line hidden
    using System;
    using System.Collections.Generic;
    
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using JalmeZo.Web.Vchasno.Models;
    using JalmeZo.Web.Vchasno.Views;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SendVchasnoDocument.cshtml")]
    public class _Views_Dialog__SendVchasnoDocument_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Vchasno.Models.SendDocumentModel>
    {
        public _Views_Dialog__SendVchasnoDocument_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"SendDocumentFormContainer\"");

WriteLiteral("\r\n\t <div>\r\n\t\t<table>\r\n\t\t\t<tr>\r\n\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 373), Tuple.Create("\"", 465)
            
            #line 10 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
, Tuple.Create(Tuple.Create("", 379), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.vchasno_settings.png")
            
            #line default
            #line hidden
, 379), false)
);

WriteLiteral(" width=\"48px\"");

WriteLiteral(" height=\"48px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t<td>\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;font-size: 15pt;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 13 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                                                       Write(Resource.SendDocumentViaVchasnoServiceText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t<br />\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 10pt;\"");

WriteLiteral(">");

            
            #line 15 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                             Write(Resource.SelectFileAndAddSignsToSendCorrespondent);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"documentCard-row\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"documentCard-cell-label\"");

WriteLiteral("> ");

            
            #line 21 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                      Write(Resource.FileText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t\t<div");

WriteLiteral(" class=\"documentCard-cell-edit\"");

WriteLiteral(">\r\n\t\t\t<select");

WriteLiteral(" id=\"selFileID\"");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(">\r\n");

            
            #line 24 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                 Write(Html.Raw("<option selected disabled hidden>" + Resource.ChooseFileText + "</option>"));

            
            #line default
            #line hidden
            
            #line 25 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                   foreach (System.Collections.Generic.KeyValuePair<string, string> attachment in Model.Attachments)
                   {
                        Write(Html.Raw("<option value='" + HttpUtility.HtmlAttributeEncode(attachment.Key) + "'>" + HttpUtility.HtmlEncode(attachment.Value) + "</option>"));
                   }
            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</select>\r\n\t\t</div>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"documentCard-row\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"documentCard-cell-label\"");

WriteLiteral("> ");

            
            #line 45 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                      Write(Resource.CategoryText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t\t<div");

WriteLiteral(" class=\"documentCard-cell-edit\"");

WriteLiteral(">\r\n\t\t\t<select");

WriteLiteral(" id=\"selCategoryID\"");

WriteLiteral(" class=\"form-control\"");

WriteLiteral(">\r\n");

            
            #line 48 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                 Write(Html.Raw("<option selected disabled hidden>" + Resource.ChooseCategoryText + "</option>"));

            
            #line default
            #line hidden
            
            #line 49 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                   foreach (System.Collections.Generic.KeyValuePair<string, string> category in Model.Categories)
                {
                    
            
            #line default
            #line hidden
            
            #line 51 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                     if (category.Key.CompareTo(Model.SelectedCategory) == 0)
                    {
                        
            
            #line default
            #line hidden
            
            #line 53 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                   Write(Html.Raw("<option value='" + HttpUtility.HtmlAttributeEncode(category.Key) + "' selected>" + HttpUtility.HtmlEncode(category.Value) + "</option>"));

            
            #line default
            #line hidden
            
            #line 54 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                        }
                        else
                        {
                        
            
            #line default
            #line hidden
            
            #line 56 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                   Write(Html.Raw("<option value='" + HttpUtility.HtmlAttributeEncode(category.Key) + "'>" + HttpUtility.HtmlEncode(category.Value) + "</option>"));

            
            #line default
            #line hidden
            
            #line 57 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                        }
                }
            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</select>\r\n\t\t</div>\r\n\t</div>\r\n\t<br />\r\n\t\r\n\t<div");

WriteLiteral(" class=\"col-sm-6 col-xs-12\"");

WriteLiteral(">\r\n\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"FirstSign\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/>\r\n\t\t<label");

WriteLiteral(" id=\"FirstSignLabel\"");

WriteLiteral(" for=\"FirstSign\"");

WriteLiteral(">");

            
            #line 65 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                       Write(Resource.FirstSignText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"col-sm-6 col-xs-12\"");

WriteLiteral(">\r\n\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"SignatureOfOneParty\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral("/>\r\n\t\t<label");

WriteLiteral(" id=\"SignatureOfOnePartyLabel\"");

WriteLiteral(" for=\"SignatureOfOneParty\"");

WriteLiteral(">");

            
            #line 68 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                                   Write(Resource.SignatureOfOnePartyText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t</div>\r\n\t\r\n\t<div");

WriteLiteral(" class=\"col-sm-1 col-xs-12\"");

WriteLiteral(">\r\n\t\t<button");

WriteLiteral(" id=\"AddIDButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(">");

            
            #line 71 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                             Write(Resource.AddText);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"col-sm-1 col-xs-12\"");

WriteLiteral(">\r\n\t\t<button");

WriteLiteral(" id=\"DeleteIDButton\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" disabled=\"disabled\"");

WriteLiteral(">");

            
            #line 74 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                                Write(Resource.DeleteText);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t</div>\r\n\t\r\n\t<div");

WriteLiteral(" class=\"col-sm-11 col-xs-12\"");

WriteLiteral(" style=\"margin-top: 10px\"");

WriteLiteral(">\r\n\t\t<table");

WriteLiteral(" class=\"table table-bordered\"");

WriteLiteral(" id=\"SignaturesAndStampID\"");

WriteLiteral(">\r\n\t\t\t<tr>\r\n\t\t\t\t<th");

WriteLiteral(" scope=\"col\"");

WriteLiteral(" style=\"width: 2%\"");

WriteLiteral("></th>\r\n\t\t\t\t<th");

WriteLiteral(" scope=\"col\"");

WriteLiteral(" style=\"width: 49%\"");

WriteLiteral(">");

            
            #line 81 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                      Write(Resource.SignText);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n\t\t\t\t<th");

WriteLiteral(" scope=\"col\"");

WriteLiteral(" style=\"width: 49%\"");

WriteLiteral(">");

            
            #line 82 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                                                      Write(Resource.StampText);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n\t\t\t\t<th");

WriteLiteral(" scope=\"col\"");

WriteLiteral(" style=\"display:none;\"");

WriteLiteral("></th>\r\n\t\t\t</tr>\r\n\t\t</table>\r\n\t</div>\r\n\t\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\r\n\t\t$('#selFileID').change(function () {\r\n\r\n\t\t\tvar firstSignEl = document.getElementById(\"FirstSign\");\r\n\t\t\tvar signatureOfOnePartyEl = document.getElementById(\"SignatureOfOneParty\");\r\n\t\t\tvar addButtonEl = document.getElementById(\"AddIDButton\");\r\n\t\t\tvar delButtonEl = document.getElementById(\"DeleteIDButton\");\r\n\r\n\t\t\tfirstSignEl.removeAttribute(\"disabled\");\r\n\t\t\tsignatureOfOnePartyEl.removeAttribute(\"disabled\");\r\n\t\t\taddButtonEl.removeAttribute(\"disabled\");\r\n\t\t\tdelButtonEl.removeAttribute(\"disabled\");\r\n\r\n\t\t});\r\n\r\n\t\t$('#AddIDButton').click(function () {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar fileID = $(\"#selFileID\").val();\r\n\r\n\t\t\tvar signaturesAndStampTable = document.getElementById(\"SignaturesAndStampID\");\r\n\r\n\t\t\tvar rows = signaturesAndStampTable.getElementsByTagName('tr')\r\n\r\n\t\t\tvar usedSignatureIDs = \'\';\r\n\r\n\t\t\tfor (i = rows.length - 1; i >= 1; i--) {\r\n\t\t\t\tvar cols = rows[i].getElementsByTagName(\'td\');\r\n\t\t\t\tif (cols.length > 1) {\r\n\t\t\t\t\tif (usedSignatureIDs.length > 0) {\r\n\t\t\t\t\t\tusedSignatureIDs += \',\'\r\n\t\t\t\t\t}\r\n\t\t\t\t\tusedSignatureIDs += cols[3].innerHTML;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\r\n\t\t\t$.simpleAcceptDialog({\r\n\t\t\t\tTitle: \"");


            
            #line 118 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                  Write(Resource.ChoiceDigitalSignaturesText);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\ttype: \"post\",\r\n\t\t\t\t\t\turl: getBaseURL() + 'Vchasno/CreateDialogSelectionDigitalSignatureAndStampForSend',\r\n\t\t\t\t\t\tdata: $.postify({\"fileID\": fileID, \"usedSignatureIDs\": usedSignatureIDs}),\r\n\t\t\t\t\t\tsuccess: function (data) {\r\n\r\n\t\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t\tvar $checkBox = $wizzardDialog.ApplayToAll.find('input');\r\n\t\t\t\t\t$checkBox.hide();\r\n\t\t\t\t\t$wizzardDialog.showApplayToAll(true);\r\n\t\t\t\t},\r\n\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\t\t\t\t\tvar $selectSign = $wizzardDialog.dialog.find('.signs-controls select');\r\n\t\t\t\t\tvar $selectStamp = $wizzardDialog.dialog.find('.stamp-controls select');\r\n\r\n\t\t\t\t\tvar signOID = $selectSign.children(\"option:selected\").val();\r\n\t\t\t\t\tvar stampOID = $selectStamp.children(\"option:selected\").val();\r\n\t\t\t\t\tvar signText = $selectSign.children(\"option:selected\").text();\r\n\t\t\t\t\tvar stampText = $selectStamp.children(\"option:selected\").text();\r\n\r\n\t\t\t\t\tif (signOID == null || signOID.length == 0) {\r\n\t\t\t\t\t\tShowError(\"");


            
            #line 147 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                  Write(Resource.AddText);

            
            #line default
            #line hidden
WriteLiteral("\", \"");


            
            #line 147 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                   Write(JalmeZo.Web.Vchasno.Controllers.Resource.NotSelectedEmployeeSignatureText);

            
            #line default
            #line hidden
WriteLiteral("\", \"\");\r\n\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif (stampOID != null && stampOID.length > 0 && signOID === stampOID) {\r\n\t\t\t\t\t\tShowError(\"");


            
            #line 152 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                  Write(Resource.AddText);

            
            #line default
            #line hidden
WriteLiteral("\", \"");


            
            #line 152 "E:\SVN\web\v3x\EDMS\Vchasno\JalmeZo.Web.Vchasno\Views\Dialog\_SendVchasnoDocument.cshtml"
                                   Write(JalmeZo.Web.Vchasno.Controllers.Resource.CannotSelectSameSignaturesText);

            
            #line default
            #line hidden
WriteLiteral("\", \"\");\r\n\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tvar oids = signOID;\r\n\t\t\t\t\tvar rowCount = signaturesAndStampTable.rows.length;\r\n\t\t\t\t\tvar cellCount = signaturesAndStampTable.rows[0].cells.length;\r\n\t\t\t\t\tvar row = signaturesAndStampTable.insertRow(rowCount);\r\n\t\t\t\t\tvar cellCheck = row.insertCell(0);\r\n\t\t\t\t\tcellCheck.innerHTML = \"<div class=\\\"custom-control custom-checkbox\\\"><input type=\\\"checkbox\\\" class=\\\"custom-control-input\\\"></div>\";\r\n\t\t\t\t\tvar cellSign = row.insertCell(1);\r\n\t\t\t\t\tcellSign.textContent = signText;\r\n\t\t\t\t\tvar cellStamp = row.insertCell(2);\r\n\t\t\t\t\tcellStamp.innerHTML = \"\";\r\n\t\t\t\t\tif (stampText != null && stampText.length > 0) {\r\n\t\t\t\t\t\tcellStamp.textContent = stampText;\r\n\t\t\t\t\t\toids += \",\" + stampOID;\r\n\t\t\t\t\t}\r\n\t\t\t\t\tvar cellOIDs = row.insertCell(3);\r\n\t\t\t\t\tcellOIDs.innerHTML = oids;\r\n\t\t\t\t\tcellOIDs.style = \"display:none\";\r\n\r\n\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t\t$(\'#DeleteIDButton\').click(function () {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar signaturesAndStampTable = document.getElementById(\"SignaturesAndStampID\");\r\n\t\t\tvar rows = signaturesAndStampTable.getElementsByTagName(\'tr\')\r\n\r\n\t\t\tvar deletedIndexes = [];\r\n\r\n\t\t\tfor (i = rows.length - 1; i >= 1; i--) {\r\n\t\t\t\tvar cols = rows[i].getElementsByTagName(\'td\');\r\n\t\t\t\tif (cols.length > 1) {\r\n\t\t\t\t\tif (cols[0].getElementsByTagName(\'input\')[0].checked == true) {\r\n\t\t\t\t\t\tdeletedIndexes.push(i);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t}\r\n\r\n\t\t\tfor (var i = 0; i < deletedIndexes.length; i++) {\r\n\t\t\t\tsignaturesAndStampTable.deleteRow(deletedIndexes[i]);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$(\'#FirstSign\').change(function () {\r\n\r\n\t\t\tvar addButtonEl = document.getElementById(\"AddIDButton\");\r\n\t\t\tvar delButtonEl = document.getElementById(\"DeleteIDButton\");\r\n\t\t\tvar signaturesAndStampTable = document.getElementById(\"SignaturesAndStampID\");\r\n\r\n\t\t\tif ($(this).is(\':checked\')) {\r\n\t\t\t\taddButtonEl.setAttribute(\"disabled\", \"disabled\");\r\n\t\t\t\tdelButtonEl.setAttribute(\"disabled\", \"disabled\");\r\n\t\t\t\tfor (var i = signaturesAndStampTable.rows.length - 1; i >= 1; i--)\r\n\t\t\t\t\tsignaturesAndStampTable.deleteRow(i);\r\n\t\t\t}\r\n\t\t\telse {\r\n\t\t\t\taddButtonEl.removeAttribute(\"disabled\");\r\n\t\t\t\tdelButtonEl.removeAttribute(\"disabled\");\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t});\r\n</script>");

        }
    }
}
#pragma warning restore 1591
