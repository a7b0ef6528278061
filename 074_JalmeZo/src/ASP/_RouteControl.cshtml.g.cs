#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Route\_RouteControl.cshtml"
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    
    #line default
    #line hidden
    using JalmeZo.Web.Extenders;
    
    #line 6 "..\..\Views\Route\_RouteControl.cshtml"
    using JalmeZo.Web.Routes.Models.Route;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Route\_RouteControl.cshtml"
    using JalmeZo.Web.Routes.Views.Route;
    
    #line default
    #line hidden
    using JalmeZo.Web.SimpleControls.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RouteControl.cshtml")]
    public class _Views_Route__RouteControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Route__RouteControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Route\_RouteControl.cshtml"
  
    var buttonSaveID = Model.Prefix + @"button-save";

    var session = (ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession);
    var helper = new WebRouteHelper(session, this.Model);

    var containerID = Model.Prefix + "RoutesConstructor";

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 627), Tuple.Create("\"", 644)
            
            #line 15 "..\..\Views\Route\_RouteControl.cshtml"
, Tuple.Create(Tuple.Create("", 632), Tuple.Create<System.Object, System.Int32>(containerID
            
            #line default
            #line hidden
, 632), false)
);

WriteLiteral(" class=\"notify-routes-container-item notify-item\"");

WriteLiteral(" data-notify-oid=\"");

            
            #line 15 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\">\n\n");

            
            #line 17 "..\..\Views\Route\_RouteControl.cshtml"
    if (!helper.RouteIsStarted)
    {

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"RoutePointCard-table\"");

WriteLiteral(">\n\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label-small\"");

WriteLiteral(">");

            
            #line 21 "..\..\Views\Route\_RouteControl.cshtml"
                                                            Write(Resources.Name);

            
            #line default
            #line hidden
WriteLiteral("</div>\n\t\t\t</div>\n\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 23 "..\..\Views\Route\_RouteControl.cshtml"
           SimpleControlHelper.SimpleControl(Html, helper.RouteNameFieldSettings); 

            
            #line default
            #line hidden
WriteLiteral("\n\t\t\t</div>\n\t\t</div>\n\t</div>\n");

WriteLiteral("\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 28 "..\..\Views\Route\_RouteControl.cshtml"
               Write(helper.RoutePointDataHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 28 "..\..\Views\Route\_RouteControl.cshtml"
                                                         Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.RouteDataPropertyName));

            
            #line default
            #line hidden
WriteLiteral("\" />\n");

WriteLiteral("\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 32 "..\..\Views\Route\_RouteControl.cshtml"
               Write(helper.StartRouteHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 32 "..\..\Views\Route\_RouteControl.cshtml"
                                                        Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.StartRoutePropertyName));

            
            #line default
            #line hidden
WriteLiteral("\" class=\"StartRouteHidden\" />\r\n");

            
            #line 33 "..\..\Views\Route\_RouteControl.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id =\"");

            
            #line 35 "..\..\Views\Route\_RouteControl.cshtml"
               Write(helper.ShowRouteForAllUsersHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 35 "..\..\Views\Route\_RouteControl.cshtml"
                                                                Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.ShowRouteForAllUsersPropertyName));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"");

            
            #line 35 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                                                               Write(helper.ShowRouteForAllUsers.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\t<input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" class=\"readonly-state\"");

WriteLiteral(" id =\"");

            
            #line 36 "..\..\Views\Route\_RouteControl.cshtml"
                                             Write(helper.ShowRouteForAllUsersReadonlyHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\" name=\"");

            
            #line 36 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.ShowRouteForAllUsersReadonlyPropertyName));

            
            #line default
            #line hidden
WriteLiteral("\" value=\"");

            
            #line 36 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                                                                                                                Write(helper.ShowRouteForAllUsersReadonly.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n\r\n\t<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2287), Tuple.Create("\"", 2342)
            
            #line 38 "..\..\Views\Route\_RouteControl.cshtml"
, Tuple.Create(Tuple.Create("", 2292), Tuple.Create<System.Object, System.Int32>(helper.NotifyOnRouteFinishHiddenControlID
            
            #line default
            #line hidden
, 2292), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 2343), Tuple.Create("\"", 2492)
            
            #line 38 "..\..\Views\Route\_RouteControl.cshtml"
   , Tuple.Create(Tuple.Create("", 2350), Tuple.Create<System.Object, System.Int32>(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.NotifyOnRouteFinishName)
            
            #line default
            #line hidden
, 2350), false)
);

