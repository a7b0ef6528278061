#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.EasyContainer
{
    #line 1 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
    using System;
    
    #line default
    #line hidden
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
    
    #line 2 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/EasyContainer/_EasyContainerColumns.cshtml")]
    public class _Page_Views_EasyContainer__EasyContainerColumns_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerSettings>
    {
        public _Page_Views_EasyContainer__EasyContainerColumns_cshtml()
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
            
            #line 6 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
  
    string columFirstCellID = Model.MainDivID+"-EasyContainer-Columns";
    string headerColCheckBoxID = Model.MainDivID+"checkboxID";

            
            #line default
            #line hidden
WriteLiteral("\n<colgroup>\r\n");

            
            #line 10 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
 if(Model.ShowCheckbox)
{

            
            #line default
            #line hidden
WriteLiteral("\t<col style=\"width: 24px;\" />\r\n");

            
            #line 12 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t\r\n");

            
            #line 13 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
  
if(Model != null && Model.Columns != null)
{
	foreach (EasyColumnSettings column in Model.Columns)
	{
		
            
            #line default
            #line hidden
            
            #line 17 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
         if (column.Type == EasyColumnSettingsType.Image) {
		
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<col style=\"width: 24px;\" />\r\n");

            
            #line 19 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
		}
		else{
		
            
            #line default
            #line hidden
WriteLiteral("\t\t<col style=\"width: ");

            
            #line 21 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
                   Write(column.Width);

            
            #line default
            #line hidden
WriteLiteral("px;\" />\r\n");

            
            #line 22 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
		}
	}
}

            
            #line default
            #line hidden
WriteLiteral("</colgroup>\n\n<thead id=\"");

            
            #line 27 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
            Write(columFirstCellID);

            
            #line default
            #line hidden
WriteLiteral("\"><tr>\n");

            
            #line 28 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
 if(Model.ShowCheckbox) {

            
            #line default
            #line hidden
WriteLiteral("\t\t<th>\n\t\t\t<input type=\"checkbox\" id=\"");

            
            #line 30 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
                                Write(headerColCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\t\t</th>\n");

            
            #line 32 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
		
            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\n\t\t\tsubscribeColumnCheckBoxClickEasyConatiner(\'#\'+\'");

            
            #line 34 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
                 Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\',\'");

            
            #line 34 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
                                        Write(headerColCheckBoxID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\n\t\t</script>\r\n");

            
            #line 36 "..\..\EasyContainer\_EasyContainerColumns.cshtml"	
}

            
            #line default
            #line hidden
            
            #line 37 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
	if(Model.Columns != null)
	foreach(EasyColumnSettings column in Model.Columns)
	{
		
            
            #line default
            #line hidden
            
            #line 39 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
         if (column.Type == EasyColumnSettingsType.Image) {
		
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<th>\r\n");

            
            #line 41 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
			  if(!String.IsNullOrWhiteSpace(column.Image))
			  {
			
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<img title=\"");

            
            #line 43 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
							Write(column.Title);

            
            #line default
            #line hidden
WriteLiteral("\" src=\'");

            
            #line 43 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
                                            Write(column.Image);

            
            #line default
            #line hidden
WriteLiteral("\' />\r\n");

            
            #line 44 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
			  }
			
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<span class=\"FakeSpan\" />\r\n\t\t\t</th>\r\n");

            
            #line 47 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
		}
		else {
		
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<th>\n\t\t\t\t<span title=\"");

            
            #line 49 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
								 Write(column.Title);

            
            #line default
            #line hidden
WriteLiteral("\">");

            
            #line 49 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
												  Write(column.Title);

            
            #line default
            #line hidden
WriteLiteral("</span>\n\t\t\t\t");

WriteLiteral("\n\t\t\t</th>\n");

            
            #line 51 "..\..\EasyContainer\_EasyContainerColumns.cshtml"
		}
	}
	
            
            #line default
            #line hidden
WriteLiteral("</tr></thead>\n");

        }
    }
}
#pragma warning restore 1591
