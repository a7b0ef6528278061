#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_PagedListItem.cshtml")]
    public class _Views_ObjectContainer__PagedListItem_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItem>
    {
        public _Views_ObjectContainer__PagedListItem_cshtml()
        {
        }
        public override void Execute()
        {
            
            
            #line 1 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
  
    Model.UrlHelper = Url;

			
#line default
#line hidden
WriteLiteral("\n\n");

WriteLiteral("<li");

WriteAttribute("class", Tuple.Create(" class=\"", 144), Tuple.Create("\"", 181)
, Tuple.Create(Tuple.Create("", 152), Tuple.Create<System.Object, System.Int32>(
#line 6 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
 Model.ActiveElementClassName

#line default
#line hidden
, 152), false)
);

WriteLiteral(">\n\t<a");

WriteAttribute("id", Tuple.Create(" id=\"", 187), Tuple.Create("\"", 208)
, Tuple.Create(Tuple.Create("", 192), Tuple.Create<System.Object, System.Int32>(
#line 7 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
 Model.ElementID

#line default
#line hidden
, 192), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 209), Tuple.Create("\"", 252)
, Tuple.Create(Tuple.Create("", 217), Tuple.Create<System.Object, System.Int32>(
#line 7 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                           Model.CssClassName

#line default
#line hidden
, 217), false)
, Tuple.Create(Tuple.Create(" ", 236), Tuple.Create("pagination-item", 237), true)
);

WriteLiteral(" ");

#line 7 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                           

#line default
#line hidden
#line 7 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                            Write(Html.Raw( Model.Type == PagedListItemType.Number ?
		"data-pagenumber='" + Model.PageIndex.ToString() + "'":
		string.Empty));

#line default
#line hidden
WriteLiteral(">\n");

WriteLiteral("\t\t");

#line 9 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
    Write(Html.Raw(Model.Content));

#line default
#line hidden
WriteLiteral("\n");

WriteLiteral("\n");

#line 11 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
 if (Model.Type != PagedListItemType.Current &&
	Model.Type != PagedListItemType.Dots)
{

#line default
#line hidden
WriteLiteral("\t\t\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\t\t\t\t$(document).ready(function () {\n\t\t\t\t\t\tsubscribeButtonReloadGrid(\'#" +
"");

#line 14 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                              Write(Model.ElementID);

#line default
#line hidden
WriteLiteral("\', ");

#line 14 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                 Write(Model.PageIndex);

#line default
#line hidden
WriteLiteral(", ");

#line 14 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                     Write(Model.ModelInJSID);

#line default
#line hidden
WriteLiteral(", \'");

#line 14 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                                          Write(Model.ObjectListID);

#line default
#line hidden
WriteLiteral("\', \'");

#line 14 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                                                             Write(Model.NavigationID);

#line default
#line hidden
WriteLiteral("\' );\n\t\t\t\t\t});\n\t\t\t\t</script>\n");

#line 16 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
}

#line default
#line hidden
WriteLiteral("\n\t</a>\n</li>");

        }
    }
}
#pragma warning restore 1591
