#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using DS;
    using JalmeZo.Web.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesButtons.cshtml")]
    public class _Views_Route__RoutesButtons_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Route__RoutesButtons_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Route\_RoutesButtons.cshtml"
  
	if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest)
		return;

	var WebClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;
	var divRouteButtons = "routeTemplate-button";

	List<JalmeZo.Web.Routes.Helpers.SendRouteButtons> senRoutebuttons = Model.GetPartialPropertyValue(JalmeZo.Web.Routes.Models.Route.RoutesButtonsActionFormInfo.FormUniqueName, "Buttons") as List<JalmeZo.Web.Routes.Helpers.SendRouteButtons>;

	if (senRoutebuttons == null)
		return;

	DS.OID documentCategory = (ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession).CategoriesManager.GetObjectsCategoryOIDs(new DS.OID[] { ((string)((JalmeZo.Web.Models.ObjectModel)this.Model).ObjectOID).ToOID() })[0];

            
            #line default
            #line hidden
WriteLiteral("\n\n<div class=\"btn-group\">\r\n  <button type=\"button\" class=\"btn btn-default dropdown-toggle\" data-toggle=" +
"\"dropdown\">\r\n    <img");

WriteAttribute("src", Tuple.Create(" src=\"", 1260)
, Tuple.Create("\"", 1350)
            
            #line 26 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1266), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.images.RouteStart.png"), 1266), false)
            
            #line default
            #line hidden
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1351)
, Tuple.Create("\"", 1390)
            
            #line 26 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1357), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.SendToRouteDialogTitle, 1357), false)
            
            #line default
            #line hidden
);

WriteLiteral(" /> &nbsp;");

            
            #line 26 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                                                                                             Write(JalmeZo.Web.Routes.Views.Route.Resources.SendToRouteDialogTitle);

            
            #line default
            #line hidden
WriteLiteral(" <span class=\"caret\"></span>\r\n  </button>\r\n  <ul class=\"dropdown-menu OnRouteSendBut" +
"ton\" role=\"menu\">\r\n");

            
            #line 28 "..\..\Views\Route\_RoutesButtons.cshtml"
	   foreach (JalmeZo.Web.Routes.Helpers.SendRouteButtons routeButton in senRoutebuttons)
	   {
			if ( routeButton.RouteOID.IsEmptyOrUnspecified() ) {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<li><a href=\"#\" data-oid=\"");

            
            #line 32 "..\..\Views\Route\_RoutesButtons.cshtml"
								 Write(routeButton.OIDText);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1674)
, Tuple.Create("\"", 1701)
            
            #line 32 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1679), Tuple.Create<System.Object, System.Int32>(divRouteButtons, 1679), false)
            
            #line default
            #line hidden
);

WriteLiteral("><img");

WriteAttribute("src", Tuple.Create(" src=\"", 1707)
, Tuple.Create("\"", 1797)
            
            #line 32 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1713), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.images.RouteStart.png"), 1713), false)
            
            #line default
            #line hidden
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1798)
, Tuple.Create("\"", 1834)
            
            #line 32 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1804), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.SendToTemplateRoute, 1804), false)
            
            #line default
            #line hidden
);

WriteLiteral(" />&nbsp;");

            
            #line 32 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                                                                                                                                                     Write(JalmeZo.Web.Routes.Views.Route.Resources.SendToTemplateRoute);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 33 "..\..\Views\Route\_RoutesButtons.cshtml"
			}
			else {
	   
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<li><a href=\"#\" class=\"RoutePointItem\" data-oid=\"");

            
            #line 35 "..\..\Views\Route\_RoutesButtons.cshtml"
																Write(routeButton.OIDText);

            
            #line default
            #line hidden
WriteLiteral("\"><img");

