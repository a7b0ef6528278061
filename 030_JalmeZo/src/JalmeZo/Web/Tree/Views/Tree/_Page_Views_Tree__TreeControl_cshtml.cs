namespace JalmeZo.Web.Tree.Views.Tree
{
    using System;
    using System.Web.Helpers;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Tree.Models.Tree;
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Tree/_TreeControl.cshtml")]
    public class _Page_Views_Tree__TreeControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Tree.Models.Tree.TreeSettings>
    {
        public _Page_Views_Tree__TreeControl_cshtml()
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
    var session = ViewBag.JalmeZoSession as IJalmeZoSession;
    Model.LoadData(session, Url);

    string[] initialOIDs = new string[] { Model.OpenedObjectOIDText };
    if (Model.OpenedObjectOIDsText != null && Model.OpenedObjectOIDsText.Length > 0)
    {
        initialOIDs = Model.OpenedObjectOIDsText;
    }

WriteLiteral("\r\n<div id=\"");

            
            #line 28 "Views\Tree\_TreeControl.cshtml"
       Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"background-color:transparent !important;\">\r\n</div>\r\n\r\n<style>\r\n\t#vakat" +
"a-contextmenu a {\r\n\t\t/*font-size: 0.85em;*/\r\n\t}\r\n\t\r\n</style>\r\n\r\n<script type=" +
"\"text/javascript\">\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\tvar menuitems = {\r" +
"\n\t\t\trefresh: {\r\n\t\t\t\tlabel: \"");

            
            #line 40 "Views\Tree\_TreeControl.cshtml"
                      Write(Resource.Refresh);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n\t\t\t\ticon: \'");

            
            #line 43 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.Refresh.png"));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t\taction: function (obj) {\r\n\t\t\t\t\t\tcheckStateAndReloadCurrentPage($" +
"(\'#CurrentUserIdentityInHeaderBar\').data(\'useroid\'));\r\n\r\n\t\t\t\t\t\tvar tree = jQu" +
"ery.jstree._reference(\'#\' + \'");

            
            #line 46 "Views\Tree\_TreeControl.cshtml"
                                                Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t\t//this.create(obj,\'first\',{attr:{rel:\'TFolder\'}},false);\r\n\t\t\t\t\t\tt" +
"ree.refresh(obj);\r\n\r\n\t\t\t\t\t\treloadTreeNodeAdditionalData($(obj));\r\n\t\t\t\t\t}\r\n" +
"\t\t\t\t},\r\n\t\t\tcreate: {\r\n\t\t\t\tlabel: \"");

            
            #line 53 "Views\Tree\_TreeControl.cshtml"
                      Write(Resource.Create);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n\t\t\t\ticon: \'");

            
            #line 56 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.newFolder.png"));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t\taction: function (obj) {\r\n\r\n\t\t\t\t\tcheckStateAndReloadCurrentPage($" +
"(\'#CurrentUserIdentityInHeaderBar\').data(\'useroid\'));\r\n\r\n\t\t\t\t\tvar $self = $(ob" +
"j);\r\n\t\t\t\t\tvar objectOID = $self.attr(\"id\");\r\n\r\n\t\t\t\t\tvar tree = jQuery.jstre" +
"e._reference(\'#\' + \'");

            
            #line 63 "Views\Tree\_TreeControl.cshtml"
                                                     Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\ttree.open_node(obj, function () {\r\n\t\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t" +
"\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\turl: \'");

            
            #line 66 "Views\Tree\_TreeControl.cshtml"
                 Write((string.IsNullOrEmpty(Model.CustomCreateNodeUrl)) ? Url.Action("CreateNode", "Tree") : Model.CustomCreateNodeUrl);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\t\tObjectOIDText: objectOID,\r\n\t\t\t\t\t\t" +
"\t\tHierarchyTagText: \'");

            
            #line 68 "Views\Tree\_TreeControl.cshtml"
                                          Write(Model.HierarchyTagText);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\tDisplayName : \"");

            
            #line 69 "Views\Tree\_TreeControl.cshtml"
                                 Write(Html.Raw(Resource.WithoutName));

            
            #line default
            #line hidden
WriteLiteral("\" }),\r\n\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\tsuccess: function (data" +
", textStatus) {\r\n\t\t\t\t\t\t\t\t//console.log(data);\r\n\t\t\t\t\t\t\t\tif(data && data.r" +
"esult) {\r\n\t\t\t\t\t\t\t\t\ttree.create(obj, \'first\', data.result, false);\r\n\t\t\t\t\t\t" +
"\t\t} else {\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

            
            #line 73 "Views\Tree\_TreeControl.cshtml"
                                                     Write(Resource.FailureCreate);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}" +
