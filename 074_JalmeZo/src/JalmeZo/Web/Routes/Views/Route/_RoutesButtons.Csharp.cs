#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    #line 1 "..\..\Views\Route\_RoutesButtons.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Routes.Helpers;
    using JalmeZo.Web.Routes.Models.Route;
    using Resources = JalmeZo.Web.Routes.Languages.Language;
    
    #line 2 "..\..\Views\Route\_RoutesButtons.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Route\_RoutesButtons.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Route\_RoutesButtons.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Route\_RoutesButtons.cshtml"
    using DS;
    
    #line default
    #line hidden
    using System.CodeDom.Compiler;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesButtons.cshtml")]
    public class _Page_Views_Route__RoutesButtons_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Route__RoutesButtons_cshtml()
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
WriteLiteral("\r\n");

            
            #line 8 "..\..\Views\Route\_RoutesButtons.cshtml"
 if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest)
{
    return;
}
else 
{
    

    
            
            #line default
            #line hidden
            
            #line 43 "..\..\Views\Route\_RoutesButtons.cshtml"
 var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    string templateButtonID = "routeTemplate-button";
    var model = Model.GetPartialPropertyValue(RoutesButtonsActionFormInfo.FormUniqueName, "Buttons") as List<SendRouteButtons>;
    if (model == null)
        return;
    
    

    
            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\Route\_RoutesButtons.cshtml"
  
        var JalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
        var OBJ_CatOID = JalmeZoSession.CategoriesManager.GetObjectsCategoryOIDs(new OID[] { ((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID.ToOID() })[0];
    

    
            
            #line default
            #line hidden
WriteLiteral("\n<div class=\"btn-group\">\r\n  <button type=\"button\" class=\"btn btn-default dropdown-to" +
"ggle\" data-toggle=\"dropdown\">\r\n    <img src=\"");

            
            #line 53 "..\..\Views\Route\_RoutesButtons.cshtml"
          Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.images.RouteStart.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 53 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                     Write(Resources.SendToRouteDialogTitle);

            
            #line default
            #line hidden
WriteLiteral("\" /> &nbsp;");

            
            #line 53 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                          Write(Resources.SendToRouteDialogTitle);

            
            #line default
            #line hidden
WriteLiteral(" <span class=\"caret\"></span>\r\n  </button>\r\n  <ul class=\"dropdown-menu OnRouteSe" +
"ndButton\" role=\"menu\">\r\n");

            
            #line 56 "..\..\Views\Route\_RoutesButtons.cshtml"
      foreach (var item in model)
      {
            
            #line default
            #line hidden
            
            #line 57 "..\..\Views\Route\_RoutesButtons.cshtml"
       if (item.RouteOID.IsEmptyOrUnspecified())
       {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<li><a href=\"#\" data-oid=\"");

            
            #line 59 "..\..\Views\Route\_RoutesButtons.cshtml"
                               Write(item.OIDText);

            
            #line default
            #line hidden
WriteLiteral("\" id=\"");

            
            #line 59 "..\..\Views\Route\_RoutesButtons.cshtml"
                                          Write(templateButtonID);

            
            #line default
            #line hidden
WriteLiteral("\"><img src=\"");

            
            #line 59 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                      Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.images.RouteStart.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 59 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                               Write(Resources.SendToTemplateRoute);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;");

            
            #line 59 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                                                 Write(Resources.SendToTemplateRoute);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 60 "..\..\Views\Route\_RoutesButtons.cshtml"
        }
       else
        {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<li><a href=\"#\" class=\"RoutePointItem\" data-oid=\"");

            
            #line 63 "..\..\Views\Route\_RoutesButtons.cshtml"
                                         Write(item.OIDText);

            
            #line default
            #line hidden
WriteLiteral("\"><img src=\"");

            
            #line 63 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                            Write(Url.Content("~/" + item.ImagePath));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 63 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                      Write(item.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;");

            
            #line 63 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                          Write(item.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 64 "..\..\Views\Route\_RoutesButtons.cshtml"
        }
      }
    
            
            #line default
            #line hidden
WriteLiteral("  </ul>\r\n</div>\n\t\n<script type=\"text/javascript\">\n\t$(function () {\n\t\t$(\"#");

            
            #line 70 "..\..\Views\Route\_RoutesButtons.cshtml"
Write(templateButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tif(");

            
            #line 72 "..\..\Views\Route\_RoutesButtons.cshtml"
  Write(Model.IsNew.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(")\n\t\t\t{\n\t\t\t\tsubitCurrentPageAndExecuteCommand(\n\t\t\t\t\t\"");

            
            #line 74 "..\..\Views\Route\_RoutesButtons.cshtml"
              Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\t\t\"showDialogSendToRoute\",\n\t\t\t\t\t\"\'");

            
            #line 76 "..\..\Views\Route\_RoutesButtons.cshtml"
                                 Write(((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 76 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                    Write(OBJ_CatOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', null, \'");

            
            #line 76 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                    Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\'\");\n\t\t\t\treturn;\n\t\t\t}\n\n\n\t\t\tshowDialogSendToRoute(\n\t\t\t\t\'");

            
            #line 80 "..\..\Views\Route\_RoutesButtons.cshtml"
           Write(((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");

            
            #line 81 "..\..\Views\Route\_RoutesButtons.cshtml"
           Write(OBJ_CatOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tnull,\n\t\t\t\t");

            
            #line 83 "..\..\Views\Route\_RoutesButtons.cshtml"
           Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\n\t\t});\n\n\t\t$(\'ul.OnRouteSendButton li a.RoutePointItem\').click(function (e" +
"vent){\n\t\t\tevent.preventDefault();\n\n\t\t\tif(");

            
            #line 88 "..\..\Views\Route\_RoutesButtons.cshtml"
  Write(Model.IsNew.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(")\n\t\t\t{\n\t\t\t\tsubitCurrentPageAndExecuteCommand(\n\t\t\t\t\t\"");

            
            #line 90 "..\..\Views\Route\_RoutesButtons.cshtml"
              Write(Model.Prefix);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\t\t\"showDialogSendToRoute\",\n\t\t\t\t\t\"\'");

            
            #line 92 "..\..\Views\Route\_RoutesButtons.cshtml"
                                 Write(((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 92 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                    Write(OBJ_CatOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\', \'\"+ $(this).attr(\'data-oid\')+\"\', \'");

            
            #line 92 "..\..\Views\Route\_RoutesButtons.cshtml"
                                                                                                                                               Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral("\'\");\n\t\t\t\treturn;\n\t\t\t}\n\n\t\t\tshowDialogSendToRoute(\n\t\t\t\t\'");

            
            #line 96 "..\..\Views\Route\_RoutesButtons.cshtml"
           Write(((JalmeZo.Web.Models.ObjectModel) Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\'");

            
            #line 97 "..\..\Views\Route\_RoutesButtons.cshtml"
           Write(OBJ_CatOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t$(this).attr(\'data-oid\'),\n\t\t\t\t ");

            
            #line 99 "..\..\Views\Route\_RoutesButtons.cshtml"
            Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(");\n\t\t});\n\t});\r\n\r\n\tfunction showDialogSendToRoute(documentOID, documentCategoryO" +
"ID, routePointCategoryOID, showInNewWindow) {\r\n\t\tshowSendToRouteDialog(showInNewWin" +
"dow, { DocumentOID: documentOID, DocumentCategoryOID : documentCategoryOID,  Ro" +
"utePointCategoryOID: routePointCategoryOID }, function () { reloadRouteGrid();" +
" });\n\t}\n\n</script>");

            
            #line 107 "..\..\Views\Route\_RoutesButtons.cshtml"
}

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
