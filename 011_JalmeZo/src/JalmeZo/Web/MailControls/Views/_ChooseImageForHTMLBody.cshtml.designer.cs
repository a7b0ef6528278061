#pragma warning disable 1591

using DS;
using JalmeZo.Web.Extenders;
using System.Web.Mvc.Html;

namespace JalmeZo.Web.MailControls.Views
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ChooseImageForHTMLBody.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__ChooseImageForHTMLBody_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views__ChooseImageForHTMLBody_cshtml()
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

            
            #line 1 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
  
	string chooseImageDialogPrefixID = "ChooseImageDialog";
	string addNewFilesButtonID = chooseImageDialogPrefixID + "-buttonAddID";
	string removeButtonID = chooseImageDialogPrefixID + "-buttonDeleteID";

    string idFilesList = "Files-" + addNewFilesButtonID;

	ViewBag.Title = chooseImageDialogPrefixID;

	var Session = ViewBag.JalmeZoSession;

	DS.TableRestriction gridRestriction;

	Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper rest =
                new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                    (int)DS.ObjectContentConditions.Or,
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] 
                {
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                        (int)DS.ObjectContentConditions.And,                        
						new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] 
						{
							new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ExistRestrictionHelper(
								Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN)
						} 
					),
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_HIDDEN,
                        true,
                        (int)DS.RelationalOps.NE)
             });

	gridRestriction = rest.GetTableRestriction();

	JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings setting = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings
        {
            ObjectOID = Model,
            Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation(),

            PrefixID = chooseImageDialogPrefixID,
            Restriction = gridRestriction.ToJSString(),

            ShowCheckbox = true,
            SingleSelect = false,
            DontOpenObjects = false,
            DontUseReaded = true,
            ShowHiddenObjects = true,
            ShowNormalObjects = false,
            RowClickJSFunction = "RowClickFunction",

            ColumnSettings = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerColumnSettings[]
            {
                new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerColumnSettings()
                {
                    Columns = new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings[]
                    {
                        new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings()
                            {
                                Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                                Width = "24",
                            },
                        new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnSettings()
                            {
                                Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(),
                                Width = "400",
                                Title = Web.ObjectContainer.Resource.Name,
                            }
                    },
                    ShowCheckbox = true
                }
            }
        };

#line default
#line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\t$(\"#");

            
            #line 135 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(removeButtonID);

            
            #line default
#line hidden
WriteLiteral("\").button({\r\n\t\ttext: true\r\n\t}).click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar selectedOIDs = ");

            
            #line 139 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(setting.SelectesOIDs);

            
            #line default
#line hidden
WriteLiteral(";\r\n\t\tif(selectedOIDs.length == 0)\r\n\t\t\treturn;\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n" +
"\t\t\turl: getBaseURL() + \'Attachment/RemoveAttachment\',\r\n" +
"\t\t\tdata: $.postify({ oidsInString: selectedOIDs, containerOIDInString: \'");

            
            #line 144 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(setting.ObjectOID);

            
            #line default
#line hidden
WriteLiteral("\' }),\r\n\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\tif (data && data.errorMessage)\r\n\t\t\t\t\tShowException(\'");

            
            #line 146 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(Web.ObjectContainer.Resource.Error);

            
            #line default
#line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\telse\r\n\t\t\t\t\tReloadGrid2(\'");

            
            #line 148 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(setting.CurrentPageIndexID);

            
            #line default
#line hidden
WriteLiteral("\', ");

            
            #line 148 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                         Write(setting.ModelInJSID);

            
            #line default
#line hidden
WriteLiteral(", \'");

            
            #line 148 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                     Write(setting.ObjectListID);

            
            #line default
#line hidden
WriteLiteral("\', \'");

            
            #line 148 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                               Write(setting.NavigationID);

            
            #line default
#line hidden
WriteLiteral("\');\r\n\t\t\t}\r\n\t\t});\r\n\t});\r\n\r\n\t$(function() {\n\t\t$.fileUploader({\n" +
"\t\t\tURL: getBaseURL() + \'Attachment/FileUploadHidden\',\n\t\t\tFormData: {\n\t\t\t\tObjectOIDText : \"");

            
            #line 156 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
           Write(Model);

            
            #line default
#line hidden
WriteLiteral("\",\n\t\t\t\tTagText: \"");

            
            #line 157 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
             Write(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation());

            
            #line default
#line hidden
WriteLiteral("\"\n\t\t\t},\n\t\t\tFilesInputID : \'#");

            
            #line 159 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                       Write(idFilesList);

            
            #line default
#line hidden
WriteLiteral("\',\n\t\t\tButtonID: \'#");

            
            #line 160 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                    Write(addNewFilesButtonID);

            
            #line default
