namespace ASP
{
#line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 2 "..\..\Views\RoutePoint\_Show.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;

#line default
#line hidden
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    using JalmeZo.Web.Routes;
    using JalmeZo.Web.Routes.Models.Route;
    using JalmeZo.Web.Routes.Models.RoutePoint;
    using JalmeZo.Web.Routes.Models;
    using JalmeZo.Web.Routes.Views.RoutePoint;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.SimpleControls.Model;
    
    #line 12 "..\..\Views\RoutePoint\_Show.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/RoutePoint/_Show.cshtml")]
    public class _Views_RoutePoint__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Routes.Models.RoutePoint.BaseRoutePoint>
    {
        public _Views_RoutePoint__Show_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 5 "..\..\Views\RoutePoint\_Show.cshtml"
  
    if (Model.NeedReloadRoutesGrid || !Model.CanAccessToPoint)
    {
        Html.RenderPartial("~/Views/RoutePoint/_RoutePointAlternative.cshtml", Model);
        return;
    }

    var jalmeZoSessionObject = ViewBag.JalmeZoSession as IJalmeZoSession;
    var reportFieldSetting = Model.ExecutorReportFieldSettings;
    var prefix = Model.Model.Prefix;
    var saveSettingsButtonId = Model.Model.Prefix + "button-save";
    var attachmentsTableTableId = Model.Model.ObjectOID + "-button-attachments";
    var agreeButtonID = prefix + "-agreeButton";
    var notAgreebuttonId = prefix + "-notAgreeButton";
    var closeButtonId = prefix + "-closePointButton";
    var doneButtonId = prefix + "-updateExecutionButton";
    var hiddenReportControlId = prefix + "-reportTextHiddenID";
    var acceptToExecutionButtonId = prefix + "-acceptToExecutionButtonID";
    string imagePath = string.Empty;
    if (!String.IsNullOrWhiteSpace(Model.AgreeButtonCustomImage))
    {
        imagePath = @Url.Content(@"~/Content/Temp/JalmeZo.Web.Routes.Content.Images.") + Model.AgreeButtonCustomImage;
    }

    var estimatedFinishDateFieldSettings = Model.EstimatedFinishDateFieldSettings;
    var estimatedFinishDateErrorImageID = prefix + "estimatedFinishDateErrorImageID";
    var termInDaysFieldSettings = Model.TermInDaysFieldSettings;
    
    
    #line default
    #line hidden
WriteLiteral("\n\n");

            
            #line 31 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(hiddenReportControlId + "-name", reportFieldSetting.EditorControlID, new{ id = hiddenReportControlId }));

#line default
#line hidden
WriteLiteral("\n\n");

            
            #line 32 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByAgreeName), Model.NotifyOnAgree.ToJSBoolean(), new { id = Model.NotifyOnAgreeHiddenControlID }));

#line default
#line hidden
WriteLiteral("\n");

            
            #line 33 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyOnCloseByNotAgreeName), Model.NotifyOnNotAgree.ToJSBoolean(), new { id = Model.NotifyOnNotAgreeHiddenControlID }));

#line default
#line hidden
WriteLiteral("\n");

            
            #line 34 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.NeedNotifyStateSaveName), "false", new { id = Model.NeedNotifyStateSaveNameHiddenControlID }));

#line default
#line hidden
WriteLiteral("\n");

            
            #line 35 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.DoNotCloseRouteByResultApprovalName), Model.DoNotCloseRouteByResultApproval.ToJSBoolean(), new { id = Model.DoNotCloseRouteByResultHiddenID }));

#line default
#line hidden
WriteLiteral("\n");

            
            #line 36 "..\..\Views\RoutePoint\_Show.cshtml"
Write(@Html.Hidden(string.Format("PartialProperties[{0}][{1}]", BaseRoutePoint.FormUniqueName, RouteControlPartialFormInfo.AttributesForbiddenForModificationName), Model.AttributesForbiddenForModification, new { id = Model.LockHiddenID }));

#line default
#line hidden
WriteLiteral("\n\n<div>\n\t<div");

WriteLiteral(" class=\"RoutePointCard-table\"");

WriteLiteral(">\n\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 41 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                         Write(Model.AuthorText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 43 "..\..\Views\RoutePoint\_Show.cshtml"
                    
                    
            
            #line default
            #line hidden
            
            #line 44 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, Model.AuthorFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 47 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                         Write(Model.ExecutorText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 49 "..\..\Views\RoutePoint\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, Model.ExecutorFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t\t<div");

WriteLiteral(" class=\"documentCard-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 54 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                         Write(Model.DeadlineText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 56 "..\..\Views\RoutePoint\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 57 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, estimatedFinishDateFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t\t<img");

WriteAttribute("id", Tuple.Create(" id=\"", 4425)
, Tuple.Create("\"", 4462)
            
            #line 58 "..\..\Views\RoutePoint\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 4430), Tuple.Create<System.Object, System.Int32>(estimatedFinishDateErrorImageID
            
            #line default
            #line hidden
, 4430), false)
);

WriteLiteral(" \n\t\t\t\t\t\t src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.NotDelivered.png"));

WriteLiteral("\"");

WriteAttribute("alt", Tuple.Create("\n\t\t\t\t\t\t alt=\"", 4542)
, Tuple.Create("\"", 4629)
            
            #line 59 "..\..\Views\RoutePoint\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 4555), Tuple.Create<System.Object, System.Int32>(Resource.FieldTermCannotBeLessThanNow
            
            #line default
            #line hidden
, 4555), false)
);

