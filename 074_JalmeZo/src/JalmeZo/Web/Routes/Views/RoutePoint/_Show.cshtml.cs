namespace JalmeZo.Web.Routes.Views.RoutePoint {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    using JalmeZo.Web.Routes.Models.RoutePoint;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Routes.Models.Route;
    using JalmeZo.Web.SimpleControls.Helpers;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/_Show.cshtml")]
    public class _Page_Views_RoutePoint__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint> {
#line hidden

        #line 5 "..\..\..\Views\RoutePoint\_Show.cshtml"
protected System.Web.HttpApplication ApplicationInstance
            {
                get
                {
                    return Context.ApplicationInstance;
                }
            }

        #line default
        #line hidden

        public override void Execute() {
WriteLiteral("\n");

WriteLiteral("\n");

        #line 5 "..\..\..\Views\RoutePoint\_Show.cshtml"

            
        #line default
        #line hidden
        #line 1 "..\..\..\Views\RoutePoint\_Show.cshtml"
  
    if(Model.NeedReloadRoutesGrid || Model.CanAccessToPoint == false)
    {
        Html.RenderPartial("~/Views/RoutePoint/_RoutePointAlternative.cshtml", Model);
        return;
    }

            
        #line default
        #line hidden
        
        #line 9 "..\..\..\Views\RoutePoint\_Show.cshtml"
var session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    
        #line default
        #line hidden
        
        #line 10 "..\..\..\Views\RoutePoint\_Show.cshtml"
  
    
    var reportFieldSettings = Model.ExecutorReportFieldSettings;
    var formPrefix = Model.Model.Prefix;
    var saveButtonId = Model.Model.Prefix + "button-save";
    var buttonAttachmentsId = Model.Model.ObjectOID + "-button-attachments";
    
    var agreeButtonID = formPrefix + "-agreeButton";
    var notAgreeButtonID = formPrefix + "-notAgreeButton";
    var closePointButtonID = formPrefix + "-closePointButton";
    var updateExecutionButtonID = formPrefix + "-updateExecutionButton";
    var reportTextHiddenID = formPrefix + "-reportTextHiddenID";
    var acceptToExecutionButtonID = formPrefix + "-acceptToExecutionButtonID";
    
    var agreeButtonCustomImageUrl = string.Empty;
    if(!string.IsNullOrWhiteSpace(Model.AgreeButtonCustomImage))
    {
        agreeButtonCustomImageUrl = Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.") + Model.AgreeButtonCustomImage;
    }

    var estimatedFinishDateFieldSettings = Model.EstimatedFinishDateFieldSettings;
    var estimatedFinishDateErrorImageID = formPrefix + "estimatedFinishDateErrorImageID";
        
            
        #line default
        #line hidden
WriteLiteral("\n");

        #line 33 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Hidden(reportTextHiddenID + "-name", reportFieldSettings.EditorControlID, new {id = reportTextHiddenID}));

        #line default
        #line hidden
WriteLiteral("\n\n");

        #line 35 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByAgreeName), Model.NotifyOnAgree.ToJSBoolean(), new { id = Model.NotifyOnAgreeHiddenControlID }));

        #line default
        #line hidden
WriteLiteral("\n");

        #line 36 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByNotAgreeName), Model.NotifyOnNotAgree.ToJSBoolean(), new { id = Model.NotifyOnNotAgreeHiddenControlID }));

        #line default
        #line hidden
WriteLiteral("\n");

        #line 37 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.DoNotCloseRouteByResultApprovalName), Model.DoNotCloseRouteByResultApproval.ToJSBoolean(), new { id = Model.DoNotCloseRouteByResultHiddenID }));

        #line default
        #line hidden
WriteLiteral("\n");

        #line 38 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName), Model.AttributesForbiddenForModification, new { id = Model.LockHiddenID }));

        #line default
        #line hidden
WriteLiteral("\n\n<div>\n\t<div class=\"RoutePointCard-table\">\n\t\t<div class=\"RoutePointCard-row\">\r\n\t" +
"\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t<div class=\"RoutePointCa" +
"rd-cell-label\">\n\t\t\t\t\t<div class=\"RoutePointCard-cell-label2\">");

        #line 43 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                        Write(Model.AuthorText);

        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        #line 45 "..\..\..\Views\RoutePoint\_Show.cshtml"
                        SimpleControlHelper.SimpleControl(Html, Model.AuthorFieldSettings);

        #line default
        #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"" +
">\n\t\t\t\t<div class=\"RoutePointCard-cell-label\">\n\t\t\t\t\t<div class=\"RoutePointCard-cell" +
"-label2\">");

        #line 49 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                        Write(Model.ExecutorText);

        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        #line 51 "..\..\..\Views\RoutePoint\_Show.cshtml"
                    SimpleControlHelper.SimpleControl(Html, Model.ExecutorFieldSettings);

        #line default
        #line hidden
WriteLiteral("\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"documentCard-row\">\n\t\t\t<div " +
"class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t<div class=\"RoutePointCard-cell-la" +
"bel\">\n\t\t\t\t\t<div class=\"RoutePointCard-cell-label2\">");

        #line 55 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                        Write(Model.DeadlineText);

        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        #line 57 "..\..\..\Views\RoutePoint\_Show.cshtml"
                    SimpleControlHelper.SimpleControl(Html, estimatedFinishDateFieldSettings);

        #line default
        #line hidden
WriteLiteral("\t\t\t\t\t<img id=\"");

        #line 58 "..\..\..\Views\RoutePoint\_Show.cshtml"
Write(estimatedFinishDateErrorImageID);

        #line default
        #line hidden
WriteLiteral("\" \n\t\t\t\t\t\t src=\"");
Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.NotDelivered.png"));
WriteLiteral("\"\n\t\t\t\t\t\t alt=\"");

        #line 59 "..\..\..\Views\RoutePoint\_Show.cshtml"
            Write(Resource.FieldTermCannotBeLessThanNow);

        #line default
        #line hidden
WriteLiteral("\"\n\t\t\t\t\t\t title=\"");

        #line 60 "..\..\..\Views\RoutePoint\_Show.cshtml"
             Write(Resource.FieldTermCannotBeLessThanNow);

        #line default
        #line hidden
WriteLiteral("\"\n\t\t\t\t\t\t class=\"EstimatedFinishDateErrorImage\"\n\t\t\t\t\t\t style=\"display: none;\"/>" +
"\n\t\t\t\t</div>\n\t\t\t</div>\n");

        #line 63 "..\..\..\Views\RoutePoint\_Show.cshtml"
             if(Model.TaskTypeFieldSettings != null){
        
        #line default
        #line hidden
WriteLiteral("\t\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t\t<div class=\"" +
"RoutePointCard-cell-label\">\n\t\t\t\t\t\t<div class=\"RoutePointCard-cell-label2\">");

        
        #line 66 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                            Write(Model.TypeText);

        
        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t\t</div>\n\t\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        
        #line 68 "..\..\..\Views\RoutePoint\_Show.cshtml"
                        SimpleControlHelper.SimpleControl(Html, Model.TaskTypeFieldSettings);
        
        
        #line default
        #line hidden
WriteLiteral("\t\t\t\t\t</div>\n\t\t\t\t</div>\r\n");

        
        #line 71 "..\..\..\Views\RoutePoint\_Show.cshtml"
                    }
                    else
                    {
        
        #line default
        #line hidden
WriteLiteral("\t\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t\t<div class=\"Ro" +
"utePointCard-cell-label2\"></div>\n\t\t\t\t\t<div class=\"RoutePointCard-cell-edit\"></div>\n" +
"\t\t\t\t</div>\r\n");

        
        #line 76 "..\..\..\Views\RoutePoint\_Show.cshtml"
        		     }
        
        #line default
        #line hidden
WriteLiteral("\t\t</div>\n\t</div>\n\t\n\t<div class=\"RoutePointCard-table\">\n\t\t<div class=\"RoutePointC" +
"ard-row\">\n\t\t\t<div class=\"RoutePointCard-cell\">\n");

        
        #line 81 "..\..\..\Views\RoutePoint\_Show.cshtml"
    			SimpleControlHelper.SimpleControl(Html, Model.ContentFieldSettings);
        
        
        #line default
        #line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"RoutePointCard-row\">\n\t\t\t<div class=\"RoutePointCa" +
"rd-cell\">\n");

        
        #line 86 "..\..\..\Views\RoutePoint\_Show.cshtml"
                if(Model.IsExecutionExecutorContentVisible)
                {
                    SimpleControlHelper.SimpleControl(Html, reportFieldSettings);
                }

        
        #line default
        #line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t</div>\n\t\n");

        
        #line 92 "..\..\..\Views\RoutePoint\_Show.cshtml"
	if(!Model.Model.IsNew) {
        
        #line default
        #line hidden
WriteLiteral("\t\t<div class=\"RoutePointCard-table\">\n\t\t\t<div class=\"RoutePointCard-row\">\n\t\t\t\t<d" +
"iv class=\"col-xs-12 col-sm-6 RoutePointInnerCell\">\n\t\t\t\t\t<div class=\"RoutePointCard-ce" +
"ll-label3\">");

        
        #line 95 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                        Write(Model.ReportDateText);

        
        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        
        #line 97 "..\..\..\Views\RoutePoint\_Show.cshtml"
                        SimpleControlHelper.SimpleControl(Html, Model.ReportDateFieldSettings);
        
        
        #line default
        #line hidden
WriteLiteral("\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t\t<div class=\"col-xs-12 col-sm-6 RoutePointInnerCell" +
"\">\n\t\t\t\t\t<div class=\"RoutePointCard-cell-label3\">");

        
        #line 100 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                                        Write(Model.ExaminationDateText);

        
        #line default
        #line hidden
WriteLiteral("</div>\n\t\t\t\t\t<div class=\"RoutePointCard-cell-edit\">\n");

        
        #line 102 "..\..\..\Views\RoutePoint\_Show.cshtml"
                        SimpleControlHelper.SimpleControl(Html, Model.ExaminationDateFieldSettings);
        
        
        #line default
        #line hidden
WriteLiteral("\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n");

        
        #line 107 "..\..\..\Views\RoutePoint\_Show.cshtml"
	}
        
        #line default
        #line hidden
WriteLiteral("</div>\n\n<script type=\"text/javascript\">\r\n\r\n\t$.objectFormValueRequiredManager({\r\n" +
"\t\tControlsIDs : [\r\n\t\t\t\"");

        
        #line 114 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.ExecutorFieldSettings.EditorControlID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\"");

        
        #line 115 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.ContentFieldSettings.EditorControlID);

        
        #line default
        #line hidden
WriteLiteral("\"\r\n\t\t]\r\n\t});\r\n\r\n\t$(function () {\r\n\r\n");

        
        #line 120 "..\..\..\Views\RoutePoint\_Show.cshtml"
		     if(!Model.IsNotificationsEnabled) 
		     	Write(Html.Raw("var $notificationButton = $('#" + Model.NeedNotifyOnClosePointControlID + "'); $notificationButton.attr('disabled', 'disabled'); $notificationButton.next().attr('disabled', 'disabled');"));

        
        #line default
        #line hidden
WriteLiteral("\r\n\t\t$(\'#");

        
        #line 122 "..\..\..\Views\RoutePoint\_Show.cshtml"
        Write(buttonAttachmentsId);

        
        #line default
        #line hidden
WriteLiteral("\').hide();\r\n\r\n");

        
        #line 124 "..\..\..\Views\RoutePoint\_Show.cshtml"
		     if(!Model.IsEditControlEnabled) 
		     	Write(Html.Raw("$('#" + saveButtonId + "').hide();"));
		
		     if(!Model.IsEditControlEnabled) 
		     	Write(Html.Raw("setAttchmentReadOnlyState('', '" + Model.Model.ObjectOID + "', true);"));

        
        #line default
        #line hidden
WriteLiteral("\r\n");

        
        #line 129 "..\..\..\Views\RoutePoint\_Show.cshtml"
		     if(!Model.IsButtonsVisible) 
		     	Write(Html.Raw("$('#" + saveButtonId + "').parent().hide();"));

        
        #line default
        #line hidden
WriteLiteral("\r\n\t\t$(\'#");

        
        #line 131 "..\..\..\Views\RoutePoint\_Show.cshtml"
        Write(Model.Model.ObjectOID);

        
        #line default
        #line hidden
WriteLiteral("\'");

        
        #line 131 "..\..\..\Views\RoutePoint\_Show.cshtml"
                                        Write(" + ");

        
        #line default
        #line hidden
WriteLiteral("\'-navigationMenu\').hide();\r\n\r\n\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

        
        #line 134 "..\..\..\Views\RoutePoint\_Show.cshtml"
                      Write(agreeButtonID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

        
        #line 135 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsAgreeButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

        
        #line 137 "..\..\..\Views\RoutePoint\_Show.cshtml"
                            Write(Model.AgreeButtonCustomText);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tCustomImageUrl : \"");

        
        #line 139 "..\..\..\Views\RoutePoint\_Show.cshtml"
                            Write(agreeButtonCustomImageUrl);

        
        #line default
        #line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

        
        #line 142 "..\..\..\Views\RoutePoint\_Show.cshtml"
                      Write(notAgreeButtonID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

        
        #line 143 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsNotAgreeButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

        
        #line 145 "..\..\..\Views\RoutePoint\_Show.cshtml"
                      Write(closePointButtonID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

        
        #line 146 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsCloseButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

        
        #line 148 "..\..\..\Views\RoutePoint\_Show.cshtml"
                            Write(Model.CloseButtonCustomText);

        
        #line default
        #line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

        
        #line 151 "..\..\..\Views\RoutePoint\_Show.cshtml"
                      Write(updateExecutionButtonID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

        
        #line 152 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsRevisionButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

        
        #line 154 "..\..\..\Views\RoutePoint\_Show.cshtml"
                      Write(acceptToExecutionButtonID);

        
        #line default
        #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

        
        #line 155 "..\..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsAcceptToExecutionButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral("\r\n\t\t\t}\r\n\t\t]);\r\n\r\n\t\t$.routeNotifyManager({\r\n\t\t\tNotifyOnCloseButtonDivID: \'");

        
        #line 160 "..\..\..\Views\RoutePoint\_Show.cshtml"
								Write(Model.NotifyButtonParentDivID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonID: \'");

        
        #line 161 "..\..\..\Views\RoutePoint\_Show.cshtml"
							Write(Model.NeedNotifyOnClosePointControlID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonIDAgree: \'");

        
        #line 162 "..\..\..\Views\RoutePoint\_Show.cshtml"
								 Write(Model.NotifyOnAgreeControlID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonIDNotAgree: \'");

        
        #line 163 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Model.NotifyOnNotAgreeControlID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnAgreeHiddenControlID: \'");

        
        #line 164 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Model.NotifyOnAgreeHiddenControlID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnNotAgreeHiddenControlID: \'");

        
        #line 165 "..\..\..\Views\RoutePoint\_Show.cshtml"
										Write(Model.NotifyOnNotAgreeHiddenControlID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tGreenClockImageUrl:\'");

        
        #line 166 "..\..\..\Views\RoutePoint\_Show.cshtml"
										 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.alarmclock_green.png"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tRedClockImageUrl: \'");

        
        #line 167 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.alarmclock_red.png"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnAnyResultMessage: \'");

        
        #line 169 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Resource.NotifyOnAnyResult);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnPositiveResultMessage: \'");

        
        #line 170 "..\..\..\Views\RoutePoint\_Show.cshtml"
										Write(Resource.NotifyOnPositiveResult);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnNegativeResultMessage: \'");

        
        #line 171 "..\..\..\Views\RoutePoint\_Show.cshtml"
										Write(Resource.NotifyOnNegativeResult);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tDoNotNotifyMessage:  \'");

        
        #line 172 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Resource.DoNotNotify);

        
        #line default
        #line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t\t$.doNotCloseRouteByResultButtonSubscriber({\r\n\t\t\tDoNotCloseRouteByResu" +
"ltButtonID : \'");

        
        #line 175 "..\..\..\Views\RoutePoint\_Show.cshtml"
													Write(Model.DoNotCloseRouteByResultButtonID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tDoNotCloseRouteByResultHiddenID : \'");

        
        #line 176 "..\..\..\Views\RoutePoint\_Show.cshtml"
													Write(Model.DoNotCloseRouteByResultHiddenID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tButtonVisible : ");

        
        #line 177 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Model.IsDoNotCloseRouteByResultButtonVisible.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(",\r\n\t\t\tButtonEnabled : ");

        
        #line 178 "..\..\..\Views\RoutePoint\_Show.cshtml"
									Write(Model.IsNotificationsEnabled.ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(",\r\n\t\t\tRouteCloseByResultApprovalDesciption : htmlDecode(\'");

        
        #line 180 "..\..\..\Views\RoutePoint\_Show.cshtml"
															 Write(Resource.RouteCloseByResultApprovalDesciption);

        
        #line default
        #line hidden
WriteLiteral("\'),\r\n\t\t\tRouteNotCloseDescription : htmlDecode(\'");

        
        #line 181 "..\..\..\Views\RoutePoint\_Show.cshtml"
													 Write(Resource.RouteNotCloseDescription);

        
        #line default
        #line hidden
WriteLiteral("\'),\r\n\t\t\tImageRouteCloseByResultApprovalUrl: \'");

        
        #line 182 "..\..\..\Views\RoutePoint\_Show.cshtml"
													  Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.stop_16x16.png"));

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tImageRouteNotCloseUrl : \'");

        
        #line 183 "..\..\..\Views\RoutePoint\_Show.cshtml"
										Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.user1_into_16x16.png"));

        
        #line default
        #line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t\t$.routePointLock({\r\n\t\t\tDialogTitle :RoutesLocalizationText.Rout" +
"ePointLockSettingsDialogTitle,\r\n\t\t\tLockButtonID: \'");

        
        #line 187 "..\..\..\Views\RoutePoint\_Show.cshtml"
							Write(Model.LockButtonID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tLockHiddenID: \'");

        
        #line 188 "..\..\..\Views\RoutePoint\_Show.cshtml"
						Write(Model.LockHiddenID);

        
        #line default
        #line hidden
WriteLiteral("\',\r\n\t\t\tButtonVisible : true,\r\n\t\t\tReadOnly : !");

        
        #line 190 "..\..\..\Views\RoutePoint\_Show.cshtml"
								Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(session).ToJSBoolean());

        
        #line default
        #line hidden
WriteLiteral(",\r\n\t\t\tData: [\r\n\t\t\t\t{ name:\'");

        
        #line 192 "..\..\..\Views\RoutePoint\_Show.cshtml"
					   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.DeletingRoutePoint);

        
        #line default
        #line hidden
WriteLiteral("\', displayName:\'");

        
        #line 192 "..\..\..\Views\RoutePoint\_Show.cshtml"
																					 Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.DeletingRoutePoint));

        
        #line default
        #line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

        
        #line 193 "..\..\..\Views\RoutePoint\_Show.cshtml"
					   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeExecutor);

        
        #line default
        #line hidden
WriteLiteral("\', displayName:\'");

        
        #line 193 "..\..\..\Views\RoutePoint\_Show.cshtml"
																				 Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeExecutor));

        
        #line default
        #line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

        
        #line 194 "..\..\..\Views\RoutePoint\_Show.cshtml"
					   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeContent);

        
        #line default
        #line hidden
WriteLiteral("\', displayName:\'");

        
        #line 194 "..\..\..\Views\RoutePoint\_Show.cshtml"
																				 Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeContent));

        
        #line default
        #line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

        
        #line 195 "..\..\..\Views\RoutePoint\_Show.cshtml"
					   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.CancelingTask);

        
        #line default
        #line hidden