");\r\n\t\t\t\t\t}, false);\r\n\t\t\t\t}\r\n\t\t\t},\r\n\t\t\trename: {\r\n\t\t\t\tlabel: \"");

            
            #line 80 "Views\Tree\_TreeControl.cshtml"
                      Write(Resource.Rename);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\ticon: \'");

            
            #line 81 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.pen.png"));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t\taction: function (obj) {\r\n\t\t\t\t\t\r\n\t\t\t\t\tcheckStateAndReloadCurren" +
"tPage($(\'#CurrentUserIdentityInHeaderBar\').data(\'useroid\'));\r\n\r\n\t\t\t\t\tvar $self = " +
"$(obj);\r\n\t\t\t\t\tvar objectOID = $self.attr(\"id\");\r\n\r\n\t\t\t\t\tremoveNotReadedState($" +
"self);\r\n\r\n\t\t\t\t\tcanDeleteObject(\r\n\t\t\t\t\t\tobjectOID, \r\n\t\t\t\t\t\t\'");

            
            #line 93 "Views\Tree\_TreeControl.cshtml"
                   Write(Resource.FailedRename);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\'");

            
            #line 94 "Views\Tree\_TreeControl.cshtml"
                   Write(Resource.RenameSystemFolderForbidden);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\tfunction() {\r\n\t\t\t\t\t\t\tvar tree = jQuery.jstree._reference(\'#" +
"\' + \'");

            
            #line 96 "Views\Tree\_TreeControl.cshtml"
                                                     Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t\t\ttree.rename(obj);\r\n\r\n\t\t\t\t\t\t\tupdateNotReadedState($self);" +
"\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\tfunction() { \r\n\t\t\t\t\t\t\tupdateNotReadedState($self);\r\n" +
"\t\t\t\t\t\t});\r\n\t\t\t\t}\r\n\t\t\t},\r\n\t\t\tremove: {\r\n\t\t\t\tlabel: \"");

            
            #line 106 "Views\Tree\_TreeControl.cshtml"
                      Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\ticon: \'");

            
            #line 107 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.delete.png"));

            
            #line default
            #line hidden
WriteLiteral("\', \r\n\t\t\t\taction: function (obj) {\r\n\t\t\t\t\t//reloadTreeNodeAdditionalDataInte" +
"rnal();\r\n\t\t\t\t\t//return;\r\n\r\n\t\t\t\t\tcheckStateAndReloadCurrentPage($(\'#CurrentUser" +
"IdentityInHeaderBar\').data(\'useroid\'));\r\n\r\n\t\t\t\t\tvar $self = $(obj);\r\n\t\t\t\t\tvar ob" +
"jectOID = $self.attr(\"id\");\r\n\r\n\t\t\t\t\tvar $parent = $self.parent().parent();\r\n\r\n\t" +
"\t\t\t\tif(!$parent.is(\'li\'))\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\tShowError(\'");

            
            #line 121 "Views\Tree\_TreeControl.cshtml"
                            Write(Resource.FailureRemove);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 121 "Views\Tree\_TreeControl.cshtml"
                                                         Write(Resource.DeletingSystemFolderForbidden);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tvar parentOID = $parent.attr(\"id" +
"\");\r\n\r\n\t\t\t\t\tcanDeleteObject(objectOID, \'");

            
            #line 127 "Views\Tree\_TreeControl.cshtml"
                            Write(Resource.FailureRemove);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 127 "Views\Tree\_TreeControl.cshtml"
                                               Write(Resource.DeletingSystemFolderForbidden);

            
            #line default
            #line hidden
WriteLiteral("\', function() {\r\n\t\t\t\t\t\t\tdeleteObjectDialog(parentOID, \'");

            
            #line 128 "Views\Tree\_TreeControl.cshtml"
                                             Write(Model.HierarchyTagText);

            
            #line default
            #line hidden
WriteLiteral("\', [objectOID], function (data) {\r\n\t\t\t\t\t\t\t\tif(data && data.result) {\r\n\t\t\t" +
"\t\t\t\t\t\tvar tree = jQuery.jstree._reference(\'#\' + \'");

            
            #line 130 "Views\Tree\_TreeControl.cshtml"
                                                                         Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t\t\t\t\ttree.refresh($parent);\r\n\t\t\t\t\t\t\t\t} else {\r\n\t\t\t\t\t\t" +
"\t\t\tShowException(\'");

            
            #line 132 "Views\Tree\_TreeControl.cshtml"
                                                          Write(Resource.FailureRemove);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t});\r\n\t\t\t" +
