#pragma warning disable 1591

namespace JalmeZo.Web.ObjectBrowser.Views.ObjectBrowser
{
    #line hidden

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    using System;

    using DS;

    using System.Collections.Generic;

    using System.ServiceModel;

    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.User;

    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Storage;
    using Dravodor.JalmeZo.ObjectModel.Data.User;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.SessionMessaging;
    using Dravodor.JalmeZo.ApplicationServer.SessionMessaging.Interfaces;

    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.AppServerCommand.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.AppServerCommand.Exception;

    using Dravodor.JalmeZo.ObjectModel.Data.Storage.Circulars.RoutingSlip;

    using Dravodor.JalmeZo.ObjectModel.Schema.Enum;

#line 1 "..\..\Views\ObjectBrowser\Show.cshtml"
using System;

#line default
#line hidden
    using System.Collections.Generic;
    using System.ServiceModel;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.User;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Storage;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.SessionMessaging;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.AppServerCommand.Exception;
    using Dravodor.JalmeZo.ApplicationServer.AppServerCommand.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Data.Storage.Circulars.RoutingSlip;
    using Dravodor.JalmeZo.ObjectModel.Data.User;
    using Dravodor.JalmeZo.ObjectModel.Schema.Enum;
    using Microsoft.CSharp.RuntimeBinder;
    using Dravodor.JalmeZo.ObjectModel.Data.Storage;
    using Dravodor.JalmeZo.ObjectModel.Data.Storage.Circulars.RoutingSlip;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectBrowser/Show.cshtml")]
    public class _Page_Views_ObjectBrowser_Show_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_ObjectBrowser_Show_cshtml()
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
WriteLiteral("\r\n");

#line 2 "..\..\Views\ObjectBrowser\Show.cshtml"
   
    var hideMenu = (bool)ViewBag.IsCurrentUserGuest;
    var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;

    String lastTreeItemCookieName = "fd_web_last_tree_item_" + jalmeZoSession.ActAsUserOID.ToStringRepresentation();
    String expandedTreeItemsCookieName = "fd_web_opened_tree_item_" + jalmeZoSession.ActAsUserOID.ToStringRepresentation();

    this.ViewBag.Title = "JalmeZo Web";

    var webClientSettings = this.ViewBag.WebClientSettings as WebClientSettings;