WriteLiteral("\', displayName:\'");

        
        #line 195 "..\..\..\Views\RoutePoint\_Show.cshtml"
																				 Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.CancelingTask));

        
        #line default
        #line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

        
        #line 196 "..\..\..\Views\RoutePoint\_Show.cshtml"
					   Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeTerm);

        
        #line default
        #line hidden
WriteLiteral("\', displayName:\'");

        
        #line 196 "..\..\..\Views\RoutePoint\_Show.cshtml"
																				 Write(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RoutePointProtectorHelper.GetSettingsDisaplayName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector.RouteProtectorVariables.ChangeTerm));

        
        #line default
        #line hidden
WriteLiteral("\' }\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t\t$(\'#");

        
        #line 200 "..\..\..\Views\RoutePoint\_Show.cshtml"
  Write(estimatedFinishDateFieldSettings.EditorControlID);

        
        #line default
        #line hidden
WriteLiteral("\').change(function (){\r\n\r\n\t\t\tvar estimatedFinishDate = $(\'#");

        
        #line 202 "..\..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateFieldSettings.EditorControlID);

        
        #line default
        #line hidden
WriteLiteral("\').datetimepicker(\'getDate\');\r\n\t\t\tif(!estimatedFinishDate || estimatedFinishDate.getTime() > Date.now())\r\n\t\t\t\t$(\'#");

        
        #line 203 "..\..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateErrorImageID);

        
        #line default
        #line hidden
WriteLiteral("\').hide();\r\n\t\t\telse\r\n\t\t\t\t$(\'#");

        
        #line 205 "..\..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateErrorImageID);

        
        #line default
        #line hidden
WriteLiteral("\').show();\r\n\t\t});\r\n\t});\r\n\r\n</script>");

        }
    }
}
