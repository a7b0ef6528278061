namespace JalmeZo.Web.ObjectContainer.Views.ChoiceCategory {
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
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;
    
    [GeneratedCode("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ChoiceCategory/_ChoiceCategoryContainerRow.cshtml")]
    public class _Page_Views_ChoiceCategory__ChoiceCategoryContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings> {
        public _Page_Views_ChoiceCategory__ChoiceCategoryContainerRow_cshtml() {
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        
        #line hidden
        
        public override void Execute() {
            
            #line 4 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
  
	Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder oh = Model.ObjectHolder;
	var objectContainerSettings = Model.ObjectContainerSettings;
	var columnInfos = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);
	
            
            #line default
            #line hidden
WriteLiteral("<tr data-oid=\"");

Write(oh.Id.ToStringRepresentation());

WriteLiteral("\" data-index=\"");

Write(Model.Index);

WriteLiteral("\">\r\n\r\n\t");

            
            #line 13 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
Write(Html.ObjectContainerSelectRowInput(objectContainerSettings, oh));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 15 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
	
	foreach(JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo columnInfo in columnInfos)
	{
		if(columnInfo.Tag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
		{
            
            #line default
            #line hidden
            
            #line 18 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
       Write(Html.ObjectContainerCategoryIconCellControl(oh.Session, oh.Id));

            
            #line default
            #line hidden
            
            #line 18 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
                                                                        
            
            #line default
            #line hidden
            
            #line 19 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
                                                                        
		}
		else
		{
            
            #line default
            #line hidden
            
            #line 20 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
       Write(Html.ObjectContainerCellControl(columnInfo, oh));

            
            #line default
            #line hidden
            
            #line 20 "..\..\ChoiceCategory\_ChoiceCategoryContainerRow.cshtml"
                                 
		}
	}
	
            
            #line default
            #line hidden
WriteLiteral("\r\n</tr>");

        }
    }
}
