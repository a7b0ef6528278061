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

    /// <summary>
    /// Represent strongly typed razor page
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_ImportanceButton.cshtml")]
    public class _Page_Views_OutboundMessage_Buttons__ImportanceButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {

#line hidden
        public _Page_Views_OutboundMessage_Buttons__ImportanceButton_cshtml()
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




            if (Model.EditMode == JalmeZo.Web.Models.EditMode.ReadOnly)
            {
                return;
            }

            string importanceHighButtonId = "importanceHigh-button";
            string importanceLowButtonId = "importanceLow-button";
            string importancePickerId = "importance-Button";

            int importance = Model.GetPartialPropertyIntValue(ImportanceButtonActionFormInfo.FormUniqueName, "Importance") ?? (int)Importance.Normal;

            WriteLiteral("\n<div class=\"btn-group\">\n\t<button type=\"button\" id=\"");


            Write(importanceHighButtonId);

            WriteLiteral("\" class=\"btn btn-default\" data-toggle=\"button\" title=\"");


            Write(Resource.PriorityMax);

            WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.PriorityMax.png"));

            WriteLiteral("\" alt=\"");


            Write(Resource.PriorityMax);

            WriteLiteral("\" />\r\n\t</button>\n\t<button type=\"button\" id=\"");


            Write(importanceLowButtonId);

            WriteLiteral("\" class=\"btn btn-default\" data-toggle=\"button\" title=\"");


            Write(Resource.PriorityMin);

            WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.PriorityMin.png"));

            WriteLiteral("\" alt=\"");


            Write(Resource.PriorityMin);

            WriteLiteral("\" />\r\n\t</button>\n</div>\n\n\n");


            Write(Html.Hidden(
                        String.Format("PartialProperties[{0}][{1}]",
                                      ImportanceButtonActionFormInfo.FormUniqueName,
                                      "Importance"), importance, new { id = importancePickerId }));

            WriteLiteral("\n\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");


            Write(importanceHighButtonId);

            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


            Write(importanceHighButtonId);

            WriteLiteral("' });\r\n\t$(\"#");


            Write(importanceHighButtonId);

            WriteLiteral("\").click(function (event) {\r\n\t\tevent.stopImmediatePropagation();\r\n\r\n\t\tif ($(this).hasClass('active')){\r\n\t\t\t$(this).removeClass('active');\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\t$(\"#");


            Write(importanceLowButtonId);

            WriteLiteral("\").removeClass('active');\r\n\t\t\t$(this).addClass('active');\r\n\t\t}\r\n\r\n\t\tchangeImportance();\r\n\t});\r\n\r\n\t$(\"#");


            Write(importanceLowButtonId);

            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


            Write(importanceLowButtonId);

            WriteLiteral("' });\r\n\t$(\"#");


            Write(importanceLowButtonId);

            WriteLiteral("\").click(function (event) {\r\n\t\tevent.stopImmediatePropagation();\r\n\r\n\t\tif ($(this).hasClass('active')) {\r\n\t\t\t$(this).removeClass('active');\r\n\t\t}\r\n\t\telse {\r\n\t\t\t$(\"#");


            Write(importanceHighButtonId);

            WriteLiteral("\").removeClass('active');\r\n\t\t\t$(this).addClass('active');\r\n\t\t}\r\n\r\n\t\tchangeImportance();\r\n\t});\n\n\tfunction updateImportanceButtonState() {\n\t\tvar importance = $(\"#");


            Write(importancePickerId);

            WriteLiteral("\").val();\n\n\t\tif (importance === '");


            Write((int)Importance.Maximum);

            WriteLiteral("') {\r\n\t\t\t$('#");


            Write(importanceHighButtonId);

            WriteLiteral("').addClass('active');\r\n\t\t\t$('#");


            Write(importanceLowButtonId);

            WriteLiteral("').removeClass('active');\n\t\t\treturn;\n\t\t}\n\n\t\tif (importance === '");


            Write((int)Importance.Minimum);

            WriteLiteral("') {\r\n\t\t\t$('#");


            Write(importanceHighButtonId);

            WriteLiteral("').removeClass('active');\r\n\t\t\t$('#");


            Write(importanceLowButtonId);

            WriteLiteral("').addClass('active');\n\t\t\treturn;\n\t\t}\r\n\r\n\t\t$('#");


            Write(importanceHighButtonId);

            WriteLiteral("').removeClass('active');\r\n\t\t$('#");


            Write(importanceLowButtonId);

            WriteLiteral("').removeClass('active');\n\t}\n\n\tfunction changeImportance() {\n\t\tsetImportance(getCurrentImportanceState());\n\t}\n\n\tfunction getCurrentImportanceState() {\n\t\tif ($('#");


            Write(importanceHighButtonId);

            WriteLiteral("').hasClass('active'))\n\t\t\treturn '");


            Write((int)Importance.Maximum);

            WriteLiteral("';\n\n\t\tif ($('#");


            Write(importanceLowButtonId);

            WriteLiteral("').hasClass('active'))\n\t\t\treturn '");


            Write((int)Importance.Minimum);

            WriteLiteral("';\n\n\t\treturn '");


            Write((int)Importance.Normal);

            WriteLiteral("';\n\t}\n\n\tfunction setImportance(importance) {\n\t\t$(\"#");


            Write(importancePickerId);

            WriteLiteral("\").val(importance);\n\t}\n\n\tupdateImportanceButtonState();\n</script>\n");

        }
    }
}
#pragma warning restore 1591