    bool ShowDocumentInNewWindow = webClientSettings.ShowDocumentInNewWindow;
    bool NotifyOnExitFromDocumentOnEdit = webClientSettings.NotifyOnExitFromDocumentOnEdit;

#line default
#line hidden
WriteLiteral("<script type=\"text/javascript\">\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\tvar itemID = \"objectContainer\";\r\n\r\n\t\tvar treeview = $(\"#mainTree_TreeView\");\r\n\r\n\t\ttreeview.delegate(\"a\", \"click\", function (event, data) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar objectOID = $(this).parent().attr(\"id\");\r\n\t\t\tvar tag = $(this).parent().attr(\"tag\");\r\n\r\n\t\t\tif (!tag)\r\n\t\t\t\ttag = \"\";\r\n\r\n\t\t\tif(objectOID == getCurrentObjectOID())\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar $isNew = $(\'#IsNew\');\r\n\t\t\tvar isNew = $isNew.length != 0 && $isNew.val().toLowerCase() == \'true\';\r\n\t\t\tvar isOnEdit = $(\'button[id$=\"button-endEdit\"]\').is(\':visible\');\r\n\r\n\t\t\tif ((isNew || isOnEdit) && \"");

#line 26 "..\..\Views\ObjectBrowser\Show.cshtml"
                   Write(NotifyOnExitFromDocumentOnEdit.ToString().ToLower()); 

#line default
#line hidden
WriteLiteral("\" == \"true\") {\r\n\t\t\t\tShowQuestionTwoButtons(\'");

#line 27 "..\..\Views\ObjectBrowser\Show.cshtml"
                                 Write(Resource.DocumentEditing);

#line default
#line hidden
WriteLiteral("\', \"");

#line 27 "..\..\Views\ObjectBrowser\Show.cshtml"
                                                              Write(Resource.WarningMessage);

#line default
#line hidden
WriteLiteral("\", \"ОК\", \"");

#line 27 "..\..\Views\ObjectBrowser\Show.cshtml"
                                                                                                          Write(Resource.Cancel);

#line default
#line hidden
WriteLiteral("\", function(){leaveDocumentOkAction(objectOID, tag, itemID);}, function(){ });\r\n\t\t\t}\r\n\t" +
"\t\telse {\r\n\t\t\t\ttreeItemClick(objectOID, tag, itemID);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\ttr" +
"eeview.bind(\"open_node.jstree\", function (event, data) { \r\n\t\t\tAddToOpenedTreeArray(" +
"$(data.args[0]));\r\n\t\t});\r\n\r\n\t\ttreeview.bind(\"close_node.jstree\", function (ev" +
"ent, data) { \r\n\t\t\tRemoveFromOpenedTreeArray($(data.args[0]));\r\n\t\t});\r\n\r\n\t\tshowR" +
"eloader(itemID, ");

#line 46 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(ShowDocumentInNewWindow.ToString().ToLower());

#line default
#line hidden
WriteLiteral(");\r\n\r\n\t\twebClientPushState(\'");

#line 48 "..\..\Views\ObjectBrowser\Show.cshtml"
                       Write(this.Model);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n\t\treloadContainer(itemID, \'");

#line 50 "..\..\Views\ObjectBrowser\Show.cshtml"
                       Write(this.Model);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n\t\tsetInterval(function () { reloadAllTreeNodeAdditionalData(treeview); }" +
", 15*60*1000);\r\n\t});\r\n\r\n\tfunction leaveDocumentOkAction(objectOID, tag, itemID)\r" +
"\n\t{\r\n\t\t_UnlockObject(\'");

#line 56 "..\..\Views\ObjectBrowser\Show.cshtml"
                   Write(Resource.DocumentEditing);

#line default
#line hidden
WriteLiteral("\', getCurrentObjectOID() || \'");

#line 56 "..\..\Views\ObjectBrowser\Show.cshtml"
                                                Write(this.Model);

#line default
#line hidden
WriteLiteral("\', function(){treeItemClick(objectOID, tag, itemID);});\r\n\t}\r\n\t\r\n\tfunction tre" +
"eItemClick(objectOID, tag, itemID)\r\n\t{\r\n\t\tshowReloader(itemID, ");

#line 61 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(ShowDocumentInNewWindow.ToString().ToLower());

#line default
#line hidden
WriteLiteral(@");

		webClientPushState(objectOID);

		SetCookie4weeks('");

#line 65 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(lastTreeItemCookieName);

#line default
#line hidden
WriteLiteral("\', objectOID);\r\n\r\n\t\treloadContainer(itemID, objectOID, tag);\r\n\t}\r\n\r\n\tfunctio" +
"n AddToOpenedTreeArray($openedNode)\r\n\t{\r\n\t\tvar cookieOpenedTree = GetCookie(\'");

#line 71 "..\..\Views\ObjectBrowser\Show.cshtml"
                         Write(expandedTreeItemsCookieName);

#line default
#line hidden
WriteLiteral("\');\r\n\t\tvar path = CreateFullOpenedTreePath($openedNode, $openedNode.attr(\'id\') " +
"+ \'/\');\r\n\t\tvar writeCookie = true;\r\n\t\tif (cookieOpenedTree)\r\n\t\t{\r\n\t\t\tvar splitted = cookieOpenedTree.split(\'*\');\r" +
"\n\t\t\tif ($.inArray(path, splitted) == -1)\r\n\t\t\t{\r\n\t\t\t\tpath = cookieOpenedTree + \'*\' + path;\r" +
"\n\t\t\t}\r\n\t\t\telse\r\n\t\t\t{\r\n\t\t\t\twriteCookie = false;\r\n\t\t\t}\r" +
"\n\t\t}\r\n\r\n\t\tif (path != \'\' && path != undefined && writeCookie){\r\n\t\t\tSetCookie4week" +
"s(\'");

#line 79 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(expandedTreeItemsCookieName);

#line default
#line hidden
WriteLiteral(@"', path);
		}
	}
	
	function RemoveFromOpenedTreeArray($closedNode)
	{
		var cookieOpenedTree = GetCookie('");

#line 87 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(expandedTreeItemsCookieName);

#line default
#line hidden
WriteLiteral("\')\r\n\t\tif (!cookieOpenedTree)\r\n\t\t{\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar path = " +
"CreateFullOpenedTreePath($closedNode, $closedNode.attr(\'id\') + \'/\');\r\n\r\n\t\tvar newCo" +
"okie=\'\';\r\n\t\tvar splitted = cookieOpenedTree.split(\'*\');\r\n\r\n\t\t$.each(splitted, fu" +
"nction(i, val){\r\n\t\t\tif (val.indexOf(path) == -1){\r\n\t\t\t\tif (newCookie == \'\') {\r\n" +
"\t\t\t\t\tnewCookie  = val;\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tnewCookie = newCookie +" +
" \'*\' + val;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tSetCookie4weeks(\'");

#line 108 "..\..\Views\ObjectBrowser\Show.cshtml"
                    Write(expandedTreeItemsCookieName);

#line default
#line hidden
WriteLiteral("\', newCookie);\r\n\t}\r\n\r\n\tfunction CreateFullOpenedTreePath($openedNode, path)\r\n" +
"\t{\r\n\t\tvar parent = $openedNode.parent();\r\n\t\tvar parentTagName = parent.prop(\"tagNa" +
"me\").toLowerCase();\r\n\t\tif (parentTagName != \'ul\' && parentTagName != \'li\')\r\n\t\t{\r\n\t\t\t" +
"return path;\r\n\t\t}\r\n\r\n\t\tif (parentTagName == \'ul\')\r\n\t\t{\r\n\t\t\tif (parent.hasClas" +
"s(\'jstree-no-dots\'))\r\n\t\t\t{\r\n\t\t\t\treturn path;\r\n\t\t\t}\r\n\t\t\telse\r\n\t\t\t{\r\n\t\t\t\tret" +
"urn CreateFullOpenedTreePath(parent, path);\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tif (parentTagName == " +
"\'li\')\r\n\t\t{\r\n\t\t\tpath = parent.attr(\'id\') + \'/\' + path;\r\n\t\t}\r\n\r\n\t\treturn Crea" +
"teFullOpenedTreePath(parent, path);\r\n\t}\r\n\r\n\tfunction reloadContainer(itemID, objectOID" +
", tag) {\r\n\t\tcheckStateAndReloadCurrentPage($(\'#CurrentUserIdentityInHeaderBar\').data(" +
"\'useroid\'));\r\n\r\n\t\tshowPartialByOID(objectOID, ");

#line 131 "..\..\Views\ObjectBrowser\Show.cshtml"
                                  Write(ShowDocumentInNewWindow.ToString().ToLower());

#line default
#line hidden
WriteLiteral(");\r\n\t}\r\n\r\n</script>\r\n\r\n<div id=\"splitter\">\r\n\t<div id=\"mainTree\" ");
WriteLiteral(" class=\"ui-layout-pane ui-layout-west\">\r\n");

#line 137 "..\..\Views\ObjectBrowser\Show.cshtml"
          
            var usersEntryPointHelper = new UserEntryPointHelper(jalmeZoSession);
            OID defaultFolder;
            var entryPoints = usersEntryPointHelper.GetUsersEntryPoints(out defaultFolder);

            string selectedObjectOID = string.Empty;

            var lastTreeItemCookie = Request.Cookies.Get(lastTreeItemCookieName);
	          if(lastTreeItemCookie != null && webClientSettings.ReturnToPreviousPage && !string.IsNullOrEmpty(lastTreeItemCookie.Value))
            {
                selectedObjectOID = lastTreeItemCookie.Value;
            }else
            {
                selectedObjectOID = this.Model;
            }

            var openedFoldersOIDs = new string[] { };
            var expandedTreeItemsCookie = Request.Cookies.Get(expandedTreeItemsCookieName);
            if(expandedTreeItemsCookie != null && !string.IsNullOrEmpty(expandedTreeItemsCookie.Value))
            {
                var cookieValue = expandedTreeItemsCookie.Value;
                var expandedItems = cookieValue.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
                var openedObjects = new List<string>();
                foreach(var item in expandedItems)
                {
                    var pathItems = item.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                    openedObjects.Add(pathItems[pathItems.Length - 1]);
                }
                openedFoldersOIDs = openedObjects.ToArray();
            }
            else 
            {
                expandedTreeItemsCookie = new HttpCookie(expandedTreeItemsCookieName, defaultFolder.ToStringRepresentation());
                expandedTreeItemsCookie.Expires = DateTime.Now.AddDays(30);
                Response.Cookies.Add(expandedTreeItemsCookie);
            }
            

#line default
#line hidden

#line 169 "..\..\Views\ObjectBrowser\Show.cshtml"
       Html.RenderPartial("~/Plugin/JalmeZo.Web.Tree.dll/JalmeZo.Web.Tree.Views.Tree._TreeControl.cshtml", new JalmeZo.Web.Tree.Models.Tree.TreeSettings()
{
    OpenedObjectOID = defaultFolder,
    ObjectOIDs = entryPoints,

    HierarchyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag,

    PrefixID = "mainTree",
    OpenedObjectOIDsText = openedFoldersOIDs,

    SelectedObjectOIDText = selectedObjectOID,

    DisableMenu = hideMenu
});

#line default
#line hidden
WriteLiteral("\t</div>\r\n\t<div id=\"mainContaner\" class=\'ui-layout-pane ui-layout-center\'>\r\n\t\t<div id" +
"=\"objectContainer\" class=\"ObjectFormsContainer\">\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n\r\n<scri" +
"pt type=\"text/javascript\">\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\tvar layout = $" +
"(\"#splitter\").layout({\r\n\t\t\tname: \"objectContainer\" + \"");

#line 177 "..\..\Views\ObjectBrowser\Show.cshtml"
                                   Write(HashCodeHelper.GetUserHashCode(jalmeZoSession));

#line default
#line hidden
WriteLiteral(@""",
			applyDefaultStyles: true,
			enableCursorHotkey: false,
			stateManagement__enabled: true,
			tips: {
				Open: """);

#line 182 "..\..\Views\ObjectBrowser\Show.cshtml"
                  Write(Resource.LayoutTextOpen);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tClose: \"");

#line 183 "..\..\Views\ObjectBrowser\Show.cshtml"
                   Write(Resource.LayoutTextClose);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tResize: \"");

#line 184 "..\..\Views\ObjectBrowser\Show.cshtml"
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
