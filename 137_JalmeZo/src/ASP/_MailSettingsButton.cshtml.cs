namespace ASP
{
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

#line 1 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
    using JalmeZo.Web.Mail.Models.OutboundMessage.Buttons;

#line default
#line hidden
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;

#line 3 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
   using JalmeZo.Web.Mail.Views.OutboundMessage.Buttons;

#line default
#line hidden
        using System.Web.Mvc;
    
#line 1 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                     
#line default
#line hidden
#line 2 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                     
#line default
#line hidden
#line 3 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                     
#line default
#line hidden
    using JalmeZo.Web.Mail;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Extenders;

#line default
#line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml")]
    public class _Views_OutboundMessage_Buttons__MailSettingsButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_OutboundMessage_Buttons__MailSettingsButton_cshtml()
        {
        }
        public override void Execute()
        {

#line 5 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
            
#line default
#line hidden

#line 6 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                       
    var editMode = Model.EditMode;

    var objectOIDHash = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    string buttonId = objectOIDHash  + "-mailSettings-button";
    string sensitivityId = objectOIDHash + "-sensitivity-button";
    string deliveryReportRequestedId = objectOIDHash + "-deliveryReportRequested-button";
    string readReportRequestedId = objectOIDHash + "-readReportRequested-button";

    var importance = Model.GetPartialPropertyIntValue(MailSettingsButtonActionFormInfo.FormUniqueName, "Importance") ?? -1;

    var isSubmitedOrInbound = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "IsSubmitedOrInbound") == true;
    var sensitivity = Model.GetPartialPropertyIntValue(MailSettingsButtonActionFormInfo.FormUniqueName, "Sensitivity") ?? 0;
    var deliveryReportRequested = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "DeliveryReportRequested") == true;
    var readReportRequested = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "ReadReportRequested") == true;

    

#line default
#line hidden

            WriteLiteral("\n\n<div");

            WriteLiteral(" class=\"btn-container\"");

            WriteAttribute("id", Tuple.Create(" id=\"", 1601), Tuple.Create("\"", 1638)
            , Tuple.Create(Tuple.Create("", 1606), Tuple.Create<System.Object, System.Int32>(buttonId + "-group"
            , 1606), false)
            );

            WriteLiteral(">\r\n\t<button");

            WriteAttribute("id", Tuple.Create(" id=\"", 1650), Tuple.Create("\"", 1674)
            , Tuple.Create(Tuple.Create("", 1655), Tuple.Create<System.Object, System.Int32>(buttonId
            , 1655), false)
            );

            WriteLiteral(" type=\"button\"");

            WriteLiteral(" class=\"btn btn-default\"");

            WriteAttribute("title", Tuple.Create(" title=\"", 1713), Tuple.Create("\"", 1741)
            , Tuple.Create(Tuple.Create("", 1721), Tuple.Create<System.Object, System.Int32>(Resource.Properties
            , 1721), false)
            );

            WriteLiteral(">\r\n\t\t<img");

            WriteAttribute("src", Tuple.Create(" src=\"", 1751), Tuple.Create("\"", 1841)
            , Tuple.Create(Tuple.Create("", 1757), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailSettings.png")
            , 1757), false)
            );

            WriteAttribute("alt", Tuple.Create(" alt=\"", 1842), Tuple.Create("\"", 1868)
            
            #line 25 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
, Tuple.Create(Tuple.Create("", 1848), Tuple.Create<System.Object, System.Int32>(Resource.Properties
            , 1848), false)
);

            WriteLiteral(" /> &nbsp;\r\n");

            WriteLiteral("\t\t");

#line 26 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
   Write(Resource.Properties);

#line default
#line hidden

            WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n");

#line 30 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", MailSettingsButtonActionFormInfo.FormUniqueName, "Sensitivity"), sensitivity, new { id = sensitivityId }));

#line default
#line hidden
            WriteLiteral("\r\n");

#line 31 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", MailSettingsButtonActionFormInfo.FormUniqueName, "DeliveryReportRequested"), deliveryReportRequested, new { id = deliveryReportRequestedId }));

#line default
#line hidden
            WriteLiteral("\r\n");

#line 32 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", MailSettingsButtonActionFormInfo.FormUniqueName, "ReadReportRequested"), readReportRequested, new { id = readReportRequestedId }));

