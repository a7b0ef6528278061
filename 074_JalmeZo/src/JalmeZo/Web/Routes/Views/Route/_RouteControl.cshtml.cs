namespace JalmeZo.Web.Routes.Views.Route
{
    using System.Web.Mvc;
    
    #line 1 "..\..\Views\Route\_RouteControl.cshtml"
    using JalmeZo.Web.Routes;
    
    #line default
    #line hidden
    using JalmeZo.Web.Routes.Models.Route;
    
    #line 7 "..\..\Views\Route\_RouteControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    using JalmeZo.Web.Models;
    using JalmeZo.Web.SimpleControls;
    using JalmeZo.Web.Extenders;
    
    #line 3 "..\..\Views\Route\_RouteControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
    using JalmeZo.Web.SimpleControls.Model;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using JalmeZo.Web.SimpleControls.Helpers;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Route/_RouteControl.cshtml")]
    public class _Page_Views_Route__RouteControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Route__RouteControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Route\_RouteControl.cshtml"
     
	 
			string saveCustomButtonID = Model.Prefix + "button-save";	
			
			IJalmeZoSession session = ViewBag.JalmeZoSession as IJalmeZoSession;
			var routeHelper = new WebRouteHelper(session, Model);

			string routeConstructorSelfControlID = Model.Prefix + "RoutesConstructor";
			
    WriteLiteral("\n<div id=\"");
    
    #line 17 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral("\">\n\n");
    
    #line 19 "..\..\Views\Route\_RouteControl.cshtml"
    if(!routeHelper.RouteIsStarted)
	{
    
    #line default
    #line hidden
    WriteLiteral("\t<div class=\"RoutePointCard-table\">\n\t\t<div class=\"RoutePointCard-row\">\r\n\t\t\t<d" +
"iv class=\"RoutePointCard-cell-label\">\n\t\t\t\t<div class=\"RoutePointCard-cel" +
"l-label-small\">");
    
    #line 23 "..\..\Views\Route\_RouteControl.cshtml"
                                                                    Write(Resources.Name);
    
    #line default
    #line hidden
    WriteLiteral("</div>\n\t\t\t</div>\n\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");
    
    #line 25 "..\..\Views\Route\_RouteControl.cshtml"
                 SimpleControlHelper.SimpleControl(Html, routeHelper.RouteNameFieldSettings);
    
    #line default
    #line hidden
    WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t</div>\n");
    
    #line 27 "..\..\Views\Route\_RouteControl.cshtml"
     
          
		
    
    #line default
    #line hidden
    WriteLiteral("\t<input type=\"hidden\" id =\"");
    
    #line 31 "..\..\Views\Route\_RouteControl.cshtml"
                              Write(routeHelper.RoutePointDataHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 31 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                        Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.RouteDataPropertyName));
    
    #line default
    #line hidden
    WriteLiteral("\" />\n");
    
    #line 32 "..\..\Views\Route\_RouteControl.cshtml"
          
    
    #line default
    #line hidden
    WriteLiteral("\t<input type=\"hidden\" id =\"");
    
    #line 33 "..\..\Views\Route\_RouteControl.cshtml"
                              Write(routeHelper.StartRouteHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 33 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                        Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.StartRoutePropertyName));
    
    #line default
    #line hidden
    WriteLiteral("\" class=\"StartRouteHidden\" />\r\n");
    
    #line 34 "..\..\Views\Route\_RouteControl.cshtml"
     
    }
    
    #line default
    #line hidden
    WriteLiteral("\n\t<input type=\"hidden\" id =\"");
    
    #line 37 "..\..\Views\Route\_RouteControl.cshtml"
                          Write(routeHelper.ShowRouteForAllUsersHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 37 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                        Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.ShowRouteForAllUsersPropertyName));
    
    #line default
    #line hidden
    WriteLiteral("\" value=\"");
    
    #line 37 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                      Write(routeHelper.ShowRouteForAllUsers.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral("\" />\r\n\t<input type=\"hidden\" id =\"");
    
    #line 38 "..\..\Views\Route\_RouteControl.cshtml"
                          Write(routeHelper.ShowRouteForAllUsersReadonlyHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 38 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                 Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.ShowRouteForAllUsersReadonlyPropertyName));
    
    #line default
    #line hidden
    WriteLiteral("\" value=\"");
    
    #line 38 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                                                                       Write(routeHelper.ShowRouteForAllUsersReadonly.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral("\" />\r\n\r\n\t<input type=\"hidden\" id=\"");
    
    #line 40 "..\..\Views\Route\_RouteControl.cshtml"
                              Write(routeHelper.NotifyOnRouteFinishHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 40 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.NotifyOnRouteFinishName));
    
    #line default
    #line hidden
    WriteLiteral("\" value=\"");
    
    #line 40 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                        Write(routeHelper.NotifyOnRouteFinish.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral("\" />\r\n\t<input type=\"hidden\" id=\"");
    
    #line 41 "..\..\Views\Route\_RouteControl.cshtml"
                              Write(routeHelper.LockHiddenID);
    
    #line default
    #line hidden
    WriteLiteral("\" name=\"");
    
    #line 41 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                 Write(string.Format("PartialProperties[{0}][{1}]", RouteControlPartialFormInfo.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName));
    
    #line default
    #line hidden
    WriteLiteral("\" value=\"");
    
    #line 41 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                                                                               Write(routeHelper.AttributesForbiddenForModification);

    
    #line default
    #line hidden
    WriteLiteral("\" />\r\n\n\t<div style=\"height:200px; overflow:scroll;\">\n\t\t<table class=\"RoutePointsV" +
"iewer\">\r\n\t\t\t<tbody>\r\n\t\t\t\t<tr>\r\n\t\t\t\t\t<td>\r\n\t\t\t\t\t</td>\r\n\t\t\t\t</tr>" +
"\r\n\t\t\t</tbody>\r\n\t\t</table>\r\n\t</div>\r\n\r\n\t<iframe class=\"RouteControlFrame\" src=" +
"\"about:blank\"></iframe>\r\n\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n");
    
    #line 53 "..\..\Views\Route\_RouteControl.cshtml"
    if (routeHelper.NeedReloadRoutesGrid)
    {

    
    #line default
    #line hidden
    
    #line 55 "..\..\Views\Route\_RouteControl.cshtml"
Write(Html.Raw("if(typeof(parent.reloadRouteGrid) === 'function') parent.reloadRouteGrid();"));

    
    #line default
    #line hidden
    
    #line 55 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                               
    }

    
    #line default
    #line hidden
    WriteLiteral("\r\n\tvar routeConstructorManager = null;\r\n\r\n\tfunction initializeControl() {\r\n\r\n\t\t$('#");
    
    #line 61 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral("').parents('.page').removeClass('page');\r\n\t\t$('#");
    
    #line 62 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral("').parents('.form-part-content').removeClass('form-part-content');\r\n\r\n\t\trouteConstructorManager = $.routeConstructorManager({\r\n\t\t\tRoutePointsViewer: $('#");
    
    #line 65 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral(" table.RoutePointsViewer'),\r\n\t\t\tImagesUrlLocation: \"/Content/Temp/JalmeZo.Web.Routes.Content.Images.\",\r\n\t\t\tSelectionChanged: function ($oldRoutePointCell, $newRoutePointCell, compliteCallBack) {\r\n\r\n\t\t\t\tvar $iframe = $('#");
    
    #line 68 "..\..\Views\Route\_RouteControl.cshtml"
                             Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral(" iframe');\r\n\r\n\t\t\t\tloadPointInFrame($iframe , $newRoutePointCell == null ? null : $newRoutePointCell.data('id'));\r\n\r\n\t\t\t\t//$iframe.height(200);\r\n\r\n\t\t\t\tcompliteCallBack();\r\n\r\n\t\t\t\t_reloadToolBar(routeConstructorManager, $newRoutePointCell);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tvar routeData = htmlDecode('");
    
    #line 77 "..\..\Views\Route\_RouteControl.cshtml"
                                Write(Html.Raw(HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(routeHelper.JsonRouteData))));
    
    #line default
    #line hidden
    WriteLiteral("');\r\n\r\n\t\trouteConstructorManager.subscribeEvents();\r\n\t\trouteConstructorManager.reloadRouteData(JSON.parse(routeData));\r\n\r\n");
    
    #line 82 "..\..\Views\Route\_RouteControl.cshtml"
    if (routeHelper.RouteIsStarted)
	{
        
    
    #line default
    #line hidden
    
    #line 84 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("var isReadonly = $('#" + routeHelper.ShowRouteForAllUsersReadonlyHiddenControlID + "').val() == 'true';"));

    
    #line default
    #line hidden
    
    #line 85 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("if(isReadonly) $('#" + saveCustomButtonID + "').hide();"));

    
    #line default
    #line hidden
    
    #line 86 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.WaitAllPointsButtonID + "').attr('disabled','disabled');"));

    
    #line default
    #line hidden
    
    #line 87 "..\..\Views\Route\_RouteControl.cshtml"
    }
	else
	{
	
    
    #line default
    #line hidden
    
    #line 90 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.StartRouteButtonID + "').show();"));

    
    #line default
    #line hidden
    
    #line 91 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.AddRoutePointButtonID + "').show();"));

    
    #line default
    #line hidden
    
    #line 92 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.DeleteRoutePointButtonID + "').show();"));

    
    #line default
    #line hidden
    
    #line 93 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.MoveToLeftButtonID + "').show();"));

    
    #line default
    #line hidden
    
    #line 94 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("$('#" + routeHelper.MoveToRightButtonID + "').show();"));

    
    #line default
    #line hidden
    
    #line 95 "..\..\Views\Route\_RouteControl.cshtml"
	}
    
    #line default
    #line hidden
    WriteLiteral("\r\n\t\t$('#");
    
    #line 97 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.StartRouteButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\t$('#");
    
    #line 100 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.StartRouteHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val(true);\r\n\t\t\t$('#");
    
    #line 101 "..\..\Views\Route\_RouteControl.cshtml"
  Write(saveCustomButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click();\r\n\t\t});\r\n\r\n\t\t$(\"#");
    
    #line 104 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.AddRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tShowDialogAddRoutePoint(\r\n\t\t\t{\r\n\t\t\t\tRouteOID : '");
    
    #line 108 "..\..\Views\Route\_RouteControl.cshtml"
             Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);
    
    #line default
    #line hidden
    WriteLiteral("',\r\n\t\t\t\tTag : '");
    
    #line 109 "..\..\Views\Route\_RouteControl.cshtml"
  Write(PropertyTag.ToString(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag));
    
    #line default
    #line hidden
    WriteLiteral("'\r\n\t\t\t}, \r\n\t\t\tfunction (result){\r\n\t\t\t\tif(result!=null && result.length != 0)\r\n\t\t\t\t{\r\n\t\t\t\t\tvar newRoutePointData = JSON.parse(result.result);\r\n\r\n\t\t\t\t\trouteConstructorManager.addRoutePoint(newRoutePointData);\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\r\n\t\t$(\"#");
    
    #line 119 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.DeleteRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\trouteConstructorManager.removeSelectedRoutePoint();\r\n\t\t});\r\n\r\n\t\t$(\"#");
    
    #line 123 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.MoveToLeftButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\trouteConstructorManager.moveSelectedRoutePointToLeft();\r\n\r\n\t\t\tvar $routePointCell = routeConstructorManager.getRoutePointSelected();\r\n\t\t\t_reloadToolBar(routeConstructorManager, $routePointCell);\r\n\t\t});\r\n\r\n\t\t$('#");
    
    #line 130 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.MoveToRightButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\trouteConstructorManager.moveSelectedRoutePointToRight();\r\n\r\n\t\t\tvar $routePointCell = routeConstructorManager.getRoutePointSelected();\r\n\t\t\t_reloadToolBar(routeConstructorManager, $routePointCell);\r\n\t\t});\r\n\r\n\t\t$('#");
    
    #line 137 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.ShowRouteForAllUsersButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar value = $('#");
    
    #line 140 "..\..\Views\Route\_RouteControl.cshtml"
              Write(routeHelper.ShowRouteForAllUsersHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val();\r\n\t\t\t$('#");
    
    #line 141 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.ShowRouteForAllUsersHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val(!(value === 'true'));\r\n\r\n\t\t\tchangeShowRouteForAllUsersButtonsState(false);\r\n\t\t});\r\n\r\n\t\t$('#");
    
    #line 145 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif(");
    
    #line 148 "..\..\Views\Route\_RouteControl.cshtml"
   Write(routeHelper.RouteIsStarted.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral(")\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar rowData = routeConstructorManager.getSelectedRoutePointData();\r\n\t\t\tif (rowData == null)\r\n\t\t\t\treturn routeConstructorManager;\r\n\r\n\t\t\tvar rowIndex = routeConstructorManager.getRowIndex(rowData);\r\n\t\t\trouteConstructorManager.setWaitAllPointsState(rowIndex, !rowData.waitAllPoints);\r\n\r\n\t\t\tvar $routePointCell = routeConstructorManager.getRoutePointSelected();\r\n\t\t\t_reloadToolBar(routeConstructorManager, $routePointCell);\r\n\t\t});\r\n\r\n\t\tchangeShowRouteForAllUsersButtonsState(true);\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$('#");
    
    #line 167 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.RoutePointDataHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("'),\r\n\t\t\t'endEdit',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tvar data = routeConstructorManager.GetRouteStructure();\n\t\t\t\t$('#");
    
    #line 169 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.RoutePointDataHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val(JSON.stringify(data));\n\t\t\t});\r\n\r\n\t\tif (");
    
    #line 171 "..\..\Views\Route\_RouteControl.cshtml"
   Write(routeHelper.NotifyOnRouteFinish.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral(")\r\n\t\t{\r\n\t\t\t$('#");
    
    #line 173 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.NotifyOnRouteFinishButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').addClass('active');\r\n\t\t}\r\n\r\n\t\treturn routeConstructorManager;\r\n\t}\r\n\r\n\tfunction reloadRouteConstructor(){\r\n\r\n\t\tif(typeof(parent.reloadRouteGrid) === 'function')\r\n\t\t\tparent.reloadRouteGrid();\r\n\r\n\t\tif(routeConstructorManager == null)\r\n\t\t\tlocation.reload();\r\n\r\n\t\tsendSimplePostRequest(\r\n\t\t\tgetBaseURL() + 'Routes/GetRouteStructure',\r\n\t\t\t{ routeOID: '");
    
    #line 184 "..\..\Views\Route\_RouteControl.cshtml"
  Write(((JalmeZo.Web.Models.ObjectModel)Model).ObjectOID);
    
    #line default
    #line hidden
    WriteLiteral("' },\r\n\t\t\t\"error\",\r\n\t\t\tfunction (data) {\r\n\t\t\t\trouteConstructorManager.reloadRouteData(JSON.parse(data.result));\r\n\t\t\t\trouteConstructorManager.refresh();\r\n\t\t\t});\r\n\r\n\t}\r\n\r\n\tfunction changeShowRouteForAllUsersButtonsState(isLoading) {\r\n\t\tvar value = $('#");
    
    #line 194 "..\..\Views\Route\_RouteControl.cshtml"
              Write(routeHelper.ShowRouteForAllUsersHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val();\r\n\r\n\t\tvar isReadonly = $('#");
    
    #line 196 "..\..\Views\Route\_RouteControl.cshtml"
                      Write(routeHelper.ShowRouteForAllUsersReadonlyHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val() == 'true';\r\n\r\n\t\tvar imageUrl = '");
    
    #line 198 "..\..\Views\Route\_RouteControl.cshtml"
    Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images."));
    
    #line default
    #line hidden
    WriteLiteral("';\r\n\r\n\t\tvar toolTipText = \"\";\r\n\t\t\r\n\t\tif(value === 'true')\r\n\t\t{\r\n\t\t\timageUrl += \"eye\";\r\n\t\t\ttoolTipText = \"");
    
    #line 205 "..\..\Views\Route\_RouteControl.cshtml"
  Write(Resources.ActionShowRouteForAllUsersTextOn);
    
    #line default
    #line hidden
    WriteLiteral("\";\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\timageUrl += \"eye_off\";\r\n\t\t\ttoolTipText = \"");
    
    #line 209 "..\..\Views\Route\_RouteControl.cshtml"
  Write(Resources.ActionShowRouteForAllUsersTextOff);
    
    #line default
    #line hidden
    WriteLiteral("\";\r\n\t\t}\r\n\r\n\t\tif(isReadonly)\r\n\t\t{\r\n\t\t\timageUrl += \"_gray\";\r\n\t\t}\r\n\r\n\t\tif (!isReadonly || isLoading)\r\n\t\t{\r\n\t\t\tchangeButtonImage('");
    
    #line 217 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.ShowRouteForAllUsersButtonID);
    
    #line default
    #line hidden
    WriteLiteral("', imageUrl + \".png\");\r\n\t\t\tchangeButtonTooltipText('");
    
    #line 218 "..\..\Views\Route\_RouteControl.cshtml"
         Write(routeHelper.ShowRouteForAllUsersButtonID);
    
    #line default
    #line hidden
    WriteLiteral("', toolTipText);\r\n\t\t}\r\n\t}\r\n\r\n\t$(function () {\r\n\r\n\t\tvar routeConstructorManager = initializeControl();\r\n\r\n\t\tinitializeRoutePointShow();\r\n\r\n\t\tvar $routePointCell = routeConstructorManager.getRoutePointSelected();\r\n\t\t_reloadToolBar(routeConstructorManager, $routePointCell);\r\n\r\n\t\t$.routePointLock({\r\n\t\t\tDialogTitle: RoutesLocalizationText.RouteLockSettingsDialogTitle,\r\n\t\t\tLockButtonID: '");
    
    #line 229 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.LockButtonID);
    
    #line default
    #line hidden
    WriteLiteral("',\r\n\t\t\tLockHiddenID: '");
    
    #line 230 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.LockHiddenID);
    
    #line default
    #line hidden
    WriteLiteral("',\r\n\t\t\tButtonVisible : true,\r\n\t\t\tReadOnly : !");
    
    #line 232 "..\..\Views\Route\_RouteControl.cshtml"
       Write(RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(session).ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral(",\r\n\t\t\tData: [\r\n\t\t\t\t{ name:'");
    
    #line 234 "..\..\Views\Route\_RouteControl.cshtml"
  Write(RouteProtectorVariables.ChangesInTheStructureOfTheRoute);
    
    #line default
    #line hidden
    WriteLiteral("', displayName:'");
    
    #line 234 "..\..\Views\Route\_RouteControl.cshtml"
                                                                                                               Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.ChangesInTheStructureOfTheRoute));
    
    #line default
    #line hidden
    WriteLiteral("' },\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t\t$('.RouteCellTitle').uitooltip({\r\n\t\t\ttrack: true,\r\n\t\t\tcontent: createRouteToolTip\r\n\t\t});\r\n\t});\r\n\r\n\tfunction initializeRoutePointShow() {\r\n\t\tvar $RoutePointCellDiv = $('#");
    
    #line 245 "..\..\Views\Route\_RouteControl.cshtml"
                            Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral(" div.RoutePointCell:first');\r\n\t\tloadPointInFrame($('#");
    
    #line 246 "..\..\Views\Route\_RouteControl.cshtml"
                  Write(routeConstructorSelfControlID);
    
    #line default
    #line hidden
    WriteLiteral(" iframe'), $RoutePointCellDiv.data('id'));\r\n\t\t$RoutePointCellDiv.addClass('RoutePointSelected');\r\n\t}\r\n\r\n\tfunction _reloadToolBar(routeConstructorManager, $selectedRoutePointCell)\r\n\t{\r\n\t\tif($selectedRoutePointCell == null)\r\n\t\t{\r\n\t\t\t$('#");
    
    #line 253 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').hide();\r\n\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tvar index = routeConstructorManager.getRowIndexData( $selectedRoutePointCell);\r\n\r\n\t\tvar pointsCount = routeConstructorManager.getRoutePointCountInRow(index);\r\n\r\n\t\tif(pointsCount < 2)\r\n\t\t{\r\n\t\t\t$('#");
    
    #line 262 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').hide();\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\t$('#");
    
    #line 265 "..\..\Views\Route\_RouteControl.cshtml"
 Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').show();\r\n\r\n\t\tvar waitAllPoints = routeConstructorManager.isWaitAllPoints( $selectedRoutePointCell);\r\n\r\n\t\tvar imageUrl = '");
    
    #line 268 "..\..\Views\Route\_RouteControl.cshtml"
        Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images."));
    
    #line default
    #line hidden
    WriteLiteral("';\r\n\t\tvar toolTipText = '';\r\n\r\n\t\tif(waitAllPoints)\r\n\t\t{\r\n\t\t\timageUrl += \"StepAND\";\r\n\t\t\ttoolTipText = \"");
    
    #line 273 "..\..\Views\Route\_RouteControl.cshtml"
  Write(Resources.ActionAndDescription);
    
    #line default
    #line hidden
    WriteLiteral("\";\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\timageUrl += \"StepOR\";\r\n\t\t\ttoolTipText = \"");
    
    #line 277 "..\..\Views\Route\_RouteControl.cshtml"
  Write(Resources.ActionOrDescription);
    
    #line default
    #line hidden
    WriteLiteral("\";\r\n\t\t}\r\n\r\n\t\tif(!");
    
    #line 280 "..\..\Views\Route\_RouteControl.cshtml"
    Write(routeHelper.CanModifyRouteStructure.ToJSBoolean());
    
    #line default
    #line hidden
    WriteLiteral("){\r\n\t\t\t$(\"#");
    
    #line 281 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.AddRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").attr('disabled', 'disabled');\r\n\t\t\t$(\"#");
    
    #line 282 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.DeleteRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").attr('disabled', 'disabled');\r\n\t\t\t$(\"#");
    
    #line 283 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.MoveToLeftButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").attr('disabled', 'disabled');\r\n\t\t\t$(\"#");
    
    #line 284 "..\..\Views\Route\_RouteControl.cshtml"
      Write(routeHelper.MoveToRightButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").attr('disabled', 'disabled');\r\n\t\t}\r\n\t\telse\r\n\t\t{\r\n\t\t\tvar canRemovePoint= routeConstructorManager.canRemovePoint( $selectedRoutePointCell);\r\n\t\t\tif(canRemovePoint)\r\n\t\t\t\t$(\"#");
    
    #line 288 "..\..\Views\Route\_RouteControl.cshtml"
Write(routeHelper.DeleteRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").removeAttr('disabled');\r\n\t\t\telse\r\n\t\t\t\t$(\"#");
    
    #line 290 "..\..\Views\Route\_RouteControl.cshtml"
Write(routeHelper.DeleteRoutePointButtonID);
    
    #line default
    #line hidden
    WriteLiteral("\").attr('disabled', 'disabled');\r\n\t\t}\r\n\r\n\t\tchangeButtonImage('");
    
    #line 292 "..\..\Views\Route\_RouteControl.cshtml"
     Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("', imageUrl + \".png\");\r\n\t\tchangeButtonTooltipText('");
    
    #line 293 "..\..\Views\Route\_RouteControl.cshtml"
             Write(routeHelper.WaitAllPointsButtonID);
    
    #line default
    #line hidden
    WriteLiteral("', htmlDecode( toolTipText));\r\n\t}\r\n\r\n\t$('#");
    
    #line 296 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.NotifyOnRouteFinishButtonID);
    
    #line default
    #line hidden
    WriteLiteral("').click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n");
    
    #line 299 "..\..\Views\Route\_RouteControl.cshtml"
		if(!routeHelper.IsNotificationsEnabled || routeHelper.IsRouteStarted)
		{
        
    
    #line default
    #line hidden
    
    #line 301 "..\..\Views\Route\_RouteControl.cshtml"
   Write(Html.Raw("event.stopPropagation(); return;"));

    
    #line default
    #line hidden
    
    #line 302 "..\..\Views\Route\_RouteControl.cshtml"
		}

    
    #line default
    #line hidden
    WriteLiteral("\r\n\t\tvar isCurrentlyActive = $(this).hasClass('active');\r\n\t\t\r\n\t\t$('#");
    
    #line 305 "..\..\Views\Route\_RouteControl.cshtml"
  Write(routeHelper.NotifyOnRouteFinishHiddenControlID);
    
    #line default
    #line hidden
    WriteLiteral("').val(!isCurrentlyActive);\r\n\t});\r\n\r\n</script>");
    
    #line 307 "..\..\Views\Route\_RouteControl.cshtml"
      
    
    #line default
    #line hidden
        }
    }
}
