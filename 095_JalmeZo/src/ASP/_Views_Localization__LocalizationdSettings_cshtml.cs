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
    using JalmeZo.Web.Settings.Views.Localization;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Modules;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Localization/_LocalizationdSettings.cshtml")]
    public class _Views_Localization__LocalizationdSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        #line hidden
        public _Views_Localization__LocalizationdSettings_cshtml()
        {
        }
        
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 1 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
 

    var cultureSettings = new CultureSettings();
    var isFromServer = SettingsFormModelExtender.GetPropertyBoolValue(Model, "FromServer") ?? cultureSettings.CultureSource == CultureSourceType.FromServer;
    var isCurrentSystemSettings = SettingsFormModelExtender.GetPropertyBoolValue(Model, "CurrentSystemSettings") ?? cultureSettings.CultureSource == CultureSourceType.CurrentSystemSettings;
    var isSetByUser = SettingsFormModelExtender.GetPropertyBoolValue(Model, "SetByUser") ?? cultureSettings.CultureSource == CultureSourceType.SetByUser;
    var userCultureName = SettingsFormModelExtender.GetPropertyStringValue(Model, "UserCultureName");

    if (string.IsNullOrWhiteSpace(userCultureName))
    {
        userCultureName = "en";
    }

    var fromServerRadioButtonId = "fromServer";
    var currentSystemSettingsRadioButtonId = "currentSystemSettings";
    var setByUserRadioButtonId = "setByUser";
    var userCultureNameSelectId = "userCultureName";

#line default
#line hidden
WriteLiteral("\n\n<legend>");

            
            #line 27 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
Write(Model.SettingsFormInfo.Description);

#line default
#line hidden
WriteLiteral("</legend>\n\n<div>\n\t<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\n\t\t<label");

WriteAttribute("for", Tuple.Create(" for=\"", 1313), Tuple.Create("\"", 1343)
, Tuple.Create(Tuple.Create("", 1319), Tuple.Create<System.Object, System.Int32>(@fromServerRadioButtonId

#line default
#line hidden
, 1319), false)
);

WriteLiteral(" class=\"radio-inline\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 30 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Html.RadioButton(string.Format("Properties[{0}]", "FromServer"), isFromServer, isFromServer ? (object)new { id = fromServerRadioButtonId, @checked = "checked" } : new { id = fromServerRadioButtonId }));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t");

            
            #line 31 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Resource.FromServerLabel);

#line default
#line hidden
WriteLiteral("\r\n\t\t</label>\n\t</div>\n\t\n\t<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\n\t\t<label");

WriteAttribute("for", Tuple.Create(" for=\"", 1743), Tuple.Create("\"", 1784)
, Tuple.Create(Tuple.Create("", 1749), Tuple.Create<System.Object, System.Int32>(@currentSystemSettingsRadioButtonId

#line default
#line hidden
, 1749), false)
);

WriteLiteral(" class=\"radio-inline\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 35 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Html.RadioButton(string.Format("Properties[{0}]", "CurrentSystemSettings"), isCurrentSystemSettings, isCurrentSystemSettings ? (object)new { id = currentSystemSettingsRadioButtonId, @checked = "checked" } : new { id = currentSystemSettingsRadioButtonId }));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t");

            
            #line 36 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Resource.CurrentSystemSettingsLabel);

#line default
#line hidden
WriteLiteral("\r\n\t\t</label>\n\t</div>\n\t\n\t<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\n\t\t<label");

WriteAttribute("for", Tuple.Create(" for=\"", 2250), Tuple.Create("\"", 2279)
, Tuple.Create(Tuple.Create("", 2256), Tuple.Create<System.Object, System.Int32>(@setByUserRadioButtonId

#line default
#line hidden
, 2256), false)
);

WriteLiteral(" class=\"radio-inline\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t");

            
            #line 40 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Html.RadioButton(string.Format("Properties[{0}]", "SetByUser"), isSetByUser, isSetByUser ? (object)new { id = setByUserRadioButtonId, @checked = "checked" } : new { id = setByUserRadioButtonId }));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t");

            
            #line 41 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
       Write(Resource.SetByUserLabel);

#line default
#line hidden
WriteLiteral("\r\n\t\t</label>\n\t\t<select");

WriteAttribute("id", Tuple.Create(" id='", 2638), Tuple.Create("'", 2667)
, Tuple.Create(Tuple.Create("", 2643), Tuple.Create<System.Object, System.Int32>(userCultureNameSelectId

#line default
#line hidden
, 2643), false)
);

WriteAttribute("name", Tuple.Create(" name='", 2668), Tuple.Create("'", 2754)
, Tuple.Create(Tuple.Create("", 2675), Tuple.Create<System.Object, System.Int32>(string.Format("Properties[{0}]", "UserCultureName")

#line default
#line hidden
, 2675), false)
);

WriteLiteral(" class='form-control'");

WriteLiteral(">\n\t\t\t<option");

WriteLiteral(" value='en'");

WriteLiteral(">English</option>\n\t\t\t<option");

WriteLiteral(" value='ru'");

WriteLiteral(">Русский</option>\n\t\t\t<option");

WriteLiteral(" value='uk'");

WriteLiteral(">Українська</option>\n\t\t</select>\n\t</div>\n</div>\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t$(function () {\n\t\tvar $fromServerRadioButtonId = $('#");

            
            #line 59 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                  Write(fromServerRadioButtonId);

#line default
#line hidden
WriteLiteral("');\n\t\tvar $currentSystemSettingsRadioButtonId = $('#");

            
            #line 60 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                              Write(currentSystemSettingsRadioButtonId);

#line default
#line hidden
WriteLiteral("');\n\t\tvar $setByUserRadioButtonId = $('#");

            
            #line 61 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                      Write(setByUserRadioButtonId);

#line default
#line hidden
WriteLiteral("');\n\t\tvar $userCultureNameSelectId = $('#");

            
            #line 62 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                         Write(userCultureNameSelectId);

#line default
#line hidden
WriteLiteral("');\n\n\t\t$fromServerRadioButtonId.click(function () {\n\t\t\t$fromServerRadioButtonId.val" +
"('True');\n\t\t\t$currentSystemSettingsRadioButtonId.val('False').prop('checked'" +
", false);\n\t\t\t$setByUserRadioButtonId.val('False').prop('checked', false);\n\t\t" +
"});\n\n\t\t$currentSystemSettingsRadioButtonId.click(function () {\n\t\t\t$fromServer" +
"RadioButtonId.val('False').prop('checked', false);\n\t\t\t$currentSystemSettingsR" +
"adioButtonId.val('True');\n\t\t\t$setByUserRadioButtonId.val('False').prop('chec" +
"ked', false);\n\t\t});\n\n\t\t$setByUserRadioButtonId.click(function () {\n\t\t\t$fro" +
"mServerRadioButtonId.val('False').prop('checked', false);\n\t\t\t$currentSystemSe" +
"ttingsRadioButtonId.val('False').prop('checked', false);\n\t\t\t$setByUserRadioBu" +
"ttonId.val('True');\n\t\t});\n\n\t\t$userCultureNameSelectId.val('");

            
            #line 85 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                                      Write(userCultureName);

#line default
#line hidden
WriteLiteral("');\n\t\t$userCultureNameSelectId.change(function () {\n\t\t\t$setByUserRadioButtonId." +
"click();\n\t\t});\n\t});\n\n</script>");

        }
    }
}
#pragma warning restore 1591
