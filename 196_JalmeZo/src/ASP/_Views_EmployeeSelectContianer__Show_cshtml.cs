namespace ASP
{
    using System;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EmployeeSelectContianer/_Show.cshtml")]
    public class _Views_EmployeeSelectContianer__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo>
    {
        public _Views_EmployeeSelectContianer__Show_cshtml()
        {
        }
        public override void Execute()
        {
            string modelPrefix;
            JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings settings;
            modelPrefix = "x" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(this.Model.Roots) + "_EmployeeSelectContianer";
            settings = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings {
                ObjectOID = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID.ToStringRepresentation(), 
                Tag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag.ToStringRepresentation(), 
                SearchTags = new [] {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag, 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag, 
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Description}.ToSplitString()
            };
            
            #line 3 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
  
    
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1110), Tuple.Create("\"", 1127)
, Tuple.Create(Tuple.Create("", 1115), Tuple.Create<System.Object, System.Int32>(modelPrefix
, 1115), false)
);

WriteLiteral(" style=\"width: 100%; height: 100%;\"");

WriteLiteral(">\r\n");

            
            #line 14 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
Html.RenderPartial("~/Views/SelectObjectContianer/_Show.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t\tvar ");

            
            #line 17 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
Write(Html.Raw(settings.ModelInJSID));

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 17 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                            Write(Html.Raw(settings.ToJson()));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\t</script>\r\n\t\r\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"search-panel-template\"");

WriteLiteral(">\n");

            
            #line 20 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/SearchPanel.cshtml", settings);

            
            #line default
            #line hidden
WriteLiteral("\n\t</div>\r\n\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t$(function () {\r\n\r\n\t\t\tvar $searchPanelTemplate = $(\"#");

            
            #line 25 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                  Write(modelPrefix);

            
            #line default
            #line hidden
WriteLiteral("\").find(\".search-panel-template\");\r\n\t\t\tvar $searchPanel = $(\"#");

            
            #line 26 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                Write(modelPrefix);

            
            #line default
            #line hidden
WriteLiteral("\").find(\".searchPanel\");\r\n\t\t\t$searchPanel.replaceWith($searchPanelTemplate);" +
"\r\n\r\n\t\t\tvar $searchToolBar = $(\"#");

            
            #line 28 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                 Write(modelPrefix);

            
            #line default
            #line hidden
WriteLiteral("\").find(\".searchToolBar\");\r\n\t\t\t$searchToolBar.bind(\"search\", function (event) {" +
"\r\n\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t$(this).parents(\"#splitterSelectObjectCont" +
"ianer");

            
            #line 31 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                                       Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\").find(\'#");

            
            #line 31 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                                                    Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("rootTree_TreeView a\').removeClass(\"jstree-clicked\");\r\n\t\t\t\t$(this).parents(\"#spli" +
"tterSelectObjectContianer");

            
            #line 32 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                                       Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\").find(\'li#");

            
            #line 32 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                                               Write(settings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(" a\').addClass(\"jstree-clicked\");\r\n\r\n\t\t\t\tvar objectContainerAccessor = $.object" +
"ContainerAccessor({ objectContainer: $(this).parents(\"#mainContaner\").find(\'.Ob" +
"jectContainerInternal\') });\r\n\t\t\t\tvar modelInJS = objectContainerAccessor.getModelIn" +
"JS();\r\n\t\t\t\tmodelInJS.ObjectOID = \"");

            
            #line 35 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                               Write(settings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\tmodelInJS.Tag = \"");

            
            #line 36 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                           Write(settings.Tag);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\tmodelInJS.SimpleAttributeInformation = event.searchManager.getAttributeIn" +
