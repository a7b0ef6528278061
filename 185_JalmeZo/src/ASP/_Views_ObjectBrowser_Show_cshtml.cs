#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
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
    
    #line 1 "Views/ObjectBrowser/Show.cshtml"
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
    
    #line default
    #line hidden
    using Microsoft.CSharp.RuntimeBinder;
    
    #line 2 "Views/ObjectBrowser/Show.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    using JalmeZo.Web.Helpers;
    
    #line 4 "Views/ObjectBrowser/Show.cshtml"
    using JalmeZo.Web.ObjectBrowser.Views.ObjectBrowser;
    
    #line default
    #line hidden
    using JalmeZo.Web.PluginManager;
    
    #line 5 "Views/ObjectBrowser/Show.cshtml"
    using JalmeZo.Web.Tree.Models.Tree;
    
    #line default
    #line hidden
    using JalmeZo.Web.User;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line 7 "Views/ObjectBrowser/Show.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectBrowser/Show.cshtml")]
    public class _Views_ObjectBrowser_Show_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_ObjectBrowser_Show_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 9 "Views/ObjectBrowser/Show.cshtml"
  
    var isCurrentUserGuest = (bool)ViewBag.IsCurrentUserGuest;

    var jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

    var cookieLastTreeItemName = "fd_web_last_tree_item_" + jalmeZoSession.ActAsUserOID.ToStringRepresentation();
    var cookieOpenedTreeItemName = "fd_web_opened_tree_item_" + jalmeZoSession.ActAsUserOID.ToStringRepresentation();

    ViewBag.Title = "JalmeZo Web";

    var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    var showDocumentInNewWindow = webClientSettings.ShowDocumentInNewWindow;
    var notifyOnExitFromDocumentOnEdit = webClientSettings.NotifyOnExitFromDocumentOnEdit;


            
            #line default
            #line hidden
WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\tvar itemID = \"objectContainer\";\r\n\r\n\t\tv" +
"ar treeview = $(\"#mainTree_TreeView\");\r\n\r\n\t\tfunction hide_tree_if_mobile($tree_el" +
"ement){\r\n\t\t    if (!is_mobile_device())\r\n\t\t        return;\r\n\t\t    objectBrow" +
"ser_switchMode($tree_element.parents(\"#splitter:first\"), false);\r\n\t\t}\r\n\r\n\t\ttreevie" +
"w.delegate(\"a\", \"click\", function (event, data) {\r\n\t\t\tevent.preventDefault();\r\n\r" +
"\n\t\t\tvar objectOID = treeConstructorManager.getOIDFromNode($(this).parent());\r\n\t\t\t" +
"var tag = treeConstructorManager.getTagFromNode($(this).parent());\r\n\r\n\t\t\tif (!tag)" +
"\r\n\t\t\t\ttag = \"\";\r\n\r\n\t\t\tif(objectOID == getCurrentObjectOID()){\r\n\t\t\t    hide_tr" +
"ee_if_mobile($(this));\r\n\t\t\t    return;\r\n\t\t\t}\r\n\r\n\t\t\tvar $isNew = $(\'#IsNew\');\r" +
"\n\t\t\tvar isNew = $isNew.length != 0 && $isNew.val().toLowerCase() == \'true\';\r\n\t\t\tvar" +
" isOnEdit = $(\'button[id$=\"button-endEdit\"]\').is(\':visible\');\r\n\r\n\t\t\tif ((isNew || " +
"isOnEdit) && \"");

            
            #line 65 "Views/ObjectBrowser/Show.cshtml"
               Write(notifyOnExitFromDocumentOnEdit.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\" == \"true\") {\r\n\t\t\t\tShowQuestionTwoButtons(\'");

            
            #line 66 "Views/ObjectBrowser/Show.cshtml"
                                 Write(Resource.DocumentEditing);

            
            #line default
            #line hidden
WriteLiteral("\', \"");

            
            #line 66 "Views/ObjectBrowser/Show.cshtml"
                                                       Write(Resource.WarningMessage);

            
            #line default
            #line hidden
