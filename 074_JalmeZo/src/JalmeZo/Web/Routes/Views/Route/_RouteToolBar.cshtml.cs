#pragma warning disable 1591

namespace JalmeZo.Web.Routes.Views.Route
{
    #line 2 "..\..\Views\Route\_RouteToolBar.cshtml"
    using System.Dynamic;
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line 3 "..\..\Views\Route\_RouteToolBar.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Route\_RouteToolBar.cshtml"
    using JalmeZo.Web.Routes.Models;
    
    #line default
    #line hidden
    using JalmeZo.Web.Routes.Models.Route;
    using JalmeZo.Web.Routes.Views.RoutePoint;
    
    #line 5 "..\..\Views\Route\_RouteToolBar.cshtml"
    using Resources = JalmeZo.Web.LocalResources.Views.Routes.Route.RouteInfo.Resource;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Route\_RouteToolBar.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Route\_RouteToolBar.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Route\_RouteToolBar.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RouteToolBar.cshtml")]
    public class _Page_Views_Route__RouteToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Route__RouteToolBar_cshtml()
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

            
            #line 11 "..\..\Views\Route\_RouteToolBar.cshtml"
   
    if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest) return;

    var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;


    var aRouteHelper = new WebRouteHelper(jalmeZoSession, Model);


    var notificationsImagePath = "~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Notification32х32.png";
    // если нотификация не доступна - черная картинка
    if (!aRouteHelper.IsNotificationsEnabled || aRouteHelper.IsRouteStarted)
    {
        notificationsImagePath = "~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Notification32х32_black.png";
    }


            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"btn-container StartRouteButton\" id=\"");

            
            #line 26 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.StartRouteButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 27 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.StartRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 27 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                           Write(Resources.StartRoute);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 28 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.RouteStart.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 28 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                           Write(Resources.StartRoute);

            
            #line default
            #line hidden
WriteLiteral("\" /> <span>");

            
            #line 28 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                                      Write(Resources.StartRoute);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\n<div class=\"btn-container\" id=\"");

            
            #line 31 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.AddRoutePointButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 32 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.AddRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 32 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                              Write(Resources.AddPoint);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 33 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.add.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 33 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                  Write(Resources.AddPoint);

            
            #line default
            #line hidden
WriteLiteral("\" /> <span>");

            
            #line 33 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                             Write(Resources.AddPoint);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 36 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.DeleteRoutePointButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 37 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.DeleteRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 37 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                 Write(Resources.DeletePoint);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 38 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.delete.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 38 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                     Write(Resources.DeletePoint);

            
            #line default
            #line hidden
WriteLiteral("\" /> <span>");

            
            #line 38 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                                Write(Resources.DeletePoint);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 41 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.MoveToLeftButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 42 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.MoveToLeftButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 42 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                               Write(Resources.MoveToLeft);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 43 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.arrow_left_green.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 43 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                             Write(Resources.MoveToLeft);

            
            #line default
            #line hidden
WriteLiteral("\" /> <span>");

            
            #line 43 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                                  Write(Resources.MoveToLeft);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 46 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.MoveToRightButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 47 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.MoveToRightButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 47 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                Write(Resources.MoveToRight);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 48 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.arrow_right_green.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 48 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                              Write(Resources.MoveToRight);

            
            #line default
            #line hidden
WriteLiteral("\" /> <span>");

            
            #line 48 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                                    Write(Resources.MoveToRight);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 51 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.WaitAllPointsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 52 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.WaitAllPointsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 52 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                 Write(Resources.ActionAndDescription);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");

            
            #line 53 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.StepAND.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 53 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                    Write(Resources.ActionAndDescription);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 57 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.ShowRouteForAllUsersButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 58 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.ShowRouteForAllUsersButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 58 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                             Write(Resources.ActionShowRouteForAllUsersTextOff);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");

            
            #line 59 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.eye_off.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 59 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                       Write(Resources.ActionShowRouteForAllUsersTextOff);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 63 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.NotifyOnRouteFinishButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" data-toggle=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 64 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                         Write(aRouteHelper.NotifyOnRouteFinishButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 64 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                         Write(Resources.NotifyOnRouteFinish);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img style=\"width:16px; height: 16px;\" src=\"");

            
            #line 65 "..\..\Views\Route\_RouteToolBar.cshtml"
                                 Write(Url.Content(notificationsImagePath));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 65 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                         Write(Resources.NotifyOnRouteFinish);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 68 "..\..\Views\Route\_RouteToolBar.cshtml"
   Write(aRouteHelper.LockButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 69 "..\..\Views\Route\_RouteToolBar.cshtml"
                                               Write(aRouteHelper.LockButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" title=\"");

            
            #line 69 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                        Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.ActionSettingUpSecurityText);

            
            #line default
            #line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 70 "..\..\Views\Route\_RouteToolBar.cshtml"
           Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.lock_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 70 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                         Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.ActionSettingUpSecurityText);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" />\r\n\t</button>\r\n</div>\r\n\r\n\r\n<script type=\"text/javascr" +
"ipt\">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 76 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.StartRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 76 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                 Write(aRouteHelper.StartRouteButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 77 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.AddRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 77 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                  Write(aRouteHelper.AddRoutePointButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 78 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.DeleteRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 78 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                     Write(aRouteHelper.DeleteRoutePointButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 79 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.MoveToLeftButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 79 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                  Write(aRouteHelper.MoveToLeftButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 80 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.MoveToRightButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 80 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                   Write(aRouteHelper.MoveToRightButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 81 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.WaitAllPointsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 81 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                    Write(aRouteHelper.WaitAllPointsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 82 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.ShowRouteForAllUsersButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 82 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                         Write(aRouteHelper.ShowRouteForAllUsersButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 83 "..\..\Views\Route\_RouteToolBar.cshtml"
       Write(aRouteHelper.NotifyOnRouteFinishButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 83 "..\..\Views\Route\_RouteToolBar.cshtml"
                                                                                                         Write(aRouteHelper.NotifyOnRouteFinishButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
