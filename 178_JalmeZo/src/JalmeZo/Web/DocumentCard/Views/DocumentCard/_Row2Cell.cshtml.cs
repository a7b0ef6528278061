namespace JalmeZo.Web.DocumentCard.Views.DocumentCard
{
    #line 1 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using System.Resources;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using JalmeZo.Web.Modules.Forms;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using JalmeZo.Web.Modules.DocumentCard;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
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
    #line 2 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
    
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentCard/_Row2Cell.cshtml")]
    public class _Page_Views_DocumentCard__Row2Cell_cshtml : System.Web.Mvc.WebViewPage<DocumentCardRow2CellSettings>
    {
        public _Page_Views_DocumentCard__Row2Cell_cshtml()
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
            
            #line 22 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
  
    var cell1Settings = this.Model.Cell1Settings;
    var cell2Settings = this.Model.Cell2Settings;

    if(
        cell1Settings == null || 
        cell1Settings.SimpleControlSettings == null ||
        cell2Settings == null ||
        cell2Settings.SimpleControlSettings == null
    )
        return;

    var row2CellID = DocumentCardHelper.CreateRowID(cell1Settings.SimpleControlSettings.EditorControlID);
    var row2LabelID = DocumentCardHelper.CreateLabelID(cell1Settings.SimpleControlSettings.EditorControlID);

    var row3CellID = DocumentCardHelper.CreateRowID(cell2Settings.SimpleControlSettings.EditorControlID);
    var row3LabelID = DocumentCardHelper.CreateLabelID(cell2Settings.SimpleControlSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\t<div class=\"documentCard-table\">\r\n\t\t<div class=\"documentCard-row2\">\n\t\t\t<div cl" +
"ass=\"col-xs-12 col-sm-6 documentCardInnerCell\" id=\"");

            
            #line 42 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                          Write(row2CellID);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t<div class=\"documentCard-cell-label2\">");

            
            #line 43 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                         Write(cell1Settings.Title);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t\t<div class=\"documentCard-cell-edit2\" id=\"");

            
            #line 44 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                           Write(row2LabelID);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n");

            
            #line 46 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                        
                    if(!String.IsNullOrWhiteSpace (cell1Settings.ValidationName))
                    {

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
               Write(Html.ValidationMessage(String.Format("Properties[{0}]", cell1Settings.ValidationName)));

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                                                                         
                    }

            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
               Html.SimpleControl(cell1Settings.SimpleControlSettings);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div class=\"col-xs-12 col-sm-6 documentCardInnerCell" +
"\" id=\"");

            
            #line 52 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                          Write(row3CellID);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t\t\t<div class=\"documentCard-cell-label2\">");

            
            #line 53 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                         Write(cell2Settings.Title);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t\t<div class=\"documentCard-cell-edit2\" id=\"");

            
            #line 54 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                           Write(row3LabelID);

            
            #line default
            #line hidden
WriteLiteral("\">\n");

            
            #line 56 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                        
                    if(!String.IsNullOrWhiteSpace (cell2Settings.ValidationName))
                    {

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
               Write(Html.ValidationMessage(String.Format("Properties[{0}]", cell2Settings.ValidationName)));

            
            #line default
            #line hidden
            
            #line 58 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
                                                                                                         
                    }

            
            #line default
            #line hidden
            
            #line 60 "..\..\Views\DocumentCard\_Row2Cell.cshtml"
               Html.SimpleControl(cell2Settings.SimpleControlSettings);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t</div>\r\n");

        }
    }
}
#pragma warning restore 1591
