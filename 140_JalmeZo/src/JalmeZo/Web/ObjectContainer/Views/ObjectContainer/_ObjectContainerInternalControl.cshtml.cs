#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
    #line 3 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml")]
    public class _Page_Views_ObjectContainer__ObjectContainerInternalControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer__ObjectContainerInternalControl_cshtml()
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



WriteLiteral("\n");

            
            #line 6 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
  
    var currentConfig = ViewBag.WebClientSettings as WebClientSettings;

            
            #line default
            #line hidden
WriteLiteral("\n");







            
            #line 15 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
 if (!Model.HideMainConatianer)
{
    if ((Model.ContainerWidth) != 0)
    {
        var widthPx = (Model.ContainerWidth) + "px"; 

            
            #line default
            #line hidden
 Write((Html.Raw("<div id='"+ Model.MainDivID + "' class='ObjectContainer' style='width:" + widthPx + ";'>")));

            
            #line 19 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
 Write((Html.Raw  ("<div id='"+Model.MainDivID + "' class='ObjectContainer'>")));

            
            #line 21 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }
}

            
            #line default
            #line hidden
WriteLiteral("<script type=\"text/javascript\">\n\n\tvar ");



            
            #line 24 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
               Write(Html.Raw(Model.ModelInJSID));

            
            #line default
            #line hidden
WriteLiteral(" = ");



            
            #line 24 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                    Write(Html.Raw(Model.ToJson()));

            
            #line default
            #line hidden
WriteLiteral(";\n\n\tvar ");



            
            #line 26 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
               Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral(" = ");



            
            #line 26 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                     Write(Html.Raw(string.IsNullOrWhiteSpace(Model.CheckedOIDs)?"new Array();":StringExtender.ToJSArrayString(StringExtender.FromSplitStringToOIDs(Model.CheckedOIDs))));

            
            #line default
            #line hidden
WriteLiteral(";\n\n</script>\n\n<div id=\"");



            
            #line 30 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
   Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ObjectContainerInternal\">\r\n\t\n\t");



            
            #line 32 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
Write(Html.Hidden(Model.MainDivID  + "ModelInJSName", Model.ModelInJSID, new { @class = "ModelInJSName" }));

            
            #line default
            #line hidden
WriteLiteral("\n\n\t<div class=\"SelectesOIDsInfo\" style=\"display: none;\" data-selectesOIDs=\"");



            
            #line 34 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral("\"></div>\n\n");



            
            #line 36 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    
    if (Model.ShowSearchPanel)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div id=\"");



            
            #line 38 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
           Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("-search-panel\">\n");



            
            #line 39 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            
            
            #line default
            #line hidden
            
            #line 39 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
       Html.RenderPartial("~/Views/ObjectContainer/SearchPanel.cshtml", Model); 
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div style=\"clear: both;\"></div>\n\t\t</div>\r\n");



            
            #line 42 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
	}
	else
	{
	
            
            #line default
            #line hidden
WriteLiteral("\t\t<div id=\"");



            
            #line 45 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
           Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("-search-panel\"></div>\r\n");



            
            #line 46 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n");



            
            #line 48 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
 var columnSettings = Model.DefaultColumnSettings; 

            
            #line default
            #line hidden
WriteLiteral("\t\n");



            
            #line 50 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    if (Model.ShowHeader)
    {
	

            
            #line default
            #line hidden
WriteLiteral("\t\t<div id=\"");



            
            #line 52 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        Write(Model.HeaderID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ObjectContainer-Header\">\n\t\t\t<div class=\"ObjectContainer-Header-Title\">\r\n");



            
            #line 54 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
				
				
            
            #line default
            #line hidden
            
            #line 55 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                 if (columnSettings != null)
				{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<div title=\"");



            
            #line 57 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                           Write(columnSettings.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\">");



            
            #line 57 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                      Write(columnSettings.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");



            
            #line 58 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
				}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\r\n");



            
            #line 61 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
		
	}

            
            #line default
            #line hidden
WriteLiteral("\r\n");



            
            #line 63 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
	var sumWidth = 0;
	if(columnSettings != null)
	{
		sumWidth = columnSettings.ColumnsWidth;	
	}

            
            #line default
            #line hidden
WriteLiteral("  \n\t<table style=\"width:");



            
            #line 68 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
           Write(sumWidth == 0 ? "100%" : sumWidth + "px");

            
            #line default
            #line hidden
WriteLiteral(";\">\r\n\n");



            
            #line 70 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
		if (columnSettings != null)
		{ 
			Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerHeader.cshtml", new ObjectContainerHeaderSettings 
			{
				ObjectContainerSettings = this.Model,
				ObjectContainerColumnSettings = columnSettings
			});
		}

            
            #line default
            #line hidden
