namespace JalmeZo.Web.Mail.Views.MailSettings
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Security;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MailSettings/_MailSettings.cshtml")]
    public class _Page_Views_MailSettings__MailSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_MailSettings__MailSettings_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

   
	Boolean needDelivery = Model.GetPropertyBoolValue("DeliveryRequest") ?? false;
	Boolean needReaded = Model.GetPropertyBoolValue("ReadRequest") ?? false;
	Int32 currentSensitivity = Model.GetPropertyIntValue("Label") ?? 0;
	Int32 currentImportance = Model.GetPropertyIntValue("Importance") ?? 1;


WriteLiteral("\r\n<legend>");

                                            Write(Model.SettingsFormInfo.Name);

WriteLiteral("</legend>\r\n\r\n<div class=\"form-horizontal\">\r\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"importanceSelect\" class=\"col-sm-1 control-label\">");

Write(Resource.Priority);

WriteLiteral("</label>\n\t\t<div class=\"col-sm-11\">\n\t\t\t<select id='importanceSelect' name='");

                             Write(String.Format("Properties[{0}]", "Importance"));

WriteLiteral("\' style=\'width : 200px\'>\r\n\t\t\t\t<option value=\'");

                          Write((Int32)Dravodor.InternetMail.Interfaces.Attributes.MailImportanceKind.miaLow);

WriteLiteral("'>");

                                                                                 Write(Resource.PriorityMinimum);

WriteLiteral("</option>\r\n\t\t\t\t<option value=\'");

                          Write((Int32)Dravodor.InternetMail.Interfaces.Attributes.MailImportanceKind.miaNormal);

WriteLiteral("\'>");

                                                                                 Write(Resource.PriorityNormal);

WriteLiteral("</option>\r\n\t\t\t\t<option value=\'");

                          Write((Int32)Dravodor.InternetMail.Interfaces.Attributes.MailImportanceKind.miaHigh);

WriteLiteral("\'>");

                                                                                 Write(Resource.PriorityMaximum);

WriteLiteral("</option>\r\n\t\t\t</select>\n\t\t</div>\n\t</div>\r\n\r\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"sensitivitySelect\" class=\"col-sm-1 control-label\">");

Write(Resource.Label);

WriteLiteral("</label>\n\t\t<div class=\"col-sm-11\">\n\t\t\t<select id='sensitivitySelect' name='");

                             Write(String.Format("Properties[{0}]", "Label"));

WriteLiteral("\' style=\'width : 200px\'>\r\n\t\t\t\t<option value=\'0\'>");

Write(Resource.Normal);

WriteLiteral("</option>\r\n\t\t\t\t<option value=\'1\'>");

Write(Resource.Personal);

WriteLiteral("</option>\r\n\t\t\t\t<option value=\'2\'>");

Write(Resource.Private);

WriteLiteral("</option>\r\n\t\t\t\t<option value=\'3\'>");

Write(Resource.CPD);

WriteLiteral("</option>\r\n\t\t\t</select>\n\t\t</div>\n\t</div>\r\n\r\n\t<div class=\"form-group labelLessWeight\">\r\n\t\t<div class=\"col-sm-12\">\r\n\t\t\t<div class=\"checkbox\">\r\n\t\t\t\t<label>\r\n\t\t\t\t\t<input type='checkbox' id='needDeliveryReportCheck' name='");

                                                 Write(String.Format("Properties[{0}]", "DeliveryRequest"));

WriteLiteral("\' style=\'width:13px !important;\'>");

                                                                                                                                          Write(Resource.NotifyDeliveryMessage);

WriteLiteral("\r\n\t\t\t\t</label>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n\t<div class=\"form-group labelLessWeight\">\r\n\t\t<div class=\"col-sm-12\">\r\n\t\t\t<div class=\"checkbox\">\r\n\t\t\t\t<label>\r\n\t\t\t\t\t<input type=\'checkbox\' id=\'needReadedReportCheck\' name=\'");

                                                Write(String.Format("Properties[{0}]", "ReadRequest"));

WriteLiteral("\' style=\'width:13px !important;\'>");

                                                                                                                                        Write(Resource.NotifyReadingMessage);

WriteLiteral("\r\n\t\t\t\t</label>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\t$('#importanceSelect').val('");

           Write(currentImportance);

WriteLiteral("\');\r\n\t$(\'#sensitivitySelect\').val(\'");

                   Write(currentSensitivity);

WriteLiteral("\');\r\n\t$(\'#needDeliveryReportCheck\').attr(\'checked\', ");

                                 Write(needDelivery.ToString().ToLower());

WriteLiteral(");\r\n\t$(\'#needReadedReportCheck\').attr(\'checked\', ");

                                Write(needReaded.ToString().ToLower());

WriteLiteral(");\r\n\r\n\tfunction validateSettingsForm() {\r\n\t\treturn true;\r\n\t}\r\n\r\n\t$(document).ready(function(){\r\n\t\t$('#importanceSelect').selectpicker();\r\n\t\t$('#sensitivitySelect').selectpicker();\r\n\t});\r\n</script>\n");

        }
    }
}
