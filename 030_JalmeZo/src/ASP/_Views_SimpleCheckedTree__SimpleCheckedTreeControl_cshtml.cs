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
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Tree;
    using JalmeZo.Web.Tree.Models.SimpleCheckedTree;
    
    #line 1 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
    using JalmeZo.Web.Tree.Models.SimpleCheckedTree;
    
    #line default
    #line hidden
    
    #line 2 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Tree.Models.Tree;
    using JalmeZo.Web.Tree.Views.Tree;
    
    using Resource = JalmeZo.Web.Tree.Views.Tree.Resource;

    #line 1 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    
    #line 11 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
    using Microsoft.CSharp;

#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SimpleCheckedTree/_SimpleCheckedTreeControl.cshtml")]
    public class _Views_SimpleCheckedTree__SimpleCheckedTreeControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Tree.Models.SimpleCheckedTree.SimpleCheckedTreeData>
    {
        public _Views_SimpleCheckedTree__SimpleCheckedTreeControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line hidden
  
    var jalmeZoSession = ViewBag.JalmeZoSession;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 298), Tuple.Create("\"", 312)
, Tuple.Create(Tuple.Create("", 303), Tuple.Create<System.Object, System.Int32>(Model.ID
, 303), false)
);

WriteLiteral(" style=\"background-color:transparent !important;\"");

WriteLiteral(">\r\n</div>\r\n\r\n<style>\r\n\t#vakata-contextmenu a {\r\n\t\t/*font-size: 0.85em;*/\r\n\t}\r\n" +
"\t\r\n</style>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(document).ready(function () {\r\n\r\n");


WriteLiteral("\t\t");


#line 30 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
Write(Html.Raw("var disableMenu_" + Model.ID + " = false"));

#line default
#line hidden

WriteLiteral(";\r\n\r\n\t\tvar $tree = $(\'#");


#line 32 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
           Write(Model.ID);

#line default
#line hidden

WriteLiteral("\');\r\n\r\n\t\tvar data =  ");


#line 34 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
               Write(Html.Raw(Json.Encode(Model.ToJson())));

#line default
#line hidden

WriteLiteral(";\r\n\r\n\t\t$tree.jstree({ \r\n\t\t\t\"themes\": {\r\n\t\t\t\t\t\"theme\": \"default\",\r\n\t\t\t\t\t\"d" +
"ots\": false,\r\n\t\t\t\t\t\"icons\": true,\r\n\t\t\t\t\t\"url\": \'");


#line 41 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
                    Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.jstree.themes.default.style.css"));

#line default
#line hidden

WriteLiteral(@"'
			},
			 ""json_data"" : {
			 	""data"" : data != """" ? jQuery.parseJSON(data) : {}
			},
			""checkbox"" : {
				""checked_parent_open"" : false,
				""two_state"" : true
			},
			""plugins"" : [ ""themes"", ""json_data"", ""ui"" , ""crrm"", ""types"", ""sort"", ""checkbox"", ""nohover"" ],
			""types"" : {
					""types"" : {
						""default"" : {
							hover_node:false,
							""icon"" : {
								""icon"" : { ""image"" : """);


#line 58 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
                     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.MessagesFolder.png"));

#line default
#line hidden

WriteLiteral(@"""}
							}
						},
						// The `folder` type
						""folder"" : {
							hover_node:false,
							""icon"" : { ""image"" : """);


#line 65 "..\..\..\Web.Tree\Views\SimpleCheckedTree\_SimpleCheckedTreeControl.cshtml"
                     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Tree.Content.images.folder.png"));

#line default
#line hidden

WriteLiteral(@"""}
						}
					}
				}
			});
	});
</script>");

        }
    }
}
#pragma warning restore 1591