"formation();\r\n\t\t\t\tmodelInJS.SimpleSearchValue = event.searchManager.getSearchValu" +
"e();\r\n\t\t\t\tmodelInJS.DetachedOIDs = null;\r\n\r\n\t\t\t\tvar subscribeColumnCheckBoxHandle" +
"r = function () {\r\n\t\t\t\t\tobjectContainerAccessor.getTable().unbind(\'afterUpdateObject" +
"Container\', subscribeColumnCheckBoxHandler);\r\n\t\t\t\t\tsubscribeColumnCheckBoxClick(\r\n\t\t\t" +
"\t\t\t!modelInJS.SingleSelect,\r\n\t\t\t\t\t\tobjectContainerAccessor.getTable().find(\'thead" +
".ObjectContainer-Columns th.CheckBoxCell:first input\').attr(\'id\'),\r\n\t\t\t\t\t\tobjectC" +
"ontainerAccessor.getSelectedOIDs(),\r\n\t\t\t\t\t\tmodelInJS.ObjectOID,\r\n\t\t\t\t\t\tmodelInJS" +
".Tag\r\n\t\t\t\t\t);\r\n\t\t\t\t};\r\n\r\n\t\t\t\tobjectContainerAccessor.getTable().bind(\'afterUpdateOb" +
"jectContainer\', subscribeColumnCheckBoxHandler);\r\n\r\n\t\t\t\t/*var currentPageIndexID = obje" +
"ctContainerAccessor.getContainerCurrentPageIndexID();\r\n\t\t\t\tvar objectListID = current" +
"PageIndexID.replace(\'CurrentPageIndex\', \'ObjectList\');\r\n\t\t\t\tvar navigationID = currentPag" +
"eIndexID.replace(\'CurrentPageIndex\', \'Navigation\');\r\n\r\n\t\t\t\tReloadGrid2(currentPageInde" +
"xID, modelInJS, objectListID, navigationID);*/\r\n\t\t\t\t\r\n\t\t\t\t//objectContainerAccessor" +
".reloadElementsIDs()\r\n\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t});\r\n\r\n\t\t\t$sear" +
"chToolBar.find(\".searchInSubFolderControl\").hide();\r\n\r\n\t\t\t$(\"#");

            
            #line 63 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                                Write(modelPrefix);

            
            #line default
            #line hidden
WriteLiteral("\").contextmenu({\r\n\t\t\t\tdelegate: \".ObjectFormsContainer\",\r\n\t\t\t\tmenu: [\r\n\t\t\t\t\t" +
"{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 66 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                           Write(JalmeZo.Web.Dictionaries.Views.EmployeeSelectContianer.Resources.AddToFavorites);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"add\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-AddToFavorites\",\r\n\t\t\t\t\t\taction: " +
"function (event, ui) {\r\n\t\t\t\t\t\t\tvar employeeOID = getObjectOIDInRow(ui.target);\r\n\t\t\t\t" +
"\t\t\taddToFavorites(employeeOID);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\ttitle: \"");

            
            #line 73 "..\..\Views\EmployeeSelectContianer\_Show.cshtml"
                           Write(JalmeZo.Web.Dictionaries.Views.EmployeeSelectContianer.Resources.DeleteFromFavorites);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tcmd: \"delete\",\r\n\t\t\t\t\t\tuiIcon: \"ContextMenu-DeleteFromFavorites\",\r\n\t\t" +
"\t\t\t\taction: function (event, ui) {\r\n\t\t\t\t\t\t\tShowQuestionTwoButtons(\r\n\t\t\t\t\t\t\t\tDic" +
"tionariesLocalizationText.RemoveUser,\r\n\t\t\t\t\t\t\t\tDictionariesLocalizationText.RemoveUse" +
"rFromPrivateList,\r\n\t\t\t\t\t\t\t\t\"OK\",\r\n\t\t\t\t\t\t\t\tObjectContainerLocalizationText.Cancel," +
"\r\n\t\t\t\t\t\t\t\tfunction () {\r\n\t\t\t\t\t\t\t\t\tvar employeeOID = getObjectOIDInRow(ui.targe" +
"t);\r\n\t\t\t\t\t\t\t\t\tdeleteFromFavorites(employeeOID);\r\n\t\t\t\t\t\t\t\t},\r\n\t\t\t\t\t\t\t\tfunction " +
"() { });\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}],\r\n\t\t\t\tbeforeOpen: function (event, ui) {\r\n\t\t\t\t\tvar $me" +
"nu = ui.menu;\r\n\t\t\t\t\tvar $target = ui.target;\r\n\r\n\t\t\t\t\tif ($target.parents(\"tbody:first" +
"\").length == 0 ||\r\n\t\t\t\t\t\t(!$target.is(\"tr\") && $target.parents(\"tr:first\").length == 0))\r\n\t" +
"\t\t\t\t\treturn false;\r\n\r\n\t\t\t\t\tvar objectContainerAccessor = $.objectContainerAcces" +
"sor({ elementInTable: $target });\r\n\t\t\t\t\tvar modelInJS = objectContainerAccessor.getMod" +
"elInJS();\r\n\t\t\t\t\tif (modelInJS.ObjectOID == \"0000000199785523565B4B11988024B491C46C36\")" +
"\r\n\t\t\t\t\t\treturn false;\r\n\r\n\t\t\t\t\t$menu.css(\"z-index\", \"1000\");\r\n\t\t\t\t}\r\n\t\t\t});\r" +
"\n\t\t});\r\n\r\n\t</script>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
