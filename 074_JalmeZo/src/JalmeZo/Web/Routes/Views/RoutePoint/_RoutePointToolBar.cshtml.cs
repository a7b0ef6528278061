namespace JalmeZo.Web.Routes.Views.RoutePoint
{
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	using JalmeZo.Web.Dictionaries;
	using JalmeZo.Web.Extenders;
	using JalmeZo.Web.Models;
	using JalmeZo.Web.Routes.Models;
	using JalmeZo.Web.Routes.Models.RoutePoint;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/_RoutePointToolBar.cshtml")]
	public class _Page_Views_RoutePoint__RoutePointToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
		public _Page_Views_RoutePoint__RoutePointToolBar_cshtml()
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

			
			#line 3 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  
	if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest)
	{
		return;
	}

	bool needReloadRoutesGrid = Model.GetPartialPropertyBoolValue(BaseRoutePoint.FormUniqueName, "NeedReloadRoutesGrid") ?? false;
	if (needReloadRoutesGrid)
	{
		#line default
		#line hidden
WriteLiteral("\t\t<div id=\"hideDiv\" style=\"display: none;\"></div>\r\n");

WriteLiteral(@"		<script type=""text/javascript"">
			$('#hideDiv').parents("".toolbar-top:first"").hide();
		</script>
");

		return ;
	}

	string prefix = Model.Prefix;
	string agreeButton = prefix + "-agreeButton";
	string notAgreeButton = prefix + "-notAgreeButton";
	string cancelPointButton = prefix + "-closePointButton";
	string updatePointButton = prefix + "-updateExecutionButton";
	string acceptToExecutionButton = prefix + "-acceptToExecutionButtonID";
	string reportTextHiddenID = prefix + "-reportTextHiddenID";
	string notifyOnCloseButtonDiv = prefix + "-notifyOnCloseButtonDiv";
	string notifyOnCloseButton = prefix + "-notifyOnCloseButton";
	string notifyOnCloseButtonAgree = prefix + "-notifyOnCloseButtonAgree";
	string notifyOnCloseButtonNotAgree = prefix + "-notifyOnCloseButtonNotAgree";
	string doNotCloseRouteByResultButton = prefix + "-DoNotCloseRouteByResultButtonID";
	string lockButton = prefix + "-LockButtonID";

#line default
#line hidden
WriteLiteral("\r\n<div class=\"btn-group\" id=\"");

            
            #line 42 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
           Write(notifyOnCloseButtonDiv);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t<button id=\"");

            
            #line 43 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(notifyOnCloseButton);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default\" data-toggle=\"button\" title=\"");

                                                                                                Write(Resource.DoNotNotify);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");

            
            #line 44 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.alarmclock_red.png"));

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" />\r\n\t</button>\r\n\t<button type=\"button\" class=\"btn" +
" btn-default dropdown-toggle\" data-toggle=\"dropdown\">\r\n\t\t<span class=\"caret\"></span>" +
"\r\n\t</button>\r\n\t<ul class=\"dropdown-menu\" role=\"menu\">\r\n\t\t<li><a href=\"#\" id=\"");

            
            #line 48 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(notifyOnCloseButtonAgree);

#line default
#line hidden
WriteLiteral("\"> ");

                                                                Write(Resource.NotifyOnPositiveResult);

#line default
#line hidden
WriteLiteral("</a></li>\r\n\t\t<li><a href=\"#\" id=\"");

            
            #line 49 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(notifyOnCloseButtonNotAgree);

#line default
#line hidden
WriteLiteral("\"> ");

                                                                   Write(Resource.NotifyOnNegativeResult);