WriteAttribute("value", Tuple.Create(" value=\"", 2493), Tuple.Create("\"", 2550)
            
            #line 38 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                                                                      , Tuple.Create(Tuple.Create("", 2501), Tuple.Create<System.Object, System.Int32>(helper.NotifyOnRouteFinish.ToJSBoolean()
            
            #line default
            #line hidden
, 2501), false)
);

WriteLiteral(" />\r\n\t<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2577), Tuple.Create("\"", 2610)
            
            #line 39 "..\..\Views\Route\_RouteControl.cshtml"
, Tuple.Create(Tuple.Create("", 2582), Tuple.Create<System.Object, System.Int32>(helper.LockHiddenID
            
            #line default
            #line hidden
, 2582), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 2611), Tuple.Create("\"", 2775)
            
            #line 39 "..\..\Views\Route\_RouteControl.cshtml"
  , Tuple.Create(Tuple.Create("", 2618), Tuple.Create<System.Object, System.Int32>(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName)
            
            #line default
            #line hidden
, 2618), false)
);

WriteAttribute("value", Tuple.Create(" value=\"", 2776), Tuple.Create("\"", 2834)
            
            #line 39 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                                                                                                                   , Tuple.Create(Tuple.Create("", 2784), Tuple.Create<System.Object, System.Int32>(helper.AttributesForbiddenForModification
            
            #line default
            #line hidden
, 2784), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("\n\t<div");

WriteLiteral(" style=\"height:200px; overflow:scroll;\"");

WriteLiteral(">\n\t\t<table");

WriteLiteral(" class=\"RoutePointsViewer\"");

WriteLiteral(">\r\n\t\t\t<tbody>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>\r\n\t\t\t</tbody>\r\n\t\t</table>\r\n\t</div>\r\n\r\n\t<iframe");

WriteLiteral(" class=\"RouteControlFrame\"");

WriteLiteral(" src=\"about:blank\"");