WriteLiteral("\n\t\t<tbody id=\"");



            
            #line 79 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
             Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ObjectContainer-ObjectList\">\n");



            
            #line 80 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            
            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
       Html.RenderPartial("~/Views/ObjectContainer/ObjectList.cshtml", Model); 
            
            #line default
            #line hidden
WriteLiteral("\t\t</tbody>\n\n\t</table>\n\n\t<div id=\"");



            
            #line 84 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
Write(Model.FooterID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ObjectContainer-Footer\" style=\"position:relative; width:100%;\"><ul id=\"");



            
            #line 84 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                       Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"ObjectContainer-Navigation\"></ul></div>\r\n\n");



            
            #line 86 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"

	if(!Model.DontOpenObjects)
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t<style type=\"text/css\">\n\n\t\t\t[id=\'");



            
            #line 90 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
             Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\'] tbody tr:hover\n\t\t\t{\n\t\t\t\tcolor: rgb(242, 109, 0);\r\n\t\t\t\tcursor:pointer;\r\n\t\t\t}\n\n\t\t</style>\n");



WriteLiteral("\t\t<script type=\"text/javascript\">\n\r\n\t\t\t//var stateUrl = \'");



            
            #line 96 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                      Write(Url.Action("ShowPartial", "ObjectForm"));

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\t\t//var containerID = \'#objectContainer\';\r\n\t\t\t//var itemID = \"objectContainer" +
"\";\n\n\t\t\t//history.replaceState({ oid: \'");



            
            #line 99 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                  Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', url:stateUrl, containerID:containerID, itemID:itemID }, \'\');\n\n\t\t\t$(\'#");



            
            #line 101 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').on(\'click\', \'tbody tr\', function (event) {\n\t\t\t\t//event.stopPropagation();\n\n" +
"\t\t\t\tvar $row = $(this);\n\n" +
"\t\t\t\tif($row.hasClass(\'DontOpen\') || $row.find(\'span .DontOpen\').length == 1)\n\t\t\t\t\treturn;\n\n" +
"\t\t\t\tvar oid = $row.data(\"oid\");\n" +
"\t\t\t\tvar dontShowLinkedDocument = $row.data(\"dontshowlinkeddocument\");\n" +
"\t\t\t\tvar showLinkedDocument = true;\n" +
"\t\t\t\tif(dontShowLinkedDocument)\n\t\t\t\t\tshowLinkedDocument = false;\n\n" +
"\t\t\t\tvar readed = $row.data(\"readed\");\n" +
"\t\t\t\tvar openfunction = $row.data(\"openfunction\");\n" +
"\t\t\t\tvar showDocumentInNewWindow = ");



            
            #line 118 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                        Write(currentConfig.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\n\n\t\t\t\tvar currentPageIndex = $(\'#");



            
            #line 120 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                     Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral(" .CurrentPageIndexItem\').data();\n\n" +
"\t\t\t\tvar $objectContainer = $row.parents(\'.ObjectFormsContainer:first\');\n\n" +
"\t\t\t\tshowDocumentInNewWindow = !(!showDocumentInNewWindow && $objectContainer.length != 0 && !");



            
            #line 123 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                             Write(Model.OpenOnlyInNewTab.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(");\n\n\t\t\t\tvar objectFormEditManager = $.objectFormViewerHelper({\r\n" +
"\t\t\t\t\t$Control: $row,\r\n" +
"\t\t\t\t\tshowDocumentInNewWindow: showDocumentInNewWindow,\r\n" +
"\t\t\t\t\tshowInObjectForm: showDocumentInNewWindow,\r\n" +
"\t\t\t\t\tsavePushState: !");



            
            #line 128 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                 Write(Model.DontPushState.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\tcontainerID: \'#objectContainer\',\r\n" +
"\t\t\t\t\titemID: \"objectContainer\",\r\n" +
"\t\t\t\t\topenFunction: openfunction,\r\n" +
"\t\t\t\t\tobjectOID: oid,\r\n" +
"\t\t\t\t\tshowInDialog: $objectContainer.length == 0,\r\n" +
"\t\t\t\t\tshowLinkedDocument: showLinkedDocument,\r\n" +
"\t\t\t\t\tprefix: \'");



            
            #line 134 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                        Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t\t});\n\n\t\t\t\tobjectFormEditManager.showObject();\n\n\t\t\t\tif (!readed) {\n\t\t\t\t" +
	"\tsetReadingFlags(oid, true, function (){\n\t\t\t\t\t\tif(showDocumentInNewWindow)\n\t\t\t" +
	"\t\t\t\tsetTimeout(function () { ReloadGrid(currentPageIndex, ");



            
            #line 140 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                        Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \"");



            
            #line 140 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                           Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\", \"");



            
            #line 140 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                      Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\"); }, 1000);\n\t\t\t\t\t});\n\n\t\t\t\t\trefreshReadChildrenState(\'");



            
            #line 143 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                               Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t}\n\t\t\t});\n\t\t</script>\r\n");



            
            #line 146 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
	} 

            
            #line default
            #line hidden
