#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RouteToolBar.cshtml")]
    public class _Views_Route__RouteToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
#line hidden

public override void Execute()
{



WriteLiteral("\r\n");







if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest)
{
	return;
}
JalmeZo.Web.Routes.Models.Route.WebRouteHelper helper = new JalmeZo.Web.Routes.Models.Route.WebRouteHelper(ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession, Model);
string icon = "~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Notification32х32.png";
if (!helper.IsNotificationsEnabled || helper.IsRouteStarted)
{
	icon = "~/Content/Temp/JalmeZo.Web.Routes.Content.Images.Notification32х32_black.png";
}

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container StartRouteButton\"");

WriteAttribute("id", Tuple.Create(" id=\"", 806), Tuple.Create("\"", 858)
, Tuple.Create(Tuple.Create("", 811), Tuple.Create<System.Object, System.Int32>(helper.StartRouteButtonID + "-group", 811), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 908), Tuple.Create("\"", 947)
, Tuple.Create(Tuple.Create("", 913), Tuple.Create<System.Object, System.Int32>(helper.StartRouteButtonID, 913), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 948), Tuple.Create("\"", 1008)
, Tuple.Create(Tuple.Create("", 956), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute, 956), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1040), Tuple.Create("\"", 1130)
, Tuple.Create(Tuple.Create("", 1046), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.RouteStart.png"), 1046), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1131), Tuple.Create("\"", 1189)
, Tuple.Create(Tuple.Create("", 1137), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute, 1137), false)
);

WriteLiteral(" /> <span>");

           Write(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1306), Tuple.Create("\"", 1361)
, Tuple.Create(Tuple.Create("", 1311), Tuple.Create<System.Object, System.Int32>(helper.AddRoutePointButtonID + "-group", 1311), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1411), Tuple.Create("\"", 1453)
, Tuple.Create(Tuple.Create("", 1416), Tuple.Create<System.Object, System.Int32>(helper.AddRoutePointButtonID, 1416), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1454), Tuple.Create("\"", 1512)
, Tuple.Create(Tuple.Create("", 1462), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.AddPoint, 1462), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1544), Tuple.Create("\"", 1627)
, Tuple.Create(Tuple.Create("", 1550), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.add.png"), 1550), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1628), Tuple.Create("\"", 1684)
, Tuple.Create(Tuple.Create("", 1634), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.AddPoint, 1634), false)
);

WriteLiteral(" /> <span>");

           Write(JalmeZo.Web.Routes.Views.Route.Resources.AddPoint);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1800), Tuple.Create("\"", 1858)
, Tuple.Create(Tuple.Create("", 1805), Tuple.Create<System.Object, System.Int32>(helper.DeleteRoutePointButtonID + "-group", 1805), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1908), Tuple.Create("\"", 1953)
, Tuple.Create(Tuple.Create("", 1913), Tuple.Create<System.Object, System.Int32>(helper.DeleteRoutePointButtonID, 1913), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1954), Tuple.Create("\"", 2015)
, Tuple.Create(Tuple.Create("", 1962), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.DeletePoint, 1962), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2047), Tuple.Create("\"", 2133)
, Tuple.Create(Tuple.Create("", 2053), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.delete.png"), 2053), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2134), Tuple.Create("\"", 2193)
, Tuple.Create(Tuple.Create("", 2140), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.DeletePoint, 2140), false)
);

WriteLiteral(" /> <span>");

           Write(JalmeZo.Web.Routes.Views.Route.Resources.DeletePoint);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2312), Tuple.Create("\"", 2364)
, Tuple.Create(Tuple.Create("", 2317), Tuple.Create<System.Object, System.Int32>(helper.MoveToLeftButtonID + "-group", 2317), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2414), Tuple.Create("\"", 2453)
, Tuple.Create(Tuple.Create("", 2419), Tuple.Create<System.Object, System.Int32>(helper.MoveToLeftButtonID, 2419), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2454), Tuple.Create("\"", 2514)
, Tuple.Create(Tuple.Create("", 2462), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.MoveToLeft, 2462), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2546), Tuple.Create("\"", 2642)
, Tuple.Create(Tuple.Create("", 2552), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.arrow_left_green.png"), 2552), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2643), Tuple.Create("\"", 2701)
, Tuple.Create(Tuple.Create("", 2649), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.MoveToLeft, 2649), false)
);

WriteLiteral(" /> <span>");

           Write(JalmeZo.Web.Routes.Views.Route.Resources.MoveToLeft);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2819), Tuple.Create("\"", 2872)
, Tuple.Create(Tuple.Create("", 2824), Tuple.Create<System.Object, System.Int32>(helper.MoveToRightButtonID + "-group", 2824), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2922), Tuple.Create("\"", 2962)
, Tuple.Create(Tuple.Create("", 2927), Tuple.Create<System.Object, System.Int32>(helper.MoveToRightButtonID, 2927), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2963), Tuple.Create("\"", 3024)
, Tuple.Create(Tuple.Create("", 2971), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.MoveToRight, 2971), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 3056), Tuple.Create("\"", 3153)
, Tuple.Create(Tuple.Create("", 3062), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.arrow_right_green.png"), 3062), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3154), Tuple.Create("\"", 3213)
, Tuple.Create(Tuple.Create("", 3160), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.MoveToRight, 3160), false)
);

