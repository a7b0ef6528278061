using System.Web.Mvc.Html;

namespace JalmeZo.Web.Routes.Views.Resolution {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionPreviewControl.cshtml")]
    public class _Page_Views_Resolution__ResolutionPreviewControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_Resolution__ResolutionPreviewControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            WriteLiteral("\r\n");
            
            #line 2 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
             			
            
            #line 3 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession JalmeZoSession = this.ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings wcs = this.ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;			
            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			using (JalmeZo.Web.Routes.Models.Resolution.ResolutionLiteHelper routeHelper = new JalmeZo.Web.Routes.Models.Resolution.ResolutionLiteHelper(JalmeZoSession, wcs, Model))
			{
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			routeHelper.Initialize();
			
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			if(!routeHelper.CanSeeForm)
				return;
			
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			if(!JalmeZo.Web.Routes.Models.Route.WebRouteHelper.IsResolutionPoint(JalmeZoSession, JalmeZo.Web.Extenders.StringExtender.ToOID(Model.OpeningOID)))
			{
				Html.RenderPartial("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.Route._RoutePreviewControl.cshtml", Model);
				return;
			}
			
            
            #line default
            #line hidden
            
            #line 20 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			string prefix = Model.Prefix + "-resolution";
			string AgreeButtonControlID = prefix + "-agreeButton";
			string NotAgreeButtonControlID = prefix + "-notAgreeButton";
			string beginEditButtonControlID = prefix + "button-beginEdit";
			string endEditButtonControlID = prefix + "button-endEdit";

			string agreementBlokID = Model.ObjectOID + "-agrements";
			string agreementLabelControlID = agreementBlokID + "-label";

			string headerID = "resolutionCard" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(Model.ObjectOID);

			JalmeZo.Web.SimpleControls.Model.SimpleControlSettings ExecutorsSettings = routeHelper.ExecutorsSettings;
			string executorsControlID = ExecutorsSettings.EditorControlID;
			
            
            #line default
            #line hidden
            WriteLiteral("\t\t<div id=\"");
            
            #line 34 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
         Write(headerID);
            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t\t<div class=\"form-part-title\">\r\n\t\t\t\t<img src=\"/Content/Temp/JalmeZo.Web.Routes.Content.Images.Resolution_16.png\" width=\"16px\" height=\"16px\">\r\n\t\t\t\t");
            
