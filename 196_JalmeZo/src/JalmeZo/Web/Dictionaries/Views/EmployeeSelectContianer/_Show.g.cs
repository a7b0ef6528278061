#pragma warning disable 1591

namespace JalmeZo.Web.Dictionaries.Views.EmployeeSelectContianer
{
    #line 1 "../../Views/EmployeeSelectContianer/_Show.cshtml"
    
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
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Dictionaries;
    using JalmeZo.Web.Dictionaries.Controllers;
    using JalmeZo.Web.Dictionaries.Models;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Controllers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Tree.Controllers;
    using JalmeZo.Web.Tree.Models;
    
    #line 2 "../../Views/EmployeeSelectContianer/_Show.cshtml"
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
    
    #line default
    #line hidden
    using Resources = JalmeZo.Web.Tree.Resources.JavaScript;
    
    #line 3 "../../Views/EmployeeSelectContianer/_Show.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmployeeSelectContianer/_Show.cshtml")]
    public class _Page_Views_EmployeeSelectContianer__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo>
    {
        public _Page_Views_EmployeeSelectContianer__Show_cshtml()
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

string containerID = "x" + Web.Helpers.HashCodeHelper.GetStringHashCode(Model.Roots) + "_EmployeeSelectContianer";



var searchPanelModel = new ObjectContainerSettings
{
	ObjectOID = UserDictionary.OID.ToStringRepresentation(),
	Tag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag.ToStringRepresentation()
};


            WriteLiteral("\r\n<div id=\"");

            
            #line 33 "../../Views/EmployeeSelectContianer/_Show.cshtml"
       Write(containerID);

            
            #line default
            #line hidden
            WriteLiteral("\" style=\"width: 100%; height: 100%;\">\r\n");

            
            #line 34 "../../Views/EmployeeSelectContianer/_Show.cshtml"
    Html.RenderPartial("~/Views/SelectObjectContianer/_Show.cshtml", Model);
            
            #line default
            #line hidden
            WriteLiteral("\t\r\n\t<script type=\"text/javascript\">\r\n\t\tvar ");

            
            #line 37 "../../Views/EmployeeSelectContianer/_Show.cshtml"
     Write(Html.Raw(searchPanelModel.ModelInJSID));

            
            #line default
            #line hidden
            WriteLiteral(" = ");

            
            #line 37 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                                             Write(Html.Raw(Extenders.JsonExtensions.ToJson(searchPanelModel)));

            
            #line default
            #line hidden
            WriteLiteral(";\r\n\t</script>\r\n\t\r\n\t<div class=\"search-panel-template\">\n");

            
            #line 41 "../../Views/EmployeeSelectContianer/_Show.cshtml"
            Html.RenderPartial("~/Views/ObjectContainer/SearchPanel.cshtml", searchPanelModel);
            
            #line default
            #line hidden
            WriteLiteral("\t</div>\r\n\r\n\t<script type=\"text/javascript\">\r\n\r\n\t\t$(function () {\r\n\r\n\t\t\tvar $searchPanelTemplate = $(\"#");

            
            #line 49 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                                   Write(containerID);

            
            #line default
            #line hidden
            WriteLiteral("\").find(\".search-panel-template\");\r\n\t\t\tvar $searchPanel = $(\"#");

            
            #line 50 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                                Write(containerID);

            
            #line default
            #line hidden
            WriteLiteral("\").find(\".searchPanel\");\r\n\t\t\t$searchPanel.replaceWith($searchPanelTemplate);\r\n\r\n\t\t\tvar $searchToolBar = $(\"#");

            
            #line 53 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                                  Write(containerID);

            
            #line default
            #line hidden
            WriteLiteral("\").find(\".searchToolBar\");\r\n\t\t\t$searchToolBar.bind(\"search\", function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t$(this).parents(\"#splitterSelectObjectContianer\").find(\'#rootTree_TreeView a\').removeClass(\"jstree-clicked\");\r\n\t\t\t\t$(this).parents(\"#splitterSelectObjectContianer\").find(\'li#");

            WriteLiteral("00000000BDA8D091A0AD462B8264065C6FFB760A");

            WriteLiteral(" a\').addClass(\"jstree-clicked\");\r\n\r\n\t\t\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContainer: $(this).parents(\"#mainContaner\").find(\'.ObjectContainerInternal\') });\r\n\t\t\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\r\n\t\t\t\tmodelInJS.ObjectOID = \"");

            WriteLiteral("00000000BDA8D091A0AD462B8264065C6FFB760A");

            WriteLiteral("\";\r\n\t\t\t\tmodelInJS.Tag = \"");

            WriteLiteral("0x360F1F00");

