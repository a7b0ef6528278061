namespace JalmeZo.Web.Settings.Views.Localization
{
	#line 2 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
	using System;
	
	#line default
	#line hidden
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.WebPages;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	
	#line 1 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
	using JalmeZo.Web.Models;
	
	#line default
	#line hidden
	using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Culture;
	using JalmeZo.Web.Controllers;
	using JalmeZo.Web.Helpers;
	using System.Web.Script.Serialization;
	using Dravodor.JalmeZo.ObjectModel.Resource;
	using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
	using Dravodor.JalmeZo.ApplicationServer.Data.DS;
	using JalmeZo.Web.Extenders;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Localization/_LocalizationdSettings.cshtml")]
	public class _Page_Views_Localization__LocalizationdSettings_cshtml : System.Web.Mvc.WebViewPage<SettingsFormModel>
	{
		public _Page_Views_Localization__LocalizationdSettings_cshtml()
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
WriteLiteral("\n");


            
            #line 3 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
  
    CultureSettings culture = new CultureSettings();
    bool fromServer = Model.GetPropertyBoolValue("FromServer") ?? culture.CultureSource == CultureSourceType.Server;
    bool currentSystemSettings = Model.GetPropertyBoolValue("CurrentSystemSettings") ?? culture.CultureSource == CultureSourceType.UserSettings;
    bool setByUser = Model.GetPropertyBoolValue("SetByUser") ?? culture.CultureSource == CultureSourceType.CustomCultureInUserSettings;
    string userCultureName = Model.GetPropertyStringValue("UserCultureName");
    if (String.IsNullOrWhiteSpace(userCultureName))
        userCultureName = "en";
    var fromServerId = "fromServer";
    var currentSystemSettingsId = "currentSystemSettings";
    var setByUserId = "setByUser";
    var userCultureNameId = "userCultureName";

#line default
#line hidden
WriteLiteral("\n<legend>");


            
            #line 21 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
 Write(Model.SettingsFormInfo.Description);

#line default
#line hidden
WriteLiteral("</legend>\n\n<div class=\"form-horizontal\">\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");


        
            
            #line 24 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
          Write(fromServerId);

#line default
#line hidden
WriteLiteral("\" class=\"col-sm-3 control-label\">");


                                                               
            
            #line 24 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                                                            Write(Resource.FromServerLabel);

#line default
#line hidden
WriteLiteral("</label>\n\t\t<div class=\"col-sm-9\" style=\"padding-top:8px;\">\n\t\t\t");


       
            
            #line 26 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
  Write(Html.RadioButton(string.Format("Properties[{0}]", "FromServer"), fromServer, (!fromServer ? (object)new { id = fromServerId } : new { id = fromServerId, @checked = "checked" })));

#line default
#line hidden
WriteLiteral("\n\t\t</div>\n\t</div>\n\t\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");


        
            
            #line 30 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
          Write(currentSystemSettingsId);

#line default
#line hidden
WriteLiteral("\" class=\"col-sm-3 control-label\">");


                                                                              
            
            #line 30 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                                                                                            Write(Resource.CurrentSystemSettingsLabel);

#line default
#line hidden
WriteLiteral("</label>\n\t\t<div class=\"col-sm-9\" style=\"padding-top:8px;\">\n\t\t\t");


       
            
            #line 32 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
  Write(Html.RadioButton(string.Format("Properties[{0}]", "CurrentSystemSettings"), currentSystemSettings, (!currentSystemSettings ? (object)new { id = currentSystemSettingsId } : new { id = currentSystemSettingsId, @checked = "checked" })));

#line default
#line hidden
WriteLiteral("\n\t\t</div>\n\t</div>\n\t\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");


        
            
            #line 36 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
          Write(setByUserId);

#line default
#line hidden
WriteLiteral("\" class=\"col-sm-3 control-label\">");


                                                                    
            
            #line 36 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                                                                    Write(Resource.SetByUserLabel);

#line default
#line hidden
WriteLiteral("</label>\n\t\t<div class=\"col-sm-9\" style=\"padding-top:8px;\">\n\t\t\t");


       
            
            #line 38 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
  Write(Html.RadioButton(string.Format("Properties[{0}]", "SetByUser"), setByUser, (!setByUser ? (object)new { id = setByUserId } : new { id = setByUserId, @checked = "checked" })));

#line default
#line hidden
WriteLiteral("\n\n\t\t\t<select id=\'");


                   
            
            #line 40 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                           Write(userCultureNameId);

#line default
#line hidden
WriteLiteral("\' name=\'");


                                                   
            
            #line 40 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                                                  Write(string.Format("Properties[{0}]", "UserCultureName"));

#line default
#line hidden
WriteLiteral("\' style=\'width : 200px\'>\n\t\t\t\t<option value=\'en\'>English</option>\n\t\t\t\t<option value=\'ru\'>Русский</option>\n\t\t\t\t<option value=\'uk\'>Українська</option>\n\t\t\t</select>\n\t\t</div>\n\t</div>\n</div>\n\n\n<script type=\"text/javascript\">\n\t$(function () {\n\t\tvar $fromServerRadioButtonId = $(\'#");


        
            
            #line 49 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                           Write(fromServerId);

#line default
#line hidden
WriteLiteral("\');\n\t\tvar $currentSystemSettingsRadioButtonId = $(\'#");


        
            
            #line 50 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                     Write(currentSystemSettingsId);

#line default
#line hidden
WriteLiteral("\');\n\t\tvar $setByUserRadioButtonId = $(\'#");


        
            
            #line 51 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                               Write(setByUserId);

#line default
#line hidden
WriteLiteral("\');\n\t\tvar $userCultureNameSelectId = $(\'#");


        
            
            #line 52 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                  Write(userCultureNameId);

#line default
#line hidden
WriteLiteral("\');\n\n\t\t$fromServerRadioButtonId.click(function () {\n\t\t\t$fromServerRadioButtonId.val(\'True\');\n\t\t\t$currentSystemSettingsRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t\t$setByUserRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t});\n\n\t\t$currentSystemSettingsRadioButtonId.click(function () {\n\t\t\t$fromServerRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t\t$currentSystemSettingsRadioButtonId.val(\'True\');\n\t\t\t$setByUserRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t});\n\n\t\t$setByUserRadioButtonId.click(function () {\n\t\t\t$fromServerRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t\t$currentSystemSettingsRadioButtonId.val(\'False\').removeAttr(\'checked\');\n\t\t\t$setByUserRadioButtonId.val(\'True\');\n\t\t});\n\n\t\t$userCultureNameSelectId.val(\'");


        
            
            #line 68 "..\..\Views\Localization\_LocalizationdSettings.cshtml"
                                 Write(userCultureName);

#line default
#line hidden
WriteLiteral("\');\n\t\t$userCultureNameSelectId.change(function () {\n\t\t\t$setByUserRadioButtonId.click();\n\t\t});\n\t});\n\n</script>");


		}
	}
}
#pragma warning restore 1591
