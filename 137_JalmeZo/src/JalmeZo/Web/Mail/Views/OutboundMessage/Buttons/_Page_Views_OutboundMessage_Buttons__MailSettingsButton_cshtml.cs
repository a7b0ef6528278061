namespace JalmeZo.Web.Mail.Views.OutboundMessage.Buttons
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    using System.Web.Security;
    using System.Linq.Expressions;
    
    using JalmeZo.Web;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.HtmlHelpers;
    using JalmeZo.Web.Models;
    
    using DoubleFieldComboBox = JalmeZo.Web.HtmlHelpers.DoubleFieldComboBox;
    using JalmeZo.Web.Mail.Models.OutboundMessage.Buttons;
    using JalmeZo.Web.Helpers;

    /// <summary>
    /// Represent strongly typed razor page
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_MailSettingsButton.cshtml")]
    public class _Page_Views_OutboundMessage_Buttons__MailSettingsButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {

#line hidden
        public _Page_Views_OutboundMessage_Buttons__MailSettingsButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {



            string objectIdHash = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
            string buttonId = objectIdHash + "-mailSettings-button";
            string sensitivityPickerId = objectIdHash + "-sensitivity-button";
            string deliveryReportRequestedPickerId = objectIdHash + "-deliveryReportRequested-button";
            string readReportRequestedPickerId = objectIdHash + "-readReportRequested-button";

            int importance = Model.GetPartialPropertyIntValue(MailSettingsButtonActionFormInfo.FormUniqueName, "Importance") ?? -1;
            bool isSubmitedOrInbound = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "IsSubmitedOrInbound") ?? false;
            int sensitivity = Model.GetPartialPropertyIntValue(MailSettingsButtonActionFormInfo.FormUniqueName, "Sensitivity") ?? 0;
            bool deliveryReportRequested = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "DeliveryReportRequested") ?? false;
            bool readReportRequested = Model.GetPartialPropertyBoolValue(MailSettingsButtonActionFormInfo.FormUniqueName, "ReadReportRequested") ?? false;

            WriteLiteral("\n<div class=\"btn-container\" id=\"");


            Write(buttonId + "-group");

            WriteLiteral("\">\r\n\t<button id=\"");


            Write(buttonId);

            WriteLiteral("\" type=\"button\" class=\"btn btn-default\" title=\"");


            Write(Resource.Properties);

            WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailSettings.png"));

            WriteLiteral("\" alt=\"");


            Write(Resource.Properties);

            WriteLiteral("\" /> &nbsp;\r\n\t\t");


            Write(Resource.Properties);

            WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n");


            Write(Html.Hidden(
                        String.Format("PartialProperties[{0}][{1}]",
                                      MailSettingsButtonActionFormInfo.FormUniqueName,
                                      "Sensitivity"), sensitivity, new { id = sensitivityPickerId }));

            WriteLiteral("\r\n");


            Write(Html.Hidden(
                        String.Format("PartialProperties[{0}][{1}]",
                                      MailSettingsButtonActionFormInfo.FormUniqueName,
                                      "DeliveryReportRequested"), deliveryReportRequested, new { id = deliveryReportRequestedPickerId }));

            WriteLiteral("\r\n");


            Write(Html.Hidden(
                        String.Format("PartialProperties[{0}][{1}]",
                                      MailSettingsButtonActionFormInfo.FormUniqueName,
                                      "ReadReportRequested"), readReportRequested, new { id = readReportRequestedPickerId }));

            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");


            Write(buttonId);

            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


            Write(buttonId + "-group");

            WriteLiteral("' });\r\n\t\t$(\"#");


            Write(buttonId);

            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tshowMailSettingsDialog();\r\n\t\t});\r\n\t});\r\n\r\n\tfunction getSensitivity() {\r\n\t\treturn $(\"#");


            Write(sensitivityPickerId);

            WriteLiteral("\").val();\r\n\t}\r\n\r\n\tfunction setSensitivity(sensitivity) {\r\n\t\t$(\"#");


            Write(sensitivityPickerId);

            WriteLiteral("\").val(sensitivity);\r\n\t}\r\n\r\n\tfunction getDeliveryReportState() {\r\n\t\tif ($(\"#");


            Write(deliveryReportRequestedPickerId);

            WriteLiteral("\").val() === \"True\")\r\n\t\t\treturn true;\r\n\t\telse\r\n\t\t\treturn false;\r\n\t}\r\n\r\n\tfunction setDeliveryReportState(needDeliveryReport) {\r\n\t\tif (needDeliveryReport === \"checked\")\r\n\t\t\t$(\"#");


            Write(deliveryReportRequestedPickerId);

            WriteLiteral("\").val(\"True\");\r\n\t\telse\r\n\t\t\t$(\"#");


            Write(deliveryReportRequestedPickerId);

            WriteLiteral("\").val(\"False\");\r\n\t}\r\n\r\n\tfunction getReadedReportState() {\r\n\t\tif ($(\"#");


            Write(readReportRequestedPickerId);

            WriteLiteral("\").val() === \"True\")\r\n\t\t\treturn true;\r\n\t\telse\r\n\t\t\treturn false;\r\n\t}\r\n\r\n\tfunction setReadedReportState(needReadedReport) {\r\n\t\tif (needReadedReport === \"checked\")\r\n\t\t\t$(\"#");


            Write(readReportRequestedPickerId);

            WriteLiteral("\").val(\"True\");\r\n\t\telse\r\n\t\t\t$(\"#");


            Write(readReportRequestedPickerId);

            WriteLiteral("\").val(\"False\");\r\n\t}\r\n\r\n\tfunction bodyOfMailSettingsDialog() {\r\n\t\tvar dialogView = \"<div class=\\\"form-horizontal\\\">\";\r\n\t\tdialogView += '<div class=\\\"form-group labelLessWeight\\\">';\r\n\t\tdialogView += \"<label for=\\\"importanceSelect\\\" class=\\\"col-sm-3 control-label\\\">");


            Write(Resource.Priority);

            WriteLiteral("</label>\";\r\n\t\tdialogView += '<div class=\"col-sm-9\">';\r\n\t\tdialogView += \"<select id='importanceSelect' style='width : 200px'>\";\r\n\t\tdialogView += \"<option value='");


            Write((int)Importance.Minimum);

            WriteLiteral("'>");


            Write(Resource.PriorityMinimum);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='");


            Write((int)Importance.Normal);

            WriteLiteral("'>");


            Write(Resource.PriorityNormal);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='");


            Write((int)Importance.Maximum);

            WriteLiteral("'>");


            Write(Resource.PriorityMaximum);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"</select>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<label for=\"sensitivitySelect\" class=\"col-sm-3 control-label\">");


            Write(Resource.Label);

            WriteLiteral("</label>';\r\n\t\tdialogView += '<div class=\"col-sm-9\">';\r\n\t\tdialogView += \"<select id='sensitivitySelect' style='width : 200px'>\";\r\n\t\tdialogView += \"<option value='0'>");


            Write(Resource.Normal);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='1'>");


            Write(Resource.Personal);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='2'>");


            Write(Resource.Private);

            WriteLiteral("</option>\";\r\n\t\tdialogView += \"<option value='3'>");


            Write(Resource.CPD);

            WriteLiteral("</option>\";\r\n\t\tdialogView += '</select>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<div class=\"col-sm-12\">';\r\n\t\tdialogView += '<div class=\"checkbox\">';\r\n\t\tdialogView += '<label>';\r\n\t\tdialogView += \"<input type='checkbox' id='needDeliveryReportCheck' style='width:13px !important;'>");


            Write(Resource.NotifyDeliveryMessage);

            WriteLiteral("\";\r\n\t\tdialogView += '</label>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '<div class=\"form-group labelLessWeight\">';\r\n\t\tdialogView += '<div class=\"col-sm-12\">';\r\n\t\tdialogView += '<div class=\"checkbox\">';\r\n\t\tdialogView += '<label>';\r\n\t\tdialogView += \"<input type='checkbox' id='needReadedReportCheck' style='width:13px !important;'>");


            Write(Resource.NotifyReadingMessage);

            WriteLiteral("\";\r\n\t\tdialogView += '</label>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\t\tdialogView += '</div>';\r\n\r\n\t\treturn dialogView;\r\n\t}\r\n\r\n\tfunction showMailSettingsDialog() {\r\n\r\n\t\tvar dialogView = bodyOfMailSettingsDialog();\r\n\r\n\t\tvar $win = dialogTemplate('");


            Write(Resource.Properties);

            WriteLiteral("', dialogView);\r\n\r\n\t\t$win.dialog({\r\n\t\t\twidth: 400,\r\n\r\n\t\t\tmodal: true,\r\n\t\t\tresizable: false,\r\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tclass: 'btn btn-primary',\r\n\t\t\t\t\t\t\tid: 'selectButtonChoose',\r\n\t\t\t\t\t\t\ttext: 'OK',\r\n\t\t\t\t\t\t\t'data-dismiss': 'modal',\r\n\t\t\t\t\t\t\tclick: function () {\r\n\t\t\t\t\t\t\t\tif (('");


            Write(isSubmitedOrInbound);

            WriteLiteral("').toLowerCase() != 'true') {\r\n\t\t\t\t\t\t\t\t\tsetImportance($('#importanceSelect').val());\r\n\t\t\t\t\t\t\t\t\tsetSensitivity($('#sensitivitySelect').val());\r\n\t\t\t\t\t\t\t\t\tsetDeliveryReportState($('#needDeliveryReportCheck').is(':checked') ? 'checked' : '');\r\n\t\t\t\t\t\t\t\t\tsetReadedReportState($('#needReadedReportCheck').is(':checked') ? 'checked' : '');\r\n\t\t\t\t\t\t\t\t\tupdateImportanceButtonState();\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t$(this).dialog('close');\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tclass: 'btn btn-default',\r\n\t\t\t\t\t\t\ttext: DictionariesLocalizationText.Close,\r\n\t\t\t\t\t\t\t'data-dismiss': 'modal',\r\n\t\t\t\t\t\t\tclick: function () { $(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t],\r\n\t\t\tcreate: function () {\r\n\r\n\t\t\t\tfixModalDialog($(this), '', '");


            Write(Resource.Properties);

            WriteLiteral("');\r\n\r\n\t\t\t\tif (('");


            Write(isSubmitedOrInbound);

            WriteLiteral("').toLowerCase() == 'true') {\r\n\t\t\t\t\t$('#importanceSelect').val(");


            Write(importance);

            WriteLiteral(");\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\t$('#importanceSelect').val(getCurrentImportanceState());\r\n\t\t\t\t}\r\n\r\n\t\t\t\t$('#sensitivitySelect').val(getSensitivity());\r\n\t\t\t\t$('#needDeliveryReportCheck').attr('checked', getDeliveryReportState());\r\n\t\t\t\t$('#needReadedReportCheck').attr('checked', getReadedReportState());\r\n\r\n\t\t\t\t$('#importanceSelect').selectpicker();\r\n\t\t\t\t$('#sensitivitySelect').selectpicker();\r\n\r\n\t\t\t\t_DisableControls();\r\n\t\t\t},\r\n\t\t\tclose: function () {\r\n\t\t\t\t$('ul.ui-autocomplete').hide();\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tfunction _DisableControls() {\r\n\t\t\tif (('");


            Write(isSubmitedOrInbound);

            WriteLiteral("').toLowerCase() != 'true') {\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\r\n\t\t\t$(\"button[data-id='importanceSelect']\").attr('disabled', 'disabled');\r\n\t\t\t$(\"button[data-id='sensitivitySelect']\").attr('disabled', 'disabled');\r\n\r\n\t\t\t$('#needDeliveryReportCheck').attr('disabled', 'disabled');\r\n\t\t\t$('#needReadedReportCheck').attr('disabled', 'disabled');\r\n\t\t}\r\n\t}\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