WriteLiteral("></iframe>\r\n\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\tvar routesContainerManager;\r\n\r\n\t$(function () {\r\n\t\troutesContainerManager = $.routesContainerManager({\r\n\t\t\tneedReloadRoutesGrid: ");

            
            #line 49 "..\..\Views\Route\_RouteControl.cshtml"
                                  Write(helper.NeedReloadRoutesGrid.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tcontainerID: \'");

            
            #line 50 "..\..\Views\Route\_RouteControl.cshtml"
                       Write(containerID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\trouteData: htmlDecode(\'");

            
            #line 51 "..\..\Views\Route\_RouteControl.cshtml"
                        Write(Html.Raw(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(helper.JsonRouteData))));

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\trouteIsStarted: ");

            
            #line 52 "..\..\Views\Route\_RouteControl.cshtml"
           Write(helper.RouteIsStarted.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tshowRouteForAllUsersReadonlyHiddenControlID: \'");

            
            #line 53 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.ShowRouteForAllUsersReadonlyHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tbuttonSaveID: \'");

            
            #line 54 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(buttonSaveID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\twaitAllPointsButtonID: \'");

            
            #line 55 "..\..\Views\Route\_RouteControl.cshtml"
                                  Write(helper.WaitAllPointsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tstartRouteButtonID: \'");

            
            #line 56 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.StartRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\taddRoutePointButtonID: \'");

            
            #line 57 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(helper.AddRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tdeleteRoutePointButtonID: \'");

            
            #line 58 "..\..\Views\Route\_RouteControl.cshtml"
                                   Write(helper.DeleteRoutePointButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tmoveToLeftButtonID: \'");

            
            #line 59 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(helper.MoveToLeftButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tmoveToRightButtonID: \'");

            
            #line 60 "..\..\Views\Route\_RouteControl.cshtml"
                                 Write(helper.MoveToRightButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tstartRouteHiddenControlID: \'");

            
            #line 61 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.StartRouteHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\trouteOID: \'");

            
            #line 62 "..\..\Views\Route\_RouteControl.cshtml"
            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\ttag: \'");

            
            #line 63 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tcanModifyRouteStructure: ");

            
            #line 64 "..\..\Views\Route\_RouteControl.cshtml"
                Write(helper.CanModifyRouteStructure.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\timageUrlPrefix: \'");

            
            #line 65 "..\..\Views\Route\_RouteControl.cshtml"
              Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images."));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tactionAndDescription: \'");

            
            #line 66 "..\..\Views\Route\_RouteControl.cshtml"
                              Write(Resources.ActionAndDescription);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tactionOrDescription: \'");

            
            #line 67 "..\..\Views\Route\_RouteControl.cshtml"
                             Write(Resources.ActionOrDescription);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tshowRouteForAllUsersHiddenControlID: \'");

            
            #line 68 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(helper.ShowRouteForAllUsersHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tactionShowRouteForAllUsersTextOn: \'");

            
            #line 69 "..\..\Views\Route\_RouteControl.cshtml"
                                 Write(Resources.ActionShowRouteForAllUsersTextOn);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tactionShowRouteForAllUsersTextOff: \'");

            
            #line 70 "..\..\Views\Route\_RouteControl.cshtml"
                                 Write(Resources.ActionShowRouteForAllUsersTextOff);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tshowRouteForAllUsersButtonID: \'");

            
            #line 71 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.ShowRouteForAllUsersButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\troutePointDataHiddenControlID: \'");

            
            #line 72 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.RoutePointDataHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tnotifyOnRouteFinish: ");

            
            #line 73 "..\..\Views\Route\_RouteControl.cshtml"
                   Write(helper.NotifyOnRouteFinish.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tnotifyOnRouteFinishButtonID: \'");

            
            #line 74 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.NotifyOnRouteFinishButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tnotifyOnRouteFinishHiddenControlID: \'");

            
            #line 75 "..\..\Views\Route\_RouteControl.cshtml"
                                 Write(helper.NotifyOnRouteFinishHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tisNotificationsEnabled: ");

            
            #line 76 "..\..\Views\Route\_RouteControl.cshtml"
                    Write(helper.IsNotificationsEnabled.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tisRouteStarted: ");

            
            #line 77 "..\..\Views\Route\_RouteControl.cshtml"
               Write(helper.IsRouteStarted.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t});\r\n\r\n\t\tvar div= document.getElementById(\'");

            
            #line 80 "..\..\Views\Route\_RouteControl.cshtml"
                                          Write(containerID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tdiv.routesContainerManager = routesContainerManager;\r\n\r\n\t\t$.routePointLock({\r\n" +
"\t\t\tDialogTitle: RoutesLocalizationText.RouteLockSettingsDialogTitle,\r\n\t\t\tLockBut" +
"tonID: \'");

            
            #line 84 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.LockButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tLockHiddenID: \'");

            
            #line 85 "..\..\Views\Route\_RouteControl.cshtml"
                               Write(helper.LockHiddenID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tButtonVisible : true,\r\n\t\t\tReadOnly : !");

            
            #line 87 "..\..\Views\Route\_RouteControl.cshtml"
                   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(session).ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tData: [\r\n\t\t\t\t{\r\n\t\t\t\t\tname:\'");

            
            #line 89 "..\..\Views\Route\_RouteControl.cshtml"
                         Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangesInTheStructureOfTheRoute);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdisplayName:\'");

            
            #line 90 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangesInTheStructureOfTheRoute));

            
            #line default
            #line hidden
WriteLiteral("\' },\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t\t$(\'.RouteCellTitle\').uitooltip({\r\n\t\t\ttrack: true,\r\n\t\t\tcont" +
"ent: createRouteToolTip\r\n\t\t});\r\n\t});\r\n\r\n\tfunction reloadRouteConstructor(){\r\n\r\n\t\tif" +
"(typeof(parent.reloadRouteGrid) === \'function\')\r\n\t\t\tparent.reloadRouteGrid();\r\n\r\n\t" +
"\tif(routesContainerManager == null)\r\n\t\t\tlocation.reload();\r\n\r\n\t\trefreshRoutePointsV" +
"iewer(\'");

            
            #line 104 "..\..\Views\Route\_RouteControl.cshtml"
                                    Write(containerID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t}\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
