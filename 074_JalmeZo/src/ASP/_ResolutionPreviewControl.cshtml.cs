namespace ASP
{
    using JalmeZo.Web;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.Dictionaries;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Models;
    using System;
    using System.Net;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Routes;
    using JalmeZo.Web.Routes.Views.Resolution;
    using JalmeZo.Web.SimpleControls.Model;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionPreviewControl.cshtml")]
    public class _Views_Resolution__ResolutionPreviewControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Resolution__ResolutionPreviewControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"

Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings webClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

using (var resolutionLiteHelper = new JalmeZo.Web.Routes.Models.Resolution.ResolutionLiteHelper(jalmeZoSession, webClientSettings, Model))
{
    resolutionLiteHelper.Initialize();
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
    if (!resolutionLiteHelper.CanSeeForm)
    {
        
        #line default
        #line hidden
        
        #line 9 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
        return;
        
        #line default
        #line hidden
        
        #line 9 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               
    }
    if (!JalmeZo.Web.Routes.Models.Route.WebRouteHelper.IsResolutionPoint(jalmeZoSession, Model.OpeningOID.ToOID()))
    {
        Html.RenderPartial("~/Views/Route/_RoutePreviewControl.cshtml", Model);
        return;
    }
    
    string prefix = Model.Prefix + "-resolution";
    string agreeButtonID = prefix + "-agreeButton";
    string notAgreeButtonID = prefix + "-notAgreeButton";
    string beginEditButtonID = prefix + "button-beginEdit";
    string endEditButtonID = prefix + "button-endEdit";
    
    string agreementExecutorsId = Model.ObjectOID + "-agrements";
    string agreementExecutorsLabelId = agreementExecutorsId + "-label";
    
    var resolutionCardId = "resolutionCard" + HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    
    SimpleControlSettings execytorSettings = resolutionLiteHelper.ExecutorsSettings;
    
    var executorsEditorId = execytorSettings.EditorControlID;

    
    #line default
    #line hidden
WriteLiteral("\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1611), Tuple.Create("\"", 1633)
            
            #line 30 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
, Tuple.Create(Tuple.Create("", 1616), Tuple.Create<System.Object, System.Int32>(resolutionCardId
            
            #line default
            #line hidden
, 1616), false)
);

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\"form-part-title\"");

WriteLiteral(">\r\n\t\t\t\t<img");

WriteLiteral(" src=\"/Content/Temp/JalmeZo.Web.Routes.Content.Images.Resolution_16.png\"");

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 32 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
       Write(Resource.ResolutionTitle);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t\r\n\t\t\t<div");

WriteLiteral(" class=\"toolbar-resolution\"");

WriteLiteral(">\r\n");

            
            #line 36 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
            Html.RenderPartial("~/Views/Resolution/_ResolutionPointPreviewToolBar.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\r\n\t\t\t<div");

WriteLiteral(" class=\"documentCard-row\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2045), Tuple.Create("\"", 2068)
            
            #line 38 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
, Tuple.Create(Tuple.Create("", 2050), Tuple.Create<System.Object, System.Int32>(agreementExecutorsId
            
            #line default
            #line hidden
, 2050), false)
);

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-label\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2112), Tuple.Create("\"", 2134)
            
            #line 39 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
, Tuple.Create(Tuple.Create("", 2117), Tuple.Create<System.Object, System.Int32>(agreementExecutorsLabelId
            
            #line default
            #line hidden
, 2117), false)
);

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 41 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(Resource.Agreed);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"documentCard-cell-edit\"");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteLiteral(" style=\"border:1px solid lightgray;padding:5px 10px;  background-color:#eeeeee;\"");

