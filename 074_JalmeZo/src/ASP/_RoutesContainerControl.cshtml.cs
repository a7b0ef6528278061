#pragma warning disable 1591

namespace ASP
{
    using System;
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
    
    #line 1 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Extenders;
    
    #line default
    #line hidden
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.ObjectContainer.Models;
    using System.Web.UI.HtmlControls;
    
    #line 3 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    using JalmeZo.Web.Routes.Models.Route;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    using Resources = global::JalmeZo.Web.Routes.Views.Route.Resources;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Route\_RoutesContainerControl.cshtml"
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RoutesContainerControl.cshtml")]
    public class _Views_Route__RoutesContainerControl_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Views_Route__RoutesContainerControl_cshtml()
        {
        }
        public override void Execute()
        {

    
    #line 9 "..\..\Views\Route\_RoutesContainerControl.cshtml"
  
    IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
    var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
    var isGuest = (ViewBag.IsCurrentUserGuest is bool) ? ((bool)ViewBag.IsCurrentUserGuest) : false;

	var viewHelper = new RoutesContainerControlViewHelper(jalmeZoSession, webClientSettings, Model);
    var easyContainerSettings = viewHelper.EasyContainerSettings;

	var id = "Routes-show-old-routes";

    if (viewHelper.OldRoutes != null && viewHelper.OldRoutes.Length > 0)
    {
		var buttonText = string.Format(Resources.ShowHiddenRoutesText, viewHelper.NumberOfHiddenRoutes, viewHelper.OldRoutes.Length);
        
#line default
#line hidden
            WriteLiteral("\t\t<div");
            WriteLiteral(" class=\"btn-container\"");
            
            #line 28 "..\..\Views\Route\_RoutesContainerControl.cshtml"
              WriteAttribute("id", Tuple.Create(" id=\"", 1222), Tuple.Create("\"", 1262)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 1227), Tuple.Create<System.Object, System.Int32>(id + "-group"
            
            #line 28 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                      , 1227), false)
);
            WriteLiteral(">\r\n\t\t\t<button");
            
            #line 29 "..\..\Views\Route\_RoutesContainerControl.cshtml"
             WriteAttribute("id", Tuple.Create(" id=\"", 1276), Tuple.Create("\"", 1303)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 1281), Tuple.Create<System.Object, System.Int32>(id
            
            #line 29 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                      , 1281), false)
);
            WriteLiteral(" class=\"btn btn-default\"");
            WriteLiteral(" ");
            WriteLiteral(">\r\n\t\t\t\t<img");
            
            #line 30 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                 WriteAttribute("src", Tuple.Create(" src=\"", 1363), Tuple.Create("\"", 1448)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 1369), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.images.find1.png")
            
            #line 30 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                                                             , 1369), false)
);
            WriteLiteral(" ");
            WriteLiteral(" /> <span>");
            
            #line 30 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                                                                                 Write(buttonText);
            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n\t\t\t</button>\r\n\t\t</div>\r\n");
            
            #line 33 "..\..\Views\Route\_RoutesContainerControl.cshtml"
    }

    
#line default
#line hidden
            WriteLiteral("\r\n\r\n<div");
            
