#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;

    using JalmeZo.Web.Extenders;
    
    #line 3 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_ImportanceButton.cshtml")]
    public class _Views_OutboundMessage_Buttons__ImportanceButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_OutboundMessage_Buttons__ImportanceButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
  


	if (Model.EditMode == EditMode.ViewOnly)
	{
		return;
	}

	var importanceHigh = "importanceHigh-button";
	var importanceLow = "importanceLow-button";
	var importance = "importance-Button";

	var importanceValue = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.OutboundMessage.Buttons.ImportanceButtonActionFormInfo.FormUniqueName, "Importance") as System.Nullable<System.Int32>;

	
            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-group\"");

WriteLiteral(">\n\t<button");

WriteLiteral(" type=\"button\"");

WriteAttribute("id", Tuple.Create(" id=\"", 765), Tuple.Create("\"", 785)
, Tuple.Create(Tuple.Create("", 770), Tuple.Create<System.Object, System.Int32>(importanceHigh
, 770), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" data-toggle=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 831), Tuple.Create("\"", 860)
, Tuple.Create(Tuple.Create("", 839), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.PriorityMax
, 839), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 870), Tuple.Create("\"", 959)
, Tuple.Create(Tuple.Create("", 876), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.PriorityMax.png")
, 876), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 960), Tuple.Create("\"", 987)
, Tuple.Create(Tuple.Create("", 966), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.PriorityMax
, 966), false)
);

WriteLiteral(" />\r\n\t</button>\n\t<button");

WriteLiteral(" type=\"button\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1026), Tuple.Create("\"", 1045)
, Tuple.Create(Tuple.Create("", 1031), Tuple.Create<System.Object, System.Int32>(importanceLow
, 1031), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" data-toggle=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1091), Tuple.Create("\"", 1120)
, Tuple.Create(Tuple.Create("", 1099), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.PriorityMin
, 1099), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1130), Tuple.Create("\"", 1219)
, Tuple.Create(Tuple.Create("", 1136), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.PriorityMin.png")
, 1136), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1220), Tuple.Create("\"", 1247)
, Tuple.Create(Tuple.Create("", 1226), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.PriorityMin
, 1226), false)
);

WriteLiteral(" />\r\n\t</button>\n</div>\n\n\n");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.OutboundMessage.Buttons.ImportanceButtonActionFormInfo.FormUniqueName, "Importance"), (System.Nullable<System.Int32>)(importanceValue.HasValue ? ((System.Nullable<System.Int32>)importanceValue.GetValueOrDefault()) : ((System.Nullable<System.Int32>)((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Medium))), new { @id = importance }));

WriteLiteral("\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

Write(importanceHigh);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

Write(importanceHigh);

WriteLiteral("\' });\r\n\t$(\"#");

Write(importanceHigh);

WriteLiteral("\").click(function (event) {\r\n\t\tevent.stopImmediatePropagation();\r\n\r\n\t\tif ($(this)." +
"hasClass(\'active\')){\r\n\t\t\t$(this).removeClass(\'active\');\r\n\t\t}\r\n\t\telse\r\n\t\t{\r" +
"\n\t\t\t$(\"#");

Write(importanceLow);

WriteLiteral("\").removeClass(\'active\');\r\n\t\t\t$(this).addClass(\'active\');\r\n\t\t}\r\n\r\n\t\tchang" +
"eImportance();\r\n\t});\r\n\r\n\t$(\"#");

Write(importanceLow);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

Write(importanceLow);

WriteLiteral("\' });\r\n\t$(\"#");

Write(importanceLow);

WriteLiteral("\").click(function (event) {\r\n\t\tevent.stopImmediatePropagation();\r\n\r\n\t\tif ($(this)" +
".hasClass(\'active\')) {\r\n\t\t\t$(this).removeClass(\'active\');\r\n\t\t}\r\n\t\telse {\r\n\t\t\t$(\"" +
"#");

Write(importanceHigh);

WriteLiteral("\").removeClass(\'active\');\r\n\t\t\t$(this).addClass(\'active\');\r\n\t\t}\r\n\r\n\t\tchange" +
"Importance();\r\n\t});\n\n\tfunction updateImportanceButtonState() {\n\t\tvar importance = $(\"#" +
"");

Write(importance);

WriteLiteral("\").val();\n\n\t\tif (importance === \'");
            
            #line 88 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                 Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.High);

            
            #line default
            #line hidden
WriteLiteral("\') {\r\n\t\t\t$(\'#");

            
            #line 89 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
             Write(importanceHigh);

            
            #line default
            #line hidden
WriteLiteral("\').addClass(\'active\');\r\n\t\t\t$(\'#");

            
            #line 90 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
             Write(importanceLow);

            
            #line default
            #line hidden
WriteLiteral("\').removeClass(\'active\');\n\t\t\treturn;\n\t\t}\n\n\t\tif (importance === \'");
            
            #line 94 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                    Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Low);

            
            #line default
            #line hidden
WriteLiteral("\') {\r\n\t\t\t$(\'#");

            
            #line 95 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
             Write(importanceHigh);

            
            #line default
            #line hidden
WriteLiteral("\').removeClass(\'active\');\r\n\t\t\t$(\'#");

            
            #line 96 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
             Write(importanceLow);

            
            #line default
            #line hidden
WriteLiteral("\').addClass(\'active\');\n\t\t\treturn;\n\t\t}\r\n\r\n\t\t$(\'#");

            
            #line 100 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
         Write(importanceHigh);

            
            #line default
            #line hidden
WriteLiteral("\').removeClass(\'active\');\r\n\t\t$(\'#");

            
            #line 101 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
         Write(importanceLow);

            
            #line default
            #line hidden
WriteLiteral("\').removeClass(\'active\');\n\t}\n\n\tfunction changeImportance() {\n\t\tsetImportance(" +
"getCurrentImportanceState());\n\t}\n\n\tfunction getCurrentImportanceState() {\n\t\tif" +
" ($(\'#");

            
            #line 110 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                 Write(importanceHigh);

            
            #line default
            #line hidden
WriteLiteral("\').hasClass(\'active\'))\n\t\t\treturn \'");

            
            #line 111 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.High);

            
            #line default
            #line hidden
WriteLiteral("\';\n\n\t\tif ($(\'#");

            
            #line 113 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                 Write(importanceLow);

            
            #line default
            #line hidden
WriteLiteral("\').hasClass(\'active\'))\n\t\t\treturn \'");

            
            #line 114 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
                Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Low);

            
            #line default
            #line hidden
WriteLiteral("\';\n\n\t\treturn \'");

            
            #line 116 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
             Write((int)Dravodor.JalmeZo.ApplicationServer.Messaging.MessageImportance.Medium);

            
            #line default
            #line hidden
WriteLiteral("\';\n\t}\n\n\tfunction setImportance(importance) {\n\t\t$(\"#");

            
            #line 120 "..\..\Views\OutboundMessage\Buttons\_ImportanceButton.cshtml"
         Write(importance);

            
            #line default
            #line hidden
WriteLiteral("\").val(importance);\n\t}\n\n\tupdateImportanceButtonState();\n</script>\n");

        }
    }
}
#pragma warning restore 1591