WriteLiteral(">\r\n");

            
            #line 46 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                    var agreementExecutors = resolutionLiteHelper.AgreementExecutors;
                    var agreementExecutorsPosition = resolutionLiteHelper.AgreementExecutorsPosition;

                    if (agreementExecutors != null && agreementExecutorsPosition != null && agreementExecutors.Length == agreementExecutorsPosition.Length)
                    {
                        for (int i = 0; i < agreementExecutors.Length; i++)
                        {
                            if (i != 0)
                            {
                                
            
            #line default
            #line hidden
WriteLiteral("<span>, </span>");

            
            #line 52 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                            }
                            if (agreementExecutorsPosition[i])
                            {
                                
            
            #line default
            #line hidden
WriteLiteral("<span");

WriteAttribute("title", Tuple.Create(" title=\"", 2828), Tuple.Create("\"", 2887)
, Tuple.Create(Tuple.Create("", 2836), Tuple.Create<System.Object, System.Int32>(Resource.Agree
            
            #line default
            #line hidden
, 2836), false)
);

WriteLiteral(">");

            
            #line 54 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                               Write(agreementExecutors[i]);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 54 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                  
                            }
                            else
                            {
                                
            
            #line default
            #line hidden
WriteLiteral("<span");

WriteAttribute("title", Tuple.Create(" title=\"", 2940), Tuple.Create("\"", 3002)
, Tuple.Create(Tuple.Create("", 2948), Tuple.Create<System.Object, System.Int32>(Resource.NotAgree
            
            #line default
            #line hidden
, 2948), false)
);

WriteLiteral(" style=\"color: red;\"");

WriteLiteral(">");

            
            #line 58 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                  Write(agreementExecutors[i]);

            
            #line default
            #line hidden
WriteLiteral("</span>");

            
            #line 58 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                                                 
                            }
                        }
                    }
                    else
                    {
                        
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t<span>&nbsp;</span>\r\n");

            
            #line 66 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\r\n");

            
            #line 73 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
   DocumentCardRowlHelper.DocumentCardRowControl(Html, resolutionLiteHelper.ResolutionContentSettings, Resource.Resolution);

            
            #line default
            #line hidden
            
            #line 74 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
   DocumentCardRowlHelper.DocumentCardRowControl(Html, execytorSettings,   Resource.Executors);

            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
   DocumentCardRowlHelper.DocumentCardRowControl(Html, resolutionLiteHelper.ExecutionDateSettings, Resource.DateOfExecution);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t</div>\r\n");

WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\t$(function () {\r\n\r\n\t\t\t\t$.objectFormValueRequiredManager({\r\n\t\t\t\t\tControlsIDs: [\r\n\t\t\t\t\t\t\"");

            
            #line 85 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(resolutionLiteHelper.ResolutionContentSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\t\"");

            
            #line 86 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(executorsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\t\"");

            
            #line 87 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(resolutionLiteHelper.ExecutionDateSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t\t\t]\r\n\t\t\t\t});\r\n\r\n\r\n\t\t\t\tsubscribeControlEvent(\r\n\t\t\t\t\t$('#");

            
            #line 92 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("'),\r\n\t\t\t\t\t'beforeAgreeRoutePoint',\r\n\t\t\t\t\tfunction (event) {\r\n\r\n\t\t\t\t\t\tif (!$('#");

            
            #line 96 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                       Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').is(\":visible\"))\r\n\t\t\t\t\t\t\treturn;\r\n\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\tapplayChnages(function () {\r\n\t\t\t\t\t\t\tAgreeRoutePoint('");

            
            #line 102 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                    Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("', \"\", function () {\r\n\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\tsubscribeControlEvent(\r\n\t\t\t\t\t$('#");

            
            #line 109 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(notAgreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("'),\r\n\t\t\t\t\t'beforeNotAgreeRoutePoint',\r\n\t\t\t\t\tfunction (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\tshowCommentNotAgreeDialog(function (comment) {\r\n\r\n\t\t\t\t\t\t\tif (!$('#");

            
            #line 115 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                           Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').is(\":visible\")) {\r\n\t\t\t\t\t\t\t\tNotAgreeRoutePoint('");

            
            #line 116 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                          Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("', comment, function () {\r\n\t\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\tapplayChnages(function () {\r\n\r\n\t\t\t\t\t\t\t\tNotAgreeRoutePoint('");

            
            #line 124 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                          Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("', comment, function () {\r\n\t\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t$('#");

            
            #line 131 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(beginEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t_updateResolutionFieldState(!$('#");

            
            #line 134 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                     Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("').is(\":visible\"));\r\n\r\n\t\t\t\t\t$('#");

            
            #line 136 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(beginEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\t\t\t\t\t$('#");

            
            #line 137 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').show();\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$('#");

            
            #line 140 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t_updateResolutionFieldState(true);\r\n\r\n\t\t\t\t\tapplayChnages(function () {\r\n\t\t\t\t\t\tshowAlertSuccessMessage($('#informationMessage'), RoutesLocalizationText.ResolutionChanged, true);\r\n\t\t\t\t\t}, true);\r\n\t\t\t\t});\r\n\r\n\t\t\t\tfunction showCommentNotAgreeDialog(compliteFunctionCallBack) {\r\n\t\t\t\t\t$.simpleAcceptDialog({\r\n\t\t\t\t\t\tTitle: \"");

            
            #line 152 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                       Write(Resource.Comment);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\r\n\t\t\t\t\t\t\t$wizzardDialog.setPageData('<textarea id=\"comment\" class=\"form-contro" +
"l\" style=\"height:100%;\">");

            
            #line 155 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                                                  Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

            
            #line default
            #line hidden
WriteLiteral("</textarea>');\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\r\n\r\n\t\t\t\t\t\t\tvar comment = $wizzardDialog.dialog.find('#comment').val();\r\n\t\t\t\t\t\t\tif (isEmpty(comment)) {\r\n\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tcompliteFunctionCallBack(comment);\r\n\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction applayChnages(successCallbackFunction, showBeginEditButton) {\r\n\r\n\t\t\t\t\tif (showBeginEditButton)\r\n\t\t\t\t\t\t$('#");

            
            #line 176 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                   Write(beginEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').show();\r\n\r\n\t\t\t\t\t$('#");

            
            #line 178 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                 Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\r\n\t\t\t\t\tvar content = $(\"#");

            
            #line 180 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                            Write(resolutionLiteHelper.ResolutionContentSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\").val();\r\n\t\t\t\t\tvar executorsOIDs = $(\"#");

            
            #line 181 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                 Write(executorsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\").val();\r\n\t\t\t\t\tvar executionDate = $(\"#");

            
            #line 182 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                 Write(resolutionLiteHelper.ExecutionDateSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\").val();\r\n\r\n\t\t\t\t\tsendSimplePostRequest(\r\n\t\t\t\t\t\tgetBaseURL() + 'Routes/ChangeResolution',\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tresolutionOID: \"");

            
            #line 187 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                   Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\t\texecutorsOIDs: executorsOIDs,\r\n\t\t\t\t\t\t\texecu" +
"tionDate: executionDate,\r\n\t\t\t\t\t\t\tcontent: content\r\n\t\t\t\t\t\t" +
"},\r\n\t\t\t\t\t\tRoutesLocalizationText.ChangeResolution,\r\n\t\t\t\t\t\t" +
"function (result) {\r\n\t\t\t\t\t\t\tif (result.result) {\r\n\t\t\t\t\t\t\t\t" +
"if (typeof (successCallbackFunction) == 'function')\r\n\t\t\t\t\t\t\t\t\t" +
"successCallbackFunction();\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t" +
"}\r\n\t\t\t\t\t);\r\n\t\t\t\t}\r\n\r\n\t\t\t});\r\n\r\n\t\t\tfunction hideAllButtons() {\r\n\t\t\t\t$('#");

            
            #line 217 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\t\t\t\t$('#");

            
            #line 218 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(notAgreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\t\t\t\t$('#");

            
            #line 219 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(beginEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\t\t\t\t$('#");

            
            #line 220 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').hide();\r\n\t\t\t\t$('#");

            
            #line 221 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(endEditButtonID);

            
            #line default
            #line hidden
WriteLiteral("').parent().hide();\r\n\t\t\t}\r\n\r\n\t\t\tfunction hideAllButtonsAndDisableEdit() {\r\n\t\t\t\t" +
"hideAllButtons();\r\n\r\n\t\t\t\t_updateResolutionFieldState(true);\r\n\t\t\t}" +
"\r\n\r\n\t\t\tfunction _updateResolutionFieldState(allFieldReadonly) {\r\n\r\n\t\t\t\tch" +
"angeControlReadOnlyState('");

            
            #line 230 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                              Write(resolutionLiteHelper.ResolutionContentSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("', allFieldReadonly);\r\n\t\t\t\tchangeControlReadOnlyState('");

            
            #line 231 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                              Write(executorsEditorId);

            
            #line default
            #line hidden
WriteLiteral("', allFieldReadonly);\r\n\t\t\t\tchangeControlReadOnlyState('");

            
            #line 232 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                              Write(resolutionLiteHelper.ExecutionDateSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("', allFieldReadonly);\r\n\t\t\t}\r\n\r\n\t\t\t_updateResolutionFieldState(true);\r" +
"\n\r\n\t\t</script>\r\n");

            
            #line 237 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