WriteAttribute("src", Tuple.Create(" src=\"", 1974)
, Tuple.Create("\"", 2015)
            
            #line 35 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 1980), Tuple.Create<System.Object, System.Int32>(Url.Content("~/" + routeButton.ImagePath), 1980), false)
            
            #line default
            #line hidden
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2016)
, Tuple.Create("\"", 2039)
            
            #line 35 "..\..\Views\Route\_RoutesButtons.cshtml"
, Tuple.Create(Tuple.Create("", 2022), Tuple.Create<System.Object, System.Int32>(routeButton.DisplayName, 2022), false)
            
            #line default
            #line hidden
);

WriteLiteral(" />&nbsp;");

            
            #line 35 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                                   Write(routeButton.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 36 "..\..\Views\Route\_RoutesButtons.cshtml"
	   }
	}

            
            #line default
            #line hidden
WriteLiteral("  </ul>\r\n</div>\n\t\n<script type=\"text/javascript\">\n\t$(function () {\n\t\t$(\"#");

            
            #line 42 "..\..\Views\Route\_RoutesButtons.cshtml"
          Write(divRouteButtons);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tif(");

            
            #line 45 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(Model.IsNew.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(")\n\t\t\t{\n\t\t\t\tsubitCurrentPageAndExecuteCommand(\n\t\t\t\t\t\"");

            
            #line 47 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\t\t\"showDialogSendToRoute\",\n\t\t\t\t\t\"\'");

            
            #line 49 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 49 "..\..\Views\Route\_RoutesButtons.cshtml"
                     Write(documentCategory.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', null, \'");

            
            #line 49 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                   Write(WebClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\'\");\n\t\t\t\treturn;\n\t\t\t}\n\n\n\t\t\tshowDialogSendToRoute(\n\t\t\t\t\'");

            
            #line 53 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");

            
            #line 54 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(documentCategory.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tnull,\n");

            
            #line 56 "..\..\Views\Route\_RoutesButtons.cshtml"
WriteLiteral("\t\t\t\t");

            
            #line 56 "..\..\Views\Route\_RoutesButtons.cshtml"
Write(WebClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\n\t\t});\n\n\t\t$(\'ul.OnRouteSendButton li a.RoutePointItem\').click(function (event)" +
"{\n\t\t\tevent.preventDefault();\n\n\t\t\tif(");

            
            #line 63 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(Model.IsNew.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(")\n\t\t\t{\n\t\t\t\tsubitCurrentPageAndExecuteCommand(\n\t\t\t\t\t\"");

            
            #line 65 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\t\t\"showDialogSendToRoute\",\n\t\t\t\t\t\"\'");

            
            #line 67 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 67 "..\..\Views\Route\_RoutesButtons.cshtml"
                     Write(documentCategory.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', \'\"+ $(this).attr(\'data-oid\')+\"\', \'");

            
            #line 67 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                          Write(WebClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\'\");\n\t\t\t\treturn;\n\t\t\t}\n\n\t\t\tshowDialogSendToRoute(\n\t\t\t\t\'");

            
            #line 71 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");

            
            #line 72 "..\..\Views\Route\_RoutesButtons.cshtml"
   Write(documentCategory.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t$(this).attr(\'data-oid\'),\n");

            
            #line 74 "..\..\Views\Route\_RoutesButtons.cshtml"
WriteLiteral("\t\t\t\t ");

            
            #line 74 "..\..\Views\Route\_RoutesButtons.cshtml"
Write(WebClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t});\r\n\t});\r\n\r\n\tfunction showDialogSendToRoute(documentOID, documentCategoryOID" +
", routePointCategoryOID, showInNewWindow) {\r\n\t\tshowSendToRouteDialog(showInNewWin" +
"dow, { DocumentOID: documentOID, DocumentCategoryOID : documentCategoryOID,  Ro" +
"utePointCategoryOID: routePointCategoryOID, LiteMode: ");

            
            #line 79 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                         Write(WebClientSettings.LiteMode.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(" }, function () { reloadRouteGrid(); });\n\t}\n\n</script>");

        }
    }
}
#pragma warning restore 1591
