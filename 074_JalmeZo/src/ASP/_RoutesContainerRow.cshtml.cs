#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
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
    using JalmeZo.Web.Extenders;
    
    #line 1 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using JalmeZo.Web.ObjectContainer.Extenders;
    
    #line default
    #line hidden
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.ObjectContainer.Models;
    using System.Web.UI.HtmlControls;
    
    #line 3 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using JalmeZo.Web.Routes.Models.Route;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using Resources = global::JalmeZo.Web.Routes.Views.Route.Resources;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Route\_RoutesContainerRow.cshtml"
    using JalmeZo.Web.Routes.Models.Route;
    
    #line default
    #line hidden
    using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.Dictionaries;
    using JalmeZo.Web.DocumentCard.Controllers;
    using JalmeZo.Web.SimpleControls.Controllers;
    using JalmeZo.Web.DocumentCard.Models.DocumentCard;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesContainerRow.cshtml")]
    public class _Views_Route__RoutesContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerRowSettings>
    {
        public _Views_Route__RoutesContainerRow_cshtml()
        {
        }
        public override void Execute()
        {

    
    #line 9 "..\..\Views\Route\_RoutesContainerRow.cshtml"
  
	IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;

	var viewHelper = new RoutesContainerRowViewHelper(jalmeZoSession, Model.Value as RoutesGridRowInfo);
    
    if(!viewHelper.IsValid)
        return;

    
#line default
#line hidden
            WriteLiteral("\r\n\r\n<tr");
            WriteLiteral(" data-index=\"");
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
              Write(Model.Index);
            
            #line default
            #line hidden
            WriteLiteral("\"");
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                WriteAttribute("class", Tuple.Create(" class=\"", 622), Tuple.Create("\"", 693)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 630), Tuple.Create<System.Object, System.Int32>(viewHelper.AdditionalClass
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                 , 630), false)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create(" ", 675), Tuple.Create("ContextMenuRoutes", 676), true)
);
            WriteLiteral(" data-tag=\"");
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                                                     Write(viewHelper.Tag);
            
            #line default
            #line hidden
            WriteLiteral("\"");
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                                                                             WriteAttribute("style", Tuple.Create(" style=\"", 739), Tuple.Create("\"", 782)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 747), Tuple.Create<System.Object, System.Int32>(viewHelper.Style
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                             , 747), false)
);
            WriteLiteral(" ");
            
            #line 19 "..\..\Views\Route\_RoutesContainerRow.cshtml"
                                                                                                                                            Write(viewHelper.AdditionalData);
            
            #line default
            #line hidden
            WriteLiteral(">\r\n\r\n");
            WriteLiteral("\t");
            
            #line 21 "..\..\Views\Route\_RoutesContainerRow.cshtml"
Write(Html.EasyContainerSelectRowInput(Model));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\r\n");
            
            #line 23 "..\..\Views\Route\_RoutesContainerRow.cshtml"
	if(viewHelper.IsRoute) 
	{
		var title = viewHelper.Title;

		
#line default
#line hidden
            
            #line 26 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerIconCellControl(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images.Minus.png"), title + " class='ShowPointsImage RouteCellTitle'", true));

		var routeIconURL = ImageManagerHelper.GetCategoryImageURL16(jalmeZoSession, viewHelper.Route.CategoryOID);
		if(!string.IsNullOrWhiteSpace(routeIconURL)) 
		{
			routeIconURL = Url.Content(routeIconURL);
		}
        
#line default
#line hidden
            
            #line 33 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerIconCellControl(routeIconURL, title + " class='RouteCellTitle'", true));

		var columnSettings = new EasyColumnSettings() 
		{
			Type = EasyColumnSettingsType.Text,
			Width = Model.Columns.Sum(column => column.Width) - Model.Columns[0].Width - Model.Columns[1].Width,
			Attributes = "colspan='" + viewHelper.RouteRowColspanCount + "' " + title + " class='RouteCellTitle'"
		};
        
#line default
#line hidden
            
            #line 40 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerTextCellControl2(columnSettings, viewHelper.Route.DisplayName, false));

	} 
	else 
	{
		var columnIndex = 0;

		
#line default
#line hidden
            
            #line 45 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerTextCellControl(Model.Columns[columnIndex], string.Empty));

		columnIndex++;

		var routePointTitle = viewHelper.IconTitle;

		var routePointIconUrl = ImageManagerHelper.GetCategoryImageURL16(jalmeZoSession, viewHelper.RoutePoint.CategoryOID);
		if(!string.IsNullOrWhiteSpace(routePointIconUrl)) {
			routePointIconUrl = Url.Content(routePointIconUrl);
		}
        
#line default
#line hidden
            
            #line 54 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerIconCellControl(routePointIconUrl, routePointTitle + " class='RouteCellTitle'", true));

		columnIndex++;

		var title = viewHelper.Title;
        
#line default
#line hidden
            
            #line 58 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerIconCellControl(AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images." + viewHelper.ImageName), title + " class='RouteCellTitle'", true));

		columnIndex++;

		if(viewHelper.RouteGridFieldSettings.Length > 3) {
			for(int i = 3; i < viewHelper.RouteGridFieldSettings.Length; i++) {
				var column = viewHelper.RouteGridFieldSettings[i];
				if(!column.Visible) {
					continue;
				}
            
#line default
#line hidden
            
            #line 65 "..\..\Views\Route\_RoutesContainerRow.cshtml"
   Write(Html.EasyContainerTextCellControl(Model.Columns[columnIndex++], viewHelper.GetCellData(column)));

			}
		}
	}

    
#line default
#line hidden
            WriteLiteral("\r\n</tr>\r\n");
        }
    }
}
#pragma warning restore 1591