            WriteLiteral("\";\r\n\t\t\t\tmodelInJS.SimpleAttributeInformation = event.searchManager.getAttributeInforma" +
"tion();\r\n\t\t\t\tmodelInJS.SimpleSearchValue = event.searchManager.getSearchValue" +
"();\r\n\t\t\t\tmodelInJS.DetachedOIDs = null;\r\n\r\n\t\t\t\tvar subscribeColumnCheckBoxHandl" +
"er = function () {\r\n\t\t\t\t\tobjectContainerAccessor.getTable().unbind(\'afterUpda" +
"teObjectContainer\', subscribeColumnCheckBoxHandler);\r\n\t\t\t\t\tsubscribeColumnChe" +
"ckBoxClick(\r\n\t\t\t\t\t\t!modelInJS.SingleSelect,\r\n\t\t\t\t\t\tobjectContainerAccessor.ge" +
"tTable().find(\'thead.ObjectContainer-Columns th.CheckBoxCell:first input\').attr" +
"(\'id\'),\r\n\t\t\t\t\t\tobjectContainerAccessor.getSelectedOIDs(),\r\n\t\t\t\t\t\tmodelInJS.Ob" +
"jectOID,\r\n\t\t\t\t\t\tmodelInJS.Tag\r\n\t\t\t\t\t);\r\n\t\t\t\t};\r\n\r\n\t\t\t\tobjectContainerAccess" +
"or.getTable().bind(\'afterUpdateObjectContainer\', subscribeColumnCheckBoxHandler" +
");\r\n\r\n\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t});\r\n\r\n\t\t\t$searchToolBar.find" +
"(\".searchInSubFolderControl\").hide();\r\n\r\n\t\t\t$(\"#");

            
            #line 92 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                Write(containerID);

            
            #line default
            #line hidden
            WriteLiteral("\").contextmenu({\r\n\t\t\t\tdelegate: \".ObjectFormsContainer\",\r\n\t\t\t\tmenu: [\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 95 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                           Write(Resources.AddToFavorites);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"add\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-AddToFavorites\",\r\n\t\t\t\t\t\taction" +
": function (event, ui) {\r\n\t\t\t\t\t\t\tvar employeeOID = getObjectOIDInRow(ui.targe" +
"t);\r\n\t\t\t\t\t\t\taddToFavorites(employeeOID, function () {\r\n\t\t\t\t\t\t\t\tvar ob" +
"jectContainerAccessor = $.objectContainerAccessor({ elementInTable: ui.target });" +
"\r\n\t\t\t\t\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t}\r" +
"\n\t\t\t\t\t},\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 107 "../../Views/EmployeeSelectContianer/_Show.cshtml"
                           Write(Resources.DeleteFromFavorites);

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"delete\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-DeleteFromFavo" +
"rites\",\r\n\t\t\t\t\t\taction: function (event, ui) {\r\n\t\t\t\t\t\t\tShowQuestionTwoButt" +
"ons(\r\n\t\t\t\t\t\t\t\tDictionariesLocalizationText.RemoveUser,\r\n\t\t\t\t\t\t\t\tDictiona" +
"riesLocalizationText.RemoveUserFromPrivateList,\r\n\t\t\t\t\t\t\t\t\"OK\",\r\n\t\t\t\t\t\t\t\tO" +
"bjectContainerLocalizationText.Cancel,\r\n\t\t\t\t\t\t\t\tfunction () {\r\n\t\t\t\t\t\t\t\t\tv" +
"ar employeeOID = getObjectOIDInRow(ui.target);\r\n\t\t\t\t\t\t\t\t\tdeleteFromFavorite" +
"s(employeeOID, function () {\r\n\t\t\t\t\t\t\t\t\t\tvar objectContainerAccessor = $.obje" +
"ctContainerAccessor({ elementInTable: ui.target });\r\n\t\t\t\t\t\t\t\t\t\tReloadGrid3" +
"(objectContainerAccessor);\r\n\t\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\t},\r\n\t\t\t\t\t\t\t\tfunct" +
"ion () { });\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}],\r\n\t\t\t\tbeforeOpen: function (event, ui)" +
" {\r\n\t\t\t\t\tvar $menu = ui.menu;\r\n\t\t\t\t\tvar $target = ui.target;\r\n\r\n\t\t\t\t\tif (" +
"$target.parents(\"tbody:first\").length == 0 ||\r\n\t\t\t\t\t\t(!$target.is(\"tr\") && $" +
"target.parents(\"tr:first\").length == 0))\r\n\t\t\t\t\t\treturn false;\r\n\r\n\t\t\t\t\tvar o" +
"bjectContainerAccessor = $.objectContainerAccessor({ elementInTable: $target });\r" +
"\n\t\t\t\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\r\n\t\t\t\t\tif (model" +
"InJS.ObjectOID == \"");

            WriteLiteral("0000000199785523565B4B11988024B491C46C36");

            WriteLiteral("\")\r\n\t\t\t\t\t\treturn false;\r\n\r\n\t\t\t\t\t$menu.css(\"z-index\", \"1000\");\r\n\t\t\t\t}\r\n\t\t\t})" +
";\r\n\t\t});\r\n\r\n\t</script>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