            #line 37 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
           Write(Resource.ResolutionTitle);
            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t\r\n\t\t\t<div class=\"toolbar-resolution\">\r\n");
            
            #line 41 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
				Html.RenderPartial("~/Views/Resolution/_ResolutionPointPreviewToolBar.cshtml", Model);
				
            
            #line default
            #line hidden
            WriteLiteral("\t\t\t</div>\r\n\t\t\r\n\t\t\t<div class=\"documentCard-row\" id=\"");
            
            #line 44 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                          Write(agreementBlokID);
            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t\t\t<div class=\"documentCard-cell-label\" id=\"");
            
            #line 45 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                       Write(agreementLabelControlID);
            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t\t\t\t");
            
            #line 46 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(Resource.Agreed);
            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t\t<div class=\"documentCard-cell-edit\">\r\n\t\t\t\t\t<div style=\"border:1px solid lightgray;padding:5px 10px;  background-color:#eeeeee;\">\r\n");
            
            #line 50 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
						string[] AgreementExecutors = routeHelper.AgreementExecutors;
						bool[] executorsPosition = routeHelper.AgreementExecutorsPosition;
						if(AgreementExecutors != null && executorsPosition != null && AgreementExecutors.Length == executorsPosition.Length)
						{
							for(int i = 0; i < AgreementExecutors.Length; i++)
							{
								if(i!=0)
								{
									
            
            #line default
            #line hidden
            WriteLiteral("<span>, </span>");
            
            #line 56 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
								}

								if(executorsPosition[i])
								{
									
            
            #line default
            #line hidden
            WriteLiteral("<span title=\"");
            
            #line 58 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                            Write(Resource.Agree);
            
            #line default
            #line hidden
            WriteLiteral("\">");
            
            #line 58 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                               Write(AgreementExecutors[i]);
            
            #line default
            #line hidden
            WriteLiteral("</span>");
            
            #line 58 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                      
								}
								else
								{
									
            
            #line default
            #line hidden
            WriteLiteral("<span title=\"");
            
            #line 62 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                            Write(Resource.NotAgree);
            
            #line default
            #line hidden
            WriteLiteral("\" style=\"color: red;\">");
            
            #line 62 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                             Write(AgreementExecutors[i]);
            
            #line default
            #line hidden
            WriteLiteral("</span>");
            
            #line 62 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                    
								}
							}
						}
						else
						{
							
            
            #line default
            #line hidden
            WriteLiteral("\t\t\t\t\t\t\t\t<span>&nbsp;</span>\r\n");
            
            #line 69 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
						}
						
            
            #line default
            #line hidden
            WriteLiteral("\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\r\n");
            
            #line 74 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
			JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, routeHelper.ResolutionContentSettings, Resource.Resolution);
			JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, ExecutorsSettings, Resource.Executors);
			JalmeZo.Web.DocumentCard.Helpers.DocumentCardRowlHelper.DocumentCardRowControl(Html, routeHelper.ExecutionDateSettings, Resource.DateOfExecution);
			
            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t</div>\r\n");
            WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\r\n\t\t\t$(function () {\r\n\r\n\t\t\t\t$.objectFormValueRequiredManager({\r\n\t\t\t\t\tControlsIDs: [\r\n\t\t\t\t\t\t\"");
            
            #line 82 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                   Write(routeHelper.ResolutionContentSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\t\t\t\"");
            
            #line 83 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                   Write(executorsControlID);
            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\t\t\t\"");
            
            #line 84 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                   Write(routeHelper.ExecutionDateSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\"\r\n\t\t\t\t\t]\r\n\t\t\t\t});\r\n\r\n\r\n\t\t\t\tsubscribeControlEvent(\r\n\t\t\t\t\t$(\'#");
            
            #line 89 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(AgreeButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\'),\r\n\t\t\t\t\t\'beforeAgreeRoutePoint\',\r\n\t\t\t\t\tfunction (event) {\r\n\r\n\t\t\t\t\t\tif (!$(\'#");
            
            #line 92 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                           Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').is(\":visible\"))\r\n\t\t\t\t\t\t\treturn;\r\n\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\tapplayChnages(function () {\r\n\t\t\t\t\t\t\tAgreeRoutePoint(\'");
            
            #line 98 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                       Write(Model.OpeningOID);
            
            #line default
            #line hidden
            WriteLiteral("\', \"\", function () {\r\n\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\tsubscribeControlEvent(\r\n\t\t\t\t\t$(\'#");
            
            #line 104 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(NotAgreeButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\'),\r\n\t\t\t\t\t\'beforeNotAgreeRoutePoint\',\r\n\t\t\t\t\tfunction (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\tshowCommentNotAgreeDialog(function (comment) {\r\n\r\n\t\t\t\t\t\t\tif (!$(\'#");
            
            #line 109 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                           Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').is(\":visible\")) {\r\n\t\t\t\t\t\t\t\tNotAgreeRoutePoint(\'");
            
            #line 110 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                               Write(Model.OpeningOID);
            
            #line default
            #line hidden
            WriteLiteral("\', comment, function () {\r\n\t\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\tapplayChnages(function () {\r\n\r\n\t\t\t\t\t\t\t\tNotAgreeRoutePoint(\'");
            
            #line 117 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                               Write(Model.OpeningOID);
            
            #line default
            #line hidden
            WriteLiteral("\', comment, function () {\r\n\t\t\t\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t\t\t}, false);\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t$(\'#");
            
            #line 125 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(beginEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t_updateResolutionFieldState(!$(\'#");
            
            #line 128 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                  Write(AgreeButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').is(\":visible\"));\r\n\r\n\t\t\t\t\t$(\'#");
            
            #line 130 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                  Write(beginEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\t\t\t\t\t$(\'#");
            
            #line 131 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                  Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').show();\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$(\'#");
            
            #line 134 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').click(function (event) {\n\t\t\t\t\tevent.preventDefault();\n\n\t\t\t\t\t_updateResolutionFieldState(true);\n\n\t\t\t\t\tapplayChnages(function () {\n\t\t\t\t\t\tshowAlertSuccessMessage($(\'#informationMessage\'), RoutesLocalizationText.ResolutionChanged, true);\n\t\t\t\t\t}, true);\n\t\t\t\t});\n\n\t\t\t\tfunction showCommentNotAgreeDialog(compliteFunctionCallBack) {\n\t\t\t\t\t$.simpleAcceptDialog({\n\t\t\t\t\t\tTitle: \"");
            
            #line 147 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                       Write(Resource.Comment);
            
            #line default
            #line hidden
            WriteLiteral("\",\r\n\t\t\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\r\n\t\t\t\t\t\t\t$wizzardDialog.setPageData(\'<textarea id=\"comment\" class=\"form-control\" style=\"height:100%;\">");
            
            #line 150 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                                                                                                               Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);
            
            #line default
            #line hidden
            WriteLiteral("</textarea>\');\n\t\t\t\t\t\t\tcompliteCallBack();\n\t\t\t\t\t\t},\n\t\t\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\n\n\t\t\t\t\t\t\tvar comment = $wizzardDialog.dialog.find(\'#comment\').val();\n\t\t\t\t\t\t\tif (isEmpty(comment)) {\n\t\t\t\t\t\t\t\tcancelCallBack();\n\t\t\t\t\t\t\t\treturn;\n\t\t\t\t\t\t\t}\n\n\t\t\t\t\t\t\tcompliteFunctionCallBack(comment);\n\n\t\t\t\t\t\t\tcompliteCallBack();\n\t\t\t\t\t\t}\n\t\t\t\t\t});\n\t\t\t\t}\n\n\t\t\t\tfunction applayChnages(successCallbackFunction, showBeginEditButton) {\n\n\t\t\t\t\tif (showBeginEditButton)\n\t\t\t\t\t\t$(\'#");
            
            #line 170 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                           Write(beginEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').show();\r\n\r\n\t\t\t\t\t$(\'#");
            
            #line 172 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\r\n\t\t\t\t\tvar content = $(\"#");
            
            #line 174 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                             Write(routeHelper.ResolutionContentSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\").val();\r\n\t\t\t\t\tvar executorsOIDs = $(\"#");
            
            #line 175 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                 Write(executorsControlID);
            
            #line default
            #line hidden
            WriteLiteral("\").val();\r\n\t\t\t\t\tvar executionDate = $(\"#");
            
            #line 176 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                  Write(routeHelper.ExecutionDateSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\").val();\r\n\r\n\t\t\t\t\tsendSimplePostRequest(\r\n\t\t\t\t\t\tgetBaseURL() + \'Routes/ChangeResolution\',\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tresolutionOID: \"");
            
            #line 180 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                        Write(Model.OpeningOID);
            
            #line default
            #line hidden
            WriteLiteral("\",\n\t\t\t\t\t\t\texecutorsOIDs: executorsOIDs,\n\t\t\t\t\t\t\texecutionDate: executionDate,\n\t\t\t\t\t\t\tcontent: content\n\t\t\t\t\t\t},\n\t\t\t\t\t\tRoutesLocalizationText.ChangeResolution,\n\t\t\t\t\t\tfunction (result) {\n\t\t\t\t\t\t\tif (result.result) {\n\t\t\t\t\t\t\t\tif (typeof (successCallbackFunction) == 'function')\n\t\t\t\t\t\t\t\t\tsuccessCallbackFunction();\n\t\t\t\t\t\t\t}\n\t\t\t\t\t\t}\n\t\t\t\t\t);\n\t\t\t\t}\n\n\t\t\t});\n\n\t\t\tfunction hideAllButtons() {\n\t\t\t\t$('#");
            
            #line 196 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(AgreeButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\t\t\t\t$(\'#");
            
            #line 197 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(NotAgreeButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\t\t\t\t$(\'#");
            
            #line 198 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(beginEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\t\t\t\t$(\'#");
            
            #line 199 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').hide();\r\n\t\t\t\t$(\'#");
            
            #line 200 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
               Write(endEditButtonControlID);
            
            #line default
            #line hidden
            WriteLiteral("\').parent().hide();\r\n\t\t\t}\r\n\r\n\t\t\tfunction hideAllButtonsAndDisableEdit() {\r\n\t\t\t\thideAllButtons();\r\n\r\n\t\t\t\t_updateResolutionFieldState(true);\r\n\t\t\t}\r\n\r\n\t\t\tfunction _updateResolutionFieldState(allFieldReadonly) {\r\n\r\n\t\t\t\tchangeControlReadOnlyState(\'");
            
            #line 209 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                       Write(routeHelper.ResolutionContentSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\', allFieldReadonly);\r\n\t\t\t\tchangeControlReadOnlyState(\'");
            
            #line 210 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                       Write(executorsControlID);
            
            #line default
            #line hidden
            WriteLiteral("\', allFieldReadonly);\r\n\t\t\t\tchangeControlReadOnlyState(\'");
            
            #line 211 "..\..\Views\Resolution\_ResolutionPreviewControl.cshtml"
                                       Write(routeHelper.ExecutionDateSettings.EditorControlID);
            
            #line default
            #line hidden
            WriteLiteral("\', allFieldReadonly);\r\n\t\t\t}\r\n\r\n\t\t\t_updateResolutionFieldState(true);\r\n\r\n\t\t</script>\r\n");
			}
        }
    }
}
#pragma warning restore 1591
