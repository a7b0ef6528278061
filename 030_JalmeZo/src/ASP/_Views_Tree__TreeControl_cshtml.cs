#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Tree;
    using JalmeZo.Web.Tree.Models.Tree;
    
    #line 1 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
    using JalmeZo.Web.Tree.Models.Tree;
    
    #line default
    #line hidden
    using JalmeZo.Web.Tree.Views.Tree;
    
    #line 2 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Lists;
    using Dravodor.JalmeZo.ObjectModel.TypeSystem.Interfaces;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Tree.LocalizationResources;
    using JalmeZo.Web.Tree.Views.Tree;
    
    using Resource = JalmeZo.Web.Tree.Views.Tree.Resource;

    #line 1 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    using WebMatrix.Data;
    using WebMatrix.WebData;
    
    #line 12 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
    using Microsoft.CSharp;

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Tree/_TreeControl.cshtml")]
    public class _Views_Tree__TreeControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Tree.Models.Tree.TreeSettings>
    {
        public _Views_Tree__TreeControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 13 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
  
    IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
    Model.LoadData(jalmeZoSession, Url);

    string[] openedObjectOIDs = new string[] { Model.OpenedObjectOIDText };
    if (Model.OpenedObjectOIDsText != null && Model.OpenedObjectOIDsText.Length > 0)
        openedObjectOIDs = Model.OpenedObjectOIDsText;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 481), Tuple.Create("\"", 499)
, Tuple.Create(Tuple.Create("", 486), Tuple.Create<System.Object, System.Int32>(Model.TreeID
, 486), false)
);

WriteLiteral(" style=\"background-color:transparent !important;\"");

WriteLiteral(">\r\n</div>\r\n\r\n<style>\r\n\t#vakata-contextmenu a {\r\n\t\t/*font-size: 0.85em;*/\r\n\t}\r\n</style>\r\n" +
"\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(document).ready(function () {\r\n\r\n\t\ttreeConstructorManager = $.treeConstructo" +
"rManager({\r\n\t\t\ttreeID: \'");


#line 35 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
               Write(Model.TreeID);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\trefresh_button: {\r\n\t\t\t\tlabel: \"");


#line 37 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                  Write(Resource.Refresh);

#line default
#line hidden

WriteLiteral("\",\r\n\t\t\t\ticon: \'");


#line 38 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.Refresh.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\t},\r\n\t\t\tcreate_button: {\r\n\t\t\t\tlabel: \"");


#line 40 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                  Write(Resource.Create);

#line default
#line hidden

WriteLiteral("\",\r\n\t\t\t\ticon: \'");


#line 41 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.newFolder.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\t},\r\n\t\t\trename_button: {\r\n\t\t\t\tlabel: \"");


#line 43 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                  Write(Resource.Rename);

#line default
#line hidden

WriteLiteral("\",\r\n\t\t\t\ticon: \'");


#line 44 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.pen.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\t},\r\n\t\t\tremove_button: {\r\n\t\t\t\tlabel: \"");


#line 46 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                  Write(Resource.Delete);

#line default
#line hidden

WriteLiteral("\",\r\n\t\t\t\ticon: \'");


#line 47 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.Images.delete.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\t},\r\n\t\t\tcreate_node_url: \'");


#line 49 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                        Write(string.IsNullOrEmpty(Model.CustomCreateNodeUrl) ? Url.Action("CreateNode", "Tree") : Model.CustomCreateNodeUrl);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tcan_delete_node_url: \'");


#line 50 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                             Write(Url.Action("CanDeleteFolder", "Tree"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tget_children_url: \'");


#line 51 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                          Write(string.IsNullOrEmpty(Model.CustomGetChlidrenUrl) ? Url.Action("GetChildren2", "Tree") : Model.CustomGetChlidrenUrl);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\trename_node_url: \'");


#line 52 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                        Write(Url.Action("RenameNode", "Tree"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\thierarchy_tag: \'");


#line 53 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                     Write(Model.HierarchyTagText);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\twithout_name_text: \"");


#line 54 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                        Write(Html.Raw(Resource.WithoutName));

#line default
#line hidden

WriteLiteral("\",\r\n\t\t\tfailure_create_message: \'");


#line 55 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                              Write(Resource.FailureCreate);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tfailed_rename_message: \'");


#line 56 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                             Write(Resource.FailedRename);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\trename_system_folder_forbidden_message: \'");


#line 57 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                                          Write(Resource.RenameSystemFolderForbidden);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tfailure_remove_message: \'");


#line 58 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                             Write(Resource.FailureRemove);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tdeleting_system_folder_forbidden_message: \'");


#line 59 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                                          Write(Resource.DeletingSystemFolderForbidden);

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tdisable_menu: ");


#line 60 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                     Write(Model.DisableMenu.ToJSBoolean());

#line default
#line hidden

WriteLiteral(",\r\n\t\t\tadditional_data_exist: ");


#line 61 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                              Write((Model.AdditionalData!=null).ToJSBoolean());

#line default
#line hidden

WriteLiteral(",\r\n\t\t\ttree_style_css_url: \'");


#line 62 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                         Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.jstree.themes.default.style.css"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\ttree_mobile_style_css_url: \'");


#line 63 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                                Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.jstree.themes.default32.style.css"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\troot_json_data: ");


#line 64 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                       Write(Html.Raw(Model.RootJsonData));

#line default
#line hidden

WriteLiteral(",\r\n\t\t\tselected_objectOID: [\"");


#line 65 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                            Write(Model.SelectedObjectOIDText);

#line default
#line hidden

WriteLiteral("\"],\r\n\t\t\topened_nodes: ");


#line 66 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                      Write(Html.Raw(openedObjectOIDs.ToJSArrayString()));

#line default
#line hidden

WriteLiteral(",\r\n\t\t\tmessages_folder_url: \'");


#line 67 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                             Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.MessagesFolder.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\t\t\tfolder_url: \'");


#line 68 "..\..\..\Web.Tree\Views\Tree\_TreeControl.cshtml"
                     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.folder.png"));

#line default
#line hidden

WriteLiteral("\',\r\n\r\n\t\t});\r\n\r\n\t\ttreeConstructorManager.initialize();\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
