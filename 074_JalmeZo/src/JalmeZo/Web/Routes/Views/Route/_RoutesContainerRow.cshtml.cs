#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    using System;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Diagnostics.CodeAnalysis;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.TemplateLibrary;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using System.ComponentModel;
    using JalmeZo.Web.Routes;
    using JalmeZo.Web.Routes.Models.Route;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesContainerRow.cshtml")]
    public class _Page_Views_Route__RoutesContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerRowSettings>
    {
        public _Page_Views_Route__RoutesContainerRow_cshtml()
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

  
    IJalmeZoSession session = ViewBag.JalmeZoSession as IJalmeZoSession;
  
    var helper = new RoutesContainerRowViewHelper(session, this.Model.Value as RoutesGridRowInfo);

    if (!helper.IsValid)
    {
        return;
    }

WriteLiteral("\r\n<tr data-index=\"");

            
            #line 120 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                  Write(Model.Index);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"");

            
            #line 120 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                               Write(helper.AdditionalClass);

            
            #line default
            #line hidden
WriteLiteral(" ContextMenuRoutes\" data-tag=\"");

            
            #line 120 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                 Write(helper.Tag);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"");

            
            #line 120 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                         Write(helper.Style);

            
            #line default
            #line hidden
WriteLiteral("\" ");

            
            #line 120 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                              Write(helper.AdditionalData);

            
            #line default
            #line hidden
WriteLiteral(">\r\n\r\n");

WriteLiteral("\t");

            
            #line 122 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerSelectRowInput(Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\r\n");

            
            #line 124 "..\..\Views\Route\_RoutesContainerRow.cshtml"
     if (helper.IsRoute)
    {
        string title = helper.Title;
        
            
            #line 127 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerIconCellControl(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images.Minus.png"), title + " class='ShowPointsImage RouteCellTitle'"));

            
            #line default
            #line hidden
            
            #line 129 "..\..\Views\Route\_RoutesContainerRow.cshtml"
         
            var imageUrl = ImageManagerHelper.GetCategoryImageURL16(session, helper.Route.CategoryOID);
            if (!String.IsNullOrWhiteSpace(imageUrl))
            {
                imageUrl = Url.Content(imageUrl);
            }
        
            
            #line default
            #line hidden
            
            #line 136 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerIconCellControl(imageUrl, title + " class='RouteCellTitle'"));

            
            #line default
            #line hidden
            
            #line 141 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerTextCellControl2(new EasyColumnSettings
                                                         {
                                                             Type = EasyColumnSettingsType.Style,
                                                             Width = Model.Columns.Sum(column => column.Width) - Model.Columns[0].Width - Model.Columns[1].Width,
                                                             Attributes = "colspan='" + helper.RouteRowColspanCount + "' " + title + " class='RouteCellTitle'"
                                                         },
                                                         helper.Route.DisplayName));

            
            #line default
            #line hidden
            
            #line 148 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    }
    else
    {
        var controlIndex = 0;
        
            
            #line 152 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerTextCellControl(Model.Columns[controlIndex], String.Empty));

            
            #line default
            #line hidden
            
            #line 153 "..\..\Views\Route\_RoutesContainerRow.cshtml"
        controlIndex++;
        string title = helper.IconTitle;
        
            
            #line default
            #line hidden
            
            #line 155 "..\..\Views\Route\_RoutesContainerRow.cshtml"
         
            var imageUrl = ImageManagerHelper.GetCategoryImageURL16(session, helper.RoutePoint.CategoryOID);
            if (!String.IsNullOrWhiteSpace(imageUrl))
            {
                imageUrl = Url.Content(imageUrl);
            }
        
            
            #line default
            #line hidden
            
            #line 162 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerIconCellControl(imageUrl, title + " class='RouteCellTitle'"));

            
            #line default
            #line hidden
            
            #line 163 "..\..\Views\Route\_RoutesContainerRow.cshtml"
        controlIndex++;
        string titleWithoutClass = helper.Title;
        
            
            #line default
            #line hidden
            
            #line 165 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerIconCellControl(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images." + helper.ImageName),
                                                         titleWithoutClass + " class='RouteCellTitle'"));

            
            #line default
            #line hidden
            
            #line 169 "..\..\Views\Route\_RoutesContainerRow.cshtml"
        controlIndex++;
        
            
            #line default
            #line hidden
            
            #line 170 "..\..\Views\Route\_RoutesContainerRow.cshtml"
         
            if (helper.RouteGridFieldSettings.Length > 3)
            {
                for (int i = 3; i < helper.RouteGridFieldSettings.Length; i++)
                {
                    var settings = helper.RouteGridFieldSettings[i];
                    if (settings.Visible)
                    {
                        
            
            #line default
            #line hidden
            
            #line 177 "..\..\Views\Route\_RoutesContainerRow.cshtml"
 Write(Html.EasyContainerTextCellControl(Model.Columns[controlIndex++], helper.GetCellData(settings)));

            
            #line default
            #line hidden
            
            #line 178 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                    }
                }
            }
        
            
            #line default
            #line hidden
            
            #line 181 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</tr>\r\n");

        }
    }
}
#pragma warning restore 1591
