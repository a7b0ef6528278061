#pragma warning disable 1591

namespace JalmeZo.Web.Dictionaries.Views.SelectObjectContianer
{
    #line 1 "../../Views/SelectObjectContianer/_Show.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Linq;
    using System.Net;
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
    using Resources = JalmeZo.Web.Tree.Resources.JavaScript;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SelectObjectContianer/_Show.cshtml")]
    public class _Page_Views_SelectObjectContianer__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo>
    {
        public _Page_Views_SelectObjectContianer__Show_cshtml()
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

            var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
var selectObjectContianerSelectedOIDs = "selectObjectContianerSelectedOIDs" + HashCodeHelper.GetStringHashCode(Model.ObjectSelectDisplayName);
var titleName = "title" + HashCodeHelper.GetStringHashCode(Model.ObjectSelectDisplayName);
JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.RootInfo selectedRootInfo = null;
if (Model.Roots != null && Model.Roots.Length > 0)
{
	selectedRootInfo = Model.Roots[0];
	foreach(var rootInfo in Model.Roots)
	{
		if (rootInfo.Selected == true)
			selectedRootInfo = rootInfo;
	}
}


            WriteLiteral("\r\n<div style=\"width: 100%; height: 100%;\">\r\n\t<div");

WriteAttribute("class", Tuple.Create(" class=\"", 2649), Tuple.Create("\"", 2686)
            
            #line 57 "../../Views/SelectObjectContianer/_Show.cshtml"
, Tuple.Create(Tuple.Create("", 2657), Tuple.Create<System.Object, System.Int32>("SelectObjectMessege pull-left"
            
            #line default
            #line hidden
, 2657), false)
);

            WriteLiteral(" style=\"padding-right: 5px;\">");

            
            #line 57 "../../Views/SelectObjectContianer/_Show.cshtml"
                                        Write(WebUtility.HtmlDecode(string.Format("{0}:", Model.ObjectSelectDisplayName)));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t<div");

WriteAttribute("class", Tuple.Create(" class=\"", 2812), Tuple.Create("\"", 2857)
            
            #line 58 "../../Views/SelectObjectContianer/_Show.cshtml"
, Tuple.Create(Tuple.Create("", 2820), Tuple.Create<System.Object, System.Int32>("SelectObjectDisplayNames"
            
            #line default
            #line hidden
, 2820), false)
);

            WriteLiteral(" style=\"min-width: 25px; min-height: 25px; overflow:hidden; text-overflow: ellip" +
"sis; white-space: nowrap;\"");

WriteAttribute("data-selectesoids", Tuple.Create(" data-selectesoids=\"", 2977), Tuple.Create("\"", 3017)
            
            #line 60 "../../Views/SelectObjectContianer/_Show.cshtml"
           , Tuple.Create(Tuple.Create("", 2997), Tuple.Create<System.Object, System.Int32>(Html.Raw(selectObjectContianerSelectedOIDs)
            
            #line default
            #line hidden
, 2997), false)
);

            WriteLiteral("></div>\r\n\t<div class=\"SelectContainer\" style=\"width: 100%; height: 90%;\">\r\n\t\t<di" +
"v id=\"splitterSelectObjectContianer\" style=\"width: 100%; height: 100%;\">\r\n\t\t\t<div" +
" id=\"rootTree\" class=\"ui-layout-pane ui-layout-west\">\r\n");

            
            #line 64 "../../Views/SelectObjectContianer/_Show.cshtml"
                Html.RenderPartial("~/Plugin/JalmeZo.Web.Tree.dll/JalmeZo.Web.Tree.Views.Tree._TreeControl.cshtml", new JalmeZo.Web.Tree.Models.Tree.TreeSettings
				{
					ObjectOIDs = (from root in (Model.Roots ?? new JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.RootInfo[0]) select root.ObjectOID).ToArray(),
					AdditionalData = (object[]) Model.Roots,
					HierarchyTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag,
					PrefixID = "rootTree",
					CustomGetChlidrenUrl = Url.Action("SelectObjectContianerGetChildren", "Dictionaries"),
					DisableMenu = Model.DisableTreeContextMenu
				});
            
