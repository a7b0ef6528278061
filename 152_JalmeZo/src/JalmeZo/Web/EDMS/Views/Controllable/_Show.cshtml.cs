namespace JalmeZo.Web.EDMS.Views.Controllable
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    #line 1 "..\..\Views\Controllable\_Show.cshtml"
    using JalmeZo.Web.DocumentCard.Helpers;
    
    #line default
    #line hidden
    using JalmeZo.Web.EDMS.Models.Controllable;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    
    #line 10 "..\..\Views\Controllable\_Show.cshtml"
    using Resource = JalmeZo.Web.EDMS.Resource;
    using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Controllable/_Show.cshtml")]
    public class _Page_Views_Controllable__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Controllable__Show_cshtml()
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

WriteLiteral("\t<input type=\"hidden\"");

WriteLiteral(" id=\"");

            
            #line 6 "..\..\Views\Controllable\_Show.cshtml"
           Write(Model.Prefix + "controllableHiddenControl");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" />\r\n");

            
            #line 7 "..\..\Views\Controllable\_Show.cshtml"
    
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\Controllable\_Show.cshtml"
     using (var controllableDocHelper = new ControllableHelper(
        ViewBag.JalmeZoSession as IJalmeZoSession,
        Model))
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

WriteLiteral(" id=\"");

            
            #line 14 "..\..\Views\Controllable\_Show.cshtml"
                          Write(Model.Prefix + "controllableImgControl");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" src=\"");

            
            #line 14 "..\..\Views\Controllable\_Show.cshtml"
                        Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Unknown_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" style=\"margin-left:15px;margin-top:5px;width:34px; height:34px\"/>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display:table-cell;width:100%;\">\r\n");

            
            #line 17 "..\..\Views\Controllable\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\Controllable\_Show.cshtml"
               Html.DocumentCardRowControl(controllableDocHelper.ControlSettings, Resource.ControlName);

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\Controllable\_Show.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\Controllable\_Show.cshtml"
               Html.DocumentCardRowControl(controllableDocHelper.SupervisoryPersonSettings, Resource.SupervisoryPersonName);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n");

            
            #line 21 "..\..\Views\Controllable\_Show.cshtml"
    
            
            #line default
            #line hidden
            
            #line 21 "..\..\Views\Controllable\_Show.cshtml"
     Html.DocumentCardRow2CellControl(controllableDocHelper.PlannedDateOfExecutionSettings, Resource.PlannedDateOfExecutionName
            , controllableDocHelper.PreviousDateOfExecutionSettings, Resource.PreviousDateOfExecutionName);

    
            
            #line default
            #line hidden
            
            #line 22 "..\..\Views\Controllable\_Show.cshtml"
     Html.DocumentCardRow2CellControl(controllableDocHelper.ActualDateOfExecutionSettings, Resource.ActualDateOfExecutionName
            , controllableDocHelper.StateOfExecutionSettings, Resource.StateOfExecutionName);

    
            
            #line default
            #line hidden
            
            #line 23 "..\..\Views\Controllable\_Show.cshtml"
     Html.DocumentCardRowControl(controllableDocHelper.MotionOfExecutionSettings, Resource.MotionOfExecutionName);

    
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\Controllable\_Show.cshtml"
     Html.DocumentCardRowControl(controllableDocHelper.InformationAboutTransferenceOfTermsSettings,
        Resource.InformationAboutTransferenceOfTermsName);

    
            
            #line default
            #line hidden
            
            #line 25 "..\..\Views\Controllable\_Show.cshtml"
     Html.DocumentCardRowControl(controllableDocHelper.GroundsForRemovalFromControlSettings, Resource.GroundsForRemovalFromControlName);

    
            
            #line default
            #line hidden
WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t\t\t$(function (){\r\n\r\n\t\t\t\tsubscribeControllableEvents();\r\n\t\t\t\tupda" +
"teImage();\r\n\t\t\t\tupdateControllableFieldState(");

            
            #line 34 "..\..\Views\Controllable\_Show.cshtml"
                                    Write((!Model.IsNew).ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t\t\tvalidateControllableFields();\r\n\r\n\r\n\t\t\t\tfunction updateControllableFieldState(allFieldReadonly) {\r\n\t\t\t\t\t");

            
            #line 39 "..\..\Views\Controllable\_Show.cshtml"
            Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.ControlSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 40 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.SupervisoryPersonSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 41 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.PlannedDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 42 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.PreviousDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 43 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.ActualDateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 44 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.StateOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 45 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.MotionOfExecutionSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 46 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.InformationAboutTransferenceOfTermsSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t");

            
            #line 47 "..\..\Views\Controllable\_Show.cshtml"
           Write(Html.Raw("changeControlReadOnlyState('" + controllableDocHelper.GroundsForRemovalFromControlSettings.EditorControlID + "', allFieldReadonly);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction subscribeControllableEvents() {\r\n\r\n\t\t\t\t\tsubscribeFormEvent(\r\n\t\t\t\t\t\t$('#");

            
            #line 53 "..\..\Views\Controllable\_Show.cshtml"
                   Write(Model.Prefix + "controllableHiddenControl");

            
            #line default
            #line hidden
WriteLiteral("'),\r\n\t\t\t\t\t\t'beginEdit',\r\n\t\t\t\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\t\t\t\tupdateControllableFieldState(false);\r\n\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\tsubscribeFormEvent(\r\n\t\t\t\t\t\t$('#");

            
            #line 59 "..\..\Views\Controllable\_Show.cshtml"
                   Write(Model.Prefix + "controllableHiddenControl");

            
            #line default
            #line hidden
WriteLiteral("'),\r\n\t\t\t\t\t\t'endEdit',\r\n\t\t\t\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\t\t\t\tif (!validateControllableFields()) {\r\n\t\t\t\t\t\t\t\tshowAlertErrorMessage($('#");

            
            #line 62 "..\..\Views\Controllable\_Show.cshtml"
                                              Write(Model.Prefix + "controllableHiddenControl");

            
            #line default
            #line hidden
WriteLiteral("'), ObjectFormLocalizationText.NeedFillRequiredFields);\r\n\t\t\t\t\t\t\t\te." +
"preventDefault();\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t});\r\n\r\n\t\t\t\t\t$('#");

            
            #line 67 "..\..\Views\Controllable\_Show.cshtml"
               Write(controllableDocHelper.ControlSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("').on('chosen:changed', function (evt, params) {\r\n\t\t\t\t\t\tupdateImage();\r\n\t\t\t\t\t\tvalidateControllableFields();\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t\t$('#");

            
            #line 71 "..\..\Views\Controllable\_Show.cshtml"
               Write(controllableDocHelper.SupervisoryPersonSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("').on('chosen:changed', function (evt, params) {\r\n\t\t\t\t\t\tvalidateControllableFields();\r\n\t\t\t\t\t});\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction updateImage() {\r\n\t\t\t\t\t$(\"#");

            
            #line 76 "..\..\Views\Controllable\_Show.cshtml"
                      Write(Model.Prefix + "controllableImgControl");

            
            #line default
            #line hidden
WriteLiteral("\").attr(\'src\', getImgUrl());\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction val" +
"idateControllableFields(){\r\n\r\n\t\t\t\t\tvar emptyFieldsExists = false;\r\n" +
"\r\n\t\t\t\t\temptyFieldsExists |= updateValueRequiredState2(\'");

            
            #line 83 "..\..\Views\Controllable\_Show.cshtml"
                                               Write(controllableDocHelper.SupervisoryPersonSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("', isSupervisoryPersonRequired());\r\n\r\n\t\t\t\t\treturn !emptyFieldsExists;\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction isSupervisoryPersonRequired(){\r\n\t\t\t\t\tvar controlOID = getControlObjectOID();\r\n\r\n\t\t\t\t\treturn controlOID == '");

            
            #line 90 "..\..\Views\Controllable\_Show.cshtml"
                                      Write(Schema.StatusControl.Control.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("' ||\r\n\t\t\t\t\t\tcontrolOID == '");

            
            #line 91 "..\..\Views\Controllable\_Show.cshtml"
                                      Write(Schema.StatusControl.ToControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("';\r\n\t\t\t\t}\r\n\r\n\t\t\t\tfunction getControlObjectOID() {\r\n\r\n\t\t\t\t\tvar choiceItem = $('#");

            
            #line 95 "..\..\Views\Controllable\_Show.cshtml"
                                   Write(controllableDocHelper.ControlSettings.EditorControlID);

            
            #line default
            #line hidden
WriteLiteral("').parent().find('.search-choice');\n\t\t\t\t\tif (choiceItem.length == 0)\n\t\t\t\t\t\treturn unspecifiedOID;\n\n\t\t\t\t\tvar index = choiceItem.find('a').data('option-array-index');\n\n\t\t\t\t\treturn $(choiceItem.parents('.chosen-container').prev().find('option')[index]).val();\n\t\t\t\t}\n\n\t\t\t\tfunction getImgUrl()\n\t\t\t\t{\n\t\t\t\t\tvar controlOID = getControlObjectOID();\n\n\t\t\t\t\tif(controlOID == '");

            
            #line 108 "..\..\Views\Controllable\_Show.cshtml"
                                Write(Schema.StatusControl.Control.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 110 "..\..\Views\Controllable\_Show.cshtml"
                            Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Control_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif(controlOID == \'");

            
            #line 113 "..\..\Views\Controllable\_Show.cshtml"
                                Write(Schema.StatusControl.ToControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 115 "..\..\Views\Controllable\_Show.cshtml"
                            Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Certification_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif(controlOID == \'");

            
            #line 118 "..\..\Views\Controllable\_Show.cshtml"
                                Write(Schema.StatusControl.TakenOffFromControl.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\')\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\treturn \"");

            
            #line 120 "..\..\Views\Controllable\_Show.cshtml"
                            Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DeleteFromControl_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\treturn \"");

            
            #line 123 "..\..\Views\Controllable\_Show.cshtml"
                        Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Unknown_34.png"));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n\t\t\t\t}\r\n\r\n\t\t\t});\r\n\t\t</script>\r\n");

     }

        }
    }
}
#pragma warning restore 1591