"\t\t\t},\r\n\t\t\t\t\t\tfunction() { }\r\n\t\t\t\t\t);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t};\r\n\r\n\t\t" +
"function canDeleteObject( objectOID,  title, ErrorMessage, doneFunction, errorFunction)" +
" {\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");

            
            #line 147 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Action("CanDeleteFolder", "Tree"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: { objectOID: objectOID },\r\n\t\t\t\tdataType: \"json\",\r\n\t\t\t\tsucces" +
"s: function (data, textStatus) {\r\n\t\t\t\t\tif(data && data.result) {\r\n\t\t\t\t\t\tdoneFunc" +
"tion();\r\n\t\t\t\t\t} else {\r\n\t\t\t\t\t\tif(data.errorMessage){\r\n\t\t\t\t\t\t\tShowException" +
"(title, data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\terrorFunction();\r\n\t\t\t\t\t\t} e" +
"lse {\r\n\t\t\t\t\t\t\tShowError(title, ErrorMessage);\r\n\t\t\t\t\t\t\terrorFunction();\r\n\t\t\t" +
"\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\t// Callback to return a contex" +
"tmenu.items object, uses the \"menuitems\" object defined above\r\n\t\tfunction customMenu" +
"(node) {\r\n\r\n\t\t\tif(window[\"disableMenu_\"+\"");

            
            #line 169 "Views\Tree\_TreeControl.cshtml"
                                         Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\"])\r\n\t\t\t\treturn null;\r\n\r\n\t\t\tif(");

            
            #line 171 "Views\Tree\_TreeControl.cshtml"
        Write(Html.Raw("disableMenu_" + Model.TreeID));

            
            #line default
            #line hidden
WriteLiteral(")\r\n\t\t\t\treturn null;\r\n\r\n\t\t\treturn menuitems;\r\n\t\t}\r\n\r\n\t\tfunction getAdditi" +
"onalData(node) {\r\n\t\t\tif(!");

            
            #line 179 "Views\Tree\_TreeControl.cshtml"
       Write((Model.AdditionalData != null).ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(")\r\n\t\t\t\treturn \"\";\r\n\r\n\t\t\tif(node.attr && node.attr(\"additionaldata\") )\r\n" +
"\t\t\t\treturn node.attr(\"additionaldata\");\r\n\r\n\t\t\tvar rootNode = node.parents(\'li:last" +
"\');\r\n\r\n\t\t\tif(rootNode.attr && rootNode.attr(\"additionaldata\"))\r\n\t\t\t\treturn rootNo" +
"de.attr(\"additionaldata\");\r\n\r\n\t\t\treturn \"\";\r\n\t\t}\r\n\r\n\t\t");

            
            #line 191 "Views\Tree\_TreeControl.cshtml"
   Write(Html.Raw("var disableMenu_" + Model.TreeID + " = " + Model.DisableMenu.ToJSBoolean()));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\tvar $tree = $(\'#\' + \'");

            
            #line 193 "Views\Tree\_TreeControl.cshtml"
                      Write(Model.TreeID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\t$tree.jstree({ \r\n\t\t\t\"themes\": {\r\n\t\t\t\t\t\"theme\": \"default\",\r\n\t\t\t" +
"\t\t\"dots\": false,\r\n\t\t\t\t\t\"icons\": true,\r\n\t\t\t\t\t\"url\": \'");

            
            #line 201 "Views\Tree\_TreeControl.cshtml"
             Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.jstree.themes.default.style.css"));

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t},\r\n\t\t\t\"json_data\" : {\r\n\t\t\t\t\"data\" : ");

            
            #line 203 "Views\Tree\_TreeControl.cshtml"
              Write(Html.Raw(Model.RootJsonData));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\"ajax\" : {\r\n\t\t\t\t\t\"url\" : \"");

            
            #line 205 "Views\Tree\_TreeControl.cshtml"
                 Write((string.IsNullOrEmpty(Model.CustomGetChlidrenUrl)) ? Url.Action("GetChildren", "Tree") : Model.CustomGetChlidrenUrl);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\"data\" : function (n) {\r\n\t\t\t\t\t\tvar id = n.attr ? n.attr(\"id\"" +
") : 0;\r\n\t\t\t\t\t\tvar tag = n.attr ? (n.attr(\"tag\")? n.attr(\"tag\") : \"");

            
            #line 207 "Views\Tree\_TreeControl.cshtml"
                                                                              Write(Model.HierarchyTagText);

            
            #line default
            #line hidden