            #line default
            #line hidden
            WriteLiteral("\t\t\t</div>\r\n\t\t\t<div id=\"mainContaner\" class=\'ui-layout-pane ui-layout-center\'>\r\n\t\t\t\t<div class=\"searchPanel\"></div>\r\n\t\t\t\t<div id=\"selectObjectContianer\"" +
" class=\"ObjectFormsContainer ObjectContainer\">\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</" +
"div>\r\n\t</div>\r\n</div>\r\n\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\tvar ");

            
            #line 85 "../../Views/SelectObjectContianer/_Show.cshtml"
  Write(titleName);

            
            #line default
            #line hidden
            WriteLiteral(" = document.title;\r\n\t\r\n\tvar ");

            
            #line 87 "../../Views/SelectObjectContianer/_Show.cshtml"
 Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(" = new Array();\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\tvar layout = $(\"#splitt" +
"erSelectObjectContianer\").layout({\r\n\t\t\tname: \"SelectObjectContianer\" + \"");

            
            #line 91 "../../Views/SelectObjectContianer/_Show.cshtml"
                        Write(HashCodeHelper.GetUserHashCode(jalmeZoSession));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\tapplyDefaultStyles: true,\r\n\t\t\tstateManagement__enabled: true,\r\n\t\t\tonopen" +
"_end: function () { saveLayoutCookie(layout); },\r\n\t\t\tonclose_end: function () { " +
"saveLayoutCookie(layout); },\r\n\t\t\tonresize_end: function () { saveLayoutCookie(" +
"layout); }\r\n\t\t});\r\n\r\n\t\tvar treeview = $(\"#rootTree_TreeView\");\r\n\r\n\t\ttreeview.de" +
"legate(\"a\", \"click\", function (event, data) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tv" +
"ar objectOID = $(this).parent().attr(\"id\");\r\n\t\t\tif(objectOID == getCurrentObjec" +
"tOID())\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar additionaldata = $(this).parents(\'li:last\').attr" +
"(\"additionaldata\");\r\n\r\n\t\t\t_ShowSelectObjectContianerPartial(objectOID, additiona" +
"ldata);\r\n\t\t});\r\n\r\n\t\t");

            
            #line 110 "../../Views/SelectObjectContianer/_Show.cshtml"
   Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(" = ");

            
            #line 110 "../../Views/SelectObjectContianer/_Show.cshtml"
                                                   Write(Html.Raw(Model.SelectedObjectsOIDs.ToJSArrayString()));

            
            #line default
            #line hidden
            WriteLiteral(";\r\n\t\trelaodSelectedDisplayNames();\r\n\r\n");

            
            #line 112 "../../Views/SelectObjectContianer/_Show.cshtml"
  
			if(selectedRootInfo != null) {
					var jss = new System.Web.Script.Serialization.JavaScriptSerializer();
					WriteLiteral("" + Html.Raw("_ShowSelectObjectContianerPartial('" + selectedRootInfo.ObjectOIDText + "', " + jss.Serialize(jss.Serialize(selectedRootInfo)) + ");") + "");
			}
		
            
            #line default
            #line hidden
            WriteLiteral("\t});\r\n\r\n\tfunction _ShowSelectObjectContianerPartial(objectOID, additionalda" +
"ta) {\r\n\r\n\t\tvar additionalDataObject = JSON.parse(additionaldata);\r\n\r\n\t\tvar $splitte" +
"rSelectObjectContianer = $(\'#selectObjectContianer\');\r\n\r\n\t\tshowReloader2($splitter" +
"SelectObjectContianer, false);\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: getBaseUR" +
"L() + additionalDataObject.ContainerPartialUrl,\r\n\t\t\tdata: $.postify({\r\n\t\t\t\tobject" +
"OID: objectOID,\r\n\t\t\t\tmutiSelect: ");

            
            #line 124 "../../Views/SelectObjectContianer/_Show.cshtml"
            Write(Model.MultiSelect.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(",\r\n\t\t\t\tcontainerTag: additionalDataObject.ContainerTagText,\r\n\t\t\t\trestri" +
"ction: \"");

            
            #line 126 "../../Views/SelectObjectContianer/_Show.cshtml"
               Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.Restriction)));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\thideSearch: additionalDataObject.HideSearch,\r\n\t\t\t\thiddenOIDs: " +
