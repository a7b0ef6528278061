#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    #line 2 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    
    #line default
    #line hidden
    
    #line 1 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
    using JalmeZo.Web.Dictionaries.Models.SelectObjectContianer;
    
    #line default
    #line hidden
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SelectObjectContianer/_Show.cshtml")]
    public class _Views_SelectObjectContianer__Show_cshtml : System.Web.Mvc.WebViewPage<SelectObjectContianerInfo>
    {
        public _Views_SelectObjectContianer__Show_cshtml()
        {
        }
        public override void Execute()
        {
#line 3 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
  
    var jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    
    string selectedOIDs = "selectObjectContianerSelectedOIDs" + HashCodeHelper.GetStringHashCode(Model.ObjectSelectDisplayName);
    string titleVariable = "title" + HashCodeHelper.GetStringHashCode(Model.ObjectSelectDisplayName);
    bool hideHeader = Model.HideHeader;

    RootInfo currentRoot = null;
    if (Model.Roots != null && Model.Roots.Length > 0)
    {
        currentRoot = Model.Roots[0];
        foreach (RootInfo root in Model.Roots)
            if (root.Selected)
                currentRoot = root;
    }

#line default
#line hidden
            WriteLiteral("\r\n\r\n<div");

            WriteLiteral(" style=\"width: 100%; height: 100%;\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"SelectObjectHeader\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"SelectObjectMessege pull-left\"");

            WriteLiteral(" style=\"padding-right: 5px;\"");

            WriteLiteral(">");

#line 54 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                Write(HttpUtility.HtmlDecode(string.Format("{0}:", Model.ObjectSelectDisplayName)));

#line default
#line hidden
            WriteLiteral("</div>\r\n        <div");

            WriteLiteral(" class=\"SelectObjectDisplayNames\"");

            WriteLiteral(" style=\"min-width: 25px; min-height: 25px; overflow:hidden; text-overflow: ellipsi" +
"s; white-space: nowrap;\"");

            WriteLiteral(" data-selectesoids=\"");

#line 56 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                                                                                 Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral("\"");

            WriteLiteral("></div>\r\n    </div>\r\n");

#line 58 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
     if (hideHeader)
    {

#line default
#line hidden
            WriteLiteral("        <script> $(\".SelectObjectHeader\").hide(); </script>\r\n");

#line 60 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
    }

#line default
#line hidden
            WriteLiteral("    <div");

            WriteLiteral(" class=\"SelectContainer\"");

            WriteLiteral(" style=\"width: 100%; height: 90%;\"");

            WriteLiteral(">\r\n        <div");

            WriteAttribute("id", Tuple.Create(" id=\"", 1767), Tuple.Create("\"", 1816)
, Tuple.Create(Tuple.Create("", 1772), Tuple.Create("splitterSelectObjectContianer", 1772), true)
, Tuple.Create(Tuple.Create("", 1801), Tuple.Create<System.Object, System.Int32>(Model.Prefix
, 1801), false)
            );

            WriteLiteral(" style=\"width: 100%; height: 100%;\"");

            WriteLiteral(">\r\n");

#line 64 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
             if (!Model.HideTree)
            {

#line default
#line hidden
            WriteLiteral("                <div");

            WriteLiteral(" id=\"rootTree\"");

            WriteLiteral(" class=\"ui-layout-pane ui-layout-west\"");

            WriteLiteral(">\r\n");

#line 66 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.Tree.dll/JalmeZo.Web.Tree.Views.Tree._TreeControl.cshtml", new JalmeZo.Web.Tree.Models.Tree.TreeSettings()
                    {
                        ObjectOIDs = (Model.Roots ?? new RootInfo[0]).Select(root =>
                        {
                            return root.ObjectOID;
                        }).ToArray(),
                        AdditionalData = Model.Roots,
                        HierarchyTag = Folder.Attributes.Folders.Tag,
                        PrefixID = Model.Prefix + "rootTree",
                        CustomGetChlidrenUrl = Url.Action("SelectObjectContianerGetChildren", "Dictionaries"),
                        DisableMenu = Model.DisableTreeContextMenu,
                        IconSize = Model.IconSize,
                    });

#line default
#line hidden
            WriteLiteral("\r\n                </div>\r\n");

            WriteLiteral("                <div");

            WriteLiteral(" id=\"mainContaner\"");

            WriteLiteral(" class=\'ui-layout-pane ui-layout-center\'");

            WriteLiteral(">\r\n                    <div");

            WriteLiteral(" class=\"searchPanel\"");

            WriteLiteral("></div>\r\n                    <div");

            WriteAttribute("id", Tuple.Create(" id=\"", 3053), Tuple.Create("\"", 3094)
, Tuple.Create(Tuple.Create("", 3058), Tuple.Create("selectObjectContianer", 3058), true)
, Tuple.Create(Tuple.Create("", 3079), Tuple.Create<System.Object, System.Int32>(Model.Prefix
, 3079), false)
            );

            WriteLiteral(" class=\"ObjectFormsContainer ObjectContainer\"");

            WriteLiteral(">\r\n                    </div>\r\n                </div>\r\n");

#line 77 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
            }
            else
            {

#line default
#line hidden
            WriteLiteral("                <div");

            WriteLiteral(" id=\"mainContaner\"");

            WriteLiteral(" style=\'width: 100%; height: 100%;\'");

            WriteLiteral(">\r\n                    <div");

            WriteLiteral(" class=\"searchPanel\"");

            WriteLiteral("></div>\r\n                    <div");

            WriteAttribute("id", Tuple.Create(" id=\"", 3396), Tuple.Create("\"", 3437)
, Tuple.Create(Tuple.Create("", 3401), Tuple.Create("selectObjectContianer", 3401), true)
, Tuple.Create(Tuple.Create("", 3422), Tuple.Create<System.Object, System.Int32>(Model.Prefix
, 3422), false)
            );

            WriteLiteral(" class=\"ObjectFormsContainer ObjectContainer\"");

            WriteLiteral(">\r\n                    </div>\r\n                </div>\r\n");

#line 88 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
            }

#line default
#line hidden
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n\r\n\tvar ");

#line 95 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
     Write(titleVariable);

#line default
#line hidden
            WriteLiteral(" = document.title;\r\n\r\n\tvar ");

#line 97 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
     Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(" = new Array();\r\n\r\n\t$(document).ready(function () {\r\n");

#line 100 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
          
                if (false == Model.HideTree)
                {
                    Write(Html.Raw("initializeTree();"));
                }
            
#line default
#line hidden
            WriteLiteral("\r\n");

#line 106 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
     Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(" = ");

#line 106 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                 Write(Html.Raw(Model.SelectedObjectsOIDs.ToJSArrayString()));

#line default
#line hidden
            WriteLiteral(";\r\n\t\trelaodSelectedDisplayNames();\r\n\r\n");

#line 108 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
         if (currentRoot != null)
        {
            System.Web.Script.Serialization.JavaScriptSerializer jSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Write(Html.Raw("_ShowSelectObjectContianerPartial('" + HttpUtility.JavaScriptStringEncode(currentRoot.ObjectOIDText) + "', '" + HttpUtility.JavaScriptStringEncode(jSerializer.Serialize(currentRoot)) + "', '" + HttpUtility.JavaScriptStringEncode(Model.Prefix) + "');"));
        }

#line default
#line hidden
            WriteLiteral("\t});\r\n\r\n    function initializeTree(){\r\n        var $splitter = $(\"#splitterSelectO" +
"bjectContianer");

#line 117 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                                 Write(Model.Prefix);

#line default
#line hidden
            WriteLiteral("\");\r\n        var $mainTree = $splitter.find(\'#rootTree\');\r\n        var $mainC" +
"ontaner = $splitter.find(\'#mainContaner\');\r\n\r\n        if(is_mobile_device()) {\r\n    " +
"    //$mainTree.css(\'font-size\',\'1.35em\');\r\n        var $modal_header = $splitter.par" +
"ents(\'.ui-dialog:first\').find(\'.SelectObjectHeader\')\r\n\r\n        $modal_header.append(" +
"\"<span class=\'navigation\'><img src=\'");

#line 125 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                          Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectBrowser.Content.Images.folder_32.png"));

#line default
#line hidden
            WriteLiteral("\'><span class=\'navigation-text\'>Папки</span></span>\");\r\n        $modal_header.c" +
"lick(function(event){\r\n        event.preventDefault();\r\n        selectObjectContianer" +
"_switchMode($splitter, true);\r\n        });\r\n\r\n        selectObjectContianer_switchM" +
"ode($splitter, false);\r\n        } else {\r\n        var layout = $(\"#splitterSelectObjec" +
"tContianer");

#line 134 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                                                  Write(Model.Prefix);

#line default
#line hidden
            WriteLiteral("\").layout({\r\n        name: \"SelectObjectContianer\" + \"");

#line 135 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                  Write(HashCodeHelper.GetUserHashCode(jalmeZoSession));

#line default
#line hidden
            WriteLiteral("\",\r\n        applyDefaultStyles: true,\r\n        stateManagement__enabled: " +
"true,\r\n        onopen_end: function () { saveLayoutCookie(layout); },\r\n        onclos" +
"e_end: function () { saveLayoutCookie(layout); },\r\n        onresize_end: function " +
"() { saveLayoutCookie(layout); }\r\n        });\r\n        }\r\n\r\n        var treeview =" +
" $splitter.find(\"#");

#line 141 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                        Write(Model.Prefix);

#line default
#line hidden
            WriteLiteral(@"rootTree_TreeView"");

        treeview.delegate(""a"", ""click"", function (event, data) {
        event.preventDefault();

        if (is_mobile_device())
        selectObjectContianer_switchMode($splitter, false);

        var objectOID =treeConstructorManager.getOIDFromNode($(this).parent());
        if(objectOID == getCurrentObjectOID())
        return;

        var additionaldata = $(this).parents('li:last').attr(""additionaldata"");

        _ShowSelectObjectContianerPartial(objectOID, additionaldata, '");

#line 155 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                                  Write(Model.Prefix);

#line default
#line hidden
            WriteLiteral("\');\r\n        });\r\n        }\r\n\r\n        function _ShowSelectObjectC" +
"ontianerPartial(objectOID, additionaldata, prefix) {\r\n        var additionalDataOb" +
"ject = JSON.parse(additionaldata);\r\n\r\n        var $splitterSelectObjectContianer" +
" = $(\'#selectObjectContianer\'+ prefix);\r\n\r\n        showReloader2($splitterSelectOb" +
"jectContianer, false);\r\n\r\n        $.ajax({\r\n        type: \"POST\",\r\n        url: " +
"getBaseURL() + additionalDataObject.ContainerPartialUrl,\r\n        data: $.postify(" +
"{\r\n        objectOID: objectOID,\r\n        mutiSelect: ");

#line 171 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                    Write(Model.MultiSelect.ToString().ToLower());

#line default
#line hidden
            WriteLiteral(",\r\n        containerTag: additionalDataObject.ContainerTagText,\r\n        re" +
"striction: \"");

#line 173 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Model.Restriction)));

#line default
#line hidden
            WriteLiteral("\",\r\n        hideSearch: additionalDataObject.HideSearch,\r\n        hiddenOID" +
"s: ");

#line 175 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                      Write(Html.Raw(Model.HiddenOIDs.ToJSArrayString()));

#line default
#line hidden
            WriteLiteral(",\r\n        prefix: prefix,\r\n        is_mobile:is_mobile_device()\r\n        " +
"}),\r\n        //dataType: \"json\",\r\n        success: function (data, textStatus) " +
"{\r\n        // Comment saved successfully\r\n        replaceData($splitterSelectObjec" +
"tContianer, data, false);\r\n\r\n        document.title = ");

#line 181 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                 Write(titleVariable);

#line default
#line hidden
            WriteLiteral(";\r\n\r\n        var $table = $splitterSelectObjectContianer.find(\'table\');\r\n        $ta" +
"ble.data(\'oid\', objectOID);\r\n        $table.data(\'tag\', additionalDataObject.Containe" +
"rTagText);\r\n\r\n        $table.on(\"afterUpdateObjectContainer\", function () {\r\n        " +
"_RefreshCheckBoxByOID($table, ");

#line 189 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                                                                  Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(");\r\n        });\r\n\r\n        $table.on(\"rowCheckStateChanged\", function (event" +
", data) {\r\n\r\n        for (var i = 0; i < data.checkedOIDs.length; i++) {\r\n        if(!");

#line 193 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                Write(Model.MultiSelect.ToString().ToLower());

#line default
#line hidden
            WriteLiteral(")\r\n        {\r\n");

            WriteLiteral("        ");

#line 195 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
       Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(" = new Array();\r\n        }\r\n\r\n        AddToArray(");

#line 198 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
               Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(", data.checkedOIDs[i]);\r\n        }\r\n\r\n        for (var i = 0; i < data.uncheck" +
"edOIDs.length; i++) {\r\n        RemoveFromArray(");

#line 201 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                    Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(", data.uncheckedOIDs[i]);\r\n        }\r\n\r\n        relaodSelectedDisplayNames(" +
");\r\n        });\r\n\r\n        var selectedOIDs = ");

#line 205 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                     Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(";\r\n\r\n        var objectContainerAccessor = $.objectContainerAccessor({ elemen" +
"tInTable: $table });\r\n        objectContainerAccessor.setSelectedOIDs(selectedOIDs" +
");\r\n\r\n        _RefreshCheckBoxByOID($table, selectedOIDs);\r\n        }\r\n        });\r\n " +
"       }\r\n\r\n        function relaodSelectedDisplayNames() {\r\n        getDisplayName" +
"sFromOIDs(");

#line 215 "..\..\..\src\JalmeZo.Web.Dictionaries\Views\SelectObjectContianer\_Show.cshtml"
                              Write(Html.Raw(selectedOIDs));

#line default
#line hidden
            WriteLiteral(@", function (displayNames) {
        var $selectObjectDisplayNames = $('.SelectObjectDisplayNames');
        if(displayNames.length != 0) {
        var displayNamesJoined = displayNames.join("", "");
        $selectObjectDisplayNames.attr('title', displayNamesJoined);
        $selectObjectDisplayNames.text(displayNamesJoined);
        }
        else{
        $selectObjectDisplayNames.removeAttr('title');
        $selectObjectDisplayNames.text("""");
        }
        });
        }

        </script>
");

        }
    }
}
#pragma warning restore 1591