WriteAttribute("title", Tuple.Create("\n\t\t\t\t\t\t title=\"", 4630)
, Tuple.Create("\"", 4719)
            
            #line 60 "..\..\Views\RoutePoint\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 4645), Tuple.Create<System.Object, System.Int32>(Resource.FieldTermCannotBeLessThanNow
            
            #line default
            #line hidden
, 4645), false)
);

WriteLiteral("\n\t\t\t\t\t\t class=\"EstimatedFinishDateErrorImage\"");

WriteLiteral("\n\t\t\t\t\t\t style=\"display: none;\"");

WriteLiteral("/>\n\t\t\t\t</div>\n\t\t\t</div>\n");

            
            #line 63 "..\..\Views\RoutePoint\_Show.cshtml"
    
    if (Model.TaskTypeFieldSettings != null)
    {
        
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 67 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                        Write(Model.TypeText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t\t</div>\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 69 "..\..\Views\RoutePoint\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, @Model.TaskTypeFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t\t</div>\n\t\t\t\t</div>\r\n");

            
            #line 72 "..\..\Views\RoutePoint\_Show.cshtml"
    }
    else
    {
        
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral("></div>\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral("></div>\n\t\t\t\t</div>\r\n");

            
            #line 76 "..\..\Views\RoutePoint\_Show.cshtml"
    }

#line default
#line hidden
WriteLiteral("\t\t</div>\n\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 79 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                         Write(Model.TermInDaysText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 81 "..\..\Views\RoutePoint\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 82 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, termInDaysFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\n\t\t\t\t\t");

WriteLiteral("\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 5916)
, Tuple.Create("\"", 6008)
            
            #line 86 "..\..\Views\RoutePoint\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 5922), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.information_16x16.png")
            
            #line default
            #line hidden
, 5922), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 6009)
, Tuple.Create("\"", 6045)
            
            #line 86 "..\..\Views\RoutePoint\_Show.cshtml"
, Tuple.Create(Tuple.Create("", 6017), Tuple.Create<System.Object, System.Int32>(Model.TermInDaysDescription
            
            #line default
            #line hidden
, 6017), false)
);

WriteLiteral(" style=\"margin-top: 5px;\"");

WriteLiteral("/>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n\t</div>\n\t\n\t<div");

WriteLiteral(" class=\"RoutePointCard-table\"");

WriteLiteral(">\n\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-12 RoutePointInnerCell\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 91 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                         Write(Model.TaskText);

#line default
#line hidden
WriteLiteral("</div>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\r\n");

            
            #line 93 "..\..\Views\RoutePoint\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 94 "..\..\Views\RoutePoint\_Show.cshtml"
               SimpleControlHelper.SimpleControl(Html, Model.ContentFieldSettings);

#line default
#line hidden
WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n");

            
            #line 97 "..\..\Views\RoutePoint\_Show.cshtml"
        if (Model.IsExecutionExecutorContentVisible)
        {
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-12 RoutePointInnerCell\"");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label\"");

WriteLiteral(">\r\n\t\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label2\"");

WriteLiteral(">");

            
            #line 100 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                             Write(Model.ReportText);