            #line 35 "..\..\Views\Route\_RoutesContainerControl.cshtml"
  WriteAttribute("id", Tuple.Create(" id=\"", 1538), Tuple.Create("\"", 1586)
            
            #line default
            #line hidden
            , Tuple.Create(Tuple.Create("", 1543), Tuple.Create<System.Object, System.Int32>(viewHelper.MainDivID
            
            #line 35 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                       , 1543), false)
);
            WriteLiteral(" class=\"RouteContainer\"");
            WriteLiteral(">\r\n\r\n");
            
            #line 37 "..\..\Views\Route\_RoutesContainerControl.cshtml"
Html.RenderPartial("~/Views/EasyContainer/_EasyContainerControl.cshtml", easyContainerSettings);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\r\n</div>\r\n\r\n<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\troutesContainer = $.routesContainer({\r\n\t\t\telementInRoutsControl: $(\'#");
            
            #line 45 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(viewHelper.MainDivID);
            
            #line default
            #line hidden
            WriteLiteral("\'),\r\n\t\t\tshowMenu: ");
            
            #line 46 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                 Write(StringExtender.ToJSBoolean(!isGuest));
            
            #line default
            #line hidden
            WriteLiteral(",\r\n\t\t\tdocumentOID: \"");
            
            #line 47 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                     Write(Model);
            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t});\r\n\r\n\t\troutesContainer.visibleRoutes(");
            
            #line 50 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(Html.Raw(viewHelper.VisibleRoutesOIDs.ToJSArrayString()));
            
            #line default
            #line hidden
            WriteLiteral(");\r\n\t\troutesContainer.hideRoutes(");
            
            #line 51 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                            Write(Html.Raw(viewHelper.HiddenRoutesOIDs.ToJSArrayString()));
            
            #line default
            #line hidden
            WriteLiteral(");\r\n\r\n\t\tvar isCurrentUserGuest = ");
            
            #line 53 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                             Write(StringExtender.ToJSBoolean(isGuest));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n\t\troutesContainer.subcribeEvents(isCurrentUserGuest);\r\n\r\n\t\t//копию маршру" +
            "та допустимо делать всегда и всем, и создать шаблон (свой личный) тоже\r\n\t" +
            "\tvar disableCreateRoute = false;//");
            
            #line 56 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                         Write(StringExtender.ToJSBoolean(!viewHelper.UserCanCreateRouteTemplates));
            
            #line default
            #line hidden
            WriteLiteral(";\r\n\t\tif(!isCurrentUserGuest)\r\n\t\t\troutesContainer.createMenu(disableCreateRoute)" +
            ";\r\n\t});\r\n\r\n\t//$(\"#");
            
            #line 60 "..\..\Views\Route\_RoutesContainerControl.cshtml"
        Write(id);
        
        #line default
        #line hidden
            WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");
            
            #line 60 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                              Write(id + "-group");
            
            #line default
            #line hidden
            WriteLiteral("\' });\r\n\t$(\"#");
            
            #line 61 "..\..\Views\Route\_RoutesContainerControl.cshtml"
         Write(id);
        
        #line default
        #line hidden
            WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tif (this.reloadRouteG" +
            "ridTimerId)\r\n\t\t\tclearTimeout(this.reloadRouteGridTimerId);\r\n\r\n\t\tif (!this." +
            "reloadByClick) {\r\n\t\t\tif (typeof (this.showNumberHiddenRoutes) == \"undefined\")\r" +
            "\n\t\t\t\tthis.showNumberHiddenRoutes = parseInt(\'");
            
            #line 67 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                Write(viewHelper.NumberOfHiddenRoutes);
            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\t\telse\r\n\t\t\t\tthis.showNumberHiddenRoutes += parseInt(\'");
            
            #line 69 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                      Write(viewHelper.NumberOfHiddenRoutes);
            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\t}\r\n\r\n\t\treloadRouteGridInternal2(\'");
            
            #line 71 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                           Write(Model);
            
            #line default
            #line hidden
            WriteLiteral("\', \'");
            
            #line 71 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                       Write(viewHelper.MainDivID);
            
            #line default
            #line hidden
            WriteLiteral("\', \'");
            
            #line 71 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                               Write(viewHelper.RoutesID);
            
            #line default
            #line hidden
            WriteLiteral("\', this.showNumberHiddenRoutes);\t\t\r\n\r\n\t\tif (!this.reloadByClick) {\r\n\t\t\tvar" +
            " different = parseInt(\'");
            
            #line 74 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                Write(viewHelper.OldRoutes != null ? viewHelper.OldRoutes.Length : 0);
            
            #line default
            #line hidden
            WriteLiteral("\') - this.showNumberHiddenRoutes;\r\n\t\t\tif (different <= 0) {\r\n\t\t\t\t$(\'#");
            
            #line 76 "..\..\Views\Route\_RoutesContainerControl.cshtml"
             Write(id + "-group");
            
            #line default
            #line hidden
            WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t}\r\n\t\t\telse {\r\n\t\t\t\tvar buttonTex" +
            "t = \'");
            
            #line 79 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                      Write(Resources.ShowHiddenRoutesText);
            
            #line default
            #line hidden
            WriteLiteral("\';\r\n\t\t\t\tif (different <= parseInt(\'");
            
            #line 80 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                      Write(viewHelper.NumberOfHiddenRoutes);
            
            #line default
            #line hidden
            WriteLiteral("\')) {\r\n\t\t\t\t\tbuttonText = buttonText.replace(\"{0}\", different);\r\n\t\t\t\t\tbu" +
            "ttonText = buttonText.replace(\"{1}\", different);\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t" +
            "\t\tbuttonText = buttonText.replace(\"{0}\", \'");
            
            #line 84 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                                                          Write(viewHelper.NumberOfHiddenRoutes);
            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\t\t\t\tbuttonText = buttonText.replace(\"{1}\", different);\r\n\t\t\t\t}\r\n\r\n" +
            "\t\t\t\tchangeButtonText(\'");
            
            #line 87 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                          Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\', buttonText);\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tif (!this.reloadByClick) {\r\n\t\t\tthis.re" +
            "loadByClick = true;\r\n\t\t\tthis.reloadRouteGridTimerId = setTimeout(function () {" +
            "\r\n\t\t\t\t$(\"#");
            
            #line 92 "..\..\Views\Route\_RoutesContainerControl.cshtml"
                 Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").click();\r\n\t\t\t}, 1000);\r\n\t\t}\r\n\t\telse {\r\n\t\t\tthis.reloadByClick = false;" +
            "\r\n\t\t}\r\n\t});\r\n\r\n</script>\r\n\r\n");

            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref viewHelper);
        }
    }
}
#pragma warning restore 1591