WriteLiteral("\") : \"");

            
            #line 207 "Views\Tree\_TreeControl.cshtml"
                                                                                                                   Write(Model.HierarchyTagText);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t\tvar additionaldata = getAdditionalData(n);\r\n\t\t\t\t\t\treturn { \r\n\t" +
"\t\t\t\t\t\tobjectOID : id,\r\n\t\t\t\t\t\t\thierarchyTag : tag,\r\n\t\t\t\t\t\t\tadditionalData :" +
" additionaldata\r\n\t\t\t\t\t\t}; \r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t},\r\n\t\t\t\"ui\" : { \"initiall" +
"y_select\" : [\"");

            
            #line 216 "Views\Tree\_TreeControl.cshtml"
                             Write(Model.SelectedObjectOIDText);

            
            #line default
            #line hidden
WriteLiteral("\"] },\r\n\t\t\t\"core\" : { \"initially_open\" :  ");

            
            #line 217 "Views\Tree\_TreeControl.cshtml"
                                                             Write(Html.Raw(initialOIDs.ToJSArrayString()));

            
            #line default
            #line hidden
WriteLiteral(" }, //[ \"");

            
            #line 217 "Views\Tree\_TreeControl.cshtml"
                                                                                                          Write(Model.OpenedObjectOIDText);

            
            #line default
            #line hidden
WriteLiteral("\" ] },\r\n\t\t\t\"plugins\" : [ \"themes\", \"json_data\", \"ui\" , \"crrm\", \"types\",\"context" +
"menu\", \"nohover\"],\r\n\t\t\t\"contextmenu\": { \"items\": customMenu },\r\n\t\t\t\"types\" : {\r\n\t" +
"\t\t\t\t\"types\" : {\r\n\t\t\t\t\t\t\"default\" : {\r\n\t\t\t\t\t\t\thover_node:false,\r\n\t\t\t\t\t" +
"\t\t\"icon\" : {\r\n\t\t\t\t\t\t\t\t\"icon\" : { \"image\" : \"");

            
            #line 223 "Views\Tree\_TreeControl.cshtml"
                                                   Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.MessagesFolder.png"));

            
            #line default
            #line hidden
WriteLiteral("\"}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t// The `folder` type\r\n\t\t\t\t\t\t\"f" +
"older\" : {\r\n\t\t\t\t\t\t\thover_node:false,\r\n\t\t\t\t\t\t\t\"icon\" : { \"image\" : \"");

            
            #line 227 "Views\Tree\_TreeControl.cshtml"
                                              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.folder.png"));

            
            #line default
            #line hidden
WriteLiteral("\"}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\r\n\t\t$tree.bind(\"dblclick.jstre" +
"e\", function (event, data) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar node = $(event.targ" +
"et).closest(\"li\");\r\n\t\t\t$tree.jstree(\"toggle_node\", node);\r\n\t\t});\r\n\r\n\t\t$tree.bind(" +
"\"rename_node.jstree\", function(e, data) {\r\n\t\t\t//console.log(data);\r\n\t\t\tvar $node =" +
" data.rslt.obj;\r\n\t\t\tvar id = $node.attr(\"id\");\r\n\t\t\tvar name = data.rslt.name;\r\n\t" +
"\t\t\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");

            
            #line 248 "Views\Tree\_TreeControl.cshtml"
                 Write(Url.Action("RenameNode", "Tree"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: {\r\n\t\t\t\t\tObjectOIDText: id,\r\n\t\t\t\t\tDisplayName : name },\r\n" +
"\t\t\t\tdataType: \"json\",\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t\tif(data" +
" && !data.result) {\r\n\t\t\t\t\t\tShowException(\'");

            
            #line 253 "Views\Tree\_TreeControl.cshtml"
                                               Write(Resource.FailedRename);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t} else {\r\n\t\t\t\t\t\tupdateNotReadedS" +
"tate($node);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t\t$tree.bind(\'load_node.jstre" +
"e\',function(e, data){\r\n\t\t\tvar $node = data.rslt.obj;\r\n\r\n\t\t\tif( $node == -1 ){\r\n\t\t\t" +
"\t$tree.find(\'ul:first-child > li\').each(function (){ updateNotReadedState($(this));});\r\n" +
"\t\t\t} else {\r\n\t\t\t\tupdateNotReadedState($node);\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n</scrip" +
"t>");

        }
    }
}
#pragma warning restore 1591
