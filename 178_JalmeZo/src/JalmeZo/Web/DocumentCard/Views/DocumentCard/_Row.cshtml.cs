namespace JalmeZo.Web.DocumentCard.Views.DocumentCard
{
    #line 1 "..\..\Views\DocumentCard\_Row.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\DocumentCard\_Row.cshtml"
    using System.Resources;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.Modules.Forms;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.Modules.DocumentCard;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\DocumentCard\_Row.cshtml"
    using JalmeZo.Web.DocumentCard.Helpers;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    #line 2 "..\..\Views\DocumentCard\_Row.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.DocumentCard;
    using JalmeZo.Web.Modules.Forms;
    using JalmeZo.Web.SimpleControls.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentCard/_Row.cshtml")]
    public class _Page_Views_DocumentCard__Row_cshtml : System.Web.Mvc.WebViewPage<DocumentCardRowSettings>
    {
        public _Page_Views_DocumentCard__Row_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 22 "..\..\Views\DocumentCard\_Row.cshtml"
  
    var cellSettings = this.Model.SimpleControlSettings;

    if( cellSettings == null)
        return;

    var rowCellID = DocumentCardHelper.CreateRowID(cellSettings.EditorControlID);
    var rowLabelID = DocumentCardHelper.CreateLabelID(cellSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\t<div class=\"documentCard-row\" id=\"");

            
            #line 37 "..\..\Views\DocumentCard\_Row.cshtml"
                                     Write(rowCellID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<div class=\"documentCard-cell-label\" id=\"");

            
            #line 38 "..\..\Views\DocumentCard\_Row.cshtml"
                                                 Write(rowLabelID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t");

            
            #line 39 "..\..\Views\DocumentCard\_Row.cshtml"
       Write(this.Model.Title);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</div>\r\n\t\t<div class=\"documentCard-cell-edit\">\r\n");

            
            #line 43 "..\..\Views\DocumentCard\_Row.cshtml"
                    
                if(!String.IsNullOrWhiteSpace (this.Model.ValidationName))
                {

            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\DocumentCard\_Row.cshtml"
           Write(Html.ValidationMessage(String.Format("Properties[{0}]", this.Model.ValidationName)));

            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\DocumentCard\_Row.cshtml"
                                                                                                    
                }
            
            #line default
            #line hidden
            
            #line 46 "..\..\Views\DocumentCard\_Row.cshtml"
           Html.SimpleControl(cellSettings);

            
            #line default
            #line hidden
WriteLiteral("\t\t</div>\r\n\t</div>\r\n");

        }
    }
}
#pragma warning restore 1591