WriteLiteral(" /> <span>");

           Write(JalmeZo.Web.Routes.Views.Route.Resources.MoveToRight);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3334), Tuple.Create("\"", 3389)
, Tuple.Create(Tuple.Create("", 3339), Tuple.Create<System.Object, System.Int32>(helper.WaitAllPointsButtonID + "-group", 3339), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3439), Tuple.Create("\"", 3481)
, Tuple.Create(Tuple.Create("", 3444), Tuple.Create<System.Object, System.Int32>(helper.WaitAllPointsButtonID, 3444), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3482), Tuple.Create("\"", 3552)
, Tuple.Create(Tuple.Create("", 3490), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.ActionAndDescription, 3490), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 3562), Tuple.Create("\"", 3649)
, Tuple.Create(Tuple.Create("", 3568), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.StepAND.png"), 3568), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3650), Tuple.Create("\"", 3718)
, Tuple.Create(Tuple.Create("", 3656), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.ActionAndDescription, 3656), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3772), Tuple.Create("\"", 3834)
, Tuple.Create(Tuple.Create("", 3777), Tuple.Create<System.Object, System.Int32>(helper.ShowRouteForAllUsersButtonID + "-group", 3777), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3884), Tuple.Create("\"", 3933)
, Tuple.Create(Tuple.Create("", 3889), Tuple.Create<System.Object, System.Int32>(helper.ShowRouteForAllUsersButtonID, 3889), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3934), Tuple.Create("\"", 4017)
, Tuple.Create(Tuple.Create("", 3942), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.ActionShowRouteForAllUsersTextOff, 3942), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 4027), Tuple.Create("\"", 4114)
, Tuple.Create(Tuple.Create("", 4033), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.eye_off.png"), 4033), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 4115), Tuple.Create("\"", 4196)
, Tuple.Create(Tuple.Create("", 4121), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.ActionShowRouteForAllUsersTextOff, 4121), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4250), Tuple.Create("\"", 4311)
, Tuple.Create(Tuple.Create("", 4255), Tuple.Create<System.Object, System.Int32>(helper.NotifyOnRouteFinishButtonID + "-group", 4255), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" data-toggle=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4382), Tuple.Create("\"", 4430)
, Tuple.Create(Tuple.Create("", 4387), Tuple.Create<System.Object, System.Int32>(helper.NotifyOnRouteFinishButtonID, 4387), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 4431), Tuple.Create("\"", 4500)
, Tuple.Create(Tuple.Create("", 4439), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.NotifyOnRouteFinish, 4439), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteLiteral(" style=\"width:16px; height: 16px;\"");

WriteAttribute("src", Tuple.Create(" src=\"", 4544), Tuple.Create("\"", 4585)
, Tuple.Create(Tuple.Create("", 4550), Tuple.Create<System.Object, System.Int32>(Url.Content(icon), 4550), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 4586), Tuple.Create("\"", 4653)
, Tuple.Create(Tuple.Create("", 4592), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.NotifyOnRouteFinish, 4592), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4707), Tuple.Create("\"", 4753)
, Tuple.Create(Tuple.Create("", 4712), Tuple.Create<System.Object, System.Int32>(helper.LockButtonID + "-group", 4712), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4803), Tuple.Create("\"", 4836)
, Tuple.Create(Tuple.Create("", 4808), Tuple.Create<System.Object, System.Int32>(helper.LockButtonID, 4808), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 4837), Tuple.Create("\"", 4918)
, Tuple.Create(Tuple.Create("", 4845), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.ActionSettingUpSecurityText, 4845), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 4950), Tuple.Create("\"", 5040)
, Tuple.Create(Tuple.Create("", 4956), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.lock_16x16.png"), 4956), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 5041), Tuple.Create("\"", 5120)
, Tuple.Create(Tuple.Create("", 5047), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.ActionSettingUpSecurityText, 5047), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

           Write(helper.StartRouteButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

               Write(helper.StartRouteButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.AddRoutePointButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                Write(helper.AddRoutePointButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.DeleteRoutePointButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                   Write(helper.DeleteRoutePointButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.MoveToLeftButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                   Write(helper.MoveToLeftButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.MoveToRightButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                    Write(helper.MoveToRightButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.WaitAllPointsButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                    Write(helper.WaitAllPointsButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.ShowRouteForAllUsersButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                       Write(helper.ShowRouteForAllUsersButtonID + "-group");

WriteLiteral("\' });\r\n\t\t$(\"#");

           Write(helper.NotifyOnRouteFinishButtonID);

WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                      Write(helper.NotifyOnRouteFinishButtonID + "-group");

WriteLiteral("\' });\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
