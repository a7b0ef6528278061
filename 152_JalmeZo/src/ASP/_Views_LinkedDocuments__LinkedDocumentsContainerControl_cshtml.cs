#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using OID = DS.OID;
    using JalmeZo.Web.EDMS.Views.LinkedDocuments;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Models;
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using FolderSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
    
    
    #line 2 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    using JalmeZo.Web.EDMS.Views.LinkedDocuments;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/LinkedDocuments/_LinkedDocumentsContainerControl.cshtml")]
    public class _Views_LinkedDocuments__LinkedDocumentsContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
public System.Web.WebPages.HelperResult _RenderToolBar()
{
return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

            
            #line 12 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
     
    IJalmeZoSession session = this.ViewBag.JalmeZoSession as IJalmeZoSession;

    var categoryOID = this.Model.CategoryOID.ToOID();
    if (categoryOID.IsEmptyOrUnspecified() || this.Model.Tag.ToPropertyTag().IsEmpty())
    {
        return;
    }

    var catDH = session.CategoriesManager.GetCategories(new OID[] { categoryOID })[0];
    if (catDH == null)
    {
        return;
    }

    var attr = catDH[this.Model.Tag.ToPropertyTag()];
    if (attr == null)
    {
        return;
    }

    var attrDictOID = attr.AttributeDescription.DictionaryOID.IsUnspecified() ? session.RootObject.Id : attr.AttributeDescription.DictionaryOID;
    var showInNewWindow = (this.ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;
    var modelInJSID = HashCodeHelper.GetStringHashCode(this.Model.ObjectOID);

    if (this.Model.ShowButtons)
    {
        //button
        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_AddButton.cshtml", this.Model);

        var addButtonID = modelInJSID + "-addCrossReferenceButton";
        
            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t<button");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1531), Tuple.Create("\"", 1562)
           , Tuple.Create(Tuple.Create("", 1536), Tuple.Create<System.Object, System.Int32>(addButtonID
, 1536), false)
);

WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 1563), Tuple.Create("\"", 1599)
            , Tuple.Create(Tuple.Create("", 1571), Tuple.Create<System.Object, System.Int32>(Resources.AddCrossReference
, 1571), false)
);

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t<img");

WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 1610), Tuple.Create("\"", 1697)
            , Tuple.Create(Tuple.Create("", 1616), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Add_links.png")
, 1616), false)
);

WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 1698), Tuple.Create("\"", 1732)
            , Tuple.Create(Tuple.Create("", 1704), Tuple.Create<System.Object, System.Int32>(Resources.AddCrossReference
, 1704), false)
);

WriteLiteralTo(__razor_helper_writer, " />\r\n\t\t</button>\r\n");

            
            #line 46 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
        
        var insertButtonID = modelInJSID + "-insertLinkButton";
        
            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t<button");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1860), Tuple.Create("\"", 1884)
           , Tuple.Create(Tuple.Create("", 1865), Tuple.Create<System.Object, System.Int32>(insertButtonID
, 1865), false)
);

WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 1885), Tuple.Create("\"", 1918)
            , Tuple.Create(Tuple.Create("", 1893), Tuple.Create<System.Object, System.Int32>(Resources.InsertLinkText
, 1893), false)
);

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t<img");

WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 1929), Tuple.Create("\"", 2012)
            , Tuple.Create(Tuple.Create("", 1935), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.paste.png")
, 1935), false)
);

WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 2013), Tuple.Create("\"", 2044)
            , Tuple.Create(Tuple.Create("", 2019), Tuple.Create<System.Object, System.Int32>(Resources.InsertLinkText
, 2019), false)
);

WriteLiteralTo(__razor_helper_writer, " />\r\n\t\t</button>\r\n");

            
            #line 75 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", this.Model);
        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", this.Model);
        
            
            #line default
            #line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t<script");

WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t$(function () {\r\n\t\t\t\t$(\"#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, addButtonID);

WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: '#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, addButtonID);

WriteLiteralTo(__razor_helper_writer, "' });\r\n\t\t\t\t$('#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, addButtonID);

WriteLiteralTo(__razor_helper_writer, @"').click(function (event) {
					event.preventDefault();

					showSelectDialog({
						Title: """);

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Resource.ChooseObject);

WriteLiteralTo(__razor_helper_writer, "\",\r\n\t\t\t\t\t\tObjectOIDsText: ");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Html.Raw("['" + attrDictOID.ToStringRepresentation() + "']"));

WriteLiteralTo(__razor_helper_writer, ",\r\n\t\t\t\t\t\tHierarchyTagText: \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, FolderSchema.Attributes.Folders.Tag.ToStringRepresentation());

WriteLiteralTo(__razor_helper_writer, "\',\r\n\t\t\t\t\t\tContainerURL: \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Url.Action("SelectContainer", "ObjectContainer"));

WriteLiteralTo(__razor_helper_writer, @"',
						DisableContextMenuInTree: true,
						ShowAllTabs: true,
						ShowSearchPanel: true,
						ContainerTagText : '");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, FolderSchema.Attributes.Documents.Tag.ToStringRepresentation());

WriteLiteralTo(__razor_helper_writer, "\',\r\n\t\t\t\t\t\tUserID : \"");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, HashCodeHelper.GetUserHashCode(session));

WriteLiteralTo(__razor_helper_writer, @"""
					},
");

WriteLiteralTo(__razor_helper_writer, "\t\t\t\t\t\t");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, showInNewWindow.ToString().ToLower());

WriteLiteralTo(__razor_helper_writer, ",\r\n\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\taddReference(\'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ObjectOID);

WriteLiteralTo(__razor_helper_writer, "\', '");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.Tag);

WriteLiteralTo(__razor_helper_writer, @"', result, function (data){
								if(data && data.result) {
									$.ajax({
										type: ""POST"",
										url: getBaseURL() + 'EDMS/MakeBackLinkToDocument',
										data: $.postify({ ""documentID"": '");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ObjectOID);

WriteLiteralTo(__razor_helper_writer, "\', \"objectsIDs\": result}),\r\n\t\t\t\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\t\t\t\t\t\tReloadGrid2(\'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.CurrentPageIndexID);

WriteLiteralTo(__razor_helper_writer, "\', ");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ModelInJSID);

WriteLiteralTo(__razor_helper_writer, ", \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ObjectListID);

WriteLiteralTo(__razor_helper_writer, "\', \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.NavigationID);

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t\t\t");

WriteLiteralTo(__razor_helper_writer, "else {\r\n\t\t\t\t\t\t\t\t\t\t\t\tShowError(\"");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Resources.AddCrossReference);

WriteLiteralTo(__razor_helper_writer, "\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\t");

WriteLiteralTo(__razor_helper_writer, "} else {\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Resource.AddReferenceError);

WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t");

WriteLiteralTo(__razor_helper_writer, "});\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t);\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$(\"#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, insertButtonID);

WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: \'#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, insertButtonID);

WriteLiteralTo(__razor_helper_writer, @"' });
				$('#");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, insertButtonID);

WriteLiteralTo(__razor_helper_writer, @"').click(function (event) {
					event.preventDefault();

					$.simpleAcceptDialog({
						Title: """);

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Resources.InsertLinkText);

WriteLiteralTo(__razor_helper_writer, "\",\r\n\t\t\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\r\n\r\n\t\t\t\t\t\t\t$wizzardDialog.setPageData(\'");

WriteLiteralTo(__razor_helper_writer, "<input id=\"comment\" class=\"form-control\" style=\"width:100%;\"></input>\'");

WriteLiteralTo(__razor_helper_writer, @");
							compliteCallBack();
						},
						SavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {

							var comment = $wizzardDialog.dialog.find('#comment').val();
							if (isEmpty(comment)) {
								cancelCallBack();
								return;
							}

							$.ajax({
								type: ""POST"",
								url: getBaseURL() + 'EDMS/InsertLink',
								data: $.postify({ ""documentID"": '");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ObjectOID);

WriteLiteralTo(__razor_helper_writer, "\', \"insertedDocumentID\": comment}),\r\n\t\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\t\t\t\t\t\tReloadGrid2(\'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.CurrentPageIndexID);

WriteLiteralTo(__razor_helper_writer, "\', ");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ModelInJSID);

WriteLiteralTo(__razor_helper_writer, ", \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.ObjectListID);

WriteLiteralTo(__razor_helper_writer, "\', \'");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, this.Model.NavigationID);

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t\t\t\t\t\t\t\tShowError(\"");

            
            #line default
            #line hidden
WriteTo(__razor_helper_writer, Resources.InsertLinkText);

WriteLiteralTo(__razor_helper_writer, "\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t\t\tcancelCallBack();\r\n\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\r\n\r\n\r\n\t\t\t\t});\r\n\t\t\t});\r\n\t\t</script>\r\n");

            
            #line 168 "..\..\Views\LinkedDocuments\_LinkedDocumentsContainerControl.cshtml"
    }

            
            #line default
            #line hidden
});
}

public override void Execute()
{

WriteLiteral("\r\n");

    if (this.Model.RenderMode == RenderMode.ToolbarOnly)
    {
        Write(this._RenderToolBar());
        return;
    }
    else if (this.Model.RenderMode != RenderMode.BodyOnly)
    {
        Write(this._RenderToolBar());

WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

    }

WriteLiteral("\r\n");

Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", 
        this.Model);

}
    }
}
#pragma warning restore 1591
