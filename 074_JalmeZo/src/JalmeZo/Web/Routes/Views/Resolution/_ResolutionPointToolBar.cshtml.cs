namespace JalmeZo.Web.Routes.Views.Resolution
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    using DS;

    using JalmeZo.Web.Models;

    #line 1 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;

    #line default
    #line hidden
    
    #line 2 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using JalmeZo.Web.Extenders;

    #line default
    #line hidden

    #line 3 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using JalmeZo.Web.Routes.Models.Resolution;

    #line default
    #line hidden

    #line 4 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using JalmeZo.Web.Routes.Views.Route;

    #line default
    #line hidden

    #line 5 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using JalmeZo.Web.Routes.Views.RoutePoint;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using Microsoft.CSharp.RuntimeBinder;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using JalmeZo.Web.Routes.Controllers;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionPointToolBar.cshtml")]
    public class _Page_Views_Resolution__ResolutionPointToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Resolution__ResolutionPointToolBar_cshtml()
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
            
            #line 15 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
 if (ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest)
{
    return;
}

if(Model.EditMode == EditMode.New || Model.IsNew || Model.SaveToMemory) 
{
    return;
}

using (var objectHolder = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
{
    if (objectHolder.Parent.IsNew)
    {
        return;
    }
}

var model = new ResolutionRoutePoint{ Model = Model };

var addExecutorsButtonID = model.AddExecutorsButtonID;
var deleteExecutorsButtonID = model.DeleteExecutorsButtonID;
var nextPointObjectContainerObjectModel = model.NextPointsObjectContainerSettings;

var prefix = Model.Prefix;

var agreeButtonID = prefix + "-agreeButton";
var notAgreeButtonID = prefix + "-notAgreeButton";
var startRouteButtonID = prefix + "-startRouteButton";

var saveButtonID = Model.Prefix + "button-save";

var agreeButtonImage = string.Empty;

if (!string.IsNullOrWhiteSpace(model.AgreeButtonCustomImage))
{
    agreeButtonImage = Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.") + model.AgreeButtonCustomImage;
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<div class=\"btn-container\" id=\"");

            
            #line 52 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(startRouteButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

Write(startRouteButtonID);

WriteLiteral("\" title=\"");

Write(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute);

WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.RouteStart.png"));

WriteLiteral("\" alt=\"");

Write(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute);

WriteLiteral("\" /> <span>");

Write(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 58 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(agreeButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

Write(agreeButtonID);

WriteLiteral("\" title=\"");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree);

WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_Agree_16x16.png"));

WriteLiteral("\" alt=\"");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree);

WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 64 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(notAgreeButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

Write(notAgreeButtonID);

WriteLiteral("\" title=\"");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

WriteLiteral("\" style=\"display:none;\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_NotAgree_16x16.png"));

WriteLiteral("\" alt=\"");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 70 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(addExecutorsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button type=\"button\" class=\"btn btn-default\" id=\"");

Write(addExecutorsButtonID);

WriteLiteral("\" title=\"");

Write(Resource.AddExecutors);

WriteLiteral("\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.businessman_add.png"));

WriteLiteral("\" alt=\"");

Write(Resource.AddExecutors);

WriteLiteral("\" class=\"RoutePointsButtonImage\" /> <span>");

Write(Resource.AddExecutors);

WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div class=\"btn-container\" id=\"");

            
            #line 76 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(deleteExecutorsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button id=\"");

Write(deleteExecutorsButtonID);

WriteLiteral("\" class=\"btn btn-default\" title=\"");

Write(Resource.DeleteExecutors);

WriteLiteral("\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.businessman_delete.png"));

WriteLiteral("\" alt=\"");

Write(Resource.DeleteExecutors);

WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 86 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

Write(startRouteButtonID + "-group");

WriteLiteral("' });\r\n\t\t$(\"#");

Write(addExecutorsButtonID);

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

Write(addExecutorsButtonID + "-group");

WriteLiteral("' });\r\n\t\t$(\"#");

Write(deleteExecutorsButtonID);

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

Write(deleteExecutorsButtonID + "-group");

WriteLiteral("' });\r\n\t\t$(\"#");

Write(agreeButtonID);

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

Write(agreeButtonID + "-group");

WriteLiteral("' });\r\n\t\t$(\"#");

Write(notAgreeButtonID);

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");

Write(notAgreeButtonID + "-group");

WriteLiteral("' });\r\n\r\n\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContainer: $(\"#");

            
            #line 92 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(nextPointObjectContainerObjectModel.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\r\n\t\t$('#");

Write(startRouteButtonID);

WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\t$('#");

Write(model.StartRouteHiddenControlID);

WriteLiteral("').val(true);\r\n\t\t\t$('#");

Write(saveButtonID);

WriteLiteral("').click();\r\n\t\t});\r\n\r\n\t\t$('#");

Write(agreeButtonID);

WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif (raiseEvent('beforeAgreeRoutePoint')) {\r\n\t\t\t\tAgreeRoutePoint('");

Write(Model.ObjectOID);

WriteLiteral("', \"\");\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$('#");

Write(notAgreeButtonID);

WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tNotAgreeRoutePoint('");

Write(Model.ObjectOID);

WriteLiteral("', \"\");\r\n\t\t});\r\n\r\n\t\t$('#");

Write(addExecutorsButtonID);

WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tShowDialogAddExecutonRoutePonit(\r\n\t\t\t{\r\n\t\t\t\tTitle: '");

            
            #line 129 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                Write(Resource.AddExecutors);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tDocumentOID: '");

            
            #line 130 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                         Write(model.LinkedDocumentOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tRouteOID: '");

            
            #line 131 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                      Write(model.RouteOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tRoutePointCategoryOID: '");

            
            #line 132 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                   Write(CA_Task.CategoryId.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tCurentRoutePointOID: '");

            
            #line 133 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                 Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("'\r\n\t\t\t},\r\n\t\t\tfunction () {\r\n\t\t\t\tif(typeof(parent.reloadRouteConstructor) === 'function')\r\n\t\t\t\t\tparent.reloadRouteConstructor();\r\n\r\n\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t\t$('#");

Write(deleteExecutorsButtonID);

WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif((");

            
            #line 146 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
   Write(nextPointObjectContainerObjectModel.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length == 0)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tShowQuestionTwoButtons(\r\n\t\t\t\t'");

            
            #line 149 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                Write(Resource.DeleteExecutors);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tObjectContainerLocalizationText.RemoveSelectedItemsQuestion,\r\n\t\t\t\t\"OK\",\r\n\t\t\t\tObjectContainerLocalizationText.Cancel,\r\n\t\t\t\tfunction () {\r\n\t\t\r\n\t\t\t\tsendSimplePostRequest(\r\n\t\t\t\t\tgetBaseURL() + 'Routes/RemoveRoutePoints',\r\n\t\t\t\t\t{\r\n\t\t\t\t\t\trouteOID: '");

            
            #line 157 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                              Write(model.RouteOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\t\t\tcurrentRoutePointOID: '");

            
            #line 158 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                         Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\t\t\tpointsOIDToRemove: ");

            
            #line 159 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                      Write(nextPointObjectContainerObjectModel.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t},\r\n\t\t\t\t\t\"");

            
            #line 161 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
   Write(Resource.DeleteExecutors);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\tfunction (result){\r\n\t\t\t\t\t\tif(result) {\r\n\t\t\t\t\t\t\t(");

            
            #line 164 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(nextPointObjectContainerObjectModel.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length = 0; // обнуляем массив\r\n\r\n\t\t\t\t\t\t\tUncheckMainCheckBox('");

            
            #line 166 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                           Write(nextPointObjectContainerObjectModel.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("', '");

            
            #line 166 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                      Write(nextPointObjectContainerObjectModel.Tag);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\t\t\t\t\t\t} \r\n\r\n\t\t\t\t\t\tif(typeof(parent.reloadRouteConstructor) === 'function')\r\n\t\t\t\t\t\t\tparent.reloadRouteConstructor();\r\n\r\n\t\t\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t\t\t}\r\n\t\t\t\t);\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t\t\r\n\t\tvar $table = objectContainerAccessor.getTable();\r\n\t\t$table.on(\"afterUpdateObjectContainer\", function () {\r\n\t\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 186 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsStartRouteButtonVisible.ToJSBoolean());

WriteLiteral(" && objectContainerAccessor.getTable().find('tr').length-1 !=0\r\n\t\t\t}\r\n\t\t\t]);\r\n\t\t});\r\n\r\n\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

Write(agreeButtonID);

WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsAgreeButtonVisible.ToJSBoolean());

WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

Write(model.AgreeButtonCustomText);

WriteLiteral("\",\r\n\t\t\t\tCustomImageUrl : \"");

Write(agreeButtonImage);

WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

Write(notAgreeButtonID);

WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsNotAgreeButtonVisible.ToJSBoolean());

WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

Write(addExecutorsButtonID);

WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsAddExecutorsButtonVisible.ToJSBoolean());

WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

Write(deleteExecutorsButtonID);

WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsAddExecutorsButtonVisible.ToJSBoolean());

WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

Write(startRouteButtonID);

WriteLiteral("\",\r\n\t\t\t\tVisible : ");

Write(model.IsStartRouteButtonVisible.ToJSBoolean());

WriteLiteral(" && objectContainerAccessor.getTable().find('tr').length-1 !=0\r\n\t\t\t}\r\n\t\t]);\r\n\t});\r\n\r\n</script>");
        }
    }
}
#pragma warning restore 1591