WriteLiteral("\", \"ОК\", \"");

            
            #line 66 "Views/ObjectBrowser/Show.cshtml"
                                                                                                 Write(Resource.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\", function(){leaveDocumentOkAction(objectOID, tag, itemID);}, function(){ });\r\n\t\t" +
"\t}\r\n\t\t\telse {\r\n\t\t\t    hide_tree_if_mobile($(this));\r\n\t\t\t\ttreeItemClick(objectOID" +
", tag, itemID);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\ttreeview.bind(\"open_node.jstree\", function (ev" +
"ent, data) { \r\n\t\t\tAddToOpenedTreeArray($(data.args[0]));\r\n\t\t});\r\n\r\n\t\ttreeview.bind(" +
"\"close_node.jstree\", function (event, data) { \r\n\t\t\tRemoveFromOpenedTreeArray($(data.a" +
"rgs[0]));\r\n\t\t});\r\n\r\n\t\tshowReloader(itemID, ");

            
            #line 80 "Views/ObjectBrowser/Show.cshtml"
                 Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n\t\twebClientPushState(\'");

            
            #line 82 "Views/ObjectBrowser/Show.cshtml"
                      Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\treloadContainer(itemID, \'");

            
            #line 84 "Views/ObjectBrowser/Show.cshtml"
                             Write(Model);

            
            #line default
            #line hidden
WriteLiteral(@"');

		//setInterval(function () { reloadAllTreeNodeAdditionalData(treeview); }, 15*60*1000);
	});

	function leaveDocumentOkAction(objectOID, tag, itemID)
	{
		_UnlockObject('");

            
            #line 90 "Views/ObjectBrowser/Show.cshtml"
                 Write(Resource.DocumentEditing);

            
            #line default
            #line hidden
WriteLiteral("\', getCurrentObjectOID() || \'");

            
            #line 90 "Views/ObjectBrowser/Show.cshtml"
                                           Write(Model);

            
            #line default
            #line hidden
WriteLiteral("\', function(){treeItemClick(objectOID, tag, itemID);});\r\n\t}\r\n\t\r\n\tfunction tree" +
"ItemClick(objectOID, tag, itemID)\r\n\t{\r\n\t\tshowReloader(itemID, ");

            
            #line 94 "Views/ObjectBrowser/Show.cshtml"
                 Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n\t\twebClientPushState(objectOID);\r\n\r\n\t\tSetCookie4weeks(\'");

            
            #line 97 "Views/ObjectBrowser/Show.cshtml"
                     Write(cookieLastTreeItemName);

            
            #line default
            #line hidden
WriteLiteral("\', objectOID);\r\n\r\n\t\treloadContainer(itemID, objectOID, tag);\r\n\t}\r\n\r\n\tfunction A" +
"ddToOpenedTreeArray($openedNode)\r\n\t{\r\n\t\tvar cookieOpenedTree = GetCookie(\'");

            
            #line 102 "Views/ObjectBrowser/Show.cshtml"
                                         Write(cookieOpenedTreeItemName);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tvar path = CreateFullOpenedTreePath($openedNode, treeConstructorManager.g" +
"etOIDFromNode($openedNode) + \'/\');\r\n\t\tvar writeCookie = true;\r\n\t\tif (cookieOpenedTree)\r\n" +
"\t\t{\r\n\t\t\tvar splitted = cookieOpenedTree.split(\'*\');\r\n\t\t\tif ($.inArray(path, spli" +
"tted) == -1)\r\n\t\t\t{\r\n\t\t\t\tpath = cookieOpenedTree + \'*\' + path;\r\n\t\t\t}\r\n\t\t\telse\r\n" +
"\t\t\t{\r\n\t\t\t\twriteCookie = false;\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tif (path != \'\' && path != u" +
"ndefined && writeCookie){\r\n\t\t\tSetCookie4weeks(\'");

            
            #line 116 "Views/ObjectBrowser/Show.cshtml"
                         Write(cookieOpenedTreeItemName);

            
            #line default
            #line hidden
WriteLiteral("\', path);\r\n\t\t}\r\n\t}\r\n\t\r\n\tfunction RemoveFromOpenedTreeArray($closedNode)\r\n" +
"\t{\r\n\t\tvar cookieOpenedTree = GetCookie(\'");

            
            #line 121 "Views/ObjectBrowser/Show.cshtml"
                                         Write(cookieOpenedTreeItemName);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tif (!cookieOpenedTree)\r\n\t\t{\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar path =" +
" CreateFullOpenedTreePath($closedNode, treeConstructorManager.getOIDFromNode($clo" +
"sedNode) + \'/\');\r\n\r\n\t\tvar newCookie=\'\';\r\n\t\tvar splitted = cookieOpenedTree.split(\'" +
"*\');\r\n\r\n\t\t$.each(splitted, function(i, val){\r\n\t\t\tif (val.indexOf(path) == -1){\r\n\t\t\t" +
"\tif (newCookie == \'\') {\r\n\t\t\t\t\tnewCookie  = val;\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tnewC" +
"ookie = newCookie + \'*\' + val;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tSetCookie4weeks(\'");

            
            #line 144 "Views/ObjectBrowser/Show.cshtml"
                     Write(cookieOpenedTreeItemName);

            
            #line default
            #line hidden
WriteLiteral("\', newCookie);\r\n\t}\r\n\r\n\tfunction CreateFullOpenedTreePath($openedNode, path)\r\n\t{" +
"\r\n\t\tvar parent = $openedNode.parent();\r\n\t\tvar parentTagName = parent.prop(\"tag" +
"Name\").toLowerCase();\r\n\t\tif (parentTagName != \'ul\' && parentTagName != \'li\')\r\n\t\t{\r\n" +
"\t\t\treturn path;\r\n\t\t}\r\n\r\n\t\tif (parentTagName == \'ul\')\r\n\t\t{\r\n\t\t\tif (parent.ha" +
"sClass(\'jstree-no-dots\'))\r\n\t\t\t{\r\n\t\t\t\treturn path;\r\n\t\t\t}\r\n\t\t\telse\r\n\t\t\t{\r\n\t" +
"\t\t\t\treturn CreateFullOpenedTreePath(parent, path);\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tif (parentT" +
"agName == \'li\')\r\n\t\t{\r\n\t\t\tpath = treeConstructorManager.getOIDFromNode(parent) + \'" +
"/\' + path;\r\n\t\t}\r\n\r\n\t\treturn CreateFullOpenedTreePath(parent, path);\r\n\t}\r\n\r\n\tfunct" +
"ion reloadContainer(itemID, objectOID, tag) {\r\n\t\tcheckStateAndReloadCurrentPage($(\'#" +
"CurrentUserIdentityInHeaderBar\').data(\'useroid\'));\r\n\r\n\t\tshowPartialByOID(objectOID, ");

            
            #line 185 "Views/ObjectBrowser/Show.cshtml"
                        Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t}\r\n\r\n</script>\r\n\r\n<div");

WriteLiteral(" id=\"splitter\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" id=\"mainTree\"");

WriteLiteral(">\r\n");

            
            #line 191 "Views/ObjectBrowser/Show.cshtml"
   
		var userEntryPointHelper = new UserEntryPointHelper(jalmeZoSession);
		OID openedObjectOID;
		var rootObjectOIDs = userEntryPointHelper.GetUsersEntryPoints(out openedObjectOID);

		var previousSelectedTreeObjectOID = string.Empty;

		var lastTreeItemCookie = Request.Cookies.Get(cookieLastTreeItemName);
		if (lastTreeItemCookie != null && webClientSettings.ReturnToPreviousPage && !string.IsNullOrEmpty(lastTreeItemCookie.Value))
		{
			previousSelectedTreeObjectOID = lastTreeItemCookie.Value;
		}
		else{
			previousSelectedTreeObjectOID = Model;
		}

		var openedObjectOIDsText = new string[]{};

		var openedTreeItemCookie = Request.Cookies.Get(cookieOpenedTreeItemName);
		
		if (openedTreeItemCookie != null && !string.IsNullOrEmpty(openedTreeItemCookie.Value)){
			var splittedOids = openedTreeItemCookie.Value.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);

			var openedObjectOIDsList = new List<string>();
			foreach(var oid in splittedOids){
				var splittedOidsInBranch = oid.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
				openedObjectOIDsList.Add(splittedOidsInBranch[splittedOidsInBranch.Length-1]);
			}
			openedObjectOIDsText = openedObjectOIDsList.ToArray();
		}

		else{
			var cookieValue = String.Join("*", rootObjectOIDs.Select(item => { return item.ToStringRepresentation() + "/"; }));
			openedObjectOIDsText = rootObjectOIDs.Select(item => { return item.ToStringRepresentation(); }).ToArray();

			openedTreeItemCookie = new HttpCookie(cookieOpenedTreeItemName, cookieValue);
			openedTreeItemCookie.Expires = DateTime.Now.AddDays(30);
			Response.Cookies.Add(openedTreeItemCookie);
		}

		Html.RenderPartial("~/Plugin/JalmeZo.Web.Tree.dll/JalmeZo.Web.Tree.Views.Tree._TreeControl.cshtml",
            new TreeSettings
                {
                    OpenedObjectOID = openedObjectOID,
                    ObjectOIDs = rootObjectOIDs,
                    HierarchyTag = Folders.Tag,
                    PrefixID = "mainTree",
		            OpenedObjectOIDsText = openedObjectOIDsText,
		            SelectedObjectOIDText = previousSelectedTreeObjectOID,
		            DisableMenu = isCurrentUserGuest
                });

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</div>\r\n\t<div");

WriteLiteral(" id=\"mainContaner\"");

WriteLiteral(">\r\n\t\t<div");

WriteLiteral(" id=\"objectContainer\"");

WriteLiteral(" class=\"ObjectFormsContainer\"");

WriteLiteral(">\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n    $(document).ready(function () {\r\n\r\n        var $splitter = $(\"#splitter\");\r\n " +
"       var $mainTree = $splitter.find(\'#mainTree\');\r\n\t\tvar $mainContaner = $splitte" +
"r.find(\'#mainContaner\');\r\n\r\n\t\t$(window).on(\'popstate\', function (event) {\r\n\t\t\tvar st" +
"ate = event.originalEvent.state;\r\n\t\t\tif (state!=null) {\r\n\t\t\t\thideDataTimeControls" +
"();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$mainContaner.scroll(function () {\r\n\t\t\thideDataTimeContro" +
"ls();\r\n\t\t});\r\n\r\n\t\t$mainContaner.bind(\'touchmove\', function (e) {\r\n\t\t\thi" +
"deDataTimeControls();\r\n\t\t});\r\n\r\n        if(is_mobile_device()) {\r\n   " +
"         $mainTree.css(\'font-size\',\'1.35em\');\r\n\r\n            var $logo_link = $(\'.logo-link\');\r\n" +
"            $logo_link.append(\"<span class=\'navigation\'><img src=\'");

            
            #line 264 "Views/ObjectBrowser/Show.cshtml"
                                                              Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectBrowser.Content.Images.folder_32.png"));

            
            #line default
            #line hidden
WriteLiteral("\'><span class=\'navigation-text\'>");

            
            #line 264 "Views/ObjectBrowser/Show.cshtml"
                                                                                                                                                          Write(Resource.Folders);

            
            #line default
            #line hidden
WriteLiteral("</span></span>\");\r\n            $logo_link.click(function(event){\r\n                e" +
"vent.preventDefault();\r\n                objectBrowser_switchMode($splitter, !objectB" +
"rowser_isShowTree($splitter));\r\n            });\r\n\r\n            objectBrowser_switchM" +
"ode($splitter, false);\r\n\r\n            initializeMobileCSS(");

            
            #line 272 "Views/ObjectBrowser/Show.cshtml"
                         Write(Html.Raw(PluginManager.Current.GetNames().ToJson()));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\r\n            return;\r\n        }\r\n\r\n        $mainTree.addClass(\'ui-layou" +
"t-pane ui-layout-west\');\r\n        $mainContaner.addClass(\'ui-layout-pane ui-layout-" +
"center\');\r\n\r\n        var layout = $splitter.layout({\r\n            name: \"objectCont" +
"ainer\" + \"");

            
            #line 287 "Views/ObjectBrowser/Show.cshtml"
                    Write(HashCodeHelper.GetUserHashCode(jalmeZoSession));

            
            #line default
            #line hidden
WriteLiteral(@""",
            applyDefaultStyles: true,
            enableCursorHotkey: false,
            stateManagement__enabled: true,
            tips: {
                Open: """);

            
            #line 292 "Views/ObjectBrowser/Show.cshtml"
                  Write(Resource.LayoutTextOpen);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                Close: \"");

            
            #line 293 "Views/ObjectBrowser/Show.cshtml"
                    Write(Resource.LayoutTextClose);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                Resize: \"");

            
            #line 294 "Views/ObjectBrowser/Show.cshtml"
                    Write(Resource.LayoutTextResize);

            
            #line default
            #line hidden
WriteLiteral(@"""
            },
            onopen_end: function () { saveLayoutCookie(layout); },
            onclose_end: function () { saveLayoutCookie(layout); },
            onresize_end: function () { saveLayoutCookie(layout); }
        });

        $('#objectContainer').removeAttr('style');
    });

</script>");
        }
    }
}
#pragma warning restore 1591