#line default
#line hidden
WriteLiteral("</div>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\r\n");

            
            #line 102 "..\..\Views\RoutePoint\_Show.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 103 "..\..\Views\RoutePoint\_Show.cshtml"
                   SimpleControlHelper.SimpleControl(Html, reportFieldSetting);

#line default
#line hidden
WriteLiteral("\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\n");

            
            #line 106 "..\..\Views\RoutePoint\_Show.cshtml"
        }
        
            
            #line default
            #line hidden
WriteLiteral("\t</div>\n\t\n");

            
            #line 108 "..\..\Views\RoutePoint\_Show.cshtml"
    if (!Model.Model.IsNew)
    {
        
            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"RoutePointCard-table\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-row\"");

WriteLiteral(">\n\t\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label3\"");

WriteLiteral(">");

            
            #line 111 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                          Write(Model.ReportDateText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 113 "..\..\Views\RoutePoint\_Show.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 114 "..\..\Views\RoutePoint\_Show.cshtml"
                   SimpleControlHelper.SimpleControl(Html, Model.ReportDateFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t\t<div");

WriteLiteral(" class=\"col-xs-12 col-sm-6 RoutePointInnerCell\"");

WriteLiteral(">\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-label3\"");

WriteLiteral(">");

            
            #line 117 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                          Write(Model.ExaminationDateText);

#line default
#line hidden
WriteLiteral("</div>\n\t\t\t\t\t<div");

WriteLiteral(" class=\"RoutePointCard-cell-edit\"");

WriteLiteral(">\n");

            
            #line 119 "..\..\Views\RoutePoint\_Show.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 120 "..\..\Views\RoutePoint\_Show.cshtml"
                   SimpleControlHelper.SimpleControl(Html, Model.ExaminationDateFieldSettings);

#line default
#line hidden
WriteLiteral("\n\t\t\t\t\t</div>\n\t\t\t\t</div>\n\t\t\t</div>\n\t\t</div>\n");

            
            #line 124 "..\..\Views\RoutePoint\_Show.cshtml"
    }
    

#line default
#line hidden
WriteLiteral("</div>\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$.objectFormValueRequiredManager({\r\n\t\tControlsIDs : [\r\n\t\t\t\"");

            
            #line 129 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Model.ExecutorFieldSettings.EditorControlID);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\"");

            
            #line 130 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Model.ContentFieldSettings.EditorControlID);