"");

            
            #line 128 "../../Views/SelectObjectContianer/_Show.cshtml"
                Write(Html.Raw(Model.HiddenOIDs.ToJSArrayString()));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t}),\r\n\t\t\t//dataType: \"json\",\r\n\t\t\tsuccess: function (data, textStatus" +
") {\r\n\t\t\t\t// Comment saved successfully\r\n\t\t\t\treplaceData($splitterSelectObjectCo" +
"ntianer, data, false);\r\n\r\n\t\t\t\tdocument.title = ");

            
            #line 134 "../../Views/SelectObjectContianer/_Show.cshtml"
  Write(titleName);

            
            #line default
            #line hidden
            WriteLiteral(";\r\n\r\n\t\t\t\tvar $table = $splitterSelectObjectContianer.find(\'table\');\r\n\r\n\t\t\t\t$ta" +
"ble.on(\"afterUpdateObjectContainer\", function () {\r\n\t\t\t\t\t_RefreshCheckBoxByOID($ta" +
"ble, ");

            
            #line 138 "../../Views/SelectObjectContianer/_Show.cshtml"
              Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(");\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$table.on(\"rowCheckStateChanged\", function (event, da" +
"ta) {\r\n\r\n\t\t\t\t\tfor (var i = 0; i < data.checkedOIDs.length; i++) {\r\n\t\t\t\t\t\tif(!");

            
            #line 142 "../../Views/SelectObjectContianer/_Show.cshtml"
                      Write(Model.MultiSelect.ToString().ToLower());

            
            #line default
            #line hidden
            WriteLiteral(")\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t");

            
            #line 144 "../../Views/SelectObjectContianer/_Show.cshtml"
                        Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(" = new Array();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\tAddToArray(");

            
            #line 147 "../../Views/SelectObjectContianer/_Show.cshtml"
              Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(", data.checkedOIDs[i]);\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tfor (var i = 0; i < data.uncheck" +
"edOIDs.length; i++) {\r\n\t\t\t\t\t\tRemoveFromArray(");

            
            #line 150 "../../Views/SelectObjectContianer/_Show.cshtml"
             Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(", data.uncheckedOIDs[i]);\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\trelaodSelectedDisplayNames()" +
";\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar selectedOIDs = ");

            
            #line 155 "../../Views/SelectObjectContianer/_Show.cshtml"
                          Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(";\r\n\r\n\t\t\t\tvar objectContainerAccessor = $.objectContainerAccessor({ elementInTa" +
"ble: $table });\r\n\t\t\t\tobjectContainerAccessor.setSelectedOIDs(selectedOIDs);\r\n\r\n\t" +
"\t\t\t_RefreshCheckBoxByOID($table, selectedOIDs);\r\n\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunc" +
"tion relaodSelectedDisplayNames() {\r\n\t\tgetDisplayNamesFromOIDs(");

            
            #line 167 "../../Views/SelectObjectContianer/_Show.cshtml"
               Write(Html.Raw(selectObjectContianerSelectedOIDs));

            
            #line default
            #line hidden
            WriteLiteral(", function (displayNames) {\r\n\t\t\tvar $selectObjectDisplayNames = $(\'.SelectObj" +
"ectDisplayNames\');\r\n\t\t\tif(displayNames.length != 0) {\r\n\t\t\t\tvar displayNamesJoin" +
"ed = displayNames.join(\", \");\r\n\t\t\t\t$selectObjectDisplayNames.attr(\'title\', displa" +
"yNamesJoined);\r\n\t\t\t\t$selectObjectDisplayNames.text(displayNamesJoined);\r\n\t\t\t}" +
"\r\n\t\t\telse{\r\n\t\t\t\t$selectObjectDisplayNames.removeAttr(\'title\');\r\n\t\t\t\t$selec" +
"tObjectDisplayNames.text(\"\");\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
