#pragma warning disable 1591

namespace JalmeZo.Web.Settings.Views.WebSettings
{
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Script.Serialization;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.Modules;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using System.Web.UI.WebControls;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/WebSettings/_WebSettings.cshtml")]
    public class _Page_Views_WebSettings__WebSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_WebSettings__WebSettings_cshtml()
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
            
            #line 17 "..\..\Views\WebSettings\_WebSettings.cshtml"
   var defaultValue = new WebClientSettings();
	
	var rowCount = Model.GetPropertyIntValue("GridRowCount") ?? defaultValue.GridRowCount;
	var reloadTimeout = Model.GetPropertyIntValue("GridReloadTimeout") ?? defaultValue.GridReloadTimeout;
	var isShowDocumentInNewWindow = Model.GetPropertyBoolValue("ShowDocumentInNewWindow") ?? defaultValue.ShowDocumentInNewWindow;
	var isReturnToPreviousPage = Model.GetPropertyBoolValue("ReturnToPreviousPage") ?? defaultValue.ReturnToPreviousPage;
	var isNotifyOnExitFromDocumentOnEdit = Model.GetPropertyBoolValue("NotifyOnExitFromDocumentOnEdit") ?? defaultValue.NotifyOnExitFromDocumentOnEdit;
	var isLiteModeEnabled = Model.GetPropertyBoolValue("LiteMode") ?? defaultValue.LiteMode;
	var liteModePosition = Model.GetPropertyStringValue("LiteModePosition");
	var liteModePositionList = new List<SelectListItem> {
			new SelectListItem { Text = Resource.Disabled, Value = LiteModePositionEnum.None.ToString ( ), Selected = string.CompareOrdinal(liteModePosition, LiteModePositionEnum.None.ToString ( )) == 0 },
			new SelectListItem { Text = Resource.BeforeCard, Value = LiteModePositionEnum.BeforeCard.ToString ( ), Selected = string.CompareOrdinal(liteModePosition, LiteModePositionEnum.BeforeCard.ToString ( )) == 0 },
			new SelectListItem { Text = Resource.AfterCard, Value = LiteModePositionEnum.AfterCard.ToString ( ), Selected = string.CompareOrdinal(liteModePosition, LiteModePositionEnum.AfterCard.ToString ( )) == 0 }
		};

