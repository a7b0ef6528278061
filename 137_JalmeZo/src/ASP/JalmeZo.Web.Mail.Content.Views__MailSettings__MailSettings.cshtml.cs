#pragma warning disable 1591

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
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using RESX = JalmeZo.Web.Mail.Views.MailSettings.Resource;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MailSettings/_MailSettings.cshtml")]
    public class _Views_MailSettings__MailSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Views_MailSettings__MailSettings_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\MailSettings\_MailSettings.cshtml"
   
    var needDeliveryReport = Model.GetPropertyBoolValue("DeliveryRequest") ?? false;
    var needReadedReport = Model.GetPropertyBoolValue("ReadRequest") ?? false;
    var sensitivityCode = Model.GetPropertyIntValue("Label") ?? 0;
    var importanceCode = Model.GetPropertyIntValue("Importance") ?? 1;
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<legend>");

            
            #line 18 "..\..\Views\MailSettings\_MailSettings.cshtml"
        Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n<div");

WriteLiteral(" class=\"form-horizontal mailSettings\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\n\t\t<label");

WriteLiteral(" for=\"importanceSelect\"");

WriteLiteral(" class=\"control-label\"");

WriteLiteral(">");

            
            #line 22 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                                          Write(RESX.Priority);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t\t<select");

WriteLiteral(" id=\'importanceSelect\'");

WriteAttribute("name", Tuple.Create(" name=\'", 990), Tuple.Create("\'", 1067)
, Tuple.Create(Tuple.Create("", 997), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "Importance")
, 997), false)
);

WriteLiteral(" class=\'form-control\'");

WriteLiteral(">\r\n\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\'", 1102), Tuple.Create("\'", 1139)
, Tuple.Create(Tuple.Create("", 1110), Tuple.Create<System.Object, System.Int32>(0
, 1110), false)
);

WriteLiteral(">");

            
            #line 24 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                     Write(RESX.PriorityMinimum);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\'", 1187), Tuple.Create("\'", 1227)
, Tuple.Create(Tuple.Create("", 1195), Tuple.Create<System.Object, System.Int32>(1
, 1195), false)
);

WriteLiteral(">");

            
            #line 25 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                    Write(RESX.PriorityNormal);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\'", 1274), Tuple.Create("\'", 1312)
, Tuple.Create(Tuple.Create("", 1282), Tuple.Create<System.Object, System.Int32>(2
, 1282), false)
);

WriteLiteral(">");

            
            #line 26 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                   Write(RESX.PriorityMaximum);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t</select>\n\t</div>\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\n\t\t<label");

WriteLiteral(" for=\"sensitivitySelect\"");

WriteLiteral(" class=\"control-label\"");

WriteLiteral(">");

            
            #line 30 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                                          Write(RESX.Label);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t\t<select");

WriteLiteral(" id=\'sensitivitySelect\'");

WriteAttribute("name", Tuple.Create(" name=\'", 1525), Tuple.Create("\'", 1597)
, Tuple.Create(Tuple.Create("", 1532), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "Label")
, 1532), false)
);

WriteLiteral(" class=\'form-control\'");

WriteLiteral(">\r\n\t\t\t<option");

WriteLiteral(" value=\'0\'");

WriteLiteral(">");

            
            #line 32 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                      Write(RESX.Normal);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t<option");

WriteLiteral(" value=\'1\'");

WriteLiteral(">");

            
            #line 33 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                      Write(RESX.Personal);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t<option");

WriteLiteral(" value=\'2\'");

WriteLiteral(">");

            
            #line 34 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                      Write(RESX.Private);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t<option");

WriteLiteral(" value=\'3\'");

WriteLiteral(">");

            
            #line 35 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                      Write(RESX.CPD);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t</select>\n\t</div>\r\n\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"col-sm-12\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"checkbox\"");

WriteLiteral(">\r\n\t\t\t\t<label>\r\n\t\t\t\t\t<input");

WriteLiteral(" type=\'checkbox\'");

WriteLiteral(" id=\'needDeliveryReportCheck\'");

WriteAttribute("name", Tuple.Create(" name=\'", 2003), Tuple.Create("\'", 2085)
, Tuple.Create(Tuple.Create("", 2010), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "DeliveryRequest")
, 2010), false)
);

WriteLiteral(" style=\'width:13px !important;\'");

WriteLiteral(">");

            
            #line 43 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                                                       Write(RESX.NotifyDeliveryMessage);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</label>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"form-group labelLessWeight\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" class=\"col-sm-12\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"checkbox\"");

WriteLiteral(">\r\n\t\t\t\t<label>\r\n\t\t\t\t\t<input");

WriteLiteral(" type=\'checkbox\'");

WriteLiteral(" id=\'needReadedReportCheck\'");

WriteAttribute("name", Tuple.Create(" name=\'", 2359), Tuple.Create("\'", 2437)
, Tuple.Create(Tuple.Create("", 2366), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "ReadRequest")
, 2366), false)
);

WriteLiteral(" style=\'width:13px !important;\'");

WriteLiteral(">");

            
            #line 52 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                                                                   Write(RESX.NotifyReadingMessage);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</label>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t\r\n\r\n\tfunction validateSettingsForm() {\r\n\t\treturn true;\r\n\t}\r\n\r\n    $(doc" +
"ument).ready(function () {\r\n        $(\'#importanceSelect\').val(\'");

            
            #line 67 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                Write(importanceCode);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t    $(\'#sensitivitySelect\').val(\'");

            
            #line 68 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                 Write(sensitivityCode);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t    $(\'#needDeliveryReportCheck\').attr(\'checked\', ");

            
            #line 69 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                              Write(needDeliveryReport.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n        $(\'#needReadedReportCheck\').attr(\'checked\', ");

            
            #line 70 "..\..\Views\MailSettings\_MailSettings.cshtml"
                                           Write(needReadedReport.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t    $(\'#importanceSelect\').selectpicker();\r\n\t    $(\'#sensitivitySelect\').selec" +
"tpicker();\r\n\t});\r\n</script>\n");
        }
    }
}
#pragma warning restore 1591