#line default
#line hidden
WriteLiteral("\"\r\n\t\t]\r\n\t});\r\n\r\n\t$(function () {\r\n\r\n");

            
            #line 135 "..\..\Views\RoutePoint\_Show.cshtml"
    
    if (!Model.IsNotificationsEnabled) {
      
            
            #line default
            #line hidden
            
            #line 136 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Raw("var $notificationButton = $('#" + Model.NeedNotifyOnClosePointControlID + "'); $notificationButton.prop('disabled', true); $notificationButton.next().prop('disabled', true);"));

#line default
#line hidden
            
            #line 137 "..\..\Views\RoutePoint\_Show.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n\t\t$('#");

            
            #line 138 "..\..\Views\RoutePoint\_Show.cshtml"
       Write(attachmentsTableTableId);

#line default
#line hidden
WriteLiteral("').hide();\r\n\r\n");

            
            #line 140 "..\..\Views\RoutePoint\_Show.cshtml"
    
    if(!Model.IsEditControlEnabled)
    {        
      
            
            #line default
            #line hidden
            
            #line 141 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Raw("$('#" + saveSettingsButtonId + "').hide();"));

#line default
#line hidden
            
            #line 142 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Raw("setAttchmentReadOnlyState('', '" + Model.Model.ObjectOID + "', true);"));

#line default
#line hidden
            
            #line 143 "..\..\Views\RoutePoint\_Show.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n");

            
            #line 145 "..\..\Views\RoutePoint\_Show.cshtml"
    
    if (!Model.IsButtonsVisible)
    {
      
            
            #line default
            #line hidden
            
            #line 146 "..\..\Views\RoutePoint\_Show.cshtml"
Write(Html.Raw("$('#" + saveSettingsButtonId + "').parent().hide();"));

#line default
#line hidden
            
            #line 147 "..\..\Views\RoutePoint\_Show.cshtml"
    }

#line default
#line hidden
WriteLiteral("\r\n\t\t$('#");

            
            #line 148 "..\..\Views\RoutePoint\_Show.cshtml"
       Write(Model.Model.ObjectOID);

#line default
#line hidden
WriteLiteral("\' + \'-navigationMenu\').hide();\r\n\r\n\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 151 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(agreeButtonID);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 152 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsAgreeButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

            
            #line 153 "..\..\Views\RoutePoint\_Show.cshtml"
                         Write(Model.AgreeButtonCustomText);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tCustomImageUrl : \"");

            
            #line 154 "..\..\Views\RoutePoint\_Show.cshtml"
                             Write(imagePath);

#line default
#line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 157 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(notAgreebuttonId);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 158 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsNotAgreeButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 161 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(closeButtonId);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 162 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsCloseButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

            
            #line 163 "..\..\Views\RoutePoint\_Show.cshtml"
                         Write(Model.CloseButtonCustomText);

#line default
#line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 166 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(doneButtonId);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 167 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsRevisionButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 170 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(acceptToExecutionButtonId);

#line default
#line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 171 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsAcceptToExecutionButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral("\r\n\t\t\t}\r\n\t\t]);\r\n\r\n\t\t$.routeNotifyManager({\r\n\t\t\tNotifyOnCloseButtonDivID: \'");

            
            #line 175 "..\..\Views\RoutePoint\_Show.cshtml"
                                  Write(Model.NotifyButtonParentDivID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonID: \'");

            
            #line 176 "..\..\Views\RoutePoint\_Show.cshtml"
                               Write(Model.NeedNotifyOnClosePointControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonIDAgree: \'");

            
            #line 177 "..\..\Views\RoutePoint\_Show.cshtml"
                                    Write(Model.NotifyOnAgreeControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnCloseButtonIDNotAgree: \'");

            
            #line 178 "..\..\Views\RoutePoint\_Show.cshtml"
                                       Write(Model.NotifyOnNotAgreeControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnAgreeHiddenControlID: \'");

            
            #line 179 "..\..\Views\RoutePoint\_Show.cshtml"
                                     Write(Model.NotifyOnAgreeHiddenControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnNotAgreeHiddenControlID: \'");

            
            #line 180 "..\..\Views\RoutePoint\_Show.cshtml"
                                        Write(Model.NotifyOnNotAgreeHiddenControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNeedNotifyStateSaveNameHiddenControlID: \'");

            
            #line 181 "..\..\Views\RoutePoint\_Show.cshtml"
                                              Write(Model.NeedNotifyStateSaveNameHiddenControlID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tGreenClockImageUrl:\'");

            
            #line 182 "..\..\Views\RoutePoint\_Show.cshtml"
                             Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.alarmclock_green.png"));

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tRedClockImageUrl: \'");

            
            #line 183 "..\..\Views\RoutePoint\_Show.cshtml"
                            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.alarmclock_red.png"));

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnAnyResultMessage: \'");

            
            #line 184 "..\..\Views\RoutePoint\_Show.cshtml"
                                  Write(Resource.NotifyOnAnyResult);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnPositiveResultMessage: \'");

            
            #line 185 "..\..\Views\RoutePoint\_Show.cshtml"
                                      Write(Resource.NotifyOnPositiveResult);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tNotifyOnNegativeResultMessage: \'");

            
            #line 186 "..\..\Views\RoutePoint\_Show.cshtml"
                                      Write(Resource.NotifyOnNegativeResult);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tDoNotNotifyMessage:  \'");

            
            #line 187 "..\..\Views\RoutePoint\_Show.cshtml"
                              Write(Resource.DoNotNotify);

#line default
#line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t\t$.doNotCloseRouteByResultButtonSubscriber({\r\n\t\t\tDoNotCloseRouteByResultButtonID : \'");

            
            #line 191 "..\..\Views\RoutePoint\_Show.cshtml"
                                              Write(Model.DoNotCloseRouteByResultButtonID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tDoNotCloseRouteByResultHiddenID : \'");

            
            #line 192 "..\..\Views\RoutePoint\_Show.cshtml"
                                            Write(Model.DoNotCloseRouteByResultHiddenID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tButtonVisible : ");

            
            #line 193 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsDoNotCloseRouteByResultButtonVisible.ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\tButtonEnabled : ");

            
            #line 194 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(Model.IsNotificationsEnabled.ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\tRouteCloseByResultApprovalDesciption : htmlDecode(\'");

            
            #line 195 "..\..\Views\RoutePoint\_Show.cshtml"
                                             Write(Resource.RouteCloseByResultApprovalDesciption);

#line default
#line hidden
WriteLiteral("\'),\r\n\t\t\tRouteNotCloseDescription : htmlDecode(\'");

            
            #line 196 "..\..\Views\RoutePoint\_Show.cshtml"
                                        Write(Resource.RouteNotCloseDescription);

#line default
#line hidden
WriteLiteral("\'),\r\n\t\t\tImageRouteCloseByResultApprovalUrl: \'");

            
            #line 197 "..\..\Views\RoutePoint\_Show.cshtml"
                                        Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.stop_16x16.png"));

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tImageRouteNotCloseUrl : \'");

            
            #line 198 "..\..\Views\RoutePoint\_Show.cshtml"
                                Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.user1_into_16x16.png"));

#line default
#line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t\t$.routePointLock({\r\n\t\t\tDialogTitle :RoutesLocalizationText.RoutePointLockSetting" +
"sDialogTitle,\r\n\t\t\tLockButtonID: \'");

            
            #line 202 "..\..\Views\RoutePoint\_Show.cshtml"
                       Write(Model.LockButtonID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tLockHiddenID: \'");

            
            #line 203 "..\..\Views\RoutePoint\_Show.cshtml"
                      Write(Model.LockHiddenID);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\tButtonVisible : ");

            
            #line 204 "..\..\Views\RoutePoint\_Show.cshtml"
                     Write(RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(jalmeZoSessionObject).ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\tReadOnly : !");

            
            #line 205 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RoutePointProtectorHelper.CanCurrentUserModifySecurityRouteSettings(jalmeZoSessionObject).ToJSBoolean());

#line default
#line hidden
WriteLiteral(",\r\n\t\t\tData: [\r\n\t\t\t\t{ name:\'");

            
            #line 207 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RouteProtectorVariables.DeletingRoutePoint);

#line default
#line hidden
WriteLiteral("\', displayName:\'");

            
            #line 207 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                                              Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.DeletingRoutePoint));

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

            
            #line 208 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RouteProtectorVariables.ChangeExecutor);

#line default
#line hidden
WriteLiteral("\', displayName:\'");

            
            #line 208 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                                           Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.ChangeExecutor));

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

            
            #line 209 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RouteProtectorVariables.ChangeContent);

#line default
#line hidden
WriteLiteral("\', displayName:\'");

            
            #line 209 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                                            Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.ChangeContent));

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

            
            #line 210 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RouteProtectorVariables.CancelingTask);

#line default
#line hidden
WriteLiteral("\', displayName:\'");

            
            #line 210 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                                           Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.CancelingTask));

#line default
#line hidden
WriteLiteral("\' },\r\n\t\t\t\t{ name:\'");

            
            #line 211 "..\..\Views\RoutePoint\_Show.cshtml"
                   Write(RouteProtectorVariables.ChangeTerm);

#line default
#line hidden
WriteLiteral("\', displayName:\'");

            
            #line 211 "..\..\Views\RoutePoint\_Show.cshtml"
                                                                                          Write(RoutePointProtectorHelper.GetSettingsDisaplayName(RouteProtectorVariables.ChangeTerm));

#line default
#line hidden
WriteLiteral("\' }\r\n\t\t\t]\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 215 "..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateFieldSettings.EditorControlID);

#line default
#line hidden
WriteLiteral("\').change(function (){\r\n\r\n\t\t\tvar estimatedFinishDate = $(\'#");

            
            #line 217 "..\..\Views\RoutePoint\_Show.cshtml"
    Write(estimatedFinishDateFieldSettings.EditorControlID);

#line default
#line hidden
WriteLiteral("\').datetimepicker(\'getDate\');\r\n\t\t\tif(!estimatedFinishDate || estimatedFinishDate.getTime() > Date.now())\r\n\t\t\t\t$(\'#");

            
            #line 218 "..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateErrorImageID);

#line default
#line hidden
WriteLiteral("\').hide();\r\n\t\t\telse\r\n\t\t\t\t$(\'#");

            
            #line 220 "..\..\Views\RoutePoint\_Show.cshtml"
      Write(estimatedFinishDateErrorImageID);

#line default
#line hidden
WriteLiteral("\').show();\r\n\t\t});\r\n\t});\r\n\r\n</script>");
        }
    }
}
#pragma warning restore 1591
