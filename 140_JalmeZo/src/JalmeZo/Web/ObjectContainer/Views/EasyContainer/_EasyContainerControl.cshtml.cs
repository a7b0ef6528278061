#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.EasyContainer {
    using System;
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
    using Microsoft.CSharp.RuntimeBinder;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.Resources;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EasyContainer/_EasyContainerControl.cshtml")]
    public class _Page_Views_EasyContainer__EasyContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerSettings> {
        public _Page_Views_EasyContainer__EasyContainerControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 4 "..\..\EasyContainer\_EasyContainerControl.cshtml"
  
	int tableWidth = Model.EasyContainerWidth;

            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"EasyContainer\">\r\n\t\r\n\t<table id=\"");

Write(Model.MainDivID);

WriteLiteral("\" style=\"width:");

Write(tableWidth == 0 ? "100%" : tableWidth + "px");

WriteLiteral(";\">\r\n");

            
            #line 8 "..\..\EasyContainer\_EasyContainerControl.cshtml"
 if(Model.Columns != null && Model.Columns.Count() != 0) {
		Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerColumns.cshtml", Model);
 }

	string objectListID = Model.MainDivID + "-objectListID";

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<tbody id=\"");

Write(objectListID);

WriteLiteral("\" class=\"EasyContainer-ObjectList\">\r\n");

            
            #line 32 "..\..\EasyContainer\_EasyContainerControl.cshtml"
		 if(Model.RowsData != null) {
			for(int i = 0; i < Model.RowsData.Length; i++) {
				Html.RenderPartial(Model.RowView, new EasyContainerRowSettings
                {
                  Value = Model.RowsData[i],
                  Columns = Model.Columns,
                  ShowCheckbox = Model.ShowCheckbox,
                  Index = i
                });
			}
		}
	
            
            #line default
            #line hidden
WriteLiteral("\t\t\t</tbody>\r\n");

WriteLiteral("\t</table>\r\n\r\n</div>");

        }
    }
}
#pragma warning restore 1591