#line hidden
WriteLiteral("\',\n\t\t\tButtonSettings: {\n\t\t\t\ttext: true},\n\t\t\t\n\t\t\tCommplite : function (progressEvent) { \n" +
"\t\t\t\tvar response =  JSON.parse(progressEvent.currentTarget.response);\n" +
"\t\t\t\tif(response && response.result) {\n\t\t\t\t\tReloadGrid2(\'");

            
            #line 166 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(setting.CurrentPageIndexID);

            
            #line default
#line hidden
WriteLiteral("\', ");

            
            #line 166 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                    Write(setting.ModelInJSID);

            
            #line default
#line hidden
WriteLiteral(", \'");

            
            #line 166 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                              Write(setting.ObjectListID);

            
            #line default
#line hidden
WriteLiteral("\', \'");

            
            #line 166 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                                        Write(setting.NavigationID);

            
            #line default
#line hidden
WriteLiteral("\');\n\t\t\t\t} else {\n\t\t\t\t\tShowException(\'");

            
            #line 168 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(Web.ObjectContainer.Resource.Error);

            
            #line default
#line hidden
WriteLiteral("\', response.errorMessage, response.exception);\n\t\t\t\t}\n\t\t\t}\n\t\t});\n\t});\n\n\t" +
"function RowClickFunction(currentOID){\n\t\tif(currentOID.length == 0)\r\n\t\t\tretu" +
"rn;\r\n\r\n\t\tvar currentUrl = getBaseURL() + \"Attachment/GetAttachmentData?attachm" +
"entOID=\" + currentOID;\r\n\r\n\t\t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\ttype: \"POST\",\r\n\t" +
"\t\t\t\turl: \'");

            
            #line 190 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(Url.Action("GetImageToInsert", "MailControls"));

            
            #line default
#line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdata: { \"objectOID\": currentOID, \"url\": currentUrl},\r\n\t\t\t\t\tdataType: \'json\',\r\n" +
"\t\t\t\t\tsuccess: function (data) {\r\n" +
"\t\t\t\t\t\ttinyMCE.activeEditor.selection.select(tinyMCE.activeEditor.dom.get(currentOID));\r\n" +
"\t\t\t\t\t\ttinyMCE.execCommand(\'mceReplaceContent\',false,data);\r\n\t\t\t\t\t},\r\n" +
"\t\t\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\r\n\t\t\t}\n</script>\r\n\r\n" +
"<div>\r\n\t<div class=\"toolbar-top\">\r\n\t\t<input id=\"");

            
            #line 200 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
     Write(idFilesList);

            
            #line default
#line hidden
WriteLiteral("\" multiple=\"\" name=\"Files\" class=\"attachmentListInput\" type=\"file\" value=\"\" />" +
"\r\n\t\t<button id=\"");

            
            #line 201 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
     Write(addNewFilesButtonID);

            
            #line default
#line hidden
WriteLiteral("\" class=\"btn btn-default btn-sm\" title=\"");

            
            #line 201 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                           Write(Web.ObjectContainer.Resource.AddButton);

            
            #line default
#line hidden
WriteLiteral("\">\n\t\t\t<img src=\"");

            
            #line 202 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
         Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.addAttachment.png"));

            
            #line default
#line hidden
WriteLiteral("\" alt=\"");

            
            #line 202 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                                                                      Write(Web.ObjectContainer.Resource.AddButton);

            
            #line default
#line hidden
WriteLiteral("\" />\n\t\t</button>\r\n\t\t<button id=\"");

            
            #line 204 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
     Write(removeButtonID);

            
            #line default
#line hidden
WriteLiteral("\" class=\"btn btn-default btn-sm\" title=\"");

            
            #line 204 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                           Write(Web.ObjectContainer.Resource.RemoveButton);

            
            #line default
#line hidden
WriteLiteral("\">\n\t\t\t<img src=\"");

            
            #line 205 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
         Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));

            
            #line default
#line hidden
WriteLiteral("\" alt=\"");

            
            #line 205 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                                                                      Write(Web.ObjectContainer.Resource.RemoveButton);

            
            #line default
#line hidden
WriteLiteral("\" />\n\t\t</button>\r\n\t</div>\r\n\r\n");

            
            #line 209 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", setting); 

            
            #line default
#line hidden
WriteLiteral("</div>\r\n\r\n<script type=\"text/javascript\">\r\n\t$(\"#");

            
            #line 212 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(addNewFilesButtonID);

            
            #line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\t$(\"#");

            
            #line 213 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
Write(removeButtonID);

            
            #line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 213 "..\..\MailControls\Views\_ChooseImageForHTMLBody.cshtml"
                                                                Write(removeButtonID);

            
            #line default
#line hidden
WriteLiteral("\' });\r\n</script>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
