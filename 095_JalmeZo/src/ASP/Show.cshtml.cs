#pragma warning disable 1591

namespace ASP
{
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
    using JalmeZo.Web.Settings.Views.Settings;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Settings;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Settings/_Show.cshtml")]
    public class _Views_Settings__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Views_Settings__Show_cshtml()
        {
        }
        public override void Execute()
        {
 
	string formName = "JalmeZo Web ";
	if(Model.SettingsFormInfo != null)
	{
		formName += Model.SettingsFormInfo.Name; 
	}
	ViewBag.Title = formName;

WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"settings-panel\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"settings-navigation-panel\"");

WriteLiteral(">\r\n");

		ISettingsFormInfo[] settingsFormInfos = FormManager.SettingsFormInfos;		
		string formNameToSave = "mainForm";

WriteLiteral("\t\t<div");

WriteLiteral(" class=\"expandable-button-div\"");

WriteLiteral(">\r\n\t\t\t<button");

WriteLiteral(" class=\"expandable-button btn btn-sm btn-primary\"");

WriteLiteral(">");

           Write(Resource.ShowMenu);

WriteLiteral("</button>\r\n\t\t</div>\r\n");

Write(Html.Raw("<ul class=\"nav nav-pills nav-stacked expandable-settings-list\">"));

 foreach (ISettingsFormInfo settingsFormInfo in settingsFormInfos)
		{

WriteLiteral("\t\t\t<li");

WriteAttribute("id", Tuple.Create(" id=\"", 787), Tuple.Create("\"", 820)
            
            #line 56 "..\..\Views\Settings\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 792), Tuple.Create<System.Object, System.Int32>(settingsFormInfo.UniqueName
            
            #line default
            #line hidden
, 792), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 821), Tuple.Create("\"", 922)
            
            #line 56 "..\..\Views\Settings\_Show.cshtml"
   , Tuple.Create(Tuple.Create("", 829), Tuple.Create<System.Object, System.Int32>((settingsFormInfo.UniqueName.CompareTo(Model.FormUniqueName) == 0) ? "active" : string.Empty
            
            #line default
            #line hidden
, 829), false)
);

WriteLiteral("><a");

WriteAttribute("href", Tuple.Create(" href=\"", 926), Tuple.Create("\"", 976)
            
            #line 56 "..\..\Views\Settings\_Show.cshtml"
                                                                                              , Tuple.Create(Tuple.Create("", 933), Tuple.Create("/Settings/Show/", 933), true)
            
            #line 56 "..\..\Views\Settings\_Show.cshtml"
          , Tuple.Create(Tuple.Create("", 948), Tuple.Create<System.Object, System.Int32>(settingsFormInfo.UniqueName
            
            #line default
            #line hidden
, 948), false)
);

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 982), Tuple.Create("\"", 1010)
            
            #line 56 "..\..\Views\Settings\_Show.cshtml"
                                                                                                                 , Tuple.Create(Tuple.Create("", 988), Tuple.Create<System.Object, System.Int32>(settingsFormInfo.Icon
            
            #line default
            #line hidden
, 988), false)
);

WriteLiteral(" height=\"32\"");

WriteLiteral(" width=\"32\"");

WriteLiteral("/> ");

                                                          Write(settingsFormInfo.Name);

WriteLiteral("</a></li>\r\n");

 }

Write(Html.Raw("</ul>"));

WriteLiteral("\r\n\t</div>\r\n\t\r\n\t<div");

WriteLiteral(" class=\"settings-control ObjectContainer\"");

WriteLiteral(" style=\"padding: 0 5px 15px 15px;\"");

WriteLiteral(">\r\n");

  using (Html.BeginForm("Save", "Settings", FormMethod.Post, new { id = formNameToSave}))
		{
			
#line default
#line hidden
          Write(Html.Hidden("FormUniqueName",Model.FormUniqueName));
          Html.RenderPartial(Model.SettingsFormInfo.URL, Model);
			if(Model.SettingsFormInfo.ShowSaveButton)
			{

WriteLiteral("\t\t\t\t\t<br/>");

WriteLiteral("<button");

WriteLiteral(" id=\"settingsSubmitButton\"");

WriteLiteral(" class=\"btn btn-success pull-left\"");

WriteLiteral(">");

                                        Write(Resource.Save);

WriteLiteral("</button>\r\n");

          if( ViewBag.ResultSettings )
				{

WriteLiteral("\t\t\t\t\t\t<div");

WriteLiteral(" class=\"saveresult alert alert-success\"");

WriteLiteral(" style=\"padding: 5px;\"");

WriteLiteral(">");

											 Write(Resource.Saved);

WriteLiteral("</div>\r\n");

				}
			}
		}

WriteLiteral("\t</div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\t\tadviseOnResizeEventForToggle();\r\n\r\n\t\t$(\'.expandable-button\'" +
")." +
"click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar $clickedButton =" +
" $(this);\r\n\t\t\tvar $expandableSettingsList = $(\'.expandable-settings-list\');\r\n\t\t" +
"\t$expandableSettingsList.slideToggle(\"slow\", function () {\r\n\t\t\t\tif ($expandable" +
"SettingsList.is(\':Visible\')) {\r\n\t\t\t\t\t$clickedButton.text(\'");

            
            #line 116 "..\..\Views\Settings\_Show.cshtml"
                                                             Write(Resource.HideMenu);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\t$clickedButton.text(\'");

            
            #line 120 "..\..\Views\Settings\_Show.cshtml"
                                                             Write(Resource.ShowMenu);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\t});\r\n\r\n\tvar dontResize = true;\r\n</scrip" +
"t>\r\n\r\n");

 if(Model.SettingsFormInfo.ShowSaveButton)
{

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t\t$(document).ready(function () {\r\n\t\t\t$(\'.saveresult\').insertBefore($(\'." +
"settings-panel\')).delay(3000).fadeOut(\"fast\", function () { $(this).remove(); });\r" +
"\n\t\t});\r\n\r\n\t\t$(\'#settingsSubmitButton\').button().click(function (event) {\n\t\t\te" +
"vent.preventDefault();\n\r\n\t\t\tif (typeof(validateSettingsForm) != \'function" +
"\' || validateSettingsForm()) {\n\t\t\t\t$(\'#");

            
            #line 147 "..\..\Views\Settings\_Show.cshtml"
                     Write(formNameToSave);

            
            #line default
            #line hidden
WriteLiteral("\').submit();\n\t\t\t}\n\t\t});\n\t</script>\r\n");

}

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
