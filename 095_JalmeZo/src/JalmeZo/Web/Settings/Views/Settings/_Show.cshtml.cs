#pragma warning disable 1591

namespace JalmeZo.Web.Settings.Views.Settings
{
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Settings/_Show.cshtml")]
    public class _Page_Views_Settings__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_Settings__Show_cshtml()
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
WriteLiteral("\r\n<div class=\"settings-panel\">\r\n\t<div class=\"settings-navigation-panel\">\r\n");

            
            #line 4 "..\..\Views\Settings\_Show.cshtml"
 
	var forms = Modules.FormManager.SettingsFormInfos;
	string mainFormID = "mainForm";

            
            #line default
            #line hidden
WriteLiteral("\t\t<div class=\"expandable-button-div\">\r\n\t\t\t<button class=\"expandable-button btn btn-sm btn-primary\">");

            
            #line 8 "..\..\Views\Settings\_Show.cshtml"
                                                                   Write(Resource.ShowMenu);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t</div>\r\n");

            
            #line 10 "..\..\Views\Settings\_Show.cshtml"
	
	Write(Html.Raw("<ul class=\"nav nav-pills nav-stacked expandable-settings-list\">"));

	foreach (var form in forms)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<li id=\"");

            
            #line 13 "..\..\Views\Settings\_Show.cshtml"
           Write(form.UniqueName);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"");

            
            #line 13 "..\..\Views\Settings\_Show.cshtml"
                              Write(form.UniqueName.CompareTo(Model.FormUniqueName) == 0 ? "active" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral("\"><a href=\"/Settings/Show/");

            
            #line 13 "..\..\Views\Settings\_Show.cshtml"
                                                                                                       Write(form.UniqueName);

            
            #line default
            #line hidden
WriteLiteral("\"><img src=\"");

            
            #line 13 "..\..\Views\Settings\_Show.cshtml"
                                                                                                                      Write(form.Icon);

            
            #line default
            #line hidden
WriteLiteral("\" height=\"32\" width=\"32\"/> ");

            
            #line 13 "..\..\Views\Settings\_Show.cshtml"
                                                                                                                                     Write(form.Name);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 14 "..\..\Views\Settings\_Show.cshtml"
	}

	Write(Html.Raw("</ul>"));

            
            #line default
            #line hidden
WriteLiteral("\t</div>\r\n\t\r\n\t<div class=\"settings-control ObjectContainer\" style=\"padding: 0 5px 15" +
"px 15px;\">\r\n");

            
            #line 22 "..\..\Views\Settings\_Show.cshtml"

		using (Html.BeginForm("Save", "Settings", FormMethod.Post, new { id = mainFormID }))
		{
			
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\Settings\_Show.cshtml"
       Write(Html.Hidden("FormUniqueName", Model.FormUniqueName));

            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\Settings\_Show.cshtml"
       Html.RenderPartial(Model.SettingsFormInfo.URL, Model);

            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\Settings\_Show.cshtml"
			   
				if (Model.SettingsFormInfo.ShowSaveButton)
				{
				
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<br/>");

WriteLiteral("<button id=\"settingsSubmitButton\" class=\"btn btn-success pull-left\">");

            
            #line 29 "..\..\Views\Settings\_Show.cshtml"
                       Write(Resource.Save);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n");

            
            #line 30 "..\..\Views\Settings\_Show.cshtml"
                    if (ViewBag.ResultSettings)
                    {
						
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t<div class=\"saveresult alert alert-success\" style=\"padding: 5px;\">");

            
            #line 32 "..\..\Views\Settings\_Show.cshtml"
                                                                                            Write(Resource.Saved);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 33 "..\..\Views\Settings\_Show.cshtml"
				
					}
				}

		}

            
            #line default
            #line hidden
WriteLiteral("\t</div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\t$(function () {\r\n\t\tadviseOnResi" +
"zeEventForToggle();\r\n\r\n\t\t$(\'.expandable-button\').click(function (event) {\r\n\t\t\tevent.p" +
"reventDefault();\r\n\t\t\tvar $clickedButton = $(this);\r\n\t\t\tvar $expandableSettingsList =" +
" $(\'.expandable-settings-list\');\r\n\t\t\t$expandableSettingsList.slideToggle(\"slow\", funct" +
"ion () {\r\n\t\t\t\tif ($expandableSettingsList.is(\':Visible\')) {\r\n\t\t\t\t\t$clickedButton.t" +
"ext(\'");

            
            #line 49 "..\..\Views\Settings\_Show.cshtml"
                             Write(Resource.HideMenu);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\t$clickedButton.text(\'");

            
            #line 52 "..\..\Views\Settings\_Show.cshtml"
                             Write(Resource.ShowMenu);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\t});\r\n\r\n\tvar dontResize = true;\r\n</script>\r\n\r\n");

            
            #line 60 "..\..\Views\Settings\_Show.cshtml"
 if (Model.SettingsFormInfo.ShowSaveButton)
 {

            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\t$(document).ready(function () {\r\n\t\t\t$(\'.sav" +
"eresult\').insertBefore($(\'.settings-panel\')).delay(3000).fadeOut(\"fast\", function () { $(" +
"this).remove(); });\r\n\t\t});\r\n\r\n\t\t$(\'#settingsSubmitButton\').button().click(function (eve" +
"nt) {\n\t\t\tevent.preventDefault();\n\r\n\t\t\tif (typeof(validateSettingsForm) != \'function\'" +
" || validateSettingsForm()) {\n\t\t\t\t$(\'#");

            
            #line 69 "..\..\Views\Settings\_Show.cshtml"
                        Write(mainFormID);

            
            #line default
            #line hidden
WriteLiteral("\').submit();\n\t\t\t}\n\t\t});\n\t</script>\r\n");

            
            #line 72 "..\..\Views\Settings\_Show.cshtml"
 }

            
            #line default
            #line hidden
WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
