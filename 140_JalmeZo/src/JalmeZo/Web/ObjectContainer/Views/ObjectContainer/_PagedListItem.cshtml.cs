#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
    #line 1 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
    using System;
    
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
    
    #line 2 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_PagedListItem.cshtml")]
    public class _Page_Views_ObjectContainer__PagedListItem_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.PagedListItem>
    {
        public _Page_Views_ObjectContainer__PagedListItem_cshtml()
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

             Model.UrlHelper = Url;
            
            #line default
            #line hidden
WriteLiteral("\n<li class=\"");



            
            #line 8 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
       Write(Model.ActiveElementClassName);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t<a id=\"");



            
            #line 9 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
   Write(Model.ElementID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"");



            
            #line 9 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                           Write(Model.CssClassName);

            
            #line default
            #line hidden
WriteLiteral(" pagination-item\" ");



            
            #line 9 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                 Write(Html.Raw(Model.Type == PagedListItemType.Number ? "data-pagenumber='" + Model.PageIndex + "'" : String.Empty));

            
            #line default
            #line hidden
WriteLiteral(">\n\t\t");



            
            #line 10 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
    Write(Html.Raw(Model.Content));

            
            #line default
            #line hidden
WriteLiteral("\n\n");



            
            #line 12 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
        if(Model.Type != PagedListItemType.Current && Model.Type != PagedListItemType.Dots)
        {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<script type=\"text/javascript\">\n" +
"\t\t\t\t\t$(document).ready(function () {\n" +
"\t\t\t\t\t\tsubscribeButtonReloadGrid(\'#");



            
            #line 15 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                               Write(Model.ElementID);

            
            #line default
            #line hidden
WriteLiteral("\', ");



            
            #line 15 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                   Write(Model.PageIndex);

            
            #line default
            #line hidden
WriteLiteral(", ");



            
            #line 15 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                     Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");



            
            #line 15 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                                        Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");



            
            #line 15 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
                                                                                                                         Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\' );\n\t\t\t\t\t});\n\t\t\t\t</script>\n");



            
            #line 18 "..\..\Views\ObjectContainer\_PagedListItem.cshtml"
		}

            
            #line default
            #line hidden
WriteLiteral("\t</a>\n</li>");


        }
    }
}
#pragma warning restore 1591
