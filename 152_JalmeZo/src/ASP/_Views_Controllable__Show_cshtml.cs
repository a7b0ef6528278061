#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web.Mvc;
    using DS;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Controllable/_Show.cshtml")]
    public class _Views_Controllable__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Controllable__Show_cshtml()
        {
        }
        public override void Execute()
        {
    
            #line 2 "..\..\Views\Controllable\_Show.cshtml"
  
    var session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    var controllableHiddenControlID = Model.Prefix + "controllableHiddenControl";
    var controllableImgControlID = Model.Prefix + "controllableImgControl";

            
            #line default
            #line hidden
WriteLiteral("\t<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("id", Tuple.Create(" id=\"", 466), Tuple.Create("\"", 487)
, Tuple.Create(Tuple.Create("", 471), Tuple.Create<System.Object, System.Int32>(controllableHiddenControlID
, 471), false)
);

WriteLiteral(" />\r\n");


    
            
            #line 8 "..\..\Views\Controllable\_Show.cshtml"
using(var controllableView = new JalmeZo.Web.EDMS.Models.Controllable.ControllableHelper(session, Model))
{
    
            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" style=\"display:table; width:100%;\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" style=\"display:table-row; width:100%;\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" style=\"display:table-cell;min-width:65px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("id", Tuple.Create(" id=\"", 736), Tuple.Create("\"", 754)
, Tuple.Create(Tuple.Create("", 741), Tuple.Create<System.Object, System.Int32>(controllableImgControlID
, 741), false)
);

WriteAttribute("src", Tuple.Create(" src=\"", 755), Tuple.Create("\"", 843)
, Tuple.Create(Tuple.Create("", 761), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Unknown_34.png")
, 761), false)
);

WriteLiteral(" style=\"margin-left:15px;margin-top:5px;width:34px; height:34px\"");

WriteLiteral("/>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div");

WriteLiteral(" style=\"display:table-cell;width:100%;\"");

WriteLiteral(">\r\n");


    
            
            #line 16 "..\..\Views\Controllable\_Show.cshtml"
			   Html.DocumentCardRowControl(controllableView.ControlSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.ControlName);
			   Html.DocumentCardRowControl(controllableView.SupervisoryPersonSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.SupervisoryPersonName);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n");


    
            
            #line 22 "..\..\Views\Controllable\_Show.cshtml"
	   Html.DocumentCardRow2CellControl(controllableView.PlannedDateOfExecutionSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.PlannedDateOfExecutionName, 
                                        controllableView.PreviousDateOfExecutionSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.PreviousDateOfExecutionName);
	Html.DocumentCardRow2CellControl(controllableView.ActualDateOfExecutionSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.ActualDateOfExecutionName, 
                                        controllableView.StateOfExecutionSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.StateOfExecutionName);
	   Html.DocumentCardRowControl(controllableView.MotionOfExecutionSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.MotionOfExecutionName);
	   Html.DocumentCardRowControl(controllableView.InformationAboutTransferenceOfTermsSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.InformationAboutTransferenceOfTermsName);
	   Html.DocumentCardRowControl(controllableView.GroundsForRemovalFromControlSettings, JalmeZo.Web.EDMS.Views.Controllable.Resource.GroundsForRemovalFromControlName);

            
            #line default
            #line hidden
WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\t$(function (){\r\n\r\n\t\t\t\tsubscribeControllableEvents();\r\n\t\t\t\tupdateImage();\r\n\t\t\t\tupdateControllableFieldState(");

            
            #line 35 "..\..\Views\Controllable\_Show.cshtml"
										Write((!Model.IsNew).ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(@");
				validateControllableFields();


				function updateControllableFieldState(allFieldReadonly) {
"); 
                
WriteLiteral("\t\t\t\t\t");

            
            #line 40 "..\..\Views\Controllable\_Show.cshtml"
                     Write(Html.Raw("changeControlReadOnlyState('" + controllableView.ControlSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 41 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.SupervisoryPersonSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 42 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.PlannedDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 43 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.PreviousDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 44 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.ActualDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 45 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.StateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 46 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.MotionOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 47 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.InformationAboutTransferenceOfTermsSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 48 "..\..\Views\Controllable\_Show.cshtml"
                    Write(Html.Raw("changeControlReadOnlyState('" + controllableView.GroundsForRemovalFromControlSettings.EditorControlID + "', allFieldReadonly);"));
            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction subscribeControllableEvents() {\r\n\r\n\t\t\t\t\tsubscribeFormEv" +
"ent(\r\n\t\t\t\t\t\t$(\'#");

            
            #line 53 "..\..\Views\Controllable\_Show.cshtml"
						 Write(controllableHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral(@"'),
						'beginEdit',
						function (e, eventInfo) {
							updateControllableFieldState(false);
						});

					subscribeFormEvent(
						$('#");

            
            #line 59 "..\..\Views\Controllable\_Show.cshtml"
						 Write(controllableHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral(@"'),
						'endEdit',
						function (e, eventInfo) {
							if (!validateControllableFields()) {
								showAlertErrorMessage($('#");

            
            #line 62 "..\..\Views\Controllable\_Show.cshtml"
												  Write(controllableHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("'), ObjectFormLocalizationText.NeedFillRequiredFields);\r\n\t\t\t\t\t\t\t\te.preventDefault" +
"();\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t$(\'#");

            
            #line 67 "..\..\Views\Controllable\_Show.cshtml"
				  Write(controllableView.ControlSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral(@"').on('chosen:changed', function (evt, params) {
						updateImage();
						validateControllableFields();
					});

					$('#");

            
            #line 71 "..\..\Views\Controllable\_Show.cshtml"
				  Write(controllableView.SupervisoryPersonSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral(@"').on('chosen:changed', function (evt, params) {
						validateControllableFields();
					});
				}

				function updateImage() {
					$(""#");

            
            #line 75 "..\..\Views\Controllable\_Show.cshtml"
						Write(controllableImgControlID);

            
            #line default
            #line hidden
WriteLiteral("\").attr(\'src\', getImgUrl());\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction validateControllableFields()" +
"{\r\n\r\n\t\t\t\t\tvar emptyFieldsExists = false;\r\n\r\n\t\t\t\t\temptyFieldsExists |= updateVal" +
"ueRequiredState2(\'");

            
            #line 81 "..\..\Views\Controllable\_Show.cshtml"
												  Write(controllableView.SupervisoryPersonSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("\', isSupervisoryPersonRequired());\r\n\r\n\t\t\t\t\treturn !emptyFieldsExists;\r\n\t\t\t\t}\r\n\r\n\t" +
"\t\t\tfunction isSupervisoryPersonRequired(){\r\n\t\t\t\t\tvar controlOID = getControlObje" +
"ctOID();\r\n\r\n\t\t\t\t\treturn controlOID == \'");

            
            #line 86 "..\..\Views\Controllable\_Show.cshtml"
									   Write(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.Control.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\' ||\r\n\t\t\t\t\t\tcontrolOID == \'");

            
            #line 87 "..\..\Views\Controllable\_Show.cshtml"
									 Write(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.ToControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral(@"';
				}

				function getControlObjectOID() {

					var choiceItem = $('#");

            
            #line 91 "..\..\Views\Controllable\_Show.cshtml"
				  Write(controllableView.ControlSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral(@"').parent().find('.search-choice');
					if (choiceItem.length == 0)
						return unspecifiedOID;

					var index = choiceItem.find('a').data('option-array-index');

					return $(choiceItem.parents('.chosen-container').prev().find('option')[index]).val();
				}

				function getImgUrl()
				{
					var controlOID = getControlObjectOID();

					if(controlOID == '");

            
            #line 103 "..\..\Views\Controllable\_Show.cshtml"
				Write(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.Control.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 105 "..\..\Views\Controllable\_Show.cshtml"
						 Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Control_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif(controlOID == \'");

            
            #line 108 "..\..\Views\Controllable\_Show.cshtml"
				   Write(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.ToControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 110 "..\..\Views\Controllable\_Show.cshtml"
						 Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Certification_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif(controlOID == \'");

            
            #line 113 "..\..\Views\Controllable\_Show.cshtml"
				   Write(Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.StatusControl.TakenOffFromControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 115 "..\..\Views\Controllable\_Show.cshtml"
						 Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DeleteFromControl_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\treturn \"");

            
            #line 118 "..\..\Views\Controllable\_Show.cshtml"
					 Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Unknown_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t}\r\n\r\n\t\t\t});\r\n\t\t</script>\r\n");


    
            
            #line 122 "..\..\Views\Controllable\_Show.cshtml"
}

            
            #line default
            #line hidden
}
    }
}