#line default
#line hidden
            WriteLiteral("\r\n<script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

#line 36 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
             Write(buttonId);

#line default
#line hidden
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

#line 36 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                                       Write(buttonId + "-group");

#line default
#line hidden
            WriteLiteral("' });\r\n\t\t$(\"#");

#line 37 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
             Write(buttonId);

#line default
#line hidden
            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tshowMailSettingsDialog();\r\n\t\t});\r\n\t});\r\n\r\n\tfunction getSensitivity() {\r\n\t\treturn $(\"#");

#line 43 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                  Write(sensitivityId);

#line default
#line hidden
            WriteLiteral("\").val();\r\n\t}\r\n\r\n\tfunction setSensitivity(sensitivity) {\r\n\t\t$(\"#");

#line 46 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
       Write(sensitivityId);

#line default
#line hidden
            WriteLiteral("\").val(sensitivity);\r\n\t}\r\n\r\n\tfunction getDeliveryReportState() {\r\n\t\tif ($(\"#");

#line 49 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
              Write(deliveryReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val() === \"True\")\r\n\t\t\treturn true;\r\n\t\telse\r\n\t\t\treturn false;\r\n\t}\r\n\r\n    function setDeliveryReportState(needDeliveryReport) {\r\n\t\tif (needDeliveryReport == true)\r\n\t\t\t$(\"#");

#line 55 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
          Write(deliveryReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val(\"True\");\r\n\t\telse\r\n\t\t\t$(\"#");

#line 57 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
          Write(deliveryReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val(\"False\");\r\n\t}\r\n\r\n\tfunction getReadedReportState() {\r\n\t\tif ($(\"#");

#line 60 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
              Write(readReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val() === \"True\")\r\n\t\t\treturn true;\r\n\t\telse\r\n\t\t\treturn false;\r\n\t}\r\n\r\n    function setReadedReportState(needReadedReport) {\r\n        if (needReadedReport == true)\r\n\t\t\t$(\"#");

#line 66 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
          Write(readReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val(\"True\");\r\n\t\telse\r\n\t\t\t$(\"#");

#line 68 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
          Write(readReportRequestedId);

#line default
#line hidden
            WriteLiteral("\").val(\"False\");\r\n\t}\r\n\r\n\tfunction bodyOfMailSettingsDialog() {\r\n        var dialogView = \"<div class=\\\"form-horizontal mailSettings\\\">\";\r\n\t\tdialogView += '<div class=\\\"form-group labelLessWeight\\\">';\r\n\t\tdialogView += \"<label for=\\\"importanceSelect\\\" class=\\\"col-sm-3 control-label\\\">");

#line 73 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                                                                         Write(Resource.Priority);

#line default
#line hidden
            WriteLiteral("</label>\";\r\n\t\tdialogView += '<div class=\"col-sm-9\">';\r\n\t\tdialogView += \"<select id='importanceSelect' style='width : 200px'>\";\r\n\t\tdialogView += \"<option value='");

#line 76 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                     Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Low);

#line default
#line hidden
            WriteLiteral("'>");

#line 76 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                              Write(Resource.PriorityMinimum);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='");

#line 77 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                     Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Medium);

#line default
#line hidden
            WriteLiteral("'>");

#line 77 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                     Write(Resource.PriorityNormal);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='");

#line 78 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                     Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.High);

#line default
#line hidden
            WriteLiteral("'>");

#line 78 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                          Write(Resource.PriorityMaximum);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"</select>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<label for=\"sensitivitySelect\" class=\"col-sm-3 control-label\">");

#line 83 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                                                                        Write(Resource.Label);

#line default
#line hidden
            WriteLiteral("</label>';\r\n\t\tdialogView += '<div class=\"col-sm-9\">';\r\n\t\tdialogView += \"<select id='sensitivitySelect' style='width : 200px'>\";\r\n\t\tdialogView += \"<option value='0'>");

#line 86 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                  Write(Resource.Normal);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='1'>");

#line 87 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                  Write(Resource.Personal);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='2'>");

#line 88 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                  Write(Resource.Private);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='3'>");

#line 89 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                  Write(Resource.CPD);

#line default
#line hidden
            WriteLiteral("</option>\";\r\n\t\tdialogView += '</select>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<div class=\"col-sm-12\">';\r\n\t\tdialogView += '<div class=\"checkbox\">';\r\n\t\tdialogView += '<label>';\r\n\t\tdialogView += \"<input type='checkbox' id='needDeliveryReportCheck' style='width:13px !important;'>");

#line 97 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                                                                                   Write(Resource.NotifyDeliveryMessage);

#line default
#line hidden
            WriteLiteral("\";\r\n\t\tdialogView += '</label>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<div class=\"col-sm-12\">';\r\n\t\tdialogView += '<div class=\"checkbox\">';\r\n\t\tdialogView += '<label>';\r\n\t\tdialogView += \"<input type='checkbox' id='needReadedReportCheck' style='width:13px !important;'>");

#line 106 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                                                                                                   Write(Resource.NotifyReadingMessage);

#line default
#line hidden
            WriteLiteral("\";\r\n\t\tdialogView += '</label>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\r\n\t\treturn dialogView;\r\n\t}\r\n\r\n\tfunction showMailSettingsDialog() {\r\n\r\n\t\tvar dialogView = bodyOfMailSettingsDialog();\r\n\r\n\t\tvar $win = dialogTemplate('");

#line 118 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                           Write(Resource.Properties);

#line default
#line hidden
            WriteLiteral("', dialogView);\r\n\r\n\t\t$win.dialog({\r\n\t\t\twidth: is_mobile_device() ? Math.floor($(window).width()) : 400,\r\n\t\t\tmodal: true,\r\n\t\t\tresizable: false,\r\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t'class': 'btn btn-primary',\r\n\t\t\t\t\t\t\t'id': 'selectButtonChoose',\r\n\t\t\t\t\t\t\t'text': 'OK',\r\n\t\t\t\t\t\t\t'data-dismiss': 'modal',\r\n\t\t\t\t\t\t\t'click': function () {\r\n                                if (('");

#line 131 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                  Write(isSubmitedOrInbound);

#line default
#line hidden
            WriteLiteral("').toLowerCase() != 'true') {\r\n\t\t\t\t\t\t\t\t\tsetImportance($('#importanceSelect').val());\r\n\t\t\t\t\t\t\t\t\tsetSensitivity($('#sensitivitySelect').val());\r\n\t\t\t\t\t\t\t\t\tsetDeliveryReportState($('#needDeliveryReportCheck').prop('checked'));\r\n                                    setReadedReportState($('#needReadedReportCheck').prop('checked'));\r\n\t\t\t\t\t\t\t\t\tupdateImportanceButtonState();\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t$(this).dialog('close');\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t'class': 'btn btn-default',\r\n\t\t\t\t\t\t\t'text': DictionariesLocalizationText.Close,\r\n\t\t\t\t\t\t\t'data-dismiss': 'modal',\r\n\t\t\t\t\t\t\t'click': function () { $(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t],\r\n\t\t\tcreate: function () {\r\n\r\n\t\t\t\tfixModalDialog($(this), '', '");

#line 155 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                                         Write(Resource.Properties);

#line default
#line hidden
            WriteLiteral("');\r\n\r\n\t\t\t\tif (('");

#line 157 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
              Write(isSubmitedOrInbound);

#line default
#line hidden
            WriteLiteral("').toLowerCase() == 'true') {\r\n\t\t\t\t\t$('#importanceSelect').val(");

#line 158 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
                     Write(importance);

#line default
#line hidden
            WriteLiteral(");\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\t$('#importanceSelect').val(getCurrentImportanceState());\r\n\t\t\t\t}\r\n\t\t\t\t$('#sensitivitySelect').val(getSensitivity());\r\n\t\t\t\t$('#needDeliveryReportCheck').prop('checked', getDeliveryReportState());\r\n\t\t\t\t$('#needReadedReportCheck').prop('checked', getReadedReportState());\r\n\r\n\t\t\t\t$('#importanceSelect').selectpicker();\r\n\t\t\t\t$('#sensitivitySelect').selectpicker();\r\n\r\n\t\t\t\t_DisableControls();\r\n\t\t\t},\r\n\t\t\tclose: function () {\r\n\t\t\t\t$('ul.ui-autocomplete').hide();\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tfunction _DisableControls() {\r\n\t\t\tif (('");

#line 173 "JalmeZo.Web.Mail/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml"
          Write(isSubmitedOrInbound);

#line default
#line hidden
            WriteLiteral("').toLowerCase() != 'true') {\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\r\n\t\t\t$(\"button[data-id='importanceSelect']\").prop('disabled', true);\r\n\t\t\t$(\"button[data-id='sensitivitySelect']\").prop('disabled', true);\r\n\r\n\t\t\t$('#needDeliveryReportCheck').prop('disabled', true);\r\n\t\t\t$('#needReadedReportCheck').prop('disabled', true);\r\n\t\t}\r\n\t}\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