#line default
#line hidden
WriteLiteral("</a></li>\r\n\t</ul>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 52 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(agreeButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 53 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(agreeButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                            Write(Resource.Agree);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 54 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_Agree_16x16.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                                 Write(Resource.Agree);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

                                                                                          Write(Resource.Agree);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 56 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(notAgreeButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 57 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(notAgreeButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                               Write(Resource.NotAgree);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 58 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_NotAgree_16x16.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                                    Write(Resource.NotAgree);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

                                                                                             Write(Resource.NotAgree);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 60 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(cancelPointButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 61 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(cancelPointButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                                     Write(Resource.CancelPoint);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 62 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.CloseTask.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                      Write(Resource.CancelPoint);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

                                                                              Write(Resource.CancelPoint);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 64 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(updatePointButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 65 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(updatePointButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                                     Write(Resource.UpdatePoint);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 66 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_out.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                      Write(Resource.UpdatePoint);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

                                                                              Write(Resource.UpdatePoint);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 68 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(acceptToExecutionButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 69 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(acceptToExecutionButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                                           Write(Resource.ToExecution);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 70 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_ToExecution_16x16.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                                    Write(Resource.ToExecution);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

                                                                                             Write(Resource.ToExecution);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id=\"");

            
            #line 72 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(doNotCloseRouteByResultButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 73 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(doNotCloseRouteByResultButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                                                   Write(Resource.RouteCloseByResultApprovalDesciption);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 74 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.stop_16x16.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                Write(Resource.RouteCloseByResultApprovalDesciption);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" />\r\n\t</button>\r\n</div>\r\n<div class=\"btn-container\" id" +
"=\"");

            
            #line 77 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(lockButton + "-group");

#line default
#line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

            
            #line 78 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
    Write(lockButton);

#line default
#line hidden
WriteLiteral("\" title=\"");

                                    Write(Resource.ActionSettingUpSecurityText);

#line default
#line hidden
WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

            
            #line 79 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
     Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.lock_16x16.png"));

#line default
#line hidden
WriteLiteral("\" alt=\"");

                                                                                 Write(Resource.ActionSettingUpSecurityText);

#line default
#line hidden
WriteLiteral("\" class=\"RoutePointsButtonImage\" />\r\n\t</button>\r\n</div>\r\n\r\n<style type=\"text/css\">\r\n\t\t." +
"RoutePointsButtonImage {\r\n\t\t\theight: 16px;\r\n\t\t\twidth: 16px;\r\n\t\t}\r\n\t</style>\r\n\r\n<" +
"script type=\"text/javascript\">\r\n\tfunction showNotificationOnLoad() {\r\n\t\t$(\"#");

            
            #line 92 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
Write(notifyOnCloseButtonDiv);

#line default
#line hidden
WriteLiteral("\").show();\r\n\t}\r\n\r\n\tfunction initializeRoutePointToolBarTooltips()\r\n\t{\r\n\t\t$(\"#");

            
            #line 95 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(agreeButton);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                              Write(agreeButton + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 96 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(notAgreeButton);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                 Write(notAgreeButton + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 97 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(cancelPointButton);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                       Write(cancelPointButton + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 98 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(updatePointButton);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                       Write(updatePointButton + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 99 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
  Write(acceptToExecutionButton);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

                                                              Write(acceptToExecutionButton + "-group");

#line default
#line hidden
WriteLiteral("\' });\r\n\t}\r\n\r\n\t$(function () {\r\n\t\tshowNotificationOnLoad();\r\n\t\tinitializeRou" +
"tePointToolBarTooltips();\r\n\r\n\t\t$(\'#");

            
            #line 105 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
   Write(agreeButton);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif (raiseEvent(\'bef" +
"oreAgreeRoutePoint\')) {\r\n\t\t\t\tAgreeRoutePoint(\'");

            
            #line 108 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                              Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\', $(\'#\' + $(\'#");

                                                 Write(reportTextHiddenID);

#line default
#line hidden
WriteLiteral("\').val()).val());\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 112 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
   Write(notAgreeButton);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tNotAgreeRoutePoint(\'");

            
            #line 115 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                           Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\', $(\'#\' + $(\'#");

                                                      Write(reportTextHiddenID);

#line default
#line hidden
WriteLiteral("\').val()).val());\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 118 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
   Write(cancelPointButton);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tCloseRoutePoint(\'");

            
            #line 121 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                        Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 124 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
   Write(updatePointButton);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tsendSimplePostReque" +
"st(\r\n\t\t\t\tgetBaseURL() + \'Routes/GetRevisionWebRouteInfo\',\r\n\t\t\t\t{ routePointOID: \'");

            
            #line 127 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                             Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\tRoutesLocalizationText.FailedCreateRoutePoint,\r\n\t\t\t\tfunction (result) {\r" +
"\n\t\t\t\t\tShowDialogSendDocumentToRevisionRoute(\r\n\t\t\t\t\t\t{ DocumentOID: result.resul" +
"t.DocumentOID, RouteOID: result.result.RouteOID, PointsOIDs: result.result.PointsOIDs," +
" Title: \'");

            
            #line 130 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                                                                                                                                                                                                                                                                                   Write(Resource.UpdatePoint);

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\t\t\tfunction () { reloadPoint(\'");

            
            #line 131 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                                            Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\'); });\r\n\t\t\t\t}\r\n\t\t\t);\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 135 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
   Write(acceptToExecutionButton);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tAcceptRoutePointTo" +
"Execution(\'");

            
            #line 138 "..\..\Routes\Views\RoutePoint\_RoutePointToolBar.cshtml"
                                        Write(Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t});\r\n\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