	var gridRowCountID = "gridRowCountTextBox";
	var gridReloadTimeoutID = "gridReloadTimeoutTextBox";
	var showDocumentInNewWindowID = "showDocumentInNewWindowCheckBox";
	var returnToPreviousPageID = "returnToPreviousPageCheckBoxId";
	var notifyOnExitFromDocumentOnEditID = "notifyOnExitFromDocumentOnEditID";
	var liteModePositionListID = "liteModePositionSelect";
	var minRowCount = 5;
	var maxRowCount = 200;
	var minTImeout = 0;
	var maxTimeout = 600;

            
            #line default
            #line hidden
WriteLiteral("\n<legend>");

            
            #line 50 "..\..\Views\WebSettings\_WebSettings.cshtml"
Write(Model.SettingsFormInfo.Description);

            
            #line default
            #line hidden
WriteLiteral("</legend>\n\n<div>\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");

            
            #line 53 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(gridRowCountID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 53 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                     Write(Resource.RowCointInGrid);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t\t<input class=\"form-control text-align-left\" id=\"");

            
            #line 54 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                 Write(gridRowCountID);

            
            #line default
            #line hidden
WriteLiteral("\" max=\"");

            
            #line 54 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                  Write(maxRowCount);

            
            #line default
            #line hidden
WriteLiteral("\" min=\"");

            
            #line 54 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                        Write(minRowCount);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 54 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                                              Write(string.Format("Properties[{0}]", "GridRowCount"));

            
            #line default
            #line hidden
WriteLiteral("\" type=\"number\" value=\"");

            
            #line 54 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                                                                                                                  Write(rowCount);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\t</div>\n\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");

            
            #line 57 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(gridReloadTimeoutID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 57 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(Resource.RefreshGridTimeout);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t\t<input class=\"form-control text-align-left\" id=\"");

            
            #line 58 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                 Write(gridReloadTimeoutID);

            
            #line default
            #line hidden
WriteLiteral("\" max=\"");

            
            #line 58 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                        Write(maxTimeout);

            
            #line default
            #line hidden
WriteLiteral("\" min=\"");

            
            #line 58 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                               Write(minTImeout);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 58 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                                                      Write(string.Format("Properties[{0}]", "GridReloadTimeout"));

            
            #line default
            #line hidden
WriteLiteral("\" type=\"number\" value=\"");

            
            #line 58 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                                                                                                                                                               Write(reloadTimeout);

            
            #line default
            #line hidden
WriteLiteral("\"/>\n\t</div>\n\t\n\t<div class=\"form-group labelLessWeight\">\n\t\t\t");

            
            #line 61 "..\..\Views\WebSettings\_WebSettings.cshtml"
       Write(Html.CheckBox(string.Format("Properties[{0}]", "ShowDocumentInNewWindow"), isShowDocumentInNewWindow, new { id = showDocumentInNewWindowID }));

            
            #line default
            #line hidden
WriteLiteral("\n\t\t\t<label for=\"");

            
            #line 62 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(showDocumentInNewWindowID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 62 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                           Write(Resource.ShowDocumentInNewWindow);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t</div>\n\n\t<div class=\"form-group labelLessWeight\">\n\t\t\t");

            
            #line 65 "..\..\Views\WebSettings\_WebSettings.cshtml"
       Write(Html.CheckBox(string.Format("Properties[{0}]", "ReturnToPreviousPage"), isReturnToPreviousPage, new { id = returnToPreviousPageID }));

            
            #line default
            #line hidden
WriteLiteral("\n\t\t\t<label for=\"");

            
            #line 66 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(returnToPreviousPageID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 66 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                       Write(Resource.ReturnToPreviousPage);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t</div>\n\n\t<div class=\"form-group labelLessWeight\">\n\t\t\t");

            
            #line 69 "..\..\Views\WebSettings\_WebSettings.cshtml"
       Write(Html.CheckBox(string.Format("Properties[{0}]", "NotifyOnExitFromDocumentOnEdit"), isNotifyOnExitFromDocumentOnEdit, new { id = notifyOnExitFromDocumentOnEditID }));

            
            #line default
            #line hidden
WriteLiteral("\n\t\t\t<label for=\"");

            
            #line 70 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(notifyOnExitFromDocumentOnEditID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 70 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                               Write(Resource.NotifyOnExitFromDocumentOnEdit);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t</div>\n\t\n\t<div class=\"form-group labelLessWeight\">\n\t\t<label for=\"");

            
            #line 73 "..\..\Views\WebSettings\_WebSettings.cshtml"
           Write(liteModePositionListID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"control-label\">");

            
            #line 73 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(Resource.LiteMode);

            
            #line default
            #line hidden
WriteLiteral("</label>\n\t\t\n\t\t");

            
            #line 75 "..\..\Views\WebSettings\_WebSettings.cshtml"
   Write(Html.DropDownList(string.Format("Properties[{0}]", "LiteModePosition"), liteModePositionList, new { id = liteModePositionListID, @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral("\n\n\t</div>\n\n</div>\n\n<script type=\"text/javascript\">\n\t$(function () {\n\t\tvar $textBox = $(" +
"\"#");

            
            #line 84 "..\..\Views\WebSettings\_WebSettings.cshtml"
     Write(gridRowCountID);

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t$textBox.css(\"text-align\", \"left\");\n\n\t\tvar $textBox2 = $(\"#");

            
            #line 87 "..\..\Views\WebSettings\_WebSettings.cshtml"
      Write(gridReloadTimeoutID);

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t$textBox2.css(\"text-align\", \"left\");\n\t});\n\n\tfunction validateSettingsForm() {\n\t" +
"\tvar gridRowCount = parseInt($(\"#");

            
            #line 92 "..\..\Views\WebSettings\_WebSettings.cshtml"
                              Write(gridRowCountID);

            
            #line default
            #line hidden
WriteLiteral("\").val());\n\t\tvar gridReloadTimeout = parseInt($(\"#");

            
            #line 93 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                 Write(gridReloadTimeoutID);

            
            #line default
            #line hidden
WriteLiteral("\").val());\n\n\t\tif (isNaN(gridRowCount) || gridRowCount < ");

            
            #line 95 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                      Write(minRowCount);

            
            #line default
            #line hidden
WriteLiteral(") {\n\t\t\tShowError(\"");

            
            #line 96 "..\..\Views\WebSettings\_WebSettings.cshtml"
                 Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 96 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(string.Format(Resource.NumberGridRowLess, minRowCount));

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t\treturn false;\n\t\t}\n\n\t\tif (gridRowCount > ");

            
            #line 99 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                  Write(maxRowCount);

            
            #line default
            #line hidden
WriteLiteral(") {\n\t\t\tShowError(\"");

            
            #line 100 "..\..\Views\WebSettings\_WebSettings.cshtml"
                 Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 100 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(string.Format(Resource.NumberGridRowMore, maxRowCount));

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t\treturn false;\n\t\t}\n\n\t\tif (isNaN(gridReloadTimeout) || gridReloadTimeout " +
"< ");

            
            #line 103 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(minTImeout);

            
            #line default
            #line hidden
WriteLiteral(") {\n\t\t\tShowError(\"");

            
            #line 104 "..\..\Views\WebSettings\_WebSettings.cshtml"
                 Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\", \"");

            
            #line 104 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(Resource.RenewalPeriod);

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t\treturn false;\n\t\t}\n\n\t\tif (gridReloadTimeout > ");

            
            #line 107 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                     Write(maxTimeout);

            
            #line default
            #line hidden
WriteLiteral(") {\n\t\t\tShowError(\"");

            
            #line 108 "..\..\Views\WebSettings\_WebSettings.cshtml"
                 Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("\",\"");

            
            #line 108 "..\..\Views\WebSettings\_WebSettings.cshtml"
                                          Write(string.Format(Resource.RenewalPeriodMore, maxTimeout));

            
            #line default
            #line hidden
WriteLiteral("\");\n\t\t\treturn false;\n\t\t}\n\n\t\treturn true;\n\t}\n</script>");

        }
    }
}
#pragma warning restore 1591