WriteLiteral("\n\t<script type=\"text/javascript\">\n\n");



            
            #line 149 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
   
        var autoUpdateContainerFunction = "autoUpdateContainer" + HashCodeHelper.GetStringHashCode(Model.MainDivInternalContainerID);
        var clearTimerFunction = "clearTimers" + HashCodeHelper.GetStringHashCode(Model.MainDivInternalContainerID) + "()";

            
            #line default
            #line hidden
WriteLiteral("\n\t\t$(function () {\n\t\t\t/*for (var existTimer in timers) {\n\t\t\t\tclearTimeout(ti" +
"mers[existTimer]);\n\t\t\t}*/\n\n\t\t\t");



            
            #line 156 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
       Write(Html.Raw(clearTimerFunction + ";"));

            
            #line default
            #line hidden
WriteLiteral("\n\n\t\t\t//timers = [];\n");



            
            #line 159 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            
			if(!Model.DisableAutoUpdateGrid)
			{
            
           Write(Html.Raw(autoUpdateContainerFunction + "(false);"));

			}

            
            #line default
            #line hidden
WriteLiteral("\n\t\t\tvar $table = $(\'#");



            
            #line 163 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                     Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').find(\'table\');\r\n\r\n\t\t\t$table.on(\"afterUpdateObjectContainer\", function () {\r\n\t\t\t\t" +
"_RefreshCheckBoxByOID($table, ");



            
            #line 165 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                           Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t\t});\n\t\t});\n\n");



WriteLiteral("\t\tfunction ");



            
            #line 169 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            Write(Html.Raw(clearTimerFunction));

            
            #line default
            #line hidden
WriteLiteral(" {\n\t\t\tif(timers == null)\n\t\t\t\treturn;\n\n\t\t\tvar timer = timers[\'");



            
            #line 172 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                         Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'];\n\t\t                                        \tif(timer!= null)\n" +
"\t\t                                        \t\tclearTimeout(timer);\n" +
"\t\t                                        }\n\n\t\tfunction ");



            
            #line 177 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            Write(Html.Raw(autoUpdateContainerFunction + "(needReload)"));

            
            #line default
            #line hidden
WriteLiteral(" {\r\n\t\t\tif($(\'#");



            
            #line 178 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                     Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').length == 0)\r\n\t\t\t\treturn ;\r\n\t\t\tif(needReload)\r\n\t\t\t\tReloadGrid2(\'");



            
            #line 180 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                        Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");



            
            #line 180 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                         Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");



            
            #line 180 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                             Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");



            
            #line 180 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                        Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\t                                                \tif(");



            
            #line 182 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                    Write(currentConfig.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral(" > 0)\r\n\t\t\t{\r\n\t\t\t\t");



            
            #line 184 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
           Write(Html.Raw(clearTimerFunction + ";"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t\t\tvar timer = setTimeout(function () {\r\n\t\t\t\t\t");



            
            #line 187 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
               Write(Html.Raw(autoUpdateContainerFunction + "(true);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t}\r\n\t\t\t\t, 1000 * ");



            
            #line 189 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                        Write(currentConfig.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral("/*milliseconds*/);\r\n\r\n\t\t\t\ttimers[\'");



            
            #line 191 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                     Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'] = timer;\r\n\t\t                                                \t}\r\n" +
"\t\t                                                }\n\n\t\t$(\'#");



            
            #line 195 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').on(\'click\', \'.CheckBoxCell\', function (event) {\n\t\t\tevent.stopPropagation();\n\t\t});\n\n\t\t$(\'#");



            
            #line 199 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').on(\'click\', \'.FakeSpan\', function (event) {\n" +
"\t\t\tvar $prev = $(this).prev();\n" +
"\t\t\tif(!$prev.is(\'img\'))\n\t\t\t\tevent.stopPropagation();\n\n" +
"\t\t\tif($prev.is(\'.SelectedRowCheckBox\'))\n\t\t\t{\n" +
"\t\t\t\t$prev.attr(\'checked\', !$prev.attr(\'checked\'));\n" +
"\t\t\t\t$prev.trigger(\"change\");\n" +
"\t\t\t\treturn ;\n\t\t\t}\n\n" +
"\t\t\tif($prev.is(\'.flag\') ||$prev.is(\'input\'))\n\t\t\t\t$prev.click();\n\t\t});\n\n\t\t$(\'#");



            
            #line 214 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').on(\'change\', \'.SelectedRowCheckBox\', function (event) {\n" +
"\t\t\tevent.stopPropagation();\n" +
"\t\t\tsetRowSelection($(this));\n\t\t});\n\n\t</script>\r\n</div>\r\n\r\n");



            
            #line 221 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
 if (!Model.HideMainConatianer)
{

            
            #line default
            #line hidden
WriteLiteral("</div>");



            
            #line 223 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
}

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
